// Hospitality improvements, the money shop and rewarded ads, through the host.
using System.Linq;
using AppodealAds.Unity.Api;
using GalmeliaHost;
using GameAnalyticsSDK;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Galmelia.Tests
{
    /// <summary>
    /// Each test calls Play.Start, drives the hospitality screens with Play.Run commands (call,
    /// click, get, texts) and checks both the text those commands return and the team's data
    /// components read directly.
    /// </summary>
    public class HospitalityTests
    {
        /// <summary>
        /// This is looked up again on each access instead of being kept in a field.
        /// </summary>
        static PlayerTeamData Team => SceneBuilder.Find<PlayerTeamData>();
        static PlayerTeamHospitality Hospitality => Team.PlayerTeamHospitality;
        /// <summary>
        /// n counts from 1, so n = 2 reads element 1 of the named list; the entry is cast to
        /// GameObject, and a list entry of another kind throws InvalidCastException.
        /// </summary>
        static T Data<T>(string list, int n) where T : Component => ((GameObject)SceneBuilder.DataList(list)[n - 1]).GetComponent<T>();

        /// <summary>
        /// The slot is selected before either button is clicked, so the buy button and the Yes
        /// button act on that slot's improvement; the result is the combined output of the three
        /// steps.
        /// </summary>
        static string Buy(int slot) => Play.Run("call HospitalityManager.SelectImprovement " + slot,
            "click HospitalityManager._improvement" + slot + "BuyButton", "click HospitalityManager._buyElementYesButton");

        /// <summary>
        /// Same order as Buy, but with the upgrade button and its confirmation.
        /// </summary>
        static string Upgrade(int slot) => Play.Run("call HospitalityManager.SelectImprovement " + slot,
            "click HospitalityManager._improvement" + slot + "UpgradeButton", "click HospitalityManager._upgradeElementYesButton");

        /// <summary>
        /// Runs the step for slots 1 to 4 in that order and joins the outputs, so one string can be
        /// searched for messages from all four slots.
        /// </summary>
        static string EachSlot(System.Func<int, string> step) => string.Concat(Enumerable.Range(1, 4).Select(step));

        /// <summary>
        /// Only a direct path under the HospitalityManager object is searched; a missing name makes
        /// transform.Find return null, so this throws NullReferenceException rather than returning
        /// false.
        /// </summary>
        static bool Decor(string name) => SceneBuilder.Find<HospitalityManager>().transform.Find(name).gameObject.activeSelf;

        /// <summary>What the hire FSMs do: rider, crew chief and sponsor N of the player's team (a rider and chief of Tier 4).</summary>
        static RiderData Hire(int n)
        {
            var rider = Data<RiderData>("Riders", n);
            var chief = Data<CrewChiefData>("CrewChiefs", n);
            var sponsor = Data<SponsorData>("MainSponsorsBalanced", n);
            // n == 1 fills team 1's first rider, crew chief and sponsor slots; any other n fills
            // team 2's second slots, using list entry n - 1 in both cases.
            if (n == 1) { Team.PlayerTeamTeam1.Rider1 = rider; Team.PlayerTeamTeam1.Rider1Hired = true; Team.PlayerTeamTeam1.CrewChief1 = chief; Team.PlayerTeamTeam1.CrewChief1Hired = true; Team.PlayerTeamSponsors.Sponsor1 = sponsor; Team.PlayerTeamSponsors.Sponsor1Hired = true; }
            else { Team.PlayerTeamTeam2.Rider2 = rider; Team.PlayerTeamTeam2.Rider2Hired = true; Team.PlayerTeamTeam2.CrewChief2 = chief; Team.PlayerTeamTeam2.CrewChief2Hired = true; Team.PlayerTeamSponsors.Sponsor2 = sponsor; Team.PlayerTeamSponsors.Sponsor2Hired = true; }
            return rider;
        }

        /// <summary>
        /// percent / 100f is a float division, so 5 does not truncate to 0. For example, a funding
        /// of 100000 with 5 percent gives 100000 × 1.05, rounded to 105000.
        /// </summary>
        static int Funding(int n, int percent) => Mathf.RoundToInt(Data<SponsorData>("MainSponsorsBalanced", n).Information.MonthlyFunding * (1 + percent / 100f));

        [Fact]
        public void PickingASlotPointsTheYesButtonAtItsImprovementAndShowsItsCosts()
        {
            Play.Start();
            // The buy view is switched to FameBonus before the _fame texts are read, so the level
            // 1 cost and bonus are on screen.
            string view = Play.Run("call HospitalityManager.SelectImprovement 3", "click HospitalityManager._improvement3BuyButton",
                "call HospitalityManager.setImprovementBuyView FameBonus", "texts _fame");
            Assert.Contains("_fameCurrentCostValueText = 300000 $", view);
            Assert.Contains("_fameCurrentLevelBonusText = +5", view);
            string bought = Play.Run("click HospitalityManager._buyElementYesButton", "texts _fame");
            Assert.True(Hospitality.FameImprovementBought);
            // Selecting slot 3 must buy only the fame improvement, which shows the Yes button
            // followed the selected slot.
            Assert.False(Hospitality.CrewStatsImprovementBought || Hospitality.PartsImprovementBought || Hospitality.SponsorImprovementBought);
            // After buying, the texts move on to level 2: an upgrade cost of 500000 and a +10
            // bonus.
            Assert.Contains("_fameUpgradeCostValueText = 500000 $", bought);
            Assert.Contains("_fameNextLevelBonusText = +10", bought);
        }

        [Fact]
        public void BuyingEachImprovementGivesItsLevel1Bonus()
        {
            Play.Start();
            RiderData rider = Hire(1);
            CrewChiefData chief = Team.PlayerTeamTeam1.CrewChief1;
            string output = EachSlot(Buy);
            // The level 1 bonus adds 0.01 over the base value; the last argument compares floats
            // to 4 decimal places.
            Assert.Equal(rider.Characteristics.BaseCornerEntry + 0.01f, rider.Characteristics.CornerEntry, 4);
            Assert.Equal(chief.Characteristics.BaseTopSpeed + 0.01f, chief.Characteristics.TopSpeed, 4);
            Assert.Contains("UpdateRider1Data", output);
            Assert.Contains("UpdateCrewChief1Data", output);
            // Only team 1 has hires, so the update is sent only for rider 1 and crew chief 1.
            Assert.DoesNotContain("UpdateRider2Data", output);
            Assert.Equal(3, Hospitality.monthExpectationForReceivingPart);
            Assert.Equal(3, SceneBuilder.Find<OrderPartsManager>().expectationPartMonth);
            Assert.Contains("orderPartsManagerFSM: CheckPartStatus", output);
            Assert.Contains("Bike2TSPMonthSubstractInt = 1", Play.Run("get Bike2TSPMonthSubstractInt"));
            Assert.True(Hospitality.FameImprovementBought);
            Assert.Equal(5, HospitalityManager.FameLevel1Bonus);
            Assert.Contains("Sponsor1MonthlyFundingInt = " + Funding(1, 5), Play.Run("get Sponsor1MonthlyFundingInt"));
            // Each of the four purchases deducts its cost once, so four events are expected.
            Assert.Equal(4, PlayMakerFSM.SentEvents.Count(e => e == "hospitalityManagerFSM: SubstractElementCosts"));
            Assert.All(new[] { "CrewStatsBuffetTable", "CrewStatsBuffetLevel1", "PartsOfficeLevel1", "FameBarLevel1", "SponsorOfficeLevel1" }, d => Assert.True(Decor(d)));
        }

        [Fact]
        public void UpgradingToLevels2And3AppliesTheirBonusAndLocksTheNextLevel()
        {
            Play.Start();
            RiderData rider = Hire(1);
            EachSlot(Buy);
            string level2 = EachSlot(Upgrade);
            // Level 2 adds 0.02, parts arrive in 2 months instead of 3, and sponsor funding gets
            // 10 percent.
            Assert.Equal(rider.Characteristics.BaseCornerExit + 0.02f, rider.Characteristics.CornerExit, 4);
            Assert.Equal(2, Hospitality.monthExpectationForReceivingPart);
            Assert.Contains("Sponsor1MonthlyFundingInt = " + Funding(1, 10), Play.Run("get Sponsor1MonthlyFundingInt"));
            // At level 2, each slot shows the lock module for level 3 rather than the upgrade
            // button.
            Assert.All(Enumerable.Range(1, 4), n => Assert.Contains("ShowElement" + n + "LockModule", level2));
            string locks = Play.Run("texts LockModule");
            Assert.Contains("_improvement1LockModuleFameValueText = 400", locks);
            Assert.Contains("_improvement4LockModuleFameValueText = 600", locks);
            Assert.True(Decor("PartsOfficeLevel2"));

            string level3 = EachSlot(Upgrade);
            // At level 3 the bonus is 0.03, parts take 1 month and funding gets 15 percent.
            Assert.Equal(rider.Characteristics.BaseTopSpeed + 0.03f, rider.Characteristics.TopSpeed, 4);
            Assert.Equal(1, Hospitality.monthExpectationForReceivingPart);
            Assert.Contains("Sponsor1MonthlyFundingInt = " + Funding(1, 15), Play.Run("get Sponsor1MonthlyFundingInt"));
            Assert.Equal(3, Hospitality.FameImprovementCurrentLevel);
            Assert.Equal(15, HospitalityManager.FameLevel3Bonus);
            Assert.All(Enumerable.Range(1, 4), n => Assert.Contains("SetElement" + n + "MaxLevelUI", level3));
            Assert.Contains("_sponsorCurrentLevelText = Level 3", Play.Run("texts _sponsor"));
            Assert.True(Decor("CrewStatsBuffetLevel3"));
            // Showing the level 3 decor hides the level 2 decor.
            Assert.False(Decor("CrewStatsBuffetLevel2"));
        }

        [Fact]
        public void ANewHireGetsTheBoughtBonuses()
        {
            Play.Start();
            // Slot 1 ends at level 2 and slot 4 at level 1 before anyone is hired for team 2.
            Buy(1);
            Upgrade(1);
            Buy(4);
            RiderData rider = Hire(2);
            // The bought bonuses are applied to hire 2 by calling the manager's methods directly.
            Play.Run("call HospitalityManager.GiveImprovementsBonusToHiredRider 2", "call HospitalityManager.GiveImprovementsBonusToHiredCrewChief 2",
                "call HospitalityManager.SetSponsorMonthlyFundingGlobalVariable 2");
            CrewChiefData chief = Team.PlayerTeamTeam2.CrewChief2;
            // The slot 1 level 2 bonus of 0.02 reaches the new rider and crew chief, and the slot
            // 4 level 1 bonus adds 5 percent to sponsor 2's funding.
            Assert.Equal(rider.Characteristics.BaseCornerEntry + 0.02f, rider.Characteristics.CornerEntry, 4);
            Assert.Equal(chief.Characteristics.BaseCornerExit + 0.02f, chief.Characteristics.CornerExit, 4);
            Assert.Contains("Sponsor2MonthlyFundingInt = " + Funding(2, 5), Play.Run("get Sponsor2MonthlyFundingInt"));
        }

        [Fact]
        public void AMoneyPackIsCreditedOnlyWhenTheStorePaid()
        {
            Play.Start();
            GameAnalytics.Events.Clear();
            // The store has not reported a payment, so the pack credits nothing and the starting
            // balance of 3000000 stays.
            string unpaid = Play.Run("call ShopManager.BuyMoneyPack1 500000", "get CurrentBalanceInt");
            Assert.Contains("Nothing credited", unpaid);
            Assert.Contains("CurrentBalanceInt = 3000000", unpaid);
            string passed = Play.Run("call TaldeNix.GALMELIA.Behaviours.Managers.ShopManager.BuyMoneyPack2 70000",
                "call AppStore.SetPaidForTest true", "call ShopManager.BuyMoneyPack3 90000", "get CurrentBalanceInt");
            Assert.DoesNotContain(" paid", passed);
            Assert.Contains("CurrentBalanceInt = 3000000", passed);
            // The flag is set directly here, and the finally block clears it, so later tests again
            // see an unpaid store.
            AppStore.SetPaidForTest(true);
            try
            {
                string paid = Play.Run("call ShopManager.BuyMoneyPack2 1000000", "get CurrentBalanceInt");
                Assert.Contains("FSM saveManagerFSM: SaveCurrentBalance", paid);
                // A paid pack adds its amount and saves the balance: 3000000 + 1000000 = 4000000.
                Assert.Contains("CurrentBalanceInt = 4000000", paid);
                // Pack 2, bought before GDPRConsentBool is set, leaves GameAnalytics.Events empty;
                // once consent is set, pack 5 records exactly one business event.
                Assert.Empty(GameAnalytics.Events);
                Play.Run("set GDPRConsentBool true", "call ShopManager.BuyMoneyPack5 5000000");
                Assert.Equal(new[] { "NewBusinessEventGooglePlay USD 1199 MoneyPack MoneyPack5 Shop" }, GameAnalytics.Events);
            }
            finally
            {
                AppStore.SetPaidForTest(false);
            }
        }

        [Fact]
        public void AWatchedRewardedAdAddsItsMoneyAndRestoresTheSound()
        {
            // Reset is called at both ends, so this test starts from, and leaves behind, a fresh
            // Appodeal state.
            Appodeal.Reset();
            Play.Start();
            AudioMixer mixer = Resources.Load<AudioMixer>("masterMixer");
            // Volumes that differ from the defaults let the final check tell restored values apart
            // from values that were reset.
            mixer.SetFloat("AmbienceVolume", -5);
            mixer.SetFloat("MusicVolume", -12);
            try
            {
                // Before InitializeAppodealSDK, a rewarded ad fails with a popup and the balance
                // is unchanged.
                string early = Play.Run("call AdManager.ShowRewarded 50000", "get CurrentBalanceInt");
                Assert.Contains("FSM purchaseFailedMenuFSM: ShowPopUp", early);
                Assert.Contains("CurrentBalanceInt = 3000000", early);

                string watched = Play.Run("call AdManager.InitializeAppodealSDK", "call AdManager.ShowRewarded 50000", "get CurrentBalanceInt");
                Assert.Contains("Ads: rewarded video shown", watched);
                Assert.Contains("FSM saveManagerFSM: SaveCurrentBalance", watched);
                Assert.Contains("FSM purchaseDoneMenuFSM: AdDisplayDone", watched);
                // 3000000 + 50000 from the watched ad.
                Assert.Contains("CurrentBalanceInt = 3050000", watched);

                float ambience, music;
                Play.Run("call AdManager.onRewardedVideoShown");
                mixer.GetFloat("AmbienceVolume", out ambience);
                mixer.GetFloat("MusicVolume", out music);
                // While the video is shown, both channels are muted at -80.
                Assert.Equal(new[] { -80f, -80f }, new[] { ambience, music });
                Play.Run("call AdManager.onRewardedVideoClosed true");
                mixer.GetFloat("AmbienceVolume", out ambience);
                mixer.GetFloat("MusicVolume", out music);
                // Closing the video brings back the exact volumes set before it.
                Assert.Equal(new[] { -5f, -12f }, new[] { ambience, music });
            }
            finally
            {
                Appodeal.Reset();
            }
        }

        [Fact]
        public void FamePointsUnlockTheNextLevelOrShowItsLock()
        {
            Play.Start();
            // With 250 fame points, slots 2 and 3 may move to the next level, while slot 4 shows
            // its lock asking for 300.
            Team.PlayerProgression.CurrentFamePointsInt = 250;
            Assert.Contains("SetElement2UpgradeButtonUI", Buy(2));
            Assert.Contains("SetElement3UpgradeButtonUI", Buy(3));
            string locked = Buy(4);
            Assert.Contains("ShowElement4LockModule", locked);
            Assert.DoesNotContain("SetElement4UpgradeButtonUI", locked);
            Assert.Contains("_improvement4LockModuleFameValueText = 300", Play.Run("texts LockModule"));
            // After slot 2 is upgraded, its next level needs more than 250 points, so its lock
            // appears.
            Assert.Contains("ShowElement2LockModule", Upgrade(2));
            Team.PlayerProgression.CurrentFamePointsInt = 1000;
            Assert.DoesNotContain("Element3", Upgrade(3));
        }

        [Fact]
        public void WithoutTheImprovementANewHireKeepsHisBaseValues()
        {
            Play.Start();
            RiderData rider = Hire(1);
            // The corner entry is lowered 0.05 below base first, so the check proves the bonus
            // call, with nothing bought, neither adds a bonus nor resets the value to base.
            rider.Characteristics.CornerEntry = rider.Characteristics.BaseCornerEntry - 0.05f;
            Play.Run("call HospitalityManager.GiveImprovementsBonusToHiredRider 1", "call HospitalityManager.SetSponsorMonthlyFundingGlobalVariable 1");
            Assert.Equal(rider.Characteristics.BaseCornerEntry - 0.05f, rider.Characteristics.CornerEntry, 4);
            // Funding(1, 0) is the sponsor's base monthly funding, rounded.
            Assert.Contains("Sponsor1MonthlyFundingInt = " + Funding(1, 0), Play.Run("get Sponsor1MonthlyFundingInt"));
        }
    }
}
