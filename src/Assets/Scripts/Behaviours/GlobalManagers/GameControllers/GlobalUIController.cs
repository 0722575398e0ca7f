/*
 * Stores two text colours edited in the Unity inspector and exposes them through read-only
 * properties.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.GlobalManagers.GameControllers
{
    /// <summary>
    /// Serializable lets Unity save these colour fields inside whatever component holds an
    /// instance.
    /// </summary>
    [System.Serializable]
    public class GlobalUIController
    {
        #region Properties and Fields

        [SerializeField, Tooltip("Couleur des textes bolds en général")]
        private Color _boldTextColor;
        public Color boldTextColor => _boldTextColor;
        
        [SerializeField, Tooltip("Couleur des textes normaux en général")]
        private Color _normalTextColor;
        
        public Color normalTextColor => _normalTextColor;

        #endregion
    }
}
