/*
 * Fills the end-of-season screen: the champion rider, team and manufacturer, the user team's final
 * rank, the sponsor reward and the next season's year. The rider and team panels read the
 * RiderData and TeamData passed in. The user team, sponsor and year panels read static state from
 * GlobalManager and MainSceneGlobalSmanager. Each Update method writes only its own widgets, so
 * they can run in any order, and text is localized at the moment of the call.
 */
using I2.Loc;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {

    [System.Serializable]
    public class EndOfSeasonController {
        
        // SERIALIZED FIELDS
        [Header ("World Champion Rider")]
        [SerializeField] private TextMeshProUGUI    _worldChampionText;
        [SerializeField] private TextMeshProUGUI    _worldChampionRiderNameText;
        [SerializeField] private Image    _worldChampionRiderFlag;
        [SerializeField] private Image    _worldChampionRiderTeamColor;
        [SerializeField] private Image    _worldChampionRiderPortrait;

        [Space (5f)]
        [Header ("World Champion Team")]        
        [SerializeField] private Image    _worldChampionTeamLogo;
        [SerializeField] private TextMeshProUGUI    _worldChampionTeamNameText;

        [Space (5f)]
        [Header ("World Champion Manufacturer")]        
        [SerializeField] private Image    _worldChampionManufacturerLogo;

        [Space (5f)]
        [Header ("User Team")]        
        [SerializeField] private Image    _userTeamLogo;
        [SerializeField] private TextMeshProUGUI    _userTeamNameText;
        [SerializeField] private TextMeshProUGUI    _userTeamRankingText;

        [Space (5f)]
        [Header ("Sponsor Info")]    
        [SerializeField] private TextMeshProUGUI    _sponsorRewardValueText;
        
        [Space (5f)]
        [Header ("Others")]
        [SerializeField] private TextMeshProUGUI    _nextSeasonText;

        //////////////// UPDATE METHODS /////////////////
        public void UpdateWorldChampionRiderView (RiderData rider, Sprite riderPortrait, Sprite riderFlag) {
            // Only RosterManager.Gender.Man selects the male title; any other gender value gets
            // the female title.
            if (rider.Information.Gender == RosterManager.Gender.Man) {
                _worldChampionText.text = LocalizationManager.GetTranslation ("World Champion - Male");
            } else {
                _worldChampionText.text = LocalizationManager.GetTranslation ("World Champion - Female");
            }
            _worldChampionRiderNameText.text = rider.Information.Name;
            _worldChampionRiderFlag.sprite = riderFlag;
            // The colored Image shows the color of the rider's team, read through rider.team. A
            // null team throws here after the name and flag are already set.
            _worldChampionRiderTeamColor.color = rider.team.Information.color;
            _worldChampionRiderPortrait.sprite = riderPortrait;
        }

        /// <summary>
        /// The logo and name come from team.Information; a null team throws before either is
        /// written.
        /// </summary>
        public void UpdateWorldChampionTeamView (TeamData team) {
            _worldChampionTeamLogo.sprite = team.Information.logo;
            _worldChampionTeamNameText.text = team.Information.name;
        }

        public void UpdateWorldChampionManufacturerView (Sprite manufacturerLogo) {
            _worldChampionManufacturerLogo.sprite = manufacturerLogo;
        }

        public void UpdateUserTeamView (int rank) {
            // The logo and name come from GlobalManager statics, not from a parameter, so they
            // show whatever those statics hold at call time.
            _userTeamLogo.sprite = GlobalManager.PlayerTeamLogoSprite;
            _userTeamNameText.text = GlobalManager.PlayerTeamNameString;
            // Rank 1 replaces the ranking line with a title. Ranks 2–15 join the translated
            // "Ranking:" and the translated ordinal with a space, e.g. rank 3 gives "Ranking: 3rd"
            // in English. A rank outside 1–15, such as 0 or 16, matches no case and leaves the
            // earlier text.
            switch (rank) {
                case 1:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation("World Champion Team");
                    break;
                case 2:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("2nd");
                    break;
                case 3:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("3rd");
                    break;
                case 4:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("4th");
                    break;
                case 5:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("5th");
                    break;
                case 6:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("6th");
                    break;
                case 7:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("7th");
                    break;
                case 8:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("8th");
                    break;
                case 9:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("9th");
                    break;
                case 10:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("10th");
                    break;
                case 11:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("11th");
                    break;
                case 12:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("12th");
                    break;
                case 13:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("13th");
                    break;
                case 14:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("14th");
                    break;
                case 15:
                    _userTeamRankingText.text = LocalizationManager.GetTranslation ("Ranking:") + " " + LocalizationManager.GetTranslation ("15th");
                    break;
            }
        }

        public void UpdateSponsorView () {
            // The int reward is followed by a space and a dollar sign, with no thousands
            // separator, e.g. 5000 shows "5000 $".
            _sponsorRewardValueText.text = GlobalManager.Sponsor1ObjectiveRewardInt.ToString () + " $";
        }

        public void UpdateNextSeasonView () {
            // The year is appended after a space and followed by "!", e.g. with Year 3 the line
            // ends in " 3!".
            _nextSeasonText.text = LocalizationManager.GetTranslation ("Get ready for season") + " " + MainSceneGlobalSmanager.playerTeamData.PlayerProgression.Year + "!";
        }
    }
}
