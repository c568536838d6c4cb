// Stand-in for the billing plugin: no store can be reached here, so no purchase is ever paid and this
// event is never raised.
using System;

public static class PurchaseHandler
{
    public static event Action<string, string> ItemPurchasedSuccessFully;
}
