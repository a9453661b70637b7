// The two scenes as the Unity editor holds them: the objects with their names, tags, layers and
// the fields the Inspector sets, the prefabs, the animation clips and the colliders.
using System;
using System.Linq;
using MLSpace;
using UnityEngine;
using UnityEngine.UI;

public static class scenes
{
    /// <summary>
    /// Sets the tag before parenting and calls SetActive last; an object built inactive stays in
    /// the hierarchy, but host's print skips it and its whole subtree until some script activates
    /// it.
    /// </summary>
    static GameObject obj(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o;
    }

    static T add<T>(GameObject o) where T : Component, new() => o.AddComponent<T>();

    /// <summary>
    /// Hidden labels (active false) suit texts that a script shows later, such as each soldier's
    /// identity label.
    /// </summary>
    static Text label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text t = add<Text>(obj(name, parent, active: active));
        t.text = text;
        return t;
    }

    /// <summary>
    /// The show_values script and the Text it writes to share one object; type picks which count
    /// that script is given.
    /// </summary>
    static void counter(string name, GameObject parent, show_values.value_type type)
    {
        GameObject o = obj(name, parent);
        show_values v = add<show_values>(o);
        v.type = type;
        v.text = add<Text>(o);
    }

    /// <summary>
    /// A store item is an object named after the pack whose purchase_meta holds the count and the
    /// coin price, e.g. medic_pack sells 5 items for 100 coins.
    /// </summary>
    static void pack(string name, GameObject parent, int items, int price)
    {
        purchase_meta meta = add<purchase_meta>(obj(name, parent));
        meta.number_of_items = items;
        meta.price = price;
    }

    /// <summary>
    /// AudioSource goes on before GameManager1, whose RequireComponent and play_sound both need it.
    /// musics is numbered from 1 by change_music, so on the game camera change_music(1) plays
    /// calm_music and change_music(2) alarm_music; with no musics passed the array is empty. The
    /// MainCamera tag is what Camera.main finds when scripts send it Click.
    /// </summary>
    static GameObject sound_manager(GameObject o, string tag, AudioClip click = null, AudioClip head_shot = null, params AudioClip[] musics)
    {
        o.tag = tag;
        add<AudioSource>(o);
        GameManager1 sounds = add<GameManager1>(o);
        sounds.click_sound = click;
        sounds.head_shot_sound = head_shot;
        sounds.musics = musics;
        return o;
    }

    // The store panel of both scenes: tabs, packs for coins and the counters.
    static store_selection store(GameObject panel, GameObject weapon_panel, GameObject not_enough, GameObject loading_panel)
    {
        // The three tab panels start hidden under the store panel; in the game scene weapon_panel
        // is null.
        store_selection shop = add<store_selection>(panel);
        shop.Panel1 = obj("Panel1", panel, active: false);
        shop.Panel2 = obj("Panel2", panel, active: false);
        shop.Panel3 = obj("Panel3", panel, active: false);
        shop.weapon_sel_panel = weapon_panel;
        shop.nec_panel = not_enough;
        shop.loading_panel = loading_panel;
        pack("medic_pack", panel, 5, 100);
        pack("air_strike_pack", panel, 3, 200);
        pack("armour_pack", panel, 1, 300);
        pack("rocket_pack", panel, 5, 150);
        // Counters sit inside the store panel, so they are only listed by print while the store is
        // open.
        counter("store_coins", panel, show_values.value_type.coins);
        counter("medic_count", panel, show_values.value_type.medic);
        counter("air_strike_count", panel, show_values.value_type.airstrike);
        counter("rocket_count", panel, show_values.value_type.rocket);
        return shop;
    }

    public static void build_menu()
    {
        // The menu's sound manager has only a click clip: no head shot and no music.
        sound_manager(add<Camera>(obj("Main Camera")).gameObject, "MainCamera", new AudioClip("click"));
        GameObject ads = obj("ads", null, "ads_obj");
        add<Fb_custom_banner>(ads);
        add<Fb_Rect_banner>(ads);
        add<ads_manager>(ads);
        add<Share>(obj("share"));
        // game_data keeps the first instance across scene loads and destroys any later one, so
        // returning to the menu does not duplicate it; its Awake also seeds each weapon's stats
        // into PlayerPrefs when they are missing.
        add<game_data>(obj("game_data"));

        GameObject canvas = obj("main_menu");
        main_menu_1 menu = add<main_menu_1>(canvas);
        menu.env_obj = obj("environment", active: false);
        menu.main_menu_panel = obj("main_menu_panel", canvas);
        counter("coins", menu.main_menu_panel, show_values.value_type.coins);
        counter("stars", menu.main_menu_panel, show_values.value_type.stars);
        menu.close_btn = obj("close_btn", canvas);
        menu.want_to_rate = obj("want_to_rate", canvas, active: false);
        menu.adv_panel = obj("adv_panel", canvas, active: false);
        // The ad panel's custom_banner gets three child banners, banner_1 to banner_3.
        add<custom_banner>(menu.adv_panel).banners = Enumerable.Range(1, 3).Select(i => obj("banner_" + i, menu.adv_panel)).ToArray();
        menu.setting_menu_panel = obj("setting_menu_panel", canvas, active: false);
        // Each setting is a pair of on and off images under the settings panel.
        menu.settings_music_btn = new[] { "music_on", "music_off" }.Select(n => add<Image>(obj(n, menu.setting_menu_panel)).gameObject).ToArray();
        menu.settings_sound_btn = new[] { "sound_on", "sound_off" }.Select(n => add<Image>(obj(n, menu.setting_menu_panel)).gameObject).ToArray();
        menu.mission_selection_panel = obj("mission_selection_panel", canvas, active: false);
        menu.level_selection_panel = obj("level_selection_panel", canvas, active: false);
        menu.rate_us_panel = obj("rate_us_panel", canvas, active: false);
        menu.share_panel = obj("share_panel", canvas, active: false);
        menu.not_enough_panel = obj("not_enough_panel", canvas, active: false);
        add<not_enough_coins>(menu.not_enough_panel);
        GameObject loading_panel = obj("loading_panel", canvas, active: false);
        add<loading>(loading_panel);

        menu.Weapon_Selection = obj("Weapon_Selection", canvas, active: false);
        weapon_selection weapons = add<weapon_selection>(menu.Weapon_Selection);
        weapons.main_panel = canvas;
        weapons.level_selection_panel = menu.level_selection_panel;
        weapons.loading_panel = loading_panel;
        weapons.not_enough_coinobj = menu.not_enough_panel;
        weapons.total_coins_text = label("weapon_coins", menu.Weapon_Selection);
        // gun_0 is built inactive so only slots 1 to 3 are in use, matching GunHanddle's
        // numbering.
        weapons.guns = Enumerable.Range(0, 4).Select(i => obj("gun_" + i, menu.Weapon_Selection, active: i > 0)).ToArray();
        // Prices step by 500: gun_1 shows 0, gun_2 500, gun_3 1000.
        for (int i = 1; i < 4; i++) label("gun_" + i + "_price", weapons.guns[i], ((i - 1) * 500).ToString());
        // The menu and weapon selection share one store object, tagged store and hidden at start.
        menu.store_panel = weapons.store_panel = obj("store", canvas, "store", false);
        store(menu.store_panel, menu.Weapon_Selection, menu.not_enough_panel, loading_panel);
    }

    public static void build_game()
    {
        GameObject gui = obj("ingamegui", null, "ingamegui");
        InGameGUI in_game = add<InGameGUI>(gui);
        // The store marker lets FPSInputController find this GUI object.
        add<store>(gui);
        // The hud is the panel that store_btn_pressed hides and hands to the store as the one to
        // return to.
        GameObject hud = in_game.hud = obj("hud", gui);
        GameObject shoot_btn = obj("shoot_btn", hud), zoom_panel = obj("zoom_panel", hud), non_zoom_panel = obj("non_zoom_panel", hud);
        GameObject clip_size_panel = obj("clip_size_panel", hud), head_shot = obj("head_shot", hud, active: false);
        // One slider is shared by the input controller and all three guns.
        Slider zoom_slider = add<Slider>(obj("zoom_slider", hud));
        in_game.rocket_text = label("rockets", hud);
        in_game.no_rockets_notice = obj("no_rockets", hud, active: false);
        obj("store_btn", hud);
        // Starts at 100, the same as player_health's starting health, before any make_damage
        // rewrites it.
        Text health = label("health", hud, "100");
        // Hidden until store_item_controller.calculate_variable_values finds a positive pack count
        // in PlayerPrefs.
        GameObject medic_btn = obj("medic_btn", hud, active: false), air_strike_btn = obj("air_strike_btn", hud, active: false);
        GameObject not_enough = obj("not_enough_panel", gui, active: false);
        add<not_enough_coins>(not_enough);
        GameObject loading_panel = obj("loading_panel", gui, active: false);
        add<loading>(loading_panel);
        in_game.store_panel = obj("ingame_store", gui, active: false);
        // No weapon panel exists in the game scene, so null is passed.
        store(in_game.store_panel, null, not_enough, loading_panel);
        store_item_controller items = add<store_item_controller>(in_game.store_panel);
        items.medic_btn = medic_btn;
        items.air_strike_btn = air_strike_btn;

        // bullet_manager registers itself as Instance in Awake; is_game_ended and the
        // golden-bullet check both look objects up by tag rather than holding references.
        GameObject manager = obj("GameManager");
        add<GameManager>(manager);
        add<bullet_manager>(manager);
        // The head-shot sound manager has no click; it plays only on play_head_shot.
        sound_manager(obj("interactive_sound"), "interactive_sound", head_shot: new AudioClip("head_shot"));

        // The four projectile objects go through Engine.Prefab and become every gun's templates
        // below.
        GameObject bullet = Engine.Prefab(obj("bullet")), golden_bullet = Engine.Prefab(obj("golden_bullet"));
        GameObject air_bullet = Engine.Prefab(obj("air_bullet")), shell = Engine.Prefab(obj("shell"));
        add<player_bullet_mover>(bullet);
        // The golden bullet flies at 50 instead of the default 200: about 40 m takes some 0.8 s
        // instead of 0.2 s.
        add<player_bullet_mover>(golden_bullet).speed = 50f;
        add<Rigidbody>(shell);

        // The player's own colliders are on layer 8, which the guns' rays leave out.
        GameObject player = obj("Player", null, "Player");
        player.layer = 8;
        // Components named in RequireComponent go on first: CharacterController before
        // CharacterMotor, and CharacterMotor before FPSController.
        add<SphereCollider>(player);
        add<CharacterController>(player);
        add<CharacterMotor>(player);
        FPSController look = add<FPSController>(player);
        add<FPSInputController>(player).zoom_slider = zoom_slider;
        add<player_health>(player).health_text = health;
        // The camera is a child of the player, so it turns with the look; each gun also gets it as
        // ingame_music.
        GameObject main_camera = sound_manager(obj("Main Camera", player), "MainCamera", new AudioClip("click"), null,
            new AudioClip("calm_music"), new AudioClip("alarm_music"));
        Camera normal_camera = add<Camera>(main_camera), scope_camera = add<Camera>(obj("scope_camera", player));

        // Builds one gun under the player, tagged gun, offset right, down and forward; every gun
        // shares the HUD objects and templates, and setup then changes only what differs.
        Gun gun(string name, Action<Gun> setup)
        {
            GameObject g = obj(name, player, "gun");
            g.transform.localPosition = new Vector3(0.3f, -0.3f, 0.5f);
            Animation clips = add<Animation>(g);
            // Animation advances normalizedTime by deltaTime over the clip length: with 0.1 s
            // frames, Shoot (0.5 s) ends after 5 frames and is rewound.
            foreach (var (clip, length) in new[] { ("Idle", 1f), ("Shoot", 0.5f), ("Reload", 1.5f), ("Bolt", 1f) })
                clips.AddClip(new AnimationClip(clip, length), clip);
            Animator animator = add<Animator>(g);
            // SetBool on aim moves to scope or idle and restarts the state time; before any change
            // the state reads as idle.
            animator.parameter = "aim";
            animator.stateWhenTrue = "scope";
            animator.stateWhenFalse = "idle";
            add<AudioSource>(g);
            Gun s = add<Gun>(g);
            obj("model", g);
            // The muzzle sits 0.6 ahead of the gun and is also where golden bullets start.
            s.MissileOuter = obj("muzzle", g);
            s.MissileOuter.transform.localPosition = new Vector3(0f, 0f, 0.6f);
            s.golden_bullet_pos = s.MissileOuter.transform;
            s.ShellSpawn = g.transform;
            s.shoot_btn = shoot_btn;
            s.zoom_panel = zoom_panel;
            s.non_zoom_panel = non_zoom_panel;
            s.zoom_slider = zoom_slider;
            s.clip_size_panel = clip_size_panel;
            s.head_shot_obj = head_shot;
            s.ingame_music = main_camera;
            s.NormalCamera = normal_camera;
            s.scope_cam_to_zoom = scope_camera;
            s.ZoomFOVLists = new[] { 10f };
            s.Bullets = air_bullet;
            s.Shell = shell;
            s.player_bullet = bullet;
            s.golden_bullet_obj = golden_bullet;
            setup(s);
            return s;
        }
        // Slot 0 is null so the index equals the weapon number from get_ist_weapon_no, which
        // defaults to 1, the sniper rifle; GunHanddle's loop starts at 1.
        Gun[] guns = {
            null,
            gun("sniper_rifle", s => { }),
            gun("machine_gun", s => {
                s.SemiAuto = s.is_machine_gun = true;
                s.FireRate = 0.1f;
                add<rotate>(obj("barrel", s.gameObject));
            }),
            gun("rocket_launcher", s => {
                s.is_rocket_launcher = true;
                s.InfinityAmmo = false;
                s.rocket = obj("rocket", s.gameObject);
            }),
        };
        // Skips the null slot and takes each gun's model child, so HideGun hides only models while
        // the Gun objects stay active.
        look.gun_models = guns.Skip(1).Select(g => g.transform.Cast<Transform>().First(t => t.name == "model").gameObject).ToArray();
        // Added last, so it starts after the guns (the editor's script execution order).
        add<GunHanddle>(player).Guns = guns;

        // Three soldiers 40 m ahead, 10 degrees apart to the right; a rock 10 degrees to the left.
        foreach (var (name, yaw) in new[] { ("soldier_1", 0f), ("soldier_2", 10f), ("soldier_3", 20f) })
        {
            GameObject soldier = obj(name, null, "enemy_soldier");
            // Rotating (0, 0, 40) about the vertical axis: yaw 10 gives about (6.95, 0, 39.39).
            soldier.transform.position = Quaternion.Euler(0f, yaw, 0f) * new Vector3(0f, 0f, 40f);
            // enemy_damage sits on the root, the object the enemy_soldier tag is dropped from at
            // zero health.
            add<enemy_damage>(soldier);
            // The identity label starts hidden; identity_shower activates it once identified.
            add<identity_shower>(soldier).identity_label = label(name + "_identity", soldier, name + " identified", false).gameObject;
            // Two child colliders per soldier, tagged body and head, with body index 0 and head
            // index 1; being children, their transform.root is the soldier, which the
            // golden-bullet check and GetComponentInParent rely on.
            foreach (var (part, index, height, radius) in new[] { ("body", 0, 0f, 0.6f), ("head", 1, 0.9f, 0.3f) })
            {
                GameObject collider = obj(name + "_" + part, soldier, part);
                collider.transform.localPosition = new Vector3(0f, height, 0f);
                add<SphereCollider>(collider).radius = radius;
                add<RagdollManagerHum>(collider);
                add<BodyColliderScript>(collider).index = index;
            }
        }
        // The rock is tagged blocker and has a collider but no enemy scripts, so it counts toward
        // neither game end nor golden bullets.
        GameObject rock = obj("rock", null, "blocker");
        rock.transform.position = Quaternion.Euler(0f, -10f, 0f) * new Vector3(0f, 0f, 40f);
        add<SphereCollider>(rock).radius = 2f;
    }
}
