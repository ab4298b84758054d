using UnityEngine;
using UnityEngine.SceneManagement;

public class IniciarJuego : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Starts the game by loading the scene at build index 1.
    /// </summary>
    public void start()
    {
         SceneManager.LoadScene(1);
    }
}
