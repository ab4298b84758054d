using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Trigger that loads the scene at SceneIndex when the player touches it.
/// </summary>
public class EntradaTrampilla : MonoBehaviour
{
    [SerializeField]
    private int SceneIndex;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    private void OnTriggerEnter2D(Collider2D collision) //Cuando toca a un objeto -> "collision"
    {        
        if (collision.CompareTag("Player"))
        {
            // The index has to match the scene order in the build settings.
            SceneManager.LoadScene(SceneIndex); //carga la escena seleccionada
        }
    }
}
