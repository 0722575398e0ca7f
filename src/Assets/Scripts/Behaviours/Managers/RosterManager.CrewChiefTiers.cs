/*
 * Sorts the saved crew chiefs into four per-tier candidate lists and resets the rider toggles. A
 * chief is kept only if the save data marks it not hired by another team and available.
 * setTiersCrewChiefsList then drops the chiefs in _firedCrewChiefsList and shuffles each tier. If
 * that leaves any tier empty, it clears the fired list for good and calls
 * setTiersCrewChiefsListAfterClearingFiredCrewChiefsList, which rebuilds every tier without
 * exclusions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using System;
using System.Linq;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public partial class RosterManager : MonoBehaviour
    {
        /// <summary>
        /// Leaves rider 1 as the only toggle switched on among the five rider toggles.
        /// </summary>
        private void resetRiderToggleState()
        {
            _rider1Toggle.isOn = true;
            _rider2Toggle.isOn = false;
            _rider3Toggle.isOn = false;
            _rider4Toggle.isOn = false;
            _rider5Toggle.isOn = false;
        }

        private void setTiersCrewChiefsList()
        {
            // Clearing first makes each call a full rebuild rather than appending duplicates to
            // earlier results.
            _tier1CrewChiefsList.Clear();
            _tier2CrewChiefsList.Clear();
            _tier3CrewChiefsList.Clear();
            _tier4CrewChiefsList.Clear();

            for (var i = 0; i < MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList.Count; i++)
            {
                // Each entry of the saved array list is cast to GameObject, and the chief's data
                // is read from its CrewChiefData component.
                GameObject crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[i];
                // Both checks must pass: a chief with Available true but HiredInOtherTeam true is
                // skipped.
                if (crewChief.GetComponent<CrewChiefData>().ContractStatus.HiredInOtherTeam == false &&
                    crewChief.GetComponent<CrewChiefData>().ContractStatus.Available == true)
                {
                    // There is no default case, so a chief whose tier is not one of the four
                    // listed values lands in no list.
                    switch (crewChief.GetComponent<CrewChiefData>().Information.Tier)
                    {
                        case Tiers.Tier1:
                            _tier1CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                        case Tiers.Tier2:
                            _tier2CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                        case Tiers.Tier3:
                            _tier3CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                        case Tiers.Tier4:
                            _tier4CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                    }
                }
            }

            // Removal is by reference, and List.Remove only takes out the first match. A fired
            // chief who was filtered out above is simply not found, and nothing happens.
            foreach(var crewChiefToRemove in _firedCrewChiefsList)
            {
                switch (crewChiefToRemove.Information.Tier)
                {
                    case Tiers.Tier1:
                        _tier1CrewChiefsList.Remove(crewChiefToRemove);
                        break;
                    case Tiers.Tier2:
                        _tier2CrewChiefsList.Remove(crewChiefToRemove);
                        break;
                    case Tiers.Tier3:
                        _tier3CrewChiefsList.Remove(crewChiefToRemove);
                        break;
                    case Tiers.Tier4:
                        _tier4CrewChiefsList.Remove(crewChiefToRemove);
                        break;
                }
            }

            // One empty tier is enough to reset all four. For example, if tier 3 has two eligible
            // chiefs and both are fired, its count becomes 0. The fired list is then wiped, and
            // both chiefs return as candidates.
            if (_tier1CrewChiefsList.Count == 0 || _tier2CrewChiefsList.Count == 0 || 
                _tier3CrewChiefsList.Count == 0 || _tier4CrewChiefsList.Count == 0)
            {
                _firedCrewChiefsList.Clear();
                setTiersCrewChiefsListAfterClearingFiredCrewChiefsList();
            }
            else
            {
                System.Random randValue = new System.Random();

                // OrderBy with a random key shuffles each tier. ToList replaces the field with a
                // new list, so any reference kept to the old list still sees the unshuffled order.
                _tier1CrewChiefsList = _tier1CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
                _tier2CrewChiefsList = _tier2CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
                _tier3CrewChiefsList = _tier3CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
                _tier4CrewChiefsList = _tier4CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
            }
        }

        /// <summary>
        /// Applies the same eligibility filter and shuffle with no fired-chief exclusion. Nothing
        /// rechecks the counts here, so a tier with no eligible chiefs at all stays empty.
        /// </summary>
        private void setTiersCrewChiefsListAfterClearingFiredCrewChiefsList()
        {
            _tier1CrewChiefsList.Clear();
            _tier2CrewChiefsList.Clear();
            _tier3CrewChiefsList.Clear();
            _tier4CrewChiefsList.Clear();

            for (var i = 0; i < MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList.Count; i++)
            {
                GameObject crewChief = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[i];
                if (crewChief.GetComponent<CrewChiefData>().ContractStatus.HiredInOtherTeam == false &&
                    crewChief.GetComponent<CrewChiefData>().ContractStatus.Available == true)
                {
                    switch (crewChief.GetComponent<CrewChiefData>().Information.Tier)
                    {
                        case Tiers.Tier1:
                            _tier1CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                        case Tiers.Tier2:
                            _tier2CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                        case Tiers.Tier3:
                            _tier3CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                        case Tiers.Tier4:
                            _tier4CrewChiefsList.Add(crewChief.GetComponent<CrewChiefData>());
                            break;
                    }
                }
            }

            // One Random instance supplies the sort keys for all four shuffles.
            System.Random randValue = new System.Random();

            _tier1CrewChiefsList = _tier1CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
            _tier2CrewChiefsList = _tier2CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
            _tier3CrewChiefsList = _tier3CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
            _tier4CrewChiefsList = _tier4CrewChiefsList.OrderBy(x => randValue.Next()).ToList();
        }
    }
}
