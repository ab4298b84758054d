// The game's three scenes, built in code the way Unity would load them from the scene files:
// 0 the menu, 1 the level, 2 the game-over screen. Script values stay at their defaults.
using System.Linq;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene is made by Build, which Open hooks to SceneManager.sceneLoaded, so scenes loaded
/// later in the session are built by the same handler.
/// </summary>
public static class Scenes
{
    public const int InteractableLayer = 6;

    /// <summary>
    /// Starts a new play session at the scene of that index.
    /// </summary>
    public static void Open(int index)
    {
        // Reset comes first so that objects, coroutines, input and time from an earlier session
        // are gone before Build adds the new scene. Build is subscribed before LoadScene, so the
        // handler is in place when the load happens.
        Engine.Reset();
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.buildIndex);
        SceneManager.LoadScene(index);
        // This one Step moves Time.time from 0 to 0.02 before the host reads its first command.
        Engine.Step();
    }

    private static void Build(int index)
    {
        // Index 0 is the menu and index 1 is the level. Every other index, 2 included, builds the
        // game-over screen.
        if (index == 0)
        {
            Make("IniciarJuego", 0, 1).AddComponent<IniciarJuego>();
            Make("Salir", 0, -1).AddComponent<Salir>();
            GameObject button = Make("Boton", 0, -2);
            // The button starts inactive, and the only reference to it is ActivateButton's btn
            // field.
            button.SetActive(false);
            Make("ActivateButton", 0, 0).AddComponent<ActivateButton>().Set("btn", button);
        }
        else if (index == 1)
        {
            Level();
        }
        else
        {
            Make("BotonClick", 0, 0).AddComponent<BotonClick>();
        }
    }

    private static void Level()
    {
        GameObject cameraObject = Make("Main Camera", 0, 0);
        cameraObject.transform.position = new Vector3(0, 0, -1);
        Camera camera = cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<CamaraSeguimiento>();
        GameObject frame = Make("Marco", 0, 0);
        // Texto is a child of Marco, so deactivating Marco also hides the text. The same frame and
        // text go to both Player and LimiteCandadoMensaje, so the two share one message box.
        TextMeshProUGUI text = Make("Texto", 0, 0, "Untagged", frame.transform).AddComponent<TextMeshProUGUI>();
        frame.SetActive(false);
        // Pared gets its collider straight from AddComponent, not through Circle, so its radius
        // and trigger setting stay at the component's defaults.
        Make("Pared", 3, 0, "Wall").AddComponent<CircleCollider2D>();

        // The boss: its root moves and finds the player, its child fights. Bodies pass through each
        // other here, so the A* agents stop where their solid colliders would meet instead; the
        // boss walks at half the player's speed, so that the player can keep away from its volleys.
        GameObject bossRoot = Make("BossRoot", 0, 40);
        bossRoot.AddComponent<AIDestinationSetter>();
        AIPath bossPath = bossRoot.AddComponent<AIPath>();
        bossPath.maxSpeed = 0.5f;
        // 1.4 is the boss's solid radius of 1 plus the player's 0.4, which is the distance at
        // which the two circles touch.
        bossPath.endReachedDistance = 1.4f;
        bossRoot.AddComponent<BossAI>();
        Circle(bossRoot, 6, true);
        GameObject bossHud = Make("BossHealthBar", 0, 0);
        // Set returns the HealthBar itself, so bossBar already has its slider wired. The slider
        // lives on the same BossHealthBar object, which starts inactive and is also passed to Boss
        // as guiHP.
        HealthBar bossBar = bossHud.AddComponent<HealthBar>().Set("slider", bossHud.AddComponent<Slider>());
        bossHud.SetActive(false);
        // The Boss child sits at local (0, 0), so it follows BossRoot from (0, 40). It has a solid
        // circle of radius 1 and a trigger of radius 6.
        GameObject bossObject = Make("Boss", 0, 0, "Boss", bossRoot.transform);
        Circle(bossObject, 1, false);
        Circle(bossObject, 6, true);
        bossObject.AddComponent<Animator>();
        bossObject.AddComponent<SpriteRenderer>();
        bossObject.AddComponent<BossSpriteDir>();
        // The exits are inactive objects at (-4, 44) and (4, 44), four units above the boss's
        // start.
        Boss boss = bossObject.AddComponent<Boss>()
            .Set("prefabShot", Shot<BossBullet>("BossBullet", false))
            .Set("prefabSpiralShot", Shot<BossBulletSpiral>("BossBulletSpiral", false))
            .Set("guiHP", bossHud)
            .Set("healthBar", bossBar)
            .Set("exit", new[] { Inactive(Make("SalidaIzquierda", -4, 44)), Inactive(Make("SalidaDerecha", 4, 44)) });
        Interactable("SalaDerechaBoss", 8, 34, true);
        Interactable("SalaIzquierdaBoss", -8, 34, true);
        // Index 0 is the right marker and index 1 the left. They lie 3 units below SalaDerechaBoss
        // at (8, 34) and SalaIzquierdaBoss at (-8, 34).
        var markers = new[] { Make("MarkerDerecho", 8, 31), Make("MarkerIzquierdo", -8, 31) };
        foreach (GameObject marker in markers)
        {
            Circle(marker, 0.5f, true);
            marker.AddComponent<Marker>();
            marker.SetActive(false);
        }

        // The player, its aiming pivot, the gun and the gun's muzzle.
        GameObject hud = Make("HealthBar", 0, 0);
        // Program.Status finds this object by the exact name HealthBar and reads its Slider, so
        // renaming the object or moving the slider breaks the status line. BossHealthBar does not
        // match that name.
        HealthBar healthBar = hud.AddComponent<HealthBar>().Set("slider", hud.AddComponent<Slider>());
        // The Player tag is how Program.Status finds the player, just as the Boss tag on the boss
        // child is how it finds the Boss and its hp.
        GameObject player = Make("Player", 0, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        Circle(player, 0.4f, false);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<AudioSource>();
        // Gun sits 0.5 along the pivot's local x, and Muzzle sits 0.6 further along the gun's.
        // With the pivot turned 90 degrees, the gun is at (0, 0.5) and the muzzle at (0, 1.1) from
        // the player.
        GameObject pivot = Make("Pivot", 0, 0, "Pivot", player.transform);
        pivot.AddComponent<Rotate>().Set("cam", camera);
        GameObject gun = Make("Gun", 0.5f, 0, "Untagged", pivot.transform);
        Make("Muzzle", 0.6f, 0, "Untagged", gun.transform);
        gun.AddComponent<SpriteRenderer>();
        gun.AddComponent<Gun>().Set("bulletPrefab", Shot<PlayerBullet>("PlayerBullet", true));
        GameObject enemyBullet = Shot<EnemyBullet>("EnemyBullet", true);
        // One enemy bullet prefab serves both shooters. The guard gets a null key, so it has no
        // EnemyMasterKey, and the same inactive guard fills all three spawn fields below.
        GameObject guard = Inactive(Shooter("Guardia", 0, 0, enemyBullet, null));
        // 1 << 6 gives the mask 64, which matches the objects that Interactable puts on layer 6.
        // The clips are made from names, so each one keeps the array position listed here.
        player.AddComponent<Player>()
            .Set("isInteractable", (LayerMask)(1 << InteractableLayer))
            .Set("Marco", frame)
            .Set("TMP", text)
            .Set("FraseCandadoVerde", "El candado verde necesita la llave verde")
            .Set("FraseCandadoNaranja", "El candado naranja necesita la llave naranja")
            .Set("healthBar", healthBar)
            .Set("boss", boss)
            .Set("audios", new[] { "puerta", "cofreMedicina", "cofre", "llave", "llaveMaestra", "trampa", "candado", "trampilla" }.Select(n => new AudioClip(n)).ToArray())
            .Set("marker", markers)
            .Set("LLaveNaranjaPrefab", Inactive(Interactable("LLaveNaranja", 0, 0, false)))
            .Set("LLaveAzulPrefab", Inactive(Interactable("LLaveAzul", 0, 0, false)))
            .Set("MedicinaPrefab", Inactive(Interactable("Medicina", 0, 0, false)))
            .Set("LLaveRojaPrefab", Inactive(Interactable("LLaveRoja", 0, 0, false)))
            .Set("SpawnBichoGuardianPrefab", guard)
            .Set("SpawnGuardiaMiniBossPrefab", guard)
            .Set("SpawnBichoVoladorPrefab", guard);

        // A melee enemy patrolling between two points; it carries the green key.
        GameObject patroller = Make("EnemigoPatrulla", -8, 0);
        patroller.AddComponent<Rigidbody2D>();
        Circle(patroller, 3, true);
        patroller.AddComponent<AIDestinationSetter>();
        // 0.9 is the enemy's solid radius of 0.5 plus the player's 0.4, in the same way as the
        // boss's 1.4.
        patroller.AddComponent<AIPath>().endReachedDistance = 0.9f;
        GameObject enemy = Make("Enemigo", 0, 0, "Enemy", patroller.transform);
        Circle(enemy, 0.5f, false);
        Circle(enemy, 0.7f, true);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<SpriteRenderer>();
        enemy.AddComponent<EnemySpriteDir>();
        enemy.AddComponent<EnemySlash>();
        enemy.AddComponent<EnemyHP>();
        enemy.AddComponent<EnemyGreenKey>().Set("prefabKey", Inactive(Interactable("LLaveVerde", 0, 0, false)));
        GameObject detector = Make("Detector", 0, 0, "Untagged", patroller.transform);
        Circle(detector, 0.7f, true);
        detector.AddComponent<PatrolPointDetector>().Set("tagPatrolPoint", "PuntoPatrulla");
        // Both points share the name and tag PuntoPatrulla and sit 3 units above and below the
        // patroller's start at (-8, 0). The detector's 0.7 circle and a point's 0.3 circle meet
        // once their centres are 1 unit apart.
        var points = new[] { Make("PuntoPatrulla", -8, 3, "PuntoPatrulla"), Make("PuntoPatrulla", -8, -3, "PuntoPatrulla") };
        // Circle returns the collider, so .transform here gives each point's Transform, in the
        // array's order.
        patroller.AddComponent<EnemyPatrol>().Set("patrolPoints", points.Select(p => Circle(p, 0.3f, true).transform).ToArray());

        // A shooting enemy that carries the master key.
        Shooter("EnemigoTirador", 8, -4, enemyBullet, Inactive(Interactable("LLaveMaestra", 0, 0, false)));

        // What the player reaches with E: the orange, green and golden chains first.
        Interactable("CofreIzquierdo", 51, 5, true);
        Interactable("CandadoNaranja", 48, 6.5f, true);
        Interactable("Superior", 48, 9, true);
        Interactable("LimiteConMensajeCandadoNaranja", 44, 6.5f, false);
        Interactable("CandadoVerde", -12, 6, true);
        Interactable("Cofres", -12, 9, true);
        Interactable("LimiteConMensajeCandadoVerde", -14, 4, false);
        Interactable("CandadoDorado", 12, 6, true);
        Interactable("PuertaBoss", 12, 9, true);
        // This zone is made with Make rather than Interactable, so its name differs from its tag,
        // it stays off layer 6 and it has no Animator. Its trigger has radius 1.
        GameObject lockZone = Make("LimiteCandadoDorado", 12, 4, "LimiteConMensajeCandadoAmarillo");
        Circle(lockZone, 1, true);
        lockZone.AddComponent<LimiteCandadoMensaje>().Set("marco", frame).Set("tmpPro", text).Set("frase", "La puerta del jefe necesita la llave maestra");
        Interactable("CofreDerecho", 55.5f, 3.5f, true);
        Interactable("Recursos", 58, 5.5f, true);
        Interactable("CofreRecursos", -26.5f, 5.5f, true);
        Interactable("CandadoAzul", -29, 7.5f, true);
        Interactable("Celda", -29, 10, true);
        Interactable("CandadoRojo", -12, 21, true);
        Interactable("Inferior", -12, 23.5f, true);
        Interactable("Libro", 3, 12, false);
        Interactable("SuperiorPermiso", 6, 12, true);
        Interactable("CofreMunicionIzquierdo", -20, -5, true);
        Interactable("CofreMunicionDerecho", 20, -5, true);
        Interactable("Trampilla", 20, -7, false);
        // i = 1 gives the tag Trampa, and i = 2 to 10 give Trampa2 to Trampa10. The formula x = 2i
        // - 11 places the traps from -9 to 9, two units apart along y = -8.
        for (int i = 1; i <= 10; i++)
        {
            Interactable(i == 1 ? "Trampa" : "Trampa" + i, 2 * i - 11, -8, false);
        }

        GameObject trapdoor = Make("EntradaTrampilla", 20, -10);
        Circle(trapdoor, 0.5f, true);
        // 2 is the index that Build turns into the game-over screen.
        trapdoor.AddComponent<EntradaTrampilla>().Set("SceneIndex", 2);
        GameObject right = Make("PuertaDerecha", 30, 0);
        right.AddComponent<PuertaDerecha>().Set("anim", right.AddComponent<Animator>());
        GameObject left = Make("PuertaIzquierda", -30, 0);
        left.AddComponent<PuertaIzquierda>().Set("anim", left.AddComponent<Animator>());
    }

    private static GameObject Make(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        // x and y become the local position: relative to the parent when one is given, and world
        // coordinates when it is null. Every object starts at z 0.
        var obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }

    private static CircleCollider2D Circle(GameObject obj, float radius, bool trigger)
    {
        CircleCollider2D circle = obj.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
        return circle;
    }

    private static GameObject Inactive(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// Something on the interactable layer, named after its tag; solid ones stop bullets.
    /// </summary>
    private static GameObject Interactable(string tag, float x, float y, bool solid)
    {
        // The name and tag are the same string. When solid is false, the radius 0.5 circle is a
        // trigger. Every interactable gets an Animator.
        GameObject obj = Make(tag, x, y, tag);
        obj.layer = InteractableLayer;
        Circle(obj, 0.5f, !solid);
        obj.AddComponent<Animator>();
        return obj;
    }

    /// <summary>
    /// A shot prefab; a shot with a body is moved by physics, one without by its script.
    /// </summary>
    private static GameObject Shot<T>(string name, bool body) where T : MonoBehaviour, new()
    {
        GameObject shot = Make(name, 0, 0);
        if (body)
        {
            shot.AddComponent<Rigidbody2D>();
        }
        // The body flag also picks the collider. Shots with a Rigidbody2D get a solid circle of
        // radius 0.1, the others a trigger, and in both cases the prefab starts inactive.
        Circle(shot, 0.1f, !body);
        shot.AddComponent<T>();
        return Inactive(shot);
    }

    private static GameObject Shooter(string name, float x, float y, GameObject bullet, GameObject key)
    {
        GameObject root = Make(name, x, y);
        // The Enemy tag and both colliders sit on the Tirador child, not on the named root. Boca
        // is 0.6 below it, the solid circle has radius 0.5 and the trigger reaches 4.
        GameObject body = Make("Tirador", 0, 0, "Enemy", root.transform);
        Make("Boca", 0, -0.6f, "Untagged", body.transform);
        Circle(body, 0.5f, false);
        Circle(body, 4, true);
        body.AddComponent<EnemyShoot>().Set("bulletPrefab", bullet);
        body.AddComponent<EnemyHP>();
        if (key != null)
        {
            body.AddComponent<EnemyMasterKey>().Set("prefabKey", key);
        }
        return root;
    }
}
