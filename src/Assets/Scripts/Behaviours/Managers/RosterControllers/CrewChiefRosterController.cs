/*
 * Drives the crew chief part of a roster screen. It is a serializable holder of UI references
 * assigned in the Inspector: it copies CrewChiefData values into text labels, images and fill
 * bars, and switches the overview panel and the 3D model root on and off. It keeps no state of its
 * own beyond those references, so each update method simply overwrites what the previous call
 * wrote. The caller chooses which crew chief to show, supplies the portrait and flag sprites, and
 * decides when each panel becomes visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;



namespace TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers
{
    /// <summary>
    /// Serializable so that an owning behaviour can hold it as a field and have its references
    /// wired in the Inspector; the class itself does not derive from MonoBehaviour.
    /// </summary>
    [System.Serializable]
    public class CrewChiefRosterController
    {
        [Header("3D Crew Chief")]

        [SerializeField] private GameObject _crewChiefRootGO;

        /// <summary>
        /// Five fixed list slots, filled by index 0 to 4 through UpdateCrewChiefsListNames.
        /// </summary>
        [Header("Crew Chiefs List Names")]

        [SerializeField] private TextMeshProUGUI _crewChief1Name;
        [SerializeField] private TextMeshProUGUI _crewChief2Name;
        [SerializeField] private TextMeshProUGUI _crewChief3Name;
        [SerializeField] private TextMeshProUGUI _crewChief4Name;
        [SerializeField] private TextMeshProUGUI _crewChief5Name;

        [Space(10f)]
        [Header("Crew Chief Overview")]

        [SerializeField] private GameObject _crewChiefOverviewGO;
        [SerializeField] private TextMeshProUGUI _crewChiefName;
        [SerializeField] private Image _crewChiefPortrait;
        [SerializeField] private Image _crewChiefFlag;
        [SerializeField] private TextMeshProUGUI _crewChiefCornerEntryText;
        [SerializeField] private TextMeshProUGUI _crewChiefCornerExitText;
        [SerializeField] private TextMeshProUGUI _crewChiefTopSpeedText;
        [SerializeField] private Image _crewChiefCornerEntryFiller;
        [SerializeField] private Image _crewChiefCornerExitFiller;
        [SerializeField] private Image _crewChiefTopSpeedFiller;
        [SerializeField] private TextMeshProUGUI _crewChiefWage;

        [Space(10f)]
        [Header("Contract Offer View")]

        [SerializeField] private TextMeshProUGUI _contractCrewChiefName;


        /// <summary>
        /// Exposes the root object directly, alongside the Show and Hide methods below.
        /// </summary>
        public GameObject CrewChiefRootGO => _crewChiefRootGO;


        public void UpdateContractOfferViews(CrewChiefData crewChief)
        {
            _contractCrewChiefName.text = crewChief.Information.Name;
        }

        public void UpdateCrewChiefOverview(CrewChiefData crewChief, Sprite crewChiefPortrait, Sprite crewChiefFlag)
        {
            _crewChiefName.text = crewChief.Information.Name;
            _crewChiefPortrait.sprite = crewChiefPortrait;
            _crewChiefFlag.sprite = crewChiefFlag;
            // The wage is printed as the raw number followed by " $", for example 5000 becomes
            // "5000 $".
            _crewChiefWage.text = crewChief.Information.MonthlyWage.ToString() + " $";
            // Characteristics are read as fractions and shown as percentages: a CornerEntry of
            // 0.75 shows "75" here and fills three quarters of its bar below. The product is not
            // rounded, so a value such as 0.755 prints with decimals.
            _crewChiefCornerEntryText.text = (crewChief.Characteristics.CornerEntry * 100f).ToString();
            _crewChiefCornerExitText.text = (crewChief.Characteristics.CornerExit * 100f).ToString();
            _crewChiefTopSpeedText.text = (crewChief.Characteristics.TopSpeed * 100f).ToString();
            // fillAmount gets the unscaled fraction, and Unity clamps it to 0..1. A value above 1
            // therefore shows a full bar while the text above still prints more than 100.
            _crewChiefCornerEntryFiller.fillAmount = crewChief.Characteristics.CornerEntry;
            _crewChiefCornerExitFiller.fillAmount = crewChief.Characteristics.CornerExit;
            _crewChiefTopSpeedFiller.fillAmount = crewChief.Characteristics.TopSpeed;
        }

        /// <summary>
        /// Index 0 writes the first label and index 4 the fifth. Any index outside 0 to 4 matches
        /// no case and leaves every label unchanged.
        /// </summary>
        public void UpdateCrewChiefsListNames(int crewChiefIndex, CrewChiefData crewChief)
        {
            switch(crewChiefIndex)
            {
                case 0:
                    _crewChief1Name.text = crewChief.Information.Name;
                    break;
                case 1:
                    _crewChief2Name.text = crewChief.Information.Name; 
                    break;
                case 2:
                    _crewChief3Name.text = crewChief.Information.Name;
                    break;
                case 3:
                    _crewChief4Name.text = crewChief.Information.Name;
                    break;
                case 4:
                    _crewChief5Name.text = crewChief.Information.Name;
                    break;
            }
        }

        public void ShowCrewChiefOverviewGameObject()
        {
            _crewChiefOverviewGO.SetActive(true);
        }

        public void HideCrewChiefOverviewGameObject()
        {
            _crewChiefOverviewGO.SetActive(false);
        }

        /// <summary>
        /// SetActive on the root switches the whole 3D crew chief hierarchy, including its
        /// children.
        /// </summary>
        public void ShowCrewChiefRootGameObject()
        {
            _crewChiefRootGO.SetActive(true);
        }

        public void HideCrewChiefRootGameObject()
        {
            _crewChiefRootGO.SetActive(false);
        }
    }
}
