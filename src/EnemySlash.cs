using UnityEngine;

/// <summary>
/// Melee enemy that plays its attack, runs the player's hit routine and deals damage when the
/// player enters its trigger.
/// </summary>
public class EnemySlash : MonoBehaviour
{   [SerializeField]
    int damage = 1;
    private Animator anim;
    private Player player;
    // Start is called before the first frame update
    void Start()
    {
        anim =GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            anim.SetTrigger("attack");
            // The coroutine runs on this enemy, so destroying the enemy stops it.
            StartCoroutine(player.Daño());
            player.TakeDamage(damage);
        }
    }
}
