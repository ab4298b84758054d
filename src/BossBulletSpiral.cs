/*
 * Moves along its own right axis, which is set by its spawn rotation. It damages the player on
 * trigger contact and destroys itself on any trigger hit or after ten seconds.
 */
using UnityEngine;

public class BossBulletSpiral : MonoBehaviour
{
    [SerializeField]
    private float velocity = 5f;
    [SerializeField]
    private int damagePlayer = 1;

    private Player playerScr;
    private Vector3 dir;
    private float timer;

    
   
    // Start is called before the first frame update
    void Start()
    {
        playerScr = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        // Translate uses local space by default, so a bullet spawned at 37 degrees moves up and to
        // the right.
        transform.Translate(Vector3.right * velocity * Time.deltaTime);
        DestroyBullet();
    }

    private void DestroyBullet()
    {
        timer += Time.deltaTime;

        if (timer >= 10)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerScr.TakeDamage(damagePlayer);
        }

        Destroy(this.gameObject);

    }
}
