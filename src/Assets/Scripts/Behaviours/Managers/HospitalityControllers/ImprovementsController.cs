/*
 * Holds the inspector-set data for four hospitality improvements (crew stats, parts, fame and
 * sponsor) and fills their UI panels and scene props. Each improvement has an unlock requirement
 * and buy cost, two upgradeable levels with fame requirement, bonus, upgrade cost, maintenance
 * cost and a scene object, and a final level 3 with only bonus, maintenance and an object. Callers
 * read the values through the read-only properties, then call setBuyView before purchase,
 * setUpgradeViews for levels 1 and 2, and setMaxLevelViews at the top level. The two upgrade-side
 * methods also swap the active level objects and store the cost and maintenance figures they were
 * given in the three fields behind CurrentCostValue, MaintenanceCostToSubstract and
 * MaintenanceCostToAdd. Those object swaps assume the calls arrive in level order, because each
 * step only hides the object of the level just before it.
 */
using I2.Loc;
using TMPro;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.HospitalityControllers
{
    /// <summary>
    /// Marked serializable so Unity saves and shows these private SerializeField values when the
    /// class is embedded as a field of a component, rather than being a component itself.
    /// </summary>
    [System.Serializable]
    public class ImprovementsController
    {
        /// <summary>
        /// Cost figure from the most recent setUpgradeViews or setMaxLevelViews call; it stays 0
        /// until one of them runs and is never used to fill any text here.
        /// </summary>
        private int _currentCostValue = 0;

        /// <summary>
        /// Both maintenance figures are stored exactly as passed to the upgrade or max view
        /// methods; this class does no arithmetic with them, it only keeps them for callers to read
        /// back.
        /// </summary>
        private int _maintenanceCostToSubstract = 0;
        private int _maintenanceCostToAdd = 0;

        /// <summary>
        /// Crew stats block: fields are grouped by unlock data, then per-level data, then the text
        /// fields of its panel, and the other three improvements repeat the same layout.
        /// </summary>
        [Header("Crew Stats Improvement")]
        [Space(5)]
        [Header("Name")]
        [SerializeField]private string _crewStatsName;

        [Space(5)]
        [Header("Unlock features")]
        [SerializeField]private int _crewStatsFamePointsRequiredForUnlock;
        [SerializeField]private int _crewStatsBuyCostValue;
        /// <summary>
        /// Shown together with the level 1 buffet the first time setUpgradeViews runs at level 1,
        /// and never hidden again by this class, so it stays visible under the level 2 and level 3
        /// buffets.
        /// </summary>
        [SerializeField]private GameObject _crewStatsBuffetTable;

        [Space(5)]
        [Header("Level 1")]
        [SerializeField]private int _crewStatsFamePointsRequiredForLevel1;
        /// <summary>
        /// Crew bonuses are fractions: every view method multiplies them by 100 before printing, so
        /// 0.1 is shown as "+10" with no percent sign added.
        /// </summary>
        [SerializeField]private float _crewStatsLevel1BonusApplied;
        [SerializeField]private int _crewStatsLevel1UpgradeCostValue;
        [SerializeField]private int _crewStatsLevel1MaintenanceCostValue;
        /// <summary>
        /// Level objects are swapped rather than stacked: reaching the next level hides this object
        /// and activates the next one, as done in setUpgradeViews and setMaxLevelViews.
        /// </summary>
        [SerializeField]private GameObject _crewStatsBuffetLevel1;

        [Space(5)]
        [Header("Level 2")]
        [SerializeField]private int _crewStatsFamePointsRequiredForLevel2;
        [SerializeField]private float _crewStatsLevel2BonusApplied;
        [SerializeField]private int _crewStatsLevel2UpgradeCostValue;
        [SerializeField]private int _crewStatsLevel2MaintenanceCostValue;
        [SerializeField]private GameObject _crewStatsBuffetLevel2;

        /// <summary>
        /// Level 3 has no fame requirement or upgrade cost because nothing follows it; its values
        /// are only displayed through setMaxLevelViews.
        /// </summary>
        [Space(5)]
        [Header("Level 3")]
        [SerializeField]private float _crewStatsLevel3BonusApplied;
        [SerializeField]private int _crewStatsLevel3MaintenanceCostValue;
        [SerializeField]private GameObject _crewStatsBuffetLevel3;

        [Space(5)]
        [Header("Text Fields")]
        [SerializeField]private TextMeshProUGUI _crewStatsCurrentLevelText;
        [SerializeField]private TextMeshProUGUI _crewStatsCurrentLevelBonusText;
        [SerializeField]private TextMeshProUGUI _crewStatsNextLevelBonusText;
        [SerializeField]private TextMeshProUGUI _crewStatsCurrentCostValueText;
        [SerializeField]private TextMeshProUGUI _crewStatsUpgradeCostValueText;
        [SerializeField]private TextMeshProUGUI _crewStatsCurrentMaintenanceCostText;
        [SerializeField]private TextMeshProUGUI _crewStatsNextMaintenanceCostText;

        [Space(10)]
        [Header("Parts Improvement")]
        [Space(5)]
        [Header("Name")]
        [SerializeField] private string _partsImprovementName;

        [Space(5)]
        [Header("Unlock features")]
        [SerializeField] private int _partsFamePointsRequiredForUnlock;
        [SerializeField] private int _partsBuyCostValue;

        [Space(5)]
        [Header("Level 1")]
        [SerializeField] private int _partsFamePointsRequiredForLevel1;
        /// <summary>
        /// Count of rounds the parts bonus removes; the view methods print it with a minus sign and
        /// the translation of "Round(s)", so 2 shows as "-2" followed by that translation.
        /// </summary>
        [SerializeField] private int _partsLevel1NumberRacesInLess;
        [SerializeField] private int _partsLevel1UpgradeCostValue;
        [SerializeField] private int _partsLevel1MaintenanceCostValue;
        /// <summary>
        /// Parts has no extra base object like the crew buffet table: level 1 only turns on this
        /// office object.
        /// </summary>
        [SerializeField] private GameObject _partsOfficeLevel1;

        [Space(5)]
        [Header("Level 2")]
        [SerializeField] private int _partsFamePointsRequiredForLevel2;
        [SerializeField] private int _partsLevel2NumberRacesInLess;
        [SerializeField] private int _partsLevel2UpgradeCostValue;
        [SerializeField] private int _partsLevel2MaintenanceCostValue;
        [SerializeField] private GameObject _partsOfficeLevel2;

        [Space(5)]
        [Header("Level 3")]
        [SerializeField] private int _partsLevel3NumberRacesInLess;
        [SerializeField] private int _partsLevel3MaintenanceCostValue;
        [SerializeField]private GameObject _partsOfficeLevel3;

        [Space(5)]
        [Header("Text Fields")]
        [SerializeField] private TextMeshProUGUI _partsCurrentLevelText;
        [SerializeField] private TextMeshProUGUI _partsCurrentLevelNumberRacesInLess;
        [SerializeField] private TextMeshProUGUI _partsNextLevelNumberRacesInLess;
        [SerializeField] private TextMeshProUGUI _partsCurrentCostValueText;
        [SerializeField] private TextMeshProUGUI _partsUpgradeCostValueText;
        [SerializeField] private TextMeshProUGUI _partsCurrentMaintenanceCostText;
        [SerializeField] private TextMeshProUGUI _partsNextMaintenanceCostText;

        [Space(10)]
        [Header("Fame Improvement")]
        [Space(5)]
        [Header("Name")]
        [SerializeField] private string _fameImprovementName;

        [Space(5)]
        [Header("Unlock features")]
        [SerializeField] private int _fameBonusFamePointsRequiredForUnlock;
        [SerializeField] private int _fameBuyCostValue;

        [Space(5)]
        [Header("Level 1")]
        [SerializeField] private int _fameBonusFamePointsRequiredForLevel1;
        /// <summary>
        /// Fame bonuses are ints here but the view methods take a float, so the value is widened on
        /// the call and printed with a plus sign and no unit, e.g. 3 gives "+3".
        /// </summary>
        [SerializeField] private int _fameLevel1BonusApplied;
        [SerializeField] private int _fameLevel1UpgradeCostValue;
        [SerializeField] private int _fameLevel1MaintenanceCostValue;
        [SerializeField] private GameObject _fameBarLevel1;

        [Space(5)]
        [Header("Level 2")]
        [SerializeField] private int _fameBonusFamePointsRequiredForLevel2;
        [SerializeField] private int _fameLevel2BonusApplied;
        [SerializeField] private int _fameLevel2UpgradeCostValue;
        [SerializeField] private int _fameLevel2MaintenanceCostValue;
        [SerializeField] private GameObject _fameBarLevel2;

        [Space(5)]
        [Header("Level 3")]
        [SerializeField] private int _fameLevel3BonusApplied;
        [SerializeField] private int _fameLevel3MaintenanceCostValue;
        [SerializeField] private GameObject _fameBarLevel3;

        [Space(5)]
        [Header("Text Fields")]
        [SerializeField] private TextMeshProUGUI _fameCurrentLevelText;
        [SerializeField] private TextMeshProUGUI _fameCurrentLevelBonusText;
        [SerializeField] private TextMeshProUGUI _fameNextLevelBonusText;
        [SerializeField] private TextMeshProUGUI _fameCurrentCostValueText;
        [SerializeField] private TextMeshProUGUI _fameUpgradeCostValueText;
        [SerializeField] private TextMeshProUGUI _fameCurrentMaintenanceCostText;
        [SerializeField] private TextMeshProUGUI _fameNextMaintenanceCostText;
        

        /// <summary>
        /// Sponsor block: same layout as the fame block, and its bonus is printed as a percentage.
        /// </summary>
        [Header("Sponsor Improvement")]
        [Space(5)]
        [Header("Name")]
        [SerializeField] private string _sponsorImprovementName;

        [Space(5)]
        [Header("Unlock features")]
        [SerializeField] private int _sponsorFamePointsRequiredForUnlock;
        [SerializeField] private int _sponsorBuyCostValue;

        [Space(5)]
        [Header("Level 1")]
        [SerializeField] private int _sponsorFamePointsRequiredForLevel1;
        /// <summary>
        /// Printed as "+" then the number then " %", so 5 shows as "+5 %"; unlike crew stats the
        /// value is not scaled by 100.
        /// </summary>
        [SerializeField] private int _sponsorLevel1BonusApplied;
        [SerializeField] private int _sponsorLevel1UpgradeCostValue;
        [SerializeField] private int _sponsorLevel1MaintenanceCostValue;
        [SerializeField] private GameObject _sponsorOfficeLevel1;

        [Space(5)]
        [Header("Level 2")]
        [SerializeField] private int _sponsorFamePointsRequiredForLevel2;
        [SerializeField] private int _sponsorLevel2BonusApplied;
        [SerializeField] private int _sponsorLevel2UpgradeCostValue;
        [SerializeField] private int _sponsorLevel2MaintenanceCostValue;
        [SerializeField] private GameObject _sponsorOfficeLevel2;

        [Space(5)]
        [Header("Level 3")]
        [SerializeField] private int _sponsorLevel3BonusApplied;
        [SerializeField] private int _sponsorLevel3MaintenanceCostValue;
        [SerializeField] private GameObject _sponsorOfficeLevel3;

        [Space(5)]
        [Header("Text Fields")]
        [SerializeField] private TextMeshProUGUI _sponsorCurrentLevelText;
        [SerializeField] private TextMeshProUGUI _sponsorCurrentLevelBonusText;
        [SerializeField] private TextMeshProUGUI _sponsorNextLevelBonusText;
        [SerializeField] private TextMeshProUGUI _sponsorCurrentCostValueText;
        [SerializeField] private TextMeshProUGUI _sponsorUpgradeCostValueText;
        [SerializeField] private TextMeshProUGUI _sponsorCurrentMaintenanceCostText;
        [SerializeField] private TextMeshProUGUI _sponsorNextMaintenanceCostText;

        #region public properties
        /// <summary>
        /// All properties below are read-only accessors over the serialized fields; inspector
        /// values cannot be changed through them, only read.
        /// </summary>
        public int CurrentCostValue => _currentCostValue;
        public int MaintenanceCostToSubstract => _maintenanceCostToSubstract;
        public int MaintenanceCostToAdd => _maintenanceCostToAdd;

        //Crew Stats
        public int CrewStatsFamePointsRequiredForUnlock => _crewStatsFamePointsRequiredForUnlock;
        public int CrewStatsBuyCostValue => _crewStatsBuyCostValue;

        public int CrewStatsFamePointsRequiredForLevel1 => _crewStatsFamePointsRequiredForLevel1;
        public float CrewStatsLevel1BonusApplied => _crewStatsLevel1BonusApplied;
        public int CrewStatsLevel1UpgradeCostValue => _crewStatsLevel1UpgradeCostValue;
        public int CrewStatsLevel1MaintenanceCostValue => _crewStatsLevel1MaintenanceCostValue;

        public int CrewStatsFamePointsRequiredForLevel2 => _crewStatsFamePointsRequiredForLevel2;
        public float CrewStatsLevel2BonusApplied => _crewStatsLevel2BonusApplied;
        public int CrewStatsLevel2UpgradeCostValue => _crewStatsLevel2UpgradeCostValue;
        public int CrewStatsLevel2MaintenanceCostValue => _crewStatsLevel2MaintenanceCostValue;
        public float CrewStatsLevel3BonusApplied => _crewStatsLevel3BonusApplied;
        public int CrewStatsLevel3MaintenanceCostValue => _crewStatsLevel3MaintenanceCostValue;

        /// <summary>
        /// Callers obtain the panel text fields from these properties and hand them back as
        /// parameters to the view methods.
        /// </summary>
        public TextMeshProUGUI CrewStatsCurrentLevelText => _crewStatsCurrentLevelText;
        public TextMeshProUGUI CrewStatsCurrentLevelBonusText => _crewStatsCurrentLevelBonusText;
        public TextMeshProUGUI CrewStatsNextLevelBonusText => _crewStatsNextLevelBonusText;
        public TextMeshProUGUI CrewStatsCurrentCostValueText => _crewStatsCurrentCostValueText;
        public TextMeshProUGUI CrewStatsUpgradeCostValueText => _crewStatsUpgradeCostValueText;
        public TextMeshProUGUI CrewStatsCurrentMaintenanceCostText => _crewStatsCurrentMaintenanceCostText;
        public TextMeshProUGUI CrewStatsNextMaintenanceCostText => _crewStatsNextMaintenanceCostText;

        //Parts
        public int PartsFamePointsRequiredForUnlock => _partsFamePointsRequiredForUnlock;
        public int PartsBuyCostValue => _partsBuyCostValue;

        public int PartsFamePointsRequiredForLevel1 => _partsFamePointsRequiredForLevel1;
        public int PartsLevel1NumberRacesInLess => _partsLevel1NumberRacesInLess;
        public int PartsLevel1UpgradeCostValue => _partsLevel1UpgradeCostValue;
        public int PartsLevel1MaintenanceCostValue => _partsLevel1MaintenanceCostValue;

        public int PartsFamePointsRequiredForLevel2 => _partsFamePointsRequiredForLevel2;
        public int PartsLevel2NumberRacesInLess => _partsLevel2NumberRacesInLess;
        public int PartsLevel2UpgradeCostValue => _partsLevel2UpgradeCostValue;
        public int PartsLevel2MaintenanceCostValue => _partsLevel2MaintenanceCostValue;
        public int PartsLevel3NumberRacesInLess => _partsLevel3NumberRacesInLess;
        public int PartsLevel3MaintenanceCostValue => _partsLevel3MaintenanceCostValue;

        public TextMeshProUGUI PartsCurrentLevelText => _partsCurrentLevelText;
        public TextMeshProUGUI PartsCurrentLevelNumberRacesInLess => _partsCurrentLevelNumberRacesInLess;
        public TextMeshProUGUI PartsNextLevelNumberRacesInLess => _partsNextLevelNumberRacesInLess;
        public TextMeshProUGUI PartsCurrentCostValueText => _partsCurrentCostValueText;
        public TextMeshProUGUI PartsUpgradeCostValueText => _partsUpgradeCostValueText;
        public TextMeshProUGUI PartsCurrentMaintenanceCostText => _partsCurrentMaintenanceCostText;
        public TextMeshProUGUI PartsNextMaintenanceCostText => _partsNextMaintenanceCostText;

        //Fame
        public int FameBonusFamePointsRequiredForUnlock => _fameBonusFamePointsRequiredForUnlock;
        public int FameBuyCostValue => _fameBuyCostValue;

        public int FameBonusFamePointsRequiredForLevel1 => _fameBonusFamePointsRequiredForLevel1;
        public int FameLevel1BonusApplied => _fameLevel1BonusApplied;
        public int FameLevel1UpgradeCostValue => _fameLevel1UpgradeCostValue;
        public int FameLevel1MaintenanceCostValue => _fameLevel1MaintenanceCostValue;

        public int FameBonusFamePointsRequiredForLevel2 => _fameBonusFamePointsRequiredForLevel2;
        public int FameLevel2BonusApplied => _fameLevel2BonusApplied;
        public int FameLevel2UpgradeCostValue => _fameLevel2UpgradeCostValue;
        public int FameLevel2MaintenanceCostValue => _fameLevel2MaintenanceCostValue;
        public int FameLevel3BonusApplied => _fameLevel3BonusApplied;
        public int FameLevel3MaintenanceCostValue => _fameLevel3MaintenanceCostValue;

        public TextMeshProUGUI FameCurrentLevelText => _fameCurrentLevelText;
        public TextMeshProUGUI FameCurrentLevelBonusText => _fameCurrentLevelBonusText;
        public TextMeshProUGUI FameNextLevelBonusText => _fameNextLevelBonusText;
        public TextMeshProUGUI FameCurrentCostValueText => _fameCurrentCostValueText;
        public TextMeshProUGUI FameUpgradeCostValueText => _fameUpgradeCostValueText;
        public TextMeshProUGUI FameCurrentMaintenanceCostText => _fameCurrentMaintenanceCostText;
        public TextMeshProUGUI FameNextMaintenanceCostText => _fameNextMaintenanceCostText;

        //Sponsor
        public int SponsorFamePointsRequiredForUnlock => _sponsorFamePointsRequiredForUnlock;
        public int SponsorBuyCostValue => _sponsorBuyCostValue;

        public int SponsorFamePointsRequiredForLevel1 => _sponsorFamePointsRequiredForLevel1;
        public int SponsorLevel1BonusApplied => _sponsorLevel1BonusApplied;
        public int SponsorLevel1UpgradeCostValue => _sponsorLevel1UpgradeCostValue;
        public int SponsorLevel1MaintenanceCostValue => _sponsorLevel1MaintenanceCostValue;

        public int SponsorFamePointsRequiredForLevel2 => _sponsorFamePointsRequiredForLevel2;
        public int SponsorLevel2BonusApplied => _sponsorLevel2BonusApplied;
        public int SponsorLevel2UpgradeCostValue => _sponsorLevel2UpgradeCostValue;
        public int SponsorLevel2MaintenanceCostValue => _sponsorLevel2MaintenanceCostValue;
        public int SponsorLevel3BonusApplied => _sponsorLevel3BonusApplied;
        public int SponsorLevel3MaintenanceCostValue => _sponsorLevel3MaintenanceCostValue;

        public TextMeshProUGUI SponsorCurrentLevelText => _sponsorCurrentLevelText;
        public TextMeshProUGUI SponsorCurrentLevelBonusText => _sponsorCurrentLevelBonusText;
        public TextMeshProUGUI SponsorNextLevelBonusText => _sponsorNextLevelBonusText;
        public TextMeshProUGUI SponsorCurrentCostValueText => _sponsorCurrentCostValueText;
        public TextMeshProUGUI SponsorUpgradeCostValueText => _sponsorUpgradeCostValueText;
        public TextMeshProUGUI SponsorCurrentMaintenanceCostText => _sponsorCurrentMaintenanceCostText;
        public TextMeshProUGUI SponsorNextMaintenanceCostText => _sponsorNextMaintenanceCostText;
        #endregion

        #region public methods
        public void Init(HospitalityManager behaviour)
        {

        }

        /// <summary>
        /// Fills an improvement's panel while it is still locked or not yet bought. Both the cost
        /// and upgrade cost texts show buyCost, and the label always reads level 1 whatever state
        /// is current. It touches no scene objects and none of the stored cost fields, so
        /// CurrentCostValue and the maintenance properties keep what the last upgrade or max call
        /// stored.
        /// </summary>
        public void setBuyView(TextMeshProUGUI levelText, TextMeshProUGUI costText, TextMeshProUGUI upgradeCostText, TextMeshProUGUI currentBonusText, TextMeshProUGUI maintenanceText, int buyCost, float currentBonusApplied, int maintenanceCost, HospitalityManager.ImprovementType improvementType)
        {
            // The level label is the translation of the "Level" key, a space and the number; if
            // the translation differs per language only the word changes, the number stays 1.
            levelText.text = LocalizationManager.GetTranslation("Level") + " " + 1;
            costText.text = buyCost.ToString() + " $";
            upgradeCostText.text = buyCost.ToString() + " $";
            // The maintenance text shows the cost passed in directly, with " $" appended as a
            // suffix.
            maintenanceText.text = maintenanceCost.ToString() + " $";

            // Only the bonus text depends on the improvement type; an unlisted type falls to
            // default and leaves that text as it was.
            switch (improvementType)
            {
                case HospitalityManager.ImprovementType.CrewStatsBonus:
                    // Crew stats bonus is a fraction scaled to a whole number for display, e.g.
                    // 0.25 becomes "+25".
                    currentBonusText.text = "+" + (currentBonusApplied * 100).ToString();
                    break;
                case HospitalityManager.ImprovementType.PartsBonus:
                    currentBonusText.text = "-" + currentBonusApplied.ToString() + " " + LocalizationManager.GetTranslation("Round(s)");
                    break;
                case HospitalityManager.ImprovementType.FameBonus:
                    currentBonusText.text = "+" + currentBonusApplied.ToString();
                    break;
                case HospitalityManager.ImprovementType.SponsorBonus:
                    currentBonusText.text = "+" + currentBonusApplied.ToString() + " %";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the panel of an owned improvement at level 1 or 2, showing both the current and
        /// next bonus and maintenance. Both cost texts show upgradeCost, and the current
        /// maintenance text is taken from maintenanceAdd, not from maintenanceSubstract. After the
        /// type-specific text and object changes it stores costValue and the two maintenance
        /// figures for callers to read back.
        /// </summary>
        public void setUpgradeViews(TextMeshProUGUI levelText, TextMeshProUGUI currentBonusText, TextMeshProUGUI nextBonusText, TextMeshProUGUI costText, TextMeshProUGUI upgradeCostText, TextMeshProUGUI currentMaintenanceText, TextMeshProUGUI nextMaintenanceText, int upgradeCost, int currentLevel, float currentBonusApplied, float nextBonusApplied, int costValue, int maintenanceSubstract, int maintenanceAdd, int nextMaintenanceCost, HospitalityManager.ImprovementType improvementType)
        {
            // currentLevel is printed as given, so the caller decides which level the label shows.
            levelText.text = LocalizationManager.GetTranslation("Level") + " " + currentLevel;
            costText.text = upgradeCost.ToString() + " $";
            upgradeCostText.text = upgradeCost.ToString() + " $";
            currentMaintenanceText.text = maintenanceAdd.ToString() + " $";
            nextMaintenanceText.text = nextMaintenanceCost.ToString() + " $";

            switch (improvementType)
            {
                case HospitalityManager.ImprovementType.CrewStatsBonus:
                    currentBonusText.text = "+" + (currentBonusApplied * 100).ToString();
                    nextBonusText.text = "+" + (nextBonusApplied * 100).ToString();

                    // Level 1 turns on the buffet table and the level 1 buffet; level 2 hides
                    // level 1 and shows level 2. Any other level leaves the objects alone, and
                    // jumping straight to level 2 shows the level 2 buffet without the table ever
                    // being turned on.
                    if (currentLevel == 1)
                    {
                        _crewStatsBuffetTable.SetActive(true);
                        _crewStatsBuffetLevel1.SetActive(true);

                    }
                    else if (currentLevel == 2)
                    {
                        _crewStatsBuffetLevel1.SetActive(false);
                        _crewStatsBuffetLevel2.SetActive(true);
                    }
                    break;
                case HospitalityManager.ImprovementType.PartsBonus:
                    currentBonusText.text = "-" + currentBonusApplied.ToString() + " " + LocalizationManager.GetTranslation("Round(s)");
                    nextBonusText.text = "-" + nextBonusApplied.ToString() + " " + LocalizationManager.GetTranslation("Round(s)");

                    // Same swap as crew stats but without a base object: level 1 shows the level 1
                    // office, level 2 hides it and shows the level 2 office.
                    if (currentLevel == 1)
                    {
                        _partsOfficeLevel1.SetActive(true);
                    }
                    else if (currentLevel == 2)
                    {
                        _partsOfficeLevel1.SetActive(false);
                        _partsOfficeLevel2.SetActive(true);
                    }
                    break;
                case HospitalityManager.ImprovementType.FameBonus:
                    currentBonusText.text = "+" + currentBonusApplied.ToString();
                    nextBonusText.text = "+" + nextBonusApplied.ToString();

                    // Fame bar objects follow the same level 1 then level 2 swap; calling with
                    // level 2 again only re-applies the same active states.
                    if (currentLevel == 1)
                    {
                        _fameBarLevel1.SetActive(true);
                    }
                    else if (currentLevel == 2)
                    {
                        _fameBarLevel1.SetActive(false);
                        _fameBarLevel2.SetActive(true);

                    }
                    break;
                case HospitalityManager.ImprovementType.SponsorBonus:
                    currentBonusText.text = "+" + currentBonusApplied.ToString() + " %";
                    nextBonusText.text = "+" + nextBonusApplied.ToString() + " %";

                    // Sponsor offices swap exactly like the parts offices; other levels change
                    // nothing here.
                    if (currentLevel == 1)
                    {
                        _sponsorOfficeLevel1.SetActive(true);
                    }
                    else if (currentLevel == 2)
                    {
                        _sponsorOfficeLevel1.SetActive(false);
                        _sponsorOfficeLevel2.SetActive(true);

                    }
                    break;
                default:
                    break;
            }

            // Stored only after all texts and objects are updated; a caller reading
            // CurrentCostValue after this call gets costValue, which is not shown in any text
            // field.
            _currentCostValue = costValue;
            _maintenanceCostToSubstract = maintenanceSubstract;
            _maintenanceCostToAdd = maintenanceAdd;
        }

        /// <summary>
        /// Fills the panel of an improvement at its top level: only the level label, current bonus
        /// and current maintenance are written, because there is no next level or upgrade cost to
        /// show. It hides the level 2 object and shows level 3 regardless of currentLevel, and
        /// never touches level 1, so the level 1 object is only hidden if setUpgradeViews ran at
        /// level 2 first.
        /// </summary>
        public void setMaxLevelViews(TextMeshProUGUI levelText, TextMeshProUGUI currentBonusText, TextMeshProUGUI currentMaintenanceText, int currentLevel, float currentBonusApplied, int costValue, int maintenanceSubstract, int maintenanceAdd, HospitalityManager.ImprovementType improvementType)
        {
            // The label shows currentLevel as passed, not a fixed 3, unlike setBuyView which
            // always prints 1.
            levelText.text = LocalizationManager.GetTranslation("Level") + " " + currentLevel;
            // Like setUpgradeViews, the displayed maintenance comes from maintenanceAdd;
            // maintenanceSubstract is only stored.
            currentMaintenanceText.text = maintenanceAdd.ToString() + " $";

            switch (improvementType)
            {
                case HospitalityManager.ImprovementType.CrewStatsBonus:
                    currentBonusText.text = "+" + (currentBonusApplied * 100).ToString();
                    // The crew buffet table is left active, so at max level the table and the
                    // level 3 buffet are the visible pair.
                    _crewStatsBuffetLevel2.SetActive(false);
                    _crewStatsBuffetLevel3.SetActive(true);
                    break;
                // Parts shows the rounds removed with a minus sign and the translated "Round(s)"
                // word, then swaps to the level 3 office.
                case HospitalityManager.ImprovementType.PartsBonus:
                    currentBonusText.text = "-" + currentBonusApplied.ToString() + " " + LocalizationManager.GetTranslation("Round(s)");
                    _partsOfficeLevel2.SetActive(false);
                    _partsOfficeLevel3.SetActive(true);
                    break;
                // Fame swaps from the level 2 bar to the level 3 bar after writing the bonus with
                // a plus sign.
                case HospitalityManager.ImprovementType.FameBonus:
                    currentBonusText.text = "+" + currentBonusApplied.ToString();
                    _fameBarLevel2.SetActive(false);
                    _fameBarLevel3.SetActive(true);
                    break;
                // Sponsor swaps from the level 2 office to the level 3 office after writing the
                // bonus as a percentage.
                case HospitalityManager.ImprovementType.SponsorBonus:
                    currentBonusText.text = "+" + currentBonusApplied.ToString() + " %";
                    _sponsorOfficeLevel2.SetActive(false);
                    _sponsorOfficeLevel3.SetActive(true);
                    break;
                // An unlisted type changes neither bonus text nor objects, but the level and
                // maintenance texts above are still written and the values below still stored.
                default:
                    break;
            }

            // Same storage as setUpgradeViews, so the three public value properties always reflect
            // whichever of the two methods ran last.
            _currentCostValue = costValue;
            _maintenanceCostToSubstract = maintenanceSubstract;
            _maintenanceCostToAdd = maintenanceAdd;
        }
        #endregion
    }
}
