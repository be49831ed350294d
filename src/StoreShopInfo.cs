//商店返回的商品价格
public class StoreShopInfo
{
    public string Purchaseid;
    //货币简称
    public string CurName;
    public string Productprice;
}
