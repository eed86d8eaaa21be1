/*
 * Runs the VIP pack popup. Start pulses the free-start button endlessly, fills the pack name and
 * star ratings, and looks up the pack's hat and weapon by the fixed ids in packager01_ID to build
 * the contents text. OnEnable hides the button once the VIP purchase is recorded. StarForFree
 * starts the in-app purchase; its success callback grants the hat, the weapon, 500 diamonds and ad
 * removal, refreshes every in-app pack, records VIP status and closes the popup with a message.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VipManager : MonoBehaviour
{
    public List<VipEmpty> empties;

    private string[] namePackVip = { "COMBO VIP 01" };
    public Text txt_name;
    public Text txt_content02;

    public RectTransform btn_StartForFree;

    /// <summary>
    /// Index 0 is looked up as a hat and index 1 as a weapon, both in Start and in the purchase
    /// reward.
    /// </summary>
    private string[] packager01_ID = { "ironman", "sword2h0", "diamond", "noads" };

    private ItemDataGame currentHat;
    private ItemDataGame currentWeapons;

    private void Start()
    {
        // Scales to 0.95 over half a second and back; SetLoops(-1) in DOTween repeats the sequence
        // forever.
        Sequence seq = DOTween.Sequence();
        seq.Append(btn_StartForFree.DOScale(0.95f, 0.5f));
        seq.Append(btn_StartForFree.DOScale(1, 0.5f));
        seq.SetLoops(-1);
        seq.Play();


        txt_name.text = namePackVip[0] + "";
        // empties needs at least two entries.
        empties[0].initVip(5);
        empties[1].initVip(5);

        // GetNamePack and showInformation rely on these lookups, which run once here.
        this.currentHat = ConnectedDatabase.InsConnect.databaseGame.FindDataHat(packager01_ID[0]);
        this.currentWeapons = ConnectedDatabase.InsConnect.databaseGame.FindDataWeapons(packager01_ID[1]);
        txt_content02.text = GetNamePack();
    }

    private void OnEnable()
    {
        btn_StartForFree.gameObject.SetActive(true);
        // The button is shown first and hidden again for a VIP, so the check is redone on every
        // opening.
        if (UtilsGame.isVIPManager(UtilsGame.Inapp_key_vip))
        {
            btn_StartForFree.gameObject.gameObject.SetActive(false);
        }
    }

    public void openPolicy()
    {
        Application.OpenURL("https://dantri.com.vn/");
    }
    public void StarForFree()
    {
        // Everything inside the callback runs only when the purchase succeeds.
        PluginController._instance.BuyInApp(UtilsGame.Inapp_key_vip, () =>
        {
            MenuUIController.instance.AddHatToPlayerEquip(packager01_ID[0]);
            MenuUIController.instance.AddWeaponToPlayerEquip(packager01_ID[1]);
            UserObject.diamondUser += 500;
            UtilsGame.SetDiamondUser();
            MenuUIController.instance.UpdateDiamodText();

            UtilsGame.SetRemoveAds(true);
            // Refreshes each InappEmpty in the scene after ad removal has been saved.
            foreach (InappEmpty pack in FindObjectsOfType<InappEmpty>()) pack.initInappEmpty();
            UtilsGame.setVIPManager(UtilsGame.Inapp_key_vip);
            this.gameObject.GetComponent<PopupManager>().CloseDialog();
            MenuUIController.instance.rewardManager.setDataRewardMess("You have successfully tried");
            MenuUIController.instance.rewardManager.gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// id 1 shows the pack hat, 2 the weapon, 3 and 4 fixed text; any other id does nothing.
    /// </summary>
    public void showInformation(int id)
    {
        if (MenuUIController.instance != null)
        {
            if (id == 1)
            {
                MenuUIController.instance.inforManager.InitItemHat(currentHat);
                MenuUIController.instance.inforManager.gameObject.SetActive(true);
            }else if(id == 2)
            {
                MenuUIController.instance.inforManager.InitItemWeapon(currentWeapons);
                MenuUIController.instance.inforManager.gameObject.SetActive(true);
            }else if(id == 3)
            {
                MenuUIController.instance.inforManager.InitNoItem("Bonus a day 500 diamond");
                MenuUIController.instance.inforManager.gameObject.SetActive(true);
            }else if(id == 4)
            {
                MenuUIController.instance.inforManager.InitNoItem("Hide all ads during game play");
                MenuUIController.instance.inforManager.gameObject.SetActive(true);
            }
        }

    }


    /// <summary>
    /// Builds four lines of contents; currentHat and currentWeapons must already be non-null from
    /// Start.
    /// </summary>
    private string GetNamePack()
    {
        return "- " + currentHat.NameEnglish + "\n- " + currentWeapons.NameEnglish + "\n- Bouns 500 diamonds a day \n- Remove Ads";
    }
}
