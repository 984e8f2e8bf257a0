/*
 * Registers a builder for the scene under its name and loads it. The builder creates the game's
 * objects in code and wires each script's fields to the objects it makes. The hazard templates and
 * the anchor body go under an inactive holder, so they get no Awake or frame messages and take no
 * part in physics until copied. Make places an object at a local offset, Box adds a tag and a box
 * collider, and Prefab combines both under the holder, so the holder must exist before the first
 * Prefab call.
 */
using System.Collections.Generic;
using Drarofen.BraviNo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets._2D;

/// <summary>
/// Builds the game's scene as the engine would load it: each component on its game object, with
/// its inspector fields set.
/// </summary>
public static class GameScene
{
    public const string Name = "Game";
    public const string PlayStoreLink = "https://play.google.com/store/apps/details?id=com.drarofen.bravino";

    /// <summary>
    /// Null until Build runs; Prefab and the anchor both rely on it.
    /// </summary>
    static Transform Prefabs;

    /// <summary>
    /// Registers the scene under its name and loads it.
    /// </summary>
    public static void Load()
    {
        // Assigning by key replaces an earlier builder of the same name instead of throwing on a
        // duplicate key.
        Frames.Scenes[Name] = Build;
        SceneManager.LoadScene(Name);
    }

    static void Build()
    {
        GameObject holder = new GameObject("Prefabs");
        // Made inactive before any child is added, so nothing created under it gets Awake; a clone
        // gets no parent and so comes out active.
        holder.SetActive(false);
        Prefabs = holder.transform;

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<SoundManager>().Source = managers.AddComponent<AudioSource>();
        managers.AddComponent<PlayerManager>();
        ActionsManager actions = new GameObject("ActionsManager").AddComponent<ActionsManager>();
        actions.ShareMessage = "Swing from the roofs as far as you can!";
        actions.PlayStoreShareLink = PlayStoreLink;

        // A solid 1 by 1 box: overlapping a trigger box sends OnTriggerEnter2D, and overlapping a
        // solid one sends OnCollisionEnter2D.
        GameObject player = Box(Make("Player", null, 0, 0), "Player", 1, 1, false);
        player.layer = LayerMask.NameToLayer("Player");
        PlayerView view = player.AddComponent<PlayerView>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<LineRenderer>().enabled = false;
        view.DistanceJoint = player.AddComponent<DistanceJoint2D>();
        view.DistanceJoint.enabled = false;
        view.PlayerAnimator = player.AddComponent<Animator>();
        // Half a unit above the player's centre; as a child it moves with the player.
        view.CastPoint = Make("CastPoint", player.transform, 0, 0.5f).transform;
        view.Anchor = Make("Anchor", Prefabs, 0, 0).AddComponent<Rigidbody2D>();
        view.ForceMagnitude = 600;

        Box(Make("Roof", null, 0, 15), "Untagged", 400, 1, false).AddComponent<RoofFollow>().PlayerView = view;

        GameObject camera = Make("Main Camera", null, 0, 0);
        // Camera.main finds the camera by this tag, and Program.Show relies on that.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Camera2DFollow follow = camera.AddComponent<Camera2DFollow>();
        follow.target = player.transform;
        follow.damping = 0.2f;

        CameraParallax parallax = Make("Background", null, 0, 0).AddComponent<CameraParallax>();
        parallax.LayerSpeed = 0.5f;
        parallax.BGSize = 20;
        // The tiles sit one BGSize apart, at -20, 0 and 20, so these offsets must change whenever
        // BGSize does.
        parallax.Previous = Make("Tile", parallax.transform, -20, 0);
        parallax.Current = Make("Tile", parallax.transform, 0, 0);
        parallax.Next = Make("Tile", parallax.transform, 20, 0);

        // A child of the camera, so the limit markers at x = 12 stay 12 units ahead of it as it
        // moves.
        ObstacleManager obstacles = Make("Obstacles", camera.transform, 0, 0).AddComponent<ObstacleManager>();
        obstacles.Player = view;
        // Chained assignment gives one Transform to all three upper limits; the three lower ones
        // share the marker at (12, -5).
        obstacles.UpperLimit = obstacles.UpperWarningLimit = obstacles.LaserObstacleUpperLimit = Make("UpperLimit", obstacles.transform, 12, 5).transform;
        obstacles.LowerLimit = obstacles.LowerWarningLimit = obstacles.LaserObstacleLowerLimit = Make("LowerLimit", obstacles.transform, 12, -5).transform;
        Chopper chopper = Prefab("Chopper", "Enemy", 2, 1, false).AddComponent<Chopper>();
        chopper.Frequency = 2;
        obstacles.Obstacles = new List<Obstacle> { chopper };
        obstacles.LaserObstacle = Prefab("Laser", "Laser", 0.5f, 4, true);
        obstacles.LaserObstacleRate = 10;
        obstacles.Missile = Make("MissileWarning", Prefabs, 0, 0);
        // The cast point is a child of the warning, so Instantiate copies it along with the
        // warning and points the clone's field at the copied child.
        obstacles.Missile.AddComponent<MissileManager>().MissileCastPoint = Make("MissileCastPoint", obstacles.Missile.transform, 2, 0).transform;
        obstacles.MissileFrequency = 8;
        obstacles.GaintChopper = Prefab("GaintChopper", "GaintChopper", 3, 3, true);
        GaintChopper gaint = obstacles.GaintChopper.AddComponent<GaintChopper>();
        // The bullet limits sit 4 units behind the GaintChopper, 2 above and 2 below; like the
        // cast point, they are cloned with it.
        gaint.PlayerBulletUpperLimit = Make("PlayerBulletUpperLimit", gaint.transform, -4, 2).transform;
        gaint.PlayerBulletLowerLimit = Make("PlayerBulletLowerLimit", gaint.transform, -4, -2).transform;
        obstacles.GaintChopperFrequency = 15;
        // A 1 by 12 trigger, so it spans y from -6 to 6, kept 12 units behind the camera.
        Box(Make("ObstacleDestroyer", camera.transform, -12, 0), "Untagged", 1, 12, true).AddComponent<ObstacleDestroyer>();

        // Cleared first so that a rebuild leaves one entry per name instead of duplicates.
        Frames.Assets.Clear();
        Frames.Assets.Add(Prefab("Missile", "Enemy", 1, 0.5f, false).AddComponent<Missile>().gameObject);
        Frames.Assets.Add(Prefab("PlayerBullet", "PlayerBullet", 0.5f, 0.5f, true).AddComponent<PlayerBullet>().gameObject);
        // Splitting on single spaces gives 15 clips, and each one carries only its name.
        foreach (string clip in "Web Jump1 Jump2 Jump3 Jump4 Jump5 Jump6 Jump7 Jump8 Jump9 PlayerHit Zap Missile Chopper One".Split(' '))
            Frames.Assets.Add(new AudioClip { name = clip });

        Transform canvas = Make("Canvas", null, 0, 0).transform;
        view.MenuUI = Make("MenuUI", canvas, 0, 0);
        view.GameplayUI = Make("GameplayUI", canvas, 0, 0);
        view.Speed = Make("Speed", view.GameplayUI.transform, 0, 0).AddComponent<Text>();
        view.Score = Make("Score", view.GameplayUI.transform, 0, 0).AddComponent<Text>();
        view.GameOverUI = Make("GameOverUI", canvas, 0, 0);
        view.GameOverUIScore = Make("Score", view.GameOverUI.transform, 0, 0).AddComponent<Text>();
        view.GameOverUIHighScore = Make("Best", view.GameOverUI.transform, 0, 0).AddComponent<Text>();
        view.PauseUI = Make("PauseUI", canvas, 0, 0);
        view.Boost = Make("Boost", canvas, 0, 0);
        // Of the panels, only MenuUI stays active, so the first printout shows the menu.
        foreach (GameObject panel in new[] { view.GameplayUI, view.GameOverUI, view.PauseUI, view.Boost })
            panel.SetActive(false);
        view.SoundOn = new Sprite { name = "SoundOn" };
        view.SoundOff = new Sprite { name = "SoundOff" };
        view.SoundIcon = Make("SoundIcon", canvas, 0, 0).AddComponent<Image>();
        view.BGMAudio = canvas.gameObject.AddComponent<AudioSource>();

        Box(Make("Coin", null, 4, 4), "Collectible", 1, 1, true);
        Box(Make("SkillZone", null, 7, 7), "SkillZone", 1, 1, true);
        Make("SumZero", null, 0, 0).AddComponent<SumZero>();
        Make("Test", null, 0, 0).AddComponent<test>();
    }

    /// <summary>
    /// The parent setter keeps the world position, and the local position then overwrites it, so x
    /// and y are offsets from the parent, or world coordinates when there is no parent.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Box(GameObject g, string tag, float width, float height, bool trigger)
    {
        g.tag = tag;
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// A hazard kept out of play under the prefab holder, on the layer the web's ray passes.
    /// </summary>
    static GameObject Prefab(string name, string tag, float width, float height, bool trigger)
    {
        GameObject g = Box(Make(name, Prefabs, 0, 0), tag, width, height, trigger);
        g.layer = LayerMask.NameToLayer("Obstacle");
        return g;
    }
}
