/*
 * Registers banner, interstitial and rewarded-video placements with the IxlaTorGame IAP SDK, and
 * declares one non-consumable product taken from the first shop list entry. Init picks which ad
 * kinds to set up from the player's NoAds flag. Banner setup also writes the banner height into
 * GameInit, and sets it to zero in boss mode or when there is no network. Each string array is
 * copied into unmanaged ANSI memory and passed to the SDK as pointers along with its length.
 */
using UnityEngine;

/// <summary>
/// Sets up the Ixlator ad placements and declares the one-time purchase.
/// </summary>
public class IxlaTorSdk : SingleClass<IxlaTorSdk>
{

    string[] BannerAdsId = { "YOUR_BANNER_AD_UNIT_ID" };

    string[] VideoAdsName = { "VideoAdsName" };

    string[] VideoAdsId = { "YOUR_VIDEO_AD_UNIT_ID" };

    string[] InsertAdsName = { "InsertAdsName" };

    string[] InsertAdsId = { "YOUR_INTERSTITIAL_AD_UNIT_ID" };
    public void Init()
    {

        // When NoAds is 1, the banner is skipped, so BannerH is not written here. Video and
        // interstitial ads are still set up.
        if (SingleClass<Player>.Instance.NoAds == 1)
        {
            Debug.Log("in IxlaTorSdk Start 2");
            InitVideoAds();
            InitInsertAds();
        }
        else
        {
            InitBannerAds();
            InitVideoAds();
            InitInsertAds();
        }
    }
    void InitBannerAds()
    {

        System.IntPtr[] BannerAdsIdPtr = StringToIntPtr(BannerAdsId);
        IxlaTorGame.Tools.IAP.IxlatorIAPSDK.initBanner(BannerAdsIdPtr, BannerAdsIdPtr.Length);
        SingleClass<GameInit>.Instance.BannerH = IxlaTorGame.Tools.IAP.IxlatorIAPSDK.getBannerHeightPx();
        if (SingleClass<GameInit>.Instance.IsBoss)
        {
            SingleClass<GameInit>.Instance.BannerH = 0;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleClass<GameInit>.Instance.BannerH = 0;
        }

    }
    void InitInsertAds()
    {
        // Names and IDs are paired by index. The count passed is the ID array's length, so the
        // name array must be at least as long.
        System.IntPtr[] InsertAdsNamePtr = StringToIntPtr(InsertAdsName);
        System.IntPtr[] InsertAdsIdPtr = StringToIntPtr(InsertAdsId);
        IxlaTorGame.Tools.IAP.IxlatorIAPSDK.initIntersitialWithPlacement(InsertAdsNamePtr, InsertAdsIdPtr, InsertAdsIdPtr.Length);
 
    }

    void InitVideoAds()
    {
        System.IntPtr[] VideoAdsNamePtr = StringToIntPtr(VideoAdsName);
        System.IntPtr[] VideoAdsIdPtr = StringToIntPtr(VideoAdsId);
        IxlaTorGame.Tools.IAP.IxlatorIAPSDK.initRewardVideoWithPlacement(VideoAdsNamePtr, VideoAdsIdPtr, VideoAdsIdPtr.Length);

    }

    public void DeclareNoneConsumableProducts()
    {
        string[] NoneConsumableProductsId = { SingleClass<GameInit>.Instance.ShopLieBiao[0] };
        IxlaTorGame.Tools.IAP.IxlatorIAPSDK.declareNoneConsumableProducts(NoneConsumableProductsId);
    }
    System.IntPtr[] StringToIntPtr(string[] S)
    {
        System.IntPtr[] intptrItems = new System.IntPtr[S.Length];
        for (int i = 0; i < S.Length; i++)
        {
            intptrItems[i] = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAnsi(S[i]);

        }
        return intptrItems;
    }
}
