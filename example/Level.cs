// The scenes that the editor would have saved, built in code with their [SerializeField] values.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Level
{
    public const int GroundLayer = 3, PlayerLayer = 6;

    // Registers scene 0 (the level), scene 1 (where Finish leads) and the Bullet prefab.
    public static void Setup()
    {
        // A scene's build index is its place in this list: Build must come first to be scene 0,
        // and scene 1 builds nothing.
        SceneManager.sceneBuilders.Clear();
        SceneManager.sceneBuilders.Add(Build);
        SceneManager.sceneBuilders.Add(() => { });
        var bullet = Box("Bullet", 0, 0, 0.3f, 0.3f, true);
        bullet.AddComponent<SpriteRenderer>();
        bullet.AddComponent<Bullet>();
        Resources.Register("Bullet", bullet);
    }

    static void Build()
    {
        // Masks are layer bits: ground = 1 << 3 = 8, character = 1 << 6 = 64.
        LayerMask ground = 1 << GroundLayer, character = 1 << PlayerLayer;
        // Solid ground covers x -28 to 30 and 31 to 44, top at y = 0.
        Box("Ground", 1, -0.5f, 58, 1).layer = GroundLayer;
        Box("Ground", 37.5f, -0.5f, 13, 1).layer = GroundLayer;
        Box("Block", 35, 0.5f, 1, 1).layer = GroundLayer;

        var camera = new GameObject("Main Camera");
        SerializeField.Set(camera.AddComponent<CameraController>(), ("speed", 5f));

        // Centred at y 0.5 with height 1, the player stands on the ground, and its probe at local
        // y -0.5 marks its feet.
        var player = Box("Player", 0, 0.5f, 0.8f, 1);
        player.tag = "Player";
        player.layer = PlayerLayer;
        var controller = Unit<PlayerControler>(player);
        SerializeField.Set(controller, ("speed", 5f), ("lives", 3), ("jumpForce", 7f), ("whatIsGround", ground), ("groundCheck", Child(controller, 0, -0.5f)), ("camera", camera));

        Box("Obstacle", 4, 0.5f, 1, 1, true).AddComponent<Obstacle>();
        Box("HitZone", 7, 0.5f, 1, 1, true).tag = "HitZone";
        Box("DeadZone", -25, 0.5f, 1, 2, true).tag = "DeadZone";
        Box("Finish", 45, 0.5f, 1, 4, true).tag = "Finish";

        var walker = Unit<MovableMonster>(Box("MovableMonster", 12, 0.5f, 1, 1, true));
        SerializeField.Set(walker, ("walkingLengthLeft", 10f), ("walkingLengthRight", 14f));

        var flyer = Unit<FlyingMonster>(Box("FlyingMonster", 21, 4, 1, 1, true));
        SerializeField.Set(flyer, ("walkingLengthLeft", 18f), ("walkingLengthRight", 24f), ("groundCheck", Child(flyer, 0, -0.5f)), ("whatIsGround", ground), ("whatIsCharacter", character));

        var bouncer = Unit<MovableAndBouncingMonster>(Box("MovableAndBouncingMonster", 40, 0.5f, 1, 1, true));
        // The probe is just beyond the left edge (half width 0.5), near the bottom; Transform
        // mirrors it right while the monster is turned.
        SerializeField.Set(bouncer, ("speed", 2f), ("jumpPower", 5f), ("rayDistanceForGround", 0.5f), ("rayDistanceForLet", 1f), ("rayDistanceForCharacter", 5f),
            ("groundDetection", Child(bouncer, -0.6f, -0.4f)), ("whatIsCharacter", character));
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    // A moving unit with the components that the scripts look up.
    static T Unit<T>(GameObject unit) where T : Unit, new()
    {
        unit.AddComponent<Rigidbody2D>();
        unit.AddComponent<SpriteRenderer>();
        unit.AddComponent<Animator>();
        return unit.AddComponent<T>();
    }

    static Transform Child(Component parent, float x, float y)
    {
        var child = new GameObject(parent.gameObject.name + " probe");
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y);
        return child.transform;
    }
}
