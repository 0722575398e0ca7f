/*
 * Exposes PlayMaker global variables to C# as static read-only properties, each looked up by name
 * on every access, so they always reflect the current FSM value. It also keeps a per-frame counter
 * that ignoreFeature uses to thin out repeated work. Awake registers a single instance and throws
 * on a second one. Update advances the counter, and ignoreFeature reads it through that instance.
 * Two helpers format a time in seconds as a race clock or a gap string.
 */
using System;
using UnityEngine;
using static HutongGames.PlayMaker.FsmVariables;


namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class GlobalManager : MonoBehaviour
    {
        #region Singleton Instance
        /// <summary>
        /// Read only by ignoreFeature, so calling that before Awake throws a
        /// NullReferenceException.
        /// </summary>
        private static GlobalManager _INSTANCE;
        #endregion

        #region dev attributes

        /// <summary>
        /// Counts frames since start-up, advanced once per Update and wrapped back to 0 after
        /// uint.MaxValue.
        /// </summary>
        private uint _counter;

        #endregion dev attributes

        #region attributes

        #region properties

        // score des challenges
        public static int Team1RaceCornerEntryScoreInt => GlobalVariables.GetFsmInt("Team1RaceCornerEntryScoreInt").Value * 10;
        /// <summary>
        /// The Race-prefixed scores are the stored global multiplied by 10. A stored int 7 reads as
        /// 70, and a stored float 0.75 reads as 7.5.
        /// </summary>
        public static int Team1RaceCornerExitScoreInt => GlobalVariables.GetFsmInt("Team1RaceCornerExitScoreInt").Value * 10;
        public static int Team1RaceTopSpeedScoreInt => GlobalVariables.GetFsmInt("Team1RaceTopSpeedScoreInt").Value * 10;
        public static int Team2RaceCornerEntryScoreInt => GlobalVariables.GetFsmInt("Team2RaceCornerEntryScoreInt").Value * 10;
        public static int Team2RaceCornerExitScoreInt => GlobalVariables.GetFsmInt("Team2RaceCornerExitScoreInt").Value * 10;
        public static int Team2RaceTopSpeedScoreInt => GlobalVariables.GetFsmInt("Team2RaceTopSpeedScoreInt").Value * 10;
        public static float Team1RaceCornerEntryScoreFloat => GlobalVariables.GetFsmFloat("Team1RaceCornerEntryScoreFloat").Value * 10;
        public static float Team1RaceCornerExitScoreFloat => GlobalVariables.GetFsmFloat("Team1RaceCornerExitScoreFloat").Value * 10;
        public static float Team1RaceTopSpeedScoreFloat => GlobalVariables.GetFsmFloat("Team1RaceTopSpeedScoreFloat").Value * 10;
        public static float Team2RaceCornerEntryScoreFloat => GlobalVariables.GetFsmFloat("Team2RaceCornerEntryScoreFloat").Value * 10;
        public static float Team2RaceCornerExitScoreFloat => GlobalVariables.GetFsmFloat("Team2RaceCornerExitScoreFloat").Value * 10;
        public static float Team2RaceTopSpeedScoreFloat => GlobalVariables.GetFsmFloat("Team2RaceTopSpeedScoreFloat").Value * 10;
        /// <summary>
        /// These unprefixed scores return the stored value unscaled.
        /// </summary>
        public static int Team1CornerEntryScoreInt => GlobalVariables.GetFsmInt("Team1CornerEntryScoreInt").Value;
        public static int Team1CornerExitScoreInt => GlobalVariables.GetFsmInt("Team1CornerExitScoreInt").Value;
        public static int Team1TopSpeedScoreInt => GlobalVariables.GetFsmInt("Team1TopSpeedScoreInt").Value;
        public static int Team2CornerEntryScoreInt => GlobalVariables.GetFsmInt("Team2CornerEntryScoreInt").Value;
        public static int Team2CornerExitScoreInt => GlobalVariables.GetFsmInt("Team2CornerExitScoreInt").Value;
        public static int Team2TopSpeedScoreInt => GlobalVariables.GetFsmInt("Team2TopSpeedScoreInt").Value;

        // noms des pilotes
        public static string Rider1NameString => GlobalVariables.GetFsmString("Rider1NameString").Value;
        /// <summary>
        /// Each getter does a fresh name lookup on every read, so a value changed by an FSM is seen
        /// at the next access.
        /// </summary>
        public static int Rider1IDInt => GlobalVariables.GetFsmInt("Rider1IDInt").Value;
        public static string Rider2NameString => GlobalVariables.GetFsmString("Rider2NameString").Value;
        public static int Rider2IDInt => GlobalVariables.GetFsmInt("Rider2IDInt").Value;

        // couleur et nom de l'équipe du joueur
        public static Color PlayerTeamColorColor => GlobalVariables.GetFsmColor("PlayerTeamColorColor").Value;
        public static string PlayerTeamColorString => GlobalVariables.GetFsmString("PlayerTeamColorString").Value;
        public static string PlayerTeamNameString => GlobalVariables.GetFsmString("PlayerTeamNameString").Value;
        
        // pneus
        public static string Team1TireChoiceString => GlobalVariables.GetFsmString("Team1TireChoiceString").Value;
        public static string Team2TireChoiceString => GlobalVariables.GetFsmString("Team2TireChoiceString").Value;
       
        // pilotage pilotes
        public static string Team1RiderAttitudeString => GlobalVariables.GetFsmString("Team1RiderAttitudeString").Value;
        public static string Team2RiderAttitudeString => GlobalVariables.GetFsmString("Team2RiderAttitudeString").Value;
        
        // sponsors
        public static int Sponsor1ObjectiveRewardInt => GlobalVariables.GetFsmInt("Sponsor1ObjectiveRewardInt").Value;
        public static int Sponsor1ObjectiveTargetInt => GlobalVariables.GetFsmInt("Sponsor1ObjectiveTargetInt").Value;
        public static int Sponsor2ObjectiveRewardInt => GlobalVariables.GetFsmInt("Sponsor2ObjectiveRewardInt").Value;
        public static int Sponsor2ObjectiveTargetInt => GlobalVariables.GetFsmInt("Sponsor2ObjectiveTargetInt").Value;
        
        // pour les prix de fin de course et prix de pole position
        public static int RacePrizePosition1Int => GlobalVariables.GetFsmInt("RacePrizePosition1Int").Value;
        public static int RacePrizePosition2Int => GlobalVariables.GetFsmInt("RacePrizePosition2Int").Value;
        public static int RacePrizePosition3Int => GlobalVariables.GetFsmInt("RacePrizePosition3Int").Value;
        public static int PolePositionPrizeInt => GlobalVariables.GetFsmInt("PolePositionPrizeInt").Value;

        // pour débloquer le second team europe / GP
        public static bool SecondTeamUnlockedBool => GlobalVariables.GetFsmBool("SecondTeamUnlocked").Value;

        // round en cours et nombre de round total
        public static int CurrentRoundInt => GlobalVariables.GetFsmInt("CurrentRoundInt").Value;
        public static string CurrentRoundString => GlobalVariables.GetFsmString("CurrentRoundString").Value;
        public static int StartWeatherForNextRace => GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value;
        public static int TotalRoundsInt => GlobalVariables.GetFsmInt("TotalRoundsInt").Value;
        public static GameObject CurrentTrackGO => GlobalVariables.GetFsmGameObject("CurrentTrackGO").Value;
        
        // pour savoir si le tutoriel de la course a déjà été vu
        public static bool RaceTutorialDoneBool => GlobalVariables.GetFsmBool("RaceTutorialDoneBool").Value;

        // pour savoir si le tutoriel de l'event de course a déjà été vu
        public static bool RaceEventTutorialDoneBool => GlobalVariables.GetFsmBool("RaceEventTutorialDoneBool").Value;

        // le logo de l'équipe du joueur
        public static Sprite PlayerTeamLogoSprite => GlobalVariables.GetFsmObject("PlayerTeamLogoSprite").Value as Sprite;

        // pour déterminer si des pannes sont possibles lors des courses
        public static bool Rider1EngineFailurePossible => GlobalVariables.GetFsmBool("Rider1EngineFailurePossible").Value;
        public static bool Rider1PartFailurePossible => GlobalVariables.GetFsmBool("Rider1PartFailurePossible").Value;
        public static bool Rider1FlatTirePossible => GlobalVariables.GetFsmBool("Rider1FlatTirePossible").Value;
        public static bool Rider2EngineFailurePossible => GlobalVariables.GetFsmBool("Rider2EngineFailurePossible").Value;
        public static bool Rider2PartFailurePossible => GlobalVariables.GetFsmBool("Rider2PartFailurePossible").Value;
        public static bool Rider2FlatTirePossible => GlobalVariables.GetFsmBool("Rider2FlatTirePossible").Value;

        // récup des options
        public static bool AmbientBool => GlobalVariables.GetFsmBool("AmbientBool").Value;
        public static bool SFXBool => GlobalVariables.GetFsmBool("SFXBool").Value;
        public static bool MusicBool => GlobalVariables.GetFsmBool("MusicBool").Value;
        public static string GameLocationString => GlobalVariables.GetFsmString("GameLocationString").Value;
        public static bool CurrentRaceIsRace1 => GlobalVariables.GetFsmBool("CurrentRaceIsRace1").Value;

        public static bool GDPRConsentBool => GlobalVariables.GetFsmBool("GDPRConsentBool").Value;
        #endregion properties

        #endregion

        #region class methods

        private void Awake()
        {
            #region singleton pattern
            if (_INSTANCE == null)
                _INSTANCE = this;
            else
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            #endregion singleton pattern
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            incrementCounter();
        }

        #region methods

        private void incrementCounter()
        {
            // Resets explicitly at the maximum, so the increment never overflows, even in a
            // checked context.
            if (_counter == uint.MaxValue)
            {
                _counter = 0;
                return;
            }

            _counter++;
        }

        public static bool ignoreFeature(int factor)
        {
            // Returns false only when the counter is a multiple of a divisor drawn anew on each
            // call, equal to factor times a random number from 1 to 2, truncated. With factor 10
            // the divisor is 10 to 20: counter 30 gives false for 10 or 15 and true for 14. A
            // factor that makes the divisor 0 throws DivideByZeroException.
            return (_INSTANCE._counter % (int)(factor * UnityEngine.Random.Range(1f, 2f)) != 0);
        }

        /// <summary>
        /// format l'affichage d'un temps en sec pour l'affichage de celui ci
        /// </summary>
        /// <param name="pTotalSecondes"></param>
        /// <returns></returns>
        public static string formatSecondeToRaceTime(float pTotalSecondes)
        {
            string minutes, secondes;
            string milli = null;

            // The cast comes before the division, so the whole seconds are divided by 60 as
            // integers. For 83.456 s this gives 1 minute, a 23 s remainder and about 456 ms.
            int _totalMinutes = (int)pTotalSecondes / 60;
            int _restSeconde = (int)(pTotalSecondes - (_totalMinutes * 60));
            float _restMilliSeconde = ((pTotalSecondes - Mathf.Floor(pTotalSecondes)) * 1000);

            // Under one minute the seconds are not padded, so 9.5 prints as 9.500. Above it they
            // are padded to two digits, so 83.456 prints as 1.23.456 and 65 prints as 1.05.000.
            if (_totalMinutes == 0)
            {
                minutes = string.Empty;
                secondes = _restSeconde + ".";
            }
            else
            {
                minutes = _totalMinutes + ".";
                secondes = _restSeconde.ToString("00") + ".";
            }
            milli = _restMilliSeconde.ToString("000");
            return string.Empty + minutes + secondes + milli;
        }
        public static string formatSecondeToGapForma(float pTotalSecondes)
        {
            // Gaps below one millisecond, including negative values, and NaN all show a dash.
            // Otherwise a plus sign is added, so 2.5 becomes +2.500.
            if(pTotalSecondes < 0.001 || float.IsNaN(pTotalSecondes))
            {
                return "-";
            }
            return "+" + formatSecondeToRaceTime(pTotalSecondes);
        }
        #endregion methods

        #endregion class methods
    }
}
