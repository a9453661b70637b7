/*
 * Drives the main menu as a Unity component. Start restores the mute flags from PlayerPrefs, picks
 * which panels open and shows ad banners. The public methods are UI button handlers that switch
 * panels on and off. Play leads to mission selection, and a mission and level choice are combined
 * into GameManager.level_no before weapon selection opens. Most handlers send "Click" to the main
 * camera, and ad calls go through one object found by the "ads_obj" tag; that object may be
 * absent, so each use checks it first.
 */
using UnityEngine;
using UnityEngine.UI;


public class main_menu_1 : MonoBehaviour
{

    /// <summary>
    /// True means muted; kept in step with the "Music" and "Sound" PlayerPrefs strings and the
    /// static flags on GameManager1.
    /// </summary>
    bool isMusicMute, isSoundMute;
    public GameObject level_selection_panel, setting_menu_panel, main_menu_panel, mission_selection_panel, Weapon_Selection;
    public GameObject rate_us_panel, adv_panel, share_panel, not_enough_panel, store_panel;

    public GameObject close_btn, want_to_rate;
    public GameObject[] settings_music_btn;
    public GameObject[] settings_sound_btn;

    /// <summary>
    /// Static, set by mission_btn_pressed and read in level_btn_pressed to offset the level number.
    /// </summary>
    public static int mission_no = 0;
    int level_no;
    Color default_color;
    /// <summary>
    /// Object tagged "ads_obj"; it stays null when no such object is in the scene.
    /// </summary>
    GameObject ads_obj;

    bool once;
    bool first_time;
    public GameObject env_obj;
    int levels_unlocked = 1;

    public Texture tex;
    public float pos_x, pos_y, width_tex, height_tex;

    void Awake()
    {
    }



    void OnGUI()
    {
    }


    void Start()
    {

        // The key is written right away, so only the very first launch sets first_time; both
        // branches show the main menu.
        if (!PlayerPrefs.HasKey("first_time"))
        {
            PlayerPrefs.SetInt("first_time",1);
            main_menu_panel.SetActive(true);

            first_time = true;

        }
        else
        {
            main_menu_panel.SetActive(true);

        }



        // Seeds the key with -1 only when it is absent, so an existing value is never overwritten.
        if (!PlayerPrefs.HasKey("yes_no_rate_us"))
            PlayerPrefs.SetInt("yes_no_rate_us", -1);





        // Only the exact string "yes" counts as muted; any other stored value, or no key at all,
        // leaves it unmuted.
        if (PlayerPrefs.GetString("Music") == "yes")
            isMusicMute = true;
        else
            isMusicMute = false;
        if (PlayerPrefs.GetString("Sound") == "yes")
            isSoundMute = true;
        else
            isSoundMute = false;

        levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");


        // The flag is cleared before it is acted on, so only one menu load after it is set opens
        // weapon selection directly. Otherwise the adv panel opens on every launch except the
        // first.
        if (GameManager1.make_weapon_selection == true)
        {
            GameManager1.make_weapon_selection = false;
            main_menu_panel.SetActive(false);
            close_btn.SetActive(false);
            Weapon_Selection.SetActive(true);
        }
        else if(first_time == false)
        {
            adv_panel.SetActive(true);
        }




        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }


        if (env_obj != null)
        {
            env_obj.SetActive(true);
        }
        else
            Debug.Log("main_menu env_obj is missing");


        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if (ads_obj == null)
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
            // The custom banner, and the rect banner below, are shown only when
            // read_date.dev_release is true and an ads object exists.
            if (read_date.dev_release == true && ads_obj != null)
            {
                ads_obj.GetComponent<Fb_custom_banner>().show_fb_custom_banner();

            }

        show_rect_banner();


    }


    /// <summary>
    /// Opens the mission and level panels together and disposes of the rect banner that Start
    /// showed.
    /// </summary>
    public void play_btn_presssed()
    {

        main_menu_panel.SetActive(false);
        adv_panel.SetActive(false);
        mission_selection_panel.SetActive(true);

        level_selection_panel.SetActive(true);

        if (read_date.dev_release == true && ads_obj != null)
        {
            dispose_rect_banner();
        }


        Camera.main.SendMessage("Click");
        close_btn.SetActive(false);
    }

    public void show_pop_up()
    {

        rate_us_panel.SetActive(true);

    }


    public void setting_btn_pressed()
    {
        main_menu_panel.SetActive(false);
        close_btn.SetActive(false);
        adv_panel.SetActive(true);
        setting_menu_panel.SetActive(true);

        Camera.main.SendMessage("Click");
        
        
        
    }


    /// <summary>
    /// Until rate_us_btn_pressed has stored 1, exit shows the rate pop-up instead of the share
    /// panel, whose close handler quits the application.
    /// </summary>
    public void exit()
    {
		if(PlayerPrefs.GetInt("rate_us_pressed") == 1 ) 
        share_panel.SetActive(true);
    else
        show_pop_up();


    }

    public void rate_us_btn_pressed()
    {
        Application.OpenURL(links.rate_us_link);
        PlayerPrefs.SetInt("rate_us_pressed", 1);
        Camera.main.SendMessage("Click");

    }

	public void more_game_pressed(){
		Application.OpenURL(links.more_games_link);
		Camera.main.SendMessage("Click");
	}










    /// <summary>
    /// Stores the mission for level_btn_pressed; the level panel is activated again even if it is
    /// already open.
    /// </summary>
    public void mission_btn_pressed(int mission_no_pressed)
    {
        mission_no = mission_no_pressed;
        level_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");

    }


    /// <summary>
    /// Undoes play_btn_presssed: the main menu, close button, rect banner and adv panel come back.
    /// </summary>
    public void back_of_mission_pressed()
    {
        close_btn.SetActive(true);
        main_menu_panel.SetActive(true);

        show_rect_banner();

        level_selection_panel.SetActive(false);
        adv_panel.SetActive(true);
        mission_selection_panel.SetActive(false);

        Camera.main.SendMessage("Click");
    }


    public void level_btn_pressed(int level_no_pressed)
    {

        level_no = level_no_pressed;

                // Each mission spans 30 levels. Mission 2 with level button 5 gives 5 + 2*30 = 65,
                // which is written to GameManager.level_no before weapon selection opens.
                level_no = level_no + mission_no *30;
                GameManager.level_no = level_no;
        Weapon_Selection.SetActive(true);
        level_selection_panel.SetActive(false);
        Camera.main.SendMessage("Click");

    }

    public void back_of_level_selection_pressed()
    {
        mission_selection_panel.SetActive(true);
        Camera.main.SendMessage("Click");
    }



    public void music_clicked(GameObject button_clicked)
    {
        // The normal button colour is captured on the first click after the menu loads, while no
        // button is black yet.
        if (default_color.a == 0f)
        {
            default_color = button_clicked.GetComponent<Image>().color;
            PlayerPrefs.SetInt("btn_color", 1);
        }

        // Both music buttons go back to the normal colour, and then only the clicked one turns
        // black to mark the last choice. The array needs at least two elements.
        settings_music_btn[0].GetComponent<Image>().color = default_color;
        settings_music_btn[1].GetComponent<Image>().color = default_color;

        // Toggles the mute state: the stored string, the local flag and GameManager1.isMusicMute
        // flip together. The two branches differ only in the mute value they write.
        if (isMusicMute == false)
        {
            Camera.main.SendMessage("Click");
            button_clicked.GetComponent<Image>().color = Color.black;
            isMusicMute = true;
            PlayerPrefs.SetString("Music", "yes");
            GameManager1.isMusicMute = true;
        }
        else
        {
            Camera.main.SendMessage("Click");
            button_clicked.GetComponent<Image>().color = Color.black;
            isMusicMute = false;
            PlayerPrefs.SetString("Music", "no");
            GameManager1.isMusicMute = false;
        }
    }


    /// <summary>
    /// Follows the same pattern as music_clicked, with the sound buttons and the "Sound" key.
    /// default_color is shared, so whichever handler runs first captures it.
    /// </summary>
    public void sound_clicked(GameObject sound_btnClicked)
    {

        if (default_color.a == 0f)
        {
            default_color = sound_btnClicked.GetComponent<Image>().color;
            PlayerPrefs.SetInt("btn_color", 1);
        }

        settings_sound_btn[0].GetComponent<Image>().color = default_color;
        settings_sound_btn[1].GetComponent<Image>().color = default_color;

        if (isSoundMute == false)
        {
            Camera.main.SendMessage("Click");
            isSoundMute = true;
            sound_btnClicked.GetComponent<Image>().color = Color.black;
            PlayerPrefs.SetString("Sound", "yes");
            GameManager1.isSoundMute = true;
        }
        else
        {
            Camera.main.SendMessage("Click");
            isSoundMute = false;
            sound_btnClicked.GetComponent<Image>().color = Color.black;
            PlayerPrefs.SetString("Sound", "no");
            GameManager1.isSoundMute = false;
        }
    }
    public void back_of_setting_pressed()
    {
        setting_menu_panel.SetActive(false);
        main_menu_panel.SetActive(true);
        close_btn.SetActive(true);
        Camera.main.SendMessage("Click");

    }



    



    public void coins_add_pressed()
    {
        adv_panel.SetActive(false);
        not_enough_panel.SetActive(true);
    }




    public void show_ads()
    {
        if (ads_obj != null)
            ads_obj.SendMessage("start_ad_dev");
    }


    public void open_more_games1()
    {
        Application.OpenURL(links.more_games_link1);
    }
    public void share_game()
    {

        FindObjectOfType<Share>().share_game();
    }


    public void share_close_main_menu_pressed()
    {
        Application.Quit();
    }

    public void privacy_btn()
    {
        Application.OpenURL(links.privacy_link);
    }


    public void fb_btn()
    {
    }



    public void remove_ads()
    {
        // Looks up the ads object again in case it was missing when Start ran.
        if (ads_obj == null)
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");


        if (ads_obj != null)
            ads_obj.SendMessage("buy_remove_ads");
    }






    //for medi && airstrike
    public void medi_air_add_pressed()
    {
        // store_panel is activated before the lookups below because FindGameObjectWithTag returns
        // only active objects.
        adv_panel.SetActive(false);
        store_panel.SetActive(true);


        // Each active panel is sent to the store in this order. After play_btn_presssed both the
        // mission and level panels are active, so both are sent.
        if (main_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", main_menu_panel);
        }
        if (setting_menu_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", setting_menu_panel);
        }
        if (Weapon_Selection.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", Weapon_Selection);
        }
        if (mission_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", mission_selection_panel);
        }
        if (level_selection_panel.activeInHierarchy)
        {
            GameObject.FindGameObjectWithTag("store").SendMessage("prev_panel_rec", level_selection_panel);
        }


    }





    /// <summary>
    /// Called from Start and back_of_mission_pressed; dispose_rect_banner removes it again when
    /// play is pressed.
    /// </summary>
    public void show_rect_banner()
    {
        if (read_date.dev_release == true && ads_obj != null)
        {
            ads_obj.GetComponent<Fb_Rect_banner>().show_fb_banner_rect();
        }
    
    }

    public void dispose_rect_banner()
    {
        if (read_date.dev_release == true && ads_obj != null)
        {
            ads_obj.GetComponent<Fb_Rect_banner>().dispose_rect_banner();
        }
    }
}
