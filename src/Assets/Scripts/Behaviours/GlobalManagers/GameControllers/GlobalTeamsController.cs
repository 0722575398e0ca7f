/*
 * Builds the weekend's field of riders and runs the simulated free practice, qualifying, Superpole
 * and race sessions on it. The field is the player's own team riders plus the riders of the saved
 * AI teams. Results go to the main scene UI and to the save manager. setPlayerStats creates the
 * player team the first time it runs and refreshes its riders from the GlobalManager scores and
 * the saved rider records on every call. The rider, team and manufacturer lists are filled lazily
 * and kept until ResetGlobalTeams clears them. Each display method re-sorts _teamsRidersList in
 * place, so its order is whatever the last call left. Between Superpole 1 and Superpole 2,
 * BestFreePracticeTime holds a rank rather than a time, guarded by _inSuperpoleState.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.GlobalManagers.GameControllers
{
    /// <summary>
    /// Plain class that is not a MonoBehaviour, so it has no Unity lifecycle. Callers must call
    /// Init once the save data is loaded, then use the simulate and display methods in session
    /// order.
    /// </summary>
    [Serializable]

    public class GlobalTeamsController
    {
        /// <summary>
        /// Scratch reference reused by most methods while they walk the save manager's untyped
        /// lists; it holds no state that matters between calls.
        /// </summary>
        GameObject _riderGO;                        // Acces avec GameObject a lautre classe
        GameObject _teamGO;                         // Acces avec GameObject a lautre classe
        GameObject _manufacturerGO;                 // Acces avec GameObject a lautre classe
        
        /// <summary>
        /// The riders taking part in the current weekend, shared by every simulation and display
        /// method. It is filled once by one of the set*RidersList methods and re-sorted in place by
        /// each display method.
        /// </summary>
        [NonSerialized]
        List<RiderData> _teamsRidersList = new List<RiderData>();
        /// <summary>
        /// Cache for teamsList: the player team first, then every saved AI team.
        /// </summary>
        [NonSerialized]
        List<TeamData> _teamsList = new List<TeamData>();
        /// <summary>
        /// Cache for manufacturersRidersList, built from the save manager's manufacturer objects
        /// the first time it is read.
        /// </summary>
        [NonSerialized]
        List<BikeData> _manufacturersList = new List<BikeData>();

        /// <summary>
        /// Runtime-built TeamData for the player, created by initPlayerTeam through setPlayerStats.
        /// Methods that read _playerTeam.Crew1 or Crew2 without calling setPlayerStats first need
        /// an earlier call to have created it.
        /// </summary>
        [NonSerialized]
        TeamData _playerTeam;
        /// <summary>
        /// Guards against adding the player's rider 1 to _teamsRidersList twice.
        /// RemoveRiderDataByName and ResetGlobalTeams clear it so the rider can be added again.
        /// </summary>
        bool _userRider1HasBeenAddedInRidersList;
        bool _userRider2HasBeenAddedInRidersList;

        /// <summary>
        /// Set after the first setPlayerStats so the team objects, colour, logo, name and bike 1
        /// data are built only once per reset.
        /// </summary>
        bool _playerTeamInitialized;
        /// <summary>
        /// When true, setPlayerStats copies the saved race time and laps finished onto the player
        /// riders even before the race results have been displayed.
        /// </summary>
        bool _loadPlayerRaceTime;
        /// <summary>
        /// When true, which is the default and the state after ResetGlobalTeams, setPlayerStats
        /// copies the saved starting-grid order onto the player riders on every call.
        /// </summary>
        bool _loadPlayerOrderGrid = true;
        /// <summary>
        /// True from displaySuperpole1Results until displaySuperpole2Results ends. While it is set,
        /// setPlayerStats does not overwrite BestFreePracticeTime, which then holds a ranking index
        /// instead of a time.
        /// </summary>
        bool _inSuperpoleState;
        /// <summary>
        /// Resources path of the material setPlayerStats assigns to the player team's bikes.
        /// </summary>
        const string PLAYER_TEAM_BIKE_MAT_PATH = "BikesAndRiders/MAT_PlayerTeamLowPolyBike";

        /// <summary>
        /// Every read rebuilds or tops up the cached list before returning it, so reading this
        /// property can change the list's contents.
        /// </summary>
        public List<RiderData> teamsRidersList
        {
            get
            {
                // Outside debug mode the list is taken from the save data; in debug mode it is
                // taken from DebugRaceManager.
                if (!GameGmanager.DebugMode)
                {
                    // If either player rider is hired, setTeamsRidersList runs; on a list that is
                    // already filled it adds at most one missing player rider per read. With no
                    // player rider hired, only the AI riders are loaded.
                    if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired || MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                    {
                        setTeamsRidersList();
                    }
                    else
                    {
                        setTeamsRidersListWithoutUserRider();
                    }
                    return _teamsRidersList;
                }
                else
                {
                    setDebugTeamsRidersList();
                    return _teamsRidersList;
                }
            }
        }

        /// <summary>
        /// setTeamsList returns at once when the list is already filled, so only the first read
        /// builds it. Every read still runs setPlayerStats.
        /// </summary>
        public List<TeamData> teamsList
        {
            get
            {
                setTeamsList();
                return _teamsList;
            }
        }

        /// <summary>
        /// Built only while the cache is empty; after ResetGlobalTeams the next read rebuilds it
        /// from the save manager.
        /// </summary>
        public List<BikeData> manufacturersRidersList
        {
            get
            {
                if (_manufacturersList.Count == 0)
                {
                    setManufacturersList();
                }
                return _manufacturersList;
            }
        }

        /// <summary>
        /// Write-only switches that setPlayerStats reads on its next call.
        /// </summary>
        public bool LoadPlayerRaceTime { set { _loadPlayerRaceTime = value; } }
        public bool LoadPlayerOrderGrid { set { _loadPlayerOrderGrid = value; } }

        /// <summary>
        /// Links every saved rider to a team. The AI teams' riders are linked first, then every
        /// rider not hired elsewhere is pointed at the NadaEquipoDatos team.
        /// </summary>
        public void Init()
        {
            initAITeams();
            initAvailableRidersTeams();
        }

        /// <summary>
        /// Each call creates five new scene GameObjects: one holding the team and four holding the
        /// two riders and two bikes. Both riders point back to the team, so rider.team.isPlayerTeam
        /// identifies them elsewhere.
        /// </summary>
        private void initPlayerTeam()
        {
            _playerTeam = new GameObject().AddComponent<TeamData>();
            _playerTeam.Crew1 = new TeamCrew1();
            _playerTeam.Crew2 = new TeamCrew2();
            _playerTeam.Crew1.Rider1Object = new GameObject().AddComponent<RiderData>();
            _playerTeam.Crew1.Rider1Object.Statistics = new RiderStatistics();
            _playerTeam.Crew1.Bike1Object = new GameObject().AddComponent<BikeData>();
            _playerTeam.Crew2.Rider2Object = new GameObject().AddComponent<RiderData>();
            _playerTeam.Crew2.Rider2Object.Statistics = new RiderStatistics();
            _playerTeam.Crew2.Bike2Object = new GameObject().AddComponent<BikeData>();
            _playerTeam.isPlayerTeam = true;
            // The back-reference lets checkForMalusDuringSimulation and the display methods reach
            // the team's flags, colour and name from a rider.
            _playerTeam.Crew1.Rider1Object.team = _playerTeam;
            _playerTeam.Crew2.Rider2Object.team = _playerTeam;
        }

        /// <summary>
        /// Rider IDs stored on a team are 1-based, so the ID minus one indexes RidersArrayList. For
        /// example, Rider1ID 7 reads element 6.
        /// </summary>
        private void initAITeams()
        {
            for (int _teamIndex = 0; _teamIndex < MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList.Count; _teamIndex++)
            {
                _teamGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList[_teamIndex];
                // Every team is assumed to have a first rider; the second is read only when
                // HaveTwoRiderInTeam is set.
                _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew1.Rider1ID - 1];
                _riderGO.GetComponent<RiderData>().team = _teamGO.GetComponent<TeamData>();
                if (_teamGO.GetComponent<TeamData>().Information.HaveTwoRiderInTeam)
                {
                    _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew2.Rider2ID - 1];
                    _riderGO.GetComponent<RiderData>().team = _teamGO.GetComponent<TeamData>();
                }
            }
        }

        /// <summary>
        /// Runs after initAITeams in Init. Any rider whose ContractStatus does not say
        /// HiredInOtherTeam gets the NadaEquipoDatos team, replacing a team link set by
        /// initAITeams.
        /// </summary>
        private void initAvailableRidersTeams()
        {
            for (int _riderIndex = 0; _riderIndex < MainSceneGlobalSmanager.saveDatasManager.RidersArrayList.Count; _riderIndex++)
            {
                _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_riderIndex];
                // Riders flagged HiredInOtherTeam keep whatever team link they already had.
                if (!_riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam)
                {
                    _riderGO.GetComponent<RiderData>().team = MainSceneGlobalSmanager.NadaEquipoDatos.GetComponent<TeamData>();
                }
            }
        }

        /// <summary>
        /// Returns the extra seconds simulateRace adds to a rider's race time for tyre choice
        /// against weather and track abrasivity. Player riders use the tyre strings chosen for
        /// Team1 or Team2, picked by Information.IsRider1. AI riders use startTireChoice, and only
        /// in Clear or Cloudy weather; in any other weather an AI rider gets 0.
        /// </summary>
        private float checkForMalusDuringSimulation(RiderData rider)
        {
            // Player riders: a weather mismatch is checked first and returns straight away. Only
            // then is the abrasivity table applied, and it is skipped for "Rain" tyres.
            if (rider.team.isPlayerTeam)
            {
                if(rider.Information.IsRider1)
                {
                    // Rain tyres in dry weather get RainTireMalus and nothing else.
                    if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Clear || MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Cloudy)
                    {
                        if (GlobalManager.Team1TireChoiceString == "Rain")
                        {
                            return GameGmanager.RainTireMalus;
                        }
                    }

                    // Any slick compound (Soft, Medium or Hard) in Rainy or Storm weather gets
                    // SlickTireMalus. Rain tyres in wet weather then skip the abrasivity check
                    // below and return 0.
                    if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Rainy || MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Storm)
                    {
                        if (GlobalManager.Team1TireChoiceString == "Soft" || GlobalManager.Team1TireChoiceString == "Medium" || GlobalManager.Team1TireChoiceString == "Hard")
                        {
                            return GameGmanager.SlickTireMalus;
                        }
                    }

                    // Any tyre string other than "Rain" reaches the abrasivity table, which has
                    // three bands.
                    if (GlobalManager.Team1TireChoiceString != "Rain")
                    {
                        // The percentages are turned into fractions before comparing. For example,
                        // MediumAbrasivityPercentage 60 and LowAbrasivityPercentage 30 give limits
                        // of 0.6 and 0.3. Abrasivity 0.7 is in the high band, where Soft costs 2 ×
                        // AbrasivityMalus. Abrasivity 0.45 is in the middle band, where Medium
                        // costs nothing. An abrasivity of exactly 0.6 is not greater than 0.6, so
                        // it falls in the middle band.
                        if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.MediumAbrasivityPercentage / 100f)
                        {
                            switch (GlobalManager.Team1TireChoiceString)
                            {
                                case "Hard":
                                    return 0;

                                case "Medium":
                                    return GameGmanager.AbrasivityMalus;

                                case "Soft":
                                    return 2 * GameGmanager.AbrasivityMalus;

                                default:
                                    return 0;
                            }
                        }
                        else if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.LowAbrasivityPercentage / 100f)
                        {
                            switch (GlobalManager.Team1TireChoiceString)
                            {
                                case "Hard":
                                    return GameGmanager.AbrasivityMalus;

                                case "Medium":
                                    return 0;

                                case "Soft":
                                    return GameGmanager.AbrasivityMalus;

                                default:
                                    return 0;
                            }
                        }
                        else
                        {
                            switch (GlobalManager.Team1TireChoiceString)
                            {
                                case "Hard":
                                    return 2 * GameGmanager.AbrasivityMalus;

                                case "Medium":
                                    return GameGmanager.AbrasivityMalus;

                                case "Soft":
                                    return 0;

                                default:
                                    return 0;
                            }
                        }
                    }
                    return 0;
                }
                else
                {
                    if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Clear || MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Cloudy)
                    {
                        if (GlobalManager.Team2TireChoiceString == "Rain")
                        {
                            return GameGmanager.RainTireMalus;
                        }
                    }

                    if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Rainy || MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Storm)
                    {
                        if (GlobalManager.Team2TireChoiceString == "Soft" || GlobalManager.Team2TireChoiceString == "Medium" || GlobalManager.Team2TireChoiceString == "Hard")
                        {
                            return GameGmanager.SlickTireMalus;
                        }
                    }

                    if (GlobalManager.Team2TireChoiceString != "Rain")
                    {
                        if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.MediumAbrasivityPercentage / 100f)
                        {
                            switch (GlobalManager.Team2TireChoiceString)
                            {
                                case "Hard":
                                    return 0;

                                case "Medium":
                                    return GameGmanager.AbrasivityMalus;

                                case "Soft":
                                    return 2 * GameGmanager.AbrasivityMalus;

                                default:
                                    return 0;
                            }
                        }
                        else if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.LowAbrasivityPercentage / 100f)
                        {
                            switch (GlobalManager.Team2TireChoiceString)
                            {
                                case "Hard":
                                    return GameGmanager.AbrasivityMalus;

                                case "Medium":
                                    return 0;

                                case "Soft":
                                    return GameGmanager.AbrasivityMalus;

                                default:
                                    return 0;
                            }
                        }
                        else
                        {
                            switch (GlobalManager.Team2TireChoiceString)
                            {
                                case "Hard":
                                    return 2 * GameGmanager.AbrasivityMalus;

                                case "Medium":
                                    return GameGmanager.AbrasivityMalus;

                                case "Soft":
                                    return 0;

                                default:
                                    return 0;
                            }
                        }
                    }
                    return 0;
                }
            }

            else
            {
                // AI riders get the abrasivity penalty only in dry weather. Values 2, 1 and 0 of
                // startTireChoice get the same penalties that Hard, Medium and Soft get for the
                // player.
                if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Clear || MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace == RaceManager.WeatherState.Cloudy)
                {
                    if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.MediumAbrasivityPercentage / 100f)
                    {
                        switch (rider.startTireChoice)
                        {
                            case 2:
                                return 0;

                            case 1:
                                return GameGmanager.AbrasivityMalus;

                            case 0:
                                return 2 * GameGmanager.AbrasivityMalus;

                            default:
                                return 0;
                        }
                    }
                    else if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.LowAbrasivityPercentage / 100f)
                    {
                        switch (rider.startTireChoice)
                        {
                            case 2:
                                return GameGmanager.AbrasivityMalus;

                            case 1:
                                return 0;

                            case 0:
                                return GameGmanager.AbrasivityMalus;

                            default:
                                return 0;
                        }
                    }
                    else
                    {
                        switch (rider.startTireChoice)
                        {
                            case 2:
                                return 2 * GameGmanager.AbrasivityMalus;

                            case 1:
                                return GameGmanager.AbrasivityMalus;

                            case 0:
                                return 0;

                            default:
                                return 0;
                        }
                    }
                }
                // Any weather other than Clear or Cloudy leaves AI riders with no penalty.
                return 0;
            }
        }

        /// <summary>
        /// Simulates one free-practice lap for each hired player rider. plapNumber is 1 to 3 and
        /// indexes freePracticeLapTimes, and pFreePracticeNumber is 1 to 3 and indexes
        /// bestFreePracticeLapTimes. On lap 3 the best of the three laps is stored for that session
        /// and the lap buffer is cleared for the next session.
        /// </summary>
        public void simulatePlayerRidersFreePracticeLaps(int plapNumber, int pFreePracticeNumber)
        {
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            // The GlobalManager race scores are scaled down by 1000 before being passed to
            // simulateLap. For example, 850 becomes 0.85.
            float _simulatedCornerEntry = GlobalManager.Team1RaceCornerEntryScoreFloat / 1000f;
            float _simulatedCornerExit = GlobalManager.Team1RaceCornerExitScoreFloat / 1000f;
            float _simulatedTopSpeed = GlobalManager.Team1RaceTopSpeedScoreFloat / 1000f;

            // setPlayerStats must run before _playerTeam is used, because on the first call it
            // creates the team objects.
            setPlayerStats();
            float _FPLapTime = SimulationManager.lapSimulation.simulateLap(_simulatedCornerEntry, _simulatedCornerExit, _simulatedTopSpeed, 0);

            // Rider 1 is simulated without checking Rider1Hired; only rider 2 is gated, below.
            _playerTeam.Crew1.Rider1Object.freePracticeLapTimes[plapNumber - 1] = _FPLapTime;

            switch (plapNumber)
            {
                case 1:
                    _uiScene.PlayerRider1Lap1.text = GlobalManager.formatSecondeToRaceTime(_FPLapTime);
                    break;

                case 2:
                    _uiScene.PlayerRider1Lap2.text = GlobalManager.formatSecondeToRaceTime(_FPLapTime);
                    break;

                case 3:
                    _uiScene.PlayerRider1Lap3.text = GlobalManager.formatSecondeToRaceTime(_FPLapTime);
                    // Only after the third lap are all three lap times available, so only then is
                    // the session's best taken and the buffer reset.
                    _playerTeam.Crew1.Rider1Object.bestFreePracticeLapTimes[pFreePracticeNumber - 1] = _playerTeam.Crew1.Rider1Object.getBestFreePracticeLapTimes();
                    _playerTeam.Crew1.Rider1Object.ResetFreePracticeLapTimes();
                    break;
            }

            // Rider 2 repeats the rider 1 steps with the Team2 scores and the rider 2 UI fields.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
            {
                _simulatedCornerEntry = GlobalManager.Team2RaceCornerEntryScoreFloat / 1000f;
                _simulatedCornerExit = GlobalManager.Team2RaceCornerExitScoreFloat / 1000f;
                _simulatedTopSpeed = GlobalManager.Team2RaceTopSpeedScoreFloat / 1000f;

                _FPLapTime = SimulationManager.lapSimulation.simulateLap(_simulatedCornerEntry, _simulatedCornerExit, _simulatedTopSpeed, 0);

                _playerTeam.Crew2.Rider2Object.freePracticeLapTimes[plapNumber - 1] = _FPLapTime;

                switch (plapNumber)
                {
                    case 1:
                        _uiScene.PlayerRider2Lap1.text = GlobalManager.formatSecondeToRaceTime(_FPLapTime);
                        break;

                    case 2:
                        _uiScene.PlayerRider2Lap2.text = GlobalManager.formatSecondeToRaceTime(_FPLapTime);
                        break;

                    case 3:
                        _uiScene.PlayerRider2Lap3.text = GlobalManager.formatSecondeToRaceTime(_FPLapTime);
                        _playerTeam.Crew2.Rider2Object.bestFreePracticeLapTimes[pFreePracticeNumber - 1] = _playerTeam.Crew2.Rider2Object.getBestFreePracticeLapTimes();
                        _playerTeam.Crew2.Rider2Object.ResetFreePracticeLapTimes();
                        break;
                }
            }
        }

        /// <summary>
        /// Simulates all three free-practice sessions at once for every rider not owned by the
        /// player. Each rider gets three laps per session; the best lap of each session goes into
        /// bestFreePracticeLapTimes[0..2].
        /// </summary>
        public void simulateAIRidersFreePractice()
        {
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            float _riderEntryCharacteristic;
            float _crewChiefEntryCharacteristic;
            float _bikeEntryCharacteristic;
            float _finalCornerEntry;

            float _riderExitCharacteristic;
            float _crewChiefExitCharacteristic;
            float _bikeExitCharacteristic;
            float _finalCornerExit;

            float _riderTopSpeedCharacteristic;
            float _crewChiefTopSpeedCharacteristic;
            float _bikeTopSpeedCharacteristic;
            float _finalTopSpeed;

            GameObject _crewChief;
            GameObject _bike;

            // Both calls are needed: the first creates and refreshes the player team, and the
            // second makes sure _teamsRidersList is filled before the loop.
            setPlayerStats();
            setTeamsRidersList();

            foreach (RiderData _rider in _teamsRidersList)
            {
                // Player riders are skipped by reference; their laps come from
                // simulatePlayerRidersFreePracticeLaps.
                if (_rider != _playerTeam.Crew1.Rider1Object && _rider != _playerTeam.Crew2.Rider2Object)
                {

                    _riderEntryCharacteristic = _rider.Characteristics.CornerEntry;
                    _riderExitCharacteristic = _rider.Characteristics.CornerExit;
                    _riderTopSpeedCharacteristic = _rider.Characteristics.TopSpeed;

                    if (_rider.Information.IsRider1)
                    {
                        _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew1.CrewChief1ID - 1];
                        _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew1.Bike1ID - 1];
                        _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                        _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                        _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                        _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                        // One random offset is drawn per rider per call and added to all three
                        // stats. UnityEngine.Random.Range with float arguments includes both ends.
                        float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        // Each stat is the plain average of rider, crew chief and bike, plus the
                        // offset. For example, rider 0.8, crew chief 0.6 and bike 0.7 average to
                        // 0.7; an offset of -0.02 gives 0.68.
                        _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) + _flatMalusOrBonus;
                    }

                    else
                    {
                        _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew2.CrewChief2ID - 1];
                        _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew2.Bike2ID - 1];
                        _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                        _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                        _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                        _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                        float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) + _flatMalusOrBonus;
                    }

                    // k is the session index and i the lap index. Every one of the nine laps uses
                    // the same stats, so only simulateLap's own variation separates them.
                    for (int k = 0; k < 3; k++)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            _rider.freePracticeLapTimes[i] = SimulationManager.lapSimulation.simulateLap(_finalCornerEntry, _finalCornerExit, _finalTopSpeed, 0);
                        }
                        _rider.bestFreePracticeLapTimes[k] = _rider.getBestFreePracticeLapTimes();
                        _rider.ResetFreePracticeLapTimes();
                    }
                }
            }

            // The player rider name labels are filled here, after all AI sessions are done; rider
            // 2's label is set only if rider 2 is hired.
            _uiScene.PlayerRider1Name.text = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Information.Name;

            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
            {
                _uiScene.PlayerRider2Name.text = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Information.Name;
            }
        }

        /// <summary>
        /// Computes raceTime and NumberOfLapsFinished for every rider in _teamsRidersList, then
        /// picks random riders to crash. The list must already be filled, because this method does
        /// not build it. useRealPlayerStat selects between the player riders' stored
        /// characteristics and the GlobalManager scores scaled by playerBonusPercentage.
        /// </summary>
        public void simulateRace(bool useRealPlayerStat = false, float playerBonusPercentage = 0)
        {
            float _riderEntryCharacteristic;
            float _crewChiefEntryCharacteristic;
            float _bikeEntryCharacteristic;
            float _finalCornerEntry;

            float _riderExitCharacteristic;
            float _crewChiefExitCharacteristic;
            float _bikeExitCharacteristic;
            float _finalCornerExit;

            float _riderTopSpeedCharacteristic;
            float _crewChiefTopSpeedCharacteristic;
            float _bikeTopSpeedCharacteristic;
            float _finalTopSpeed;

            GameObject _crewChief;
            GameObject _bike;

            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            // Refreshes the player riders' characteristics, grid order and other fields before
            // they are read below.
            setPlayerStats();

            foreach (RiderData _rider in _teamsRidersList)
            {
                // Player riders take their stats from the player team without AI averaging or a
                // random offset.
                if (_rider.team.isPlayerTeam)
                {
                    // With no rider 2 hired, rider 1's stats are used. Otherwise the rider is
                    // matched to crew 1 or crew 2 by name.
                    if (useRealPlayerStat)
                    {
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            _finalCornerEntry = _playerTeam.Crew1.Rider1Object.Characteristics.CornerEntry;
                            _finalCornerExit = _playerTeam.Crew1.Rider1Object.Characteristics.CornerExit;
                            _finalTopSpeed = _playerTeam.Crew1.Rider1Object.Characteristics.TopSpeed;
                        }
                        else if (_rider.Information.Name == _playerTeam.Crew1.Rider1Object.Information.Name)
                        {
                            _finalCornerEntry = _playerTeam.Crew1.Rider1Object.Characteristics.CornerEntry;
                            _finalCornerExit = _playerTeam.Crew1.Rider1Object.Characteristics.CornerExit;
                            _finalTopSpeed = _playerTeam.Crew1.Rider1Object.Characteristics.TopSpeed;
                        }
                        else
                        {
                            _finalCornerEntry = _playerTeam.Crew2.Rider2Object.Characteristics.CornerEntry;
                            _finalCornerExit = _playerTeam.Crew2.Rider2Object.Characteristics.CornerExit;
                            _finalTopSpeed = _playerTeam.Crew2.Rider2Object.Characteristics.TopSpeed;
                        }
                    }
                    else
                    {
                        // These scores are divided by 100, not 1000, and then scaled by the bonus.
                        // For example, Team1CornerEntryScoreInt 850 with playerBonusPercentage 10
                        // gives 8.5 × 1.1 = 9.35.
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            _finalCornerEntry = (GlobalManager.Team1CornerEntryScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                            _finalCornerExit = (GlobalManager.Team1CornerExitScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                            _finalTopSpeed = (GlobalManager.Team1TopSpeedScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                        }
                        else if (_rider.Information.Name == _playerTeam.Crew1.Rider1Object.Information.Name)
                        {
                            _finalCornerEntry = (GlobalManager.Team1CornerEntryScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                            _finalCornerExit = (GlobalManager.Team1CornerExitScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                            _finalTopSpeed = (GlobalManager.Team1TopSpeedScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                        }
                        else
                        {
                            _finalCornerEntry = (GlobalManager.Team2CornerEntryScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                            _finalCornerExit = (GlobalManager.Team2CornerExitScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                            _finalTopSpeed = (GlobalManager.Team2TopSpeedScoreInt / 100f) * (1 + playerBonusPercentage / 100);
                        }
                    }

                }
                else
                {
                    // AI riders use the same rider, crew chief and bike average as free practice,
                    // with a fresh random offset, but no qualifying bonus.
                    _riderEntryCharacteristic = _rider.Characteristics.CornerEntry;
                    _riderExitCharacteristic = _rider.Characteristics.CornerExit;
                    _riderTopSpeedCharacteristic = _rider.Characteristics.TopSpeed;

                    if (_rider.Information.IsRider1)
                    {
                        _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew1.CrewChief1ID - 1];
                        _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew1.Bike1ID - 1];
                        _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                        _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                        _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                        _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                        float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) + _flatMalusOrBonus;
                    }

                    else
                    {
                        _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew2.CrewChief2ID - 1];
                        _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew2.Bike2ID - 1];
                        _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                        _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                        _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                        _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                        float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) + _flatMalusOrBonus;
                        _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) + _flatMalusOrBonus;
                    }
                }

                // The race time is one simulated lap multiplied by the lap count, plus a grid
                // penalty and the tyre penalty. For example, a 95 s lap over 20 laps is 1900 s.
                // With GridMalus 0.2, grid order 12 adds 2.4 s, while grid order 0 (pole) adds
                // nothing.
                _rider.raceTime = (SimulationManager.lapSimulation.simulateLap(_finalCornerEntry, _finalCornerExit, _finalTopSpeed, 0) * GlobalManager.CurrentTrackGO.GetComponent<TrackData>().NumberOfLaps) + (_rider.OrderInStartingGrid * GameGmanager.GridMalus) + checkForMalusDuringSimulation(_rider);
                // Every rider is first marked as having finished all laps; the crash step below
                // changes only raceTime, HasCrashed and, for player riders, CrashSpeed.
                _rider.NumberOfLapsFinished = GlobalManager.CurrentTrackGO.GetComponent<TrackData>().NumberOfLaps;
            }

            // The int overload of Range excludes its upper bound, hence the +1. For example,
            // MaxRidersCrashDuringSimulation 2 gives 0, 1 or 2 crashes.
            int _riderThatCrashedNumber = UnityEngine.Random.Range(0, GameGmanager.raceController.MaxRidersCrashDuringSimulation + 1);
            if (_riderThatCrashedNumber != 0)
            {
                // A copy is used so that removing picked riders does not change _teamsRidersList,
                // and so no rider is picked twice.
                List<RiderData> _riderThatNotCrashed = new List<RiderData>(_teamsRidersList);

                for (int i = 0; i < _riderThatCrashedNumber; i++)
                {
                    // Range(0, Count) with ints returns a valid index into the remaining riders.
                    int index = UnityEngine.Random.Range(0, _riderThatNotCrashed.Count);
                    RiderData _randomRider = _riderThatNotCrashed[index];

                    // Crashed riders get a large fixed time so they sort after the finishers. The
                    // first rider picked gets 100000 and the second 99999, so the first crash
                    // ranks last.
                    _randomRider.raceTime = 100000 - i;
                    _randomRider.HasCrashed = true;

                    if (_randomRider.team.isPlayerTeam)
                    {
                        // CrashSpeed is drawn only for player riders; AI riders keep their
                        // previous value.
                        _randomRider.CrashSpeed = UnityEngine.Random.Range(GameGmanager.MinSpeedCost, GameGmanager.MaxSpeedCost);
                    }

                    _riderThatNotCrashed.Remove(_randomRider);
                }
            }
        }

        /// <summary>
        /// Simulates two qualifying laps for every rider not owned by the player, filling
        /// qualifyingTimes[0] and [1]. It reads _playerTeam without calling setPlayerStats, so an
        /// earlier call must already have created the player team.
        /// </summary>
        public void simulateAIRidersQualifying()
        {
            float _riderEntryCharacteristic;
            float _crewChiefEntryCharacteristic;
            float _bikeEntryCharacteristic;
            float _finalCornerEntry;

            float _riderExitCharacteristic;
            float _crewChiefExitCharacteristic;
            float _bikeExitCharacteristic;
            float _finalCornerExit;

            float _riderTopSpeedCharacteristic;
            float _crewChiefTopSpeedCharacteristic;
            float _bikeTopSpeedCharacteristic;
            float _finalTopSpeed;

            GameObject _crewChief;
            GameObject _bike;

            // Player riders are skipped by reference; simulatePlayerRider1QualifyingLaps and
            // simulatePlayerRider2QualifyingLaps fill their times.
            foreach (RiderData _rider in _teamsRidersList)
            {
                if (_rider != _playerTeam.Crew1.Rider1Object && _rider != _playerTeam.Crew2.Rider2Object)
                {

                    _riderEntryCharacteristic = _rider.Characteristics.CornerEntry;
                    _riderExitCharacteristic = _rider.Characteristics.CornerExit;
                    _riderTopSpeedCharacteristic = _rider.Characteristics.TopSpeed;

                    if (_rider.Information.IsRider1)
                    {
                        _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew1.CrewChief1ID - 1];
                        _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew1.Bike1ID - 1];
                        _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                        _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                        _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                        _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                        float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        // The stat average is scaled by QualifyingAIBonusPercentage before the
                        // offset is added. For example, an average of 0.7 with a bonus of 5 gives
                        // 0.735, and an offset of +0.01 gives 0.745.
                        _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                        _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                        _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                    }

                    else
                    {
                        _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew2.CrewChief2ID - 1];
                        _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew2.Bike2ID - 1];
                        _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                        _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                        _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                        _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                        float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                        _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                        _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                    }

                    // Premier Q1
                    for (int i = 0; i < 2; i++)
                    {
                        // Both laps use the same stats; getBestQualifyingTime later takes the best
                        // of them.
                        _rider.qualifyingTimes[i] = SimulationManager.lapSimulation.simulateLap(_finalCornerEntry, _finalCornerExit, _finalTopSpeed, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Re-simulates the two qualifying laps for the AI riders among the first 12 after sorting
        /// by BestFreePracticeTime, and overwrites their Superpole 1 times.
        /// </summary>
        public void simulateAIRidersSuperpole2()
        {
            float _riderEntryCharacteristic;
            float _crewChiefEntryCharacteristic;
            float _bikeEntryCharacteristic;
            float _finalCornerEntry;

            float _riderExitCharacteristic;
            float _crewChiefExitCharacteristic;
            float _bikeExitCharacteristic;
            float _finalCornerExit;

            float _riderTopSpeedCharacteristic;
            float _crewChiefTopSpeedCharacteristic;
            float _bikeTopSpeedCharacteristic;
            float _finalTopSpeed;

            GameObject _crewChief;
            GameObject _bike;


            // After displaySuperpole1Results, BestFreePracticeTime holds a rank: 0 to 9 for the
            // ten fastest in free practice, then 10 and up in Superpole 1 finishing order. Sorting
            // ascending and taking 12 therefore gives the top ten plus the two best from Superpole
            // 1.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.BestFreePracticeTime.CompareTo(b.BestFreePracticeTime));
            for (int j = 0; j < _teamsRidersList.Count; j++)
            {
                // The loop stops at the twelfth rider.
                if (j < 12)
                {
                    RiderData _rider = _teamsRidersList[j];

                    // Player riders in the first 12 are left alone here; their laps come from the
                    // player qualifying methods.
                    if (!_rider.team.isPlayerTeam)
                    {
                        _riderEntryCharacteristic = _rider.Characteristics.CornerEntry;
                        _riderExitCharacteristic = _rider.Characteristics.CornerExit;
                        _riderTopSpeedCharacteristic = _rider.Characteristics.TopSpeed;

                        if (_rider.Information.IsRider1)
                        {
                            _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew1.CrewChief1ID - 1];
                            _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew1.Bike1ID - 1];
                            _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                            _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                            _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                            _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                            _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                            _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                            float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                            _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                            _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                            _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                        }

                        else
                        {
                            _crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_rider.team.Crew2.CrewChief2ID - 1];
                            _bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_rider.team.Crew2.Bike2ID - 1];
                            _crewChiefEntryCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                            _crewChiefExitCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                            _crewChiefTopSpeedCharacteristic = _crewChief.GetComponent<CrewChiefData>().Characteristics.TopSpeed;
                            _bikeEntryCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerEntry;
                            _bikeExitCharacteristic = _bike.GetComponent<BikeData>().Characteristics.CornerExit;
                            _bikeTopSpeedCharacteristic = _bike.GetComponent<BikeData>().Characteristics.TopSpeed;

                            float _flatMalusOrBonus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                            _finalCornerEntry = ((_riderEntryCharacteristic + _crewChiefEntryCharacteristic + _bikeEntryCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                            _finalCornerExit = ((_riderExitCharacteristic + _crewChiefExitCharacteristic + _bikeExitCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                            _finalTopSpeed = ((_riderTopSpeedCharacteristic + _crewChiefTopSpeedCharacteristic + _bikeTopSpeedCharacteristic) / 3) * (1 + (GameGmanager.QualifyingAIBonusPercentage / 100f)) + _flatMalusOrBonus;
                        }

                        // Premier Q1
                        for (int i = 0; i < 2; i++)
                        {
                            // Same two-lap simulation and qualifying bonus as
                            // simulateAIRidersQualifying.
                            _rider.qualifyingTimes[i] = SimulationManager.lapSimulation.simulateLap(_finalCornerEntry, _finalCornerExit, _finalTopSpeed, 0);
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
        /// Runs two qualifying laps for player rider 1 with the characteristics setPlayerStats has
        /// just written, then shows the better lap.
        /// </summary>
        public void simulatePlayerRider1QualifyingLaps()
        {
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            setPlayerStats();

            // Premier Q1

            float _q1Time1 = SimulationManager.lapSimulation.simulateLap(_playerTeam.Crew1.Rider1Object.Characteristics.CornerEntry, _playerTeam.Crew1.Rider1Object.Characteristics.CornerExit, _playerTeam.Crew1.Rider1Object.Characteristics.TopSpeed, 0);
            // Slots 0 and 1 are the two qualifying laps that getBestQualifyingTime chooses from.
            _playerTeam.Crew1.Rider1Object.qualifyingTimes[0] = _q1Time1;

            // Deuxieme Q1

            float _q1Time2 = SimulationManager.lapSimulation.simulateLap(_playerTeam.Crew1.Rider1Object.Characteristics.CornerEntry, _playerTeam.Crew1.Rider1Object.Characteristics.CornerExit, _playerTeam.Crew1.Rider1Object.Characteristics.TopSpeed, 0);
            _playerTeam.Crew1.Rider1Object.qualifyingTimes[1] = _q1Time2;
            // Shows the best of the stored laps, not the last lap simulated.
            _uiScene.PlayerRider1QualifyingLap.text = GlobalManager.formatSecondeToRaceTime(_playerTeam.Crew1.Rider1Object.getBestQualifyingTime());
        }

        /// <summary>
        /// Same as the rider 1 version, using crew 2's rider and the rider 2 UI label.
        /// </summary>
        public void simulatePlayerRider2QualifyingLaps()
        {
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            setPlayerStats();

            // Premier Q1

            float _q1Time1 = SimulationManager.lapSimulation.simulateLap(_playerTeam.Crew2.Rider2Object.Characteristics.CornerEntry, _playerTeam.Crew2.Rider2Object.Characteristics.CornerExit, _playerTeam.Crew2.Rider2Object.Characteristics.TopSpeed, 0);
            _playerTeam.Crew2.Rider2Object.qualifyingTimes[0] = _q1Time1;

            // Deuxieme Q1

            float _q1Time2 = SimulationManager.lapSimulation.simulateLap(_playerTeam.Crew2.Rider2Object.Characteristics.CornerEntry, _playerTeam.Crew2.Rider2Object.Characteristics.CornerExit, _playerTeam.Crew2.Rider2Object.Characteristics.TopSpeed, 0);
            _playerTeam.Crew2.Rider2Object.qualifyingTimes[1] = _q1Time2;
            _uiScene.PlayerRider2QualifyingLap.text = GlobalManager.formatSecondeToRaceTime(_playerTeam.Crew2.Rider2Object.getBestQualifyingTime());
        }

        /// <summary>
        /// Builds the player team on the first call after a reset, then on every call copies the
        /// current state of each hired player rider onto it. That state is name, ID, race
        /// characteristics, points and race number, plus a chosen set of saved results. Most
        /// methods call this first, so changes in GlobalManager or playerTeamData show up on the
        /// next call.
        /// </summary>
        private void setPlayerStats()
        {
            // Team-level data (colour, logo, name, bike material and bike 1) is set only on this
            // first pass.
            if (!_playerTeamInitialized) // Ne s'initialise qu'une seule fois
            {
                initPlayerTeam();
                _playerTeamInitialized = true;
                _playerTeam.Information.color = GlobalManager.PlayerTeamColorColor;
                _playerTeam.Information.logo = GlobalManager.PlayerTeamLogoSprite;
                _playerTeam.Information.bikeMaterial = new Material(Shader.Find("Unlit/Color"));
                _playerTeam.Information.bikeMaterial.color = _playerTeam.Information.color;
                _playerTeam.Information.name = GlobalManager.PlayerTeamNameString;
                // The material assigned to the player team is the one loaded from
                // PLAYER_TEAM_BIKE_MAT_PATH.
                _playerTeam.Information.bikeMaterial = Resources.Load<Material>(PLAYER_TEAM_BIKE_MAT_PATH);
                // Bike 1's manufacturer and ID are set only once per reset; bike 2's are refreshed
                // on every call, further down.
                _playerTeam.Crew1.Bike1Object.Information.Manufacturer = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Bike1.Information.Manufacturer;
                _playerTeam.Crew1.Bike1ID = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Bike1.Information.BikeID;
            }

            // Rider 1 data is refreshed only when rider 1 is hired; otherwise Crew1.Rider1Object
            // keeps its previous values.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
            {
                _playerTeam.Crew1.Rider1Object.Information.Name = GlobalManager.Rider1NameString;
                _playerTeam.Crew1.Rider1ID = GlobalManager.Rider1IDInt;
                _playerTeam.Crew1.Rider1Object.Information.RiderID = GlobalManager.Rider1IDInt;
                _playerTeam.Crew1.Rider1Object.Information.IsRider1 = true;
                // Race scores are divided by 1000. For example, 850 becomes 0.85 for CornerEntry.
                float _riderEntryRaceChar = GlobalManager.Team1RaceCornerEntryScoreInt / 1000f;
                float _riderExitRaceChar = GlobalManager.Team1RaceCornerExitScoreInt / 1000f;
                float _riderTopSpeedRaceChar = GlobalManager.Team1RaceTopSpeedScoreInt / 1000f;
                _playerTeam.Crew1.Rider1Object.Characteristics.CornerEntry = _riderEntryRaceChar;
                _playerTeam.Crew1.Rider1Object.Characteristics.CornerExit = _riderExitRaceChar;
                _playerTeam.Crew1.Rider1Object.Characteristics.TopSpeed = _riderTopSpeedRaceChar;
                _playerTeam.Crew1.Rider1Object.Statistics.CurrentChampionshipPointsInt = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Statistics.CurrentChampionshipPointsInt;
                _playerTeam.Crew1.Rider1Object.team.Statistics.CurrentChampionshipPointsInt = MainSceneGlobalSmanager.playerTeamData.PlayerTeamStatistics.CurrentChampionshipPointsInt;
                // The saved record for this rider is found by its 1-based RiderID; the results
                // kept for this rider live in that record.
                _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Information.RiderID - 1];
                _playerTeam.Crew1.Rider1Object.Information.RaceNumber = _riderGO.GetComponent<RiderData>().Information.RaceNumber;
                // The race time is copied only once results have been displayed, or when
                // LoadPlayerRaceTime asks for it.
                if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed || _loadPlayerRaceTime)
                {
                    _playerTeam.Crew1.Rider1Object.raceTime = _riderGO.GetComponent<RiderData>().raceTime;
                    _playerTeam.Crew1.Rider1Object.NumberOfLapsFinished = _riderGO.GetComponent<RiderData>().NumberOfLapsFinished;
                }
                // BestQualifyingTime is copied from the saved record on every call.
                _playerTeam.Crew1.Rider1Object.BestQualifyingTime = _riderGO.GetComponent<RiderData>().BestQualifyingTime;
                // While in the Superpole state, BestFreePracticeTime holds a rank written by
                // displaySuperpole1Results, so copying the saved time here would spoil the
                // Superpole 2 selection.
                if (!_inSuperpoleState)
                {
                    _playerTeam.Crew1.Rider1Object.BestFreePracticeTime = _riderGO.GetComponent<RiderData>().BestFreePracticeTime;
                }
                // LoadPlayerOrderGrid can turn this off so a grid order set on the runtime rider
                // is not replaced by the saved one.
                if (_loadPlayerOrderGrid)
                {
                    _playerTeam.Crew1.Rider1Object.OrderInStartingGrid = _riderGO.GetComponent<RiderData>().OrderInStartingGrid;
                }
            }

            // Rider 2 repeats the rider 1 refresh with the Team2 scores, and also refreshes bike
            // 2's manufacturer and ID.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
            {
                _playerTeam.Crew2.Rider2Object.Information.Name = GlobalManager.Rider2NameString;
                _playerTeam.Crew2.Rider2ID = GlobalManager.Rider2IDInt;
                _playerTeam.Crew2.Rider2Object.Information.RiderID = GlobalManager.Rider2IDInt;
                _playerTeam.Crew2.Rider2Object.Information.IsRider1 = false;
                float _riderEntryRaceChar = GlobalManager.Team2RaceCornerEntryScoreInt / 1000f;
                float _riderExitRaceChar = GlobalManager.Team2RaceCornerExitScoreInt / 1000f;
                float _riderTopSpeedRaceChar = GlobalManager.Team2RaceTopSpeedScoreInt / 1000f;
                _playerTeam.Crew2.Rider2Object.Characteristics.CornerEntry = _riderEntryRaceChar;
                _playerTeam.Crew2.Rider2Object.Characteristics.CornerExit = _riderExitRaceChar;
                _playerTeam.Crew2.Rider2Object.Characteristics.TopSpeed = _riderTopSpeedRaceChar;
                _playerTeam.Crew2.Rider2Object.Statistics.CurrentChampionshipPointsInt = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Statistics.CurrentChampionshipPointsInt;
                _playerTeam.Crew2.Rider2Object.team.Statistics.CurrentChampionshipPointsInt = MainSceneGlobalSmanager.playerTeamData.PlayerTeamStatistics.CurrentChampionshipPointsInt;
                _playerTeam.Crew2.Bike2Object.Information.Manufacturer = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Bike2.Information.Manufacturer;
                _playerTeam.Crew2.Bike2ID = MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Bike2.Information.BikeID;
                _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Information.RiderID - 1];
                _playerTeam.Crew2.Rider2Object.Information.RaceNumber = _riderGO.GetComponent<RiderData>().Information.RaceNumber;
                if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed || _loadPlayerRaceTime)
                {
                    _playerTeam.Crew2.Rider2Object.raceTime = _riderGO.GetComponent<RiderData>().raceTime;
                    _playerTeam.Crew2.Rider2Object.NumberOfLapsFinished = _riderGO.GetComponent<RiderData>().NumberOfLapsFinished;
                }
                _playerTeam.Crew2.Rider2Object.BestQualifyingTime = _riderGO.GetComponent<RiderData>().BestQualifyingTime;
                if (!_inSuperpoleState)
                {
                    _playerTeam.Crew2.Rider2Object.BestFreePracticeTime = _riderGO.GetComponent<RiderData>().BestFreePracticeTime;
                }
                if (_loadPlayerOrderGrid)
                {
                    _playerTeam.Crew2.Rider2Object.OrderInStartingGrid = _riderGO.GetComponent<RiderData>().OrderInStartingGrid;
                }
            }
        }

        /// <summary>
        /// Fills the teams cache once: the player team first, then every saved AI team in save
        /// order.
        /// </summary>
        private void setTeamsList()
        {
            setPlayerStats();

            // The list is built only while it is empty; later calls return here after refreshing
            // the player stats.
            if (_teamsList.Count > 0)
            {
                return;
            }

            // The player team is reached through rider 1's back-reference, which initPlayerTeam
            // set up.
            _teamsList.Add(_playerTeam.Crew1.Rider1Object.team);

            for (int _teamIndex = 0; _teamIndex < MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList.Count; _teamIndex++)
            {
                _teamGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList[_teamIndex];
                _teamsList.Add(_teamGO.GetComponent<TeamData>());
            }
        }

        /// <summary>
        /// Appends every saved manufacturer's BikeData in save order; the getter only calls this
        /// while the cache is empty.
        /// </summary>
        private void setManufacturersList()
        {
            for (int _manufacturerIndex = 0; _manufacturerIndex < MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList.Count; _manufacturerIndex++)
            {
                _manufacturerGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[_manufacturerIndex];
                _manufacturersList.Add(_manufacturerGO.GetComponent<BikeData>());
            }
        }

        /// <summary>
        /// Ranks the field by its best lap in free-practice session pFreePracticeNumber (1 to 3)
        /// and sends each row to the UI with the gap to the fastest rider.
        /// </summary>
        public void displayFreePracticeResults(int pFreePracticeNumber)
        {
            bool _playerTeamHasBeenDisplayed = false;
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            RectTransform _rectT;

            // Any value other than 1, 2 or 3 skips the content resizing, but the sort and display
            // below still run.
            switch (pFreePracticeNumber)
            {
                case 1:
                    _rectT = MainSceneUISmanager.FP1ResultsContent.GetComponent<RectTransform>();
                    // The content is grown by one row spacing for each rider beyond 20. For
                    // example, 24 riders with a spacing of 40 add 160 to its current height.
                    if (_teamsRidersList.Count > 20)
                        _rectT.sizeDelta = new Vector2(0, _rectT.sizeDelta.y + (_teamsRidersList.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);
                    break;

                case 2:
                    _rectT = MainSceneUISmanager.FP2ResultsContent.GetComponent<RectTransform>();
                    if (_teamsRidersList.Count > 20)
                        _rectT.sizeDelta = new Vector2(0, _rectT.sizeDelta.y + (_teamsRidersList.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);
                    break;

                case 3:
                    _rectT = MainSceneUISmanager.FP3ResultsContent.GetComponent<RectTransform>();
                    if (_teamsRidersList.Count > 20)
                        _rectT.sizeDelta = new Vector2(0, _rectT.sizeDelta.y + (_teamsRidersList.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);
                    break;
            }

            // The sort is in place, so _teamsRidersList stays in this order until the next sort.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.bestFreePracticeLapTimes[pFreePracticeNumber - 1].CompareTo(b.bestFreePracticeLapTimes[pFreePracticeNumber - 1]));
            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {
                // The gap is measured against index 0, the fastest rider after the sort. The flag
                // passed in is still false on the first player-team row and true only on
                // player-team rows that come after it.
                _uiScene.displayFreePracticeResults(pFreePracticeNumber, _riderIndex + 1, _teamsRidersList[_riderIndex].team.Information.color, 
                    _teamsRidersList[_riderIndex].Information.Name, 
                    _teamsRidersList[_riderIndex].team.Information.name, 
                    _teamsRidersList[_riderIndex].bestFreePracticeLapTimes[pFreePracticeNumber - 1], 
                    _teamsRidersList[_riderIndex].bestFreePracticeLapTimes[pFreePracticeNumber - 1] - _teamsRidersList[0].bestFreePracticeLapTimes[pFreePracticeNumber - 1], 
                    _teamsRidersList[_riderIndex].Information.RaceNumber, _teamsRidersList.Count, _teamsRidersList[_riderIndex].team.isPlayerTeam, _playerTeamHasBeenDisplayed);

                // Set after the call, so the UI sees whether a player rider has already been shown
                // above the current row.
                if (_teamsRidersList[_riderIndex].team.isPlayerTeam)
                {
                    _playerTeamHasBeenDisplayed = true;
                }
            }
        }

        /// <summary>
        /// Clears rider 1's free-practice lap labels, and rider 2's only when rider 2 is hired.
        /// </summary>
        public void resetRidersFPLapTimesText() // Remet les chrono du son dt a 0
        {
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            _uiScene.resetRider1FPLapTimesText();

            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
            {
                _uiScene.resetRider2FPLapTimesText();
            }
        }

        /// <summary>
        /// Ranks the field by its best time across the free-practice sessions and shows it. It
        /// stores that time on each rider and in the save data; the Superpole methods rank from
        /// this stored value.
        /// </summary>
        public void displayFreePracticeBestResults() // Affiche seulement le Best a la fin de tt les essais
        {
            bool _playerTeamHasBeenDisplayed = false;
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            RectTransform _rectT = MainSceneUISmanager.FPResultsContent.GetComponent<RectTransform>();
            // Same content growth rule as displayFreePracticeResults: one row spacing per rider
            // beyond 20.
            if (_teamsRidersList.Count > 20)
                _rectT.sizeDelta = new Vector2(0, _rectT.sizeDelta.y + (_teamsRidersList.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);

            // getBestFreePracticeTime is used here, so the ranking reflects the per-session bests
            // in bestFreePracticeLapTimes.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.getBestFreePracticeTime().CompareTo(b.getBestFreePracticeTime()));
            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {
                _uiScene.displayFreePracticeBestResults(_riderIndex + 1, _teamsRidersList[_riderIndex].team.Information.color,
                    _teamsRidersList[_riderIndex].Information.Name,
                    _teamsRidersList[_riderIndex].team.Information.name,
                    _teamsRidersList[_riderIndex].getBestFreePracticeTime(),
                    _teamsRidersList[_riderIndex].getBestFreePracticeTime() - _teamsRidersList[0].getBestFreePracticeTime(),
                    _teamsRidersList[_riderIndex].Information.RaceNumber, _teamsRidersList.Count, _teamsRidersList[_riderIndex].team.isPlayerTeam, _playerTeamHasBeenDisplayed);
                // Stored on the runtime rider so later sorts by BestFreePracticeTime do not need
                // the per-session array, which displaySuperpolePreview clears.
                _teamsRidersList[_riderIndex].BestFreePracticeTime = _teamsRidersList[_riderIndex].getBestFreePracticeTime();
                // Saved by 1-based RiderID, so the value survives a save and is reloaded by
                // setPlayerStats for player riders.
                MainSceneGlobalSmanager.saveDatasManager.ChangeBestFreePracticeTime(_teamsRidersList[_riderIndex].BestFreePracticeTime, _teamsRidersList[_riderIndex].Information.RiderID - 1);

                if (_teamsRidersList[_riderIndex].team.isPlayerTeam)
                {
                    _playerTeamHasBeenDisplayed = true;
                }
            }
        }

        /// <summary>
        /// Splits the free-practice ranking into the two Superpole previews, then clears every
        /// rider's per-session bests.
        /// </summary>
        public void displaySuperpolePreview()
        {
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            RectTransform _rectT = MainSceneUISmanager.Superpole1PreviewContent.GetComponent<RectTransform>();

            // Must sort before the per-session bests are reset at the end, because
            // getBestFreePracticeTime reads them.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.getBestFreePracticeTime().CompareTo(b.getBestFreePracticeTime()));
            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {
                // Riders ranked 1 to 10 go straight to the Superpole 2 preview in the same
                // positions.
                if (_riderIndex < 10)
                {
                    _uiScene.displaySuperpole2Preview(_riderIndex + 1, _teamsRidersList[_riderIndex].Information.Name, _teamsRidersList[_riderIndex].Information.RaceNumber, _teamsRidersList[_riderIndex].team.isPlayerTeam);
                }
                else
                {
                    // Riders from rank 11 on are numbered again from 1 in the Superpole 1 preview.
                    // For example, index 10 becomes Superpole 1 position 1.
                    _uiScene.displaySuperpole1Preview(_riderIndex + 1 - 10, _teamsRidersList[_riderIndex].Information.Name, _teamsRidersList[_riderIndex].Information.RaceNumber, _teamsRidersList[_riderIndex].team.isPlayerTeam);
                    // Indexes 10 and 11 are also placed in Superpole 2 preview slots 11 and 12,
                    // the two places Superpole 1 gives out.
                    if (_riderIndex < 12)
                    {
                        _uiScene.displaySuperpole2Preview(_riderIndex + 1, _teamsRidersList[_riderIndex].Information.Name, _teamsRidersList[_riderIndex].Information.RaceNumber, _teamsRidersList[_riderIndex].team.isPlayerTeam);
                    }
                }
            }

            // After this reset, getBestFreePracticeTime no longer gives the ranking; the later
            // steps rely on the stored BestFreePracticeTime instead.
            foreach (RiderData riderData in _teamsRidersList)
            {
                riderData.ResetBestFreePracticeLapTimes();
            }
        }

        /// <summary>
        /// Turns BestFreePracticeTime into a rank, runs the Superpole 1 standings for riders ranked
        /// 11th and below, and fixes the grid slots of everyone except its top two. Player riders
        /// among the top two are flagged as going through to Superpole 2.
        /// </summary>
        public void displaySuperpole1Results()
        {
            bool _playerTeamHasBeenDisplayed = false;
            // Set before any rank is written, so setPlayerStats leaves the ranks alone until
            // displaySuperpole2Results clears the flag.
            _inSuperpoleState = true;
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            List<RiderData> superpole1Riders = new List<RiderData>();

            RectTransform _rectT = MainSceneUISmanager.Superpole1ResultsContent.GetComponent<RectTransform>();
            if (_teamsRidersList.Count > 20)
                _rectT.sizeDelta = new Vector2(0, _rectT.sizeDelta.y + (_teamsRidersList.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);

            // This sort uses the free-practice times saved by displayFreePracticeBestResults.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.BestFreePracticeTime.CompareTo(b.BestFreePracticeTime));

            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {
                // The time is replaced by its 0-based rank. Ranks 0 to 9 stay with the
                // free-practice top ten.
                _teamsRidersList[_riderIndex].BestFreePracticeTime = _riderIndex;
                // Index 10 and above, that is 11th place and below, take part in Superpole 1.
                if (_riderIndex > 9)
                {
                    superpole1Riders.Add(_teamsRidersList[_riderIndex]);
                }
            }

            // Superpole 1 is ranked by the best of each rider's two qualifying laps.
            superpole1Riders.Sort((RiderData a, RiderData b) => a.getBestQualifyingTime().CompareTo(b.getBestQualifyingTime()));
            for (int _riderIndex = 0; _riderIndex < superpole1Riders.Count; _riderIndex++)
            {
                _uiScene.displaySuperpole1Results(_riderIndex + 1, superpole1Riders[_riderIndex].team.Information.color,
                    superpole1Riders[_riderIndex].Information.Name,
                    superpole1Riders[_riderIndex].team.Information.name,
                    superpole1Riders[_riderIndex].getBestQualifyingTime(),
                    superpole1Riders[_riderIndex].getBestQualifyingTime() - superpole1Riders[0].getBestQualifyingTime(),
                    superpole1Riders[_riderIndex].Information.RaceNumber, superpole1Riders.Count, superpole1Riders[_riderIndex].team.isPlayerTeam, _playerTeamHasBeenDisplayed);

                // The Superpole 1 finishing order continues the rank from 10. The winner gets 10
                // and the runner-up 11, which puts them right after the top ten when
                // simulateAIRidersSuperpole2 and displaySuperpole2Results sort by rank.
                GetRiderDataByName(superpole1Riders[_riderIndex].Information.Name).BestFreePracticeTime = _riderIndex + 10;
                // The first two are not given a grid slot here; displaySuperpole2Results assigns
                // it.
                if (_riderIndex < 2)
                {
                    if (superpole1Riders[_riderIndex].team.isPlayerTeam)
                    {
                        if (superpole1Riders[_riderIndex].Information.IsRider1)
                        {
                            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1IsInSuperpole2 = true;
                        }
                        else
                        {
                            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2IsInSuperpole2 = true;
                        }
                    }
                }
                else
                {
                    // From third place on, the qualifying time and grid slot are final. For
                    // example, index 2 gets grid order 12, which is 13th on the 0-based grid, and
                    // both values are written to the save data by RiderID.
                    GetRiderDataByName(superpole1Riders[_riderIndex].Information.Name).BestQualifyingTime = superpole1Riders[_riderIndex].getBestQualifyingTime();
                    GetRiderDataByName(superpole1Riders[_riderIndex].Information.Name).OrderInStartingGrid = _riderIndex + 10;

                    MainSceneGlobalSmanager.saveDatasManager.ChangeBestQualifyingTime(superpole1Riders[_riderIndex].getBestQualifyingTime(), superpole1Riders[_riderIndex].Information.RiderID - 1);
                    MainSceneGlobalSmanager.saveDatasManager.ChangeStartingGridOrder(_riderIndex + 10, superpole1Riders[_riderIndex].Information.RiderID - 1);
                }
                if (superpole1Riders[_riderIndex].team.isPlayerTeam)
                {
                    _playerTeamHasBeenDisplayed = true;
                }
            }
        }

        /// <summary>
        /// Ranks the twelve Superpole 2 riders by their best qualifying lap and gives them grid
        /// slots 0 to 11, in memory and in the save data.
        /// </summary>
        public void displaySuperpole2Results()
        {
            bool _playerTeamHasBeenDisplayed = false;
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            List<RiderData> superpole2Riders = new List<RiderData>();

            // The ranks written by displaySuperpole1Results put the ten free-practice leaders and
            // the two Superpole 1 qualifiers in the first twelve places.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.BestFreePracticeTime.CompareTo(b.BestFreePracticeTime));
            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {
                // Fewer than twelve riders simply gives a shorter Superpole 2.
                if (_riderIndex < 12)
                {
                    superpole2Riders.Add(_teamsRidersList[_riderIndex]);
                }
                else
                    break;
            }

            // Times here come from simulateAIRidersSuperpole2 and the player qualifying methods,
            // which overwrite the Superpole 1 laps.
            superpole2Riders.Sort((RiderData a, RiderData b) => a.getBestQualifyingTime().CompareTo(b.getBestQualifyingTime()));
            for (int _riderIndex = 0; _riderIndex < superpole2Riders.Count; _riderIndex++)
            {
                _uiScene.displaySuperpole2Results(_riderIndex + 1, superpole2Riders[_riderIndex].team.Information.color,
                    superpole2Riders[_riderIndex].Information.Name,
                    superpole2Riders[_riderIndex].team.Information.name,
                    superpole2Riders[_riderIndex].getBestQualifyingTime(),
                    superpole2Riders[_riderIndex].getBestQualifyingTime() - superpole2Riders[0].getBestQualifyingTime(),
                    superpole2Riders[_riderIndex].Information.RaceNumber, superpole2Riders.Count, superpole2Riders[_riderIndex].team.isPlayerTeam, _playerTeamHasBeenDisplayed);

                GetRiderDataByName(superpole2Riders[_riderIndex].Information.Name).BestQualifyingTime = superpole2Riders[_riderIndex].getBestQualifyingTime();
                // Grid order is 0-based, so the winner gets 0 and pays no GridMalus in
                // simulateRace.
                GetRiderDataByName(superpole2Riders[_riderIndex].Information.Name).OrderInStartingGrid = (_riderIndex);

                MainSceneGlobalSmanager.saveDatasManager.ChangeBestQualifyingTime(superpole2Riders[_riderIndex].getBestQualifyingTime(), superpole2Riders[_riderIndex].Information.RiderID - 1);
                MainSceneGlobalSmanager.saveDatasManager.ChangeStartingGridOrder(_riderIndex, superpole2Riders[_riderIndex].Information.RiderID - 1);
                if (superpole2Riders[_riderIndex].team.isPlayerTeam)
                {
                    _playerTeamHasBeenDisplayed = true;
                }
            }

            // From here on setPlayerStats copies saved free-practice times onto the player riders
            // again.
            _inSuperpoleState = false;

        }

        /// <summary>
        /// Shows the whole starting grid in OrderInStartingGrid order, with each rider's stored
        /// best qualifying time and the gap to the pole sitter.
        /// </summary>
        public void displaySuperpoleCombinedResults()
        {
            bool _playerTeamHasBeenDisplayed = false;
            MainSceneUISmanager _uiScene = MainSceneUISmanager.instance;

            RectTransform _rectT = MainSceneUISmanager.SuperpoleCombinedResultsContent.GetComponent<RectTransform>();
            if (_teamsRidersList.Count > 20)
                _rectT.sizeDelta = new Vector2(0, _rectT.sizeDelta.y + (_teamsRidersList.Count - 20) * MainSceneUISmanager.RiderPositionModuleSpacing);

            // OrderInStartingGrid is 0-based, so the pole sitter comes first.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.OrderInStartingGrid.CompareTo(b.OrderInStartingGrid));
            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {
                // BestQualifyingTime is the stored value written by the Superpole result methods,
                // not one recalculated from qualifyingTimes.
                _uiScene.displaySuperpoleCombinedResults(_riderIndex + 1, _teamsRidersList[_riderIndex].team.Information.color,
                    _teamsRidersList[_riderIndex].Information.Name,
                    _teamsRidersList[_riderIndex].team.Information.name,
                    _teamsRidersList[_riderIndex].BestQualifyingTime,
                    _teamsRidersList[_riderIndex].BestQualifyingTime - _teamsRidersList[0].BestQualifyingTime,
                    _teamsRidersList[_riderIndex].Information.RaceNumber, _teamsRidersList.Count, _teamsRidersList[_riderIndex].team.isPlayerTeam, _playerTeamHasBeenDisplayed);

                if (_teamsRidersList[_riderIndex].team.isPlayerTeam)
                {
                    _playerTeamHasBeenDisplayed = true;
                }
            }
        }

        /// <summary>
        /// Debug route that skips Superpole. The whole field is ranked by best qualifying lap, and
        /// that order becomes the grid, in memory and in the save data.
        /// </summary>
        public void setDebugSuperpoleCombinedResults()
        {
            // Index 0 in this order becomes grid slot 0.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.getBestQualifyingTime().CompareTo(b.getBestQualifyingTime()));
            for (int _riderIndex = 0; _riderIndex < _teamsRidersList.Count; _riderIndex++)
            {

                GetRiderDataByName(_teamsRidersList[_riderIndex].Information.Name).BestQualifyingTime = _teamsRidersList[_riderIndex].getBestQualifyingTime();
                GetRiderDataByName(_teamsRidersList[_riderIndex].Information.Name).OrderInStartingGrid = _riderIndex;

                MainSceneGlobalSmanager.saveDatasManager.ChangeBestQualifyingTime(_teamsRidersList[_riderIndex].getBestQualifyingTime(), _teamsRidersList[_riderIndex].Information.RiderID - 1);
                MainSceneGlobalSmanager.saveDatasManager.ChangeStartingGridOrder(_riderIndex, _teamsRidersList[_riderIndex].Information.RiderID - 1);

            }
            // Leaves the list sorted by starting grid.
            _teamsRidersList.Sort((RiderData a, RiderData b) => a.OrderInStartingGrid.CompareTo(b.OrderInStartingGrid));
        }
        /// <summary>
        /// Adds the hired player riders and the riders of every saved AI team. On a list that is
        /// already filled, only missing player riders are added, one per call.
        /// </summary>
        public void setTeamsRidersList() // Liste des uniquement des coureurs des team IA + Le coureur du joueur quil a a lui
        {
            setPlayerStats();

            // When the list already holds riders, the AI part is not rebuilt. The else-if means a
            // missing rider 2 is added only on the call after rider 1 was handled.
            if (_teamsRidersList.Count > 0)
            {
                // The flag check keeps a rider already added from being added again on later reads
                // of teamsRidersList.
                if (!_userRider1HasBeenAddedInRidersList && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                {
                    _teamsRidersList.Add(_playerTeam.Crew1.Rider1Object);
                    _userRider1HasBeenAddedInRidersList = true;
                }
                else if (!_userRider2HasBeenAddedInRidersList && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                {
                    _teamsRidersList.Add(_playerTeam.Crew2.Rider2Object);
                    _userRider2HasBeenAddedInRidersList = true;
                }
            }
            else
            {
                // On a fresh build the player riders come first, before the AI riders.
                if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                {
                    _teamsRidersList.Add(_playerTeam.Crew1.Rider1Object);
                    _userRider1HasBeenAddedInRidersList = true;
                }

                if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                {
                    _teamsRidersList.Add(_playerTeam.Crew2.Rider2Object);
                    _userRider2HasBeenAddedInRidersList = true;
                }

                // AI riders are taken in save order, first rider then second rider when the team
                // has two.
                for (int _teamIndex = 0; _teamIndex < MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList.Count; _teamIndex++)
                {
                    _teamGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList[_teamIndex];
                    // The 1-based Rider1ID indexes RidersArrayList after subtracting one.
                    _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew1.Rider1ID - 1];
                    _teamsRidersList.Add(_riderGO.GetComponent<RiderData>());
                    if (_teamGO.GetComponent<TeamData>().Information.HaveTwoRiderInTeam)
                    {
                        _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew2.Rider2ID - 1];
                        _teamsRidersList.Add(_riderGO.GetComponent<RiderData>());
                    }
                }
            }
        }

        /// <summary>
        /// Builds the field from the AI teams only. It does nothing once the list holds riders, so
        /// player riders added earlier stay in it.
        /// </summary>
        public void setTeamsRidersListWithoutUserRider()
        {
            // This method never adds to a list that is already filled.
            if (_teamsRidersList.Count > 0)
                return;

            for (int _teamIndex = 0; _teamIndex < MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList.Count; _teamIndex++)
            {
                _teamGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.TeamsArrayList[_teamIndex];
                _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew1.Rider1ID - 1];
                _teamsRidersList.Add(_riderGO.GetComponent<RiderData>());
                if (_teamGO.GetComponent<TeamData>().Information.HaveTwoRiderInTeam)
                {
                    _riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew2.Rider2ID - 1];
                    _teamsRidersList.Add(_riderGO.GetComponent<RiderData>());
                }
            }
        }

        /// <summary>
        /// Debug build of the field from DebugRaceManager's teams and riders. It links each rider
        /// to its team, fills the list, then marks one two-rider team at random as the player team.
        /// </summary>
        public void setDebugTeamsRidersList()
        {
            if (_teamsRidersList.Count > 0)
                return;

            // Collects only teams with two riders; a one-rider team can never become the debug
            // player team.
            List<TeamData> teamsDataTab = new List<TeamData>();

            for (int _teamIndex = 0; _teamIndex < DebugRaceManager.TeamsArrayList.Count; _teamIndex++)
            {
                _teamGO = (GameObject)DebugRaceManager.TeamsArrayList[_teamIndex];
                _riderGO = (GameObject)DebugRaceManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew1.Rider1ID - 1];
                _riderGO.GetComponent<RiderData>().team = _teamGO.GetComponent<TeamData>();
                if (_teamGO.GetComponent<TeamData>().Information.HaveTwoRiderInTeam)
                {
                    _riderGO = (GameObject)DebugRaceManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew2.Rider2ID - 1];
                    _riderGO.GetComponent<RiderData>().team = _teamGO.GetComponent<TeamData>();
                    // Teams are added only inside the two-rider branch.
                    teamsDataTab.Add(_teamGO.GetComponent<TeamData>());
                }
            }

            // A second pass fills _teamsRidersList in team order, with the same ID-to-index rule
            // as the save data.
            for (int _teamIndex = 0; _teamIndex < DebugRaceManager.TeamsArrayList.Count; _teamIndex++)
            {
                _teamGO = (GameObject)DebugRaceManager.TeamsArrayList[_teamIndex];
                _riderGO = (GameObject)DebugRaceManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew1.Rider1ID - 1];
                _teamsRidersList.Add(_riderGO.GetComponent<RiderData>());
                if (_teamGO.GetComponent<TeamData>().Information.HaveTwoRiderInTeam)
                {
                    _riderGO = (GameObject)DebugRaceManager.RidersArrayList[_teamGO.GetComponent<TeamData>().Crew2.Rider2ID - 1];
                    _teamsRidersList.Add(_riderGO.GetComponent<RiderData>());
                }
            }

            // Orders the candidate teams by random keys, then picks one with UnityEngine.Random.
            System.Random randValue = new System.Random();
            teamsDataTab = teamsDataTab.OrderBy(x => randValue.Next()).ToList();

            int teamDebugRiderIndex = UnityEngine.Random.Range(0, teamsDataTab.Count);
            // Only isPlayerTeam is set on that team; the player-team checks elsewhere then treat
            // its riders as the player's.
            teamsDataTab[teamDebugRiderIndex].isPlayerTeam = true;
        }

        /// <summary>
        /// Linear search of the current field by exact name. The first match is returned, so riders
        /// sharing a name cannot be told apart.
        /// </summary>
        public RiderData GetRiderDataByName(string pName)
        {
            foreach (RiderData riderData in _teamsRidersList)
            {
                if (riderData.Information.Name == pName)
                {
                    return riderData;
                }
            }
            // Reaching here means no rider in the field has that name, and an Exception is thrown.
            throw new Exception("Le rider n'a pas été trouvé!!!");
        }

        /// <summary>
        /// Removes the first rider with the given name from the field. riderNumber 1 clears the
        /// rider 1 added flag; any other value clears the rider 2 flag. This lets
        /// setTeamsRidersList add that player rider again on a later call.
        /// </summary>
        public void RemoveRiderDataByName(string pName, int riderNumber)
        {
            foreach (RiderData riderData in _teamsRidersList)
            {
                if (riderData.Information.Name == pName)
                {
                    // The list is changed while it is being enumerated, so the loop must stop
                    // straight after the removal.
                    _teamsRidersList.Remove(riderData);

                    if (riderNumber == 1)
                        _userRider1HasBeenAddedInRidersList = false;
                    else
                        _userRider2HasBeenAddedInRidersList = false;

                    // Continuing the foreach after Remove would make the enumerator throw
                    // InvalidOperationException.
                    break;
                }
            }
        }

        /// <summary>
        /// Puts the controller back to its starting state. Every flag gets its default and the
        /// three caches are cleared, so the next reads rebuild them from the current save data.
        /// </summary>
        public void ResetGlobalTeams()
        {
            _userRider1HasBeenAddedInRidersList = false;
            _userRider2HasBeenAddedInRidersList = false;
            // The next setPlayerStats call runs initPlayerTeam again and creates a new player
            // team.
            _playerTeamInitialized = false;
            _loadPlayerRaceTime = false;
            _loadPlayerOrderGrid = true;
            _inSuperpoleState = false;

            // The lists are cleared rather than replaced, so any caller still holding a list
            // returned by a getter sees it become empty.
            _teamsRidersList.Clear();
            _teamsList.Clear();
            _manufacturersList.Clear();
        }
    }
}
