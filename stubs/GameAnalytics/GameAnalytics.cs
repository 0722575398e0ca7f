// Stand-in for the GameAnalytics Unity SDK (GameAnalyticsSDK): GameAnalytics. Written from the project's callers; not GameAnalytics' code.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Analytics. Nothing is sent anywhere: each event is printed as "Analytics &lt;event&gt; &lt;values&gt;" on
    /// Engine.Output and kept, without the "Analytics " prefix, in Events.
    /// </summary>
    public static class GameAnalytics
    {
        /// <summary>The events in order, e.g. "NewBusinessEventGooglePlay USD 99 MoneyPack MoneyPack1 Shop".</summary>
        public static readonly List<string> Events = new List<string>();

        public static void Initialize()
        {
            Record("Initialize");
        }

        /// <summary>
        /// Drops receipt and signature, which the SDK uses to validate purchases.
        /// </summary>
        public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
        {
            Record("NewBusinessEventGooglePlay " + currency + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + itemType + " " + itemId + " " + cartType);
        }

        private static void Record(string line)
        {
            Events.Add(line);
            Engine.Output.WriteLine("Analytics " + line);
        }
    }
}
