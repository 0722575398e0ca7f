/*
 * Scene singleton that PlayMaker FSMs call to run and display the practice, qualifying, superpole
 * and race simulations. Most PM_ methods forward straight to GameGmanager.globalTeamsController.
 * The manager holds the LapSimulationController and reads its PlayerTeamData to choose the rider-2
 * UI and to seed the team race score globals. Awake must run before anything reads the static
 * lapSimulation, and a second instance in the scene throws.
 */
using FluffyUnderware.Curvy;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.SimulationControllers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
	public class SimulationManager : MonoBehaviour {

		#region Singeleton
		/// <summary>
		/// Set by the first Awake and read by the static getters.
		/// </summary>
		private static SimulationManager _instance;
		public static SimulationManager instance { get => _instance; }
		#endregion

		#region FSM

		[Space(10)]
		[SerializeField, Tooltip("Free practice FSM")] private PlayMakerFSM _freePracticeManagerFSM;

		#endregion

		#region main class
		[SerializeField, Tooltip("Controlleur pour la simulation du tour de piste")] 
		private LapSimulationController _lapSimulation;
		#endregion

		#region SO
		#endregion

		#region Getters & Setters
		/// <summary>
		/// Reads through _instance, so using it before Awake has set the singleton throws a
		/// NullReferenceException.
		/// </summary>
		public static LapSimulationController lapSimulation { get => _instance._lapSimulation; }
		#endregion

		#region Debug variables

		[Space(10)]
		[Header("Debug Values")]
		[Space(2)]

		[SerializeField, Tooltip("Valeur bonus pour les TeamRaceCornerEntry")] private int _raceCornerEntryBonus;
		[SerializeField, Tooltip("Valeur bonus pour les TeamRaceCornerExit")] private int _raceCornerExitBonus;
		[SerializeField, Tooltip("Valeur bonus pour les TeamRaceTopSpeed")] private int _raceTopSpeedBonus;

		#endregion

		#region Unity Life Cycle

		/// <summary>
		/// The lap controller is woken only after _instance is set, and only for the first
		/// instance. A second instance throws instead of replacing the first.
		/// </summary>
		private void Awake() {
			if (_instance == null) {
				_instance = this;
				_lapSimulation.Awake(_instance);
			}
			else {
				throw new System.Exception(this.GetType().Name + " ne peut pas être instancier plus d'une fois!");
			}
		}

		void Start() {
		}
		#endregion

		#region Methods

		#region Called via Playmaker
		/// <summary>
		/// Passes the lap count and free-practice index on unchanged.
		/// </summary>
		public void PM_simulatePlayerRidersFreePracticeLaps(int plapNumber, int pFreePracticeNumber) {
			GameGmanager.globalTeamsController.simulatePlayerRidersFreePracticeLaps(plapNumber, pFreePracticeNumber);
		}

		public void PM_simulateAIRidersFreePractice() {
			GameGmanager.globalTeamsController.simulateAIRidersFreePractice();
			// After each AI free practice, rider 2's module is shown or hidden depending on
			// whether team 2 has hired its rider.
			if (_lapSimulation.PlayerTeamDatas.PlayerTeamTeam2.Rider2Hired)
			{
				_freePracticeManagerFSM.SendEvent("ShowRider2Module");
			}
			else
			{
				_freePracticeManagerFSM.SendEvent("HideRider2Module");
			}
		}

		public void PM_displayFreePracticeResults(int pFreePracticeNumber) {
			GameGmanager.globalTeamsController.displayFreePracticeResults(pFreePracticeNumber);
		}

		public void PM_displayFreePracticeBestResults()
		{
			GameGmanager.globalTeamsController.displayFreePracticeBestResults();
		}

		public void PM_displaySuperpolePreview()
		{
			GameGmanager.globalTeamsController.displaySuperpolePreview();
		}

		public void PM_resetRidersFPLapTimesText()
		{
			GameGmanager.globalTeamsController.resetRidersFPLapTimesText();
		}

		public void PM_simulateAIRidersQualifying() {
			GameGmanager.globalTeamsController.simulateAIRidersQualifying();
		}

		public void PM_simulateAIRidersSuperpole2() {
			GameGmanager.globalTeamsController.simulateAIRidersSuperpole2();
		}

		public void PM_simulatePlayerRider1QualifyingLaps() {
			GameGmanager.globalTeamsController.simulatePlayerRider1QualifyingLaps();
		}

		public void PM_simulatePlayerRider2QualifyingLaps() {
			GameGmanager.globalTeamsController.simulatePlayerRider2QualifyingLaps();
		}

		public void PM_displaySuperpole1Results() {
			GameGmanager.globalTeamsController.displaySuperpole1Results();
		}

		public void PM_displaySuperpole2Results() {
			GameGmanager.globalTeamsController.displaySuperpole2Results();
		}

		public void PM_displaySuperpoleCombinedResults() {
			GameGmanager.globalTeamsController.displaySuperpoleCombinedResults();
		}
		public void PM_setDebugSuperpoleCombinedResults() {
			GameGmanager.globalTeamsController.setDebugSuperpoleCombinedResults();
		}

		/// <summary>
		/// Both arguments pass through unchanged to the teams controller.
		/// </summary>
		public void PM_SimuleRace(bool useRealPlayerStat, float playerBonusPercentage) {
			GameGmanager.globalTeamsController.simulateRace(useRealPlayerStat, playerBonusPercentage);
		}

		// Avant de commencer le TeamRace, on défini des valeurs de départ
		public void PM_SetFakeTeamRaceGlobals()
		{
			// Each race score is the base score plus bonus times mechanics level: base 40, bonus 3
			// and level 2 give 46.
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("Team1RaceCornerEntryScoreInt").Value = GlobalManager.Team1CornerEntryScoreInt + (_raceCornerEntryBonus * _lapSimulation.PlayerTeamDatas.PlayerTeamTeam1.Mechanics1Level);
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("Team1RaceCornerExitScoreInt").Value = GlobalManager.Team1CornerExitScoreInt + (_raceCornerExitBonus * _lapSimulation.PlayerTeamDatas.PlayerTeamTeam1.Mechanics1Level);
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("Team1RaceTopSpeedScoreInt").Value = GlobalManager.Team1TopSpeedScoreInt + (_raceTopSpeedBonus * _lapSimulation.PlayerTeamDatas.PlayerTeamTeam1.Mechanics1Level);
			// Without a hired rider 2, the Team2 race globals keep whatever values they already
			// held.
			if (_lapSimulation.PlayerTeamDatas.PlayerTeamTeam2.Rider2Hired)
			{
				HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("Team2RaceCornerEntryScoreInt").Value = GlobalManager.Team2CornerEntryScoreInt + (_raceCornerEntryBonus * _lapSimulation.PlayerTeamDatas.PlayerTeamTeam2.Mechanics2Level);
				HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("Team2RaceCornerExitScoreInt").Value = GlobalManager.Team2CornerExitScoreInt + (_raceCornerExitBonus * _lapSimulation.PlayerTeamDatas.PlayerTeamTeam2.Mechanics2Level);
				HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("Team2RaceTopSpeedScoreInt").Value = GlobalManager.Team2TopSpeedScoreInt + (_raceTopSpeedBonus * _lapSimulation.PlayerTeamDatas.PlayerTeamTeam2.Mechanics2Level);
			}
		}
		#endregion

		
		#endregion
	}
}
