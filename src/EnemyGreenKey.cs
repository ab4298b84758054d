using UnityEngine;

/// <summary>
/// Drops the green key; the static flag lets only one key appear per play session across every
/// carrier.
/// </summary>
public class EnemyGreenKey : MonoBehaviour
{
    public static bool keySpawned=false;
    [SerializeField]
    private GameObject prefabKey;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnKey()
    {
        // Another enemy may already have dropped it, in which case nothing is spawned.
        if (!keySpawned)
        {
            Instantiate(prefabKey, transform.position, Quaternion.identity);
            keySpawned = true;
        }
    }
}
