// What runs on the pathfinding stand-in: the patrolling enemy and the boss fight.
using UnityEngine;
using Pathfinding;
using Xunit;
using static Game;

public class BossTests
{
    [Fact]
    public void EnemyPatrolsPausesChasesThePlayerAndFacesItsWay()
    {
        Level();
        Engine.Step();
        Transform enemy = Find("EnemigoPatrulla").transform;
        Transform sprite = Find("Enemigo").transform;
        // After 2.5 s the enemy sits at y 2.1 and is still there 0.3 s later, a pause; one more
        // second brings it down to between 0.9 and 1.7.
        Engine.Run(2.5f);
        Assert.Equal(2.1f, enemy.position.y, 1);
        Engine.Run(0.3f);
        Assert.Equal(2.1f, enemy.position.y, 1);
        Engine.Run(1);
        Assert.InRange(enemy.position.y, 0.9f, 1.7f);

        // Level with the enemy at x -10.5, the player draws it left: half a second later it is
        // near x -8.5 and its sprite is mirrored with scale x -1.
        Stand(-10.5f, enemy.position.y, 0, -1);
        Engine.Run(0.5f);
        Assert.InRange(enemy.position.x, -8.6f, -8.4f);
        Assert.Equal(-1, sprite.localScale.x);

        // With the player back at the origin the sprite faces right again, and the destination
        // setter's target is a PuntoPatrulla point at y -3.
        Stand(0, 0, 0, -1);
        Engine.Run(0.5f);
        Assert.Equal(1, sprite.localScale.x);
        Transform target = enemy.GetComponent<AIDestinationSetter>().target;
        Assert.True(target.CompareTag("PuntoPatrulla"));
        Assert.Equal(-3, target.position.y);
    }

    [Fact]
    public void BossChasesShootsEnragesSpiralsAndDies()
    {
        Level();
        Find<Player>("Player").Set("hp", 1000);
        Engine.Step();
        Boss boss = Find<Boss>("Boss");
        GameObject root = Find("BossRoot");
        Stand(-3, 35, 0, -1);
        Assert.True(Find("BossHealthBar").activeSelf);
        Engine.Run(1);
        Assert.InRange(root.transform.position.y, 39.3f, 39.7f);
        Assert.Equal(-1, boss.transform.localScale.x);
        Engine.Run(2.5f);
        Assert.True(Health < 1000);

        boss.TakeDamage(200);
        Engine.Step();
        Assert.True(boss.GetComponent<Animator>().GetBool("enrage"));
        Assert.Equal(Color.green, boss.GetComponent<SpriteRenderer>().color);
        Engine.Run(0.2f);
        Assert.Equal(Color.white, boss.GetComponent<SpriteRenderer>().color);
        Engine.Run(10);
        Assert.True(Count("BossBulletSpiral(Clone)") > 0);

        boss.TakeDamage(200);
        Engine.Step();
        Assert.True(boss.GetComponent<Animator>().GetBool("death"));
        Assert.True(Find("SalidaIzquierda").activeSelf && Find("SalidaDerecha").activeSelf);
        Assert.False(Find("BossHealthBar").activeSelf);
        int spiralShots = Count("BossBulletSpiral(Clone)");
        Engine.Run(4.9f);
        // root == null goes through Object's operator, which is also true for a destroyed object,
        // so the root lives through 4.9 s after death and is gone by 5.1 s, with no new spiral
        // bullets in between.
        Assert.False(root == null);
        Assert.InRange(Count("BossBulletSpiral(Clone)"), 0, spiralShots);
        Engine.Run(0.2f);
        Assert.True(root == null);
    }
}
