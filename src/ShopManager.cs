/*
 * Runs the shop screen and its three tabs. ShopTab swaps the tab sprites and shows the weapon, hat
 * or diamond panel by fading canvas groups and switching their raycast blocking. ShopManager is
 * reached through a static Instance set in Awake. It turns the preview on or off around each tab
 * switch, stores the selected row for ConfirmDialog, and can restore previewed gear to the saved
 * equipment.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ShopTab
{
    public Sprite TabOn;
    public Sprite TabOff;
    [SerializeField] public Image WeaponShopButton;
    [SerializeField] public Image HatShopButton;
    [SerializeField] public Image DiamondShopButton;

    [SerializeField] public CanvasGroup WeaponShop;
    [SerializeField] public CanvasGroup HatShop;
    [SerializeField] public CanvasGroup DiamondShop;
    [SerializeField] public CanvasGroup Info;
    /// <summary>
    /// Open tab: 0 weapon, 1 hat, 2 diamond. It starts at 0, so an OpenWeaponShop call changes
    /// nothing until another tab has been opened.
    /// </summary>
    private int status;

    public void OpenWeaponShop()
    {
        if (status != 0)
        {
            status = 0;
            WeaponShopButton.sprite = TabOn;
            HatShopButton.sprite = TabOff;
            DiamondShopButton.sprite = TabOff;
            // The fades have zero duration and are chained; raycast blocking follows each panel's
            // visibility, so hidden panels receive no clicks.
            WeaponShop.DOFade(1f, 0).OnComplete(delegate ()
            {
                WeaponShop.blocksRaycasts = true;
                HatShop.DOFade(0f, 0).OnComplete(delegate ()
                {
                    HatShop.blocksRaycasts = false;
                    DiamondShop.DOFade(0f, 0).OnComplete(delegate ()
                    {
                        DiamondShop.blocksRaycasts = false;
                    });
                });
            });

            // The info panel is shown for the weapon and hat tabs and hidden for the diamond tab.
            Info.DOFade(1f, 0.05f).OnComplete(delegate ()
            {
                Info.blocksRaycasts = true;
            });
        }
    }

    public void OpenHatShop()
    {
        if (status != 1)
        {
            status = 1;
            WeaponShopButton.sprite = TabOff;
            HatShopButton.sprite = TabOn;
            DiamondShopButton.sprite = TabOff;
            HatShop.DOFade(1f, 0).OnComplete(delegate ()
            {
                HatShop.blocksRaycasts = true;
                WeaponShop.DOFade(0f, 0).OnComplete(delegate ()
                {
                    WeaponShop.blocksRaycasts = false;
                    DiamondShop.DOFade(0f, 0).OnComplete(delegate ()
                    {
                        DiamondShop.blocksRaycasts = false;
                    });
                });
            });

            Info.DOFade(1f, 0.05f).OnComplete(delegate ()
            {
                Info.blocksRaycasts = true;
            });
        }
    }

    public void OpenDiamondShop()
    {
        if (status != 2)
        {
            status = 2;
            WeaponShopButton.sprite = TabOff;
            HatShopButton.sprite = TabOff;
            DiamondShopButton.sprite = TabOn;
            DiamondShop.DOFade(1f, 0).OnComplete(delegate ()
            {
                DiamondShop.blocksRaycasts = true;
                HatShop.DOFade(0f, 0).OnComplete(delegate ()
                {
                    HatShop.blocksRaycasts = false;
                    WeaponShop.DOFade(0f, 0).OnComplete(delegate ()
                    {
                        WeaponShop.blocksRaycasts = false;
                    });
                });
            });
            Info.DOFade(0f, 0.05f).OnComplete(delegate ()
            {
                Info.blocksRaycasts = false;
            });
        }
    }
}

public class ShopManager : MonoBehaviour
{
    public static ShopManager Instance { get; set; }

    public ShopTab Shop;

    public Sprite GreenButtton;
    public Sprite RedButton;
    public ShopViewRow ItemSelected { get; set; }
    public InventoryManager Inventory;

    /// <summary>
    /// Set in Awake so that other scripts' Start methods and button callbacks can reach it; a
    /// second ShopManager would overwrite it.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The preview is turned off here, and OpenWeaponShop then turns it back on.
        MenuUIController.instance.TogglePreview(false);
        OpenWeaponShop();
    }

    public void OpenWeaponShop()
    {
        MenuUIController.instance.TogglePreview(true);
        Shop.OpenWeaponShop();
    }

    public void OpenHatShop()
    {
        MenuUIController.instance.TogglePreview(true);
        Shop.OpenHatShop();
    }

    /// <summary>
    /// The diamond tab hides the preview; the weapon and hat tabs show it.
    /// </summary>
    public void OpenDiamondShop()
    {
        MenuUIController.instance.TogglePreview(false);
        Shop.OpenDiamondShop();
    }

    /// <summary>
    /// A null argument is ignored and the previous selection is kept.
    /// </summary>
    public void SelectItem(ShopViewRow item)
    {
        if (item != null)
        {
            ItemSelected = item;
        }
    }

    /// <summary>
    /// Reads the saved ids from PlayerPrefs, falling back to sword1h1 and hat0 when none are
    /// stored, and re-equips both slots to undo any preview.
    /// </summary>
    public void CancelPreview()
    {
        ItemManager.instance.currentWeapon = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(PlayerPrefs.GetString("currentWeapon", "sword1h1"));
        ItemManager.instance.currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataWithID(PlayerPrefs.GetString("currentHat", "hat0"));
        ItemManager.instance.EquipCurrentWeapon(true);
        ItemManager.instance.EquipCurrentHat(true);
    }
}
