// Stand-in for the app store (in-app purchases) that pays for the shop's money packs. Written for the host and tests; no store SDK's code.
using System.Runtime.CompilerServices;

// Only the tests may make the store paid: the host's commands reach public members only.
[assembly: InternalsVisibleTo("Galmelia.Tests")]

/// <summary>
/// The app store. No payment can be made here, so every purchase is unpaid; only a test's own call to
/// SetPaidForTest(true) makes purchases paid.
/// </summary>
public static class AppStore
{
    public static bool Paid { get; private set; }

    internal static void SetPaidForTest(bool paid)
    {
        Paid = paid;
    }

    /// <summary>Asks the store to pay for the product; true when paid. Prints "Store: &lt;product&gt; paid|unpaid".</summary>
    public static bool Purchase(string product)
    {
        UnityEngine.Engine.Output.WriteLine("Store: " + product + (Paid ? " paid" : " unpaid"));
        return Paid;
    }
}
