// The Splash and Game scenes, built in code as their scene files would build them: every object, component,
// serialized field and inspector listener the scripts reach; sprites, clips and materials are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load, after the previous scene's root objects are gone; objects
/// start active unless active: false is passed.
/// </summary>
public static class Scenes
{
    public static void Splash()
    {
        var init = Obj("SplashInit");
        init.AddComponent<SplashInit>();
        // Menu is an inactive child, so its SoundManager and SplashController get no Start or
        // Update until something activates it.
        var menu = Obj("Menu", init, active: false);
        var volume = Button("ButtonVolume", menu);
        volume.gameObject.AddComponent<Image>();
        menu.AddComponent<AudioSource>();
        // Set takes name and value pairs; volume serves as both SoundManager's buttonSound and
        // SplashController's ButtonVolume.
        var sound = Set(menu.AddComponent<SoundManager>(), "playbtnsound", menu.AddComponent<AudioSource>(),
            "soundOn", Asset<Sprite>("soundOn"), "soundOff", Asset<Sprite>("soundOff"), "buttonSound", volume);
        volume.onClick.AddListener(sound.soundONOFF);
        Set(menu.AddComponent<SplashController>(), "ButtonPlay", Button("ButtonPlay", menu), "ButtonVolume", volume,
            "animator", menu.AddComponent<Animator>());

        var background = Obj("Background");
        background.AddComponent<MeshRenderer>();
        background.AddComponent<BackMovement>();
        Obj("GpgManager").AddComponent<GpgManager>();

        var exit = Obj("ExitController");
        var popup = Obj("QuitPopup", exit, active: false);
        var controller = exit.AddComponent<ExitController>();
        // ButtonNo gets two listeners, NoBtnClick then SetValidTrue, in that order; ButtonYes gets
        // YesBtnClick.
        var no = Button("ButtonNo", popup, controller.NoBtnClick);
        no.onClick.AddListener(controller.SetValidTrue);
        // yesBtn and noBtn take the buttons' GameObjects, not their Button components.
        Set(controller, "QuitPopup", popup, "yesBtn", Button("ButtonYes", popup, controller.YesBtnClick).gameObject, "noBtn", no.gameObject);
    }

    public static void Game()
    {
        var gameManager = Obj("GameManager").AddComponent<GameManager>();
        // Templates sit under an inactive parent, so their scripts get no Start or Update while
        // they are here.
        var prefabs = Obj("Prefabs", active: false);
        var bullet = Obj("Bullet", prefabs, w: 0.2f, h: 0.2f, tag: "Bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<BoxCollider>();
        var enemy = Obj("Enemy", prefabs);
        enemy.AddComponent<Animator>();
        var enemyBody = Obj("EnemyBody", enemy, y: 0.5f, w: 0.6f);
        enemyBody.AddComponent<BoxCollider>();
        // turn rotates about y: -90 points this spawn point's local z axis along -x, toward the
        // player's side, while BulletSpawnPoint's 90 points it along +x.
        var enemySpawn = Obj("EnemyBulletSpawnPoint", enemy, -0.6f, 0.4f, turn: -90);
        Set(enemyBody.AddComponent<EnemyController>(), "Enemy", enemy, "DestroyPartical", Particle("DestroyPartical", prefabs),
            "EnemyBulletSpawnPoint", enemySpawn, "AttackPartical", Particle("AttackPartical", prefabs),
            "enemyDeathSound", enemyBody.AddComponent<AudioSource>());

        // Bases are 2.2 tall with their tops at 1.1; the stick's foot stands on the top right edge.
        var platform = Obj("Platform");
        // x is the centre and width the x scale; the edge child at local (0.5, 0.5) lands on the
        // top right corner through the base's scale, so Base2 at 0.5 with width 0.6 puts it at
        // (0.8, 1.1).
        GameObject Base(string name, float x, float width)
        {
            var b = Obj(name, platform, x, 0, width, 2.2f, "Base");
            // A trigger, so its overlaps with the stick end or the player arrive as
            // OnTriggerEnter, Stay and Exit.
            b.AddComponent<BoxCollider>().isTrigger = true;
            b.AddComponent<PlatformContainer>().LineGenerationPoint = Obj(name + "Edge", b, 0.5f, 0.5f).transform;
            return b;
        }
        var floor = Obj("Floor", platform, 0, -1.5f, 20, 0.1f);
        floor.AddComponent<MeshRenderer>();
        floor.AddComponent<FloorTiling>();

        // Over Base1's centre; kinematic, so Physics never moves it by velocity, and a trigger, so
        // its overlaps come as trigger messages.
        var player = Obj("Player", platform, -2.5f, 1.25f, 0.2f, 0.5f);
        var playerAudio = player.AddComponent<AudioSource>();
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<SphereCollider>().isTrigger = true;
        var model = Obj("Model", player);
        model.AddComponent<Animator>();
        var knife = Obj("Knife", player, active: false);
        var playerController = player.AddComponent<PlayerController>();

        // The stick grows along its y scale; ten of it make one unit of length.
        var line = Obj("Line", null, -2, 1.1f);
        Obj("StickMesh", line, 0, 0.05f, 0.05f, 0.1f).AddComponent<MeshRenderer>().enabled = false;
        // At local y 0.1 the end point rides the y scale: at scale 10, one unit long, it sits 1
        // above the foot.
        var lineEnd = Obj("LineEndPoint", line, 0, 0.1f, 0.1f, tag: "LineEndPoint");
        lineEnd.AddComponent<MeshRenderer>().enabled = false;
        lineEnd.AddComponent<BoxCollider>().isTrigger = true;

        var canvas = Obj("Canvas");
        var score = Text("ScoreValueText", canvas, "0");
        var star = Obj("Star", null, 0.5f, 1.25f, 0.3f, 0.3f);
        star.AddComponent<Animator>();
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<BoxCollider>().isTrigger = true;
        var plusOne = Text("PlusOneScore", canvas, "+1").gameObject;
        plusOne.SetActive(false);
        Set(star.AddComponent<StarController>(), "CoinValueText", Text("CoinValueText", canvas, "0"), "PlusOneScore", plusOne,
            "starPartical", Particle("StarPartical", null), "playerController", playerController);

        // The heart row starts hidden; the same three hearts go to GameManager as playerLife.
        var lives = Obj("PlayerLifeBulb", canvas, active: false);
        var redHeart = Asset<Sprite>("redHeart");
        var hearts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            hearts[i] = Obj("Heart" + (i + 1), lives);
            hearts[i].AddComponent<Image>().sprite = redHeart;
        }

        // The aim turns the bullet spawn point, which faces the enemy.
        var aim = Obj("TargetLine", null, -2.5f, 1.5f, active: false);
        aim.AddComponent<LineRenderer>();
        aim.AddComponent<Animator>();
        var bulletSpawn = Obj("BulletSpawnPoint", aim, 0.3f, turn: 90);
        var shoot = aim.AddComponent<ShootController>();
        var btnShoot = Button("btnShoot", canvas, shoot.Attack).gameObject;
        btnShoot.SetActive(false);

        var sounds = Obj("Sounds");
        // Six sources on one object, told apart only by the fields each is set into; GameManager's
        // audioSources lists all six after the player's own.
        AudioSource stickUp = sounds.AddComponent<AudioSource>(), stickDown = sounds.AddComponent<AudioSource>(),
            gun = sounds.AddComponent<AudioSource>(), scream = sounds.AddComponent<AudioSource>(),
            music1 = sounds.AddComponent<AudioSource>(), music2 = sounds.AddComponent<AudioSource>();
        // Plays on awake.
        music1.Play();
        // shootPartical is the ParticleSystem on BulletSpawnPoint itself, and Player is the Model
        // child, not the Player object.
        Set(shoot, "attackSpeed", 20f, "bulletPrefab", bullet, "bulletSpawnPoint", bulletSpawn, "Player", model,
            "TargetLight", Obj("TargetLight", aim), "shootPartical", bulletSpawn.AddComponent<ParticleSystem>(),
            "shootGunAudio", gun, "playerScreamSound", scream, "gameManager", gameManager);

        var panel = Obj("GameOverPanel", canvas, active: false);
        // The panel starts hidden; PlayerController holds it as GameOverPanel.
        Set(panel.AddComponent<GameOverManager>(), "ButtonPlayAgain", Button("ButtonPlayAgain", panel), "ButtonHome", Button("ButtonHome", panel),
            "ButtonShare", Button("ButtonShare", panel), "ButtonStatus", Button("ButtonStatus", panel), "ButtonRate", Button("ButtonRate", panel),
            "playerScore", Text("PlayerScore", panel, ""), "playerHighScore", Text("PlayerHighScore", panel, ""),
            "backGroundMusic1", music1, "backGroundMusic2", music2);
        playerController.GameOverPanel = panel;
        playerController.Clip_PlayerDeath = Asset<AudioClip>("death");
        playerController.Clip_Coin = Asset<AudioClip>("coin");
        playerController.playerDiePartical = Particle("PlayerDiePartical", prefabs);

        var background = Obj("Background");
        background.AddComponent<MeshRenderer>();
        // Its Awake sets GoogleMobileAdsDemoScript.instance, and its Start requests the first
        // interstitial.
        Obj("Ads").AddComponent<GoogleMobileAdsDemoScript>();

        // GameManager is wired last, once the objects it names exist; the three bases are built
        // inside this call, Base3 at -5.5, left of Base1.
        Set(gameManager, "line", line, "incrementSpeed", 10f, "playerController", playerController, "LineEndPoint", lineEnd.transform,
            "Platform", platform, "Base1", Base("Base1", -2.5f, 1), "Base2", Base("Base2", 0.5f, 0.6f), "Base3", Base("Base3", -5.5f, 1),
            "floor", floor, "player", player, "enemyPrefab", enemy, "directionalLight", Obj("DirectionalLight"), "knifeWeapon", knife,
            "targetLineRenderer", aim, "btnShoot", btnShoot, "star", star, "PlayerLifeBulb", lives, "BackGround", background,
            "ScoreValueText", score, "stickIncrementSound", stickUp, "stickDownSound", stickDown, "playerLife", hearts,
            "blackHeart", Asset<Sprite>("blackHeart"), "redHeart", redHeart,
            "audioSources", new[] { playerAudio, stickUp, stickDown, gun, scream, music1, music2 });
    }

    /// <summary>
    /// x and y give local position with z 0, w and h give local scale with z 1, and turn gives a
    /// rotation about y only; SetParent with false keeps these as local values, and active is
    /// applied last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float w = 1, float h = 1, string tag = "Untagged", float turn = 0, bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform, false);
        o.transform.localPosition = new Vector3(x, y, 0);
        o.transform.localRotation = Quaternion.Euler(new Vector3(0, turn, 0));
        o.transform.localScale = new Vector3(w, h, 1);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// A placeholder asset that carries only its name, which Screen prints in brackets for an
    /// Image's sprite.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static GameObject Particle(string name, GameObject parent)
    {
        var o = Obj(name, parent);
        o.AddComponent<ParticleSystem>();
        return o;
    }

    static Text Text(string name, GameObject parent, string text)
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent, Action listener = null)
    {
        var b = Obj(name, parent).AddComponent<Button>();
        if (listener != null) b.onClick.AddListener(listener);
        return b;
    }

    // Serialized fields, public or private, as the scene file sets them.
    static T Set<T>(T target, params object[] fields)
    {
        // A name the type does not declare as an instance field makes GetField return null, so
        // SetValue throws NullReferenceException; an odd count overruns the array, and a value of
        // the wrong type makes SetValue throw.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        return target;
    }
}
