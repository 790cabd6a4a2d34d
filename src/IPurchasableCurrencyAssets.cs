/// <summary>
/// Contract for any source that supplies an array of PurchasableCurrencyPack entries.
/// </summary>
public interface IPurchasableCurrencyAssets
{
    // 購入可能な通貨パック
    PurchasableCurrencyPack[] purchasableCurrencyPack { get; }
}
