/*
 * Holds the main scene's single instance and exposes its inspector references and the last race's
 * podium and player-rider results through static getters. Rider, team and manufacturer standings
 * are built by copying lists from GameGmanager.globalTeamsController, sorting them by championship
 * points and passing each row to MainSceneUISmanager. displayRaceResults sorts riders by race time
 * and shows each row. On its first run for a race it also awards rider, team and manufacturer
 * points through SaveDatasManager, counts player-team failures and repair cost, sets
 * RaceResultsAlreadyDisplayed and sends the save FSM a "SaveRaceResults" event. The PM_ methods
 * are public hooks that reset season flags in PlayerTeamData, work out superpole qualification and
 * clear or trim standings rows.
 */
using System.Collections;
using UnityEngine;
using TaldeNix.GALMELIA.Data;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using TMPro;
using I2.Loc;

namespace TaldeNix.GALMELIA.Behaviours.SceneManagers
{
    public class MainSceneGlobalSmanager : MonoBehaviour
    {


        #region Private Fields

        /// <summary>
        /// Set by Awake; every static getter below dereferences it, so they can only be read after
        /// this component's Awake has run.
        /// </summary>
        private static MainSceneGlobalSmanager _instance;
        /// <summary>
        /// The three podium fields are filled by displayRaceResults from the first three entries of
        /// its time-sorted list.
        /// </summary>
        private RiderData _podium1Rider;
        private RiderData _podium2Rider;
        private RiderData _podium3Rider;
        private RiderData _teamRider1;
        /// <summary>
        /// One-based finishing position from the last displayRaceResults run; the same holds for
        /// _teamRider2Position.
        /// </summary>
        private int _teamRider1Position;
        private RiderData _teamRider2;
        private int _teamRider2Position;
        /// <summary>
        /// Number of rows built by the last displayRidersStanding call;
        /// PM_RemoveRiderFromRidersList uses it to find the last row.
        /// </summary>
        private int _numberOfRiderModulesInStandings;
        /// <summary>
        /// Row-area heights captured in Start before any resize; the standings and results methods
        /// add or remove space relative to these bases.
        /// </summary>
        private float _baseRiderStandingsContentHeight;
        private float _baseRaceResultsContentHeight;
        /// <summary>
        /// Defaults to true; it is readable statically and writable only through the instance
        /// property CurrentSuperpoleIs1.
        /// </summary>
        private bool _currentSuperpoleIs1 = true;
        /// <summary>
        /// Points at the same ArrayList object held by the PlayMakerArrayListProxy, not a copy, so
        /// edits made through the proxy are seen here.
        /// </summary>
        private ArrayList _tracksList;

        [SerializeField]
        [Tooltip("SaveManagement Fsm")]
        private PlayMakerFSM _saveManagementFSM;

        [SerializeField]
        [Tooltip("TeamData GameObject")]
        private PlayerTeamData _PlayerTeamData;

        [SerializeField]
        [Tooltip("SaveDatasManager GameObject")]
        private SaveDatasManager _SaveDatasManager;

        [SerializeField]
        [Tooltip("Tracks Controller GameOject")]
        private GameObject _tracksArrayListObj;

        [SerializeField]
        [Tooltip("Nada Equipo Datos GameOject")]
        private GameObject _nadaEquipoDatosObj;

        [Space(5)]
        [Header("Mechanics")]
        [SerializeField]
        [Tooltip("Next Level Mechanics Text")]
        private TextMeshProUGUI _nextLevelMechanicsText;

        #endregion


        /// <summary>
        /// Enforces one instance per scene by throwing if _instance is already set, so a second
        /// copy of this component fails in its own Awake.
        /// </summary>
        private void instantiateSmanager()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else
            {
                throw new System.Exception(this.GetType().Name + " ne peut pas être instancier plus d'une fois!");
            }
        }


        #region Static Properties
        
        public static PlayMakerFSM SaveManagementFSM
        {
            get { return _instance._saveManagementFSM; }
        }

        public static PlayerTeamData playerTeamData
        {
            get { return _instance._PlayerTeamData; }
        }

        public static SaveDatasManager saveDatasManager
        {
            get { return _instance._SaveDatasManager; }
        }

        public static GameObject NadaEquipoDatos
        {
            get { return _instance._nadaEquipoDatosObj; }
        }

        public static RiderData podium1Rider
        {
            get { return _instance._podium1Rider; }
        }

        public static RiderData podium2Rider
        {
            get { return _instance._podium2Rider; }
        }

        public static RiderData podium3Rider
        {
            get { return _instance._podium3Rider; }
        }

        public static RiderData teamRider1
        {
            get { return _instance._teamRider1; }
        }

        public static int teamRider1Position
        {
            get { return _instance._teamRider1Position; }
        }

        public static RiderData teamRider2
        {
            get { return _instance._teamRider2; }
        }

        public static int teamRider2Position
        {
            get { return _instance._teamRider2Position; }
        }

        public static bool CurrentSuperpoleIs1Bool
        {
            get { return _instance._currentSuperpoleIs1; }
        }

        #endregion 


        #region Properties

        public bool CurrentSuperpoleIs1
        {
            get { return _currentSuperpoleIs1; }
            set { _currentSuperpoleIs1 = value; }
        }

        #endregion


        #region [ _____BASIC_BEHAVIOURS_____ ]

        #region Awake

        // Awake is called when the script instance is being loaded.
        private void Awake()
        {
            instantiateSmanager();
        }

        #endregion


        #region Start

        // Start is called just before any of the Update methods is called the first time.
            private void Start()
        {
            displayManufacturersStanding();
           
            // The base heights must be read here, before displayRidersStanding or
            // displayRaceResults resize these rects, because both compute new heights from these
            // values.
            _baseRiderStandingsContentHeight = MainSceneUISmanager.RiderPositionContent.GetComponent<RectTransform>().sizeDelta.y;
            _baseRaceResultsContentHeight = MainSceneUISmanager.RaceResultsContent.GetComponent<RectTransform>().sizeDelta.y;

            // Track order in this list is what displayRaceResults indexes by round number.
            _tracksList = _tracksArrayListObj.GetComponent<PlayMakerArrayListProxy>()._arrayList;
        }

        #endregion

        #region Update

        // Update is called every frame, if the MonoBehaviour is enabled.

        private void Update()
        {
        }
        #endregion

        #endregion


        #region [ _____RIDERS_____ ]

        /// <summary>
        /// Merges the rider list from globalTeamsController with qualifying riders from the save
        /// data, sorts them by points, resizes the content area and sends one row per rider to the
        /// UI manager.
        /// </summary>
        private void displayRidersStanding()
        {

            RectTransform riderStandingsContentRect = MainSceneUISmanager.RiderPositionContent.GetComponent<RectTransform>();
            bool playerTeamIsDisplayed = false;
            MainSceneUISmanager mainSceneUiSmanager = MainSceneUISmanager.instance;

            GameObject riderGO;

            // A copy is taken so the added save riders and the sort do not change
            // globalTeamsController's list.
            List<RiderData> allRidersInChamp = new List<RiderData>(GameGmanager.globalTeamsController.teamsRidersList);

            for (int i = 0; i < saveDatasManager.RidersArrayList.Count; i++)
            {
                riderGO = (GameObject)saveDatasManager.RidersArrayList[i];

                // A save rider is added only when not hired by another team, holding more than
                // zero points, and not named as one of GlobalManager's two rider names.
                if (!riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam && riderGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt > 0
                    && riderGO.GetComponent<RiderData>().Information.Name != GlobalManager.Rider1NameString && riderGO.GetComponent<RiderData>().Information.Name != GlobalManager.Rider2NameString)
                {
                    allRidersInChamp.Add(riderGO.GetComponent<RiderData>());
                }
            }
            _numberOfRiderModulesInStandings = allRidersInChamp.Count;
            // Height grows by one module spacing per row beyond 19. With 22 riders and a spacing
            // of 50 the height becomes base + 150; with fewer than 19 rows the term is negative
            // and the area shrinks. The width component is set to 0.
            riderStandingsContentRect.sizeDelta = new Vector2(0, _baseRiderStandingsContentHeight + (_numberOfRiderModulesInStandings - 19) * MainSceneUISmanager.RiderPositionModuleSpacing);

            // Descending by championship points. List.Sort is not stable, so riders with equal
            // points may appear in any order.
            allRidersInChamp.Sort((a, b) => b.Statistics.CurrentChampionshipPointsInt.CompareTo(a.Statistics.CurrentChampionshipPointsInt));

            for (int j = 0; j < allRidersInChamp.Count; j++)
            {
                RiderData champRider = allRidersInChamp[j];

                // RiderID is one-based, hence the -1 when indexing RidersArrayList for the rider's
                // flag graphic.
                GameObject champRiderGO = (GameObject)_SaveDatasManager.RidersArrayList[champRider.Information.RiderID - 1];

                // The gap argument is the leader's points minus this rider's. A leader on 120 and
                // a rider on 95 gives 25. playerTeamIsDisplayed is passed before it is updated, so
                // it is true only for rows after the first player-team row.
                mainSceneUiSmanager.displayRiderStanding(j + 1, champRider.team.Information.color, champRider.Information.Name, champRider.team.Information.name, champRiderGO.GetComponent<CrewGraphics.RiderGraphics>().Flag, allRidersInChamp[0].Statistics.CurrentChampionshipPointsInt - champRider.Statistics.CurrentChampionshipPointsInt, champRider.Information.RaceNumber, champRider.Statistics.CurrentChampionshipPointsInt, allRidersInChamp.Count, champRider.team.isPlayerTeam, playerTeamIsDisplayed);

                if (champRider.team.isPlayerTeam)
                {
                    playerTeamIsDisplayed = true;
                }
            }
        }

        /// <summary>
        /// Same pattern as the rider standings, without merging save data or resizing: copy, sort
        /// by points descending, one row per team with its gap to the leader.
        /// </summary>
        private void displayTeamsStanding()
        {
            bool playerTeamIsDisplayed = false;

            MainSceneUISmanager mainSceneUiSmanager = MainSceneUISmanager.instance;

            List<TeamData> allTeamsInChamp = new List<TeamData>(GameGmanager.globalTeamsController.teamsList);

            allTeamsInChamp.Sort((a, b) => b.Statistics.CurrentChampionshipPointsInt.CompareTo(a.Statistics.CurrentChampionshipPointsInt));

            for (int i = 0; i < allTeamsInChamp.Count; i++)
            {
                TeamData champTeam = allTeamsInChamp[i];

                mainSceneUiSmanager.displayTeamsStanding(i + 1, champTeam.Information.color, champTeam.Information.name, allTeamsInChamp[0].Statistics.CurrentChampionshipPointsInt - champTeam.Statistics.CurrentChampionshipPointsInt, champTeam.Statistics.CurrentChampionshipPointsInt, allTeamsInChamp.Count, champTeam.isPlayerTeam, playerTeamIsDisplayed);

                if (champTeam.isPlayerTeam)
                {
                    playerTeamIsDisplayed = true;
                }
            }
        }

        /// <summary>
        /// Copies the manufacturer list, sorts it by points descending and sends one row per
        /// manufacturer with its gap to the leader. Start calls this before anything else.
        /// </summary>
        private void displayManufacturersStanding()
        {
            MainSceneUISmanager mainSceneUiSmanager = MainSceneUISmanager.instance;

            List<BikeData> allManufacturersInChamp = new List<BikeData>(GameGmanager.globalTeamsController.manufacturersRidersList);

            allManufacturersInChamp.Sort((a, b) => b.Statistics.CurrentChampionshipPointsInt.CompareTo(a.Statistics.CurrentChampionshipPointsInt));

            for (int i = 0; i < allManufacturersInChamp.Count; i++)
            {
                BikeData champBike = allManufacturersInChamp[i];
                mainSceneUiSmanager.displayManufacturersStanding(i + 1, champBike.Information.Manufacturer, allManufacturersInChamp[0].Statistics.CurrentChampionshipPointsInt - champBike.Statistics.CurrentChampionshipPointsInt, champBike.Statistics.CurrentChampionshipPointsInt);
            }
        }
        #endregion


        #region [ _____RACE_RESULTS_____ ]

        /// <summary>
        /// Player-team riders are credited in PlayerTeamData, under Rider1 if the name matches
        /// Team1's Rider1 and otherwise under Team2's Rider2. Team points go to
        /// PlayerTeamStatistics rather than the save manager. For other teams, both the rider and
        /// the team are credited through SaveDatasManager using their one-based IDs minus one.
        /// </summary>
        private void giveRacePointsToRiderAndTeamRider(RiderData riderSelected, int racePoints, int riderID, int teamID)
        {
            if (riderSelected.team.isPlayerTeam)
            {
                if (riderSelected.Information.Name == _PlayerTeamData.PlayerTeamTeam1.Rider1.Information.Name)
                {
                    _PlayerTeamData.PlayerTeamTeam1.Rider1.Statistics.CurrentChampionshipPointsInt += racePoints;
                }
                else
                {
                    _PlayerTeamData.PlayerTeamTeam2.Rider2.Statistics.CurrentChampionshipPointsInt += racePoints;
                }

                _PlayerTeamData.PlayerTeamStatistics.CurrentChampionshipPointsInt += racePoints;
                // The player rider's save entry is updated too, but the team's save entry is not.
                _SaveDatasManager.ChangeChampionshipPoints(true, racePoints, riderID - 1, SaveDatasManager.TypeOfObject.Rider);
            }
            else
            {
                _SaveDatasManager.ChangeChampionshipPoints(true, racePoints, riderID - 1, SaveDatasManager.TypeOfObject.Rider);
                _SaveDatasManager.ChangeChampionshipPoints(true, racePoints, teamID - 1, SaveDatasManager.TypeOfObject.Team);
            }
        }

        /// <summary>
        /// The bike is chosen from Crew1.Bike1ID for a rider-1 seat or Crew2.Bike2ID otherwise.
        /// hasAlreadyWonPoints lets each bike object score once per race. displayRaceResults calls
        /// this in finishing order, so each bike scores the points of its first-placed rider. The
        /// flags are cleared after the loop by resetManufacturersBooleanAlreadyWon.
        /// </summary>
        private void checkForGivingPointsToManufacturer(RiderData riderSelected, int racePoints)
        {
            if (riderSelected.Information.IsRider1)
            {
                GameObject bikeGO = (GameObject)_SaveDatasManager.ManufacturersArrayList[riderSelected.team.Crew1.Bike1ID - 1];
                if (!bikeGO.GetComponent<BikeData>().hasAlreadyWonPoints)
                {
                    _SaveDatasManager.ChangeChampionshipPoints(true, racePoints, riderSelected.team.Crew1.Bike1ID - 1, SaveDatasManager.TypeOfObject.Manufacturer);
                    bikeGO.GetComponent<BikeData>().hasAlreadyWonPoints = true;
                }
            }
            else
            {
                GameObject bikeGO = (GameObject)_SaveDatasManager.ManufacturersArrayList[riderSelected.team.Crew2.Bike2ID - 1];
                if (!bikeGO.GetComponent<BikeData>().hasAlreadyWonPoints)
                {
                    _SaveDatasManager.ChangeChampionshipPoints(true, racePoints, riderSelected.team.Crew2.Bike2ID - 1, SaveDatasManager.TypeOfObject.Manufacturer);
                    bikeGO.GetComponent<BikeData>().hasAlreadyWonPoints = true;
                }
            }
        }

        /// <summary>
        /// The else-if chain adds at most one failure per rider per race. Engine failure takes
        /// precedence over part failure, and part failure over a flat tire.
        /// </summary>
        private void checkForFailures(RiderData riderSelected)
        {
            if (riderSelected.Information.IsRider1)
            {
                if (riderSelected.HadEngineFailure)
                {
                    _PlayerTeamData.SeasonProgression.Rider1NumberOfEngineFailure += 1;
                }
                else if (riderSelected.HadPartFailure)
                {
                    _PlayerTeamData.SeasonProgression.Rider1NumberOfPartFailure += 1;
                }
                else if (riderSelected.HadFlatTire)
                {
                    _PlayerTeamData.SeasonProgression.Rider1NumberOfFlatTire += 1;
                }
            }
            else
            {
                if (riderSelected.HadEngineFailure)
                {
                    _PlayerTeamData.SeasonProgression.Rider2NumberOfEngineFailure += 1;
                }
                else if (riderSelected.HadPartFailure)
                {
                    _PlayerTeamData.SeasonProgression.Rider2NumberOfPartFailure += 1;
                }
                else if (riderSelected.HadFlatTire)
                {
                    _PlayerTeamData.SeasonProgression.Rider2NumberOfFlatTire += 1;
                }
            }
        }

        /// <summary>
        /// Clamps the crash speed into [MinSpeedCost, MaxSpeedCost] and maps it linearly onto
        /// [MinRepairCost, MaxRepairCost]. For example, with speeds 50 to 250, costs 1000 to 5000
        /// and a crash at 150, the normalized value is 0.5 and the cost is 3000.
        /// </summary>
        private int checkForSettingReparationCost(RiderData rider)
        {
            float normalizedValue;
            float normalizedSpeed;

            if (rider.CrashSpeed < GameGmanager.MinSpeedCost)
            {
                normalizedSpeed = GameGmanager.MinSpeedCost;
            }
            else if (rider.CrashSpeed > GameGmanager.MaxSpeedCost)
            {
                normalizedSpeed = GameGmanager.MaxSpeedCost;
            }
            else
            {
                normalizedSpeed = rider.CrashSpeed;
            }   

            // Because of the clamp above, this value stays between 0 and 1.
            normalizedValue = (normalizedSpeed - GameGmanager.MinSpeedCost) / (GameGmanager.MaxSpeedCost - GameGmanager.MinSpeedCost);

            return Mathf.RoundToInt(Mathf.Lerp(GameGmanager.MinRepairCost, GameGmanager.MaxRepairCost, normalizedValue));
        }

        /// <summary>
        /// Static entry that rebuilds all three standings tables on the registered instance.
        /// </summary>
        public static void displayStandingsMenu()
        {
            _instance.displayRidersStanding();
            _instance.displayTeamsStanding();
            _instance.displayManufacturersStanding();
        }

        /// <summary>
        /// Builds the race-results table. On the first call for a race it also applies every side
        /// effect, guarded by RaceResultsAlreadyDisplayed. Later calls only rebuild rows and
        /// refresh the podium and player-rider fields.
        /// </summary>
        public void displayRaceResults()
        {
            RectTransform raceResultsContentRect = MainSceneUISmanager.RaceResultsContent.GetComponent<RectTransform>();
            bool playerTeamIsDisplayed = false;
            bool hasCrashed = false;
            int reparationCost = 0;

            int numberOfLaps;
            // The current track's lap count is used unless CurrentRaceIsRace1 is true and results
            // were already shown. In that case the previous round's track is used: round 3 reads
            // index 1, and round 1 wraps to the last track in the list.
            if (!_PlayerTeamData.SeasonProgression.CurrentRaceIsRace1 || !_PlayerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed)
            {
                numberOfLaps = GlobalManager.CurrentTrackGO.GetComponent<TrackData>().NumberOfLaps;
            }
            else
            {
                GameObject lastRoundThisYearGO;
                if (GlobalManager.CurrentRoundInt > 1)
                {
                    lastRoundThisYearGO = (GameObject)_tracksList[GlobalManager.CurrentRoundInt - 2];
                }
                else
                {
                    lastRoundThisYearGO = (GameObject)_tracksList[_tracksList.Count - 1];
                }
            
                numberOfLaps = lastRoundThisYearGO.GetComponent<TrackData>().NumberOfLaps;
            }

            MainSceneUISmanager mainSceneUiSmanager = MainSceneUISmanager.instance;

            List<RiderData> allRidersInRace = new List<RiderData>(GameGmanager.globalTeamsController.teamsRidersList);

            // Same resize rule as the rider standings, but with 20 rows as the base. For 24 riders
            // the height gains 4 spacings.
            raceResultsContentRect.sizeDelta = new Vector2(0, _baseRaceResultsContentHeight + (allRidersInRace.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);

            // Ascending race time, so index 0 is the winner. Each row's gap is its time minus the
            // winner's.
            allRidersInRace.Sort((a, b) => a.raceTime.CompareTo(b.raceTime));

            // Called before any row is built or any CurrentRacePoints value is read in the loop
            // below.
            GameGmanager.raceController.setRiderChampionshipPoints();

            RiderData riderWhoWonTheRace = allRidersInRace[0];

            for (int i = 0; i < allRidersInRace.Count; i++)
            {
                ///Adds a RaceResultModule to the Riders Table Content
                RiderData raceRider = allRidersInRace[i];

                mainSceneUiSmanager.displayRaceResults(i + 1, raceRider.team.Information.color, raceRider.Information.Name, raceRider.team.Information.name,
                    raceRider.raceTime, raceRider.raceTime - riderWhoWonTheRace.raceTime, raceRider.Information.RaceNumber, raceRider.Statistics.CurrentRacePoints,
                    raceRider.HasCrashed, raceRider.NumberOfLapsFinished, allRidersInRace.Count, raceRider.team.isPlayerTeam, playerTeamIsDisplayed, numberOfLaps);

                //Gives RacePoints to the rider and its teamMate
                if (!_PlayerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed)
                {
                    // Everything inside this guard changes championship data or save data, so it
                    // must run once per race. RaceResultsAlreadyDisplayed is only set after the
                    // loop.
                    this.giveRacePointsToRiderAndTeamRider(raceRider, raceRider.Statistics.CurrentRacePoints, raceRider.Information.RiderID, raceRider.team.Information.TeamID);

                    ///Sets the bestRaceTimeInt for the rider in the save file
                    _SaveDatasManager.ChangeRaceTime(raceRider.raceTime, raceRider.Information.RiderID - 1);

                    ///Sets the NumberOfLapsFinished for the rider in the save file
                    _SaveDatasManager.ChangeNumberOfLapsFinished(raceRider.NumberOfLapsFinished, raceRider.Information.RiderID - 1);

                    if (raceRider.team.isPlayerTeam)
                    {
                        checkForFailures(raceRider);
                    }

                    // Runs for every rider, not just the player team; the per-bike flag prevents a
                    // second award.
                    checkForGivingPointsToManufacturer(raceRider, raceRider.Statistics.CurrentRacePoints);
                }

                // A player rider counts as crashed if either crash flag is set or the race time
                // exceeds 99900. Repair costs of both player riders are summed.
                if (raceRider.team.isPlayerTeam)
                {
                    ///Checks if player rider(s) has/have crashed
                    if (raceRider.HasCrashed || raceRider.HasCrashedInBlackFlagLap || raceRider.raceTime > 99900)
                    {
                        reparationCost += checkForSettingReparationCost(raceRider);
                        hasCrashed = true;
                    }

                    if (raceRider.Information.IsRider1)
                    {
                        _teamRider1 = raceRider;
                        _teamRider1Position = i + 1;
                        // Finishing positions are stored in the Race1 position fields only while
                        // CurrentRaceIsRace1 is false.
                        if (!_PlayerTeamData.SeasonProgression.CurrentRaceIsRace1)
                        {
                            _PlayerTeamData.SeasonProgression.Rider1Race1Position = i + 1;
                        }
                    }
                    else
                    {
                        _teamRider2 = raceRider;
                        _teamRider2Position = i + 1;
                        if (!_PlayerTeamData.SeasonProgression.CurrentRaceIsRace1)
                        {
                            _PlayerTeamData.SeasonProgression.Rider2Race1Position = i + 1;
                        }
                    }

                    playerTeamIsDisplayed = true;
                }
                
                // The first three finishers in time order become the podium fields read by the
                // static getters.
                if (i < 3)
                {
                    switch (i)
                    {
                        case 0:
                            _podium1Rider = raceRider; break;

                        case 1:
                            _podium2Rider = raceRider; break;

                        case 2:
                            _podium3Rider = raceRider; break;
                    }
                }

                // The crash flags are cleared after each row. On a repeat call the crash check
                // above therefore depends only on race time, but repair cost is stored only on the
                // first pass.
                if(raceRider.HasCrashed)
                    raceRider.HasCrashed = false;

                if (raceRider.HasCrashedInBlackFlagLap)
                {
                    raceRider.HasCrashedInBlackFlagLap = false;
                }
            }
            
            // Clears the per-bike award flags so the next race can award manufacturers again.
            _SaveDatasManager.resetManufacturersBooleanAlreadyWon();

            if (!_PlayerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed)
            {
                // With CurrentRaceIsRace1 false the summed cost goes to Race1ReparationCost;
                // otherwise it goes to Race2ReparationCost. Either one is set to 0 when no player
                // rider crashed.
                if (!_PlayerTeamData.SeasonProgression.CurrentRaceIsRace1)
                {
                    if (hasCrashed)
                    {
                        _PlayerTeamData.SeasonProgression.Race1ReparationCost = reparationCost;
                    }
                    else
                    {
                        _PlayerTeamData.SeasonProgression.Race1ReparationCost = 0;
                    }
                }
                else
                {
                    if (hasCrashed)
                    {
                        _PlayerTeamData.SeasonProgression.Race2ReparationCost = reparationCost;
                    }
                    else
                    {
                        _PlayerTeamData.SeasonProgression.Race2ReparationCost = 0;
                    }
                }
                
                _PlayerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed = true;
                
                // The flag is set before the save event is sent, so the saved state already
                // records that results were shown.
                _saveManagementFSM.SendEvent("SaveRaceResults");
            }
        }
        #endregion


        #region [ _____PRILEREL_____ ]

        /// <summary>
        /// Opens a store page only on Android or iOS; on other platforms the call does nothing.
        /// </summary>
        public void OpenPrileRelPage()
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("https://store.example/android/developer");            
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("https://store.example/ios/developer");
            }
        }
        #endregion

        #region [ _____PLAYMAKER_METHODS_____ ]

        /// <summary>
        /// Public wrapper so the rider standings can be rebuilt from outside the class.
        /// </summary>
        public void PM_DisplayRidersStandings()
        {
            displayRidersStanding();
        }

        public void PM_SetTeamsRidersList()
        {
            GameGmanager.globalTeamsController.setTeamsRidersList();
        }

        /// <summary>
        /// Clears the player highlight, then removes the player's rider 1 or 2 by name from the
        /// global list. A rider with zero points is expected at the bottom, so the row at index
        /// _numberOfRiderModulesInStandings - 1 from the last standings build is destroyed.
        /// </summary>
        public void PM_RemoveRiderFromRidersList(int riderNumber)
        {
            MainSceneUISmanager mainSceneUiSmanager = MainSceneUISmanager.instance;

            mainSceneUiSmanager.ResetPlayerTeamHighLightInRiderStandings();

            // Any value other than 1 is treated as rider 2.
            if (riderNumber == 1)
            {
                GameGmanager.globalTeamsController.RemoveRiderDataByName(_PlayerTeamData.PlayerTeamTeam1.Rider1.Information.Name, riderNumber);
                if (_PlayerTeamData.PlayerTeamTeam1.Rider1.Statistics.CurrentChampionshipPointsInt == 0)
                {
                    mainSceneUiSmanager.DestroyModuleInRiderStandings(_numberOfRiderModulesInStandings - 1);
                }
            }
            else
            {
                GameGmanager.globalTeamsController.RemoveRiderDataByName(_PlayerTeamData.PlayerTeamTeam2.Rider2.Information.Name, riderNumber);
                if (_PlayerTeamData.PlayerTeamTeam2.Rider2.Statistics.CurrentChampionshipPointsInt == 0)
                {
                    mainSceneUiSmanager.DestroyModuleInRiderStandings(_numberOfRiderModulesInStandings - 1);
                }
            }
        }

        /// <summary>
        /// The PM_Reset methods each clear one season-progression flag or counter in PlayerTeamData
        /// so that step can run again in the next race or season.
        /// </summary>
        public void PM_ResetWeatherForNextRaceSetBool()
        {
            _PlayerTeamData.SeasonProgression.WeatherForNextRaceSet = false;
        }

        public void PM_ResetRaceResultsAlreadyDisplayedBool()
        {
            // Clearing this lets the next displayRaceResults call award points, save data and
            // store repair costs again.
            _PlayerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed = false;
        }

        public void PM_ResetPrizeMenuAlreadyDisplayedBool()
        {
            _PlayerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed = false;
        }

        public void PM_ResetAIStartTiresAlreadyChosenBool()
        {
            _PlayerTeamData.SeasonProgression.AIStartTiresAlreadyChosen = false;
        }

        public void PM_ResetEndOfSeasonSponsorRewardAlreadyGotBool()
        {
            _PlayerTeamData.SeasonProgression.EndOfSeasonSponsorRewardAlreadyGot = false;
        }

        public void PM_ResetCurrentRaceInt()
        {
            // Resets the progression counter to 1, not 0.
            _PlayerTeamData.PlayerProgression.CurrentRace = 1;
        }

        /// <summary>
        /// The flip happens only while results are not yet displayed, so calling this after
        /// displayRaceResults has run for a race leaves the flag unchanged.
        /// </summary>
        public void PM_ChangeCurrentRaceBool()
        {
            if (!_PlayerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed)
            {
                _PlayerTeamData.SeasonProgression.CurrentRaceIsRace1 = !_PlayerTeamData.SeasonProgression.CurrentRaceIsRace1;
            }
        }

        /// <summary>
        /// Sorts all riders by best free-practice time, ascending. Each player rider in the top 10
        /// is marked as in Superpole 2. Both flags are cleared first, so a rider who falls to 11th
        /// loses the mark. For example, a player rider 1 in 8th gets Rider1IsInSuperpole2 set to
        /// true.
        /// </summary>
        public void PM_CheckForUserRiderInSuperpole1()
        {
            List<RiderData> allRidersInChamp = new List<RiderData>(GameGmanager.globalTeamsController.teamsRidersList);

            allRidersInChamp.Sort((a, b) => a.BestFreePracticeTime.CompareTo(b.BestFreePracticeTime));

            _PlayerTeamData.SeasonProgression.Rider1IsInSuperpole2 = false;
            _PlayerTeamData.SeasonProgression.Rider2IsInSuperpole2 = false;

            for (int i = 0; i < allRidersInChamp.Count; i++)
            {
                RiderData champRider = allRidersInChamp[i];

                // The loop stops at index 10, so only the ten fastest times are checked.
                if (i < 10)
                {
                    if (champRider.team.isPlayerTeam)
                    {
                        if (champRider.Information.IsRider1)
                        {
                            _PlayerTeamData.SeasonProgression.Rider1IsInSuperpole2 = true;
                        }
                        else
                        {
                            _PlayerTeamData.SeasonProgression.Rider2IsInSuperpole2 = true;
                        }
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// True if rider 1 is outside Superpole 2, or if rider 2 is hired and outside it. An
        /// unhired rider 2 never makes this true.
        /// </summary>
        public bool PM_CheckIfUserRiderIsInSuperpole1()
        {
            if (!_PlayerTeamData.SeasonProgression.Rider1IsInSuperpole2)
            {
                return true;
            }
            else if (_PlayerTeamData.PlayerTeamTeam2.Rider2Hired && !_PlayerTeamData.SeasonProgression.Rider2IsInSuperpole2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True if either player rider reached Superpole 2, with rider 2 counting only when hired.
        /// When the riders are split, this and the Superpole 1 check both return true.
        /// </summary>
        public bool PM_CheckIfUserRiderIsInSuperpole2()
        {
            if (_PlayerTeamData.SeasonProgression.Rider1IsInSuperpole2)
            {
                return true;
            }
            else if (_PlayerTeamData.PlayerTeamTeam2.Rider2Hired && _PlayerTeamData.SeasonProgression.Rider2IsInSuperpole2)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Writes the localized "Level" term followed by a space and the number. For nextLevel 4
        /// the text is the translation plus " 4".
        /// </summary>
        public void PM_SetNextLevelMechanicsText(int nextLevel)
        {
            _nextLevelMechanicsText.text = LocalizationManager.GetTranslation("Level") + " " + nextLevel;
        }

        /// <summary>
        /// Maps the device language to a two-letter code in the global PlayMaker string
        /// "LanguageString". Any language outside these five leaves the current value unchanged.
        /// </summary>
        public void PM_GetPhoneLanguage()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.French:
                    FsmVariables.GlobalVariables.GetFsmString("LanguageString").Value = "FR"; break;
                case SystemLanguage.English:
                    FsmVariables.GlobalVariables.GetFsmString("LanguageString").Value = "EN"; break;
                case SystemLanguage.Italian:
                    FsmVariables.GlobalVariables.GetFsmString("LanguageString").Value = "IT"; break;
                case SystemLanguage.Spanish:
                    FsmVariables.GlobalVariables.GetFsmString("LanguageString").Value = "ES"; break;
                case SystemLanguage.German:
                    FsmVariables.GlobalVariables.GetFsmString("LanguageString").Value = "DE"; break;

            }
        }

        /// <summary>
        /// Clears every standings row through the UI manager. A rebuild afterwards starts from an
        /// empty table.
        /// </summary>
        public void PM_DestroyStandingsModule()
        {
            MainSceneUISmanager mainSceneUiSmanager = MainSceneUISmanager.instance;
            mainSceneUiSmanager.DestroyAllModulesInStandings();
        }

        public void PM_ResetGlobalTeams()
        {
            GameGmanager.globalTeamsController.ResetGlobalTeams();
        }

        #endregion
    }
}
