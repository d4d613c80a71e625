using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class, so that the tests run one at a time on the engine's static state.
public class GameTests
{
    static PlayerControler Player => Find<PlayerControler>();

    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public GameTests()
    {
        Level.Setup();
        SceneManager.LoadScene(0);
        PlayerLoop.Frame(0);
        Frames(1);
    }

    /// <summary>
    /// The axis holds only for these frames, 0.02 s each, and is reset so later frames run without
    /// input.
    /// </summary>
    static void Frames(int count, float axis = 0)
    {
        Input.SetAxis("Horizontal", axis);
        for (int i = 0; i < count; i++) PlayerLoop.Frame(0.02f);
        Input.SetAxis("Horizontal", 0);
    }

    static void Press(string button)
    {
        Input.Press(button);
        Frames(1);
    }

    static void MoveTo(Component component, float x, float y) => component.transform.position = new Vector3(x, y);

    [Fact]
    public void RunMovesAtSpeedAndFacesTheAxis()
    {
        var animator = Player.GetComponent<Animator>();
        // 10 × 0.02 s × speed 5 = 1 unit; two frames back take off 0.2.
        Frames(10, 1);
        Assert.Equal(1f, Player.transform.position.x, 3);
        Assert.True(animator.GetBool("isRun"));
        Frames(2, -1);
        Assert.Equal(0.8f, Player.transform.position.x, 3);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);
        Frames(1);
        Assert.False(animator.GetBool("isRun"));
    }

    [Fact]
    public void JumpOnlyWhileGrounded()
    {
        var body = Player.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(2, -3);
        Press("Jump");
        Assert.Equal(new Vector2(0, 7), body.velocity);
        // At y = 3 the ground probe is far above the ground, so the jump is refused.
        MoveTo(Player, 0, 3);
        body.velocity = Vector2.zero;
        Press("Jump");
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void BulletFliesTheFacingWayPassesItsShooterAndEnds()
    {
        Press("Fire1");
        var bullet = Find<Bullet>();
        Assert.Equal(0.3f, bullet.transform.position.x, 3);
        // The Obstacle at x = 4 stops it; flying left it would still be short of the DeadZone.
        Frames(14);
        Assert.False(bullet);
        Frames(1, -1);
        Press("Fire1");
        bullet = Find<Bullet>();
        Frames(74);
        Assert.True(bullet.transform.position.x < -21);
        Frames(1);
        Assert.False(bullet);
    }

    [Fact]
    public void HitZoneAndObstacleCostLivesWithKnockbackUntilReload()
    {
        var first = Player;
        var body = first.GetComponent<Rigidbody2D>();
        MoveTo(first, 7, 0.5f);
        Frames(1);
        Assert.Equal(new Vector2(-4, 8), body.velocity);
        Assert.True(first.GetComponent<Animator>().GetBool("isHit"));
        first.GetComponent<SpriteRenderer>().flipX = true;
        MoveTo(first, 4, 0.5f);
        Frames(1);
        Assert.Equal(new Vector2(4, 8), body.velocity);
        // x = 0 is clear of both zones, so this frame costs nothing.
        MoveTo(first, 0, 0.5f);
        Frames(1);
        Assert.True(first);
        // The third hit out of three lives reloads the level: the old player is destroyed and a
        // fresh one stands at x = 0.
        MoveTo(first, 7, 0.5f);
        Frames(1);
        Assert.False(first);
        Assert.Equal(0f, Player.transform.position.x);
    }

    [Fact]
    public void DeadZoneReloadsTheLevelAndFinishLoadsSceneOne()
    {
        var first = Player;
        MoveTo(first, -25, 0.5f);
        Frames(1);
        Assert.False(first);
        Assert.Equal(0f, Player.transform.position.x);
        MoveTo(Player, 45, 0.5f);
        Frames(1);
        // Scene 1's builder adds nothing, so no player exists there.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Null(Player);
    }

    [Fact]
    public void CameraLeadsOnTheFacingSideAndHoldsAtTheLeftEdge()
    {
        var camera = Find<CameraController>().transform;
        MoveTo(Player, 20, 10);
        Frames(50, 1);
        Frames(100);
        // The player runs to 20 + 50 × 0.1 = 25; the settled camera sits 1.2 ahead on the facing
        // side.
        Assert.Equal(26.2f, camera.position.x, 2);
        Frames(20, -1);
        Frames(100);
        // Back to 25 - 20 × 0.1 = 23, camera at 23 - 1.2.
        Assert.Equal(21.8f, camera.position.x, 2);
        MoveTo(Player, -1, 10);
        Frames(10);
        Assert.Equal(21.8f, camera.position.x, 2);
    }

    [Fact]
    public void BulletOrDeadZoneKillMonstersAndTheObstacleHarmsOnlyThePlayer()
    {
        var flyer = Find<FlyingMonster>();
        var bouncer = Find<MovableAndBouncingMonster>();
        MoveTo(Player, 0, 10);
        MoveTo(flyer, 2, 10);
        Press("Fire1");
        Frames(5);
        Assert.False(flyer);
        MoveTo(bouncer, 4, 0.5f);
        Frames(1);
        Assert.True(bouncer);
        MoveTo(bouncer, -25, 0.5f);
        Frames(1);
        Assert.False(bouncer);
    }

    [Fact]
    public void MovableMonsterPatrolsAndDiesOnlyFromThePlayer()
    {
        var walker = Find<MovableMonster>();
        var sprite = walker.GetComponent<SpriteRenderer>();
        Assert.True(sprite.flipX);
        Frames(60);
        Assert.InRange(walker.transform.position.x, 13f, 14.1f);
        Assert.False(sprite.flipX);
        Frames(110);
        Assert.InRange(walker.transform.position.x, 10.5f, 11.5f);
        Assert.True(sprite.flipX);
        MoveTo(Player, 9, 0.5f);
        Press("Fire1");
        Frames(5);
        Assert.Null(Find<Bullet>());
        Assert.True(walker);
        MoveTo(Player, walker.transform.position.x, 0.5f);
        Frames(1);
        Assert.False(walker);
    }

    [Fact]
    public void FlyingMonsterPatrolsThenDropsOnThePlayerAndLands()
    {
        var flyer = Find<FlyingMonster>();
        Frames(100);
        Assert.InRange(flyer.transform.position.x, 22.5f, 23.5f);
        Assert.False(flyer.GetComponent<SpriteRenderer>().flipX);
        MoveTo(Player, flyer.transform.position.x, 0.5f);
        Frames(1);
        Assert.Equal(3.8f, flyer.transform.position.y, 3);
        Frames(18);
        Assert.False(flyer);
    }

    [Fact]
    public void BouncingMonsterJumpsAtTheBlockTurnsAtTheEndAndChases()
    {
        var bouncer = Find<MovableAndBouncingMonster>();
        MoveTo(bouncer, 36.4f, 0.5f);
        Frames(1);
        // Facing left, its 1-unit rayDistanceForLet ray from 36.4 reaches 35.4, inside the Block's
        // right edge at 35.5, so it jumps with jumpPower 5.
        Assert.Equal(new Vector2(0, 5), bouncer.GetComponent<Rigidbody2D>().velocity);
        MoveTo(bouncer, 31.7f, 0.5f);
        Frames(10);
        // Its groundDetection probe sits 0.6 to its left, past the ground's edge at 31 once it is
        // below 31.6; there it turns.
        Assert.Equal(-180f, bouncer.transform.eulerAngles.y);
        Assert.InRange(bouncer.transform.position.x, 31.8f, 32f);
        MoveTo(Player, 28, 0.5f);
        // The player at 28 is 3.8 away, inside rayDistanceForCharacter 5.
        Frames(5);
        Assert.InRange(bouncer.transform.position.x, 31.6f, 31.8f);
        Assert.Equal(0f, bouncer.transform.eulerAngles.y);
        MoveTo(Player, 0, 0.5f);
        Frames(10);
        Assert.InRange(bouncer.transform.position.x, 31.5f, 32f);
    }

    [Fact]
    public void MonstersDrawTheirDetectionRays()
    {
        var flyer = Find<FlyingMonster>().transform.position;
        var bouncer = Find<MovableAndBouncingMonster>().transform.position;
        PlayerLoop.Frame(0);
        Assert.Equal(3, Gizmos.lines.Count);
        // Each ray starts at the monster; the bouncer's is its 1-unit rayDistanceForLet to the
        // left.
        Assert.Contains((flyer, flyer + new Vector3(0, -10)), Gizmos.lines);
        Assert.Contains((bouncer, bouncer + new Vector3(-1, 0)), Gizmos.lines);
    }
}
