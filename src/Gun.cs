/*
 * Spawns a bullet at the first child's position on each left click. It flips the sprite vertically
 * while the parent Rotate's direc points left.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{
    [SerializeField]
    private GameObject bulletPrefab;


    private Rotate rotateScr;
    private SpriteRenderer sR;
    // Update is called once per frame
    void Update()
    {
        Shoot();
        // Both components are looked up every frame, after Shoot and before FlipY uses them.
        rotateScr = GetComponentInParent<Rotate>();
        sR = GetComponent<SpriteRenderer>();
        FlipY();
    }

    void Shoot()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Instantiate(bulletPrefab, transform.GetChild(0).position, Quaternion.identity);
        }
    }

    void FlipY()
    {
        
        // A negative x flips the sprite, and zero counts as not flipped.
        if (rotateScr.direc.x <0)
        {
            sR.flipY = true;
            
        }
        else
        {
            sR.flipY = false;
            
        }

    }
}
