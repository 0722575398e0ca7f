/*
 * Fills the rider recruitment roster from one of four tier lists, picked by comparing the player's
 * fame points with the Tier2Value, Tier3Value and Tier4Value thresholds. InitRidersRoster writes
 * up to a random number of rider names into numbered list slots and shows or hides their toggles
 * by sending PlayMaker events to the UI FSM. It then displays the first rider's overview, contract
 * offer and 3D model, and stores that rider in FSM variables. RemoveRiderFromRoster takes the
 * selected rider out of the active tier list, and ResetViewsAfterRiderRemoved, called after it,
 * either lays out the remaining riders again or rebuilds the roster. All of these share
 * _numberOfRidersInRoster, _currentRiderModel and the currently-selected-rider FSM variables. The
 * two negotiation methods write a new wage or contract status both to the rider's RiderData and to
 * the save data, at index RiderID - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public partial class RosterManager : MonoBehaviour
    {
        /// <summary>
        /// Puts the five crew chief toggles back to their default, with only the first one on.
        /// Setting isOn through the Unity Toggle property raises onValueChanged whenever the value
        /// actually changes, so any listeners on these toggles run during this reset.
        /// </summary>
        private void resetCrewChiefToggleState()
        {
            _crewChief1Toggle.isOn = true;
            _crewChief2Toggle.isOn = false;
            _crewChief3Toggle.isOn = false;
            _crewChief4Toggle.isOn = false;
            _crewChief5Toggle.isOn = false;
        }


        /*** Init Methods ***/
        public void InitRidersRoster(bool setTierList)
        {
            //Random a number
            int numberOfDisplayedRiders = Random.Range(
                GameGmanager.RosterfeedRandomMin
                , GameGmanager.RosterfeedRandomMax + 1);

            // numberOfDisplayedRiders above is inclusive at both ends because the int overload of
            // Random.Range excludes its upper bound, hence the + 1. With RosterfeedRandomMin 3 and
            // RosterfeedRandomMax 5, the result is 3, 4 or 5. eventName is reused for every Show
            // and Hide event sent below.
            string eventName = string.Empty;

            // Passing true rebuilds the four tier lists through setTiersRidersList. Passing false
            // keeps the lists as they are, which lets ResetViewsAfterRiderRemoved refill the
            // roster from the riders still left after earlier removals.
            if (setTierList)
            {
                setTiersRidersList();
            }

            // The overview panel and the model root are made visible before they are filled.
            // RiderRootGO is later used as the parent and the spawn pose for the rider model.
            _riderRosterController.ShowRiderOverviewGameObject();
            _riderRosterController.ShowRiderRootGameObject();

            // The same threshold chain appears in every method here: fame below Tier2Value uses
            // tier 1, below Tier3Value uses tier 2, below Tier4Value uses tier 3, and anything
            // else uses tier 4. Say Tier2Value is 100 and Tier3Value is 300: a fame of 150 reads
            // _tier2RidersList.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {
                //Fetch Roster Riders List 
                for (int i = 0; i < _tier1RidersList.Count; i++)
                {
                    // The loop walks the whole tier list but fills only the first
                    // numberOfDisplayedRiders entries. The list index is 0-based while the toggle
                    // number is 1-based, so list entry 0 goes to toggle 1.
                    if (i < numberOfDisplayedRiders)
                    {
                        //Init Roster Rider List
                        _riderRosterController.UpdateRidersListNames(i, _tier1RidersList[i]);

                        //Show Roster Toggle
                        eventName = "ShowToggleRider" + (i + 1);
                        // These event names are built by string concatenation, so they must match
                        // events defined in the UI FSM exactly, for example ShowToggleRider1 up to
                        // ShowToggleRider followed by RosterfeedRandomMax.
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }

                //Compare Tier List Count to Random number & set number of riders in roster
                if (_tier1RidersList.Count < numberOfDisplayedRiders)
                {
                    // The roster size is the smaller of the tier list count and the random number.
                    // A list of 2 riders with a random draw of 4 gives 2, and a list of 7 with a
                    // draw of 4 gives 4.
                    _numberOfRidersInRoster = _tier1RidersList.Count;
                }
                else
                {
                    _numberOfRidersInRoster = numberOfDisplayedRiders;
                }

                //Hide availables Game Objects in Roster
                for (int i = _numberOfRidersInRoster + 1; i < GameGmanager.RosterfeedRandomMax + 1; i++)
                {
                    //Hide Roster Toggle
                    eventName = "HideToggleRider" + i;
                    // This hides every toggle numbered from roster size + 1 up to
                    // RosterfeedRandomMax inclusive. With a maximum of 5 and 3 riders, toggles 4
                    // and 5 are hidden. With 0 riders, toggles 1 to 5 are hidden, so no slot stays
                    // visible.
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }

                // An empty tier list skips the rest of this branch. In that case no overview,
                // model or FSM selection is set, and whatever they held before stays in place.
                if (_numberOfRidersInRoster > 0)
                {
                    // RidersArrayList is indexed by RiderID - 1, so rider IDs start at 1 and each
                    // rider's position in the save-data array must match its ID. The entry is cast
                    // to GameObject because the list stores untyped objects.
                    GameObject go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[0].Information.RiderID - 1];

                    //Update Riders UI 
                    _riderRosterController.UpdateRiderOverview(_tier1RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    // The contract offer views are filled from the same first rider, so the offer
                    // shown always belongs to the rider shown in the overview.
                    _riderRosterController.UpdateContractOfferViews(_tier1RidersList[0]);

                    //Update FSM currentlyselectedrider GameObject
                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[
                            _tier1RidersList[0].Information.RiderID - 1];

                    // The wage is stored in both an int FSM variable and a string FSM variable, so
                    // FSM states can use it either for arithmetic or for display.
                    _currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[0].Information.MonthlyWage.ToString();

                    // The model is spawned as a child of RiderRootGO at that object's world
                    // position and rotation. This method does not destroy an earlier model, so
                    // callers destroy the old _currentRiderModel first, as
                    // ResetViewsAfterRiderRemoved does before every re-init.
                    _currentRiderModel = Instantiate(
                        _tier1RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                //Fetch Roster Riders List 
                for (int i = 0; i < _tier2RidersList.Count; i++)
                {
                    // This follows the same steps as the tier-1 branch, applied to
                    // _tier2RidersList. Only the first numberOfDisplayedRiders entries get a name
                    // slot and a Show event.
                    if (i < numberOfDisplayedRiders)
                    {
                        //Init Roster Rider List 
                        _riderRosterController.UpdateRidersListNames(i, _tier2RidersList[i]);

                        //Show Roster Toggle
                        eventName = "ShowToggleRider" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }

                //Compare Tier List Count to Random number & set number of riders in roster 
                if (_tier2RidersList.Count < numberOfDisplayedRiders)
                {
                    // The tier-2 roster size is again the smaller of the list count and the random
                    // draw.
                    _numberOfRidersInRoster = _tier2RidersList.Count;
                }
                else
                {
                    _numberOfRidersInRoster = numberOfDisplayedRiders;
                }

                //Hide availables Game Objects in Roster
                for (int i = _numberOfRidersInRoster + 1; i < GameGmanager.RosterfeedRandomMax + 1; i++)
                {
                    //Hide Roster Toggle
                    eventName = "HideToggleRider" + i;
                    // Tier-2 toggles above the roster size are hidden up to RosterfeedRandomMax,
                    // the same as in tier 1.
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }

                if (_numberOfRidersInRoster > 0)
                {
                    // The save-data lookup depends on RiderID - 1 matching the rider's position in
                    // RidersArrayList.
                    GameObject go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[0].Information.RiderID - 1];

                    //Update Riders UI 
                    _riderRosterController.UpdateRiderOverview(_tier2RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier2RidersList[0]);

                    //Update FSM currentlyselectedrider GameObject
                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[
                            _tier2RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[0].Information.MonthlyWage.ToString();

                    // The tier-2 model is instantiated under RiderRootGO, and _currentRiderModel
                    // keeps the reference that the reset path destroys later.
                    _currentRiderModel = Instantiate(
                        _tier2RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                //Fetch Roster Riders List 
                for (int i = 0; i < _tier3RidersList.Count; i++)
                {
                    // This is the tier-3 branch, used when fame is at least Tier3Value but below
                    // Tier4Value. It fills the name slots from _tier3RidersList.
                    if (i < numberOfDisplayedRiders)
                    {
                        //Init Roster Rider List 
                        _riderRosterController.UpdateRidersListNames(i, _tier3RidersList[i]);

                        //Show Roster Toggle
                        eventName = "ShowToggleRider" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }

                //Compare Tier List Count to Random number & set number of riders in roster 
                if (_tier3RidersList.Count < numberOfDisplayedRiders)
                {
                    // The tier-3 roster size comes from the same minimum rule: a list of 1 rider
                    // with a draw of 3 gives a roster of 1.
                    _numberOfRidersInRoster = _tier3RidersList.Count;
                }
                else
                {
                    _numberOfRidersInRoster = numberOfDisplayedRiders;
                }

                //Hide availables Game Objects in Roster
                for (int i = _numberOfRidersInRoster + 1; i < GameGmanager.RosterfeedRandomMax + 1; i++)
                {
                    //Hide Roster Toggle
                    eventName = "HideToggleRider" + i;
                    // Hiding starts one past the tier-3 roster size, so a roster of 1 with a
                    // maximum of 5 hides toggles 2 to 5.
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }

                if (_numberOfRidersInRoster > 0)
                {
                    // The portrait and the flag are read from the RiderGraphics component on the
                    // save-data rider object, not from the RiderData in the tier list.
                    GameObject go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[0].Information.RiderID - 1];

                    //Update Riders UI 
                    _riderRosterController.UpdateRiderOverview(_tier3RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier3RidersList[0]);

                    //Update FSM currentlyselectedrider GameObject
                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[
                            _tier3RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[0].Information.MonthlyWage.ToString();

                    // The tier-3 model replaces the _currentRiderModel reference, so a previous
                    // model left undestroyed would no longer be reachable from this field.
                    _currentRiderModel = Instantiate(
                        _tier3RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
            }
            else
            {
                //Fetch Roster Riders List 
                for (int i = 0; i < _tier4RidersList.Count; i++)
                {
                    // Fame at or above Tier4Value falls through to tier 4, which has no upper
                    // threshold.
                    if (i < numberOfDisplayedRiders)
                    {
                        //Init Roster Rider List 
                        _riderRosterController.UpdateRidersListNames(i, _tier4RidersList[i]);

                        //Show Roster Toggle
                        eventName = "ShowToggleRider" + (i + 1);
                        _UIUpdateManagerFsm.SendEvent(eventName);
                    }
                }

                //Compare Tier List Count to Random number & set number of riders in roster 
                if (_tier4RidersList.Count < numberOfDisplayedRiders)
                {
                    // The tier-4 roster size caps the random draw at the length of
                    // _tier4RidersList.
                    _numberOfRidersInRoster = _tier4RidersList.Count;
                }
                else
                {
                    _numberOfRidersInRoster = numberOfDisplayedRiders;
                }

                //Hide availables Game Objects in Roster
                for (int i = _numberOfRidersInRoster + 1; i < GameGmanager.RosterfeedRandomMax + 1; i++)
                {
                    //Hide Roster Toggle
                    eventName = "HideToggleRider" + i;
                    // The hide loop for tier 4 uses the same 1-based toggle numbering as the Show
                    // events above.
                    _UIUpdateManagerFsm.SendEvent(eventName);
                }

                if (_numberOfRidersInRoster > 0)
                {
                    // The first tier-4 entry becomes the selected rider, and its save-data object
                    // supplies the portrait and flag graphics.
                    GameObject go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[0].Information.RiderID - 1];

                    //Update Riders UI 
                    _riderRosterController.UpdateRiderOverview(_tier4RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier4RidersList[0]);

                    //Update FSM currentlyselectedrider GameObject
                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[
                            _tier4RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[0].Information.MonthlyWage.ToString();

                    // After this call, the tier-4 model is the object that
                    // ResetViewsAfterRiderRemoved destroys before refreshing the view.
                    _currentRiderModel = Instantiate(
                        _tier4RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
            }
        }

        /// <summary>
        /// Removes the currently selected rider's RiderData from the active tier list. List.Remove
        /// shifts the later entries down by one. The highest-numbered shown toggle is hidden
        /// because ResetViewsAfterRiderRemoved rewrites the names from slot 0. For example, with 4
        /// riders shown, removing the one in slot 2 leaves 3 names in slots 0 to 2, hides toggle 4,
        /// and sets the count to 3.
        /// </summary>
        public void RemoveRiderFromRoster()
        {
            string eventName = string.Empty;

            // The tier is chosen again from the current fame, so fame must not have crossed a
            // threshold since InitRidersRoster. Otherwise the rider is removed from a different
            // list than the one on screen.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {
                // The lookup goes through the selected rider GameObject's RiderData component,
                // which must be the same instance held in the tier list for Remove to find it.
                _tier1RidersList.Remove(_currentlySelectedRiderGO.Value.GetComponent<RiderData>());
                // The toggle number equals the roster count, so it names the last visible toggle,
                // before the count is reduced.
                eventName = "HideToggleRider" + _numberOfRidersInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfRidersInRoster--;
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                // For tier 2, the removal, the hide event and the decrement follow the same order
                // as in tier 1.
                _tier2RidersList.Remove(_currentlySelectedRiderGO.Value.GetComponent<RiderData>());
                eventName = "HideToggleRider" + _numberOfRidersInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfRidersInRoster--;
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                // For tier 3, the last visible toggle is hidden before _numberOfRidersInRoster
                // drops by one.
                _tier3RidersList.Remove(_currentlySelectedRiderGO.Value.GetComponent<RiderData>());
                eventName = "HideToggleRider" + _numberOfRidersInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfRidersInRoster--;
            }
            else
            {
                // For tier 4, _numberOfRidersInRoster is reduced after its old value was used in
                // the event name.
                _tier4RidersList.Remove(_currentlySelectedRiderGO.Value.GetComponent<RiderData>());
                eventName = "HideToggleRider" + _numberOfRidersInRoster;
                _UIUpdateManagerFsm.SendEvent(eventName);
                _numberOfRidersInRoster--;
            }
        }

        /// <summary>
        /// Call this after RemoveRiderFromRoster. It handles three cases. If riders are still
        /// shown, it relists them and selects the first. If none are shown but the tier list still
        /// holds undisplayed riders, it calls InitRidersRoster(false). If the list is empty and a
        /// rider slot is still open, it resets contract status and rebuilds the tiers. For example,
        /// a list of 6 with 3 displayed reaches the second case after three removals, with 3 riders
        /// left.
        /// </summary>
        public void ResetViewsAfterRiderRemoved()
        {
            GameObject go;

            if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {
                if (_numberOfRidersInRoster > 0)
                {
                    // Only slots 0 to count - 1 are rewritten, because slots above the count were
                    // hidden. After a removal, this shifts each later name up by one slot.
                    for (int riderIndex = 0; riderIndex < _numberOfRidersInRoster; riderIndex++)
                    {
                        _riderRosterController.UpdateRidersListNames(riderIndex, _tier1RidersList[riderIndex]);
                    }

                    go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[
                        _tier1RidersList[0].Information.RiderID - 1];

                    _riderRosterController.UpdateRiderOverview(_tier1RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier1RidersList[0]);

                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[0].Information.MonthlyWage.ToString();

                    // The old model is destroyed before a new one is spawned under RiderRootGO.
                    // Unity delays the actual destruction until the end of the frame, but the
                    // field is reassigned right away.
                    Destroy(_currentRiderModel);

                    _currentRiderModel = Instantiate(_tier1RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
                else if (_tier1RidersList.Count > 0)
                {
                    // The shown roster is empty but the tier list is not, so a new random count is
                    // drawn from the remaining riders without rebuilding the tier lists.
                    Destroy(_currentRiderModel);
                    InitRidersRoster(false);
                }
                else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired || MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                {
                    // In the enclosing condition, && binds tighter than ||, so this branch runs
                    // when team 1's Rider1 is unhired, or when the second team is unlocked and
                    // team 2's Rider2 is unhired. If no slot is open, nothing is rebuilt.
                    if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            // With the second team locked, the flag passed to
                            // resetRiderContractStatus depends only on whether team 1's Rider1 is
                            // hired.
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        // Passing true makes InitRidersRoster call setTiersRidersList, so the
                        // emptied tier list is rebuilt before the roster is drawn.
                        InitRidersRoster(true);
                    }
                    else
                    {
                        // With the second team unlocked, resetRiderContractStatus receives false
                        // only when neither team has hired its rider, and true otherwise.
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        // The old model is destroyed first, because the re-init spawns a fresh one
                        // without removing the previous one.
                        InitRidersRoster(true);
                    }
                }

            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                // The tier-2 case uses the same three-way choice: relist the remaining riders,
                // redraw from the leftovers, or rebuild the tier lists.
                if (_numberOfRidersInRoster > 0)
                {
                    for (int riderIndex = 0; riderIndex < _numberOfRidersInRoster; riderIndex++)
                    {
                        // Relisting reads _tier2RidersList by index, which is within range because
                        // the count never exceeds the list length after a removal.
                        _riderRosterController.UpdateRidersListNames(riderIndex, _tier2RidersList[riderIndex]);
                    }

                    go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[0].Information.RiderID - 1];

                    _riderRosterController.UpdateRiderOverview(_tier2RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier2RidersList[0]);

                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[0].Information.MonthlyWage.ToString();

                    // The tier-2 model is swapped: the old instance is destroyed and the new first
                    // rider's prefab is spawned.
                    Destroy(_currentRiderModel);

                    _currentRiderModel = Instantiate(_tier2RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
                else if (_tier2RidersList.Count > 0)
                {
                    // Some tier-2 riders remain beyond the displayed count, so the roster is
                    // refilled from them.
                    Destroy(_currentRiderModel);
                    InitRidersRoster(false);
                }
                else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired || MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                {
                    // The tier-2 rebuild checks whether the second team is unlocked, the same as
                    // in tier 1.
                    if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        InitRidersRoster(true);
                    }
                    else
                    {
                        // In tier 2, both riders must be unhired for the false argument to be
                        // passed.
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        InitRidersRoster(true);
                    }
                }
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                // The tier-3 case follows the same order: relist the names, update the overview
                // and contract views, update the FSM selection, then swap the model.
                if (_numberOfRidersInRoster > 0)
                {
                    for (int riderIndex = 0; riderIndex < _numberOfRidersInRoster; riderIndex++)
                    {
                        _riderRosterController.UpdateRidersListNames(riderIndex, _tier3RidersList[riderIndex]);
                    }

                    // The first remaining tier-3 rider's save-data object supplies its graphics,
                    // found at RiderID - 1.
                    go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[0].Information.RiderID - 1];

                    _riderRosterController.UpdateRiderOverview(_tier3RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier3RidersList[0]);

                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[0].Information.MonthlyWage.ToString();

                    Destroy(_currentRiderModel);

                    _currentRiderModel = Instantiate(_tier3RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
                else if (_tier3RidersList.Count > 0)
                {
                    // The tier-3 roster is refilled from the leftover riders without rebuilding
                    // the tier lists.
                    Destroy(_currentRiderModel);
                    InitRidersRoster(false);
                }
                else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired || MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                {
                    // The tier-3 list is empty, so a full rebuild with contract reset happens only
                    // while a rider slot is open.
                    if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        // Rebuilding the tiers here means that riders whose contract status was
                        // reset can appear in the list again, depending on setTiersRidersList.
                        InitRidersRoster(true);
                    }
                    else
                    {
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        InitRidersRoster(true);
                    }
                }
            }
            else
            {
                // The tier-4 case is used when fame is at or above Tier4Value.
                if (_numberOfRidersInRoster > 0)
                {
                    for (int riderIndex = 0; riderIndex < _numberOfRidersInRoster; riderIndex++)
                    {
                        // Tier-4 names are rewritten from index 0 so that the gap left by the
                        // removed rider closes.
                        _riderRosterController.UpdateRidersListNames(riderIndex, _tier4RidersList[riderIndex]);
                    }

                    go = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[0].Information.RiderID - 1];

                    _riderRosterController.UpdateRiderOverview(_tier4RidersList[0]
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Portrait
                        , go.GetComponent<CrewGraphics.RiderGraphics>().Flag);

                    _riderRosterController.UpdateContractOfferViews(_tier4RidersList[0]);

                    _currentlySelectedRiderGO.Value =
                        (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[0].Information.RiderID - 1];

                    _currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[0].Information.MonthlyWage;
                    _currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[0].Information.MonthlyWage.ToString();

                    // The previous tier-4 model is destroyed before the new first rider's prefab
                    // is instantiated.
                    Destroy(_currentRiderModel);

                    _currentRiderModel = Instantiate(_tier4RidersList[0].Information.ModelPrefab
                        , _riderRosterController.RiderRootGO.transform.position
                        , _riderRosterController.RiderRootGO.transform.rotation
                        , _riderRosterController.RiderRootGO.transform);
                }
                else if (_tier4RidersList.Count > 0)
                {
                    // The tier-4 leftovers are redrawn with a new random count through
                    // InitRidersRoster(false).
                    Destroy(_currentRiderModel);
                    InitRidersRoster(false);
                }
                else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired || MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                {
                    if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked)
                    {
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        InitRidersRoster(true);
                    }
                    else
                    {
                        // In tier 4, the unlocked-team case checks both teams' hire flags before
                        // choosing the argument.
                        if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
                        {
                            resetRiderContractStatus(false);
                        }
                        else
                        {
                            resetRiderContractStatus(true);
                        }

                        Destroy(_currentRiderModel);
                        // The tier-4 roster is rebuilt from fresh tier lists after the model is
                        // destroyed.
                        InitRidersRoster(true);
                    }
                }

            }

            // The rider toggles are reset on every path, including the one where no branch above
            // ran.
            resetRiderToggleState();
        }

        /// <summary>
        /// Writes the negotiated wage into the selected rider's RiderData and into save data at
        /// RiderID - 1, tagged as a Rider. Both writes go through _currentlySelectedRiderGO, so a
        /// rider must already have been selected by InitRidersRoster or
        /// ResetViewsAfterRiderRemoved.
        /// </summary>
        public void setRiderMonthlyWageAfterNegociation(int newMonthlyWage)
        {
            _currentlySelectedRiderGO.Value.GetComponent<RiderData>().Information.MonthlyWage = newMonthlyWage;

            MainSceneGlobalSmanager.saveDatasManager.ChangeMonthlyWage(newMonthlyWage
                , _currentlySelectedRiderGO.Value.GetComponent<RiderData>().Information.RiderID - 1
                , SaveDatasManager.TypeOfObject.Rider);
        }

        /// <summary>
        /// Marks the selected rider as unavailable in its RiderData and in the save data at RiderID
        /// - 1. Both writes use the same index rule as the wage update above.
        /// </summary>
        public void setRiderContractStatusAfterNegociation()
        {
            _currentlySelectedRiderGO.Value.GetComponent<RiderData>().ContractStatus.Available = false;

            MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(false
                , _currentlySelectedRiderGO.Value.GetComponent<RiderData>().Information.RiderID - 1
                , SaveDatasManager.TypeOfObject.Rider);
        }
    }
}
