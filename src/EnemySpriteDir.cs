using Pathfinding;
using UnityEngine;

/// <summary>
/// Flips the enemy sprite to match the horizontal movement of the A* path on its parent object.
/// </summary>
public class EnemySpriteDir : MonoBehaviour
{
    private AIPath aiPath;
    private Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // The parent object needs an AIPath.
        aiPath = transform.parent.GetComponent<AIPath>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        Flip();
        
    }

    private void Flip()
    {
        // A ±0.1 band keeps the last facing when moving nearly vertically.
        if (aiPath.desiredVelocity.x >= 0.1f)
        {
            transform.localScale = new Vector3(1, 1, 1);          
        }
        else if (aiPath.desiredVelocity.x <= -0.1f)
        {
            transform.localScale = new Vector3(-1, 1, 1);            
            
        }
    }
}
