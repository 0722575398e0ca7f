/*
 * Restores the rider, crew chief, manufacturer and team objects held in four PlayMaker array lists
 * to their starting values. Awake enforces a single instance and caches the
 * PlayMakerArrayListProxy for each list. ClickResetPrefabButton then reads the proxies' current
 * lists and walks through each one, resetting wages and characteristics to their Base values and
 * clearing championship points and session data. Race time and finished laps are cleared only once
 * the race results have been displayed, and availability is restored only for people not hired by
 * another team.
 */
using System.Collections;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using UnityEngine;

/// <summary>
/// ResetPrefabManager is used to manage the reset of the prefab data. This class is used when the player leave the 
/// game scene and go to the home scene. 
/// </summary>
public class ResetPrefabManager : MonoBehaviour
{
    //VARIABLES/*{{{*/
    //PlayMakerArrayListProxys/*{{{*/
    PlayMakerArrayListProxy _ridersPMArrayListProxy;
    PlayMakerArrayListProxy _crewChiefsPMArrayListProxy;
    PlayMakerArrayListProxy _manufacturersPMArrayListProxy;
    PlayMakerArrayListProxy _teamsPMArrayListProxy;/*}}}*/

    //ArrayList/*{{{*/
    ArrayList _ridersList;
    ArrayList _crewChiefsList;
    ArrayList _manufacturersList;
    ArrayList _teamsList;/*}}}*/

    //GameObjects/*{{{*/
    GameObject _riderGO;
    /// <summary>
    /// These GameObject fields serve as loop variables, so after a reset each one holds the last
    /// element visited in its list.
    /// </summary>
    GameObject _crewChiefGO;
    GameObject _manufacturerGO;
    GameObject _teamGO;/*}}}*/

    private static ResetPrefabManager _INSTANCE;//Instance of this manager

    //ArrayListObj/*{{{*/
    //Riders ArrayList/*{{{*/
    [Header("Riders ArrayList")]
    [SerializeField]
    GameObject _ridersArrayListObj;/*}}}*/

    //Crew Chiefs ArrayList/*{{{*/
    [Space(5)]
    [Header("Crew Chiefs ArrayList")]
    [SerializeField]
    GameObject _crewChiefsArrayListObj;/*}}}*/

    //Manufacturers ArrayList/*{{{*/
    [Space(5)]
    [Header("Manufacturers ArrayList")]
    [SerializeField]
    GameObject _manufacturersArrayListObj;/*}}}*/

    //Teams ArrayList/*{{{*/
    [Space(5)]
    [Header("Teams ArrayList")]
    [SerializeField]
    GameObject _teamsArrayListObj;/*}}}*/
    //}}}
    //!VARIABLES/*}}}*/

    //PROPERTIES/*{{{*/
    public static ResetPrefabManager INSTANCE { get { return _INSTANCE; } }//Instance of this manager
    //!PROPERTIES/*}}}*/

    //INITIALIZATION/*{{{*/
    void Awake ()
    {
        if (_INSTANCE == null)
        {
            _INSTANCE = this;
        }
        else
        {
            // Throwing here ends Awake for the duplicate before any proxies are cached on it.
            throw new System.Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
        }

        // Each serialized object must carry a PlayMakerArrayListProxy; otherwise the proxy is null
        // and the reset fails on its first use.
        _ridersPMArrayListProxy = _ridersArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _crewChiefsPMArrayListProxy = _crewChiefsArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _manufacturersPMArrayListProxy = _manufacturersArrayListObj.GetComponent<PlayMakerArrayListProxy>();
        _teamsPMArrayListProxy = _teamsArrayListObj.GetComponent<PlayMakerArrayListProxy>();
    }/*}}}*/

    //RESET PREFAB METHODS/*{{{*/
    public void ClickResetPrefabButton()
    {
        // The lists are read from the proxies on every click rather than once in Awake, so any
        // elements added or removed since Awake are included.
        _ridersList = _ridersPMArrayListProxy._arrayList;
        _crewChiefsList = _crewChiefsPMArrayListProxy._arrayList;
        _manufacturersList = _manufacturersPMArrayListProxy._arrayList;
        _teamsList = _teamsPMArrayListProxy._arrayList;

        //Riders/*{{{*/
        for(int i = 0; i < _ridersList.Count; i++)
        {
            // Every element must be a GameObject carrying RiderData. An element of another type
            // makes the cast throw, and a missing component fails at the first field access.
            _riderGO = (GameObject) _ridersList[i];
            //Monthly Wage
            _riderGO.GetComponent<RiderData>().Information.MonthlyWage = _riderGO.GetComponent<RiderData>().Information.BaseMonthlyWage;
            //Characteristics
            _riderGO.GetComponent<RiderData>().Characteristics.CornerEntry = _riderGO.GetComponent<RiderData>().Characteristics.BaseCornerEntry;
            _riderGO.GetComponent<RiderData>().Characteristics.CornerExit = _riderGO.GetComponent<RiderData>().Characteristics.BaseCornerExit;
            _riderGO.GetComponent<RiderData>().Characteristics.TopSpeed = _riderGO.GetComponent<RiderData>().Characteristics.BaseTopSpeed;
            //Current Championship Points
            _riderGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt = 0;
            //Start Tire Choice
            _riderGO.GetComponent<RiderData>().startTireChoice = 1; //Soft Tire used by default
            //Best Qualifying Time
            _riderGO.GetComponent<RiderData>().BestQualifyingTime = 0;
            //Best Free Practice Time
            _riderGO.GetComponent<RiderData>().BestFreePracticeTime = 0;
            //Order in Starting Grid
            _riderGO.GetComponent<RiderData>().OrderInStartingGrid = 0;
            // Race time and completed laps keep their values until RaceResultsAlreadyDisplayed is
            // true; only then are they cleared along with the rest.
            if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceResultsAlreadyDisplayed == true)
            {
                //Race time to 0.0f
                _riderGO.GetComponent<RiderData>().raceTime = 0;
                //Number of laps finished to 0.
                _riderGO.GetComponent<RiderData>().NumberOfLapsFinished = 0;
            }

            //Contract Status/*{{{*/
            if(!_riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam)
            {
                // Riders hired by another team keep their current Available value, and all others
                // become available again.
                _riderGO.GetComponent<RiderData>().ContractStatus.Available = true;
            }/*}}}*/
        }/*}}}*/

        //Crew Chiefs/*{{{*/
        for(int i = 0; i < _crewChiefsList.Count; i++)
        {
            // Crew chiefs get the same wage, characteristic and contract reset as riders, but no
            // points or session data are cleared for them.
            _crewChiefGO = (GameObject) _crewChiefsList[i];
            //Monthly Wage
            _crewChiefGO.GetComponent<CrewChiefData>().Information.MonthlyWage = _crewChiefGO.GetComponent<CrewChiefData>().Information.BaseMonthlyWage;
            //Characteristics
            _crewChiefGO.GetComponent<CrewChiefData>().Characteristics.CornerEntry = _crewChiefGO.GetComponent<CrewChiefData>().Characteristics.BaseCornerEntry;
            _crewChiefGO.GetComponent<CrewChiefData>().Characteristics.CornerExit = _crewChiefGO.GetComponent<CrewChiefData>().Characteristics.BaseCornerExit;
            _crewChiefGO.GetComponent<CrewChiefData>().Characteristics.TopSpeed = _crewChiefGO.GetComponent<CrewChiefData>().Characteristics.BaseTopSpeed;

            //Contract Status/*{{{*/
            if(!_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.HiredInOtherTeam)
            {
                _crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
            }/*}}}*/
        }/*}}}*/

        //Manufacturers/*{{{*/
        for(int i = 0; i < _manufacturersList.Count; i++)
        {
            // Manufacturer objects carry BikeData, and only their three characteristics and their
            // championship points are reset.
            _manufacturerGO = (GameObject) _manufacturersList[i];
            //Characteristics
            _manufacturerGO.GetComponent<BikeData>().Characteristics.CornerEntry = _manufacturerGO.GetComponent<BikeData>().Characteristics.BaseCornerEntry;
            _manufacturerGO.GetComponent<BikeData>().Characteristics.CornerExit = _manufacturerGO.GetComponent<BikeData>().Characteristics.BaseCornerExit;
            _manufacturerGO.GetComponent<BikeData>().Characteristics.TopSpeed = _manufacturerGO.GetComponent<BikeData>().Characteristics.BaseTopSpeed;
            //Current Championship Points
            _manufacturerGO.GetComponent<BikeData>().Statistics.CurrentChampionshipPointsInt = 0;
        }/*}}}*/

        //Teams/*{{{*/
        for(int i = 0; i < _teamsList.Count; i++)
        {
            // Each team loses its championship points and has its ahead pit box flag cleared.
            // TeamData is fully qualified because it comes from the Data namespace, which is not
            // imported here.
            _teamGO = (GameObject) _teamsList[i];
            //Current Championship Points
            _teamGO.GetComponent<TaldeNix.GALMELIA.Data.TeamData>().Statistics.CurrentChampionshipPointsInt = 0;
            //Ahead Pit Box Taken
            _teamGO.GetComponent<TaldeNix.GALMELIA.Data.TeamData>().aheadPitBoxTaken = false;
        }/*}}}*/
    }/*}}}*/
    //!RESET PREFAB METHODS/*}}}*/
}
