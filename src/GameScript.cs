/*
 * Runs one gameplay level. Awake picks the level from the stored LevelId: it turns on that level's
 * object and sets the time limit, spawn pose, enemy count and brief text. Start then reads volumes
 * and the gun choice from PlayerPrefs, and it leaves input and timer off until Ok is pressed.
 * Update copies the static counters and the saved Dollars into the HUD every frame. Win and loss
 * panels appear 3 seconds after clearFunction or failFunction. The button handlers switch panels,
 * the static Timer.timer flag and the time scale, and ask LevelLoader for scene 0 or 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScript : MonoBehaviour
{
    /// <summary>
    /// Cached in Start from Player. Boost and Update call its Boost method, so both need Start to
    /// have run first.
    /// </summary>
    FPSController FPSmotor;
    public Timer timeClass;
    public GameObject[] Levels;
    public GameObject Player;
    public GameObject clearPanel;
    public GameObject pausePanel;
    public GameObject failPanel;
    public GameObject GameplayScreenPanel;
    public GameObject RateUsPanel;
    public GameObject InfoPanel;
    public AudioSource btnAudioSource, BgAudioSource;
    public AudioClip btnClick;
    public LevelLoader liveLoading;

    /// <summary>
    /// Static, so the value is shared by every instance and is not reset by a scene load.
    /// SetEnemyCounter sets it for each level, and Update shows it in EnemyToKill every frame.
    /// </summary>
    public static int EnemyCounter;
    public GameObject EnemyModel;
    public GameObject[] EnemyPos;
    public Text EnemyToKill;
    public Text DollarsText;
    public Text bulletText;
    public Text infoText;
    public AudioSource bgMusic;
    public AudioSource buttonClick;
    public AudioClip clickSound;
    /// <summary>
    /// Set by Boost and cleared by RunOff.
    /// </summary>
    bool run;
    public Button Bost;
    /// <summary>
    /// Static like EnemyCounter. Start resets it to 15 on every load, and Update shows it in
    /// bulletText.
    /// </summary>
    public static int BulletCounter;
    private void Awake()
    {
        // Awake runs before any Start, so the level object, time limit, spawn pose and enemy count
        // are in place before Start reads settings and before input is turned on.
        TurnRespectiveLevelOn();
        SetEnemyCounter();
    }
    // Use this for initialization
    void Start()
    {
        FPSmotor = Player.GetComponent<FPSController>();
        // PlayerPrefs.GetFloat returns 0 for a missing key. The menu writes 0.5 for both volumes
        // on first launch, so these are normally set.
        bgMusic.volume = PlayerPrefs.GetFloat("BgMusicValue");
        AudioListener.volume = PlayerPrefs.GetFloat("AudioListner");
        // The timer stays off here. Ok starts it when the info panel is dismissed.
        Timer.timer = false;
        BulletCounter = 15;
        // Input and the timer stay off until the info panel's Ok button turns them on, so the player
        // cannot move or lose time while reading the level brief.
        Player.GetComponent<FPSInputControllerMobile>().enabled = false;
        PlayerPrefs.SetInt("PauseAdCallDB", 1);
        // GunSelected is written by the menu's SelectGun. Only 1 and 2 change GunIndex, so 0 or a
        // missing key keeps the component's own value.
        if (PlayerPrefs.GetInt("GunSelected") == 1)
        {
            Player.GetComponent<GunHanddle>().GunIndex = 1;
        }
        else if (PlayerPrefs.GetInt("GunSelected") == 2)
        {
            Player.GetComponent<GunHanddle>().GunIndex = 2;
        }
    }

    


    // Update is called once per frame
    void Update()
    {
        // The HUD is rebuilt from stored values every frame, so any change to EnemyCounter,
        // BulletCounter or Dollars shows up on the next frame without extra calls.
        EnemyToKill.text = EnemyCounter.ToString();
        DollarsText.text = PlayerPrefs.GetInt("Dollars").ToString();
        bulletText.text = BulletCounter.ToString();
        // While run is true this re-applies a 2.5 boost every frame, until the one RunOff that
        // Boost scheduled clears run and re-enables the button.
        if (run == true)
        {
            FPSmotor.Boost(2.5f);
        }
    }
    /// <summary>
    /// Invoked 3.5 seconds after Boost. It stops the repeated boost and makes the button pressable
    /// again.
    /// </summary>
    void RunOff()
    {
        run = false;
        Bost.interactable = true;
    }

    //used when game is completed sucessfully.  
    public void clearFunction()
    {
        // The result panel is delayed 3 seconds through CallClear, which also pays the reward. The
        // timer, though, stops at once.
        Invoke("CallClear", 3.0f);
        Timer.timer = false;
    }
    //used when player loses the  game against timer. 
    public void failFunction()
    {
        // Only schedules CallFail 3 seconds later. The timer, input and time scale are stopped
        // there, not here.
        Invoke("CallFail", 3.0f);
    }
    //function used for pause button
    public void pauseFunction()
    {
        // Pausing hides the HUD, disables input and stops the timer. The time scale is left as it
        // is.
        GameplayScreenPanel.SetActive(false);
        Player.GetComponent<FPSInputControllerMobile>().enabled = false;
        pausePanel.SetActive(true);
        Timer.timer = false;
        PlayerPrefs.SetInt("PauseAdCallDB", 1);
    }
    //used for resume button when game is paused
    public void resumeFunction()
    {
        GameplayScreenPanel.SetActive(true);
        Player.GetComponent<FPSInputControllerMobile>().enabled = true;
        Timer.timer = true;
        playClickSound();
        // Restores normal speed in case time was slowed, as CallFail does.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
    }
    //used for restarting level when game is paused
    public void restartFunction()
    {
        playClickSound();
        Time.timeScale = 1;
        // Loads scene 1 with LevelId unchanged; the menu's LevelFunction loads the same index
        // after storing a level, so the same level is set up again.
        liveLoading.LoadLevel(1);
    }
    //used to load next level when you win  
    public void nextFunction()
    {
        playClickSound();
        // Unlocks the next level in the menu, then advances. With LevelId 3, the key locked3
        // becomes 2 and LevelId becomes 4. The menu enables LevelsBtns[i+1] when locked i is 2, so
        // LevelsBtns[4] becomes playable.
        PlayerPrefs.SetInt("locked" + PlayerPrefs.GetInt("LevelId"), 2);
        PlayerPrefs.SetInt("LevelId", PlayerPrefs.GetInt("LevelId") + 1);
        liveLoading.LoadLevel(1);
        Time.timeScale = 1;
    }
    //used when you press home button.
    public void homeFunction()
    {
        playClickSound();
        // Time.timeScale carries across scene loads, so it is reset to 1 before leaving for the
        // menu.
        Time.timeScale = 1;
        liveLoading.LoadLevel(0);
    }
    public void Ok()
    {
        // This info panel handler is where the timer and input are first turned on, after Start
        // left them off.
        Timer.timer = true;
        InfoPanel.SetActive(false);
        GameplayScreenPanel.SetActive(true);
        Player.GetComponent<FPSInputControllerMobile>().enabled = true;
        Time.timeScale = 1;
    }
    //Invoked function 
    private void CallFail()
    {
        GameplayScreenPanel.SetActive(false);
        // Unity's bool test on the object skips the input step if Player has been destroyed.
        if (Player)
        {
            Player.GetComponent<FPSInputControllerMobile>().enabled = false;
        }
        Timer.timer = false;
        // Slows time to almost nothing rather than 0 while the fail panel shows. Restart and home
        // set it back to 1 before loading.
        Time.timeScale = 0.0001f;
        failPanel.SetActive(true);
    }
    //Invoked function 

    private void CallClear()
    {
        PlayerPrefs.SetInt("PauseAdCallDB", 1);
        // Adds a fixed 199 to the saved balance, so 300 becomes 499. This runs on every clear.
        PlayerPrefs.SetInt("Dollars", PlayerPrefs.GetInt("Dollars") + 199);

        // After level 1, the rate panel comes first and the gameplay screen stays up. rateLater
        // then does the clear-panel steps of the else branch.
        if (PlayerPrefs.GetInt("LevelId") == 1)
        {
            RateUsPanel.SetActive(true);
        }
        else
        {
            GameplayScreenPanel.SetActive(false);
            Player.GetComponent<FPSInputControllerMobile>().enabled = false;
            Timer.timer = false;
            clearPanel.SetActive(true);
        }
    }
    public void rateNow()
    {
        // Opens the game's store page in an external app or browser. Nothing in the scene changes.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.selrarix.realistic.space.shooting");
    }
    public void rateLater()
    {
        // Completes the level-1 clear flow that CallClear deferred: it hides the HUD, stops input
        // and the timer, and swaps the rate panel for the clear panel.
        GameplayScreenPanel.SetActive(false);
       Player.GetComponent<FPSInputControllerMobile>().enabled = false;
        Timer.timer = false;
        clearPanel.SetActive(true);
        RateUsPanel.SetActive(false);
    }

    public void playClickSound()
    {
        btnAudioSource.PlayOneShot(btnClick);
        
    }

    public void Boost()
    {
        // An immediate 1.7 boost, then the stronger per-frame boost in Update while run is true.
        // The button stays disabled until RunOff runs 3.5 seconds later, so presses cannot
        // overlap.
        run = true;
        FPSmotor.Boost(1.7f);
        Bost.interactable = false;
        Invoke("RunOff", 3.5f);
    }

    void TurnRespectiveLevelOn()
    {
        // Only the entry whose index equals LevelId is activated; the others keep their scene
        // state. A LevelId outside the array activates none.
        for (int i = 0; i < Levels.Length; i++)
        {
            if (PlayerPrefs.GetInt("LevelId") == i)
            {
                Levels[i].SetActive(true);
            }
        }
    }

    void SetEnemyCounter()
    {
        // Each branch sets four things for one LevelId from 0 to 14: the timer's totalTime, the
        // player's spawn position and yaw, the starting EnemyCounter, and the brief in infoText.
        // Level 5, for example, gets 70 seconds and 5 enemies. Any other LevelId leaves all four
        // as the scene holds them.
        if(PlayerPrefs.GetInt("LevelId")==0)
        {
            timeClass.totalTime = 40;

            Player.transform.position = new Vector3(83.11f, 6.49f, 65.7f);

            Player.transform.rotation = Quaternion.Euler(0, -272.037f, 0);
            EnemyCounter = 1;
            // Only level 0 adds the opening welcome lines; the other levels state just the kill
            // count, which matches the EnemyCounter value set in the same branch.
            infoText.text = "Welcome to the Sci-Fi Shooting Game." + "\n" + "Your ship is under attack. You have to kill all enemies." + "\n" + "Kill" + " " + "'1'" + " " + "enemy in this level.";
        }
        else if(PlayerPrefs.GetInt("LevelId") == 1)
        {
            infoText.text = "Kill" + " " + "'2'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 40;

             Player.transform.position = new Vector3(83.11f, 6.49f, 65.7f);

            Player.transform.rotation = Quaternion.Euler(0, -272.037f, 0);
            EnemyCounter = 2;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 2)
        {
            infoText.text = "Kill" + " " + "'2'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 40;

                Player.transform.position = new Vector3(139.3f, 1.07f, 67.7f);

            Player.transform.rotation = Quaternion.Euler(0, -210.286f, 0);
            EnemyCounter = 2;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 3)
        {
            infoText.text = "Kill" + " " + "'3'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 50;

            Player.transform.position = new Vector3(140.2f, 3.08f, 38.12f);

            Player.transform.rotation = Quaternion.Euler(0, -210.286f, 0);
            EnemyCounter = 3;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 4)
        {
            infoText.text = "Kill" + " " + "'3'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 50;

                Player.transform.position = new Vector3(125.33f, 1.65f, 2.72f);

            Player.transform.rotation = Quaternion.Euler(0, -90.494f, 0);
            EnemyCounter = 3;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 5)
        {
            infoText.text = "Kill" + " " + "'5'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 70;

                Player.transform.position = new Vector3(29.97f, 1.65f, 3.67f);

            Player.transform.rotation = Quaternion.Euler(0, -90.494f, 0);
            EnemyCounter = 5;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 6)
        {
            infoText.text = "Kill" + " " + "'5'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 75;

            Player.transform.position = new Vector3(29.97f, 1.65f, 3.67f);

            Player.transform.rotation = Quaternion.Euler(0, -90.494f, 0);
            EnemyCounter = 5;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 7)
        {
            infoText.text = "Kill" + " " + "'5'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 80;

            Player.transform.position = new Vector3(-3.88f, 1.11f, -25.08f);

            Player.transform.rotation = Quaternion.Euler(0, -419.95f, 0);
            EnemyCounter = 5;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 8)
        {
            infoText.text = "Kill" + " " + "'6'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 90;

            Player.transform.position = new Vector3(-33.80f, 1.11f, 12.9f);

            Player.transform.rotation = Quaternion.Euler(0, -393.727f, 0);
            EnemyCounter = 6;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 9)
        {
            infoText.text = "Kill" + " " + "'7'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 100;

            Player.transform.position = new Vector3(-38.91f, 0.2f, 59.95f);

            Player.transform.rotation = Quaternion.Euler(0, -362.56f, 0);
            EnemyCounter = 7;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 10)
        {
            infoText.text = "Kill" + " " + "'7'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 100;

            Player.transform.position = new Vector3(-14.9f,  2.56f, -85.81f);

            Player.transform.rotation = Quaternion.Euler(0, 90, 0);
            EnemyCounter = 7;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 11)
        {
            infoText.text = "Kill" + " " + "'8'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 110;

            Player.transform.position = new Vector3(-14.9f, 2.56f, -85.81f);

            Player.transform.rotation = Quaternion.Euler(0, 90, 0);
            EnemyCounter = 8;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 12)
        {
            infoText.text = "Kill" + " " + "'9'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 110;

            Player.transform.position = new Vector3(5.1f,  2.56f, 3.2f);

            Player.transform.rotation = Quaternion.Euler(0, 90, 0);
            EnemyCounter = 9;
        }
        else if (PlayerPrefs.GetInt("LevelId") == 13)
        {
            infoText.text = "Kill" + " " + "'10'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 115;

            Player.transform.position = new Vector3(100.38f, 4.94f, 53.79f);

            Player.transform.rotation = Quaternion.Euler(0, 270, 0);
            EnemyCounter = 10;
        }

        else if (PlayerPrefs.GetInt("LevelId") == 14)
        {
            // The last case, with the highest count (15) and time limit (130 seconds).
            infoText.text = "Kill" + " " + "'15'" + " " + "enemie in this level and move ahead.";
            timeClass.totalTime = 130;

            Player.transform.position = new Vector3(-44.35f, 1.99f, 184.09f);

            Player.transform.rotation = Quaternion.Euler(0, -158.215f, 0);
            EnemyCounter = 15;
        }


    }
}
