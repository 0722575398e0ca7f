/*
 * Drives the race aftermath of a started game through text commands sent with Play.Run, and checks
 * both the printed output and the data objects those commands change. Most tests begin with
 * AfterRace, which starts a new game, builds the save lists, hires a free rider into the player's
 * first seat and sets finish times so that rider lands at a chosen place. Weekend then shows both
 * races in the order the results flow runs them. Assertions read state back through the shortcut
 * properties at the top and through Column, which scrapes texts output. Every test starts over
 * with Play.Start, directly or through AfterRace, because the state they read is static.
 */
using System.Collections.Generic;
using System.Linq;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Data;
using UnityEngine;
using Xunit;

namespace Galmelia.Tests
{
    /// <summary>After the race (results, standings, prizes, end of season, reset, save lists, save file).</summary>
    public class ResultsTests
    {
        /// <summary>
        /// Prefixes for method calls, so a step reads as "call
        /// MainSceneGlobalSmanager.displayRaceResults"; the method names after them are kept
        /// exactly as the game spells them.
        /// </summary>
        const string G = "call MainSceneGlobalSmanager.", EOS = "call EndOfSeasonManager.";

        /// <summary>
        /// These shortcuts are expression-bodied, so each use reads the current value rather than
        /// one captured when a test began.
        /// </summary>
        static PlayerTeamData Team => MainSceneGlobalSmanager.playerTeamData;
        static SeasonProgression Season => Team.SeasonProgression;
        static SaveDatasManager Save => SaveDatasManager.INSTANCE;
        static List<RiderData> Riders => GameGmanager.globalTeamsController.teamsRidersList;
        /// <summary>
        /// Save lists are addressed by 1-based id: id 1 reads element 0, a GameObject whose
        /// component of type T is returned. For example, Rider(1) is RidersArrayList[0]'s
        /// RiderData.
        /// </summary>
        static T Data<T>(System.Collections.ArrayList list, int id) => ((GameObject)list[id - 1]).GetComponent<T>();
        static RiderData Rider(int id) => Data<RiderData>(Save.RidersArrayList, id);
        static TeamData AITeam1 => Data<TeamData>(Save.TeamsArrayList, 1);
        static BikeData Aprilia => Data<BikeData>(Save.ManufacturersArrayList, 1);
        /// <summary>
        /// The player team's own championship tally, kept apart from the points of its rider.
        /// </summary>
        static int TeamPoints => Team.PlayerTeamStatistics.CurrentChampionshipPointsInt;

        /// <summary>
        /// Each fragment only has to appear somewhere in the output; order is not checked, and the
        /// first missing fragment fails the test.
        /// </summary>
        static void Has(string shown, params string[] parts)
        {
            foreach (string p in parts) Assert.Contains(p, shown);
        }

        /// <summary>A new game with the save lists made, a free rider hired as rider 1 into the team's own RiderData (the
        /// hire FSM's Set Property) and a race run: the AI riders 3 s apart in team order, the player's rider at that place.</summary>
        static RiderData AfterRace(int playerPlace)
        {
            Play.Start();
            Play.Run("call SaveDatasManager.InitSaveArrayLists");
            // Takes the first rider in save-list order not hired by another team; First throws if
            // every rider is taken.
            RiderData free = Save.RidersArrayList.Cast<GameObject>().Select(g => g.GetComponent<RiderData>()).First(r => !r.ContractStatus.HiredInOtherTeam);
            const string T1 = "set PlayerTeamData.PlayerTeamTeam1.Rider1";
            // T1 + "Hired true" has no dot, so it sets Rider1Hired on the team rather than a
            // member of Rider1. The two global variables receive the same name and ID as the team
            // data.
            Play.Run(T1 + ".Information.Name " + free.Information.Name, T1 + ".Information.RiderID " + free.Information.RiderID, T1 + "Hired true",
                "set Rider1NameString " + free.Information.Name, "set Rider1IDInt " + free.Information.RiderID);
            // AI riders finish 3 s apart in global-list order (1000, 1003, 1006 …), all with 13
            // laps, so their places follow that order.
            List<RiderData> ai = Riders.Where(r => !r.team.isPlayerTeam).ToList();
            for (int i = 0; i < ai.Count; i++) { ai[i].raceTime = 1000 + 3 * i; ai[i].NumberOfLapsFinished = 13; }
            // Single throws unless exactly one rider in the global list belongs to the player
            // team.
            RiderData player = Riders.Single(r => r.team.isPlayerTeam);
            // The player is placed 1 s ahead of the AI rider who would otherwise hold that place.
            // Place 1 gives 999, before 1000; place 2 gives 1002, between 1000 and 1003.
            player.raceTime = 999 + 3 * (playerPlace - 1);
            player.NumberOfLapsFinished = 13;
            return player;
        }

        /// <summary>Both races of the weekend shown, as the results FSM runs them.</summary>
        static string Weekend()
        {
            // The already-displayed flag is cleared between the two displays so the second race is
            // shown too; the returned text covers the whole sequence.
            return Play.Run(G + "PM_ChangeCurrentRaceBool", G + "displayRaceResults", G + "PM_ResetRaceResultsAlreadyDisplayedBool",
                G + "PM_ChangeCurrentRaceBool", G + "displayRaceResults");
        }

        /// <summary>The texts of one column of a module list, top row first.</summary>
        static List<string> Column(string module, string column)
        {
            // Keeps output lines containing "/column = " and returns the text after " = ", in
            // output order. For example, ".../PositionValue = 3" yields "3".
            return Play.Run("texts " + module).Split('\n').Where(l => l.Contains("/" + column + " = "))
                .Select(l => l.Substring(l.IndexOf(" = ") + 3).Trim()).ToList();
        }

        [Fact]
        public void RaceResultsGivePointsOnceAndKeepThePlayersPlace()
        {
            // The player finishes second, 1 s behind the first AI rider.
            RiderData player = AfterRace(2);
            // Race 1 is shown: the winning AI rider carries +25, and the FSM is told to save the
            // race results.
            Has(Play.Run(G + "PM_ChangeCurrentRaceBool", G + "displayRaceResults", "texts RaceResultsModule1"),
                "RiderValue = T. Prescott", "PointsValue = +25", "FSM saveManagementFSM: SaveRaceResults");
            // Displays again without clearing the flag; the points checked below must not count
            // twice.
            Play.Run(G + "displayRaceResults");
            // Every position 1 to 25 appears exactly once; sorting makes the check independent of
            // row order.
            Assert.Equal(Enumerable.Range(1, 25).Select(n => n.ToString()), Column("RaceResultsModule", "PositionValue").OrderBy(int.Parse));
            // Second place gives 20 points, read from the team's Rider1, the team total and the
            // save-list rider. AI team 1 holds the winner's 25 plus third place's 16, Aprilia
            // shows 25, and both position fields read 2.
            Assert.Equal(new[] { 20, 20, 20, 25 + 16, 25, 2, 2 }, new[] { Team.PlayerTeamTeam1.Rider1.Statistics.CurrentChampionshipPointsInt,
                TeamPoints, Rider(player.Information.RiderID).Statistics.CurrentChampionshipPointsInt,
                AITeam1.Statistics.CurrentChampionshipPointsInt, Aprilia.Statistics.CurrentChampionshipPointsInt,
                Season.Rider1Race1Position, MainSceneGlobalSmanager.teamRider1Position });
            // race 2 at Aragon (12 laps) shown again once the round has moved on: the gaps, not "12 Laps" as at Assen
            Riders.ForEach(r => r.NumberOfLapsFinished = 12);
            // Clearing the flag and switching the race lets results show again; after
            // CurrentRoundInt is set to 4 the display runs once more with the 12-lap counts.
            Play.Run(G + "PM_ResetRaceResultsAlreadyDisplayedBool", G + "PM_ChangeCurrentRaceBool", G + "displayRaceResults", "set CurrentRoundInt 4", G + "displayRaceResults");
            // +2.000 is the player's 1002 s against the winner's 1000 s.
            Assert.Equal("+2.000", Column("RaceResultsModule", "GapValue")[0]);
        }

        [Fact]
        public void SwitchingOnTheStandingsShowsRidersTeamsAndManufacturersByPoints()
        {
            // The player wins with 999 s.
            RiderData player = AfterRace(1);
            Play.Run(G + "displayRaceResults");
            // Straight after the display, the rider standings' top row still reads 0.
            Assert.Equal("0", Column("RiderPositionModule", "PointsValue")[0]);
            // Disabling and re-enabling the canvas, with a frame after each, is what refreshes the
            // standings read below.
            Play.Run("call Canvas.set_enabled false", "frames 1", "call Canvas.set_enabled true", "frames 1");
            Assert.Equal(player.Information.Name, Column("RiderPositionModule", "RiderValue")[0]);
            // First, second and third places give 25, 20 and 16.
            Assert.Equal(new[] { "25", "20", "16" }, Column("RiderPositionModule", "PointsValue").Take(3));
            // The AI team with the second- and third-placed riders leads on 20 + 16 = 36, ahead of
            // the player team's 25.
            Assert.Equal(new[] { "Rossoverde Aprilia Corse", "Galmelia Racing" }, Column("TeamPositionModule", "TeamValue").Take(2));
            Assert.Equal(new[] { "36", "25" }, Column("TeamPositionModule", "PointsValue").Take(2));
            Assert.Equal("Aprilia", Column("ManufacturerPositionModule", "ManufacturerValue")[0]);
        }

        [Fact]
        public void PrizeMenuShowsPodiumFameSponsorAndPrizeOnce()
        {
            // The player finishes second in both races.
            RiderData player = AfterRace(2);
            Weekend();
            // Hospitality fame improvement at level 2 adds FameLevel2Bonus for each race.
            Team.PlayerTeamHospitality.FameImprovementBought = true;
            Team.PlayerTeamHospitality.FameImprovementCurrentLevel = 2;
            int bonus = HospitalityManager.FameLevel2Bonus;
            // Sponsor 2 targets position 3 with a 50000 reward, which second place meets. Fame is
            // 20 per race; the shown total adds the bonus twice, while CurrentFamePointsInt is
            // expected at 40.
            Has(Play.Run("set Sponsor2ObjectiveTargetInt 3", "set Sponsor2ObjectiveRewardInt 50000", "call PrizeMenuManager.UpdatePodiumMenuView",
                    "call PrizeMenuManager.UpdatePrizeMenuViews", "texts PrizeMenu", "get CurrentFamePointsInt"),
                "_podium2RiderNameText = " + player.Information.Name, "_race1TeamFameEarnedText = + 20", "_race1BonusFameEarnedText = + " + bonus,
                "_totalFameEarnedText = " + (40 + 2 * bonus), "_race2SponsorRewardValueText = + 50000", "CurrentFamePointsInt = 40",
                "ShowPrizeMenuCocktailBarFameModule", "ShowRace1ObjectiveSuccessSprite", "AddSponsorReward", "AddRaceResultsPrize", "SavePrizeResults");
            // The race-results prize for this weekend is expected at 200000.
            Assert.Equal(200000, PrizeMenuManager.INSTANCE.RaceResultsPrize);
            // The update moves the player's progression on to race 2.
            Assert.Equal(2, Team.PlayerProgression.CurrentRace);
            // A second update must add no prize and leave fame at 40.
            string again = Play.Run("call PrizeMenuManager.UpdatePrizeMenuViews", "get CurrentFamePointsInt");
            Assert.Contains("CurrentFamePointsInt = 40", again);
            Assert.DoesNotContain("AddRaceResultsPrize", again);
        }

        [Fact]
        public void SeasonEndShowsChampionsAndRankThenResetsThePoints()
        {
            // The player wins, so his rider leads the standings while an AI team leads the teams.
            RiderData player = AfterRace(1);
            Play.Run(G + "displayRaceResults");
            // Two engine failures are set so that resetSeasonFailures can be seen clearing them.
            Season.Rider1NumberOfEngineFailure = 2;
            // Sponsor 1 targets position 3 with a 400000 reward, which the win meets. The champion
            // team is the AI team on 36 against the player team's 25, so the ranking reads 2nd and
            // the world-champion check returns False.
            Has(Play.Run("set Sponsor1ObjectiveTargetInt 3", "set Sponsor1ObjectiveRewardInt 400000", EOS + "UpdateSeasonResultsViews",
                    EOS + "UpdateSponsorView", EOS + "CheckIfUserTeamIsWorldChampion", "texts EndOfSeason"),
                "_worldChampionRiderNameText = " + player.Information.Name, "_worldChampionTeamNameText = Rossoverde Aprilia Corse",
                "_userTeamRankingText = Ranking: 2nd", "_sponsorRewardValueText = 400000 $", "endOfSeasonManagerFSM: AddSponsorReward", "=> False");
            // After both resets, every rider, team and manufacturer in the global lists, the
            // save-list rider, the team tally and the failure count are expected at 0.
            Play.Run(EOS + "ResetRidersAndTeamChampionshipPoints", EOS + "resetSeasonFailures");
            Assert.All(Riders, r => Assert.Equal(0, r.Statistics.CurrentChampionshipPointsInt));
            Assert.All(GameGmanager.globalTeamsController.teamsList, t => Assert.Equal(0, t.Statistics.CurrentChampionshipPointsInt));
            Assert.All(GameGmanager.globalTeamsController.manufacturersRidersList, b => Assert.Equal(0, b.Statistics.CurrentChampionshipPointsInt));
            Assert.Equal(new[] { 0, 0, 0 }, new[] { Rider(player.Information.RiderID).Statistics.CurrentChampionshipPointsInt,
                TeamPoints, Season.Rider1NumberOfEngineFailure });
        }

        [Fact]
        public void BetweenRacesTheFlagsResetAndTheRidersListFollowsTheTeam()
        {
            AfterRace(1);
            // Switching the race after the display leaves CurrentRaceIsRace1 true.
            Play.Run(G + "displayRaceResults", G + "PM_ChangeCurrentRaceBool");
            Assert.True(Season.CurrentRaceIsRace1);
            // CurrentRace is set to 5 so PM_ResetCurrentRaceInt can be seen putting it back to 1.
            Team.PlayerProgression.CurrentRace = 5;
            // After the resets and a second switch, the flags read false and the current race
            // reads 1; the mechanics text shows the level passed in.
            Has(Play.Run(G + "PM_ResetRaceResultsAlreadyDisplayedBool", G + "PM_ResetCurrentRaceInt", G + "PM_ChangeCurrentRaceBool",
                G + "PM_SetNextLevelMechanicsText 3", "texts Mechanics"), "_nextLevelMechanicsText = Level 3");
            Assert.Equal(new object[] { false, false, 1 }, new object[] { Season.RaceResultsAlreadyDisplayed, Season.CurrentRaceIsRace1, Team.PlayerProgression.CurrentRace });
            // With seat 1 not hired, removing rider 1 takes the player's rider out of the global
            // list, leaving 24 of 25.
            Team.PlayerTeamTeam1.Rider1Hired = false;
            Play.Run(G + "PM_RemoveRiderFromRidersList 1");
            Assert.Equal(24, Riders.Count);
            Assert.DoesNotContain(Riders, r => r.team.isPlayerTeam);
            // After rehiring, PM_ResetGlobalTeams rebuilds the list to 25 with the player's rider
            // first.
            Team.PlayerTeamTeam1.Rider1Hired = true;
            Play.Run(G + "PM_ResetGlobalTeams");
            Assert.Equal(25, Riders.Count);
            Assert.True(Riders[0].team.isPlayerTeam);
        }

        [Fact]
        public void ResetPrefabPutsTheDataBackToTheirBaseValues()
        {
            AfterRace(1);
            Play.Run(G + "displayRaceResults");
            RiderData rider = Rider(1);
            CrewChiefData chief = Data<CrewChiefData>(Save.CrewChiefsArrayList, 1);
            // Wages, top speed and the pit-box flag are moved off their base values so the reset
            // has something to undo.
            rider.Information.MonthlyWage = chief.Information.MonthlyWage = 1;
            Aprilia.Characteristics.TopSpeed = 0;
            AITeam1.aheadPitBoxTaken = true;
            Play.Run("call ResetPrefabManager.ClickResetPrefabButton");
            // The reset restores base wages and top speed, sets points and race time to 0, and
            // clears the flag.
            Assert.Equal(new object[] { rider.Information.BaseMonthlyWage, 0, 0f, chief.Information.BaseMonthlyWage, Aprilia.Characteristics.BaseTopSpeed, 0, 0, false },
                new object[] { rider.Information.MonthlyWage, rider.Statistics.CurrentChampionshipPointsInt, rider.raceTime, chief.Information.MonthlyWage,
                    Aprilia.Characteristics.TopSpeed, Aprilia.Statistics.CurrentChampionshipPointsInt, AITeam1.Statistics.CurrentChampionshipPointsInt, AITeam1.aheadPitBoxTaken });
        }

        [Fact]
        public void SaveListsFollowTheChangesAndBringThemBackOnLoad()
        {
            Play.Start();
            const string S = "call SaveDatasManager.";
            // Index 0 is rider 1's slot (Rider(1) reads element 0). Two ChangeChampionshipPoints
            // calls of 7 add up to 14. Race time, start tire and grid order are also stored.
            Play.Run(S + "InitSaveArrayLists", S + "ChangeMonthlyWage 123 0 Rider", S + "ChangeChampionshipPoints true 7 0 Rider", S + "ChangeChampionshipPoints true 7 0 Rider",
                S + "ChangeRaceTime 1234.5 0", S + "ChangeStartTire 3 0", S + "ChangeStartingGridOrder 4 0");
            RiderData rider = Rider(1);
            Assert.Equal(14, rider.Statistics.CurrentChampionshipPointsInt);
            // The reset runs with the results flag set; the load after it runs with the flag
            // cleared.
            Season.RaceResultsAlreadyDisplayed = true;
            Play.Run("call ResetPrefabManager.ClickResetPrefabButton");
            Season.RaceResultsAlreadyDisplayed = false;
            // With both flags false, the load restores wage, points and grid order, but race time
            // and start tire keep 0 and 1.
            Play.Run(S + "LoadSaveArrayLists");
            Assert.Equal(new object[] { 123, 14, 4, 0f, 1 }, new object[] { rider.Information.MonthlyWage, rider.Statistics.CurrentChampionshipPointsInt,
                rider.OrderInStartingGrid, rider.raceTime, rider.startTireChoice });
            // With both flags true, the load also restores race time 1234.5 and start tire 3.
            Season.RaceResultsAlreadyDisplayed = Season.AIStartTiresAlreadyChosen = true;
            Play.Run(S + "LoadSaveArrayLists");
            Assert.Equal(new object[] { 1234.5f, 3 }, new object[] { rider.raceTime, rider.startTireChoice });
        }

        [Fact]
        public void SaveThenLoadGivesBackTheSavedTeam()
        {
            string name = AfterRace(1).Information.Name;
            // Before any save, loading reports FileNotFoundException.
            Assert.Contains("FileNotFoundException", Play.Run("load"));
            PlayerTeamTeam1 t1 = Team.PlayerTeamTeam1;
            // Values moved away from the new game so the saved file differs from the defaults.
            t1.Rider1.Statistics.CurrentChampionshipPointsInt = 25;
            t1.Rider1.Traits.RainMaster = true;
            t1.Bike1.Information.Manufacturer = "Ducati";
            t1.CrewChief1.Characteristics.CornerEntry = 0.8f;
            Team.PlayerTeamSponsors.Sponsor1.SatisfactionStatus.RacePositionObjective = 5;
            Assert.Contains("Saved", Play.Run("save"));
            // Values overwritten after the save, so each assertion below only passes if the load
            // restores them.
            t1.Rider1.Information.Name = "Nobody";
            t1.Rider1Hired = false;
            t1.Bike1.Information.Manufacturer = "BMW";
            Team.PlayerTeamSponsors.Sponsor1.SatisfactionStatus.RacePositionObjective = 1;
            Assert.Contains("Loaded", Play.Run("load"));
            // Reads the team again so the checks see whatever object the load leaves in
            // PlayerTeamTeam1.
            t1 = Team.PlayerTeamTeam1;
            Assert.Equal(new object[] { name, true, 25, true, "Ducati", 0.8f, 5 }, new object[] { t1.Rider1.Information.Name, t1.Rider1Hired,
                t1.Rider1.Statistics.CurrentChampionshipPointsInt, t1.Rider1.Traits.RainMaster, t1.Bike1.Information.Manufacturer,
                t1.CrewChief1.Characteristics.CornerEntry, Team.PlayerTeamSponsors.Sponsor1.SatisfactionStatus.RacePositionObjective });
        }

        [Fact]
        public void ACrashGivesNoPointsButARepairCostAndFailedObjectives()
        {
            RiderData player = AfterRace(1);
            // A race time of 100000 puts the player last. Crash and engine failure are both
            // flagged, with a crash speed of 180.
            player.raceTime = 100000;
            player.HasCrashed = player.HadEngineFailure = true;
            player.CrashSpeed = 180;
            // Both races are shown with this state, then the rest of the results, the prize menu
            // with a sponsor-2 target of 3, and the repair costs.
            string shown = Weekend() + Play.Run("texts RaceResultsModuleRest", "set Sponsor2ObjectiveTargetInt 3", "call PrizeMenuManager.UpdatePrizeMenuViews", "texts ReparationCost");
            // The crash shows DNF, fails both races' objectives and costs 85000 per race, 170000
            // in all.
            Has(shown, "GapValue = DNF", "ShowRace1ObjectiveFailedSprite", "ShowRace2ObjectiveFailedSprite", "ShowRace1ReparationCostModule",
                "ShowTotalReparationCostModule", "AddReparationCost", "_totalReparationCostValueText = 170000 $");
            Assert.DoesNotContain("AddRaceResultsPrize", shown);
            // Showing the results clears HasCrashed.
            Assert.False(player.HasCrashed);
            // No points; position 25, last of 25; one engine failure counted for each race.
            Assert.Equal(new[] { 0, 25, 85000, 85000, 2 }, new[] { TeamPoints, Season.Rider1Race1Position,
                Season.Race1ReparationCost, Season.Race2ReparationCost, Season.Rider1NumberOfEngineFailure });
        }

        [Fact]
        public void AChampionTeamIsToldSoAndAMissedSponsorTargetGivesNoReward()
        {
            AfterRace(1);
            // 500 points put the player team top, so the ranking text names it champion and the
            // check returns True.
            Team.PlayerTeamStatistics.CurrentChampionshipPointsInt = 500;
            string shown = Play.Run(G + "displayRaceResults", EOS + "UpdateSeasonResultsViews", EOS + "UpdateSponsorView",
                EOS + "CheckIfUserTeamIsWorldChampion", "texts _userTeamRankingText");
            // No sponsor target is set in this test, so the objective shows as failed.
            Has(shown, "_userTeamRankingText = World Champion Team", "=> True", "ShowObjectiveFailedSprite");
            Assert.DoesNotContain("AddSponsorReward", shown);
            // A second sponsor view also runs without SavePrizeResults.
            Assert.DoesNotContain("SavePrizeResults", Play.Run(EOS + "UpdateSponsorView"));
        }
    }
}
