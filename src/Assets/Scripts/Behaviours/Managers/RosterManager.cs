/*
 * A partial MonoBehaviour that acts as a static singleton and drives the roster screen. Awake
 * claims the instance, finds the main and secondary sponsor array-list proxies by reference name,
 * and subscribes five rider toggles and five crew chief toggles to handlers that take a fixed
 * index. Start then caches the PlayMaker global variables for the current rider, crew chief and
 * bike selection. setTiersRidersList rebuilds four per-tier pools from saved riders who are
 * available and not hired by another team, drops fired riders, and shuffles each pool. If any tier
 * would end up empty, it clears the fired list and rebuilds the pools without that exclusion.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public partial class RosterManager : MonoBehaviour
    {
        private int _numberOfRidersInRoster;
        private int _numberOfCrewChiefsInRoster;
        
        #region Variables
        
        /// <summary>
        /// These FSM handles stay null until Start resolves them from PlayMaker globals, so
        /// anything that reads them before Start runs sees null.
        /// </summary>
        private FsmGameObject _currentlySelectedRiderGO;
        private FsmInt _currentlySelectedRiderMonthlyWageInt;
        private FsmString _currentlySelectedRiderMonthlyWageString;
        private FsmGameObject _currentlySelectedCrewChiefGO;
        private FsmInt _currentlySelectedCrewChiefMonthlyWageInt;
        private FsmString _currentlySelectedCrewChiefMonthlyWageString;
        private FsmGameObject _currentlySelectedBikeGO;
        
        /// <summary>
        /// Pools filled by setTiersRidersList. The shuffle assigns new List objects, so any outside
        /// reference taken before a rebuild points at the old, unshuffled list.
        /// </summary>
        private List<RiderData> _tier1RidersList = new List<RiderData>();
        private List<RiderData> _tier2RidersList = new List<RiderData>();
        private List<RiderData> _tier3RidersList = new List<RiderData>();
        private List<RiderData> _tier4RidersList = new List<RiderData>();
        /// <summary>
        /// Riders subtracted from the tier pools on each rebuild. It is emptied whenever that
        /// subtraction leaves any tier with no riders.
        /// </summary>
        private List<RiderData> _firedRidersList = new List<RiderData>();
        
        private List<CrewChiefData> _tier1CrewChiefsList = new List<CrewChiefData>();
        private List<CrewChiefData> _tier2CrewChiefsList = new List<CrewChiefData>();
        private List<CrewChiefData> _tier3CrewChiefsList = new List<CrewChiefData>();
        private List<CrewChiefData> _tier4CrewChiefsList = new List<CrewChiefData>();
        private List<CrewChiefData> _firedCrewChiefsList = new List<CrewChiefData>();

        private int _currentBikeIDSelected = 1;
        private FsmInt _bikeIDInt;
        
        /// <summary>
        /// Every PlayMakerArrayListProxy on the sponsor object, kept so Awake can pick out the main
        /// and secondary lists by reference name.
        /// </summary>
        private PlayMakerArrayListProxy[] _sponsorsPMArrayListProxy;
        private PlayMakerArrayListProxy _mainSponsorsPMArrayListProxy;
        private PlayMakerArrayListProxy _secondarySponsorsPMArrayListProxy;
        
        private UnityEngine.Object _currentRiderModel;
        private UnityEngine.Object _currentCrewChiefModel;
        private UnityEngine.Object _currentBikeModel;
        
        /// <summary>
        /// Set by the first RosterManager whose Awake runs. Later instances never replace it.
        /// </summary>
        private static RosterManager _INSTANCE;
        
        #endregion
        
        #region Public Variables
        

        [Header("FSM")]
        [SerializeField] private PlayMakerFSM _UIUpdateManagerFsm;
        
        [Space(10)]
        [Header("Riders Roster")]
        [Space(5)]
        [Header("Rider Toggles")]
        [SerializeField] private Toggle _rider1Toggle;
        [SerializeField] private Toggle _rider2Toggle;
        [SerializeField] private Toggle _rider3Toggle;
        [SerializeField] private Toggle _rider4Toggle;
        [SerializeField] private Toggle _rider5Toggle;
        
        [Space(5)]
        [SerializeField] private Managers.RosterControllers.RiderRosterController _riderRosterController;
        
        [Space(10)]
        [Header("Crew Chiefs Roster")]
        [Space(5)]
        [Header("Crew Chiefs Toggles")]
        [SerializeField] private Toggle _crewChief1Toggle;
        [SerializeField] private Toggle _crewChief2Toggle;
        [SerializeField] private Toggle _crewChief3Toggle;
        [SerializeField] private Toggle _crewChief4Toggle;
        [SerializeField] private Toggle _crewChief5Toggle;
        
        [Space(5)]
        [SerializeField] private Managers.RosterControllers.CrewChiefRosterController _crewChiefRosterController;
        
        [Space(10)]
        [Header("Sponsor Roster")]
        [SerializeField] private GameObject _sponsorControllerObj;
        
        [Space(5)]
        [SerializeField] private Managers.RosterControllers.SponsorRosterController _sponsorRosterController;

        [Space(10)] 
        [SerializeField] private Managers.RosterControllers.BikeRosterController _bikeRosterController;
        #endregion

        #region Getters / Setters Zone
        public static RosterManager INSTANCE => _INSTANCE;

        #endregion

        #region Private Methods
        private void Awake()
        {
            // Only the first instance becomes INSTANCE and initialises the sponsor controller.
            // Every instance, including later ones, still runs the proxy lookup and toggle wiring
            // below.
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
                _sponsorRosterController.Init();
            }
            
            // If no proxy carries one of the two names, that field stays null. If several carry
            // the same name, the loop keeps the last match.
            _sponsorsPMArrayListProxy = _sponsorControllerObj.GetComponents<PlayMakerArrayListProxy>();
            for (int i = 0; i < _sponsorsPMArrayListProxy.Length; i++)
            {
                if (_sponsorsPMArrayListProxy[i].referenceName == "MainSponsorsList")
                {
                    _mainSponsorsPMArrayListProxy = _sponsorsPMArrayListProxy[i];
                }
                else if (_sponsorsPMArrayListProxy[i].referenceName == "SecondarySponsorsList")
                {
                    _secondarySponsorsPMArrayListProxy = _sponsorsPMArrayListProxy[i];
                }
            }
            
            // The listener ignores the bool it receives and passes only a fixed slot number (1 to
            // 5) and the toggle itself. A Unity Toggle has already updated isOn by the time
            // onValueChanged fires, so the new state can be read from the toggle.
            _rider1Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeRiderToggleValue(1, _rider1Toggle);
            });
            _rider2Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeRiderToggleValue(2, _rider2Toggle);
            });
            _rider3Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeRiderToggleValue(3, _rider3Toggle);
            });
            _rider4Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeRiderToggleValue(4, _rider4Toggle);
            });
            _rider5Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeRiderToggleValue(5, _rider5Toggle);
            });
            
            // Crew chief toggles are wired the same way, each bound to its own slot number from 1
            // to 5.
            _crewChief1Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeCrewChiefToggleValue(1, _crewChief1Toggle);
            });
            _crewChief2Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeCrewChiefToggleValue(2, _crewChief2Toggle);
            });
            _crewChief3Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeCrewChiefToggleValue(3, _crewChief3Toggle);
            });
            _crewChief4Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeCrewChiefToggleValue(4, _crewChief4Toggle);
            });
            _crewChief5Toggle.onValueChanged.AddListener(delegate(bool a)
            {
                changeCrewChiefToggleValue(5, _crewChief5Toggle);
            });
        }
        
        /// <summary>
        /// Start runs after every Awake in the scene. The globals are looked up by exact name, so a
        /// renamed PlayMaker variable breaks the lookup here.
        /// </summary>
        private void Start()
        {
            _currentlySelectedRiderGO = FsmVariables.GlobalVariables.GetFsmGameObject("CurrentlySelectedRiderGO");
            _currentlySelectedRiderMonthlyWageInt = FsmVariables.GlobalVariables.GetFsmInt("CurrentlySelectedRiderMonthlyWageInt");
            _currentlySelectedRiderMonthlyWageString = FsmVariables.GlobalVariables.GetFsmString("CurrentlySelectedRiderMonthlyWageString");
            
            _currentlySelectedCrewChiefGO = FsmVariables.GlobalVariables.GetFsmGameObject("CurrentlySelectedCrewChiefGO");
            _currentlySelectedCrewChiefMonthlyWageInt = FsmVariables.GlobalVariables.GetFsmInt("CurrentlySelectedCrewChiefMonthlyWageInt");
            _currentlySelectedCrewChiefMonthlyWageString = FsmVariables.GlobalVariables.GetFsmString("CurrentlySelectedCrewChiefMonthlyWageString");
            
            _currentlySelectedBikeGO = FsmVariables.GlobalVariables.GetFsmGameObject("CurrentlySelectedBikeGO");
            _bikeIDInt = FsmVariables.GlobalVariables.GetFsmInt("BikeIDInt");
        }

        /// <summary>
        /// Set up A LIST OF RIDERS ARE NOT ON OTHER TEAMS
        /// </summary>
        private void setTiersRidersList()
        {
            // Clearing first stops repeated calls from piling the same riders up in a pool.
            _tier1RidersList.Clear();
            _tier2RidersList.Clear();
            _tier3RidersList.Clear();
            _tier4RidersList.Clear();
            
            for (int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.RidersArrayList.Count; i++)
            {
                // The save list holds plain objects. An element that is not a GameObject makes
                // this cast throw InvalidCastException.
                var riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[i];
                // A rider qualifies only when both conditions hold. For example, a rider who is
                // Available but has HiredInOtherTeam set is skipped.
                if (!riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam && riderGO.GetComponent<RiderData>().ContractStatus.Available)
                {
                    // A tier value other than Tier1 to Tier4 matches no case, so that rider goes
                    // into no pool.
                    switch (riderGO.GetComponent<RiderData>().Information.Tier)
                    {
                        case Tiers.Tier1:
                            _tier1RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                        case Tiers.Tier2:
                            _tier2RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                        case Tiers.Tier3:
                            _tier3RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                        case Tiers.Tier4:
                            _tier4RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                    }
                }
            }

            // Fired riders are removed after the pools are built. List.Remove drops one matching
            // entry and does nothing if the rider was never added.
            foreach (var firedRiderData in _firedRidersList)
            {
                switch (firedRiderData.Information.Tier)
                {
                    case Tiers.Tier1:
                        _tier1RidersList.Remove(firedRiderData);
                        break;
                    case Tiers.Tier2:
                        _tier2RidersList.Remove(firedRiderData);
                        break;
                    case Tiers.Tier3:
                        _tier3RidersList.Remove(firedRiderData);
                        break;
                    case Tiers.Tier4:
                        _tier4RidersList.Remove(firedRiderData);
                        break;
                }
            }

            // The check runs after fired riders are removed. For example, if Tier3 has two
            // eligible riders and both are in the fired list, Tier3's count is 0 and this branch
            // runs. The rebuild does not call back into this method, so a tier with no eligible
            // riders in the save data still ends up empty.
            if (_tier1RidersList.Count == 0 || _tier2RidersList.Count == 0 || _tier3RidersList.Count == 0 || _tier4RidersList.Count == 0)
            {
                // Because the fired list is emptied here, the next call to setTiersRidersList also
                // starts with no exclusions.
                _firedRidersList.Clear();
                setTiersRidersListAfterClearingFiredRidersList();
            }
            else
            {
                // Ordering by a fresh random key per element shuffles each pool. The time-seeded
                // Random gives a different order on each call.
                System.Random randValue = new System.Random();
                _tier1RidersList = _tier1RidersList.OrderBy(x => randValue.Next()).ToList();
                _tier2RidersList = _tier2RidersList.OrderBy(x => randValue.Next()).ToList();
                _tier3RidersList = _tier3RidersList.OrderBy(x => randValue.Next()).ToList();
                _tier4RidersList = _tier4RidersList.OrderBy(x => randValue.Next()).ToList();
            }
        }

        /// <summary>
        /// Fallback rebuild: it applies the same availability and team filter as
        /// setTiersRidersList, but skips the fired-rider exclusion and always shuffles.
        /// </summary>
        private void setTiersRidersListAfterClearingFiredRidersList()
        {
            // The pools still hold the partial results of the first pass, so they are cleared
            // before refilling.
            _tier1RidersList.Clear();
            _tier2RidersList.Clear();
            _tier3RidersList.Clear();
            _tier4RidersList.Clear();
            
            for (int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.RidersArrayList.Count; i++)
            {
                var riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[i];
                if (!riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam && riderGO.GetComponent<RiderData>().ContractStatus.Available)
                {
                    switch (riderGO.GetComponent<RiderData>().Information.Tier)
                    {
                        case Tiers.Tier1:
                            _tier1RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                        case Tiers.Tier2:
                            _tier2RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                        case Tiers.Tier3:
                            _tier3RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                        case Tiers.Tier4:
                            _tier4RidersList.Add(riderGO.GetComponent<RiderData>());
                            break;
                    }
                }
            }
            
            // Each pool is shuffled here just as in the normal path, so callers get random order
            // whichever path built the pools.
            System.Random randValue = new System.Random();
            _tier1RidersList = _tier1RidersList.OrderBy(x => randValue.Next()).ToList();
            _tier2RidersList = _tier2RidersList.OrderBy(x => randValue.Next()).ToList();
            _tier3RidersList = _tier3RidersList.OrderBy(x => randValue.Next()).ToList();
            _tier4RidersList = _tier4RidersList.OrderBy(x => randValue.Next()).ToList();
        }
        #endregion
    }
}
