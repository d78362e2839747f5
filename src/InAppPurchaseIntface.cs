using UnityEngine;

/// <summary>
/// This class is empty. Purchases go through SyvezaAndroidIntface.purchaseProduct.
/// </summary>
public class InAppPurchaseIntface
{
}
