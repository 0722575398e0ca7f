/*
 * Builds the starting grid order, picks a random set of AI riders marked as dissident, and hands
 * both to StartingGridController for display. For races other than race 1, the order is rebuilt
 * from saved race times and best qualifying times. For race 1, the existing OrderInStartingGrid
 * values are used. The global teams controller's teamsRidersList is re-sorted in place, so the
 * dissident numbers are indices into the grid order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.Managers.UIControllers;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
	public class StartingGridManager : MonoBehaviour {

		#region Singeleton
		private static StartingGridManager _INSTANCE;
		public static StartingGridManager INSTANCE { get => _INSTANCE; }
		#endregion

		#region FSM

		[Header("FSM")]
		[SerializeField] private PlayMakerFSM _startingGridManagerFSM;

		#endregion
		// Classes
		#region main class
		[Header("Starting Grid Controller")]
		[Space(10)]
		[SerializeField] private StartingGridController _startingGridController;
		#endregion
		#region SO
		#endregion

		private int[] _dissidentRidersNumbers;
		private List<int> _AIRidersNumberInList = new List<int>();

		#region Getters / Setters
		#endregion

		/// <summary>
		/// The controller is initialised before the singleton is published, and a second instance
		/// throws.
		/// </summary>
		void Awake() {
			if (_INSTANCE == null) {

				_startingGridController.Init();
				_INSTANCE = this;
			}
			else {
				throw new System.Exception(this.GetType().Name + " ne peut pas être instancier plus d'une fois!");
			}
		}

		private void checkSecondTeamUnlocked()
		{
			if (!GlobalManager.SecondTeamUnlockedBool)
			{
				_startingGridManagerFSM.SendEvent("HideRiderGridModule21");
			}
		}

		#region Methods
		public void UpdateStartingGridPositionModuleViews() {

			System.Random randValue = new System.Random();

			// Integer Random.Range excludes its upper bound, hence the + 1 that makes the maximum
			// count reachable.
			int dissidentRidersCount = Random.Range(GameGmanager.MinNumberOfDissidentRiders, GameGmanager.MaxNumberOfDissidentRiders + 1);

			_dissidentRidersNumbers = new int[dissidentRidersCount];

			if (!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.CurrentRaceIsRace1)
			{
				List<RiderData> topRaceRiders = new List<RiderData>();
				List<RiderData> qualifyingRiders = new List<RiderData>();

				//Debug pour mettre les temps des riders corrects sur les écrans : remplacé par raceTime
				MainSceneGlobalSmanager.saveDatasManager.LoadRaceTimesSaveArraylist();
				//fin debug
				
				GameGmanager.globalTeamsController.LoadPlayerRaceTime = true;
				// LoadPlayerRaceTime is true only while this sort compares raceTime values.
				GameGmanager.globalTeamsController.teamsRidersList.Sort((RiderData a, RiderData b) => { return a.raceTime.CompareTo(b.raceTime); });
				GameGmanager.globalTeamsController.LoadPlayerRaceTime = false;

				for(int i = 0; i < GameGmanager.globalTeamsController.teamsRidersList.Count; i++)
				{
					// The nine fastest by race time form the top group; the rest are ordered by
					// qualifying time below.
					if (i < 9)
					{
						topRaceRiders.Add(GameGmanager.globalTeamsController.teamsRidersList[i]);
					}
					else
					{
						qualifyingRiders.Add(GameGmanager.globalTeamsController.teamsRidersList[i]);
					}
				}

				topRaceRiders.Sort((RiderData a, RiderData b) => { return a.raceTime.CompareTo(b.raceTime); });
				GameGmanager.globalTeamsController.LoadPlayerOrderGrid = false;
				for (int i = 0; i < topRaceRiders.Count; i++)
				{
					if (i < 3)
					{
						// With nine top riders, race positions 1 to 3 get grid orders 8, 7 and 6,
						// and positions 4 to 9 get 0 to 5. The race's top three are thus placed in
						// reverse behind the next six.
						GameGmanager.globalTeamsController.GetRiderDataByName(topRaceRiders[i].Information.Name).OrderInStartingGrid = topRaceRiders.Count - 1 - i;
					}
					else
					{
						GameGmanager.globalTeamsController.GetRiderDataByName(topRaceRiders[i].Information.Name).OrderInStartingGrid = i - 3;
					}
				}


				qualifyingRiders.Sort((RiderData a, RiderData b) => { return a.BestQualifyingTime.CompareTo(b.BestQualifyingTime); });

				for (int i = 0; i < qualifyingRiders.Count; i++)
				{
					// The remaining riders start from order 9, in best-qualifying-time order.
					GameGmanager.globalTeamsController.GetRiderDataByName(qualifyingRiders[i].Information.Name).OrderInStartingGrid = i + 9;
				}
			}
			
			GameGmanager.globalTeamsController.teamsRidersList.Sort((RiderData a, RiderData b) => { return a.OrderInStartingGrid.CompareTo(b.OrderInStartingGrid); });

			GameGmanager.globalTeamsController.LoadPlayerOrderGrid = true;

			for(int i = 0;i < GameGmanager.globalTeamsController.teamsRidersList.Count; i++)
			{
				if (!GameGmanager.globalTeamsController.teamsRidersList[i].team.isPlayerTeam)
				{
					_AIRidersNumberInList.Add(i);
				}
			}
			// Shuffles the AI indices by sorting them on random keys. The loop below takes the
			// first dissidentRidersCount entries, so at least that many AI indices must be
			// present.
			_AIRidersNumberInList = _AIRidersNumberInList.OrderBy(x => randValue.Next()).ToList();

			for(int i = 0; i < dissidentRidersCount; i++)
			{
				_dissidentRidersNumbers[i] = _AIRidersNumberInList[i];
			}

			_startingGridController.UpdateStartingGridPositionModuleViews(GameGmanager.globalTeamsController.teamsRidersList, _startingGridController.RiderNameText, _startingGridController.RiderTimeText, _startingGridController.RiderFlag, _startingGridController.RiderTeamColor, _startingGridController.RiderPortrait, _startingGridController.RiderTireChoice, _startingGridController.RiderRaceNumberText, _startingGridController.RiderPlayerTeamObj, _dissidentRidersNumbers);


			// Sets the flag and saves only on the first pass, so later calls skip the save event.
			if (!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.AIStartTiresAlreadyChosen)
			{
				MainSceneGlobalSmanager.playerTeamData.SeasonProgression.AIStartTiresAlreadyChosen = true;
				MainSceneGlobalSmanager.SaveManagementFSM.SendEvent("SaveRaceSetupResults");
			}
			
			checkSecondTeamUnlocked();
		}
		#endregion
	}
}
