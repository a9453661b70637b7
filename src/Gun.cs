/*
 * Drives one player weapon: firing a centre-screen raycast, routing the hit to enemies as damage,
 * a golden-bullet sequence or a miss, and stepping a per-frame state machine through cooldown,
 * bolting and reloading. Start sizes the magazine and damage from game_data, and Update runs the
 * state machine, scope-target identification, zoom panels, camera field of view and the
 * machine-gun barrel spin. Shoot and Reload only move the gun out of the Ready state; Update
 * carries each later step forward as animation clips pass set normalized times. Zooming,
 * IndexZoom, flag_alarmed and head_shot_count are static, so every Gun instance shares them, and
 * Start and SetActive reset them. FixedUpdate sways the gun around the rest pose Awake records.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class Gun : MonoBehaviour {
    public bool Active = true;
    public GameObject rocket;
    public GameObject MissileOuter;

    public float LifeTimeBullet = 5.0f;
    public float FireRate = 0.2f;
    public float KickPower = 10.0f;
    public float CooldownTime = 0.8f;
    public float BoltTime = 0.35f;

    public bool is_machine_gun;
    public bool is_rocket_launcher;

    public GameObject shoot_btn;

    public GameObject Bullets;
    public GameObject Shell;
    public Transform ShellSpawn;

    public Camera NormalCamera;
    public bool HideGunWhileZooming = true;
    /// <summary>
    /// Zoom levels that IndexZoom points into; ZoomDelta keeps the index between 0 and Length - 1,
    /// and Update uses the chosen entry only to scale mouse sensitivity while zooming.
    /// </summary>
    public float[] ZoomFOVLists;
    /// <summary>
    /// Static, so switching guns keeps the zoom level unless SetActive or Start sets it back to 0.
    /// </summary>
    static public int IndexZoom = 0;
    public float MouseSensitive = 1.0f;

    public bool InfinityAmmo = true;
    /// <summary>
    /// Clip counts the refills still left: a bolt or a semi-auto shot takes one and sets AmmoIn
    /// back to clip_size_bullets. Reloading refills Clip from AmmoPack, or from ClipSize when
    /// InfinityAmmo is set.
    /// </summary>
    public int BulletNum = 1;
    public int Clip = 30;
    public int ClipSize = 30;
    public int AmmoIn = 1;
    public int AmmoPack = 90;
    public int AmmoPackMax = 90;

    public AudioClip SoundGunFire;
    public AudioClip SoundBoltEnd;
    public AudioClip SoundBoltStart;
    public AudioClip SoundReloadStart;
    public AudioClip SoundReloadEnd;
    /// <summary>
    /// Shared by all guns; Zoom toggles it, and Update reads it to pick sensitivity, camera noise,
    /// scope field of view and whether to run target identification.
    /// </summary>
    public static bool Zooming = false;
    private float MouseSensitiveZoom = 0.5f;

    // Animation Names
    public string IdlePose = "Idle";
    public string ShootPose = "Shoot";
    public string ReloadPose = "Reload";
    public string BoltPose = "Bolt";

    public bool SemiAuto = false;
    private float gun_assign_speed;
    private rotate rot;

    private bool boltout = false;
    /// <summary>
    /// Time of the last shot; Shoot refuses to fire again until FireRate seconds have passed since
    /// it.
    /// </summary>
    private float timefire = 0;

    //0=Ready, 1=Cooldown, 2=Bolting
    private int gunState = 0;
    /// <summary>
    /// The switch in Update also uses state 3 (reload requested) and state 4 (reload animation
    /// playing).
    /// </summary>
    private AudioSource audiosource;
    private bool called = false;
    /// <summary>
    /// fovTemp holds NormalCamera's field of view from Start; SetActive snaps the camera back to it
    /// and Update eases toward it while not zooming.
    /// </summary>
    [HideInInspector]
    public float fovTemp;
    /// <summary>
    /// Set to the shot time by Shoot; state 1 returns to Ready once CooldownTime seconds have
    /// passed since it.
    /// </summary>
    private float cooldowntime = 0.0f;

    Quaternion rotationTemp;
    Vector3 positionTemp;
    [HideInInspector]
    public FPSController FPSmotor;

    public GameObject zoom_panel;
    public GameObject non_zoom_panel;

    private enemy_damage enemy_damage_script;

    private float screen_width_mid;
    private float screen_height_mid;
    public string zoom_anim = "zoom_anim";
    /// <summary>
    /// Barrel spin factor from 0 to 1 for the machine gun; rot.speed is gun_assign_speed scaled by
    /// it.
    /// </summary>
    private float lerper = 0f;
    private InGameGUI gui_script;

    private int bullet_missed = 0;

    public static bool flag_alarmed = false;
    private bool can_bolt = false;
    /// <summary>
    /// Misses in a row since the last enemy hit; two of them after the alarm deal damage to the
    /// player in Shoot.
    /// </summary>
    private int cons_bullet_miss = 0;
    private float value_radial_slider;
    public Transform golden_bullet_pos;
    public GameObject golden_bullet_obj;

    public Slider zoom_slider;

    /// <summary>
    /// Range the zoom slider can take off the scope camera's 20 degree base field of view; set in
    /// Start from the zoom upgrade level.
    /// </summary>
    private float zoom_threshold;
    private int clip_size_bullets;
    public GameObject clip_size_panel;
    public GameObject head_shot_obj;
    public GameObject ingame_music;

    private bool zoom_pressed = false;

    public float gun_damage = 0f;

    public GameObject player_bullet;

    private Animator anim_controller;

    /// <summary>
    /// Shared head-shot tally, counted only when head_shot_obj is assigned, and cleared in Start.
    /// </summary>
    public static int head_shot_count = 0;

    private bool once = false;

    public Camera scope_cam_to_zoom;

    private int rocket_count;

    private enemy_spawner enemy_spawner_script;

    public int max_bullet_threshold = 5;

    /// <summary>
    /// Unity calls Awake and OnEnable before Start, so the statics reset here and the magazine set
    /// up here take effect before the first Update.
    /// </summary>
    void Start() {
        head_shot_count = 0;

        flag_alarmed = false;

        IndexZoom = 0;
        GetComponent<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;
        FPSmotor = transform.root.GetComponentInChildren<FPSController>();
        Zooming = false;

        zoom_panel.SetActive(true);
        if (GetComponent<AudioSource>()) {
            audiosource = GetComponent<AudioSource>();
        }
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        if (NormalCamera) {
            fovTemp = NormalCamera.fieldOfView;
        }

        if (AmmoIn > 1) {
            AmmoIn = 1;
        }

        // Semi-auto guns with infinite ammo get 40 rounds plus 5 per clip-size level (level 2
        // gives 50); any other gun uses the level value itself as its magazine.
        if (SemiAuto && InfinityAmmo) {
            if (is_machine_gun) {
                clip_size_bullets = 40 + game_data.Instance.ist_clip_size * 5;
            } else {
                clip_size_bullets = 40 + game_data.Instance.ist_clip_size * 5;
            }
        } else {
            clip_size_bullets = game_data.Instance.ist_clip_size;
        }
        gun_damage = game_data.Instance.ist_damage;

        // AmmoIn, Clip and ClipSize all begin equal, so with 50 rounds the gun starts with 50 in
        // the chamber count and 50 refills.
        AmmoIn = clip_size_bullets;
        Clip = AmmoIn;
        ClipSize = Clip;


        // The rocket launcher overrides the sizes: one rocket loaded, no spare refills, and its
        // reserve read from the stored rocket_count so each reload draws one rocket.
        if (is_rocket_launcher) {
            Clip = 0;
            ClipSize = 1;
            clip_size_bullets = 1;
            AmmoIn = 1;
            AmmoPack = PlayerPrefs.GetInt("rocket_count");
            gui_script.SendMessage("update_rocket_value", AmmoPack);
        }

        // The screen centre is captured once here; every aiming raycast and not_zoom_raycast use
        // these values.
        screen_width_mid = Screen.width / 2;
        screen_height_mid = Screen.height / 2;

        // Example: zoom level 2 gives 30, so the slider can push the scope field of view from 20
        // down to the floor of 3 that Update enforces.
        zoom_threshold = 20 + game_data.Instance.zoom * 5;

        if (is_machine_gun) {
            rot = GetComponentInChildren<rotate>();
            gun_assign_speed = 500.0f;
        }

        anim_controller = gameObject.GetComponent<Animator>();

        // The scope camera stays orthographic until Zoom switches it to perspective on entering
        // aim.
        if (!is_rocket_launcher) {
            scope_cam_to_zoom.orthographic = true;
        }
    }

    /// <summary>
    /// The rest position and rotation stored here are the centre FixedUpdate sways around, so they
    /// must be read before any sway moves the transform.
    /// </summary>
    void Awake() {
        rotationTemp = transform.localRotation;
        positionTemp = transform.localPosition;
        bullet_missed = 0;
    }

    /// <summary>
    /// On first activation this runs before Start, so gui_script may not be found yet and is looked
    /// up here for the rocket count.
    /// </summary>
    void OnEnable() {
        shoot_btn.SetActive(true);
        if (is_rocket_launcher) {
            if (!gui_script) {
                gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
            }
            gui_script.update_rocket_value(AmmoPack);
        }
    }

    /// <summary>
    /// Besides enabling or disabling the object, this clears the shared zoom state and snaps the
    /// main camera back to its stored field of view, so a gun switched in never starts zoomed.
    /// </summary>
    public void SetActive(bool active) {
        Active = active;
        gameObject.SetActive(active);

        Zooming = false;
        zoom_panel.SetActive(true);
        IndexZoom = 0;
        if (NormalCamera) {
            NormalCamera.fieldOfView = fovTemp;
        }
    }

    /// <summary>
    /// Sway is chosen from half the controller speed, clamped to 0..10: above 2 counts as running,
    /// below 1 as idle, otherwise walking. Example: a speed of 5 gives 2.5, so running uses a
    /// frequency factor of 1.4 and amplitudes of 0.3 * 0.2 = 0.06 and 0.2 * 0.2 = 0.04.
    /// </summary>
    void FixedUpdate() {
        if (!FPSmotor || !Active)
            return;

        float motorSpeed = FPSmotor.motor.controller.velocity.magnitude * 0.5f;
        motorSpeed = Mathf.Clamp(motorSpeed, 0.0f, 10.0f);

        float intensityTemp = 0;
        float intensityX = 0.1f;
        float intensityY = 0.1f;
        //Run intensity
        if (motorSpeed > 2) {
            intensityTemp = 1.4f;

            intensityX = 0.2f;
            intensityY = 0.2f;
        }
        //Idle intensity
        else if (motorSpeed < 1) {
            intensityTemp = 0;

            intensityX = 0.05f;
            intensityY = 0.05f;
        }
        //Walk intensity
        else {
            intensityTemp = 1;

            intensityX = 0.1f;
            intensityY = 0.1f;
        }

        //Calculating
        float wantX = Mathf.Cos(Time.time * 10.0f * intensityTemp) * 0.3f * intensityX;
        float wantY = Mathf.Sin(Time.time * 5.0f * intensityTemp) * 0.2f * intensityY;

        //Applying
        transform.localPosition = Vector3.Lerp(transform.localPosition, positionTemp + new Vector3(wantY, wantX, 0), Time.fixedDeltaTime * 4);
        // Tilt follows the motor's look delta on X and Y, and rolls 7 degrees per unit of sideways
        // movement input, easing at three times the fixed step.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.Euler((rotationTemp.eulerAngles.x) + FPSmotor.rotationDif.x, (rotationTemp.eulerAngles.y) + FPSmotor.rotationDif.y, (rotationTemp.eulerAngles.z) + (FPSmotor.direction.x * 7)), Time.fixedDeltaTime * 3);
    }

    public void fov_radial_slider_value(float recieve) {
        value_radial_slider = recieve;
    }

    GameObject previous_GO = null;
    bool message_transfered = false;
    GameObject message_transfered_GO = null;

    /// <summary>
    /// Clears the scope-identification tracking so the next target under the crosshair starts a new
    /// visibility timer.
    /// </summary>
    public void reset_identifying_values() {
        previous_GO = null;
        message_transfered = false;
        message_transfered_GO = null;
    }

    void Update() {
        // While the reserve is empty and no rocket is shown, rocket_finished is sent to the GUI on
        // every frame, not just once.
        if (is_rocket_launcher) {
            if (AmmoPack == 0 && !rocket.activeSelf) {
                if (!gui_script) {
                    gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
                }
                gui_script.rocket_finished();
            }
        }

        if (Zooming) {
            // The mask has every bit set except layer 8, so the ray ignores that layer only.
            int layerMask = 1 << 8;
            layerMask = ~layerMask;

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(screen_width_mid, screen_height_mid, 0));
            GameObject attached_to = null;

            // The ray runs from the screen centre and reaches up to 1500 units.
            if (Physics.Raycast(ray.origin, ray.direction * 1000, out hit, 1500.0f, layerMask)) {
                attached_to = hit.transform.gameObject;
            }

            if (attached_to != null && attached_to.transform.parent != null) {
                // A new visibility timer starts only when the hit collider's parent is tagged as
                // an enemy part and its identity_shower is neither identifying nor finished
                // identifying; the previous target's timer is discarded when the parent name
                // changes.
                if (attached_to.transform.parent != previous_GO && (attached_to.transform.parent.tag == "Enemy" || attached_to.transform.parent.tag == "enemy_soldier" || attached_to.transform.parent.tag == "body" || attached_to.transform.parent.tag == "head" || attached_to.transform.parent.tag == "chest")) {
                    if (!attached_to.GetComponentInParent<identity_shower>().identifying_or_not() && !attached_to.GetComponentInParent<identity_shower>().identified_or_not()) {
                        if ((previous_GO != null) && (attached_to.transform.parent.name != previous_GO.name)) {
                            previous_GO.SendMessageUpwards("discard_timer");
                        }
                        message_transfered_GO = attached_to;
                        previous_GO = attached_to;
                        attached_to.SendMessageUpwards("start_visibility_timer");
                        message_transfered = true;
                    }
                } else if (attached_to.transform.parent.tag != "Enemy" || attached_to.transform.parent.tag != "enemy_soldier" || attached_to.transform.parent.tag != "body" || attached_to.transform.parent.tag != "chest") {
                    if (previous_GO != null) {
                        previous_GO.SendMessageUpwards("discard_timer", SendMessageOptions.DontRequireReceiver);
                    }
                    previous_GO = null;
                    message_transfered = false;
                }
            }
        }
        // hide is a one-shot request raised by the scope animation handling below; this block
        // applies it to the gun model once and clears it.
        if (HideGunWhileZooming && FPSmotor && NormalCamera.enabled) {
            if (hide) {
                FPSmotor.HideGun(!Zooming);
                hide = false;
            }
        }

        // bolt the rifle
        if (GetComponent<Animation>()[ShootPose].normalizedTime > 0.9f && !can_bolt) {
            can_bolt = true;
            go_for_bolt();
        }

        // set the shoot button active
        if (GetComponent<Animation>()[BoltPose].normalizedTime > 0.9f) {
            shoot_btn.SetActive(true);
        }

        // generate the rocket again after reloading of rocket laucher
        if (GetComponent<Animation>()[ReloadPose].normalizedTime >= 0.4f && AmmoPack > 0 && is_rocket_launcher) {
            rocket.SetActive(true);
        }

        // When the animator's scope state reaches 90%, the zoom is treated as settled once: a hide
        // request is raised and, for guns other than the machine gun, the scope overlay replaces
        // the normal panel.
        if (!(zoom_pressed)) {
            if ((anim_controller.GetCurrentAnimatorStateInfo(0).IsName("scope"))) {
                if (anim_controller.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.9 && !once) {
                    once = true;
                    zoom_pressed = true;
                    hide = !hide;
                    if (!(is_machine_gun)) {
                        if (Zooming == true) {
                            non_zoom_panel.SetActive(false);
                            zoom_panel.SetActive(true);
                        }
                    }
                }
            }
        }

        // After the hide request is consumed and the animator is back in idle, a second hide
        // request is raised, both panels are shown, and the flags reset so the next scope-in is
        // handled again.
        if ((zoom_pressed) && (!hide)) {
            if ((anim_controller.GetCurrentAnimatorStateInfo(0).IsName("idle"))) {
                hide = !hide;
                if (!(is_machine_gun)) {
                    non_zoom_panel.SetActive(true);
                    zoom_panel.SetActive(true);
                }
                zoom_pressed = false;
                once = false;
            }
        }

        if (!GetComponent<Animation>() || !Active)
            return;

        // Holding F ramps the spin factor to 1 at 50 per second, about 0.02 s; letting go lets it
        // fall at 1 per second, so a full spin winds down over one second.
        if (is_machine_gun) {
            if (Input.GetKey(KeyCode.F)) {
                rot.speed = Mathf.Lerp(0, gun_assign_speed, lerper);
                lerper = Mathf.MoveTowards(lerper, 1, 50.0f * Time.deltaTime);
            } else {
                rot.speed = Mathf.Lerp(0, gun_assign_speed, lerper);
                lerper = Mathf.MoveTowards(lerper, 0, 1.0f * Time.deltaTime);
            }
        }
        // States run in order Ready 0, Cooldown 1, Bolt 2, Reload requested 3, Reload playing 4;
        // Shoot and Reload leave Ready, and every other change happens here.
        switch (gunState) {
            //Ready
            case 0:
                GetComponent<Animation>().clip = GetComponent<Animation>()[ShootPose].clip;
                GetComponent<Animation>().CrossFade(ShootPose, 1f, PlayMode.StopAll);
                // An empty chamber with refills left starts a bolt and spends one refill; with
                // none left it asks for a reload instead.
                if (AmmoIn <= 0) {
                    if (Clip > 0) {
                        GetComponent<Animation>().clip = GetComponent<Animation>()[BoltPose].clip;
                        GetComponent<Animation>().CrossFade(BoltPose, 0.5f, PlayMode.StopAll);
                        gunState = 2;
                        if (FPSmotor && Zooming) {
                            FPSmotor.CameraForceRotation(new Vector3(0, 0, 20));
                            FPSmotor.Stun(0.2f);
                        }
                        if (SoundBoltStart && !(audiosource == null)) {
                            audiosource.PlayOneShot(SoundBoltStart);
                        }
                        Clip--;
                    } else {
                        gunState = 3;
                    }
                }
                break;
            //Delay between shots
            case 1:
                if (Time.time >= cooldowntime + CooldownTime)
                {
                    // The gun is ready to fire again
                    gunState = 0;
                }
                break;
            //Bolting
            case 2:
                GetComponent<Animation>().Play();
                // The shell is ejected once per bolt, when the clip passes BoltTime; boltout stops
                // repeats and Shoot clears it.
                if (GetComponent<Animation>()[BoltPose].normalizedTime > BoltTime && Shell && ShellSpawn && !boltout) {
                    var shell = Instantiate(Shell, ShellSpawn.position, ShellSpawn.rotation);
                    shell.GetComponent<Rigidbody>().AddForce(ShellSpawn.right * 2);
                    shell.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.rotation.eulerAngles * 10);
                    Destroy(shell, 5.0f);
                    boltout = true;
                    if (FPSmotor && Zooming) {
                        FPSmotor.CameraForceRotation(new Vector3(0, 0, -5));
                        FPSmotor.Stun(0.1f);
                    }
                }
                // Bolting has ended
                if (GetComponent<Animation>()[BoltPose].normalizedTime > 0.9f) {
                    gunState = 0;
                    shoot_btn.SetActive(true);
                    AmmoIn = clip_size_bullets;
                    bullet_fired();
                    GetComponent<Animation>().CrossFade(IdlePose);
                    if (SoundBoltEnd && !(audiosource == null)) {
                        audiosource.PlayOneShot(SoundBoltEnd);
                    }
                }
                break;
            // Reloading
            case 3:
                // If the gun was zooming, the double toggle leaves Zooming true so that Zoom flips
                // it off and runs its exit steps: aim off, panels shown, scope camera
                // orthographic.
                Zooming = !Zooming;
                if (!Zooming) {
                    Zooming = !Zooming;
                    Zoom();
                }
                shoot_btn.SetActive(false);
                // Without a reload clip or reserve ammo the gun stays in state 3 and this runs
                // every frame with the shoot button hidden.
                if (GetComponent<Animation>()[ReloadPose] && AmmoPack > 0) {
                    GetComponent<Animation>().clip = GetComponent<Animation>()[ReloadPose].clip;
                    GetComponent<Animation>().CrossFade(ReloadPose, 1f, PlayMode.StopAll);
                    gunState = 4;
                    Zooming = false;

                    if (SoundReloadStart && !(audiosource == null)) {
                        audiosource.PlayOneShot(SoundReloadStart);
                    }
                }
                break;
            case 4:
                if (GetComponent<Animation>()[ReloadPose] && GetComponent<Animation>()[ReloadPose].normalizedTime >= 0.9f) {

                    if (SemiAuto && InfinityAmmo) {
                        shoot_btn.SetActive(true);
                    }

                    gunState = 0;
                    if (InfinityAmmo) {
                        Clip = ClipSize;
                    } else {
                        // Example: ClipSize 30 with 45 in reserve leaves Clip 30 and 15 in
                        // reserve; the next reload gives Clip 15 and empties the reserve.
                        if (AmmoPack >= ClipSize) {
                            Clip = ClipSize;
                            AmmoPack -= ClipSize;
                        } else {
                            Clip = AmmoPack;
                            AmmoPack = 0;
                        }
                        if (is_rocket_launcher) {
                            GameObject.FindGameObjectWithTag("ingamegui").SendMessage("update_rocket_value", AmmoPack);
                        }
                    }
                }
                break;
        }

        //Sync FPS motor
        if (FPSmotor) {
            // The sensitivity set here is the one computed in the field-of-view block below on the
            // previous frame, so a zoom-level change applies one frame later.
            if (Zooming) {
                FPSmotor.sensitivityXMult = MouseSensitiveZoom;
                FPSmotor.sensitivityYMult = MouseSensitiveZoom;
                FPSmotor.Noise = true;
            } else {
                FPSmotor.sensitivityXMult = MouseSensitive;
                FPSmotor.sensitivityYMult = MouseSensitive;
                FPSmotor.Noise = false;
            }
        }


        //Alter FOV
        if (Zooming) {
            if (ZoomFOVLists.Length > 0) {
                // Example: MouseSensitive 1 and a zoom entry of 30 give 1 * 0.016 * 30 = 0.48.
                MouseSensitiveZoom = MouseSensitive * (0.16f / 10) * ZoomFOVLists[IndexZoom];
                // Example: a threshold of 30 and a slider at 0.5 give 20 - 15 = 5 degrees; a full
                // slider gives -10, which the floor below raises to 3.
                float fov_new = 20.0f - zoom_slider.value * zoom_threshold;

                if (PlayerPrefs.GetInt("tut") == 3 && zoom_slider.value >= 0.6f) {
                    GameObject.FindGameObjectWithTag("tutorial").SendMessage("shoot_tut");
                }

                if (fov_new < 3) {
                    fov_new = 3;
                }

                if (!is_rocket_launcher) {
                    scope_cam_to_zoom.fieldOfView = fov_new;
                }


            }
        } else {
            // Each frame covers a tenth of the remaining gap, so 40 toward 60 gives 42, then 43.8.
            NormalCamera.fieldOfView += (fovTemp - NormalCamera.fieldOfView) / 10;
        }

        if (!(audiosource == null)) {
            // Sound pitch follows the time scale, as in slow motion, but never goes below half
            // speed.
            audiosource.pitch = Time.timeScale;
            if (audiosource.pitch < 0.5f) {
                audiosource.pitch = 0.5f;
            }
        }
    }

    /// <summary>
    /// Steps the shared zoom index up or down by one and keeps it in range; an empty list leaves it
    /// unchanged.
    /// </summary>
    public void ZoomDelta(int plus) {

        if (!Active)
            return;

        if (plus > 0) {
            if (IndexZoom < ZoomFOVLists.Length - 1) {
                IndexZoom += 1;
            }
        } else {
            if (IndexZoom > 0) {
                IndexZoom -= 1;
            }
        }
    }

    /// <summary>
    /// A reload request is taken only in the Ready state; during cooldown, bolting or a reload it
    /// is ignored.
    /// </summary>
    public void Reload() {
        if (gunState == 0) {
            gunState = 3;
        }
    }

    /// <summary>
    /// Toggles aim; entering sets the animator's aim flag and gives the scope camera a perspective
    /// view, while leaving restores both panels and clears the scope-animation flags that Update
    /// uses.
    /// </summary>
    public void Zoom() {
        Zooming = !Zooming;

        if (Zooming == true) {
            anim_controller.SetBool("aim", true);
            if (!is_rocket_launcher) {
                scope_cam_to_zoom.orthographic = false;
            }
        }
        else if (Zooming == false) {
            anim_controller.SetBool("aim", false);
            zoom_panel.SetActive(true);
            non_zoom_panel.SetActive(true);
            if (!is_rocket_launcher) {
                scope_cam_to_zoom.orthographic = true;
            }
            zoom_pressed = false;
            once = false;
        }
    }

    /// <summary>
    /// Reads the rocket reserve again from stored preferences and shows it; other guns ignore the
    /// call.
    /// </summary>
    public void update_rocket() {
        if (is_rocket_launcher) {
            AmmoPack = PlayerPrefs.GetInt("rocket_count");
            gui_script.update_rocket_value(AmmoPack);
        }
    }

    /// <summary>
    /// Fires only when FireRate has passed since the last shot, the gun is Ready and a round is
    /// chambered. The hit decides between a miss, a golden-bullet sequence or direct damage, and a
    /// visual bullet is then sent toward the hit point.
    /// </summary>
    public void Shoot() {
        if (!Active) {
            return;
        }
        if (timefire + FireRate < Time.time && gunState == 0 && AmmoIn > 0) {
            if (FPSmotor) {
                FPSmotor.Stun(KickPower);
            }

            if (SoundGunFire && !(audiosource == null)) {
                audiosource.PlayOneShot(SoundGunFire);
            }

            if (is_rocket_launcher) {
                rocket.SetActive(false);
                GameObject.FindGameObjectWithTag("ingamegui").SendMessage("rocket_used");
            }

            int layerMask = 1 << 8;
            layerMask = ~layerMask;

            RaycastHit hit;
            Vector3 target = Vector3.zero;
            Ray ray = Camera.main.ScreenPointToRay(new Vector3(screen_width_mid, screen_height_mid, 0));
            GameObject attached_to = null;

            if (Physics.Raycast(ray.origin, ray.direction * 1000, out hit, 1500.0f, layerMask)) {
                target = hit.point;
                attached_to = hit.transform.gameObject;

                if (attached_to != null) {

                    bool destroy_flag = false;

                    if (PlayerPrefs.GetInt("tut") == 4) {
                        GameObject.FindGameObjectWithTag("tutorial").SendMessage("complete_tut");
                    }

                    float damage = 0;

                    // A head hit adds 100 damage and resets the miss streak; from here on
                    // attached_to is the root object, so the tag checks below use the root's tag.
                    if (attached_to.tag == "head") {
                        GameManager.head_shot_count++;
                        if (head_shot_obj != null) {
                            head_shot_count++;
                            head_shot_obj.SetActive(true);
                            GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_head_shot");
                        } else {
                            Debug.Log("head shot blip is missing");
                        }
                        attached_to = attached_to.transform.root.gameObject;

                        damage += 100f;
                        cons_bullet_miss = 0;
                    }

                    // should_golden_bullet is asked about every hit that is not a blocker, before
                    // the enemy tag check.
                    if (attached_to.tag == "blocker") {
                        bullet_missed++;
                        cons_bullet_miss++;
                    } else if (bullet_manager.Instance.should_golden_bullet(attached_to) && (attached_to.tag == "Enemy" || attached_to.tag == "enemy_soldier" || attached_to.tag == "body" || attached_to.tag == "chest"))
                    {
                        // Every soldier's navmesh agent is stopped for the golden shot; the golden
                        // bullet object gets the hit point and target, and no damage message is
                        // sent here.
                        GameObject[] soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
                        if (soldiers.Length > 0)
                        {
                            foreach (GameObject soldier in soldiers)
                            {
                                if (soldier != null)
                                {
                                    soldier.SendMessage("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
                                }
                            }
                        }

                        if (!is_rocket_launcher)
                        {
                            GameObject gb_obj = Instantiate(golden_bullet_obj, golden_bullet_pos.position, Quaternion.identity);

                            gb_obj.SendMessage("set_final_target", hit.point);
                            gb_obj.SendMessage("set_final_gb", attached_to);

                            cons_bullet_miss = 0;

                            // For ragdoll targets, the enemy_damage script gets the ray and the
                            // index of the struck body collider, so the reaction uses the part
                            // that was hit.
                            if (attached_to.GetComponent<MLSpace.RagdollManagerHum>() != null)
                            {
                                enemy_damage_script = attached_to.GetComponentInParent<enemy_damage>();
                                enemy_damage_script.ray = ray;
                                enemy_damage_script.parts = new int[] { hit.collider.GetComponent<MLSpace.BodyColliderScript>().index };
                            }
                        }
                    }
                    else {

                        if (attached_to.tag == "Enemy" || attached_to.tag == "enemy_soldier" || attached_to.tag == "body" || attached_to.tag == "chest") {

                            // The gun damage adds to a head shot's 100. On a level below 100
                            // every hit deals 100, head shot or not.
                            damage += gun_damage;

                            if (GameManager.level_no < 100)
                            {
                                damage = 100f;
                            }

                            if (attached_to.GetComponent<MLSpace.RagdollManagerHum>() != null) {
                                enemy_damage_script = attached_to.GetComponentInParent<enemy_damage>();
                                enemy_damage_script.ray = ray;
                                enemy_damage_script.parts = new int[] { hit.collider.GetComponent<MLSpace.BodyColliderScript>().index };
                            }

                            // Damage goes to the root object, so hits on any child collider reach
                            // the enemy's handler.
                            attached_to = attached_to.transform.root.gameObject;

                            attached_to.SendMessage("damage_is", damage);

                            // The first enemy hit raises the shared alarm once; every later shot
                            // skips it until Start clears the flag.
                            if (!flag_alarmed) {
                                flag_alarmed = true;
                                alarm_enemies();
                            }

                            cons_bullet_miss = 0;
                        } else {
                            bullet_missed++;
                            cons_bullet_miss++;
                        }
                    }

                    if (!destroy_flag) {
                        if (MissileOuter) {
                            GameObject inst = Instantiate(player_bullet, MissileOuter.transform.position, Quaternion.identity);
                            player_bullet_mover inst_script = inst.GetComponent<player_bullet_mover>();

                            if (attached_to != null) {
                                inst_script.target_object = attached_to;
                                inst_script.damage_is = damage;
                            }

                            // The visual bullet aims within 0.35 units per axis of the hit point,
                            // so a hit at (10, 2, 5) may be drawn toward anywhere from (9.65,
                            // 1.65, 4.65) to (10.35, 2.35, 5.35).
                            if (target != Vector3.zero) {
                                inst_script.target = new Vector3((target.x + UnityEngine.Random.Range(-0.35f, 0.35f)), (target.y + UnityEngine.Random.Range(-0.35f, 0.35f)), (target.z + UnityEngine.Random.Range(-0.35f, 0.35f)));
                            } else {
                                inst_script.target = Camera.main.transform.position + transform.forward * 150;
                            }
                        }
                    }

                    // After the alarm, every second miss in a row hurts the player for 12 below
                    // level 8 and 6 from then on, but only with the bolt-action, infinite-ammo
                    // setup.
                    if (cons_bullet_miss == 2 && flag_alarmed) {
                        cons_bullet_miss = 0;
                        float damage_cal = 12f;
                        if (GameManager.level_no < 8) {
                            damage_cal = 12f;
                        } else {
                            damage_cal = 6f;
                        }

                        if (!is_machine_gun && !SemiAuto && InfinityAmmo) {
                            GameObject.FindGameObjectWithTag("Player").SendMessage("make_damage", damage_cal);
                        }
                    }
                }
            } else
                // fire the bullet into the air
            {
                if (Bullets) {
                    // With no hit, a tracer spawns at the screen's bottom-left corner on the near
                    // plane and flies along the camera's forward direction; these misses do not
                    // add to the miss streak.
                    Vector3 pos = NormalCamera.ScreenToWorldPoint(new Vector3(0, 0, NormalCamera.nearClipPlane));
                    GameObject air_bullet = Instantiate(Bullets, pos, NormalCamera.transform.rotation);
                    air_bullet.transform.forward = NormalCamera.transform.forward;
                    Destroy(air_bullet, LifeTimeBullet);
                }
                bullet_missed++;
            }

            if (is_machine_gun) {
                rot.speed = Mathf.Lerp(0, gun_assign_speed, lerper);
                lerper = Mathf.MoveTowards(lerper, 1, 50.0f * Time.deltaTime);
            }

            // Resetting these starts the cooldown and shoot timing from this shot and allows one
            // new shell ejection and bolt check.
            boltout = false;
            GetComponent<Animation>().Stop();
            GetComponent<Animation>().Play(ShootPose, PlayMode.StopAll);
            timefire = Time.time;
            cooldowntime = Time.time;
            can_bolt = false;

            // Non-semi-auto guns enter cooldown and spend one round. Semi-auto guns skip cooldown,
            // eject a shell and, while refills remain, set the chamber back to full at the cost of
            // one refill, so Clip counts their shots.
            if (!SemiAuto) {
                gunState = 1;
                AmmoIn--;
            } else {
                if (Shell && ShellSpawn) {
                    var shell = Instantiate(Shell, ShellSpawn.position, ShellSpawn.rotation);
                    shell.GetComponent<Rigidbody>().AddForce(ShellSpawn.right * 2);
                    shell.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.rotation.eulerAngles * 10);
                    Destroy(shell, 5.0f);
                }
                if (Clip > 0) {
                    AmmoIn = clip_size_bullets;
                    bullet_fired();

                    Clip--;
                } else {
                    gunState = 3;
                }
            }
            bullet_fired();
        }
    }

    /// <summary>
    /// Sends start_shooting to every object tagged enemy_soldier or Enemy, ignoring those without a
    /// handler, and asks the music object to switch to its alarm track.
    /// </summary>
    public void alarm_enemies() {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
        foreach (GameObject enemy in enemies) {
            enemy.SendMessage("start_shooting", SendMessageOptions.DontRequireReceiver);
        }

        GameObject[] enemies_simple = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies_simple) {
            enemy.SendMessage("start_shooting", SendMessageOptions.DontRequireReceiver);
        }

        if (ingame_music != null) {
            ingame_music.SendMessage("change_music", 2);
        }
    }

    /// <summary>
    /// Sends the current chamber count to the clip-size panel.
    /// </summary>
    public void bullet_fired() {
        clip_size_panel.SendMessage("set_bullet_active", AmmoIn, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Only bolt-action guns with infinite ammo bolt between shots, and only while rounds remain;
    /// the shoot button stays hidden until Update sees the bolt clip past 90%.
    /// </summary>
    public void go_for_bolt() {
        if (!SemiAuto && InfinityAmmo) {
            if (AmmoIn > 0) {
                shoot_btn.SetActive(false);
                GetComponent<Animation>().clip = GetComponent<Animation>()[BoltPose].clip;
                GetComponent<Animation>().CrossFade(BoltPose, 0.5f, PlayMode.StopAll);
                can_bolt = false;
            } else {
                can_bolt = false;
            }
        }
    }

    /// <summary>
    /// Returns the screen centre captured in Start as a screen-space point with zero depth.
    /// </summary>
    public Vector3 not_zoom_raycast() {
        return new Vector3(screen_width_mid, screen_height_mid, 0);
    }

    private bool hide = false;

    /// <summary>
    /// Replaces the scope camera whose field of view Update drives and whose projection Zoom
    /// switches.
    /// </summary>
    public void scope_cam(GameObject obj)
    {
        scope_cam_to_zoom = obj.GetComponent<Camera>();
    }
}
