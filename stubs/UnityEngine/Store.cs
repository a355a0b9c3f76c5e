// Stand-in for the app store's purchases, not the store: it refuses every purchase. Only a test's
// own call can set it to pay (pays is internal, visible to the tests alone).
using System;
using System.Collections.Generic;

public static class Store
{
    internal static bool pays;
    public static readonly List<string> asked = new();

    // True when the purchase is paid.
    public static bool Purchase(string product)
    {
        asked.Add(product);
        Console.WriteLine($"store: purchase of {product} " + (pays ? "paid" : "refused"));
        return pays;
    }
}
