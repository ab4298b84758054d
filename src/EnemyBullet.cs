/*
 * A single impulse toward the player's position at spawn launches the bullet, and the physics body
 * carries it from there. It damages the player on collision and is destroyed by hitting the player
 * or a wall, or after ten seconds.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{

    [SerializeField]
    private float velocity = 1f;

    [SerializeField]
    private int damagePlayer = 1;
    private GameObject player;
    private Player playerScr;
    private Vector3 playerPos;
    private float timer = 0;
    private Vector3 dir;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerPos = player.transform.position;
        playerScr = player.GetComponent<Player>();

        dir = playerPos - transform.position;
        rb = GetComponent<Rigidbody2D>();
        // The speed comes only from this impulse, which equals velocity divided by the body's
        // mass, and nothing pushes the bullet later.
        rb.AddForce(dir.normalized * velocity, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        DestroyBullet();
    }

    private void DestroyBullet()
    {
        timer += Time.deltaTime;

        if (timer >= 10)
        {
            Destroy(gameObject);
            timer = 0;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerScr.TakeDamage(damagePlayer);
            Destroy(this.gameObject);
        }

        // Collisions with anything other than the player or a wall leave the bullet alive.
        if (collision.gameObject.CompareTag("Wall"))
        {
            Destroy(this.gameObject); 
        }
    }
}
