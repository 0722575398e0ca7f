/*
 * Exercises the roster screen through RosterManager commands: riders and crew chiefs listed by
 * tier and selected with toggles, hiring, the fired lists, the empty-tier warning, sponsors on
 * offer and bike choice. Helpers read private fields by reflection, turn save-list GameObjects
 * into components, filter the riders and chiefs a tier still has open to hire, and scrape texts
 * output into a field-to-text map. Count counts output lines that name an FSM event, which is how
 * tests learn how many list toggles were shown. Every test starts a fresh game with Play.Start.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GalmeliaHost;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers;
using UnityEngine;
using Xunit;
using Tiers = TaldeNix.GALMELIA.Behaviours.Managers.RosterManager.Tiers;

namespace Galmelia.Tests
{
    public class RosterTests
    {
        /// <summary>
        /// Prefix for RosterManager method calls.
        /// </summary>
        const string R = "call RosterManager.";
        /// <summary>
        /// Both are looked up in the built scene on each use.
        /// </summary>
        static PlayerTeamData Team => SceneBuilder.Find<PlayerTeamData>();
        static RosterManager Roster => SceneBuilder.Find<RosterManager>();
        /// <summary>
        /// Reads a private instance field by name; GetField returns null for an unknown name, so a
        /// misspelt name fails with NullReferenceException.
        /// </summary>
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        static List<T> Data<T>(IEnumerable list) => list.Cast<GameObject>().Select(g => g.GetComponent<T>()).ToList();
        /// <summary>
        /// Riders of tier t still available and not hired elsewhere, in save-list order; the tests
        /// use this pool to check what the roster offers.
        /// </summary>
        static List<RiderData> Riders(Tiers t) => Data<RiderData>(SaveDatasManager.INSTANCE.RidersArrayList)
            .Where(r => r.Information.Tier == t && r.ContractStatus.Available && !r.ContractStatus.HiredInOtherTeam).ToList();
        static List<CrewChiefData> Chiefs(Tiers t) => Data<CrewChiefData>(SaveDatasManager.INSTANCE.CrewChiefsArrayList)
            .Where(c => c.Information.Tier == t && c.ContractStatus.Available && !c.ContractStatus.HiredInOtherTeam).ToList();
        /// <summary>
        /// The parent under which the selected rider's model is created.
        /// </summary>
        static Transform RiderRoot => ((RiderRosterController)Field(Roster, "_riderRosterController")).RiderRootGO.transform;
        /// <summary>
        /// The ArrayList held by a PlayMaker array-list proxy stored in a private field.
        /// </summary>
        static ArrayList Proxy(object o, string f) => ((PlayMakerArrayListProxy)Field(o, f))._arrayList;
        /// <summary>
        /// Reads a PlayMaker global GameObject variable, set by the roster on selection, and
        /// returns its component T.
        /// </summary>
        static T Selected<T>(string global) => FsmVariables.GlobalVariables.GetFsmGameObject(global).Value.GetComponent<T>();
        /// <summary>
        /// Matches ": " plus the event name as a prefix, so "ShowToggleRider" counts
        /// ShowToggleRider1 to ShowToggleRider5 alike.
        /// </summary>
        static int Count(string printed, string e) => printed.Split('\n').Count(l => l.Contains(": " + e));

        /// <summary>The controller's texts (texts command) as field name => text.</summary>
        static Dictionary<string, string> Shown(string controller) => Play.Run("texts " + controller + ".").Split('\n').Where(l => l.Contains(" = "))
            .ToDictionary(l => l.Substring(0, l.IndexOf(" = ")).Split('.').Last(), l => l.Substring(l.IndexOf(" = ") + 3).Trim());

        /// <summary>
        /// The first n list entries, for example _rider1Name to _rider3Name for n = 3.
        /// </summary>
        static List<string> Listed(Dictionary<string, string> shown, string kind, int n) => Enumerable.Range(1, n).Select(i => shown[kind + i + "Name"]).ToList();

        [Fact]
        public void BrowsingRidersListsSomeOfTheTierAndSelectsTheFirst()
        {
            Play.Start();
            string init = Play.Run(R + "InitRidersRoster true");
            // Between 3 and 5 toggles are shown, and the rest of the five are hidden.
            int n = Count(init, "ShowToggleRider");
            Assert.InRange(n, 3, 5);
            Assert.Equal(5 - n, Count(init, "HideToggleRider"));
            var shown = Shown("_riderRosterController");
            List<string> names = Listed(shown, "_rider", n);
            // Every listed name belongs to the open tier-1 pool.
            Assert.Subset(new HashSet<string>(Riders(Tiers.Tier1).Select(r => r.Information.Name)), new HashSet<string>(names));
            // The first listed rider is selected; his name, race number, wage with " $" and the
            // global wage variable all match.
            RiderData first = Selected<RiderData>("CurrentlySelectedRiderGO");
            Assert.Equal(names[0], first.Information.Name);
            Assert.Equal(names[0], shown["_riderName"]);
            Assert.Equal(first.Information.RaceNumber.ToString(), shown["_riderRaceNumber"]);
            Assert.Equal(first.Information.MonthlyWage + " $", shown["_riderWage"]);
            Assert.Contains("= " + first.Information.MonthlyWage, Play.Run("get CurrentlySelectedRiderMonthlyWageInt"));
            // Exactly one model clone sits under the root.
            Assert.Equal("RiderModel(Clone)", RiderRoot.Cast<Transform>().Single().name);
        }

        [Fact]
        public void SwitchingOnARiderToggleShowsThatRider()
        {
            Play.Start();
            Play.Run(R + "InitRidersRoster true");
            // The current model is kept to check it is destroyed; Unity's == null reports true for
            // a destroyed object.
            Transform model = RiderRoot.GetChild(0);
            Play.Run("click RosterManager._rider3Toggle", "frames 1");
            var shown = Shown("_riderRosterController");
            Assert.Equal(shown["_rider3Name"], shown["_riderName"]);
            Assert.Equal(shown["_rider3Name"], shown["_contractRiderName"]);
            Assert.Contains("CurrentlySelectedRiderGO = " + shown["_rider3Name"], Play.Run("get CurrentlySelectedRiderGO"));
            // The old model is gone and one new model replaces it.
            Assert.True(model == null);
            Assert.Single(RiderRoot.Cast<Transform>());
            Play.Run("click RosterManager._rider2Toggle", "click RosterManager._rider3Toggle"); // toggle 2 switched toggle 3 off
            // Clicking toggle 3 again after toggle 2 switched it off selects rider 3 once more.
            Assert.Contains("CurrentlySelectedRiderGO = " + shown["_rider3Name"], Play.Run("get CurrentlySelectedRiderGO"));
        }

        [Fact]
        public void HiringTheSelectedRiderTakesHimOffTheRoster()
        {
            Play.Start();
            int n = Count(Play.Run(R + "InitRidersRoster true"), "ShowToggleRider");
            RiderData hired = Selected<RiderData>("CurrentlySelectedRiderGO");
            // Negotiates a 20000 wage, marks the contract, removes the rider and redraws the list.
            string removed = Play.Run(R + "setRiderMonthlyWageAfterNegociation 20000", R + "setRiderContractStatusAfterNegociation",
                R + "RemoveRiderFromRoster", R + "ResetViewsAfterRiderRemoved");
            // The list shrinks by one, so the last shown toggle, number n, is hidden.
            Assert.Contains("UIUpdateManagerFsm: HideToggleRider" + n, removed);
            Assert.Equal(20000, hired.Information.MonthlyWage);
            Assert.False(hired.ContractStatus.Available);
            // The save proxies are indexed by RiderID − 1 and must hold the new wage and contract
            // status.
            int i = hired.Information.RiderID - 1;
            Assert.Equal(20000, Proxy(SaveDatasManager.INSTANCE, "_ridersMonthlyWagesPMArrayListProxy")[i]);
            Assert.Equal(false, Proxy(SaveDatasManager.INSTANCE, "_ridersContractStatusPMArrayListProxy")[i]);
            var shown = Shown("_riderRosterController");
            // The remaining n − 1 names exclude the hired rider, and the first entry is selected
            // again.
            Assert.DoesNotContain(hired.Information.Name, Listed(shown, "_rider", n - 1));
            Assert.Equal(shown["_rider1Name"], shown["_riderName"]);
        }

        [Fact]
        public void AFiredRiderIsKeptOutOfTheNextRosterUntilTheListIsCleared()
        {
            Play.Start();
            List<RiderData> tier1 = Riders(Tiers.Tier1);
            // Only the first three tier-1 riders stay open to hire.
            foreach (RiderData r in tier1.Skip(3)) r.ContractStatus.Available = false;
            // Seat 1 holds tier1[0]; putting him on the fired list drops the roster from 3 toggles
            // to 2.
            Team.PlayerTeamTeam1.Rider1 = tier1[0];
            Team.PlayerTeamTeam1.Rider1Hired = true;
            string init = Play.Run(R + "AddRiderToFiredRidersList 1", R + "InitRidersRoster true");
            Assert.Equal(2, Count(init, "ShowToggleRider"));
            // Clearing the fired list brings back all 3.
            init = Play.Run(R + "ClearFiredRidersList", R + "InitRidersRoster true");
            Assert.Equal(3, Count(init, "ShowToggleRider"));
            // With true, every tier-1 rider but the seated tier1[0] is made available again; with
            // false, he is too.
            tier1[0].ContractStatus.Available = false;
            Play.Run(R + "resetRiderContractStatus true");
            Assert.Equal(tier1.Skip(1), Riders(Tiers.Tier1));
            Play.Run(R + "resetRiderContractStatus false");
            Assert.Equal(tier1, Riders(Tiers.Tier1));
        }

        [Fact]
        public void AnEmptyTierWarnsWhenTheSeatIsFilledElseRefillsTheRoster()
        {
            Play.Start();
            List<RiderData> tier1 = Riders(Tiers.Tier1);
            // Closes every tier-1 rider, leaving the tier empty.
            foreach (RiderData r in tier1) r.ContractStatus.Available = false;
            Team.PlayerTeamTeam1.Rider1Hired = true;
            // With seat 1 filled, an empty tier raises the warning pop-up and hides the rider
            // model root.
            string popUp = Play.Run(R + "InitRidersRoster true", R + "checkForWarningPopUp");
            Assert.Contains("UIUpdateManagerFsm: ShowWarningPopUp", popUp);
            Assert.False(RiderRoot.gameObject.activeSelf);
            Team.PlayerTeamTeam1.Rider1Hired = false;
            // With the seat empty, no warning is raised; the roster refills with 3 to 5 toggles
            // and the whole tier pool becomes available again.
            string refill = Play.Run(R + "checkForWarningPopUp");
            Assert.DoesNotContain("ShowWarningPopUp", refill);
            Assert.InRange(Count(refill, "ShowToggleRider"), 3, 5);
            Assert.Equal(tier1, Riders(Tiers.Tier1));
        }

        [Fact]
        public void CrewChiefsAreBrowsedHiredFiredAndWarnedLikeRiders()
        {
            Play.Start();
            // Clicks toggles 2, 3 and 2 again, ending with chief 2 selected; the count comes from
            // the whole output.
            int n = Count(Play.Run(R + "InitCrewChiefsRoster true", "click RosterManager._crewChief2Toggle", "click RosterManager._crewChief3Toggle",
                "click RosterManager._crewChief2Toggle"), "ShowToggleCrewChief");
            var shown = Shown("_crewChiefRosterController");
            CrewChiefData chief = Selected<CrewChiefData>("CurrentlySelectedCrewChiefGO");
            Assert.Equal(shown["_crewChief2Name"], chief.Information.Name);
            Assert.Equal(shown["_crewChief2Name"], shown["_crewChiefName"]);
            string hired = Play.Run(R + "setCrewChiefMonthlyWageAfterNegociation 9000", R + "setCrewChiefContractStatusAfterNegociation",
                R + "RemoveCrewChiefFromRoster", R + "ResetViewsAfterCrewChiefRemoved");
            // As with riders, the last of n toggles is hidden once the hired chief leaves the
            // list.
            Assert.Contains("HideToggleCrewChief" + n, hired);
            Assert.Equal(9000, chief.Information.MonthlyWage);
            Assert.False(chief.ContractStatus.Available);
            Assert.DoesNotContain(chief.Information.Name, Listed(Shown("_crewChiefRosterController"), "_crewChief", n - 1));

            // The chief is made available again and seated as CrewChief1, so only the fired list
            // can keep him out of the tier-1 list.
            chief.ContractStatus.Available = true;
            Team.PlayerTeamTeam1.CrewChief1 = chief;
            Team.PlayerTeamTeam1.CrewChief1Hired = true;
            Play.Run(R + "AddCrewChiefToFiredCrewChiefsList 1", R + "InitCrewChiefsRoster true");
            Assert.DoesNotContain(chief, (List<CrewChiefData>)Field(Roster, "_tier1CrewChiefsList"));
            // With every tier-1 chief closed and seat 1 filled, the check after clearing the fired
            // list warns.
            foreach (CrewChiefData c in Chiefs(Tiers.Tier1)) c.ContractStatus.Available = false;
            Assert.Contains("UIUpdateManagerFsm: ShowWarningPopUp", Play.Run(R + "ClearFiredCrewChiefsList",
                R + "InitCrewChiefsRoster true", R + "CheckForWarningCrewChiefPopUp"));
        }

        [Fact]
        public void SponsorsOnOfferAreOneOfEachKindOfTheTier()
        {
            Play.Start();
            Play.Run(R + "InitSponsorsRoster");
            // The sponsor lists are the proxies on the sponsor controller object, told apart by
            // referenceName.
            var proxies = ((GameObject)Field(Roster, "_sponsorControllerObj")).GetComponents<PlayMakerArrayListProxy>();
            foreach (string list in new[] { "Main", "Secondary" })
            {
                var offered = proxies.Single(p => p.referenceName == list + "SponsorsList")._arrayList;
                var kinds = new[] { "MoreFundings", "MoreBonus", "Balanced" }.Select(k => list + "Sponsors" + k).ToList();
                // Each list offers one sponsor from each data list, in the order MoreFundings,
                // MoreBonus, Balanced; Single also requires each sponsor to belong to exactly one
                // kind.
                Assert.Equal(kinds, offered.Cast<object>().Select(s => kinds.Single(d => SceneBuilder.DataList(d).Contains(s))));
                Assert.All(Data<SponsorData>(offered), s => Assert.Equal(Tiers.Tier1, s.Information.Tier));
            }
            // Clearing empties every proxy, and a new init puts 3 sponsors back in each.
            Play.Run(R + "ClearMainAndSecondarySponsorListProxy");
            Assert.All(proxies, p => Assert.Empty(p._arrayList));
            Play.Run(R + "InitSponsorsRoster");
            Assert.All(proxies, p => Assert.Equal(3, p._arrayList.Count));
        }

        [Fact]
        public void ChoosingABikeShowsThatManufacturersBike()
        {
            Play.Start();
            Assert.Contains("_bikeName = Aprilia", Play.Run(R + "InitBikesRoster", "texts _bikeName"));
            // Makers follow the order of AvailableManufacturersArrayList: entry i is selected by
            // its Select…Bike call and gets BikeIDInt i + 1.
            string[] makers = { "Aprilia", "BMW", "Ducati", "Honda", "Kawasaki", "MVAugusta", "Yamaha" };
            Transform root = ((BikeRosterController)Field(Roster, "_bikeRosterController")).BikeRootGO.transform;
            for (int i = 0; i < makers.Length; i++)
            {
                BikeData bike = ((GameObject)SaveDatasManager.INSTANCE.AvailableManufacturersArrayList[i]).GetComponent<BikeData>();
                string shown = Play.Run(R + "Select" + makers[i] + "Bike", "frames 1", "texts _bike", "get BikeIDInt", "get CurrentlySelectedBikeGO");
                Assert.Contains("_bikeName = " + bike.Information.Name, shown);
                Assert.Contains("_bikeCost = " + bike.Information.MonthlyCost + " $", shown);
                Assert.Contains("BikeIDInt = " + (i + 1), shown);
                Assert.Contains("CurrentlySelectedBikeGO = " + bike.name, shown);
                // Each choice leaves a single bike model under the root.
                Assert.Single(root.Cast<Transform>());
            }
        }

        [Fact]
        public void TheTierOnOfferFollowsTheTeamsFamePoints()
        {
            Play.Start();
            // Boundary pairs showing the tier steps at 150, 400 and 800 fame: 149 gives tier 1,
            // 150 and 399 give tier 2, 400 and 799 give tier 3, and 800 gives tier 4.
            foreach (var (fame, tier) in new[] { (149, Tiers.Tier1), (150, Tiers.Tier2), (399, Tiers.Tier2), (400, Tiers.Tier3), (799, Tiers.Tier3), (800, Tiers.Tier4) })
            {
                Team.PlayerProgression.CurrentFamePointsInt = fame;
                // Clicking chief toggle 2 selects a chief from the new list; the sponsor proxies
                // are cleared first so the offer follows this pass's tier.
                Play.Run(R + "InitRidersRoster true", R + "InitCrewChiefsRoster true", "click RosterManager._crewChief2Toggle",
                    R + "ClearMainAndSecondarySponsorListProxy", R + "InitSponsorsRoster");
                Assert.Equal(tier, Selected<RiderData>("CurrentlySelectedRiderGO").Information.Tier);
                Assert.Equal(tier, Selected<CrewChiefData>("CurrentlySelectedCrewChiefGO").Information.Tier);
                Assert.Equal(tier, Data<SponsorData>(Proxy(Roster, "_mainSponsorsPMArrayListProxy"))[0].Information.Tier);
                // Switches toggle 2 off so the next pass's click switches it on again.
                Play.Run("click RosterManager._crewChief2Toggle false");
            }
        }

        [Fact]
        public void RebuildingTheTierListsAfterClearingTheFiredListOffersEachOnlyOnce()
        {
            Play.Start();
            // Leaves one rider and one chief open in tier 1 and none in tier 4.
            foreach (RiderData r in Riders(Tiers.Tier1).Skip(1).Concat(Riders(Tiers.Tier4))) r.ContractStatus.Available = false;
            foreach (CrewChiefData c in Chiefs(Tiers.Tier1).Skip(1).Concat(Chiefs(Tiers.Tier4))) c.ContractStatus.Available = false;
            string init = Play.Run(R + "InitRidersRoster true", R + "InitCrewChiefsRoster true");
            // Each tier-1 list must hold its single open entry once; a duplicate in the rebuild
            // would show more than one toggle.
            Assert.Equal(1, Count(init, "ShowToggleRider"));
            Assert.Equal(1, Count(init, "ShowToggleCrewChief"));
        }
    }
}
