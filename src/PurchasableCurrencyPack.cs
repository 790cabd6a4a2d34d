/// <summary>
/// 課金通貨のパック (購入の処理はまだない)
/// </summary>
public class PurchasableCurrencyPack
{
}
