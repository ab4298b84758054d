// The menu, walking, aiming, the door fades, and what the player's E and health do in the level.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class PlayerTests
{
    [Fact]
    public void MenuAndGameOverButtonsLoadShowAndQuit()
    {
        Scenes.Open(0);
        Engine.Step();
        Find<ActivateButton>("ActivateButton").Activate();
        Assert.True(Find("Boton").activeSelf);
        bool quit = false;
        Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is removed again before the assertion and
        // does not carry into later tests.
        Application.quitting += onQuit;
        Find<Salir>("Salir").salir();
        Application.quitting -= onQuit;
        Assert.True(quit);

        Find<IniciarJuego>("IniciarJuego").start();
        // The step lets the load that start requests happen, since loads wait for the end of a
        // frame.
        Engine.Step();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("Player"));

        SceneManager.LoadScene(2);
        Engine.Step();
        Find<BotonClick>("BotonClick").VolverMenu();
        Engine.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find("IniciarJuego"));
    }

    [Fact]
    public void PlayerWalksAtSpeedWithNormalizedDiagonalsAndTheCameraFollows()
    {
        Level();
        GameObject player = Find("Player");
        Animator animator = player.GetComponent<Animator>();
        Input.Hold(KeyCode.D);
        Engine.Step();
        Vector3 start = player.transform.position;
        Engine.Run(1);
        // The start is read after one step with D held, so the next second of walking measures
        // speed alone: one unit per second.
        Assert.Equal(1, player.transform.position.x - start.x, 3);
        Assert.True(animator.GetBool("isWalking"));

        Input.Hold(KeyCode.W);
        Engine.Step();
        start = player.transform.position;
        Engine.Run(1);
        // With W and D held each axis gets sqrt(0.5), about 0.707, so the diagonal still covers
        // one unit per second.
        Assert.Equal(Math.Sqrt(0.5), player.transform.position.x - start.x, 3);
        Assert.Equal(Math.Sqrt(0.5), player.transform.position.y - start.y, 3);
        Vector3 camera = Find("Main Camera").transform.position;
        Assert.Equal((player.transform.position.x, player.transform.position.y, -1f), (camera.x, camera.y, camera.z));

        Input.Release(KeyCode.D);
        Input.Release(KeyCode.W);
        Stand(0, 0, 0, -1);
        Engine.Step();
        Assert.False(animator.GetBool("isWalking"));
        // After the keys are released, h and v read (0, -1), the downward aim Stand set, not the
        // last walking direction of right and up.
        Assert.Equal((0f, -1f), (animator.GetFloat("h"), animator.GetFloat("v")));
    }

    [Fact]
    public void PivotTurnsToTheCursorAndTheGunFlipsAndFires()
    {
        Level();
        Engine.Step();
        Rotate pivot = Find<Rotate>("Pivot");
        Stand(0, 0, 0, 2);
        // Aiming straight up gives angle 0 with the pivot's right axis pointing up; aiming left
        // gives 90 and flips the gun sprite vertically.
        Assert.Equal(0, pivot.Angle(), 3);
        Assert.Equal(1, pivot.transform.right.y, 3);

        Stand(0, 0, -2, 0);
        Assert.Equal(90, pivot.Angle(), 3);
        Assert.True(Find<SpriteRenderer>("Gun").flipY);

        Stand(0, 0, 1, 1);
        Assert.False(Find<SpriteRenderer>("Gun").flipY);
        Input.Click();
        Engine.Step();
        GameObject bullet = Find("PlayerBullet(Clone)");
        Vector3 muzzle = Find("Muzzle").transform.position;
        // The bullet starts at the muzzle and one step later moves at (√2, √2): speed 2 along the
        // 45-degree aim, since √(2 + 2) = 2.
        Assert.Equal((muzzle.x, muzzle.y), (bullet.transform.position.x, bullet.transform.position.y));
        Engine.Step();
        Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(Math.Sqrt(2), velocity.x, 3);
        Assert.Equal(Math.Sqrt(2), velocity.y, 3);
    }

    [Fact]
    public void DoorsFade()
    {
        Level();
        Find<PuertaDerecha>("PuertaDerecha").StartAnim();
        Find<PuertaIzquierda>("PuertaIzquierda").StartAnim();
        Assert.True(Find<Animator>("PuertaDerecha").GetBool("DesvanecimientoDerecho"));
        Assert.True(Find<Animator>("PuertaIzquierda").GetBool("DesvanecimientoIzquierda"));
    }

    [Fact]
    public void PlayerAtZeroHealthLoadsGameOverAndTheCameraStays()
    {
        Level();
        GameObject player = Find("Player");
        player.GetComponent<Player>().Set("hp", 1);
        Engine.Step();
        Transform camera = Find("Main Camera").transform;
        // With hp 1, standing on the trap at (-9, -7) ends the run: scene 2 loads, the player is
        // destroyed and the camera stays at (-9, -7, -1).
        Stand(-9, -7, 0, -1);
        Engine.Step();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.True(player == null);
        Assert.Equal((-9f, -7f, -1f), (camera.position.x, camera.position.y, camera.position.z));
        Assert.NotNull(Find("BotonClick"));
    }

    [Fact]
    public void ChestKeyPadlockAndDoorOpenWithEInTurnAndATrapHurtsOnce()
    {
        Level();
        Engine.Step();
        AudioSource audio = Find<AudioSource>("Player");
        Use(0, 0, 0, 1);
        Use(47, 6.5f, 1, 0);
        // Without the orange key the padlock stays active and no sound clip is set.
        Assert.Null(audio.clip);
        Assert.True(Find("CandadoNaranja").activeSelf);

        Use(50, 5, 1, 0);
        Assert.True(Find<Animator>("CofreIzquierdo").GetBool("Abrir"));
        // Opening the left chest drops its key at (51, 6.5); using it there destroys the key,
        // plays the llave clip and spawns one guard.
        GameObject key = Find("LLaveNaranja(Clone)");
        Assert.Equal((51f, 6.5f), (key.transform.position.x, key.transform.position.y));
        Use(50, 6.5f, 1, 0);
        Assert.True(key == null);
        Assert.Equal("llave", audio.clip.name);
        Assert.Equal(1, Count("Guardia(Clone)"));
        Use(47, 6.5f, 1, 0);
        Assert.False(Find("CandadoNaranja").activeSelf);
        Use(47, 9, 1, 0);
        Assert.True(Find<Animator>("Superior").GetBool("Superior"));

        // The trap turns the player red, and after a second on it Health reads 4.
        Stand(-9, -7, 0, -1);
        Engine.Step();
        Assert.Equal(Color.red, Find<SpriteRenderer>("Player").color);
        Engine.Run(1);
        Assert.Equal(4, Health);
    }

    [Fact]
    public void LockMessageShowsWithoutTheKeyOnlyAndClearsOnLeaving()
    {
        Level();
        Engine.Step();
        GameObject frame = Find("Marco");
        TMPro.TextMeshProUGUI text = Find<TMPro.TextMeshProUGUI>("Texto");
        Stand(12, 4, 0, -1);
        Engine.Step();
        Assert.True(frame.activeSelf);
        Assert.Equal("La puerta del jefe necesita la llave maestra", text.text);
        Stand(0, 0, 0, -1);
        Assert.False(frame.activeSelf);
        Assert.Equal("", text.text);

        // With estadoAmarillo set the frame stays hidden at the same spot.
        Find<Player>("Player").estadoAmarillo = true;
        Stand(12, 4, 0, -1);
        Engine.Step();
        Assert.False(frame.activeSelf);
    }

    [Fact]
    public void BossHealthAt600And300UnlocksTheRightThenTheLeftRoom()
    {
        Level();
        Boss boss = Find<Boss>("Boss");
        // Boss hp is set before the first step; at 600, E at (-7, 34) shows the right marker but
        // leaves the left room shut, and E at (7, 34) opens the right room.
        boss.hp = 1000;
        Engine.Step();
        GameObject right = Find("MarkerDerecho");
        Assert.False(right.activeSelf);
        boss.hp = 600;
        Use(-7, 34, -1, 0);
        Assert.True(right.activeSelf);
        Assert.False(Find<Animator>("SalaIzquierdaBoss").GetBool("IzquierdaBoss"));
        Use(7, 34, 1, 0);
        Assert.True(Find<Animator>("SalaDerechaBoss").GetBool("DerechaBoss"));

        // At 300 the same use unlocks the left room; then walking to (8, 31) destroys the right
        // marker, which right == null detects through Object's destroyed check.
        boss.hp = 300;
        Use(-7, 34, -1, 0);
        Assert.True(Find("MarkerIzquierdo").activeSelf);
        Assert.True(Find<Animator>("SalaIzquierdaBoss").GetBool("IzquierdaBoss"));
        Stand(8, 31, 0, -1);
        Engine.Step();
        Assert.True(right == null);
    }

    [Fact]
    public void TrapdoorLoadsItsScene()
    {
        Level();
        Engine.Step();
        // The single frame inside Stand is enough for the trapdoor to load scene 2.
        Stand(20, -10, 0, -1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
}
