using System.Text.RegularExpressions;

/// <summary>
/// Purchase bridge for WindowsBank: asks the store for a product and, once the store reports it
/// paid, pays the jewels its id names (an id ending in 540diamond pays 540) as ten pickups.
/// </summary>
public class IAPScript
{
    public static WindowsBank scrWindowsBank;

    public static void purchaseProduct(string productId, string payload)
    {
        AppStore.Purchase(productId, payload, OnPurchaseResult);
    }

    static void OnPurchaseResult(string productId, bool paid)
    {
        if (paid && scrWindowsBank != null)
        {
            int jewels = int.Parse(Regex.Match(productId, @"(\d+)diamond$").Groups[1].Value);
            scrWindowsBank.SpawnJewel(10, jewels);
        }
    }
}
