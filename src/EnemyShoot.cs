/*
 * Fires bulletPrefab from the first child's position while the player stays in the trigger, at
 * most once per timePerShot seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShoot : MonoBehaviour
{
    [SerializeField]
    GameObject bulletPrefab;
    [SerializeField]
    private float timePerShot= 0.5f;

    private bool isRunning = false;

    private IEnumerator Shoot()
    {
        // The flag stays set through the wait, so trigger calls in between start nothing.
        isRunning = true;
        Instantiate(bulletPrefab, transform.GetChild(0).position, Quaternion.identity);
        yield return new WaitForSeconds(timePerShot);
        isRunning = false;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !isRunning)
        {
            StartCoroutine(Shoot());
        }
    }
}
