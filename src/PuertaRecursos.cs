using UnityEngine;

/// <summary>
/// Component with no behaviour; the door is driven by its Animator from Player.
/// </summary>
public class PuertaRecursos : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
