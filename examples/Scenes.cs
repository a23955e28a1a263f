// The scenes that the editor would have saved, built in code from the game's own scripts: the
// Start screen, the Loading screen and the level "Level 01". Art is blank.
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code: Register maps each scene name to a builder, and each
/// builder makes the scene's objects with Make, adds the game's components and fills their fields,
/// so every reference a script holds is set when the scene is built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer index given to the ground, the wall and the breakable box; the ninja's groundLayer
    /// turns it into the mask 1 &lt;&lt; 8 = 256, which selects just that layer.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>
    /// The names registered here must match the names the scripts ask for; BuildStart sets
    /// NextScreenName to "Level 01".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Start", BuildStart);
        // The Loading scene is a single object carrying LoadingControl.
        Engine.RegisterScene("Loading", () => Make("LoadingControl").AddComponent<LoadingControl>());
        Engine.RegisterScene("Level 01", BuildLevel);
    }

    /// <summary>
    /// The tag is set as the object is made, "Untagged" when none is given. The parent is set
    /// before the position, and Transform.position is in world space, so x and y are world
    /// coordinates whatever the parent: Make("WinFlag", 26, 0, home.transform) puts the flag at x
    /// 26, on its parent, not at 26 + 26. z is always 0.
    /// </summary>
    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Adds a new collider on every call, so two calls give one object two boxes, such as a solid
    /// one and a trigger. The offset moves the box only vertically; an offset of half the height
    /// puts the box's bottom at the object's y, e.g. height 1.2 with offset 0.6 spans y 0 to 1.2.
    /// </summary>
    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float offsetY = 0)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.offset = new Vector2(0, offsetY);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A Text on a new root object of that name.
    /// </summary>
    static Text Label(string name) => Make(name).AddComponent<Text>();

    static void BuildStart()
    {
        var start = Make("StartScript").AddComponent<StartScript>();
        start.StartPackBtn = Make("StartPackButton");
        Make("Menu").AddComponent<Menu>();
        Make("MenuControl").AddComponent<MenuControl>();
        var gift = Make("DailyGift").AddComponent<DailyGift>();
        gift.GiftNotification = Make("GiftNotification");
        // Seven gift buttons, Gift0 to Gift6, filling the array in order.
        gift._GiftBtn = new Button[7];
        for (int i = 0; i < 7; i++) gift._GiftBtn[i] = Make("Gift" + i).AddComponent<Button>();
        var count = Make("CountStar").AddComponent<CountStar>();
        count.TextStar = Label("TextStar");
        count.TextGold = Label("TextGold");
        count.TextGem = Label("TextGem");
        var ninja = Make("StartNinja").AddComponent<StartNinja>();
        ninja.NinjaAnim = Make("NinjaGraphic").AddComponent<SkeletonGraphic>();
        // The skeleton's only animation is "Jump", added with 0.5, the same value as JumpTime
        // below.
        ninja.NinjaAnim.skeletonData = new SkeletonData().AddAnimation("Jump", 0.5f);
        ninja.NinjaDrop = Make("NinjaDrop");
        // The drop object starts hidden.
        ninja.NinjaDrop.SetActive(false);
        ninja._Particle = Make("StartParticle").AddComponent<ParticleSystem>();
        ninja.JumpTime = 0.5f;
        // Must be a scene name registered in Register.
        ninja.NextScreenName = "Level 01";
    }

    /// <summary>
    /// Lays out one short level along x: the wall at -3.5, the start at 0, a coin at 4, the key at
    /// 6, a box at 9, a checkpoint at 14, spikes at 18 and home at 26, all standing on ground whose
    /// top is at y 0. It also wires the ninja, the UI, the pool's templates and the camera.
    /// </summary>
    static void BuildLevel()
    {
        var prefabs = Make("Prefabs");
        // Inactive, so the templates parented under it (the pool's prefabs, the Dummy and the bomb
        // effect) are not active in the hierarchy.
        prefabs.SetActive(false);

        var ground = Make("Ground", 25, -0.5f, tag: "MapCollider");
        ground.layer = GroundLayer;
        // Centred at x 25, y -0.5 and 70 by 1, the solid ground spans x -10 to 60 with its top at
        // y 0; the trigger below is 1.1 tall and raised 0.05, so it spans y -1 to 0.1 and reaches
        // 0.1 above that top.
        Box(ground, 70, 1, false);
        // The map's trigger gives the ninja its two jumps back when it lands.
        Box(ground, 70, 1.1f, true, 0.05f);
        var wall = Make("Wall", -3.5f, 3, tag: "MapCollider");
        wall.layer = GroundLayer;
        // Spans x -4 to -3 and y 0 to 6, just left of the ninja's start at x 0.
        Box(wall, 1, 6, false);

        var ninja = Make("Ninja", 0, 0, tag: "Ninja");
        var body = ninja.AddComponent<Rigidbody2D>();
        body.gravityScale = 2;
        // 0.6 by 1.2 and raised 0.6, so the body spans y 0 to 1.2 and the ninja's position is at
        // its feet, level with the ground's top.
        Box(ninja, 0.6f, 1.2f, false, 0.6f);
        var player = ninja.AddComponent<ControlPlayer>();
        player.skeletonAnimation = Make("Skeleton", 0, 0, ninja.transform).AddComponent<SkeletonAnimation>();
        player.skeletonAnimation.skeletonData = NinjaSkeleton(player);
        // Must match the bone added in NinjaSkeleton.
        player.BoneHead = "head";
        player.trailRender = Make("Trail", 0, 0, ninja.transform).transform;
        player.trailRender.gameObject.AddComponent<TrailRenderer>();
        // Child tagged "SkillSpeed"; its 2 by 1.2 trigger has the body's height and offset but is
        // wider.
        player.SkillSpeedCollider = Make("Dragon", 0, 0, ninja.transform, "SkillSpeed");
        player.SkillSpeedCollider.AddComponent<DragonSpeed>();
        Box(player.SkillSpeedCollider, 2, 1.2f, true, 0.6f);
        player.efDummy = Effect("EfDummy", ninja.transform);
        player.efRevival = Effect("EfRevival", ninja.transform);
        player.efDead = Effect("EfDead", ninja.transform);
        player.redScarf = Make("RedScarf", 0, 0, ninja.transform);
        // With the ninja at (0, 0), this point is at y 0.5, half the body's height above its feet.
        player.StartpoinRaycast = Make("StartpoinRaycast", 0, 0.5f, ninja.transform).transform;
        player.timeSkillSpeed = 0.5f;
        player.MaxDistanceSkill = 6;
        // Mask 256: only layer 8, which holds the ground, the wall and the box.
        player.groundLayer = 1 << GroundLayer;
        player.txtNumLife = Label("TxtNumLife");
        player.txtGold = Label("TxtGold");
        player.txtStar = Label("TxtStar");
        player.timeDummy = 3;
        // Made under the inactive Prefabs root.
        player.Dummy = Make("Dummy", 0, 0, prefabs.transform);
        player.Dummy.AddComponent<DummyControl>();
        player.Thrust = 400;

        // Six root objects that differ only by name, each with an Image and a ControlButton.
        foreach (var name in new[] { "MoveLeft", "MoveRight", "Jump", "At1", "At2", "At3" })
        {
            var button = Make(name);
            button.AddComponent<Image>();
            button.AddComponent<ControlButton>();
        }
        Make("KeyBoar").AddComponent<KeyBoar>();

        var ui = Make("UIControl").AddComponent<UIControl>();
        ui.StarUnLock = 3;
        ui.PanelPauseGame = Make("PanelPauseGame");
        ui.PanelViewADS = Make("PanelViewADS");
        ui.PanelComplete = Make("PanelComplete");
        ui.PanelGameOver = Make("PanelGameOver");
        ui.black = Make("Black").AddComponent<Image>();
        ui.txtStarEndGame = Label("TxtStarEndGame");
        ui.LevelText = Label("LevelText");

        // Each Pooled call below adds an inactive template named after its PoolType and registers
        // it in the pool's Prefabs list, one per type.
        var pool = Make("PoolSpawn").AddComponent<PoolSpawn>();
        // Tagged "DartNinja", with a thin 0.4 by 0.1 trigger.
        var dart = Pooled(pool, PoolType.Dart, prefabs, "DartNinja");
        Box(dart, 0.4f, 0.1f, true);
        dart.AddComponent<MoveDart>().TimeDestroy = 1;
        var gift = Pooled(pool, PoolType.BonuesGift, prefabs);
        Fall(gift, 1);
        gift.AddComponent<ItemGift>();
        var gold = Pooled(pool, PoolType.BonuesGold, prefabs);
        // Gravity 0.3, so the gold falls more slowly than the gift and the bomb at 1.
        Fall(gold, 0.3f);
        gold.AddComponent<SpriteRenderer>();
        var text = gold.AddComponent<SetTextGO>();
        text.txtInfor = Make("GoldText", 0, 0, gold.transform).AddComponent<Text>();
        text.TimeLife = 1;
        var bomb = Pooled(pool, PoolType.BonuesBomb, prefabs);
        Fall(bomb, 1);
        var inBomb = bomb.AddComponent<ItemInBomb>();
        inBomb.type = TypeBonues.Bomb;
        inBomb.EfectBomb = Make("EfectBomb", 0, 0, prefabs.transform);
        // The enemy dart, the bullet trap and the spikes all share the tag "Trap".
        var enemyDart = Pooled(pool, PoolType.DartEnemyShoot, prefabs, "Trap");
        Box(enemyDart, 0.4f, 0.1f, true);
        enemyDart.AddComponent<DartEnemyShooter>();
        var bat = Pooled(pool, PoolType.BatBullet, prefabs, "Batbullet");
        Box(bat, 0.3f, 0.3f, true);
        // Zero gravity, so the bullet does not fall.
        bat.AddComponent<Rigidbody2D>().gravityScale = 0;
        var batBullet = bat.AddComponent<batBullet>();
        batBullet.speed = 3;
        batBullet.TimeDestroy = 4;
        var bullet = Pooled(pool, PoolType.BulletTrap, prefabs, "Trap");
        Box(bullet, 0.2f, 0.2f, true);
        bullet.AddComponent<BulletTrap>();
        // Ten effect templates, each with an AutoDestroyPool set to time 1 and given its own pool
        // type.
        foreach (var type in new[] { PoolType.KeyFx, PoolType.EfBlood, PoolType.EfAxitDead, PoolType.EfFireDead, PoolType.EfGrounding,
            PoolType.EfectJump, PoolType.EfGroundMap, PoolType.EfSmokeHide, PoolType.EfectDestroyBox, PoolType.EfectDestroyDart })
        {
            var fx = Pooled(pool, type, prefabs).AddComponent<AutoDestroyPool>();
            fx.time = 1;
            fx._pool = type;
        }

        Make("AdsManager").AddComponent<AdsManager>();
        var camera = Make("Main Camera", 0, 0, tag: "MainCamera");
        // Make always sets z 0, so the camera is moved again to z -1, in front of the scene at z
        // 0.
        camera.transform.position = new Vector3(0, 0, -1);
        var follow = camera.AddComponent<MoveCamera>();
        follow.targetCamera = ninja;
        follow.tempTarget = Make("CameraTarget").transform;
        Make("Background").AddComponent<BackGroundControl>().Proportion = 0.5f;

        // Two checkpoints: at x 0, where the ninja starts, and at x 14.
        Checkpoint("StartPospoin", 0);
        Checkpoint("CheckPoin2", 14);
        Box(Make("Coin", 4, 0.5f).AddComponent<CoinScript>().gameObject, 0.5f, 0.5f, true);
        Box(Make("StarKey", 6, 0.5f).AddComponent<KeyMap>().gameObject, 0.5f, 0.5f, true);
        // On the ground layer like the map, so it falls inside the ninja's groundLayer mask; 1 by
        // 1 and centred at y 0.5, it rests on the ground's top.
        var box = Make("Box", 9, 0.5f);
        box.layer = GroundLayer;
        Box(box, 1, 1, false);
        box.AddComponent<Box>()._type = TypeBonues.Gift;
        // Its 1 by 0.5 trigger, centred at y 0.25, spans y 0 to 0.5 on the ground.
        Box(Make("Spikes", 18, 0.25f, tag: "Trap"), 1, 0.5f, true);
        var home = Make("Home", 26, 0, tag: "Home");
        // Trigger 1 by 3 raised 1.5, spanning y 0 to 3 above the home's base.
        Box(home, 1, 3, true, 1.5f);
        // At the home's place, hidden at start.
        Make("WinFlag", 26, 0, home.transform).SetActive(false);
    }

    /// <summary>
    /// Builds the ninja's skeleton data and gives the player the names of its animations; each Anim
    /// field must name one of the keys added here.
    /// </summary>
    static SkeletonData NinjaSkeleton(ControlPlayer player)
    {
        // "head" is the name the player gets as BoneHead.
        var data = new SkeletonData().AddBone("head", new Vector2(0.1f, 1.1f));
        var loops = new Dictionary<string, float>
        {
            ["idle"] = 1, ["run"] = 0.6f, ["jump"] = 0.5f, ["die"] = 1, ["attack"] = 0.4f, ["skill speed"] = 0.5f,
            ["cling"] = 1, ["cling dart"] = 0.3f, ["run dart"] = 0.3f, ["idle dart"] = 0.3f, ["jump dart"] = 0.3f,
            ["die thunder"] = 1, ["die fire"] = 1, ["die water"] = 1, ["falling"] = 0.5f, ["stune"] = 1,
        };
        // Each animation is added with the value beside its name.
        foreach (var pair in loops) data.AddAnimation(pair.Key, pair.Value);
        player.AnimIdle = "idle";
        player.AnimRun = "run";
        player.AnimJump = "jump";
        player.AnimDie = "die";
        player.AnimAttack = "attack";
        player.AnimSkillSpeed = "skill speed";
        player.AnimClingToTheWall = "cling";
        player.AnimClingDart = "cling dart";
        player.AnimRunDart = "run dart";
        player.AnimIdleDart = "idle dart";
        player.AnimJumpDart = "jump dart";
        player.AnimDieElectri = "die thunder";
        player.AnimDieFire = "die fire";
        player.AnimDieAxis = "die water";
        player.AnimFalling = "falling";
        player.AnimStune = "stune";
        return data;
    }

    /// <summary>
    /// A particle effect made as a child at its owner's position.
    /// </summary>
    static GameObject Effect(string name, Transform parent)
    {
        var go = Make(name, 0, 0, parent);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    public static GameObject Pooled(PoolSpawn pool, PoolType type, GameObject prefabs, string tag = "Untagged")
    {
        // Named after the enum value, e.g. PoolType.Dart gives "Dart".
        var prefab = Make(type.ToString(), 0, 0, prefabs.transform, tag);
        pool.Prefabs.Add(new PoolSpawn.PoolPrefab { type = type, prefab = prefab });
        return prefab;
    }

    /// <summary>A dropped item: it falls onto the map and the ninja takes it through its trigger.</summary>
    static void Fall(GameObject item, float gravity)
    {
        item.AddComponent<Rigidbody2D>().gravityScale = gravity;
        // The solid 0.4 box collides with the map.
        Box(item, 0.4f, 0.4f, false);
        // The 0.5 trigger reaches 0.05 beyond the solid box on every side.
        Box(item, 0.5f, 0.5f, true);
    }

    static void Checkpoint(string name, float x)
    {
        var point = Make(name, x, 0, tag: "Checkpoin");
        // 1 by 2 trigger raised 1, spanning y 0 to 2.
        Box(point, 1, 2, true, 1);
        // The effect object sits at y 1, the trigger's middle.
        point.AddComponent<CheckPoinControl>().efectRotate = Make(name + "Effect", x, 1, point.transform);
    }
}
