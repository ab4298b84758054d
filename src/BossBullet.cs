/*
 * Flies straight toward the spot where the player stood when the bullet spawned. It damages the
 * player on contact and removes itself on any trigger hit or after ten seconds.
 */
using UnityEngine;

public class BossBullet : MonoBehaviour
{
    [SerializeField]
    private float velocity = 10f;
    [SerializeField]
    private int damagePlayer =1;

    private GameObject player;
    private Player playerScr;
    private Vector3 playerPos;
    private Vector3 dir;
    private float timer ;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerPos = player.transform.position;
        playerScr = player.GetComponent<Player>();
        
        // The direction is fixed at spawn, so the bullet does not follow the player afterwards.
        dir = playerPos - transform.position;
        
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(dir.normalized * velocity * Time.deltaTime, Space.World);
        DestroyBullet();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            playerScr.TakeDamage(damagePlayer);
        }  
        
        // Any trigger contact destroys the bullet, whether or not the other collider is the
        // player.
        Destroy(this.gameObject);
        
    }

    private void DestroyBullet()
    {
        timer += Time.deltaTime;

        if(timer >= 10)
        {
            Destroy(gameObject);
        }
    }
   
}
