using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drops the master key; the static flag means it spawns only once per load of the level, whichever
/// enemy carries it.
/// </summary>
public class EnemyMasterKey : MonoBehaviour
{
    public static bool keySpawned = false;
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
        // The key drops only the first time any carrier calls this in this load of the level.
        if (!keySpawned || keyScene != SceneManager.GetActiveScene().handle)
        {
            Instantiate(prefabKey, transform.position, Quaternion.identity);
            keySpawned = true;
            keyScene = SceneManager.GetActiveScene().handle;
        }
    }
}
