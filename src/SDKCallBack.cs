using System.Collections.Generic;
using UnityEngine;
using IxlaTorGame.Tools.IAP;

/// <summary>
/// 游戏这边的SDK回调: 第一次取 Instance 时接上 IxlatorIAPSDK 的广告、价格、购买回调, 声明去广告商品并查询价格;
/// 回调再交给游戏设置的 OnBackVideoAdsFinish / OnBackVideoAdsClose / OnBackBuy.
/// </summary>
public class SDKCallBack : SingleClass<SDKCallBack>
{
    //激励视频看完
    public System.Action OnBackVideoAdsFinish;
    //全屏广告(视频或插屏)关闭
    public System.Action OnBackVideoAdsClose;
    //购买结果 "id:::::成功1/0:::::0:::::0:::::0:::::恢复1/0"
    public System.Action<string> OnBackBuy;
    //是否已拿到商店价格
    public bool IsHadStoreInfo;
    public List<StoreShopInfo> StoreShopInfoList = new List<StoreShopInfo>();
    //当前购买的商品
    public ShopListType CurBuyId;

    public SDKCallBack()
    {
        IxlatorIAPSDK.finshRewardedVedioCallBack = FinshRewardedVedio;
        IxlatorIAPSDK.notfinshRewardedVedioCallBack = NotFinshRewardedVedio;
        IxlatorIAPSDK.closeAdCallBack = CloseAd;
        IxlatorIAPSDK.purchaseCallBack = Purchase;
        IxlatorIAPSDK.getProductPriceCallBack = GetProductPrice;
        //先声明非消耗型商品(去广告) 再查价格
        SingleClass<IxlaTorSdk>.Instance.DeclareNoneConsumableProducts();
        InitAgain();
    }

    //重新查询商品价格
    public void InitAgain()
    {
        IxlatorIAPSDK.getProductsPrice(SingleClass<GameInit>.Instance.ShopLieBiao);
    }

    public void Buy(string productId, int type)
    {
        IxlatorIAPSDK.purchaseProduct(productId, type);
    }

    //购买类型: 0 消耗型(钻石), 1 非消耗型(去广告)
    public int GetBuyIdType(ShopListType id)
    {
        return id == ShopListType.NoAds ? 1 : 0;
    }

    void FinshRewardedVedio(string vediotag)
    {
        if (OnBackVideoAdsFinish != null)
        {
            OnBackVideoAdsFinish();
        }
    }

    //没看完: 不给奖励, 之后的关闭回调照常
    void NotFinshRewardedVedio(string vediotag)
    {
        Debug.Log("Video not finished:" + vediotag);
    }

    void CloseAd()
    {
        if (OnBackVideoAdsClose != null)
        {
            OnBackVideoAdsClose();
        }
    }

    void Purchase(string purchaseid, int ifpurchase_success, int isRestore)
    {
        if (OnBackBuy != null)
        {
            //中间三项为订单信息, 这里的SDK不回传, 填0
            OnBackBuy(purchaseid + ":::::" + ifpurchase_success + ":::::0:::::0:::::0:::::" + isRestore);
        }
    }

    void GetProductPrice(string ret_purchaseid, string currencyshortname, string productprice, int ifgetproduct_success)
    {
        if (ifgetproduct_success != 1)
        {
            return;
        }
        StoreShopInfo info = StoreShopInfoList.Find(s => s.Purchaseid == ret_purchaseid);
        if (info == null)
        {
            info = new StoreShopInfo();
            info.Purchaseid = ret_purchaseid;
            StoreShopInfoList.Add(info);
        }
        info.CurName = currencyshortname;
        info.Productprice = productprice;
        IsHadStoreInfo = true;
    }
}
