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
        Application.quitting += onQuit;
        Find<Salir>("Salir").salir();
        Application.quitting -= onQuit;
        Assert.True(quit);

        Find<IniciarJuego>("IniciarJuego").start();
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
        Assert.Equal(1, player.transform.position.x - start.x, 3);
        Assert.True(animator.GetBool("isWalking"));

        Input.Hold(KeyCode.W);
        Engine.Step();
        start = player.transform.position;
        Engine.Run(1);
        Assert.Equal(Math.Sqrt(0.5), player.transform.position.x - start.x, 3);
        Assert.Equal(Math.Sqrt(0.5), player.transform.position.y - start.y, 3);
        Vector3 camera = Find("Main Camera").transform.position;
        Assert.Equal((player.transform.position.x, player.transform.position.y, -1f), (camera.x, camera.y, camera.z));

        Input.Release(KeyCode.D);
        Input.Release(KeyCode.W);
        Stand(0, 0, 0, -1);
        Engine.Step();
        Assert.False(animator.GetBool("isWalking"));
        Assert.Equal((0f, -1f), (animator.GetFloat("h"), animator.GetFloat("v")));
    }

    [Fact]
    public void PivotTurnsToTheCursorAndTheGunFlipsAndFires()
    {
        Level();
        Engine.Step();
        Rotate pivot = Find<Rotate>("Pivot");
        Stand(0, 0, 0, 2);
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
}
