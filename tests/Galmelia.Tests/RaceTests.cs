/*
 * Drives the race scene through host commands. Race starts a new game, hires one or two riders
 * into the player team, pins their race scores, disables planned failures, cuts a track to a lap
 * count and loads the Race scene. Go then hides the loading screen, waits out the start and
 * presses the speed button twice. Tests advance the simulation with "frames n", use Until to poll
 * a condition every ten frames, and read private fields of UI controllers and bikes through
 * reflection. Assertions check both printed event names and the state of the grid, bikes and
 * riders.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GalmeliaHost;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Controllers;
using TaldeNix.GALMELIA.Utility;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galmelia.Tests
{
    /// <summary>The race scene, from the grid to the flag.</summary>
    public class RaceTests
    {
        /// <summary>
        /// These are click prefixes for controllers under UIManager, and a control name is
        /// appended, as in Pit + "_rider1SelectBtn".
        /// </summary>
        const string Ui = "click UIManager.", Pit = Ui + "_pitStopUIController.", Speed = Ui + "_raceSpeedController.", Att = Ui + "_attitudeBtns.Rider1";
        /// <summary>
        /// Rider data is kept in grid order, so index p − 1 holds the rider who starts at position
        /// p.
        /// </summary>
        static List<RiderData> Grid => GameGmanager.globalTeamsController.teamsRidersList;
        static PackageBehaviour Moto1 => PlayerManager.getPlayerMoto1();
        static PackageBehaviour Moto2 => PlayerManager.getPlayerMoto2();
        static string R(params string[] lines) => Play.Run(lines);
        static T Data<T>(string list, int id) => ((GameObject)SceneBuilder.DataList(list)[id - 1]).GetComponent<T>();
        /// <summary>
        /// F reads non-public instance fields only. Get and Sprite use it to read UI and bike
        /// internals.
        /// </summary>
        static System.Reflection.FieldInfo F(object o, string name) => o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        static object Get(object o, string name) => F(o, name).GetValue(o);
        static string Sprite(object owner, string image) => ((Image)Get(owner, image)).sprite.name;
        /// <summary>
        /// This is tire lifetime used per unit of distance travelled, so bikes that covered
        /// different distances can be compared.
        /// </summary>
        static float Wear(PackageBehaviour m) => m.myBike.myWheels.tireLifetime / m.realTraveledDistance;

        /// <summary>What a weekend leaves: riders 29 (and 30) hired on the first bike with race scores of 80, no failure
        /// planned; that track (the first round's by default) cut to that many laps.</summary>
        static string Race(int laps = 1, int riders = 2, int track = 1)
        {
            Play.Start();
            for (int n = 1; n <= riders; n++)
            {
                // This is the setting prefix for team n, such as "set
                // PlayerTeamData.PlayerTeamTeam1.".
                string team = "set PlayerTeamData.PlayerTeamTeam" + n + ".";
                // Rider n is data entry 28 + n, so riders 29 and 30 are used. Both go on
                // Manufacturers/1, and the name and id variables are copied from the same entry.
                R(team + "Rider" + n + " Riders/" + (28 + n), team + "Rider" + n + "Hired true", team + "Bike" + n + " Manufacturers/1",
                    "set Rider" + n + "NameString \"" + Data<RiderData>("Riders", 28 + n).Information.Name + "\"", "set Rider" + n + "IDInt " + (28 + n));
                foreach (string s in new[] { "CornerEntry", "CornerExit", "TopSpeed" }) R("set Team" + n + "Race" + s + "ScoreInt 80");
                foreach (string f in new[] { "EngineFailure", "PartFailure", "FlatTire" }) R("set Rider" + n + f + "Possible false");
            }
            R("set RaceTutorialDoneBool true", "set RaceEventTutorialDoneBool true");
            // The lap count is written into the track data before the scene loads, so the race
            // uses it.
            Data<TrackData>("Tracks", track).NumberOfLaps = laps;
            return R("set CurrentTrackGO Tracks/" + track, "scene Race");
        }

        /// <summary>Lights out (the race UI FSM then shows the gaps), then the fastest race speed.</summary>
        static string Go(int frames = 0)
        {
            // 200 frames cover the start procedure, which takes 150–200 frames. CheckForGap makes
            // the UI show gaps. Two speed presses go from x1 through x4 to x8, the cycle seen in
            // PauseAndSpeedFactors.
            return R("call RaceManager.PM_IndicateLoadingScreenHidden", "frames 200", "call RaceManager.set_CheckForGap true",
                Speed + "_speedBtn", Speed + "_speedBtn", "frames " + frames);
        }

        static string Until(System.Func<bool> done, int max = 3000)
        {
            string shown = "";
            // Runs ten frames at a time up to max and gathers the printed output. A condition can
            // therefore be seen up to nine frames late, and the final assertion fails the test if
            // it never became true.
            for (int i = 0; i < max && !done(); i += 10) shown += R("frames 10");
            Assert.True(done());
            return shown;
        }

        [Fact]
        public void LineUpFromTheGridWithTheHud()
        {
            Assert.DoesNotContain("Error", Race());
            // 26 bikes form the full grid with both player riders. With one hired rider it is 25,
            // and in debug mode after a team reset it is 24.
            Assert.Equal(26, BikesManager.motos.Length);
            Assert.All(BikesManager.motos, m => Assert.Equal(Grid[m.startingPosition - 1].Information.Name, m.myRider.getName()));
            Assert.Equal(Data<RiderData>("Riders", 30).Information.Name, Moto2.myRider.getName());
            // With the pinned scores, the first player bike's package top speed is exactly 800.
            Assert.Equal(800, Moto1.packageTopSpeed);
            RiderData pole = Grid[0];
            // For the pole bike, package top speed over 1000 must be within 0.0201 of the mean of
            // the rider, crew chief and bike top speeds.
            float mean = (pole.Characteristics.TopSpeed + Data<CrewChiefData>("CrewChiefs", pole.team.Crew1.CrewChief1ID).Characteristics.TopSpeed
                + Data<BikeData>("Manufacturers", pole.team.Crew1.Bike1ID).Characteristics.TopSpeed) / 3;
            Assert.InRange(BikesManager.getMotoByPosition(1).packageTopSpeed / 1000 - mean, -0.0201f, 0.0201f);
            string hud = R("texts UIManager._");
            foreach (string t in new[] { "_trackName = Australian Round", "_currentRound = 1", "_raceNumber = Race 1", "_rider1Name = " + Moto1.myRider.getName() })
                Assert.Contains(t, hud);
        }

        [Fact]
        public void StartAfterTheLoadingScreenWithOrWithoutTheProcedure()
        {
            Race();
            // Once the loading screen is reported hidden, the full start takes 150–200 frames and
            // shows and then hides the starting lights. The skip flag cuts this to 70–100 frames.
            string shown = R("frames 100", "call RaceManager.PM_IndicateLoadingScreenHidden");
            int frames = 0;
            // Stepping one frame at a time measures the exact length of the start.
            for (; !RaceManager.raceStarted; frames++) shown += R("frames 1");
            Assert.InRange(frames, 150, 200);
            Assert.Contains("ShowStartingLights", shown);
            Assert.Contains("HideStartingLights", R("frames 40"));
            Race();
            R("set GameGmanager._skipRaceStartPocedure true", "call RaceManager.PM_IndicateLoadingScreenHidden");
            for (frames = 0; !RaceManager.raceStarted; frames++) R("frames 1");
            Assert.InRange(frames, 70, 100);
        }

        [Fact]
        public void LapsTimesStandingsAndCommentary()
        {
            Race(2);
            string shown = Go(100);
            shown += Until(() => Moto1.laps == 1);
            string hud = R("texts UIManager");
            // The lap counter shows the lap in progress, so after one of two laps it reads 2/2.
            Assert.Contains("_lapsTxt = 2/2", hud);
            Assert.Matches(@"_rider1PastTimeLap = 1:\d\d\.\d{3}", hud);
            Assert.Matches(@"_pastTimeSection.0 = i1: \d+\.\d{3}", hud);
            Assert.Contains("/Gap = +", hud);
            // Position modules are stacked vertically, and the one with the highest
            // localPosition.y is the leader's row, which must show the first bike's rider.
            Transform top = SceneBuilder.Find<UIManager>().transform.Cast<Transform>().Where(t => t.name.StartsWith("RiderPositionModule")).OrderBy(t => -t.localPosition.y).First();
            Assert.Equal(BikesManager.getFirst().myRider.getName(), top.Find("RiderName").GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.Contains("ShowOvertakeCommentary", shown);
        }

        [Fact]
        public void AttitudeChangesSpeedWearAndCrashRisk()
        {
            Race();
            Go();
            // The send button stays disabled until an attitude is chosen. Takeover previews a 16 %
            // crash risk, and sending makes it the current risk.
            Assert.Contains("not interactable", R(Att + "SendBtn"));
            Assert.Contains("Rider1CrashRiskTxt = 16 %", R(Att + "Takeover", "frames 1", "texts CrashRisk"));
            Assert.Contains("Rider1CurrentCrashRiskTxt = 16 %", R(Att + "SendBtn", "frames 1", "texts CrashRisk"));
            Assert.Equal(RiderController.attitudes.Takeover, Moto1.myRider.attitude);
            // Takeover gives factors of 1 for stats, 1.5 for tire wear and 2 for crash risk. The
            // untouched second rider reads 0.9, 1 and 1.
            Assert.Equal(new[] { 1f, 1.5f, 2f, 0.9f, 1f, 1f }, new[] { Moto1.statsModificator, Moto1.wheelLifetimeModificator, Moto1.speedCrashRisk,
                Moto2.statsModificator, Moto2.wheelLifetimeModificator, Moto2.speedCrashRisk });
            R("frames 60");
            // With neutral wear, tire use per metre times the medium tire's maximum distance is
            // about 1. Takeover wears the tire 1.1 to 1.5 times faster.
            Assert.InRange(Wear(Moto2) * BikesManager.mediumTireMaxDistance, 0.98f, 1.02f);
            Assert.InRange(Wear(Moto1) / Wear(Moto2), 1.1f, 1.5f);
            // A lifetime of 1 leaves the tire at its minimum stat, where crash risk reads 1.05.
            // LetPass then brings the shown risk down to 3 %.
            Moto2.myBike.myWheels.tireLifetime = 1;
            Assert.True(Moto2.myBike.myWheels.currentWheelsStat == BikesManager.mediumTireMinStatMoficator && Moto2.calculateCrashRisk() == 1.05f);
            Assert.Contains("Rider1CurrentCrashRiskTxt = 3 %", R(Att + "LetPass", Att + "SendBtn", "frames 1", "texts CrashRisk"));
        }

        [Fact]
        public void PowerUpsApplyThenRecharge()
        {
            Race();
            Go();
            R(Ui + "_rider1GoGoGoButton", "frames 1");
            // GoGoGo raises the private power-up stat factor to 1.05. The next clicks must report
            // a disabled button, and after those 40 frames the factor is 1 again.
            Assert.True(Moto1.GoGoGoActivated && (float)Get(Moto1, "_powerUpStatsModificator") == 1.05f);
            Assert.Contains("not interactable", R(Ui + "_rider1TireConservationButton", "frames 40", Ui + "_rider1GoGoGoButton"));
            Assert.Equal(1f, Get(Moto1, "_powerUpStatsModificator"));
            R(Ui + "_rider1TireConservationButton", "frames 1");
            // Tire conservation sets the lifetime factor to 50 and returns to 100 within 60
            // frames. GoGoGo is usable again after another 60 frames.
            Assert.Equal(50, Moto1.PowerUpLifetimeModificator);
            R("frames 60");
            Assert.Equal(100, Moto1.PowerUpLifetimeModificator);
            R("frames 60", Ui + "_rider1GoGoGoButton", "frames 1");
            Assert.True(Moto1.GoGoGoActivated);
        }

        [Fact]
        public void PitStopChangesTyresAndCancelWithdraws()
        {
            Race(2, track: 4);
            Go();
            // The pit button is disabled until a flat tire is triggered. It then opens rider 1's
            // panel, where select stays disabled until a tire is chosen.
            Assert.Contains("not interactable", R(Pit + "_pitStopPlayer1Btn"));
            R("call RaceManager.TriggerUserRiderFlatTire false", "call RaceManager.TriggerUserRiderFlatTire true");
            Assert.Contains("ShowRider1PitStop", R(Pit + "_pitStopPlayer1Btn"));
            Assert.Contains("not interactable", R(Pit + "_rider1SelectBtn"));
            object pit = Get(SceneBuilder.Find("UIManager"), "_pitStopUIController");
            var tires = ((GameObject)Get(pit, "_rider1TiresContent")).GetComponent<PxlrScrollTool>();
            // Right, right, left leaves the tire list on a middle entry, neither first nor last.
            R(Pit + "_rider1RightArrow", Pit + "_rider1RightArrow", Pit + "_rider1LeftArrow");
            Assert.False(tires.CheckIfMinIndex() || tires.CheckIfMaxIndex());
            R(Pit + "_rider1SelectBtn");
            // Three right presses in rider 2's list reach Hard. Cancelling resets the choice to
            // None and withdraws rider 2's stop.
            R(Pit + "_pitStopPlayer2Btn", Pit + "_rider2RightArrow", Pit + "_rider2RightArrow", Pit + "_rider2RightArrow");
            Assert.Equal(wheelsController.TireTypes.Hard, Get(pit, "_rider2TireSelected"));
            R(Pit + "_rider2SelectBtn", Pit + "_rider2CancelBtn", Speed + "_speedBtn", Speed + "_speedBtn");
            Assert.Equal(wheelsController.TireTypes.None, Get(pit, "_rider2TireSelected"));
            Assert.True(Moto1.PitStopWanted && !Moto2.PitStopWanted && !Moto2.WantNewTire);
            Until(() => Moto1.inPit);
            // This is the race time when the bike enters the pit lane, and the gap column shows
            // PIT while it is there.
            float entry = RaceManager.raceTime;
            Assert.Contains("/Gap = PIT", R("texts Gap"));
            Until(() => Moto1.myRider.MotoReplacement);
            // Assen: the box is 617 m into the pit lane, 37 s at its 60 km/h (where the lane turned back on itself, the bike crawled)
            Assert.InRange(RaceManager.raceTime - entry, 33, 41);
            Until(() => Moto1.tireChoice == wheelsController.TireTypes.Soft);
            // After the change, the fitted soft tire has zero lifetime used.
            Assert.Equal(0, Moto1.myBike.myWheels.tireLifetime, 2);
            Until(() => Moto1.WaySplineIsSelected);
            // Lap 1 must follow within 20 frames of the bike returning to the track, and rider 2
            // keeps mediums without pitting.
            Until(() => Moto1.laps == 1, 20);
            Assert.True(!Moto2.inPit && Moto2.tireChoice == wheelsController.TireTypes.Medium);
        }

        [Fact]
        public void PauseAndSpeedFactors()
        {
            Race();
            // The loading screen is hidden without any speed press, so the race runs at x1 and
            // race delta equals frame delta.
            R("call RaceManager.PM_IndicateLoadingScreenHidden", "frames 200");
            float before = Moto1.splineDistance;
            R(Speed + "_pauseBtn", "frames 30");
            // While paused, the bike's spline distance does not move.
            Assert.True(RaceManager.paused && before == Moto1.splineDistance);
            R(Speed + "_pauseBtn");
            Assert.Equal(Time.deltaTime, RaceManager.raceDeltaTime());
            // a pause shorter than the ambient sound's fade-out: the sound plays on after the resume
            R("set RaceManager._raceAmbientFadeOut 1", Speed + "_pauseBtn", "frames 5", Speed + "_pauseBtn", "frames 60");
            Assert.True(((AudioSource)Get(SceneBuilder.Find<RaceManager>(), "_raceAmbientSound")).isPlaying);
            Assert.Contains("SpeedBtn/Text = x4", R(Speed + "_speedBtn", "texts SpeedBtn"));
            R(Speed + "_speedBtn", Speed + "_pauseBtn", Speed + "_pauseBtn");
            // Going from x4 to x8 and then pausing and resuming keeps the factor, so race delta is
            // eight frame deltas.
            Assert.Equal(8 * Time.deltaTime, RaceManager.raceDeltaTime());
            Assert.Contains("SpeedBtn/Text = x1", R(Speed + "_speedBtn", "texts SpeedBtn"));
        }

        [Fact]
        public void ForecastMovesEveryThirdLapAndRainWets()
        {
            // Four laps let the forecast move on at lap 3. The three-laps-ahead sprite read before
            // the start must be the current one by then.
            Race(4);
            var weather = UIManager.weatherUIController;
            string soon = Sprite(weather, "_3LapsForecastImage");
            Go();
            float dryRisk = Moto1.calculateCrashRisk();
            Until(() => BikesManager.Laps == 3);
            Assert.Equal(soon, Sprite(weather, "_nowForecastImage"));
            Assert.True(weather.GetWaterFillAmountValue() == 0 && Moto1.WeatherPerformanceModificator == 1);
            // After rain starts, 40 frames fill the water gauge to 0.2–0.3. This lowers
            // performance below 0.95 and raises crash risk above the dry value taken at the start.
            R("call RaceManager.PM_TriggerRain", "frames 40");
            Assert.InRange(weather.GetWaterFillAmountValue(), 0.2f, 0.3f);
            Assert.Equal(weather.GetWaterFillAmountValue(), ((Image)Get(weather, "_waterFiller")).fillAmount);
            Assert.True(Moto1.WeatherPerformanceModificator < 0.95f && Moto1.calculateCrashRisk() > dryRisk);
            // Rain lets every bike change tires, and the pit panel accepts a rain tire for rider
            // 1.
            Assert.True(BikesManager.motos.All(m => m.CanChangeTire));
            Assert.DoesNotContain("not interactable", R(Pit + "_pitStopPlayer1Btn", "call UIManager.SelectRainTire 1", Pit + "_rider1SelectBtn"));
            Assert.Equal(wheelsController.TireTypes.Rain, Moto1.PitStopTireChoice);
        }

        [Fact]
        public void IncidentsAndSimulationWhenBothRidersAreOut()
        {
            Race(3);
            Go(20);
            object status = Get(SceneBuilder.Find<UIManager>(), "_bikeStatusUIController");
            // A part failure shows its commentary, cuts the sabotage factor below 0.91 and swaps
            // the bike icon, and rider 1 can then pit.
            Assert.Contains("ShowPartFailureCommentary", R("call RaceManager.TriggerUserRiderPartFailure false"));
            Assert.True(Moto1.SabotageModificator < 0.91f && Sprite(status, "_bike1Icon") == "partFailureSprite");
            Assert.Contains("ShowRider1PitStop", R(Pit + "_pitStopPlayer1Btn"));
            // The engine failure kills the second bike's engine and shows DNF.
            // MakeOtherUserRiderCrash then crashes rider 1, which is shown as X.
            R("call RaceManager.TriggerUserRiderEngineFailure true", "frames 30");
            Assert.True(Moto2.EngineDead && Sprite(status, "_bike2Icon") == "engineFailureSprite");
            Assert.Contains("has an engine failure", R("texts Commentary"));
            Assert.Contains("/Gap = DNF", R("texts Gap"));
            Assert.Contains("ShowRider1CrashBkg", R("call RaceManager.MakeOtherUserRiderCrash", "frames 1"));
            Assert.Contains("/Gap = X", R("texts Gap"));
            // The rider list is copied before the scene changes so it can still be checked
            // afterwards.
            List<RiderData> riders = Grid.ToList();
            // With both player riders out, the rest is simulated. Within 300 frames the Main scene
            // loads, every rider has a race time, and a rider who did not crash completed all 3
            // laps.
            Until(() => SceneBuilder.CurrentScene == "Main", 300);
            Assert.True(GameGmanager.raceController.raceFinished && riders.All(r => r.raceTime > 0) && Grid.Where(r => r.team.isPlayerTeam).All(r => r.HasCrashed));
            Assert.Equal(3, riders.First(r => !r.HasCrashed).NumberOfLapsFinished);
        }

        [Fact]
        public void CrashesInARowBringTheBlackFlag()
        {
            Race(3);
            Go(20);
            // Four computer bikes crash through checkCrash(100), which counts as four crashes in a
            // row. The black flag must show within 50 frames.
            foreach (PackageBehaviour moto in BikesManager.motos.Where(m => !m.isPlayerPackage).Take(4).ToList()) moto.checkCrash(100);
            Assert.Equal(4, BikesManager.NumberOfCrashedMotosInARow);
            Assert.Contains("ShowBlackFlag", Until(() => BikesManager.BlackFlag, 50));
            Assert.Contains("The black flag is out", R("texts Commentary"));
            Until(() => SceneBuilder.CurrentScene == "Main", 300);
            // Every rider ends with 3 laps finished, and at least the 4 crashed riders are marked
            // as crashing in the black-flag lap.
            Assert.InRange(Grid.Count(r => r.HasCrashedInBlackFlagLap), 4, 26);
            Assert.All(Grid, r => Assert.Equal(3, r.NumberOfLapsFinished));
        }

        [Fact]
        public void CameraFollowsTheSelectedRiderAndTopView()
        {
            Race();
            Go(5);
            Transform camera = SceneBuilder.Find<RaceCameraBehaviour>().transform;
            R("call RaceManager.selectPlayerRider2", "frames 1");
            // Selecting rider 2 puts the camera on that bike in the next frame.
            Assert.Equal(Moto2.transform.position, camera.position);
            R("click RaceCameraBehaviour._doubleTapGesture", "frames 50");
            // A double tap switches to top-down view, moving the camera to the top-down object and
            // showing each bike as a pellet instead of its mesh. ResumeNormalView reverses this
            // within 15 frames.
            Assert.True(RaceCameraBehaviour.TopDownView && RaceManager.TopDownCameraGO.transform.position == camera.position);
            Assert.All(BikesManager.motos, m => Assert.True(m.pellet.activeSelf && !m.motoMeshRenderer.enabled));
            R("call RaceCameraBehaviour.ResumeNormalView", "frames 15");
            Assert.False(RaceCameraBehaviour.TopDownView);
            Assert.All(BikesManager.motos, m => Assert.True(!m.pellet.activeSelf && m.motoMeshRenderer.enabled));
        }

        [Fact]
        public void FinishWritesResultsAndLoadsTheMainScene()
        {
            Race();
            Go();
            List<RiderData> riders = Grid.ToList();
            PackageBehaviour[] motos = BikesManager.motos;
            // The last computer bike is marked blue-flagged and slowed to 0.75, so it is lapped
            // and does not finish.
            PackageBehaviour lapped = motos.Last(m => !m.isPlayerPackage);
            lapped.HaveBeenBlueFlaged = true;
            lapped.SabotageModificator = 0.75f;
            // The one-lap race must return to the Main scene within 500 frames, with exactly one
            // win commentary.
            string shown = Until(() => SceneBuilder.CurrentScene == "Main", 500);
            Assert.Contains("FSM raceManagementFSM: LoadManagerScene", shown);
            Assert.Single(Regex.Matches(shown, "ShowRaceWinCommentary"));
            Assert.True(GameGmanager.raceController.raceFinished && !lapped.myRider.finished);
            RiderData lappedRider = riders.Single(r => r.Information.Name == lapped.myRider.getName());
            // The lapped rider gets no finished laps and a race time above 99000, which sorts it
            // behind every finisher. All others finish 1 lap in more than 60 s without a crash.
            Assert.True(lappedRider.NumberOfLapsFinished == 0 && lappedRider.raceTime > 99000);
            Assert.All(riders.Where(r => r != lappedRider), r => Assert.True(r.NumberOfLapsFinished == 1 && !r.HasCrashed && r.raceTime > 60));
            // Finishers ordered by finishing position must match the riders ordered by race time,
            // leaving out the lapped rider.
            Assert.Equal(motos.Where(m => m.myRider.finished).OrderBy(m => m.myRider.FinishedPosition).Select(m => m.myRider.getName()), riders.OrderBy(r => r.raceTime).Take(motos.Length - 1).Select(r => r.Information.Name));
            Assert.Equal(RaceManager.WinnerRider, motos.First(m => m.myRider.FinishedPosition == 1));
        }

        [Fact]
        public void DebugButtonsAndDebugMode()
        {
            Play.Start();
            // Debug mode, after the global teams are reset, gives a 24-bike race that still names
            // a second player rider. The debug buttons toggle Mindblast, which hides every bike
            // mesh, and demo a crash.
            R("set GameGmanager._debugMode true", "call MainSceneGlobalSmanager.PM_ResetGlobalTeams");
            Assert.DoesNotContain("Error", R("scene Race", "call RaceManager.PM_IndicateLoadingScreenHidden", "frames 200"));
            Assert.True(RaceManager.raceStarted && BikesManager.motos.Length == 24);
            Assert.Contains("_rider2Name = " + Moto2.myRider.getName(), R("texts UIManager"));
            R(Ui + "_debugUIController._mindlastBtn");
            Assert.True(BikesManager.Mindblast && BikesManager.motos.All(m => !m.motoMeshRenderer.enabled));
            R(Ui + "_debugUIController._mindlastBtn");
            Assert.True(!BikesManager.Mindblast && BikesManager.motos.All(m => m.motoMeshRenderer.enabled));
            Assert.Contains("ShowRider1CrashBkg", R(Ui + "_debugUIController._crashDemoBtn"));
        }

        [Fact]
        public void OneRiderFillsTheGridAndRider2PitStopThrows()
        {
            // With one rider hired, the grid has 25 bikes and the rider 2 panel is hidden. A rider
            // 2 pit request then prints an IndexOutOfRangeException.
            Assert.DoesNotContain("Error", Race(riders: 1) + Go(30));
            Assert.Equal(25, BikesManager.motos.Length);
            Assert.False(((GameObject)Get(SceneBuilder.Find<UIManager>(), "_rider2RootGO")).activeSelf);
            Assert.Contains("Exception: IndexOutOfRangeException", R("call RaceManager.Player2WantPitStop"));
        }
    }
}
