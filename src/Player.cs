/*
 * Drives the player: Update reads raw movement axes, places an interaction probe one unit toward
 * the cursor using a child Rotate's aim, and stores the interactable-layer collider overlapping it
 * in coll. Interaciones dispatches on that collider's tag through one else-if chain, so at most
 * one action runs per frame. E presses open chests, take keys, remove padlocks and open doors,
 * while traps and message zones react to overlap alone. Keys set bool flags that doors then
 * require. FixedUpdate moves the body with the axes from the latest Update, and BossDoorsActivate
 * unlocks two side rooms as the boss loses health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Pathfinding;

public class Player : MonoBehaviour
{
    Rigidbody2D playerRb;
    Animator anim;

    Rotate rot;
    Vector2 mousePos;
    /// <summary>
    /// Child aim component; its direc, a unit vector toward the cursor, sets both the probe
    /// position and the facing animation.
    /// </summary>
    Rotate rotateScr;
    /// <summary>
    /// Centre of the interaction probe, recomputed every frame in Movement and also drawn as a
    /// gizmo.
    /// </summary>
    Vector3 checker;
    SpriteRenderer sR;

    /// <summary>
    /// Units per second, applied in FixedUpdate after the input vector is normalized.
    /// </summary>
    [SerializeField] private float speed = 1f;
    /// <summary>
    /// Current health, also used as the bar's maximum at Start; TakeDamage subtracts from it and
    /// reloads the game at zero.
    /// </summary>
    [SerializeField] private int hp = 5;
    /// <summary>
    /// Radius of the overlap circle around checker; with the one-unit offset the probe covers 0.5
    /// to 1.5 units out from the player toward the cursor.
    /// </summary>
    private float radiusChecker = 0.5f;

    /// <summary>
    /// Padlock objects cached once in Start by tag; FindGameObjectWithTag only finds active
    /// objects, so each padlock must be active when the player starts.
    /// </summary>
    GameObject CandadoAzul;
    GameObject CandadoRojo;
    GameObject CandadoVerde;
    GameObject CandadoNaranja;
    GameObject CandadoDorado;

    AudioSource audioSource;

    /// <summary>
    /// One flag per trap tag, cleared on the first hit so each trap damages at most once.
    /// </summary>
    bool estadoTrampa = true;
    bool estadoTrampa2 = true;
    bool estadoTrampa3 = true;
    bool estadoTrampa4 = true;
    bool estadoTrampa5 = true;
    bool estadoTrampa6 = true;
    bool estadoTrampa7 = true;
    bool estadoTrampa8 = true;
    bool estadoTrampa9 = true;
    bool estadoTrampa10 = true;

    /// <summary>
    /// Set once a chest is opened, so pressing E on it again neither replays the animation nor
    /// spawns a second item.
    /// </summary>
    bool estadocofreIzquierdo = false;
    bool estadocofreDerecho = false;
    bool estadocofreRecursos = false;
    bool estadocofreMunicionDerecha = false;
    bool estadocofreMunicionIzquierda = false;

    /// <summary>
    /// Collider found by the probe this frame, or null; Movement rewrites it every Update.
    /// </summary>
    [HideInInspector] public Collider2D coll;
    /// <summary>
    /// Layers the probe checks; only colliders on these layers can be interacted with.
    /// </summary>
    [SerializeField] private LayerMask isInteractable;
    [SerializeField] private GameObject Marco;
    [SerializeField] private TextMeshProUGUI TMP;
    /// <summary>
    /// Message zone flags: true until the player dismisses that message with E, after which the
    /// zone is ignored.
    /// </summary>
    bool estadoMensaje = true;
    bool estadoMensaje1 = true;
    [SerializeField] private string FraseSuperiorPermiso;
    [SerializeField] private string FraseRecursos;
    [SerializeField] private string FraseCandadoNaranja;
    [SerializeField] private string FraseCandadoVerde;
    [SerializeField] private string FraseCandadoRojo;
    [SerializeField] private string FraseCelda;
    [SerializeField] private string FraseCandadoAmarillo;
    [SerializeField] private HealthBar healthBar;
    [SerializeField] private Boss boss;
    /// <summary>
    /// Clip table indexed by the interaction branches; indices 0 to 7 are used, so it needs at
    /// least eight clips.
    /// </summary>
    [SerializeField] private AudioClip[] audios;
    /// <summary>
    /// Boss side-room markers: element 0 for the right room and element 1 for the left, both
    /// activated by BossDoorsActivate.
    /// </summary>
    [SerializeField] private GameObject [] marker; 
    /// <summary>
    /// Latches that make each boss health threshold fire only once.
    /// </summary>
    bool doorBossRight = false;
    bool doorBossLeft = false;

    /// <summary>
    /// Raw axis values, each -1, 0 or 1, written in Update and read in FixedUpdate and Animations.
    /// </summary>
    float h = 0;
    float v = 0;

    /// <summary>
    /// Key flags, set when the matching key is picked up; each enables its padlock branch in
    /// Interaciones.
    /// </summary>
    [HideInInspector] public bool estadoAzul = false;
    [HideInInspector] public bool estadoVerde = false;
    [HideInInspector] public bool estadoRojo = false;
    [HideInInspector] public bool estadoAmarillo = false;
    [HideInInspector] public bool estadoNaranja = false;
    /// <summary>
    /// Set by picking up the medicine or the book; they gate the Recursos and SuperiorPermiso doors
    /// and are never cleared.
    /// </summary>
    [HideInInspector] public bool estadomedicina = false;
    [HideInInspector] public bool estadolibro = false;
    /// <summary>
    /// Door flags, set by a key pickup or by BossDoorsActivate; most are cleared once their door
    /// opens, so that door's trigger fires once.
    /// </summary>
    bool estadoSuperior = false;
    bool estadoCelda = false;
    bool estadoInferior = false;
    bool estadoboss = false;
    bool estadoIzquierda = false;
    bool estadoDerecho = false;
    bool estadoCofre = false;

    //Instanciar llaves
    [SerializeField] private GameObject LLaveNaranjaPrefab;
    [SerializeField] private GameObject LLaveAzulPrefab;
    [SerializeField] private GameObject MedicinaPrefab;
    [SerializeField] private GameObject LLaveRojaPrefab;
    [SerializeField] private GameObject SpawnBichoGuardianPrefab;
    [SerializeField] private GameObject SpawnGuardiaMiniBossPrefab;
    [SerializeField] private GameObject SpawnBichoVoladorPrefab;

    private void Start()
    {
        playerRb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        rot = transform.GetChild(0).GetComponent<Rotate>();
        rotateScr = GetComponentInChildren<Rotate>();
        sR = GetComponent<SpriteRenderer>();
        CandadoAzul = GameObject.FindGameObjectWithTag("CandadoAzul");
        CandadoRojo = GameObject.FindGameObjectWithTag("CandadoRojo");
        CandadoVerde = GameObject.FindGameObjectWithTag("CandadoVerde");
        CandadoNaranja = GameObject.FindGameObjectWithTag("CandadoNaranja");
        CandadoDorado = GameObject.FindGameObjectWithTag("CandadoDorado");
        audioSource = GetComponent<AudioSource>();

        // The bar's maximum comes from the serialized hp, so an Inspector edit to hp also changes
        // the bar.
        healthBar.SetMaxHealth(hp);
    }

    // Update is called once per frame
    void Update()
    {
        // Movement must run before Interaciones so that coll reflects this frame's probe position.
        Movement();
        Animations();
        Interaciones();
        BossDoorsActivate();
    }

    private void FixedUpdate()
    {
        // Normalizing keeps diagonal speed equal to straight speed: h=1, v=1 gives (0.707, 0.707),
        // so with speed 1 and a 0.02 s step the body moves 0.02 units either way. Zero input
        // normalizes to zero, so the body stays put.
        playerRb.MovePosition(playerRb.position + new Vector2(h, v).normalized * speed * Time.fixedDeltaTime);
    }

    private void Movement()
    {
        h = Input.GetAxisRaw("Horizontal"); //Necesario para la gestión de animaciones 
        v = Input.GetAxisRaw("Vertical"); //Valores -1/0/1

        // The probe centre sits one unit from the player toward the cursor; a player at (3, 2)
        // aiming straight right gives (4, 2).
        checker = transform.position + new Vector3(rotateScr.direc.x, rotateScr.direc.y, 0);
        // Returns a single overlapping collider on the interactable layers, or null, so when two
        // overlap only one is handled.
        coll = Physics2D.OverlapCircle(checker, radiusChecker, isInteractable);
    }

    private void Animations()
    {
        // Facing follows the aim direction, not the movement keys, so the sprite faces the cursor
        // while walking in any direction.
        anim.SetFloat("h", rotateScr.direc.x);
        anim.SetFloat("v", rotateScr.direc.y);

        // The walking state comes from raw input only, so pushing into a wall still plays the walk
        // animation.
        if (h != 0 || v != 0)
        {
           anim.SetBool("isWalking", true);
        }
        else anim.SetBool("isWalking", false);
    }

    private void Interaciones()
    {
        if (coll != null)
        {
            Debug.Log(coll);
            // GetKeyDown is true only on the frame E is pressed, so holding the key repeats no
            // action.
            if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("CofreIzquierdo") && !estadocofreIzquierdo)
            {
                GameObject.FindGameObjectWithTag("CofreIzquierdo").GetComponent<Animator>().SetTrigger("Abrir");

                audioSource.clip = audios[2];
                audioSource.Play();

                // The orange key appears at the fixed world point (51, 6.5), not at the chest's
                // own position.
                Instantiate(LLaveNaranjaPrefab, new Vector3(51, 6.5f, 0), Quaternion.identity);
                estadocofreIzquierdo = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("LLaveNaranja"))
            {

                // Destroying the key removes it from the probe, so this branch cannot run twice
                // for the same key.
                Destroy(coll.gameObject);
                audioSource.clip = audios[3];
                audioSource.Play();

                // The orange key enables the orange padlock and the Superior door, and spawns a
                // mini-boss guard at (26, -0.17).
                estadoNaranja = true;
                estadoSuperior = true;

                Instantiate(SpawnGuardiaMiniBossPrefab, new Vector3(26, -0.17f,0),Quaternion.identity);
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("CofreRecursos") && !estadocofreRecursos)
            {
                GameObject.FindGameObjectWithTag("CofreRecursos").GetComponent<Animator>().SetTrigger("Abrir");

                audioSource.clip = audios[2];
                audioSource.Play();

                Instantiate(LLaveAzulPrefab, new Vector3(-26.5f, 7.5f, 0), Quaternion.identity);
                estadocofreRecursos = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("LLaveAzul"))
            {

                Destroy(coll.gameObject);
                audioSource.clip = audios[3];
                audioSource.Play();

                // The blue key enables the blue padlock and the Celda door.
                estadoAzul = true;
                estadoCelda = true;
                Debug.Log(estadoAzul);

                Instantiate(SpawnGuardiaMiniBossPrefab, new Vector3(5, 0.5f, 0), Quaternion.identity);
            }
            else if (Input.GetKeyDown(KeyCode.E) && estadoAzul && coll.CompareTag("CandadoAzul"))
            {
                // The padlock is deactivated rather than destroyed, which also disables its
                // colliders, so it stops blocking and the probe no longer finds it.
                CandadoAzul.SetActive(false);
                audioSource.clip = audios[6];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Celda") && estadoCelda)
            {
                GameObject.FindGameObjectWithTag("Celda").GetComponent<Animator>().SetTrigger("Celda");

                audioSource.clip = audios[0];
                audioSource.Play();

                // Cleared so the cell opens once and spawns only one red key.
                estadoCelda = false;

                Instantiate(LLaveRojaPrefab, new Vector3(-10, 21, 0), Quaternion.identity);
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("LLaveRoja"))
            {

                Destroy(coll.gameObject);
                audioSource.clip = audios[3];
                audioSource.Play();

                estadoRojo = true;
                // The red key enables the red padlock and the Inferior door, and spawns a flying
                // enemy.
                estadoInferior = true;

                Instantiate(SpawnBichoVoladorPrefab, new Vector3(0, 6.26f, 0), Quaternion.identity);
            }
            else if (Input.GetKeyDown(KeyCode.E) && estadoRojo && coll.CompareTag("CandadoRojo"))
            {
                CandadoRojo.SetActive(false);
                audioSource.clip = audios[6];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Inferior") && estadoInferior)
            {
                GameObject.FindGameObjectWithTag("Inferior").GetComponent<Animator>().SetTrigger("Inferior");

                audioSource.clip = audios[0];
                audioSource.Play();

                estadoInferior = false;
            }
            else if (Input.GetKeyDown(KeyCode.E) && estadoNaranja && coll.CompareTag("CandadoNaranja"))
            {
                CandadoNaranja.SetActive(false);
                audioSource.clip = audios[6];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("CofreDerecho") && !estadocofreDerecho)
            {
                GameObject.FindGameObjectWithTag("CofreDerecho").GetComponent<Animator>().SetTrigger("Abrir");

                audioSource.clip = audios[1];
                audioSource.Play();

                Instantiate(MedicinaPrefab, new Vector3(55.5f, 5.5f, 0), Quaternion.identity);
                estadocofreDerecho = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Medicina"))
            {

                Destroy(coll.gameObject);
                audioSource.clip = audios[3];
                audioSource.Play();

                estadomedicina = true;

                Instantiate(SpawnGuardiaMiniBossPrefab, new Vector3(26, -5, 0), Quaternion.identity);
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Recursos") && estadomedicina)
            {

                // estadomedicina is never cleared, so each E press here replays the Recursos
                // trigger.
                GameObject.FindGameObjectWithTag("Recursos").GetComponent<Animator>().SetTrigger("Recursos");

                audioSource.clip = audios[0];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("LLaveVerde"))
            {
                Destroy(coll.gameObject);
                audioSource.clip = audios[3];
                audioSource.Play();

                estadoVerde = true;
                // The green key enables the green padlock and the Cofres door; no enemy spawns for
                // it.
                estadoCofre = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && estadoVerde && coll.CompareTag("CandadoVerde"))
            {
                CandadoVerde.SetActive(false);
                audioSource.clip = audios[6];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Cofres") && estadoCofre)
            {
                GameObject.FindGameObjectWithTag("Cofres").GetComponent<Animator>().SetTrigger("Cofres");

                audioSource.clip = audios[0];
                audioSource.Play();

                estadoCofre = false;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("LLaveMaestra"))
            {

                Destroy(coll.gameObject);
                audioSource.clip = audios[4];
                audioSource.Play();

                estadoAmarillo = true;
                // The master key gates both the golden padlock and the boss door.
                estadoboss = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && estadoAmarillo && coll.CompareTag("CandadoDorado"))
            {
                CandadoDorado.SetActive(false);
                audioSource.clip = audios[6];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Trampilla"))
            {

                // The trapdoor is removed outright, with no flag or key needed.
                Destroy(coll.gameObject);
                audioSource.clip = audios[7];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Libro"))
            {

                Destroy(coll.gameObject);
                audioSource.clip = audios[3];
                audioSource.Play();

                estadolibro = true;

                // The book spawns a guardian enemy and permits the SuperiorPermiso door.
                Instantiate(SpawnBichoGuardianPrefab, new Vector3(-3, 2, 0), Quaternion.identity);
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("SuperiorPermiso") && estadolibro)
            {

                GameObject.FindGameObjectWithTag("SuperiorPermiso").GetComponent<Animator>().SetTrigger("PermisoSuperior");

                audioSource.clip = audios[0];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("Superior") && estadoSuperior)
            {
                GameObject.FindGameObjectWithTag("Superior").GetComponent<Animator>().SetTrigger("Superior");

                audioSource.clip = audios[0];
                audioSource.Play();

                estadoSuperior = false;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("SalaIzquierdaBoss") && estadoIzquierda) {
                GameObject.FindGameObjectWithTag("SalaIzquierdaBoss").GetComponent<Animator>().SetTrigger("IzquierdaBoss");

                audioSource.clip = audios[0];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("SalaDerechaBoss") && estadoDerecho) {
                GameObject.FindGameObjectWithTag("SalaDerechaBoss").GetComponent<Animator>().SetTrigger("DerechaBoss");

                audioSource.clip = audios[0];
                audioSource.Play();
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("CofreMunicionIzquierdo") && !estadocofreMunicionIzquierda) {
                // Ammo chests only animate and play a sound here; nothing is spawned.
                GameObject.FindGameObjectWithTag("CofreMunicionIzquierdo").GetComponent<Animator>().SetTrigger("Municion");

                audioSource.clip = audios[2];
                audioSource.Play();

                estadocofreMunicionIzquierda = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("CofreMunicionDerecho") && !estadocofreMunicionDerecha) {
                GameObject.FindGameObjectWithTag("CofreMunicionDerecho").GetComponent<Animator>().SetTrigger("Municion");

                audioSource.clip = audios[2];
                audioSource.Play();

                estadocofreMunicionDerecha = true;
            }
            else if (Input.GetKeyDown(KeyCode.E) && coll.CompareTag("PuertaBoss") && estadoboss)
            {
                GameObject.FindGameObjectWithTag("PuertaBoss").GetComponent<Animator>().SetTrigger("Boss");

                audioSource.clip = audios[0];
                audioSource.Play();

                estadoboss = false;
            }
            else if (coll.CompareTag("LimiteConMensajeCandadoVerde") && estadoMensaje)
            {
                // Message zones need no key press to appear: overlap alone shows the frame with
                // the configured text every frame. Pressing E hides it and clears the flag, so the
                // message never returns.
                if (estadoMensaje == true)
                {
                    Marco.SetActive(true);
                    TMP.text = FraseCandadoVerde;
                }

                if (Input.GetKeyDown(KeyCode.E))
                {
                    estadoMensaje = false;
                    Marco.SetActive(false);
                }
            }
            else if (coll.CompareTag("LimiteConMensajeCandadoNaranja") && estadoMensaje1)
            {
                if (estadoMensaje1 == true)
                {
                    Marco.SetActive(true);
                    TMP.text = FraseCandadoNaranja;
                }

                if (Input.GetKeyDown(KeyCode.E))
                {
                    estadoMensaje1 = false;
                    Marco.SetActive(false);

                }
            }
            else if (coll.CompareTag("Trampa") && estadoTrampa) {
                // Traps hit on overlap alone: one damage point, a half-second red flash and clip
                // 5, then the cleared flag stops this trap from hitting again.
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa = false;
            }
            else if (coll.CompareTag("Trampa2") && estadoTrampa2) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa2 = false;
            }
            else if (coll.CompareTag("Trampa3") && estadoTrampa3) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa3 = false;           
            }
            else if (coll.CompareTag("Trampa4") && estadoTrampa4) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa4 = false;
            }
            else if (coll.CompareTag("Trampa5") && estadoTrampa5) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa5 = false;
            }
            else if (coll.CompareTag("Trampa6") && estadoTrampa6) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa6 = false;
                
            }
            else if (coll.CompareTag("Trampa7") && estadoTrampa7) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa7 = false;
            }
            else if (coll.CompareTag("Trampa8") && estadoTrampa8) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa8 = false;
            }
            else if (coll.CompareTag("Trampa9") && estadoTrampa9) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa9 = false;
            }
            else if (coll.CompareTag("Trampa10") && estadoTrampa10) {
                TakeDamage(1);
                StartCoroutine(Daño());
                audioSource.clip = audios[5];
                audioSource.Play();
                estadoTrampa10 = false;
            }
        }
    }

    /// <summary>
    /// Coroutine that tints the sprite red for 0.5 s, then sets it back to white.
    /// </summary>
    public IEnumerator Daño() {
        sR.color = Color.red;
        yield return new WaitForSeconds(0.5f);
        sR.color = Color.white;
        yield return new WaitForSeconds(10);
    }




    /// <summary>
    /// For example, hp 5 reaches 0 after five single-point trap hits, which loads the scene at
    /// build index 2 and destroys the player.
    /// </summary>
    public void TakeDamage(int pDamagePoints) //El parámetro es el número de puntos de daño que le queremos restar al prota cuando lo llamen
    {
        hp -= pDamagePoints;
        healthBar.SetHealth(hp);

        if (hp == 0) //Si me quedo sin vida
        {
            SceneManager.LoadScene(2);
            Destroy(this.gameObject);
        }
    }


    private void BossDoorsActivate() {
        // Thresholds are 600 and 300 boss hp. At 650 nothing happens. At 590 the right door and
        // marker[0] enable. Below 300 the left door and marker[1] follow. A drop past both in one
        // frame enables both.
        if (boss.hp <= 600 && !doorBossRight) {
            estadoDerecho = true;
            marker[0].SetActive(true);
            doorBossRight = true;
        }

        if (boss.hp <= 300 && !doorBossLeft) {
            estadoIzquierda = true;
            marker[1].SetActive(true);
            doorBossLeft = true;
        }
    }

    private void Run()
    {

    }

    /// <summary>
    /// Editor sphere showing the probe's position and radius.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(checker, radiusChecker);
    }
}
