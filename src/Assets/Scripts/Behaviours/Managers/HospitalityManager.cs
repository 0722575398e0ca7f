/*
 * Runs the hospitality improvement screen. Four configurable UI slots each map to one of four
 * improvement kinds: crew stats, parts, fame and sponsor. Buying or upgrading one writes the new
 * state into PlayerTeamData, recomputes rider and crew chief stats, sponsor funding or the part
 * delivery delay, and sends events to PlayMaker FSMs that update costs and panels. A purchase
 * takes two clicks: the slot's buy or upgrade button only rewires the shared pop-up "yes" button,
 * and the matching Buy or Upgrade method runs on confirmation. The slot whose lock, upgrade or
 * max-level UI gets updated is _currentElementSelected, so SelectImprovement must be called for
 * the slot before the player confirms.
 */
using TaldeNix.GALMELIA.Behaviours.Managers.HospitalityControllers;
using UnityEngine;
using UnityEngine.UI;
using HutongGames.PlayMaker;
using TMPro;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
	/// <summary>
	/// Gestionnaire du système de gestion de la hospitalité
	/// </summary>
	public class HospitalityManager : MonoBehaviour
	{
		/// <summary>
		/// Identifies which UI slot the player is acting on. SetLockModuleAndUI turns it into
		/// slot-specific FSM event names such as "ShowElement2LockModule".
		/// </summary>
		public enum ElementNumber
		{
			Improvement1,
			Improvement2,
			Improvement3,
			Improvement4,
			Improvement5,
		}

		/// <summary>
		/// Each slot picks one of these in the Inspector. The choice decides which Buy/Upgrade
		/// method pair its buttons lead to and which cost, bonus and fame threshold values from the
		/// ImprovementsController apply.
		/// </summary>
		public enum ImprovementType
		{
			CrewStatsBonus,
			PartsBonus,
			FameBonus,
			SponsorBonus,
		}

		/// <summary>
		/// Resolved in Awake from _teamDataObj. Holds the bought flags, current levels, part delay,
		/// hired riders, crew chiefs and sponsors, and the fame points that every buy and upgrade
		/// path reads or writes.
		/// </summary>
		private PlayerTeamData _teamData;
		/// <summary>
		/// Resolved in Awake from _orderPartsObj. Its expectationPartMonth is overwritten with the
		/// hospitality value each time the parts improvement is bought or upgraded, so both stay
		/// equal.
		/// </summary>
		private OrderPartsManager _orderParts;
		/// <summary>
		/// Written only by SelectImprovement and read by every Buy/Upgrade method when it calls
		/// SetLockModuleAndUI. If SelectImprovement has not been called, it holds the enum default,
		/// Improvement1.
		/// </summary>
		private ElementNumber _currentElementSelected;

		/// <summary>
		/// Singleton reference set by the first Awake. The static getters below dereference it, so
		/// reading them before that Awake, or after the object is gone, throws a
		/// NullReferenceException.
		/// </summary>
		private static HospitalityManager _INSTANCE;

		/// <summary>
		/// The team data and order parts components are fetched from these GameObjects in Awake. A
		/// GameObject lacking the component leaves the matching private field null, and every later
		/// use of it fails.
		/// </summary>
		[Header("Player Team Data Object")]
		[SerializeField] GameObject _teamDataObj;
		[Space(10)]

		[Header("Order Parts Manager Object")]
		[SerializeField] GameObject _orderPartsObj;
		[Space(10)]

		[Header("Reset Values")]
		[SerializeField] public int _monthExpectationBaseValue;
		/// <summary>
		/// These two base values are only exposed through the static MonthExpectationBaseValue and
		/// PartUseTimeBaseValue getters; nothing in this class reads them itself.
		/// </summary>
		[SerializeField] public int _partUseTimeBaseValue;
		[Space(10)]

		[Header("FSM")]
		[SerializeField] PlayMakerFSM _hospitalityManagerFSM;
		/// <summary>
		/// _hospitalityManagerFSM gets cost and per-slot UI events. This FSM receives
		/// "CheckPartStatus" after the part delay changes, and the next two receive the rider and
		/// crew chief refresh events. The sponsor FSM gets reset and update events around each
		/// funding change.
		/// </summary>
		[SerializeField] PlayMakerFSM _orderPartsManagerFSM;
		[SerializeField] PlayMakerFSM _teamRidersManagementFSM;
		[SerializeField] PlayMakerFSM _teamCrewChiefsManagementFSM;
		[SerializeField] PlayMakerFSM _teamSponsorsManagementFSM;
		[Space(10)]


		[Header("Improvement 1")]
		[SerializeField] ImprovementType _improvement1Selection;
		/// <summary>
		/// The click on this button only arms the pop-up "yes" button with the matching buy method;
		/// the purchase itself happens when that "yes" button is clicked.
		/// </summary>
		[SerializeField] Button _improvement1BuyButton;
		[SerializeField] Button _improvement1UpgradeButton;
		/// <summary>
		/// Receives the fame-point threshold as text whenever SetLockModuleAndUI locks slot 1.
		/// </summary>
		[SerializeField] TextMeshProUGUI _improvement1LockModuleFameValueText;
		[Space(10)]

		[Header("Improvement 2")]
		[SerializeField] ImprovementType _improvement2Selection;
		[SerializeField] Button _improvement2BuyButton;
		[SerializeField] Button _improvement2UpgradeButton;
		[SerializeField] TextMeshProUGUI _improvement2LockModuleFameValueText;
		[Space(10)]

		[Header("Improvement 3")]
		[SerializeField] ImprovementType _improvement3Selection;
		[SerializeField] Button _improvement3BuyButton;
		[SerializeField] Button _improvement3UpgradeButton;
		[SerializeField] TextMeshProUGUI _improvement3LockModuleFameValueText;
		[Space(10)]

		[Header("Improvement 4")]
		[SerializeField] ImprovementType _improvement4Selection;
		[SerializeField] Button _improvement4BuyButton;
		[SerializeField] Button _improvement4UpgradeButton;
		[SerializeField] TextMeshProUGUI _improvement4LockModuleFameValueText;
		[Space(10)]


		[Header("Buy Element Pop Up")]
		[SerializeField] Button _buyElementYesButton;
		/// <summary>
		/// _buyElementYesButton is shared by all four slots. Its runtime listeners are replaced on
		/// each slot buy-click, so confirming runs only the buy method of the slot clicked last.
		/// </summary>
		[Space(10)]

		[Header("Upgrade Element Pop Up")]
		[SerializeField] Button _upgradeElementYesButton;
		/// <summary>
		/// _upgradeElementYesButton is shared the same way, for the upgrade pop-up.
		/// </summary>
		[Space(10)]

		[Header("Improvements features")]
		[SerializeField] ImprovementsController _improvements;

		/// <summary>
		/// Allows a single live instance. The first one initialises the improvements controller
		/// with itself before publishing the singleton, so the controller is set up by the time
		/// other code can reach INSTANCE.
		/// </summary>
		void Awake()
		{
			if (_INSTANCE == null)
			{
				_improvements.Init(this);
				_INSTANCE = this;
			}
			else
			{ 
				// The throw leaves a second instance's Awake here, so that copy never resolves its
				// own team data or order parts references.
				throw new System.Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
			}
			// The component lookups run after the singleton check and before Start, so setButtons
			// and every later handler can rely on them.
			_teamData = _teamDataObj.GetComponent<PlayerTeamData>();
			_orderParts = _orderPartsObj.GetComponent<OrderPartsManager>();
		}

		/// <summary>
		/// Wiring happens once. AddImprovementListener appends listeners, so calling setButtons
		/// again would stack duplicate arming listeners on each slot button.
		/// </summary>
		void Start()
		{
			setButtons();
		}

		#region GETTERS
		/// <summary>
		/// The instance getters below forward to the ImprovementsController, so FSM actions and UI
		/// scripts can read costs, bonuses and fame thresholds through this manager without holding
		/// the controller.
		/// </summary>
		public static HospitalityManager INSTANCE { get { return _INSTANCE; } }
		/// <summary>
		/// Static shortcuts read through the singleton and only work after Awake has set _INSTANCE.
		/// </summary>
		public static int MonthExpectationBaseValue { get{return _INSTANCE._monthExpectationBaseValue;} }
		public static int PartUseTimeBaseValue { get{return _INSTANCE._partUseTimeBaseValue;} }
		public ImprovementType Improvement1Selection  { get{return _improvement1Selection;} }
		public ImprovementType Improvement2Selection  { get{return _improvement2Selection;} }
		public ImprovementType Improvement3Selection  { get{return _improvement3Selection;} }
		public ImprovementType Improvement4Selection  { get{return _improvement4Selection;} }
		public ElementNumber CurrentElementSelected { get{return _currentElementSelected;} }
		/// <summary>
		/// Current cost and maintenance deltas come straight from the controller. This class only
		/// triggers the "SubstractElementCosts" event that presumably consumes them; it never reads
		/// them.
		/// </summary>
		public int ElementCostValue { get{return _improvements.CurrentCostValue;} }
		public int ElementMaintenanceCostToSubstract { get { return _improvements.MaintenanceCostToSubstract; } }
		public int ElementMaintenanceCostToAdd { get { return _improvements.MaintenanceCostToAdd; } }
		/// <summary>
		/// Fame thresholds per improvement. The Buy methods pass the Level1 threshold and the
		/// Upgrade methods the Level2 threshold to SetLockModuleAndUI to decide whether the next
		/// step is locked.
		/// </summary>
		public int CrewStatsFamePointsRequiredForUnlock { get{return _improvements.CrewStatsFamePointsRequiredForUnlock;} }
		public int CrewStatsFamePointsRequiredForLevel1 { get{return _improvements.CrewStatsFamePointsRequiredForLevel1;} }
		public int CrewStatsFamePointsRequiredForLevel2 { get{return _improvements.CrewStatsFamePointsRequiredForLevel2;} }
		public int PartsFamePointsRequiredForUnlock { get{return _improvements.PartsFamePointsRequiredForUnlock;} }
		public int PartsFamePointsRequiredForLevel1 { get{return _improvements.PartsFamePointsRequiredForLevel1;} }
		public int PartsFamePointsRequiredForLevel2 { get{return _improvements.PartsFamePointsRequiredForLevel2;} }
		public int FameBonusFamePointsRequiredForUnlock { get{return _improvements.FameBonusFamePointsRequiredForUnlock;} }
		public int FameBonusFamePointsRequiredForLevel1 { get{return _improvements.FameBonusFamePointsRequiredForLevel1;} }
		public int FameLevel1BonusApplied { get{return _improvements.FameLevel1BonusApplied;} }
		public int FameBonusFamePointsRequiredForLevel2 { get{return _improvements.FameBonusFamePointsRequiredForLevel2;} }
		public int FameLevel2BonusApplied { get{return _improvements.FameLevel2BonusApplied;} }
		public int FameLevel3BonusApplied { get{return _improvements.FameLevel3BonusApplied;} }
		public int SponsorFamePointsRequiredForUnlock { get{return _improvements.SponsorFamePointsRequiredForUnlock;} }
		public int SponsorFamePointsRequiredForLevel1 { get{return _improvements.SponsorFamePointsRequiredForLevel1;} }
		public int SponsorLevel1BonusApplied { get{return _improvements.SponsorLevel1BonusApplied;} }
		public int SponsorFamePointsRequiredForLevel2 { get{return _improvements.SponsorFamePointsRequiredForLevel2;} }
		public int SponsorLevel2BonusApplied { get{return _improvements.SponsorLevel2BonusApplied;} }
		public int SponsorLevel3BonusApplied { get{return _improvements.SponsorLevel3BonusApplied;} }
		/// <summary>
		/// Static copies of the fame bonus values. BuyFameImprovement and UpgradeFameImprovement
		/// change no bonus themselves, so these getters are how those values leave this class.
		/// </summary>
		public static int FameLevel1Bonus { get { return _INSTANCE._improvements.FameLevel1BonusApplied; } }
		public static int FameLevel2Bonus { get { return _INSTANCE._improvements.FameLevel2BonusApplied; } }
		public static int FameLevel3Bonus { get { return _INSTANCE._improvements.FameLevel3BonusApplied; } }
		#endregion

		#region Private Methods

		/// <summary>
		/// Each slot is wired according to its Inspector selection. If two slots choose the same
		/// ImprovementType, both lead to the same Buy/Upgrade methods and share the same
		/// PlayerTeamHospitality state.
		/// </summary>
		void setButtons()
		{
			AddImprovementListener(_improvement1Selection, _improvement1BuyButton, _improvement1UpgradeButton);
			AddImprovementListener(_improvement2Selection, _improvement2BuyButton, _improvement2UpgradeButton);
			AddImprovementListener(_improvement3Selection, _improvement3BuyButton, _improvement3UpgradeButton);
			AddImprovementListener(_improvement4Selection, _improvement4BuyButton, _improvement4UpgradeButton);
		}

		/// <summary>
		/// Clearing first ensures the pop-up "yes" button carries only this one action. Without it,
		/// opening several slots before confirming would run every armed purchase at once.
		/// RemoveAllListeners clears only listeners added at runtime, not persistent ones set in
		/// the Inspector.
		/// </summary>
		void setBuyCrewStatsImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { BuyCrewStatsImprovement(); });
		}

		void setUpgradeCrewStatsImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { UpgradeCrewStatsImprovement(); });
		}

		void setBuyPartsImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { BuyPartsImprovement(); });
		}

		void setUpgradePartsImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { UpgradePartsImprovement(); });
		}

		void setBuyFameImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { BuyFameImprovement(); });
		}

		void setUpgradeFameImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { UpgradeFameImprovement(); });
		}

		void setBuySponsorImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { BuySponsorImprovement(); });
		}

		void setUpgradeSponsorImprovementListener(Button button)
		{
			button.onClick.RemoveAllListeners();
			button.onClick.AddListener(() => { UpgradeSponsorImprovement(); });
		}

		/// <summary>
		/// Two-stage wiring. For a slot set to PartsBonus, clicking its buy button calls
		/// setBuyPartsImprovementListener. That re-arms _buyElementYesButton, and clicking "yes"
		/// then runs BuyPartsImprovement. The yes-button fields are read when the lambda runs, not
		/// when it is created.
		/// </summary>
		void AddImprovementListener(ImprovementType improvementSelection, Button buyButton, Button upgradeButton)
		{
			switch (improvementSelection)
			{
				case ImprovementType.CrewStatsBonus:
					// An unlisted ImprovementType value leaves both slot buttons without an arming
					// listener.
					buyButton.onClick.AddListener(() => { setBuyCrewStatsImprovementListener(_buyElementYesButton); });
					upgradeButton.onClick.AddListener(() => { setUpgradeCrewStatsImprovementListener(_upgradeElementYesButton); });
					break;
				case ImprovementType.PartsBonus:
					buyButton.onClick.AddListener(() => { setBuyPartsImprovementListener(_buyElementYesButton); });
					upgradeButton.onClick.AddListener(() => { setUpgradePartsImprovementListener(_upgradeElementYesButton); });
					break;
				case ImprovementType.FameBonus:
					buyButton.onClick.AddListener(() => { setBuyFameImprovementListener(_buyElementYesButton); });
					upgradeButton.onClick.AddListener(() => { setUpgradeFameImprovementListener(_upgradeElementYesButton); });
					break;
				case ImprovementType.SponsorBonus:
					buyButton.onClick.AddListener(() => { setBuySponsorImprovementListener(_buyElementYesButton); });
					upgradeButton.onClick.AddListener(() => { setUpgradeSponsorImprovementListener(_upgradeElementYesButton); });
					break;
			}
		}

		/// <summary>
		/// Marks the crew stats improvement bought, shows its level-1 upgrade view and triggers the
		/// cost event. It then sets every hired rider and crew chief to base stats plus the level-1
		/// bonus, sends the matching FSM refresh only for those actually hired, and finally updates
		/// the selected slot's lock state.
		/// </summary>
		void BuyCrewStatsImprovement()
		{
			//MAJ des évoulutions à Vrai
			_teamData.PlayerTeamHospitality.CrewStatsImprovementBought = true;

			//MAJ de l'UI de l'amélioration
			setImprovementUpgradeView(ImprovementType.CrewStatsBonus, 1);

			//MAJ de l'income et outcome
			_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

			//MAJ du bonus des riders
			if(CheckAndGiveBonusToRider(_teamData.PlayerTeamTeam1.Rider1Hired, _teamData.PlayerTeamTeam1.Rider1, _improvements.CrewStatsLevel1BonusApplied)){ _teamRidersManagementFSM.SendEvent("UpdateRider1Data"); }
			if(CheckAndGiveBonusToRider(_teamData.PlayerTeamTeam2.Rider2Hired, _teamData.PlayerTeamTeam2.Rider2, _improvements.CrewStatsLevel1BonusApplied)) { _teamRidersManagementFSM.SendEvent("UpdateRider2Data"); }

			//MAJ du bonus des crewchiefs
			if (CheckAndGiveBonusToCrewChief(_teamData.PlayerTeamTeam1.CrewChief1Hired, _teamData.PlayerTeamTeam1.CrewChief1, _improvements.CrewStatsLevel1BonusApplied)) { _teamCrewChiefsManagementFSM.SendEvent("UpdateCrewChief1Data"); }
			if (CheckAndGiveBonusToCrewChief(_teamData.PlayerTeamTeam2.CrewChief2Hired, _teamData.PlayerTeamTeam2.CrewChief2, _improvements.CrewStatsLevel1BonusApplied)) { _teamCrewChiefsManagementFSM.SendEvent("UpdateCrewChief2Data"); }

			// With isBuyState set, a player whose fame already meets the level-1 threshold gets
			// the upgrade button UI. Otherwise the lock module shows that threshold.
			SetLockModuleAndUI(_currentElementSelected, _improvements.CrewStatsFamePointsRequiredForLevel1, true, false);

		}

		/// <summary>
		/// Marks the parts improvement bought and shortens the part delivery wait by the level-1
		/// amount. It copies the new wait to OrderPartsManager, then re-runs the part status check
		/// with the same reduction applied to pending parts on both bikes.
		/// </summary>
		void BuyPartsImprovement()
		{
			//MAJ des évoulutions à Vrai
			_teamData.PlayerTeamHospitality.PartsImprovementBought = true;

			//MAJ du time before use
			_teamData.PlayerTeamHospitality.monthExpectationForReceivingPart -= _improvements.PartsLevel1NumberRacesInLess;
			// The hospitality data and OrderPartsManager each hold the wait. Both must be updated,
			// or newly ordered parts would still use the old delay.
			_orderParts.expectationPartMonth = _teamData.PlayerTeamHospitality.monthExpectationForReceivingPart;

			//MAJ de l'UI de l'amélioration
			setImprovementUpgradeView(ImprovementType.PartsBonus, 1);

			//MAJ des stocks(et plus)
			FsmVariables.GlobalVariables.FindFsmInt("Bike1CENMonthSubstractInt").Value = _improvements.PartsLevel1NumberRacesInLess;
			// The six globals hold the reduction only while "CheckPartStatus" runs. They are set
			// to the level-1 amount just before the event and back to 1 right after, so pending
			// parts are shortened once by the bonus.
			FsmVariables.GlobalVariables.FindFsmInt("Bike1CEXMonthSubstractInt").Value = _improvements.PartsLevel1NumberRacesInLess;
			FsmVariables.GlobalVariables.FindFsmInt("Bike1TSPMonthSubstractInt").Value = _improvements.PartsLevel1NumberRacesInLess;
			FsmVariables.GlobalVariables.FindFsmInt("Bike2CENMonthSubstractInt").Value = _improvements.PartsLevel1NumberRacesInLess;
			FsmVariables.GlobalVariables.FindFsmInt("Bike2CEXMonthSubstractInt").Value = _improvements.PartsLevel1NumberRacesInLess;
			FsmVariables.GlobalVariables.FindFsmInt("Bike2TSPMonthSubstractInt").Value = _improvements.PartsLevel1NumberRacesInLess;
			// The reset to 1 must stay after this event; moving it earlier would hide the bonus
			// from the part check.
			_orderPartsManagerFSM.SendEvent("CheckPartStatus");
			// Restoring 1 means any later "CheckPartStatus" from elsewhere sees the normal value
			// instead of the bonus again.
			FsmVariables.GlobalVariables.FindFsmInt("Bike1CENMonthSubstractInt").Value = 1;
			FsmVariables.GlobalVariables.FindFsmInt("Bike1CEXMonthSubstractInt").Value = 1;
			FsmVariables.GlobalVariables.FindFsmInt("Bike1TSPMonthSubstractInt").Value = 1;
			FsmVariables.GlobalVariables.FindFsmInt("Bike2CENMonthSubstractInt").Value = 1;
			FsmVariables.GlobalVariables.FindFsmInt("Bike2CEXMonthSubstractInt").Value = 1;
			FsmVariables.GlobalVariables.FindFsmInt("Bike2TSPMonthSubstractInt").Value = 1;

			//MAJ de l'income et outcome
			_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

			// The lock check follows the cost event, like the other Buy methods, so it sees the
			// same fame total as the rest of the purchase.
			SetLockModuleAndUI(_currentElementSelected, _improvements.PartsFamePointsRequiredForLevel1, true, false);
		}

		/// <summary>
		/// Fame gets only the bought flag, UI and cost event here. Its bonus values reach other
		/// code through the FameLevelNBonus getters, not through any stat change in this method.
		/// </summary>
		void BuyFameImprovement()
		{
			//MAJ des évoulutions à Vrai
			_teamData.PlayerTeamHospitality.FameImprovementBought = true;

			//MAJ de l'UI de l'amélioration
			setImprovementUpgradeView(ImprovementType.FameBonus, 1);

			//MAJ de l'income et outcome
			_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

			// Same lock/upgrade decision as the other Buy methods, against the fame improvement's
			// level-1 threshold.
			SetLockModuleAndUI(_currentElementSelected, _improvements.FameBonusFamePointsRequiredForLevel1, true, false);
		}

		/// <summary>
		/// Marks the sponsor improvement bought. It then raises the monthly funding of each hired
		/// sponsor by the level-1 percentage before sending the cost event.
		/// </summary>
		void BuySponsorImprovement()
		{
			//MAJ des évoulutions à Vrai
			_teamData.PlayerTeamHospitality.SponsorImprovementBought = true;

			//MAJ de l'UI de l'amélioration
			setImprovementUpgradeView(ImprovementType.SponsorBonus, 1);

			//MAJ des coûts du sponsors
			CheckAndGiveBonusSponsor(1, _improvements.SponsorLevel1BonusApplied);
			// Sponsor slots are handled independently; a slot with no hired sponsor is skipped
			// inside CheckAndGiveBonusSponsor.
			CheckAndGiveBonusSponsor(2, _improvements.SponsorLevel1BonusApplied);

			//MAJ de l'income et outcome
			_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

			// Same lock/upgrade decision as the other Buy methods, against the sponsor level-1
			// threshold.
			SetLockModuleAndUI(_currentElementSelected, _improvements.SponsorFamePointsRequiredForLevel1, true, false);
		}

		/// <summary>
		/// The level is incremented first, then branched on. Reaching 2 applies the level-2 bonus,
		/// and any other new value is treated as level 3 and finishes in max-level state. Example:
		/// after buying (level 1), one upgrade gives 2 and a second gives 3.
		/// </summary>
		void UpgradeCrewStatsImprovement()
		{
			// The stored level is what setImprovementUpgradeView later displays, so it must change
			// before the view refresh below.
			_teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel++;
			// Bonuses are computed from base stats, so upgrading replaces the old bonus rather
			// than adding to it. With a base of 60, a level-2 bonus of 4 gives 64 whatever level 1
			// gave.
			if (_teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel == 2)
			{
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.CrewStatsBonus, 2);

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				//MAJ du bonus des riders
				if (CheckAndGiveBonusToRider(_teamData.PlayerTeamTeam1.Rider1Hired, _teamData.PlayerTeamTeam1.Rider1, _improvements.CrewStatsLevel2BonusApplied)) { _teamRidersManagementFSM.SendEvent("UpdateRider1Data"); }
				if (CheckAndGiveBonusToRider(_teamData.PlayerTeamTeam2.Rider2Hired, _teamData.PlayerTeamTeam2.Rider2, _improvements.CrewStatsLevel2BonusApplied)) { _teamRidersManagementFSM.SendEvent("UpdateRider2Data"); }

				//MAJ du bonus des crewchiefs
				if (CheckAndGiveBonusToCrewChief(_teamData.PlayerTeamTeam1.CrewChief1Hired, _teamData.PlayerTeamTeam1.CrewChief1, _improvements.CrewStatsLevel2BonusApplied)) { _teamCrewChiefsManagementFSM.SendEvent("UpdateCrewChief1Data"); }
				if (CheckAndGiveBonusToCrewChief(_teamData.PlayerTeamTeam2.CrewChief2Hired, _teamData.PlayerTeamTeam2.CrewChief2, _improvements.CrewStatsLevel2BonusApplied)) { _teamCrewChiefsManagementFSM.SendEvent("UpdateCrewChief2Data"); }

				// With isBuyState false, a player with enough fame gets no button event, so the
				// upgrade button state stays as the FSM already has it. Too little fame still
				// shows the lock with the level-2 threshold.
				SetLockModuleAndUI(_currentElementSelected, _improvements.CrewStatsFamePointsRequiredForLevel2, false, false);
			}
			else
			{
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.CrewStatsBonus, 3);

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				//MAJ du bonus des riders
				if (CheckAndGiveBonusToRider(_teamData.PlayerTeamTeam1.Rider1Hired, _teamData.PlayerTeamTeam1.Rider1, _improvements.CrewStatsLevel3BonusApplied)) { _teamRidersManagementFSM.SendEvent("UpdateRider1Data"); }
				if (CheckAndGiveBonusToRider(_teamData.PlayerTeamTeam2.Rider2Hired, _teamData.PlayerTeamTeam2.Rider2, _improvements.CrewStatsLevel3BonusApplied)) { _teamRidersManagementFSM.SendEvent("UpdateRider2Data"); }

				//MAJ du bonus des crewchiefs
				if (CheckAndGiveBonusToCrewChief(_teamData.PlayerTeamTeam1.CrewChief1Hired, _teamData.PlayerTeamTeam1.CrewChief1, _improvements.CrewStatsLevel3BonusApplied)) { _teamCrewChiefsManagementFSM.SendEvent("UpdateCrewChief1Data"); }
				if (CheckAndGiveBonusToCrewChief(_teamData.PlayerTeamTeam2.CrewChief2Hired, _teamData.PlayerTeamTeam2.CrewChief2, _improvements.CrewStatsLevel3BonusApplied)) { _teamCrewChiefsManagementFSM.SendEvent("UpdateCrewChief2Data"); }

				// isMaxlevelState wins over the fame check, so the slot always switches to its
				// max-level UI here, whatever the threshold passed.
				SetLockModuleAndUI(_currentElementSelected, _improvements.CrewStatsFamePointsRequiredForLevel2, false, true);
			}	
		}
		
		/// <summary>
		/// Mirrors the crew stats upgrade flow, but each level shortens the part wait. It applies
		/// only the difference from the previous level, so the total reduction always equals the
		/// current level's amount.
		/// </summary>
		void UpgradePartsImprovement()
		{
			_teamData.PlayerTeamHospitality.PartsImprovementCurrentLevel++;
			if (_teamData.PlayerTeamHospitality.PartsImprovementCurrentLevel == 2)
			{
				//MAJ du time before use
				_teamData.PlayerTeamHospitality.monthExpectationForReceivingPart = _teamData.PlayerTeamHospitality.monthExpectationForReceivingPart - _improvements.PartsLevel2NumberRacesInLess + _improvements.PartsLevel1NumberRacesInLess;
				_orderParts.expectationPartMonth = _teamData.PlayerTeamHospitality.monthExpectationForReceivingPart;
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.PartsBonus, 2);

				//MAJ des stocks(et plus)
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CENMonthSubstractInt").Value = _improvements.PartsLevel2NumberRacesInLess - _improvements.PartsLevel1NumberRacesInLess;
				// Pending parts already lost the level-1 amount, so only the extra (level 2 minus
				// level 1, e.g. 3 - 1 = 2) is pushed through "CheckPartStatus".
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CEXMonthSubstractInt").Value = _improvements.PartsLevel2NumberRacesInLess - _improvements.PartsLevel1NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike1TSPMonthSubstractInt").Value = _improvements.PartsLevel2NumberRacesInLess - _improvements.PartsLevel1NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CENMonthSubstractInt").Value = _improvements.PartsLevel2NumberRacesInLess - _improvements.PartsLevel1NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CEXMonthSubstractInt").Value = _improvements.PartsLevel2NumberRacesInLess - _improvements.PartsLevel1NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2TSPMonthSubstractInt").Value = _improvements.PartsLevel2NumberRacesInLess - _improvements.PartsLevel1NumberRacesInLess;
				// The same set-send-reset order as in BuyPartsImprovement; the reset to 1 must
				// follow the event.
				_orderPartsManagerFSM.SendEvent("CheckPartStatus");
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CENMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CEXMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike1TSPMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CENMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CEXMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2TSPMonthSubstractInt").Value = 1;

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				// Lock check against the level-2 threshold without the buy-state button update, as
				// in the other level-2 upgrades.
				SetLockModuleAndUI(_currentElementSelected, _improvements.PartsFamePointsRequiredForLevel2, false, false);
			}
			else
			{
				//MAJ du time before use
				_teamData.PlayerTeamHospitality.monthExpectationForReceivingPart = _teamData.PlayerTeamHospitality.monthExpectationForReceivingPart - _improvements.PartsLevel3NumberRacesInLess + _improvements.PartsLevel2NumberRacesInLess;
				// Swaps the level-2 reduction for the level-3 one, so the wait ends at the start
				// value minus the level-3 amount.
				_orderParts.expectationPartMonth = _teamData.PlayerTeamHospitality.monthExpectationForReceivingPart;
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.PartsBonus, 3);

				//MAJ des stocks(et plus)
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CENMonthSubstractInt").Value = _improvements.PartsLevel3NumberRacesInLess - _improvements.PartsLevel2NumberRacesInLess;
				// Only the level-3-minus-level-2 step is applied to pending parts, so a part is
				// never shortened twice for the same level.
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CEXMonthSubstractInt").Value = _improvements.PartsLevel3NumberRacesInLess - _improvements.PartsLevel2NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike1TSPMonthSubstractInt").Value = _improvements.PartsLevel3NumberRacesInLess - _improvements.PartsLevel2NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CENMonthSubstractInt").Value = _improvements.PartsLevel3NumberRacesInLess - _improvements.PartsLevel2NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CEXMonthSubstractInt").Value = _improvements.PartsLevel3NumberRacesInLess - _improvements.PartsLevel2NumberRacesInLess;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2TSPMonthSubstractInt").Value = _improvements.PartsLevel3NumberRacesInLess - _improvements.PartsLevel2NumberRacesInLess;
				_orderPartsManagerFSM.SendEvent("CheckPartStatus");
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CENMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike1CEXMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike1TSPMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CENMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2CEXMonthSubstractInt").Value = 1;
				FsmVariables.GlobalVariables.FindFsmInt("Bike2TSPMonthSubstractInt").Value = 1;

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				// Final parts level, so the slot moves to its max-level UI.
				SetLockModuleAndUI(_currentElementSelected, _improvements.PartsFamePointsRequiredForLevel2, false, true);
			}
		}

		/// <summary>
		/// Fame upgrades change only the stored level, the view and the costs. The applied fame
		/// bonus for the new level is read elsewhere through the FameLevelNBonus getters.
		/// </summary>
		void UpgradeFameImprovement()
		{
			_teamData.PlayerTeamHospitality.FameImprovementCurrentLevel++;
			// As with the other upgrades, any level other than 2 after incrementing is handled as
			// the final level 3.
			if (_teamData.PlayerTeamHospitality.FameImprovementCurrentLevel == 2)
			{
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.FameBonus, 2);

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				SetLockModuleAndUI(_currentElementSelected, _improvements.FameBonusFamePointsRequiredForLevel2, false, false);
			}
			else
			{
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.FameBonus, 3);

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				// Max-level state ends fame upgrades for this slot.
				SetLockModuleAndUI(_currentElementSelected, _improvements.FameBonusFamePointsRequiredForLevel2, false, true);
			}
			}

		/// <summary>
		/// Each level recomputes funding from the sponsor's base MonthlyFunding, after the sponsor
		/// FSM reset inside CheckAndGiveBonusSponsor. Percentages therefore replace each other
		/// rather than compounding.
		/// </summary>
		void UpgradeSponsorImprovement()
		{
			_teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel++;
			if (_teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel == 2)
			{
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.SponsorBonus, 2);

				//MAJ des coûts du sponsors
				CheckAndGiveBonusSponsor(1, _improvements.SponsorLevel2BonusApplied);
				// Both sponsor slots get the same level-2 percentage; slots without a hired
				// sponsor are left alone.
				CheckAndGiveBonusSponsor(2, _improvements.SponsorLevel2BonusApplied);

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				SetLockModuleAndUI(_currentElementSelected, _improvements.SponsorFamePointsRequiredForLevel2, false, false);
			}
			else
			{
				//MAJ de l'UI de l'amélioration
				setImprovementUpgradeView(ImprovementType.SponsorBonus, 3);

				//MAJ des coûts du sponsors
				CheckAndGiveBonusSponsor(1, _improvements.SponsorLevel3BonusApplied);
				CheckAndGiveBonusSponsor(2, _improvements.SponsorLevel3BonusApplied);

				//MAJ de l'income et outcome
				_hospitalityManagerFSM.SendEvent("SubstractElementCosts");

				// Final sponsor level, so the slot moves to its max-level UI.
				SetLockModuleAndUI(_currentElementSelected, _improvements.SponsorFamePointsRequiredForLevel2, false, true);
			}
		}

		/// <summary>
		/// Picks the slot UI in priority order: max level, then lock when current fame is below
		/// famePointsRequired (also writing the threshold into the slot's text), then the upgrade
		/// button, but only in buy state. Example: fame 120, required 150, buy state gives the lock
		/// showing "150". Fame at or above the threshold outside buy and max state sends nothing.
		/// </summary>
		void SetLockModuleAndUI(ElementNumber improvementNumber, int famePointsRequired, bool isBuyState, bool isMaxlevelState)
		{
			switch (improvementNumber)
			{
				case ElementNumber.Improvement1:
					// The max-level check comes first, so a completed improvement is never shown
					// as locked, even when fame is low.
					if (isMaxlevelState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement1MaxLevelUI");
					}
					else if (_teamData.PlayerProgression.CurrentFamePointsInt < famePointsRequired)
					{
						_hospitalityManagerFSM.SendEvent("ShowElement1LockModule");
						// The threshold text is written only in the lock branch, so it keeps its
						// last value while the lock is hidden.
						_improvement1LockModuleFameValueText.text = famePointsRequired.ToString();
					}
					else if (isBuyState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement1UpgradeButtonUI");
					}
					break;
				// The remaining cases repeat slot 1's logic with their own event names and
				// threshold text; an ElementNumber with no case here sends no event.
				case ElementNumber.Improvement2:
					if (isMaxlevelState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement2MaxLevelUI");
					}
					else if (_teamData.PlayerProgression.CurrentFamePointsInt < famePointsRequired)
					{
						_hospitalityManagerFSM.SendEvent("ShowElement2LockModule");
						_improvement2LockModuleFameValueText.text = famePointsRequired.ToString();
					}
					else if (isBuyState)
					{ 
						_hospitalityManagerFSM.SendEvent("SetElement2UpgradeButtonUI");
					}
						break;
				case ElementNumber.Improvement3:
					if (isMaxlevelState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement3MaxLevelUI");
					}
					else if (_teamData.PlayerProgression.CurrentFamePointsInt < famePointsRequired)
					{
						_hospitalityManagerFSM.SendEvent("ShowElement3LockModule");
						_improvement3LockModuleFameValueText.text = famePointsRequired.ToString();
					}
					else if (isBuyState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement3UpgradeButtonUI");
					}
					break;
				case ElementNumber.Improvement4:
					if (isMaxlevelState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement4MaxLevelUI");
					}
					else if (_teamData.PlayerProgression.CurrentFamePointsInt < famePointsRequired)
					{
						_hospitalityManagerFSM.SendEvent("ShowElement4LockModule");
						_improvement4LockModuleFameValueText.text = famePointsRequired.ToString();
					}
						else if (isBuyState)
					{
						_hospitalityManagerFSM.SendEvent("SetElement4UpgradeButtonUI");
					}
					break;
			}
		}

		/// <summary>
		/// Sets corner entry, corner exit and top speed to base plus bonusValue, so calling it
		/// again with another level's bonus replaces the earlier one. Example: base 60 and bonus 3
		/// give 63. It returns whether anything changed, so callers send the rider FSM refresh only
		/// for hired riders.
		/// </summary>
		bool CheckAndGiveBonusToRider(bool isHired, RiderData rider, float bonusValue)
		{				
			if (isHired)
			{
				rider.Characteristics.CornerEntry = rider.Characteristics.BaseCornerEntry + bonusValue;
				rider.Characteristics.CornerExit = rider.Characteristics.BaseCornerExit + bonusValue;
				rider.Characteristics.TopSpeed = rider.Characteristics.BaseTopSpeed + bonusValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Crew chief twin of CheckAndGiveBonusToRider: same base-plus-bonus rule and the same
		/// hired check driving the caller's FSM refresh.
		/// </summary>
		bool CheckAndGiveBonusToCrewChief(bool isHired, CrewChiefData crewChief, float bonusValue)
		{
			if (isHired)
			{
				crewChief.Characteristics.CornerEntry = crewChief.Characteristics.BaseCornerEntry + bonusValue;
				crewChief.Characteristics.CornerExit = crewChief.Characteristics.BaseCornerExit + bonusValue;
				crewChief.Characteristics.TopSpeed = crewChief.Characteristics.BaseTopSpeed + bonusValue;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Resets the sponsor's FSM data, writes the boosted funding into the global, then asks the
		/// FSM to update from it. The float percentage keeps the division fractional. Example: 1234
		/// at 5% is 1234 × 1.05 = 1295.7, rounded to 1296. Sponsor numbers other than 1 and 2, or
		/// unhired sponsors, change nothing.
		/// </summary>
		void CheckAndGiveBonusSponsor(int sponsorNumber, float percentageToAdd)
		{
			switch (sponsorNumber)
			{
				case 1:
					if(_teamData.PlayerTeamSponsors.Sponsor1Hired)
					{
						// The reset comes before the write so the update below starts from the
						// sponsor's plain data with only the new funding applied.
						_teamSponsorsManagementFSM.SendEvent("ResetSponsor1Data");
						// The funding is always derived from the stored base MonthlyFunding, never
						// from the current global, so repeated calls do not stack percentages.
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor1MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor1.Information.MonthlyFunding * (1 + percentageToAdd / 100));
						_teamSponsorsManagementFSM.SendEvent("UpdateSponsor1Data");
					}
					break;
				case 2:
					if (_teamData.PlayerTeamSponsors.Sponsor2Hired)
					{
						_teamSponsorsManagementFSM.SendEvent("ResetSponsor2Data");
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor2MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor2.Information.MonthlyFunding * (1 + percentageToAdd / 100));
						_teamSponsorsManagementFSM.SendEvent("UpdateSponsor2Data");
					}
					break;
			}
		}

		/// <summary>
		/// Level-indexed form of the rider bonus. The caller passes all three level bonuses, and
		/// the stored current level picks one. A level outside 1 to 3 leaves the stats untouched,
		/// and unlike the Check variant it neither checks hiring nor sends FSM events.
		/// </summary>
		void GiveBonusToRider(RiderData rider, int currentLevel, float bonusLevel1, float bonusLevel2, float bonusLevel3)
		{
			switch (currentLevel)
			{
				case 1:
					rider.Characteristics.CornerEntry = rider.Characteristics.BaseCornerEntry + bonusLevel1;
					rider.Characteristics.CornerExit = rider.Characteristics.BaseCornerExit + bonusLevel1;
					rider.Characteristics.TopSpeed = rider.Characteristics.BaseTopSpeed + bonusLevel1;
					break;
				case 2:
					rider.Characteristics.CornerEntry = rider.Characteristics.BaseCornerEntry + bonusLevel2;
					rider.Characteristics.CornerExit = rider.Characteristics.BaseCornerExit + bonusLevel2;
					rider.Characteristics.TopSpeed = rider.Characteristics.BaseTopSpeed + bonusLevel2;
					break;
				case 3:
					rider.Characteristics.CornerEntry = rider.Characteristics.BaseCornerEntry + bonusLevel3;
					rider.Characteristics.CornerExit = rider.Characteristics.BaseCornerExit + bonusLevel3;
					rider.Characteristics.TopSpeed = rider.Characteristics.BaseTopSpeed + bonusLevel3;
					break;
			}
		}

		/// <summary>
		/// Crew chief form of GiveBonusToRider, with the same level selection and the same silence
		/// for levels outside 1 to 3.
		/// </summary>
		void GiveBonusToCrewChief(CrewChiefData crewChief, int currentLevel, float bonusLevel1, float bonusLevel2, float bonusLevel3)
		{
			switch (currentLevel)
			{
				case 1:
					crewChief.Characteristics.CornerEntry = crewChief.Characteristics.BaseCornerEntry + bonusLevel1;
					crewChief.Characteristics.CornerExit = crewChief.Characteristics.BaseCornerExit + bonusLevel1;
					crewChief.Characteristics.TopSpeed = crewChief.Characteristics.BaseTopSpeed + bonusLevel1;
					break;
				case 2:
					crewChief.Characteristics.CornerEntry = crewChief.Characteristics.BaseCornerEntry + bonusLevel2;
					crewChief.Characteristics.CornerExit = crewChief.Characteristics.BaseCornerExit + bonusLevel2;
					crewChief.Characteristics.TopSpeed = crewChief.Characteristics.BaseTopSpeed + bonusLevel2;
					break;
				case 3:
					crewChief.Characteristics.CornerEntry = crewChief.Characteristics.BaseCornerEntry + bonusLevel3;
					crewChief.Characteristics.CornerExit = crewChief.Characteristics.BaseCornerExit + bonusLevel3;
					crewChief.Characteristics.TopSpeed = crewChief.Characteristics.BaseTopSpeed + bonusLevel3;
					break;
			}
		}

		/// <summary>
		/// Writes the boosted funding for the given level into the sponsor's global int, computed
		/// from base MonthlyFunding as in CheckAndGiveBonusSponsor. Any sponsorNumber other than 1
		/// writes sponsor 2, and no FSM event is sent.
		/// </summary>
		void SetSponsorMonthlyFundingVariable(int sponsorNumber, int currentLevel, float bonusLevel1, float bonusLevel2, float bonusLevel3)
		{
			if (sponsorNumber == 1)
			{
				switch (currentLevel)
				{
					case 1:
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor1MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor1.Information.MonthlyFunding * (1 + bonusLevel1 / 100));
						break;
					case 2:
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor1MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor1.Information.MonthlyFunding * (1 + bonusLevel2 / 100));
						break;
					case 3:
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor1MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor1.Information.MonthlyFunding * (1 + bonusLevel3 / 100));
						break;
				}
			}
			else
			{
				// A level outside 1 to 3 leaves the global unchanged.
				switch (currentLevel)
				{
					case 1:
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor2MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor2.Information.MonthlyFunding * (1 + bonusLevel1 / 100));
						break;
					case 2:
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor2MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor2.Information.MonthlyFunding * (1 + bonusLevel2 / 100));
						break;
					case 3:
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor2MonthlyFundingInt").Value = Mathf.RoundToInt(_teamData.PlayerTeamSponsors.Sponsor2.Information.MonthlyFunding * (1 + bonusLevel3 / 100));
						break;
				}
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Maps a 1-based slot id to ElementNumber. It must be called for the slot before the
		/// player confirms, because the Buy and Upgrade methods update the UI of whatever slot is
		/// stored here.
		/// </summary>
		public void SelectImprovement(int improvementId)
		{
			switch (improvementId)
			{
				case 1:
					_currentElementSelected = ElementNumber.Improvement1;
					break;
				case 2:
					_currentElementSelected = ElementNumber.Improvement2;
					break;
				case 3:
					_currentElementSelected = ElementNumber.Improvement3;
					break;
				case 4:
					_currentElementSelected = ElementNumber.Improvement4;
					break;
				case 5:
					_currentElementSelected = ElementNumber.Improvement5;
					break;
				// An id outside 1 to 5 only logs; the previous selection stays in effect.
				default:
					Debug.LogError("Error : Id must be included between 1 and 5");
					break;
			}
		}

		/// <summary>
		/// Fills the preview shown before purchase, using the buy cost, the level-1 bonus and the
		/// level-1 maintenance of the chosen improvement.
		/// </summary>
		public void setImprovementBuyView(ImprovementType improvementType)
		{
			switch (improvementType)
			{
				case ImprovementType.CrewStatsBonus:
					_improvements.setBuyView(_improvements.CrewStatsCurrentLevelText, _improvements.CrewStatsCurrentCostValueText, _improvements.CrewStatsUpgradeCostValueText, _improvements.CrewStatsCurrentLevelBonusText, _improvements.CrewStatsCurrentMaintenanceCostText,
						_improvements.CrewStatsBuyCostValue, _improvements.CrewStatsLevel1BonusApplied, _improvements.CrewStatsLevel1MaintenanceCostValue, ImprovementType.CrewStatsBonus);
					break;
				case ImprovementType.PartsBonus:
					// For parts, the level-1 races-in-less count takes the place of a bonus value
					// in the same slot of setBuyView.
					_improvements.setBuyView(_improvements.PartsCurrentLevelText, _improvements.PartsCurrentCostValueText, _improvements.PartsUpgradeCostValueText, _improvements.PartsCurrentLevelNumberRacesInLess, _improvements.PartsCurrentMaintenanceCostText,
						_improvements.PartsBuyCostValue, _improvements.PartsLevel1NumberRacesInLess, _improvements.PartsLevel1MaintenanceCostValue, ImprovementType.PartsBonus);
					break;
				case ImprovementType.FameBonus:
					_improvements.setBuyView(_improvements.FameCurrentLevelText, _improvements.FameCurrentCostValueText, _improvements.FameUpgradeCostValueText, _improvements.FameCurrentLevelBonusText, _improvements.FameCurrentMaintenanceCostText,
						_improvements.FameBuyCostValue, _improvements.FameLevel1BonusApplied, _improvements.FameLevel1MaintenanceCostValue, ImprovementType.FameBonus);
					break;
				case ImprovementType.SponsorBonus:
					_improvements.setBuyView(_improvements.SponsorCurrentLevelText, _improvements.SponsorCurrentCostValueText, _improvements.SponsorUpgradeCostValueText, _improvements.SponsorCurrentLevelBonusText, _improvements.SponsorCurrentMaintenanceCostText,
						_improvements.SponsorBuyCostValue, _improvements.SponsorLevel1BonusApplied, _improvements.SponsorLevel1MaintenanceCostValue, ImprovementType.SponsorBonus);
					break;
			}
		}

		/// <summary>
		/// currentLevel is the level just reached. Levels 1 and 2 show current and next bonus, cost
		/// and maintenance. Level 3 switches to the max-level view with no next values, and any
		/// other level only logs an error. The level number shown comes from the stored hospitality
		/// level, not from this parameter.
		/// </summary>
		public void setImprovementUpgradeView(ImprovementType improvementType, int currentLevel)
		{
			switch (improvementType)
			{
				case ImprovementType.CrewStatsBonus:
					switch (currentLevel)
					{
						case 1:
							// At level 1, the argument that carries the level-1 maintenance cost
							// at level 2 is 0, as there is no level below 1.
							_improvements.setUpgradeViews(_improvements.CrewStatsCurrentLevelText, _improvements.CrewStatsCurrentLevelBonusText, _improvements.CrewStatsNextLevelBonusText, _improvements.CrewStatsCurrentCostValueText, _improvements.CrewStatsUpgradeCostValueText, _improvements.CrewStatsCurrentMaintenanceCostText,_improvements.CrewStatsNextMaintenanceCostText,_improvements.CrewStatsLevel1UpgradeCostValue,
							_teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel1BonusApplied, _improvements.CrewStatsLevel2BonusApplied, _improvements.CrewStatsBuyCostValue, 0, _improvements.CrewStatsLevel1MaintenanceCostValue, _improvements.CrewStatsLevel2MaintenanceCostValue, ImprovementType.CrewStatsBonus);
							break;
						case 2:
							_improvements.setUpgradeViews(_improvements.CrewStatsCurrentLevelText, _improvements.CrewStatsCurrentLevelBonusText, _improvements.CrewStatsNextLevelBonusText, _improvements.CrewStatsCurrentCostValueText, _improvements.CrewStatsUpgradeCostValueText, _improvements.CrewStatsCurrentMaintenanceCostText, _improvements.CrewStatsNextMaintenanceCostText, _improvements.CrewStatsLevel2UpgradeCostValue,
							_teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel2BonusApplied, _improvements.CrewStatsLevel3BonusApplied, _improvements.CrewStatsLevel1UpgradeCostValue, _improvements.CrewStatsLevel1MaintenanceCostValue, _improvements.CrewStatsLevel2MaintenanceCostValue, _improvements.CrewStatsLevel3MaintenanceCostValue, ImprovementType.CrewStatsBonus);
							break;
						case 3:
							// Max-level views pass the level-2 upgrade cost and the level-2 and
							// level-3 maintenance costs, but no next-level values.
							_improvements.setMaxLevelViews(_improvements.CrewStatsCurrentLevelText, _improvements.CrewStatsCurrentLevelBonusText, _improvements.CrewStatsCurrentMaintenanceCostText,
							_teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel3BonusApplied, _improvements.CrewStatsLevel2UpgradeCostValue, _improvements.CrewStatsLevel2MaintenanceCostValue, _improvements.CrewStatsLevel3MaintenanceCostValue, ImprovementType.CrewStatsBonus);
										break;
						default:
							Debug.LogError("Error : Level must be included between 1 and 3");
							break;

					}
					break;
				case ImprovementType.PartsBonus:
					switch (currentLevel)
					{
						case 1:
							_improvements.setUpgradeViews(_improvements.PartsCurrentLevelText, _improvements.PartsCurrentLevelNumberRacesInLess, _improvements.PartsNextLevelNumberRacesInLess, _improvements.PartsCurrentCostValueText, _improvements.PartsUpgradeCostValueText, _improvements.PartsCurrentMaintenanceCostText, _improvements.PartsNextMaintenanceCostText, _improvements.PartsLevel1UpgradeCostValue,
							_teamData.PlayerTeamHospitality.PartsImprovementCurrentLevel, _improvements.PartsLevel1NumberRacesInLess, _improvements.PartsLevel2NumberRacesInLess, _improvements.PartsBuyCostValue, 0, _improvements.PartsLevel1MaintenanceCostValue, _improvements.PartsLevel2MaintenanceCostValue, ImprovementType.PartsBonus);
							break;
						case 2:
							_improvements.setUpgradeViews(_improvements.PartsCurrentLevelText, _improvements.PartsCurrentLevelNumberRacesInLess, _improvements.PartsNextLevelNumberRacesInLess, _improvements.PartsCurrentCostValueText, _improvements.PartsUpgradeCostValueText, _improvements.PartsCurrentMaintenanceCostText, _improvements.PartsNextMaintenanceCostText, _improvements.PartsLevel2UpgradeCostValue,
							_teamData.PlayerTeamHospitality.PartsImprovementCurrentLevel, _improvements.PartsLevel2NumberRacesInLess, _improvements.PartsLevel3NumberRacesInLess, _improvements.PartsLevel1UpgradeCostValue, _improvements.PartsLevel1MaintenanceCostValue, _improvements.PartsLevel2MaintenanceCostValue, _improvements.PartsLevel3MaintenanceCostValue, ImprovementType.PartsBonus);
							break;
						case 3:
							_improvements.setMaxLevelViews(_improvements.PartsCurrentLevelText, _improvements.PartsCurrentLevelNumberRacesInLess, _improvements.PartsCurrentMaintenanceCostText,
							_teamData.PlayerTeamHospitality.PartsImprovementCurrentLevel, _improvements.PartsLevel3NumberRacesInLess, _improvements.PartsLevel2UpgradeCostValue, _improvements.PartsLevel2MaintenanceCostValue, _improvements.PartsLevel3MaintenanceCostValue, ImprovementType.PartsBonus);
							break;
						default:
							Debug.LogError("Error : Level must be included between 1 and 3");
							break;
					}
						break;
				case ImprovementType.FameBonus:
					switch (currentLevel)
					{
					
						case 1:
							_improvements.setUpgradeViews(_improvements.FameCurrentLevelText, _improvements.FameCurrentLevelBonusText, _improvements.FameNextLevelBonusText, _improvements.FameCurrentCostValueText, _improvements.FameUpgradeCostValueText, _improvements.FameCurrentMaintenanceCostText, _improvements.FameNextMaintenanceCostText, _improvements.FameLevel1UpgradeCostValue,
							_teamData.PlayerTeamHospitality.FameImprovementCurrentLevel, _improvements.FameLevel1BonusApplied, _improvements.FameLevel2BonusApplied, _improvements.FameBuyCostValue, 0, _improvements.FameLevel1MaintenanceCostValue, _improvements.FameLevel2MaintenanceCostValue, ImprovementType.FameBonus);
							break;
						case 2:
							_improvements.setUpgradeViews(_improvements.FameCurrentLevelText, _improvements.FameCurrentLevelBonusText, _improvements.FameNextLevelBonusText, _improvements.FameCurrentCostValueText, _improvements.FameUpgradeCostValueText, _improvements.FameCurrentMaintenanceCostText, _improvements.FameNextMaintenanceCostText, _improvements.FameLevel2UpgradeCostValue,
							_teamData.PlayerTeamHospitality.FameImprovementCurrentLevel, _improvements.FameLevel2BonusApplied, _improvements.FameLevel3BonusApplied, _improvements.FameLevel1UpgradeCostValue, _improvements.FameLevel1MaintenanceCostValue, _improvements.FameLevel2MaintenanceCostValue, _improvements.FameLevel3MaintenanceCostValue, ImprovementType.FameBonus);
										break;
						case 3:
							_improvements.setMaxLevelViews(_improvements.FameCurrentLevelText, _improvements.FameCurrentLevelBonusText, _improvements.FameCurrentMaintenanceCostText,
							_teamData.PlayerTeamHospitality.FameImprovementCurrentLevel, _improvements.FameLevel3BonusApplied, _improvements.FameLevel2UpgradeCostValue, _improvements.FameLevel2MaintenanceCostValue, _improvements.FameLevel3MaintenanceCostValue, ImprovementType.FameBonus);
							break;




						default:
							Debug.LogError("Error : Level must be included between 1 and 3");
							break;
					}
					break;
				case ImprovementType.SponsorBonus:
					switch (currentLevel)
					{
						
						case 1:
							_improvements.setUpgradeViews(_improvements.SponsorCurrentLevelText, _improvements.SponsorCurrentLevelBonusText, _improvements.SponsorNextLevelBonusText, _improvements.SponsorCurrentCostValueText, _improvements.SponsorUpgradeCostValueText, _improvements.SponsorCurrentMaintenanceCostText, _improvements.SponsorNextMaintenanceCostText, _improvements.SponsorLevel1UpgradeCostValue,
							_teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel, _improvements.SponsorLevel1BonusApplied, _improvements.SponsorLevel2BonusApplied, _improvements.SponsorBuyCostValue, 0, _improvements.SponsorLevel1MaintenanceCostValue, _improvements.SponsorLevel2MaintenanceCostValue, ImprovementType.SponsorBonus);
							break;
						case 2:
							_improvements.setUpgradeViews(_improvements.SponsorCurrentLevelText, _improvements.SponsorCurrentLevelBonusText, _improvements.SponsorNextLevelBonusText, _improvements.SponsorCurrentCostValueText, _improvements.SponsorUpgradeCostValueText, _improvements.SponsorCurrentMaintenanceCostText, _improvements.SponsorNextMaintenanceCostText, _improvements.SponsorLevel2UpgradeCostValue,
							_teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel, _improvements.SponsorLevel2BonusApplied, _improvements.SponsorLevel3BonusApplied, _improvements.SponsorLevel1UpgradeCostValue, _improvements.SponsorLevel1MaintenanceCostValue, _improvements.SponsorLevel2MaintenanceCostValue, _improvements.SponsorLevel3MaintenanceCostValue, ImprovementType.SponsorBonus);
							break;
						case 3:
							_improvements.setMaxLevelViews(_improvements.SponsorCurrentLevelText, _improvements.SponsorCurrentLevelBonusText, _improvements.SponsorCurrentMaintenanceCostText,
							_teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel, _improvements.SponsorLevel3BonusApplied, _improvements.SponsorLevel2UpgradeCostValue, _improvements.SponsorLevel2MaintenanceCostValue, _improvements.SponsorLevel3MaintenanceCostValue, ImprovementType.SponsorBonus);
										break;
						default:
							Debug.LogError("Error : Level must be included between 1 and 3");
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Applies the crew stats bonus for the stored current level to rider 1 or 2, and only if
		/// the improvement has been bought. Unlike the buy and upgrade paths it sends no rider FSM
		/// refresh.
		/// </summary>
		public void GiveImprovementsBonusToHiredRider(int riderId)
		{
			// Without a purchase the rider keeps whatever stats it has, and no bonus is written.
			if(_teamData.PlayerTeamHospitality.CrewStatsImprovementBought)
			{
				switch (riderId)
				{
					case 1:
						GiveBonusToRider(_teamData.PlayerTeamTeam1.Rider1, _teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel1BonusApplied, _improvements.CrewStatsLevel2BonusApplied, _improvements.CrewStatsLevel3BonusApplied);
					break;
					case 2:
						GiveBonusToRider(_teamData.PlayerTeamTeam2.Rider2, _teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel1BonusApplied, _improvements.CrewStatsLevel2BonusApplied, _improvements.CrewStatsLevel3BonusApplied);
					break;
					default:
						Debug.LogError("Error : Only 2 riders, riderID must be 1 or 2");
						break;
				}
			}
		}

		/// <summary>
		/// Crew chief counterpart of GiveImprovementsBonusToHiredRider: same purchase check and
		/// level lookup, and no FSM refresh.
		/// </summary>
		public void GiveImprovementsBonusToHiredCrewChief(int crewChiefId)
		{
			if (_teamData.PlayerTeamHospitality.CrewStatsImprovementBought)
			{
				switch (crewChiefId)
				{
					case 1:
						GiveBonusToCrewChief(_teamData.PlayerTeamTeam1.CrewChief1, _teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel1BonusApplied, _improvements.CrewStatsLevel2BonusApplied, _improvements.CrewStatsLevel3BonusApplied);
						break;
					case 2:
						GiveBonusToCrewChief(_teamData.PlayerTeamTeam2.CrewChief2, _teamData.PlayerTeamHospitality.CrewStatsImprovementCurrentLevel, _improvements.CrewStatsLevel1BonusApplied, _improvements.CrewStatsLevel2BonusApplied, _improvements.CrewStatsLevel3BonusApplied);
						break;
					default:
						Debug.LogError("Error : Only 2 riders, riderID must be 1 or 2");
						break;
				}
			}
		}

		/// <summary>
		/// Sets sponsor 1's or sponsor 2's global funding int. It uses the level-based boosted
		/// value once the sponsor improvement is bought, and the plain MonthlyFunding otherwise. No
		/// sponsor FSM event is sent here.
		/// </summary>
		public void SetSponsorMonthlyFundingGlobalVariable(int sponsorId)
		{
			switch (sponsorId)
			{
				case 1:
					if (_teamData.PlayerTeamHospitality.SponsorImprovementBought)
					{
						SetSponsorMonthlyFundingVariable(1, _teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel, _improvements.SponsorLevel1BonusApplied, _improvements.SponsorLevel2BonusApplied, _improvements.SponsorLevel3BonusApplied);
					}
					else
					{
						// Before any purchase, the global gets the unmodified base funding.
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor1MonthlyFundingInt").Value = _teamData.PlayerTeamSponsors.Sponsor1.Information.MonthlyFunding;
					}
					break;
				case 2:
					if (_teamData.PlayerTeamHospitality.SponsorImprovementBought)
					{
						SetSponsorMonthlyFundingVariable(2, _teamData.PlayerTeamHospitality.SponsorImprovementCurrentLevel, _improvements.SponsorLevel1BonusApplied, _improvements.SponsorLevel2BonusApplied, _improvements.SponsorLevel3BonusApplied);
					}
					else
					{
						FsmVariables.GlobalVariables.FindFsmInt("Sponsor2MonthlyFundingInt").Value = _teamData.PlayerTeamSponsors.Sponsor2.Information.MonthlyFunding;
					}
					break;
				// Ids other than 1 and 2 only log an error and leave both funding globals
				// unchanged.
				default:
					Debug.LogError("Error : Only 2 sponsors, sponsorID must be 1 or 2");
					break;
			}
		}

        #endregion Public Methods
    }
}
