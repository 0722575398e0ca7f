using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.BikesControllers
{
    /// <summary>
    /// Plain serializable class, so it shows as a nested group in the inspector of the component
    /// holding it rather than as a component of its own.
    /// </summary>
    [System.Serializable]
    public class DistanceAlertController
    {
        #region distanceAlertChecker
        /// <summary>
        /// Per the tooltips, each check distance is a base multiple of the bike length times its
        /// modificator: black 1, red 1.4, yellow 1.7, green 1.9. With the default modificator of 1
        /// the bases apply unchanged. A yellow modificator of 1.5 gives 1.7 × 1.5 = 2.55 bike
        /// lengths.
        /// </summary>
        [Header("alert modificator")]

        /// <summary>
        /// Longueur de la distance minimale à laquel il faut faire un check
        /// </summary>
        [Tooltip("Distance a laquel un rider fait un check pour une possible colision. Distance = baseDistance(motoLenght) * AlertModificator")]
        [SerializeField]
        private float _blackAlertModificator = 1;

        /// <summary>
        /// Longueur de la distance courte à laquel il faut faire un check
        /// </summary>
        [Tooltip("Distance a laquel un rider fait un check pour un frainage d'urgence. Distance = baseDistance(1.4 motoLenght) * AlertModificator")]
        [SerializeField]
        private float _redAlertModificator = 1;

        /// <summary>
        /// Longueur de la distance moyenne à laquel il faut faire un check
        /// </summary>
        [Tooltip("Distance a laquel un rider fait un check pour un ralentisement. Distance = baseDistance(1.7 motoLenght) * AlertModificator")]
        [SerializeField]
        private float _yellowAlertModificator = 1;

        /// <summary>
        /// Longueur de la distance moyenne à laquel il faut faire un check
        /// </summary>
        [Tooltip("Distance a laquel un rider fait un check pour un dépasement. Distance = baseDistance(1.9 motoLenght) * AlertModificator")]
        [SerializeField]
        private float _greenAlertModificator = 1;
        #endregion


        #region Getters
        /// <summary>
        /// Read-only, so these values can be set only through the serialized fields.
        /// </summary>
        public float blackAlertModificator { get { return _blackAlertModificator; } }

        public float redAlertModificator { get { return _redAlertModificator; } }

        public float yellowAlertModificator { get { return _yellowAlertModificator; } }

        public float greenAlertModificator { get { return _greenAlertModificator; } }
        #endregion
    }
}
