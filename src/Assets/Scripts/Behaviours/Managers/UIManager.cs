/*
 * Drives the race screen. The first instance registers itself in a static field during Awake, and
 * most other members are static wrappers that read or write through it, so race systems can update
 * the display without holding a reference. Start wires the sub-controllers, the attitude and
 * power-up buttons, and the debug bike dropdown. Update refreshes the crash-risk readouts and
 * standings on each unpaused frame. Flags, commentaries, pit-stop panels and the loading screen
 * are switched by sending named events to two PlayMaker state machines. For each rider, chained
 * coroutines run a power-up's use phase and then its cooldown, sharing flags that keep the two
 * power-ups mutually exclusive.
 */
using DG.Tweening;
using DoozyUI;
using I2.Loc;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.UIControllers;
using TaldeNix.GALMELIA.Controllers;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    /// <summary>
    /// Scene singleton. Awake keeps the first instance in _INSTANCE and throws for any later one.
    /// The static properties and methods below reach their data through that field, so none of them
    /// can be used before Awake has run.
    /// </summary>
    [SerializeField]
    public class UIManager : MonoBehaviour
    {
        #region Serialized Fields

        /// <summary>
        /// _raceUIFSM receives every show or hide event from the FSM Calls region: crash and
        /// engine-failure backgrounds, rider bodies, pit-stop panels, flags, commentaries and the
        /// loading screen. SendEvent matches by string, so each event name used below must exist
        /// exactly as written in that state machine, or nothing happens on screen.
        /// </summary>
        [Header("FSM")]
        [SerializeField] private PlayMakerFSM _raceUIFSM;
        /// <summary>
        /// Receives only the tutorial events: InitRaceTuto, InitRainTuto, and InitRaceEventTuto
        /// after a real-time delay.
        /// </summary>
        [SerializeField] private PlayMakerFSM _raceTutorialFSM;

        [Space(10f)]
        [Header("Track infos")]
        [SerializeField] private TextMeshProUGUI _currentRound;
        [SerializeField] private TextMeshProUGUI _trackName;
        [SerializeField] private Image _trackFlag;
        [SerializeField] private TextMeshProUGUI _raceNumber;

        /// <summary>
        /// Debug readouts. Each is written by one of the static update*View methods, and those read
        /// _motoChosen, the bike picked in the dropdown below. They therefore describe the chosen
        /// bike, which need not be a player bike.
        /// </summary>
        [Header("Debug Menu UI")]
        [SerializeField] private TextMeshProUGUI _timeRace;
        /// <summary>
        /// Legacy UI dropdown. Its option index is used directly as an index into the sorted _motos
        /// array built by setSelectedMotoDropdownOptions, and chooseMoto relies on that pairing.
        /// </summary>
        [SerializeField] private Dropdown _motoSelector;
        [SerializeField] private TextMeshProUGUI _debugPastTimeLap;
        [SerializeField] private TextMeshProUGUI _currentTimeLap;
        /// <summary>
        /// updateSectionsTimeView indexes both section arrays from 0 to
        /// RaceManager.SectionTimeWanted - 1, so each needs at least that many entries. A shorter
        /// array throws IndexOutOfRangeException.
        /// </summary>
        [SerializeField] private TextMeshProUGUI[] _pastTimeSection;
        [SerializeField] private TextMeshProUGUI[] _curentTimeSections;
        [SerializeField] private TextMeshProUGUI _tireChoice;
        [SerializeField] private TextMeshProUGUI _currentDistance;
        [SerializeField] private TextMeshProUGUI _currentTireStat;
        [SerializeField] private TextMeshProUGUI _wheelLifetime;
        [SerializeField] private TextMeshProUGUI _debugCurrentSpeed;
        [SerializeField] private TextMeshProUGUI _currentCornerEntry;
        [SerializeField] private TextMeshProUGUI _currentCornerExit;
        [SerializeField] private TextMeshProUGUI _currentTopSpeed;
        [SerializeField] private TextMeshProUGUI _currentAttitude;

        [Space(10f)]
        [Header("Player UI")]
        [Tooltip("Texte pour afficher le nombre de laps")]
        [SerializeField] private TextMeshProUGUI _lapsTxt;

        [Space(5f)]
        [Header("Rider1")]
        [SerializeField] private TextMeshProUGUI _rider1PastTimeLap;
        [SerializeField] private TextMeshProUGUI _rider1CurrentSpeed;
        [SerializeField] private TextMeshProUGUI _rider1Name;
        [SerializeField] private Image _rider1Portrait;
        [SerializeField] private Image _rider1Flag;

        /// <summary>
        /// Exposed read-only through the static Rider1*Button properties. In this class only the
        /// portrait button's interactable state is changed, by DisableRiderPortraitButton.
        /// </summary>
        [SerializeField] private Button _rider1PortraitButton;
        [SerializeField] private Button _rider1DashboardButton;
        [SerializeField] private Button _rider1PitBoardButton;

        /// <summary>
        /// Toggled three ways. EnableRiderPitStopButton and DisableRiderPitStopButton force the
        /// state; CheckForRider1PitStopButton derives it from the bike's tire-change and
        /// part-failure flags.
        /// </summary>
        [SerializeField] private Button _rider1PitStopButton;

        [Space(5f)]
        [Header("Rider2")]
        [SerializeField] private GameObject _rider2RootGO;
        [SerializeField] private TextMeshProUGUI _rider2PastTimeLap;
        [SerializeField] private TextMeshProUGUI _rider2CurrentSpeed;
        [SerializeField] private TextMeshProUGUI _rider2Name;
        [SerializeField] private Image _rider2Portrait;
        [SerializeField] private Image _rider2Flag;

        [SerializeField] private Button _rider2PortraitButton;
        [SerializeField] private Button _rider2DashboardButton;
        [SerializeField] private Button _rider2PitBoardButton;

        [SerializeField] private Button _rider2PitStopButton;

        /// <summary>
        /// Each power-up has a button, a header filler under its own root object, and a pit board
        /// filler. The header and pit board fillers always receive the same fillAmount and colour,
        /// so both views stay in step. The button and the header root are the two transforms
        /// punched when the power-up becomes usable again.
        /// </summary>
        [Space(10f)]
        [Header("Power Ups")]
        [Space(2f)]
        [Header("Rider 1")]
        [SerializeField] private Button _rider1GoGoGoButton;
        [SerializeField] private GameObject _rider1HeaderGoGoGoFillerRoot;
        [SerializeField] private Image _rider1HeaderGoGoGoFiller;
        [SerializeField] private Image _rider1PitBoardGoGoGoFiller;

        [SerializeField] private Button _rider1TireConservationButton;
        [SerializeField] private GameObject _rider1HeaderTireConservationFillerRoot;
        [SerializeField] private Image _rider1HeaderTireConservationFiller;
        [SerializeField] private Image _rider1PitBoardTireConservationFiller;

        [Space(5f)]
        [Header("Rider 2")]
        [SerializeField] private Button _rider2GoGoGoButton;
        [SerializeField] private GameObject _rider2HeaderGoGoGoFillerRoot;
        [SerializeField] private Image _rider2HeaderGoGoGoFiller;
        [SerializeField] private Image _rider2PitBoardGoGoGoFiller;

        [SerializeField] private Button _rider2TireConservationButton;
        [SerializeField] private GameObject _rider2HeaderTireConservationFillerRoot;
        [SerializeField] private Image _rider2HeaderTireConservationFiller;
        [SerializeField] private Image _rider2PitBoardTireConservationFiller;

        [Space(5f)]
        [Header("Power ups fillers Colors")]
        [SerializeField] private Color _gogogoActivationColor;
        [SerializeField] private Color _gogogoRechargeColor;
        [Space(2f)]
        [SerializeField] private Color _tireConservationActivationColor;
        [SerializeField] private Color _tireConservationRechargeColor;

        /// <summary>
        /// MuteClickPowerUpSound is the only member here that touches the click sound; it sets the
        /// volume to zero.
        /// </summary>
        [Space(5f)]
        [Header("Power ups bump settings")]
        [SerializeField]
        [Tooltip("Click Power Up Sound")]
        private AudioSource _clickPowerUpSound;

        /// <summary>
        /// Played each time a recharge coroutine re-enables a power-up button.
        /// MutePowerUpReadySound sets its volume to 0 rather than stopping it, so later Play calls
        /// still run but are silent.
        /// </summary>
        [SerializeField]
        [Tooltip("Power Up Ready Sound")]
        private AudioSource _powerUpReadySound;

        /// <summary>
        /// These four values are passed unchanged to DOTween's DOPunchScale. For example, a
        /// strength of (0.2, 0.2, 0) with duration 0.3 briefly pushes the scale 0.2 above its
        /// current value, oscillating vibrato times with the given elasticity, then returns to the
        /// start scale.
        /// </summary>
        [SerializeField]
        [Tooltip("Force du punch qui sera ajouté à la scale courante de l'objet en question")]
        private Vector3 _punchStrenght;

        [SerializeField]
        [Tooltip("Durée du punch")]
        private float _punchDuration;

        [SerializeField]
        [Tooltip("Vibration du punch")]
        private int _punchVibrato;

        [SerializeField]
        [Tooltip("Elasticité du punch (valeur comprise entre 0 et 1). Represente l'oscilation, si 0 le punch oscillera entre la punch scale et la start scale, si 1 le punch oscillera entre la punch scale et sa scale opposée")]
        private float _punchElasticity;

        [Space(10f)]
        [SerializeField] private updateDelays _updateDelays;
        [Space(10f)]
        [SerializeField] private attitudeButtons _attitudeBtns;

        /// <summary>
        /// UIManager drives these sub-controllers' lifecycle itself. The standings controller gets
        /// Awake(this) from Awake, then Start from Start, then Update from each unpaused Update.
        /// Race speed gets Start(this), pit stop and commentary get Start, and the debug controller
        /// gets init. The weather, bike and bike-status controllers get no lifecycle call here.
        /// </summary>
        [Space(10f)]
        [Tooltip("Standings UI"), SerializeField]
        private StandingsController _standingsController;

        [Space(10f)]
        [Tooltip("Race Speed UI"), SerializeField]
        private RaceSpeedController _raceSpeedController;

        [Space(10f)]
        [Tooltip("Rider UI"), SerializeField]
        private BikeUIController _bikeUIController;

        [Space(10f)]
        [Tooltip("Bouton debug"), SerializeField]
        private DebugUIController _debugUIController;

        [Space(10f)]
        [Tooltip("Pit Stop UI"), SerializeField]
        private PitStopUIController _pitStopUIController;

        [Space(10f)]
        [Tooltip("Weather UI"), SerializeField]
        private WeatherUIController _weatherUIController;

        [Space(10f)]
        [Tooltip("Commentary UI"), SerializeField]
        private CommentaryUIController _commentaryUIController;

        [Space(10f)]
        [Tooltip("Bike Status UI"), SerializeField]
        private BikeStatusUIController _bikeStatusUIController;

        #endregion

        #region Declaration des Var

        /// <summary>
        /// Singleton instance
        /// </summary>
        private static UIManager _INSTANCE;

        /// <summary>
        /// PackageBehaviour de la moto du joueur
        /// </summary>
        private PackageBehaviour _motoChosen;

        /// <summary>
        /// Liste des motos courrantes
        /// </summary>
        private PackageBehaviour[] _motos;

        /// <summary>
        /// Pour savoir si il faut afficher le drapeau à damiers
        /// </summary>
        private bool _checkeredFlagDisplayed;
        #endregion

        /// <summary>
        /// Couleurs
        /// </summary>
        [Space(10f)]
        [Header("Couleurs")]

        /// <summary>
        /// Couleur normalement utiliser pour définir un bouton appuyé
        /// </summary>
        [Tooltip("Couleur normalement utiliser pour définir un bouton appuyé"), SerializeField]
        private Color _pressedColor = Color.grey;

        /// <summary>
        /// Si le joueur utilisé actuellement GoGoGo
        /// </summary>
        private bool _rider1GoGoGoIsActive;

        /// <summary>
        /// Si le joueur utilisé actuellement Conservation des pneus
        /// </summary>
        private bool _rider1TireConservationIsActive;

        /// <summary>
        /// Si le joueur à utilisé une fois le tire conservation
        /// </summary>
        private bool _rider1TireConservationActivated;

        /// <summary>
        /// Si le joueur utilisé actuellement GoGoGo
        /// </summary>
        private bool _rider2GoGoGoIsActive;

        /// <summary>
        /// Si le joueur utilisé actuellement Conservation des pneus
        /// </summary>
        private bool _rider2TireConservationIsActive;

        /// <summary>
        /// Si le joueur à utilisé une fois le tire conservation
        /// </summary>
        private bool _rider2TireConservationActivated;

        /// <summary>
        /// Keyed by Button. It starts empty, and nothing in this class adds entries; other code
        /// reaches it through the static normalButtonColors property.
        /// </summary>
        private Dictionary<Button, Color> _normalButtonColors = new Dictionary<Button, Color>();

        #region Getter / Setter

        /// <summary>
        /// Every property in this region dereferences _INSTANCE, so reading one before Awake throws
        /// NullReferenceException. motoChosen also stays null until Start has run
        /// setSelectedMotoDropdownOptions.
        /// </summary>
        public static PackageBehaviour motoChosen => _INSTANCE._motoChosen;

        /// <summary>
        /// The setter replaces the whole serialized array reference, not individual entries.
        /// updateSectionsTimeView reads whatever array is current.
        /// </summary>
        public static TextMeshProUGUI[] currentTimeSections { get => _INSTANCE._curentTimeSections; set => _INSTANCE._curentTimeSections = value; }

        public static TextMeshProUGUI[] pastTimeSection => _INSTANCE._pastTimeSection;

        public static updateDelays UpdateDelays => _INSTANCE._updateDelays;

        public static attitudeButtons attitudeBtns => _INSTANCE._attitudeBtns;

        public static StandingsController standingsController => _INSTANCE._standingsController;

        public static RaceSpeedController raceSpeedController => _INSTANCE._raceSpeedController;

        public static Color pressedBtnColor => _INSTANCE._pressedColor;

        public static Dictionary<Button, Color> normalButtonColors => _INSTANCE._normalButtonColors;

        public static BikeUIController bikeUIController => _INSTANCE._bikeUIController;

        public static WeatherUIController weatherUIController => _INSTANCE._weatherUIController;

        public static CommentaryUIController commentaryUIController => _INSTANCE._commentaryUIController;

        public static Button Rider1PortraitButton => _INSTANCE._rider1PortraitButton;

        public static Button Rider1DashboardButton => _INSTANCE._rider1DashboardButton;

        public static Button Rider1PitBoardButton => _INSTANCE._rider1PitBoardButton;

        public static Button Rider2PortraitButton => _INSTANCE._rider2PortraitButton;

        public static Button Rider2PitBoardButton => _INSTANCE._rider2PitBoardButton;

        public static Button Rider2DashboardButton => _INSTANCE._rider2DashboardButton;

        /// <summary>
        /// PauseButton and SpeedButton are forwarded from the race speed controller, not serialized
        /// here.
        /// </summary>
        public static Button PauseButton => _INSTANCE._raceSpeedController.PauseBtn;

        public static Button SpeedButton => _INSTANCE._raceSpeedController.SpeedBtn;

        /// <summary>
        /// Both checkmarks come from the pit stop controller, so their lifetime follows that
        /// controller's fields.
        /// </summary>
        public static UIElement PitStopPlayer1IconCheckMark => _INSTANCE._pitStopUIController.PitStopPlayer1IconCheckMark;

        public static UIElement PitStopPlayer2IconCheckMark => _INSTANCE._pitStopUIController.PitStopPlayer2IconCheckMark;

        /// <summary>
        /// Only ShowCheckeredFlag writes the backing field, so once set it stays true for this
        /// instance, even after HideCheckeredFlag.
        /// </summary>
        public static bool CheckeredFlagDisplayed => _INSTANCE._checkeredFlagDisplayed;

        #endregion

        #region Setup
        /// <summary>
        /// Awake runs before any Start, so the static field is set before other objects' Start
        /// methods call into this class. A second UIManager throws here, and the first one stays
        /// registered.
        /// </summary>
        private void Awake()
        {
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
                // The standings controller receives this instance in Awake, ahead of its Start
                // call in Start.
                _standingsController.Awake(this);
            }
            else
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
        }

        /// <summary>
        /// Order matters. The sub-controllers start first. setSelectedMotoDropdownOptions must come
        /// before updateTireChoiceView, because the latter reads _motoChosen, which is null until
        /// the dropdown is filled.
        /// </summary>
        private void Start()
        {
            _standingsController.Start();
            _raceSpeedController.Start(this);
            _pitStopUIController.Start();
            _commentaryUIController.Start();

            // initRider1 throws if any of rider 1's five attitude buttons is unassigned. That
            // exception aborts the rest of Start, leaving the dropdown, debug menu and filler
            // colours uninitialised.
            _attitudeBtns.initRider1();

            // Each lambda captures a constant rider number. Rider 2's equivalents are added in
            // checkForRider2UIEnable, and only when that rider exists.
            _rider1GoGoGoButton.onClick.AddListener(() => { clickGoGoGoButton(1); });
            _rider1TireConservationButton.onClick.AddListener(() => { clickTireConservationButton(1); });

            checkForRider2UIEnable();
            // The listener ignores the value passed by the event and re-reads _motoSelector.value,
            // which is the same index at that point.
            _motoSelector.onValueChanged.AddListener(delegate { chooseMoto(_motoSelector.value); });
            setSelectedMotoDropdownOptions();
            updateTireChoiceView();
            // Track texts need GlobalManager's current track and round, so they are filled only
            // outside debug mode.
            if (!GameGmanager.DebugMode)
                setCurrentTrackInfos();
            _debugUIController.init();

            // Both power-ups start in the usable state. Each activation coroutine later switches
            // the other power-up's fillers to its recharge colour.
            _rider1HeaderGoGoGoFiller.color = _gogogoActivationColor;
            _rider1PitBoardGoGoGoFiller.color = _gogogoActivationColor;
            _rider2HeaderGoGoGoFiller.color = _gogogoActivationColor;
            _rider2PitBoardGoGoGoFiller.color = _gogogoActivationColor;

            _rider1HeaderTireConservationFiller.color = _tireConservationActivationColor;
            _rider1PitBoardTireConservationFiller.color = _tireConservationActivationColor;
            _rider2HeaderTireConservationFiller.color = _tireConservationActivationColor;
            _rider2PitBoardTireConservationFiller.color = _tireConservationActivationColor;
        }
        /// <summary>
        /// While RaceManager.paused is set, crash-risk texts and standings are not refreshed and
        /// keep their last values. A crashed bike or one with a dead engine also stops its own
        /// crash-risk refresh.
        /// </summary>
        private void Update()
        {
            if (RaceManager.paused)
                return;

            if (!PlayerManager.getPlayerMoto1().inCrash && !PlayerManager.getPlayerMoto1().EngineDead)
                attitudeBtns.updateCrashRiskViews(1);

            // The existence check runs first, so getPlayerMoto2 is dereferenced only when a second
            // player rider exists.
            if (PlayerManager.checkIfPlayerRider2Exist() && !PlayerManager.getPlayerMoto2().inCrash && !PlayerManager.getPlayerMoto2().EngineDead)
                attitudeBtns.updateCrashRiskViews(2);

            _standingsController.Update();
        }
        #endregion

        #region UI Debug
        /// <summary>
        /// Met à jour la liste des motos dans l'UI
        /// </summary>
        private void setSelectedMotoDropdownOptions()
        {
            // Clone gives a new array holding the same bike objects, so the in-place sort below
            // reorders only this copy and leaves BikesManager.motos as it was.
            _motos = (PackageBehaviour[])BikesManager.motos.Clone();

            // Sorts by object name with culture-aware string comparison, character by character.
            // For example, "Moto10" sorts before "Moto2" because '1' precedes '2'.
            Array.Sort(_motos, delegate (PackageBehaviour x, PackageBehaviour y) { return x.name.CompareTo(y.name); });


            List<string> motoNames = new List<string>();
            foreach (PackageBehaviour pk in _motos)
            {
                motoNames.Add(pk.name);
            }
            // AddOptions appends in the sorted order, so dropdown index i names _motos[i] only
            // when the dropdown has no authored options. The current value, normally 0, then
            // selects the first sorted bike.
            _motoSelector.AddOptions(motoNames);
            _motoChosen = _motos[_motoSelector.value];
        }

        /// <summary>
        /// Permet de mettre à jour les views d'affichage des temps au tours
        /// </summary>
        /// <param name="currentLap"></param>
        /// <param name="ifLastUpdated">Est-ce qu'il faut mettre à jour le last lap?</param>
        private void updateLapsTimeView(int currentLap, bool ifLastUpdated)
        {
            // timeOfLap is indexed by lap number. The past-lap branch reads currentLap - 1, so
            // ifLastUpdated must be false when currentLap is 0; chooseMoto keeps that rule.
            _currentTimeLap.text = "Time : " + RaceManager.formatTime(_motoChosen.timeOfLap[currentLap]);
            if (ifLastUpdated)
                _debugPastTimeLap.text = "Time : " + RaceManager.formatTime(_motoChosen.timeOfLap[currentLap - 1]);

        }
        #endregion

        /// <summary>
        /// Desactive l'UI pour le rider2 si il n'y a pas de rider 2
        /// </summary>
        private void checkForRider2UIEnable()
        {
            // Rider 2's attitude buttons and power-up listeners are set up only in this branch.
            // Without a second rider they stay uninitialised, and Update never asks for rider 2's
            // crash risk.
            if (PlayerManager.checkIfPlayerRider2Exist())
            {
                _rider2RootGO.SetActive(true);
                _attitudeBtns.initRider2();
                _rider2GoGoGoButton.onClick.AddListener(() => { clickGoGoGoButton(2); });
                _rider2TireConservationButton.onClick.AddListener(() => { clickTireConservationButton(2); });
            }
            else
                _rider2RootGO.SetActive(false);
        }

        /// <summary>
        /// Set les textes des infos de la grand prix courant
        /// </summary>
        private void setCurrentTrackInfos()
        {
            // The current track object must carry a TrackData component, which is looked up twice.
            // The race label comes from the I2 LocalizationManager term "Race 1" or "Race 2",
            // chosen by GlobalManager.CurrentRaceIsRace1.
            _currentRound.text = GlobalManager.CurrentRoundString;
            _trackName.text = GlobalManager.CurrentTrackGO.GetComponent<TrackData>().EventName;
            _trackFlag.sprite = GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Flag;
            if (GlobalManager.CurrentRaceIsRace1)
                _raceNumber.text = LocalizationManager.GetTranslation("Race 1");
            else
                _raceNumber.text = LocalizationManager.GetTranslation("Race 2");

        }

        #region Setters
        /// <summary>
        /// Permet de configurer le texte pour le nombre de laps effectué dans l'UI
        /// </summary>
        /// <param name="pLaps">Nombre de laps effectué</param>
        public static void setLapsTxt(int pLaps)
        {
            // Counts above the track's lap total are ignored. For example, with 20 laps,
            // setLapsTxt(21) at the finish leaves "20/20" on screen. Zero and negative values pass
            // through unchanged.
            if (pLaps > RaceManager.CurrentTrackNumberOfLaps)
                return;
            _INSTANCE._lapsTxt.text = pLaps + "/" + RaceManager.CurrentTrackNumberOfLaps;
        }


        /// <summary>
        /// Permet de mettre à jour les views d'affichage des temps au sections pour le lap courant
        /// </summary>
        /// <param name="currentLap"></param>
        /// <param name="ifLastUpdated">Est-ce qu'il faut mettre à jour le last lap?</param>
        public static void updateSectionsTimeView(int currentLap, bool ifLastUpdated)
        {
            // Writes one label per wanted section, from the 2D array sectionTime[section, lap].
            // Section index 0 is labelled "i1: ", followed by RaceManager.formatTime of its time.
            // The past-lap row reads lap currentLap - 1, so the same rule as updateLapsTimeView
            // applies when the lap is 0.
            for (int i = 0; i < RaceManager.SectionTimeWanted; i++)
            {
                currentTimeSections[i].text = "i" + (i + 1) + ": " + RaceManager.formatTime(motoChosen.sectionTime[i, currentLap]);
                if (ifLastUpdated)
                    pastTimeSection[i].text = "i" + (i + 1) + ": " + RaceManager.formatTime(motoChosen.sectionTime[i, currentLap - 1]);
            }
        }

        /// <summary>
        /// Met à jour le temp passer sur le current lap
        /// </summary>
        public static void updateCurrentLapTimeView()
        {
            // The chosen bike's lap counter doubles as the index of the lap in progress in
            // timeOfLap.
            PackageBehaviour moto = _INSTANCE._motoChosen;
            _INSTANCE._currentTimeLap.text = "Time : " + RaceManager.formatTime(moto.timeOfLap[moto.laps]);
        }

        /// <summary>
        /// Met à jour le temp passer sur past lap
        /// </summary>
        public static void updateDebugPastLapTimeView()
        {
            // Reads the entry before the current lap, so calling this while moto.laps is 0 indexes
            // -1 and throws.
            PackageBehaviour moto = _INSTANCE._motoChosen;
            _INSTANCE._debugPastTimeLap.text = "Time : " + RaceManager.formatTime(moto.timeOfLap[moto.laps - 1]);
        }

        /// <summary>
        /// Met à jour le temp passer sur past lap
        /// </summary>
        /// <param name="riderNumber"></param>
        public static void updatePastLapTimeView(int riderNumber)
        {
            // Any riderNumber other than 1 is treated as rider 2. As above, the bike must already
            // have completed a lap, since the index is laps - 1.
            if (riderNumber == 1)
            {
                PackageBehaviour moto = PlayerManager.getPlayerMoto1();
                _INSTANCE._rider1PastTimeLap.text = RaceManager.formatTime(moto.timeOfLap[moto.laps - 1]);
            }
            else
            {
                PackageBehaviour moto = PlayerManager.getPlayerMoto2();
                _INSTANCE._rider2PastTimeLap.text = RaceManager.formatTime(moto.timeOfLap[moto.laps - 1]);
            }
        }
        /// <summary>
        /// Met à jour le temp de la course
        /// </summary>
        public static void updateRaceTimeView()
        {
            // timeInRace is read from the chosen bike, not from a race-wide clock.
            PackageBehaviour moto = _INSTANCE._motoChosen;
            _INSTANCE._timeRace.text = "Race Time : " + RaceManager.formatTime(moto.timeInRace);
        }

        /// <summary>
        /// Met à jour le tire en cours
        /// </summary>
        public static void updateTireChoiceView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // The tire type is appended with its default ToString, so the label shows the enum
            // member name.
            _INSTANCE._tireChoice.text = "Tire : " + moto.tireChoice;
        }

        /// <summary>
        /// Update la distance du joueur en cours
        /// </summary>
        public static void updateCurrentDistanceView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // "{0:F3}" keeps three decimals. For example, 1234.5 becomes "Total Distance :
            // 1234.500 m". string.Format uses the current culture, so the decimal separator can be
            // a comma.
            _INSTANCE._currentDistance.text = "Total Distance : " + string.Format("{0:F3}", moto.getTraveledDistance()) + " m";
        }

        /// <summary>
        /// Update les stats du tire
        /// </summary>
        public static void updateCurrentTireStatView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // currentWheelsStat is shown with three decimals and a "%" suffix, without any
            // scaling.
            _INSTANCE._currentTireStat.text = "Tire Bonus : " + string.Format("{0:F3}", moto.myBike.myWheels.currentWheelsStat) + " %";
        }
        /// <summary>
        /// Update la durée de vie du tire
        /// </summary>
        public static void updateWheelLifetimeView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // The display treats tireLifetime as the used fraction and shows the remainder as a
            // percentage. For example, 0.25 gives 100 - 25, shown as "Tire Health : 75.000 %".
            _INSTANCE._wheelLifetime.text = "Tire Health : " + string.Format("{0:F3}", 100f - (moto.myBike.myWheels.tireLifetime * 100f)) + " %";
        }

        /// <summary>
        /// Update la vitesse en cours
        /// </summary>
        public static void updateDebugCurrentSpeedView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // The debug speed uses three decimals. The player speed texts in updateDelays append
            // speedInKMH with its default formatting instead.
            _INSTANCE._debugCurrentSpeed.text = "Speed : " + string.Format("{0:F3}", moto.speedInKMH);
        }

        /// <summary>
        /// update corner entry controller
        /// </summary>
        public static void updateCurrentCornerEntryView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // Corner entry and exit are shown raw with three decimals; no scaling is applied.
            _INSTANCE._currentCornerEntry.text = "Corner entry : " + string.Format("{0:F3}", moto.cornerEntry);
        }

        /// <summary>
        /// update corner exit controller
        /// </summary>
        public static void updateCurrentCornerExitView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            _INSTANCE._currentCornerExit.text = "Corner exit : " + string.Format("{0:F3}", moto.cornerExit);
        }

        /// <summary>
        /// update top speed value text
        /// </summary>
        public static void updateCurrentTopSpeedView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // Shows the chosen bike's topSpeed field, with the same three-decimal formatting as
            // the other debug readouts.
            _INSTANCE._currentTopSpeed.text = "Top speed : " + string.Format("{0:F3}", moto.topSpeed);
        }
        /// <summary>
        /// Update l'attitude courante
        /// </summary>
        public static void updateCurrentAttitudeView()
        {
            PackageBehaviour moto = _INSTANCE._motoChosen;
            // The rider's attitude enum is appended with its default ToString.
            _INSTANCE._currentAttitude.text = "Attitude : " + moto.myRider.attitude;
        }

        /// <summary>
        /// Set les infos du rider 1
        /// </summary>
        /// <param name="rider"></param>
        public static void SetRider1Infos(RiderData rider)
        {
            // RiderID is treated as 1-based, so ID 3 reads index 2 of
            // DebugRaceManager.RidersArrayList. The cast throws InvalidCastException if that entry
            // is not a GameObject. The object needs a CrewGraphics.RiderGraphics component for its
            // portrait and flag.
            GameObject riderObj = (GameObject)DebugRaceManager.RidersArrayList[rider.Information.RiderID - 1];

            _INSTANCE._rider1Name.text = rider.Information.Name;
            _INSTANCE._rider1Portrait.sprite = riderObj.GetComponent<CrewGraphics.RiderGraphics>().Portrait;
            _INSTANCE._rider1Flag.sprite = riderObj.GetComponent<CrewGraphics.RiderGraphics>().Flag;
        }

        /// <summary>
        /// Set les infos du rider 2
        /// </summary>
        /// <param name="rider"></param>
        public static void SetRider2Infos(RiderData rider)
        {
            // Same lookup as SetRider1Infos, writing rider 2's widgets. It does not check whether
            // the rider 2 root is active.
            GameObject riderObj = (GameObject)DebugRaceManager.RidersArrayList[rider.Information.RiderID - 1];

            _INSTANCE._rider2Name.text = rider.Information.Name;
            _INSTANCE._rider2Portrait.sprite = riderObj.GetComponent<CrewGraphics.RiderGraphics>().Portrait;
            _INSTANCE._rider2Flag.sprite = riderObj.GetComponent<CrewGraphics.RiderGraphics>().Flag;
        }
        #endregion

        #region FSM Calls
        /// <summary>
        /// In this region, riderNumber 1 selects rider 1's event name and any other value selects
        /// rider 2's. The state machine decides what each event shows.
        /// </summary>
        public static void DisplayRiderCrashBkg(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._raceUIFSM.SendEvent("ShowRider1CrashBkg");
            else
                _INSTANCE._raceUIFSM.SendEvent("ShowRider2CrashBkg");
        }

        public static void DisplayRiderEngineFailureBkg(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._raceUIFSM.SendEvent("ShowRider1EngineFailureBkg");
            else
                _INSTANCE._raceUIFSM.SendEvent("ShowRider2EngineFailureBkg");
        }

        /// <summary>
        /// A toggle event, so the result depends on the state machine's current state; sending it
        /// twice returns to the starting state only if the machine is built that way.
        /// </summary>
        public static void ToggleRiderBody(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._raceUIFSM.SendEvent("ToggleRider1Body");
            else
                _INSTANCE._raceUIFSM.SendEvent("ToggleRider2Body");
        }

        /// <summary>
        /// Sent to the race UI state machine like the other events; it carries no rider number.
        /// </summary>
        public static void HideLoadingScreen()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideLoadingScreen");
        }

        public static void HideR2Body()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideR2Body");
        }

        public static void ShowRiderPitStop(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._raceUIFSM.SendEvent("ShowRider1PitStop");
            else
                _INSTANCE._raceUIFSM.SendEvent("ShowRider2PitStop");
        }

        public static void HideRiderPitStop(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._raceUIFSM.SendEvent("HideRider1PitStop");
            else
                _INSTANCE._raceUIFSM.SendEvent("HideRider2PitStop");
        }

        public static void ShowBlueFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowBlueFlag");
        }

        public static void HideBlueFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideBlueFlag");
        }

        public static void ShowWhiteFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowWhiteFlag");
        }

        public static void HideWhiteFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideWhiteFlag");
        }

        public static void ShowBlackFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowBlackFlag");
        }

        public static void HideBlackFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideBlackFlag");
        }

        /// <summary>
        /// The event is sent first, then the flag is set that CheckeredFlagDisplayed reports.
        /// </summary>
        public static void ShowCheckeredFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowCheckeredFlag");
            _INSTANCE._checkeredFlagDisplayed = true;
        }

        public static void HideCheckeredFlag()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideCheckeredFlag");
        }

        /// <summary>
        /// Commentary events carry no text or rider. What is said comes from the state machine and
        /// the commentary controller.
        /// </summary>
        public static void ShowOvertakeCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowOvertakeCommentary");
        }

        public static void ShowCrashCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowCrashCommentary");
        }

        public static void ShowRainStartCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowRainStartCommentary");
        }

        public static void ShowRainStopCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowRainStopCommentary");
        }

        public static void ShowLeadingCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowLeadingCommentary");
        }

        public static void ShowRaceWinCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowRaceWinCommentary");
        }

        public static void ShowBlackFlagCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowBlackFlagCommentary");
        }

        public static void ShowEngineFailureCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowEngineFailureCommentary");
        }

        public static void ShowPartFailureCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowPartFailureCommentary");
        }

        public static void ShowFlatTireCommentary()
        {
            _INSTANCE._raceUIFSM.SendEvent("ShowFlatTireCommentary");
        }

        /// <summary>
        /// A single event for every commentary. The state machine decides which panels it closes.
        /// </summary>
        public static void HideAllCommentaries()
        {
            _INSTANCE._raceUIFSM.SendEvent("HideAllCommentaries");
        }

        /// <summary>
        /// Only disables. Nothing in this class re-enables the portrait buttons.
        /// </summary>
        public static void DisableRiderPortraitButton(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._rider1PortraitButton.interactable = false;
            else
                _INSTANCE._rider2PortraitButton.interactable = false;
        }

        /// <summary>
        /// Forces the pit stop button on whatever the bike's state, unlike
        /// CheckForRider1PitStopButton and CheckForRider2PitStopButton, which derive it.
        /// </summary>
        public static void EnableRiderPitStopButton(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._rider1PitStopButton.interactable = true;
            else
                _INSTANCE._rider2PitStopButton.interactable = true;
        }

        public static void DisableRiderPitStopButton(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._rider1PitStopButton.interactable = false;
            else
                _INSTANCE._rider2PitStopButton.interactable = false;
        }

        /// <summary>
        /// Tutorial events go to the separate tutorial state machine, not the race UI one.
        /// </summary>
        public static void InitRaceTuto()
        {
            _INSTANCE._raceTutorialFSM.SendEvent("InitRaceTuto");
        }

        public static void InitRainTuto()
        {
            _INSTANCE._raceTutorialFSM.SendEvent("InitRainTuto");
        }

        /// <summary>
        /// riderNumber is normalised before forwarding. 1 stays 1, and any other value, such as 0
        /// or 3, is passed on as 2.
        /// </summary>
        public static void SetAllrightBikeIcon(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._bikeStatusUIController.setAllrightBikeIcon(1);
            else
                _INSTANCE._bikeStatusUIController.setAllrightBikeIcon(2);
        }

        public static void SetEngineFailureBikeIcon(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._bikeStatusUIController.setEngineFailureBikeIcon(1);
            else
                _INSTANCE._bikeStatusUIController.setEngineFailureBikeIcon(2);
        }

        public static void SetPartFailureBikeIcon(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._bikeStatusUIController.setPartFailureBikeIcon(1);
            else
                _INSTANCE._bikeStatusUIController.setPartFailureBikeIcon(2);
        }

        public static void SetFlatTireBikeIcon(int riderNumber)
        {
            if (riderNumber == 1)
                _INSTANCE._bikeStatusUIController.setFlatTireBikeIcon(1);
            else
                _INSTANCE._bikeStatusUIController.setFlatTireBikeIcon(2);
        }

        /// <summary>
        /// Unlike the icon setters, riderNumber is passed through unchanged to the pit stop
        /// controller.
        /// </summary>
        public static void ResetPitStopTiresScroll(int riderNumber)
        {
            _INSTANCE._pitStopUIController.ResetTireScrollToFirstElement(riderNumber);
        }

        public static void ResetBikeRepairs(int riderNumber)
        {
            _INSTANCE._pitStopUIController.ResetBikeRepairs(riderNumber);
        }

        /// <summary>
        /// The coroutine runs on the singleton, so it stops if that GameObject is deactivated or
        /// destroyed before the delay ends.
        /// </summary>
        public static void StartInitRaceEventTuto()
        {
            _INSTANCE.StartCoroutine(_INSTANCE.InitRaceEventTuto());
        }

        /// <summary>
        /// Volume is set to 0 rather than stopping or disabling the source, so clips already
        /// playing go silent at once.
        /// </summary>
        public static void MuteClickPowerUpSound()
        {
            _INSTANCE._clickPowerUpSound.volume = 0f;
        }

        public static void MutePowerUpReadySound()
        {
            _INSTANCE._powerUpReadySound.volume = 0f;
        }
        #endregion

        #region Methode
        /// <summary>
        /// set la moto choisie sur le menu UI pour le player pour le debug
        /// </summary>
        /// <param name="pValue"></param>
        public void chooseMoto(int pValue)
        {
            // pValue is a dropdown index into the sorted _motos array. On lap 0 there is no
            // previous lap to read, so both time views are refreshed without their past-lap rows;
            // from lap 1 on, the past lap is written too.
            _motoChosen = _motos[pValue];
            if (_motoChosen.laps == 0)
            {
                updateSectionsTimeView(_motoChosen.laps, false);
                updateLapsTimeView(_motoChosen.laps, false);
            }
            else
            {
                updateSectionsTimeView(_motoChosen.laps, true);
                updateLapsTimeView(_motoChosen.laps, true);
            }
            // Readouts that do not depend on the lap are refreshed for the newly chosen bike right
            // away, rather than waiting for their next periodic update.
            updateRaceTimeView();
            updateTireChoiceView();
            updateCurrentTireStatView();
            updateCurrentCornerEntryView();
            updateCurrentCornerExitView();
            updateDebugCurrentSpeedView();
            updateCurrentTopSpeedView();
            updateCurrentAttitudeView();
        }

        /// <summary>
        /// Permet d'enable ou disable le bouton d'attitudes pour le rider voulu
        /// </summary>
        /// <param name="riderNumber"></param>
        public void updateAttitudeBtnInterectable(int riderNumber)
        {
            // Instance wrapper, usable from scene events. It forwards to the attitude buttons
            // through the static property, which is this instance's own field.
            attitudeBtns.setAttitudeBtnsInteractable(riderNumber);
        }

        /// <summary>
        /// Pour check si le rider 1 à le droit de faire un pit stop
        /// </summary>
        public void CheckForRider1PitStopButton()
        {
            // The button is usable when the tires may be changed, or when a part has failed. For
            // example, with CanChangeTire false and HasPartFailure true, it is enabled.
            // getPlayerMoto1 is called twice, so both reads come from the same bike.
            if (PlayerManager.getPlayerMoto1().CanChangeTire || PlayerManager.getPlayerMoto1().HasPartFailure)
                _INSTANCE._rider1PitStopButton.interactable = true;
            else
                _INSTANCE._rider1PitStopButton.interactable = false;
        }

        /// <summary>
        /// Pour check si le rider 2 à le droit de faire un pit stop
        /// </summary>
        public void CheckForRider2PitStopButton()
        {
            if (PlayerManager.getPlayerMoto2().CanChangeTire || PlayerManager.getPlayerMoto2().HasPartFailure)
                _INSTANCE._rider2PitStopButton.interactable = true;
            else
                _INSTANCE._rider2PitStopButton.interactable = false;
        }

        /// <summary>
        /// Instance wrapper that forwards to the standings controller.
        /// </summary>
        public void UpdateAllGaps()
        {
            _standingsController.UpdateAllGaps();
        }

        /// <summary>
        /// Each click starts a new coroutine. A second click is blocked because StartCoroutine runs
        /// the body up to its first yield straight away, and that first stretch makes both of the
        /// rider's power-up buttons non-interactable.
        /// </summary>
        public void clickGoGoGoButton(int riderNumber)
        {
            if (riderNumber == 1)
                StartCoroutine(ActivateRider1GoGoGoPowerUp());
            else
                StartCoroutine(ActivateRider2GoGoGoPowerUp());
        }

        public void clickTireConservationButton(int riderNumber)
        {
            if (riderNumber == 1)
                StartCoroutine(ActivateRider1TireConservationPowerUp());
            else
                StartCoroutine(ActivateRider2TireConservationPowerUp());
        }

        #region Tires UI Methods
        /// <summary>
        /// Same as the name
        /// </summary>
        /// <param name="riderNumber"></param>
        public void SelectNoTire(int riderNumber)
        {
            // The tire selection methods are instance wrappers for UI events. Each forwards
            // riderNumber unchanged to the pit stop controller.
            _pitStopUIController.SelectNoTire(riderNumber);
        }

        /// <summary>
        /// Same as the name
        /// </summary>
        /// <param name="riderNumber"></param>
        public void SelectSoftTire(int riderNumber)
        {
            _pitStopUIController.SelectSoftTire(riderNumber);
        }

        /// <summary>
        /// Same as the name
        /// </summary>
        /// <param name="riderNumber"></param>
        public void SelectMediumTire(int riderNumber)
        {
            _pitStopUIController.SelectMediumTire(riderNumber);
        }

        /// <summary>
        /// Same as the name
        /// </summary>
        /// <param name="riderNumber"></param>
        public void SelectHardTire(int riderNumber)
        {
            _pitStopUIController.SelectHardTire(riderNumber);
        }

        /// <summary>
        /// Same as the name
        /// </summary>
        /// <param name="riderNumber"></param>
        public void SelectRainTire(int riderNumber)
        {
            _pitStopUIController.SelectRainTire(riderNumber);
        }
        #endregion
        #endregion

        #region Coroutines
        /// <summary>
        /// Use phase of GoGoGo for rider 1. It locks both power-up buttons, shows tire conservation
        /// in its recharge colour, raises the bike's flags and stat multiplier, then drains the
        /// fillers over GoGoGoUseTime.
        /// </summary>
        private IEnumerator ActivateRider1GoGoGoPowerUp()
        {
            float timer = 0f;

            _rider1GoGoGoButton.interactable = false;
            _rider1TireConservationButton.interactable = false;

            _rider1HeaderTireConservationFiller.color = _tireConservationRechargeColor;
            _rider1PitBoardTireConservationFiller.color = _tireConservationRechargeColor;

            // _rider1GoGoGoIsActive covers the whole cycle, use plus cooldown, and is cleared only
            // at the end of RechargeRider1GoGoGoPowerUp. The bike's GoGoGoActivated flag covers
            // only the use phase, and GoGoGoActivatedForNoCrash covers the use phase plus the
            // no-crash grace time.
            _rider1GoGoGoIsActive = true;
            PlayerManager.getPlayerMoto1().GoGoGoActivated = true;
            PlayerManager.getPlayerMoto1().GoGoGoActivatedForNoCrash = true;

            // The bonus is a percentage turned into a multiplier. For example, a bonus of 20 gives
            // 1 + 20 / 100 = 1.2, and 1 is restored when the use phase ends.
            PlayerManager.getPlayerMoto1().PowerUpStatsModificator = 1f + GameGmanager.raceController.GoGoGoBonusPercentageApplied / 100f;

            // The filler drains from 1 to 0. For example, with a use time of 8 and timer at 2,
            // fillAmount is Lerp(1, 0, 0.25) = 0.75. The timer grows only while the race is
            // unpaused and uses race delta time, so pausing freezes the bar. If the use time is 0
            // or less, the loop is skipped.
            while (timer < GameGmanager.raceController.GoGoGoUseTime)
            {
                _rider1HeaderGoGoGoFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.GoGoGoUseTime);
                _rider1PitBoardGoGoGoFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.GoGoGoUseTime);

                if(!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                // Yielding WaitForEndOfFrame resumes once per rendered frame, so the loop advances
                // exactly one frame per pass.
                yield return new WaitForEndOfFrame();
            }
            // The fill is set after the loop because the last pass wrote a value computed before
            // the timer's final increment, just above 0.
            _rider1HeaderGoGoGoFiller.fillAmount = 0;
            _rider1PitBoardGoGoGoFiller.fillAmount = 0;

            // The use phase ends here, but the no-crash flag stays raised.
            // GetRider1CrashPossibleBack clears it after its own timer.
            PlayerManager.getPlayerMoto1().GoGoGoActivated = false;

            PlayerManager.getPlayerMoto1().PowerUpStatsModificator = 1f;

            // The cooldown and the no-crash grace run in parallel as separate coroutines, each on
            // its own timer.
            StartCoroutine(RechargeRider1GoGoGoPowerUp());
            StartCoroutine(GetRider1CrashPossibleBack());
        }

        /// <summary>
        /// Cooldown of GoGoGo for rider 1. If tire conservation is not mid-cycle, it is unlocked at
        /// once, with a punch and the ready sound. The GoGoGo fillers then refill from 0 to 1 in
        /// the recharge colour over GoGoGoCooldown.
        /// </summary>
        private IEnumerator RechargeRider1GoGoGoPowerUp()
        {
            float timer = 0;

            if (!_rider1TireConservationIsActive)
            {
                _rider1TireConservationButton.interactable = true;

                _rider1HeaderTireConservationFiller.color = _tireConservationActivationColor;
                _rider1PitBoardTireConservationFiller.color = _tireConservationActivationColor;

                _rider1TireConservationButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider1HeaderTireConservationFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider1HeaderGoGoGoFiller.color = _gogogoRechargeColor;
            _rider1PitBoardGoGoGoFiller.color = _gogogoRechargeColor;

            while (timer < GameGmanager.raceController.GoGoGoCooldown)
            {
                // The mirror of the use phase. For example, with a cooldown of 30 and timer at 15,
                // fillAmount is Lerp(0, 1, 0.5) = 0.5.
                _rider1HeaderGoGoGoFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.GoGoGoCooldown);
                _rider1PitBoardGoGoGoFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.GoGoGoCooldown);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider1HeaderGoGoGoFiller.fillAmount = 1;
            _rider1PitBoardGoGoGoFiller.fillAmount = 1;

            // GoGoGo comes back only if tire conservation is not in its use phase;
            // _rider1TireConservationActivated is true only during that phase. If it is, the
            // button stays locked, and RechargeRider1TireConservationPowerUp re-enables it later,
            // because by then _rider1GoGoGoIsActive has been cleared below.
            if (!_rider1TireConservationActivated)
            {
                _rider1GoGoGoButton.interactable = true;

                _rider1HeaderGoGoGoFiller.color = _gogogoActivationColor;
                _rider1PitBoardGoGoGoFiller.color = _gogogoActivationColor;

                _rider1GoGoGoButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider1HeaderGoGoGoFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            // Cleared last, after the check above. A tire conservation recharge that starts
            // afterwards therefore sees GoGoGo as idle and hands the button back.
            _rider1GoGoGoIsActive = false;
        }

        /// <summary>
        /// Keeps GoGoGoActivatedForNoCrash true for NoCrashTimeAfterGoGoGo after the use phase
        /// ends. It uses the same pause rule and race delta time as the fillers.
        /// </summary>
        private IEnumerator GetRider1CrashPossibleBack()
        {
            float timer = 0;
            while (timer < GameGmanager.raceController.NoCrashTimeAfterGoGoGo)
            {
                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            PlayerManager.getPlayerMoto1().GoGoGoActivatedForNoCrash = false;
        }

        /// <summary>
        /// Use phase of tire conservation for rider 1. It locks both buttons, shows GoGoGo in its
        /// recharge colour, and sets both the cycle flag and the use-phase flag.
        /// </summary>
        private IEnumerator ActivateRider1TireConservationPowerUp()
        {
            float timer = 0f;
            _rider1TireConservationButton.interactable = false;
            _rider1GoGoGoButton.interactable = false;

            _rider1HeaderGoGoGoFiller.color = _gogogoRechargeColor;
            _rider1PitBoardGoGoGoFiller.color = _gogogoRechargeColor;

            _rider1TireConservationIsActive = true;
            _rider1TireConservationActivated = true;

            // Unlike the GoGoGo multiplier, this value is in percent units. The bonus percentage
            // is stored directly, for example 50 while active, and 100 is restored afterwards.
            PlayerManager.getPlayerMoto1().PowerUpLifetimeModificator = GameGmanager.raceController.TireConservationBonusPercentageApplied;

            // Drains the tire conservation fillers from 1 to 0 over TireConservationUseTime, with
            // the same pause and race-delta rules as GoGoGo.
            while (timer < GameGmanager.raceController.TireConservationUseTime)
            {
                _rider1HeaderTireConservationFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.TireConservationUseTime);
                _rider1PitBoardTireConservationFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.TireConservationUseTime);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider1HeaderTireConservationFiller.fillAmount = 0;
            _rider1PitBoardTireConservationFiller.fillAmount = 0;

            PlayerManager.getPlayerMoto1().PowerUpLifetimeModificator = 100f;

            StartCoroutine(RechargeRider1TireConservationPowerUp());
        }

        /// <summary>
        /// Cooldown of tire conservation for rider 1. GoGoGo is unlocked at once only if its whole
        /// cycle is over. The use-phase flag is cleared before the refill, so a GoGoGo cooldown
        /// that ends during this refill can re-enable GoGoGo itself.
        /// </summary>
        private IEnumerator RechargeRider1TireConservationPowerUp()
        {
            float timer = 0;

            if (!_rider1GoGoGoIsActive)
            {
                _rider1GoGoGoButton.interactable = true;

                _rider1HeaderGoGoGoFiller.color = _gogogoActivationColor;
                _rider1PitBoardGoGoGoFiller.color = _gogogoActivationColor;

                _rider1GoGoGoButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider1HeaderGoGoGoFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider1HeaderTireConservationFiller.color = _tireConservationRechargeColor;
            _rider1PitBoardTireConservationFiller.color = _tireConservationRechargeColor;
            // From here on, only _rider1TireConservationIsActive marks tire conservation as
            // mid-cycle; RechargeRider1GoGoGoPowerUp reads that flag when it starts.
            _rider1TireConservationActivated = false;

            while (timer < GameGmanager.raceController.TireConservationCooldown)
            {
                _rider1HeaderTireConservationFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.TireConservationCooldown);
                _rider1PitBoardTireConservationFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.TireConservationCooldown);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider1HeaderTireConservationFiller.fillAmount = 1;
            _rider1PitBoardTireConservationFiller.fillAmount = 1;

            // Unlike the GoGoGo side, this checks the bike's use-phase flag. If GoGoGo is in its
            // use phase now, tire conservation stays locked until RechargeRider1GoGoGoPowerUp
            // starts and, seeing _rider1TireConservationIsActive cleared below, unlocks it.
            if (!PlayerManager.getPlayerMoto1().GoGoGoActivated)
            {
                _rider1TireConservationButton.interactable = true;
                _rider1HeaderTireConservationFiller.color = _tireConservationActivationColor;
                _rider1PitBoardTireConservationFiller.color = _tireConservationActivationColor;

                _rider1TireConservationButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider1HeaderTireConservationFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider1TireConservationIsActive = false;
        }

        /// <summary>
        /// Rider 2 version of ActivateRider1GoGoGoPowerUp. It uses rider 2's widgets, flags and
        /// getPlayerMoto2, so each rider's power-ups run independently.
        /// </summary>
        private IEnumerator ActivateRider2GoGoGoPowerUp()
        {
            float timer = 0;

            _rider2GoGoGoButton.interactable = false;
            _rider2TireConservationButton.interactable = false;

            _rider2HeaderTireConservationFiller.color = _tireConservationRechargeColor;
            _rider2PitBoardTireConservationFiller.color = _tireConservationRechargeColor;

            _rider2GoGoGoIsActive = true;
            PlayerManager.getPlayerMoto2().GoGoGoActivated = true;
            PlayerManager.getPlayerMoto2().GoGoGoActivatedForNoCrash = true;

            // Same conversion as rider 1: a bonus of 20 gives a stat multiplier of 1.2 during the
            // use phase.
            PlayerManager.getPlayerMoto2().PowerUpStatsModificator = 1f + GameGmanager.raceController.GoGoGoBonusPercentageApplied / 100f;

            while (timer < GameGmanager.raceController.GoGoGoUseTime)
            {
                _rider2HeaderGoGoGoFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.GoGoGoUseTime);
                _rider2PitBoardGoGoGoFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.GoGoGoUseTime);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider2HeaderGoGoGoFiller.fillAmount = 0;
            _rider2PitBoardGoGoGoFiller.fillAmount = 0;

            PlayerManager.getPlayerMoto2().GoGoGoActivated = false;

            PlayerManager.getPlayerMoto2().PowerUpStatsModificator = 1f;

            StartCoroutine(RechargeRider2GoGoGoPowerUp());
            StartCoroutine(GetRider2CrashPossibleBack());
        }

        /// <summary>
        /// Rider 2 cooldown. The same handoff rules as rider 1 apply, using the rider 2 flags.
        /// </summary>
        private IEnumerator RechargeRider2GoGoGoPowerUp()
        {
            float timer = 0;

            if (!_rider2TireConservationIsActive)
            {
                _rider2TireConservationButton.interactable = true;

                _rider2HeaderTireConservationFiller.color = _tireConservationActivationColor;
                _rider2PitBoardTireConservationFiller.color = _tireConservationActivationColor;

                _rider2TireConservationButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider2HeaderTireConservationFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider2HeaderGoGoGoFiller.color = _gogogoRechargeColor;
            _rider2PitBoardGoGoGoFiller.color = _gogogoRechargeColor;

            while (timer < GameGmanager.raceController.GoGoGoCooldown)
            {
                _rider2HeaderGoGoGoFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.GoGoGoCooldown);
                _rider2PitBoardGoGoGoFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.GoGoGoCooldown);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider2HeaderGoGoGoFiller.fillAmount = 1;
            _rider2PitBoardGoGoGoFiller.fillAmount = 1;

            // GoGoGo is re-enabled only if rider 2's tire conservation is not in its use phase;
            // otherwise rider 2's tire conservation recharge hands it back.
            if (!_rider2TireConservationActivated)
            {
                _rider2GoGoGoButton.interactable = true;

                _rider2HeaderGoGoGoFiller.color = _gogogoActivationColor;
                _rider2PitBoardGoGoGoFiller.color = _gogogoActivationColor;

                _rider2GoGoGoButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider2HeaderGoGoGoFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider2GoGoGoIsActive = false;
        }

        /// <summary>
        /// Clears rider 2's no-crash flag after NoCrashTimeAfterGoGoGo of unpaused race time.
        /// </summary>
        private IEnumerator GetRider2CrashPossibleBack()
        {
            float timer = 0;
            while (timer < GameGmanager.raceController.NoCrashTimeAfterGoGoGo)
            {
                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            PlayerManager.getPlayerMoto2().GoGoGoActivatedForNoCrash = false;
        }

        /// <summary>
        /// Rider 2 version of ActivateRider1TireConservationPowerUp. The lifetime modifier is again
        /// in percent units and reset to 100.
        /// </summary>
        private IEnumerator ActivateRider2TireConservationPowerUp()
        {
            float timer = 0;
            _rider2TireConservationButton.interactable = false;
            _rider2GoGoGoButton.interactable = false;

            _rider2HeaderGoGoGoFiller.color = _gogogoRechargeColor;
            _rider2PitBoardGoGoGoFiller.color = _gogogoRechargeColor;

            _rider2TireConservationIsActive = true;
            _rider2TireConservationActivated = true;

            PlayerManager.getPlayerMoto2().PowerUpLifetimeModificator = GameGmanager.raceController.TireConservationBonusPercentageApplied;

            while (timer < GameGmanager.raceController.TireConservationUseTime)
            {
                _rider2HeaderTireConservationFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.TireConservationUseTime);
                _rider2PitBoardTireConservationFiller.fillAmount = Mathf.Lerp(1, 0, timer / GameGmanager.raceController.TireConservationUseTime);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider2HeaderTireConservationFiller.fillAmount = 0;
            _rider2PitBoardTireConservationFiller.fillAmount = 0;
            PlayerManager.getPlayerMoto2().PowerUpLifetimeModificator = 100f;

            StartCoroutine(RechargeRider2TireConservationPowerUp());
        }

        /// <summary>
        /// Rider 2 tire conservation cooldown. The use-phase flag is cleared before the refill, as
        /// for rider 1.
        /// </summary>
        private IEnumerator RechargeRider2TireConservationPowerUp()
        {
            float timer = 0;

            if (!_rider2GoGoGoIsActive)
            {
                _rider2GoGoGoButton.interactable = true;

                _rider2HeaderGoGoGoFiller.color = _gogogoActivationColor;
                _rider2PitBoardGoGoGoFiller.color = _gogogoActivationColor;

                _rider2GoGoGoButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider2HeaderGoGoGoFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider2HeaderTireConservationFiller.color = _tireConservationRechargeColor;
            _rider2PitBoardTireConservationFiller.color = _tireConservationRechargeColor;
            _rider2TireConservationActivated = false;

            while (timer < GameGmanager.raceController.TireConservationCooldown)
            {
                _rider2HeaderTireConservationFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.TireConservationCooldown);
                _rider2PitBoardTireConservationFiller.fillAmount = Mathf.Lerp(0, 1, timer / GameGmanager.raceController.TireConservationCooldown);

                if (!RaceManager.paused)
                    timer += RaceManager.raceDeltaTime();

                yield return new WaitForEndOfFrame();
            }
            _rider2HeaderTireConservationFiller.fillAmount = 1;
            _rider2PitBoardTireConservationFiller.fillAmount = 1;

            // Checks rider 2's bike use-phase flag, so a GoGoGo still in use keeps tire
            // conservation locked until its own recharge starts.
            if (!PlayerManager.getPlayerMoto2().GoGoGoActivated)
            {
                _rider2TireConservationButton.interactable = true;

                _rider2HeaderTireConservationFiller.color = _tireConservationActivationColor;
                _rider2PitBoardTireConservationFiller.color = _tireConservationActivationColor;

                _rider2TireConservationButton.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);
                _rider2HeaderTireConservationFillerRoot.transform.DOPunchScale(_punchStrenght, _punchDuration, _punchVibrato, _punchElasticity);

                _powerUpReadySound.Play();
            }

            _rider2TireConservationIsActive = false;
        }

        /// <summary>
        /// WaitForSecondsRealtime ignores Time.timeScale and RaceManager.paused, unlike the
        /// power-up timers, so the tutorial fires after that much wall-clock time.
        /// </summary>
        private IEnumerator InitRaceEventTuto()
        {
            yield return new WaitForSecondsRealtime(GameGmanager.raceController.timeBeforeInitiatingRaceEventTuto);
            _raceTutorialFSM.SendEvent("InitRaceEventTuto");
        }
        #endregion

        #region Class

        /// <summary>
        /// Throttles how often the player speed texts are rewritten. Each rider has a private
        /// countdown, and one serialized delay applies to both riders.
        /// </summary>
        [Serializable]
        /// <summary>
        /// Class permettant de modifier les delai d'update s'il y en as
        /// </summary>
        public class updateDelays
        {
            /// <summary>
            /// Not serialized, so both countdowns start at 0 and the first call for each rider
            /// writes at once.
            /// </summary>
            private float _updateCurrentRider1SpeedViewDelay;
            private float _updateCurrentRider2SpeedViewDelay;

            /// <summary>
            /// délai d'update de la vitesse du joueur en course
            /// </summary>
            [Tooltip("délai d'update de la vitesse du joueur en course"), SerializeField]
            public float currentSpeedUpdateDelay;

            /// <summary>
            /// Mets à jour la vitesse du player avec delai
            /// </summary>
            public void updateCurrentSpeedView(PackageBehaviour playerPackage, int riderNumber)
            {
                // While the countdown is positive, it drops by Time.deltaTime and the call
                // returns. For example, with a delay of 0.25 and one call per frame at 60 fps, the
                // text changes about every 15 frames. A delay of 0 writes on every call.
                if (riderNumber == 1)
                {
                    if (_updateCurrentRider1SpeedViewDelay > 0)
                    {
                        _updateCurrentRider1SpeedViewDelay -= Time.deltaTime;
                        return;
                    }
                    // If the rider body is hidden, nothing is written and the countdown stays at 0
                    // or below, so the next call tries again. speedInKMH is appended with its
                    // default formatting, unlike the debug readout's three decimals.
                    if (RaceManager.Rider1BodyDisplayed)
                    {
                        _updateCurrentRider1SpeedViewDelay = currentSpeedUpdateDelay;
                        UIManager._INSTANCE._rider1CurrentSpeed.text = playerPackage.speedInKMH + " km/h";
                    }
                }
                else
                {
                    if (_updateCurrentRider2SpeedViewDelay > 0)
                    {
                        _updateCurrentRider2SpeedViewDelay -= Time.deltaTime;
                        return;
                    }
                    if (RaceManager.Rider2BodyDisplayed)
                    {
                        _updateCurrentRider2SpeedViewDelay = currentSpeedUpdateDelay;
                        UIManager._INSTANCE._rider2CurrentSpeed.text = playerPackage.speedInKMH + " km/h";
                    }
                }
            }

            /// <summary>
            /// Puts a dash placeholder in the speed text. A later updateCurrentSpeedView call
            /// overwrites it once its countdown allows.
            /// </summary>
            public void updateCurrentSpeedToCrash(int riderNumber)
            {
                if (riderNumber == 1)
                    UIManager._INSTANCE._rider1CurrentSpeed.text = "-";
                else
                    UIManager._INSTANCE._rider2CurrentSpeed.text = "-";
            }
        }

        /// <summary>
        /// Class permettant de modifier les delais d'update crash risk
        /// </summary>
        [Serializable]
        public class attitudeButtons
        {
            /// <summary>
            /// Text pour indiquer le risque d'accident en utilisant les attitudes actuelles
            /// </summary>
            [Header("Rider 1")]
            [Tooltip("Texte où le risque d'accident selon le choix d'attitude est affiché")]
            public TextMeshProUGUI Rider1CurrentCrashRiskTxt;

            /// <summary>
            /// Texte pour indiquer le risque d'accident en envoyant / en utilisant les attitudes choisies
            /// </summary>
            [Tooltip("Texte où le risque d'accident selon le choix d'attitude est affiché")]
            public TextMeshProUGUI Rider1CrashRiskTxt;

            /// <summary>
            /// Image représentant l'attitude courrante
            /// </summary>
            [Tooltip("Texte où le l'attitude est affichée")]
            public Image Rider1AttitudeDisplayImage;

            /// <summary>
            /// Bouton de takeover
            /// </summary>
            [Space(5f)]
            public Button Rider1Takeover;
            /// <summary>
            /// Bouton de Follow
            /// </summary>
            public Button Rider1Follow;
            /// <summary>
            /// Bouton defend
            /// </summary>
            public Button Rider1Defend;
            /// <summary>
            /// Bouton letpass
            /// </summary>
            public Button Rider1LetPass;
            /// <summary>
            /// Bouton none attitude
            /// </summary>
            public Button Rider1Neutral;

            /// <summary>
            /// Gates the crash-risk preview. While true, updateCrashRiskViews computes the
            /// send-preview risk from the pending selection; otherwise both texts show the bike's
            /// current risk. setSendBtnActive keeps this flag and the send button's visibility in
            /// step.
            /// </summary>
            [Space(5f)]
            /// <summary>
            /// Savoir si le rider 1 a fait son selectionner on son attitude et peux l'envoyer
            /// </summary>
            public bool Rider1ReadyToSend;

            [Space(5f)]
            /// <summary>
            /// Bouton send
            /// </summary>
            public Button Rider1SendBtn;



            /// <summary>
            /// Text pour indiquer le risque d'accident en utilisant les attitudes actuelles
            /// </summary>
            [Space(10f)]
            [Header("Rider 2")]
            [Tooltip("Texte où le risque d'accident selon le choix d'attitude est affiché")]
            public TextMeshProUGUI Rider2CurrentCrashRiskTxt;

            /// <summary>
            /// Texte pour indiquer le risque d'accident en envoyant / en utilisant les attitudes choisies
            /// </summary>
            [Tooltip("Texte où le risque d'accident selon le choix d'attitude est affiché")]
            public TextMeshProUGUI Rider2CrashRiskTxt;

            /// <summary>
            /// Image représentant l'attitude courrante
            /// </summary>
            [Tooltip("Texte où le l'attitude est affichée")]
            public Image Rider2AttitudeDisplayImage;

            /// <summary>
            /// Bouton de takeover
            /// </summary>
            [Space(5f)]
            public Button Rider2Takeover;
            /// <summary>
            /// Bouton de Follow
            /// </summary>
            public Button Rider2Follow;
            /// <summary>
            /// Bouton defend
            /// </summary>
            public Button Rider2Defend;
            /// <summary>
            /// Bouton letpass
            /// </summary>
            public Button Rider2LetPass;
            /// <summary>
            /// Bouton none attitude
            /// </summary>
            public Button Rider2Neutral;

            /// <summary>
            /// Rider 2's gate, with the same role as Rider1ReadyToSend.
            /// </summary>
            [Space(5f)]
            /// <summary>
            /// Savoir si le rider 2 a fait son selectionner on son attitude et peux l'envoyer
            /// </summary>
            public bool Rider2ReadyToSend;

            [Space(5f)]
            /// <summary>
            /// Button send
            /// </summary>
            public Button Rider2SendBtn;


            /// <summary>
            /// Attitude sprites
            /// </summary>
            [Space(10f)]
            [Header("Attitudes Sprites")]
            [SerializeField] private Sprite _takeoverSprite;

            /// <summary>
            /// This sprite and the other attitude sprites, including _takeoverSprite above, are
            /// shared by both riders. updateAttitudeTxtView picks one by attitude name.
            /// </summary>
            [SerializeField] private Sprite _followSprite;

            [SerializeField] private Sprite _neutralSprite;

            [SerializeField] private Sprite _defendSprite;

            [SerializeField] private Sprite _letPassSprite;

            /// <summary>
            /// Scales the one-decimal crash risk before it becomes an integer percentage. For
            /// example, a risk of 3.5 with a modifier of 10 is shown as 35 %, capped at 100.
            /// </summary>
            [Space(10f)]
            [Header("Other")]
            [Tooltip("multiplie le risque de crash réel par le nombre choisi")]
            public float crashRiskUIModifier;

            /// <summary>
            /// Double dic pour les boutons d'attitudes du rider 1
            /// </summary>
            private Dictionary<RiderController.attitudes, Button> Rider1AttitudeBtnsDic;
            /// <summary>
            /// Double dic pour les boutons d'attitudes du rider 2
            /// </summary>
            private Dictionary<RiderController.attitudes, Button> Rider2AttitudeBtnsDic;

            /// <summary>
            /// Couleurs
            /// </summary>
            [Space(10f)]
            public Color normalColor;

            /// <summary>
            /// Dernier crash risk reçu par la courroutine rider1
            /// </summary>
            private int _rider1CrashRisk;
            /// <summary>
            /// Dernier crash risk courant reçu par la courroutine rider1
            /// </summary>
            private int _rider1CurrentCrashRisk;

            /// <summary>
            /// Dernier crash risk reçu par la courroutine rider2
            /// </summary>
            private int _rider2CrashRisk;
            /// <summary>
            /// Dernier crash risk courant reçu par la courroutine rider2
            /// </summary>
            private int _rider2CurrentCrashRisk;

            /// <summary>
            /// Attitude selectionner par l'utilisateur pour le rider 1
            /// </summary>
            [HideInInspector]
            public float Rider1SelectedSpeedCrashRisk;
            /// <summary>
            /// l'Attitude Mode selectionner par le joeur pour le rider1
            /// </summary>
            [HideInInspector]
            public float Rider1SelectedAttitudeCrashRisk;
            /// <summary>
            /// Le speed attitude selectionner par le joueur pour le rider1
            /// </summary>
            [HideInInspector]
            public int Rider1SelectedSpeedAttitude;
            /// <summary>
            /// Le normal attitude selector par le joueur pour le rider1
            /// </summary>
            [HideInInspector]
            public RiderController.attitudes Rider1SelectedAttitude;


            /// <summary>
            /// Attitude selectionner par l'utilisateur player 2
            /// </summary>
            [HideInInspector]
            public float Rider2SelectedSpeedCrashRisk;
            /// <summary>
            /// l'Attitude Mode selectionner par le joeur player 2
            /// </summary>
            [HideInInspector]
            public float Rider2SelectedAttitudeCrashRisk;
            /// <summary>
            /// Le speed attitude selectionner par le joueur
            /// </summary>
            [HideInInspector]
            public int Rider2SelectedSpeedAttitude;
            /// <summary>
            /// Le normal attitude selector par le joueur
            /// </summary>
            [HideInInspector]
            public RiderController.attitudes Rider2SelectedAttitude;


            /// <summary>
            /// Couleur normalement utiliser pour définir un bouton appuyé
            /// </summary>
            public Color pressedColor = Color.grey;
            /// <summary>
            /// Couleur normalement utiliser pour definir le bouton déja utiliser
            /// </summary>
            public Color selectedColor = Color.grey;


            /// <summary>
            /// Builds the attitude-to-button map used by setAttitudeBtnsInteractable and attaches
            /// click listeners. It throws if any of the five attitude buttons is missing; the send
            /// button is not part of that check.
            /// </summary>
            public void initRider1()
            {
                if (Rider1Defend == null || Rider1Follow == null || Rider1Takeover == null || Rider1LetPass == null || Rider1Neutral == null)
                    throw new Exception("*** Au moins un bouton d'attitude pour le rider 1 n'est pas setté! ***");
                // A new dictionary is built on every call, but listeners are added on top of
                // existing ones, so calling this twice makes each click run its handler twice.
                Rider1AttitudeBtnsDic = new Dictionary<RiderController.attitudes, Button>();
                Rider1AttitudeBtnsDic[RiderController.attitudes.Defend] = Rider1Defend;
                Rider1AttitudeBtnsDic[RiderController.attitudes.Follow] = Rider1Follow;
                Rider1AttitudeBtnsDic[RiderController.attitudes.Takeover] = Rider1Takeover;
                Rider1AttitudeBtnsDic[RiderController.attitudes.Letpass] = Rider1LetPass;
                Rider1AttitudeBtnsDic[RiderController.attitudes.none] = Rider1Neutral;

                Rider1Defend.onClick.AddListener(() => { clickDefendBtn(1); });
                Rider1Follow.onClick.AddListener(() => { clickFollowBtn(1); });
                Rider1Takeover.onClick.AddListener(() => { clickTakeoverBtn(1); });
                Rider1LetPass.onClick.AddListener(() => { clickLetpassBtn(1); });
                Rider1Neutral.onClick.AddListener(() => { clickNeutralBtn(1); });
                Rider1SendBtn.onClick.AddListener(() => { clickSendBtn(1); });

                // Syncs the send button's visibility with the serialized ReadyToSend value.
                setSendBtnActive(Rider1ReadyToSend, 1);

                // The normal colour is read from rider 1's Defend button, replacing any serialized
                // value. initRider2 does not set it, so rider 2's buttons are also reset to this
                // colour.
                normalColor = Rider1Defend.image.color;

                // The initial pending crash risks are Fast speed and neutral attitude, the same
                // pair clickNeutralBtn sets.
                Rider1SelectedSpeedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                Rider1SelectedAttitudeCrashRisk = BikesManager.crashRisk.neutralAttitudeCrashRisk;
            }
            /// <summary>
            /// Rider 2 counterpart of initRider1, with the same null check and listener wiring, but
            /// without capturing normalColor.
            /// </summary>
            public void initRider2()
            {
                if (Rider2Defend == null || Rider2Follow == null || Rider2Takeover == null || Rider2LetPass == null || Rider2Neutral == null)
                    throw new Exception("*** Au moins un bouton d'attitude pour le rider 2 n'est pas setté! ***");
                Rider2AttitudeBtnsDic = new Dictionary<RiderController.attitudes, Button>();
                Rider2AttitudeBtnsDic[RiderController.attitudes.Defend] = Rider2Defend;
                Rider2AttitudeBtnsDic[RiderController.attitudes.Follow] = Rider2Follow;
                Rider2AttitudeBtnsDic[RiderController.attitudes.Takeover] = Rider2Takeover;
                Rider2AttitudeBtnsDic[RiderController.attitudes.Letpass] = Rider2LetPass;
                Rider2AttitudeBtnsDic[RiderController.attitudes.none] = Rider2Neutral;

                Rider2Defend.onClick.AddListener(() => { clickDefendBtn(2); });
                Rider2Follow.onClick.AddListener(() => { clickFollowBtn(2); });
                Rider2Takeover.onClick.AddListener(() => { clickTakeoverBtn(2); });
                Rider2LetPass.onClick.AddListener(() => { clickLetpassBtn(2); });
                Rider2Neutral.onClick.AddListener(() => { clickNeutralBtn(2); });
                Rider2SendBtn.onClick.AddListener(() => { clickSendBtn(2); });

                setSendBtnActive(Rider2ReadyToSend, 2);

                Rider2SelectedSpeedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                Rider2SelectedAttitudeCrashRisk = BikesManager.crashRisk.neutralAttitudeCrashRisk;
            }

            /// <summary>
            /// Update le visuelle des boutons en fonction de ceux qui sont interactable ou pas
            /// </summary>
            /// <param name="riderNumber"></param>
            public void setAttitudeBtnsInteractable(int riderNumber)
            {
                // Recolours each button in three layers. The pending selection gets pressedColor
                // and the others normalColor, then the bike's current attitude is overridden with
                // selectedColor and made non-interactable. For example, with Follow pending and
                // Defend current, Follow is pressed, Defend is selected and disabled, and the
                // other three are normal and clickable.
                PackageBehaviour riderMoto;

                if (riderNumber == 1)
                {
                    riderMoto = PlayerManager.getPlayerMoto1();
                    // Iterating the dictionary touches exactly the five attitude buttons. The send
                    // button is not in the map and keeps its own state.
                    foreach (KeyValuePair<RiderController.attitudes, Button> pair in Rider1AttitudeBtnsDic)
                    {
                        if (pair.Key == Rider1SelectedAttitude)
                            pair.Value.image.color = pressedColor;
                        else
                            pair.Value.image.color = normalColor; // on reset la couleur au normal

                        // on desactive le bouton actuellement utiliser
                        if (pair.Key == riderMoto.myRider.attitude)
                        {
                            pair.Value.image.color = selectedColor; // on change la couleur du bouton courant pour quelle soit la bonne
                            pair.Value.interactable = false;
                        }
                        else
                        {
                            // on refais les boutons interactif
                            pair.Value.interactable = true;
                        }
                    }
                }
                else
                {
                    // Rider 2 branch. Like Update, it relies on initRider2 having built
                    // Rider2AttitudeBtnsDic, which happens only when rider 2 exists.
                    riderMoto = PlayerManager.getPlayerMoto2();
                    foreach (KeyValuePair<RiderController.attitudes, Button> pair in Rider2AttitudeBtnsDic)
                    {
                        if (pair.Key == Rider2SelectedAttitude)
                            pair.Value.image.color = pressedColor;
                        else
                            pair.Value.image.color = normalColor; // on reset la couleur au normal
                                                                  //desactive le bouton actuellement utiliser
                        if (pair.Key == riderMoto.myRider.attitude)
                        {
                            pair.Value.image.color = selectedColor; // on change la couleur du bouton courant pour quelle soit la bonne
                            pair.Value.interactable = false;
                        }
                        else
                            // on refais les boutons interactif
                            pair.Value.interactable = true;
                    }
                }
            }

            /// <summary>
            /// Matched on exact strings: "Takeover", "Follow", "Neutral", "Defend" and "Let Pass",
            /// with a space. Any other string leaves the current sprite unchanged.
            /// </summary>
            public void updateAttitudeTxtView(String pAttitude, int riderNumber)
            {
                if (riderNumber == 1)
                {
                    switch (pAttitude)
                    {
                        case "Takeover":
                            Rider1AttitudeDisplayImage.sprite = _takeoverSprite;
                            break;
                        case "Follow":
                            Rider1AttitudeDisplayImage.sprite = _followSprite;
                            break;
                        case "Neutral":
                            Rider1AttitudeDisplayImage.sprite = _neutralSprite;
                            break;
                        case "Defend":
                            Rider1AttitudeDisplayImage.sprite = _defendSprite;
                            break;
                        case "Let Pass":
                            Rider1AttitudeDisplayImage.sprite = _letPassSprite;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (pAttitude)
                    {
                        case "Takeover":
                            Rider2AttitudeDisplayImage.sprite = _takeoverSprite;
                            break;
                        case "Follow":
                            Rider2AttitudeDisplayImage.sprite = _followSprite;
                            break;
                        case "Neutral":
                            Rider2AttitudeDisplayImage.sprite = _neutralSprite;
                            break;
                        case "Defend":
                            Rider2AttitudeDisplayImage.sprite = _defendSprite;
                            break;
                        case "Let Pass":
                            Rider2AttitudeDisplayImage.sprite = _letPassSprite;
                            break;
                    }
                }
            }


            /// <summary>
            /// Update le visuel du status de crash (crashRisk)
            /// </summary>
            public void updateCrashRiskViews(int riderNumber)
            {
                // Computes two values per rider. One is the send-preview risk, for the pending
                // selection while ReadyToSend holds, or the current risk otherwise. The other is
                // the bike's current risk. Each is rounded to one decimal, scaled by
                // crashRiskUIModifier, rounded to an integer, capped at 100, and written only when
                // it changes.
                float crashRisk;
                int crashRiskInt;
                int crashRiskInt2;

                PackageBehaviour riderMoto;

                if (riderNumber == 1)
                {
                    riderMoto = PlayerManager.getPlayerMoto1();
                    // A missing bike returns early, so neither text changes.
                    if (riderMoto == null)
                        return;

                    if (Rider1ReadyToSend)
                    {
                        // On slick tires, the weather factor is rebuilt from the weather
                        // controller's water fill and a per-attitude modifier. On rain tires, the
                        // bike's own WeatherCrashRisk is used.
                        if (PlayerManager.getPlayerMoto1().tireChoice != wheelsController.TireTypes.Rain)
                        {
                            switch (Rider1SelectedAttitude)
                            {
                                case RiderController.attitudes.Takeover:
                                    // Weather factor = 1 + modifier × water fill / 100. For
                                    // example, a modifier of 50 and a water fill of 0.4 give 1 +
                                    // 20 / 100 = 1.2. weatherUIController resolves to UIManager's
                                    // static property.
                                    float newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireAttackCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider1SelectedAttitude);
                                    break;

                                case RiderController.attitudes.Follow:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireFollowCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider1SelectedAttitude);
                                    break;

                                case RiderController.attitudes.Defend:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireDefendCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider1SelectedAttitude);
                                    break;

                                case RiderController.attitudes.none:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireNeutralCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider1SelectedAttitude);
                                    break;

                                case RiderController.attitudes.Letpass:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireLetPassCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider1SelectedAttitude);
                                    break;

                                // The default branch is reached only by an enum value outside the
                                // five listed attitudes; it uses the bike's stored weather factor.
                                default:
                                    crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, PlayerManager.getPlayerMoto1().WeatherCrashRisk, Rider1SelectedAttitude);
                                    break;
                            }

                        }
                        else
                            crashRisk = riderMoto.calculateCrashRisk(Rider1SelectedAttitudeCrashRisk, Rider1SelectedSpeedCrashRisk, PlayerManager.getPlayerMoto1().WeatherCrashRisk, Rider1SelectedAttitude);
                    }
                    else
                        crashRisk = riderMoto.calculateCrashRisk();

                    // Rounds to one decimal before scaling. For example, 3.46 becomes Round(34.6)
                    // / 10 = 3.5.
                    crashRisk = Mathf.Round(crashRisk * 10f) / 10f;



                    float _crashRiskUIModifier = crashRisk * crashRiskUIModifier;

                    // Mathf.RoundToInt rounds halves to even. For example, 34.5 becomes 34 and
                    // 35.5 becomes 36.
                    crashRiskInt = Mathf.RoundToInt(_crashRiskUIModifier);

                    // update les cr par s
                    float crashRiskNow = riderMoto.calculateCrashRisk();

                    // The current risk always uses the bike's live parameterless calculation,
                    // whatever is pending.
                    crashRiskNow = Mathf.Round(crashRiskNow * 10f) / 10f;

                    float _crashRiskUIModifier2 = crashRiskNow * crashRiskUIModifier;
                    // conversion du crash risk en int
                    crashRiskInt2 = Mathf.RoundToInt(_crashRiskUIModifier2);

                    // Only an upper cap is applied; a negative result would pass through
                    // unchanged.
                    if (crashRiskInt > 100)
                        crashRiskInt = 100;

                    // The cached values start at 0, so a first result of 0 leaves the authored
                    // text in place. Comparing before writing avoids rebuilding the text mesh
                    // every frame while the percentage is steady.
                    if (crashRiskInt2 > 100)
                        crashRiskInt2 = 100;

                    // si le crash risk int est different de la derniere valeur
                    if (crashRiskInt != _rider1CrashRisk)
                    {
                        // on met a jour le texte dans lui ui
                        Rider1CrashRiskTxt.text = crashRiskInt + " %";
                        // on sauvegarde le crash risk
                        _rider1CrashRisk = crashRiskInt;
                    }

                    // si le crash risk int est different de la derniere valeur
                    if (crashRiskInt2 != _rider1CurrentCrashRisk)
                    {
                        // on met a jour le texte dans lui ui
                        Rider1CurrentCrashRiskTxt.text = crashRiskInt2 + " %";
                        // on sauvegarde le crash risk
                        _rider1CurrentCrashRisk = crashRiskInt2;
                    }
                }
                else
                {
                    // Rider 2 branch, identical in formula to rider 1, but using rider 2's
                    // selection, texts and cache.
                    riderMoto = PlayerManager.getPlayerMoto2();
                    if (riderMoto == null)
                        return;

                    if (Rider2ReadyToSend)
                    {
                        if (PlayerManager.getPlayerMoto2().tireChoice != wheelsController.TireTypes.Rain)
                        {
                            switch (Rider2SelectedAttitude)
                            {
                                case RiderController.attitudes.Takeover:
                                    float newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireAttackCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider2SelectedAttitude);
                                    break;

                                case RiderController.attitudes.Follow:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireFollowCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider2SelectedAttitude);
                                    break;

                                case RiderController.attitudes.Defend:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireDefendCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider2SelectedAttitude);
                                    break;

                                case RiderController.attitudes.none:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireNeutralCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider2SelectedAttitude);
                                    break;

                                case RiderController.attitudes.Letpass:
                                    newWeatherCrashRisk = 1f + GameGmanager.raceController.SlickTireLetPassCrashRiskModificatorDuringWetWeather * weatherUIController.GetWaterFillAmountValue() / 100f;
                                    crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, newWeatherCrashRisk, Rider2SelectedAttitude);
                                    break;

                                default:
                                    crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, PlayerManager.getPlayerMoto2().WeatherCrashRisk, Rider2SelectedAttitude);
                                    break;
                            }

                        }
                        else
                            crashRisk = riderMoto.calculateCrashRisk(Rider2SelectedAttitudeCrashRisk, Rider2SelectedSpeedCrashRisk, PlayerManager.getPlayerMoto2().WeatherCrashRisk, Rider2SelectedAttitude);
                    }
                    else
                        crashRisk = riderMoto.calculateCrashRisk();

                    // Same one-decimal rounding as rider 1: 3.46 becomes 3.5.
                    crashRisk = Mathf.Round(crashRisk * 10f) / 10f;

                    float _crashRiskUIModifier = crashRisk * crashRiskUIModifier;

                    crashRiskInt = Mathf.RoundToInt(_crashRiskUIModifier);
                    // update les cr par s
                    float crashRiskNow = riderMoto.calculateCrashRisk();

                    crashRiskNow = Mathf.Round(crashRiskNow * 10f) / 10f;

                    float _crashRiskUIModifier2 = crashRiskNow * crashRiskUIModifier;
                    // conversion du crash risk en int
                    crashRiskInt2 = Mathf.RoundToInt(_crashRiskUIModifier2);

                    // Same cap at 100 for both rider 2 values.
                    if (crashRiskInt > 100)
                        crashRiskInt = 100;

                    if (crashRiskInt2 > 100)
                        crashRiskInt2 = 100;

                    // si le crash risk int est different de la derniere valeur
                    if (crashRiskInt != _rider2CrashRisk)
                    {
                        // on met a jour le texte dans lui ui
                        Rider2CrashRiskTxt.text = crashRiskInt + " %";
                        // on sauvegarde le crash risk
                        _rider2CrashRisk = crashRiskInt;
                    }

                    // si le crash risk int est different de la derniere valeur
                    if (crashRiskInt2 != _rider2CurrentCrashRisk)
                    {
                        // on met a jour le texte dans lui ui
                        Rider2CurrentCrashRiskTxt.text = crashRiskInt2 + " %";
                        // on sauvegarde le crash risk
                        _rider2CurrentCrashRisk = crashRiskInt2;
                    }
                }
            }

            /// <summary>
            /// Permet de mettre actif ou pas le bouton send
            /// </summary>
            /// <param name="isActive">activer ou desactiver le bouton send</param>
            public void setSendBtnActive(bool isActive, int riderNumber)
            {
                // Stores the flag and shows or hides the send button's GameObject. Hiding also
                // stops updateCrashRiskViews from computing the preview for that rider.
                if (riderNumber == 1)
                {
                    Rider1ReadyToSend = isActive;
                    Rider1SendBtn.gameObject.SetActive(Rider1ReadyToSend);
                }
                else
                {
                    Rider2ReadyToSend = isActive;
                    Rider2SendBtn.gameObject.SetActive(Rider2ReadyToSend);
                }
            }

            /// <summary>
            /// Each attitude handler stores the attitude and its two crash-risk inputs, refreshes
            /// the button colours, and shows the send button. Takeover pairs the takeover risk with
            /// the Fastest speed risk.
            /// </summary>
            private void clickTakeoverBtn(int riderNumber)
            {
                if (riderNumber == 1)
                {
                    Rider1SelectedAttitude = RiderController.attitudes.Takeover;
                    Rider1SelectedAttitudeCrashRisk = BikesManager.crashRisk.takeoverCrashRisk;
                    Rider1SelectedSpeedCrashRisk = BikesManager.crashRisk.FastestCrashRisk;
                    setAttitudeBtnsInteractable(1);
                    setSendBtnActive(true, 1);
                }
                else
                {
                    Rider2SelectedAttitude = RiderController.attitudes.Takeover;
                    Rider2SelectedAttitudeCrashRisk = BikesManager.crashRisk.takeoverCrashRisk;
                    Rider2SelectedSpeedCrashRisk = BikesManager.crashRisk.FastestCrashRisk;
                    setAttitudeBtnsInteractable(2);
                    setSendBtnActive(true, 2);
                }
            }

            /// <summary>
            /// Follow pairs the follow risk with the Faster speed risk.
            /// </summary>
            private void clickFollowBtn(int riderNumber)
            {
                if (riderNumber == 1)
                {
                    Rider1SelectedAttitude = RiderController.attitudes.Follow;
                    Rider1SelectedAttitudeCrashRisk = BikesManager.crashRisk.followCrashRisk;
                    Rider1SelectedSpeedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;
                    setAttitudeBtnsInteractable(1);
                    setSendBtnActive(true, 1);
                }
                else
                {
                    Rider2SelectedAttitude = RiderController.attitudes.Follow;
                    Rider2SelectedAttitudeCrashRisk = BikesManager.crashRisk.followCrashRisk;
                    Rider2SelectedSpeedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;
                    setAttitudeBtnsInteractable(2);
                    setSendBtnActive(true, 2);
                }
            }

            /// <summary>
            /// Defend also uses the Faster speed risk, with the defend attitude risk.
            /// </summary>
            private void clickDefendBtn(int riderNumber)
            {
                if (riderNumber == 1)
                {
                    Rider1SelectedAttitude = RiderController.attitudes.Defend;
                    Rider1SelectedAttitudeCrashRisk = BikesManager.crashRisk.defendCrashRisk;
                    Rider1SelectedSpeedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;
                    setAttitudeBtnsInteractable(1);
                    setSendBtnActive(true, 1);
                }
                else
                {
                    Rider2SelectedAttitude = RiderController.attitudes.Defend;
                    Rider2SelectedAttitudeCrashRisk = BikesManager.crashRisk.defendCrashRisk;
                    Rider2SelectedSpeedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;
                    setAttitudeBtnsInteractable(2);
                    setSendBtnActive(true, 2);
                }
            }

            /// <summary>
            /// Let pass pairs its attitude risk with the Fast speed risk, the lowest of the three
            /// speed levels used here.
            /// </summary>
            private void clickLetpassBtn(int riderNumber)
            {
                if (riderNumber == 1)
                {
                    Rider1SelectedAttitude = RiderController.attitudes.Letpass;
                    Rider1SelectedAttitudeCrashRisk = BikesManager.crashRisk.letPassCrashRisk;
                    Rider1SelectedSpeedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                    setAttitudeBtnsInteractable(1);
                    setSendBtnActive(true, 1);
                }
                else
                {
                    Rider2SelectedAttitude = RiderController.attitudes.Letpass;
                    Rider2SelectedAttitudeCrashRisk = BikesManager.crashRisk.letPassCrashRisk;
                    Rider2SelectedSpeedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                    setAttitudeBtnsInteractable(2);
                    setSendBtnActive(true, 2);
                }
            }

            /// <summary>
            /// Neutral maps to the attitudes.none member and restores the same pair initRider1 and
            /// initRider2 start with.
            /// </summary>
            private void clickNeutralBtn(int riderNumber)
            {
                if (riderNumber == 1)
                {
                    Rider1SelectedAttitude = RiderController.attitudes.none;
                    Rider1SelectedAttitudeCrashRisk = BikesManager.crashRisk.neutralAttitudeCrashRisk;
                    Rider1SelectedSpeedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                    setAttitudeBtnsInteractable(1);
                    setSendBtnActive(true, 1);
                }
                else
                {
                    Rider2SelectedAttitude = RiderController.attitudes.none;
                    Rider2SelectedAttitudeCrashRisk = BikesManager.crashRisk.neutralAttitudeCrashRisk;
                    Rider2SelectedSpeedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                    setAttitudeBtnsInteractable(2);
                    setSendBtnActive(true, 2);
                }
            }

            /// <summary>
            /// Applies the pending attitude through PlayerManager's per-attitude setter, then hides
            /// the send button. The pending selection is kept, but without ReadyToSend it no longer
            /// drives the preview.
            /// </summary>
            private void clickSendBtn(int riderNumber)
            {
                if (riderNumber == 1)
                {
                    switch (Rider1SelectedAttitude)
                    {
                        case RiderController.attitudes.Defend:
                            PlayerManager.setDefend(1);
                            break;

                        case RiderController.attitudes.Follow:
                            PlayerManager.setFollow(1);
                            break;

                        case RiderController.attitudes.Letpass:
                            PlayerManager.setLetpass(1);
                            break;

                        case RiderController.attitudes.none:
                            PlayerManager.setNoneAttitude(1);
                            break;

                        case RiderController.attitudes.Takeover:
                            PlayerManager.setTakeover(1);
                            break;

                        default:
                            break;
                    }
                    // Clearing ReadyToSend after applying means the next updateCrashRiskViews
                    // shows the bike's current risk in both texts.
                    setSendBtnActive(false, 1);
                }
                else
                {
                    switch (Rider2SelectedAttitude)
                    {
                        case RiderController.attitudes.Defend:
                            PlayerManager.setDefend(2);
                            break;

                        case RiderController.attitudes.Follow:
                            PlayerManager.setFollow(2);
                            break;

                        case RiderController.attitudes.Letpass:
                            PlayerManager.setLetpass(2);
                            break;

                        case RiderController.attitudes.none:
                            PlayerManager.setNoneAttitude(2);
                            break;

                        case RiderController.attitudes.Takeover:
                            PlayerManager.setTakeover(2);
                            break;

                        default:
                            break;
                    }
                    setSendBtnActive(false, 2);
                }
            }
        }
        #endregion
    }
}
