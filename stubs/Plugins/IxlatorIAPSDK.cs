// Stand-in for the Ixlator ad / billing / analytics SDK (IxlaTorGame.Tools.IAP.IxlatorIAPSDK). No ad network
// or store answers here: a rewarded video and an interstitial are always ready and finish on the next frame
// (driven by a "[IxlatorIAPSDK]" object's Update, so whatever Time.timeScale is); the store knows only the
// products a test registers, and a purchase is paid only when a test said so (SetNextPurchasePaid).
// The game hears back through the callback fields, which its SDKCallBack sets.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IxlaTorGame.Tools.IAP
{
    public static class IxlatorIAPSDK
    {
        public static delfinshRewardedVedioCallBack finshRewardedVedioCallBack;
        public static delnotfinshRewardedVedioCallBack notfinshRewardedVedioCallBack;
        public static delcloseAdCallBack closeAdCallBack;
        public static delpurchaseCallBack purchaseCallBack;
        public static delgetProductPriceCallBack getProductPriceCallBack;

        public static readonly List<string> AnalyticsEvents = new List<string>();   // gameAnalyticsEvent 记录
        public static bool BannerShown;
        public static string[] NoneConsumableProducts = new string[0];

        static readonly Dictionary<string, string[]> products = new Dictionary<string, string[]>();   // id -> 货币, 价格
        static bool nextPurchasePaid;
        static IxlatorIAPSDKRunner runner;

        public static void initBanner(IntPtr[] adIds, int count)
        {
            BannerShown = true;
            Debug.Log("IxlatorIAPSDK initBanner " + count);
        }

        public static float getBannerHeightPx()
        {
            return BannerShown ? 150f : 0f;
        }

        public static void removeBanner()
        {
            BannerShown = false;
            Debug.Log("IxlatorIAPSDK removeBanner");
        }

        public static void initRewardVideoWithPlacement(IntPtr[] placements, IntPtr[] adIds, int count)
        {
            Debug.Log("IxlatorIAPSDK initRewardVideo " + count);
        }

        public static void initIntersitialWithPlacement(IntPtr[] placements, IntPtr[] adIds, int count)
        {
            Debug.Log("IxlatorIAPSDK initIntersitial " + count);
        }

        public static int ifSucFetchIncentivizedVideoWithPlacement(string placement)
        {
            return 1;
        }

        public static int isBigAdAvailableWithPlacement(string placement)
        {
            return 1;
        }

        public static void showIncentivizedVideoWithPlacement(string placement)
        {
            Debug.Log("IxlatorIAPSDK showIncentivizedVideo " + placement);
            NextFrame(() =>
            {
                finshRewardedVedioCallBack?.Invoke(placement);
                closeAdCallBack?.Invoke();
            });
        }

        public static void showIntersitialWithPlacement(string placement)
        {
            Debug.Log("IxlatorIAPSDK showIntersitial " + placement);
            NextFrame(() => closeAdCallBack?.Invoke());
        }

        public static void declareNoneConsumableProducts(string[] productIds)
        {
            NoneConsumableProducts = productIds;
        }

        public static void getProductsPrice(string[] productIds)
        {
            foreach (string id in productIds)
            {
                string[] p;
                if (products.TryGetValue(id, out p))
                    getProductPriceCallBack?.Invoke(id, p[0], p[1], 1);
                else
                    getProductPriceCallBack?.Invoke(id, "", "", 0);
            }
        }

        public static void purchaseProduct(string productId, int type)
        {
            bool paid = nextPurchasePaid;
            nextPurchasePaid = false;
            Debug.Log("IxlatorIAPSDK purchaseProduct " + productId);
            NextFrame(() => purchaseCallBack?.Invoke(productId, paid ? 1 : 0, 0));
        }

        public static void gameAnalyticsEvent(string eventString)
        {
            AnalyticsEvents.Add(eventString);
            Debug.Log("IxlatorIAPSDK gameAnalyticsEvent " + eventString);
        }

        // 仅供测试: 商店认得这个商品
        public static void RegisterProduct(string productId, string currencyshortname, string productprice)
        {
            products[productId] = new[] { currencyshortname, productprice };
        }

        // 仅供测试: 下一次购买付款成功 (只用一次)
        public static void SetNextPurchasePaid(bool paid)
        {
            nextPurchasePaid = paid;
        }

        // 下一帧执行
        static void NextFrame(Action action)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[IxlatorIAPSDK]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<IxlatorIAPSDKRunner>();
            }
            runner.pending.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
        }
    }

    // 每帧都跑 (不受 Time.timeScale 影响), 把上一帧排下的广告/购买回调发出去
    public class IxlatorIAPSDKRunner : MonoBehaviour
    {
        internal readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        void Update()
        {
            foreach (KeyValuePair<int, Action> p in pending.ToArray())
            {
                if (p.Key < Time.frameCount)
                {
                    pending.Remove(p);
                    p.Value();
                }
            }
        }
    }
}
