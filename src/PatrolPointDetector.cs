using UnityEngine;

/// <summary>
/// Flags when its trigger touches an object with the set patrol tag; EnemyPatrol reads and clears
/// the flag.
/// </summary>
public class PatrolPointDetector : MonoBehaviour
{
    
    [SerializeField]
    private string tagPatrolPoint;

    [HideInInspector]
    public bool isNextMove = false;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag(tagPatrolPoint))
        {
            // Stays true until EnemyPatrol resets it after its wait.
            isNextMove = true;
        }
    }
}
