//充值商品 (GameInit.ShopLieBiao 的下标)
public enum ShopListType
{
    NoAds = 0,
    SPack,
    LPack,
    XLPack
}
