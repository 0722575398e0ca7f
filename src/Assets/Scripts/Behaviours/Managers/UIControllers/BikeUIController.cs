/*
 * Shows each of two riders' race position, tire compound icon, tire tint and remaining tire life
 * on the HUD. Every method takes a riderNumber: 1 targets the Rider 1 widgets, and any other value
 * targets Rider 2. The tire filler Image has two separate properties, color and fill amount, and
 * different methods set them, so changing one keeps the other. Awake takes the parent UIManager
 * but does nothing with it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {
    
    [System.Serializable]
    public class BikeUIController {
        
        // SERIALIZED FIELDS
        [Header("Rider 1")]
        [SerializeField] [Tooltip("Text de position du player")] private TextMeshProUGUI    Rider1PositionValue;
        /// <summary>
        /// Background Image whose sprite setTiresBkg swaps to show the current compound.
        /// </summary>
        [SerializeField] [Tooltip("Background du type de pneus")] private Image    Rider1TiresBkg;
        /// <summary>
        /// This one Image is recolored by setTiresColor and filled by setTiresLifetime.
        /// </summary>
        [SerializeField] [Tooltip("Image du pneu qu'il faut colorer")] private Image    Rider1TiresFiller;

        [Space (5f)]
        [Header ("Rider 2")]
        [SerializeField] [Tooltip ("Text de position du player")] private TextMeshProUGUI    Rider2PositionValue;
        [SerializeField] [Tooltip ("Background du type de pneus")] private Image    Rider2TiresBkg;
        [SerializeField] [Tooltip ("Image du pneu qu'il faut colorer")] private Image    Rider2TiresFiller;

        [Space (5f)]
        [Header ("Tires Icons")]
        [SerializeField] [Tooltip ("Soft Tire Icon")] private Sprite    _softTireIcon;
        [SerializeField] [Tooltip ("Medium Tire Icon")] private Sprite    _mediumTireIcon;
        [SerializeField] [Tooltip ("Hard Tire Icon")] private Sprite    _hardTireIcon;
        [SerializeField] [Tooltip ("Rain Tire Icon")] private Sprite    _rainTireIcon;

        //----------------------------------------------------------------------------------------------//

        public void Awake(UIManager pParent) {
        }

        /// <summary>
        /// The int is printed as plain decimal text, e.g. pos 3 shows "3", with no ordinal suffix
        /// added.
        /// </summary>
        public void updatePositionValue(int pos, int riderNumber) {
            if (riderNumber == 1) {
                Rider1PositionValue.text = pos.ToString();
            } else {
                Rider2PositionValue.text = pos.ToString();
            }
        }

        /// <summary>
        /// Compound codes are single uppercase letters: "S" soft, "M" medium, "H" hard, "R" rain.
        /// Any other string, a lowercase letter or null matches no case and leaves the previous
        /// sprite in place.
        /// </summary>
        public void setTiresBkg(string pTireType, int riderNumber) {

            if (riderNumber == 1) {
                switch (pTireType) {
                case "S":
                    Rider1TiresBkg.sprite = _softTireIcon;
                    break;
                case "M":
                    Rider1TiresBkg.sprite = _mediumTireIcon;
                    break;
                case "H":
                    Rider1TiresBkg.sprite = _hardTireIcon;
                    break;
                case "R":
                    Rider1TiresBkg.sprite = _rainTireIcon;
                    break;
                }
            } else {
                switch (pTireType) {
                    case "S":
                        Rider2TiresBkg.sprite = _softTireIcon;
                        break;
                    case "M":
                        Rider2TiresBkg.sprite = _mediumTireIcon;
                        break;
                    case "H":
                        Rider2TiresBkg.sprite = _hardTireIcon;
                        break;
                    case "R":
                        Rider2TiresBkg.sprite = _rainTireIcon;
                        break;
                }
            }
        }

        public void setTiresColor(Color pTireColor, int riderNumber) {
            
            if (riderNumber == 1) {
                Rider1TiresFiller.color = pTireColor;
            } else {
                Rider2TiresFiller.color = pTireColor;
            }
        }
        /// <summary>
        /// Unity clamps fillAmount to 0–1, and the value only changes the look of an Image set to
        /// the Filled type. For example, 0.25 draws a quarter of the tire.
        /// </summary>
        public void setTiresLifetime(float pFillAmount, int riderNumber) {
            if (riderNumber == 1) {
                Rider1TiresFiller.fillAmount = pFillAmount;
            } else {
                Rider2TiresFiller.fillAmount = pFillAmount;
            }
        }
    }
}
