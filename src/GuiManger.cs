/*
 * Runs the main menu of a bike racing game. It reads saved progress from PlayerPrefs, reports the
 * score and achievements through playServicesScript, and switches one array of UI panels in
 * response to button callbacks. Progress lives in PlayerPrefs keys: "total" is the currency,
 * "levels" is progress, "BikeN" and "CharN" mean owned when 2, and "removeads" and "sound" hold
 * settings. The race choice lives in static fields that stay readable after the "Levels" scene
 * loads. A career race goes from levelsload to SelectedBike to SelectedChar, which loads the
 * scene; DragRace skips both pickers. Update re-syncs labels, unlock buttons and the bike and
 * character carousels every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiManger : MonoBehaviour
{
    /// <summary>
    /// Set by Awake. If several GuiManger objects exist, the last one to run Awake is the one
    /// returned, and it is null before any Awake has run.
    /// </summary>
    private static GuiManger instance;
    public static GuiManger Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Awake runs before any Start, so other scripts' Start methods can already reach this menu
    /// through Instance.
    /// </summary>
    void Awake ()
    {
        instance = this;
    }

    /// <summary>
    /// Both flags are set to true just before a rewarded video is requested, cash by
    /// NavButtons("reward") and reward by Reward(). This class never reads or clears them.
    /// </summary>
    public static bool cash;
    public static bool reward;
    /// <summary>
    /// Indices as the transitions here use them: 0 is the first screen, left on "tap"; 1 is the
    /// main menu; 2 is mode select; 3 is the level grid; 4 is the bike picker; 5 is the loading
    /// screen; 6 is the store; 7 is the exit prompt; 8 is the character picker. The array needs at
    /// least nine entries.
    /// </summary>
    public GameObject[] NavPanels; //Navigation
    /// <summary>
    /// BikeSelection indexes Bikes up to 5 and CharacterSelection indexes Char up to 4, so these
    /// arrays need at least six and five entries.
    /// </summary>
    public GameObject[]Bikes;
    public GameObject[]Char;
    public GameObject[]inappSwitch;

    public GameObject[] SoundBtn;
    /// <summary>
    /// Level picked in the grid by levelsload; DragRace and QuickRace reset it to 0.
    /// </summary>
    public static int LevelNum;
    /// <summary>
    /// Carousel positions. NavButtons changes them and BikeSelection or CharacterSelection reads
    /// them each frame. A value outside 0–5 for bikes or 0–4 for characters matches no branch, so
    /// the carousel keeps its last display; the end arrows are hidden at the ends.
    /// </summary>
    int BikeNavBtn;
    int CharNavBtn;

    /// <summary>
    /// DragRace and QuickRace each zero the other mode and LevelNum, so after either call only one
    /// of the two modes is nonzero. levelsload does not touch either mode.
    /// </summary>
    public static int DragMode;
    public static int QuickMode;

    /// <summary>
    /// Indexes of the bike and character picked by SelectedBike and SelectedChar, kept static so
    /// the next scene can read them.
    /// </summary>
    public static int PBike;
    public static int PChar;


    /// <summary>
    /// Arrays paired by index: when an item is owned, its unlock button is hidden and its select
    /// button is shown. Bikes use indices 0–5 and characters use 0–4.
    /// </summary>
    public GameObject[] BikeUnlockButton;
    public GameObject[] BikeSelectButton;

    public GameObject[] CharUnlockButton;
    public GameObject[] CharSelectButton;

    /// <summary>
    /// All four labels show the same "total" value and are rewritten together whenever it changes
    /// and again every frame in Update.
    /// </summary>
    public Text TotalScore;
    public Text inappScore;
    public Text mainscore;
    public Text charscore;

    public GameObject levels;
    /// <summary>
    /// Set to true only by the "free" button; this class never reads it.
    /// </summary>
    public static bool freecash;

    /// <summary>
    /// Btn is the click sound for nearly every button; vroom plays only when a character is picked
    /// and the race starts.
    /// </summary>
    public AudioClip Btn,vroom;

    /// <summary>
    /// In both arrays, element 0 is the mode button and element 1 is a lock object. Start makes
    /// element 0 interactable and hides element 1 once the level progress is high enough.
    /// </summary>
    public GameObject[] DragRaceBtn;
    public GameObject[] QuickRaceBtn;

    public GameObject BikeNavLeft,BikeNavRight,CharNavLeft,CharNavRight;
    public GameObject unlockalllevelsbtn,removeads;

    /// <summary>
    /// One pass over saved progress when the menu loads. It first syncs ads and store buttons, then
    /// reports the leaderboard and achievements, then grants the defaults and opens levels, and
    /// last restores the panel and sound state.
    /// </summary>
    void Start ()
    {
        // Throughout this class "removeads" >= 3 means ads are off: banners are hidden and ad
        // calls are skipped when the value is below 3.
        if (PlayerPrefs.GetInt ("removeads") >= 3) {
            AdsManager.Instance.hideBannerbottomcentre ();
            AdsManager.Instance.hideBannertopcentre ();
        }
        // Once progress reaches 15, all 16 level buttons open in the loop below, so the unlock-all
        // offer is hidden.
        if (PlayerPrefs.GetInt("levels")>=15)
        {
            unlockalllevelsbtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt ("removeads") >= 3) {
            removeads.SetActive (false);
        }


        // PlayerPrefs holds an int, so the value is widened to long for the leaderboard call. The
        // score is submitted again on every menu load.
        long Score = PlayerPrefs.GetInt ("total");
        playServicesScript.AddScoreToLeaderboard ("LEADERBOARD_ID", Score);

        // Achievements are re-sent on every menu load from the saved counters rather than at the
        // moment they are earned. A counter at or past its threshold sends the unlock each time.
        if (PlayerPrefs.GetInt ("nos") >= 20) {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_01");
        }
        if (PlayerPrefs.GetInt ("strcar") >= 3) {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_02");
        }

        if (PlayerPrefs.GetInt ("strdrag") >= 5) {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_03");
        }

        if (PlayerPrefs.GetInt ("levels") >= 19)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_04");
        }
        if (PlayerPrefs.GetInt ("levels") >= 5)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_05");
        }
        if(PlayerPrefs.GetInt("total") >= 1000)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_06");
        }
        if(PlayerPrefs.GetInt("total")>=50000)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_07");
        }



        // Unlocks when any one of bikes 1–5 is owned (value 2). Bike0 is left out because Start
        // marks it owned just below.
        if(PlayerPrefs.GetInt ("Bike1") >= 2 || PlayerPrefs.GetInt ("Bike2") >= 2 || PlayerPrefs.GetInt ("Bike3") >= 2 || PlayerPrefs.GetInt ("Bike4") >= 2 || PlayerPrefs.GetInt ("Bike5") >= 2)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_08");
        }


        if(PlayerPrefs.GetInt ("Char1") >= 2 || PlayerPrefs.GetInt ("Char2") >= 2 || PlayerPrefs.GetInt ("Char3") >= 2 || PlayerPrefs.GetInt ("Char4") >= 2)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_09");
        }


        // Same keys as above but joined with AND, so every one of bikes 1–5 must be owned.
        if(PlayerPrefs.GetInt ("Bike1") >= 2 && PlayerPrefs.GetInt ("Bike2") >= 2 && PlayerPrefs.GetInt ("Bike3") >= 2 && PlayerPrefs.GetInt ("Bike4") >= 2 && PlayerPrefs.GetInt ("Bike5") >= 2)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_10");
        }

        // All four buyable characters must be owned; Char0 is left out for the same reason as
        // Bike0.
        if(PlayerPrefs.GetInt ("Char1") >= 2 && PlayerPrefs.GetInt ("Char2") >= 2 && PlayerPrefs.GetInt ("Char3") >= 2 && PlayerPrefs.GetInt ("Char4") >= 2)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_11");
        }

        if(PlayerPrefs.GetInt("levels")>=8)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_12");
        }
        if (PlayerPrefs.GetInt ("levels") >= 6)
        {
            playServicesScript.UnlockAchievement ("ACHIEVEMENT_ID_13");
        }



        // The first bike and character are marked owned on every start, so Update always shows
        // their select buttons. This runs after the achievement checks, which do not look at index
        // 0.
        PlayerPrefs.SetInt ("Char0", 2);
        PlayerPrefs.SetInt ("Bike0", 2);


        // Both carousels restart at their first item each time the menu scene loads.
        BikeNavBtn = 0;
        CharNavBtn = 0;

        TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
        inappScore.text = PlayerPrefs.GetInt ("total").ToString();
        mainscore.text = PlayerPrefs.GetInt ("total").ToString();
        charscore.text = PlayerPrefs.GetInt ("total").ToString();

        // Above 15 the loop stops at the last of the 16 level buttons, so all of them open.
        // The loop runs to the stored level inclusive, so "levels" = 0 opens the first button
        // and "levels" = 3 opens children 0 to 3, four buttons in all.
        for(int i = 0; i <= PlayerPrefs.GetInt ("levels") && i <= 15; i++)
        {

            // Child i of the levels container is a level button, and its child at index 2 is
            // hidden as the lock marker. The loop assumes the container has 16 children.
            levels.transform.GetChild(i).GetComponent<Button>().interactable =true;
            levels.transform.GetChild(i).transform.GetChild(2).gameObject.SetActive(false);
            // Drag racing opens once the loop reaches level 8, and quick racing opens once it
            // reaches level 6. With "levels" = 7 the loop ends at i = 7, so quick race opens and
            // drag race stays locked.
            if(i == 8)
            {
                DragRaceBtn[0].GetComponent<Button>().interactable = true;
                DragRaceBtn[1].SetActive(false);
            }


            if(i == 6)
            {
                QuickRaceBtn[0].GetComponent<Button>().interactable = true;
                QuickRaceBtn[1].SetActive(false);
            }

        }

        if (PlayerPrefs.GetInt ("removeads") >= 3) {
            AdsManager.Instance.hideBannerbottomcentre ();
            AdsManager.Instance.hideBannertopcentre ();
        }


        // After a finished level, the menu opens straight on the level grid (panel 3) instead of
        // the first screen. The flag is cleared so the next load starts normally.
        if (GameManager.leveldone)
        {
            GameManager.leveldone = false;
            NavPanels[0].SetActive (false);
            NavPanels[1].SetActive (false);
            NavPanels[2].SetActive (false);
            NavPanels[3].SetActive (true);
            NavPanels[4].SetActive (false);
            NavPanels[5].SetActive (false);
            NavPanels[6].SetActive (false);
            NavPanels[7].SetActive (false);
            NavPanels[8].SetActive (false);
        }

        // Stored sound states: 0 (never set) and 3 mean audio plays, and 2 means the AudioListener
        // is paused. sound() writes 2 and 3, and the matching toggle sprite is shown.
        if(PlayerPrefs.GetInt("sound",0)== 0)
        {
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
        }
        if(PlayerPrefs.GetInt("sound",0)== 2)
        {
            AudioListener.pause = true;
            SoundBtn[0].SetActive(false);
            SoundBtn[1].SetActive(true);
        }

        if(PlayerPrefs.GetInt("sound",0)== 3)
        {
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
        }


    }

    /// <summary>
    /// Sets the reward flag, not cash, before asking AdsManager for a rewarded video. The "reward"
    /// branch of NavButtons sets cash instead.
    /// </summary>
    public void Reward()
    {
        reward = true;
        AdsManager.Instance.Unity_AdmobRewardedVideoAd ();
    }

    /// <summary>
    /// Dispatch on the string wired into each button. An unknown string matches no branch and does
    /// nothing. Most branches play the click sound and swap panels.
    /// </summary>
    public void NavButtons (string btn)
    {
        if (btn == "tap") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);  
            NavPanels [0].SetActive (false);
            NavPanels [1].SetActive (true);
        } else if (btn == "play") {
            // Entering mode select shows the top banner only while ads are on.
            if (PlayerPrefs.GetInt ("removeads") < 3) {
                AdsManager.Instance.showBannertopcentre ();
            }

            GetComponent<AudioSource> ().PlayOneShot (Btn);
            NavPanels [1].SetActive (false);
            NavPanels [2].SetActive (true);
        } else if (btn == "rateus") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);

            Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.trickybike.bikerace.bikeracing");
        } else if (btn == "share") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            SocialNetworks.ShareURL ("Trail Bike Racing", "https://play.google.com/store/apps/details?id=com.example.trickybike.bikerace.bikeracing");
        } else if (btn == "more") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            Application.OpenURL ("https://play.google.com/store/apps/developer?id=ExampleStudio");
        } else if (btn == "endless") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);

            Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.wheeldash.endlessrun");
        } else if (btn == "parking") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);

            Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.Carparking");
        } else if (btn == "fish") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);

            Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.fishhunting.fisharchery.fishshooter");
        } else if (btn == "sniper") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);

            Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.armysnipershooting.sniper3dgun");
        } else if (btn == "reward")
        {
            GetComponent<AudioSource>().PlayOneShot(Btn);
            cash = true;
            AdsManager.Instance.Unity_AdmobRewardedVideoAd();
        }
        else if (btn == "exit") {
            if (PlayerPrefs.GetInt ("removeads") < 3) {
                AdsManager.Instance.showUnityAdmob ();
                AdsManager.Instance.showBannertopcentre ();
            }
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            NavPanels [1].SetActive (false);
            NavPanels [7].SetActive (true);
        }
        else if (btn == "no") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            if (PlayerPrefs.GetInt ("removeads") < 3) {
                AdsManager.Instance.hideBannertopcentre ();
                AdsManager.Instance.hidesmartBannerbottom();
            }
            NavPanels [1].SetActive (true);
            NavPanels [7].SetActive (false);
        }
        else if (btn == "yes") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            Application.Quit ();
        }
        else if (btn == "career") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            NavPanels [2].SetActive (false);
            NavPanels [3].SetActive (true);
        }


        else if (btn == "plus") {
            // These four branches only move the carousel counters. The visible bike or character
            // changes on the next Update, when BikeSelection or CharacterSelection runs.
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            BikeNavBtn++;
        } else if (btn == "negative") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            BikeNavBtn--;
        } else if (btn == "charplus") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            CharNavBtn++;
        } else if (btn == "charnegative") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            CharNavBtn--;
        } else if (btn == "free") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            freecash = true;
        }

        else if (btn == "inapp") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);

            NavPanels [6].SetActive (true);
            NavPanels [0].SetActive (false);
            NavPanels [1].SetActive (false);
            NavPanels [2].SetActive (false);
            NavPanels [3].SetActive (false);

            NavPanels [4].SetActive (false);
            NavPanels [5].SetActive (false);
            NavPanels [7].SetActive (false);

        }
    }

    /// <summary>
    /// Each key steps back one screen: "bck" goes from mode select or the store to the main menu
    /// and hides banners, "bck1" goes from the level grid to mode select, "bck2" goes from the bike
    /// picker to mode select, and "bck3" goes from the character picker to the bike picker.
    /// </summary>
    public void BackBtns(string btn)
    {

        if (btn == "bck") {
            GetComponent<AudioSource> ().PlayOneShot (Btn);
            NavPanels [2].SetActive (false);
            NavPanels [6].SetActive (false);
            NavPanels [1].SetActive (true);
            if (PlayerPrefs.GetInt ("removeads") < 3) {
                AdsManager.Instance.hideBannertopcentre ();
                AdsManager.Instance.hideBannerbottomcentre ();
            }
        }
        else if(btn == "bck1")
        {
            GetComponent<AudioSource>().PlayOneShot(Btn);
            NavPanels[3].SetActive(false);
            NavPanels[2].SetActive(true);
        }
        else if(btn == "bck2")
        {

            GetComponent<AudioSource>().PlayOneShot(Btn);
            NavPanels[4].SetActive(false);
            NavPanels[2].SetActive(true);
        }
        else if(btn == "bck3")
        {

            GetComponent<AudioSource>().PlayOneShot(Btn);
            NavPanels[8].SetActive(false);
            NavPanels[4].SetActive(true);
        }
    }

    /// <summary>
    /// Stores the chosen level and moves from the level grid to the bike picker. The race itself
    /// starts later in SelectedChar.
    /// </summary>
    public void levelsload (int num)
    {
        GetComponent<AudioSource> ().PlayOneShot (Btn);
        LevelNum = num;

        NavPanels[4].SetActive(true);
        NavPanels[3].SetActive(false);


        if (PlayerPrefs.GetInt ("removeads") < 3) {
            AdsManager.Instance.hideBannerbottomcentre ();
        }


    }

    /// <summary>
    /// Opens the store from the bike picker. "coin" also turns on the first inappSwitch object, and
    /// any other string just shows the store.
    /// </summary>
    public void inApp (string btn)
    {
        GetComponent<AudioSource> ().PlayOneShot (Btn);
        NavPanels [4].SetActive (false);
        NavPanels[6].SetActive(true);
        if(btn =="coin")
        {
            inappSwitch[0].SetActive(true);
        }
    }

    /// <summary>
    /// Drag race skips both pickers: it zeroes LevelNum and QuickMode, shows the loading panel 5,
    /// and loads the scene after 2.5 seconds. It shows an interstitial first when ads are on.
    /// </summary>
    public void DragRace(int Drag)
    {
        if (PlayerPrefs.GetInt ("removeads") < 3) {
            AdsManager.Instance.showBannertopcentre ();
            AdsManager.Instance.ShowInterstitail ();
        }
        GetComponent<AudioSource>().PlayOneShot(Btn);
        DragMode = Drag;
        LevelNum = 0;
        QuickMode = 0;
        NavPanels [2].SetActive (false);
        NavPanels[5].SetActive(true);
        Invoke ("LoadScene", 2.5f);

    }

    /// <summary>
    /// Unlike DragRace, quick race does not load yet. It sets the mode, zeroes LevelNum and
    /// DragMode, and sends the player to the bike picker, so the flow ends in SelectedChar.
    /// </summary>
    public void QuickRace(int Quick)
    {
        GetComponent<AudioSource>().PlayOneShot(Btn);
        QuickMode = Quick;
        LevelNum = 0;
        DragMode = 0;
        NavPanels[2].SetActive(false);
        NavPanels[4].SetActive(true);

        if (PlayerPrefs.GetInt ("removeads") >= 3) {
            AdsManager.Instance.hideBannerbottomcentre ();
            AdsManager.Instance.hideBannertopcentre ();
        }

    }

    /// <summary>
    /// Called only by name through Invoke, so renaming this method breaks DragRace and SelectedChar
    /// without a compile error.
    /// </summary>
    void LoadScene()
    {
        Application.LoadLevel ("Levels");
    }


    /// <summary>
    /// Records the bike and moves from the bike picker (4) to the character picker (8).
    /// </summary>
    public void SelectedBike(int bike)
    {
        GetComponent<AudioSource>().PlayOneShot(Btn);
        PBike = bike;

        NavPanels[4].SetActive(false);
        NavPanels[8].SetActive(true);

        if (PlayerPrefs.GetInt ("removeads") >= 3) {
            AdsManager.Instance.hideBannerbottomcentre ();
            AdsManager.Instance.hideBannertopcentre ();
        }


    }

    /// <summary>
    /// Last step of career and quick races. It records the character, shows the loading panel and,
    /// when ads are on, an interstitial, then loads the "Levels" scene after 2.5 seconds.
    /// </summary>
    public void SelectedChar(int Char)
    {
        GetComponent<AudioSource>().PlayOneShot(vroom);
        PChar = Char;

        NavPanels[8].SetActive(false);
        NavPanels [5].SetActive (true);
        if (PlayerPrefs.GetInt ("removeads") < 3) {
            AdsManager.Instance.showBannertopcentre ();
            AdsManager.Instance.ShowInterstitail ();
        }
        Invoke ("LoadScene", 2.5f);

    }





    /// <summary>
    /// Shows exactly the one bike whose index equals BikeNavBtn and hides the other five. The left
    /// arrow is hidden at 0 and the right arrow at 5, so the taps stay within 0–5.
    /// </summary>
    void BikeSelection()
    {
        if(BikeNavBtn == 0)
        {
            BikeNavLeft.SetActive(false);
            BikeNavRight.SetActive(true);
            Bikes[0].SetActive(true);
            Bikes[1].SetActive(false);
            Bikes[2].SetActive(false);
            Bikes[3].SetActive(false);
            Bikes[4].SetActive(false);
            Bikes[5].SetActive(false);
        }
        else if(BikeNavBtn == 1)
        {
            BikeNavLeft.SetActive(true);
            BikeNavRight.SetActive(true);
            Bikes[0].SetActive(false);
            Bikes[1].SetActive(true);
            Bikes[2].SetActive(false);
            Bikes[3].SetActive(false);
            Bikes[4].SetActive(false);
            Bikes[5].SetActive(false);
        }
        else if(BikeNavBtn == 2)
        {
            BikeNavLeft.SetActive(true);
            BikeNavRight.SetActive(true);
            Bikes[0].SetActive(false);
            Bikes[1].SetActive(false);
            Bikes[2].SetActive(true);
            Bikes[3].SetActive(false);
            Bikes[4].SetActive(false);
            Bikes[5].SetActive(false);
        }
        else if(BikeNavBtn == 3) 
        {
            BikeNavLeft.SetActive(true);
            BikeNavRight.SetActive(true);
            Bikes[0].SetActive(false);
            Bikes[1].SetActive(false);
            Bikes[2].SetActive(false);
            Bikes[3].SetActive(true);
            Bikes[4].SetActive(false);
            Bikes[5].SetActive(false);
        }
        else if(BikeNavBtn == 4)
        {
            BikeNavLeft.SetActive(true);
            BikeNavRight.SetActive(true);
            Bikes[0].SetActive(false);
            Bikes[1].SetActive(false);
            Bikes[2].SetActive(false);
            Bikes[3].SetActive(false);
            Bikes[4].SetActive(true);
            Bikes[5].SetActive(false);
        }
        else if(BikeNavBtn == 5)
        {
            BikeNavLeft.SetActive(true);
            BikeNavRight.SetActive(false);
            Bikes[0].SetActive(false);
            Bikes[1].SetActive(false);
            Bikes[2].SetActive(false);
            Bikes[3].SetActive(false);
            Bikes[4].SetActive(false);
            Bikes[5].SetActive(true);
        }
    } 

    /// <summary>
    /// The same pattern for characters 0–4. The later tests are plain ifs, but the values are
    /// exclusive, so at most one block runs per call.
    /// </summary>
    void CharacterSelection()
    {
        if(CharNavBtn == 0)
        {
            CharNavLeft.SetActive(false);
            CharNavRight.SetActive(true);
            Char[0].SetActive(true);
            Char[1].SetActive(false);
            Char[2].SetActive(false);
            Char[3].SetActive(false);
            Char[4].SetActive(false);
        }
        else if(CharNavBtn == 1)
        {
            CharNavLeft.SetActive(true);
            CharNavRight.SetActive(true);
            Char[0].SetActive(false);
            Char[1].SetActive(true);
            Char[2].SetActive(false);
            Char[3].SetActive(false);
            Char[4].SetActive(false);
        }
        if(CharNavBtn == 2)
        {
            CharNavLeft.SetActive(true);
            CharNavRight.SetActive(true);
            Char[0].SetActive(false);
            Char[1].SetActive(false);
            Char[2].SetActive(true);
            Char[3].SetActive(false);
            Char[4].SetActive(false);
        }
        if(CharNavBtn == 3)
        {
            CharNavLeft.SetActive(true);
            CharNavRight.SetActive(true);
            Char[0].SetActive(false);
            Char[1].SetActive(false);
            Char[2].SetActive(false);
            Char[3].SetActive(true);
            Char[4].SetActive(false);
        }
        if(CharNavBtn == 4)
        {
            CharNavLeft.SetActive(true);
            CharNavRight.SetActive(false);
            Char[0].SetActive(false);
            Char[1].SetActive(false);
            Char[2].SetActive(false);
            Char[3].SetActive(false);
            Char[4].SetActive(true);
        }
    }

    /// <summary>
    /// Prices: bike 1 costs 7000, bike 2 costs 15000, bike 3 costs 20000, bike 4 costs 30000 and
    /// bike 5 costs 35000. With total = 16000, buying bike 2 saves Bike2 = 2 and leaves 1000. If
    /// total is short, or bikenum is outside 1–5, nothing changes and nothing is shown.
    /// </summary>
    public void BikeUnlock(int bikenum)
    {
        int total = PlayerPrefs.GetInt ("total");
        if (bikenum == 1)
        {
            if (total >= 7000)
            {
                BikeUnlockButton[1].SetActive(false);
                BikeSelectButton[1].SetActive(true);
                // The ownership flag is saved before the currency is deducted. Update reads this
                // same key every frame to keep the select button visible.
                PlayerPrefs.SetInt("Bike1", 2);

                Debug.Log("bike1  "+PlayerPrefs.GetInt("Bike1"));
                total-=7000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (bikenum == 2)
        {
            if (total >= 15000)
            {
                BikeUnlockButton[2].SetActive(false);
                BikeSelectButton[2].SetActive(true);
                PlayerPrefs.SetInt("Bike2", 2);
                total-=15000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (bikenum == 3)
        {
            if (total >= 20000)
            {
                BikeUnlockButton[3].SetActive(false);
                BikeSelectButton[3].SetActive(true);
                PlayerPrefs.SetInt("Bike3", 2);
                total-=20000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (bikenum == 4)
        {
            if (total >= 30000)
            {
                BikeUnlockButton[4].SetActive(false);
                BikeSelectButton[4].SetActive(true);
                PlayerPrefs.SetInt("Bike4", 2);
                total-=30000;
                PlayerPrefs.SetInt("total", total);


                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (bikenum == 5)
        {
            if (total >= 35000)
            {
                BikeUnlockButton[5].SetActive(false);
                BikeSelectButton[5].SetActive(true);
                PlayerPrefs.SetInt("Bike5", 2);
                total-=35000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

    }

    /// <summary>
    /// Same purchase pattern for characters 1–4, priced at 7000, 15000, 20000 and 30000. Char0 is
    /// granted free in Start.
    /// </summary>
    public void CharUnlock(int Charnum)
    {
        int total = PlayerPrefs.GetInt ("total");

        if (Charnum == 1)
        {
            if (total >= 7000)
            {
                CharUnlockButton[1].SetActive(false);
                CharSelectButton[1].SetActive(true);
                PlayerPrefs.SetInt("Char1", 2);
                total-=7000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (Charnum == 2)
        {
            if (total >= 15000)
            {
                CharUnlockButton[2].SetActive(false);
                CharSelectButton[2].SetActive(true);
                PlayerPrefs.SetInt("Char2", 2);
                total-=15000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (Charnum == 3)
        {
            if (total >= 20000)
            {
                CharUnlockButton[3].SetActive(false);
                CharSelectButton[3].SetActive(true);
                PlayerPrefs.SetInt("Char3", 2);
                total-=20000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }

        else if (Charnum == 4)
        {
            if (total >= 30000)
            {
                CharUnlockButton[4].SetActive(false);
                CharSelectButton[4].SetActive(true);
                PlayerPrefs.SetInt("Char4", 2);
                total-=30000;
                PlayerPrefs.SetInt("total", total);

                TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
                inappScore.text = PlayerPrefs.GetInt ("total").ToString();
                mainscore.text = PlayerPrefs.GetInt ("total").ToString();
                charscore.text = PlayerPrefs.GetInt ("total").ToString();
            }
        }
    }


    /// <summary>
    /// "Soundon" pauses all audio and saves 2, and "Soundoff" resumes it and saves 3. Start reads
    /// these values back on the next load, so the choice persists.
    /// </summary>
    public void sound(string btn)
    {
        if (btn == "Soundon")
        {
            AudioListener.pause = true;
            SoundBtn[0].SetActive(false);
            SoundBtn[1].SetActive(true);
            PlayerPrefs.SetInt("sound",2);
        }
        else if(btn == "Soundoff")
        {
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
            PlayerPrefs.SetInt("sound",3);
        }
    }








    /// <summary>
    /// Each frame it re-reads PlayerPrefs, so currency or items changed elsewhere, for example by a
    /// reward, appear without an explicit refresh. The unlock blocks only ever switch an item to
    /// owned and never back.
    /// </summary>
    void Update ()
    {
        TotalScore.text = PlayerPrefs.GetInt ("total").ToString();
        inappScore.text = PlayerPrefs.GetInt ("total").ToString();
        mainscore.text = PlayerPrefs.GetInt ("total").ToString();
        charscore.text = PlayerPrefs.GetInt ("total").ToString();

        // The default of 1 counts as not owned when the key is missing. Start has already set
        // Bike0 and Char0 to 2, so index 0 shows its select button.
        if(PlayerPrefs.GetInt ("Bike0", 1) >= 2)
        {
            BikeUnlockButton[0].SetActive(false);
            BikeSelectButton[0].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Bike1") >= 2)
        {
            BikeUnlockButton[1].SetActive(false);
            BikeSelectButton[1].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Bike2",0) >= 2)
        {
            BikeUnlockButton[2].SetActive(false);
            BikeSelectButton[2].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Bike3",0) >= 2)
        {
            BikeUnlockButton[3].SetActive(false);
            BikeSelectButton[3].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Bike4",0) >= 2)
        {
            BikeUnlockButton[4].SetActive(false);
            BikeSelectButton[4].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Bike5",0) >= 2)
        {
            Debug.Log("aa");
            BikeUnlockButton[5].SetActive(false);
            BikeSelectButton[5].SetActive(true);
        }
        // Only the never-set state is re-applied each frame. States 2 and 3 are applied in Start
        // and by sound().
        if(PlayerPrefs.GetInt("sound",0)== 0)
        {
            AudioListener.pause = false;
            SoundBtn[1].SetActive(false);
            SoundBtn[0].SetActive(true);
        }

        if(PlayerPrefs.GetInt ("Char0",1) >= 2)
        {

            CharUnlockButton[0].SetActive(false);
            CharSelectButton[0].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Char1",0) >= 2)
        {

            CharUnlockButton[1].SetActive(false);
            CharSelectButton[1].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Char2",0) >= 2)
        {

            CharUnlockButton[2].SetActive(false);
            CharSelectButton[2].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Char3",0) >= 2)
        {

            CharUnlockButton[3].SetActive(false);
            CharSelectButton[3].SetActive(true);
        }
        if(PlayerPrefs.GetInt ("Char4",0) >= 2)
        {

            CharUnlockButton[4].SetActive(false);
            CharSelectButton[4].SetActive(true);
        }


        // The carousels run after the unlock buttons, so the arrows and visible models follow the
        // counters changed by NavButtons.
        BikeSelection ();
        CharacterSelection();
    }
}
