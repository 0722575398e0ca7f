/*
 * Removes the currently selected part from one of the player's two bikes. The bike and part type
 * come from OrderPartsManager, and the choice between the stored and the equipped part comes from
 * CurrentPartSelectedIsStored. Awake enforces a single instance and caches the order, team-data
 * and save components from their serialized objects, so those objects must carry them. DestroyPart
 * clears the part reference in PlayerTeamData and raises the matching erase flag on
 * SavePartManager. A stored part also returns to the OrderPart state and refreshes its order UI
 * through the FSM, while an equipped part returns the bike's characteristic to its base value.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    /// <summary>
    /// ReplacePartsManager class used to manage the destruction of parts when the player replaces a part.
    /// </summary>
    public class ReplacePartsManager : MonoBehaviour
    {
        //VARIABLES/*{{{*/
        private OrderPartsManager _orderParts;//Manager containing all the information about the order parts
        private PlayerTeamData _teamData;//Team data with the current informations
        private SavePartManager _savePartManagement;//Save part manager which manage the save of the changes
        /// <summary>
        /// Picks the branch taken in DestroyPart: true clears the stored part, false clears the
        /// equipped one. It starts as false and is written only through
        /// CurrentPartSelectedIsStored.
        /// </summary>
        private bool _currentPartSelectedIsStored;
        private static ReplacePartsManager _INSTANCE;//Instance of this manager

        //Order Parts Object/*{{{*/
        [Header("Order Parts Object")]
        [SerializeField]
        GameObject _orderPartsObj;/*}}}*/

        //Player Team Data Object/*{{{*/
        [Space(10)]
        [Header("Player Team Data Object")]
        [SerializeField]
        GameObject _teamDataObj;/*}}}*/

        //Save Part Management Object/*{{{*/
        [Space(10)]
        [Header("Save Part Management Object")]
        [SerializeField]
        GameObject _savePartManagementObject;/*}}}*/

        //FSMs/*{{{*/
        [Space(10)]
        [Header("FSM")]
        [SerializeField]
        PlayMakerFSM _orderPartManagementFSM;/*}}}*/
        //!VARIABLES/*}}}*/

        //PROPERTIES/*{{{*/
        public static ReplacePartsManager INSTANCE { get { return _INSTANCE; } }//Instance of this manager
        /// <summary>
        /// Write-only. It must be set before DestroyPart is called, because DestroyPart reads the
        /// field and never resets it, so the last value carries over to the next call.
        /// </summary>
        public bool CurrentPartSelectedIsStored{set{_currentPartSelectedIsStored = value;}}
        //!PROPERTIES/*}}}*/

        //Awake/*{{{*/
        void Awake ()
        {
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
            }
            else
            {
                // Throwing here ends Awake for the duplicate, so it never caches its components
                // and cannot be used.
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            }

            // GetComponent returns null when an object lacks the component, and DestroyPart would
            // then fail on its first use.
            _orderParts = _orderPartsObj.GetComponent<OrderPartsManager>();
            _teamData = _teamDataObj.GetComponent<PlayerTeamData>();
            _savePartManagement = _savePartManagementObject.GetComponent<SavePartManager>();
        }/*}}}*/

        //DESTROYERS METHODS/*{{{*/
        public void DestroyPart()
        {
            // Any value other than Bike1 is treated as bike 2 and works on PlayerTeamTeam2 data.
            if(_orderParts.CurrentBikeSelected == OrderPartsManager.BikeNumber.Bike1)
            {
                // Part types other than the three handled below leave everything unchanged.
                switch(_orderParts.CurrentPartTypeSelected)
                {
                    case OrderPartsManager.PartType.CornerEntryPart:
                        // Stored part: drop the reference, have the save manager erase it, set its
                        // status back to OrderPart and send the bike 1 corner entry UI event.
                        if(_currentPartSelectedIsStored)
                        {
                            _teamData.PlayerTeamTeam1.Bike1StoredCENPart = null;
                            _savePartManagement.Bike1CENStoredHasToBeErased = true;
                            _teamData.PlayerTeamTeam1.Bike1CENPartStatus = OrderPartState.OrderPart;
                            _orderPartManagementFSM.SendEvent("SetBike1CENOrderPartUI");
                        }
                        else
                        {
                            // Equipped part: drop the reference, flag its saved copy for erasure
                            // and restore the bike's corner entry to its own base value. The part
                            // status and the order UI are not touched in this branch.
                            _teamData.PlayerTeamTeam1.Bike1EquipedCENPart = null;
                            _savePartManagement.Bike1CENEquipedHasToBeErased = true;
                            _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerEntry = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerEntry;
                        }
                    break;

                    case OrderPartsManager.PartType.CornerExitPart:
                        // Follows the same stored and equipped pattern as corner entry, using the
                        // corner exit fields and the CEX UI event.
                        if(_currentPartSelectedIsStored)
                        {
                            _teamData.PlayerTeamTeam1.Bike1StoredCEXPart = null;
                            _savePartManagement.Bike1CEXStoredHasToBeErased = true;
                            _teamData.PlayerTeamTeam1.Bike1CEXPartStatus = OrderPartState.OrderPart;
                            _orderPartManagementFSM.SendEvent("SetBike1CEXOrderPartUI");
                        }
                        else
                        {
                            _teamData.PlayerTeamTeam1.Bike1EquipedCEXPart = null;
                            _savePartManagement.Bike1CEXEquipedHasToBeErased = true;
                            _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerExit = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerExit;
                        }
                    break;

                    case OrderPartsManager.PartType.TopSpeedPart:
                        // Follows the same pattern again for the top speed part, restoring
                        // TopSpeed from BaseTopSpeed when the part was equipped.
                        if(_currentPartSelectedIsStored)
                        {
                            _teamData.PlayerTeamTeam1.Bike1StoredTSPPart = null;
                            _savePartManagement.Bike1TSPStoredHasToBeErased = true;
                            _teamData.PlayerTeamTeam1.Bike1TSPPartStatus = OrderPartState.OrderPart;
                            _orderPartManagementFSM.SendEvent("SetBike1TSPOrderPartUI");
                        }
                        else
                        {
                            _teamData.PlayerTeamTeam1.Bike1EquipedTSPPart = null;
                            _savePartManagement.Bike1TSPEquipedHasToBeErased = true;
                            _teamData.PlayerTeamTeam1.Bike1.Characteristics.TopSpeed = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseTopSpeed;
                        }
                    break;
                }
            }
            else
            {
                // Bike 2 mirrors the bike 1 cases, reading and writing the Bike2 fields of
                // PlayerTeamTeam2 and sending the Bike2 UI events.
                switch(_orderParts.CurrentPartTypeSelected)
                {
                    case OrderPartsManager.PartType.CornerEntryPart:
                        if(_currentPartSelectedIsStored)
                        {
                            _teamData.PlayerTeamTeam2.Bike2StoredCENPart = null;
                            _savePartManagement.Bike2CENStoredHasToBeErased = true;
                            _teamData.PlayerTeamTeam2.Bike2CENPartStatus = OrderPartState.OrderPart;
                            _orderPartManagementFSM.SendEvent("SetBike2CENOrderPartUI");
                        }
                        else
                        {
                            _teamData.PlayerTeamTeam2.Bike2EquipedCENPart = null;
                            _savePartManagement.Bike2CENEquipedHasToBeErased = true;
                            // Only this bike's characteristic is reset, taken from its own base
                            // value; the other bike keeps its values.
                            _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerEntry = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerEntry;
                        }
                    break;

                    case OrderPartsManager.PartType.CornerExitPart:
                        if(_currentPartSelectedIsStored)
                        {
                            _teamData.PlayerTeamTeam2.Bike2StoredCEXPart = null;
                            _savePartManagement.Bike2CEXStoredHasToBeErased = true;
                            _teamData.PlayerTeamTeam2.Bike2CEXPartStatus = OrderPartState.OrderPart;
                            _orderPartManagementFSM.SendEvent("SetBike2CEXOrderPartUI");
                        }
                        else
                        {
                            _teamData.PlayerTeamTeam2.Bike2EquipedCEXPart = null;
                            _savePartManagement.Bike2CEXEquipedHasToBeErased = true;
                            _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerExit = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerExit;
                        }
                    break;

                    case OrderPartsManager.PartType.TopSpeedPart:
                        if(_currentPartSelectedIsStored)
                        {
                            _teamData.PlayerTeamTeam2.Bike2StoredTSPPart = null;
                            _savePartManagement.Bike2TSPStoredHasToBeErased = true;
                            _teamData.PlayerTeamTeam2.Bike2TSPPartStatus = OrderPartState.OrderPart;
                            _orderPartManagementFSM.SendEvent("SetBike2TSPOrderPartUI");
                        }
                        else
                        {
                            _teamData.PlayerTeamTeam2.Bike2EquipedTSPPart = null;
                            _savePartManagement.Bike2TSPEquipedHasToBeErased = true;
                            _teamData.PlayerTeamTeam2.Bike2.Characteristics.TopSpeed = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseTopSpeed;
                        }
                    break;
                }
            }
        }/*}}}*/
        //!DESTROYERS METHODS/*}}}*/
    }
}
