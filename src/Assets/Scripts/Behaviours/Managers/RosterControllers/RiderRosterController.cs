/*
 * Fills the rider part of a roster screen. It is a serializable bundle of UI references assigned
 * in the Inspector: it writes a RiderData's name, race number, wage and three characteristics into
 * labels, images and fill bars, and switches the overview panel and the 3D rider root on or off.
 * No state is kept apart from those references, so every update overwrites whatever the previous
 * call wrote. The caller supplies the portrait and flag sprites and decides when each panel is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;



namespace TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers
{
    /// <summary>
    /// A plain serializable class rather than a component, so it lives as a field of an owning
    /// behaviour that wires these references in the Inspector.
    /// </summary>
    [System.Serializable]
    public class RiderRosterController
    {
        [Header("3D Rider")]

        [SerializeField] private GameObject _riderRootGO;

        /// <summary>
        /// Five list slots, addressed by index 0 to 4 in UpdateRidersListNames.
        /// </summary>
        [Header("Riders List Names")]

        [SerializeField] private TextMeshProUGUI _rider1Name;
        [SerializeField] private TextMeshProUGUI _rider2Name;
        [SerializeField] private TextMeshProUGUI _rider3Name;
        [SerializeField] private TextMeshProUGUI _rider4Name;
        [SerializeField] private TextMeshProUGUI _rider5Name;

        [Space(10f)]
        [Header("Rider Overview")]

        [SerializeField] private GameObject _riderOverviewGO;
        [SerializeField] private TextMeshProUGUI _riderName;
        [SerializeField] private Image _riderPortrait;
        [SerializeField] private Image _riderFlag;
        [SerializeField] private TextMeshProUGUI _riderRaceNumber;
        [SerializeField] private TextMeshProUGUI _riderCornerEntryText;
        [SerializeField] private TextMeshProUGUI _riderCornerExitText;
        [SerializeField] private TextMeshProUGUI _riderTopSpeedText;
        [SerializeField] private Image _riderCornerEntryFiller;
        [SerializeField] private Image _riderCornerExitFiller;
        [SerializeField] private Image _riderTopSpeedFiller;
        [SerializeField] private TextMeshProUGUI _riderWage;

        [Space(10f)]
        [Header("Contract Offer View")]

        [SerializeField] private TextMeshProUGUI _contractRiderName;


        public GameObject RiderRootGO => _riderRootGO;


        public void UpdateContractOfferViews(RiderData rider)
        {
            _contractRiderName.text = rider.Information.Name;
        }

        public void UpdateRiderOverview(RiderData rider, Sprite riderPortrait, Sprite riderFlag)
        {
            _riderName.text = rider.Information.Name;
            _riderPortrait.sprite = riderPortrait;
            _riderFlag.sprite = riderFlag;
            // The race number is printed as-is through ToString, with no padding or prefix.
            _riderRaceNumber.text = rider.Information.RaceNumber.ToString();
            _riderWage.text = rider.Information.MonthlyWage.ToString() + " $";
            // Each characteristic is shown as a percentage of a 0..1 fraction: a TopSpeed of 0.6
            // gives "60" in the text and a bar filled to 60 percent. The product is not rounded,
            // so inputs with more digits print decimals.
            _riderCornerEntryText.text = (rider.Characteristics.CornerEntry * 100f).ToString();
            _riderCornerExitText.text = (rider.Characteristics.CornerExit * 100f).ToString();
            _riderTopSpeedText.text = (rider.Characteristics.TopSpeed * 100f).ToString();
            // The bars take the unscaled fraction. Unity clamps fillAmount to 0..1, so
            // out-of-range data is capped in the bar but not in the text above.
            _riderCornerEntryFiller.fillAmount = rider.Characteristics.CornerEntry;
            _riderCornerExitFiller.fillAmount = rider.Characteristics.CornerExit;
            _riderTopSpeedFiller.fillAmount = rider.Characteristics.TopSpeed;
        }

        /// <summary>
        /// riderIndex 0 targets _rider1Name, up to 4 for _rider5Name. Any other index falls through
        /// the switch, and no label changes.
        /// </summary>
        public void UpdateRidersListNames(int riderIndex, RiderData rider)
        {
            switch(riderIndex)
            {
                case 0:
                    _rider1Name.text = rider.Information.Name;
                    break;
                case 1:
                    _rider2Name.text = rider.Information.Name; 
                    break;
                case 2:
                    _rider3Name.text = rider.Information.Name;
                    break;
                case 3:
                    _rider4Name.text = rider.Information.Name;
                    break;
                case 4:
                    _rider5Name.text = rider.Information.Name;
                    break;
            }
        }

        public void ShowRiderOverviewGameObject()
        {
            _riderOverviewGO.SetActive(true);
        }

        public void HideRiderOverviewGameObject()
        {
            _riderOverviewGO.SetActive(false);
        }

        /// <summary>
        /// Activating the root with SetActive also switches every child object of the 3D rider
        /// model.
        /// </summary>
        public void ShowRiderRootGameObject()
        {
            _riderRootGO.SetActive(true);
        }

        public void HideRiderRootGameObject()
        {
            _riderRootGO.SetActive(false);
        }
    }
}
