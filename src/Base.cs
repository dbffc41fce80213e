/*
 * Acts as the persistent hub of the game. It keeps the hero, cameras, menus and music alive across
 * scene loads, and counts real seconds in secondsNow, which keeps running while time is paused.
 * Four endless coroutines read secondsNow and the hero's free flags every frame to write countdown
 * texts. StartGame checks lives and unlocked levels, then pauses time, hides the hero and loads
 * the "Level" scene asynchronously. The rest shows popups by ePopUp id, applies settings sliders,
 * formats times, and restores daily state in ResetDay.
 */
using UnityEngine;
using System.Collections;

public class Base : MonoBehaviour
{
		public GameObject Joystick;
		public GameObject JoystickDrop;
		public GameObject VolumeBackSlider;
		public GameObject VolumeEffectsSlide;
		public GameObject ZoomSlider;
		public GameObject cameraDynamic;
		public GameObject GUISplashScreens;
		public GameObject GUIMainMenu;
		public GameObject UICoins;
		public GameObject UISurs;
		public GameObject LivesMenu;
		public GameObject LivesTimer;
		public GameObject LivesTimerMenu;

		public GameObject FreeRedPotionTimer;
		public GameObject FreeChestTimer;
		public GameObject FreeLivesTimer;

		public GameObject VolumeEffectsSlider;
		public GameObject backgroundBanner;
		public GameObject popUp;
		public GameObject popUpMenu;
		public GameObject popUpLang;

		public string currentDate;
		public static bool isLoadedLevel;
		public static bool isLoadedBossLevel;
		public static bool startedGame = false;
		public static bool startedPause;
		public float secondsNow;

		public int idLevel;
		/// <summary>
		/// 24 × 60 × 60. The daily lives reset and the free-item countdowns are measured against
		/// it.
		/// </summary>
		private const int SECONDS_IN_DAY = 86400;
		public enum ePopUp
		{
				FreeRed,
				FreeChest,
				FreeLives,
				FreeLivesQuestion,
				Languages}
		;

		public string FileName = "korsour.kor";
		public Sprite SHealth;
		public Sprite SNotHealth;
		public Animator HeroAnimator;

		public string[] Goals;

		public int popUpId = -1;
		static int _activeLevels;

		public static Base Instance { get; private set; }

		public static int ActiveLevels {
				get {
						return _activeLevels;
				}
				// Every assignment calls Files.SaveValueIni for activeLevels, even if the value is
				// unchanged. Reads through the getter save nothing.
				set {
						_activeLevels = value;
						Files.SaveValueIni (Files.SaveField.activeLevels);
				}
		}

		void Awake ()
		{
				// The first Base to wake becomes Instance. Later ones leave it unchanged and are
				// not destroyed.
				if (!Instance) {
						Instance = this;
				}
		}

		void Start ()
		{
				// These objects survive the "Level" scene loads started by StartGame.
				DontDestroyOnLoad (gameObject);
				DontDestroyOnLoad (Hero.CurrentHero.gameObject);
				DontDestroyOnLoad (GameObject.Find ("MainCamera"));
				DontDestroyOnLoad (UI.Instance.menus [(int)UI.Menu.GUI]);
				DontDestroyOnLoad (GUIMainMenu);
				DontDestroyOnLoad (cameraDynamic);
				DontDestroyOnLoad (GameObject.Find ("Music"));
				DontDestroyOnLoad (GameObject.Find ("NinjaPoint"));
				// The game opens paused on the Home menu. The countdowns still move because
				// secondsNow uses unscaled time.
				Time.timeScale = 0;
				UI.Instance.ShowMenu (UI.Menu.Home);
				CheckDayForLives ();

				StartCoroutine (CorUpdateLivesTimers ());
				StartCoroutine (CorCheckRedTimer ());
				StartCoroutine (CorCheckChestTimer ());
				StartCoroutine (CorCheckLivesTimer ());

		}

		void Update ()
		{

				if (Input.GetKey (KeyCode.Escape)) {
						UI.Instance.ShowMenu (UI.Menu.Pause);
				}

				// Unscaled time keeps the day count running while timeScale is 0.
				secondsNow += Time.unscaledDeltaTime; 
				// startedPause follows timeScale only at exactly 1 or 0. Any other scale leaves it
				// as it was.
				if (Time.timeScale == 1 && startedPause)
						startedPause = false;
				if (Time.timeScale == 0 && startedPause == false)
						startedPause = true;

		}

		private void CheckDayForLives ()
		{
				// Runs once, from Start. It needs a full day of counted seconds and limited lives,
				// then resets lives and restarts the count.
				if (secondsNow >= SECONDS_IN_DAY && !Hero.CurrentHero.Info.livesUnlim) {
						Hero.CurrentHero.SetLives (Constants.DEFAULT_HERO_LIVES);		
						secondsNow = 0;
						// Calling MoveNext directly runs Web.Start only up to its first yield.
						GetComponent<Web> ().Start ().MoveNext ();

				}

		}

		IEnumerator CorUpdateLivesTimers ()
		{
				while (true) {
						// Remaining restore time is the restore constant minus the seconds since
						// lives reached zero, truncated to int. For example, with a constant of
						// 3600, secondsNow 1000 and timeWhenLivesNull 400, this gives 3000, shown
						// as "(0:50:00)".
						if (!Hero.CurrentHero.Info.livesUnlim) {
								//Lives timer
								LivesTimer.GetComponent<UnityEngine.UI.Text> ().text = "(" + SecondsToTime ((int)(Constants.TIME_TO_RESTORE_LIVES - (secondsNow - Hero.CurrentHero.timeWhenLivesNull))) + ")";
								LivesTimerMenu.GetComponent<UnityEngine.UI.Text> ().text = "(" + SecondsToTime ((int)(Constants.TIME_TO_RESTORE_LIVES - (secondsNow - Hero.CurrentHero.timeWhenLivesNull))) + ")";
						}
						yield return null;
				}
		}

		IEnumerator CorCheckRedTimer ()
		{
				while (true) {
						if (!Hero.CurrentHero.isFreeRedPotion) {
								// The time left until the day ends: with secondsNow 82800.5 this
								// is 86400 − 82800 = 3600, shown as "(1:00:00)".
								FreeRedPotionTimer.GetComponent<UnityEngine.UI.Text> ().text = "(" + SecondsToTime (SECONDS_IN_DAY - (int)secondsNow) + ")";		
						}
						yield return null;
				}		
		}

		IEnumerator CorCheckChestTimer ()
		{
				while (true) {
						if (!Hero.CurrentHero.isFreeGemChest) {
								FreeChestTimer.GetComponent<UnityEngine.UI.Text> ().text = "(" + SecondsToTime (SECONDS_IN_DAY - (int)secondsNow) + ")";
						}
						yield return null;
				}		
		}

		IEnumerator CorCheckLivesTimer ()
		{
				while (true) {
						if (!Hero.CurrentHero.isFreeLives) {
								//Lives timer
								FreeLivesTimer.GetComponent<UnityEngine.UI.Text> ().text = "(" + SecondsToTime (SECONDS_IN_DAY - (int)secondsNow) + ")";
						}
						yield return null;
				}		
		}


		public void Spawn ()
		{
		}

		public void StartGame (int id)
		{

				// The free-lives offer is checked first. With no lives and no offer, the next
				// check returns silently. Unlimited lives skip both checks.
				if (Hero.CurrentHero.Info.Lives <= 0 && Hero.CurrentHero.isFreeLives && !Hero.CurrentHero.Info.livesUnlim) {
						PopUpShow ((int)Base.ePopUp.FreeLivesQuestion);
						return;
				}

				if (Hero.CurrentHero.Info.Lives <= 0 && !Hero.CurrentHero.Info.livesUnlim) {
						return;				
				}

				// An id above ActiveLevels is ignored. With ActiveLevels 3, ids 0 to 3 start.
				if (ActiveLevels < id) {
						return;
				}

				Debug.Log ("Start game: " + id);
				UI.Instance.ShowMenu (UI.Menu.HIDE_ALL);

				ShowLoadScreen ();

				Hero.CurrentHero.SetHealth (Hero.CurrentHero.Info.HealthMax);

				idLevel = id;
				startedGame = true;
				// Level 0 leaves isLoadedLevel unchanged.
				if (id != 0) {
						isLoadedLevel = true;
				}
				Hero.CurrentHero.SetMoneyBuf (0);
				// Time stays at 0 and the hero stays inactive while the scene loads. This method
				// does not restore either one.
				Time.timeScale = 0;
				Hero.CurrentHero.gameObject.SetActive (false);
				UI.Instance.ShowMenu (UI.Menu.GUI);
				// The text key is Goal<id>, and the GUI menu must have a child named Goal.
				UI.Instance.menus [(int)UI.Menu.GUI].transform.Find ("Goal").GetComponent<UnityEngine.UI.Text> ().text = Properties.GetText ("Goal" + id);
				HeroAnimator.SetBool ("hit", true);
				// The scene name is built from the id, so id 2 loads "Level2".
				UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("Level" + id);
				cameraDynamic.GetComponent<CameraDynamic> ().ZoomFromPlayer (cameraDynamic.GetComponent<CameraDynamic> ().orthographicSize);

		}

		public void Exit ()
		{

				Application.Quit ();

		}

		/// <summary>
		/// The id is an ePopUp value cast to int.
		/// </summary>
		public void PopUpShow (int id)
		{
				// Languages only activates popUpLang. Its switch case creates no Popup.
				if (id == (int)Base.ePopUp.Languages)
						popUpLang.SetActive (true);
				// popUpId keeps the last shown id after the popup closes.
				popUpId = id;
				switch (popUpId) {
				case (int)ePopUp.FreeRed:
						Popup.CreatePopup ("Congratulations! You get Red Potion for free! Come again tomorrow", "Ok", null, string.Empty, null);
						break;
				case (int)ePopUp.FreeChest:
						Popup.CreatePopup ("Congratulations! You get 30 coins! Come again tomorrow", "Ok", null, string.Empty, null);
						break;
				case (int)ePopUp.FreeLives:
						Popup.CreatePopup ("Congratulations! You get 5 Lives for free!", "Ok", null, string.Empty, null);
						break;
				case (int)ePopUp.FreeLivesQuestion:
						// Watching goes through Shop.ShowAdForFree with AdManager.eFree.Lives;
						// Cancel has no action attached.
						Popup.CreatePopup ("Do you want to watch a short video to restore your 5 lives for free or wait 1 hour?", "Watch video", delegate {
								Shop.Instance.ShowAdForFree ((int)AdManager.eFree.Lives);
						}, "Cancel", null);
						break;
				case (int)ePopUp.Languages:
						break;
				}
		}


		public static GameObject[] FindGameObjectsByName (string name)
		{
				// Scans every loaded GameObject on each call, inactive ones included, so hidden
				// texts are found too.
				return System.Array.FindAll (Object.FindObjectsOfType (typeof(GameObject), true) as GameObject[], p => p.name == name);
		}
		
		public static T[] FindComponentsByName<T>(string name)
		{
				GameObject[] objs = FindGameObjectsByName (name);
				// The result has the same length and order as the found objects. An entry is null
				// where that object has no T component.
				T[] components = new T[objs.Length];
				
				for (int i = 0; i < objs.Length; i++)
				{
						components[i] = objs[i].GetComponent<T>();
				}
				
				return components;
		}


		public void GetResourcesTest ()
		{
				Hero.CurrentHero.AddMoney (1000, 2);
				Hero.CurrentHero.SetLives (Constants.DEFAULT_HERO_LIVES);
		}

		public void SetJoystick (int type)
		{
				// 0 keeps a fixed base, 1 snaps the base to the finger, and 2 snaps and moves the
				// base. Any other value leaves the joystick unchanged, but the dropdown still
				// receives it.
				switch (type) {
				case 0:
						Joystick.GetComponent<CnControls.SimpleJoystick> ().MoveBase = false;
						Joystick.GetComponent<CnControls.SimpleJoystick> ().SnapsToFinger = false;
						break;
				case 1:
						Joystick.GetComponent<CnControls.SimpleJoystick> ().MoveBase = false;
						Joystick.GetComponent<CnControls.SimpleJoystick> ().SnapsToFinger = true;
						break;
				case 2:
						Joystick.GetComponent<CnControls.SimpleJoystick> ().MoveBase = true;
						Joystick.GetComponent<CnControls.SimpleJoystick> ().SnapsToFinger = true;
						break;																
				}
				JoystickDrop.GetComponent<UnityEngine.UI.Dropdown> ().value = type;
		}

		public void SetVolumeBack (int value)
		{
				VolumeBackSlider.GetComponent<UnityEngine.UI.Slider> ().value = value;
				// The 0–100 slider scale maps to 0–1 by float division, so 75 becomes 0.75.
				Music.Instance.SetVolumeBack (value / 100.0f);
		}

		public void SetVolumeEffects (int value)
		{
				VolumeEffectsSlider.GetComponent<UnityEngine.UI.Slider> ().value = value;
				Music.Instance.SetVolumeEffects (value / 100.0f);
		}	

		public void SetZoom (int type)
		{
				// The camera object is activated before the slider and the zoom type are set to
				// the same value.
				cameraDynamic.SetActive (true);
				Instance.ZoomSlider.GetComponent<UnityEngine.UI.Slider> ().value = type;
				cameraDynamic.GetComponent<CameraDynamic> ().ChangeZoomType (type);	
		}

		public void ShowLoadScreen ()
		{
				// The load screen is simply backgroundBanner being visible.
				backgroundBanner.SetActive (true);
		}

		public void HideLoadScreen ()
		{
				backgroundBanner.SetActive (false);
		}

		public string SecondsToTime (int seconds)
		{
				// Hours are left unpadded, while minutes and seconds are padded to two digits. For
				// example, 3725 gives 1 hour, 2 minutes and 5 seconds, written "1:02:05".
				int hours = seconds / 3600;
				seconds -= hours * 3600;
				int minutes = seconds / 60;			
				string stringMin;
				if (minutes < 10)
						stringMin = "0" + minutes.ToString ();
				else
						stringMin = minutes.ToString ();				
				seconds -= minutes * 60;
				string stringSec;
				if (seconds < 10)
						stringSec = "0" + seconds.ToString ();
				else
						stringSec = seconds.ToString ();
				
				return hours.ToString () + ':' + stringMin + ':' + stringSec;
		}

		public int TimeToSeconds (string time)
		{
				// Reads fixed positions, so it needs two-digit hours in HH:MM:SS form. For
				// example, "01:02:05" gives 3600 + 120 + 5 = 3725.
				return int.Parse (time.Substring (0, 2)) * 3600 + int.Parse (time.Substring (3, 2)) * 60 + int.Parse (time.Substring (6, 2));
		}


		/// <summary>
		/// Restores daily state: 5 lives, full health and all three free items, with their shop
		/// buttons re-enabled and their timers hidden.
		/// </summary>
		public void ResetDay ()
		{
				Hero.CurrentHero.SetLives (Constants.DEFAULT_HERO_LIVES);
				Hero.CurrentHero.SetHealth (Hero.CurrentHero.Info.HealthMax);
				Hero.CurrentHero.isFreeRedPotion = true;
				Hero.CurrentHero.isFreeGemChest = true;
				Hero.CurrentHero.isFreeLives = true;
				Files.SaveValueIni (Files.SaveField.isFreeRedPotion);
				Files.SaveValueIni (Files.SaveField.isFreeGemChest);
				Files.SaveValueIni (Files.SaveField.isFreeLives);
				// The shop buttons are reached through the Shop component on the UI Shop menu.
				UI.Instance.menus [(int)UI.Menu.Shop].GetComponent<Shop> ().buttonFreeRed.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				UI.Instance.menus [(int)UI.Menu.Shop].GetComponent<Shop> ().buttonFreeChest.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				UI.Instance.menus [(int)UI.Menu.Shop].GetComponent<Shop> ().buttonFreeLives.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				FreeRedPotionTimer.SetActive (false);
				FreeChestTimer.SetActive (false);
				FreeLivesTimer.SetActive (false);
	
		}






}
