/*
 * Walks an enemy back and forth between the first two patrol points through the
 * AIDestinationSetter, and chases the player while the player stays in its trigger. A
 * PatrolPointDetector on the second child raises isNextMove when a point is reached. Wait then
 * pauses one second, swaps the target and clears that flag.
 */
using Pathfinding;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyPatrol : MonoBehaviour
{
    [SerializeField]
    private Transform[] patrolPoints;

    private AIDestinationSetter aiDestin;
    private Transform patrolPos;
    private bool isRunning = false;
    private bool isColliding = false;
    // Start is called before the first frame update
    void Start()
    {
        aiDestin = GetComponent<AIDestinationSetter>();
        // patrolPoints needs at least two entries, and only indexes 0 and 1 are used.
        patrolPos = patrolPoints[0];
    }

    // Update is called once per frame
    void Update()
    {
        // While chasing, the patrol target is not reapplied, so the destination stays on the
        // player.
        if (!isColliding)
        {
            Move();
            NextMove();
        }
            
    }

    private void Move()
    {
        aiDestin.target = patrolPos;
    }


    private void NextMove()
    {

       

        // Child index 1 must hold a PatrolPointDetector.
        bool detectPointChanger = transform.GetChild(1).GetComponent<PatrolPointDetector>().isNextMove;

  

        // isNextMove stays true during the one-second wait, so isRunning keeps extra coroutines
        // from starting.
        if (detectPointChanger && !isRunning)
        {
            StartCoroutine(Wait());
            
        }
    }

    IEnumerator Wait()
    {
        isRunning = true;
        yield return new WaitForSeconds(1);
        if (patrolPos.Equals(patrolPoints[0]))
        {
            patrolPos = patrolPoints[1];

        }
        else
        {
            patrolPos = patrolPoints[0];
        }
        transform.GetChild(1).GetComponent<PatrolPointDetector>().isNextMove = false;
        isRunning = false;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            isColliding = true;
            aiDestin.target = collision.transform;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider leaving ends the chase, not only the player.
        isColliding = false;
    }

   
}
