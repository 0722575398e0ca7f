/*
 * Turns race events into one-line commentary on ten TextMeshPro labels, one label for each kind of
 * event. Start fetches each localized phrase once through I2's LocalizationManager and caches it,
 * so it must run before any setter; before then the phrases are null and a line shows only the
 * rider name. A user rider's name is wrapped in bold and color rich-text tags whose hex comes from
 * ColorUtility.ToHtmlStringRGBA, e.g. opaque red gives "<color=#FF0000FF>". Each setter replaces
 * its label's text rather than appending to it.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {

    [System.Serializable]
    public class CommentaryUIController {

        // LOCALIZATIONS
        private string _overtakesTranslation;
        private string _crashesTranslation;
        private string _takesTheLeadTranslation;
        private string _winsTheRaceTranslation;
        private string _startRainTranslation;
        private string _stopRainTranslation;
        private string _blackFlagTranslation;
        private string _engineFailureTranslation;
        private string _partFailureTranslation;
        private string _flatTireTranslation;

        // SERIALIZED FIELDS
        [SerializeField] private TextMeshProUGUI    _overtakeCommentaryText;
        [SerializeField] private TextMeshProUGUI    _crashCommentaryText;
        [SerializeField] private TextMeshProUGUI    _leadingCommentaryText;
        [SerializeField] private TextMeshProUGUI    _raceWinCommentaryText;
        [SerializeField] private TextMeshProUGUI    _startRainCommentaryText;
        [SerializeField] private TextMeshProUGUI    _stopRainCommentaryText;
        [SerializeField] private TextMeshProUGUI    _blackFlagCommentaryText;
        [SerializeField] private TextMeshProUGUI    _engineFailureCommentaryText;
        [SerializeField] private TextMeshProUGUI    _partFailureCommentaryText;
        [SerializeField] private TextMeshProUGUI    _flatTireCommentaryText;

        //----------------------------------------------------------------------------------------------//

        public void Start() {
            // Translations      
            _overtakesTranslation = LocalizationManager.GetTranslation ("overtakes");
            // The lookup keys are whole phrases, including punctuation such as the trailing "!".
            // Any change to the text here changes which term is looked up.
            _crashesTranslation = LocalizationManager.GetTranslation ("crashes!");
            _takesTheLeadTranslation = LocalizationManager.GetTranslation ("takes the lead!");
            _winsTheRaceTranslation = LocalizationManager.GetTranslation ("wins the race!");
            _startRainTranslation = LocalizationManager.GetTranslation ("It starts to rain!");
            _stopRainTranslation = LocalizationManager.GetTranslation ("The skies are clearing...");
            _blackFlagTranslation = LocalizationManager.GetTranslation ("What a nasty crash! The black flag is out, the race is over!");
            _engineFailureTranslation = LocalizationManager.GetTranslation ("has an engine failure!");
            _partFailureTranslation = LocalizationManager.GetTranslation ("seems to have an issue!");
            _flatTireTranslation = LocalizationManager.GetTranslation ("has a flat tire!");
        }

        /////////////////////////////////////////////////////////////////////////////////////////////////////

        #region PUBLIC_METHODS
        public void setOvertakeCommentary(string overtakerRider, string overtakenRider, Color userTeamColor, bool myRiderIsOvertaker, bool bothRidersAreUserRiders) {
            // There are three layouts: only the overtaker highlighted, only the overtaken rider
            // highlighted, or both when both riders are the user's. All highlights use the passed
            // userTeamColor. When bothRidersAreUserRiders is true, myRiderIsOvertaker is ignored.
            if (!bothRidersAreUserRiders) {                
                if (myRiderIsOvertaker) {
                    // Example: overtaker "Rider A", the English phrase "overtakes", overtaken
                    // "Rider B" and white give "<b><color=#FFFFFFFF>Rider A</color></b> overtakes
                    // Rider B".
                    _overtakeCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(userTeamColor)+">" + overtakerRider + "</color></b> " + _overtakesTranslation + " " + overtakenRider;
                } else {
                    // This branch highlights overtakenRider whenever myRiderIsOvertaker is false,
                    // so the flag alone decides which side gets the team color.
                    _overtakeCommentaryText.text = overtakerRider + " " + _overtakesTranslation + " <b><color=#"+ColorUtility.ToHtmlStringRGBA(userTeamColor)+">" + overtakenRider + "</color></b>";
                }
            } else {
                _overtakeCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(userTeamColor)+">" + overtakerRider + "</color></b> " + _overtakesTranslation + " <b><color=#"+ColorUtility.ToHtmlStringRGBA(userTeamColor)+">" + overtakenRider + "</color></b>";
            }
        }

        public void setCrashCommentary(string crashedRider, bool isUserRider) {
            if (isUserRider) {
                // Unlike the overtake line, the highlight color here is read from
                // PlayerManager.getPlayerMoto1() on each call instead of being passed in, so it
                // follows that bike's current color.
                _crashCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(PlayerManager.getPlayerMoto1().color)+">" + crashedRider + "</color></b> " + _crashesTranslation;
            } else {
                _crashCommentaryText.text = crashedRider + " " + _crashesTranslation;
            }
        }

        public void setLeadingCommentary(string leaderRider, bool isUserRider) {
            if (isUserRider) {
                _leadingCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(PlayerManager.getPlayerMoto1().color)+">" + leaderRider + "</color></b> " + _takesTheLeadTranslation;
            } else {
                _leadingCommentaryText.text = leaderRider + " " + _takesTheLeadTranslation;
            }
        }

        public void setRaceWinCommentary(string winnerRider, bool isUserRider) {
            if (isUserRider) {
                _raceWinCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(PlayerManager.getPlayerMoto1().color)+">" + winnerRider + "</color></b> " + _winsTheRaceTranslation;
            } else {
                _raceWinCommentaryText.text = winnerRider + " " + _winsTheRaceTranslation;
            }
        }

        public void setStartRainCommentary () {
            // The rain, clear-sky and black flag lines hold no rider name and show only the cached
            // phrase.
            _startRainCommentaryText.text = _startRainTranslation;
        }
        public void setStopRainCommentary () {
            _stopRainCommentaryText.text = _stopRainTranslation;
        }

        public void setBlackFlagCommentary () {
            _blackFlagCommentaryText.text = _blackFlagTranslation;
        }

        /// <summary>
        /// The failure lines follow the crash pattern: name first, then the phrase, with the name
        /// highlighted only when isUserRider is true, e.g. "Rider A has an engine failure!" in
        /// English.
        /// </summary>
        public void setEngineFailureCommentary (string engineFailureRider, bool isUserRider) {
            if (isUserRider) {
                _engineFailureCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(PlayerManager.getPlayerMoto1().color)+">" + engineFailureRider + "</color></b> " + _engineFailureTranslation;
            } else {
                 _engineFailureCommentaryText.text = engineFailureRider + " " + _engineFailureTranslation;
            }
        }

        public void setPartFailureCommentary (string partFailureRider, bool isUserRider) {
            if (isUserRider) {
                _partFailureCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(PlayerManager.getPlayerMoto1().color)+">" + partFailureRider + "</color></b> " + _partFailureTranslation;
            } else {
                 _partFailureCommentaryText.text = partFailureRider + " " + _partFailureTranslation;
            }
        }
        public void setFlatTireCommentary (string flatTireRider, bool isUserRider) {
            if (isUserRider) {
                _flatTireCommentaryText.text = "<b><color=#"+ColorUtility.ToHtmlStringRGBA(PlayerManager.getPlayerMoto1().color)+">" + flatTireRider + "</color></b> " + _flatTireTranslation;
            } else {
                 _flatTireCommentaryText.text = flatTireRider + " " + _flatTireTranslation;
            }
        }
        #endregion // PUBLIC_METHODS
    }
}
