/*
 * Plain data classes for ad settings. KeyAdsManager holds the on/off flag, the ad type, one key
 * object per network and the sale arrays, which AdsManager fills from a server reply.
 */
using HTTPRequestData;
using JSON;
using UnityEngine;

public class KeyAdsManager
{
    public int idApp;

    public AdmodEmpty admodEmpty;
    public AdcolonyEmpty adcolonyEmpty;
    public UnityAdsEmpty unityAdsEmpty;


    public int typeAds = 1;

    public bool isON = true;

    public bool saleShop;

    /// <summary>
    /// These default sizes apply only until a reply containing the matching list replaces the array
    /// with that list's length.
    /// </summary>
    public int[] saleBooster = new int[4];

    public int[] saleSkin = new int[30];

    public int[] saleInapp = new int[6];

    public int combox = 1;
}

public class AdmodEmpty
{
    public string keyapp = "";
    public string keyBanner = "";
    public string keyFullscreen = "";
    public string keyRewardVideo = "";
}

public class AdcolonyEmpty
{
    public string keyapp = "";
    public string keyFullscreen = "";
    public string keyRewardVideo = "";
    public string keyV4VC = "";
}

public class UnityAdsEmpty
{
    public string keyapp = "";
    public string id_App = "";
}
