/*
 * Chooses the starting weather for each upcoming race, decides which mechanical race events the
 * player's riders may suffer, and shows the current track's abrasivity as a localized label. Start
 * shuffles the race numbers 1 to twice TotalRoundsInt once, and setWeatherForCurrentRaceAndSeason
 * takes the first entries of that shuffled list as the season's wet-start races, so it has to run
 * after Start. Choices are written into PlayMaker global variables and into the player team's
 * SeasonProgression, whose flags make each draw happen once per season or once per race. A freshly
 * drawn forecast is followed by a save FSM event so that it persists.
 */
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using HutongGames.PlayMaker;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    /// <summary>
    /// RaceSetupManager is used to manage the setup of the different parameter linked to a race. 
    /// Parameters involving random are setting at a fixed interval in order to plan the next race and get lower or
    /// higher level of difficulty.
    /// </summary>
    public class RaceSetupManager : MonoBehaviour
    {
        //VARIABLES/*{{{*/
        private static RaceSetupManager _INSTANCE;//Instance of this manager

        //Weather Sprites/*{{{*/
        [Header("Weather Sprites")]
        [SerializeField]
        Sprite _sunSprite;
        [SerializeField]
        Sprite _cloudSprite;
        [SerializeField]
        Sprite _rainSprite;
        [SerializeField]
        Sprite _stormSprite;
        [Space(5)]
        [SerializeField]
        Image _weatherForecast;/*}}}*/

        //Track Abrasivity/*{{{*/
        [SerializeField]
        TextMeshProUGUI _trackAbrasivityText;/*}}}*/

        //Weather forecast
        List<int> _numberOfRacesInSeason = new List<int>();
        //!VARIABLES/*}}}*/

        //PROPERTIES/*{{{*/
        public static RaceSetupManager INSTANCE { get { return _INSTANCE; } }//Instance of this manager
        //!PROPERTIES/*}}}*/

        //INITIALIZATION METHODS /*{{{*/
        void Awake ()
        {
            // Keeps the first instance as INSTANCE; a later instance does not throw, but INSTANCE
            // keeps pointing at the first one.
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
            }
        }

        void Start()
        {
            // Builds the candidate race numbers 1 through TotalRoundsInt * 2, so TotalRoundsInt 5
            // gives the numbers 1 to 10.
            for(int i = 1; i <= (GlobalManager.TotalRoundsInt * 2); i ++)
            {
                _numberOfRacesInSeason.Add(i);
            }
            // System.Random is written out in full because the bare name Random in this file
            // resolves to UnityEngine.Random.
            System.Random randValue = new System.Random();
            // Ordering by a fresh random key for each element shuffles the list, and the order
            // then stays fixed after Start, apart from the removal of race 1 further down, so
            // every season draw reads the same sequence.
            _numberOfRacesInSeason = _numberOfRacesInSeason.OrderBy(x=> randValue.Next()).ToList();

        }

        //!INITIALIZATION/*}}}*/

        //WEATHER RACE MANAGEMENT METHOD/*{{{*/
        public void setWeatherForCurrentRaceAndSeason()
        {
            //If it's the first time we enter this function in the current season we create the array which provide
            //the race numbers of this season with wet weather at the start. We use GameGmanager which is in the game scene
            //to have all the setup variable (min and max number for example).
            if(!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForCurrentSeasonSet)
            {
                // The int overload of Random.Range excludes its upper bound, hence the + 1. With
                // Min 2 and Max 4 the count is 2, 3 or 4.
                int numberOfRacesWithWetStartWeather = Random.Range(GameGmanager.raceController.MinNumberOfRacesWithWetStartWeather,
                                                                    GameGmanager.raceController.MaxNumberOfRacesWithWetStartWeather + 1);

                // The array is sized to the drawn count, so that count must not exceed the entries
                // left in the shuffled list, or the indexed copy below throws.
                MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceNumberWithWetStartWeather = new int[numberOfRacesWithWetStartWeather];
                // Before the race tutorial is done, race 1 is taken out of the candidates so it
                // can never land in the wet-start array. Remove simply returns false if 1 is
                // already gone.
                if(!GlobalManager.RaceTutorialDoneBool)
                {
                    //Remove race 1 from the list as it will always be clear weather
                    _numberOfRacesInSeason.Remove(1);
                }

                // Copies the first N shuffled numbers. The shuffle holds no duplicates, so the
                // wet-start races are N distinct race numbers. For example, a list starting 7, 3,
                // 9 with N 2 gives the wet races 7 and 3.
                for(int i = 0; i < numberOfRacesWithWetStartWeather; i++)
                {
                    MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceNumberWithWetStartWeather[i] = _numberOfRacesInSeason[i];
                }

                // With this flag set, later calls in the same season reuse the stored array
                // instead of drawing a new one.
                MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForCurrentSeasonSet = true;
            }

            //If it's the first time we enter the function for the upcoming race we set the weather and we set the sprite.
            if(!MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRaceSet)
            {
                //If the current race number is an element of the RaceNumberWithWetWeather array the upcoming race
                //will have wet weather. If the current race is not in the RaceNumberWithWetWeather then the upcoming
                //race will have dry weather.
                bool isRaceWithWetStartWeather = false;
                // Weather is encoded as 0 Clear, 1 Cloudy, 2 Rainy and 3 Storm, matching the
                // switch below. Every branch assigns a value before it is used.
                int weatherForNextRace;

                // The tutorial's first race always gets a dry start (0 or 1) and skips the
                // wet-array lookup entirely.
                if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentRace == 1 && !GlobalManager.RaceTutorialDoneBool)
                {
                    weatherForNextRace = Random.Range(0, 2);
                }
                else
                {
                    // Linear search of the wet-start race numbers for the current race, stopping
                    // at the first match.
                    foreach(int elem in MainSceneGlobalSmanager.playerTeamData.SeasonProgression.RaceNumberWithWetStartWeather)
                    {
                        if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentRace == elem)
                        {
                            isRaceWithWetStartWeather = true;
                            break;
                        }
                    }
                    // Dry races draw 0 or 1 and wet races draw 2 or 3, because the int
                    // Random.Range upper bound is exclusive.
                    if(!isRaceWithWetStartWeather)
                    {
                        weatherForNextRace = Random.Range(0, 2);
                    }
                    else
                    {
                        weatherForNextRace = Random.Range(2, 4);
                    }
                }

                // Publishes the drawn code to the PlayMaker global StartWeatherForNextRace before
                // the sprite and the stored enum are set from that same code.
                FsmVariables.GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value = weatherForNextRace;

                switch(weatherForNextRace)
                {
                    case 0:
                        _weatherForecast.sprite = _sunSprite;
                        MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace = RaceManager.WeatherState.Clear;
                        break;
                    case 1:
                        _weatherForecast.sprite = _cloudSprite;
                        MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace = RaceManager.WeatherState.Cloudy;
                        break;
                    case 2:
                        _weatherForecast.sprite = _rainSprite;
                        MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace = RaceManager.WeatherState.Rainy;
                        break;
                    case 3:
                        _weatherForecast.sprite = _stormSprite;
                        MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace = RaceManager.WeatherState.Storm;
                        break;
                    // Not reached with the ranges drawn above; it falls back to clear weather.
                    default:
                        _weatherForecast.sprite = _sunSprite;
                        MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace = RaceManager.WeatherState.Clear;
                        break;
                }

                // Marks the forecast as chosen, so later calls take the else branch and show the
                // same weather. It then asks the save FSM to persist the new setup.
                MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRaceSet = true;
                MainSceneGlobalSmanager.SaveManagementFSM.SendEvent("SaveNextRaceSetup");
            }
            else
            {
                // Rebuilds the PlayMaker global and the sprite from the stored enum, using the
                // same 0 to 3 codes as the branch above. While the flag stays true, repeated calls
                // therefore show the already chosen forecast without drawing again.
                switch(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.WeatherForNextRace)
                {
                    case RaceManager.WeatherState.Clear:
                        FsmVariables.GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value = 0;
                        _weatherForecast.sprite = _sunSprite;
                        break;
                    case RaceManager.WeatherState.Cloudy:
                        FsmVariables.GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value = 1;
                        _weatherForecast.sprite = _cloudSprite;
                        break;
                    case RaceManager.WeatherState.Rainy:
                        FsmVariables.GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value = 2;
                        _weatherForecast.sprite = _rainSprite;
                        break;
                    case RaceManager.WeatherState.Storm:
                        FsmVariables.GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value = 3;
                        _weatherForecast.sprite = _stormSprite;
                        break;
                    default:
                        FsmVariables.GlobalVariables.GetFsmInt("StartWeatherForNextRace").Value = 0;
                        _weatherForecast.sprite = _sunSprite;
                        break;
                }
            }
        }
        //!WEATHER RACE MANAGEMENT METHOD/*}}}*/

        //RACE EVENT RACE MANAGEMENT METHODS/*{{{*/
        public void setRaceEventsPossibleForCurrentRace()
        {
            // On the first race before the tutorial is done, rider 1 can have no engine failure,
            // no part failure and no flat tire.
            if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentRace == 1 && !GlobalManager.RaceTutorialDoneBool)
            {
                FsmVariables.GlobalVariables.GetFsmBool("Rider1EngineFailurePossible").Value = false;
                FsmVariables.GlobalVariables.GetFsmBool("Rider1PartFailurePossible").Value = false;
                FsmVariables.GlobalVariables.GetFsmBool("Rider1FlatTirePossible").Value = false;
            }
            else
            {
                // Each event stays possible only while this season's count is below its maximum.
                // With MaximumNumberOfEngineFailure 2, counts 0 and 1 allow it and a count of 2
                // forbids it.
                if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1NumberOfEngineFailure < GameGmanager.raceController.MaximumNumberOfEngineFailure)
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider1EngineFailurePossible").Value = true;
                }
                else
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider1EngineFailurePossible").Value = false;
                }

                if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1NumberOfPartFailure < GameGmanager.raceController.MaximumNumberOfPartFailure)
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider1PartFailurePossible").Value = true;
                }
                else
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider1PartFailurePossible").Value = false;
                }

                if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1NumberOfFlatTire < GameGmanager.raceController.MaximumNumberOfFlatTire)
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider1FlatTirePossible").Value = true;
                }
                else
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider1FlatTirePossible").Value = false;
                }
            }

            // The rider 2 flags are written only when a second rider is hired; otherwise these
            // globals keep whatever values they already held.
            if(MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Rider2Hired)
            {
                if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.CurrentRace == 1 && !GlobalManager.RaceTutorialDoneBool)
                {
                    FsmVariables.GlobalVariables.GetFsmBool("Rider2EngineFailurePossible").Value = false;
                    FsmVariables.GlobalVariables.GetFsmBool("Rider2PartFailurePossible").Value = false;
                    FsmVariables.GlobalVariables.GetFsmBool("Rider2FlatTirePossible").Value = false;
                }
                else
                {
                    if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2NumberOfEngineFailure < GameGmanager.raceController.MaximumNumberOfEngineFailure)
                    {
                        FsmVariables.GlobalVariables.GetFsmBool("Rider2EngineFailurePossible").Value = true;
                    }
                    else
                    {
                        FsmVariables.GlobalVariables.GetFsmBool("Rider2EngineFailurePossible").Value = false;
                    }

                    if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2NumberOfPartFailure < GameGmanager.raceController.MaximumNumberOfPartFailure)
                    {
                        FsmVariables.GlobalVariables.GetFsmBool("Rider2PartFailurePossible").Value = true;
                    }
                    else
                    {
                        FsmVariables.GlobalVariables.GetFsmBool("Rider2PartFailurePossible").Value = false;
                    }

                    if(MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2NumberOfFlatTire < GameGmanager.raceController.MaximumNumberOfFlatTire)
                    {
                        FsmVariables.GlobalVariables.GetFsmBool("Rider2FlatTirePossible").Value = true;
                    }
                    else
                    {
                        FsmVariables.GlobalVariables.GetFsmBool("Rider2FlatTirePossible").Value = false;
                    }
                }
            }
        }
        //!RACE EVENT RACE MANAGEMENT METHODS/*}}}*/

        //TRACK ABRASIVITY METHODS/*{{{*/
        /// <summary>
        /// Method allowing to set the track abrasivity information in the info panel of the Home scene.
        /// </summary>
        public void SetCurrentTrackAbrasivityInfo()
        {
            // Thresholds are stored as percentages and abrasivity as a fraction, hence the
            // division by 100. Checks run from high to low with strict comparisons, so with Medium
            // 60 and Low 30, 0.7 is High, 0.45 is Medium and exactly 0.3 is Low.
            if(GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.MediumAbrasivityPercentage / 100.0f)
            {
                _trackAbrasivityText.text = LocalizationManager.GetTranslation("High");
            }
            else if(GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GameGmanager.raceController.LowAbrasivityPercentage / 100.0f)
            {
                _trackAbrasivityText.text = LocalizationManager.GetTranslation("Medium_Abrasivity");
            }
            else
            {
                _trackAbrasivityText.text = LocalizationManager.GetTranslation("Low");
            }
        }
        //!TRACK ABRASIVITY METHODS/*}}}*/
    }
}
