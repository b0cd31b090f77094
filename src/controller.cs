/*
 * Runs a level with two runners, inner and outer, chosen in PlayerPrefs. Awake places the chosen
 * pair at fixed start poses and deactivates the other characters. The first tap after any help
 * screen sends start to lookpoint and both runners. While running, Update turns elapsed time into
 * score, fits each runner's CharacterController to its animation state, and turns vertical swipes
 * into jumps or slides: the left half drives inner and the right half drives outer. The death
 * coroutine stops both runners and sets isgo, and OnGUI picks its screen from isgo, isgp and
 * help_show in that order.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class controller : MonoBehaviour
{
    private GameObject inner;
    private GameObject outer;
    public GameObject lookpoint;
    public GameObject admob_obj;
    private Animator inner_anim;
    private Animator outer_anim;
    private CharacterController inner_cc;
    private CharacterController outer_cc;
    /// <summary>
    /// Screen position of the last press. A y of 0 is treated as no press, so Update ignores
    /// releases until a press is recorded.
    /// </summary>
    private Vector2 start_pos;
    private Vector2 direction;
    private Vector3 look_point;
    private Vector3 outer_position;
    private Vector3 inner_position;
    /// <summary>
    /// Reference layout size; OnGUI scales every rect from 1280x800 to the real screen.
    /// </summary>
    private float native_width;
    private float native_height;
    private float inner_y;
    private float outer_y;
    /// <summary>
    /// Seconds of running plus 5 per coin; score is its ceiling.
    /// </summary>
    private float time_counter;
    private int score;
    private int hscore;
    private int coin_count;
    /// <summary>
    /// isgo means game over and is set only at the end of death; isgp means paused; run is set by
    /// the first tap and stays set.
    /// </summary>
    private bool isgo;
    private bool isgp;
    private bool run;
    /// <summary>
    /// True for the first three plays, counted by pcount; Escape or a tap on the help screen clears
    /// it.
    /// </summary>
    private bool help_show;
    public bool adrun;
    public Texture score_bg;
    public Texture gameover;
    public Texture gamepaused;
    public Texture help_bg;
    /// <summary>
    /// Character tags read from PlayerPrefs; Awake finds the two runners by these tags.
    /// </summary>
    private string inner_man;
    private string outer_man;
    public GUIStyle ls;
    public GUIStyle pause;
    public GUIStyle resume;
    public GUIStyle restart;
    public GUIStyle menu;
    public AudioClip jump_male;
    public AudioClip jump_female;
    public AudioClip dead_male;
    public AudioClip dead_female;
    public AudioClip slide;
    public AudioClip coin_audio;

    public controller()
    {
        native_width = 1280;
        native_height = 800;
    }

    public virtual void Start()
    {
        this.adrun = true;
    }

    public virtual void Awake()
    {
        // A pause sets timeScale to 0 and that value survives a level load, so reloading from the
        // pause screen would start frozen without this reset.
        Time.timeScale = 1;
        // A missing music key reads as 0, so music plays unless the pref holds some other value.
        if (PlayerPrefs.GetInt("music") == 0)
            this.audio.mute = false;
        else
            this.audio.mute = true;
        if (PlayerPrefs.GetInt("pcount") < 3)
            this.help_show = true;
        this.inner_man = PlayerPrefs.GetString("inner");
        this.outer_man = PlayerPrefs.GetString("outer");
        this.inner_position = new Vector3(2.818604f, 674.3f, -672.5226f);
        this.outer_position = new Vector3(-26.64838f, 674.3f, -721.7266f);
        this.inner_y = 127.21f;
        this.outer_y = 128.59f;
        // FindWithTag finds only active objects, so each chosen tag needs an active object here,
        // and the four checks below need all four tags present.
        this.inner = GameObject.FindWithTag(this.inner_man);
        this.outer = GameObject.FindWithTag(this.outer_man);
        if (!this.inner_man.Equals("Justin") && !this.outer_man.Equals("Justin"))
            GameObject.FindWithTag("Justin").SetActive(false);
        if (!this.inner_man.Equals("Alexis") && !this.outer_man.Equals("Alexis"))
            GameObject.FindWithTag("Alexis").SetActive(false);
        if (!this.inner_man.Equals("Mia") && !this.outer_man.Equals("Mia"))
            GameObject.FindWithTag("Mia").SetActive(false);
        if (!this.inner_man.Equals("Vincent") && !this.outer_man.Equals("Vincent"))
            GameObject.FindWithTag("Vincent").SetActive(false);
        this.inner.SendMessage("set_inner");
        this.outer.SendMessage("set_outer");
        this.inner.transform.position = this.inner_position;
        // eulerAngles returns a Vector3 copy, so the yaw is edited in a local and written back.
        var temp = this.inner.transform.eulerAngles;
        temp.y = this.inner_y;
        this.inner.transform.eulerAngles = temp;
        this.outer.transform.position = this.outer_position;
        var temp1 = this.outer.transform.eulerAngles;
        temp1.y = this.outer_y;
        this.outer.transform.eulerAngles = temp1;
        this.inner.SetActive(true);
        this.outer.SetActive(true);
        // Animators and controllers are cached here because Update reads them every frame.
        this.inner_anim = (Animator)this.inner.GetComponent("Animator");
        this.outer_anim = (Animator)this.outer.GetComponent("Animator");
        this.inner_cc = (CharacterController)this.inner.GetComponent("CharacterController");
        this.outer_cc = (CharacterController)this.outer.GetComponent("CharacterController");
        this.hscore = PlayerPrefs.GetInt("hscore", 0);
    }

    public virtual IEnumerator death(GameObject deadbody)
    {
        // Sound pref 0 means sound on. Vincent and Justin tags get the male clip; any other tag
        // gets the female one.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            if (deadbody.tag.Equals("Vincent") || deadbody.tag.Equals("Justin"))
                this.audio.PlayOneShot(this.dead_male);
            else
                this.audio.PlayOneShot(this.dead_female);
        }
        this.lookpoint.SendMessage("stop");
        // Only a beaten record is saved. hscore itself is left alone, so the HUD keeps the old
        // value until the level reloads.
        if (this.score > this.hscore)
            PlayerPrefs.SetInt("hscore", this.score);
        // Runners are matched by name, so inner and outer must have different names. The dead
        // runner stops at once; its partner gets the stop animation and is halted 0.8 seconds
        // later.
        if (deadbody.name.Equals(this.inner.name))
        {
            this.inner.SendMessage("stop");
            this.inner_anim.SetBool("dead", true);
            this.outer_anim.SetBool("stop", true);
            yield return new WaitForSeconds(0.8f);
            this.outer.SendMessage("stop");
        }
        else
        {
            this.outer.SendMessage("stop");
            this.outer_anim.SetBool("dead", true);
            this.inner_anim.SetBool("stop", true);
            yield return new WaitForSeconds(0.8f);
            this.inner.SendMessage("stop");
        }
        // After 1.8 seconds in all, ads are shown and isgo is set, which freezes the score and
        // switches OnGUI to the game-over screen. WaitForSeconds counts scaled time, so a pause
        // during this wait lengthens it.
        yield return new WaitForSeconds(1);
        AdsManager.SharedObject().ShowAdBuddizInterstitial();
        AdsManager.SharedObject().ShowBanner();
        this.isgo = true;
    }

    public virtual void coin_pick()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
            this.audio.PlayOneShot(this.coin_audio);
        // A coin also adds 5 seconds: time_counter 12.3 becomes 17.3, and score goes from 13 to 18
        // on the next running frame.
        this.coin_count++;
        this.time_counter += 5;
    }

    /// <summary>
    /// Hides the banner once adrun is set, as Start and each Escape resume do.
    /// </summary>
    public virtual void adrunfun()
    {
        // Clearing adrun first makes any further pending call do nothing until adrun is set again.
        if (this.adrun)
        {
            this.adrun = false;
            AdsManager.SharedObject().HideBanner();
        }
    }

    public virtual void Update()
    {
        // Escape first dismisses help. Otherwise, unless the game is over, it toggles pause.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (this.help_show)
                this.help_show = false;
            else if (!this.isgo)
            {
                if (this.isgp)
                {
                    // Time is restored first, so the 1-second Invoke, which counts scaled time,
                    // can elapse before adrunfun hides the banner.
                    Time.timeScale = 1;
                    this.isgp = false;
                    this.adrun = true;
                    this.Invoke("adrunfun", 1);
                }
                else if (!this.isgp)
                {
                    MonoBehaviour.print("escape hezap= banner");
                    AdsManager.SharedObject().ShowAdBuddizInterstitial();
                    AdsManager.SharedObject().ShowBanner();
                    // timeScale 0 stops physics, animation and deltaTime, which also freezes the
                    // score.
                    Time.timeScale = 0;
                    this.isgp = true;
                }
            }
        }
        // The first tap after help is gone starts the run; the same press is also recorded below
        // as a swipe start.
        if ((!this.run) && (!this.help_show))
        {
            if (Input.GetMouseButtonDown(0))
            {
                this.run = true;
                this.lookpoint.SendMessage("start");
                this.inner.SendMessage("start");
                this.outer.SendMessage("start");
                this.outer_anim.SetBool("run", true);
                this.inner_anim.SetBool("run", true);
            }
        }
        else if (this.run && (!this.isgo) && (!this.isgp))
        {
            // Example: after 2.4 seconds time_counter is 2.4 and score is 3; because of the
            // ceiling, score is already 1 on the first frame.
            this.time_counter += Time.deltaTime;
            this.score = Mathf.CeilToInt(this.time_counter);
        }
        // Each runner's controller follows its animation state. Run restores full height 1.6 with
        // center 0.8 and clears jump and slide so another swipe can fire. Slide and Jump shrink
        // the controller and lift its center by an animator float; for example, Jump with
        // hump_heit 1.2 gives height 0.35 and center 1.375. Any other state leaves the controller
        // as it was.
        if (this.outer_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run"))
        {
            this.outer_anim.SetBool("jump", false);
            this.outer_anim.SetBool("slide", false);
            this.outer_cc.height = 1.6f;
            var temp = this.outer_cc.center;
            temp.y = this.outer_cc.height / 2;
            this.outer_cc.center = temp;
        }
        else if (this.outer_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Slide"))
        {
            this.outer_cc.height = 0.7f;
            var temp = this.outer_cc.center;
            temp.y = this.outer_cc.height / 2 + this.outer_anim.GetFloat("slide_heit");
            this.outer_cc.center = temp;
        }
        else if (this.outer_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Jump"))
        {
            this.outer_cc.height = 0.35f;
            var temp = this.outer_cc.center;
            temp.y = this.outer_cc.height / 2 + this.outer_anim.GetFloat("hump_heit");
            this.outer_cc.center = temp;
        }
        // Same fitting for the inner runner.
        if (this.inner_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run"))
        {
            this.inner_anim.SetBool("jump", false);
            this.inner_anim.SetBool("slide", false);
            this.inner_cc.height = 1.6f;
            var temp = this.inner_cc.center;
            temp.y = this.inner_cc.height / 2;
            this.inner_cc.center = temp;
        }
        else if (this.inner_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Slide"))
        {
            this.inner_cc.height = 0.7f;
            var temp = this.inner_cc.center;
            temp.y = this.inner_cc.height / 2 + this.inner_anim.GetFloat("slide_heit");
            this.inner_cc.center = temp;
        }
        else if (this.inner_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Jump"))
        {
            this.inner_cc.height = 0.35f;
            var temp = this.inner_cc.center;
            temp.y = this.inner_cc.height / 2 + this.inner_anim.GetFloat("hump_heit");
            this.inner_cc.center = temp;
        }
        // Pressing stores the start point; releasing measures the swipe from it.
        if (Input.GetMouseButtonDown(0))
            this.start_pos = Input.mousePosition;
        if (Input.GetMouseButtonUp(0) && this.start_pos.y != 0)
        {
            this.direction = Input.mousePosition - (Vector3)this.start_pos;
            // Only mostly vertical swipes count, where the vertical move strictly exceeds the
            // horizontal one; all others are ignored.
            if (!(Mathf.Abs(this.direction.x) >= Mathf.Abs(this.direction.y)))
            {
                // When both press and release are strictly right of the middle, the swipe drives
                // the outer runner. Screen.width / 2 is integer division, so a width of 1281 gives
                // 640. A swipe that crosses the middle moves neither runner.
                if (!(this.start_pos.x <= Screen.width / 2) && !(Input.mousePosition.x <= Screen.width / 2))
                {
                    // An upward swipe jumps and a downward one slides.
                    if (!(this.start_pos.y >= Input.mousePosition.y))
                    {
                        // A jump starts only from Run and only while its flag is clear, so
                        // repeated swipes mid-jump do nothing.
                        if (this.outer_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run") && !this.outer_anim.GetBool("jump"))
                        {
                            this.outer_anim.SetBool("jump", true);
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                if (this.outer.tag.Equals("Vincent") || this.outer.tag.Equals("Justin"))
                                    this.audio.PlayOneShot(this.jump_male);
                                else
                                    this.audio.PlayOneShot(this.jump_female);
                            }
                        }
                    }
                    else if (!(this.start_pos.y <= Input.mousePosition.y))
                    {
                        if (this.outer_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run") && !this.outer_anim.GetBool("slide"))
                        {
                            this.outer_anim.SetBool("slide", true);
                            if (PlayerPrefs.GetInt("sound") == 0)
                                this.audio.PlayOneShot(this.slide);
                        }
                    }
                }
                // When both points are strictly left of the middle, the swipe drives the inner
                // runner the same way.
                if (!(this.start_pos.x >= Screen.width / 2) && !(Input.mousePosition.x >= Screen.width / 2))
                {
                    if (!(this.start_pos.y >= Input.mousePosition.y))
                    {
                        if (this.inner_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run") && !this.inner_anim.GetBool("jump"))
                        {
                            this.inner_anim.SetBool("jump", true);
                            if (PlayerPrefs.GetInt("sound") == 0)
                            {
                                if (this.inner.tag.Equals("Vincent") || this.inner.tag.Equals("Justin"))
                                    this.audio.PlayOneShot(this.jump_male);
                                else
                                    this.audio.PlayOneShot(this.jump_female);
                            }
                        }
                    }
                    else if (!(this.start_pos.y <= Input.mousePosition.y))
                    {
                        if (this.inner_anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.Run") && !this.inner_anim.GetBool("slide"))
                        {
                            this.inner_anim.SetBool("slide", true);
                            if (PlayerPrefs.GetInt("sound") == 0)
                                this.audio.PlayOneShot(this.slide);
                        }
                    }
                }
            }
        }
    }

    public virtual void OnGUI()
    {
        // Example: on 1920x1200 both scales are 1.5; a different aspect ratio stretches the
        // 1280x800 layout unevenly.
        float scaleX = Screen.width / this.native_width;
        float scaleY = Screen.height / this.native_height;
        GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(scaleX, scaleY, 1));
        // Game over takes priority over pause, and pause over help and the HUD.
        if (this.isgo)
        {
            GUI.DrawTexture(new Rect(640 - this.gameover.width / 2, 400 - this.gameover.height / 2, this.gameover.width,
                this.gameover.height), this.gameover);
            if (GUI.Button(new Rect(435, 405, 150, 142), string.Empty, this.menu))
                Application.LoadLevel("menu");
            // Reloading runs Awake on a fresh instance, which resets timeScale and all run state.
            if (GUI.Button(new Rect(695, 405, 150, 142), string.Empty, this.restart))
            {
                AdsManager.SharedObject().HideBanner();
                Application.LoadLevel(Application.loadedLevelName);
            }
        }
        else if (this.isgp)
        {
            GUI.DrawTexture(new Rect(640 - this.gamepaused.width / 2, 400 - this.gamepaused.height / 2, this.gamepaused.width,
                this.gamepaused.height), this.gamepaused);
            if (GUI.Button(new Rect(365, 405, 150, 142), string.Empty, this.menu))
                Application.LoadLevel("menu");
            if (GUI.Button(new Rect(565, 405, 150, 142), string.Empty, this.restart))
            {
                AdsManager.SharedObject().HideBanner();
                Application.LoadLevel(Application.loadedLevelName);
            }
            // Resume hides the banner at once and leaves adrun unchanged, unlike the Escape path,
            // which defers hiding through adrunfun.
            if (GUI.Button(new Rect(765, 405, 150, 142), string.Empty, this.resume))
            {
                AdsManager.SharedObject().HideBanner();
                this.isgp = false;
                Time.timeScale = 1;
            }
        }
        else
        {
            if (this.help_show)
            {
                GUI.DrawTexture(new Rect(0, 0, this.native_width, this.native_height), this.help_bg);
                // The help screen is one full-screen button. Tapping it counts a play in pcount,
                // so help stops showing after three dismissals by tap.
                if (GUI.Button(new Rect(0, 0, this.native_width, this.native_height), string.Empty, this.ls))
                {
                    PlayerPrefs.SetInt("pcount", PlayerPrefs.GetInt("pcount") + 1);
                    this.help_show = false;
                }
            }
            else if (GUI.Button(new Rect(1170, 125, 100, 100), string.Empty, this.pause))
            {
                MonoBehaviour.print("pausebtn true hezap +  banner");
                AdsManager.SharedObject().ShowAdBuddizInterstitial();
                AdsManager.SharedObject().ShowBanner();
                this.isgp = true;
                Time.timeScale = 0;
            }
            // The HUD is drawn after the help check, so it lands on top of the help texture as
            // well.
            GUI.DrawTexture(new Rect(10, 10, 1260, 212), this.score_bg);
            // Scores are zero-padded to five digits: 7 shows as 00007 and 123 as 00123; from 10000
            // up no padding is added.
            if (this.score < 10)
                GUI.Label(new Rect(50, 60, 100, 30), RuntimeServices.op_Addition("0000", this.score.ToString()), this.ls);
            else if (this.score < 100)
                GUI.Label(new Rect(50, 60, 100, 30), RuntimeServices.op_Addition("000", this.score.ToString()), this.ls);
            else if (this.score < 1000)
                GUI.Label(new Rect(50, 60, 100, 30), RuntimeServices.op_Addition("00", this.score.ToString()), this.ls);
            else if (this.score < 10000)
                GUI.Label(new Rect(50, 60, 100, 30), RuntimeServices.op_Addition("0", this.score.ToString()), this.ls);
            else
                GUI.Label(new Rect(50, 60, 100, 30), this.score.ToString(), this.ls);
            // The high score uses the same padding, one row lower.
            if (this.hscore < 10)
                GUI.Label(new Rect(50, 170, 100, 30), RuntimeServices.op_Addition("0000", this.hscore.ToString()), this.ls);
            else if (this.hscore < 100)
                GUI.Label(new Rect(50, 170, 100, 30), RuntimeServices.op_Addition("000", this.hscore.ToString()), this.ls);
            else if (this.hscore < 1000)
                GUI.Label(new Rect(50, 170, 100, 30), RuntimeServices.op_Addition("00", this.hscore.ToString()), this.ls);
            else if (this.hscore < 10000)
                GUI.Label(new Rect(50, 170, 100, 30), RuntimeServices.op_Addition("0", this.hscore.ToString()), this.ls);
            else
                GUI.Label(new Rect(50, 170, 100, 30), this.hscore.ToString(), this.ls);
            GUI.Label(new Rect(1120, 70, 100, 30), this.coin_count.ToString(), ls);
        }
    }

    public virtual void Main()
    {
    }
}
