/*
 * Tracks which part slot the player is working on and moves bike parts through their states:
 * ordered, then available, then stored, then equipped. Selection methods set the current bike and
 * part type, and the order, store and equip methods read both to pick one of six slots. Each step
 * changes the shared team data, marks saved entries for erasure and sends PlayMaker events that
 * redraw the matching UI panel. When a part is equipped or downgraded, the bike characteristic is
 * set to its base value plus the bonus for the part's rarity. The view methods pass the current
 * cooldown or obsolescence count to the expectation and obsolescence controllers.
 */
using UnityEngine;
using System;
using TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    #region Class OrderPartsManager
    /// <summary>
    /// Scene singleton holding the current bike and part-type selection, the three rarity bonuses
    /// and references to team data, save flags and the part table. All of its public methods read
    /// shared objects that Awake resolves, so they must not be called before Awake has run.
    /// </summary>
    public class OrderPartsManager : MonoBehaviour
    {
        #region Variables

        /// <summary>
        /// Resolved in Awake from the team data object. It holds both teams' part slots, part
        /// statuses, cooldowns and bike characteristics, and every other method reads or writes
        /// through it.
        /// </summary>
        private PlayerTeamData _teamData;

        /// <summary>
        /// Resolved in Awake. Store and equip only raise its erase flags for the slot they empty;
        /// they do not call it to save.
        /// </summary>
        private SavePartManager _savePartManagement;

        /// <summary>
        /// Array list proxy on the part table object. Only the downgrade methods use it, reading
        /// fixed indices of its prefilled GameObject list to fetch the lower-rarity PartData.
        /// </summary>
        private PlayMakerArrayListProxy _partTable;

        #region Part Type
        /// <summary>
        /// The switches below map CornerEntryPart to the CEN fields, CornerExitPart to the CEX
        /// fields and TopSpeedPart to the TSP fields and characteristics.
        /// </summary>
        public enum PartType
        {
            CornerEntryPart,
            CornerExitPart,
            TopSpeedPart
        }

        /// <summary>
        /// Starts at the enum default, CornerEntryPart, so an order, store or equip call made
        /// before any selection acts on the corner entry slot.
        /// </summary>
        private PartType _currentPartTypeSelected;
        #endregion

        #region Bike Number
        /// <summary>
        /// Bike1 selects the team 1 fields and Bike2 the team 2 fields. The order, store and equip
        /// methods only test for Bike1, so every other value takes the Bike2 branch.
        /// </summary>
        public enum BikeNumber
        {
            Bike1,
            Bike2,
        }

        /// <summary>
        /// Starts at Bike1, the enum default, until selectBike1 or selectBike2 or the property
        /// changes it.
        /// </summary>
        private BikeNumber _currentBikeSelected;
        #endregion

        #region Part Rarity
        /// <summary>
        /// Compared against the PartRarity of stored and equipped PartData to choose which bonus to
        /// add. Downgrades step one rank down this order, and Bronze is the lowest rank.
        /// </summary>
        public enum PartRarity
        {
            Bronze,
            Silver,
            Gold,
        }
        #endregion

        //Singleton
        private static OrderPartsManager _INSTANCE;

        //Expectation part text and Fill Amount Fields
        [Header("Parts Expectation")]
        [SerializeField] private ExpectationPartsController _expectationPart;
        /// <summary>
        /// Passed unchanged as the last argument to every expectation view update, next to the
        /// slot's current month cooldown. Awake never sets it, so it keeps its default of 0 until
        /// another object assigns it.
        /// </summary>
        [HideInInspector] public int expectationPartMonth;

        //Player team data object
        [Header("Player Team Data Object")]
        [Space(10)]
        [SerializeField] private GameObject _teamDataObj;

        //Save Part Management Object
        [Header("Save Part Management Object")]
        [Space(10)]
        [SerializeField] private GameObject _savePartManagementObject;

        //Part table Object
        [Header("Part table Object")]
        [Space(10)]
        [SerializeField] private GameObject _partTableObj;

        //FSM Variable
        [Header("FSM")]
        [SerializeField] private PlayMakerFSM _orderPartManagementFSM;

        //Bonus Part
        [Header("Part Bonus")]
        [Space(10)]
        [SerializeField] private float _bronzePartBonus;
        /// <summary>
        /// The three bonuses are added to a base characteristic, never to its current value. Only
        /// Awake turns them into display strings.
        /// </summary>
        [SerializeField] private float _silverPartBonus;
        [SerializeField] private float _goldPartBonus;
        /// <summary>
        /// Built once in Awake from the bonus fields. A bonus changed later in play is not shown
        /// here until the object is created again.
        /// </summary>
        [HideInInspector] public string bronzePartBonusString;
        [HideInInspector] public string silverPartBonusString;
        [HideInInspector] public string goldPartBonusString;

        //Obsolescence Field
        [Header("Parts Obsolescence")]
        [Space(10)]
        [SerializeField] private ObsolescenceController _obsolescencePart;
        /// <summary>
        /// Passed unchanged as the last argument to every obsolescence view update, next to the
        /// slot's current month obsolescence count. It also defaults to 0.
        /// </summary>
        [HideInInspector] public int obsolescenceUseTime;

        #endregion

        #region Components setter/getter
        /// <summary>
        /// Stays null until the first instance's Awake has run, so callers in other Awake methods
        /// may find it unset.
        /// </summary>
        public static OrderPartsManager INSTANCE
        {
            get
            {
                return _INSTANCE;
            }
        }

        /// <summary>
        /// Writing this property has the same effect as calling the matching select method.
        /// </summary>
        public PartType CurrentPartTypeSelected
        {
            get
            {
                return _currentPartTypeSelected;
            }
            set
            {
                _currentPartTypeSelected = value;
            }
        }

        public BikeNumber CurrentBikeSelected
        {
            get
            {
                return _currentBikeSelected;
            }
            set
            {
                _currentBikeSelected = value;
            }
        }

        /// <summary>
        /// Read-only for other objects. These properties return the raw inspector value, while the
        /// display strings hold it scaled by 100.
        /// </summary>
        public float BronzePartBonus
        {
            get
            {
                return _bronzePartBonus;
            }
        }

        public float SilverPartBonus
        {
            get
            {
                return _silverPartBonus;
            }
        }

        public float GoldPartBonus
        {
            get
            {
                return _goldPartBonus;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Registers the singleton first, then resolves the components and builds the bonus
        /// strings. A second instance throws before any component is resolved, so its fields stay
        /// null.
        /// </summary>
        private void Awake()
        {
            //Singleton
            if (_INSTANCE == null)
            {
                // Both controllers get this manager before the instance is published, so anything
                // they read from INSTANCE during Init will still find it null.
                _expectationPart.Init(this);
                _obsolescencePart.Init(this);
                _INSTANCE = this;
            }

            else
            {
                // Throwing inside Awake stops the rest of this method for the duplicate, but the
                // duplicate GameObject itself is not destroyed.
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            }

            //GetComponent player team data
            _teamData = _teamDataObj.GetComponent<PlayerTeamData>();

            //GetComponent save Part management
            _savePartManagement = _savePartManagementObject.GetComponent<SavePartManager>();

            //GetComponent PArt table
            _partTable = _partTableObj.GetComponent<PlayMakerArrayListProxy>();

            //bonus part Strings
            bronzePartBonusString = "+ " + (_bronzePartBonus * 100).ToString();
            // Each bonus is scaled to a percentage and given a plus sign. For example, a bonus of
            // 0.5 gives 50, so the string reads "+ 50". float.ToString uses the current culture,
            // so fractional values may print with a comma as the decimal separator.
            silverPartBonusString = "+ " + (_silverPartBonus * 100).ToString();
            goldPartBonusString = "+ " + (_goldPartBonus * 100).ToString();
        }

        #region Bike 1
        public void UpdateBike1CENAvailabilityViews()
        {
            // Each single-slot update sends the controller the slot's fill image and text, the
            // slot's current month cooldown from team 1, and the shared expectationPartMonth. The
            // other two bike 1 updates differ only in which CEX or TSP fields they pick.
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike1CENMonthCooldownFillImage, _expectationPart.Bike1CENAvailableValueText, _teamData.PlayerTeamTeam1.Bike1CENCurrentMonthCooldown, expectationPartMonth);
        }

        public void UpdateBike1CEXAvailabilityViews()
        {
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike1CEXMonthCooldownFillImage, _expectationPart.Bike1CEXAvailableValueText, _teamData.PlayerTeamTeam1.Bike1CEXCurrentMonthCooldown, expectationPartMonth);
        }

        public void UpdateBike1TSPAvailabilityViews()
        {
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike1TSPMonthCooldownFillImage, _expectationPart.Bike1TSPAvailableValueText, _teamData.PlayerTeamTeam1.Bike1TSPCurrentMonthCooldown, expectationPartMonth);
        }

        /// <summary>
        /// Uses the obsolescence controller's fill image and text for the slot, with the slot's
        /// current month obsolescence and the shared obsolescenceUseTime. The CEX and TSP versions
        /// follow the same pattern.
        /// </summary>
        public void UpdateBike1CENObsolescenceViews()
        {
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike1CENObsolescenceFillImage, _obsolescencePart.Bike1CENObsolescenceText, _teamData.PlayerTeamTeam1.Bike1CENCurrentMonthObsolescence, obsolescenceUseTime);
        }

        public void UpdateBike1CEXObsolescenceViews()
        {
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike1CEXObsolescenceFillImage, _obsolescencePart.Bike1CEXObsolescenceText, _teamData.PlayerTeamTeam1.Bike1CEXCurrentMonthObsolescence, obsolescenceUseTime);
        }

        public void UpdateBike1TSPObsolescenceViews()
        {
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike1TSPObsolescenceFillImage, _obsolescencePart.Bike1TSPObsolescenceText, _teamData.PlayerTeamTeam1.Bike1TSPCurrentMonthObsolescence, obsolescenceUseTime);
        }
        #endregion

        #region Bike 2
        /// <summary>
        /// The bike 2 updates mirror the bike 1 ones but read PlayerTeamTeam2 and the Bike2
        /// controller fields.
        /// </summary>
        public void UpdateBike2CENAvailabilityViews()
        {
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike2CENMonthCooldownFillImage, _expectationPart.Bike2CENAvailableValueText, _teamData.PlayerTeamTeam2.Bike2CENCurrentMonthCooldown, expectationPartMonth);
        }

        public void UpdateBike2CEXAvailabilityViews()
        {
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike2CEXMonthCooldownFillImage, _expectationPart.Bike2CEXAvailableValueText, _teamData.PlayerTeamTeam2.Bike2CEXCurrentMonthCooldown, expectationPartMonth);
        }

        public void UpdateBike2TSPAvailabilityViews()
        {
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike2TSPMonthCooldownFillImage, _expectationPart.Bike2TSPAvailableValueText, _teamData.PlayerTeamTeam2.Bike2TSPCurrentMonthCooldown, expectationPartMonth);
        }

        /// <summary>
        /// Bike 2 obsolescence follows the same pattern, reading team 2's current month
        /// obsolescence for the slot.
        /// </summary>
        public void UpdateBike2CENObsolescenceViews()
        {
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike2CENObsolescenceFillImage, _obsolescencePart.Bike2CENObsolescenceText, _teamData.PlayerTeamTeam2.Bike2CENCurrentMonthObsolescence, obsolescenceUseTime);
        }

        public void UpdateBike2CEXObsolescenceViews()
        {
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike2CEXObsolescenceFillImage, _obsolescencePart.Bike2CEXObsolescenceText, _teamData.PlayerTeamTeam2.Bike2CEXCurrentMonthObsolescence, obsolescenceUseTime);
        }

        public void UpdateBike2TSPObsolescenceViews()
        {
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike2TSPObsolescenceFillImage, _obsolescencePart.Bike2TSPObsolescenceText, _teamData.PlayerTeamTeam2.Bike2TSPCurrentMonthObsolescence, obsolescenceUseTime);
        }
        #endregion

        #region Global
        /// <summary>
        /// Only touches the fill image for the slot; the cooldown value in team data and the
        /// availability text stay as they were.
        /// </summary>
        public void resetBike1CENExpectationFillAmount()
        {
            _expectationPart.resetExpectationFillAmount(_expectationPart.Bike1CENMonthCooldownFillImage);
        }

        public void resetBike1CEXExpectationFillAmount()
        {
            _expectationPart.resetExpectationFillAmount(_expectationPart.Bike1CEXMonthCooldownFillImage);
        }

        public void resetBike1TSPExpectationFillAmount()
        {
            _expectationPart.resetExpectationFillAmount(_expectationPart.Bike1TSPMonthCooldownFillImage);
        }

        public void resetBike2CENExpectationFillAmount()
        {
            _expectationPart.resetExpectationFillAmount(_expectationPart.Bike2CENMonthCooldownFillImage);
        }

        public void resetBike2CEXExpectationFillAmount()
        {
            _expectationPart.resetExpectationFillAmount(_expectationPart.Bike2CEXMonthCooldownFillImage);
        }

        public void resetBike2TSPExpectationFillAmount()
        {
            _expectationPart.resetExpectationFillAmount(_expectationPart.Bike2TSPMonthCooldownFillImage);
        }

        /// <summary>
        /// Makes the same six calls as the three bike 1 availability methods and the three bike 1
        /// obsolescence methods, in that order, so it refreshes every team 1 slot at once.
        /// </summary>
        public void UpdateAllTeam1AvailabilityAndObsolescenceViews()
        {
            //AVAILABILITY AMOUNT TEXT BIKE 1
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike1CENMonthCooldownFillImage, _expectationPart.Bike1CENAvailableValueText, _teamData.PlayerTeamTeam1.Bike1CENCurrentMonthCooldown, expectationPartMonth);
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike1CEXMonthCooldownFillImage, _expectationPart.Bike1CEXAvailableValueText, _teamData.PlayerTeamTeam1.Bike1CEXCurrentMonthCooldown, expectationPartMonth);
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike1TSPMonthCooldownFillImage, _expectationPart.Bike1TSPAvailableValueText, _teamData.PlayerTeamTeam1.Bike1TSPCurrentMonthCooldown, expectationPartMonth);

            //OBSOLESCENCE AMOUNT TEXT BIKE 1
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike1CENObsolescenceFillImage, _obsolescencePart.Bike1CENObsolescenceText, _teamData.PlayerTeamTeam1.Bike1CENCurrentMonthObsolescence, obsolescenceUseTime);
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike1CEXObsolescenceFillImage, _obsolescencePart.Bike1CEXObsolescenceText, _teamData.PlayerTeamTeam1.Bike1CEXCurrentMonthObsolescence, obsolescenceUseTime);
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike1TSPObsolescenceFillImage, _obsolescencePart.Bike1TSPObsolescenceText, _teamData.PlayerTeamTeam1.Bike1TSPCurrentMonthObsolescence, obsolescenceUseTime);
        }

        /// <summary>
        /// The team 2 version of the refresh above, making the same six calls with the bike 2
        /// fields.
        /// </summary>
        public void UpdateAllTeam2AvailabilityAndObsolescenceViews()
        {
            //AVAILABILITY AMOUNT TEXT BIKE 2
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike2CENMonthCooldownFillImage, _expectationPart.Bike2CENAvailableValueText, _teamData.PlayerTeamTeam2.Bike2CENCurrentMonthCooldown, expectationPartMonth);
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike2CEXMonthCooldownFillImage, _expectationPart.Bike2CEXAvailableValueText, _teamData.PlayerTeamTeam2.Bike2CEXCurrentMonthCooldown, expectationPartMonth);
            _expectationPart.UpdateExpectationPartViews(_expectationPart.Bike2TSPMonthCooldownFillImage, _expectationPart.Bike2TSPAvailableValueText, _teamData.PlayerTeamTeam2.Bike2TSPCurrentMonthCooldown, expectationPartMonth);

            //OBSOLESCENCE AMOUNT TEXT BIKE 2
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike2CENObsolescenceFillImage, _obsolescencePart.Bike2CENObsolescenceText, _teamData.PlayerTeamTeam2.Bike2CENCurrentMonthObsolescence, obsolescenceUseTime);
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike2CEXObsolescenceFillImage, _obsolescencePart.Bike2CEXObsolescenceText, _teamData.PlayerTeamTeam2.Bike2CEXCurrentMonthObsolescence, obsolescenceUseTime);
            _obsolescencePart.UpdateObsolescencePartViews(_obsolescencePart.Bike2TSPObsolescenceFillImage, _obsolescencePart.Bike2TSPObsolescenceText, _teamData.PlayerTeamTeam2.Bike2TSPCurrentMonthObsolescence, obsolescenceUseTime);
        }
        #endregion

        #region Selections
        //Part
        public void selectCornerEntryPartType()
        {
            // Only the selection changes here; no event is sent, so the UI is not redrawn until an
            // order, store or equip call acts on the selection.
            _currentPartTypeSelected = PartType.CornerEntryPart;
        }

        public void selectCornerExitPartType()
        {
            _currentPartTypeSelected = PartType.CornerExitPart;
        }

        public void selectTopSpeedPartType()
        {
            _currentPartTypeSelected = PartType.TopSpeedPart;
        }

        //Bike
        public void selectBike1()
        {
            // Along with the part type selected, this decides which slot the later order, store
            // and equip calls act on.
            _currentBikeSelected = BikeNumber.Bike1;
        }

        public void selectBike2()
        {
            _currentBikeSelected = BikeNumber.Bike2;
        }
        #endregion
        #region Order Part

        /// <summary>
        /// Marks the selected slot as ordered in team data, then sends two FSM events: one to
        /// switch the slot's UI to its ordered look and one to start its month cooldown. The status
        /// is written before the events, so FSM states that read team data see PartOrdered.
        /// </summary>
        public void setPartStatusToPartOrderedAndSetCurrentMonthCooldown()
        {
            //set part in memory and sends events using playmakerFSMs in the good UI Panel.

            if (_currentBikeSelected == BikeNumber.Bike1)
            {
                // The part type switch has no default branch, so an unlisted value changes nothing
                // and sends no event.
                switch (_currentPartTypeSelected)

                {
                    case PartType.CornerEntryPart:
                        _teamData.PlayerTeamTeam1.Bike1CENPartStatus = OrderPartState.PartOrdered;
                        // Event names are matched to the FSM's events by exact string. Renaming an
                        // event in the FSM without changing the string here means the event is
                        // never handled.
                        _orderPartManagementFSM.SendEvent("SetBike1CENPartOrderedUI");
                        _orderPartManagementFSM.SendEvent("SetBike1CENMonthCooldown");
                        break;

                    case PartType.CornerExitPart:
                        _teamData.PlayerTeamTeam1.Bike1CEXPartStatus = OrderPartState.PartOrdered;
                        _orderPartManagementFSM.SendEvent("SetBike1CEXPartOrderedUI");
                        // The FSM must define this exact name, which orders its words differently
                        // from the other cooldown events.
                        _orderPartManagementFSM.SendEvent("SetBike1MonthCooldownCEX");
                        break;

                    case PartType.TopSpeedPart:
                        _teamData.PlayerTeamTeam1.Bike1TSPPartStatus = OrderPartState.PartOrdered;
                        _orderPartManagementFSM.SendEvent("SetBike1TSPPartOrderedUI");
                        _orderPartManagementFSM.SendEvent("SetBike1TSPMonthCooldown");
                        break;
                }
            }
            else
            {
                // Any value that is not Bike1 reaches this branch, which writes only team 2
                // fields.
                switch (_currentPartTypeSelected)

                {
                    case PartType.CornerEntryPart:
                        _teamData.PlayerTeamTeam2.Bike2CENPartStatus = OrderPartState.PartOrdered;
                        _orderPartManagementFSM.SendEvent("SetBike2CENPartOrderedUI");
                        _orderPartManagementFSM.SendEvent("SetBike2CENMonthCooldown");
                        break;

                    case PartType.CornerExitPart:
                        _teamData.PlayerTeamTeam2.Bike2CEXPartStatus = OrderPartState.PartOrdered;
                        _orderPartManagementFSM.SendEvent("SetBike2CEXPartOrderedUI");
                        _orderPartManagementFSM.SendEvent("SetBike2CEXMonthCooldown");
                        break;

                    case PartType.TopSpeedPart:
                        _teamData.PlayerTeamTeam2.Bike2TSPPartStatus = OrderPartState.PartOrdered;
                        _orderPartManagementFSM.SendEvent("SetBike2TSPPartOrderedUI");
                        _orderPartManagementFSM.SendEvent("SetBike2TSPMonthCooldown");
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the selected slot's available part into its stored slot, sets the status to
        /// Stored, clears the available part and raises the save manager's erase flag for it. It
        /// then tells the FSM to make the stored part draggable.
        /// </summary>
        public void StoreAvailablePart()
        {
            //set part in memory and sends events using playmakerFSMs in the good UI Panel.
            //BIKE 1
            if (_currentBikeSelected == BikeNumber.Bike1)
            {
                switch (_currentPartTypeSelected)
                {
                    case PartType.CornerEntryPart:
                        // The copy has to come before the clear below; if the order were reversed,
                        // the stored slot would receive null.
                        _teamData.PlayerTeamTeam1.Bike1StoredCENPart = _teamData.PlayerTeamTeam1.Bike1AvailableCENPart;
                        _teamData.PlayerTeamTeam1.Bike1CENPartStatus = OrderPartState.Stored;
                        _teamData.PlayerTeamTeam1.Bike1AvailableCENPart = null;
                        // Raises a flag only. Erasing the saved available entry is left to
                        // whatever code checks this flag on the save manager.
                        _savePartManagement.Bike1CENAvailableHasToBeErased = true;
                        // The CEX events in this method end in "UI" and the CEN and TSP ones do
                        // not, so each string must be kept exactly as the FSM defines it.
                        _orderPartManagementFSM.SendEvent("SetBike1CENStoredDraggable");
                        break;

                    case PartType.CornerExitPart:
                        _teamData.PlayerTeamTeam1.Bike1StoredCEXPart = _teamData.PlayerTeamTeam1.Bike1AvailableCEXPart;
                        _teamData.PlayerTeamTeam1.Bike1CEXPartStatus = OrderPartState.Stored;
                        _teamData.PlayerTeamTeam1.Bike1AvailableCEXPart = null;
                        _savePartManagement.Bike1CEXAvailableHasToBeErased = true;
                        _orderPartManagementFSM.SendEvent("SetBike1CEXStoredDraggableUI");
                        break;

                    case PartType.TopSpeedPart:
                        _teamData.PlayerTeamTeam1.Bike1StoredTSPPart = _teamData.PlayerTeamTeam1.Bike1AvailableTSPPart;
                        _teamData.PlayerTeamTeam1.Bike1TSPPartStatus = OrderPartState.Stored;
                        _teamData.PlayerTeamTeam1.Bike1AvailableTSPPart = null;
                        _savePartManagement.Bike1TSPAvailableHasToBeErased = true;
                        _orderPartManagementFSM.SendEvent("SetBike1TSPStoredDraggable");
                        break;
                }
            }
            //BIKE 2
            else
            {
                // Bike 2 follows the same three steps on team 2's fields, with the same CEX event
                // naming.
                switch (_currentPartTypeSelected)
                {
                    case PartType.CornerEntryPart:
                        _teamData.PlayerTeamTeam2.Bike2StoredCENPart = _teamData.PlayerTeamTeam2.Bike2AvailableCENPart;
                        _teamData.PlayerTeamTeam2.Bike2CENPartStatus = OrderPartState.Stored;
                        _teamData.PlayerTeamTeam2.Bike2AvailableCENPart = null;
                        _savePartManagement.Bike2CENAvailableHasToBeErased = true;
                        _orderPartManagementFSM.SendEvent("SetBike2CENStoredDraggable");
                        break;

                    case PartType.CornerExitPart:
                        _teamData.PlayerTeamTeam2.Bike2StoredCEXPart = _teamData.PlayerTeamTeam2.Bike2AvailableCEXPart;
                        _teamData.PlayerTeamTeam2.Bike2CEXPartStatus = OrderPartState.Stored;
                        _teamData.PlayerTeamTeam2.Bike2AvailableCEXPart = null;
                        _savePartManagement.Bike2CEXAvailableHasToBeErased = true;
                        _orderPartManagementFSM.SendEvent("SetBike2CEXStoredDraggableUI");
                        break;

                    case PartType.TopSpeedPart:
                        _teamData.PlayerTeamTeam2.Bike2StoredTSPPart = _teamData.PlayerTeamTeam2.Bike2AvailableTSPPart;
                        _teamData.PlayerTeamTeam2.Bike2TSPPartStatus = OrderPartState.Stored;
                        _teamData.PlayerTeamTeam2.Bike2AvailableTSPPart = null;
                        _savePartManagement.Bike2TSPAvailableHasToBeErased = true;
                        _orderPartManagementFSM.SendEvent("SetBike2TSPStoredDraggable");
                        break;
                }
            }
        }

        /// <summary>
        /// Moves the stored part into the equipped slot, sets the status back to OrderPart, flags
        /// the saved stored entry for erasure and sets the matching characteristic from the part's
        /// rarity. Unlike the order and store methods, it sends no FSM event.
        /// </summary>
        public void EquipPart()
        {
            if (_currentBikeSelected == BikeNumber.Bike1)
            {
                switch (_currentPartTypeSelected)
                {
                    case PartType.CornerEntryPart:
                        // The stored part must be set before this call. The rarity switch below
                        // reads its PartRarity, and a null stored part throws at that point, after
                        // the equipped slot and status have already changed.
                        _teamData.PlayerTeamTeam1.Bike1EquipedCENPart = _teamData.PlayerTeamTeam1.Bike1StoredCENPart;
                        // Putting the status back to OrderPart reopens the slot for a new order
                        // while the part stays equipped.
                        _teamData.PlayerTeamTeam1.Bike1CENPartStatus = OrderPartState.OrderPart;
                        _savePartManagement.Bike1CENStoredHasToBeErased = true;

                        // The rarity is read from the stored reference, which still points to the
                        // part just equipped; it is only cleared after the switch.
                        switch (_teamData.PlayerTeamTeam1.Bike1StoredCENPart.PartRarity)
                        {
                            case PartRarity.Bronze:
                                // The characteristic is set from its base value, not from its
                                // current one. For example, a base of 1.0 with a gold bonus of 0.3
                                // gives 1.3 whatever part was equipped before, so the bonuses
                                // never stack.
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerEntry = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerEntry + _bronzePartBonus;
                                break;

                            case PartRarity.Silver:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerEntry = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerEntry + _silverPartBonus;
                                break;

                            case PartRarity.Gold:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerEntry = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerEntry + _goldPartBonus;
                                break;

                            // A rarity outside the three cases leaves the characteristic as it
                            // was, even though the new part is equipped.
                            default:
                                break;
                        }

                        // The stored slot is cleared only after its rarity has been read.
                        _teamData.PlayerTeamTeam1.Bike1StoredCENPart = null;
                        break;

                    case PartType.CornerExitPart:
                        _teamData.PlayerTeamTeam1.Bike1EquipedCEXPart = _teamData.PlayerTeamTeam1.Bike1StoredCEXPart;
                        _teamData.PlayerTeamTeam1.Bike1CEXPartStatus = OrderPartState.OrderPart;
                        _savePartManagement.Bike1CEXStoredHasToBeErased = true;

                        // Corner exit uses the same steps as corner entry, on the CornerExit base
                        // and characteristic.
                        switch (_teamData.PlayerTeamTeam1.Bike1StoredCEXPart.PartRarity)
                        {
                            case PartRarity.Bronze:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerExit = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerExit + _bronzePartBonus;
                                break;

                            case PartRarity.Silver:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerExit = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerExit + _silverPartBonus;
                                break;

                            case PartRarity.Gold:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerExit = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerExit + _goldPartBonus;
                                break;

                            default:
                                break;
                        }

                        _teamData.PlayerTeamTeam1.Bike1StoredCEXPart = null;
                        break;

                    case PartType.TopSpeedPart:
                        _teamData.PlayerTeamTeam1.Bike1EquipedTSPPart = _teamData.PlayerTeamTeam1.Bike1StoredTSPPart;
                        _teamData.PlayerTeamTeam1.Bike1TSPPartStatus = OrderPartState.OrderPart;
                        _savePartManagement.Bike1TSPStoredHasToBeErased = true;

                        // Top speed uses the same steps, on the BaseTopSpeed and TopSpeed values.
                        switch (_teamData.PlayerTeamTeam1.Bike1StoredTSPPart.PartRarity)
                        {
                            case PartRarity.Bronze:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.TopSpeed = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseTopSpeed + _bronzePartBonus;
                                break;

                            case PartRarity.Silver:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.TopSpeed = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseTopSpeed + _silverPartBonus;
                                break;

                            case PartRarity.Gold:
                                _teamData.PlayerTeamTeam1.Bike1.Characteristics.TopSpeed = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseTopSpeed + _goldPartBonus;
                                break;

                            default:
                                break;
                        }

                        _teamData.PlayerTeamTeam1.Bike1StoredTSPPart = null;
                        break;
                }
            }
            else
            {
                // Bike 2 repeats the three cases on team 2's slots and its Bike2 characteristics.
                switch (_currentPartTypeSelected)
                {
                    case PartType.CornerEntryPart:
                        _teamData.PlayerTeamTeam2.Bike2EquipedCENPart = _teamData.PlayerTeamTeam2.Bike2StoredCENPart;
                        _teamData.PlayerTeamTeam2.Bike2CENPartStatus = OrderPartState.OrderPart;
                        _savePartManagement.Bike2CENStoredHasToBeErased = true;

                        // As for bike 1, a null stored part throws here after the equipped slot
                        // and status have been written.
                        switch (_teamData.PlayerTeamTeam2.Bike2StoredCENPart.PartRarity)
                        {
                            case PartRarity.Bronze:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerEntry = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerEntry + _bronzePartBonus;
                                break;

                            case PartRarity.Silver:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerEntry = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerEntry + _silverPartBonus;
                                break;

                            case PartRarity.Gold:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerEntry = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerEntry + _goldPartBonus;
                                break;

                            default:
                                break;
                        }

                        // The stored reference is cleared last, as in the bike 1 cases.
                        _teamData.PlayerTeamTeam2.Bike2StoredCENPart = null;
                        break;

                    case PartType.CornerExitPart:
                        _teamData.PlayerTeamTeam2.Bike2EquipedCEXPart = _teamData.PlayerTeamTeam2.Bike2StoredCEXPart;
                        _teamData.PlayerTeamTeam2.Bike2CEXPartStatus = OrderPartState.OrderPart;
                        _savePartManagement.Bike2CEXStoredHasToBeErased = true;

                        switch (_teamData.PlayerTeamTeam2.Bike2StoredCEXPart.PartRarity)
                        {
                            case PartRarity.Bronze:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerExit = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerExit + _bronzePartBonus;
                                break;

                            case PartRarity.Silver:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerExit = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerExit + _silverPartBonus;
                                break;

                            case PartRarity.Gold:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerExit = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerExit + _goldPartBonus;
                                break;

                            default:
                                break;
                        }

                        _teamData.PlayerTeamTeam2.Bike2StoredCEXPart = null;
                        break;

                    case PartType.TopSpeedPart:
                        _teamData.PlayerTeamTeam2.Bike2EquipedTSPPart = _teamData.PlayerTeamTeam2.Bike2StoredTSPPart;
                        _teamData.PlayerTeamTeam2.Bike2TSPPartStatus = OrderPartState.OrderPart;
                        _savePartManagement.Bike2TSPStoredHasToBeErased = true;

                        switch (_teamData.PlayerTeamTeam2.Bike2StoredTSPPart.PartRarity)
                        {
                            case PartRarity.Bronze:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.TopSpeed = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseTopSpeed + _bronzePartBonus;
                                break;

                            case PartRarity.Silver:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.TopSpeed = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseTopSpeed + _silverPartBonus;
                                break;

                            case PartRarity.Gold:
                                _teamData.PlayerTeamTeam2.Bike2.Characteristics.TopSpeed = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseTopSpeed + _goldPartBonus;
                                break;

                            default:
                                break;
                        }

                        _teamData.PlayerTeamTeam2.Bike2StoredTSPPart = null;
                        break;
                }
            }
        }
        #endregion
        #region Downgrade
        /// <summary>
        /// Moves the equipped corner entry part down one rarity. Gold becomes Silver and Silver
        /// becomes Bronze, with CornerEntry set to its base plus the lower bonus. A Bronze part is
        /// left unchanged. The equipped part must not be null, since its rarity is read first.
        /// </summary>
        public void Bike1CENPartRarityDowngrade()
        {
            // Nothing here checks that a part is equipped; a null equipped part throws at this
            // read.
            switch (_teamData.PlayerTeamTeam1.Bike1EquipedCENPart.PartRarity)
            {
                case PartRarity.Gold:
                    // The Gold case takes its replacement from index 1 of the part table and pairs
                    // it with the silver bonus. Whichever part sits at that index becomes the
                    // equipped part, while the characteristic is set from the silver bonus either
                    // way.
                    _teamData.PlayerTeamTeam1.Bike1EquipedCENPart = _partTable.preFillGameObjectList[1].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerEntry = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerEntry + _silverPartBonus;
                    break;

                case PartRarity.Silver:
                    // The Silver case takes its replacement from index 0 and pairs it with the
                    // bronze bonus. For example, a base of 1.0 with a bronze bonus of 0.1 sets
                    // CornerEntry to 1.1.
                    _teamData.PlayerTeamTeam1.Bike1EquipedCENPart = _partTable.preFillGameObjectList[0].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerEntry = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerEntry + _bronzePartBonus;
                    break;

                // Bronze falls through here, since there is no lower rank to step down to.
                default:
                    break;
            }
        }

        /// <summary>
        /// Corner exit downgrades take their replacements from indices 4 and 3 of the part table,
        /// and set CornerExit from its base plus the silver or bronze bonus.
        /// </summary>
        public void Bike1CEXPartRarityDowngrade()
        {
            switch (_teamData.PlayerTeamTeam1.Bike1EquipedCEXPart.PartRarity)
            {
                case PartRarity.Gold:
                    // If the list has fewer than five entries, this read throws an out-of-range
                    // exception.
                    _teamData.PlayerTeamTeam1.Bike1EquipedCEXPart = _partTable.preFillGameObjectList[4].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerExit = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerExit + _silverPartBonus;
                    break;

                case PartRarity.Silver:
                    _teamData.PlayerTeamTeam1.Bike1EquipedCEXPart = _partTable.preFillGameObjectList[3].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam1.Bike1.Characteristics.CornerExit = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseCornerExit + _bronzePartBonus;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Top speed downgrades read indices 7 and 6, so the prefilled list needs at least eight
        /// entries before a Gold top speed part can be downgraded.
        /// </summary>
        public void Bike1TSPPartRarityDowngrade()
        {
            switch (_teamData.PlayerTeamTeam1.Bike1EquipedTSPPart.PartRarity)
            {
                case PartRarity.Gold:
                    // As in equip, TopSpeed is set to its base plus the new bonus, not reduced
                    // from its current value.
                    _teamData.PlayerTeamTeam1.Bike1EquipedTSPPart = _partTable.preFillGameObjectList[7].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam1.Bike1.Characteristics.TopSpeed = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseTopSpeed + _silverPartBonus;
                    break;

                case PartRarity.Silver:
                    _teamData.PlayerTeamTeam1.Bike1EquipedTSPPart = _partTable.preFillGameObjectList[6].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam1.Bike1.Characteristics.TopSpeed = _teamData.PlayerTeamTeam1.Bike1.Characteristics.BaseTopSpeed + _bronzePartBonus;
                    break;

                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Bike 2 uses the same part table entries as bike 1, indices 1 and 0 for corner entry, and
        /// writes the team 2 slot and characteristics.
        /// </summary>
        public void Bike2CENPartRarityDowngrade()
        {
            switch (_teamData.PlayerTeamTeam2.Bike2EquipedCENPart.PartRarity)
            {
                case PartRarity.Gold:
                    // The same PartData component is shared by both bikes when each is downgraded
                    // to the same rarity.
                    _teamData.PlayerTeamTeam2.Bike2EquipedCENPart = _partTable.preFillGameObjectList[1].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerEntry = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerEntry + _silverPartBonus;
                    break;

                case PartRarity.Silver:
                    _teamData.PlayerTeamTeam2.Bike2EquipedCENPart = _partTable.preFillGameObjectList[0].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerEntry = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerEntry + _bronzePartBonus;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Corner exit for bike 2 reads indices 4 and 3, as bike 1 does.
        /// </summary>
        public void Bike2CEXPartRarityDowngrade()
        {
            switch (_teamData.PlayerTeamTeam2.Bike2EquipedCEXPart.PartRarity)
            {
                case PartRarity.Gold:
                    _teamData.PlayerTeamTeam2.Bike2EquipedCEXPart = _partTable.preFillGameObjectList[4].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerExit = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerExit + _silverPartBonus;
                    break;

                case PartRarity.Silver:
                    _teamData.PlayerTeamTeam2.Bike2EquipedCEXPart = _partTable.preFillGameObjectList[3].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam2.Bike2.Characteristics.CornerExit = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseCornerExit + _bronzePartBonus;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Top speed for bike 2 reads indices 7 and 6, as bike 1 does. A Bronze part, or one whose
        /// rarity is not in the switch, is left as it is.
        /// </summary>
        public void Bike2TSPPartRarityDowngrade()
        {
            switch (_teamData.PlayerTeamTeam2.Bike2EquipedTSPPart.PartRarity)
            {
                case PartRarity.Gold:
                    _teamData.PlayerTeamTeam2.Bike2EquipedTSPPart = _partTable.preFillGameObjectList[7].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam2.Bike2.Characteristics.TopSpeed = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseTopSpeed + _silverPartBonus;
                    break;

                case PartRarity.Silver:
                    _teamData.PlayerTeamTeam2.Bike2EquipedTSPPart = _partTable.preFillGameObjectList[6].GetComponent<global::Data.PartData>();
                    _teamData.PlayerTeamTeam2.Bike2.Characteristics.TopSpeed = _teamData.PlayerTeamTeam2.Bike2.Characteristics.BaseTopSpeed + _bronzePartBonus;
                    break;

                default:
                    break;
            }
        }
        #endregion
    }
    #endregion
}
