/*
 * Shows and hides four race flag objects by toggling each GameObject's active state. Each flag is
 * independent, so showing one does not hide the others.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {

    [System.Serializable]
    public class FlagsUIController {
        
        // SERIALIZED FIELDS
        [Header ("Flags GameObjects")]
        [SerializeField] private GameObject    _whiteFlagGO;
        [SerializeField] private GameObject    _blueFlagGO;
        [SerializeField] private GameObject    _blackFlagGO;
        [SerializeField] private GameObject    _checkeredFlagGO;

        /////////////////////////////////////////////////////////////////////////////////////////////////////
        #region Public methods
        public void ShowWhiteFlag () {
            // Showing a flag that is already active, or hiding one already hidden, changes
            // nothing.
            _whiteFlagGO.SetActive (true);
        }

        public void HideWhiteFlag () {
            _whiteFlagGO.SetActive (false);
        }

        public void ShowBlueFlag () {
            _blueFlagGO.SetActive (true);
        }

        public void HideBlueFlag () {
            _blueFlagGO.SetActive (false);
        }

        public bool BlueFlagIsShown () {
            // activeSelf reports only the blue flag object's own setting. It returns true after
            // ShowBlueFlag even if a parent object is inactive and the flag cannot be seen.
            return _blueFlagGO.activeSelf;
        }

        public void ShowBlackFlag () {
            _blackFlagGO.SetActive (true);
        }

        public void HideBlackFlag () {
            _blackFlagGO.SetActive (false);
        }

        public void ShowCheckeredFlag () {
            _checkeredFlagGO.SetActive (true);
        }

        public void HideCheckeredFlag () {
            _checkeredFlagGO.SetActive (false);
        }
        #endregion // Public methods
    }
}
