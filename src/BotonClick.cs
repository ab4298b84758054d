using UnityEngine;
using UnityEngine.SceneManagement;

public class BotonClick : MonoBehaviour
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
    /// Goes back to the scene at build index 0, the menu.
    /// </summary>
    public void VolverMenu()
    {
        SceneManager.LoadScene(0);
    }
}
