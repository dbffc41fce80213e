/*
 * Shows Unity Ads videos and pays out a free reward when one is watched to the end. ShowAd stores
 * the chosen item in the shared static currentItem, then shows the placement only if it is ready.
 * AdCallbackHandler reads currentItem when the ad ends. On Finished it grants that item, turns off
 * its shop button, clears and saves its free flag, shows its timer and opens the matching popup.
 * Only one pending reward is tracked at a time.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class AdManager : MonoBehaviour
{
		[SerializeField]
		string androidGameId = "YOUR_ANDROID_GAME_ID";

		[SerializeField]
		string iosGameId = "YOUR_IOS_GAME_ID";

		public static AdManager Instance{ get; private set; }

		/// <summary>
		/// -1 means no item has been chosen. It is an eFree value cast to int.
		/// </summary>
		static int currentItem = -1;

		public enum eFree
		{
				Red,
				ChestGem,
				Lives
		}

		void Awake ()
		{
				if (!Instance) {
						Instance = this;
				}
				// The iPhone player uses iosGameId and every other platform uses androidGameId.
				// The false argument turns test mode off.
				Advertisement.Initialize (Application.platform == RuntimePlatform.IPhonePlayer ? iosGameId : androidGameId, false);
		}

		public static void ShowAd (int item, string placementId = "rewardedVideo")
		{
				currentItem = item;
				// An empty placement is passed on as null.
				if (string.Equals (placementId, string.Empty)) {
						placementId = null;
				}

				// If the placement is not ready, nothing is shown and no callback runs, but
				// currentItem still holds the new item.
				if (Advertisement.IsReady (placementId)) {
						var options = new ShowOptions{ resultCallback = AdCallbackHandler };
						Advertisement.Show (placementId, options);
				}
		}


		static void AdCallbackHandler (ShowResult result)
		{ 
				switch (result) {
				case ShowResult.Finished:
						switch (currentItem) {
						case (int)eFree.Red:
								// The reward itself depends on the flag still being set. The
								// button, flag, save, timer and popup steps run either way.
								if (Hero.CurrentHero.isFreeRedPotion)
										Inventory.Instance [Item.Type.Red].AddAmount (1);
								Shop.Instance.buttonFreeRed.GetComponent<UnityEngine.UI.Button> ().interactable = false;
								Hero.CurrentHero.isFreeRedPotion = false;
								Files.SaveValueIni (Files.SaveField.isFreeRedPotion);
								Base.Instance.FreeRedPotionTimer.SetActive (true);
								Base.Instance.PopUpShow ((int)Base.ePopUp.FreeRed);
								Debug.Log ("Ad Finished. Rewarding player with RedPotion");
								break;
			
						case (int)eFree.ChestGem:
								if (Hero.CurrentHero.isFreeGemChest)
										Hero.CurrentHero.AddMoney (Constants.CHEST_GEMS, 2);
								Shop.Instance.buttonFreeChest.GetComponent<UnityEngine.UI.Button> ().interactable = false;
								Hero.CurrentHero.isFreeGemChest = false;
								Files.SaveValueIni (Files.SaveField.isFreeGemChest);
								Base.Instance.FreeChestTimer.SetActive (true);
								Base.Instance.PopUpShow ((int)Base.ePopUp.FreeChest);
								Debug.Log ("Ad Finished. Rewarding player with ChestGem");
								break;

						case (int)eFree.Lives:
								if (Hero.CurrentHero.isFreeLives) {
										Hero.CurrentHero.AddLives (Constants.FREE_REWARD_LIVES);
								}
								Shop.Instance.buttonFreeLives.GetComponent<UnityEngine.UI.Button> ().interactable = false;
								Hero.CurrentHero.isFreeLives = false;
								Files.SaveValueIni (Files.SaveField.isFreeLives);
								Base.Instance.FreeLivesTimer.SetActive (true);
								Base.Instance.PopUpShow ((int)Base.ePopUp.FreeLives);
								Debug.Log ("Ad Finished. Rewarding player with Lives");
								break;
						}						
						break;
		
				// Skipped and Failed only log, so no reward is given and every free flag stays as
				// it was.
				case ShowResult.Skipped:
						Debug.Log ("Ad skipped. Son, I am dissapointed in you");
						break;
		
				case ShowResult.Failed:
						Debug.Log ("I swear this has never happened to me before");
						break;
				}
		}

		static IEnumerator WaitForAd ()
		{
				float currentTimeScale = Time.timeScale;
				Time.timeScale = 0f;
		
				yield return null;
		
				Debug.Log ("Advertisement.isShowing " + Advertisement.isShowing);
		
				while (Advertisement.isShowing)
						yield return null;

				Time.timeScale = currentTimeScale;
		
				Debug.Log ("Finish of ad");
		}
}
