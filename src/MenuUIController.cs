/*
 * Drives the home menu scene. On start it loads the diamond balance, initializes the user through
 * GameControl and refreshes the four notification badges; after a delay it decides whether to show
 * the daily bonus or the VIP popup. Panels are shown and hidden by DOTween fades on CanvasGroups,
 * with raycast blocking switched alongside each fade so hidden panels stop catching taps. Purchase
 * and rewarded-video handlers apply their effects inside callbacks passed to PluginController and
 * AdsManager. Those callbacks update the static UserObject balances, persist them through
 * UtilsGame, and then refresh the texts and badges.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class MenuUIController : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so if several controllers exist, the last one to awake wins.
	/// </summary>
	public static MenuUIController instance;

	[Header("UI HOME")]
	public Text txt_level_stoty;
	public Text txt_star_story;
	public Text txt_diamond_story;
	public Text txt_timer_endless;
	public Text txt_enemy_endless;
	public Text txt_diamond_endless;

	[Header("UI AVATAR")]
	public Text txt_name;
	public Text txt_dimond;

	public Text txt_soul;

	public Image imgAvatar;

	public Text txt_level;


	[Header("Canvas Group")]
	public CanvasGroup avatar;
	public CanvasGroup backgroundPanel;
	public CanvasGroup homeUICanvas;
	public CanvasGroup shopUICanvas;
	public CanvasGroup inventoryCanvas;
	public CanvasGroup SettingUI;
	public GameObject PreviewCamera;
	public GameObject PreviewImgShop;
	public GameObject PreviewImgInventory;

	public RewardManager rewardManager;
	public LeaderboardManager leaderboardManager;
	public InforManager inforManager;
	public VipManager vipManager;
	public AchievementManager achievementManager;
	/// <summary>
	/// BonusManager used for the daily bonus popup. Awake hides it until IEnumeratorBonusManager or
	/// show21DayReward activates it.
	/// </summary>
	public BonusManager day21RewardManager;
	public PopupManager spinPopup;
	public PopupManager saleManager;
	public PopupManager videoReward;
	[Header("quan ly notifiaction ")]

	public AchievemrntDataScripts achievemrntData;


	public GameObject noti_root_Achievement;
	public Text txt_root_Achievement;

	public GameObject noti_root_Inventory;
	public Text txt_root_inventory;

	public GameObject noti_root_shop;
	public Text txt_root_shop;


	public GameObject noti_root_spin;
	public Text txt_root_spin;
	public Text soul_txt;
	public Text diamond_reward;
	public ConfirmDialog dialog;
	public GameObject popupSettingHome;

    public Text StoryText;

    public bool isClearLog = true;
	void Awake () {

		// A target of 3000 acts as no practical cap where the platform honours targetFrameRate.
		Application.targetFrameRate = 3000;
		instance = this;
		day21RewardManager.gameObject.SetActive (false);
		// When isClearLog is set, all Debug logging is switched off from here on, including the
		// Debug.Log calls in the purchase callbacks.
		if (isClearLog) {
			Debug.unityLogger.logEnabled = false; 
		}

    }
    /// <summary>
    /// Fades the given overlay to full opacity over 0.75 s and only then loads the GamePlay scene,
    /// so the overlay covers the scene switch.
    /// </summary>
    public void Loading(CanvasGroup loading) {
		
		loading.DOFade (1f, 0.75f).OnComplete (()=>{
			SceneManager.LoadScene ("GamePlay");
		});
	}

	/// <summary>
	/// Order matters: the diamond balance is read into UserObject before Init and before the shop
	/// badge, which compares it against 1000.
	/// </summary>
	void Start () {

		UserObject.diamondUser = UtilsGame.GetDiamondUser();
		Init ();
		StartCoroutine (IEnumeratorBonusManager ());
		UpgradeNotificationAchievement ();
		UpgradeNotificationShop();
		UpgradeNotificationInventory();
		UpgradeNotificationSpin();
		AudioManager.instance.MusicGame (true);
	}
	/// <summary>
	/// The preview camera and both preview images are switched together. The shop-close and
	/// inventory-close paths turn them off.
	/// </summary>
	public void TogglePreview(bool isActivate)
	{
		PreviewCamera.SetActive (isActivate);
		PreviewImgShop.SetActive (isActivate);
		PreviewImgInventory.SetActive (isActivate);
	}
	/// <summary>
	/// Raycast blocking changes only when the 0.15 s fade completes. During a fade-out the panel
	/// still takes taps, and during a fade-in it ignores them.
	/// </summary>
	public void Setting(bool isShow)
	{
		if (isShow) {
			SettingUI.DOFade (1f, 0.15f).OnComplete(()=>{
				SettingUI.blocksRaycasts=true;
			});

		} else {
			SettingUI.DOFade (0f, 0.15f).OnComplete(()=>{
				SettingUI.blocksRaycasts=false;
			});
		}
	}
    public void UpdateStoryText(string text) {
        StoryText.text = text;
    }
    public void UpdateDiamodText()
	{
		txt_dimond.text = UserObject.diamondUser.ToString();
	}
	public void UpdateSoulText()
	{
		txt_soul.text = UserObject.souls.ToString();
	}

	void Init() {
		GameControl.instance.InitUser ();

	}

	/// <summary>
	/// Fills the home stats from GameStats. The endless timer is rounded to two decimals, so
	/// 12.3456 shows as 12.35.
	/// </summary>
	public void LoadLevelData() {
		txt_level_stoty.text = GameStats.levelPass.ToString();
		txt_star_story.text =  GameStats.starGot.ToString();
		txt_diamond_story.text = GameStats.level_diamondGot.ToString();

		txt_timer_endless.text = (Math.Round(GameStats.endless_timer,2)).ToString();
		txt_enemy_endless.text = GameStats.killed.ToString();
		txt_diamond_endless.text = GameStats.endless_diamondGot.ToString();
	}

	/// <summary>
	/// This parameterless overload activates the settings popup object directly, unlike
	/// Setting(bool), which fades the SettingUI group.
	/// </summary>
	public void Setting() {
		AudioManager.instance.TapSound ();
		if (popupSettingHome != null) {
			popupSettingHome.SetActive (true);
		}
	}
	/// <summary>
	/// Home stops blocking raycasts at once. The inventory only starts taking taps, and calls
	/// inventory.show, after its 0.5 s fade ends.
	/// </summary>
	public void showInventory(InventoryManager inventory) {
		AudioManager.instance.TapSound ();
		homeUICanvas.DOFade (0, 0.3f);
		homeUICanvas.blocksRaycasts = false;

		inventoryCanvas.DOFade (1f, 0.5f).OnComplete(()=>{
			inventoryCanvas.blocksRaycasts = true;
			inventory.show();
		});

	}
	/// <summary>
	/// Mirrors showInventory: the inventory stops taking taps immediately and the preview objects
	/// are turned off. Home regains taps only after its 0.5 s fade-in.
	/// </summary>
	public void CloseInvetoryGame()
	{
		AudioManager.instance.TapSound ();

		TogglePreview (false);
		inventoryCanvas.DOFade (0, 0.3f);
		inventoryCanvas.blocksRaycasts = false;
		homeUICanvas.DOFade (1f, 0.5f).OnComplete (() => {
			homeUICanvas.blocksRaycasts = true;
		});

	}

	/// <summary>
	/// Same pattern as Setting(bool), but with a 0.75 s fade.
	/// </summary>
	public void ToggleAvatar(bool isShow) {
		if (isShow) {
			avatar.DOFade (1f, 0.75f).OnComplete (()=>{
				avatar.blocksRaycasts = true;
			});
		} else {
			avatar.DOFade (0, 0.75f).OnComplete (()=>{
				avatar.blocksRaycasts = false;
			});

		}
	}
	/// <summary>
	/// Fades in whatever CanvasGroup is passed, while CloseShopToHome always fades the shopUICanvas
	/// field. Closing therefore acts on the passed panel only when it is that same object.
	/// </summary>
	public void showShopUI(CanvasGroup ShopUI) 
	{
		AudioManager.instance.TapSound ();
		TogglePreview (true);
		ShopUI.DOFade (1f, 0.15f).OnComplete (()=>{
			ShopUI.blocksRaycasts = true;
		});
	}
	public void CloseShopToHome() {
		AudioManager.instance.TapSound ();

		TogglePreview (false);
		shopUICanvas.DOFade (0, 0.15f).OnComplete (() => {
			shopUICanvas.blocksRaycasts = false;
		});

	}

	/// <summary>
	/// Each show method plays the tap sound and activates its popup object only when the reference
	/// is assigned.
	/// </summary>
	public void showLeaderboarder ()
	{
		AudioManager.instance.TapSound ();
		if (leaderboardManager != null) {
			leaderboardManager.gameObject.SetActive (true);
		}
	}


	public void showVipManger() {
		AudioManager.instance.TapSound ();
		if (vipManager != null) {
			vipManager.gameObject.SetActive (true);
		}
	}

	public void showAchievement()
	{
		AudioManager.instance.TapSound ();
		if (achievementManager != null) {
			achievementManager.gameObject.SetActive (true);
		}
	}

	public void showSaleManager()
	{
		AudioManager.instance.TapSound ();
		if (saleManager != null) {
			saleManager.gameObject.SetActive (true);
		}
	}

	public void show21DayReward()
	{
		AudioManager.instance.TapSound ();
		if (day21RewardManager != null) {
			day21RewardManager.gameObject.SetActive (true);
		}
	}

	public void showVideoReward()
	{
		AudioManager.instance.TapSound ();
		if (videoReward != null) {
			videoReward.gameObject.SetActive (true);
		}
	}
	/// <summary>
	/// Each dialog variant deactivates the dialog, picks which button rows are visible and sets the
	/// message. ShowDialog then reactivates and fades it in, playing the tap sound a second time.
	/// </summary>
	public void ShowBoughtFailedDialog(string message ){
		AudioManager.instance.TapSound ();
		dialog.gameObject.SetActive (false);
		dialog.BoughtFailed.SetActive (true);
		dialog.OK.SetActive (false);
		dialog.YesOrNo.SetActive (false);
		dialog.Message.text = message;
		ShowDialog ();
	}
	public void ShowConfirmDialog(string message){
		AudioManager.instance.TapSound ();
		dialog.gameObject.SetActive (false);
		dialog.OK.SetActive (true);
		dialog.YesOrNo.SetActive (false);
		dialog.BoughtFailed.SetActive (false);
		dialog.Message.text = message;
		ShowDialog ();

	}
	/// <summary>
	/// Uses the same button layout as ShowBuyDialog, with only the YesOrNo row visible.
	/// </summary>
	public void showBackToHome(string mess) {
		AudioManager.instance.TapSound ();
		dialog.gameObject.SetActive (false);
		dialog.OK.SetActive (false);
		dialog.YesOrNo.SetActive (true);
		dialog.BoughtFailed.SetActive (false);
		dialog.Message.text = mess;
		ShowDialog ();
	}
	public void ShowBuyDialog(string message)
	{
		AudioManager.instance.TapSound ();
		dialog.gameObject.SetActive (false);
		dialog.OK.SetActive (false);
		dialog.YesOrNo.SetActive (true);
		dialog.BoughtFailed.SetActive (false);
		dialog.Message.text = message;
		ShowDialog ();
	}
	/// <summary>
	/// When called alone, it reuses the rows and message left by the previous variant. The fade
	/// runs from the group's current alpha to 1.
	/// </summary>
	public void ShowDialog(){
		AudioManager.instance.TapSound ();
		dialog.gameObject.SetActive (true);
		dialog.GetComponent<CanvasGroup> ().DOFade (1f, 0.15f);
	}
	public void CloseDialog(){
		StartCoroutine(CloseDialogExecute());
	}

	/// <summary>
	/// The object is deactivated 0.025 s after the 0.15 s fade starts. After that, PlayerPrefs.Save
	/// writes pending preference changes to disk.
	/// </summary>
	IEnumerator CloseDialogExecute(){
        
		dialog.GetComponent<CanvasGroup> ().DOFade (0f, 0.15f);
		yield return new WaitForSeconds (0.025f);
		dialog.gameObject.SetActive (false);
		PlayerPrefs.Save ();
	}

	public void Cancel(){
		AudioManager.instance.TapSound ();
		CloseDialog ();
	}
	public void LoginFacebook(){
		AudioManager.instance.TapSound ();
	}

    /// <summary>
    /// Unlike LoadLevelData, the story values come from UserObject and UtilsGame. The endless
    /// fields get fixed values: a timer formatted from 10000, and 100 for both counts.
    /// </summary>
    public void initStory() {
        txt_level_stoty.text = UserObject.levelCurrent.ToString();
        txt_star_story.text = UserObject.starUser.ToString();
        txt_diamond_story.text = UtilsGame.GetDiamondUser().ToString();

        txt_timer_endless.text = UtilsGame.FormatTimerHours(10000);
        txt_enemy_endless.text = "100";
        txt_diamond_endless.text = "100";
    }

    /// <summary>
    /// The avatar image becomes visible only once ImageLoader finishes the download.
    /// </summary>
    public void initUser() {

        txt_name.text = UserObject.nameUser;
        txt_dimond.text = UserObject.diamondUser.ToString();
        StartCoroutine(ImageLoader(UserObject.avatarUser));
    }

	/// <summary>
	/// Nothing changes when spinPopup is unassigned. Otherwise the avatar and home panel fade out,
	/// and home stops taking taps at once.
	/// </summary>
	public void showSpin()
	{
		AudioManager.instance.TapSound ();
		if (spinPopup != null) {
			ToggleAvatar (false);
			spinPopup.gameObject.SetActive (true);
			homeUICanvas.DOFade (0, 0.15f);
			homeUICanvas.blocksRaycasts = false;
		}
	}

	/// <summary>
	/// Does not deactivate spinPopup; it only restores the avatar and home panel. Home takes taps
	/// again before its fade ends.
	/// </summary>
	public void CloseSpin()
	{
		AudioManager.instance.TapSound ();
		ToggleAvatar (true);
		homeUICanvas.DOFade (1f, 0.15f);
		homeUICanvas.blocksRaycasts = true;
	}
	/// <summary>
	/// All rewards are granted inside the success callback given to BuyInApp, so nothing changes
	/// unless the plugin invokes it. The hat key is lower-cased before lookup, but the weapon key
	/// is not. Diamonds and souls are then added, saved and displayed, three badges are recounted,
	/// and the sale key is recorded through setSaleManager before the sale popup closes.
	/// </summary>
	public void BuySalePackagerSet(SaleEmpty saleEmpty){
		if (saleEmpty != null && PluginController._instance != null) {
			PluginController._instance.BuyInApp (saleEmpty.saleObject.keyInapp,()=> {
				Debug.Log ("Vao day ne : " + UtilsGame.isSaleManager(saleEmpty.saleObject.keyInapp));
                Debug.Log("Vao day ne");

                AddHatToPlayerEquip (saleEmpty.saleObject.keyhat.ToLower());
				AddWeaponToPlayerEquip (saleEmpty.saleObject.keyWeapon);
				UserObject.diamondUser += saleEmpty.saleObject.diamond;
				UserObject.souls+=saleEmpty.saleObject.soul;
				UtilsGame.SetDiamondUser ();
				UtilsGame.SetUserSouls ();
				UpdateDiamodText ();
				UpdateSoulText ();
				UpgradeNotificationAchievement ();
				UpgradeNotificationShop ();
				UpgradeNotificationInventory ();
				UtilsGame.setSaleManager (saleEmpty.saleObject.keyInapp);
				if (rewardManager != null) {
					rewardManager.setDataRewardMess ("You have successfully purchased the package sale [" + saleEmpty.saleObject.nameSale + "]");
					rewardManager.gameObject.SetActive (true);
				}
				saleManager.CloseDialog ();

			});

		}
	}

	/// <summary>
	/// idInapp indexes UtilsGame.Inapp_key_shop to get the product key and also selects the reward.
	/// 1 turns on ad removal, 2 to 4 add valueDiamond diamonds, and 5 to 8 add valueDiamond as
	/// souls. Ids outside 1 to 8 grant nothing.
	/// </summary>
	public void BuyDiamodWithShop(InappEmpty empty){
		if (empty != null && PluginController._instance != null) {
			PluginController._instance.BuyInApp (UtilsGame.Inapp_key_shop [empty.idInapp],()=> {
				switch (empty.idInapp) {
				case -1:
					break;
				case 1:
					UtilsGame.SetRemoveAds (true);
					// Re-runs the entry's own initialisation after ad removal is stored.
					empty.initInappEmpty ();
					if (rewardManager != null) {
						rewardManager.setDataRewardMess ("You have successfully purchased");
						rewardManager.gameObject.SetActive (true);
					}
					break;
				case 2:
				case 3:
				case 4:
					// The balance is changed in memory first, then shown and saved. For example,
					// 500 diamonds plus a valueDiamond of 200 shows and saves 700.
					UserObject.diamondUser += empty.valueDiamond;
					UpdateDiamodText ();
					UtilsGame.SetDiamondUser ();
					if (rewardManager != null) {
						rewardManager.setDataRewardMess ("You have successfully purchased");
						rewardManager.gameObject.SetActive (true);
					}

					break;
				case 5:
				case 6:
				case 7:
				case 8:
					UserObject.souls += empty.valueDiamond;
					UpdateSoulText ();
					UtilsGame.SetUserSouls ();
					if (rewardManager != null) {
						rewardManager.setDataRewardMess ("You have successfully purchased");
						rewardManager.gameObject.SetActive (true);
					}
					break;
				}
			});
		}
	}


	/// <summary>
	/// Nothing happens without an AdsManager instance. In the completion callback, id 1 calls
	/// setDataRewardCoin with 100, id 2 calls setDataRewardSoul with 3, and id 3 calls
	/// setDataRewardSpin with 1, each then showing rewardManager and recounting the matching badge.
	/// Other ids show nothing.
	/// </summary>
	public void WatchVideoAdsWithVideoReward(int id){
		if (AdsManager.InstanceAds != null)
		{
			AdsManager.InstanceAds.showVideoReward(() =>
			{
				if (id == 1) {
					rewardManager.setDataRewardCoin (100);
					rewardManager.gameObject.SetActive (true);
					UpgradeNotificationShop ();
				} else if (id == 2) {
					rewardManager.setDataRewardSoul (3);
					rewardManager.gameObject.SetActive (true);
					UpgradeNotificationAchievement ();

				} else if (id == 3)
				{
					rewardManager.setDataRewardSpin (1);
					rewardManager.gameObject.SetActive (true);
					UpgradeNotificationSpin ();
				}
			});
		}
	}
	/// <summary>
	/// Looks the weapon up by id. When found, it is marked owned, made the current weapon,
	/// equipped, and added to the shop inventory; an unknown id is ignored.
	/// </summary>
	public void AddWeaponToPlayerEquip(string idweapon)
	{
		ItemDataGame weaponData = ConnectedDatabase.InsConnect.databaseGame.FindDataWeapons (idweapon);
		if (weaponData != null) {
			weaponData.Own ();
			ItemManager.instance.currentWeapon = weaponData;
			ItemManager.instance.EquipCurrentWeapon (true);
			ShopManager.Instance.Inventory.AddItem(weaponData);
		}
	}

	/// <summary>
	/// Same steps as AddWeaponToPlayerEquip, applied to hats.
	/// </summary>
	public void AddHatToPlayerEquip(string idhat)
	{
		ItemDataGame hatData = ConnectedDatabase.InsConnect.databaseGame.FindDataHat (idhat);
		if (hatData != null) {
			hatData.Own ();
			ItemManager.instance.currentHat = hatData;
			ItemManager.instance.EquipCurrentHat (true);
			ShopManager.Instance.Inventory.AddItem(hatData);
		}
	}

	/// <summary>
	/// Counts achievements whose current goal is met. k is the achievement's level from UtilsGame,
	/// and maxValue[k-1] is that level's threshold, so k must lie between 1 and the length of
	/// maxValue. For example, with k = 2 and maxValue {10, 50}, a getEnemyDead result of 60 counts
	/// for id 1. The badge shows the count, or hides at zero.
	/// </summary>
	public void UpgradeNotificationAchievement() {

		int countNoti = 0;
		for (int j = 0; j < achievemrntData.achievementObjects.Count; j++)
		{
			int k = UtilsGame.getLevelItemAchievement(achievemrntData.achievementObjects[j].idAchievement);
			// Ids outside 1 to 7 are never counted.
			switch (achievemrntData.achievementObjects[j].idAchievement) {
			case 1:
				if (UtilsGame.getEnemyDead () >= achievemrntData.achievementObjects [j].maxValue[k-1]) {
					countNoti++;
				}
				break;
			case 2:
				if (UserObject.levelCurrent >= achievemrntData.achievementObjects [j].maxValue[k-1]) {
					countNoti++;
				}				break;
			case 3:
				if (UtilsGame.getStarAllGame() >= achievemrntData.achievementObjects [j].maxValue[k-1]) {
					countNoti++;
				}				break;
			case 4:
				if (UtilsGame.getCountUpgradeItem() >= achievemrntData.achievementObjects [j].maxValue[k-1]) {
					countNoti++;
				}				break;
			case 5:
				if (UtilsGame.getCountBuyItem() >= achievemrntData.achievementObjects [j].maxValue[k-1]) {
					countNoti++;
				}				break;
            case 6:
                if (UtilsGame.getCountCollectShields() >= achievemrntData.achievementObjects[j].maxValue[k - 1])
                {
                    countNoti++;
                } break;
            case 7:
                      if  (UtilsGame.getCountCollectRevival () >= achievemrntData.achievementObjects [j].maxValue[k-1]) {
					countNoti++;
				}			
				break;
			}

		}
		if (countNoti > 0) {
			noti_root_Achievement.SetActive (true);
			txt_root_Achievement.text = countNoti.ToString ();
		} else {
			noti_root_Achievement.SetActive (false);
		}
	}

	/// <summary>
	/// The badge shows 1 only when the balance is strictly above 1000, so exactly 1000 hides it.
	/// </summary>
	public void UpgradeNotificationShop() {
		int num_shop = 0;

		if (UserObject.diamondUser > 1000) {
			num_shop = 1;
		}
		if (num_shop > 0) {
			noti_root_shop.SetActive (true);
			txt_root_shop.text = (num_shop).ToString ();
		} else {
			noti_root_shop.SetActive (false);
		}
	}

	/// <summary>
	/// The badge shows 1 only when souls exceed 1, so a single soul hides it.
	/// </summary>
	public void UpgradeNotificationInventory() {
		int countNoti = 0;
		if (UserObject.souls > 1) {
			countNoti ++;
		}
		if (countNoti > 0) {
			noti_root_Inventory.SetActive (true);
			txt_root_inventory.text = (countNoti).ToString ();
		} else {
			noti_root_Inventory.SetActive (false);
		}
	}

	/// <summary>
	/// Shows the stored spin count directly, hiding the badge at zero or below.
	/// </summary>
	public void UpgradeNotificationSpin() {
		if (UserObject.notification_spin > 0) {
			noti_root_spin.SetActive (true);
			txt_root_spin.text = (UserObject.notification_spin).ToString ();
		} else {
			noti_root_spin.SetActive (false);
		}
	}
	/// <summary>
	/// Uses the legacy WWW class. The sprite covers the whole downloaded texture, with its pivot at
	/// the bottom-left corner (0, 0).
	/// </summary>
	private IEnumerator ImageLoader(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		imgAvatar.gameObject.SetActive (true);
		imgAvatar.sprite = Sprite.Create (www.texture, new Rect (0, 0, www.texture.width, www.texture.height), new Vector2 (0, 0));

	}


	/// <summary>
	/// Waits 2.5 s after Start. On the first run isInstall is false, so the flag is only set and no
	/// popup appears. On later runs the daily bonus is shown when isShowBonus allows. Otherwise,
	/// while isOpenApp is set, the VIP popup is shown unless the VIP purchase is recorded, and the
	/// flag is cleared so later menu visits skip it.
	/// </summary>
	IEnumerator IEnumeratorBonusManager() {

		yield return new WaitForSeconds (2.5f);

		if (UtilsGame.isInstall ()) {
			
			if (day21RewardManager != null) {
				if(day21RewardManager.isShowBonus())
				{
                    day21RewardManager.gameObject.SetActive(true);
                } else if (UserObject.isOpenApp)
				{
					if (!UtilsGame.isVIPManager (UtilsGame.Inapp_key_vip)) {
						showVipManger ();
					}
					UserObject.isOpenApp = false;
				}
			} else if (UserObject.isOpenApp)
			{
				if (!UtilsGame.isVIPManager (UtilsGame.Inapp_key_vip)) {
					showVipManger ();
				}
				UserObject.isOpenApp = false;
			}
		} else {
			UtilsGame.setInstall (true);
		}
	}
}
