/*
 * Keeps game values held on rider, crew chief, manufacturer and team GameObjects in step with
 * PlayMaker ArrayList proxies that hold the saved copies. Awake registers the single instance and
 * resolves every proxy, picking among several proxies on one GameObject by referenceName.
 * InitSaveArrayLists copies each prefab's current values into the save lists, placing them by ID
 * minus one. LoadSaveArrayLists copies them back, reading by list position. Both depend on Awake
 * having run first. The Change methods then write one new value to the prefab component and to the
 * matching save slot together, so the two sides stay equal between saves and loads.
 */
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Data;
using System.Collections;
using UnityEngine;

/// <summary>
/// Only one instance may exist. Every serialized GameObject below is read in Awake without a null
/// check, so each must be assigned in the Inspector or Awake throws.
/// </summary>
public class SaveDatasManager : MonoBehaviour
{
    /// <summary>
    /// Each of these fields holds a GameObject carrying PlayMakerArrayListProxy components. After
    /// Awake the class works only through the proxies, never through the GameObjects themselves.
    /// </summary>
    [Header("Prefabs ArrayLists"), Space(2)]
    [Header("Riders ArrayList")]
    [SerializeField] private GameObject _ridersArrayListObj;

    [Space(5)]

    [Header("Crew Chiefs ArrayList")]
    [SerializeField] private GameObject _crewChiefsArrayListObj;

    [Space(5)]

    [Header("Manufacturers ArrayList")]
    [SerializeField] private GameObject _manufacturersArrayListObj;

    [Space(5)]

    [Header("Teams ArrayList")]
    [SerializeField] private GameObject _teamsArrayListObj;

    /// <summary>
    /// The objects in this section hold the save-side lists. The monthly wages, championship points
    /// and contract status objects each carry several proxies, which Awake tells apart by
    /// referenceName.
    /// </summary>
    [Space(10), Header("Save ArrayLists"), Space(2)]
    [Header("Monthly Wages ArrayList")]
    [SerializeField] private GameObject _monthlyWagesArrayListObj;

    [Space(5)]

    [Header("Championship Points ArrayList")]
    [SerializeField] private GameObject _championshipPointsArrayListObj;

    [Space(5)]

    [Header("Contract Status ArrayList")]
    [SerializeField] private GameObject _contractStatusArrayListObj;

    /// <summary>
    /// The race, tire, qualifying, practice, grid and laps objects each supply a single proxy,
    /// taken with GetComponent in Awake.
    /// </summary>
    [Header("Race Times ArrayList")]
    [SerializeField] private GameObject _raceTimesArrayListObj;

    [Header("Start Tires ArrayList")]
    [SerializeField] private GameObject _startTiresArrayListObj;

    [Header("Best Qualifying Times ArrayList")]
    [SerializeField] private GameObject _bestQualifyingTimesArrayListObj;

    [Header("Best Free Practice Times ArrayList")]
    [SerializeField] private GameObject _bestFreePracticeTimesArrayListObj;

    [Header("Starting Grid Order ArrayList")]
    [SerializeField] private GameObject _startingGridOrderArrayListObj;

    [Header("Number Of Laps Finished ArrayList")]
    [SerializeField] private GameObject _numberOfLapsFinishedArrayListObj;

    //Source arrays
    private PlayMakerArrayListProxy[] _manufacturersPMArrayListProxy;
    /// <summary>
    /// These arrays hold every proxy found on the multi-proxy GameObjects. They are kept only so
    /// Awake can search them by referenceName.
    /// </summary>
    private PlayMakerArrayListProxy[] _monthlyWagesPMArrayListProxy;
    private PlayMakerArrayListProxy[] _championshipPointsPMArrayListProxy;
    private PlayMakerArrayListProxy[] _contractStatusPMArrayListProxy;

    //Prefab arrays
    private PlayMakerArrayListProxy _ridersPMArrayListProxy;
    /// <summary>
    /// The elements of these lists are the live GameObjects. Each element is cast to GameObject and
    /// queried for RiderData, CrewChiefData, BikeData or TeamData.
    /// </summary>
    private PlayMakerArrayListProxy _crewChiefsPMArrayListProxy;
    /// <summary>
    /// This proxy and the next share one GameObject and are matched by referenceName. Only the
    /// ManufacturersArrayList proxy is used for championship points and for the already-won reset.
    /// </summary>
    private PlayMakerArrayListProxy _AIManufacturersPMArrayListProxy;
    private PlayMakerArrayListProxy _AvailableManufacturersPMArrayListProxy;
    private PlayMakerArrayListProxy _teamsPMArrayListProxy;

    //Save arrays
    private PlayMakerArrayListProxy _ridersMonthlyWagesPMArrayListProxy;
    /// <summary>
    /// Each save list runs parallel to a prefab list, one slot per object. The boxed element type
    /// (int, float or bool) follows the field it mirrors, and the unboxing casts in the load path
    /// depend on that exact type.
    /// </summary>
    private PlayMakerArrayListProxy _crewChiefsMonthlyWagesPMArrayListProxy;
    private PlayMakerArrayListProxy _ridersChampionshipPointsPMArrayListProxy;
    private PlayMakerArrayListProxy _manufacturersChampionshipPointsPMArrayListProxy;
    private PlayMakerArrayListProxy _teamsChampionshipPointsPMArrayListProxy;
    private PlayMakerArrayListProxy _ridersContractStatusPMArrayListProxy;
    private PlayMakerArrayListProxy _crewChiefsContractStatusPMArrayListProxy;
    private PlayMakerArrayListProxy _raceTimesPMArrayListProxy;
    private PlayMakerArrayListProxy _startTiresPMArrayListProxy;
    private PlayMakerArrayListProxy _bestQualifyingTimesPMArrayListProxy;
    private PlayMakerArrayListProxy _bestFreePracticeTimesPMArrayListProxy;
    private PlayMakerArrayListProxy _startingGridOrderPMArrayListProxy;
    private PlayMakerArrayListProxy _numberOfLapsFinishedPMArrayListProxy;

    /// <summary>
    /// Selects which component field InitOrLoadArrayList copies between a prefab and its save list.
    /// It is always paired with a TypeOfObject to pick the component.
    /// </summary>
    private enum SavedDataType
    {
        CornerEntry,
        CornerExit,
        TopSpeed,
        MonthlyWage,
        ChampionshipPoints,
        Crew1,
        Crew2,
        ContractStatus,
        RaceTime,
        StartTire,
        BestQualifyingTime,
        BestFreePracticeTime,
        StartingGridOrder,
        NumberOfLapsFinished
    }

    /// <summary>
    /// Selects which data component and which prefab and save list pair a Change or
    /// InitOrLoadArrayList call works on.
    /// </summary>
    public enum TypeOfObject
    {
        Rider,
        CrewChief,
        Manufacturer,
        Team
    }

    /// <summary>
    /// These are scratch references shared by InitOrLoadArrayList, the Change methods and the
    /// manufacturer reset. They hold only whatever the last call assigned and carry no meaning
    /// between calls.
    /// </summary>
    private ArrayList _prefabList;
    private ArrayList _saveList;

    private ArrayList _manufacturersList;

    private GameObject _prefabGO;
    private GameObject _manufacturerGO;



    //Singleton
    private static SaveDatasManager _INSTANCE;
    /// <summary>
    /// This is null until the first instance's Awake runs. Code that reads it from another Awake
    /// may therefore see null, depending on script execution order.
    /// </summary>
    public static SaveDatasManager INSTANCE
    {
        get
        {
            return _INSTANCE;
        }
    }
    //End singleton

    public ArrayList RidersArrayList
    {
        // Each of these getters throws NullReferenceException if called before Awake has resolved
        // its proxy, or if the proxy's referenceName was never matched.
        get { return _ridersPMArrayListProxy._arrayList; }
    }
    public ArrayList CrewChiefsArrayList
    {
        get { return _crewChiefsPMArrayListProxy._arrayList; }
    }
    public ArrayList ManufacturersArrayList
    {
        // Returns the proxy matched by referenceName ManufacturersArrayList. The same list
        // supplies manufacturer points and the hasAlreadyWonPoints reset.
        get { return _AIManufacturersPMArrayListProxy._arrayList; }
    }
    public ArrayList AvailableManufacturersArrayList
    {
        get { return _AvailableManufacturersPMArrayListProxy._arrayList; }
    }
    public ArrayList TeamsArrayList
    {
        get { return _teamsPMArrayListProxy._arrayList; }
    }

    private void Awake()
    {
        // A second instance throws here before any proxy lookup. Its own Awake stops, and the
        // first instance keeps its references.
        if (_INSTANCE == null)
        {
            _INSTANCE = this;
        }
        else
        {
            throw new System.Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
        }

        //Prefabs ArrayLists
        _ridersPMArrayListProxy = _ridersArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _crewChiefsPMArrayListProxy = _crewChiefsArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _teamsPMArrayListProxy = _teamsArrayListObj.GetComponent<PlayMakerArrayListProxy>();

        //Save ArrayLists
        _raceTimesPMArrayListProxy = _raceTimesArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _startTiresPMArrayListProxy = _startTiresArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _bestQualifyingTimesPMArrayListProxy = _bestQualifyingTimesArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _bestFreePracticeTimesPMArrayListProxy = _bestFreePracticeTimesArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _startingGridOrderPMArrayListProxy = _startingGridOrderArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _numberOfLapsFinishedPMArrayListProxy = _numberOfLapsFinishedArrayListObj.GetComponent<PlayMakerArrayListProxy>();

        //Source ArrayLists
        _manufacturersPMArrayListProxy = _manufacturersArrayListObj.GetComponents<PlayMakerArrayListProxy>();
        for (int i = 0; i < _manufacturersPMArrayListProxy.Length; i++)
        {
            if (_manufacturersPMArrayListProxy[i].referenceName == "ManufacturersArrayList")
            {
                _AIManufacturersPMArrayListProxy = _manufacturersPMArrayListProxy[i];
            }
            else if (_manufacturersPMArrayListProxy[i].referenceName == "AvailableManufacturersArrayList")
            {
                _AvailableManufacturersPMArrayListProxy = _manufacturersPMArrayListProxy[i];
            }
        }
        // The wages, points and contract objects follow the same matching scheme. String ==
        // compares ordinally, so the referenceName on each component must match these literals
        // exactly, case included.
        _monthlyWagesPMArrayListProxy = _monthlyWagesArrayListObj.GetComponents<PlayMakerArrayListProxy>();
        for (int i = 0; i < _monthlyWagesPMArrayListProxy.Length; i++)
        {
            if (_monthlyWagesPMArrayListProxy[i].referenceName == "RidersMonthlyWagesArrayList")
            {
                _ridersMonthlyWagesPMArrayListProxy = _monthlyWagesPMArrayListProxy[i];
            }
            else if (_monthlyWagesPMArrayListProxy[i].referenceName == "CrewChiefsMonthlyWagesArrayList")
            {
                _crewChiefsMonthlyWagesPMArrayListProxy = _monthlyWagesPMArrayListProxy[i];
            }
        }
        _championshipPointsPMArrayListProxy = _championshipPointsArrayListObj.GetComponents<PlayMakerArrayListProxy>();
        for (int i = 0; i < _championshipPointsPMArrayListProxy.Length; i++)
        {
            if (_championshipPointsPMArrayListProxy[i].referenceName == "RidersChampionshipPointsArrayList")
            {
                _ridersChampionshipPointsPMArrayListProxy = _championshipPointsPMArrayListProxy[i];
            }
            else if (_championshipPointsPMArrayListProxy[i].referenceName == "ManufacturersChampionshipPointsArrayList")
            {
                _manufacturersChampionshipPointsPMArrayListProxy = _championshipPointsPMArrayListProxy[i];
            }
            else if (_championshipPointsPMArrayListProxy[i].referenceName == "TeamsChampionshipPointsArrayList")
            {
                _teamsChampionshipPointsPMArrayListProxy = _championshipPointsPMArrayListProxy[i];
            }
        }
        _contractStatusPMArrayListProxy = _contractStatusArrayListObj.GetComponents<PlayMakerArrayListProxy>();
        for (int i = 0; i < _contractStatusPMArrayListProxy.Length; i++)
        {
            if (_contractStatusPMArrayListProxy[i].referenceName == "RidersContractStatusArrayList")
            {
                _ridersContractStatusPMArrayListProxy = _contractStatusPMArrayListProxy[i];
            }
            else if (_contractStatusPMArrayListProxy[i].referenceName == "CrewChiefsContractStatusArrayList")
            {
                _crewChiefsContractStatusPMArrayListProxy = _contractStatusPMArrayListProxy[i];
            }
        }
    }

    /// <summary>
    /// Copies one field between every object in a prefab list and its save list. With init true it
    /// reads the component and writes the save slot at the object's ID minus one. With init false
    /// it reads save slot i, the object's position in the prefab list, and writes the component.
    /// ArrayList's indexer never grows the list, so the save list must already be long enough or it
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    private void InitOrLoadArrayList(bool init, PlayMakerArrayListProxy prefabPMArrayListProxy, PlayMakerArrayListProxy savePMArrayListProxy, SavedDataType typeOfData, TypeOfObject type)
    {
        _prefabList = prefabPMArrayListProxy._arrayList;
        _saveList = savePMArrayListProxy._arrayList;

        // An empty prefab list makes the call do nothing, whatever the save list holds.
        for (int i = 0; i < _prefabList.Count; i++)
        {
            // Every element must be a GameObject. Any other object makes this cast throw
            // InvalidCastException, and a destroyed or missing component makes the following
            // GetComponent return null.
            _prefabGO = (GameObject)_prefabList[i];
            if (init == true)
            {
                switch (typeOfData)
                {
                    case SavedDataType.MonthlyWage:
                        if (type == TypeOfObject.Rider)
                        {
                            // IDs are 1-based, so RiderID 1 writes slot 0 and RiderID 12 writes
                            // slot 11. Two objects sharing an ID leave only the later one's value
                            // in that slot.
                            _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().Information.MonthlyWage;
                        }
                        else if (type == TypeOfObject.CrewChief)
                        {
                            _saveList[_prefabGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1] = _prefabGO.GetComponent<CrewChiefData>().Information.MonthlyWage;
                        }
                        break;
                    case SavedDataType.ChampionshipPoints:
                        switch (type)
                        {
                            case TypeOfObject.Rider:
                                _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt;
                                break;
                            case TypeOfObject.Manufacturer:
                                // Manufacturers are keyed by BikeData.Information.BikeID, so the
                                // manufacturers points list is indexed by bike ID minus one.
                                _saveList[_prefabGO.GetComponent<BikeData>().Information.BikeID - 1] = _prefabGO.GetComponent<BikeData>().Statistics.CurrentChampionshipPointsInt;
                                break;
                            case TypeOfObject.Team:
                                _saveList[_prefabGO.GetComponent<TeamData>().Information.TeamID - 1] = _prefabGO.GetComponent<TeamData>().Statistics.CurrentChampionshipPointsInt;
                                break;
                            default:
                                break;
                        }
                        break;
                    case SavedDataType.ContractStatus:
                        if (type == TypeOfObject.Rider)
                        {
                            // Contract status is stored as a boxed bool. The load branch casts it
                            // back with (bool), which throws on any other type.
                            _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().ContractStatus.Available;
                        }
                        else if (type == TypeOfObject.CrewChief)
                        {
                            _saveList[_prefabGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1] = _prefabGO.GetComponent<CrewChiefData>().ContractStatus.Available;
                        }
                        break;
                    // The rider-only cases from here on ignore type and always read RiderData.
                    // Every call in this class passes the riders prefab list with them.
                    case SavedDataType.RaceTime:
                        _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().raceTime;
                        break;
                    case SavedDataType.StartTire:
                        _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().startTireChoice;
                        break;
                    case SavedDataType.BestQualifyingTime:
                        _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().BestQualifyingTime;
                        break;
                    case SavedDataType.BestFreePracticeTime:
                        _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().BestFreePracticeTime;
                        break;
                    case SavedDataType.StartingGridOrder:
                        _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().OrderInStartingGrid;
                        break;
                    case SavedDataType.NumberOfLapsFinished:
                        _saveList[_prefabGO.GetComponent<RiderData>().Information.RiderID - 1] = _prefabGO.GetComponent<RiderData>().NumberOfLapsFinished;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The load direction indexes the save list by loop position i, not by ID. For
                // example, the third prefab (i = 2) takes slot 2, which the init direction filled
                // from whichever object had ID 3.
                switch (typeOfData)
                {
                    case SavedDataType.MonthlyWage:
                        if (type == TypeOfObject.Rider)
                        {
                            // The cast unboxes, so the slot must hold a boxed int. A boxed long or
                            // float throws InvalidCastException even when its value would fit.
                            _prefabGO.GetComponent<RiderData>().Information.MonthlyWage = (int)_saveList[i];
                        }
                        else if (type == TypeOfObject.CrewChief)
                        {
                            _prefabGO.GetComponent<CrewChiefData>().Information.MonthlyWage = (int)_saveList[i];
                        }
                        break;
                    case SavedDataType.ChampionshipPoints:
                        switch (type)
                        {
                            case TypeOfObject.Rider:
                                _prefabGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt = (int)_saveList[i];
                                break;
                            case TypeOfObject.Manufacturer:
                                _prefabGO.GetComponent<BikeData>().Statistics.CurrentChampionshipPointsInt = (int)_saveList[i];
                                break;
                            case TypeOfObject.Team:
                                _prefabGO.GetComponent<TeamData>().Statistics.CurrentChampionshipPointsInt = (int)_saveList[i];
                                break;
                            default:
                                break;
                        }
                        break;
                    case SavedDataType.ContractStatus:
                        if (type == TypeOfObject.Rider)
                        {
                            // Contract availability is unboxed with (bool), matching the bool that
                            // ChangeContractStatus and the init branch store.
                            _prefabGO.GetComponent<RiderData>().ContractStatus.Available = (bool)_saveList[i];
                        }
                        else if (type == TypeOfObject.CrewChief)
                        {
                            _prefabGO.GetComponent<CrewChiefData>().ContractStatus.Available = (bool)_saveList[i];
                        }
                        break;
                    case SavedDataType.RaceTime:
                        // Race, qualifying and practice times are unboxed as float. A boxed double
                        // in the slot would throw here.
                        _prefabGO.GetComponent<RiderData>().raceTime = (float)_saveList[i];
                        break;
                    case SavedDataType.StartTire:
                        _prefabGO.GetComponent<RiderData>().startTireChoice = (int)_saveList[i];
                        break;
                    case SavedDataType.BestQualifyingTime:
                        _prefabGO.GetComponent<RiderData>().BestQualifyingTime = (float)_saveList[i];
                        break;
                    case SavedDataType.BestFreePracticeTime:
                        _prefabGO.GetComponent<RiderData>().BestFreePracticeTime = (float)_saveList[i];
                        break;
                    case SavedDataType.StartingGridOrder:
                        _prefabGO.GetComponent<RiderData>().OrderInStartingGrid = (int)_saveList[i];
                        break;
                    case SavedDataType.NumberOfLapsFinished:
                        _prefabGO.GetComponent<RiderData>().NumberOfLapsFinished = (int)_saveList[i];
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Seeds all thirteen save lists from the prefabs' current values. Each call writes a different
    /// save list, so their order has no effect on the result.
    /// </summary>
    public void InitSaveArrayLists()
    {
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _ridersMonthlyWagesPMArrayListProxy, SavedDataType.MonthlyWage, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _crewChiefsPMArrayListProxy, _crewChiefsMonthlyWagesPMArrayListProxy, SavedDataType.MonthlyWage, TypeOfObject.CrewChief);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _ridersChampionshipPointsPMArrayListProxy, SavedDataType.ChampionshipPoints, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _AIManufacturersPMArrayListProxy, _manufacturersChampionshipPointsPMArrayListProxy, SavedDataType.ChampionshipPoints, TypeOfObject.Manufacturer);
        InitOrLoadArrayList(true, _teamsPMArrayListProxy, _teamsChampionshipPointsPMArrayListProxy, SavedDataType.ChampionshipPoints, TypeOfObject.Team);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _ridersContractStatusPMArrayListProxy, SavedDataType.ContractStatus, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _crewChiefsPMArrayListProxy, _crewChiefsContractStatusPMArrayListProxy, SavedDataType.ContractStatus, TypeOfObject.CrewChief);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _raceTimesPMArrayListProxy, SavedDataType.RaceTime, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _startTiresPMArrayListProxy, SavedDataType.StartTire, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _bestQualifyingTimesPMArrayListProxy, SavedDataType.BestQualifyingTime, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _bestFreePracticeTimesPMArrayListProxy, SavedDataType.BestFreePracticeTime, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _startingGridOrderPMArrayListProxy, SavedDataType.StartingGridOrder, TypeOfObject.Rider);
        InitOrLoadArrayList(true, _ridersPMArrayListProxy, _numberOfLapsFinishedPMArrayListProxy, SavedDataType.NumberOfLapsFinished, TypeOfObject.Rider);
    }

    /// <summary>
    /// Restores prefabs from the same pairs InitSaveArrayLists uses. Race times, laps finished and
    /// start tires are gated by two flags read from
    /// MainSceneGlobalSmanager.playerTeamData.SeasonProgression.
    /// </summary>
    public void LoadSaveArrayLists()
    {
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _ridersMonthlyWagesPMArrayListProxy, SavedDataType.MonthlyWage, TypeOfObject.Rider);
        InitOrLoadArrayList(false, _crewChiefsPMArrayListProxy, _crewChiefsMonthlyWagesPMArrayListProxy, SavedDataType.MonthlyWage, TypeOfObject.CrewChief);
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _ridersChampionshipPointsPMArrayListProxy, SavedDataType.ChampionshipPoints, TypeOfObject.Rider);
        InitOrLoadArrayList(false, _AIManufacturersPMArrayListProxy, _manufacturersChampionshipPointsPMArrayListProxy, SavedDataType.ChampionshipPoints, TypeOfObject.Manufacturer);
        InitOrLoadArrayList(false, _teamsPMArrayListProxy, _teamsChampionshipPointsPMArrayListProxy, SavedDataType.ChampionshipPoints, TypeOfObject.Team);
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _ridersContractStatusPMArrayListProxy, SavedDataType.ContractStatus, TypeOfObject.Rider);
        InitOrLoadArrayList(false, _crewChiefsPMArrayListProxy, _crewChiefsContractStatusPMArrayListProxy, SavedDataType.ContractStatus, TypeOfObject.CrewChief);
        // When RaceResultsAlreadyDisplayed is false, riders keep whatever raceTime and
        // NumberOfLapsFinished they already hold.
        if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed == true)
        {
            InitOrLoadArrayList(false, _ridersPMArrayListProxy, _raceTimesPMArrayListProxy, SavedDataType.RaceTime, TypeOfObject.Rider);
            InitOrLoadArrayList(false, _ridersPMArrayListProxy, _numberOfLapsFinishedPMArrayListProxy, SavedDataType.NumberOfLapsFinished, TypeOfObject.Rider);
        }
        // When AIStartTiresAlreadyChosen is false, each rider's startTireChoice is left as it is.
        if (MainSceneGlobalSmanager.playerTeamData.SeasonProgression.AIStartTiresAlreadyChosen == true)
        {
            InitOrLoadArrayList(false, _ridersPMArrayListProxy, _startTiresPMArrayListProxy, SavedDataType.StartTire, TypeOfObject.Rider);
        }
        // Qualifying times, free practice times and grid order are restored on every load,
        // regardless of either flag.
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _bestQualifyingTimesPMArrayListProxy, SavedDataType.BestQualifyingTime, TypeOfObject.Rider);
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _bestFreePracticeTimesPMArrayListProxy, SavedDataType.BestFreePracticeTime, TypeOfObject.Rider);
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _startingGridOrderPMArrayListProxy, SavedDataType.StartingGridOrder, TypeOfObject.Rider);
    }

    /// <summary>
    /// Writes one wage to the component and to the save slot together. crewID indexes both lists
    /// directly and is therefore 0-based: crewID 2 touches the third prefab and save slot 2. A
    /// crewType other than Rider or CrewChief changes nothing.
    /// </summary>
    public void ChangeMonthlyWage(int newMonthlyWage, int crewID, TypeOfObject crewType)
    {
        if (crewType == TypeOfObject.Rider)
        {
            _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
            _prefabGO.GetComponent<RiderData>().Information.MonthlyWage = newMonthlyWage;
            _ridersMonthlyWagesPMArrayListProxy._arrayList[crewID] = newMonthlyWage;
        }
        else if (crewType == TypeOfObject.CrewChief)
        {
            _prefabGO = (GameObject)_crewChiefsPMArrayListProxy._arrayList[crewID];
            _prefabGO.GetComponent<CrewChiefData>().Information.MonthlyWage = newMonthlyWage;
            _crewChiefsMonthlyWagesPMArrayListProxy._arrayList[crewID] = newMonthlyWage;
        }
    }

    /// <summary>
    /// With addPoint true, the value is added to both the component and the save slot; with false,
    /// it replaces both. For example, a rider with 25 in each, called with true and 16, ends with
    /// 41 in each. Called with false and 16, the rider ends with 16. Each side is added to
    /// separately, so an existing gap between them remains.
    /// </summary>
    public void ChangeChampionshipPoints(bool addPoint, int newChampionshipPoints, int crewID, TypeOfObject crewType)
    {
        switch (crewType)
        {
            case TypeOfObject.Rider:
                _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
                if (addPoint == true)
                {
                    _prefabGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt += newChampionshipPoints;
                    // The slot holds a boxed int, which cannot be changed in place. It is unboxed,
                    // summed and stored as a newly boxed value.
                    int currentPoints = (int)_ridersChampionshipPointsPMArrayListProxy._arrayList[crewID];
                    _ridersChampionshipPointsPMArrayListProxy._arrayList[crewID] = currentPoints + newChampionshipPoints;
                }
                else
                {
                    _prefabGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt = newChampionshipPoints;
                    _ridersChampionshipPointsPMArrayListProxy._arrayList[crewID] = newChampionshipPoints;
                }
                break;
            case TypeOfObject.Manufacturer:
                // Manufacturer points use the list matched by referenceName ManufacturersArrayList
                // and BikeData's statistics.
                _prefabGO = (GameObject)_AIManufacturersPMArrayListProxy._arrayList[crewID];
                if (addPoint == true)
                {
                    _prefabGO.GetComponent<BikeData>().Statistics.CurrentChampionshipPointsInt += newChampionshipPoints;
                    int currentPoints = (int)_manufacturersChampionshipPointsPMArrayListProxy._arrayList[crewID];
                    _manufacturersChampionshipPointsPMArrayListProxy._arrayList[crewID] = currentPoints + newChampionshipPoints;
                }
                else
                {
                    _prefabGO.GetComponent<BikeData>().Statistics.CurrentChampionshipPointsInt = newChampionshipPoints;
                    _manufacturersChampionshipPointsPMArrayListProxy._arrayList[crewID] = newChampionshipPoints;
                }
                break;
            case TypeOfObject.Team:
                _prefabGO = (GameObject)_teamsPMArrayListProxy._arrayList[crewID];
                if (addPoint == true)
                {
                    _prefabGO.GetComponent<TeamData>().Statistics.CurrentChampionshipPointsInt += newChampionshipPoints;
                    int currentPoints = (int)_teamsChampionshipPointsPMArrayListProxy._arrayList[crewID];
                    _teamsChampionshipPointsPMArrayListProxy._arrayList[crewID] = currentPoints + newChampionshipPoints;
                }
                else
                {
                    _prefabGO.GetComponent<TeamData>().Statistics.CurrentChampionshipPointsInt = newChampionshipPoints;
                    _teamsChampionshipPointsPMArrayListProxy._arrayList[crewID] = newChampionshipPoints;
                }
                break;
        }
    }

    /// <summary>
    /// Availability is stored as a boxed bool, so the load path's (bool) cast can read it back.
    /// </summary>
    public void ChangeContractStatus(bool newContractStatus, int crewID, TypeOfObject crewType)
    {
        if (crewType == TypeOfObject.Rider)
        {
            _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
            _prefabGO.GetComponent<RiderData>().ContractStatus.Available = newContractStatus;
            _ridersContractStatusPMArrayListProxy._arrayList[crewID] = newContractStatus;
        }
        else if (crewType == TypeOfObject.CrewChief)
        {
            _prefabGO = (GameObject)_crewChiefsPMArrayListProxy._arrayList[crewID];
            _prefabGO.GetComponent<CrewChiefData>().ContractStatus.Available = newContractStatus;
            _crewChiefsContractStatusPMArrayListProxy._arrayList[crewID] = newContractStatus;
        }
    }

    /// <summary>
    /// The rider-only setters below index the riders list and the matching save list at the same
    /// crewID. Both lists need more than crewID entries, or the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void ChangeRaceTime(float newRaceTime, int crewID)
    {
        _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
        _prefabGO.GetComponent<RiderData>().raceTime = newRaceTime;
        _raceTimesPMArrayListProxy._arrayList[crewID] = newRaceTime;
    }

    public void ChangeStartTire(int newStartTire, int crewID)
    {
        _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
        _prefabGO.GetComponent<RiderData>().startTireChoice = newStartTire;
        _startTiresPMArrayListProxy._arrayList[crewID] = newStartTire;
    }

    /// <summary>
    /// The value is overwritten without a comparison. Any time passed in becomes the stored best,
    /// so the caller decides whether it beats the previous one.
    /// </summary>
    public void ChangeBestQualifyingTime(float newBestQualifyingTime, int crewID)
    {
        _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
        _prefabGO.GetComponent<RiderData>().BestQualifyingTime = newBestQualifyingTime;
        _bestQualifyingTimesPMArrayListProxy._arrayList[crewID] = newBestQualifyingTime;
    }
    public void ChangeBestFreePracticeTime(float newBestFreePracticeTime, int crewID)
    {
        _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
        _prefabGO.GetComponent<RiderData>().BestFreePracticeTime = newBestFreePracticeTime;
        _bestFreePracticeTimesPMArrayListProxy._arrayList[crewID] = newBestFreePracticeTime;
    }

    /// <summary>
    /// Grid order is stored as a boxed int, which matches the (int) cast used when loading.
    /// </summary>
    public void ChangeStartingGridOrder(int newStartingGridOrder, int crewID)
    {
        _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
        _prefabGO.GetComponent<RiderData>().OrderInStartingGrid = newStartingGridOrder;
        _startingGridOrderPMArrayListProxy._arrayList[crewID] = newStartingGridOrder;
  }

    /// <summary>
    /// Laps finished use the same int storage. LoadSaveArrayLists restores this value only when the
    /// race results flag is set.
    /// </summary>
    public void ChangeNumberOfLapsFinished(int newNumberOfLapsFinished, int crewID)
    {
        _prefabGO = (GameObject)_ridersPMArrayListProxy._arrayList[crewID];
        _prefabGO.GetComponent<RiderData>().NumberOfLapsFinished = newNumberOfLapsFinished;
        _numberOfLapsFinishedPMArrayListProxy._arrayList[crewID] = newNumberOfLapsFinished;
    }

    /// <summary>
    /// Clears hasAlreadyWonPoints on every manufacturer's BikeData. No save list holds this flag,
    /// so only the components change and no load step brings it back.
    /// </summary>
    public void resetManufacturersBooleanAlreadyWon()
    {
        _manufacturersList = _AIManufacturersPMArrayListProxy._arrayList;
        for (int i = 0; i < _manufacturersList.Count; i++)
        {
            _manufacturerGO = (GameObject)_manufacturersList[i];
            _manufacturerGO.GetComponent<BikeData>().hasAlreadyWonPoints = false;
        }
    }

    /// <summary>
    /// Restores race times on their own, without the RaceResultsAlreadyDisplayed check that
    /// LoadSaveArrayLists applies.
    /// </summary>
    public void LoadRaceTimesSaveArraylist()
    {
        InitOrLoadArrayList(false, _ridersPMArrayListProxy, _raceTimesPMArrayListProxy, SavedDataType.RaceTime, TypeOfObject.Rider);
    }
}
