using Crosstales.BWF;
using Crosstales.BWF.Model;
using TMPro;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{

    /// <summary>
    /// Wraps BWFManager.Contains with the mask and sources set in the inspector. TestForBadWords
    /// reads testText.text, so it needs a non-null TextMeshProUGUI.
    /// </summary>
    public class BadWordsManager : MonoBehaviour
    {
        //-- Bad Words Filter manager
        [Header("Bad Words Filter setting")]
        [Space(5)]
        [SerializeField]
        private ManagerMask _mask;

        //-- Bad Words Filter text
        [SerializeField]
        private string[] _sources;


        /// <summary>
        /// Test if the text is using a badwords
        /// </summary>
        /// <returns> True if text use a bad words, False if not </returns>
        public bool TestForBadWords(TextMeshProUGUI testText)
        {
            //--
            //-- Test the text if badwords is used by the player
            if (BWFManager.Contains(testText.text, _mask, _sources))
            {
                //--
                return true;
            }
            else
            {
                //--
                return false;
            };
        }
    }
}
