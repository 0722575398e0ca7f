/*
 * Shows the rarity of the part stored for the current bike and part type, passing it to the part
 * uncover view. Awake registers the single instance, hands it to that view and caches the team
 * data and order parts components. RevealPartFeatures reads the same team data slots that
 * OrderPartsMenuManager.CreatePart writes. Calling it after CreatePart therefore shows the part
 * just ordered for the same selection.
 */
using System;
using TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class OrderPartsRevealManager : MonoBehaviour
    {

        private PlayerTeamData _teamData;
        private OrderPartsManager _orderParts;
        
        #region Instance

        private static OrderPartsRevealManager _INSTANCE;
        /// <summary>
        /// Returns null until Awake has run on the scene instance.
        /// </summary>
        public static OrderPartsRevealManager   INSTANCE   { get { return _INSTANCE; } }
       

        #endregion

        #region SerializedFields

        [Header("Parts Uncover View")] [SerializeField] private PartUncoverController _partUncoveredView;

        [Space(10)]
        [Header("Player Team Data Object")] [SerializeField] private GameObject _teamDataObj;
        [Space(10)]
        [Header("Order Parts Object")] [SerializeField] private GameObject _orderPartsObj;
        #endregion

        #region PublicProperties

        /// <summary>
        /// Stays null until Awake has fetched the component from the order parts object.
        /// </summary>
        public OrderPartsManager OrderParts {get { return _orderParts; }}

        #endregion

        #region UnityCalls

        private void Awake()
        {
            if (_INSTANCE == null)
            {
                // Runs before the components below are cached, so OrderParts still returns null
                // while Init executes.
                _partUncoveredView.Init(this);
                _INSTANCE = this;
            }
            else
            {
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            }

            _teamData = _teamDataObj.GetComponent<PlayerTeamData>();
            _orderParts = _orderPartsObj.GetComponent<OrderPartsManager>();
        }
        
        #endregion
        
        #region PublicMethods

        /// <summary>
        /// Branches the same way CreatePart does: Bike1 reads Team1's Bike1 slots and any other
        /// bike reads Team2's Bike2 slots. A part type outside the three cases displays nothing.
        /// The selected slot must hold a part, because PartRarity is read from it directly.
        /// </summary>
        public void RevealPartFeatures()
        {
            if (_orderParts.CurrentBikeSelected == OrderPartsManager.BikeNumber.Bike1)
            {
                switch (_orderParts.CurrentPartTypeSelected)
                {
                    case OrderPartsManager.PartType.CornerEntryPart:
                        _partUncoveredView.displayRevealedPartFeatures(_teamData.PlayerTeamTeam1.Bike1AvailableCENPart.PartRarity);
                        break;
                    case OrderPartsManager.PartType.CornerExitPart:
                        _partUncoveredView.displayRevealedPartFeatures(_teamData.PlayerTeamTeam1.Bike1AvailableCEXPart.PartRarity);
                        break;
                    case OrderPartsManager.PartType.TopSpeedPart:
                        _partUncoveredView.displayRevealedPartFeatures(_teamData.PlayerTeamTeam1.Bike1AvailableTSPPart.PartRarity);
                        break;
                }
            }

            else
            {
                switch (_orderParts.CurrentPartTypeSelected)
                {
                    case OrderPartsManager.PartType.CornerEntryPart:
                        _partUncoveredView.displayRevealedPartFeatures(_teamData.PlayerTeamTeam2.Bike2AvailableCENPart.PartRarity);
                        break;
                    case OrderPartsManager.PartType.CornerExitPart:
                        _partUncoveredView.displayRevealedPartFeatures(_teamData.PlayerTeamTeam2.Bike2AvailableCEXPart.PartRarity);
                        break;
                    case OrderPartsManager.PartType.TopSpeedPart:
                        _partUncoveredView.displayRevealedPartFeatures(_teamData.PlayerTeamTeam2.Bike2AvailableTSPPart.PartRarity);
                        break;
                }
            }
        }

        
        #endregion
    }
}
