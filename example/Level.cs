// The example's level: what the engine's scene and prefab files would hold, built in code with the
// plainest values that let each job play out in a few seconds. Registered as the scene "Main".
using EZCameraShake;
using TMPro;
using UnityEngine;
using UnityEngine.Experimental.Rendering.LWRP;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    /// <summary>Where the seven weapons lie, from left to right, at y = 10.</summary>
    public static readonly float[] weaponX = { -30, -20, -10, 0, 10, 20, 30 };
    /// <summary>
    /// Build places the cat and the PopText zone from these two values, so changing either one here
    /// moves that object.
    /// </summary>
    public static readonly Vector2 catPosition = new Vector2(35, -15);
    public static readonly Vector2 popTextPosition = new Vector2(-30, -15);

    /// <summary>
    /// The name given to Register and to LoadScene must match; Build is handed over as the scene's
    /// builder rather than called here.
    /// </summary>
    public static void Load()
    {
        SceneManager.Register("Main", Build);
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Sets the world position before parenting; SetParent with worldPositionStays false then keeps
    /// that vector as the local position, so x and y become offsets from the parent and are scaled
    /// by it. Example: Make("Muzzle", parent: weapon, x: 1, y: 0.3f) sits one unit right of and 0.3
    /// above the weapon's origin.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, 0);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject g = Make(name, tag);
        g.MakePrefab();
        return g;
    }

    static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();
    /// <summary>
    /// Clips are built with nothing but a name, so the name is what tells Build's sounds apart.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A square collider of side size; calling it twice on one object, as Build does for two
    /// bonuses, leaves two colliders on that object.
    /// </summary>
    static BoxCollider2D Box(GameObject g, float size, bool trigger)
    {
        var box = Add<BoxCollider2D>(g);
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
        return box;
    }

    static SpriteRenderer Sprite(GameObject g)
    {
        var sprite = Add<SpriteRenderer>(g);
        sprite.sprite = new Sprite { name = g.name };
        return sprite;
    }

    static void Scale(GameObject g, float s) => g.transform.localScale = new Vector3(s, s, 1);
    /// <summary>
    /// The text and slider sit on a child named Text or Slider, not on the given object;
    /// Program.Status and Program.Bar reach them with GetComponentInChildren.
    /// </summary>
    static TMP_Text Text(GameObject parent) => Add<TextMeshProUGUI>(Make("Text", parent: parent));
    static Slider Bar(GameObject parent) => Add<Slider>(Make("Slider", parent: parent));

    static GameObject Effect(string name, float duration)
    {
        GameObject g = Prefab(name);
        Add<ParticleSystem>(g).duration = duration;
        return g;
    }

    /// <summary>
    /// Each popup holds FloatingDamage, an Animator and a child text; Program.Status lists every
    /// FloatingDamage by that child's text.
    /// </summary>
    static GameObject Popup(string name)
    {
        GameObject g = Prefab(name);
        Add<FloatingDamage>(g);
        Add<Animator>(g);
        Text(g);
        return g;
    }

    /// <summary>
    /// Whatever T is, the shot is a prefab tagged FriendShot with a solid box of side 0.5 and the
    /// same sound and one-sprite array; the constraint lets RocketShot, PunchScript and the plain
    /// GraineShotScript share these fields.
    /// </summary>
    static T Shot<T>(string name, float speed, GameObject explosion) where T : GraineShotScript
    {
        GameObject g = Prefab(name, "FriendShot");
        Add<Rigidbody2D>(g);
        Box(g, 0.5f, false);
        Sprite(g);
        var shot = Add<T>(g);
        shot.speed = speed;
        shot.explosion = explosion;
        shot.soundExplosion = Clip("explosion");
        shot.sprites = new[] { new Sprite { name = "graine" } };
        return shot;
    }

    /// <summary>
    /// Adds only a solid box of side 1; callers that want a wider trigger area add a second box
    /// themselves.
    /// </summary>
    static T Bonus<T>(string name, int score, string popText, string sound, GameObject explosion) where T : Bonuses
    {
        GameObject g = Prefab(name);
        Add<Rigidbody2D>(g);
        Box(g, 1, false);
        var bonus = Add<T>(g);
        bonus.score = score;
        bonus.popText = popText;
        bonus.pickupEffect = explosion;
        bonus.pickupSound = Clip(sound);
        return bonus;
    }

    /// <summary>
    /// A SpawnSelector child one unit to the weapon's right; y spreads several muzzles on one
    /// weapon, as with the gun's two at +0.3 and -0.3.
    /// </summary>
    static GameObject Muzzle(GameObject weapon, float y)
    {
        GameObject m = Make("Muzzle", parent: weapon, x: 1, y: y);
        Add<SpawnSelector>(m);
        return m;
    }

    /// <summary>
    /// Places the weapon in the scene, not as a prefab, at weaponX[index], y = 10, with a trigger
    /// box of side 2. The values set here are defaults: Build later overrides coolDown for the
    /// bazooka and the dash, weaponSpeed for the sword, and magnitude and fadeOutTime for the dash.
    /// </summary>
    static T Weapon<T>(int index, string weaponName) where T : WeaponScript
    {
        GameObject g = Make(weaponName, "Weapon", null, weaponX[index], 10);
        Box(g, 2, true);
        Sprite(g);
        var w = Add<T>(g);
        w.weaponName = weaponName;
        w.animationName = "shoot";
        w.pickupSound = Clip("pickup");
        w.weaponSound = Clip(weaponName);
        w.damage = 1;
        w.coolDown = 0.3f;
        w.weaponSpeed = 20;
        w.magnitude = w.fadeOutTime = 0.5f;
        return w;
    }

    /// <summary>
    /// Used for both the big meteor and its debris; choc and explosion get the same prefab, and
    /// Build lowers hp and damages for the debris after the call.
    /// </summary>
    static MeteorEnemy Meteor(string name, float scale, GameObject explosion, GameObject[] debris, GameObject[] loot)
    {
        GameObject g = Prefab(name, "Enemy");
        Scale(g, scale);
        Add<Rigidbody2D>(g);
        Box(g, 1, false);
        SpriteRenderer sprite = Sprite(g);
        var m = Add<MeteorEnemy>(g);
        m.sprite = sprite;
        m.name = "Météore";
        m.hp = 3;
        m.damages = 5;
        m.rotateSpeed = 90;
        m.choc = explosion;
        m.explosion = explosion;
        m.meteorDebris = debris;
        m.bonuses = loot;
        m.chance = 30;
        m.flashColor = Color.white;
        return m;
    }

    /// <summary>
    /// Each prefab is built before the objects whose fields take it: explosion before every shot,
    /// bonus and enemy, loot before the meteor and the cat, debris before the meteor.
    /// </summary>
    static void Build()
    {
        // Registered under paths rather than held in fields, so scripts load them by these exact
        // strings.
        Resources.Register("Prefabs/PopDmg", Popup("PopDmg"));
        Resources.Register("Prefabs/PopScoreMax", Popup("PopScoreMax"));
        Resources.Register("Prefabs/TakeDamage", Popup("TakeDamage"));
        GameObject healthBar = Prefab("HealthBar");
        Add<Slider>(healthBar);
        Resources.Register("Prefabs/HealthBar", healthBar);

        GameObject camera = Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        // An orthographic size of 28 shows 28 units above and below the camera's centre, so y from
        // -28 to 28: the weapons at y 10 and the cat and PopText zone at y -15 all start in view.
        Add<Camera>(camera).orthographicSize = 28;
        // CameraShaker sets its static Instance in Awake, so shakes can reach this camera without
        // a reference to it.
        Add<CameraShaker>(camera);

        // The HUD.
        GameObject canvas = Make("Canvas");
        GameObject score = Make("GUI - Score", "GUI - Score", canvas);
        Add<Animator>(score);
        Text(score);
        GameObject combo = Make("GUI - Combo", "GUI - Combo", canvas);
        Add<Animator>(combo);
        GameObject retry = Make("GUI - Retry", "GUI - Retry", canvas);
        Add<MenuScript>(retry);
        Bar(Make("GUI - Equip", "GUI - Equip", canvas));
        // Program.Bar finds these two by tag and needs a Slider below each, so both tag and slider
        // must stay for the status line to print.
        foreach (string bar in new[] { "GUI - HealthBar", "GUI - ShieldBar" })
        {
            GameObject g = Make(bar, bar, canvas);
            Add<Animator>(g);
            Bar(g);
        }
        foreach (string bar in new[] { "GUI - Reload1", "GUI - Reload2", "GUI - DashBar" }) Bar(Make(bar, bar, canvas));
        Add<Animator>(Make("GUI - LifeManager", "GUI - LifeManager", canvas));
        // The object holding BoundaryContactColor stands outside the canvas, while its four edge
        // images are canvas children.
        var edges = Add<BoundaryContactColor>(Make("BoundaryContactColor"));
        Image Edge(string side) => Add<Image>(Make("Boundary " + side, parent: canvas));
        edges.boundaryLeft = Edge("Left");
        edges.boundaryRight = Edge("Right");
        edges.boundaryTop = Edge("Top");
        edges.boundaryBottom = Edge("Bottom");
        // Alpha 0 makes each edge red but invisible at the start.
        foreach (Image edge in new[] { edges.boundaryLeft, edges.boundaryRight, edges.boundaryTop, edges.boundaryBottom })
            edge.color = new Color(1, 0, 0, 0);

        GameObject effects = Make("Effectmanager");
        var sound = Add<Effectmanager>(effects);
        sound.efxSource = Add<AudioSource>(effects);
        sound.weaponSource1 = Add<AudioSource>(effects);
        sound.weaponSource2 = Add<AudioSource>(effects);
        sound.musicSource = Add<AudioSource>(effects);

        var names = Add<NameGenerator>(Make("NameGenerator", "NameGenerator"));
        names.rn = new RandomName
        {
            prefixe = new[] { "Grand", "Petit", "Sombre" },
            nom = new[] { "Rocher", "Caillou" },
            suffixe = new[] { "le Terrible", "le Lent", "du Vide" },
        };

        // Prefabs that the scripts instantiate.
        GameObject explosion = Effect("Explosion", 1);
        var randomness = Add<IncreaseParticleRandomness>(explosion);
        randomness.globalRandomnessPosition = 1;
        randomness.constantMax = 2;
        // Chained assignment: all three frequencies become 1.
        randomness.positionFrequency = randomness.rotationFrequency = randomness.sizeFrequency = 1;

        // This bonus ends with two boxes, the solid one of side 1 from Bonus and this trigger of
        // side 8.
        Bonuses plain = Bonus<Bonuses>("Bonus", 50, "Bonus !", "pickup", explosion);
        Box(plain.gameObject, 8, true);
        plain.direction = new Vector2(-1, 0);
        GameObject bonus = plain.gameObject;
        GameObject refill = Bonus<BonusHpRefill>("HpRefill", 10, "Soin !", "heal", explosion).gameObject;
        GameObject attracted = Bonus<Bonuses>("EffectBonus", 20, "Effet !", "pickup", explosion).gameObject;
        // bonusRadius is the trigger box of side 10 added here, on top of the solid box of side 1.
        var bonusEffect = Add<BonusEffect>(attracted);
        bonusEffect.effect = Effect("Effect", 1);
        bonusEffect.bonusRadius = Box(attracted, 10, true);
        bonusEffect.speed = new Vector2(2, 2);
        bonusEffect.newDirection = new Vector2(0, -1);
        // The meteor and the cat share this list; its entries differ in class, score (50, 10, 20)
        // and pop text.
        GameObject[] loot = { bonus, refill, attracted };

        // Debris gets empty debris and loot arrays, so it has nothing of its own to split into or
        // drop; its hp, damages and score are then set apart from the meteor's.
        MeteorEnemy debris = Meteor("Debris", 1, explosion, new GameObject[0], new GameObject[0]);
        debris.hp = 1;
        debris.damages = 2;
        debris.score = 20;
        // The same debris prefab appears twice in the list; at scale 3 the meteor's box of side 1
        // covers three units.
        MeteorEnemy meteor = Meteor("Meteor", 3, explosion, new[] { debris.gameObject, debris.gameObject }, loot);

        GameObject graine = Shot<GraineShotScript>("GraineShot", 40, explosion).gameObject;
        // Only this shot gets DestroyOutOfCamera; the rocket, charged shot and fist are built
        // without it.
        Add<DestroyOutOfCamera>(graine);

        // The game's own objects.
        GameObject controllerObject = Make("GameController", "GameController");
        var controller = Add<GameController>(controllerObject);
        // comboText reuses the combo HUD object, while the game-over and killed-by texts sit on
        // untagged canvas children.
        controller.comboText = Text(combo);
        controller.gameOverText = Text(Make("GUI - GameOver", parent: canvas));
        controller.deathByText = Text(Make("GUI - DeathBy", parent: canvas));
        controller.gameOverTextes = new[] { "Game Over", "Perdu !", "Fin de partie" };
        controller.comboStartToEnd = 2;
        controller.comboEnding = 4;
        // The wave settings share the controller's object, and the hazard list holds just the
        // meteor prefab.
        var waves = Add<MeteorManager>(controllerObject);
        waves.hazards = new[] { meteor.gameObject };
        waves.hazardCount = 3;
        waves.meteorSpeed = new Vector2(20, 20);
        waves.spawnWait = 2;
        waves.startWait = 2;
        waves.waveWait = 3;

        GameObject boundary = Make("Boundary", "Boundary");
        Box(boundary, 1, true);
        Add<Rigidbody2D>(boundary).isKinematic = true; // keeps its contacts with weapons dropped out of the player's body
        Add<BoundarySizeByScreen>(boundary);
        Add<DestroyByBoundary>(boundary);
        Make("DebugShot", "DebugShot");

        GameObject player = Make("Player", "Player");
        var controls = Add<PlayerController>(player);
        controls.shotSound = Clip("piou");
        controls.aberration = 0.01f;
        var stats = Add<PlayerStatistic>(player);
        stats.lvl = 1;
        // Chained assignments start health and shield full: 20 of 20 and 5 of 5.
        stats.hp = stats.currentHp = 20;
        stats.shield = stats.currentShield = 5;
        stats.speed = 20;
        stats.strenght = 2;
        stats.intelligence = 3;
        stats.damage = 1;
        stats.nextFire = 0.2f;
        // The same graine prefab is given to the gun and the mitraillette.
        stats.shots = new[] { graine };
        stats.playerExplosion = explosion;
        stats.flashColor = Color.white;
        stats.regularColor = Color.white;
        stats.lowLifeEffect = Clip("lowlife");
        Add<Rigidbody2D>(player);
        Box(player, 1, false);
        Add<Animator>(player);
        Sprite(player);
        // Two children at local x -1 and 1, tagged Weapon1 and Weapon2; no other object in the
        // level carries these tags.
        Make("LeftHand", "Weapon1", player, -1);
        Make("RightHand", "Weapon2", player, 1);

        // The seven weapons lying on the ground.
        var gun = Weapon<GunScript>(0, "Pistolet");
        gun.shot = graine;
        gun.isInstinct = true;
        Muzzle(gun.gameObject, 0.3f);
        Muzzle(gun.gameObject, -0.3f);
        Add<ParticleSystem>(Make("Flash", parent: gun.gameObject));

        var rocketShot = Shot<RocketShot>("Rocket", 30, explosion);
        rocketShot.radius = 4;
        rocketShot.force = 10;
        var bazooka = Weapon<ReloadingGun>(1, "Bazooka");
        bazooka.shot = rocketShot.gameObject;
        bazooka.numberOfShoots = 2;
        // A cooldown of 1 replaces the default 0.3 set in Weapon.
        bazooka.coolDown = 1;
        bazooka.reloadSound = Clip("reload");
        bazooka.isTechno = true;
        Muzzle(bazooka.gameObject, 0);

        var mitraillette = Weapon<MitrailetteGun>(2, "Mitraillette");
        mitraillette.shot = graine;
        mitraillette.numberOfShoots = 3;
        // The only weapon with both isTechno and isInstinct set; the dash has neither.
        mitraillette.isTechno = mitraillette.isInstinct = true;
        Muzzle(mitraillette.gameObject, 0);


        var canon = Weapon<ChargingWeapon>(3, "Canon");
        canon.shot = Shot<GraineShotScript>("ChargedShot", 30, explosion).gameObject;
        canon.chargeSpeed = 2;
        canon.sizeCharge = new Vector2(1, 3);
        canon.chargeSound = Clip("charge");
        canon.chargedOk = Clip("charged");
        canon.isTechno = true;

        var sword = Weapon<SwordScript>(4, "Epée");
        // Replaces the default weaponSpeed of 20.
        sword.weaponSpeed = 0.5f;
        sword.isInstinct = true;


        var ora = Weapon<OraOraOraScript>(5, "Poings");
        ora.shot = Shot<PunchScript>("Fist", 20, explosion).gameObject;
        ora.rank = 2;
        ora.waitBetweenOra = 0.1f;
        ora.distanceOfOra = 0.3f;
        ora.isInstinct = true;
        Muzzle(ora.gameObject, 0);

        var dash = Weapon<DashMagicScript>(6, "Dash");
        // Damage 5 and cooldown 1 replace the defaults of 1 and 0.3, and magnitude and fadeOutTime
        // drop from 0.5 to 0.05 and 0.2.
        dash.damage = 5;
        dash.coolDown = 1;
        dash.dashSpeed = 60;
        dash.massCoef = 3;
        dash.dashTime = 1;
        dash.dashEffect = Effect("DashEffect", 0.5f);
        dash.dashSound = Clip("dash");
        dash.dashBarCorrection = 5;
        dash.magnitude = 0.05f;
        dash.fadeOutTime = 0.2f;

        // The cat enemy, whose health bar shows from its first hit.
        GameObject catShot = Prefab("CatShot");
        Add<Rigidbody2D>(catShot);
        Box(catShot, 0.5f, true);
        Sprite(catShot);
        // The cat's shot carries both ShotScript and ShootMover, each with its own speed,
        // explosion and colour fields; both speeds are 20.
        var shotScript = Add<ShotScript>(catShot);
        shotScript.speed = 20;
        shotScript.thisTag = "Enemy";
        shotScript.explosion = explosion;
        shotScript.color1 = Color.blue;
        shotScript.color2 = Color.magenta;
        var mover = Add<ShootMover>(catShot);
        mover.speed = 20;
        mover.damage = 2;
        mover.explosion = explosion;
        mover.soundExplosion = Clip("explosion");
        // Takes the ParticleSystem component of the explosion prefab, not the prefab object.
        mover.playerExplosion = explosion.GetComponent<ParticleSystem>();
        mover.color2 = Color.magenta;

        GameObject cat = Make("Cat", "Enemy", null, catPosition.x, catPosition.y);
        Scale(cat, 2);
        Add<Rigidbody2D>(cat);
        Box(cat, 1, false);
        Sprite(cat);
        var catScript = Add<CatEnemyScript>(cat);
        catScript.name = "Chat";
        catScript.hp = 10;
        catScript.damages = 5;
        catScript.score = 500;
        catScript.speed = new Vector2(3, 3);
        catScript.rotateSpeed = new Vector2(90, 1);
        catScript.explosion = explosion;
        catScript.flashColor = Color.white;
        catScript.bonuses = loot;
        catScript.chance = 30;
        catScript.shot = catShot;
        catScript.shotSound = Clip("miaou");
        catScript.nextFire = 3;
        catScript.shootingTime = 0.1f;
        // Local x -1 under a cat scaled by 2 puts the spawn two units to its left, at (33, -15);
        // the 180-degree turn about z points its local right axis toward -x.
        GameObject spawn = Make("ShotSpawn", parent: cat, x: -1);
        spawn.transform.rotation = Quaternion.Euler(0, 0, 180);
        catScript.shotSpawns = new[] { spawn.transform };
        var catBar = Add<HealthFollowMonster>(cat);
        catBar.healthBarCorrection = 3;
        // Engine.Wake sends OnEnable only to enabled behaviours, so this one gets Awake alone
        // until something enables it.
        catBar.enabled = false;

        // A zone that pops its text, and the scenery.
        GameObject zone = Make("PopText", "Untagged", null, popTextPosition.x, popTextPosition.y);
        // A trigger of side 4 around (-30, -15) covers x from -32 to -28 and y from -17 to -13.
        Box(zone, 4, true);
        var pop = Add<PopText>(zone);
        pop.textToPop = "Attention !";
        pop.colorToPop = Color.red;

        GameObject stars = Make("Starfield");
        Add<ParticleSystem>(stars);
        var starfield = Add<Starfield>(stars);
        starfield.isSquare = true;
        starfield.universeSize = new Vector2(50, 28);
        starfield.starSize = new Vector2(0.1f, 0.3f);
        starfield.color = Color.white;
        starfield.universeRadius = 50;

        GameObject light = Make("Glow");
        Add<Light2D>(light);
        var glowEffect = Add<GlowEffect>(light);
        glowEffect.speed = 5;
        glowEffect.grossis = true;

        Add<Rotator>(Make("Rotator"));
        GameObject sky = Make("Skybox");
        Add<MeshRenderer>(sky);
        Add<SkyboxController>(sky).skyboxes = new[]
        {
            new Material(Shader.Find("Skybox/Nebula")) { name = "Nebula" },
            new Material(Shader.Find("Skybox/Stars")) { name = "Stars" },
        };
    }
}
