/*
 * Works out the end-of-season standings (champion rider, team and manufacturer) and the player
 * team's rank, and passes them to an EndOfSeasonController for display. UpdateSeasonResultsViews
 * has to run before the other public methods, because it stores _userTeamRank.
 * CheckIfUserTeamIsWorldChampion and the sponsor check both read that rank. UpdateSponsorView
 * compares the rank with the sponsor target, sends the matching FSM events, marks the sponsor
 * reward as taken and asks the save FSM to persist that. The reset methods zero championship
 * points, in memory and in save data, and the player's failure counters for a new season.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using CrewGraphics;
using TaldeNix.GALMELIA.Data;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.UIControllers;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class EndOfSeasonManager : MonoBehaviour
    {
        #region attributes

        #region imported attributes

        [Header("FSM")]
        [SerializeField]
        private PlayMakerFSM _endOfSeasonManagerFSM;

        [Space(10)]
        [Header("End Of Season Controller")]
        [SerializeField]
        private EndOfSeasonController _endOfSeasonController;

        [Space(10)]
        [Header("End Of Season features")]
        [SerializeField]
        [Tooltip("la dernière année dans le jeu pour que le joueur soit champion, s'il ne l'est pas à la fin de cette année, game is over")]
        private int _lastYear = 2021;
        #endregion imported attributes

        #region private attributes
        private List<TeamData> _teamsList;
        /// <summary>
        /// A 1-based position of the player team, written only by
        /// UpdateWorldChampionAndUserTeamView. It starts at 0 and keeps its last value if no team
        /// in the list has isPlayerTeam set.
        /// </summary>
        private int _userTeamRank;

        #endregion private attributes

        #region public attributes

        public int LastYear
        {
            get { return _lastYear; }
        }
        #endregion public attributes

        #endregion attributes

        #region class methods

        #region update every results on screen method

        private void UpdateWorldChampionRiderView()
        {
            GameObject riderGO;
            // Starts from a copy of the team riders list. It then adds every save-data rider who
            // is not hired in another team and has points, skipping any rider whose name equals
            // either player rider name.
            List<RiderData> teamMembersList = new List<RiderData>(GameGmanager.globalTeamsController.teamsRidersList);
            for (int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.RidersArrayList.Count; i++)
            {
                riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[i];
                if (!riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam &&
                    riderGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt > 0 &&
                    riderGO.GetComponent<RiderData>().Information.Name != GlobalManager.Rider1NameString &&
                    riderGO.GetComponent<RiderData>().Information.Name != GlobalManager.Rider2NameString)
                {
                    teamMembersList.Add(riderGO.GetComponent<RiderData>());
                }
            }

            // Comparing b with a sorts in descending order, so index 0 is the points leader.
            // List.Sort is unstable, so which of several riders tied on points comes first is not
            // defined.
            teamMembersList.Sort((a, b) => b.Statistics.CurrentChampionshipPointsInt.CompareTo(a.Statistics.CurrentChampionshipPointsInt));

            // RiderID is 1-based. A champion with RiderID 7 maps to save-list index 6, and that
            // object supplies the portrait and flag.
            riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[teamMembersList[0].Information.RiderID-1];

            _endOfSeasonController.UpdateWorldChampionRiderView(teamMembersList[0], riderGO.GetComponent<RiderGraphics>().Portrait, riderGO.GetComponent<RiderGraphics>().Flag);
        }

        private void UpdateWorldChampionAndUserTeamView()
        {

            _teamsList = new List<TeamData>(GameGmanager.globalTeamsController.teamsList);

            _teamsList.Sort((a, b) => b.Statistics.CurrentChampionshipPointsInt.CompareTo(a.Statistics.CurrentChampionshipPointsInt));

            _endOfSeasonController.UpdateWorldChampionTeamView(_teamsList[0]);

            // The rank is the index plus one. If the player team sorts third (index 2),
            // _userTeamRank becomes 3.
            for (int i = 0; i < _teamsList.Count; i++)
            {
                if (_teamsList[i].isPlayerTeam)
                {
                    _userTeamRank = i + 1;
                    break;
                }
            }

            _endOfSeasonController.UpdateUserTeamView(_userTeamRank);
        }

        private void UpdateWorldChampionManufacturerView()
        {
            GameObject bikeGO;
            List<BikeData> manufacturersList = new List<BikeData>(GameGmanager.globalTeamsController.manufacturersRidersList);

            manufacturersList.Sort((a, b) => b.Statistics.CurrentChampionshipPointsInt.CompareTo(a.Statistics.CurrentChampionshipPointsInt));

            // BikeID is 1-based like RiderID. BikeID 4 reads ManufacturersArrayList index 3.
            bikeGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[manufacturersList[0].Information.BikeID -1];

            _endOfSeasonController.UpdateWorldChampionManufacturerView(bikeGO.GetComponent<BikeGraphics>().Portrait);
        }
        #endregion update every results on screen method

        #region update sponsor view
        private void checkForSponsorObjective()
        {
            // The objective is met at or above the target rank. With a target of 3, ranks 1 to 3
            // succeed and rank 4 fails.
            if (_userTeamRank <= GlobalManager.Sponsor1ObjectiveTargetInt)
            {
                _endOfSeasonController.UpdateSponsorView();
                _endOfSeasonManagerFSM.SendEvent("ShowObjectiveSuccessSprite");
                
                //si c'est la première fois qu'on réussi l'objectif de sponsor, ajout de la reward
                if (!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.EndOfSeasonSponsorRewardAlreadyGot)
                {
                    _endOfSeasonManagerFSM.SendEvent("AddSponsorReward");  
                }
            }
            else
            {
                _endOfSeasonManagerFSM.SendEvent("ShowObjectiveFailedSprite");
            }
        }

        #endregion update sponsor view

        #region public methods

        public void UpdateSeasonResultsViews()
        {
            UpdateWorldChampionRiderView();

            UpdateWorldChampionAndUserTeamView();

            UpdateWorldChampionManufacturerView();
        }

        /// <summary>
        /// Returns the rank cached by the last UpdateSeasonResultsViews call. Before any such call
        /// the rank is 0, so this returns false.
        /// </summary>
        public bool CheckIfUserTeamIsWorldChampion()
        {
            return _userTeamRank == 1;
        }

        public void UpdateSponsorView()
        {
            // This has to run before the flag is set below, because it sends AddSponsorReward only
            // while EndOfSeasonSponsorRewardAlreadyGot is still false.
            checkForSponsorObjective();

            // The flag is set whether or not the objective was met. After the first call,
            // AddSponsorReward is never sent again.
            if (!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.EndOfSeasonSponsorRewardAlreadyGot)
            {
                MainSceneGlobalSmanager.playerTeamData.SeasonProgression.EndOfSeasonSponsorRewardAlreadyGot = true;
                MainSceneGlobalSmanager.SaveManagementFSM.SendEvent("SavePrizeResults");
            }

            _endOfSeasonController.UpdateNextSeasonView();
        }

        public void ResetRidersAndTeamChampionshipPoints()
        {
            GameObject riderGO;
            // For player-team riders, the in-memory rider and team points are zeroed and the
            // rider's save entry is reset. For other riders, both the rider and team save entries
            // are reset, each indexed by its 1-based ID minus one.
            foreach (RiderData item in GameGmanager.globalTeamsController.teamsRidersList)
            {
                if (item.team.isPlayerTeam)
                {
                    item.Statistics.CurrentChampionshipPointsInt = 0;
                    MainSceneGlobalSmanager.saveDatasManager.ChangeChampionshipPoints(false, 0, item.Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                    item.team.Statistics.CurrentChampionshipPointsInt = 0;
                }
                else
                {
                    MainSceneGlobalSmanager.saveDatasManager.ChangeChampionshipPoints(false, 0, item.Information.RiderID - 1, SaveDatasManager.TypeOfObject.Rider);
                    MainSceneGlobalSmanager.saveDatasManager.ChangeChampionshipPoints(false, 0, item.team.Information.TeamID - 1, SaveDatasManager.TypeOfObject.Team);
                }
            }

            // The player's riders are also zeroed through playerTeamData, but only for slots that
            // have a hired rider.
            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1Hired)
            {
                MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Rider1.Statistics.CurrentChampionshipPointsInt = 0;
            }
            if (MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
            {
                MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2.Statistics.CurrentChampionshipPointsInt = 0;
            }
            MainSceneGlobalSmanager.playerTeamData.PlayerTeamStatistics.CurrentChampionshipPointsInt = 0;

            // Every save-list rider who is not hired in another team and still holds points is
            // reset here. This loop uses the list index i directly rather than an ID.
            for (int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.RidersArrayList.Count; i++)
            {
                riderGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.RidersArrayList[i];
                if (!riderGO.GetComponent<RiderData>().ContractStatus.HiredInOtherTeam && riderGO.GetComponent<RiderData>().Statistics.CurrentChampionshipPointsInt > 0)
                {
                    MainSceneGlobalSmanager.saveDatasManager.ChangeChampionshipPoints(false, 0, i, SaveDatasManager.TypeOfObject.Rider);
                }
            }
            //on resette les constructeurs
            for (int i = 0; i < MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList.Count; i++)
            {
                // Every manufacturer entry is reset, whatever its current points.
                MainSceneGlobalSmanager.saveDatasManager.ChangeChampionshipPoints(false, 0, i, SaveDatasManager.TypeOfObject.Manufacturer);
            }
        }

        public void resetSeasonFailures()
        {
            // Zeroes the engine, part and tire failure counters for both player rider slots.
            // Championship points are handled separately by ResetRidersAndTeamChampionshipPoints.
            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1NumberOfEngineFailure = 0;
            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1NumberOfPartFailure = 0;
            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1NumberOfFlatTire = 0;
            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2NumberOfEngineFailure = 0;
            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2NumberOfPartFailure = 0;
            MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2NumberOfFlatTire = 0;
        }
        #endregion public methods

        #endregion class methods
    }
}
