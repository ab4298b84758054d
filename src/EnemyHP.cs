/*
 * Counts down an enemy's hit points. At zero it asks any key droppers on the same object to spawn
 * their keys, then destroys the parent object.
 */
using UnityEngine;

public class EnemyHP : MonoBehaviour
{
    public int hp=5;
    private EnemyGreenKey enemyGreenKey;
    private EnemyMasterKey enemyMasterKey;
    
    // Start is called before the first frame update
    void Start()
    {
        // Either component may be null when the enemy carries no such key, and TakeDamage checks
        // both.
        enemyGreenKey = GetComponent<EnemyGreenKey>();
        enemyMasterKey = GetComponent<EnemyMasterKey>();
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void TakeDamage(int pDamagePoints)
    {
        hp -= pDamagePoints;

        // Death needs hp to equal zero exactly; for example, five hits of 1 from the default 5.
        if (hp == 0)
        {
            if (enemyGreenKey != null)
            {
                enemyGreenKey.SpawnKey();
            }

            if (enemyMasterKey != null)
            {
                enemyMasterKey.SpawnKey();
            }

            Destroy(transform.parent.gameObject);
        }
    }
}
