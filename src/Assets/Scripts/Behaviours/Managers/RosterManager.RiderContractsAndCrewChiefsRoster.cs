/*
 * Handles rider contract availability and the crew chief hiring roster. Both are split into four
 * tiers, chosen by comparing the player's fame points against GameGmanager's Tier2, Tier3 and
 * Tier4 values in that order. Rider availability is written to each RiderData component and to the
 * save data through ChangeContractStatus, and checkForWarningPopUp uses it either to refill an
 * empty tier pool or to warn when no seat is open. InitCrewChiefsRoster fills the on-screen crew
 * chief slots from the current tier list, stores how many are visible in
 * _numberOfCrewChiefsInRoster and selects the first entry. RemoveCrewChiefFromRoster depends on
 * that count and on the selected crew chief, so it should follow a roster build. Slot visibility
 * is driven by numbered events, starting at 1, sent to _UIUpdateManagerFsm.
 */
using System.Collections.Generic;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers;
using UnityEngine;
using HutongGames.PlayMaker;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public partial class RosterManager : MonoBehaviour
    {
        #region RIDER ROSTER MANAGEMENT
                
        /// <summary>
        /// Reset all avalaible riders.
        /// </summary>
        /// <param name="avoidUserRiders">Don't reset the hired riders.</param>
        public void resetRiderContractStatus(bool avoidUserRiders)
        {
            // Walks every rider in the save data list. Throughout this file RiderID minus one is
            // used as that rider's index into this same list, so IDs are treated as 1-based
            // positions in list order.
            for(int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.RidersArrayList.Count; i++)
            {
                GameObject currentRider = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[i];
                
                // Riders flagged as hired by another team are skipped whatever avoidUserRiders is,
                // so their contract status is left exactly as it was.
                if(!currentRider.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam)
                {
                    // With avoidUserRiders false, every rider not hired elsewhere is made
                    // available, including any rider currently sitting in one of the player's
                    // seats.
                    if(!avoidUserRiders)
                    {
                        // The flag is set on the live component and the following call writes the
                        // same change into the save data at index RiderID - 1. Every branch below
                        // updates both together.
                        currentRider.GetComponent<RiderData>().ContractStatus.Available = true;
                        MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, currentRider.GetComponent<RiderData>().Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                    }
                    
                    else
                    {
                        // With only one team, the single player seat is Team1 Rider1. The rider
                        // whose name equals that rider's name is left as is, and every other rider
                        // becomes available.
                        if(!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                        {
                            if(currentRider.GetComponent<RiderData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Information.Name)
                            {                                
                                currentRider.GetComponent<RiderData>().ContractStatus.Available = true;
                                MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, currentRider.GetComponent<RiderData>().Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                            }
                        }
                        
                        else
                        {
                            // With two teams, which riders are protected depends on which of the
                            // two seats, Team1 Rider1 and Team2 Rider2, are filled.
                            if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                            {
                                // Both seats filled: a rider is freed only if its name differs
                                // from both hired riders' names. Matching is by Name, not RiderID,
                                // so any rider sharing a name with a hired one is also kept.
                                if(currentRider.GetComponent<RiderData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Information.Name && currentRider.GetComponent<RiderData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Information.Name)
                                {
                                    currentRider.GetComponent<RiderData>().ContractStatus.Available = true;
                                    MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, currentRider.GetComponent<RiderData>().Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                                }
                            }
                            
                            else if(!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                            {
                                // Neither seat filled: no hired rider needs protecting, so this
                                // behaves like the avoidUserRiders false path and frees everyone
                                // not hired elsewhere.
                                currentRider.GetComponent<RiderData>().ContractStatus.Available = true;
                                MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, currentRider.GetComponent<RiderData>().Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                            }
                            
                            else
                            {
                                // Exactly one seat filled: only the rider in that seat is kept,
                                // matched by name against Team1 Rider1 or Team2 Rider2.
                                if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                                {
                                    if(currentRider.GetComponent<RiderData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Information.Name)
                                    {                                
                                        currentRider.GetComponent<RiderData>().ContractStatus.Available = true;
                                        MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, currentRider.GetComponent<RiderData>().Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                                    }
                                }
                                
                                else
                                {
                                    // Reaching this branch means Rider2Hired is true and
                                    // Rider1Hired false, since the both and neither cases were
                                    // handled above.
                                    if(currentRider.GetComponent<RiderData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Information.Name)
                                    {
                                        currentRider.GetComponent<RiderData>().ContractStatus.Available = true;
                                        MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, currentRider.GetComponent<RiderData>().Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
                
        /// <summary>
        /// Checks whether the rider pool for the player's fame tier is empty and, if so, either
        /// refills it or warns. Example: fame below Tier2Value checks the tier 1 list, and fame at
        /// or above Tier4Value reaches the final else and checks tier 4. A non-empty pool makes the
        /// call do nothing. An empty pool with every seat filled sends the warning pop-up event and
        /// hides the rider views; otherwise contracts are reset and InitRidersRoster(true) is
        /// called.
        /// </summary>
        public void checkForWarningPopUp()
        {
            // The else-if chain tests the thresholds in ascending order, so each band starts where
            // the previous one ended.
            if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {
                // Only an empty tier 1 pool leads to any action in this band.
                if(_tier1RidersList.Count == 0)
                {
                    if(!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        // One team only: if its single seat is filled, the pool is not refilled.
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            // Sends the warning event and hides both the rider overview and the
                            // rider root object, so no stale rider stays on screen behind the
                            // pop-up.
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else
                        {
                            // Seat empty: every rider not hired elsewhere is made available. The
                            // availability flags are updated before InitRidersRoster runs.
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                    }
                    
                    else
                    {
                        // Two teams with both seats filled takes the same warning path as a filled
                        // single seat.
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else if(!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            // Neither seat filled: full reset, since no hired rider needs
                            // protecting.
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                        
                        else
                        {
                            // Exactly one seat filled: avoidUserRiders true keeps the player's
                            // hired rider as is while the others are freed.
                            resetRiderContractStatus(true);
                            InitRidersRoster(true);
                        }
                    }
                }
            }
            
            else if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                // Tier 2 band, fame from Tier2Value up to below Tier3Value. It applies the same
                // decision tree as tier 1 to _tier2RidersList.
                if(_tier2RidersList.Count == 0)
                {
                  if(!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            // Same warning and hide sequence as in the tier 1 band.
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else
                        {
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                    }else
                    {
                        // Two teams: the warning, the full reset or the partial reset, chosen by
                        // how many seats are filled.
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else if(!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                        
                        else
                        {
                            resetRiderContractStatus(true);
                            InitRidersRoster(true);
                        }
                    }
                }
            }
            else if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                // Tier 3 band, fame from Tier3Value up to below Tier4Value. It applies the same
                // decision tree to _tier3RidersList.
                if(_tier3RidersList.Count == 0)
                {
                    if(!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else
                        {
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                    }
                    
                    else
                    {
                        // Two teams: both filled warns, none filled frees all, and one filled
                        // protects that seat's rider.
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else if(!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                        
                        else
                        {
                            resetRiderContractStatus(true);
                            InitRidersRoster(true);
                        }
                    }
                }
            }
            
            else
            {
                // Fame at or above Tier4Value: the same decision tree on _tier4RidersList, with no
                // upper bound.
                if(_tier4RidersList.Count == 0)
                {
                    if(!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else
                        {
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                    }
                    
                    else
                    {
                        // Two teams: seat checks identical to the lower tiers.
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            _UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
                            _riderRosterController.HideRiderOverviewGameObject();
                            _riderRosterController.HideRiderRootGameObject();
                        }
                        
                        else if(!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                            InitRidersRoster(true);
                        }
                        
                        else
                        {
                            resetRiderContractStatus(true);
                            InitRidersRoster(true);
                        }
                    }
                }
            }
        }
                
        /// <summary>
        /// Records the rider currently in the given seat as fired. The value 1 means Team1 Rider1,
        /// and any other value falls through to Team2 Rider2. The RiderID is read from the team
        /// data at call time, so call this while the fired rider still occupies the seat. The
        /// stored RiderData is the component on the save data list's GameObject at RiderID - 1.
        /// </summary>
        public void AddRiderToFiredRidersList(int riderNumber)
        {
            if(riderNumber == 1)
            {
                _firedRidersList.Add(((GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Information.RiderID - 1]).GetComponent<RiderData>());
            }
            
            else
            {
                // Any riderNumber other than 1, including 0 or 3, ends up here and reads Team2
                // Rider2.
                _firedRidersList.Add(((GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Information.RiderID - 1]).GetComponent<RiderData>());
            }
        } 
        
        /// <summary>
        /// Empties the list that AddRiderToFiredRidersList appends to, so later additions start
        /// from an empty list.
        /// </summary>
        public void ClearFiredRidersList()
        {
            _firedRidersList.Clear();
        }
        
        #endregion
        
        #region CREWCHIEF ROSTER MANAGEMENT
        
        /// <summary>
        /// Builds the crew chief roster for the player's fame tier. A random slot count is drawn,
        /// and the first that many tier entries fill the slots. Unused slots up to
        /// RosterfeedRandomMax are hidden, and the first entry becomes the selected crew chief with
        /// its overview, contract offer views and model.
        /// </summary>
        public void InitCrewChiefsRoster(bool setTierList)
        {
            // Unity's integer Random.Range excludes its upper bound, hence the + 1. The result
            // lies between RosterfeedRandomMin and RosterfeedRandomMax inclusive: Min 3 and Max 5
            // give 3, 4 or 5.
            int rosterNumber = UnityEngine.Random.Range(GameGmanager.RosterfeedRandomMin, GameGmanager.RosterfeedRandomMax + 1);
            string eventName = string.Empty;
            
            // When true, setTiersCrewChiefsList runs before any list is read. With false, the tier
            // lists are used as they stand, including entries already removed by
            // RemoveCrewChiefFromRoster.
            if(setTierList)
            {
                setTiersCrewChiefsList();
            }
            
            // Both crew chief views are shown before the tier is known, so they are visible even
            // when the chosen list is empty.
            _crewChiefRosterController.ShowCrewChiefOverviewGameObject();
            _crewChiefRosterController.ShowCrewChiefRootGameObject();
            
            // Holds the crew chief's GameObject from the save data list. Its CrewChiefGraphics
            // component supplies the portrait and the flag.
            GameObject tempCrewChiefGO;
            
            // Same tier choice as for riders: below Tier2Value is tier 1, below Tier3Value tier 2,
            // below Tier4Value tier 3, and anything higher tier 4.
            if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {
                // Fills slots for the first min(count, rosterNumber) entries. The controller gets
                // the 0-based index i, but the toggle events are numbered from 1. Example:
                // rosterNumber 4 with 6 entries shows toggles 1 to 4, and entries at index 4 and 5
                // are skipped.
                for(int i = 0; i < _tier1CrewChiefsList.Count; i++)
                {
                    if(i < rosterNumber)
                    {
                        _crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier1CrewChiefsList[i]);
                        
                        eventName = "ShowToggleCrewChief" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }
                
                // The visible count is the smaller of the list size and rosterNumber.
                // RemoveCrewChiefFromRoster later treats it as the number of the last shown
                // toggle.
                if(_tier1CrewChiefsList.Count < rosterNumber)
                {
                    _numberOfCrewChiefsInRoster = _tier1CrewChiefsList.Count;
                }
                
                else
                {
                    _numberOfCrewChiefsInRoster = rosterNumber;
                }
                
                // Hides every toggle after the visible ones, up to and including
                // RosterfeedRandomMax. Example: 2 entries with Max 5 hides toggles 3, 4 and 5. A
                // count equal to Max hides nothing, and an empty list hides toggles 1 to Max.
                for(int j = _numberOfCrewChiefsInRoster + 1; j < GameGmanager.RosterfeedRandomMax + 1; j++)
                {
                    eventName = "HideToggleCrewChief" + j;
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }
                
                // With an empty list no crew chief is selected, and the Value fields and
                // _currentCrewChiefModel keep whatever they held before this call.
                if(_numberOfCrewChiefsInRoster > 0)
                {
                    // CrewChiefID - 1 indexes the save data list, so crew chief IDs are treated as
                    // 1-based positions in it, as rider IDs are.
                    tempCrewChiefGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier1CrewChiefsList[0].Information.CrewChiefID - 1];
                    
                    _crewChiefRosterController.UpdateCrewChiefOverview(_tier1CrewChiefsList[0], tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait, tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
                    _crewChiefRosterController.UpdateContractOfferViews(_tier1CrewChiefsList[0]);
                    
                    // Stores the selected crew chief's GameObject and its monthly wage, both as an
                    // int and as its ToString text. RemoveCrewChiefFromRoster reads this
                    // GameObject to decide which entry to drop.
                    _currentlySelectedCrewChiefGO.Value = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier1CrewChiefsList[0].Information.CrewChiefID - 1];
                    _currentlySelectedCrewChiefMonthlyWageInt.Value = _tier1CrewChiefsList[0].Information.MonthlyWage;
                    _currentlySelectedCrewChiefMonthlyWageString.Value = _tier1CrewChiefsList[0].Information.MonthlyWage.ToString();
                    // Spawns the model prefab as a child of CrewChiefRootGO at that object's
                    // position and rotation, and keeps the new instance in _currentCrewChiefModel.
                    _currentCrewChiefModel = Instantiate(_tier1CrewChiefsList[0].Information.ModelPrefab, _crewChiefRosterController.CrewChiefRootGO.transform.position, _crewChiefRosterController.CrewChiefRootGO.transform.rotation, _crewChiefRosterController.CrewChiefRootGO.transform);
                }
            }
            
            else if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                // Tier 2 band: the same slot filling, hiding and first-entry selection, applied to
                // _tier2CrewChiefsList.
                for(int i = 0; i < _tier2CrewChiefsList.Count; i++)
                {
                    if(i < rosterNumber)
                    {
                        _crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier2CrewChiefsList[i]);
                        
                        eventName = "ShowToggleCrewChief" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }
                
                if(_tier2CrewChiefsList.Count < rosterNumber)
                {
                    _numberOfCrewChiefsInRoster = _tier2CrewChiefsList.Count;
                }
                
                else
                {
                    _numberOfCrewChiefsInRoster = rosterNumber;
                }
                
                // Hides toggles past the visible tier 2 count, exactly as in tier 1.
                for(int j = _numberOfCrewChiefsInRoster + 1; j < GameGmanager.RosterfeedRandomMax + 1; j++)
                {
                    eventName = "HideToggleCrewChief" + j;
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }
                
                if(_numberOfCrewChiefsInRoster > 0)
                {
                    tempCrewChiefGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier2CrewChiefsList[0].Information.CrewChiefID - 1];
                    
                    _crewChiefRosterController.UpdateCrewChiefOverview(_tier2CrewChiefsList[0], tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait, tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
                    _crewChiefRosterController.UpdateContractOfferViews(_tier2CrewChiefsList[0]);
                    
                    _currentlySelectedCrewChiefGO.Value = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier2CrewChiefsList[0].Information.CrewChiefID - 1];
                    _currentlySelectedCrewChiefMonthlyWageInt.Value = _tier2CrewChiefsList[0].Information.MonthlyWage;
                    _currentlySelectedCrewChiefMonthlyWageString.Value = _tier2CrewChiefsList[0].Information.MonthlyWage.ToString();
                    _currentCrewChiefModel = Instantiate(_tier2CrewChiefsList[0].Information.ModelPrefab, _crewChiefRosterController.CrewChiefRootGO.transform.position, _crewChiefRosterController.CrewChiefRootGO.transform.rotation, _crewChiefRosterController.CrewChiefRootGO.transform);
                }
            }
            
            else if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                // Tier 3 band: the same steps applied to _tier3CrewChiefsList.
                for(int i = 0; i < _tier3CrewChiefsList.Count; i++)
                {
                    if(i < rosterNumber)
                    {
                        _crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier3CrewChiefsList[i]);
                        
                        eventName = "ShowToggleCrewChief" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }
                
                if(_tier3CrewChiefsList.Count < rosterNumber)
                {
                    _numberOfCrewChiefsInRoster = _tier3CrewChiefsList.Count;
                }
                
                else
                {
                    _numberOfCrewChiefsInRoster = rosterNumber;
                }
                
                // Hides toggles past the visible tier 3 count.
                for(int j = _numberOfCrewChiefsInRoster + 1; j < GameGmanager.RosterfeedRandomMax + 1; j++)
                {
                    eventName = "HideToggleCrewChief" + j;
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }
                
                if(_numberOfCrewChiefsInRoster > 0)
                {
                    tempCrewChiefGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier3CrewChiefsList[0].Information.CrewChiefID - 1];
                    
                    _crewChiefRosterController.UpdateCrewChiefOverview(_tier3CrewChiefsList[0], tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait, tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
                    _crewChiefRosterController.UpdateContractOfferViews(_tier3CrewChiefsList[0]);
                    
                    _currentlySelectedCrewChiefGO.Value = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier3CrewChiefsList[0].Information.CrewChiefID - 1];
                    _currentlySelectedCrewChiefMonthlyWageInt.Value = _tier3CrewChiefsList[0].Information.MonthlyWage;
                    _currentlySelectedCrewChiefMonthlyWageString.Value = _tier3CrewChiefsList[0].Information.MonthlyWage.ToString();
                    _currentCrewChiefModel = Instantiate(_tier3CrewChiefsList[0].Information.ModelPrefab, _crewChiefRosterController.CrewChiefRootGO.transform.position, _crewChiefRosterController.CrewChiefRootGO.transform.rotation, _crewChiefRosterController.CrewChiefRootGO.transform);
                }
            }
            
            else
            {
                // Fame at or above Tier4Value: the same steps on _tier4CrewChiefsList.
                for(int i = 0; i < _tier4CrewChiefsList.Count; i++)
                {
                    if(i < rosterNumber)
                    {
                        _crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier4CrewChiefsList[i]);
                        
                        eventName = "ShowToggleCrewChief" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }
                
                if(_tier4CrewChiefsList.Count < rosterNumber)
                {
                    _numberOfCrewChiefsInRoster = _tier4CrewChiefsList.Count;
                }
                
                else
                {
                    _numberOfCrewChiefsInRoster = rosterNumber;
                }
                
                // Hides toggles past the visible tier 4 count.
                for(int j = _numberOfCrewChiefsInRoster + 1; j < GameGmanager.RosterfeedRandomMax + 1; j++)
                {
                    eventName = "HideToggleCrewChief" + j;
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }
                
                if(_numberOfCrewChiefsInRoster > 0)
                {
                    tempCrewChiefGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier4CrewChiefsList[0].Information.CrewChiefID - 1];
                    
                    _crewChiefRosterController.UpdateCrewChiefOverview(_tier4CrewChiefsList[0], tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait, tempCrewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
                    _crewChiefRosterController.UpdateContractOfferViews(_tier4CrewChiefsList[0]);
                    
                    _currentlySelectedCrewChiefGO.Value = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier4CrewChiefsList[0].Information.CrewChiefID - 1];
                    _currentlySelectedCrewChiefMonthlyWageInt.Value = _tier4CrewChiefsList[0].Information.MonthlyWage;
                    _currentlySelectedCrewChiefMonthlyWageString.Value = _tier4CrewChiefsList[0].Information.MonthlyWage.ToString();
                    _currentCrewChiefModel = Instantiate(_tier4CrewChiefsList[0].Information.ModelPrefab, _crewChiefRosterController.CrewChiefRootGO.transform.position, _crewChiefRosterController.CrewChiefRootGO.transform.rotation, _crewChiefRosterController.CrewChiefRootGO.transform);
                }
            }
        }
        
        /// <summary>
        /// Drops the selected crew chief from the current tier list and shrinks the visible slot
        /// count by one. The list is chosen again from the current fame, so it is the one
        /// InitCrewChiefsRoster used only while fame stays in the same band. Slot names are not
        /// rewritten here.
        /// </summary>
        public void RemoveCrewChiefFromRoster()
        {
            string eventName = string.Empty;
            
            if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {
                // List.Remove looks for the CrewChiefData on the selected GameObject. If that
                // entry is not in this list, the list stays unchanged while the toggle below is
                // still hidden and the count still drops.
                _tier1CrewChiefsList.Remove(_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>());
                // The name is built from the count before the decrement. This hides the
                // highest-numbered visible toggle, not the removed crew chief's own slot. Example:
                // with 4 visible, toggle 4 is hidden and the count becomes 3.
                eventName = "HideToggleCrewChief" + _numberOfCrewChiefsInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfCrewChiefsInRoster--;
            }
            
            else if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                // Tier 2 band: the same removal, hide and decrement, in that order.
                _tier2CrewChiefsList.Remove(_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>());
                eventName = "HideToggleCrewChief" + _numberOfCrewChiefsInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfCrewChiefsInRoster--;
            }
            
            else if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                // Tier 3 band: same removal steps.
                _tier3CrewChiefsList.Remove(_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>());
                eventName = "HideToggleCrewChief" + _numberOfCrewChiefsInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfCrewChiefsInRoster--;
            }
            
            else
            {
                // Tier 4 band, fame at or above Tier4Value: same removal steps.
                _tier4CrewChiefsList.Remove(_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>());
                eventName = "HideToggleCrewChief" + _numberOfCrewChiefsInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfCrewChiefsInRoster--;
            }
        }
        
        #endregion
    }
}
