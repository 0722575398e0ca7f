#region USING_DIRECTIVES

using System.Collections.Generic;
using CrewGraphics;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace TaldeNix.GALMELIA.Behaviours.Managers 
{
    public partial class RosterManager : MonoBehaviour
    {
		/// <summary>
		/// Le toggle d'un crew chief du roster a été coché : affiche ce crew chief (overview, offre de contrat, modèle 3D)
		/// et le garde comme crew chief sélectionné. Le tier affiché dépend des points de renommée du joueur.
		/// </summary>
		private void changeCrewChiefToggleValue (int toggleNumber, Toggle crewChiefToggle)
		{
			if (crewChiefToggle.isOn == true)
			{
				List<CrewChiefData> tierCrewChiefsList;

				if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
				{
					tierCrewChiefsList = _tier1CrewChiefsList;
				}
				else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
				{
					tierCrewChiefsList = _tier2CrewChiefsList;
				}
				else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
				{
					tierCrewChiefsList = _tier3CrewChiefsList;
				}
				else
				{
					tierCrewChiefsList = _tier4CrewChiefsList;
				}

				if (toggleNumber > tierCrewChiefsList.Count)
				{
					return;
				}

				CrewChiefData crewChief = tierCrewChiefsList[toggleNumber - 1];
				GameObject crewChiefGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[crewChief.Information.CrewChiefID - 1];

				_crewChiefRosterController.UpdateCrewChiefOverview (crewChief,
					crewChiefGO.GetComponent<CrewChiefGraphics>().Portrait,
					crewChiefGO.GetComponent<CrewChiefGraphics>().Flag);
				_crewChiefRosterController.UpdateContractOfferViews (crewChief);
				_currentlySelectedCrewChiefGO.Value = crewChiefGO;
				_currentlySelectedCrewChiefMonthlyWageInt.Value = crewChief.Information.MonthlyWage;
				_currentlySelectedCrewChiefMonthlyWageString.Value = crewChief.Information.MonthlyWage.ToString ();
				Destroy (_currentCrewChiefModel);
				_currentCrewChiefModel = Instantiate (crewChief.Information.ModelPrefab, _crewChiefRosterController.CrewChiefRootGO.transform.position,
					_crewChiefRosterController.CrewChiefRootGO.transform.rotation, _crewChiefRosterController.CrewChiefRootGO.transform);
			}
		}
    }
}
