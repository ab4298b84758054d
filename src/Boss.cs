/*
 * Runs a boss fight that starts once a Player-tagged collider enters its trigger, after which
 * Update calls AttackState every frame except while the enrage sequence runs. Above
 * minHPStateChange the boss fires bursts of aimed shots. The first time hp drops to or below that
 * threshold, an enrage coroutine flashes the sprite and then starts two endless spiral patterns
 * turning in opposite directions. TakeDamage lowers hp and updates the health bar, and a Destroy
 * coroutine checks for hp at or below zero to play the death, reveal the exits and remove the
 * parent. Boolean flags stop each coroutine from being started again while it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{

    [SerializeField]
    private GameObject prefabShot;
    [SerializeField]
    private GameObject prefabSpiralShot;
    [SerializeField]
    private float velocity=5f;
    public float hp = 400f;
    [SerializeField]
    private GameObject guiHP;
    [SerializeField]
    private HealthBar healthBar;
    [SerializeField]
    private GameObject[] exit;
    [SerializeField]
    private int spiralShots=10;
    [SerializeField]
    private float minHPStateChange = 200f;

    private Vector3 randomPosition;
    private SpriteRenderer sR;
    private Animator anim;

    /// <summary>
    /// Raised once, so the enrage sequence starts only the first time hp reaches the threshold.
    /// </summary>
    private int cont;
    /// <summary>
    /// ShootNormal subtracts 0.1 before waiting, so bursts wait 2.9 s, then 2.8 s, and so on.
    /// </summary>
    private float timeShootNormal = 3f;
    private bool isRunningShoot = false;
    private bool isRunningDestroy = false;
    private bool isShootSpiral = false;
    private bool isShootSpiralInverse = false;
    private bool isEnraging = false;
    private bool detectedPlayer = false;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        sR=GetComponent<SpriteRenderer>();
        // The slider's maximum becomes the starting hp, so later SetHealth calls show how much is
        // left.
        healthBar.SetMaxHealth(hp);
    }

    // Update is called once per frame
    void Update()
    {
        // While enraging, AttackState is skipped, so no burst or death check starts during the
        // flashing.
        if (detectedPlayer && !isEnraging)
        {
            AttackState();
        }
    }

    public void TakeDamage(float pDamagePoints)
    {
        hp -= pDamagePoints;
        healthBar.SetHealth(hp);
    }

    private void AttackState()
    {
        if (hp > minHPStateChange && !isRunningShoot)
        {
            // Started by name so that Enraging can stop it with StopCoroutine using the same
            // string.
            StartCoroutine("ShootNormal");
        }

        if (hp <= minHPStateChange && cont == 0)
        {          
            cont++;
            if (!isEnraging)
            {
                StartCoroutine(Enraging());
            }      
        }

        if (!isRunningDestroy)
        {
            // This runs each frame the flag is clear; while hp is above zero it finishes at once
            // and clears the flag again.
            StartCoroutine(Destroy());                   
        }        
    }

    private IEnumerator ShootNormal()
    {
        isRunningShoot = true;
        yield return new WaitForSeconds(timeShootNormal -= 0.1f);

        // A burst is 40 shots 0.2 s apart, about 8 seconds of fire.
        for (int i = 0; i < 40; i++)
        {
            Instantiate(prefabShot, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
        }
        isRunningShoot = false;
    }

    private IEnumerator ShootSpiral()
    {
        isShootSpiral = true;
        yield return new WaitForSeconds(2f);

        while (true)
        {
            // The step 360 / spiralShots uses integer division: 10 shots gives 36 degrees and
            // angles 1, 37, ... 325. The next ring uses 11, which gives a step of 32.
            for (int i = 0; i < 360;)
            {
                Instantiate(prefabSpiralShot, transform.position, Quaternion.Euler(0,0, i +1));                
                yield return new WaitForSeconds(0.1f);
                i += 360 / spiralShots;               
            }
            velocity += 1;
            spiralShots += 1;
        }
    }

    private IEnumerator ShootSpiralInverse()
    {
        isShootSpiralInverse = true;
        yield return new WaitForSeconds(2f);

        while (true)
        {
            // Mirrors ShootSpiral with negative angles, so the two patterns turn in opposite
            // directions.
            for (int i = 0; i > -360;)
            {
                Instantiate(prefabSpiralShot, transform.position, Quaternion.Euler(0,0, i + 1));
                yield return new WaitForSeconds(0.1f);
                i -= 360 / spiralShots;
            }
            velocity += 1;
            spiralShots += 1;
        }
    }

    private IEnumerator Enraging()
    {
        isEnraging = true;
        StopCoroutine("ShootNormal");
        // The collider stays a trigger during the flashing and becomes solid again only when the
        // spiral starts.
        GetComponent<Collider2D>().isTrigger = true;
        anim.SetTrigger("enrage");

        // Twenty green and white cycles of 0.4 s make the enrage phase last about 8 seconds.
        for (int i = 0; i < 20; i++)
        {
            sR.color = Color.green;
            yield return new WaitForSeconds(0.2f);
            sR.color = Color.white;
            yield return new WaitForSeconds(0.2f);
        }

        if (!isShootSpiral)
        {
            GetComponent<Collider2D>().isTrigger = false;
            StartCoroutine("ShootSpiral");
            velocity = 10;
        }
        if (!isShootSpiralInverse)
        {
            StartCoroutine("ShootSpiralInverse");
            velocity = 10;
        }
        
        isEnraging = false;
    }

    private IEnumerator Destroy()
    {
        isRunningDestroy = true; 

        // Only reached at zero or less hp; otherwise the coroutine ends in the same frame.
        if (hp <= 0)
        {
            anim.SetTrigger("death");
            // exit must hold at least two objects, and both are shown on death.
            exit[0].SetActive(true);
            exit[1].SetActive(true);
            guiHP.SetActive(false);
            // The spirals loop forever, so they are stopped here by the same names used to start
            // them.
            StopCoroutine("ShootSpiral");
            StopCoroutine("ShootSpiralInverse");
            yield return new WaitForSeconds(5f);
            Debug.Log("asdasdasd");
            // Destroys the parent, so the boss must sit under a parent object.
            Destroy(transform.parent.gameObject);            
        }
        isRunningDestroy = false;
    }

    private void FlipSpriteRenderer()
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
       
        // detectedPlayer is never cleared, so the fight keeps running once the player has been
        // detected.
        if (collision.CompareTag("Player"))
        {
            guiHP.SetActive(true);
            detectedPlayer = true;
        }
    }


}
