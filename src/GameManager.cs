/*
 * Sets up and runs a single race scene. Start reads the mode and selections held in static
 * GuiManger fields, then switches on one track and its level child, the matching bike and rider,
 * the bike skin and the cameras. During play, Update polls the static Lwin and lose flags. After a
 * short delay it runs levelcom or levelfail, which show the result panel, update the saved scores
 * and progress in PlayerPrefs, show ads, and then slow and freeze time. Nav, ControlChange,
 * SkipCamera and the ReverCam methods are public entry points. The shared state lives in static
 * fields, which keep their values across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Skin used for PBike 0. txt2 to txt5 serve PBike 1 to 4 in the same way in Start.
    /// </summary>
    public Texture txt1;
    /// <summary>
    /// Counts result screens shown while ads are enabled. Because it is static, the count carries
    /// across scene loads and drives the ad cycle in levelcom and levelfail.
    /// </summary>
    public static int counter = 0;
    public Texture txt2;
    public Texture txt3;
    public Texture txt4;
    public Texture txt5;
    /// <summary>
    /// Replaced in Start by a tag lookup, so a value set in the Inspector is kept only when no skin
    /// is applied.
    /// </summary>
    public Renderer BikeRender;
    public Renderer SteerRender;
    /// <summary>
    /// Indices 0 to 3 are tracks whose children are level variants. Index 4 is switched on only in
    /// drag mode, with no child chosen.
    /// </summary>
    public GameObject[] Tracks;
    /// <summary>
    /// In each set, element 0 is used for PBike 0 to 4 and element 1 for PBike 5. T1 follows
    /// Tracks[0], T2 follows Tracks[1], T3 to T6 follow Tracks[2], and T7 to T10 follow Tracks[3].
    /// </summary>
    public GameObject[] PlayerBikesT1,PlayerBikesT2,PlayerBikesT3,PlayerBikesT4,PlayerBikesT5,PlayerBikesT6,PlayerBikesT7,PlayerBikesT8,PlayerBikesT9,PlayerBikesT10;
    /// <summary>
    /// Indexed by PChar (0 to 4) and paired with element 0 of the bike set. The Player2 arrays
    /// below are paired with element 1, for PBike 5.
    /// </summary>
    public GameObject[] Player1T1, Player1T2,Player1T3,Player1T4,Player1T5,Player1T6,Player1T7,Player1T8,Player1T9,Player1T10;
    public GameObject[] Player2T1, Player2T2,Player2T3,Player2T4,Player2T5,Player2T6,Player2T7,Player2T8,Player2T9,Player2T10;
    /// <summary>
    /// SkipCamera indexes entries 0 to 23, so this array needs at least 24 elements.
    /// </summary>
    public GameObject[] CameraView;
    /// <summary>
    /// Index 0 is shown by levelcom, 1 by levelfail, 2 by Nav(1) and 3 by Nav(2).
    /// </summary>
    public GameObject[] Panel;
    /// <summary>
    /// Index 0 is for level score, 1 for quick score and 2 for drag score. levelcom turns on each
    /// one whose mode value is above zero.
    /// </summary>
    public GameObject[] Score;
    public GameObject Gearing;
	/// <summary>
	/// Start and ControlChange always set Arrow and Tilt to opposite values. Update shows Button
	/// only while Arrow is true.
	/// </summary>
	public static bool Arrow;
    public static bool Tilt = true;
	public GameObject Button;
    public GameObject camera;
	/// <summary>
	/// Lwin and lose are public static, so any script can end the race. Update clears both as soon
	/// as either is seen, so each raise produces a single delayed result call.
	/// </summary>
	public static bool Lwin;
	public static bool lose;
	/// <summary>
	/// The reward for each mode is set by Start for the mode in play and added to the saved total
	/// by levelcom. The paired Text fields display it.
	/// </summary>
	public int Levelscore;
    public Text levelscore;
    public int QuickScore;
    public Text quickscore;
    public int DragScore;
    public Text dragscore;
    public int TotalScore;
    public Text totalscore;
	/// <summary>
	/// Set by Nav(5) when leaving a campaign level for the menu, and cleared by Nav(3).
	/// </summary>
	public static bool leveldone;
	/// <summary>
	/// Cleared by Nav(1) and by Update when a result is raised, and set again by Nav(2).
	/// </summary>
	public static bool bikeaudio;
	/// <summary>
	/// ControlChange shows BrakeBtn1 in Arrow mode and BrakeBtn2 in Tilt mode.
	/// </summary>
	public GameObject BrakeBtn1;
	public GameObject BrakeBtn2;

    void Start ()
    {
		// Time.timeScale is global and survives scene loads. A scene entered after a result
		// screen, which sets it to 0, would otherwise start frozen.
		Time.timeScale = 1;
        // Seeds TotalScore from the saved total, so the final write in levelcom keeps that total
        // when no mode reward applies.
        TotalScore = PlayerPrefs.GetInt("total");
		// Every race starts in Arrow mode, which overrides Tilt's initializer of true.
		Arrow = true;
		Tilt = false;
        AdsManager.Instance.hideBannerbottomcentre();
		AdsManager.Instance.hideBannertopcentre();

		// The sound setting defaults to 0. Values 0 and 3 unpause audio, 2 pauses it, and any
		// other value leaves AudioListener.pause as it was.
		if(PlayerPrefs.GetInt("sound",0)== 0){
			AudioListener.pause = false;
		}
		if(PlayerPrefs.GetInt("sound",0)== 2){
			AudioListener.pause = true;
		}
		if(PlayerPrefs.GetInt("sound",0) ==  3){
			AudioListener.pause = false;
		}

		// Drag mode is checked first, then campaign levels 1 to 16, then quick mode; if none
		// match, no track is switched on. A level's reward is 500 × (LevelNum + 1), so level 4
		// gives 2500.
		if (GuiManger.DragMode == 1) {
			Tracks [4].SetActive (true);
			Gearing.SetActive (true);
            // The drag reward is a fixed 500, added by levelcom.
            DragScore = 500;
        }
		else if (GuiManger.LevelNum == 1) {
			// Each level enables one track and one child of it. Tracks[2] holds levels 1, 4, 9 and
			// 13 as children 0 to 3, Tracks[1] holds 2, 7, 11 and 15, Tracks[0] holds 3, 5, 8 and
			// 12, and Tracks[3] holds 6, 10, 14 and 16.
			Tracks [2].SetActive (true);
			Tracks [2].transform.GetChild (0).gameObject.SetActive (true);
			Levelscore = 1000;
		} 
		else if (GuiManger.LevelNum == 2) {
			Tracks [1].SetActive (true);
			Tracks [1].transform.GetChild (0).gameObject.SetActive (true);
			Levelscore = 1500;
		} 
		else if (GuiManger.LevelNum == 3) {
			Tracks [0].SetActive (true);
			Tracks [0].transform.GetChild (0).gameObject.SetActive (true);
			Levelscore = 2000;
		} 
		else if (GuiManger.LevelNum == 4) {
			Tracks [2].SetActive (true);
			Tracks [2].transform.GetChild (1).gameObject.SetActive (true);
			Levelscore = 2500;
		} 
		else if (GuiManger.LevelNum == 5) {
			Tracks [0].SetActive (true);
			Tracks [0].transform.GetChild (1).gameObject.SetActive (true);
			Levelscore = 3000;
		} 
		else if (GuiManger.LevelNum == 6) {
			Tracks [3].SetActive (true);
			Tracks[3].transform.GetChild (0).gameObject.SetActive (true);
			Levelscore = 3500;
		} 
		else if (GuiManger.LevelNum == 7) {
			Tracks [1].SetActive (true);
			Tracks[1].transform.GetChild (1).gameObject.SetActive (true);
			Levelscore = 4000;
		} 
		else if (GuiManger.LevelNum == 8) {
			Tracks [0].SetActive (true);
			Tracks[0].transform.GetChild (2).gameObject.SetActive (true);
			Levelscore = 4500;
		} 
		else if (GuiManger.LevelNum == 9) {
			Tracks[2].SetActive (true);
			Tracks[2].transform.GetChild(2).gameObject.SetActive (true);
			Levelscore = 5000;
		} 
		else if (GuiManger.LevelNum == 10) {
			Tracks[3].SetActive (true);
			Tracks[3].transform.GetChild (1).gameObject.SetActive (true);
			Levelscore = 5500;
		} 
		else if (GuiManger.LevelNum == 11) {
			Tracks[1].SetActive (true);
			Tracks[1].transform.GetChild (2).gameObject.SetActive (true);
			Levelscore = 6000;
		} 
		else if (GuiManger.LevelNum == 12) {
			Tracks[0].SetActive (true);
			Tracks[0].transform.GetChild (3).gameObject.SetActive (true);
			Levelscore = 6500;
		} 
		else if (GuiManger.LevelNum == 13) {
			Tracks[2].SetActive (true);
			Tracks[2].transform.GetChild (3).gameObject.SetActive (true);
			Levelscore = 7000;
		} 
		else if (GuiManger.LevelNum == 14) {
			Tracks[3].SetActive (true);
			Tracks[3].transform.GetChild (2).gameObject.SetActive (true);
			Levelscore = 7500;
		} 
		else if (GuiManger.LevelNum == 15) {
			Tracks[1].SetActive (true);
			Tracks[1].transform.GetChild (3).gameObject.SetActive (true);
			Levelscore = 8000;
		} 
		else if (GuiManger.LevelNum == 16) {
			Debug.Log (GuiManger.LevelNum);
			Tracks[3].SetActive (true);
			Tracks[3].transform.GetChild (3).gameObject.SetActive (true);
			Levelscore = 8500;
		}
		else if(GuiManger.QuickMode == 2){
			// The int overload of Random.Range excludes its maximum, so this picks Tracks 0, 1 or
			// 2.
			Tracks [UnityEngine.Random.Range(0,3)].SetActive (true);
			// The quick reward is a fixed 700, added by levelcom.
			QuickScore = 700;
			// Enables child 3 on every track that is active at this point, including any track
			// already active in the scene.
			if(Tracks[0].activeSelf){
				Tracks[0].transform.GetChild (3).gameObject.SetActive (true);
			}
			if(Tracks[1].activeSelf){
				Tracks[1].transform.GetChild (3).gameObject.SetActive (true);
			}
			if(Tracks[2].activeSelf){
				Tracks[2].transform.GetChild (3).gameObject.SetActive (true);
			}
			if(Tracks[3].activeSelf){
				Tracks[3].transform.GetChild (3).gameObject.SetActive (true);
			}
		}

        // Each method checks one track's active state, so only the sets that belong to active
        // tracks are enabled. These calls must run before the skin step, which finds the bike by
        // tag.
        Track1Bikes();
        Track2Bikes();
        Track3Bikes();
        Track4Bikes();
        Track5Bikes();
        Track6Bikes();
        Track7Bikes();
        Track8Bikes();
        Track9Bikes();
        Track10Bikes();

		// Skins apply only to PBike 0 to 4 outside drag mode, with PBike n using txt(n+1).
		// FindWithTag returns only active objects, and if none carries the tag it returns null and
		// GetComponent throws. The bike body renderer needs three material slots and the steer
		// renderer needs two.
		if(GuiManger.DragMode != 1 && GuiManger.PBike <5){
		if (GuiManger.PBike == 0) 
		{
				BikeRender = GameObject.FindWithTag ("bikebody").GetComponent<Renderer> ();
				SteerRender = GameObject.FindWithTag ("steer").GetComponent<Renderer> ();
				BikeRender.materials [0].mainTexture = txt1;
				BikeRender.materials [1].mainTexture = txt1;
                BikeRender.materials [2].mainTexture = txt1;
                SteerRender.materials [0].mainTexture = txt1;
				SteerRender.materials [1].mainTexture = txt1;
		}
		
			if (GuiManger.PBike == 1) 
		{
				BikeRender = GameObject.FindWithTag ("bikebody").GetComponent<Renderer> ();
				SteerRender = GameObject.FindWithTag ("steer").GetComponent<Renderer> ();
				BikeRender.materials [0].mainTexture = txt2;
				BikeRender.materials [1].mainTexture = txt2;
                BikeRender.materials [2].mainTexture = txt2;
                SteerRender.materials [0].mainTexture = txt2;
				SteerRender.materials [1].mainTexture = txt2;
		}
			if (GuiManger.PBike == 2) 
			{
				BikeRender = GameObject.FindWithTag ("bikebody").GetComponent<Renderer> ();
				SteerRender = GameObject.FindWithTag ("steer").GetComponent<Renderer> ();
				BikeRender.materials [0].mainTexture = txt3;
				BikeRender.materials [1].mainTexture = txt3;
                BikeRender.materials[2].mainTexture = txt3;
                SteerRender.materials [0].mainTexture = txt3;
				SteerRender.materials [1].mainTexture = txt3;
			}
			if (GuiManger.PBike == 3) 
			{
				BikeRender = GameObject.FindWithTag ("bikebody").GetComponent<Renderer> ();
				SteerRender = GameObject.FindWithTag ("steer").GetComponent<Renderer> ();
				BikeRender.materials [0].mainTexture = txt4;
				BikeRender.materials [1].mainTexture = txt4;
                BikeRender.materials[2].mainTexture = txt4;
                SteerRender.materials [0].mainTexture = txt4;
				SteerRender.materials [1].mainTexture = txt4;
			}
			if (GuiManger.PBike == 4) 
			{
				BikeRender = GameObject.FindWithTag ("bikebody").GetComponent<Renderer> ();
				SteerRender = GameObject.FindWithTag ("steer").GetComponent<Renderer> ();
				BikeRender.materials [0].mainTexture = txt5;
				BikeRender.materials [1].mainTexture = txt5;
                BikeRender.materials[2].mainTexture = txt5;
                SteerRender.materials [0].mainTexture = txt5;
				SteerRender.materials [1].mainTexture = txt5;
			}
		}

		// Outside drag mode, the camera tagged Camera starts disabled. ReverCamOn and ReverCamOff
		// switch it later.
		if (GuiManger.DragMode <= 0) {
			GameObject.FindGameObjectWithTag ("Camera").GetComponent<Camera>().enabled = false;
		}
		// The far clip plane is set to 200 only when Tracks[2] is the active track.
		if(Tracks[2].activeSelf){
			camera.GetComponent<Camera> ().far = 200;
		}
		camera.SetActive (true);
    }

	/// <summary>
	/// Swaps the control scheme and the visible brake button. Arrow is checked first, so if both
	/// flags are true it switches to Tilt, and if both are false nothing changes.
	/// </summary>
	public void ControlChange(){
		if (GameManager.Arrow == true) 
		{
			GameManager.Tilt = true;
			GameManager.Arrow = false;
			BrakeBtn1.SetActive (false);
			BrakeBtn2.SetActive (true);
		}
		else if (GameManager.Tilt == true) 
		{
			GameManager.Tilt = false;
			GameManager.Arrow = true;
			BrakeBtn1.SetActive (true);
			BrakeBtn2.SetActive (false);
		}
	}

	/// <summary>
	/// Acts by button code. 1 shows Panel[2] and nearly stops time, 2 restores play, 3 reloads the
	/// Levels scene, and 4 and 5 load MainMenu; any other value does nothing. Ads are shown or
	/// hidden only while the saved removeads value is below 3.
	/// </summary>
	public void Nav(int btn){
		if (btn == 1) {
			Panel [0].SetActive (false);
			Panel [1].SetActive (false);
			Panel [2].SetActive (true);
			Panel [3].SetActive (false);
			// A tiny but non-zero scale nearly halts gameplay until Nav(2) restores a scale of 1.
			Time.timeScale = 0.00001f;
			if(PlayerPrefs.GetInt ("removeads")<3){
				AdsManager.Instance.showBannertopcentre ();            
                AdsManager.Instance.showUnityAdmob ();
            }
			bikeaudio = false;
		} else if (btn == 2) {
			if(PlayerPrefs.GetInt ("removeads")<3){
				AdsManager.Instance.hideBannertopcentre ();
			}
			Panel [0].SetActive (false);
			Panel [1].SetActive (false);
			Panel [2].SetActive (false);
			Panel [3].SetActive (true);
			Time.timeScale = 1f;
			bikeaudio = true;
		} else if (btn == 3) {
			if(PlayerPrefs.GetInt ("removeads")<3){
				AdsManager.Instance.hideBannerbottomcentre ();
				AdsManager.Instance.hideBannertopcentre ();
			}
			// Time is restored before loading because timeScale carries into the next scene.
			Time.timeScale = 1f;
			// LoadScene finishes after the current frame, so the flags below are reset before the
			// new scene starts. They are static and would otherwise carry a finished race into it.
			SceneManager.LoadScene ("Levels");
			lose = false;
			Lwin = false;
			leveldone = false;
		} else if (btn == 4) {
			if(PlayerPrefs.GetInt ("removeads")<3){
				AdsManager.Instance.hideBannerbottomcentre ();
				AdsManager.Instance.hideBannertopcentre ();
			}

			// Clears the quick and drag selections so the next Start does not pick them, since
			// DragMode is tested first there. LevelNum is left unchanged.
			Application.LoadLevel ("MainMenu");
			Time.timeScale = 1f;
			GuiManger.QuickMode = 0;
			GuiManger.DragMode = 0;
		} else if (btn == 5) {
			if(PlayerPrefs.GetInt ("removeads")<3){
				AdsManager.Instance.hideBannerbottomcentre ();
				AdsManager.Instance.hideBannertopcentre ();
			}
			Application.LoadLevel ("MainMenu");
			// Marks completion only when a campaign level was in play.
			if(GuiManger.LevelNum > 0){
				leveldone = true;
			}
			Time.timeScale = 1f;
			GuiManger.QuickMode = 0;
			GuiManger.DragMode = 0;
		}
	}

    /// <summary>
    /// When Tracks[0] is active, PBike 0 to 4 enable PlayerBikesT1[0] with Player1T1[PChar], and
    /// PBike 5 enables PlayerBikesT1[1] with Player2T1[PChar]. A PChar outside 0 to 4 or a PBike
    /// outside 0 to 5 enables nothing.
    /// </summary>
    void Track1Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4 && Tracks[0].activeSelf )
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT1[0].SetActive(true);
                Player1T1[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT1[0].SetActive(true);
                Player1T1[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT1[0].SetActive(true);
                Player1T1[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT1[0].SetActive(true);
                Player1T1[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT1[0].SetActive(true);
                Player1T1[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5 && Tracks[0].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT1[1].SetActive(true);
                Player2T1[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT1[1].SetActive(true);
                Player2T1[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT1[1].SetActive(true);
                Player2T1[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT1[1].SetActive(true);
                Player2T1[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT1[1].SetActive(true);
                Player2T1[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses the same selection as Track1Bikes, applied to Tracks[1] with the T2 arrays.
    /// </summary>
    void Track2Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4 && Tracks[1].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT2[0].SetActive(true);
                Player1T2[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT2[0].SetActive(true);
                Player1T2[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT2[0].SetActive(true);
                Player1T2[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT2[0].SetActive(true);
                Player1T2[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT2[0].SetActive(true);
                Player1T2[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5 && Tracks[1].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT2[1].SetActive(true);
                Player2T2[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT2[1].SetActive(true);
                Player2T2[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT2[1].SetActive(true);
                Player2T2[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT2[1].SetActive(true);
                Player2T2[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT2[1].SetActive(true);
                Player2T2[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses the same selection, applied to Tracks[2] with the T3 arrays.
    /// </summary>
    void Track3Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4 && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT3[0].SetActive(true);
                Player1T3[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT3[0].SetActive(true);
                Player1T3[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT3[0].SetActive(true);
                Player1T3[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT3[0].SetActive(true);
                Player1T3[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT3[0].SetActive(true);
                Player1T3[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5 && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT3[1].SetActive(true);
                Player2T3[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT3[1].SetActive(true);
                Player2T3[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT3[1].SetActive(true);
                Player2T3[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT3[1].SetActive(true);
                Player2T3[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT3[1].SetActive(true);
                Player2T3[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Also keyed on Tracks[2]. When that track is active, this runs alongside Track3Bikes,
    /// Track5Bikes and Track6Bikes, and all four bike sets are enabled.
    /// </summary>
    void Track4Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4  && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT4[0].SetActive(true);
                Player1T4[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT4[0].SetActive(true);
                Player1T4[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT4[0].SetActive(true);
                Player1T4[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT4[0].SetActive(true);
                Player1T4[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT4[0].SetActive(true);
                Player1T4[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5  && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT4[1].SetActive(true);
                Player2T4[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT4[1].SetActive(true);
                Player2T4[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT4[1].SetActive(true);
                Player2T4[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT4[1].SetActive(true);
                Player2T4[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT4[1].SetActive(true);
                Player2T4[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keyed on Tracks[2], like Track3Bikes and Track4Bikes.
    /// </summary>
    void Track5Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4  && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT5[0].SetActive(true);
                Player1T5[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT5[0].SetActive(true);
                Player1T5[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT5[0].SetActive(true);
                Player1T5[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT5[0].SetActive(true);
                Player1T5[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT5[0].SetActive(true);
                Player1T5[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5  && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT5[1].SetActive(true);
                Player2T5[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT5[1].SetActive(true);
                Player2T5[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT5[1].SetActive(true);
                Player2T5[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT5[1].SetActive(true);
                Player2T5[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT5[1].SetActive(true);
                Player2T5[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keyed on Tracks[2], like Track3Bikes to Track5Bikes.
    /// </summary>
    void Track6Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4 && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT6[0].SetActive(true);
                Player1T6[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT6[0].SetActive(true);
                Player1T6[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT6[0].SetActive(true);
                Player1T6[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT6[0].SetActive(true);
                Player1T6[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT6[0].SetActive(true);
                Player1T6[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5 && Tracks[2].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT6[1].SetActive(true);
                Player2T6[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT6[1].SetActive(true);
                Player2T6[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT6[1].SetActive(true);
                Player2T6[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT6[1].SetActive(true);
                Player2T6[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT6[1].SetActive(true);
                Player2T6[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keyed on Tracks[3]. When that track is active, Track7Bikes to Track10Bikes all enable their
    /// sets.
    /// </summary>
    void Track7Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4 && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT7[0].SetActive(true);
                Player1T7[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT7[0].SetActive(true);
                Player1T7[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT7[0].SetActive(true);
                Player1T7[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT7[0].SetActive(true);
                Player1T7[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT7[0].SetActive(true);
                Player1T7[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5 && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT7[1].SetActive(true);
                Player2T7[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT7[1].SetActive(true);
                Player2T7[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT7[1].SetActive(true);
                Player2T7[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT7[1].SetActive(true);
                Player2T7[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT7[1].SetActive(true);
                Player2T7[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keyed on Tracks[3], with the T8 arrays.
    /// </summary>
    void Track8Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4  && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT8[0].SetActive(true);
                Player1T8[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT8[0].SetActive(true);
                Player1T8[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT8[0].SetActive(true);
                Player1T8[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT8[0].SetActive(true);
                Player1T8[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT8[0].SetActive(true);
                Player1T8[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5  && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT8[1].SetActive(true);
                Player2T8[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT8[1].SetActive(true);
                Player2T8[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT8[1].SetActive(true);
                Player2T8[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT8[1].SetActive(true);
                Player2T8[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT8[1].SetActive(true);
                Player2T8[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keyed on Tracks[3], with the T9 arrays.
    /// </summary>
    void Track9Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4  && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT9[0].SetActive(true);
                Player1T9[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT9[0].SetActive(true);
                Player1T9[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT9[0].SetActive(true);
                Player1T9[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT9[0].SetActive(true);
                Player1T9[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT9[0].SetActive(true);
                Player1T9[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5  && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT9[1].SetActive(true);
                Player2T9[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT9[1].SetActive(true);
                Player2T9[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT9[1].SetActive(true);
                Player2T9[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT9[1].SetActive(true);
                Player2T9[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT9[1].SetActive(true);
                Player2T9[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Keyed on Tracks[3], with the T10 arrays.
    /// </summary>
    void Track10Bikes()
    {
        if (GuiManger.PBike >= 0 && GuiManger.PBike <= 4 && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT10[0].SetActive(true);
                Player1T10[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT10[0].SetActive(true);
                Player1T10[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT10[0].SetActive(true);
                Player1T10[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT10[0].SetActive(true);
                Player1T10[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT10[0].SetActive(true);
                Player1T10[4].SetActive(true);
            }
        }
        else if (GuiManger.PBike == 5 && Tracks[3].activeSelf)
        {
            if (GuiManger.PChar == 0)
            {
                PlayerBikesT10[1].SetActive(true);
                Player2T10[0].SetActive(true);
            }
            if (GuiManger.PChar == 1)
            {
                PlayerBikesT10[1].SetActive(true);
                Player2T10[1].SetActive(true);
            }
            if (GuiManger.PChar == 2)
            {
                PlayerBikesT10[1].SetActive(true);
                Player2T10[2].SetActive(true);
            }
            if (GuiManger.PChar == 3)
            {
                PlayerBikesT10[1].SetActive(true);
                Player2T10[3].SetActive(true);
            }
            if (GuiManger.PChar == 4)
            {
                PlayerBikesT10[1].SetActive(true);
                Player2T10[4].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows the win panel, records progress, adds each active mode's reward to the saved total,
    /// runs the ad cycle, and then slows and freezes time. Update invokes it 0.3 seconds after Lwin
    /// is raised.
    /// </summary>
    void levelcom()
	{
		Panel[0].SetActive (true);
		Panel [1].SetActive (false);
		Panel [2].SetActive (false);

		//commpletness shows start
		if (GuiManger.LevelNum > PlayerPrefs.GetInt ("levels")) {
			// Saved progress only moves forward and never records 16. For example, with 4 saved,
			// finishing level 5 stores 5 and finishing level 3 changes nothing.
			if (GuiManger.LevelNum < 16) {
				PlayerPrefs.SetInt ("levels", GuiManger.LevelNum);
			}
		}
		if (GuiManger.LevelNum > 0) {
			// strcar rises by one for each campaign win and is reset to 0 by levelfail, so it
			// counts consecutive wins.
			PlayerPrefs.SetInt("strcar", PlayerPrefs.GetInt("strcar") + 1);
			Score[0].SetActive(true);
			// Re-reads the saved total before adding. For example, a saved 3000 plus level 5's
			// 3000 stores 6000.
			TotalScore = PlayerPrefs.GetInt("total");
			TotalScore += Levelscore;
			levelscore.text = Levelscore.ToString();
			PlayerPrefs.SetInt ("total", TotalScore);
			totalscore.text = PlayerPrefs.GetInt ("total").ToString();
		}
		if(GuiManger.QuickMode > 0){
			Score[1].SetActive(true);
			TotalScore = PlayerPrefs.GetInt("total");
			TotalScore += QuickScore;
			quickscore.text = QuickScore.ToString();
			PlayerPrefs.SetInt ("total", TotalScore);
			totalscore.text = PlayerPrefs.GetInt ("total").ToString();
		}
		if (GuiManger.DragMode > 0) {
			PlayerPrefs.SetInt("strdrag", PlayerPrefs.GetInt("strdrag") + 1);
			Score[2].SetActive(true);
			TotalScore = PlayerPrefs.GetInt("total");
			TotalScore += DragScore;
			dragscore.text = DragScore.ToString();
			PlayerPrefs.SetInt ("total", TotalScore);
			totalscore.text = PlayerPrefs.GetInt ("total").ToString();
		}
		// Writes TotalScore again. When no mode block ran, this stores the value read in Start.
		PlayerPrefs.SetInt("total",TotalScore);
		totalscore.text = PlayerPrefs.GetInt ("total").ToString();
		//commpletness shows end
		Time.timeScale = 0.5f;
		// Time runs at half speed first. Invoke counts scaled time, so timescale() freezes the
		// game about 1.4 real seconds later (0.7 / 0.5).
		Invoke ("timescale",0.7f);
		// The static counter goes 0, 1, 2, 3 across result screens. The call that finds 3 resets
		// it to 0, which also lets the interstitial check pass in that same call, and the call
		// ends with counter at 1.
		if (PlayerPrefs.GetInt ("removeads") < 3) {
			if (counter == 3) {
				counter = 0;
                AdsManager.Instance.showUnityAdmob();
				AdsManager.Instance.showBannertopcentre ();

            }
            if (counter < 3) {
				AdsManager.Instance.ShowInterstitail ();
				AdsManager.Instance.showBannertopcentre ();
			
			}
			counter++;
		}
		// Needs an object tagged Player with an AudioSource, whose sound is turned off for the
		// result screen.
		GameObject.FindGameObjectWithTag ("Player").GetComponent<AudioSource> ().enabled = false;
		BikeCamera.shifting = false;
	}

	/// <summary>
	/// Shows the fail panel, runs the same slow-then-freeze step and ad cycle as levelcom, and
	/// zeroes the win streak of the mode that was played.
	/// </summary>
	void levelfail(){
		Panel[0].SetActive (false);
		Panel [1].SetActive (true);
		Panel [2].SetActive (false);
		BikeCamera.shifting = false;
		Time.timeScale = 0.5f;
		Invoke ("timescale",0.7f);
		if (PlayerPrefs.GetInt ("removeads") < 3) {
			if (counter == 3) {
				counter = 0;	
                AdsManager.Instance.showUnityAdmob();
				AdsManager.Instance.showBannertopcentre ();

            }
            if (counter < 3) {
				AdsManager.Instance.ShowInterstitail ();
				AdsManager.Instance.showBannertopcentre ();

            }
			counter++;
		}
		// Resetting strcar and strdrag here is what makes the increments in levelcom count
		// consecutive wins.
		if (GuiManger.LevelNum > 0) {
			PlayerPrefs.SetInt ("strcar", 0);
		}
		if (GuiManger.DragMode > 0) {
			PlayerPrefs.SetInt ("strdrag", 0);
		}

	}

	/// <summary>
	/// Last step of the result sequence. It stops time entirely until a Nav call sets timeScale
	/// again.
	/// </summary>
	void timescale(){
		BikeCamera.shifting = false;
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Enables the camera tagged Camera that Start disables outside drag mode.
	/// </summary>
	public void ReverCamOn(){
		GameObject.FindGameObjectWithTag ("Camera").GetComponent<Camera>().enabled = true;
    }

    /// <summary>
    /// Disables that same camera again.
    /// </summary>
    public void ReverCamOff()
    {
        GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>().enabled = false;
    }

    /// <summary>
    /// Hides camera views 0 to 22 and leaves only view 23 active. Indexing throws if the array has
    /// fewer than 24 elements.
    /// </summary>
    public void SkipCamera(){
		CameraView [0].SetActive(false);
		CameraView [1].SetActive(false);
		CameraView [2].SetActive(false);
		CameraView [3].SetActive(false);
		CameraView [4].SetActive(false);
		CameraView [5].SetActive(false);
		CameraView [6].SetActive(false);
		CameraView [7].SetActive(false);
		CameraView [8].SetActive(false);
		CameraView [9].SetActive(false);
		CameraView [10].SetActive(false);
		CameraView [11].SetActive(false);
		CameraView [12].SetActive(false);
		CameraView [13].SetActive(false);
		CameraView [14].SetActive(false);
		CameraView [15].SetActive(false);
		CameraView [16].SetActive(false);
		CameraView [17].SetActive(false);
		CameraView [18].SetActive(false);
		CameraView [19].SetActive(false);
		CameraView [20].SetActive(false);
		CameraView [21].SetActive(false);
		CameraView [22].SetActive(false);
		CameraView [23].SetActive(true);
	}


    /// <summary>
    /// Runs every frame. It sets the frame-rate target, mirrors the control mode onto Button, and
    /// turns a raised result flag into one delayed result call.
    /// </summary>
    void Update()
    {
        Application.targetFrameRate = 300;

        // Button is shown in Arrow mode and hidden in Tilt mode. If both flags are false, it keeps
        // its current state.
        if (GameManager.Arrow == true)
            Button.SetActive(true);
        else if (GameManager.Tilt == true)
            Button.SetActive(false);

		// Both flags are cleared before scheduling, so the delayed call is scheduled only once. If
		// both are true in the same frame, only levelcom is scheduled, because lose is cleared
		// first.
		if (Lwin == true) {
			Lwin = false;
			lose = false;
			Invoke ("levelcom",0.3f);
			bikeaudio = false;
		}
		if (lose == true) {
			lose = false;
			Lwin = false;
			Invoke ("levelfail",0.3f);
			bikeaudio = false;
		}
    }
}
