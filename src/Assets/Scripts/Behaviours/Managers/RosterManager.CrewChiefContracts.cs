using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
	public partial class RosterManager : MonoBehaviour
	{
		// Called after the loss of one crew chief of the roster, mainly reset views
		public void ResetViewsAfterCrewChiefRemoved()
		{
			// The tier comes from fame compared against ascending thresholds. Below Tier2Value is
			// tier 1, below Tier3Value is tier 2, below Tier4Value is tier 3, and anything else is
			// tier 4. Each check only tests an upper bound, so the checks must stay in this order.
			// Each tier then makes the same three-way choice: show the first listed chief, rebuild
			// the roster while the tier list still holds chiefs, or reset contracts when a user
			// slot is empty.
			if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
			{
				if (_numberOfCrewChiefsInRoster > 0) //if there is at least one crew chief in the roster
				{
					// The loop reads _tier1CrewChiefsList by index up to
					// _numberOfCrewChiefsInRoster, so that count must never exceed the list's
					// length.
					for (int i = 0; i < _numberOfCrewChiefsInRoster; i++) //for each crew chief
					{
						_crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier1CrewChiefsList[i]);
					} //end for loop
					// Save data keeps crew chiefs in a zero-based list while CrewChiefID starts at
					// 1, so the ID is shifted down by one: a chief with ID 1 sits at index 0, a
					// chief with ID 7 at index 6. Every save-list lookup in this file follows that
					// rule.
					GameObject _crewChiefGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier1CrewChiefsList[0].Information.CrewChiefID - 1];
					_crewChiefRosterController.UpdateCrewChiefOverview(_tier1CrewChiefsList[0], _crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait, _crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
					//Update the views
					_crewChiefRosterController.UpdateContractOfferViews(_tier1CrewChiefsList[0]); //Update the other views, in Contract Offer Panel
					// This is the same save-list entry as _crewChiefGO. The selection, its wage as
					// an int and its wage as a string are set together, so they always describe
					// the chief shown in the overview.
					_currentlySelectedCrewChiefGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier1CrewChiefsList[0].Information.CrewChiefID - 1];
					_currentlySelectedCrewChiefMonthlyWageInt.Value = _tier1CrewChiefsList[0].Information.MonthlyWage;
					_currentlySelectedCrewChiefMonthlyWageString.Value = _tier1CrewChiefsList[0].Information.MonthlyWage.ToString();
					// The old model is destroyed before the first listed chief's model is spawned
					// under CrewChiefRootGO, at its position and rotation, so only one chief model
					// stays under the root.
					Destroy(_currentCrewChiefModel);
					_currentCrewChiefModel = Instantiate(_tier1CrewChiefsList[0].Information.ModelPrefab,//Instanciate the new one, this is the Tier 1 first crew chief
														 _crewChiefRosterController.CrewChiefRootGO.transform.position,
														 _crewChiefRosterController.CrewChiefRootGO.transform.rotation,
														 _crewChiefRosterController.CrewChiefRootGO.transform);
				} //end if
				else if (_tier1CrewChiefsList.Count > 0) //if there are crew chiefs in the roster, but no more crew chief for the user
				{
					// Chiefs remain in this tier's list but the roster count is zero, so the
					// roster is rebuilt without skipping the user's chiefs.
					Destroy(_currentCrewChiefModel);
					//Destroy the current crew chief model
					InitCrewChiefsRoster(false); //avoidUserCrewChiefs = false => we have to reinit the roster to
												 //dont have any mouse over when unintended
				} //end elseif
				else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired || (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked &&
				!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired)) //if there aren't any crew chief for the user
				{
					// Reaching this branch means at least one user slot is empty. If every slot is
					// filled and the tier list is empty, none of the three branches runs and only
					// the toggle reset at the end happens.
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if he hasn't a crew chief
						{
							resetCrewChiefContractStatus(false); //We reset the status of each crew chief's contract
						} //end if
						else
						{
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true because he has a crew chief
						} //end else
						Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
						InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
					} //end if
					else
					{
						// With two teams, at least one slot is empty here, so the else below means
						// exactly one chief is hired, and that chief is kept out of the reset.
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if ever he hasn't any crew chief
						{
							resetCrewChiefContractStatus(false); //we reset the status of each crew chief's contract
						} //end if
						else
						{
							resetCrewChiefContractStatus(true);; //avoidUserCrewChiefs = true
						} //end else
						Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
						InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
					} //end else
				} //end elseif
			} //end if 1
			else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
			{
				// Same steps as the tier 1 block, using _tier2CrewChiefsList; the loop length rule
				// applies to that list.
				if (_numberOfCrewChiefsInRoster > 0) //if there is at least one crew chief in the roster
				{
					for (int i = 0; i < _numberOfCrewChiefsInRoster; i++) //for each crew chief
					{
						_crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier2CrewChiefsList[i]);
					} //end for loop
					GameObject _crewChiefGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier2CrewChiefsList[0].Information.CrewChiefID - 1];
					_crewChiefRosterController.UpdateCrewChiefOverview(_tier2CrewChiefsList[0], 
						_crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait,
						_crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
					//Update the views
					_crewChiefRosterController.UpdateContractOfferViews(_tier2CrewChiefsList[0]); //Update the other views, in Contract Offer Panel
					_currentlySelectedCrewChiefGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier2CrewChiefsList[0].Information.CrewChiefID - 1];
					_currentlySelectedCrewChiefMonthlyWageInt.Value = _tier2CrewChiefsList[0].Information.MonthlyWage;
					_currentlySelectedCrewChiefMonthlyWageString.Value = _tier2CrewChiefsList[0].Information.MonthlyWage.ToString();
					Destroy(_currentCrewChiefModel);
					_currentCrewChiefModel = Instantiate(_tier2CrewChiefsList[0].Information.ModelPrefab,//Instanciate the new one, this is the Tier 2 first crew chief
														 _crewChiefRosterController.CrewChiefRootGO.transform.position,
														 _crewChiefRosterController.CrewChiefRootGO.transform.rotation,
														 _crewChiefRosterController.CrewChiefRootGO.transform);
				} //end if
				else if (_tier2CrewChiefsList.Count > 0) //if there are crew chiefs in the roster, but no more crew chief for the user
				{
					Destroy (_currentCrewChiefModel);
					InitCrewChiefsRoster (false); //avoidUserCrewChiefs = false => we have to reinit the roster to dont have any mouse over when unintended
				} //end elseif
				else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired || (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired)) //if there aren't any crew chief for the user
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if he hasn't a crew chief
						{
							resetCrewChiefContractStatus(false); //we reset the status of each crew chief's contract
						} //end if
						else
						{
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true because he has a crew chief
						} //end else
						Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
						InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
					} //end if
					else
					{
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired)
						{ //if ever he hasn't any crew chief
							resetCrewChiefContractStatus(false); //we reset the status of each crew chief's contract
						} //end if
						else
						{
							resetCrewChiefContractStatus(true);; //avoidUserCrewChiefs = true
						} //end else
						Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
						InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
					} //end else
				} //end elseif
			} //end if 2
			else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
			{
				// Same steps as the tier 1 block, using _tier3CrewChiefsList; the loop length rule
				// applies to that list.
				if (_numberOfCrewChiefsInRoster > 0) //if there is at least one crew chief in the roster
				{
					for (int i = 0; i < _numberOfCrewChiefsInRoster; i++) //for each crew chief
					{
						_crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier3CrewChiefsList[i]);
					} //end for loop
					GameObject _crewChiefGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier3CrewChiefsList[0].Information.CrewChiefID - 1];
					_crewChiefRosterController.UpdateCrewChiefOverview(_tier3CrewChiefsList[0], 
						_crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait,
						_crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
					//Update the views
					_crewChiefRosterController.UpdateContractOfferViews(_tier3CrewChiefsList[0]); //Update the other views, in Contract Offer Panel
					_currentlySelectedCrewChiefGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier3CrewChiefsList[0].Information.CrewChiefID - 1];
					_currentlySelectedCrewChiefMonthlyWageInt.Value = _tier3CrewChiefsList[0].Information.MonthlyWage;
					_currentlySelectedCrewChiefMonthlyWageString.Value = _tier3CrewChiefsList[0].Information.MonthlyWage.ToString();
					Destroy(_currentCrewChiefModel);
					_currentCrewChiefModel = Instantiate(_tier3CrewChiefsList[0].Information.ModelPrefab,//Instanciate the new one, this is the Tier 3 first crew chief
														 _crewChiefRosterController.CrewChiefRootGO.transform.position,
														 _crewChiefRosterController.CrewChiefRootGO.transform.rotation,
														 _crewChiefRosterController.CrewChiefRootGO.transform);
				} //end if
				else if (_tier3CrewChiefsList.Count > 0) //if there are crew chiefs in the roster, but no more crew chief for the user
				{
					Destroy (_currentCrewChiefModel);
					InitCrewChiefsRoster (false); //avoidUserCrewChiefs = false => we have to reinit the roster to dont have any mouse over when unintended
				} //end elseif
				else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired || (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired)) //if there aren't any crew chief for the user
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if he hasn't a crew chief
						{
							resetCrewChiefContractStatus(false); //We reset the status of each crew chief's contract
						} //end if
						else
						{
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true because he has a crew chief
						} //end else
						Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
						InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
					} //end if
					else
					{
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if ever he hasn't any crew chief
						{
							resetCrewChiefContractStatus(false); //We reset the status of each crew chief's contract
						} //end if
						else
						{
							resetCrewChiefContractStatus(true);; //avoidUserCrewChiefs = true
						} //end else
						Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
						InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
					} //end else
				} //end elseif
			} //end else if 3
			else if (_numberOfCrewChiefsInRoster > 0) //if there is at least one crew chief in the roster
			{
				// Tier 4 has no upper bound, so its checks sit directly in the outer chain. The
				// loop has the same length rule against _tier4CrewChiefsList.
				for (int i = 0; i < _numberOfCrewChiefsInRoster; i++) //for each crew chief
				{
					_crewChiefRosterController.UpdateCrewChiefsListNames(i, _tier4CrewChiefsList[i]);
				} //end for loop
				GameObject _crewChiefGO = (GameObject ) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier4CrewChiefsList[0].Information.CrewChiefID - 1];
				_crewChiefRosterController.UpdateCrewChiefOverview(_tier4CrewChiefsList[0], 
					_crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Portrait,
					_crewChiefGO.GetComponent<CrewGraphics.CrewChiefGraphics>().Flag);
				//Update the views
				_crewChiefRosterController.UpdateContractOfferViews(_tier4CrewChiefsList[0]); //Update the other views, in Contract Offer Panel
				_currentlySelectedCrewChiefGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[_tier4CrewChiefsList[0].Information.CrewChiefID - 1];
				_currentlySelectedCrewChiefMonthlyWageInt.Value = _tier4CrewChiefsList[0].Information.MonthlyWage;
				_currentlySelectedCrewChiefMonthlyWageString.Value = _tier4CrewChiefsList[0].Information.MonthlyWage.ToString();
				Destroy(_currentCrewChiefModel);
				_currentCrewChiefModel = Instantiate(_tier4CrewChiefsList[0].Information.ModelPrefab,//Instanciate the new one, this is the Tier 4 first crew chief
					_crewChiefRosterController.CrewChiefRootGO.transform.position,
					_crewChiefRosterController.CrewChiefRootGO.transform.rotation,
					_crewChiefRosterController.CrewChiefRootGO.transform);
			} //end if
			else if (_tier4CrewChiefsList.Count > 0) //if there are crew chiefs in the roster, but no more crew chief for the user
			{
				Destroy (_currentCrewChiefModel);
				InitCrewChiefsRoster(false); //avoidUserCrewChiefs = false => we have to reinit the roster to
											 //dont have any mouse over when unintended
			} //end elseif
			else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired ||
					 (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked
					  && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired)) //if there aren't any crew chief for the user
			{
				if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if he hasn't a crew chief
					{
						resetCrewChiefContractStatus(false); //We reset the status of each crew chief's contract
					} //end if
					else
					{
						resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true because he has a crew chief
					} //end else

					Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
					InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
				} //end if
				else
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired
						&& !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if ever he hasn't any crew chief
					{
						resetCrewChiefContractStatus(false); //We reset the status of each crew chief's contract
					} //end if
					else
					{
						resetCrewChiefContractStatus(true);; //avoidUserCrewChiefs = true
					} //end else
					Destroy(_currentCrewChiefModel); //Destroy the current crew chief model
					InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
				} //end else
			} //end elseif
			// This runs after every branch above, including the case where no branch matched.
			resetCrewChiefToggleState();
		} //end function


		//Monthly wage has been changed, need to update it in _currentlySelectedCrewChiefGO
		public void setCrewChiefMonthlyWageAfterNegociation(int newMonthlyWage)
		{
			// The new wage is written both to the selected chief's component and to save data, and
			// the save index is again CrewChiefID - 1. A chief must be selected before this is
			// called.
			_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>().Information.MonthlyWage = newMonthlyWage;
			MainSceneGlobalSmanager.saveDatasManager.ChangeMonthlyWage(newMonthlyWage, _currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
		}

		//ContractStatus has been changed, need to update it in _currentlySelectedCrewChiefGO
		public void setCrewChiefContractStatusAfterNegociation()
		{
			// This marks the selected chief as no longer available, both in memory and in save
			// data, using the same ID - 1 index.
			_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>().ContractStatus.Available = false;
			MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(false, 
				_currentlySelectedCrewChiefGO.Value.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, 
				SaveDatasManager.TypeOfObject.CrewChief);
		}

		//Reset every crew chief contract status
		public void resetCrewChiefContractStatus(bool avoidUserCrewChiefs)
		{

			// Chiefs flagged HiredInOtherTeam are never touched. When avoidUserCrewChiefs is
			// false, every other chief becomes available. When it is true, the user's hired chiefs
			// keep their status. User chiefs are recognised by Name, not by ID, so any chief that
			// shares a user chief's name is skipped as well.
			GameObject _crewChiefGO;

			for (int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList.Count; i++)//for each crew chief
			{
				_crewChiefGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[i];
				if (!_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.HiredInOtherTeam)
				{
					if (!avoidUserCrewChiefs) //Reset the status contract of this crew chief
					{
						_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
						MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, _crewChiefGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
					} //end if
					else //this case, we have to avoid the user's crew chiefs
					{
						if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
						{
							if (_crewChiefGO.GetComponent<CrewChiefData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1.Information.Name) //if this crew chief is not the user one
							{
								_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
								MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, _crewChiefGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
							} //end if
						} //end if
						else //in this case there are 2 teams
						{
							// With two teams, which names are skipped depends on which slots are
							// filled: both, neither, only team 1, or, in the final else, only team
							// 2.
							if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user has 2 crew chiefs
							{
								if (_crewChiefGO.GetComponent<CrewChiefData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1.Information.Name && _crewChiefGO.GetComponent<CrewChiefData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2.Information.Name) {
									//if this crew chief is not the user one and if this crew chief is not the second user crew chief
									_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
									MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, _crewChiefGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
								} //end if
							} //end if
							else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user hasen't any crew chief
							{
								_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
								MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, _crewChiefGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
							} //end elseif
							else if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if the user has one crew chief (on the first team)
							{
								if (_crewChiefGO.GetComponent<CrewChiefData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1.Information.Name) //if this crew chief is not the user one
								{
									_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
									MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, _crewChiefGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
								} //end if
							} //end elseif
							else //if ever he has a crew chief on the second team
							{
								if (_crewChiefGO.GetComponent<CrewChiefData>().Information.Name != MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2.Information.Name) //if this crew chief is not the second user crew chief
								{
									_crewChiefGO.GetComponent<CrewChiefData>().ContractStatus.Available = true;
									MainSceneGlobalSmanager.saveDatasManager.ChangeContractStatus(true, _crewChiefGO.GetComponent<CrewChiefData>().Information.CrewChiefID - 1, SaveDatasManager.TypeOfObject.CrewChief);
								} //end if
							} //end else
						} //end else
					} //end else
				} //end if
			} //end for loop
		} //end function


		//Called after any call to FAME POINTS update, to check if we have to display the warning crew chief pop-up
		public void CheckForWarningCrewChiefPopUp()
		{
			// This only acts when the current tier's list is empty. If every user slot is filled,
			// the warning pop-up is shown and the overview and model root are hidden. If no chief
			// is hired at all, every contract is reset. Otherwise the reset keeps the user's hired
			// chief. The tier thresholds follow the same ascending order as in
			// ResetViewsAfterCrewChiefRemoved.
			if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt <
				GameGmanager.Tier2Value) //we are into TIER 1
			{
				if (_tier1CrewChiefsList.Count == 0) //if there is no crew chief in the list
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if the user has a crew chief
						{
							// The event is sent by name, so this string must match the event
							// defined in the _UIUpdateManagerFsm state machine.
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else
						{
							// The contract reset runs before the rebuild, so InitCrewChiefsRoster
							// runs on the updated statuses. The rebuild always skips the user's
							// chiefs here.
							resetCrewChiefContractStatus(false); //we reset the crew chief status contract
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end else
					} //end if
					else //there are two teams
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user has got two crew chiefs
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user hasn't any crew chief
						{
							resetCrewChiefContractStatus(false); //avoidUserCrewChiefs = false
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end elseif
						else
						{
							// One slot is filled and one is empty, so the hired chief keeps its
							// status while all others become available again.
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
						} //end else
					} //end else
				} //end if
			}//end if
			else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value) //we are into TIER 2
			{
				if (_tier2CrewChiefsList.Count == 0) //if there is no crew chief in the list
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if the user has a crew chief
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else
						{
							resetCrewChiefContractStatus(false); //we reset the crew chief status contract
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end else
					} //end if
					else //there are two teams
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user has go two crew chiefs
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user hasn't any crew chief
						{
							resetCrewChiefContractStatus(false); //avoidUserCrewChiefs = false
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end elseif
						else
						{
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
						} //end else
					} //end else
				} //end if
			} //end else if 
			else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value) //we are into TIER 3
			{
				if (_tier3CrewChiefsList.Count == 0) //if there is no crew chief in the list
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if the user has a crew chief
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else
						{
							resetCrewChiefContractStatus(false); //we reset the crew chief status contract
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end else
					} //end if
					else //there are two teams
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user has got two crew chiefs
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user hasn't any crew chief
						{
							resetCrewChiefContractStatus(false); //avoidUserCrewChiefs = false
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end elseif
						else
						{
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
						} //end else
					} //end else
				} //end if
			} //end else if
			else //we are into TIER 4
			{
				if (_tier4CrewChiefsList.Count == 0) //if there is no crew chief in the list
				{
					if (!MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) //if there is only one team
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired) //if the user has a crew chief
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else
						{
							resetCrewChiefContractStatus(false); //we reset the crew chief status contract
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end else
					} //end if
					else //there are two teams
					{
						if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user has got two crew chiefs
						{
							_UIUpdateManagerFsm.SendEvent("ShowWarningPopUp");
							_crewChiefRosterController.HideCrewChiefOverviewGameObject();
							_crewChiefRosterController.HideCrewChiefRootGameObject();
						} //end if
						else if (!MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1Hired && !MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2Hired) //if the user hasn't any crew chief
						{
							resetCrewChiefContractStatus(false); //avoidUserCrewChiefs = false
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true because he won't have any crew chief
						} //end elseif
						else
						{
							resetCrewChiefContractStatus(true); //avoidUserCrewChiefs = true
							InitCrewChiefsRoster(true); //avoidUserCrewChiefs = true
						} //end else
					} //end else
				} //end if
			} //end else
		} //end function


		//Used when the user fire a crew chief, to manage recruitment (add his fired crew chief in a list, to not get him back)
		public void AddCrewChiefToFiredCrewChiefsList(int crewChiefNumber)
		{
			// Any number other than 1 is treated as the team 2 chief. This must be called while
			// the fired chief is still in its team slot, because its ID is read from there. The
			// entry added is the component found in the save list through that ID.
			if(crewChiefNumber  == 1) 
				_firedCrewChiefsList.Add(((GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.CrewChief1.Information.CrewChiefID - 1]).GetComponent<CrewChiefData>());
			else
				_firedCrewChiefsList.Add(((GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.CrewChief2.Information.CrewChiefID - 1]).GetComponent<CrewChiefData>());
		}

		//Used when the user left his team, to empty the list
		public void ClearFiredCrewChiefsList()
		{
			_firedCrewChiefsList.Clear ();
		}

	} //end class
} //end namespace
