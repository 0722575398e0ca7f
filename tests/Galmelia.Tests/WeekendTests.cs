/*
 * Drives a race weekend through the host's text command runner and checks the FSM globals, team
 * data, rider fields and shown texts it leaves behind. Each test first calls Weekend, which starts
 * a seeded new game, hires player riders and sets the team score globals. It then runs FSM actions
 * and manager methods by name. Qualifying runs FreePractice first, and the grid, race and race-2
 * tests rely on the qualifying times this leaves on each rider. Play.Run takes several commands
 * and returns text that the tests search for sent events or returned values.
 */
using System.Collections.Generic;
using System.Linq;
using GalmeliaHost;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;
using Xunit;

namespace Galmelia.Tests
{
    public class WeekendTests
    {
        /// <summary>
        /// Command prefixes: Sim and Main are followed by an action name and Q by a method name,
        /// while the other three are whole commands, some run twice to check repeated calls.
        /// </summary>
        const string Sim = "call SimulationManager.PM_", Main = "call MainSceneGlobalSmanager.PM_", Q = "call QualifyingPracticeManager.",
            Weather = "call RaceSetupManager.setWeatherForCurrentRaceAndSeason", Failures = "call RaceSetupManager.setRaceEventsPossibleForCurrentRace",
            Grid = "call StartingGridManager.UpdateStartingGridPositionModuleViews";

        static PlayerTeamData Team => SceneBuilder.Find<PlayerTeamData>();
        /// <summary>
        /// Holds the 24 AI riders plus each hired player rider, so it has 25 entries with one hire
        /// and 26 with two.
        /// </summary>
        static List<RiderData> Riders => GameGmanager.globalTeamsController.teamsRidersList;
        static int Global(string name) => FsmVariables.GlobalVariables.GetFsmInt(name).Value;
        /// <summary>
        /// Filters must match a single text, because Split takes what follows the first separator,
        /// and a second matching line would trail into the result.
        /// </summary>
        static string Shown(string filter) => Play.Run("texts " + filter).Trim().Split(" = ")[1];
        /// <summary>
        /// Flags come in this order: engine, part, tire, read from globals such as
        /// Rider2FlatTirePossible.
        /// </summary>
        static bool[] Possible(int rider) => new[] { "EngineFailure", "PartFailure", "FlatTire" }
            .Select(f => FsmVariables.GlobalVariables.GetFsmBool("Rider" + rider + f + "Possible").Value).ToArray();

        /// <summary>A new game on the first track, riders 29 (and 30) hired, the team's scores (FP: float globals, else int).</summary>
        static void Weekend(int riders = 1, int fp = 62, int race = 62, int seed = 1)
        {
            Play.Start(seed);
            // Slot n takes rider ID 28 + n, so slot 1 gets 29 and slot 2 gets 30, while riders: 0
            // hires no one.
            for (int n = 1; n <= riders; n++) Hire(n, 28 + n);
            foreach (string s in new[] { "CornerEntry", "CornerExit", "TopSpeed" })
                for (int t = 1; t <= 2; t++) Play.Run("set Team" + t + s + "ScoreInt " + race, "set Team" + t + "Race" + s + "ScoreFloat " + fp);
            // Runs after the scores are set so the race globals are derived from them.
            Play.Run(Sim + "SetFakeTeamRaceGlobals");
        }

        /// <summary>What the hire FSM does: the team's rider and flag, the name and ID globals; then the riders list takes the rider.</summary>
        static void Hire(int slot, int id)
        {
            // IDs are 1-based, so ID 29 is element 28 of the Riders data list, and its name goes
            // into the name global.
            string team = "set PlayerTeamData.PlayerTeamTeam" + slot + ".Rider" + slot, name = SceneBuilder.DataList("Riders").Cast<GameObject>()
                .ElementAt(id - 1).GetComponent<RiderData>().Information.Name;
            // The second team is unlocked only for slot 2, and SetTeamsRidersList comes last so
            // the list picks up the rider just set.
            Play.Run(team + " Riders/" + id, team + "Hired true", "set Rider" + slot + "NameString \"" + name + "\"", "set Rider" + slot + "IDInt " + id,
                slot == 2 ? "set PlayerTeamData.PlayerProgression.SecondTeamUnlocked true" : "", Main + "SetTeamsRidersList");
        }

        static string FreePractice()
        {
            string shown = Play.Run(Sim + "simulateAIRidersFreePractice");
            // There are three sessions of three laps each, and the lap-time texts are reset before
            // every session.
            for (int fp = 1; fp <= 3; fp++)
            {
                Play.Run(Sim + "resetRidersFPLapTimesText");
                for (int lap = 1; lap <= 3; lap++) Play.Run(Sim + "simulatePlayerRidersFreePracticeLaps " + lap + " " + fp);
                Play.Run(Sim + "displayFreePracticeResults " + fp);
            }
            // The result joins only the AI simulation output and the best-results output, not the
            // per-session displays.
            return shown + Play.Run(Sim + "displayFreePracticeBestResults");
        }

        static void Qualifying()
        {
            FreePractice();
            // Runs in weekend order: preview, then superpole 1 for the AI and the player, then its
            // results, then superpole 2 and the combined results.
            Play.Run(Sim + "displaySuperpolePreview", Main + "CheckForUserRiderInSuperpole1", Sim + "simulateAIRidersQualifying",
                Sim + "simulatePlayerRider1QualifyingLaps", Sim + "displaySuperpole1Results", Sim + "simulateAIRidersSuperpole2",
                Sim + "displaySuperpole2Results", Sim + "displaySuperpoleCombinedResults");
        }

        [Fact]
        public void WeatherIsPlannedOnceAndKeptForTheRace()
        {
            Weekend();
            // Only the first planning sends the save event, and the second call must neither save
            // again nor change the global.
            Assert.Contains("FSM saveManagementFSM: SaveNextRaceSetup", Play.Run(Weather));
            int weather = Global("StartWeatherForNextRace");
            Assert.Equal(weather, (int)Team.SeasonProgression.WeatherForNextRace);
            Assert.DoesNotContain("SaveNextRaceSetup", Play.Run(Weather));
            Assert.Equal(weather, Global("StartWeatherForNextRace"));
            var forecast = RaceSetupManager.INSTANCE.GetComponentInChildren<UnityEngine.UI.Image>();
            // Weather values 0 and 1 index the sprite names, so the forecast icon follows the
            // planned value.
            Assert.Equal(new[] { "sunSprite", "cloudSprite" }[weather], forecast.sprite.name);
        }

        [Fact]
        public void WetRacesAreDrawnWithinLimitsNeverTheTutorialRace()
        {
            Weekend();
            Play.Run(Weather);
            int[] wet = Team.SeasonProgression.RaceNumberWithWetStartWeather;
            Assert.InRange(wet.Length, 2, 4);
            Assert.DoesNotContain(1, wet);
            Assert.InRange(Global("StartWeatherForNextRace"), 0, 1);
            Play.Run("set RaceTutorialDoneBool true");
            // Checks one wet race and the first dry race from 2 upward; for example, with wet
            // races {3, 9, 17} it checks races 3 and 2.
            foreach (int race in new[] { wet[0], Enumerable.Range(2, 25).First(r => !wet.Contains(r)) })
            {
                Team.PlayerProgression.CurrentRace = race;
                // Resetting the set flag lets the weather be planned again for the new race,
                // whereas the first test shows that a repeated call otherwise keeps the old value.
                Play.Run(Main + "ResetWeatherForNextRaceSetBool", Weather);
                Assert.Equal(wet.Contains(race), Global("StartWeatherForNextRace") >= 2);
            }
            // Replanning per race must not redraw the season's wet list.
            Assert.Equal(wet, Team.SeasonProgression.RaceNumberWithWetStartWeather);
        }

        [Fact]
        public void FailuresFollowTheSeasonCountsAndTheMaxima()
        {
            Weekend();
            Play.Run(Failures);
            Assert.Equal(new[] { false, false, false }, Possible(1)); // the tutorial race
            Play.Run("set RaceTutorialDoneBool true");
            Team.SeasonProgression.Rider1NumberOfEngineFailure = 1; // the maximum is 1
            Team.SeasonProgression.Rider1NumberOfFlatTire = 1;      // the maximum is 2
            Play.Run(Failures);
            // Engine failure is off because it has reached its maximum, while flat tire stays
            // possible at 1 of 2.
            Assert.Equal(new[] { false, true, true }, Possible(1));
            Hire(2, 30);
            Team.SeasonProgression.Rider2NumberOfPartFailure = 2;
            Play.Run(Failures);
            // Rider 2's other counts are zero, so only part failure is turned off.
            Assert.Equal(new[] { true, false, true }, Possible(2));
        }

        [Fact]
        public void AbrasivityReadsHighMediumOrLow()
        {
            Weekend();
            // Select runs lazily, so each abrasivity text is read right after its own track is
            // set.
            var shown = new[] { 1, 2, 7 }.Select(n => Play.Run("set CurrentTrackGO Tracks/" + n, "call RaceSetupManager.SetCurrentTrackAbrasivityInfo"))
                .Select(_ => Shown("_trackAbrasivityText")).ToList();
            Assert.Equal(new[] { "High", "Medium_Abrasivity", "Low" }, shown);
        }

        [Fact]
        public void FreePracticeTimesEveryRiderOnTheTrack()
        {
            Weekend(riders: 2);
            // This event appears because a second rider was hired.
            Assert.Contains("FSM freePracticeManagerFSM: ShowRider2Module", FreePractice());
            Assert.Equal(26, Riders.Count);
            // A lap takes between 60 and 150 seconds.
            Assert.All(Riders, r => Assert.InRange(r.BestFreePracticeTime, 60f, 150f));
            Assert.Contains("FPResultsMenu(Clone)/Data/RiderValue = A. Kurosawa", Play.Run("texts FPResultsMenu"));
            // The pattern requires a time of the form 1.ss.mmm, that is, a lap between one and two
            // minutes.
            Assert.Matches(@"^1\.\d\d\.\d{3}$", Shown("_playerRider2Lap3"));
        }

        [Fact]
        public void FakeTeamRaceGlobalsAddTheMechanicsBonus()
        {
            Weekend(riders: 2, race: 60);
            Team.PlayerTeamTeam1.Mechanics1Level = 3;
            Team.PlayerTeamTeam2.Mechanics2Level = 1;
            Play.Run(Sim + "SetFakeTeamRaceGlobals");
            // From a base of 60, Team1's mechanics level 3 gives 66 and Team2's level 1 gives 62,
            // which is 2 points per level.
            Assert.Equal(new[] { 66, 66, 62 }, new[] { "Team1RaceCornerEntry", "Team1RaceTopSpeed", "Team2RaceCornerExit" }.Select(g => Global(g + "ScoreInt")));
        }

        [Fact]
        public void QualifyingSendsTheTopOfSuperpole1OnAndSetsTheGrid()
        {
            Weekend(fp: 55, race: 90); // slow in free practice, fast in qualifying
            Qualifying();
            Assert.True(Team.SeasonProgression.Rider1IsInSuperpole2);
            // The output shows the returned bool after "=>".
            Assert.Contains("=> True", Play.Run(Main + "CheckIfUserRiderIsInSuperpole2"));
            List<RiderData> grid = Riders.OrderBy(r => r.OrderInStartingGrid).ToList();
            // The 25 riders hold grid indexes 0 to 24, each exactly once.
            Assert.Equal(Enumerable.Range(0, 25), grid.Select(r => r.OrderInStartingGrid));
            // The first 12 places and the remaining 13 are each ordered by qualifying time, but
            // times need not rise across the boundary.
            Assert.Equal(grid.Take(12).OrderBy(r => r.BestQualifyingTime), grid.Take(12));
            Assert.Equal(grid.Skip(12).OrderBy(r => r.BestQualifyingTime), grid.Skip(12));
            Assert.Contains("SuperpoleCombinedResultsModule1/Data/RiderValue = " + grid[0].Information.Name, Play.Run("texts Combined"));
            // Running the displays a second time must still leave a single numbered row for each
            // place: 15, 12 and 25.
            string again = Play.Run(Sim + "displaySuperpole1Results", Sim + "displaySuperpole2Results", Sim + "displaySuperpoleCombinedResults", "texts PositionValue");
            foreach (var menu in new[] { ("/Superpole1Results", 15), ("/Superpole2Results", 12), ("/SuperpoleCombinedResults", 25) }) // one row per place, in order
                Assert.Equal(Enumerable.Range(1, menu.Item2).Select(n => n.ToString()), again.Split('\n').Where(l => l.Contains(menu.Item1)).Select(l => l.Split(" = ")[1].Trim()));
        }

        [Fact]
        public void FocusGameMovesTheBarsAndSendsTheRider()
        {
            Weekend();
            const string focus = "_focusRider1._percentageText", traffic = "_trafficStateText";
            // The fill update is started, and the percentage is read before and after ten more
            // frames to see it move.
            Play.Run(Q + "CheckForUpdatingFillFocusRiders", "frames 2");
            string before = Shown(focus);
            Play.Run("frames 10");
            Assert.NotEqual(before, Shown(focus));
            // One send gives normal traffic, a second gives heavy traffic, and after 300 frames it
            // eases to light.
            Play.Run(Q + "SendMoto", "frames 12");
            Assert.Equal("Traffic_Normal", Shown(traffic));
            Play.Run(Q + "SendMoto", "frames 15");
            Assert.Equal("Traffic_Heavy", Shown(traffic));
            Play.Run("frames 300");
            Assert.Equal("Traffic_Light", Shown(traffic));
            // Losing focus for 100 frames settles at 10 %, and hyper focus after NextAction
            // reaches 100 % within 58 frames.
            Play.Run(Q + "setRider1LoseFocus", "frames 100");
            Assert.Equal("10 %", Shown(focus));
            Play.Run(Q + "NextAction", Q + "setRider1HyperFocus", "frames 58");
            Assert.Equal("100 %", Shown(focus));
            // Clicking the button sends the rider, after which the bar shows a whole-number
            // percentage.
            Assert.Contains("FSM riderFocusFSM: SendRider1", Play.Run("click QualifyingPracticeManager._sendRider1Btn", "frames 1"));
            Assert.Matches(@"^\d+ %$", Shown(focus));
            Assert.Contains("SendRider1", Play.Run(Q + "NextAction", Q + "ForceSendRiders", "frames 1"));
        }

        [Fact]
        public void StartingGridFillsARowPerRiderAndSavesOnce()
        {
            Weekend();
            Qualifying();
            // The grid runs twice so the single save event proves that the save is not repeated.
            Assert.Contains("HideRiderGridModule21", Play.Run(Grid, Grid));
            Assert.Single(PlayMakerFSM.SentEvents, e => e == "saveManagementFSM: SaveRaceSetupResults");
            List<RiderData> grid = Riders.OrderBy(r => r.OrderInStartingGrid).ToList();
            // The rows list names in grid order.
            Assert.Equal(grid.Select(r => r.Information.Name), Play.Run("texts _riderNameText").Trim().Split('\n').Select(l => l.Split(" = ")[1].Trim()));
            // Phillip Island is abrasive and dry: hard tyres, but for the 2..5 dissidents
            Assert.InRange(grid.Count(r => !r.team.isPlayerTeam && r.startTireChoice != 2), 2, 5);
        }

        [Fact]
        public void Race2GridPutsTheRace1PodiumOnTheThirdRow()
        {
            Weekend(riders: 0);
            Qualifying();
            Play.Run(Grid, Sim + "SimuleRace false 0", "call SaveDatasManager.InitSaveArrayLists", Main + "ChangeCurrentRaceBool", Grid);
            List<RiderData> race1 = Riders.OrderBy(r => r.raceTime).ToList();
            // By race 1 finish, the winner takes index 8, second place 7 and third place 6, then
            // 4th to 9th take indexes 0 to 5.
            Assert.Equal(new[] { 8, 7, 6, 0, 1, 2, 3, 4, 5 }, race1.Take(9).Select(r => r.OrderInStartingGrid));
            // The remaining 15 riders fill indexes 9 to 23 by qualifying time.
            Assert.Equal(Enumerable.Range(9, 15), race1.Skip(9).OrderBy(r => r.BestQualifyingTime).Select(r => r.OrderInStartingGrid));
            // Row 8 shows the race 1 winner's race time.
            Assert.Equal(GlobalManager.formatSecondeToRaceTime(race1[0].raceTime), Shown("_riderTimeText.8"));
        }

        [Fact]
        public void Race2GridShowsTheQualifyingTimeOfThoseBelowTheTopNine()
        {
            Weekend(fp: 96, race: 96); // pole in qualifying, then last in race 1
            Qualifying();
            Play.Run(Grid, Sim + "SimuleRace false -50", Main + "ChangeCurrentRaceBool", "call MainSceneGlobalSmanager.displayRaceResults", Main + "ResetAIStartTiresAlreadyChosenBool", Grid);
            RiderData player = Riders.Single(r => r.team.isPlayerTeam);
            // Row 9 is the first row below the top nine, and the player there shows a qualifying
            // time instead of a race time.
            Assert.Equal(player.Information.Name, Shown("_riderNameText.9"));
            Assert.Equal(GlobalManager.formatSecondeToRaceTime(player.BestQualifyingTime), Shown("_riderTimeText.9"));
        }

        [Fact]
        public void SimulatedRaceGivesEveryRiderATimeAndAFewCrashes()
        {
            Weekend();
            Qualifying();
            Play.Run(Grid, Sim + "SimuleRace false 0");
            // Every rider, crashed or not, completes all 13 laps.
            Assert.All(Riders, r => Assert.Equal(13, r.NumberOfLapsFinished));
            // Finishers fall between 780 and 1950 seconds.
            Assert.All(Riders.Where(r => !r.HasCrashed), r => Assert.InRange(r.raceTime, 13 * 60f, 13 * 150f));
            // A crashed rider's time near 100000 keeps it behind every finisher when riders are
            // sorted by race time.
            Assert.All(Riders.Where(r => r.HasCrashed), r => Assert.InRange(r.raceTime, 99997f, 100000f));
            Assert.InRange(Riders.Count(r => r.HasCrashed), 0, 3);
        }

        [Fact]
        public void TyreMalusFollowsWeatherAndAbrasivity()
        {
            // Each call starts a fresh seed-5 weekend, so the tyre choice is the only thing that
            // changes.
            float RaceTime(string tyre)
            {
                Weekend(seed: 5);
                // The AI free practice runs before the race, which is simulated with the given
                // tyre.
                Play.Run(Sim + "simulateAIRidersFreePractice", "set Team1TireChoiceString " + tyre, Sim + "SimuleRace false 0");
                RiderData player = Riders.First(r => r.team.isPlayerTeam);
                Assert.False(player.HasCrashed);
                return player.raceTime;
            }
            // Differences are compared against the hard tyre to two decimal places.
            float hard = RaceTime("Hard");
            Assert.Equal(6f, RaceTime("Medium") - hard, 2); // abrasive dry track
            Assert.Equal(25f, RaceTime("Rain") - hard, 2);  // rain tyres in the dry
        }
    }
}
