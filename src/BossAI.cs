using UnityEngine;
using Pathfinding;
/// <summary>
/// Makes the boss chase the player through the A* destination setter after the player enters its
/// trigger.
/// </summary>
public class BossAI : MonoBehaviour
{
   

    private AIDestinationSetter aiDestin;

    // Start is called before the first frame update
    void Start()
    {
        aiDestin = GetComponent<AIDestinationSetter>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The target is set once and stays the same after the player leaves.
            aiDestin.target = collision.transform;
        }
    }
}
