/*
 * Mirrors the sprite horizontally to match the direction the parent's AIPath wants to move.
 */
using Pathfinding;
using UnityEngine;

public class BossSpriteDir : MonoBehaviour
{
    private AIPath aiPath;
    void Start()
    {
        aiPath = transform.parent.GetComponent<AIPath>();
    }

    void Update()
    {
        Flip();
    }

    private void Flip()
    {
        // Between -0.1 and 0.1 the scale is left alone, so the sprite keeps its last facing when
        // nearly still.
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
