/*
 * Fills the PlayMaker array list proxies with sponsor offers picked by the player's fame tier, and
 * switches which bike the garage shows. Sponsor offers come from _sponsorRosterController, while
 * bike GameObjects are read from the save data manager's AvailableManufacturersArrayList by
 * zero-based index, and _bikeIDInt and _currentBikeIDSelected hold that index plus one. Each
 * Select method refreshes the overview panel, stores the bike in a PlayMaker FSM GameObject
 * variable, records the ID and replaces the spawned 3D model under BikeRootGO. InitSponsorsRoster
 * only adds entries, so without a call to ClearMainAndSecondarySponsorListProxy between runs the
 * proxies keep growing by six entries per call.
 */
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using CrewGraphics;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public partial class RosterManager : MonoBehaviour
    {
        #region public methods

        /// <summary>
        /// Picks one tier by testing current fame points against Tier2Value, Tier3Value and
        /// Tier4Value in that order, and the first test that passes wins. With thresholds of, say,
        /// 100, 250 and 500, a fame of 250 fails the first test and passes the second, so Tier 2
        /// offers are added.
        /// </summary>
        public void InitSponsorsRoster()
        {
            // The comparisons are strict, so fame exactly equal to a threshold falls into the
            // higher tier.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier2Value)
            {   
                // Each branch adds three main offers in the same order, more fundings, more bonus
                // and balanced, so on a freshly cleared proxy they sit at positions 0, 1 and 2.
                // The "GameObject" string names the element type the PlayMaker proxy stores.
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier1MainSponsorMoreFundings(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier1MainSponsorMoreBonus(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier1MainSponsorBalanced(), "GameObject", false);

                // The secondary list mirrors the main list's order, so the same position means the
                // same offer style in both lists.
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier1SecondarySponsorMoreFundings(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier1SecondarySponsorMoreBonus(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier1SecondarySponsorBalanced(), "GameObject", false);
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier3Value)
            {
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier2MainSponsorMoreFundings(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier2MainSponsorMoreBonus(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier2MainSponsorBalanced(), "GameObject", false);

                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier2SecondarySponsorMoreFundings(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier2SecondarySponsorMoreBonus(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier2SecondarySponsorBalanced(), "GameObject", false);
            }
            else if (MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt < GameGmanager.Tier4Value)
            {
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier3MainSponsorMoreFundings(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier3MainSponsorMoreBonus(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier3MainSponsorBalanced(), "GameObject", false);

                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier3SecondarySponsorMoreFundings(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier3SecondarySponsorMoreBonus(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier3SecondarySponsorBalanced(), "GameObject", false);
            }
            else
            {
                // Reached for fame at or above Tier4Value, with no upper bound, so every higher
                // fame value still gets Tier 4 offers.
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier4MainSponsorMoreFundings(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier4MainSponsorMoreBonus(), "GameObject", false);
                _mainSponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier4MainSponsorBalanced(), "GameObject", false);

                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier4SecondarySponsorMoreFundings(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier4SecondarySponsorMoreBonus(), "GameObject", false);
                _secondarySponsorsPMArrayListProxy.Add(_sponsorRosterController.GetRandomTier4SecondarySponsorBalanced(), "GameObject", false);
            }
        }

        /// <summary>
        /// Clears the Main and Secondary sponsors prefilled lists of the PlayMaker arraylist proxies,
        /// as well as the common sponsors tiers list.
        /// </summary>
        public void ClearMainAndSecondarySponsorListProxy()
        {
            _mainSponsorsPMArrayListProxy.cleanPrefilledLists();
            _secondarySponsorsPMArrayListProxy.cleanPrefilledLists();

            //Init also the Tier Lists Array in the sponsorRosterController
            _sponsorRosterController.InitSponsorsTiersList();
        }

        /// <summary>
        /// Sets bike in garage rendering depending on currently selected bike
        /// </summary>
        public void InitBikesRoster()
        {
            // Set bike rendering
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[1];
            // Index 1 is shown first and paired with ID 2, the same pairing SelectBMWBike uses,
            // and the stored selection below then replaces it. Unlike the Select methods, this
            // method does not touch _currentBikeModel, so the spawned 3D model stays as it was.
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;
            _bikeIDInt.Value = 2;

            // _currentBikeIDSelected is one-based, so subtracting one gives the list index, e.g.
            // ID 3 reads element 2. An ID of 0 would give index -1, and the ArrayList indexer
            // throws ArgumentOutOfRangeException.
            bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[_currentBikeIDSelected - 1];
            
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );            
            
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;
            // Writing the same ID back keeps the FSM integer in step with the field the Select
            // methods maintain.
            _bikeIDInt.Value = _currentBikeIDSelected;
        }
        
        /// <summary>
        /// Each Select method hard-codes a list index and an ID one higher, here index 0 and ID 1.
        /// The cast throws InvalidCastException if the list element at that index is not a
        /// GameObject.
        /// </summary>
        public void SelectApriliaBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[0];
            
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            // Storing the bike in the FSM variable lets PlayMaker states read the current
            // selection.
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 1;
            // This field is what InitBikesRoster reads later to restore the selection, so it must
            // stay equal to the list index plus one.
            _currentBikeIDSelected = 1;
            
            // Unity's Destroy is deferred until the end of the frame, so the old and new models
            // both exist for the rest of this frame.
            Destroy(_currentBikeModel);
            // The new model is spawned from the bike's ModelPrefab at BikeRootGO's position and
            // rotation and parented to it, so it moves with the root. The reference is kept so the
            // next selection can destroy it.
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);
        }

        /// <summary>
        /// Same steps as SelectApriliaBike with list index 1 and ID 2.
        /// </summary>
        public void SelectBMWBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[1];
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 2;
            _currentBikeIDSelected = 2;
            
            Destroy(_currentBikeModel);
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);

        }

        /// <summary>
        /// Same steps as SelectApriliaBike with list index 2 and ID 3.
        /// </summary>
        public void SelectDucatiBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[2];
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 3;
            _currentBikeIDSelected = 3;
            
            Destroy(_currentBikeModel);
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);
        }

        /// <summary>
        /// Same steps as SelectApriliaBike with list index 3 and ID 4.
        /// </summary>
        public void SelectHondaBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[3];
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 4;
            _currentBikeIDSelected = 4;
            
            Destroy(_currentBikeModel);
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);
        }

        /// <summary>
        /// Same steps as SelectApriliaBike with list index 4 and ID 5.
        /// </summary>
        public void SelectKawasakiBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[4];
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 5;
            _currentBikeIDSelected = 5;
            
            Destroy(_currentBikeModel);
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);
        }

        /// <summary>
        /// Same steps as SelectApriliaBike with list index 5 and ID 6.
        /// </summary>
        public void SelectMVAugustaBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[5];
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 6;
            _currentBikeIDSelected = 6;
            
            Destroy(_currentBikeModel);
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);
        }
        
        /// <summary>
        /// Same steps as SelectApriliaBike with list index 6 and ID 7, the highest ID set anywhere
        /// here, so valid IDs run from 1 to 7.
        /// </summary>
        public void SelectYamahaBike()
        {
            var bike = (GameObject)MainSceneGlobalSmanager.saveDatasManager.AvailableManufacturersArrayList[6];
            _bikeRosterController.UpdateBikeOverview(
                bike.GetComponent<BikeData>(),
                bike.GetComponent<BikeGraphics>().Flag
            );
            _currentlySelectedBikeGO.Value = bike; // [PRECO-START] Store the currently selected bike, via a playmaker FSM GameObject;

            _bikeIDInt.Value = 7;
            _currentBikeIDSelected = 7;
            
            Destroy(_currentBikeModel);
            _currentBikeModel = Instantiate(bike.GetComponent<BikeData>().Information.ModelPrefab, _bikeRosterController.BikeRootGO.transform.position, _bikeRosterController.BikeRootGO.transform.rotation, _bikeRosterController.BikeRootGO.transform);
        }

        #endregion public methods

        #region enums

        public enum Gender
        {
            Man,
            Woman
        }

        /// <summary>
        /// The four values match the four branches of InitSponsorsRoster, though that method tests
        /// fame directly and does not use this enum. The values start at 0, so (int)Tiers.Tier3 is
        /// 2 and getting the tier number needs one added.
        /// </summary>
        public enum Tiers
        {
            Tier1,
            Tier2,
            Tier3,
            Tier4
        }

        #endregion enums
    }
}
