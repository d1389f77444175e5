// Stand-in for the app store's purchase records (not its code): it owns nothing, so a restore finds
// nothing; only a test's own call adds a product.
using System;
using System.Collections.Generic;

public static class AppStore
{
    static HashSet<string> owned = new HashSet<string>();

    public static void GrantForTest(string productId) => owned.Add(productId);

    public static bool Owns(string productId)
    {
        Console.WriteLine("Store: " + productId + (owned.Contains(productId) ? " owned" : " not owned"));
        return owned.Contains(productId);
    }
}
