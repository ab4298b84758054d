using UnityEngine;

public class Salir : MonoBehaviour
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
    /// Application.Quit does nothing inside the editor.
    /// </summary>
    public void salir()
    {
        Application.Quit();
    }
}
