/*
 * Plays the game scene through the menu with play(), then turns the Player with "look yaw pitch"
 * commands, which are relative to the current aim, and presses shoot. The tests check enemy and
 * Player health, the scope, ammunition, rockets, the golden bullet and the in-game store. Each
 * test starts from empty PlayerPrefs, so coins and rockets come only from the SetInt calls in the
 * test itself.
 */
using UnityEngine;
using Xunit;

// The game scene: the Player looks at soldier_1; soldier_2 and soldier_3 stand 10 and 20 degrees
// to the right, the rock (a blocker) 10 degrees to the left, all 40 m away.
public class game_tests : scene_test
{
    /// <summary>
    /// Reads the health field of the enemy_damage component on the named soldier; a killed soldier
    /// reads 0.
    /// </summary>
    static float health(string soldier) => on<enemy_damage>(soldier).health;

    static Gun gun(string name) => on<Gun>(name);

    [Fact]
    public void shooting_damages_alarms_and_punishes_misses()
    {
        // The bullet must fly before it hits, so health is checked after 1.5 s, when the bullet
        // clone is gone; the first hit also starts the alarm music.
        play();
        run("press Player shoot_pressed");
        Assert.True(shown("bullet(Clone)"));
        run("wait 1.5");
        Assert.Equal(0f, health("soldier_1"));
        Assert.False(shown("bullet(Clone)"));
        Assert.Contains("[music] alarm_music", output.ToString());

        // Turns 10 degrees right to soldier_2 and raises the aim 1.3 degrees, about 0.9 m at 40 m,
        // which scores a head shot.
        run("look 10 1.3");
        shoot();
        Assert.Equal((1, 0f), (Gun.head_shot_count, health("soldier_2")));
        Assert.True(shown("head_shot"));
        Assert.Contains("[sound] head_shot", output.ToString());

        // Turns back 20 degrees, to the rock at -10, with level aim; both shots hit the blocker,
        // so they are misses, and they leave the Player at 88, shown on the health label.
        run("look -20 -1.3");
        shoot();
        shoot();
        Assert.Equal(88f, on<player_health>("Player").health);
        Assert.Equal("88", text("health"));

        // Aiming 40 degrees up hits nothing, so the shot spawns an air bullet instead of a bullet.
        run("look 0 40", "press Player shoot_pressed");
        Assert.True(shown("air_bullet(Clone)"));
    }

    [Fact]
    public void damage_and_miss_penalty_from_level_100()
    {
        // At mission 4, level 1, the same body shot leaves soldier_1 at 20 rather than 0, a head
        // shot still kills, and two misses leave 94 rather than 88.
        play(mission: 4, level: 1);
        shoot();
        Assert.Equal(20f, health("soldier_1"));
        run("look 10 1.3");
        shoot();
        Assert.Equal(0f, health("soldier_2"));
        run("look -20 -1.3");
        shoot();
        shoot();
        Assert.Equal(94f, on<player_health>("Player").health);
    }

    [Fact]
    public void zoom_sets_the_scope_and_identifies_the_enemy()
    {
        play();
        // Slider 0.5 zooms the scope to a 5 degree field of view and cuts look sensitivity to
        // 0.16; the plain view and the model hide, and two more seconds on soldier_1 show its
        // identity card.
        run("slider zoom_slider 0.5", "wait 1");
        Assert.True(Gun.Zooming);
        Assert.Equal(5f, on<Camera>("scope_camera").fieldOfView, 3);
        Assert.Equal(0.16f, on<FPSController>("Player").sensitivityXMult, 3);
        Assert.False(shown("non_zoom_panel"));
        Assert.False(shown("model"));
        run("wait 2");
        Assert.True(shown("soldier_1_identity"));

        // Slider 0.58 narrows the view to 3 degrees; 0 ends the zoom and brings the panel back.
        run("slider zoom_slider 0.58", "wait 0.1");
        Assert.Equal(3f, on<Camera>("scope_camera").fieldOfView, 3);
        run("slider zoom_slider 0", "wait 0.1");
        Assert.False(Gun.Zooming);
        Assert.True(shown("non_zoom_panel"));
    }

    [Fact]
    public void rifle_bolts_and_machine_gun_reloads()
    {
        play();
        Gun rifle = gun("sniper_rifle");
        // One shot leaves 4 in the rifle; the shoot button hides while the bolt works and is back
        // by 1.4 s.
        run("press Player shoot_pressed", "wait 0.6");
        Assert.Equal(4, rifle.AmmoIn);
        Assert.False(shown("shoot_btn"));
        run("wait 0.8");
        Assert.True(shown("shoot_btn"));
        // Four more shots empty the rifle; a second later it has reloaded to AmmoIn 5 with Clip 4.
        for (int i = 0; i < 4; i++) shoot();
        run("wait 1");
        Assert.Equal((5, 4), (rifle.AmmoIn, rifle.Clip));

        // Restarting the menu keeps PlayerPrefs, since only the constructor clears them;
        // next_weapon picks the machine gun.
        host.start(null);
        play(weapon_button: "next_weapon_btn_click");
        Gun machine_gun = gun("machine_gun");
        // 51 shots 0.1 s apart empty the clip; while it reloads the barrel spins and the shoot
        // button hides, and 1.5 s later the clip is back to 50.
        for (int i = 0; i <= 50; i++) shoot(0.1f);
        Assert.Equal(0, machine_gun.Clip);
        Assert.True(on<rotate>("barrel").speed > 0f);
        Assert.False(shown("shoot_btn"));
        run("wait 1.5");
        Assert.Equal(50, machine_gun.Clip);
        Assert.True(shown("shoot_btn"));
    }

    [Fact]
    public void rocket_launcher_uses_the_saved_rockets()
    {
        // One saved rocket and 150 coins, the price of a rocket pack; prev_weapon picks the rocket
        // launcher.
        PlayerPrefs.SetInt("rocket_count", 1);
        PlayerPrefs.SetInt("total_coins", 150);
        play(weapon_button: "prev_weapon_btn_click");
        Assert.Equal("1", text("rockets"));
        // The 3.5 s wait lets the rocket fly; the saved count and label drop to 0, and the next
        // press shows no_rockets instead.
        shoot(3.5f);
        Assert.Equal((0, "0"), (PlayerPrefs.GetInt("rocket_count"), text("rockets")));
        Assert.True(shown("rocket"));
        shoot();
        Assert.True(shown("no_rockets"));

        // Buying in the in-game store sets the launcher's AmmoPack to 5 at once; play then updates
        // the label and hides no_rockets.
        run("press ingamegui store_btn_pressed", "press ingame_store buy_rocket_pack rocket_pack");
        Assert.Equal(5, gun("rocket_launcher").AmmoPack);
        run("press ingame_store play_btn_pressed");
        Assert.Equal("5", text("rockets"));
        Assert.False(shown("no_rockets"));
    }

    [Fact]
    public void golden_bullet_kills_the_last_enemy()
    {
        play();
        // Body shots kill soldier_1 and soldier_2 first; only the shot at soldier_3, the last one
        // alive, fires a golden bullet, which deals its damage on landing and ends the game.
        shoot();
        run("look 10 0");
        shoot();
        Assert.False(shown("golden_bullet(Clone)"));
        run("look 10 0", "press Player shoot_pressed");
        Assert.True(shown("golden_bullet(Clone)"));
        Assert.Equal(100f, health("soldier_3"));
        run("wait 1.5");
        Assert.Equal(0f, health("soldier_3"));
        Assert.True(on<GameManager>("GameManager").is_game_ended());
    }

    [Fact]
    public void in_game_store_pauses_and_ends_the_round()
    {
        PlayerPrefs.SetInt("total_coins", 100);
        play();
        // Opening the store sets timeScale to 0 and InGameGUI to mode 1; a medic pack bought with
        // 100 coins shows the medic button, and play sets timeScale back to 1.
        run("press ingamegui store_btn_pressed", "wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, on<InGameGUI>("ingamegui").Mode);
        run("press ingame_store buy_medic_pack medic_pack", "press ingame_store play_btn_pressed");
        Assert.True(shown("medic_btn"));
        Assert.Equal(1f, Time.timeScale);

        // Once all three soldiers are killed, leaving the store goes to weapon selection.
        foreach (string look in new[] { "look 0 0", "look 10 0", "look 10 0" })
        {
            run(look);
            shoot();
        }
        run("press ingamegui store_btn_pressed", "press ingame_store play_btn_pressed", "wait 0.1");
        Assert.True(shown("Weapon_Selection"));
    }
}
