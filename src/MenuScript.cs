/*
 * Runs the main menu: first-launch consent, a splash chosen by whether a given package is
 * installed, settings, graphics quality, a gun store and level select. Progress lives in
 * PlayerPrefs under keys shared with the gameplay script: Dollars, LevelId, GunSelected, the
 * per-level locked keys, and one key per gun name. The store moves through Guns with gunNumer and
 * counter kept in step, with the price set by counter. SelectGun then records the choice, and
 * LevelFunction stores the level and loads scene 1 through LevelLoader.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Package name handed to checkPackageAppIsPresent by Start and Accept.
    /// </summary>
    public string ParkingId;
    public GameObject MainMenuPanel;
    public GameObject SettingsPanel;
    public GameObject StorePanel;
    public GameObject ExitPanel;
    public GameObject PrivacyPanel;
    public GameObject GraphicsPanel;

    public GameObject CharacterPanel;

    public GameObject LevelsPanel;
    public GameObject NotEnoughCoinsPanel;

    public GameObject splashPanel;

    public Text CashText;
    public Text DollarsText;
    public Text priceText, DollarsStoreText;

    public Button selectGunBtn, buyGunBtn;
    public GameObject Lockimage;
    public GameObject[] Guns;

    public LevelLoader liveLoading;
    /// <summary>
    /// Index of the gun shown in the store. counter moves with it and picks the price text.
    /// </summary>
    int gunNumer;
    int counter, price;
    //Settings Variable 
    public Slider musicSlider, soundsSlider;
    public AudioSource bgMusic;
    public AudioSource buttonClick;
    public AudioClip clickSound;
    public Button LowQualityBtn, MediumQualityBtn, HighQualityBtn;

    public GameObject[] LockedImg;
    public GameObject[] LevelsBtns;


    private void Start()
    {
        gunNumer = 0;
        counter = 0;
        // Gameload stays 0 until Accept stores 1, so this branch runs only before consent has been
        // given.
        if (PlayerPrefs.GetInt("Gameload") == 0)
        {
            PlayerPrefs.SetFloat("BgMusicValue", 0.5f);
            PlayerPrefs.SetFloat("AudioListner", 0.5f);
            PrivacyPanel.SetActive(true);
           
        }
        
        else
        {
            // With a connection, the splash is shown only when the package is not found. Offline,
            // the splash is left as it is.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                if (checkPackageAppIsPresent(ParkingId))
                {
                    splashPanel.SetActive(false);
                    PrivacyPanel.SetActive(false);
                    MainMenuPanel.SetActive(true);
                    CharacterPanel.SetActive(true);
                    PlayerPrefs.SetInt("Gameload", 1);
                }

                else
                {
                    splashPanel.SetActive(true);

                }
            }
            // Menu and character are shown whatever the check above found.
            MainMenuPanel.SetActive(true);
            CharacterPanel.SetActive(true);
        }
       
        // Runs once per install. While Lock is still 0, every level button after the first is
        // locked, and Lock becomes 1.
        if (PlayerPrefs.GetInt("Lock") == 0)
        {
            print("IN Loop");
            PlayerPrefs.SetInt("Lock", 1);
            // LockedImg[i] pairs with LevelsBtns[i+1], so LevelsBtns needs at least one more entry
            // than LockedImg. LevelsBtns[0] is never changed here.
            for (int i = 0; i < LockedImg.Length; i++)
            {
                LevelsBtns[i+1].GetComponent<Button>().interactable = false;
                LockedImg[i].SetActive(true);
            }
        }
      for (int i = 0; i < LockedImg.Length; i++)
        {
            // The gameplay script sets locked i to 2 when level i is finished, and that opens the
            // next button. For example, locked0 = 2 enables LevelsBtns[1].
            if (PlayerPrefs.GetInt("locked" + i) == 2)
            {
                LockedImg[i].SetActive(false);
                LevelsBtns[i+1].GetComponent<Button>().interactable = true;
            }
            else
            {
                LevelsBtns[i+1].GetComponent<Button>().interactable = false;
                LockedImg[i].SetActive(true);
            }
        }

        // Asks ShowInterstitialScript on this same object to load an interstitial.
        GetComponent<ShowInterstitialScript>().LoadInterstitialButtonClicked();

    }
    private void Update()
    {
        // Reads PlayerPrefs every frame, so labels, volumes and slider positions always match the
        // stored values, including those written by musicControl and SoundsControl.
        DollarsText.text = PlayerPrefs.GetInt("Dollars").ToString();
        DollarsStoreText.text = PlayerPrefs.GetInt("Dollars").ToString();
        bgMusic.volume = PlayerPrefs.GetFloat("BgMusicValue");
        musicSlider.value = PlayerPrefs.GetFloat("BgMusicValue");
        soundsSlider.value = PlayerPrefs.GetFloat("AudioListner");
        AudioListener.volume = PlayerPrefs.GetFloat("AudioListner");
    }
   
    public void BuyGunFunction()
    {
        playClickSound();
        // The price is read back from the label that RightBtn and Left wrote. A label that does
        // not parse gives 0.
        int.TryParse(priceText.text, out price);
        print(price);
        // With 1200 saved, a 1500 gun opens NotEnoughCoinsPanel, while a 500 gun is bought and
        // leaves 700.
        if (price > PlayerPrefs.GetInt("Dollars"))
        {
            NotEnoughCoinsPanel.SetActive(true);
            
            print("Not Enough Amount");
           
        }
        else
        {
            PlayerPrefs.SetInt("Dollars", PlayerPrefs.GetInt("Dollars") - price);

            buyGunBtn.interactable = false;
            selectGunBtn.interactable = true;
            buyGunBtn.transform.gameObject.SetActive(false);
            selectGunBtn.transform.gameObject.SetActive(true);
            Debug.Log("Bought");

            Lockimage.SetActive(false);
            // Ownership is stored as 1 under the gun object's name. RightBtn and Left treat 0
            // there as locked.
            PlayerPrefs.SetInt( Guns[gunNumer].name,1);
        }
    }
    public void YesVideo()
    {
        print("Show VideoAdd");
    }
    public void NoVideo()
    {
        NotEnoughCoinsPanel.SetActive(false);
    }
    //function for Accept button
    public void Accept()
    {
        playClickSound();
        // Same splash check as Start. Whatever it finds, Gameload is set to 1, so Start skips the
        // privacy panel next time.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (checkPackageAppIsPresent(ParkingId))
            {
                splashPanel.SetActive(false);
                PrivacyPanel.SetActive(false);
                MainMenuPanel.SetActive(true);
                CharacterPanel.SetActive(true);
                PlayerPrefs.SetInt("Gameload", 1);
            }

            else
            {
                splashPanel.SetActive(true);

            }
        }
        PrivacyPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
        CharacterPanel.SetActive(true);
        PlayerPrefs.SetInt("Gameload", 1);
    }
    //function for Play button
    public void Play()
    {
        playClickSound();
        StorePanel.SetActive(true);
        CharacterPanel.SetActive(false);
        MainMenuPanel.SetActive(false);
        // Resetting gunNumer and counter together keeps the price text in step with the shown gun.
        gunNumer = 0;
        counter = 0;
        // Whichever gun was shown when the store was left, it opens again at the first gun.
        for (int i = 0; i < Guns.Length; i++)
        {
            Guns[i].SetActive(i == gunNumer);
        }
        priceText.text = "0";
        Lockimage.SetActive(false);
        selectGunBtn.interactable = true;
        buyGunBtn.interactable = false;
        // The first gun is marked as owned every time the store opens, so it never shows a lock.
        PlayerPrefs.SetInt(Guns[gunNumer].name, 1);
    }
    //function for graphics button
    public void Graphics()
    {
        playClickSound();
        GraphicsPanel.SetActive(true);
    }
    public void Settings()
    {
        playClickSound();
        SettingsPanel.SetActive(true);
    }
    //function for close button on settings and graphics panels
    public void Close()
    {
        playClickSound();
        // Settings is checked first. The panel plays its exit animation and is switched off one
        // second later by TurnOffSettings or TurnOffGraphics.
        if (SettingsPanel.activeInHierarchy)
        {
            SettingsPanel.GetComponent<Animator>().SetBool("GoBack", true);
            Invoke("TurnOffSettings", 1.0f);
        }
        else if (GraphicsPanel.activeInHierarchy)
        {
            GraphicsPanel.GetComponent<Animator>().SetBool("back", true);
            Invoke("TurnOffGraphics", 1.0f);
        }
    }
    //graphics function for low quality 
    public void LowQuality()
    {
        playClickSound();
        LowQualityBtn.interactable = false;
        MediumQualityBtn.interactable = true;
        HighQualityBtn.interactable = true;
        // 0, 2 and 3 are indices into the project's quality list. The button for the level just
        // chosen is disabled and the other two are enabled.
        QualitySettings.SetQualityLevel(0);
    }
    //graphics function for medium quality 
    public void MediumQuality()
    {
        playClickSound();
        MediumQualityBtn.interactable = false;
        HighQualityBtn.interactable = true;
        LowQualityBtn.interactable = true;
        QualitySettings.SetQualityLevel(2);
    }
    //graphis function for high quality 
    public void HighQuality()
    {
        playClickSound();
        HighQualityBtn.interactable = false;
        LowQualityBtn.interactable = true;
        MediumQualityBtn.interactable = true;
        QualitySettings.SetQualityLevel(3);
    }

    void TurnOffSettings()
    {
        SettingsPanel.SetActive(false);
    }
    void TurnOffGraphics()
    {
        GraphicsPanel.SetActive(false);
    }
    public void GenericBackFunction()
    {
        // Steps back one screen: levels to store, or store to main menu. From any other screen it
        // does nothing.
        if (LevelsPanel.activeInHierarchy)
        {
            LevelsPanel.SetActive(false);
            StorePanel.SetActive(true);
        }
        else if (StorePanel.activeInHierarchy)
        {
            StorePanel.SetActive(false);
            MainMenuPanel.SetActive(true);
            CharacterPanel.SetActive(true);
        }
    }

    //function for more apps button 
    public void MoreApps()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
    }
    public void RateUs()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.selrarix.realistic.space.shooting");
    }
    public void ParkingApp()
    {
        playClickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.selrarix.car.parking.specialist.realistic.driving.test");
    }
    public void cross()
    {
        splashPanel.SetActive(false);
    }
    //function for exit button from inside store 
    public void Exit()
    {
        playClickSound();
        ExitPanel.SetActive(true);
        PlayerPrefs.SetInt("PauseAdCallDB", 1);
    }
    //function for yes button on exit panel 
    public void YesExit()
    {
        playClickSound();
        Application.Quit();
    }
    //function for no button on exit panel 
    public void NoExit()
    {
        playClickSound();
        ExitPanel.SetActive(false);
    }

    public void SelectGun()
    {
        playClickSound();
        StorePanel.SetActive(false);
        LevelsPanel.SetActive(true);
      

        // Only the first three guns are tested, and the first active one is stored as GunSelected.
        // GameScript.Start maps 1 and 2 to GunHanddle.GunIndex.
        if (Guns[0].activeInHierarchy)
        {
            PlayerPrefs.SetInt("GunSelected", 0);
        }
        else if (Guns[1].activeInHierarchy)
        {

            PlayerPrefs.SetInt("GunSelected", 1);
        }
        else if (Guns[2].activeInHierarchy)
        {
            PlayerPrefs.SetInt("GunSelected", 2);
        }

        print("Gun Selected Index " + PlayerPrefs.GetInt("GunSelected"));
    }
    //function for right btn on store panel
    public void RightBtn()
    {
        playClickSound();
        // Keeps gunNumer inside the array; at the last gun the button does nothing.
        if (gunNumer < Guns.Length-1)
        {
            counter++;
            gunNumer++;
            print("gunNumer " + gunNumer);
          
                Guns[gunNumer - 1].SetActive(false);
                Guns[gunNumer].SetActive(true);

            // A gun with no stored ownership (0) shows the lock and the buy button instead of
            // select.
            if (PlayerPrefs.GetInt(Guns[gunNumer].name) == 0)
            {
                print("Add lock image There and set it true");
                selectGunBtn.interactable = false;
                buyGunBtn.interactable = true;
                buyGunBtn.transform.gameObject.SetActive(true);
                Lockimage.SetActive(true);
            }
            else
            {
                print("Add lock image There and set it false");
                selectGunBtn.interactable = true;
                buyGunBtn.interactable = false;
                Lockimage.SetActive(false);
            }

            // counter starts at 0 with gunNumer, so the second gun reads 500 and the third 1500.
            // Past 2, counter is reset to 0 and the label is left unchanged.
            if (counter == 0)
            {
                print("Set Price");
                priceText.text = "0";
            }
            else if (counter == 1)
            {
                print("Set Price");
                priceText.text = "500";
            }
            else if (counter == 2)
            {
                print("Set Price");
                priceText.text = "1500";
            }
            else
            {
                counter = 0;
            }
        }
    }
    //function for left button on store panel
    public void Left()
    {
        playClickSound();
        if (gunNumer >0)
        {
            counter--;
            gunNumer--;
           
                Guns[gunNumer + 1].SetActive(false);
                Guns[gunNumer].SetActive(true);

            if (PlayerPrefs.GetInt(Guns[gunNumer].name) == 0)
            {
                print("Add lock image There and set it true");
                selectGunBtn.interactable = false;
                buyGunBtn.interactable = true;
                buyGunBtn.transform.gameObject.SetActive(true);
                Lockimage.SetActive(true);
            }
            else
            {
                print("Add lock image There and set it false");
                selectGunBtn.interactable = true;
                buyGunBtn.interactable = false;
                Lockimage.SetActive(false);
            }

            // Back at the first gun, only Guns[0] is left visible. This indexes three guns.
            if (gunNumer == 0)
            {
                Guns[0].SetActive(true);
                Guns[1].SetActive(false);
                Guns[2].SetActive(false);
            }
            if (counter == 0)
            {
                print("Set Price");
                priceText.text = "0";
            }
            else if (counter == 1)
            {
                print("Set Price");
                priceText.text = "500";
            }
            else if (counter == 2)
            {
                print("Set Price");
                priceText.text = "1500";
            }
            else
            {
                // If counter is outside 0 to 2, it is set to 1 and the label keeps its text.
                counter = 1;
            }

        }
    }
    public void LevelFunction(int levelId)
    {
        // levelId is saved before the load so that GameScript's Awake can read it as LevelId.
        PlayerPrefs.SetInt("LevelId", levelId);
        liveLoading.LoadLevel(1);
    }
    public void musicControl()
    {
        // Slider handler that applies and saves the music volume. Update then reads the value back
        // every frame.
        bgMusic.volume = musicSlider.value;
        PlayerPrefs.SetFloat("BgMusicValue", musicSlider.value);
    }
    public void SoundsControl(float val)
    {
        // The volume comes from soundsSlider, not from the val argument.
        AudioListener.volume = soundsSlider.value;
        PlayerPrefs.SetFloat("AudioListner", soundsSlider.value);
    }

    public void playClickSound()
    {
        buttonClick.PlayOneShot(clickSound);
    }

    void NotECoins()
    {
        NotEnoughCoinsPanel.SetActive(false);

    }
    //Get total list installed app and check it
    public bool checkPackageAppIsPresent(string package)
    {
        // Goes through Unity's Android bridge to reach the current activity's PackageManager, so
        // this needs an Android player.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject appList = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = appList.Call<int>("size");
        // Returns true at the first installed package whose name compares equal to package. It
        // returns false after checking the whole list.
        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");

            if (packageNew.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

}
