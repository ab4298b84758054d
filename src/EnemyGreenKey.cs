using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drops the green key; the static flag lets only one key appear per load of the level across every
/// carrier.
/// </summary>
public class EnemyGreenKey : MonoBehaviour
{
    public static bool keySpawned=false;
    // The load of the scene that the key dropped in; a level loaded again drops it again.
    private static int keyScene;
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
        // Another enemy may already have dropped it in this load of the level, in which case nothing
        // is spawned.
        if (!keySpawned || keyScene != SceneManager.GetActiveScene().handle)
        {
            Instantiate(prefabKey, transform.position, Quaternion.identity);
            keySpawned = true;
            keyScene = SceneManager.GetActiveScene().handle;
        }
    }
}
