/*
 * Sets the status icon of one of two bikes to one of four sprites assigned in the Inspector. Every
 * method follows the same branch: riderNumber 1 writes the first bike's Image, and any other
 * value, such as 2, 0 or -1, writes the second. Only the sprite itself is stored, so the most
 * recent call for a bike decides its icon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {

    /// <summary>
    /// Serializable so the sprites and Images can be set in the Inspector on whatever component
    /// holds this object as a field.
    /// </summary>
    [System.Serializable]
    public class BikeStatusUIController {
        // SERIALIZED FIELDS
        [Header ("Status Sprites")]
        [SerializeField] private Sprite _allrightSprite;
        [SerializeField] private Sprite _engineFailureSprite;
        [SerializeField] private Sprite _partFailureSprite;
        [SerializeField] private Sprite _flatTireSprite;

        [Space (5f)]
        [Header ("Bike 1")]
        [SerializeField] private Image _bike1Icon;

        [Space (2f)]
        [Header ("Bike 2")]
        [SerializeField] private Image _bike2Icon;

        /////////////////////////////////////////////////////////////////////////////////////////////////////

        #region PUBLIC_METHODS
        public void setAllrightBikeIcon (int riderNumber) {
            if (riderNumber == 1) {
                _bike1Icon.sprite = _allrightSprite;
            } else {
                _bike2Icon.sprite = _allrightSprite;
            }
        }

        public void setEngineFailureBikeIcon (int riderNumber) {
            if (riderNumber == 1) {
                _bike1Icon.sprite = _engineFailureSprite;
            } else {
                _bike2Icon.sprite = _engineFailureSprite;
            }
        }

        public void setPartFailureBikeIcon (int riderNumber) {
            if (riderNumber == 1) {
                _bike1Icon.sprite = _partFailureSprite;
            } else {
                _bike2Icon.sprite = _partFailureSprite;
            }
        }

        public void setFlatTireBikeIcon (int riderNumber) {
            if (riderNumber == 1) {
                _bike1Icon.sprite = _flatTireSprite;
            } else {
                _bike2Icon.sprite = _flatTireSprite;
            }
        }
        #endregion // PUBLIC_METHODS

    }
}
