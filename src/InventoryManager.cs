/*
 * Builds the inventory's weapon and hat slots from the game database and keeps the stat panel, the
 * soul count and a shared confirm dialog up to date. Start runs InventoryGenerate, which copies
 * inspector fields into static references and then adds a slot for each owned item. The static
 * members such as UpdateSouls, UpdateInforUser and ShowConfirmDialog read only those static
 * references, so they work only after InventoryGenerate has run on an instance. Stats are the base
 * items fist0 and hat0 plus the weapon and hat IDs saved in PlayerPrefs.
 */
using DG.Tweening;
using Lean.Pool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class InventoryManager : MonoBehaviour
{
	public bool IsHomeScene;

	public ItemEmpty ItemSeedWP;

	public ItemEmpty ItemSeedHat;
    public GameObject WeaponPanel;
    public GameObject HatPanel;

	public RectTransform WeaponContents;
	public RectTransform HatContents;

	public RectTransform WeaponContentsItem;
	public RectTransform HatContentsItem;

	public Image btn_weapons,btn_hats;


	public InforUserManager inforUser;
	public static InforUserManager inforUserRef;

	public static ItemEmpty prevItem { get; set; } = null;

	public static ItemEmpty currentItem { get; set; } = null;

	public static Button RegistedCurrentWeaponButton;
	public static Button RegistedCurrentHatButton;

	[Header("Các thông số Infor ")]
	public Sprite[] imgSprite;

	public Text UserSouls;
	public static Text UserSoulsRef;

	public ConfirmDialog dialog;
	public static ConfirmDialog dialogRef;
	public List<ItemEmpty> lstSItem = new List<ItemEmpty>();

	private bool isInventoryGenerate = false;
    private DatabaseGame context;
    // Start is called before the first frame update
    void Start()
	{
		InventoryGenerate();
	}

	public void show()
    {
		WeaponInventoryOpen();
		// What changed since the slots were built (a purchase, an equip, souls) shows on opening.
		UpdateInforUser();
		lstSItem.ForEach(i => { i.LoadItem(i.dataItem); i.CheckItemIsEquiped(); });
    }

	public void AddItem(ItemDataGame item)
	{
		// Every existing slot has its equip button switched back on before the new slot is added.
		lstSItem.ForEach(i => i.SetEquipButton(true));

		if (item.isWeapons)
		{
			ItemEmpty SItem = AddItemDataGame(item);
			SItem.LoadItem(item);
			lstSItem.Add(SItem);
			// Each added slot makes the scroll content 110 units taller, so three weapons add 330
			// to its starting height.
			WeaponContents.sizeDelta += Vector2.up * 110;
		}

		else
		{
			ItemEmpty SItem = AddItemDataGame(item);
			lstSItem.Add(SItem);
			SItem.LoadItem(item);
			HatContents.sizeDelta += Vector2.up * 110;
		}
	}

	public void WeaponInventoryOpen()
	{
        MenuUIController.instance.TogglePreview(true);
        WeaponPanel.SetActive(true);
        HatPanel.SetActive(false);
		// imgSprite[0] marks the open tab and imgSprite[1] the closed one. HatInventoryOpen swaps
		// them.
		btn_weapons.sprite = imgSprite[0];
		btn_hats.sprite = imgSprite[1];
	}

	public static void UpdateSouls()
    {
		UserObject.souls = UtilsGame.GetSouls();
		UserSoulsRef.text = UtilsGame.GetSouls() + "";
	}

	public void HatInventoryOpen()
    {
        WeaponPanel.SetActive(false);
        HatPanel.SetActive(true);
		btn_weapons.sprite = imgSprite[1];
		btn_hats.sprite = imgSprite[0];
		UpdateSouls();
	}


	private void InventoryGenerate()
	{
		// The static copies are set first because UpdateSouls and UpdateInforUser below read only
		// the static fields.
		inforUserRef = inforUser;
		dialogRef = dialog;
		UserSoulsRef = UserSouls;
		UpdateSouls();

		UpdateInforUser();
        context = ConnectedDatabase.InsConnect.databaseGame;
		// Items are visited in ascending Price_SouldUpgrade order, which is the order AddItem
		// receives them.
		IList<ItemDataGame> items = context.Games.OrderBy(e => e.Price_SouldUpgrade).ToList();
		for (int i = 0; i < items.Count; i++)
        {
			bool localIsOwner = UtilsGame.isOwner(items[i].ID);
			// sword1h1 is listed even when it is not owned. When it is owned, the second check
			// adds it instead. The two conditions exclude each other, so it is added at most once.
			if (items[i].ID == "sword1h1" && localIsOwner == false)
			{
				AddItem(items[i]);
			}
			
			if(localIsOwner == true)
            {
				AddItem(items[i]);
			}

		}
	}

	/// <summary>
	/// Spawns a slot from LeanPool under the weapon or hat item container, chosen by isWeapons. It
	/// marks the slot as an inventory slot and loads the data into it. AddItem then grows the
	/// matching content.
	/// </summary>
	ItemEmpty AddItemDataGame(ItemDataGame item)
	{
		if (item.isWeapons)
        {
			ItemEmpty slot = Lean.Pool.LeanPool.Spawn(ItemSeedWP, Vector3.zero, Quaternion.identity, WeaponContentsItem);
            slot.gameObject.SetActive(true);
            slot.IsInventoryItem = true;
            slot.LoadItem(item);
			return slot;
		}
		else
        {
            ItemEmpty slot = Lean.Pool.LeanPool.Spawn(ItemSeedHat, Vector3.zero, Quaternion.identity, HatContentsItem);
            slot.gameObject.SetActive(true);
            slot.IsInventoryItem = true;
            slot.LoadItem(item);
            return slot;
        }
	}

	/// <summary>
	/// Sums the fist0 and hat0 parameters. Crit and energy steal take the weapon's weapon-percent
	/// fields and the hat's hat-percent fields.
	/// </summary>
	public static PlayerStats GetBaseStats()
    {
        ItemDataGame weaponData = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID("fist0");
        ItemDataGame hatData = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID("hat0");
		 
		return new PlayerStats
		{
             attackRange = (weaponData.parameter.AttackRange + hatData.parameter.AttackRange),
			 damage = weaponData.parameter.Damage + hatData.parameter.Damage,
			 critical = weaponData.parameter.CritChance_WeaponsPercent + hatData.parameter.CritChance_HatPercent,
			 energy = weaponData.parameter.Energy + hatData.parameter.Energy,
			 energySteal = weaponData.parameter.EnergySteal_WeaponsPercent + hatData.parameter.EnergySteal_HatPercent,
        };
	}


	/// <summary>
	/// Adds the saved weapon and hat parameters on top of GetBaseStats, falling back to sword1h1
	/// and hat0 when nothing is saved. GetBaseStats is rebuilt for each of the five fields.
	/// Example: base damage 3, a weapon with 10 and a hat with 0 give 13.
	/// </summary>
	public static PlayerStats GetCurrentStats()
	{
		 string CurWP = PlayerPrefs.GetString("currentWeapon", "sword1h1");
		 string CurHat = PlayerPrefs.GetString("currentHat", "hat0"); 
		 ItemDataGame weaponData = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(CurWP);
		 ItemDataGame hatData = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(CurHat);
		return new PlayerStats
		{
			attackRange = GetBaseStats().attackRange + (weaponData.parameter.AttackRange + hatData.parameter.AttackRange),
			damage = GetBaseStats().damage + weaponData.parameter.Damage + hatData.parameter.Damage,
			critical = GetBaseStats().critical + weaponData.parameter.CritChance_WeaponsPercent + hatData.parameter.CritChance_HatPercent,
			energy = GetBaseStats().energy + weaponData.parameter.Energy + hatData.parameter.Energy,
			energySteal = GetBaseStats().energySteal + weaponData.parameter.EnergySteal_WeaponsPercent + hatData.parameter.EnergySteal_HatPercent,
		};
	}

	public static void UpdateInforUser()
	{
		var stats = GetCurrentStats();
        inforUserRef.UpdateDataInfor(stats.damage, stats.energy, stats.attackRange, stats.energySteal, stats.critical);
	}

	/// <summary>
	/// The dialog is hidden first, switched to its OK-only layout and given the message, then faded
	/// in by ShowDialog. TapSound plays here and again inside ShowDialog.
	/// </summary>
	public static void ShowConfirmDialog(string message)
	{
		AudioManager.instance.TapSound();
		dialogRef.gameObject.SetActive(false);
		dialogRef.OK.SetActive(true);
		dialogRef.YesOrNo.SetActive(false);
		dialogRef.BoughtFailed.SetActive(false);
		dialogRef.Message.text = message;
		ShowDialog();
	}

    public static void ShowDialog()
    {
		AudioManager.instance.TapSound();
		dialogRef.gameObject.SetActive(true);
		// blocksRaycasts is turned on only when the 0.5 second fade to full opacity completes.
		dialogRef.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(() => dialogRef.GetComponent<CanvasGroup>().blocksRaycasts = true);
    }

	public static void CloseDialog()
	{
		// Raycasts are turned off, the object is disabled and PlayerPrefs is written to disk only
		// after the 0.5 second fade-out ends.
		dialogRef.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
		{
			dialogRef.GetComponent<CanvasGroup>().blocksRaycasts = false;
			dialogRef.gameObject.SetActive(false);
            PlayerPrefs.Save();
        });
	}

	public static void Cancel()
    {
		AudioManager.instance.TapSound();
		CloseDialog();
    }
}
