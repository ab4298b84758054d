// Bullets against enemies, the boss and walls; enemies dying, dropping keys and attacking.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class EnemyTests
{
    /// <summary>
    /// Each click is followed by 0.3 s of frames, so Fire(5) spans 1.5 s of game time.
    /// </summary>
    private static void Fire(int shots)
    {
        for (int i = 0; i < shots; i++)
        {
            Input.Click();
            Engine.Run(0.3f);
        }
    }

    [Fact]
    public void PlayerBulletsHurtEnemiesAndTheBossAndDieOnWalls()
    {
        Level();
        Engine.Step();
        Stand(0, 0, 1, 0);
        Fire(1);
        Assert.Equal(1, Count("PlayerBullet(Clone)"));
        Engine.Run(1);
        Assert.Equal(0, Count("PlayerBullet(Clone)"));

        // The shooter's health lives on the first child of EnemigoTirador; one bullet takes it to
        // 4, and the bullet is gone after the hit.
        EnemyHP shooter = Find("EnemigoTirador").transform.GetChild(0).GetComponent<EnemyHP>();
        Stand(6, -4, 1, 0);
        Fire(1);
        Assert.Equal(4, shooter.hp);
        Assert.Equal(0, Count("PlayerBullet(Clone)"));

        Stand(0, 37.9f, 0, 1);
        Fire(1);
        Assert.Equal(399, Find<Boss>("Boss").hp);
        Assert.Equal(0, Count("PlayerBullet(Clone)"));
    }

    [Fact]
    public void EnemyShotDownDropsItsKeyOnceAndItsParentIsGone()
    {
        Level();
        GameObject carrier = Find("EnemigoTirador");
        // The copy is made before the first step so both carriers start together; killing it later
        // leaves the count of active master keys at one.
        GameObject second = Object.Instantiate(carrier, new Vector3(30, 30, 0), Quaternion.identity);
        Engine.Step();
        Stand(6, -4, 1, 0);
        Fire(5);
        Assert.True(carrier == null);
        GameObject key = Find("LLaveMaestra(Clone)");
        // The first key lies at (8, -4), two units right of where the player stood.
        Assert.Equal((8f, -4f), (key.transform.position.x, key.transform.position.y));

        Stand(28, 30, 1, 0);
        Fire(5);
        Assert.True(second == null);
        Assert.Equal(1, Count("LLaveMaestra(Clone)"));

        // A new game loads the level again, and its carriers drop their keys again.
        Find<EnemyHP>("Enemigo").TakeDamage(5);
        // LoadScene only records the index, so 0.04 s of frames runs to let the pending load
        // replace the level before the new carriers are looked up.
        SceneManager.LoadScene(1);
        Engine.Run(0.04f);
        Find("EnemigoTirador").transform.GetChild(0).GetComponent<EnemyHP>().TakeDamage(5);
        Find<EnemyHP>("Enemigo").TakeDamage(5);
        Engine.Step();
        Assert.Equal(1, Count("LLaveMaestra(Clone)"));
        Assert.Equal(1, Count("LLaveVerde(Clone)"));
    }

    [Fact]
    public void ShooterBulletsComeEveryHalfSecondHurtThePlayerDieOnWallsAndExpire()
    {
        Level();
        Engine.Step();
        Stand(8, -1, 0, -1);
        // Two bullets in 0.9 s fits a half-second interval, since a third would need a full
        // second.
        Engine.Run(0.9f);
        Assert.Equal(2, Count("EnemyBullet(Clone)"));
        Engine.Run(2.3f);
        Assert.Equal(4, Health);

        // The wall placed at (8, -1.3), just below the player, stops the shots, so health stays at
        // 4 over three more seconds.
        Find("Pared").transform.position = new Vector3(8, -1.3f, 0);
        Engine.Run(3);
        Assert.Equal(4, Health);

        Find("Pared").transform.position = new Vector3(3, 0, 0);
        // Far from the shooter, the bullets already in flight all expire within 10.5 s.
        Stand(30, 30, 0, -1);
        Assert.True(Count("EnemyBullet(Clone)") > 0);
        Engine.Run(10.5f);
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
    }

    [Fact]
    public void MeleeEnemySlashesAndFlashesThePlayer()
    {
        Level();
        Engine.Step();
        Vector3 enemy = Find("Enemigo").transform.position;
        Stand(enemy.x + 0.5f, enemy.y, 0, -1);
        Assert.True(Find<Animator>("Enemigo").GetBool("attack"));
        Assert.Equal(4, Health);
        Assert.Equal(Color.red, Find<SpriteRenderer>("Player").color);
        Engine.Run(0.5f);
        Assert.Equal(Color.white, Find<SpriteRenderer>("Player").color);
    }
}
