using UnityEngine;

/// <summary>
/// Component with no behaviour; the door animates via triggers set by Player.
/// </summary>
public class PuertaSuperiorPermiso : MonoBehaviour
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
