/*
 * Runs the game's front-end menu as one Unity component. Awake and Start restore progress from
 * PlayerPrefs, writing defaults on the first launch. After that, each OnGUI pass draws the screen
 * picked by the static GUIID code, and that screen's buttons change the code. All screens share
 * the GUIShift offsets: ResetGUIShift pushes them off-screen and GUIShift eases them back, so
 * panels slide in after a screen change. Upgrade levels live in int arrays that LoadDatabase and
 * SaveDatabase mirror into numbered PlayerPrefs keys, and ParametersCalculations turns them into
 * the stats handed to the game scene. WWW coroutines check connectivity, fetch a banner text, post
 * statistics and back up or restore a progress summary keyed by the device identifier.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class menu : MonoBehaviour {

    /// <summary>
    /// Indices 0 to 2 hold the three drone pictures, which the selector shows and copies into
    /// StartGame_GuiObjects[14]. Index 3 is the upgrade-screen backdrop, and index 4 is the
    /// backdrop of the main, settings, tech and loading screens.
    /// </summary>
    public Texture[] background; 
	public int backGroundID;
    public GUISkin customSkin;
    public Texture[] Settings;

    /// <summary>
    /// Screen code read by OnGUI: -1 main menu, 0 start-game screen, 1 drone upgrade, 2 technology
    /// tree, 3 settings, 4 quit, 10 loading. Main-menu buttons assign their row index straight to
    /// it, so the order of MenuText must follow these codes.
    /// </summary>
    public static int GUIID;
    /// <summary>
    /// Awake sets it false. When true it switches the server paths, allows only the first two level
    /// styles, shows the technology buy button without letting it be pressed, and makes the second
    /// and third drone slots open prourl instead of selecting them.
    /// </summary>
    bool LiteVersion;
	
	
	public Texture LockTexture;	
	/// <summary>
	/// Unspent points, stored under "upgradepoints". Drone and weapon levels cost one point each
	/// and refund one when lowered; technology tiers cost 10.
	/// </summary>
	public float upgradepoints;
    /// <summary>
    /// Recomputed by Calculate_global_Upgradepoints as unspent points plus every point already
    /// invested, so spending does not change it.
    /// </summary>
    public float global_upgradepoints;
	public int GraphicQualitySetting;
	/// <summary>
	/// View-distance value cycled by the settings screen between 6000 and 12000 in steps of 1000;
	/// the first launch stores 10000.
	/// </summary>
	public int CloningDistanceTreshold;
	public int ViewDistance;		
    public Texture proadvertisment;
	
	public int stat_totalkill;
	public int stat_totalgamestart;
	public int stat_missioncompletted;
	public float stat_totalgametime;
	public float stat_lastgametime;
	
	
	public bool game_isLoading;	
	
	bool advencedmenu;
	bool DebugVersion;
	/// <summary>
	/// Level styles run from 1 to this value. StartGame_LevelStyle is indexed with levelStyleID-1,
	/// so that array needs this many textures.
	/// </summary>
	int levelStyleID_MAX = 10;	
	/// <summary>
	/// Loaded from the "rank" key. It gates level styles on the start screen and drone unlocks in
	/// UnlockDrones.
	/// </summary>
	public float rank;

	public bool VRMode;
	public bool DroneSelectMenu;
	public float size;
	
	/// <summary>
	/// Copy of the "QualitySettingGlobal" key, which the first launch sets to 4.
	/// </summary>
	public int vrsettings;	
	public int levelStyleID;	
	
	
	public Texture MenuButtonBackground;
	public Texture MenuButtonBackground_homogen;	

	public string[] MenuText;
	public string[] SettingText;
	public string[] LevelStyleText;
	
	/// <summary>
	/// Shared loop counter used as the index by OnGUI, SettingsMenu, MakeDatabase, SaveDatabase,
	/// LoadDatabase, Calculate_global_Upgradepoints and LoadUserDB. A loop over it that calls
	/// another of these loops would lose its place.
	/// </summary>
	public int LoopIndex;

	/// <summary>
	/// The StartGame_* texture arrays are addressed by fixed indices throughout OnGUI, TechUpdate,
	/// UpgradeGUI and InterneMessage. Entry 14 of StartGame_GuiObjects is overwritten at run time
	/// with the chosen drone's picture.
	/// </summary>
	public Texture[] StartGame_LevelStyle;	
	public Texture[] StartGame_GameMode;	
	public Texture[] StartGame_Difficulty;
	public Texture[] StartGame_GuiObjects;
	
	public int Difficulty;
	/// <summary>
	/// Size of the square command buttons as a fraction of Screen.height: 0.25 on the start screen
	/// and 0.21 on the tech screen, assigned by each screen before it lays out.
	/// </summary>
	public float ButtonScale;	
	public int SelectedDrone;
	public Texture[] MainMenuFrame;

	/// <summary>
	/// Horizontal offset of the main-menu row being drawn, taken from GUIShift3 to GUIShift7 so the
	/// five rows slide in one after another.
	/// </summary>
	public float Shift;
	public float menubuttonsize;
	public float menubuttonxOffset;		
	
	/// <summary>
	/// Number of settings rows drawn: 4 normally and 6 while DebugVersion is on.
	/// </summary>
	public int settingmenulenght;
	
	//TECH UPDATE
	public int tech_gen;
	/// <summary>
	/// Together with tech_gen above, these five count bought technology tiers. The purchase chain
	/// in TechUpdate caps them at 4, 3, 3, 4 and 2, because each tier requires the one before it.
	/// </summary>
	public int tech_tat;
	public int tech_pow;
	public int tech_fle;
	public int tech_hab;
	
	
	public Texture[] techIcons;
	/// <summary>
	/// Technology node picked on the tech screen: 0 none, -1 means a purchase failed for lack of
	/// points, and 1 to 17 name a node (11 has no button).
	/// </summary>
	public int selectedID = 0;
	
	public string Description;
	/// <summary>
	/// Rect where the selection frame is drawn. The switch at the end of TechUpdate sets it, so the
	/// frame follows the choice on the next GUI pass.
	/// </summary>
	public Rect selected;

	//ASSET UPDATE
	public string fechingUrl = "http://games-host.example/android/gameassets/";
    public string assetsXML = "http://games-host.example/android/gameassets/assets.xml";
	
	public string xmlData;
	
	/// <summary>
	/// Set by IsInternetConnection once its probe returns. Until then it stays false, so statistics
	/// posts and cloud saves are skipped.
	/// </summary>
	public bool InternetConnection = false;
	/// <summary>
	/// Random query suffix that makes each probe URL differ, e.g. "?p=482193".
	/// </summary>
	public string ptime;
	
	/// <summary>
	/// Filled only by getProURL. While it is empty, the Lite drone slots open nothing.
	/// </summary>
	public string prourl;
	/// <summary>
	/// Banner text fetched by getProURLandText and drawn at the bottom of the main menu; empty when
	/// offline.
	/// </summary>
	public string pro_text;
	
	public AudioClip Sounds_Button1;
	public AudioClip Sounds_Button2;	
	
	//STORE
	public float upgrade_points;	
	
	public Texture[] uicon;
	public Texture[] psym; 
	
    /// <summary>
    /// Drone shown on the upgrade screen and chosen on the start screen, 0 to 2. Being static, it
    /// keeps its value across Application.LoadLevel for the life of the process.
    /// </summary>
    public static int droneID;
    public Texture[] Weapon;

    /// <summary>
    /// Seven upgrade levels per drone, each 0 to 20. They are stored under "dr1_0".."dr1_6",
    /// "dr2_*" and "dr3_*", and each is used as an index into psym.
    /// </summary>
    public int[] drone1Params;
    public int[] drone2Params;
    public int[] drone3Params;

	
	/// <summary>
	/// Display values for the seven stat rows of UpgradeGUI, copied from the derived stats by
	/// ParametersCalculations.
	/// </summary>
	public int[] droneParamsValues;
	public string[] droneParamsValuesText;  

	/// <summary>
	/// Weapon levels 0 to 20, shared by all drones, and stored as "weapons_0".."weapons_9". The
	/// save and load loops touch ten entries, so the array needs at least ten.
	/// </summary>
	public int[] weaponParams;
	public int[] weaponParamsDamageInfo;
	public string[] weaponParamsTimerInfo; 


	/// <summary>
	/// Unlock flags, 0 or 1, for the second and third drone. UnlockDrones raises them from rank,
	/// and SaveDatabase and LoadDatabase persist them.
	/// </summary>
	public int drone1Unloced;
	public int drone2Unloced;
	
	
	/// <summary>
	/// Slide-in offsets, reset to -Screen.height and eased toward 0. Screens add them, subtract
	/// them or scale them by 2 or 3 to move elements in from different sides at different speeds.
	/// </summary>
	public float GUIShift1;
	public float GUIShift2;
	public float GUIShift3;
	public float GUIShift4;
	public float GUIShift5;
	public float GUIShift6;
	public float GUIShift7;
	/// <summary>
	/// Counts GUIShift calls since the last reset and stops at 302. It staggers when each offset
	/// starts moving.
	/// </summary>
	public int GUIShiftTimer;
	
	
	/// <summary>
	/// True while the weapon detail window is open. The drone arrows and the level buttons of
	/// drones 0 and 1 are skipped while it is set.
	/// </summary>
	public bool WeaponMenu;
	public int WeaponID = 0;
	
	public string[] WeaponDescription;
	
	/// <summary>
	/// Any non-empty text here is opened as a popup by InterneMessage and cleared when the player
	/// taps anywhere.
	/// </summary>
	public string SWMessage;
	public int SWMessage_Timer;
	public bool SWMessage_enabled;
	
	//GUI Droen Prameters
	public float health;
	public float health_regen;
	public float radar_range;
	public float drone_speed;
	public float gun_storage;
	public float rocket_storage;
	public float electric_storage;
	
	//GUI Weapon Parameters
	public int Gun_Damage0;
	public int Gun_Damage1;
	public int Gun_Damage2;

	public int Rocket_Damage0;
	public int Rocket_Damage1;	
	public int Rocket_Damage2;		

	public int Laser_Damage0;
	public int Laser_Damage1;	
	
	public int Demolisher_Damage;

	//ICLOUD

	public int Cloud_global_upgradepoints;
	public int Cloud_rank;

    /// <summary>
    /// Cleared at the start of LoadUserDB and not set elsewhere in this class.
    /// </summary>
    public bool Cloud_notFound;
	/// <summary>
	/// Comma-split fields of the cloud record: global points, rank, kills, game starts, missions
	/// completed and game time.
	/// </summary>
	public string[] strArr;
	
	/// <summary>
	/// Runs before Start. It prepares the GUI skin, starts the connectivity probe and fills the
	/// upgrade arrays, so the first OnGUI pass has data to draw.
	/// </summary>
	public void Awake()
	{
		
		game_isLoading = false;		
		
		// The integer overload of Random.Range excludes the upper bound, so this yields 0, 1 or 2.
		backGroundID = Random.Range(0,3);
		
        LiteVersion = false;		
		DebugVersion = false;
        SWMessage_enabled = false;
        GUIID = -1;
		// Font sizes follow the screen width with integer division. A 1280-pixel-wide screen gives
		// labels 16 and buttons 18 (1280/70 = 18.28, truncated).
		customSkin.label.fontSize = Screen.width/80;
		customSkin.button.fontSize = Screen.width/70;
		
		// The probe runs alongside the rest of Awake and Start, and InternetConnection stays false
		// until its reply arrives.
		StartCoroutine(IsInternetConnection());
		
		// LoadDatabase must fill the arrays before ParametersCalculations reads them. On a first
		// launch every key is missing, GetInt returns 0, and all levels start at zero.
		LoadDatabase();
		ResetGUIShift();
		ParametersCalculations();
	}
	
	/// <summary>
	/// Sends the two strings as query parameters of a GET request and waits for it to finish. The
	/// response is not read.
	/// </summary>
	public IEnumerator PostRegistration(string s1,string s2) {
	string PHP_File_Link ="";

		if (LiteVersion) PHP_File_Link = "http://games-host.example/android/drone17/installs/write.php";
		else  PHP_File_Link = "http://games-host.example/android/drone17_pro/installs/write.php";
						
		
		// EscapeURL keeps the '|' separators and spaces in s2 intact inside the query string.
		string postURL = PHP_File_Link + "?&s1=" + WWW.EscapeURL(s1)+"&s2="+WWW.EscapeURL(s2);

		WWW www = new WWW(postURL);
		yield return www;
	} 	
	
	/// <summary>
	/// Same request shape as PostRegistration, used by StartGameRegistration for per-game
	/// statistics.
	/// </summary>
	public IEnumerator PostGameStat(string s1,string s2) {
	string PHP_File_Link ="";

		if (LiteVersion) PHP_File_Link = "http://games-host.example/android/drone17/stat/write.php";
		else PHP_File_Link = "http://games-host.example/android/drone17_pro/stat/write.php";
						
		string postURL = PHP_File_Link + "?&s1=" + WWW.EscapeURL(s1)+"&s2="+WWW.EscapeURL(s2);
		WWW www = new WWW(postURL);			
		yield return www;
	} 	
	
	/// <summary>
	/// A missing "firsttime" key means a first launch, or a run after the debug F5 wipe. That
	/// branch writes defaults, while the other branch reloads settings, statistics and technology
	/// tiers.
	/// </summary>
	public void Start() {
		
		if (!PlayerPrefs.HasKey("firsttime")) {
		
			// File name made from the current year and day of year. Day 45, for example, gives
			// "<year>_45.xml".
			string s1 = "" + System.DateTime.Now.Year + "_" +System.DateTime.Now.DayOfYear +".xml" ;
			// Pipe-separated device description ending in a trailing '|': identifier, model,
			// resolution, graphics and system memory, and language.
			string s2 = 
				SystemInfo.deviceUniqueIdentifier + "|" + 
				SystemInfo.deviceModel + "|" +
				Screen.width.ToString() + "|" +
				Screen.height.ToString() +"|" +
				SystemInfo.graphicsMemorySize + "|" +
				SystemInfo.systemMemorySize + "|" +
				Application.systemLanguage + "|";

			print(s2);
			// Registration posts in the background. The SaveOnlineDatabase call right after it
			// runs before the defaults below are written, so it uploads an all-zero record with
			// rank 0.
			StartCoroutine(PostRegistration(s1,s2));
	
			// FIRST GAME START
			SaveOnlineDatabase();
			PlayerPrefs.SetInt("firsttime",1);
			PlayerPrefs.SetInt("totalkills",0);
			PlayerPrefs.SetInt("totalgame_start",0);
			PlayerPrefs.SetInt("totalgame_time",0);		
			PlayerPrefs.SetFloat("FPSStatistic",0);
			// These defaults are also read by other scenes through the same keys; this class only
			// reads back GraphicQualitySetting, CloningDistanceTreshold and QualitySettingGlobal.
			PlayerPrefs.SetInt("QualitySettingGlobal",4);
			PlayerPrefs.SetInt("GraphicQualitySetting",0);
			PlayerPrefs.SetInt("CloningDistanceTreshold",10000);
			PlayerPrefs.SetFloat("global_upgradepoints",0);
			GraphicQualitySetting = 0;
			CloningDistanceTreshold = 10000;
			PlayerPrefs.SetInt("ViewDistance",5);
			ViewDistance = 5;
			vrsettings = PlayerPrefs.GetInt("QualitySettingGlobal");

			PlayerPrefs.SetFloat("rank",0);
			// The value is written first and then read back, so levelStyleID becomes 1 and the
			// default argument is ignored.
			PlayerPrefs.SetInt("levelstyle",1); levelStyleID = PlayerPrefs.GetInt("levelstyle",levelStyleID);          
			PlayerPrefs.SetInt("VRMode",1);
			PlayerPrefs.SetInt("difficulty",1);			
			// Starting grant of five upgrade points, enough for five single-level upgrades.
			upgradepoints = 5;
			PlayerPrefs.SetFloat("upgradepoints",upgradepoints);			
			
			 // Zeroes the drone and weapon keys and the technology tiers, then writes start stats
			 // from the in-memory arrays, which are zero after Awake. Along the way it raises
			 // "stat_totalgamestart" from 0 to 1.
			 MakeDatabase();

			vrsettings = PlayerPrefs.GetInt("QualitySettingGlobal");

			levelStyleID = PlayerPrefs.GetInt("levelstyle",levelStyleID);                
			rank = PlayerPrefs.GetFloat("rank");
			if (PlayerPrefs.GetInt("VRMode") ==1) VRMode=true; else VRMode=false;
			Difficulty = PlayerPrefs.GetInt("difficulty");

		
			
		} else {
			// Returning player: restore settings and statistics. Awake has already run
			// LoadDatabase, and the call below reloads the same keys.
			GraphicQualitySetting = PlayerPrefs.GetInt("GraphicQualitySetting");
			CloningDistanceTreshold = PlayerPrefs.GetInt("CloningDistanceTreshold");
			vrsettings = PlayerPrefs.GetInt("QualitySettingGlobal");
			
			levelStyleID = PlayerPrefs.GetInt("levelstyle",levelStyleID);                
			rank = PlayerPrefs.GetFloat("rank");
			stat_totalkill = PlayerPrefs.GetInt("stat_totalkill");
			stat_totalgamestart= PlayerPrefs.GetInt("stat_totalgamestart");
			stat_missioncompletted= PlayerPrefs.GetInt("stat_missioncompletted");
			stat_totalgametime= PlayerPrefs.GetFloat("stat_totalgametime");
			stat_lastgametime= PlayerPrefs.GetFloat("stat_lastgametime");


			if (PlayerPrefs.GetInt("VRMode") ==1) VRMode=true; else VRMode=false;
			// The arrays and unspent points are read again here, and then the technology tiers.
			LoadDatabase();
			
			TechUpdate_LoadDatabase();			
	          

			Difficulty = PlayerPrefs.GetInt("difficulty");

			
			
				
			// Unlocks depend on the rank just loaded, so this must come after the "rank" read.
			UnlockDrones();
			
		}
		
	    // The settings labels are rebuilt from the loaded values. SettingText needs at least four
	    // entries, and entry 2 keeps whatever text it was given.
	    if (GraphicQualitySetting == 0) SettingText[1] =  "Graphics Quality: High";   	
		if (GraphicQualitySetting == 1) SettingText[1] =  "Graphics Quality: Mid";     	
		if (GraphicQualitySetting == 2) SettingText[1] =  "Graphics Quality: Low";   	

		SettingText[0] =  "View Distance:" + CloningDistanceTreshold + "m";    	
		SettingText[3] =  "Back";   
		

	}
	
	/// <summary>
	/// Strict thresholds: rank 30.0 unlocks nothing, 30.1 unlocks the second drone, and 65.5
	/// unlocks both. Flags are only ever raised here, never cleared.
	/// </summary>
	public void UnlockDrones() {
		if (rank > 30) {
			drone1Unloced = 1;		
			PlayerPrefs.SetInt("drone1Unloced",1);			
		}
			
		
		if (rank > 65) {
			drone2Unloced = 1;		
			PlayerPrefs.SetInt("drone2Unloced",1);			
		}		
	}
		
	/// <summary>
	/// Reads keyboard shortcuts each frame: Escape quits, F4 saves a screenshot, F11 toggles the
	/// debug keys, and F12 writes a high rank and reloads.
	/// </summary>
	public void Update() {
			
		if (Input.GetKeyDown(KeyCode.Escape))  {
			
			Application.Quit();	
		}


        if (Input.GetKeyDown(KeyCode.F4)) {
            string screenshotname = "c:\\temp\\scr_menu_"  + Time.time + ".png";
            // Supersize factor 2 saves the capture at twice the screen resolution. The file name
            // includes Time.time, so repeated captures do not share a name.
            Application.CaptureScreenshot (screenshotname, 2);
            print("Screenshot made" + screenshotname);
        }


		
		// F5 and F6 only work after F11 has turned DebugVersion on, because Awake starts it false.
		if (DebugVersion) {
			if (Input.GetKeyDown(KeyCode.F5)) {
				// Wiping every key and reloading the scene makes Start take the first-launch
				// branch again.
				PlayerPrefs.DeleteAll();
				Application.LoadLevel("menu");					
			}

			if (Input.GetKeyDown(KeyCode.F6)) {
				upgradepoints = 200;
				PlayerPrefs.SetFloat("upgradepoints",200);				
				print("Upgrade Points Added +200");
			}				
		}


		if (Input.GetKeyDown(KeyCode.F11)) { 
			DebugVersion = !DebugVersion;
			print("Debug Mode: " + DebugVersion);
		}

		
		// After the reload, Awake's LoadDatabase reads the stored 200 points, replacing the 100
		// set in memory. A rank of 135 is above 65, so Start unlocks both drones, and it is above
		// 67.5, so every level style opens.
		if (Input.GetKeyDown(KeyCode.F12)) { 
			PlayerPrefs.SetFloat("rank",135);
			print("rank set to 535 " + DebugVersion);
			upgradepoints = 100;
			PlayerPrefs.SetFloat("upgradepoints",200);				
			print("Upgrade Points Added +200");	
			Application.LoadLevel("menu"); 
		}
	}	
	
	/// <summary>
	/// Unity calls OnGUI several times per frame, once for each GUI event such as layout, repaint
	/// and input. Drawing and click handling happen in the same pass, so a button press can change
	/// GUIID partway through.
	/// </summary>
	public void OnGUI() {
		
		// The offsets advance before any drawing. Because this runs once per GUI event,
		// GUIShiftTimer counts events rather than frames.
		GUIShift();
		
		// BACKGROUND
		GUI.skin = customSkin;	 
		GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), background[3],ScaleMode.ScaleAndCrop);  
        
		
		// This full-screen blank button is drawn before every other control. While a message is
		// open it takes a tap anywhere, clears the message, and keeps that click from reaching the
		// buttons drawn later.
		if (SWMessage_enabled) {
			if (GUI.Button(new Rect(0, 0,Screen.width,Screen.height), "")) {
				SWMessage_enabled = false;				
				SWMessage = "";
			}	
		}

		if (GUIID == 10) {
			
			GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), background[4],ScaleMode.ScaleAndCrop);  
			GUI.Label(new Rect(GUIShift5+Screen.width*0.03f, Screen.height*0.85f,Screen.width,Screen.height*.2f), "Loading...");		

		}

		
		// Main menu. It also eases the rotation of this object's transform toward 0.5 degrees
		// around z.
		if (GUIID == -1) {
			
        	GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), background[4],ScaleMode.ScaleAndCrop);  	
        	// eulerAngles returns a copy of the Vector3, so the edited copy has to be assigned
        	// back for the rotation to change.
        	Vector3 menuAngles = transform.eulerAngles;
        	menuAngles.z = Mathf.Lerp(transform.eulerAngles.z, .5f, Time.deltaTime * .5f);
        	transform.eulerAngles = menuAngles;
			
			GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), MainMenuFrame[0],ScaleMode.StretchToFill);  
			GUI.Label(new Rect(GUIShift5+Screen.width*0.03f, Screen.height*0.85f,Screen.width,Screen.height*.2f),  pro_text);	

			
			// Five rows. Each row uses a later GUIShift offset, so they arrive one after another.
			for (LoopIndex=0; LoopIndex<5; LoopIndex++) {
				
				if (LoopIndex==0) Shift = GUIShift3;
				if (LoopIndex==1) Shift = GUIShift4;				
				if (LoopIndex==2) Shift = GUIShift5;
				if (LoopIndex==3) Shift = GUIShift6;	
                if(LoopIndex==4) Shift = GUIShift7;
				
				menubuttonsize = Screen.height*0.15f;
				menubuttonxOffset = Screen.width*0.185f;
				
				// Row i sits at y = 0.08h + 0.15h·i and is 0.45h wide. At h = 720 that is 108
				// pixels high, and row 2 starts at 273.6 (57.6 + 216). It also stores
				// menubuttonsize and menubuttonxOffset, which SettingsMenu reuses.
				Rect r = new Rect(Shift+menubuttonxOffset, Screen.height*0.08f+ menubuttonsize*LoopIndex, menubuttonsize*3,menubuttonsize);

            	GUI.DrawTexture(r,MenuButtonBackground, ScaleMode.StretchToFill);     	

				GUI.Label(new Rect(GUIShift4*2+Screen.width*.6f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+upgradepoints.ToString("F1"));
				GUI.Label(new Rect(GUIShift5*2+Screen.width*.73f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+rank.ToString("F1"));
					
            	// A click jumps straight to the screen whose code equals the row index, so row 4
            	// ends in Application.Quit on a later pass.
            	if (GUI.Button(r, MenuText[LoopIndex])) {
						ResetGUIShift();
						audio.PlayOneShot(Sounds_Button1, 0.20F);	            		
						GUIID = LoopIndex;
					
						if (GUIID==1) ResetGUIShift();
						if (GUIID==0) {
							DroneSelectMenu = false;

                            // Below 65 MB of graphics memory only a warning is queued; starting
                            // the game is not blocked.
                            if (SystemInfo.graphicsMemorySize < 65) SWMessage = "Insufficient graphics memory size! \n\nYour device have " + SystemInfo.graphicsMemorySize.ToString("F1") + "Mb video memory. For this game is recommended at least 65Mb. You may experience some game crash or system freeze but you can make a try.";

						}

	          	} 
			}
		}
		
		
        // These calls follow the main-menu block in the same pass, so a screen chosen by a click
        // above starts drawing right away.
        if (GUIID==2) TechUpdate();

		if (GUIID==3) SettingsMenu();	
			
		if (GUIID==4) Application.Quit();		

		//DRONE UPGRADE MENU		
		if (GUIID==1) {		

	        // Upgrade screen. It eases the object's z angle toward 18.1 and its local y angle
	        // toward 10, then draws UpgradeGUI and refreshes the derived stats that the next pass
	        // will show.
	        Vector3 upgradeAngles = transform.eulerAngles;
	        upgradeAngles.z = Mathf.Lerp(transform.eulerAngles.z, 18.1f, Time.deltaTime * .5f);
	        transform.eulerAngles = upgradeAngles;
			Vector3 upgradeLocalAngles = transform.localEulerAngles;
			upgradeLocalAngles.y = Mathf.Lerp(transform.localEulerAngles.y, 10, Time.deltaTime * .5f);
			transform.localEulerAngles = upgradeLocalAngles;
			UpgradeGUI();
	
			ParametersCalculations();

		}
				
		if (GUIID==0) {
			
			// Rank needed for the chosen style: 7.5·(levelStyleID − 1). Style 1 needs 0, style 3
			// needs 15 and style 10 needs 67.5.
			float StartGameLevel = -7.5f+levelStyleID*7.5f;			
			float commandButtonOffset = Screen.height*0.08f;
			ButtonScale = 0.25f;
			
        	GUI.DrawTexture(new Rect(0,0,Screen.width*0.5f,Screen.height), StartGame_GuiObjects[0],ScaleMode.ScaleAndCrop);  				

			// levelStyleID runs from 1 to levelStyleID_MAX, so subtracting one gives a zero-based
			// texture index.
			GUI.DrawTexture(new Rect(0, GUIShift3,Screen.width,Screen.height), StartGame_LevelStyle[levelStyleID-1],ScaleMode.ScaleToFit);	

			GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), MainMenuFrame[0],ScaleMode.StretchToFill);  
			
	
			GUI.Label(new Rect(GUIShift4*2+Screen.width*.6f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+upgradepoints.ToString("F1"));
			GUI.Label(new Rect(GUIShift5*2+Screen.width*.73f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+rank.ToString("F1"));
			
        	
			Rect StartGame_SelectedLevelScreenshotLeft 	= new Rect(0,-GUIShift1*2, Screen.width,Screen.height*0.07f);	

			Rect StartGame_ButtonLevel_Left 	= new Rect(0, GUIShift3+Screen.height*0.4f, Screen.height*0.2f,Screen.height*0.2f);
			Rect StartGame_ButtonLevel_Right 	= new Rect(Screen.width-Screen.height*0.2f, GUIShift3+Screen.height*0.4f, Screen.height*0.2f,Screen.height*0.2f);						
			Rect StartGame_LevelLockIcon 	= new Rect(Screen.width*0.5f-Screen.height*0.1f, GUIShift4+Screen.height*0.4f, Screen.height*0.2f,Screen.height*0.2f);
			

			//BUTTONS DOWN
					 
			Rect StartGame_CommandButton1	 	= new Rect(Screen.width-Screen.height*ButtonScale,-GUIShift5+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
			// Square command buttons in the screen corners, each 0.25·h on a side. The sign in
			// front of each GUIShift term decides whether a button slides in from above or from
			// below.
			Rect StartGame_CommandButton2	 	= new Rect(Screen.width-Screen.height*ButtonScale*2,-GUIShift4+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
			Rect StartGame_CommandButton3	 	= new Rect(Screen.width-Screen.height*ButtonScale,-GUIShift1+commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
			
			Rect StartGame_CommandButton4	 	= new Rect(0,-GUIShift2+commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
			Rect StartGame_CommandButton6	 	= new Rect(0,-GUIShift1+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
			
			Rect StartGame_CommandButton7	 	= new Rect(Screen.height*ButtonScale,-GUIShift2+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
			
	
			// The arrow images are hidden at the ends of the range, and the matching click checks
			// below use the same bounds, so levelStyleID stays within 1 to 10.
			if (levelStyleID > 1) GUI.DrawTexture(StartGame_ButtonLevel_Left, StartGame_GuiObjects[1], ScaleMode.StretchToFill);   
			if (levelStyleID != levelStyleID_MAX) GUI.DrawTexture(StartGame_ButtonLevel_Right, StartGame_GuiObjects[2], ScaleMode.StretchToFill);   
			GUI.DrawTexture(StartGame_CommandButton2, StartGame_GuiObjects[4], ScaleMode.StretchToFill);   
			
			
			if(VRMode) GUI.DrawTexture(StartGame_CommandButton6, StartGame_GuiObjects[6], ScaleMode.StretchToFill);              
			else GUI.DrawTexture(StartGame_CommandButton6, StartGame_GuiObjects[5], ScaleMode.StretchToFill);              

          	string s = "Missions done: " + stat_missioncompletted + "/" + stat_totalgamestart + " Gametime: " + (stat_totalgametime/60).ToString("F1") + "hour" + " Kills: "+stat_totalkill;
            Rect StartGame_Stat = new Rect(-GUIShift5*2+Screen.width*0.48f, Screen.height*0.01f, Screen.width*0.6f, Screen.height*0.5f);
          	GUI.Label(StartGame_Stat, s);		
		

			GUI.DrawTexture(StartGame_CommandButton7, StartGame_GuiObjects[26], ScaleMode.StretchToFill);                  			
          	// Opens a fixed web page in the system browser; nothing else on the menu changes.
          	if (GUI.Button(StartGame_CommandButton7,"" )) {    
				Application.OpenURL("http://games-host.example/wordpress/?page_id=258");
			}		    
		
          	// Flips VR mode and stores it as 1 or 0 under "VRMode", the form Start reads back.
          	if (GUI.Button(StartGame_CommandButton6,"" )) {    
				audio.PlayOneShot(Sounds_Button2, 0.20F);	            		
				
				VRMode = !VRMode;
				
				if (VRMode) PlayerPrefs.SetInt("VRMode",1);
				else PlayerPrefs.SetInt("VRMode",0);
				
			}		        	
			
			// StartGame_Difficulty is indexed by Difficulty, so it needs four textures. Clicks
			// cycle 0→1→2→3→0, and each value is saved at once.
			GUI.DrawTexture(StartGame_CommandButton4, StartGame_Difficulty[Difficulty], ScaleMode.StretchToFill);  
			
        	if (GUI.Button(StartGame_CommandButton4,"" )) {

				audio.PlayOneShot(Sounds_Button2, 0.20F);	            		
            	
				Difficulty++;
				
				if (Difficulty == 4) Difficulty = 0;
				
				PlayerPrefs.SetInt("difficulty",Difficulty);
			}
			
			
	       	if (levelStyleID != 1) {
				
				if (GUI.Button(StartGame_ButtonLevel_Left, "")) {    
						audio.PlayOneShot(Sounds_Button2, 0.20F);	            		
	            	
					levelStyleID--;					
					
					PlayerPrefs.SetInt("levelstyle",levelStyleID);
					
				}	
			}


			if (levelStyleID != levelStyleID_MAX) {
				
				if (GUI.Button(StartGame_ButtonLevel_Right, "")) {
					audio.PlayOneShot(Sounds_Button2, 0.20F);	            		
	            	
					levelStyleID++;			        
					PlayerPrefs.SetInt("levelstyle",levelStyleID);
				}					
			}
			
        	// Back to the main menu; resetting the offsets replays its slide-in.
        	if (GUI.Button(StartGame_CommandButton2, "")) {
				
				GUIID = -1;
				audio.PlayOneShot(Sounds_Button1, 0.20F);	            		
				ResetGUIShift();
			}		
			
              // In Lite mode only styles 1 and 2 can start. From style 3 up, a locked button and a
              // lock icon are drawn with no click handling.
              if (LiteVersion) {
                    if (levelStyleID < 3) {
                        if (rank >= StartGameLevel) {
                        
                        	GUI.DrawTexture(StartGame_CommandButton1, StartGame_GuiObjects[3], ScaleMode.StretchToFill);   
                            if (GUI.Button(StartGame_CommandButton1,"")) {
    		            		
    			            	// The loading screen (GUIID 10) is shown, and no scene is loaded
    			            	// on this path.
    			            	GUIID = 10;
                            	audio.PlayOneShot(Sounds_Button1, 0.20F);            	                        		
                                
                                PlayerPrefs.SetInt("levelstyle",levelStyleID);
                                // SaveDatabase already calls SetPlayerParamsForStart, and the path
                                // calls it again two lines below. Each run adds one to
                                // "stat_totalgamestart".
                                SaveDatabase();

                                // The statistics post happens only if the startup probe succeeded.
                                if (InternetConnection) StartGameRegistration();
    			            	SetPlayerParamsForStart();				            	
    			            }

                        
                        } else {
                                    
                            GUI.DrawTexture(StartGame_CommandButton1, StartGame_GuiObjects[24], ScaleMode.StretchToFill);     
                            // Hint below the buttons; it slides with GUIShift6, which a click on
                            // the locked button resets.
                            GUI.Label(new Rect(Screen.height*0.05f-GUIShift6*2,Screen.height*0.95f,Screen.height*1,Screen.height*.2f), "Level will be avaiable over  "+ StartGameLevel.ToString("F1") + " rank level.");
                            if (GUI.Button(StartGame_CommandButton1,"")) {
                                SWMessage = "Insufficient rank level.\n\nFor this level you need at least " + StartGameLevel.ToString("F1") + " rank point.";
                                // Restarting the timer with GUIShift6 at -Screen.height replays
                                // the hint's slide while the popup message appears.
                                GUIShiftTimer = 0;
                                GUIShift6 = -Screen.height;
                            }

                        }       
                    } else {    
                        GUI.DrawTexture(StartGame_CommandButton1, StartGame_GuiObjects[7], ScaleMode.StretchToFill);                     
                        GUI.DrawTexture(StartGame_LevelLockIcon, LockTexture, ScaleMode.StretchToFill);                     
                    }               
              } else {
                    // Full mode: every style is gated only by rank.
                    if (rank >= StartGameLevel) {
                        
                        GUI.DrawTexture(StartGame_CommandButton1, StartGame_GuiObjects[3], ScaleMode.StretchToFill);   
                        if (GUI.Button(StartGame_CommandButton1,"")) {

                            GUIID = 10;
                            audio.PlayOneShot(Sounds_Button1, 0.20F);                                
                            
                            PlayerPrefs.SetInt("levelstyle",levelStyleID);
                            SaveDatabase();

                            if (InternetConnection) StartGameRegistration();
                            // The game scene is expected to read the start stats that SaveDatabase
                            // just wrote through SetPlayerParamsForStart.
                            Application.LoadLevel("oblivion");
                        }
                    
                    } else {
                            
                            GUI.DrawTexture(StartGame_CommandButton1, StartGame_GuiObjects[24], ScaleMode.StretchToFill); 
                            GUI.Label(new Rect(Screen.height*0.05f-GUIShift6*2,Screen.height*0.95f,Screen.height*1,Screen.height*.2f), "Level will be avaiable over  "+ StartGameLevel.ToString("F1") + " rank level.");
                            if (GUI.Button(StartGame_CommandButton1,"")) {
                                SWMessage = "Insufficient rank level.\n\nFor this level you need at least " + StartGameLevel.ToString("F1") + " rank point.";
                                GUIShiftTimer = 0;
                                GUIShift6 = -Screen.height;
                            }

                    }       
                                         
              }
              
              // Popup rectangle inset by 0.2·h on every side; the weapon window of UpgradeGUI uses
              // the same layout.
              Rect DroneSelectMenu_Window = new Rect(Screen.height*0.2f, Screen.height*0.2f, Screen.width-Screen.height*0.4f, Screen.height*0.6f);
              
              
              if (DroneSelectMenu) {
                
                GUI.DrawTexture(DroneSelectMenu_Window, StartGame_GuiObjects[13], ScaleMode.StretchToFill);   
                 
                // Three equal square thumbnails across the window. At 1280×720 each is (1280 −
                // 288)/3 ≈ 330.7 pixels.
                float DroneSelectScreenshot_distance = (Screen.width-Screen.height*0.4f)/3;                        
                Rect DroneSelectMenu_screenshot_droneID0 = new Rect(Screen.height*0.2f, Screen.height*0.3f, DroneSelectScreenshot_distance, DroneSelectScreenshot_distance);     
                Rect DroneSelectMenu_screenshot_droneID1 = new Rect(Screen.height*0.2f+DroneSelectScreenshot_distance, Screen.height*0.3f, DroneSelectScreenshot_distance, DroneSelectScreenshot_distance);   
                Rect DroneSelectMenu_screenshot_droneID2 = new Rect(Screen.height*0.2f+DroneSelectScreenshot_distance*2, Screen.height*0.3f, DroneSelectScreenshot_distance, DroneSelectScreenshot_distance);   

                GUI.DrawTexture(DroneSelectMenu_screenshot_droneID0, background[0],ScaleMode.StretchToFill);             
                GUI.DrawTexture(DroneSelectMenu_screenshot_droneID1, background[1],ScaleMode.StretchToFill);             
                GUI.DrawTexture(DroneSelectMenu_screenshot_droneID2, background[2],ScaleMode.StretchToFill);             

                      
                 
                 GUI.Label(new Rect(Screen.height*0.25f, Screen.height*0.25f, Screen.width-Screen.height*0.4f, Screen.height*0.6f), "Select your drone for the battle");

                // In Lite mode all three slots pick drone 0 through SelectedDrone and leave
                // droneID alone. The second and third also open prourl when it is set, and their
                // lock overlays (entry 15) are drawn after the buttons.
                if (LiteVersion) {
                
                    if (GUI.Button(DroneSelectMenu_screenshot_droneID0, "SELECT")) {      
                        SelectedDrone = 0;
                        StartGame_GuiObjects[14] = background[0];
                        DroneSelectMenu = false;
                    }             
                     
                    
                    if (GUI.Button(DroneSelectMenu_screenshot_droneID1,"")) {              
                                    
                        SelectedDrone = 0;
                       
                        StartGame_GuiObjects[14] = background[0];
                        
                        if (prourl!="") Application.OpenURL(prourl);	
                        
                        DroneSelectMenu = false;
                        

                    }                 
                    if (GUI.Button(DroneSelectMenu_screenshot_droneID2,"")) {   
                        SelectedDrone = 0;
                       
                        StartGame_GuiObjects[14] = background[0];
                     	if (prourl!="") Application.OpenURL(prourl);	

                        DroneSelectMenu = false;
                    }                
                    GUI.DrawTexture(DroneSelectMenu_screenshot_droneID1, StartGame_GuiObjects[15],ScaleMode.StretchToFill);       
                    GUI.DrawTexture(DroneSelectMenu_screenshot_droneID2, StartGame_GuiObjects[15],ScaleMode.StretchToFill);                           
                     
                    
                     
                } else {
                
                
                    // Full mode: a choice is written to droneID and to the "droneID" key. A locked
                    // slot draws its lock texture instead of a button, so it cannot be clicked.
                    if (GUI.Button(DroneSelectMenu_screenshot_droneID0, "SELECT")) {
                  
                        droneID = 0; 
                       
                        StartGame_GuiObjects[14] = background[0];
                        
                        PlayerPrefs.SetInt("droneID",0);                        

                        DroneSelectMenu = false;
                        
                    }             
                     
                    
                    if (drone1Unloced == 0) GUI.DrawTexture(DroneSelectMenu_screenshot_droneID1, StartGame_GuiObjects[17],ScaleMode.StretchToFill);                       
                    else if (GUI.Button(DroneSelectMenu_screenshot_droneID1,"SELECT")) {      
                                    
                        PlayerPrefs.SetInt("droneID",1);
                        droneID = 1; 
                       
                        StartGame_GuiObjects[14] = background[1];
                        
                        DroneSelectMenu = false;
                        
                    }
                    
                    if (drone2Unloced == 0) GUI.DrawTexture(DroneSelectMenu_screenshot_droneID2, StartGame_GuiObjects[18],ScaleMode.StretchToFill);    
                    else if (GUI.Button(DroneSelectMenu_screenshot_droneID2,"SELECT")) {       
                                   
                        PlayerPrefs.SetInt("droneID",2);
                        droneID = 2; 
                       
                        StartGame_GuiObjects[14] = background[2];
                        
                        DroneSelectMenu = false;
                    }                

                }
                
                
                
                
              } else {              
              		// Closed selector: the frame (entry 16) and the chosen drone's picture (entry
              		// 14) are drawn as one button that opens the selector.
              		GUI.DrawTexture(StartGame_CommandButton3, StartGame_GuiObjects[16], ScaleMode.StretchToFill);   
                    GUI.DrawTexture(StartGame_CommandButton3, StartGame_GuiObjects[14], ScaleMode.StretchToFill);                                                 
                    if (GUI.Button(StartGame_CommandButton3,"")) {
                        DroneSelectMenu = true;
                    }
                
              }		

		}
		
		 
		// Called last, so the message window is drawn over the current screen.
		InterneMessage();
	}
	
	/// <summary>
	/// Settings screen. It lays out rows the way the main menu does and reuses menubuttonsize and
	/// menubuttonxOffset, which are only set by the main-menu loop; GUIID starts at -1, so that
	/// loop has always run first.
	/// </summary>
	public void SettingsMenu() {

    	GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), background[4],ScaleMode.ScaleAndCrop);  	
		
		GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), MainMenuFrame[0],ScaleMode.StretchToFill);  


		if (DebugVersion) settingmenulenght= 6; else settingmenulenght= 4;
		
		
		for (LoopIndex=0; LoopIndex<settingmenulenght; LoopIndex++) {

			// The local Shift hides the field of the same name. Rows 5 and 6 (debug only) get no
			// offset.
			float Shift = 0;
			if (LoopIndex==0) Shift = GUIShift1;
			if (LoopIndex==1) Shift = GUIShift2;
			if (LoopIndex==2) Shift = GUIShift3;
			if (LoopIndex==3) Shift = GUIShift4;
        	if(LoopIndex==4) Shift = GUIShift5;
			
			Rect r = new Rect(Shift+menubuttonxOffset, Screen.height*0.08f+ menubuttonsize*LoopIndex, menubuttonsize*3,menubuttonsize);	

        	GUI.DrawTexture(r,MenuButtonBackground, ScaleMode.StretchToFill);     

			GUI.Label(new Rect(GUIShift4*2+Screen.width*.6f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+upgradepoints.ToString("F1"));
			GUI.Label(new Rect(GUIShift5*2+Screen.width*.73f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+rank.ToString("F1"));
				
        	if (GUI.Button(r, SettingText[LoopIndex])) {
				
					if (LoopIndex==0) {
						
						// Example cycle from the first-launch value: 10000 → 11000 → 12000 →
						// 13000, which is over 12000 and wraps to 6000, then 7000. Any stored
						// value below 6000 is raised to 6000.
						CloningDistanceTreshold+=1000;						
						if (CloningDistanceTreshold>12000) CloningDistanceTreshold = 6000;
						if (CloningDistanceTreshold<6000) CloningDistanceTreshold = 6000;
						
						PlayerPrefs.SetInt("CloningDistanceTreshold", CloningDistanceTreshold);						
						SettingText[0] =  "View Distance:" + CloningDistanceTreshold + "m";    					

					}
										
					if (LoopIndex==1)  {
						
						// 0 High, 1 Mid, 2 Low, wrapping back to 0 after Low. The choice is saved
						// under "GraphicQualitySetting".
						GraphicQualitySetting++;
						
						 if (GraphicQualitySetting>2) GraphicQualitySetting = 0;
              			
            			if (GraphicQualitySetting == 0) SettingText[1] =  "Graphics Quality: High";   	
						if (GraphicQualitySetting == 1) SettingText[1] =  "Graphics Quality: Mid";     	
						if (GraphicQualitySetting == 2) SettingText[1] =  "Graphics Quality: Low";   			
            							
						PlayerPrefs.SetInt("GraphicQualitySetting",GraphicQualitySetting);

					}
					
					// Starts the cloud compare-and-restore coroutine; its result arrives later as
					// a popup message.
					if (LoopIndex==2) CloudSyncronise();
					
					if (LoopIndex==3) {
						ResetGUIShift();
						GUIID = -1;	
					}   
					
          		}
			
			}    	

	}
	

	/// <summary>
	/// Resets all five technology tiers to 0 in memory and in PlayerPrefs. Spent points are not
	/// refunded.
	/// </summary>
	public void TechUpdate_DatabaseMake() {
		
		PlayerPrefs.SetInt("tech_gen",0);
		PlayerPrefs.SetInt("tech_tat",0);
		PlayerPrefs.SetInt("tech_pow",0);
		PlayerPrefs.SetInt("tech_fle",0);
		PlayerPrefs.SetInt("tech_hab",0);
		
		tech_gen = 0;
		tech_tat = 0;
		tech_pow = 0;
		tech_fle = 0;
		tech_hab = 0;

	}
	
	
	/// <summary>
	/// Writes the five in-memory tier counts to their keys; TechUpdate_LoadDatabase reads them
	/// back.
	/// </summary>
	public void TechUpdate_SetDatabase(){
		
		PlayerPrefs.SetInt("tech_gen",tech_gen);
		PlayerPrefs.SetInt("tech_tat",tech_tat);
		PlayerPrefs.SetInt("tech_pow",tech_pow);
		PlayerPrefs.SetInt("tech_fle",tech_fle);
		PlayerPrefs.SetInt("tech_hab",tech_hab);

	}
	
	public void TechUpdate_LoadDatabase(){
		
		tech_gen = PlayerPrefs.GetInt("tech_gen");
		tech_tat = PlayerPrefs.GetInt("tech_tat");
		tech_pow = PlayerPrefs.GetInt("tech_pow");
		tech_fle = PlayerPrefs.GetInt("tech_fle");
		tech_hab = PlayerPrefs.GetInt("tech_hab");

	}

	
	/// <summary>
	/// Technology tree. Nodes sit in five rows with tiers on even columns and connectors on odd
	/// ones. Buying a node costs 10 points and needs the previous tier in the same row.
	/// </summary>
	public void TechUpdate() {
		GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), background[4],ScaleMode.ScaleAndCrop);  	

     	// Side panel slides down from the top; its offset is doubled, so it travels twice as far.
     	Rect TechUpdate_Screenshot = new Rect(Screen.width*0.6f, -GUIShift3*2,Screen.width*.4f, Screen.height);	
		
		GUI.DrawTexture(TechUpdate_Screenshot, techIcons[18],ScaleMode.StretchToFill);  
		
		GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), MainMenuFrame[0],ScaleMode.StretchToFill);  
	
		GUI.Label(new Rect(GUIShift4*2+Screen.width*.6f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+upgradepoints.ToString("F1"));
		GUI.Label(new Rect(GUIShift5*2+Screen.width*.73f, Screen.height*0.95f,Screen.height*.5f,Screen.height*.2f), ""+rank.ToString("F1"));
	
		//BUTTONS DOWN
		float commandButtonOffset = Screen.height*0.08f;
		
		// The tech screen uses smaller command buttons than the start screen, which sets 0.25.
		ButtonScale = 0.21f;

		Rect StartGame_CommandButton1	 	= new Rect(Screen.width-Screen.height*ButtonScale,-GUIShift5+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
		Rect StartGame_CommandButton2	 	= new Rect(Screen.width-Screen.height*ButtonScale*2,-GUIShift5+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
		Rect StartGame_CommandButton3	 	= new Rect(Screen.width-Screen.height*ButtonScale*3,-GUIShift5+Screen.height-Screen.height*ButtonScale-commandButtonOffset, Screen.height*ButtonScale,Screen.height*ButtonScale);
		
		
		GUI.DrawTexture(StartGame_CommandButton1, StartGame_GuiObjects[4], ScaleMode.StretchToFill);   
		
		GUI.Label(new Rect(Screen.width*0.62f, Screen.height*0.06f-GUIShift3, Screen.width*0.36f, Screen.height*0.15f),   "Technology Upgrade");
		GUI.Label(new Rect(Screen.width*0.62f, Screen.height*0.18f-GUIShift3, Screen.width*0.36f, Screen.height*0.6f),  Description);
	

        // Purchases are written the moment they happen, so going back needs no save.
        if (GUI.Button(StartGame_CommandButton1,"" )) {
			ResetGUIShift();
			GUIID = -1;
		}
		
		// Cell size comes from the width. At 1280 pixels iSize is 98, and rows start 1.1·iSize
		// apart.
		int iSize = Screen.width/13;
        int iY;
		iY =0;
		 
		float iconColumRow0 = Screen.height*0.1f+iSize*0.1f-GUIShift1;
		float iconColumRow1 = Screen.height*0.1f+iSize*1.2f-GUIShift2;
		float iconColumRow2 = Screen.height*0.1f+iSize*2.3f-GUIShift3;
		float iconColumRow3 = Screen.height*0.1f+iSize*3.4f-GUIShift4;
		float iconColumRow5 = Screen.height*0.1f+iSize*4.5f-GUIShift5;

		// Column k starts at x = 0.1·h + k·iSize. Tier icons fill columns 0, 2, 4 and 6, and
		// techIcons[0] connectors fill the odd columns.
		Rect iconGenCell0 = new Rect(Screen.height*0.1f+iSize*0, iconColumRow0,iSize,iSize);
		Rect iconGenCell1 = new Rect(Screen.height*0.1f+iSize*1, iconColumRow0,iSize,iSize);
		Rect iconGenCell2 = new Rect(Screen.height*0.1f+iSize*2, iconColumRow0,iSize,iSize);
		Rect iconGenCell3 = new Rect(Screen.height*0.1f+iSize*3, iconColumRow0,iSize,iSize);
		Rect iconGenCell4 = new Rect(Screen.height*0.1f+iSize*4, iconColumRow0,iSize,iSize);
		Rect iconGenCell5 = new Rect(Screen.height*0.1f+iSize*5, iconColumRow0,iSize,iSize);
		Rect iconGenCell6 = new Rect(Screen.height*0.1f+iSize*6, iconColumRow0,iSize,iSize);

		GUI.DrawTexture(iconGenCell0, techIcons[14]);		
		GUI.DrawTexture(iconGenCell2, techIcons[15]);		
		GUI.DrawTexture(iconGenCell4, techIcons[16]);		
		GUI.DrawTexture(iconGenCell6, techIcons[17]);		
		GUI.DrawTexture(iconGenCell1, techIcons[0]);		
		GUI.DrawTexture(iconGenCell3, techIcons[0]);		
		GUI.DrawTexture(iconGenCell5, techIcons[0]);		
		
		Rect iconTatCell0 = new Rect(Screen.height*0.1f+iSize*0, iconColumRow1,iSize,iSize);
		Rect iconTatCell1 = new Rect(Screen.height*0.1f+iSize*1, iconColumRow1,iSize,iSize);
		Rect iconTatCell2 = new Rect(Screen.height*0.1f+iSize*2, iconColumRow1,iSize,iSize);
		Rect iconTatCell3 = new Rect(Screen.height*0.1f+iSize*3, iconColumRow1,iSize,iSize);
		Rect iconTatCell4 = new Rect(Screen.height*0.1f+iSize*4, iconColumRow1,iSize,iSize);
		GUI.DrawTexture(iconTatCell0, techIcons[2]);		
		GUI.DrawTexture(iconTatCell2, techIcons[3]);		
		GUI.DrawTexture(iconTatCell4, techIcons[4]);		
		GUI.DrawTexture(iconTatCell1, techIcons[0]);		
		GUI.DrawTexture(iconTatCell3, techIcons[0]);		
		
		
		Rect iconPowCell0 = new Rect(Screen.height*0.1f+iSize*0, iconColumRow2,iSize,iSize);
		Rect iconPowCell1 = new Rect(Screen.height*0.1f+iSize*1, iconColumRow2,iSize,iSize);
		Rect iconPowCell2 = new Rect(Screen.height*0.1f+iSize*2, iconColumRow2,iSize,iSize);
		Rect iconPowCell3 = new Rect(Screen.height*0.1f+iSize*3, iconColumRow2,iSize,iSize);
		Rect iconPowCell4 = new Rect(Screen.height*0.1f+iSize*4, iconColumRow2,iSize,iSize);
		Rect iconPowCell5 = new Rect(Screen.height*0.1f+iSize*5, iconColumRow2,iSize,iSize);
		Rect iconPowCell6 = new Rect(Screen.height*0.1f+iSize*6, iconColumRow2,iSize,iSize);
		
		GUI.DrawTexture(iconPowCell0, techIcons[5]);		
		GUI.DrawTexture(iconPowCell2, techIcons[6]);		
		GUI.DrawTexture(iconPowCell4, techIcons[7]);		
		GUI.DrawTexture(iconPowCell1, techIcons[0]);		
		GUI.DrawTexture(iconPowCell3, techIcons[0]);		
		
		Rect iconFleCell0 = new Rect(Screen.height*0.1f+iSize*0, iconColumRow3,iSize,iSize);
		Rect iconFleCell1 = new Rect(Screen.height*0.1f+iSize*1, iconColumRow3,iSize,iSize);
		Rect iconFleCell2 = new Rect(Screen.height*0.1f+iSize*2, iconColumRow3,iSize,iSize);
		Rect iconFleCell3 = new Rect(Screen.height*0.1f+iSize*3, iconColumRow3,iSize,iSize);
		Rect iconFleCell4 = new Rect(Screen.height*0.1f+iSize*4, iconColumRow3,iSize,iSize);
		Rect iconFleCell5 = new Rect(Screen.height*0.1f+iSize*5, iconColumRow3,iSize,iSize);
		Rect iconFleCell6 = new Rect(Screen.height*0.1f+iSize*6, iconColumRow3,iSize,iSize);

		GUI.DrawTexture(iconFleCell0, techIcons[8]);		
		GUI.DrawTexture(iconFleCell2, techIcons[9]);		
		GUI.DrawTexture(iconFleCell4, techIcons[10]);		
		GUI.DrawTexture(iconFleCell6, techIcons[11]);		
		GUI.DrawTexture(iconFleCell1, techIcons[0]);		
		GUI.DrawTexture(iconFleCell3, techIcons[0]);		
		GUI.DrawTexture(iconFleCell5, techIcons[0]);		

		
		Rect iconHabCell0 = new Rect(Screen.height*0.1f+iSize*0, iconColumRow5,iSize,iSize);
		Rect iconHabCell1 = new Rect(Screen.height*0.1f+iSize*1, iconColumRow5,iSize,iSize);
		Rect iconHabCell2 = new Rect(Screen.height*0.1f+iSize*2, iconColumRow5,iSize,iSize);
		GUI.DrawTexture(iconHabCell0, techIcons[12]);		
		GUI.DrawTexture(iconHabCell1, techIcons[0]);		
		GUI.DrawTexture(iconHabCell2, techIcons[13]);		
		
        
        // Node codes: 1–4 generator, 5–7 cannon, 8–10 power plant, 12–15 fleet, 16–17 habitat.
        if (GUI.Button(iconGenCell0,"")) selectedID = 1;       
        if (GUI.Button(iconGenCell2,"")) selectedID = 2;       
        if (GUI.Button(iconGenCell4,"")) selectedID = 3;       
        if (GUI.Button(iconGenCell6,"")) selectedID = 4; 

        if (GUI.Button(iconTatCell0,"")) selectedID = 5;       
        if (GUI.Button(iconTatCell2,"")) selectedID = 6;       
        if (GUI.Button(iconTatCell4,"")) selectedID = 7;       

        if (GUI.Button(iconPowCell0,"")) selectedID = 8;       
        if (GUI.Button(iconPowCell2,"")) selectedID = 9;       
        if (GUI.Button(iconPowCell4,"")) selectedID = 10;       
        
        if (GUI.Button(iconFleCell0,"")) selectedID = 12;       
        if (GUI.Button(iconFleCell2,"")) selectedID = 13;       
        if (GUI.Button(iconFleCell4,"")) selectedID = 14;       
        if (GUI.Button(iconFleCell6,"")) selectedID = 15;       
       
        if (GUI.Button(iconHabCell0,"")) selectedID = 16; 
        if (GUI.Button(iconHabCell2,"")) selectedID = 17;       
        


		// Debug-only reset of the tiers.
		if (DebugVersion) {

			if (GUI.Button(StartGame_CommandButton3,"reset" )) {    
				TechUpdate_DatabaseMake();
			}		    
		}
	

		// The frame uses the rect stored by the switch at the end of the previous pass.
		if ( selectedID!=0) {
		
	        GUI.DrawTexture(selected, techIcons[19],ScaleMode.StretchToFill);
	        
	        
	        // Lite mode draws a disabled buy button with no click handling.
	        if (LiteVersion){
				GUI.DrawTexture(StartGame_CommandButton2, techIcons[20], ScaleMode.StretchToFill);        	
			
			} else{
				GUI.DrawTexture(StartGame_CommandButton2, techIcons[21], ScaleMode.StretchToFill);                    
			
			
		   
		           if (GUI.Button(StartGame_CommandButton2,"" )) {
		        
		        // Each tier requires the one before it. With 25 points and tech_gen 0, choosing
		        // node 2 does nothing and spends nothing, while node 1 sets tech_gen to 1 and
		        // leaves 15 points.
		        if (upgradepoints >= 10) {
					
					//Generator
					if (selectedID == 1)	{if (tech_gen == 0) {tech_gen = 1;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 2)	{if (tech_gen == 1) {tech_gen = 2;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 3)	{if (tech_gen == 2) {tech_gen = 3;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 4)	{if (tech_gen == 3) {tech_gen = 4;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}

					//Gun	
					if (selectedID == 5)	{if (tech_tat == 0) {tech_tat = 1;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 6)	{if (tech_tat == 1) {tech_tat = 2;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 7)	{if (tech_tat == 2) {tech_tat = 3;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					
					//Power
					if (selectedID == 8)	{if (tech_pow == 0) {tech_pow = 1;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 9)	{if (tech_pow == 1) {tech_pow = 2;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 10)	{if (tech_pow == 2) {tech_pow = 3;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					
					//Fleet		
					if (selectedID == 12)	{if (tech_fle == 0) {tech_fle = 1;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 13)	{if (tech_fle == 1) {tech_fle = 2;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 14)	{if (tech_fle == 2) {tech_fle = 3;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 15)	{if (tech_fle == 3) {tech_fle = 4;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
							
					//HabitatID
					if (selectedID == 16)	{if (tech_hab == 0) {tech_hab = 1;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
					if (selectedID == 17)	{if (tech_hab == 1) {tech_hab = 2;upgradepoints-=10; PlayerPrefs.SetFloat("upgradepoints",upgradepoints);}}
		
					// All five tiers are written whether or not a purchase went through.
					TechUpdate_SetDatabase();
		
				} else selectedID =-1;
		
			
		           }
		        
		        }		        
		        
		        
		}

		Rect currentTechicon_Rect = new Rect();
		
		// One highlight per bought tier on the even columns. tech_gen 2 gives iY 0 and 2, covering
		// cells 0 and 2.
		for( iY = 0; iY < tech_gen*2; iY+=2 ) {            
            
            currentTechicon_Rect = new Rect(Screen.height*0.1f+iSize*iY, iconColumRow0,iSize,iSize);                      
            GUI.DrawTexture(currentTechicon_Rect, techIcons[1]);            
        } 
	
		for( iY = 0; iY < tech_tat*2; iY+=2 ) {            
            
            currentTechicon_Rect = new Rect(Screen.height*0.1f+iSize*iY, iconColumRow1,iSize,iSize);                      
            GUI.DrawTexture(currentTechicon_Rect, techIcons[1]);            
        } 


		for( iY = 0; iY < tech_pow*2; iY+=2 ) {            
            
            currentTechicon_Rect = new Rect(Screen.height*0.1f+iSize*iY, iconColumRow2,iSize,iSize);                      
            GUI.DrawTexture(currentTechicon_Rect, techIcons[1]);            
        } 

		for( iY = 0; iY < tech_fle*2; iY+=2 ) {            
            
            currentTechicon_Rect = new Rect(Screen.height*0.1f+iSize*iY, iconColumRow3,iSize,iSize);                      
            GUI.DrawTexture(currentTechicon_Rect, techIcons[1]);            
        } 
		
		for( iY = 0; iY < tech_hab*2; iY+=2 ) {            
            
            currentTechicon_Rect = new Rect(Screen.height*0.1f+iSize*iY, iconColumRow5,iSize,iSize);                      
            GUI.DrawTexture(currentTechicon_Rect, techIcons[1]);            
        } 

		
		// Sets the description and frame rect for the current selection. Both are used on the next
		// pass; the default text covers 0 and 11.
		switch (selectedID) {
			case -1:
					Description  = "You have not enough upgrade point to activate this feature.";
					selected = iconGenCell0;
					break;

			
			//GENERATOR	
			case 1:	
					Description = "Ammunition generator modul. This modul will generate in every 10 sec:\n\n  5 Ammo\n  1 Rocket\n  1 Ion Charge\n\n";		
					selected = iconGenCell0;
					break;

			case 2:	
					Description = "Ammunition generator modul boost. This modul will generate in every 10 sec:\n\n  +5 Ammo\n\n";		
					selected = iconGenCell2;
					break;
			
			case 3:
					Description = "Ammunition generator modul boost. This modul will generate in every 10 sec:\n\n  +3 Rocket\n\n";		
					selected = iconGenCell4;
					break;
			case 4:
					Description = "Ammunition generator modul boost. This modul will generate in every 10 sec:\n\n  +2 Ion Charge\n\n";		
					selected = iconGenCell6;
					break;
					
					
			//GUN
			case 5:	
					Description = "Imperius cannon\n\nThis is a very advanced warfare technology. Once the weapon is fully charged it will automatically fire on your current target.\n\nDamage 20000sp";		
					selected = iconTatCell0;
					break;

			case 6:	
					Description = "Imperius cannon\n\nThis is a damage booster for the Ion beam. The caused damage will be increased. \n\n(Maximal damage is 45000sp)";		
					selected = iconTatCell2;
					break;

			case 7:	
					Description = "Imperius cannon\n\nThis is a damage booster for the Ion beam. The caused damage will be increased. \n\n(Maximal damage is 85000sp)";		
					selected = iconTatCell4;
					break;
					

			//POWER		 
			case 8:
					Description = "Power plant drone health recover ability.\n\nThis upgrade will repair your drone health if you are in a closer range.";		
					selected = iconPowCell0;
					break;

			case 9:
					Description = "Power plant hull upgrade.\n\nThis upgrade will increase the hull structur point.  \n\nThis is an upgrade from 22000sp to 42000sp.";		
					selected = iconPowCell2;
					break;
			case 10:
					Description = "Power plant self repair system.\n\nThis upgrade will add for the power plant a self reapir system and an anti-missile defend system.\n \n\nSelf repairing is a slow process.";		
					selected = iconPowCell4;
					break;
					
			
			//FLEET
			case 12:
					selected = iconFleCell0;
					
					Description ="Drone fleet upgrade 1.\n\nThis upgrade will activate 1 additional fighting drone. \n\nYou can loose the drones affter the first die. The drones will use your cannon ammo.";
					break;
			case 13:
					selected = iconFleCell2;
					
					Description ="Drone fleet upgrade 2.\n\nThis upgrade will activate 2 additional fighting drone. \n\nYou can loose the drones affter the first die. The drones will use your cannon ammo.";
					break;			
					
			case 14:
					selected = iconFleCell4;
					Description ="Drone fleet damage boost.\n\nThis upgrade increase your fleet damage \n\nThis boost will increase your cannon damage as well.";
					break;						

			case 15:
					selected = iconFleCell6;
					Description ="Drone fleet self ammo.\n\nThis upgrade will add to your drones a unique ammo storage. \n\nYour fleet drones will generate automatically their cannon ammo. If they running out from the ammo then you just have to give them some time to be able to reproduce their ammunation.";
					break;			
				
					
			//HABITAT
			case 16:
					selected = iconHabCell0;
					Description = "Respawn point upgrade 1. \n\nThis upgrade will repair your drone and recharge your cannon storage if you fly enough close. \n\n";							
					break;

			case 17:
					selected = iconHabCell2;
					Description = "Respawn point upgrade 2. \n\nThis upgrade will add +2 extra backup drone to your gameplay and recharge your distant radar \n\n";							
					break;
			
		
			
		
			default:
					Description = "Select an item.";
					break;
			}
		
	}

	/// <summary>
	/// Posts a per-game statistics line. The file name starts with "lite_" or "pro_" and ends with
	/// year and day of year.
	/// </summary>
	public void StartGameRegistration() {

		
		string s1 = "";


		if (LiteVersion) s1 = "lite_"+System.DateTime.Now.Year + "_" +System.DateTime.Now.DayOfYear +".xml" ;
		else s1 = "pro_"+System.DateTime.Now.Year + "_" +System.DateTime.Now.DayOfYear +".xml" ;

		// The line starts with '|'. VRMode is a bool and appears as "True" or "False"; kills,
		// level style, rank and FPS are read from PlayerPrefs rather than from the fields.
		string s2 = 
			"|" + 
			VRMode + "|" +	
			PlayerPrefs.GetInt("stat_totalkill") + "|" + 
			stat_totalgamestart + "|" +
			stat_missioncompletted + "|" +
			stat_lastgametime.ToString("F1") + "|" +
			droneID  + "|"  +
			Difficulty  + "|"  +
			PlayerPrefs.GetInt("levelstyle")  + "|"  +
			PlayerPrefs.GetFloat("rank").ToString("F1")  + "|"  +
			PlayerPrefs.GetFloat("FPSStatistic").ToString("F1");	


		// Fire and forget: the coroutine posts the line and does not look at the reply.
		StartCoroutine(PostGameStat(s1,s2));
		
	}
	
	public IEnumerator IsInternetConnection() {
	 
	   // Unique time build                     
	   ptime = "?p=" + Random.Range(111111, 999999);  

	    // The random suffix makes each probe URL differ, so an earlier response is not reused.
	    string internettest = "http://games-host.example/android/gameassets/onlinesettings.xml" + ptime;


	   WWW xml = new WWW(internettest);
	   yield return xml;
	   // Three outcomes. A non-empty reply with no error sets the flag true, any error sets it
	   // false, and an empty reply without an error leaves it as it was.
	   if(xml.isDone && xml.text != "" && xml.error == null) {

			InternetConnection = true;
			print(" Is InternetConnection ");

			
	   }
	   
	   if(!string.IsNullOrEmpty(xml.error) ) {
	   		
			InternetConnection = false;
	        print(" NO InternetConnection ");
        }
	
        // Chained after the probe so the banner fetch sees the result.
        StartCoroutine(getProURLandText());           
	}
	
	/// <summary>
	/// Clears pro_text, then, when online, replaces it with the fetched file body. Lite and full
	/// modes read different files.
	/// </summary>
	public IEnumerator getProURLandText() {
		
		pro_text="";
		
		if (InternetConnection) {

		   // Unique time build                     
		   ptime = "?p=" + Random.Range(111111, 999999);  

		    string drone17_pro_text = "";
		   	if (LiteVersion) drone17_pro_text = "http://games-host.example/android/drone17/drone17_pro_text.xml" + ptime;
		    else drone17_pro_text = "http://games-host.example/android/drone17_pro/drone17_mainmessage_text.xml" + ptime;


		   WWW xml = new WWW(drone17_pro_text);
		   yield return xml;
		   if (xml.isDone) pro_text =xml.text;
		}
	}
	
	/// <summary>
	/// Fetches the upgrade link into prourl when online. Like the banner fetch, it also clears
	/// pro_text.
	/// </summary>
	public IEnumerator getProURL() {
		
		pro_text="";
		
		if (InternetConnection) {

		   // Unique time build                     
		   ptime = "?p=" + Random.Range(111111, 999999);  

		    string drone17_pro_urlfile_url = "";

			 drone17_pro_urlfile_url = "http://games-host.example/android/drone17/drone17_pro_link.xml" + ptime;


		   WWW xml = new WWW(drone17_pro_urlfile_url);
		   yield return xml;
		   if (xml.isDone) prourl =xml.text;
		}
	}	
	
	
	
	
	/// <summary>
	/// Moves every slide-in offset a full screen height off-screen and restarts the timer, so the
	/// next GUIShift calls bring the elements back.
	/// </summary>
	public void ResetGUIShift() {
		
		GUIShift1 = -Screen.height;
		GUIShift2 = -Screen.height;
		GUIShift3 = -Screen.height;
		GUIShift4 = -Screen.height;
		GUIShift5 = -Screen.height;
        GUIShift6 = -Screen.height;
        GUIShift7 = -Screen.height;
		
		GUIShiftTimer=0;
	}
	
	/// <summary>
	/// Eases each offset toward 0 with Lerp factor deltaTime·3, starting offset k after 10·(k−1)
	/// calls. At 60 fps the factor is 0.05, so -720 becomes -684 on the first step.
	/// </summary>
	public void GUIShift() {
		
		float px = 3;
		
		// The timer stops at 302. From 300 on the easing stops, so offsets freeze wherever they
		// are, normally very close to 0.
		if (GUIShiftTimer < 302) GUIShiftTimer ++;
		if (GUIShiftTimer < 300) {
			if (GUIShiftTimer >0) 	GUIShift1 = Mathf.Lerp(GUIShift1, 0, Time.deltaTime * px);				
			if (GUIShiftTimer >10) 	GUIShift2 = Mathf.Lerp(GUIShift2, 0, Time.deltaTime * px);				
			if (GUIShiftTimer >20) 	GUIShift3 = Mathf.Lerp(GUIShift3, 0, Time.deltaTime * px);				
			if (GUIShiftTimer >30) 	GUIShift4 = Mathf.Lerp(GUIShift4, 0, Time.deltaTime * px);				
			if (GUIShiftTimer >40) 	GUIShift5 = Mathf.Lerp(GUIShift5, 0, Time.deltaTime * px);				
			if (GUIShiftTimer >50)  GUIShift6 = Mathf.Lerp(GUIShift6, 0, Time.deltaTime * px);
            if (GUIShiftTimer >60) 	GUIShift7 = Mathf.Lerp(GUIShift7, 0, Time.deltaTime * px);				

		}
		
		
	}
	
	/// <summary>
	/// Drone upgrade screen. It shows seven stat rows for the current drone, weapon slots whose
	/// levels open a detail window, arrows to switch drones, and Back/Confirm buttons. Changes stay
	/// in memory until Confirm saves them.
	/// </summary>
	public void UpgradeGUI() {
		
		// Row height 0.11·h. At h = 720 rows are 79.2 pixels high, and row i starts at 57.6 +
		// 79.2·i.
		float iSize = Screen.height*0.11f;

		float controlButton_hsize = Screen.height*0.15f;
		float iconguioffset = Screen.height*0.08f;	
			
		//BACKGROUND
        GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), background[3],ScaleMode.ScaleAndCrop);  
		
		// Drone picture 1.02·h square, anchored to the bottom-right corner so it slightly
		// overhangs the top.
		float RendertextureScale = Screen.height*1.02f;
		
		GUI.DrawTexture(new Rect(Screen.width-RendertextureScale, Screen.height-RendertextureScale, RendertextureScale,RendertextureScale),background[droneID],ScaleMode.ScaleToFit);  	

		
		GUI.DrawTexture(new Rect(0, 0,Screen.width,Screen.height), MainMenuFrame[1],ScaleMode.StretchToFill);  
		
		GUI.Label(new Rect(GUIShift3+Screen.height*0.08f, Screen.height*0.02f,Screen.width,Screen.height*.2f),  ""+upgradepoints.ToString("F1"));
		
		// Centered on the drone picture at half its size; the lock overlays for the second and
		// third drone use it.
		Rect upgradeButtonDrone = new Rect(-GUIShift3+Screen.width-RendertextureScale+RendertextureScale*0.25f,Screen.height-RendertextureScale+RendertextureScale*0.25f,RendertextureScale*0.5f,RendertextureScale*0.5f);
		
          for (int i=0; i<7; i++) {		

				// Rows 5 and 6 both use GUIShift6, so they arrive together.
				float Shift = 0;
				if (i==0) Shift = GUIShift1;
				if (i==1) Shift = GUIShift2;				
				if (i==2) Shift = GUIShift3;
				if (i==3) Shift = GUIShift4;
				if (i==4) Shift = GUIShift5;
				if (i==5) Shift = GUIShift6;	
				if (i==6) Shift = GUIShift6;	


				// Each row has an icon column, a value label, a level bar that raises the level
				// when tapped, and a small minus button at the bar's end.
				Rect UpdateGUI_Column 			= new Rect(Shift+Screen.width*0.025f, iSize*i+iconguioffset, iSize, iSize);
				Rect UpdateGUI_ParamText		= new Rect(Shift+Screen.width*0.05f+iSize, iSize*i+iconguioffset+iSize*0.5f, iSize*4, iSize*0.5f);
				Rect UpdateGUI_ParamValue		= new Rect(Shift+Screen.width*0.05f+iSize, iSize*i+iconguioffset, iSize*5, iSize*0.5f);
				Rect UpdateGUI_ParamButton		= new Rect(Shift+Screen.width*0.05f+iSize*5, iSize*i+iconguioffset+iSize*0.5f, iSize*0.5f, iSize*0.5f);
                      
				 
                // uicon needs entries 0 to 6 for the rows and entry 8 for the minus button.
                GUI.DrawTexture(UpdateGUI_Column, uicon[i]);
				GUI.DrawTexture(UpdateGUI_ParamButton, uicon[8]);
                      
                Rect  UpdateGUI_CommandNext	    = new Rect(-GUIShift5*2+(Screen.width-RendertextureScale)+RendertextureScale/2+iSize*1, Screen.height-RendertextureScale+RendertextureScale/2- iSize, iSize*2, iSize*2);
                Rect  UpdateGUI_CommandBack	    = new Rect(-GUIShift6*2+(Screen.width-RendertextureScale)+RendertextureScale/2-iSize*3, Screen.height-RendertextureScale+RendertextureScale/2- iSize, iSize*2, iSize*2);
                // The arrows are drawn inside the row loop, so their rects are issued seven times
                // per pass. Only the first of these buttons takes a click, so droneID moves one
                // step.
                if (!WeaponMenu) {
                    if (droneID <2) {if (GUI.Button(UpdateGUI_CommandNext, StartGame_GuiObjects[2])) {
                    	// Writes the "droneID" key for the drone being left before droneID
                    	// changes. SelectDrone only writes values for drones 0 and 1.
                    	SelectDrone();
						droneID++; ResetGUIShift();
						
					}}
                    if (droneID >0) {if (GUI.Button(UpdateGUI_CommandBack, StartGame_GuiObjects[1])) {
                    	SelectDrone();
						droneID--; ResetGUIShift();
					}}
                }
                
                // Shows the values that ParametersCalculations computed on the previous pass.
                GUI.Label(UpdateGUI_ParamValue, ""+droneParamsValues[i]+" "+droneParamsValuesText[i]);

                if (droneID == 0) {	
                    	// psym is indexed by level 0 to 20, so it needs 21 textures.
                    	GUI.DrawTexture(UpdateGUI_ParamText,psym[drone1Params[i]]);
                    
                    if (!WeaponMenu) {
	                    if (GUI.Button(UpdateGUI_ParamText,"")) {
	                        // Raising a level costs one point and stops at 20; the minus button
	                        // refunds one point down to level 0. Both act in memory only until
	                        // Confirm's SaveDatabase, and Back's LoadDatabase undoes them.
	                        if  ((upgradepoints >= 1) && (drone1Params[i]< 20))  {drone1Params[i]++; upgradepoints--;
							audio.PlayOneShot(Sounds_Button1, 0.20F);
							}
	                    }
	                    if (GUI.Button(UpdateGUI_ParamButton,"")) {
	                        if (drone1Params[i]>0) {drone1Params[i]--;
							audio.PlayOneShot(Sounds_Button1, 0.20F);	
							upgradepoints++;}
	                    }
                	}
                }
                    
                if (droneID == 1) {
	                    if (drone1Unloced == 0) GUI.DrawTexture(upgradeButtonDrone, StartGame_GuiObjects[17],ScaleMode.StretchToFill);                       	                
	                    
	                    GUI.DrawTexture(UpdateGUI_ParamText,psym[drone2Params[i]]);
	                    

	                    if (!WeaponMenu) {
		                    if (GUI.Button(UpdateGUI_ParamText,"")) {
		                        if  ((upgradepoints >= 1) && (drone2Params[i]< 20))  {drone2Params[i]++; upgradepoints--; 
								audio.PlayOneShot(Sounds_Button1, 0.20F);}
		                    }
		                    if (GUI.Button(UpdateGUI_ParamButton,"")) {
		                        if (drone2Params[i]>0) {
									upgradepoints++;                                                                
									drone2Params[i]--;
									audio.PlayOneShot(Sounds_Button1, 0.20F);
									
		                        }
		                    }
		                }                
                }
                
                if (droneID == 2) {
                    if (drone2Unloced == 0) GUI.DrawTexture(upgradeButtonDrone, StartGame_GuiObjects[18],ScaleMode.StretchToFill);                                    
                   
                   GUI.DrawTexture(UpdateGUI_ParamText,psym[drone3Params[i]]);
                    
                    if (GUI.Button(UpdateGUI_ParamText,"")) {
		                        if  ((upgradepoints >= 1) && (drone3Params[i]< 20))  {drone3Params[i]++; upgradepoints--;
								audio.PlayOneShot(Sounds_Button1, 0.20F);}
		                    }            
		            if (GUI.Button(UpdateGUI_ParamButton,"")) {
		                        if (drone3Params[i]>0) {
									upgradepoints++;                                                                
									drone3Params[i]--;
									audio.PlayOneShot(Sounds_Button1, 0.20F);
									
		                        }
		            }                
                }                
		
        }
        
        // Weapon slots per drone: drone 0 uses weapons 0 and 3, drone 1 uses 1, 4 and 6, drone 2
        // uses 2, 4, 5, 7 and 8. Drones 1 and 2 share the level of weapon 4.
        if (droneID==0) {
           
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*1,GUIShift1, controlButton_hsize,controlButton_hsize), Weapon[0]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*1,GUIShift1+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[0]]);

	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*1,GUIShift1, controlButton_hsize,controlButton_hsize), "")) {
	                WeaponMenu = true;
	                WeaponID = 0;
	            }
	               
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*2,GUIShift2, controlButton_hsize,controlButton_hsize), Weapon[3]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*2,GUIShift2+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[3]]);
	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*2,GUIShift2, controlButton_hsize,controlButton_hsize), "")) {
	                WeaponMenu = true;
	                WeaponID = 3;
	            }
	    }
	            
        if (droneID==1) {
           
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*1,GUIShift1, controlButton_hsize,controlButton_hsize), Weapon[1]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*1,GUIShift1+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[1]]);
            	if (GUI.Button(new Rect(Screen.width-controlButton_hsize*1,GUIShift1, controlButton_hsize,controlButton_hsize), "")) {
                	WeaponMenu = true;
                	WeaponID = 1;
            }
              
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*2,GUIShift2, controlButton_hsize,controlButton_hsize), Weapon[4]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*2,GUIShift2+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[4]]);
            	if (GUI.Button(new Rect(Screen.width-controlButton_hsize*2,GUIShift2, controlButton_hsize,controlButton_hsize), "")) {
            	    WeaponMenu = true;
        	        WeaponID = 4;
            }
            
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*3,GUIShift3, controlButton_hsize,controlButton_hsize), Weapon[6]);            
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*3,GUIShift3+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[6]]);

            	if (GUI.Button(new Rect(Screen.width-controlButton_hsize*3,GUIShift3, controlButton_hsize,controlButton_hsize), "")) {
                	WeaponMenu = true;
                	WeaponID = 6;
            }
            
        }

        if (droneID==2) {           
               

            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*1,GUIShift1, controlButton_hsize,controlButton_hsize), Weapon[2]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*1,GUIShift1+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[2]]);
	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*1,GUIShift1, controlButton_hsize,controlButton_hsize), "")) {
	                WeaponMenu = true;
	                WeaponID = 2;
	            }
               
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*2,GUIShift2, controlButton_hsize,controlButton_hsize), Weapon[4]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*2,GUIShift2+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[4]]);
	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*2,GUIShift2, controlButton_hsize,controlButton_hsize), "")) {
		                WeaponMenu = true;
		                WeaponID = 4;
		        }
              
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*3,GUIShift3, controlButton_hsize,controlButton_hsize), Weapon[5]);                        
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*3,GUIShift3+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[5]]);
	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*3,GUIShift3, controlButton_hsize,controlButton_hsize), "")) {
	                WeaponMenu = true;
	                WeaponID = 5;
	            }
               
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*4,GUIShift4, controlButton_hsize,controlButton_hsize), Weapon[7]);            
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*4,GUIShift4+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[7]]);
	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*4,GUIShift4, controlButton_hsize,controlButton_hsize), "")) {
	                WeaponMenu = true;
	                WeaponID = 7;
	            }
               
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*5,GUIShift5, controlButton_hsize,controlButton_hsize), Weapon[8]);
            GUI.DrawTexture(new Rect(Screen.width-controlButton_hsize*5,GUIShift5+controlButton_hsize, controlButton_hsize,controlButton_hsize*0.1f), psym[weaponParams[8]]);
	            if (GUI.Button(new Rect(Screen.width-controlButton_hsize*5,GUIShift5, controlButton_hsize,controlButton_hsize), "")) {
	                WeaponMenu = true;
	                WeaponID = 8;
	            }
        }
        
         
        // Weapon detail window for WeaponID, with two upgrade buttons that act the same way, a
        // description and the damage figure.
        if (WeaponMenu) {

            Rect Window = new Rect(Screen.height*0.2f, Screen.height*0.2f, Screen.width-Screen.height*0.4f, Screen.height*0.6f);

            Rect UpdateGUI_Screenshot = new Rect(Screen.height*0.25f, Screen.height*0.25f,  Screen.height*0.4f,Screen.height*0.4f);
            
            Rect ParamButton_SelectedWeapon = new Rect(Screen.height*0.25f, Screen.height*0.25f+Screen.height*0.4f,Screen.height*0.4f,Screen.height*0.08f);
            Rect NextButton_SelectedWeapon = new Rect(Screen.height*0.3f, Screen.height*0.3f+Screen.height*0.3f, Screen.height*0.25f,Screen.height*0.25f);


            GUI.DrawTexture(Window, StartGame_GuiObjects[13],ScaleMode.StretchToFill);   

            GUI.DrawTexture(ParamButton_SelectedWeapon, psym[weaponParams[WeaponID]]);
            GUI.DrawTexture(UpdateGUI_Screenshot,Weapon[WeaponID]);

            
            if (GUI.Button(ParamButton_SelectedWeapon, "+")) {            	
            	// Stats are recalculated before the increment, so the damage shown catches up when
            	// OnGUI recalculates after UpgradeGUI.
            	ParametersCalculations();
                
                if ((weaponParams[WeaponID] < 20) && (upgradepoints >= 1)) {
                
                weaponParams[WeaponID] ++;
                
                upgradepoints -=1;
                
                }
            }
            
            // WeaponDescription, weaponParamsDamageInfo and weaponParamsTimerInfo are indexed by
            // WeaponID 0 to 8.
            GUI.Label(new Rect(Screen.height*0.25f+Screen.height*0.45f, Screen.height*0.25f, Screen.height, Screen.height), "Weapon Type: \n    " + WeaponDescription[WeaponID]  + "\n\nAverage Damage:\n\t" + weaponParamsDamageInfo[WeaponID] + " sp\n\n" +weaponParamsTimerInfo[WeaponID]);

            // Closes the window; the levels keep their in-memory values.
            if (GUI.Button(new Rect(Screen.width-Screen.height*0.45f, Screen.height*0.55f, iSize*2, iSize*2), StartGame_GuiObjects[21])) WeaponMenu= false;
          
            if (GUI.Button(new Rect(Screen.width-Screen.height*0.45f-iSize*2, Screen.height*0.55f, iSize*2, iSize*2), StartGame_GuiObjects[22])) {
            	ParametersCalculations();
                
                if ((weaponParams[WeaponID] < 20) && (upgradepoints >= 1)) {
                
                weaponParams[WeaponID] ++;
                
                upgradepoints -=1;
                
                }
            }
        }
        
        float iSize2 = Screen.height*0.2f;
        // Back: reloading from PlayerPrefs discards every unsaved level change and restores the
        // points spent on them.
        Rect UpdateGUI_CommandBack2 = new Rect(GUIShift6*3+Screen.width-iSize2*2, Screen.height-iSize2,iSize2, iSize2);
        GUI.DrawTexture(UpdateGUI_CommandBack2, StartGame_GuiObjects[4]);
        if (GUI.Button(UpdateGUI_CommandBack2, "")) {    
        	WeaponMenu= false;
			LoadDatabase();
			ResetGUIShift();
			GUIID = -1;
			audio.PlayOneShot(Sounds_Button1, 0.20F);
        }

        Rect UpdateGUI_CommandNext2 = new Rect(GUIShift5*3+Screen.width-iSize2, Screen.height-iSize2,iSize2, iSize2);            	
            
        GUI.DrawTexture(UpdateGUI_CommandNext2, StartGame_GuiObjects[9]);
        // Confirm: writes levels, unlocks, points and start stats, then refreshes the global
        // total.
        if (GUI.Button(UpdateGUI_CommandNext2, "")) {
        	ResetGUIShift();
			SaveDatabase();
            Calculate_global_Upgradepoints();
            audio.PlayOneShot(Sounds_Button1, 0.20F);
			GUIID = -1;
        }
        	  
	}
	

	/// <summary>
	/// Opens the popup whenever SWMessage holds text, and draws the window, title texture and
	/// message each pass until the full-screen button in OnGUI clears it.
	/// </summary>
	public void InterneMessage() {
		
		
		if ((!SWMessage_enabled) && (SWMessage != "")  )   SWMessage_enabled =  true;            	

        if (SWMessage_enabled) {
        
          	Rect SWMessage_Window = new Rect(Screen.width*0.15f, Screen.height*0.3f,Screen.width*0.65f, Screen.height*0.3f);
          	Rect SWMessage_Title = new Rect(Screen.width*0.15f, Screen.height*0.3f,Screen.height*0.3f, Screen.height*0.3f);
          	Rect SWMessage_Text = new Rect(Screen.width*0.325f, Screen.height*0.35f,Screen.width*0.35f, Screen.height*0.3f);
          	
			GUI.DrawTexture(SWMessage_Window, StartGame_GuiObjects[13],ScaleMode.StretchToFill);   
			GUI.DrawTexture(SWMessage_Title, StartGame_GuiObjects[25],ScaleMode.StretchToFill);   
			GUI.Label(SWMessage_Text, SWMessage);
        }

	}
	
	
	/// <summary>
	/// Maps levels to stats: base plus level times step. For drone 0 at health level 10, health =
	/// 3200 + 10·74 = 3940. Weapon damage ignores droneID: gun 0 at level 4 is 50 + 4·5 = 70.
	/// </summary>
	public void ParametersCalculations() {
		
		if (droneID == 0) {		
			health = 3200+drone1Params[0]*74;
			health_regen = drone1Params[1]*5;
			radar_range = 1400+drone1Params[2]*100;
			drone_speed = 800+drone1Params[3]*25;
			gun_storage = 100+drone1Params[4]*8;
			rocket_storage = 60+drone1Params[5]*5;
			electric_storage = 60+drone1Params[6]*5;
		}

		if (droneID == 1) {		
			health = 4500+drone2Params[0]*90;
			health_regen = drone2Params[1]*8;
			radar_range = 1900+drone2Params[2]*150;
			drone_speed = 1000+drone2Params[3]*35;
			gun_storage = 190+drone2Params[4]*10;
			rocket_storage = 80+drone2Params[5]*6;
			electric_storage = 50+drone2Params[6]*10;
		}
		
		if (droneID == 2) {		
			health = 6500+drone3Params[0]*100;
			health_regen = drone3Params[1]*15;
			radar_range = 2500+drone3Params[2]*200;
			drone_speed = 1200+drone3Params[3]*35;
			gun_storage = 250+drone3Params[4]*15;
			rocket_storage = 110+drone3Params[5]*15;
			electric_storage = 150+drone3Params[6]*15;
		}

		Gun_Damage0 = 50 + weaponParams[0]*5;
		Gun_Damage1 = 60 + weaponParams[1]*8;
		Gun_Damage2 = 70 + weaponParams[2]*10;
		
		Rocket_Damage0 = 120+weaponParams[3]*20;
		Rocket_Damage1 = 250+weaponParams[4]*30;
		Rocket_Damage2 = 2000+weaponParams[5]*200;
		
		Laser_Damage0 = 90+weaponParams[6]*15;
		Laser_Damage1 = 150+weaponParams[7]*35;		
		
		Demolisher_Damage = 1500+weaponParams[8]*500;
		
		// The casts truncate, but every stat here is built from whole numbers, so nothing is lost.
		droneParamsValues[0] = (int)health;
		droneParamsValues[1] = (int)health_regen;
		droneParamsValues[2] = (int)radar_range;
		droneParamsValues[3] = (int)drone_speed;
		droneParamsValues[4] = (int)gun_storage;
		droneParamsValues[5] = (int)rocket_storage;
		droneParamsValues[6] = (int)electric_storage;
		
		weaponParamsDamageInfo[0] = Gun_Damage0;
		weaponParamsDamageInfo[1] = Gun_Damage1;
		weaponParamsDamageInfo[2] = Gun_Damage2;
		
		weaponParamsDamageInfo[3] = Rocket_Damage0;
		weaponParamsDamageInfo[4] = Rocket_Damage1;
		weaponParamsDamageInfo[5] = Rocket_Damage2;
		
		weaponParamsDamageInfo[6] = Laser_Damage0;
		weaponParamsDamageInfo[7] = Laser_Damage1;		
		
		weaponParamsDamageInfo[8] = Demolisher_Damage;
	}
	
	public void SetPlayerParamsForStart() {
		
		// Reads the counter from PlayerPrefs, adds one and writes it back, so every call counts as
		// a game start. MakeDatabase and SaveDatabase both call it.
		stat_totalgamestart = PlayerPrefs.GetInt("stat_totalgamestart");
		stat_totalgamestart++;
		PlayerPrefs.SetInt("stat_totalgamestart",stat_totalgamestart);

		ParametersCalculations();
		
		// The game scene's copy of the drone goes under "drone", separate from the menu's
		// "droneID" key.
		PlayerPrefs.SetInt("drone",droneID);
		PlayerPrefs.SetFloat("health",health);
		PlayerPrefs.SetFloat("health_regen",health_regen);
		PlayerPrefs.SetFloat("radar_range",radar_range);
		PlayerPrefs.SetFloat("drone_speed",drone_speed);
		PlayerPrefs.SetFloat("gun_storage",gun_storage);
		PlayerPrefs.SetFloat("rocket_storage",rocket_storage);
		PlayerPrefs.SetFloat("electric_storage",electric_storage);
		

		PlayerPrefs.SetInt("Gun_Damage0",Gun_Damage0);
		PlayerPrefs.SetInt("Gun_Damage1",Gun_Damage1);
		PlayerPrefs.SetInt("Gun_Damage2",Gun_Damage2);
		
		PlayerPrefs.SetInt("Rocket_Damage0",Rocket_Damage0);
		PlayerPrefs.SetInt("Rocket_Damage1",Rocket_Damage1);
		PlayerPrefs.SetInt("Rocket_Damage2",Rocket_Damage2);
		
		PlayerPrefs.SetInt("Laser_Damage0",Laser_Damage0);
		PlayerPrefs.SetInt("Laser_Damage1",Laser_Damage1);
		
		PlayerPrefs.SetInt("Demolisher_Damage",Demolisher_Damage);
        
	}
	
	
	//SAVE SEGMENT
	public void MakeDatabase() {
		
		// Resets drone and weapon progress keys to zero and locks the extra drones. The
		// placeholder stats written below are then overwritten by SetPlayerParamsForStart from the
		// current in-memory arrays, which are not cleared here.
		droneID = 0;
		
		 
		 // Key names are the prefix plus the index, "dr1_0" to "dr1_6" and "weapons_0" to
		 // "weapons_9", the same scheme LoadDatabase reads.
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr1_"+LoopIndex,0);		 
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr2_"+LoopIndex,0);		 
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr3_"+LoopIndex,0);		 
		 for (LoopIndex=0; LoopIndex<10; LoopIndex++) PlayerPrefs.SetInt("weapons_"+LoopIndex,0);
		 
		 PlayerPrefs.SetInt("droneID",0);				
	     PlayerPrefs.SetInt("drone1Unloced",0);				
		 PlayerPrefs.SetInt("drone2Unloced",0);				
		 
		PlayerPrefs.SetFloat("health",2999);
		PlayerPrefs.SetFloat("health_regen",0);
		PlayerPrefs.SetFloat("radar_range",1000);
		PlayerPrefs.SetFloat("drone_speed",10000);
		PlayerPrefs.SetFloat("gun_storage",33);
		PlayerPrefs.SetFloat("rocket_storage",33);
		PlayerPrefs.SetFloat("electric_storage",33);
		
		SetPlayerParamsForStart();
		TechUpdate_DatabaseMake();
		
	}
	
	public void SaveDatabase() {
		
		// Saves the current levels, unlocks, points and drone. It begins by writing start stats,
		// which also adds one game start.
		SetPlayerParamsForStart();
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr1_"+LoopIndex,drone1Params[LoopIndex]);		 
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr2_"+LoopIndex,drone2Params[LoopIndex]);		 
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr3_"+LoopIndex,drone3Params[LoopIndex]);		 
		 for (LoopIndex=0; LoopIndex<10; LoopIndex++) PlayerPrefs.SetInt("weapons_"+LoopIndex,weaponParams[LoopIndex]);
		 
		 PlayerPrefs.SetInt("drone1Unloced",drone1Unloced);				
		 PlayerPrefs.SetInt("drone2Unloced",drone2Unloced);				
		 PlayerPrefs.SetFloat("upgradepoints",upgradepoints);
		 
		 PlayerPrefs.SetInt("droneID",droneID);				
        	 
	}

	public void LoadDatabase() {
		
		 // Mirror of SaveDatabase. Missing keys read as 0, so a first launch starts with zero
		 // levels, zero points and drone 0.
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) drone1Params[LoopIndex] = PlayerPrefs.GetInt("dr1_"+LoopIndex);		 
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) drone2Params[LoopIndex] = PlayerPrefs.GetInt("dr2_"+LoopIndex);		 
		 for (LoopIndex=0; LoopIndex<7; LoopIndex++) drone3Params[LoopIndex] = PlayerPrefs.GetInt("dr3_"+LoopIndex);		 
		 for (LoopIndex=0; LoopIndex<10; LoopIndex++) weaponParams[LoopIndex] = PlayerPrefs.GetInt("weapons_"+LoopIndex);
		 
		drone1Unloced = PlayerPrefs.GetInt("drone1Unloced");				
		drone2Unloced = PlayerPrefs.GetInt("drone2Unloced");				
		upgradepoints = PlayerPrefs.GetFloat("upgradepoints");
		
		droneID = PlayerPrefs.GetInt("droneID");	        	
	} 

	
	public void SelectDrone() {
		// Writes the "droneID" key for drone 0 and for drone 1. A locked drone 1 is stored as
		// drone 0, and droneID 2 writes nothing.
		if (droneID == 0) PlayerPrefs.SetInt("droneID",0); 
		if ((droneID == 1) &&  (drone1Unloced==1))  PlayerPrefs.SetInt("droneID",1); 
		if ((droneID == 1) &&  (drone1Unloced==0))  PlayerPrefs.SetInt("droneID",0); 	
	}
	
	//CLOUD

	public void CloudSyncronise() {		
		
		// The sync runs as a coroutine because it waits for a web request.
		StartCoroutine(LoadUserDB());
	}

	public void SaveOnlineDatabase() {
		// Reloads progress first so the uploaded totals match what is stored, not unsaved changes
		// on screen.
		LoadDatabase();
		Calculate_global_Upgradepoints();
		stat_totalkill = PlayerPrefs.GetInt("stat_totalkill");
		stat_totalgamestart= PlayerPrefs.GetInt("stat_totalgamestart");
		stat_missioncompletted= PlayerPrefs.GetInt("stat_missioncompletted");
		stat_totalgametime= PlayerPrefs.GetFloat("stat_totalgametime");
		
		

		// Comma-separated record: global points, rank, kills, game starts, missions completed,
		// game time. Floats are written with no decimals so LoadUserDB can read them back with
		// int.Parse.
		string s2 = "" +
			global_upgradepoints.ToString("F0") + "," + 	
			rank.ToString("F0") + "," +
			stat_totalkill + "," +
			stat_totalgamestart + "," +
			stat_missioncompletted + "," +
			stat_totalgametime.ToString("F0");

		// Stored under the device identifier, so the record can only be found again from the same
		// device.
		StartCoroutine(SaveUserDB(SystemInfo.deviceUniqueIdentifier,s2));
	
	}

	public void Calculate_global_Upgradepoints() {
        	
		// Total ever earned = unspent points + 10 per technology tier + every invested level. For
		// example, 5 unspent, tech_gen 2 and three drone levels give 5 + 20 + 3 = 28.
		global_upgradepoints = 0;
		global_upgradepoints += upgradepoints;
		
		tech_gen = PlayerPrefs.GetInt("tech_gen");
		tech_tat = PlayerPrefs.GetInt("tech_tat");
		tech_pow = PlayerPrefs.GetInt("tech_pow");
		tech_fle = PlayerPrefs.GetInt("tech_fle");
		tech_hab = PlayerPrefs.GetInt("tech_hab");
		
		// The tiers are reloaded from PlayerPrefs first, so the sum uses stored tiers.
		int techpoints = (tech_gen + tech_tat + tech_pow + tech_fle + tech_hab) * 10;
		
		global_upgradepoints += techpoints;
		
		
			 for (LoopIndex=0; LoopIndex<7; LoopIndex++) global_upgradepoints += drone1Params[LoopIndex];		 
			 for (LoopIndex=0; LoopIndex<7; LoopIndex++) global_upgradepoints += drone2Params[LoopIndex];		 
			 for (LoopIndex=0; LoopIndex<7; LoopIndex++) global_upgradepoints += drone3Params[LoopIndex];		 
			 for (LoopIndex=0; LoopIndex<10; LoopIndex++) global_upgradepoints += weaponParams[LoopIndex];
        

		PlayerPrefs.SetFloat("global_upgradepoints",global_upgradepoints);	
	}

    /// <summary>
    /// Same GET upload shape as the statistics posts, sent to the user-record path; the reply is
    /// not read.
    /// </summary>
    public IEnumerator SaveUserDB(string s1,string s2) {
        string PHP_File_Link ="";
		PHP_File_Link = "http://games-host.example/android/drone17_users/write.php";						

		string postURL = PHP_File_Link + "?&s1=" + WWW.EscapeURL(s1)+"&s2="+WWW.EscapeURL(s2);

		WWW www = new WWW(postURL);
		yield return www;
    } 
  

/// <summary>
/// Downloads this device's cloud record and compares it with local progress. It restores from the
/// cloud only if both rank and global points are higher there; otherwise it uploads local progress.
/// </summary>
public IEnumerator LoadUserDB() {
        
		Cloud_notFound = false;
		Cloud_global_upgradepoints = 0;
		Cloud_rank = 0;

		string Cloud_UserLink = "";

		Cloud_UserLink = "http://games-host.example/android/drone17_users/" + SystemInfo.deviceUniqueIdentifier;
		
		// Replaced by the Split result when a record arrives; until then it holds six empty slots.
		strArr = new string[6];
		
		
		
		//TO UPDATE UPGRADE POINT
		WWW www = new WWW(Cloud_UserLink);
		yield return www;

		// On a request error it uploads local progress if the probe found a connection, and
		// otherwise queues the no-connection message. Parsing below still runs on whatever text
		// came back.
		if (!string.IsNullOrEmpty(www.error))
		{
			if (InternetConnection) SaveOnlineDatabase();
			else {
				Cloud_global_upgradepoints = 0;
				Cloud_rank = 0;											
				SWMessage = "No internet connection. \n\nFor the cloud synchronization you need an internet connection.\n";  
			}
		}
		
		Cloud_notFound = false;		
		string CloudDB = "";

		CloudDB = www.text;
		
		// An empty reply skips both restore and upload.
		if (CloudDB != "") {
			
			
			// ","[0] is the char ',' that Split takes. int.Parse throws on a non-numeric field,
			// and that exception ends the coroutine.
			strArr = CloudDB.Split(","[0]);
			
			Cloud_global_upgradepoints = int.Parse(strArr[0]);
			Cloud_rank = int.Parse(strArr[1]);
			
			print("Cloud_global_upgradepoints="+Cloud_global_upgradepoints);
			print("Cloud_rank="+Cloud_rank);
						
			Calculate_global_Upgradepoints();
			// Both values must be strictly higher. A cloud rank of 40 against a local 30 with
			// equal points leaves local data and uploads it instead.
			if ((Cloud_rank > rank) && (Cloud_global_upgradepoints > global_upgradepoints)) {				
				
				//RESET
				
				MakeDatabase();
				 // MakeDatabase has already zeroed these keys and tiers; they are zeroed again
				 // before the cloud values are applied.
				 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr1_"+LoopIndex,0);		 
				 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr2_"+LoopIndex,0);		 
				 for (LoopIndex=0; LoopIndex<7; LoopIndex++) PlayerPrefs.SetInt("dr3_"+LoopIndex,0);		 
				 for (LoopIndex=0; LoopIndex<10; LoopIndex++) PlayerPrefs.SetInt("weapons_"+LoopIndex,0);
				 
				rank = Cloud_rank;
				// The whole cloud total becomes unspent points, so every level and tier must be
				// bought again, as the message below says.
				upgradepoints = Cloud_global_upgradepoints;				
				PlayerPrefs.SetFloat("upgradepoints",upgradepoints);
				PlayerPrefs.SetFloat("rank",rank);
			
				stat_totalkill = int.Parse(strArr[2]);
				PlayerPrefs.SetInt("stat_totalkill",stat_totalkill);

				stat_totalgamestart = int.Parse(strArr[3]);
				PlayerPrefs.SetInt("stat_totalgamestart",stat_totalgamestart);
			
				stat_missioncompletted = int.Parse(strArr[4]);
				PlayerPrefs.SetInt("stat_missioncompletted",stat_missioncompletted);
			
				// Game time is parsed as an int to match the "F0" format it was saved with.
				stat_totalgametime = int.Parse(strArr[5]);
				PlayerPrefs.SetFloat("stat_totalgametime",stat_totalgametime);
				// Pulls the zeroed arrays and the restored points back into memory so the screens
				// show the recovered state.
				LoadDatabase();
		
				SWMessage= "Your game state is recovered from the game cloud. \n\nYou have now " + upgradepoints + " upgrade point and your rank level is set to "+ rank+".\n You have to upgrade your drones and weapons again.";			
			
			} else {
				// Local progress is at least as far along in one of the two values, so it is
				// uploaded, and the message shows the device identifier used as the record key.
				if (InternetConnection) {
                    SaveOnlineDatabase();
					SWMessage= "Your game state is saved to the game cloud. \nThe cloud backup works just on the same Phone/Tablet.\nCloud ID:\n"+SystemInfo.deviceUniqueIdentifier;			

				} else SWMessage = "No internet connection is avaiable to preform this action.";
			}
		}


		
	}


}
