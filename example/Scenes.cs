// The build scenes, made from src/'s classes with the fields set as the editor's scenes would set them.
// Missing art is a blank placeholder.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Both ground boxes get this layer and WhatIsGround is built from it as 1 &lt;&lt; 8 = 256, so
    /// the ground check finds only objects on this layer.
    /// </summary>
    private const int groundLayer = 8;

    /// <summary>
    /// List order gives the build indices: Menu is 0, and "Level 0" to "Level 2" are 1 to 3, all
    /// built by Level. A second call appends duplicates; Load still finds the first of each name,
    /// but sceneCountInBuildSettings doubles.
    /// </summary>
    public static void Register()
    {
        Engine.buildScenes.Add(("Menu", Menu));
        for (int i = 0; i < 3; i++)
        {
            Engine.buildScenes.Add(("Level " + i, Level));
        }
    }

    private static void Menu()
    {
        new GameObject("Menu").AddComponent<MenuScreen>();
    }

    // The three levels share one layout, left to right: hazard, wall, crowd, sign, crowd, gap, goal.
    private static void Level()
    {
        // The first ground spans x -10 to 125 and the second 131 to 170, both with their top at y
        // = 0; the gap between them lies over the pit.
        foreach (var ground in new[] { Box("Ground", 57.5f, -1f, 135f, 2f), Box("Ground", 150.5f, -1f, 39f, 2f) })
        {
            ground.tag = "Ground";
            ground.layer = groundLayer;
        }
        // A trigger spanning x 125 to 131 and y -6 to -4, below the ground's top, so only a fall
        // into the gap reaches it.
        Box("Pit", 128f, -5f, 6f, 2f, true).AddComponent<HurtPlayer>();
        // Solid and without a Rigidbody2D, so physics stops the player at it and both objects get
        // OnCollisionEnter2D.
        Box("Hazard", 20f, 0.5f, 1f, 1f).AddComponent<HurtPlayer>();
        var wall = Box("Wall", 45f, 3f, 1f, 6f);
        wall.tag = "Wall";
        wall.AddComponent<ReloadOnRespawn>();
        foreach (var x in new[] { 70f, 110f })
        {
            var crowd = Box("Crowd", x, 1.5f, 2f, 3f);
            crowd.tag = "Crowd";
            crowd.AddComponent<HurtPlayer>();
            crowd.AddComponent<ReloadOnRespawn>();
        }
        // A trigger over x 84 to 86; its Yeet Point sits 4 above it, at (85, 7), and copies of the
        // sign prefab last 1 second.
        var yeet = Box("Crowd Yeet", 85f, 3f, 2f, 6f, true).AddComponent<CrowdYeet>();
        yeet.pancarteYeet = Prefab("Sign", 1f);
        yeet.yeetPoint = Child("Yeet Point", yeet.transform, 0f, 4f).transform;
        Box("Goal", 160f, 3f, 2f, 10f, true).AddComponent<NextLevel>();

        // The bomb's template stays inactive, so only its copies fall and touch things, each with
        // its own cloned Rigidbody2D and Bomb.
        var bomb = Box("Bomb", 0f, 0f, 0.5f, 0.5f);
        bomb.AddComponent<Rigidbody2D>();
        bomb.AddComponent<Bomb>().bombExplosion = Prefab("Explosion", 0.5f);
        bomb.SetActive(false);

        // The 7 by 4 box scaled by (0.25, 0.5) is 1.75 by 2, and the offset 0.5 becomes 0.125, so
        // at (0, 1) it spans x -0.75 to 1 and y 0 to 2, resting on the ground's top.
        var player = Box("Player", 0f, 1f, 7f, 4f);
        player.tag = "Player";
        player.transform.localScale = new Vector3(0.25f, 0.5f, 1f);
        player.GetComponent<BoxCollider2D>().offset = new Vector2(0.5f, 0f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.jumpHeight = 8f;
        movement.maxTimeToSlide = 1f;
        movement.maxTimeToShout = 0.5f;
        movement.maxTimeToBomb = 0.5f;
        // At (0, 0), the box's bottom edge, so a 0.2 circle there touches the ground the player
        // stands on.
        movement.groundCheck = Child("Ground Check", player.transform, 0f, -1f).transform;
        movement.groundCheckRadius = 0.2f;
        movement.WhatIsGround = new LayerMask { value = 1 << groundLayer };
        movement.shoutSprite = Child("Shout Sprite", player.transform, 1f, 1.5f);
        movement.shoutSprite.SetActive(false);
        movement.bombPrefab = bomb;
        movement.bombPoint = Child("Bomb Point", player.transform, 1.5f, 0.5f).transform;
        movement.slideSounds = new[] { Sound("Slide Sound 1"), Sound("Slide Sound 2") };
        movement.shoutSounds = new[] { Sound("Shout Sound 1"), Sound("Shout Sound 2") };
        movement.bombExplosion = Sound("Bomb Explosion");
        movement.jumpSound = Sound("Jump Sound");
        movement.deathSound = Sound("Death Sound");

        var camera = new GameObject("Main Camera").AddComponent<CameraController>();
        camera.transform.position = new Vector3(0f, 2.6f, -10f);
        camera.Target = player;
        camera.followAhead = 3f;
        camera.smoothing = 5f;

        var levelManager = new GameObject("Level Manager").AddComponent<LevelManager>();
        levelManager.thePlayer = movement;
        // A separate object, not a child, so it stays at the start while the player moves.
        levelManager.respawnPosition = new GameObject("Respawn Point").transform;
        levelManager.respawnPosition.position = player.transform.position;
        levelManager.maxLives = 3;
        levelManager.backgroundMusic = Sound("Music");
        // Played while building, so "sound: Music" prints on each load of a level.
        levelManager.backgroundMusic.Play();
        levelManager.winSound = Sound("Win Sound");
        levelManager.victorySound = Sound("Victory Sound");

        var ui = new GameObject("UI").AddComponent<UIManager>();
        levelManager.theUIManager = ui;
        ui.deathScreen = Hidden("Death Screen");
        ui.winScreen = Hidden("Win Screen");
        ui.victoryScreen = Hidden("Victory Screen");
        ui.familySprites = new[] { new Sprite { name = "family 3" }, new Sprite { name = "family 2" }, new Sprite { name = "family 1" } };
        ui.UISprite = new GameObject("Lives Sprite").AddComponent<Image>();
        // Index 0 goes with the "X 3" text set below, matching maxLives 3.
        ui.UISprite.sprite = ui.familySprites[0];
        ui.livesText = new GameObject("Lives Text").AddComponent<Text>();
        ui.livesText.text = "X 3";
    }

    private static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0f);
        var collider = box.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = trigger;
        return box;
    }

    private static GameObject Child(string name, Transform parent, float x, float y)
    {
        var child = new GameObject(name);
        // Set before parenting; the parent setter keeps this world position, so the child stays at
        // (x, y) from its parent and moves with it.
        child.transform.position = parent.position + new Vector3(x, y, 0f);
        child.transform.parent = parent;
        return child;
    }

    private static GameObject Hidden(string name)
    {
        var hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    // Prefabs stay switched off in the scene, so only their copies play.
    private static GameObject Prefab(string name, float timeToDestroy)
    {
        var prefab = Hidden(name);
        // Each copy carries a cloned DestroyOverTime with this timeToDestroy.
        prefab.AddComponent<DestroyOverTime>().timeToDestroy = timeToDestroy;
        return prefab;
    }

    private static AudioSource Sound(string name)
    {
        return new GameObject(name).AddComponent<AudioSource>();
    }
}
