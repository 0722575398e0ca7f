/*
 * Holds inspector references to a bike's 3D root object and to its overview UI, and fills that UI
 * from a BikeData. As a plain serializable class rather than a component, it is stored as a field
 * inside another component.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers
{
    /// <summary>
    /// Serializable object used to manage a 3D bike and the information about this bike.
    /// </summary>
    [System.Serializable]
    public class BikeRosterController
    {
        //VARIABLES/*{{{*/

        //3D Rider/*{{{*/
        [Header("3D Rider")]
        [SerializeField]
        GameObject _bikeRootGO;/*}}}*/

        //Bike Overview/*{{{*/
        [Space(5)]
        [Header("Bike Overview")]
        [SerializeField]
        TextMeshProUGUI _bikeName;
        [SerializeField]
        Image _bikeFlag;
        [SerializeField]
        TextMeshProUGUI _bikeCost;
        [SerializeField]
        TextMeshProUGUI _bikeCornerEntryText;
        [SerializeField]
        TextMeshProUGUI _bikeCornerExitText;
        [SerializeField]
        TextMeshProUGUI _bikeTopSpeedText;
        [SerializeField]
        Image _bikeCornerEntryFiller;
        [SerializeField]
        Image _bikeCornerExitFiller;
        [SerializeField]
        Image _bikeTopSpeedFiller;
        /*}}}*/
        //!VARIABLES/*}}}*/

        //PROPERTIES/*{{{*/
        public GameObject BikeRootGO { get { return _bikeRootGO; } }
        //!PROPERTIES/*}}}*/

        //ROSTERS CONTROLLER METHODS/*{{{*/
        public void UpdateBikeOverview(BikeData bike, Sprite bikeFlag)
        {
            _bikeName.text = bike.Information.Name;
            _bikeFlag.sprite = bikeFlag;
            // The monthly cost is shown as its number followed by a space and a dollar sign.
            _bikeCost.text = bike.Information.MonthlyCost.ToString() + " $";
            // Characteristics are fractions: each text shows the value times 100 while each filler
            // uses the raw value, so a CornerEntry of 0.75 reads 75 and fills three quarters of
            // its bar.
            _bikeCornerEntryText.text = (bike.Characteristics.CornerEntry * 100.0f).ToString();
            _bikeCornerExitText.text = (bike.Characteristics.CornerExit * 100.0f).ToString();
            _bikeTopSpeedText.text = (bike.Characteristics.TopSpeed * 100.0f).ToString();
            _bikeCornerEntryFiller.fillAmount = bike.Characteristics.CornerEntry;
            _bikeCornerExitFiller.fillAmount = bike.Characteristics.CornerExit;
            _bikeTopSpeedFiller.fillAmount = bike.Characteristics.TopSpeed;
        }
        //!ROSTERS CONTROLLER METHODS/*}}}*/
    }
}
