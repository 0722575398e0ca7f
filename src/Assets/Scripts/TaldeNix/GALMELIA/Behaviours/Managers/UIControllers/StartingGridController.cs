using System.Collections.Generic;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {
	[System.Serializable]
	public class StartingGridController {

		// startTireChoice des riders : 0 = Soft, 1 = Medium, 2 = Hard, 3 = Rain
		private const int SOFT_TIRE = 0;
		private const int MEDIUM_TIRE = 1;
		private const int HARD_TIRE = 2;
		private const int RAIN_TIRE = 3;

		// pour la course 2 les 9 premiers de la grille viennent des résultats de la course 1
		private const int NUMBER_OF_RIDERS_FROM_RACE1 = 9;

		#region Grid modules
		[Header("Starting Grid Modules (un élément par place sur la grille)")]
		[SerializeField] private TextMeshProUGUI[] _riderNameText;
		[SerializeField] private TextMeshProUGUI[] _riderTimeText;
		[SerializeField] private Image[] _riderFlag;
		[SerializeField] private Image[] _riderTeamColor;
		[SerializeField] private Image[] _riderPortrait;
		[SerializeField] private Image[] _riderTireChoice;
		[SerializeField] private TextMeshProUGUI[] _riderRaceNumberText;
		[SerializeField] private GameObject[] _riderPlayerTeamObj;
		#endregion

		#region Tire sprites
		[Space(10)]
		[Header("Tire Sprites")]
		[SerializeField] private Sprite _softTireSprite;
		[SerializeField] private Sprite _mediumTireSprite;
		[SerializeField] private Sprite _hardTireSprite;
		[SerializeField] private Sprite _rainTireSprite;
		#endregion

		private int _numberOfModules;

		#region Getters / Setters
		public TextMeshProUGUI[] RiderNameText { get => _riderNameText; }
		public TextMeshProUGUI[] RiderTimeText { get => _riderTimeText; }
		public Image[] RiderFlag { get => _riderFlag; }
		public Image[] RiderTeamColor { get => _riderTeamColor; }
		public Image[] RiderPortrait { get => _riderPortrait; }
		public Image[] RiderTireChoice { get => _riderTireChoice; }
		public TextMeshProUGUI[] RiderRaceNumberText { get => _riderRaceNumberText; }
		public GameObject[] RiderPlayerTeamObj { get => _riderPlayerTeamObj; }
		#endregion

		#region Methods
		/// <summary>
		/// Compte les modules de la grille et les vide (aucun rider affiché, pas de marque équipe joueur)
		/// </summary>
		public void Init() {
			System.Array[] modules = { _riderNameText, _riderTimeText, _riderFlag, _riderTeamColor, _riderPortrait, _riderTireChoice, _riderRaceNumberText, _riderPlayerTeamObj };

			_numberOfModules = int.MaxValue;
			foreach (System.Array module in modules) {
				_numberOfModules = Mathf.Min(_numberOfModules, module == null ? 0 : module.Length);
			}

			for (int i = 0; i < _numberOfModules; i++) {
				_riderNameText[i].text = string.Empty;
				_riderTimeText[i].text = string.Empty;
				_riderRaceNumberText[i].text = string.Empty;
				_riderPlayerTeamObj[i].SetActive(false);
			}
		}

		/// <summary>
		/// Remplit une ligne de la grille par rider (dans l'ordre de la liste, triée par ordre sur la grille).
		/// Choisit les pneus de départ des riders IA si ce n'est pas déjà fait : le pneu adapté à l'abrasivité de la piste
		/// par temps sec (un autre pour les riders dissidents), le pneu pluie par temps de pluie.
		/// </summary>
		public void UpdateStartingGridPositionModuleViews(List<RiderData> riders, TextMeshProUGUI[] riderNameText, TextMeshProUGUI[] riderTimeText, Image[] riderFlag,
			Image[] riderTeamColor, Image[] riderPortrait, Image[] riderTireChoice, TextMeshProUGUI[] riderRaceNumberText, GameObject[] riderPlayerTeamObj, int[] dissidentRidersNumbers) {

			if (!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.AIStartTiresAlreadyChosen) {
				setAIStartTires(riders, dissidentRidersNumbers);
			}

			for (int i = 0; i < riders.Count && i < _numberOfModules; i++) {
				RiderData rider = riders[i];
				GameObject riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[rider.Information.RiderID - 1];

				riderNameText[i].text = rider.Information.Name;
				riderTimeText[i].text = GlobalManager.formatSecondeToRaceTime(getGridTime(rider, i));
				riderFlag[i].sprite = riderGO.GetComponent<CrewGraphics.RiderGraphics>().Flag;
				riderTeamColor[i].color = rider.team.Information.color;
				riderPortrait[i].sprite = riderGO.GetComponent<CrewGraphics.RiderGraphics>().Portrait;
				riderTireChoice[i].sprite = getTireSprite(getTireChoice(rider));
				riderRaceNumberText[i].text = rider.Information.RaceNumber.ToString();
				riderPlayerTeamObj[i].SetActive(rider.team.isPlayerTeam);
			}
		}

		private void setAIStartTires(List<RiderData> riders, int[] dissidentRidersNumbers) {
			int standardTire = getStandardTire();
			List<int> dissidents = new List<int>(dissidentRidersNumbers);

			for (int i = 0; i < riders.Count; i++) {
				if (riders[i].team.isPlayerTeam) {
					continue;
				}

				int tire = standardTire;
				if (standardTire != RAIN_TIRE && dissidents.Contains(i)) {
					// un dissident prend un des 2 autres pneus slicks
					tire = (standardTire + Random.Range(1, 3)) % 3;
				}

				riders[i].startTireChoice = tire;
				MainSceneGlobalSmanager.saveDatasManager.ChangeStartTire(tire, riders[i].Information.RiderID - 1);
			}
		}

		// Le pneu que prennent les riders IA : pluie si la course part sous la pluie, sinon selon l'abrasivité de la piste
		private int getStandardTire() {
			RaceManager.WeatherState weather = MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace;
			if (weather == RaceManager.WeatherState.Rainy || weather == RaceManager.WeatherState.Storm) {
				return RAIN_TIRE;
			}

			float abrasivity = GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity;
			if (abrasivity > GameGmanager.raceController.MediumAbrasivityPercentage / 100f) {
				return HARD_TIRE;
			}
			if (abrasivity > GameGmanager.raceController.LowAbrasivityPercentage / 100f) {
				return MEDIUM_TIRE;
			}
			return SOFT_TIRE;
		}

		private int getTireChoice(RiderData rider) {
			if (!rider.team.isPlayerTeam) {
				return rider.startTireChoice;
			}

			switch (rider.Information.IsRider1 ? GlobalManager.Team1TireChoiceString : GlobalManager.Team2TireChoiceString) {
				case "Soft":
					return SOFT_TIRE;
				case "Hard":
					return HARD_TIRE;
				case "Rain":
					return RAIN_TIRE;
				default:
					return MEDIUM_TIRE;
			}
		}

		private Sprite getTireSprite(int tireChoice) {
			switch (tireChoice) {
				case SOFT_TIRE:
					return _softTireSprite;
				case HARD_TIRE:
					return _hardTireSprite;
				case RAIN_TIRE:
					return _rainTireSprite;
				default:
					return _mediumTireSprite;
			}
		}

		// Le temps qui a donné la place sur la grille : temps de course de la course 1 pour le haut de la grille de la course 2, sinon temps de qualif
		private float getGridTime(RiderData rider, int row) {
			if (!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.CurrentRaceIsRace1 && row < NUMBER_OF_RIDERS_FROM_RACE1) {
				return rider.raceTime;
			}
			return rider.BestQualifyingTime;
		}
		#endregion
	}
}
