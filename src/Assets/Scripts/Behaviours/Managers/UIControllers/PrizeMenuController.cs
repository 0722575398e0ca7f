/*
 * Fills the post-race prize screen: podium rows for the top three riders, per-race team fame,
 * bonus, sponsor and repair figures, and the totals. Callers push values in through the public
 * methods. The per-rider update methods only store points in private fields, and the text appears
 * when UpdateTeamFameEarnedView runs for that race, so the rider updates must come first.
 * UpdateTotalFameEarnedView sums every stored field, including the bonus, so it should follow all
 * the other fame updates. Sponsor rewards and repair costs are only displayed, never stored.
 */
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers
{
    /// <summary>
    /// A plain serializable class rather than a component, so its UI references are assigned in the
    /// inspector of whatever object holds it.
    /// </summary>
    [Serializable]
    public class PrizeMenuController
    {
        /// <summary>
        /// Fame per rider slot and race, kept so UpdateTeamFameEarnedView and
        /// UpdateTotalFameEarnedView can sum them; all start at 0, so a race not yet reported adds
        /// nothing to the total.
        /// </summary>
        private int _race1Team1FameEarned  = 0;
        private int _race1Team2FameEarned  = 0;
        private int _race1BonusFameEarned  = 0;
        private int _race2Team1FameEarned  = 0;
        private int _race2Team2FameEarned  = 0;
        private int _race2BonusFameEarned  = 0;

        [SerializeField, Header("Rider Podium 1")] private TextMeshProUGUI _podium1RiderNameText = null;
        [SerializeField]                           private Image           _podium1RiderFlag     = null;
        [SerializeField]                           private Image           _podium1RiderTeamColor= null;
        [SerializeField]                           private Image           _podium1RiderPortrait = null;
        [SerializeField]                           private TextMeshProUGUI _podium1RiderNumberText= null;
        [SerializeField]                           private GameObject      _podium1RiderPlayerTeamObj= null;
        [SerializeField]                           private TextMeshProUGUI _podium1PrizeText= null;

        [SerializeField, Header("Rider Podium 2"), Space(5)] private TextMeshProUGUI _podium2RiderNameText = null;
        [SerializeField]                                     private Image           _podium2RiderFlag     = null;
        [SerializeField]                                     private Image           _podium2RiderTeamColor= null;
        [SerializeField]                                     private Image           _podium2RiderPortrait = null;
        [SerializeField]                                     private TextMeshProUGUI _podium2RiderNumberText = null;
        [SerializeField]                                     private GameObject      _podium2RiderPlayerTeamObj = null;
        [SerializeField]                                     private TextMeshProUGUI _podium2PrizeText = null;

        [SerializeField, Header("Rider Podium 3"), Space(5)] private TextMeshProUGUI _podium3RiderNameText = null;
        [SerializeField]                                     private Image           _podium3RiderFlag = null;
        [SerializeField]                                     private Image           _podium3RiderTeamColor= null;
        [SerializeField]                                     private Image           _podium3RiderPortrait = null;
        [SerializeField]                                     private TextMeshProUGUI _podium3RiderNumberText= null;
        [SerializeField]                                     private GameObject      _podium3RiderPlayerTeamObj= null;
        [SerializeField]                                     private TextMeshProUGUI _podium3PrizeText= null;

        [SerializeField, Space(5), Header("Team Info"), Space(5), Header("Race 1"), Space(2)] 
        private TextMeshProUGUI _race1TeamFameEarnedText = null;
        [SerializeField] 
        private TextMeshProUGUI _race1BonusFameEarnedText = null;
        [SerializeField, Space(5), Header("Sponsor Info")] 
        private TextMeshProUGUI _race1SponsorRewardValueText = null;
        [SerializeField, Space(5), Header("Reparation Cost")]
        private TextMeshProUGUI _race1ReparationCostValueText = null;

        [SerializeField, Space(10), Header("Race 2"), Space(2)] 
        private TextMeshProUGUI _race2TeamFameEarnedText = null;
        [SerializeField] 
        private TextMeshProUGUI _race2BonusFameEarnedText = null;
        [SerializeField, Space(5), Header("Sponsor Info")] 
        private TextMeshProUGUI _race2SponsorRewardValueText = null;
        [SerializeField, Space(5), Header("Reparation Cost")]
        private TextMeshProUGUI _race2ReparationCostValueText = null;

        [SerializeField, Space(10), Header("Total Fame")] 
        private TextMeshProUGUI _totalFameEarnedText = null;

        [SerializeField, Space(10), Header("Total Reparation Cost")]
        private TextMeshProUGUI _totalReparationCostValueText = null;

        /// <summary>
        /// Alpha given to the player-team highlight, which otherwise takes the rider's team colour;
        /// Unity colour channels run from 0 to 1, so 0.5 makes the tint half transparent.
        /// </summary>
        [SerializeField, Space(10), Tooltip("Alpha value for the PlayerTeamImage(between 0 and 1)")]
        private float _playerTeamImageAlphaValue = 0.5f;

        #region UpdatePodiumViews
        /// <summary>
        /// Fills all three podium rows in one call; each row gets its name, flag, team colour,
        /// portrait and number from the arguments, while the prize line comes from GlobalManager's
        /// fixed per-position amounts rather than from any argument.
        /// </summary>
        public void UpdatePodiumViews(string podiumRider1Name, Sprite podiumRider1Flag, Color podiumRider1TeamColor, Sprite podiumRider1Portrait, int podiumRider1Number, 
                                     string podiumRider2Name, Sprite podiumRider2Flag, Color podiumRider2TeamColor, Sprite podiumRider2Portrait, int podiumRider2Number, 
                                     string podiumRider3Name, Sprite podiumRider3Flag, Color podiumRider3TeamColor, Sprite podiumRider3Portrait, int podiumRider3Number,
                                     bool podiumRider1IsPlayerTeam, bool podiumRider2IsPlayerTeam, bool podiumRider3IsPlayerTeam)
        {
            //Éléments de la première position
            _podium1RiderNameText.text          = podiumRider1Name;
            _podium1RiderFlag.sprite            = podiumRider1Flag;
            _podium1RiderTeamColor.color         = podiumRider1TeamColor;
            _podium1RiderPortrait.sprite        = podiumRider1Portrait;
            _podium1RiderNumberText.text        = podiumRider1Number.ToString();
            // If RacePrizePosition1Int were 500, the text would read "+500 $".
            _podium1PrizeText.text              = "+" + (GlobalManager.RacePrizePosition1Int) + " $";

            // The highlight is only switched on here: a false flag leaves the object in whatever
            // active state it already had.
            if (podiumRider1IsPlayerTeam)
            {
                _podium1RiderPlayerTeamObj.SetActive(true);
                // Needs an Image on the highlight object; its colour is the team colour with the
                // alpha replaced, so opaque red (1,0,0,1) becomes (1,0,0,0.5) at the default
                // alpha.
                _podium1RiderPlayerTeamObj.GetComponent<Image>().color = new Color(podiumRider1TeamColor.r, podiumRider1TeamColor.g, podiumRider1TeamColor.b, _playerTeamImageAlphaValue);
            }

            //Éléments de la deuxième position
            _podium2RiderNameText.text          = podiumRider2Name;
            _podium2RiderFlag.sprite            = podiumRider2Flag;
            _podium2RiderTeamColor.color         = podiumRider2TeamColor;
            _podium2RiderPortrait.sprite        = podiumRider2Portrait;
            _podium2RiderNumberText.text        = podiumRider2Number.ToString();
            _podium2PrizeText.text              = "+" + (GlobalManager.RacePrizePosition2Int) + " $";

            if (podiumRider2IsPlayerTeam)
            {
                _podium2RiderPlayerTeamObj.SetActive(true);
                _podium2RiderPlayerTeamObj.GetComponent<Image>().color = new Color(podiumRider2TeamColor.r, podiumRider2TeamColor.g, podiumRider2TeamColor.b, _playerTeamImageAlphaValue);
            }

            //Éléments de la troisième position
            _podium3RiderNameText.text          = podiumRider3Name;
            _podium3RiderFlag.sprite            = podiumRider3Flag;
            _podium3RiderTeamColor.color         = podiumRider3TeamColor;
            _podium3RiderPortrait.sprite        = podiumRider3Portrait;
            _podium3RiderNumberText.text        = podiumRider3Number.ToString();
            _podium3PrizeText.text              = "+" + (GlobalManager.RacePrizePosition3Int) + " $";

            if (podiumRider3IsPlayerTeam)
            {
                _podium3RiderPlayerTeamObj.SetActive(true);
                _podium3RiderPlayerTeamObj.GetComponent<Image>().color = new Color(podiumRider3TeamColor.r, podiumRider3TeamColor.g, podiumRider3TeamColor.b, _playerTeamImageAlphaValue);
            }
        }
        #endregion

        #region UpdateTeamViews
        /// <summary>
        /// Stores points without displaying them: for race 1 the caller's racePoints is kept, while
        /// for race 2 the value is read from the rider's CurrentRacePoints, so racePoints has no
        /// effect in that branch.
        /// </summary>
        public void UpdateTeamRider1Views(bool race1, int teamRider1Position, int racePoints, RiderData rider)
        {
            //Élèments du rider1
            if(race1)
            {
                _race1Team1FameEarned = racePoints ;
            }else
            {
                _race2Team1FameEarned =  rider.Statistics.CurrentRacePoints;
            }
        }

        /// <summary>
        /// Same storage rule as UpdateTeamRider1Views, for the team's second rider slot.
        /// </summary>
        public void UpdateTeamRider2Views(bool race1, int teamRider2Position, int racePoints, RiderData rider)
        {
            //Élèments du rider2
            if(race1)
            {
                _race1Team2FameEarned = racePoints;
            }else
            {
                _race2Team2FameEarned =rider.Statistics.CurrentRacePoints;
            }
        }

        /// <summary>
        /// Shows the sum of the two rider slots for the chosen race; with 12 and 8 stored for race
        /// 1, the text becomes "+ 20". Older values remain if the rider updates were not called
        /// first.
        /// </summary>
        public void UpdateTeamFameEarnedView(bool race1)
        {
            //Élèments de toute l'équipe
            if(race1)
            {
                _race1TeamFameEarnedText.text = "+ " + (_race1Team1FameEarned + _race1Team2FameEarned);
            }else
            {
                _race2TeamFameEarnedText.text = "+ " + (_race2Team1FameEarned + _race2Team2FameEarned);
            }
        }

        /// <summary>
        /// One bonus value is written into both races' texts and fields, so the fame total counts
        /// it twice: a bonus of 5 adds 10.
        /// </summary>
        public void UpdateBonusFameEarnedView(int bonusValue)
        {
            _race1BonusFameEarnedText.text = "+ " + bonusValue;
            _race2BonusFameEarnedText.text = "+ " + bonusValue;
            _race1BonusFameEarned = bonusValue;
            _race2BonusFameEarned = bonusValue;
        }

        /// <summary>
        /// Sums all six fields; with race 1 riders at 12 and 8, race 2 riders at 10 and 6 and a
        /// bonus of 5, the text is "46", shown without the "+ " prefix that the per-race texts use.
        /// </summary>
        public void UpdateTotalFameEarnedView()
        {
            _totalFameEarnedText.text = (_race1Team1FameEarned + _race1Team2FameEarned + _race1BonusFameEarned + _race2Team1FameEarned + _race2Team2FameEarned + _race2BonusFameEarned).ToString();
        }

        /// <summary>
        /// Display only: the reward is shown with a "+ " prefix in the chosen race's slot and is
        /// not kept for any total.
        /// </summary>
        public void UpdateSponsorViews(bool race1, int sponsorRewardValue)
        {
            //Élèments de toute l'équipe
            if(race1)
            {
                _race1SponsorRewardValueText.text = "+ " + (sponsorRewardValue).ToString();
            }else
            {
                _race2SponsorRewardValueText.text = "+ " + (sponsorRewardValue).ToString();
            }
        }
        /// <summary>
        /// Shows the cost followed by " $" with no sign, so 300 gives "300 $".
        /// </summary>
        public void UpdateReparationCostView(bool race1, int reparationCost)
        {
            if(race1)
            {
                _race1ReparationCostValueText.text = reparationCost + " $";
            }else
            {
                _race2ReparationCostValueText.text = reparationCost + " $";
            }
        }
        /// <summary>
        /// The total comes from the caller and is not summed from the per-race costs shown above.
        /// </summary>
        public void UpdateTotalReparationCostView(int reparationCostValue)
        {
            _totalReparationCostValueText.text = reparationCostValue.ToString() + " $";
        }

        #endregion
    }
}
