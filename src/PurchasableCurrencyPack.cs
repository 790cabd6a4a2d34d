/// <summary>
/// 課金通貨のパック
/// </summary>
public class PurchasableCurrencyPack
{
}
