using UnityEngine;

/// <summary>
/// Drops the master key; the static flag means it spawns only once per session, whichever enemy
/// carries it.
/// </summary>
public class EnemyMasterKey : MonoBehaviour
{
    public static bool keySpawned = false;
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
        // The key drops only the first time any carrier calls this.
        if (!keySpawned)
        {
            Instantiate(prefabKey, transform.position, Quaternion.identity);
            keySpawned = true;
        }
    }
}
