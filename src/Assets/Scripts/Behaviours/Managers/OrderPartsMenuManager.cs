/*
 * Rolls a rarity for an ordered bike part and stores the matching part template in the team data,
 * for whichever bike and part type the order menu has selected. Awake registers the single
 * instance, hands it to the money-invested controller and caches components from three scene
 * objects, so CreatePart only works after Awake. The roll scales the base gold and silver chances
 * by the bonus percent the money-invested controller reports. The result picks one of nine entries
 * in the part table list. The remaining public methods forward to the PlayMaker FSM (cost
 * subtraction) and to the money-invested controller (slider reset, part type text).
 */
using System;
using TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers;
using UnityEngine;
using Random = System.Random;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    using Data = global::Data;
    public class OrderPartsMenuManager : MonoBehaviour
    {
        #region Instance

        /// <summary>
        /// Set by the first Awake only; a second instance throws instead of replacing it.
        /// </summary>
        private static OrderPartsMenuManager _INSTANCE;

        public static OrderPartsMenuManager INSTANCE { get { return _INSTANCE; } }

        #endregion  

        #region SerializedFields

        /// <summary>
        /// Must carry an OrderPartsManager, which supplies the selected bike and part type that
        /// CreatePart branches on.
        /// </summary>
        [Header("Order Parts Object")] [SerializeField] private GameObject _orderPartsObj;
        [Space(10)]
        [Header("Player Team Data Object")] [SerializeField] private GameObject _teamDataObj;
        [Space(10)]
        [Header("Part table Object")] [SerializeField] private GameObject _partTableObj;
        [Space(10)]
        [Header("Order Part Management FSM")] [SerializeField] private PlayMakerFSM _orderPartManagementFSM;
        [Space(10)]
        [Header("Money Invested")] [SerializeField] private MoneyInvestedController _moneyInvested;
        [Space(10)]
        [Header("Base Loot Chance")] [SerializeField] private int _goldPartBaseChance;
        [SerializeField] private int _silverPartBaseChance;

        #endregion

        #region PrivateFields

        private OrderPartsManager _orderParts;
        private PlayerTeamData _teamData;
        /// <summary>
        /// Holds the rarity from the latest roll and is only meaningful after
        /// ChooseRandomPartRarity has run.
        /// </summary>
        private OrderPartsManager.PartRarity _currentPartRarity;
        private Data.PartData _partToCreate;
        private PlayMakerArrayListProxy _partTable;

        #endregion

        #region PublicProperties

        public int MoneyInvestedForPart{ get { return _moneyInvested.CurrentMoneyInvested; } }

        #endregion

        #region UnityCalls

        private void Awake()
        {
            // Init receives this manager before the components below are cached, so anything Init
            // reads from it at that moment still sees the uncached fields.
            if (_INSTANCE == null)
            {
                _moneyInvested.Init(this);
                _INSTANCE = this;
            }
            else
            {
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            }

            // Each object must carry the named component; otherwise the field stays null and
            // CreatePart fails when it dereferences it.
            _orderParts = _orderPartsObj.GetComponent<OrderPartsManager>();
            _teamData = _teamDataObj.GetComponent<PlayerTeamData>();
            _partTable = _partTableObj.GetComponent<PlayMakerArrayListProxy>();
        }
        #endregion
        
        #region PublicMethods

        /// <summary>
        /// UnityEngine.Random.Range with int arguments returns 0 to 99. Because the test is &lt;=,
        /// a threshold of 15 wins on 16 of 100 values. With gold base 10 and a bonus of 50, the
        /// threshold is 10 × 1.5 = 15. Dividing by 100f keeps the bonus fractional instead of
        /// truncating it to 0 under integer division.
        /// </summary>
        private void ChooseRandomPartRarity()
        {
            int partChance = UnityEngine.Random.Range(0, 100);
            if (partChance <= _goldPartBaseChance * (1 + _moneyInvested.CurrentBonusChance / 100f))
            {
                _currentPartRarity = OrderPartsManager.PartRarity.Gold;
            }
            else
            {
                // A fresh roll, so the two tests are independent. With silver base 30 and bonus 50
                // the threshold is 45, giving silver (1 − 0.16) × 0.46 ≈ 38.6% overall and bronze
                // the rest.
                partChance = UnityEngine.Random.Range(0, 100);
                if (partChance <= _silverPartBaseChance * (1 + _moneyInvested.CurrentBonusChance / 100f))
                {
                    _currentPartRarity = OrderPartsManager.PartRarity.Silver;
                }
                else
                {
                    _currentPartRarity = OrderPartsManager.PartRarity.Bronze;
                }
            }
        }

        /// <summary>
        /// Rolls first, so every call can give a different rarity for the same selection. Any bike
        /// value other than Bike1 writes to Team2's Bike2 slots. A part type outside the three
        /// cases leaves every slot unchanged. The three rarity checks are separate ifs, but only
        /// one can match, so exactly one assignment happens per case.
        /// </summary>
        public void CreatePart()
        {
            ChooseRandomPartRarity();
            
            //We create a random part for Bike 1
            if (_orderParts.CurrentBikeSelected == OrderPartsManager.BikeNumber.Bike1)
            {
                switch (_orderParts.CurrentPartTypeSelected)
                {
                    case OrderPartsManager.PartType.CornerEntryPart:
                        if (_currentPartRarity == OrderPartsManager.PartRarity.Bronze)
                        {
                            // The slot receives the PartData component of the template object
                            // itself, so both bikes can end up pointing at the same template
                            // component.
                            _teamData.PlayerTeamTeam1.Bike1AvailableCENPart = _partTable.preFillGameObjectList[0].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Silver)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableCENPart = _partTable.preFillGameObjectList[1].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Gold)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableCENPart = _partTable.preFillGameObjectList[2].GetComponent<Data.PartData>();
                        }
                        break;
                    case OrderPartsManager.PartType.CornerExitPart:
                        if (_currentPartRarity == OrderPartsManager.PartRarity.Bronze)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableCEXPart = _partTable.preFillGameObjectList[3].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Silver)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableCEXPart = _partTable.preFillGameObjectList[4].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Gold)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableCEXPart = _partTable.preFillGameObjectList[5].GetComponent<Data.PartData>();
                        }
                        break;
                    case OrderPartsManager.PartType.TopSpeedPart:
                        if (_currentPartRarity == OrderPartsManager.PartRarity.Bronze)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableTSPPart = _partTable.preFillGameObjectList[6].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Silver)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableTSPPart = _partTable.preFillGameObjectList[7].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Gold)
                        {
                            _teamData.PlayerTeamTeam1.Bike1AvailableTSPPart = _partTable.preFillGameObjectList
                                                                                        [8].GetComponent<Data.PartData
                                                                                         >();
                        }
                        break;
                    }
            }

            //We create a random part for Bike 2
            else
            {
                // Uses the same indices as the Bike1 branch, so both bikes draw from one shared
                // table of nine templates.
                switch (_orderParts.CurrentPartTypeSelected)
                {
                    case OrderPartsManager.PartType.CornerEntryPart:
                        if (_currentPartRarity == OrderPartsManager.PartRarity.Bronze)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableCENPart = _partTable.preFillGameObjectList[0].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Silver)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableCENPart = _partTable.preFillGameObjectList[1].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Gold)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableCENPart = _partTable.preFillGameObjectList[2].GetComponent<Data.PartData>();
                        }
                        break;
                    case OrderPartsManager.PartType.CornerExitPart:
                        if (_currentPartRarity == OrderPartsManager.PartRarity.Bronze)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableCEXPart = _partTable.preFillGameObjectList[3].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Silver)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableCEXPart = _partTable.preFillGameObjectList[4].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Gold)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableCEXPart = _partTable.preFillGameObjectList[5].GetComponent<Data.PartData>();
                        }
                        break;
                    case OrderPartsManager.PartType.TopSpeedPart:
                        if (_currentPartRarity == OrderPartsManager.PartRarity.Bronze)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableTSPPart = _partTable.preFillGameObjectList[6].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Silver)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableTSPPart = _partTable.preFillGameObjectList[7].GetComponent<Data.PartData>();
                        }

                        if (_currentPartRarity == OrderPartsManager.PartRarity.Gold)
                        {
                            _teamData.PlayerTeamTeam2.Bike2AvailableTSPPart = _partTable.preFillGameObjectList
                                                                                        [8].GetComponent<Data.PartData
                                                                                         >();
                        }
                        break;
                }
            }
        }

        public void setTeamDataPartsOrderedCost()
        {
            // The FSM only reacts if it has a transition named exactly "SubstractPartCosts".
            _orderPartManagementFSM.SendEvent("SubstractPartCosts");
        }

        public void resetSlider()
        {
            // Assigning value rather than calling SetValueWithoutNotify lets the slider's change
            // listeners run when the value actually changes.
            _moneyInvested.SliderMoneyInvested.value = 0f;
        }

        public void UpdatePartTypeText()
        {
            // Passes the current selection so the text shown follows whichever part type the order
            // menu has selected.
            _moneyInvested.UpdatePartTypeText(_orderParts.CurrentPartTypeSelected);
        }

        #endregion
    }
}
