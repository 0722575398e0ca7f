using System;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.UIControllers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
    /// <summary>
    /// Singleton for the post-race prize screen. It fills the podium and score views. On the first
    /// display of a race's prize menu it also credits fame points and asks the FSM to add prizes,
    /// sponsor rewards and repair costs.
    /// </summary>
    public class PrizeMenuManager : MonoBehaviour {
        #region ENCAPSULATION

        /// <summary>
        /// Running total of podium prizes from both championships. checkForResultsPrize only adds
        /// to it, and nothing in this class sets it back to zero.
        /// </summary>
        private int _raceResultsPrize;
        /// <summary>
        /// Sum of the two race repair costs from checkForReparationCost. Like the prize total, it
        /// is only ever added to here.
        /// </summary>
        private int _reparationCost;
        private static PrizeMenuManager _INSTANCE;

        #endregion


        #region UNITY INSPECTOR FIELDS

        #region FSMs

        [Header("FSM")]
        [SerializeField]
        private PlayMakerFSM _prizeMenuManagerFSM;
        [SerializeField]
        private PlayMakerFSM _teamDataManagerFSM;

        #endregion

        #region Prize menu features

        [Space(10)]
        [Header("Prize menu features")]
        [SerializeField]
        private PrizeMenuController _prizeMenuController;

        #endregion


        #endregion


        #region Singleton

        public static PrizeMenuManager INSTANCE {
            get {
                return _INSTANCE;
            }
        }

        #endregion



        #region GETTERS & SETTERS

        public int RaceResultsPrize {
            get {
                return this._raceResultsPrize;
            }
        }

        public int ReparationCost {
            get {
                return this._reparationCost;
            }
        }

        #endregion


        #region UNITY CALL BACK METHODS

        private void Awake() {
            if ( _INSTANCE != null ) {
                // A second instance throws here, and the first one stays registered in _INSTANCE.
                throw new Exception( GetType().Name + " ne peut pas être instancier plus d'une fois!" );
            } else {
                _INSTANCE = this;
            }
        }


        #endregion


        #region CUSTOM FUNCTIONS

        #region CHECK FUNCTIONS

        #region Sponsors objectives

        /// <summary>
        /// regarde si le joureur a rempli l'objectif d'un sponsor pour les mises a jours de la feuille de score post race 
        /// </summary>
        /// <param name="race1"></param>
        private void checkForSponsorObjective( bool race1 ) {
            // race1 true reads the player's own championship positions from SeasonProgression;
            // false reads teamRider1Position/teamRider2Position. A rider meets the objective when
            // their position is at or better than the target: with a target of 3, positions 1, 2
            // and 3 succeed. Because of the else-if, the reward is sent at most once per race even
            // if both riders qualify. Rider 2 is only checked when hired.
            if ( race1 ) {
                // -------------------------------------
                // pilote 1 equipe joueur (position le plus elevé)
                if ( MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1Race1Position <= GlobalManager.Sponsor2ObjectiveTargetInt ) {
                    // update sponsor views : true pour objectif reussit. 
                    _prizeMenuController.UpdateSponsorViews( true, GlobalManager.Sponsor2ObjectiveRewardInt );
                    // pour afficher le jaune gagné
                    _prizeMenuManagerFSM.SendEvent( "ShowRace1ObjectiveSuccessSprite" );
                    // set sponsor 2 prize to add on all prize if first time prize menu await for confirmation button
                    if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                        // The reward is credited only on the first display. Later displays show
                        // the same success sprite without adding the reward again.
                        _prizeMenuManagerFSM.SendEvent( "AddSponsorReward" );
                    }
                }
                // pilote 2 equipe joueur (position le plus elevé)
                else if ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired && MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2Race1Position <= GlobalManager.Sponsor2ObjectiveTargetInt ) {
                    // update sponsor views : true pour objectif reussit. 
                    _prizeMenuController.UpdateSponsorViews( true, GlobalManager.Sponsor2ObjectiveRewardInt );
                    // pour afficher le jaune gagné
                    _prizeMenuManagerFSM.SendEvent( "ShowRace1ObjectiveSuccessSprite" );
                    // set sponsor 2 prize to add on all prize : send event check first if they have already seen the prize menu
                    if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                        _prizeMenuManagerFSM.SendEvent( "AddSponsorReward" );
                    }

                } else {
                    // Reached when neither rider meets the target, including when rider 2 is not
                    // hired.
                    _prizeMenuManagerFSM.SendEvent( "ShowRace1ObjectiveFailedSprite" );
                }
            }

            // Course 2
            else {
                // pilote 1 equipe adv (position le plus elevé)
                if ( MainSceneGlobalSmanager.teamRider1Position <= GlobalManager.Sponsor2ObjectiveTargetInt ) {
                    // update sponsor views : true pour objectif reussit. 
                    _prizeMenuController.UpdateSponsorViews( false, GlobalManager.Sponsor2ObjectiveRewardInt );
                    // pour afficher le jaune gagné
                    _prizeMenuManagerFSM.SendEvent( "ShowRace2ObjectiveSuccessSprite" );
                    // set sponsor 2 prize to add on all prize
                    if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                        _prizeMenuManagerFSM.SendEvent( "AddSponsorReward" );
                    }
                }
                // pilote 2 equipe adv (position le plus elevé)
                else if ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired && MainSceneGlobalSmanager.teamRider2Position <= GlobalManager.Sponsor2ObjectiveTargetInt ) {
                    // update sponsor views : true pour objectif reussit. 
                    _prizeMenuController.UpdateSponsorViews( false, GlobalManager.Sponsor2ObjectiveRewardInt );
                    // pour afficher le jaune gagné
                    _prizeMenuManagerFSM.SendEvent( "ShowRace2ObjectiveSuccessSprite" );
                    // set sponsor 2 prize to add on all prize
                    if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                        _prizeMenuManagerFSM.SendEvent( "AddSponsorReward" );
                    }
                } else {
                    _prizeMenuManagerFSM.SendEvent( "ShowRace2ObjectiveFailedSprite" );
                }
            }
        }

        #endregion

        /// <summary>
        /// Check is players have team points in race results prize grid to see if the grid is displayed 
        /// </summary>
        private void checkForResultsPrize() {
            // ----------------------------------------
            // CHAMPIONNAT DU JOUEUR
            // check if one of them score at least one point
            if ( MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1Race1Position < 4 ||
                MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired && MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2Race1Position < 4 ) {

                // custom Ifs depending on player rider 1
                switch ( MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1Race1Position ) {
                    // Only positions below 4 pay. && binds tighter than ||, so rider 2's position
                    // counts only when hired. Example: rider 1 fifth and a hired rider 2 second
                    // adds just RacePrizePosition2Int.
                    case 1:

                    // Positions outside 1-3 hit no case and add nothing.
                    _raceResultsPrize += GlobalManager.RacePrizePosition1Int;
                    break;
                    case 2:
                    _raceResultsPrize += GlobalManager.RacePrizePosition2Int;
                    break;
                    case 3:
                    _raceResultsPrize += GlobalManager.RacePrizePosition3Int;
                    break;
                }
                // custom Ifs depending on player rider 2
                if ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired ) {
                    switch ( MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2Race1Position ) {

                        case 1:
                        _raceResultsPrize += GlobalManager.RacePrizePosition1Int;
                        break;
                        case 2:
                        _raceResultsPrize += GlobalManager.RacePrizePosition2Int;
                        break;
                        case 3:
                        _raceResultsPrize += GlobalManager.RacePrizePosition3Int;
                        break;
                    }
                }
            }

            // ----------------------------------------
            // CHAMPIONNAT DE L'ADV
            // check if one of them score at least one point
            if ( MainSceneGlobalSmanager.teamRider1Position < 4 ||
                MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired && MainSceneGlobalSmanager.teamRider2Position < 4 ) {

                // custom Ifs depending on player rider 1
                switch ( MainSceneGlobalSmanager.teamRider1Position ) {

                    // Same rule for the second championship. Both championships add into the same
                    // _raceResultsPrize, so two first places give twice RacePrizePosition1Int.
                    case 1:
                    _raceResultsPrize += GlobalManager.RacePrizePosition1Int;
                    break;
                    case 2:
                    _raceResultsPrize += GlobalManager.RacePrizePosition2Int;
                    break;
                    case 3:
                    _raceResultsPrize += GlobalManager.RacePrizePosition3Int;
                    break;
                }
                // custom Ifs depending on player rider 2
                if ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired ) {
                    switch ( MainSceneGlobalSmanager.teamRider2Position ) {

                        case 1:
                        _raceResultsPrize += GlobalManager.RacePrizePosition1Int;
                        break;
                        case 2:
                        _raceResultsPrize += GlobalManager.RacePrizePosition2Int;
                        break;
                        case 3:
                        _raceResultsPrize += GlobalManager.RacePrizePosition3Int;
                        break;
                    }
                }
            }


            // set pour ajouter le prix a l'argent gagné si premier passage au prizeMenu 
            if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed && this._raceResultsPrize != 0 ) {
                // Sent only on the first display and only for a non-zero total, so the FSM never
                // gets an AddRaceResultsPrize for zero.
                _prizeMenuManagerFSM.SendEvent( "AddRaceResultsPrize" );
            }
        }


        /// <summary>
        /// Check if second team is unlocked to display them or not in the prize menu scores 
        /// </summary>
        private void checkSecondTeamUnlocked() {
            // Only hides the rider 2 row. Nothing here shows it, so when the flag is on, its
            // visibility is whatever the FSM and scene already set.
            if ( !GlobalManager.SecondTeamUnlockedBool ) {
                // send hide event to the miniGame fsm
                _prizeMenuManagerFSM.SendEvent( "HidePrizeMenuRider2PositionModule" );
            }
        }

        /// <summary>
        /// Check for all reparations cost of the teams, total results if displayed (if any cost)
        /// send reference to _repationCost 
        /// </summary>
        private void checkForReparationCost() {
            // player team --------------------------------------------
            // rider 1
            if ( MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Race1ReparationCost != 0 ) {
                // A zero cost skips both the value and the module. true selects the race 1 row.
                // Any non-zero value, negative included, goes into the total.
                _reparationCost += MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Race1ReparationCost;
                // send value
                _prizeMenuController.UpdateReparationCostView( true, MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Race1ReparationCost );

                // show module
                _prizeMenuManagerFSM.SendEvent( "ShowRace1ReparationCostModule" );
            }

            // rider 2
            if ( MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Race2ReparationCost != 0 ) {
                // false selects the race 2 row in UpdateReparationCostView.
                _reparationCost += MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Race2ReparationCost;
                // send value
                _prizeMenuController.UpdateReparationCostView( false, MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Race2ReparationCost );

                // show module
                _prizeMenuManagerFSM.SendEvent( "ShowRace2ReparationCostModule" );
            }

            // total player team
            if ( this._reparationCost != 0 ) {
                // update view
                _prizeMenuController.UpdateTotalReparationCostView( _reparationCost );

                // show module
                _prizeMenuManagerFSM.SendEvent( "ShowTotalReparationCostModule" );

                // set prize to substract to all prize (only if prize screen first time displayed)
                if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                    // The total row is shown whenever there is a cost, but AddReparationCost is
                    // sent only on the first display.
                    _prizeMenuManagerFSM.SendEvent( "AddReparationCost" );
                }
            }
        }

        #endregion


        #region UPDATE VIEWS FUNCTIONS
        /// <summary>
        /// update podium objects
        /// </summary>
        public void UpdatePodiumMenuView() {
            // get 3 riders graphics ref
            GameObject riderGraphics1 = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.podium1Rider.Information.RiderID - 1];
            // RiderID is 1-based while RidersArrayList is indexed from 0: RiderID 4 reads element
            // 3. An ID of 0 or one past the list's count throws ArgumentOutOfRangeException.
            GameObject riderGraphics2 = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.podium2Rider.Information.RiderID - 1];
            GameObject riderGraphics3 = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[MainSceneGlobalSmanager.podium3Rider.Information.RiderID - 1];

            //send values
            _prizeMenuController.UpdatePodiumViews(
                MainSceneGlobalSmanager.podium1Rider.Information.Name, riderGraphics1.GetComponent<CrewGraphics.RiderGraphics>().Flag, MainSceneGlobalSmanager.podium1Rider.team.Information.color, riderGraphics1.GetComponent<CrewGraphics.RiderGraphics>().Portrait, MainSceneGlobalSmanager.podium1Rider.Information.RaceNumber,
                MainSceneGlobalSmanager.podium2Rider.Information.Name, riderGraphics2.GetComponent<CrewGraphics.RiderGraphics>().Flag, MainSceneGlobalSmanager.podium2Rider.team.Information.color, riderGraphics2.GetComponent<CrewGraphics.RiderGraphics>().Portrait, MainSceneGlobalSmanager.podium2Rider.Information.RaceNumber,
                MainSceneGlobalSmanager.podium3Rider.Information.Name, riderGraphics3.GetComponent<CrewGraphics.RiderGraphics>().Flag, MainSceneGlobalSmanager.podium3Rider.team.Information.color, riderGraphics3.GetComponent<CrewGraphics.RiderGraphics>().Portrait, MainSceneGlobalSmanager.podium3Rider.Information.RaceNumber,
                MainSceneGlobalSmanager.podium1Rider.team.isPlayerTeam, MainSceneGlobalSmanager.podium2Rider.team.isPlayerTeam, MainSceneGlobalSmanager.podium3Rider.team.isPlayerTeam );
            // Advances CurrentRace once per call. Unlike the rewards in UpdatePrizeMenuViews,
            // there is no first-display check here.
            MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentRace++;
        }

        /// <summary>
        /// Update values in prize menu scores module
        /// </summary>
        public void UpdatePrizeMenuViews() {

            // PLAYER TEAM
            // update position custom for the rider 1 and call to get the championship points the custom rider 1 came at, same thing for the contructor just need a sendEvent afterward
            // Championship :  true, false premier rider,  avec position et points final en chiffres
            _prizeMenuController.UpdateTeamRider1Views( true, MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1Race1Position, GameGmanager.raceController.ChampionshipPointsByPosition[ MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1Race1Position - 1], MainSceneGlobalSmanager.teamRider1 );
            // Constructor : false car on veut currentRacepoints et true car dans tableau parallele
            _prizeMenuController.UpdateTeamRider1Views( false, MainSceneGlobalSmanager.teamRider1Position, MainSceneGlobalSmanager.teamRider1.Statistics.CurrentRacePoints, MainSceneGlobalSmanager.teamRider1 );

            // ajouter les points au joueur s'il n'a pas encore vu le prize menu
            if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                // Positions are 1-based and the points table is 0-based, so position 1 reads index
                // 0. Fame gained is the table points for that position plus the rider's
                // CurrentRacePoints. A position of 0 or past the table's length throws.
                MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt += GameGmanager.raceController.ChampionshipPointsByPosition[ MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1Race1Position - 1] + MainSceneGlobalSmanager.teamRider1.Statistics.CurrentRacePoints;
            }

            // update position custom for the rider 2 and call to get the championship points the custom rider 2 came at, same thing for the contructor just need a sendEvent afterward
            if ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired ) {
                // Rider 2 rows and fame are handled only when hired; otherwise the rider 2 views
                // are left untouched here.
                _prizeMenuController.UpdateTeamRider2Views( true, MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2Race1Position, GameGmanager.raceController.ChampionshipPointsByPosition[ MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2Race1Position - 1], MainSceneGlobalSmanager.teamRider2 );
                _prizeMenuController.UpdateTeamRider2Views( false, MainSceneGlobalSmanager.teamRider2Position, MainSceneGlobalSmanager.teamRider2.Statistics.CurrentRacePoints, MainSceneGlobalSmanager.teamRider2 );
                if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                    MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt += GameGmanager.raceController.ChampionshipPointsByPosition[ MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2Race1Position - 1] + MainSceneGlobalSmanager.teamRider2.Statistics.CurrentRacePoints;
                }
            }
            // update des 2 points de groove
            _prizeMenuController.UpdateTeamFameEarnedView( true );
            _prizeMenuController.UpdateTeamFameEarnedView( false );

            // bonus de fame earned si amelioration hospitality achetée
            if ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamHospitality.FameImprovementBought ) {


                // update beneficiate de famepoint bonus value depending on level
                switch ( MainSceneGlobalSmanager.playerTeamData.PlayerTeamHospitality.FameImprovementCurrentLevel ) {

                    // Levels other than 1-3 match no case and update no bonus value, but the
                    // cocktail bar module below is still shown.
                    case 1:
                    _prizeMenuController.UpdateBonusFameEarnedView( HospitalityManager.FameLevel1Bonus );
                    break;
                    case 2:
                    _prizeMenuController.UpdateBonusFameEarnedView( HospitalityManager.FameLevel2Bonus );
                    break;
                    case 3:
                    _prizeMenuController.UpdateBonusFameEarnedView( HospitalityManager.FameLevel3Bonus );
                    break;
                }


                _prizeMenuManagerFSM.SendEvent( "ShowPrizeMenuCocktailBarFameModule" );

            }

            // total fame gagné pour l'animation de points
            _prizeMenuController.UpdateTotalFameEarnedView();

            // update global fsm var "CurrentFamePointsInt"
            FsmVariables.GlobalVariables.GetFsmInt( "CurrentFamePointsInt" ).Value = MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentFamePointsInt;

            // get team progression data to know how manager races are left (playerTeamData scriptable object)
            _teamDataManagerFSM.SendEvent( "GetTeamProgressionData" );

            // Every check reads PrizeMenuAlreadyDisplayed, so they must run before it is set
            // below. Moved after it, no prize, sponsor reward or repair cost would ever be
            // credited.
            checkForSponsorObjective( true );
            checkForResultsPrize();
            checkSecondTeamUnlocked();
            checkForReparationCost();
            checkForSponsorObjective( false );

            // on met a true pour savoir si il faut montrer le prize popup
            if ( !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed ) {
                // Set and saved once per race. Any later display refreshes the views but adds no
                // points or money.
                MainSceneGlobalSmanager.playerTeamData.SeasonProgression.PrizeMenuAlreadyDisplayed = true;
                MainSceneGlobalSmanager.SaveManagementFSM.SendEvent( "SavePrizeResults" );
            }
        }

        #endregion

        #endregion
    }
}
