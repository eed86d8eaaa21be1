/*
 * Keeps one ad manager alive across scene loads and fills its KeyAdsManager from a JSON server
 * reply. WaitForRequest waits for a WWW download, parses the body, and copies the on/off state, ad
 * type, per-network keys and three sale arrays into keyAdsManager. It then calls initAdmods
 * whenever AdMob keys are present. The TYPE_ADS fields choose a network for each ad format. The
 * GetKeyApp and GetID helpers save each given key in PlayerPrefs under a name built from a prefix,
 * a type and the application identifier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HTTPRequestData;
using JSON;
using UnityEngine;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Unity stores enum fields as their integer value, so these explicit numbers keep saved
    /// inspector choices tied to the same network.
    /// </summary>
    public enum TYPE_ADS
    {
        ADMOD = 0,
        UNITY = 1,
        ADCONOLY = 2
    }

    /// <summary>
    /// Network chosen for banner ads; type_interstitial and type_rewardVideo make the same choice
    /// for the other two formats.
    /// </summary>
    [Header("=======TYPE ADS=======")] public TYPE_ADS type_banner;

    public TYPE_ADS type_interstitial;

    public TYPE_ADS type_rewardVideo;

 

    public GameObject btn_bannerSale;

    /// <summary>
    /// WaitForRequest overwrites these keys and sale settings from the server reply.
    /// </summary>
    public KeyAdsManager keyAdsManager;

    /// <summary>
    /// Set by showVideoReward and cleared right after it runs, so a later call cannot reuse an old
    /// callback.
    /// </summary>
    private Action onComplete;

    [Header("Đóng Banner khi inster showisSHo/ or Video ")]
    public bool isCloseBannerWhenShowInters = true;

    public bool isCloseBannerWhenShowVideo = true;

    private string placementvideo = "video";

    private string placementreward = "rewardedVideo";

    /// <summary>
    /// Singleton reference, set by the first AdsManager to run Awake.
    /// </summary>
    public static AdsManager InstanceAds;

    /// <summary>
    /// The first instance is kept across scene loads; any later copy destroys its own GameObject,
    /// so only one manager remains.
    /// </summary>
    private void Awake()
    {
        if (InstanceAds == null)
        {
            DontDestroyOnLoad(gameObject);
            InstanceAds = this;
        }
        else if (InstanceAds != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        NetworkReachability internetReachability = Application.internetReachability;
    }
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            JSONObject js = JSONObject.Parse(www.text);
            if (js != null)
            {
                // The status number is cast to int, so a fractional value is truncated before the
                // comparison.
                int state = (int) js.GetNumber("status");


                // isON is reset first, so any status other than 200 switches ads off.
                keyAdsManager.isON = false;

                if (state == 200)
                {
                    keyAdsManager.isON = true;
                }

                // typeAds is read even when the data block is missing.
                keyAdsManager.typeAds = (int) js.GetNumber("typeAds");
                JSONObject jsData = js.GetObject("data");
                if (jsData != null)
                {
                    // Each network block is optional. A missing block leaves that network's
                    // earlier object in place, while a present one replaces it with newly trimmed
                    // strings.
                    JSONObject jsAdmod = jsData.GetObject("admod");
                    if (jsAdmod != null)
                    {
                        keyAdsManager.admodEmpty = new AdmodEmpty();
                        keyAdsManager.admodEmpty.keyapp = jsAdmod.GetString("keyapp").Trim();
                        keyAdsManager.admodEmpty.keyBanner = jsAdmod.GetString("keybanner").Trim();
                        keyAdsManager.admodEmpty.keyFullscreen = jsAdmod.GetString("keyinter").Trim();
                        keyAdsManager.admodEmpty.keyRewardVideo = jsAdmod.GetString("keyvideo").Trim();
                    }

                    JSONObject jsUnity = jsData.GetObject("unity");
                    if (jsUnity != null)
                    {
                        keyAdsManager.unityAdsEmpty = new UnityAdsEmpty();
                        keyAdsManager.unityAdsEmpty.keyapp = jsUnity.GetString("id_unity").Trim();
                        keyAdsManager.unityAdsEmpty.id_App = jsUnity.GetString("VideoUnityAds").Trim();
                    }

                    JSONObject jsAdcolonyEmpty = jsData.GetObject("Adcolony");
                    if (jsAdcolonyEmpty != null)
                    {
                        keyAdsManager.adcolonyEmpty = new AdcolonyEmpty();
                        keyAdsManager.adcolonyEmpty.keyapp = jsAdcolonyEmpty.GetString("keyapp").Trim();
                        keyAdsManager.adcolonyEmpty.keyFullscreen = jsAdcolonyEmpty.GetString("keyinter").Trim();
                        keyAdsManager.adcolonyEmpty.keyRewardVideo = jsAdcolonyEmpty.GetString("keyvideo").Trim();
                        keyAdsManager.adcolonyEmpty.keyV4VC = jsAdcolonyEmpty.GetString("V4VCSecretKey").Trim();

                    }
                }

                // Each sale array takes the length of the reply's list, replacing the default size
                // from KeyAdsManager. For example, a saleinap list of 3 numbers gives a 3-element
                // array. Each value is truncated to int.
                JSONArray saleInappJs = js.GetArray("saleinap");
                if (saleInappJs != null)
                {
                    keyAdsManager.saleInapp = new int[saleInappJs.Length];
                    for (int i = 0; i < keyAdsManager.saleInapp.Length; i++)
                    {
                        keyAdsManager.saleInapp[i] = (int) saleInappJs[i].Number;
                    }
                }



                JSONArray saleBoosterJs = js.GetArray("salebooster");
                if (saleBoosterJs != null)
                {
                    keyAdsManager.saleBooster = new int[saleBoosterJs.Length];
                    for (int i = 0; i < keyAdsManager.saleBooster.Length; i++)
                    {
                        keyAdsManager.saleBooster[i] = (int) saleBoosterJs[i].Number;
                    }
                }

                JSONArray saleSkinJs = js.GetArray("saleskin");
                if (saleSkinJs != null)
                {
                    keyAdsManager.saleSkin = new int[saleSkinJs.Length];
                    for (int i = 0; i < keyAdsManager.saleSkin.Length; i++)
                    {
                        keyAdsManager.saleSkin[i] = (int) saleSkinJs[i].Number;
                    }
                }

                // Set for any reply that parses, whether or not it contains sale arrays.
                keyAdsManager.saleShop = true;
            }
        }
        // This check sits outside the error branch, so AdMob setup also runs after a failed
        // request if admodEmpty was filled earlier.
        if (keyAdsManager.admodEmpty != null)
        {
            initAdmods();
            Debug.Log("ADMOD_1  " + keyAdsManager.admodEmpty.keyapp);

        }
    }





    private void initKeyAds()
    {
    }

    public void showBanner()
    {
        Debug.Log("showBanner  " + UtilsGame.GetRemovesAds());
        UtilsGame.GetRemovesAds();
    }

    public void HideBanner()
    {
    }

    public void showInterstitial()
    {
    }

    /// <summary>
    /// nComplete must not be null, because it is invoked without a check. It runs at once and is
    /// then cleared.
    /// </summary>
    public void showVideoReward(Action nComplete)
    {
        onComplete = nComplete;
        onComplete();
        onComplete = null;

    }






    //ADMOD
    #region

    private void initAdmods()
    {
    }

    private void RequestInterstitial()
    {
    }
    private void RequestBanner()
    {
    }

    private void RequestRewardVideoAdmod()
    {
    }

    #endregion
    
    
    /// <summary>
    /// Always returns keyapp as passed. PlayerPrefs is written only when the value stored under
    /// IDAPP_, the type, and the application identifier differs. A missing entry reads as
    /// "chuaads", so the first call saves unless keyapp is that same string.
    /// </summary>
    private string GetKeyApp(string keyapp, string type)
    {
        string tmpKeyapp =
            PlayerPrefs.GetString("IDAPP_" + type + "_" + Application.identifier, "chuaads");
        if (keyapp == tmpKeyapp)
        {
        }
        else
        {
            PlayerPrefs.SetString("IDAPP_" + type + "_" + Application.identifier, keyapp);
            PlayerPrefs.Save();
        }

        return keyapp;
    }

    /// <summary>
    /// Same pattern as GetKeyApp with the IDAPP_Banner_ prefix. GetIDIntertital and GetIDRwardVideo
    /// use IDAPP_Intertital_ and IDAPP_VideoAds_, so each format and type pair gets its own entry.
    /// </summary>
    private string GetIDBanner(string banner, string type)
    {
        string tmpKeyapp =
            PlayerPrefs.GetString("IDAPP_Banner_" + type + "_" + Application.identifier, "chuaads");
        if (banner == tmpKeyapp)
        {
        }
        else
        {
            PlayerPrefs.SetString("IDAPP_Banner_" + type + "_" + Application.identifier, banner);
            PlayerPrefs.Save();
        }

        return banner;
    }

    private string GetIDIntertital(string intertital, string type)
    {
        string tmpKeyapp =
            PlayerPrefs.GetString("IDAPP_Intertital_" + type + "_" + Application.identifier, "chuaads");
        if (intertital == tmpKeyapp)
        {
        }
        else
        {
            PlayerPrefs.SetString("IDAPP_Intertital_" + type + "_" + Application.identifier, intertital);
            PlayerPrefs.Save();
        }

        return intertital;
    }

    private string GetIDRwardVideo(string videoads, string type)
    {
        string tmpKeyapp =
            PlayerPrefs.GetString("IDAPP_VideoAds_" + type + "_" + Application.identifier, "chuaads");
        if (videoads == tmpKeyapp)
        {
        }
        else
        {
            PlayerPrefs.SetString("IDAPP_VideoAds_" + type + "_" + Application.identifier, videoads);
            PlayerPrefs.Save();
        }

        return videoads;
    }
}
