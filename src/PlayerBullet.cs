/*
 * A projectile: on Start it takes the right vector of the object tagged Pivot as its heading and
 * applies one impulse, so with mass 1 and velocity 2 it starts at 2 units per second. Any
 * collision destroys it, after first dealing bulletDamage to an Enemy through EnemyHP or to a
 * Boss.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
    [SerializeField] private float velocity = 2f;
    [SerializeField] private int bulletDamage = 1;

    private Vector2 dir;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        dir = GameObject.FindGameObjectWithTag("Pivot").transform.right;
        rb = GetComponent<Rigidbody2D>(); //guardo rb
        rb.AddForce(dir.normalized * velocity, ForceMode2D.Impulse);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        switch (collision.gameObject.tag) {
            case "Enemy":
                Debug.Log("Estoy entrando");
                collision.gameObject.GetComponent<EnemyHP>().TakeDamage(bulletDamage);
                Destroy(gameObject);
                break;
            case "Boss":
                collision.gameObject.GetComponent<Boss>().TakeDamage(bulletDamage);
                Destroy(gameObject);
                break;
            case "Wall":
                Destroy(gameObject);
                break;
            default:
                Destroy(gameObject);
                break;
        }
    }
}
