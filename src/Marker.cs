using UnityEngine;

/// <summary>
/// Boss-room marker that disappears the moment the player touches it.
/// </summary>
public class Marker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

     private void OnTriggerEnter2D(Collider2D collision) {
        // Needs a trigger collider on this object and the tag "Player" on the player.
        if (collision.CompareTag("Player")) {
            Destroy(gameObject);
        }
    }
}
