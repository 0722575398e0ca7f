/*
 * Shows the rider or crew chief picked by a roster toggle. The player's fame points choose one of
 * four tier lists, the toggle's number chooses an entry in that list, and the entry's ID chooses
 * its GameObject in the save data manager's lists. Both methods act only when the toggle has just
 * been turned on. They then send the entry to its roster controller's overview and contract offer
 * views, write the shared selected-GameObject and wage values, and replace the 3D model under the
 * controller's root. The previous model is kept in a field and destroyed just before the new one
 * is created, so the field always points at the latest model.
 */
#region USING_DIRECTIVES

using CrewGraphics;
using TaldeNix;
using TaldeNix.GALMELIA;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using HutongGames.PlayMaker;

#endregion

namespace TaldeNix.GALMELIA.Behaviours.Managers 
{
    public partial class RosterManager : MonoBehaviour
    {
		/// <summary>
		/// Selects rider slot toggleNumber (1 to 5) for the player's current fame tier. Each case
		/// runs the same steps on element toggleNumber - 1 of one tier list. For example, toggle 3
		/// with tier 2 fame reads _tier2RidersList[2]. When changing these steps, every one of the
		/// twenty branches must be edited the same way, or some slots will behave differently from
		/// others.
		/// </summary>
		private void changeRiderToggleValue (int toggleNumber, Toggle riderToggle)
		{
			// A toggle being switched off changes nothing here. The previous selection, wages and
			// model stay in place until another toggle reports that it is on.
			if (riderToggle.isOn == true)
			{
				// Only the values 1 to 5 have cases and there is no default. Any other
				// toggleNumber falls through silently and leaves the displayed rider unchanged.
				switch (toggleNumber)
				{
				//Rider 1
				case 1:
					// Tiers are tested from the lowest threshold up, and each comparison is
					// strict. With thresholds of, say, 100, 250 and 500, fame of 99 picks tier 1,
					// exactly 100 picks tier 2, and 500 or more reaches the final else and picks
					// tier 4.
					if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
					{
						// Rider IDs are one-based and the save data list is zero-based, so rider
						// ID 7 reads element 6. The explicit cast throws if that element is not a
						// GameObject, and a list shorter than the ID throws on the index.
						GameObject tier1Rider1GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[0].Information.RiderID - 1];
						// The portrait and flag are read from the RiderGraphics component on the
						// save data GameObject, not from the rider entry. The GameObject must
						// carry that component, or GetComponent gives no object to read them from.
						_riderRosterController.UpdateRiderOverview (_tier1RidersList[0],
							tier1Rider1GO.GetComponent<RiderGraphics>().Portrait,
							tier1Rider1GO.GetComponent<RiderGraphics>().Flag);
						// Refreshes the contract offer views with the same entry that was just
						// shown in the overview, so both panels describe one rider.
						_riderRosterController.UpdateContractOfferViews (_tier1RidersList[0]);
						// Reads the same save data element as the local variable above. The shared
						// selected-rider value therefore refers to the GameObject whose graphics
						// were just displayed.
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[0].Information.RiderID - 1];
						// The integer wage and its text form are written as a pair from the same
						// MonthlyWage. Anything that reads one of them sees a value that matches
						// the other.
						_currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[0].Information.MonthlyWage;
						// The text is produced by the parameterless int ToString, so it holds
						// plain digits with no currency symbol or grouping.
						_currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[0].Information.MonthlyWage.ToString ();
						// Unity's Destroy takes effect at the end of the frame. For the rest of
						// this frame, the old model and the one created next both exist under the
						// root.
						Destroy (_currentRiderModel);
						// Creates the rider's prefab at the root's position and rotation and
						// parents it to the root. The field keeps the new instance so the next
						// selection can destroy it.
						_currentRiderModel = Instantiate (_tier1RidersList[0].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
					{
						// Tier 2 branch. It runs when fame is at least Tier2Value and below
						// Tier3Value, and otherwise does exactly what the tier 1 branch does,
						// using _tier2RidersList.
						GameObject tier2Rider1GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[0].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier2RidersList[0],
							tier2Rider1GO.GetComponent<RiderGraphics>().Portrait,
							tier2Rider1GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier2RidersList[0]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[0].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[0].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[0].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier2RidersList[0].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
					{
						// Tier 3 branch. It runs when fame is at least Tier3Value and below
						// Tier4Value.
						GameObject tier3Rider1GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[0].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier3RidersList[0],
							tier3Rider1GO.GetComponent<RiderGraphics>().Portrait,
							tier3Rider1GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier3RidersList[0]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[0].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[0].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[0].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier3RidersList[0].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else
					{
						// Tier 4 branch. It is reached for any fame of at least Tier4Value, so it
						// has no upper bound.
						GameObject tier4Rider1GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[0].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier4RidersList[0],
							tier4Rider1GO.GetComponent<RiderGraphics>().Portrait,
							tier4Rider1GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier4RidersList[0]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[0].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[0].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[0].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier4RidersList[0].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
				
					// Every case ends with break, so exactly one slot is handled per call.
					break;

				//Rider 2
				case 2:
					// Slot 2 reads index 1 of whichever tier list the fame checks select.
					if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
					{
						// Each tier list needs at least two entries here. A shorter list throws on
						// this index before any view or model changes.
						GameObject tier1Rider2GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[1].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier1RidersList[1],
							tier1Rider2GO.GetComponent<RiderGraphics>().Portrait,
							tier1Rider2GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier1RidersList[1]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[1].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[1].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[1].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier1RidersList[1].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
					{
						GameObject tier2Rider2GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[1].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier2RidersList[1],
							tier2Rider2GO.GetComponent<RiderGraphics>().Portrait,
							tier2Rider2GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier2RidersList[1]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[1].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[1].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[1].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier2RidersList[1].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
					{
						GameObject tier3Rider2GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[1].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier3RidersList[1],
							tier3Rider2GO.GetComponent<RiderGraphics>().Portrait,
							tier3Rider2GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier3RidersList[1]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[1].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[1].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[1].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier3RidersList[1].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else
					{
						GameObject tier4Rider2GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[1].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier4RidersList[1],
							tier4Rider2GO.GetComponent<RiderGraphics>().Portrait,
							tier4Rider2GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier4RidersList[1]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[1].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[1].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[1].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier4RidersList[1].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					// After this break the slot 2 selection is complete; nothing else in the
					// method runs.
					break;

				//Rider 3
				case 3:
					// Slot 3 reads index 2 and repeats the same fame tier checks.
					if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
					{
						// For example, if _tier1RidersList[2] has rider ID 12, the portrait, flag
						// and selected GameObject all come from element 11 of the save data list.
						GameObject tier1Rider3GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[2].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier1RidersList[2],
							tier1Rider3GO.GetComponent<RiderGraphics>().Portrait,
							tier1Rider3GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier1RidersList[2]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[2].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[2].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[2].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier1RidersList[2].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
					{
						GameObject tier2Rider3GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[2].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier2RidersList[2],
							tier2Rider3GO.GetComponent<RiderGraphics>().Portrait,
							tier2Rider3GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier2RidersList[2]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[2].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[2].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[2].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier2RidersList[2].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
					{
						GameObject tier3Rider3GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[2].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier3RidersList[2],
							tier3Rider3GO.GetComponent<RiderGraphics>().Portrait,
							tier3Rider3GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier3RidersList[2]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[2].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[2].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[2].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier3RidersList[2].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else
					{
						GameObject tier4Rider3GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[2].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier4RidersList[2],
							tier4Rider3GO.GetComponent<RiderGraphics>().Portrait,
							tier4Rider3GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier4RidersList[2]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[2].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[2].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[2].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier4RidersList[2].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					// Ends slot 3. Every tier list must hold at least three entries for this slot
					// to work.
					break;

				//Rider 4
				case 4:
					// Slot 4 reads index 3 of the chosen tier list.
					if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
					{
						GameObject tier1Rider4GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[3].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier1RidersList[3],
							tier1Rider4GO.GetComponent<RiderGraphics>().Portrait,
							tier1Rider4GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier1RidersList[3]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[3].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[3].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[3].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier1RidersList[3].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
					{
						GameObject tier2Rider4GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[3].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier2RidersList[3],
							tier2Rider4GO.GetComponent<RiderGraphics>().Portrait,
							tier2Rider4GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier2RidersList[3]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[3].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[3].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[3].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier2RidersList[3].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
					{
						GameObject tier3Rider4GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[3].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier3RidersList[3],
							tier3Rider4GO.GetComponent<RiderGraphics>().Portrait,
							tier3Rider4GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier3RidersList[3]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[3].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[3].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[3].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier3RidersList[3].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else
					{
						// Highest-fame branch for slot 4. Like the other else branches, it does
						// not check fame against any further threshold.
						GameObject tier4Rider4GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[3].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier4RidersList[3],
							tier4Rider4GO.GetComponent<RiderGraphics>().Portrait,
							tier4Rider4GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier4RidersList[3]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[3].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[3].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[3].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier4RidersList[3].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					// Ends slot 4.
					break;

				//Rider 5
				case 5:
					// Slot 5 reads index 4, the highest index any case uses. This means each tier
					// list needs at least five entries for every slot to be usable.
					if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
					{
						GameObject tier1Rider5GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[4].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier1RidersList[4],
							tier1Rider5GO.GetComponent<RiderGraphics>().Portrait,
							tier1Rider5GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier1RidersList[4]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier1RidersList[4].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier1RidersList[4].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier1RidersList[4].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier1RidersList[4].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
					{
						GameObject tier2Rider5GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[4].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier2RidersList[4],
							tier2Rider5GO.GetComponent<RiderGraphics>().Portrait,
							tier2Rider5GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier2RidersList[4]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier2RidersList[4].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier2RidersList[4].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier2RidersList[4].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier2RidersList[4].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
					{
						GameObject tier3Rider5GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[4].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier3RidersList[4],
							tier3Rider5GO.GetComponent<RiderGraphics>().Portrait,
							tier3Rider5GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier3RidersList[4]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier3RidersList[4].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier3RidersList[4].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier3RidersList[4].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier3RidersList[4].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					else
					{
						// Tier 4 branch for slot 5, with the same steps as every other branch.
						GameObject tier4Rider5GO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[4].Information.RiderID - 1];
						_riderRosterController.UpdateRiderOverview (_tier4RidersList[4],
							tier4Rider5GO.GetComponent<RiderGraphics>().Portrait,
							tier4Rider5GO.GetComponent<RiderGraphics>().Flag);
						_riderRosterController.UpdateContractOfferViews (_tier4RidersList[4]);
						_currentlySelectedRiderGO.Value = (GameObject) MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[_tier4RidersList[4].Information.RiderID - 1];
						_currentlySelectedRiderMonthlyWageInt.Value = _tier4RidersList[4].Information.MonthlyWage;
						_currentlySelectedRiderMonthlyWageString.Value = _tier4RidersList[4].Information.MonthlyWage.ToString ();
						Destroy (_currentRiderModel);
						_currentRiderModel = Instantiate (_tier4RidersList[4].Information.ModelPrefab, _riderRosterController.RiderRootGO.transform.position,
							_riderRosterController.RiderRootGO.transform.rotation, _riderRosterController.RiderRootGO.transform);
					}
					// The switch has no default case, so a toggleNumber above 5 reaches this point
					// having done nothing.
					break;
				}
			}
		}

		/// <summary>
		/// The crew chief version of the rider selection. It picks the tier list and entry once,
		/// then runs the display steps a single time instead of once per slot. toggleNumber maps
		/// straight to index toggleNumber - 1 with no switch, so 0, negative numbers, or numbers
		/// past the end of the list throw instead of being ignored.
		/// </summary>
		private void changeCrewChiefToggleValue (int toggleNumber, Toggle crewChiefToggle)
		{
			// As with riders, only a toggle that has been turned on triggers an update. Turning a
			// toggle off leaves the displayed crew chief as it is.
			if (crewChiefToggle.isOn == true)
			{
				// Assigned by exactly one branch of the if/else chain below, so it always holds a
				// value before it is used.
				CrewChiefData crewChief;

				// The same strict, lowest-first threshold checks as in the rider method. With the
				// same fame, the rider and crew chief rosters therefore use the same tier number.
				if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
				{
					// Toggle 1 maps to index 0. For example, toggle 4 at tier 1 fame reads
					// _tier1CrewChiefsList[3].
					crewChief = _tier1CrewChiefsList[toggleNumber - 1];
				}
				else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
				{
					crewChief = _tier2CrewChiefsList[toggleNumber - 1];
				}
				else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
				{
					crewChief = _tier3CrewChiefsList[toggleNumber - 1];
				}
				else
				{
					// Reached for any fame at or above Tier4Value.
					crewChief = _tier4CrewChiefsList[toggleNumber - 1];
				}

				// Crew chief IDs are one-based like rider IDs, so ID 3 reads element 2 of the crew
				// chief save data list. The entry is cast once and reused below.
				GameObject crewChiefGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[crewChief.Information.CrewChiefID - 1];
				// The portrait and flag come from the CrewChiefGraphics component on the save data
				// GameObject, which that GameObject must have.
				_crewChiefRosterController.UpdateCrewChiefOverview (crewChief,
					crewChiefGO.GetComponent<CrewChiefGraphics>().Portrait,
					crewChiefGO.GetComponent<CrewChiefGraphics>().Flag);
				// Called after the overview is updated, with the same crew chief, so both views
				// show one entry.
				_crewChiefRosterController.UpdateContractOfferViews (crewChief);
				// Reuses the already-cast GameObject, so the selected value and the displayed
				// graphics come from the same object.
				_currentlySelectedCrewChiefGO.Value = crewChiefGO;
				// The integer wage and its string are set together from the same MonthlyWage, so
				// they always match.
				_currentlySelectedCrewChiefMonthlyWageInt.Value = crewChief.Information.MonthlyWage;
				_currentlySelectedCrewChiefMonthlyWageString.Value = crewChief.Information.MonthlyWage.ToString ();
				// The destroy is deferred to the end of the frame, as in the rider method. The old
				// and new crew chief models coexist until then.
				Destroy (_currentCrewChiefModel);
				// Creates the crew chief prefab at the root's position and rotation, parents it to
				// the root, and stores it for the next selection to destroy.
				_currentCrewChiefModel = Instantiate (crewChief.Information.ModelPrefab, _crewChiefRosterController.CrewChiefRootGO.transform.position,
					_crewChiefRosterController.CrewChiefRootGO.transform.rotation, _crewChiefRosterController.CrewChiefRootGO.transform);
			}
		}
    }
}
