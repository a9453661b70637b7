/*
 * Drives the menu scene by pressing its buttons and checks which panels appear, what PlayerPrefs
 * holds and what is printed for links, sounds, billing and sharing. The coin counts the tests set
 * show the prices: a medic pack costs 100, a rocket pack 150 and gun_2 500, and a purchase goes
 * through when coins exactly equal the price. Settings and counts are read back after
 * host.start(null) restarts the scene, which keeps PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class menu_tests : scene_test
{
    [Fact]
    public void main_menu_buttons()
    {
        // The first exit asks for a rating; after rating, which opens the rate link, exit offers
        // sharing instead.
        run("press main_menu exit");
        Assert.True(shown("rate_us_panel"));
        run("press main_menu rate_us_btn_pressed", "press main_menu exit");
        Assert.True(shown("share_panel"));
        Assert.Contains("[open url] " + links.rate_us_link, output.ToString());

        // A store opened from settings returns to the settings panel; one opened from the main
        // menu returns to the main menu.
        run("press main_menu setting_btn_pressed", "press main_menu medi_air_add_pressed", "press store back_pressed");
        Assert.True(shown("setting_menu_panel"));
        Assert.False(shown("store"));
        run("press main_menu back_of_setting_pressed");
        Assert.True(shown("main_menu_panel"));

        // Mission 2, level 5 gives level_no 65 and leads to weapon selection.
        run("press main_menu play_btn_presssed", "press main_menu mission_btn_pressed 2", "press main_menu level_btn_pressed 5");
        Assert.Equal(65, GameManager.level_no);
        Assert.True(shown("Weapon_Selection"));

        // Remove-ads reports an unpaid purchase, and sharing prints a share line.
        run("press main_menu remove_ads", "press main_menu show_ads", "press main_menu share_game");
        Assert.Contains("[billing] remove ads: not paid", output.ToString());
        Assert.Contains("[share]", output.ToString());
    }

    [Fact]
    public void sound_settings_are_saved_and_obeyed()
    {
        // Clicking the off buttons saves "yes" under Sound and Music, and the next game prints no
        // sound or music, not even for a head shot.
        run("press main_menu setting_btn_pressed", "press main_menu sound_clicked sound_off", "press main_menu music_clicked music_off");
        Assert.Equal("yes", PlayerPrefs.GetString("Sound"));
        Assert.Equal("yes", PlayerPrefs.GetString("Music"));

        host.start(null);
        output.GetStringBuilder().Clear();
        play();
        run("look 0 1.3");
        shoot();
        Assert.Equal(1, Gun.head_shot_count);
        Assert.DoesNotContain("[sound]", output.ToString());
        Assert.DoesNotContain("[music]", output.ToString());

        host.start(null);
        run("press main_menu setting_btn_pressed", "press main_menu music_clicked music_on");
        // After music_on is clicked, the music_on image is black and music_off is white.
        Assert.Equal((Color.white, Color.black), (on<UnityEngine.UI.Image>("music_off").color, on<UnityEngine.UI.Image>("music_on").color));
    }

    [Fact]
    public void weapon_selection_buys_and_starts_the_round()
    {
        PlayerPrefs.SetInt("total_coins", 700);
        // With 700 coins gun_1 shows first, prev wraps round to gun_3, and two nexts reach gun_2
        // with the other guns hidden.
        run("press main_menu play_btn_presssed", "press main_menu level_btn_pressed 1");
        Assert.True(shown("gun_1"));
        run("press Weapon_Selection prev_weapon_btn_click");
        Assert.True(shown("gun_3"));
        run("press Weapon_Selection next_weapon_btn_click", "press Weapon_Selection next_weapon_btn_click");
        Assert.True(shown("gun_2"));
        Assert.False(shown("gun_1") || shown("gun_3"));

        // gun_2 costs 500 and leaves 200, too little for gun_3, which shows not_enough_panel and
        // stays locked.
        run("press Weapon_Selection buy_weapon gun_2_price");
        Assert.Equal(1, PlayerPrefs.GetInt("weapons_unlocked_2"));
        Assert.Equal("200", text("weapon_coins"));
        run("press Weapon_Selection next_weapon_btn_click", "press Weapon_Selection buy_weapon gun_3_price");
        Assert.True(shown("not_enough_panel"));
        Assert.Equal(0, PlayerPrefs.GetInt("weapons_unlocked_3"));

        // Starting with gun_2 puts the machine gun in the Player's hands and sets game_data to
        // clip size 2, damage 40 and zoom 0.
        run("press not_enough_panel back_pressed", "press Weapon_Selection prev_weapon_btn_click", "press Weapon_Selection next_pressed", "wait 0.1");
        Assert.True(shown("machine_gun"));
        Assert.False(shown("sniper_rifle"));
        Assert.Equal((2, 40, 0), (game_data.Instance.ist_clip_size, game_data.Instance.ist_damage, game_data.Instance.zoom));
    }

    [Fact]
    public void store_sells_packs_for_coins()
    {
        PlayerPrefs.SetInt("total_coins", 250);
        // A medic pack costs 100 of the 250 coins: 5 packs are saved and both coin labels read
        // 150. The air strike pack costs more than 150, so it is refused and nothing is saved.
        run("press main_menu medi_air_add_pressed", "press store buy_medic_pack medic_pack");
        Assert.Equal(5, PlayerPrefs.GetInt("medic_pack_count"));
        Assert.Equal(new[] { "150", "5", "150" }, new[] { text("store_coins"), text("medic_count"), text("coins") });

        run("press store buy_air_strike_pack air_strike_pack");
        Assert.True(shown("not_enough_panel"));
        run("press not_enough_panel back_pressed");
        Assert.True(shown("store"));
        Assert.False(shown("not_enough_panel"));
        Assert.Equal(0, PlayerPrefs.GetInt("air_strike_count"));

        // A panel button shows its panel and hides the other two; Where takes shown as its filter.
        run("press store on_panel3");
        Assert.Equal(new[] { "Panel3" }, new[] { "Panel1", "Panel2", "Panel3" }.Where(shown));
        run("press store back_pressed");
        Assert.True(shown("main_menu_panel"));
        // The store's play button starts the game scene.
        run("press main_menu medi_air_add_pressed", "press store play_btn_pressed");
        Assert.True(shown("Player"));
    }

    [Fact]
    public void buying_with_coins_equal_to_the_price()
    {
        // The armour pack sets armour_equipped to 1. With exactly 150 coins the rocket pack still
        // sells, leaving 0 coins and no not_enough_panel.
        PlayerPrefs.SetInt("total_coins", 300);
        run("press main_menu medi_air_add_pressed", "press store buy_armour_pack armour_pack");
        Assert.Equal(1, PlayerPrefs.GetInt("armour_equipped"));
        PlayerPrefs.SetInt("total_coins", 150);
        run("press store buy_rocket_pack rocket_pack");
        Assert.Equal(5, PlayerPrefs.GetInt("rocket_count"));
        Assert.Equal(0, PlayerPrefs.GetInt("total_coins"));
        Assert.False(shown("not_enough_panel"));
    }

    [Fact]
    public void labels_show_the_saved_counts()
    {
        // With empty prefs the stars label reads 0; after a restart with a thirty-digit negative
        // string and -12 under the two star keys, it reads 93.
        Assert.Equal("0", text("stars"));
        PlayerPrefs.SetInt("total_coins", 42);
        PlayerPrefs.SetInt("air_strike_count", 3);
        PlayerPrefs.SetString("stars_value1", "-" + new string('3', 30));
        PlayerPrefs.SetString("stars_value2", "-12");
        host.start(null);
        Assert.Equal(new[] { "42", "93" }, new[] { text("coins"), text("stars") });
        // The store labels show the saved air strike count.
        run("press main_menu medi_air_add_pressed");
        Assert.Equal("3", text("air_strike_count"));
    }

    [Fact]
    public void custom_banner_shows_one_banner_and_closes()
    {
        // Exactly one of the three banners shows at start; its more-games button opens the first
        // more-games link, and close hides the panel.
        host.start(null);
        Assert.Single(new[] { "banner_1", "banner_2", "banner_3" }, shown);
        run("press adv_panel more_game_pressed_1", "press adv_panel close_btn_banner");
        Assert.Contains("[open url] " + links.more_games_link1, output.ToString());
        Assert.False(shown("adv_panel"));
    }
}
