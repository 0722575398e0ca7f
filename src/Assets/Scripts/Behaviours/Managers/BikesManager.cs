/*
 * Spawns one bike-and-rider package per usable grid slot, gives each its stats, name and materials
 * from the team data, and keeps the packages ranked while the race runs. Static properties hand
 * the inspector-tuned settings (size, duel modifiers, speed modes, tire wear, crash risk, engine
 * failure) to other classes through the single instance set in Awake, so none of them may be read
 * before Awake has run. Start builds the grid lazily through the motos getter, places the bikes
 * and ranks them. After the start, Update recomputes pairwise distances, drops the per-lap
 * ordering cache, tracks the leader and updates the lap counter on every unpaused frame.
 * End-of-race and black-flag coroutines write final race times into the rider data and then fire
 * the scene-reload event.
 */
using FluffyUnderware.Curvy;
using TaldeNix.GALMELIA.Controllers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers.GameControllers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Behaviours.Managers.BikesControllers;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class BikesManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake. Every static accessor except segmentStatVariationValue dereferences
        /// it directly, so reading one before Awake throws a NullReferenceException.
        /// </summary>
        private static BikesManager _INSTANCE;

        [Space(10)]
        [Header("Bike size")]
        [SerializeField]
        private float _bikeHeight = 1.1f;

        [SerializeField]
        private float _bikeWidth = 0.7f;

        [SerializeField]
        private float _bikeLength = 2f;

        [Space(10)]
        [Header("Multiplicators")]
        [SerializeField]
        [Tooltip("Multiplicateur de distance de désactivement de duel après le dépassement d'une moto, plus le multiplicateur est grand, plus la moto qui dépasse devra être loin devant la moto dépassée pour désactiver le duel entre les deux")]
        private float _distanceMultiplicatorForDisablingDuel = 1f;

        [Space(10)]
        [SerializeField]
        private DistanceAlertController _distanceAlert;

        [Space(10)]
        [SerializeField]
        [Range(0, 999)]
        private int _minRandom = 800;

        [SerializeField]
        [Range(1, 1000)]
        private int _maxRandom = 850;

        [Space(10)]
        [SerializeField]
        [Tooltip("Plus le nombre est haut plus une moto ira vite à l'intérieur d'une courbe et inversement à l'extérieur")]
        private float _curveSpeedFactorModificator = 2f;

        [Header("Duel Factor modificators")]
        [Tooltip("Augmentation du facteur de duel pour gagner un duel en takeover")]
        [SerializeField]
        private float _takeoverFactorModificator = 3f;

        [Tooltip("Augmentation du facteur de duel pour gagner un duel en follow (un nombre négatif pour ne pas dépasser)")]
        [SerializeField]
        private float _followFactorModificator = -10f;

        [Tooltip("Augmentation du facteur de duel pour gagner un duel en defence")]
        [SerializeField]
        private float _defendFactorModificator = 3f;

        [Tooltip("Augmentation du facteur de duel pour gagner un duel en letpass (un nombre négatif pour laisser dépasser)")]
        [SerializeField]
        private float _letPassFactorModificator;

        [Space(20)]
        [SerializeField]
        [Tooltip("modification des stats en pourcentage quand la moto est en mode fast")]
        private int _fastPercent = -10;

        [SerializeField]
        [Tooltip("le pneu sera usée x fois plus vite quand on passe en mode faster")]
        private float _fastWheelLifetimeLoss = 1f;

        [SerializeField] 
        [Tooltip("modification des stats en pourcentage quand la moto est en mode faster")]
        private int _fasterPercent = -5;

        [SerializeField]
        [Tooltip("le pneu sera usée x fois plus vite quand on passe en mode faster")]
        private float _fasterWheelLifetimeLoss;

        [SerializeField]
        [Tooltip("modification des stats en pourcentage quand la moto est en mode fastest")]
        private int _fastestPercent;

        [SerializeField]
        [Tooltip("le pneu sera usée x fois plus vite quand on passe en mode fastest")]
        private float _fastestWheelLifetimeLoss;

        [Space(20)]
        [Header("Soft Tire")]
        [SerializeField]
        [Tooltip("Distance maximale en metres avant que le pneu soit completement usé")]
        private float _softTireMaxDistance;

        [SerializeField]
        [Tooltip("Bonus maximal appliqué au pneu")]
        private float _softTireMaxStatMoficator;

        [SerializeField]
        [Tooltip("Bonus minimal appliqué au pneu")]
        private float _softTireMinStatMoficator;

        [SerializeField]
        [Tooltip("Courbe de durée de vie du pneu (le point de départ doit obligatoirement être 0,1 et celui d'arrivée 1,0, toutes ses coordonnées doivent être comprises entre 0 et 1, la courbe ne doit jamais être croissante)")]
        private AnimationCurve _softTireCurve;

        [Space(20)]
        [Header("Medium Tire")]
        [SerializeField]
        [Tooltip("Distance maximale en metres avant que le pneu soit completement usé")]
        private float _mediumTireMaxDistance;

        [SerializeField]
        [Tooltip("Bonus maximal appliqué au pneu")]
        private float _mediumTireMaxStatMoficator;

        [SerializeField]
        [Tooltip("Bonus minimal appliqué au pneu")]
        private float _mediumTireMinStatMoficator;

        [SerializeField]
        [Tooltip("Courbe de durée de vie du pneu (le point de départ doit obligatoirement être 0,1 et celui d'arrivée 1,0, toutes ses coordonnées doivent être comprises entre 0 et 1, la courbe ne doit jamais être croissante)")]
        private AnimationCurve _mediumTireCurve;

        [Space(20)]
        [Header("Hard Tire")]
        [SerializeField]
        [Tooltip("Distance maximale en metres avant que le pneu soit completement usé")]
        private float _hardTireMaxDistance;

        [SerializeField]
        [Tooltip("Bonus maximal appliqué au pneu")]
        private float _hardTireMaxStatMoficator;

        [SerializeField]
        [Tooltip("Bonus minimal appliqué au pneu")]
        private float _hardTireMinStatMoficator;

        [SerializeField]
        [Tooltip("Courbe de durée de vie du pneu (le point de départ doit obligatoirement être 0,1 et celui d'arrivée 1,0, toutes ses coordonnées doivent être comprises entre 0 et 1, la courbe ne doit jamais être croissante)")]
        private AnimationCurve _hardTireCurve;

        [Space(20)]
        [Header("Rain Tire")]
        [SerializeField]
        [Tooltip("Distance maximale en metres avant que le pneu soit completement usé")]
        private float _rainTireMaxDistance;

        [SerializeField]
        [Tooltip("Bonus maximal appliqué au pneu")]
        private float _rainTireMaxStatMoficator;

        [SerializeField]
        [Tooltip("Bonus minimal appliqué au pneu")]
        private float _rainTireMinStatMoficator;

        [SerializeField]
        [Tooltip("Courbe de durée de vie du pneu (le point de départ doit obligatoirement être 0,1 et celui d'arrivée 1,0, toutes ses coordonnées doivent être comprises entre 0 et 1, la courbe ne doit jamais être croissante)")]
        private AnimationCurve _rainTireCurve;

        [Header("Base Crash Risk (%)")]
        [Tooltip("speed * attitude = crashRisk")]
        [SerializeField]
        private setterClass_CrashRisk _crashRisk;

        [Space(10)]
        [SerializeField]
        [Tooltip("Vitesse de croisière des motos en fin de course")]
        private float _endRaceTargetSpeed;

        [Space(10)]
        [Header("Riders Animations")]
        [SerializeField]
        [Tooltip("Distance en mètres avant que les riders en début de course passent en mesh top Speed")]
        private float _startRaceMeshDistance = 150f;

        [Space(10)]
        [Header("Engine Failure")]
        [SerializeField]
        [Tooltip("Force de friction lors de l'arrêt de la moto pendant un engine failure")]
        private float _engineFailureFriction = 20f;

        [SerializeField]
        [Tooltip("Valeur locale F du segment où l'on va informer au joueur qu'il a une engine failure (valeur toujours comprise entre 0 et 1)")]
        private float _engineFailureLocalFValue = 0.5f;

        [SerializeField]
        [Tooltip("Valeur locale F du segment où la moto va commencer à ralentir puis s'arrêter (valeur toujours comprise entre 0 et 1)")]
        private float _engineStopLocalFValue = 0.9f;

        [Space(10)]
        [Header("Debug")]
        [SerializeField]
        private TextMeshProUGUI _pitRandomRiderText;
        [SerializeField]
        private TextMeshProUGUI _sabotageRandomRiderText;

        #region Riders containers properties
        /// <summary>
        /// The accessors in this region read the singleton's serialized fields at call time, so
        /// inspector changes made during play show up immediately. Any derived values are computed
        /// on each read.
        /// </summary>
        public static float bikeHeight
        {
            get
            {
                return _INSTANCE._bikeHeight;
            }
        }

        public static float bikeLength
        {
            get
            {
                return _INSTANCE._bikeLength;
            }
        }

        public static float bikeWidth
        {
            get
            {
                return _INSTANCE._bikeWidth;
            }
        }

        public static float DistanceMultiplicatorForDisablingDuel
        {
            get
            {
                return _INSTANCE._distanceMultiplicatorForDisablingDuel;
            }
        }

        public static float takeoverFactorModificator
        {
            get
            {
                return _INSTANCE._takeoverFactorModificator;
            }
        }

        public static float followFactorModificator
        {
            get
            {
                return _INSTANCE._followFactorModificator;
            }
        }

        public static float defendFactorModificator
        {
            get
            {
                return _INSTANCE._defendFactorModificator;
            }
        }

        public static float letPassFactorModificator
        {
            get
            {
                return _INSTANCE._letPassFactorModificator;
            }
        }

        public static setterClass_CrashRisk crashRisk
        {
            get
            {
                return _INSTANCE._crashRisk;
            }
        }

        public static BikesManager INSTANCE
        {
            get
            {
                return _INSTANCE;
            }
        }

        public static int minRandom
        {
            get
            {
                return _INSTANCE._minRandom;
            }
        }

        public static int maxRandom
        {
            get
            {
                return _INSTANCE._maxRandom;
            }
        }

        /// <summary>
        /// The first read builds the whole grid through setMotos. The array returned is the live
        /// field, which setRacePosition re-sorts whenever a position is asked for, so an index does
        /// not keep pointing at the same bike.
        /// </summary>
        public static PackageBehaviour[] motos
        {
            get
            {
                _INSTANCE.setMotos();

                return _INSTANCE._motos;
            }
        }

        /// <summary>
        /// The first read clones _motos, so _motos must already exist, for example through an
        /// earlier read of motos. A null _motos makes the clone throw.
        /// </summary>
        public static PackageBehaviour[] motosWithoutCrashedRiders
        {
            get
            {
                _INSTANCE.setMotosWithoutCrashedRiders();

                return _INSTANCE._motosWithoutCrashedRiders;
            }
        }

        public static float fastPercent
        {
            get
            {
                // Dividing by 100f keeps the arithmetic in floating point: -10 gives -0.1 + 1 =
                // 0.9, while an integer division would give 0 + 1 = 1.
                return (_INSTANCE._fastPercent / 100f) + 1;
            }
        }

        public static float fasterPercent
        {
            get
            {
                return (_INSTANCE._fasterPercent / 100f) + 1;
            }
        }

        public static float fastWheelLifetimeLoss
        {
            get
            {
                return _INSTANCE._fastWheelLifetimeLoss;
            }
        }

        public static float fasterWheelLifetimeLoss
        {
            get
            {
                return _INSTANCE._fasterWheelLifetimeLoss;
            }
        }

        public static float fastestPercent
        {
            get
            {
                return (_INSTANCE._fastestPercent / 100f) + 1;
            }
        }

        public static float fastestWheelLifetimeLoss
        {
            get
            {
                return _INSTANCE._fastestWheelLifetimeLoss;
            }
        }

        public static float softTireMaxDistance
        {
            get
            {
                // Abrasivity acts as a percentage taken off the tire's life: at 0 the configured
                // distance is returned unchanged, and at 100 it drops to zero.
                return _INSTANCE._softTireMaxDistance * (1 - (RaceManager.Abrasivity / 100));
            }
        }

        public static float softTireMaxStatMoficator
        {
            get
            {
                return _INSTANCE._softTireMaxStatMoficator;
            }
        }

        public static float softTireMinStatMoficator
        {
            get
            {
                return _INSTANCE._softTireMinStatMoficator;
            }
        }

        public static AnimationCurve softTireCurve
        {
            get
            {
                return _INSTANCE._softTireCurve;
            }
        }

        public static float mediumTireMaxDistance
        {
            get
            {
                // Same abrasivity scaling as softTireMaxDistance. The rain and hard tire getters
                // follow the same formula.
                return _INSTANCE._mediumTireMaxDistance * (1 - (RaceManager.Abrasivity / 100));
            }
        }

        public static float mediumTireMaxStatMoficator
        {
            get
            {
                return _INSTANCE._mediumTireMaxStatMoficator;
            }
        }

        public static float mediumTireMinStatMoficator
        {
            get
            {
                return _INSTANCE._mediumTireMinStatMoficator;
            }
        }

        public static AnimationCurve mediumTireCurve
        {
            get
            {
                return _INSTANCE._mediumTireCurve;
            }
        }

        public static float hardTireMaxDistance
        {
            get
            {
                return _INSTANCE._hardTireMaxDistance * (1 - (RaceManager.Abrasivity / 100));
            }
        }

        public static float hardTireMaxStatMoficator
        {
            get
            {
                return _INSTANCE._hardTireMaxStatMoficator;
            }
        }

        public static float hardTireMinStatMoficator
        {
            get
            {
                return _INSTANCE._hardTireMinStatMoficator;
            }
        }

        public static AnimationCurve hardTireCurve
        {
            get
            {
                return _INSTANCE._hardTireCurve;
            }
        }

        public static float rainTireMaxDistance
        {
            get
            {
                return _INSTANCE._rainTireMaxDistance * (1 - (RaceManager.Abrasivity / 100));
            }
        }

        public static float rainTireMaxStatMoficator
        {
            get
            {
                return _INSTANCE._rainTireMaxStatMoficator;
            }
        }

        public static float rainTireMinStatMoficator
        {
            get
            {
                return _INSTANCE._rainTireMinStatMoficator;
            }
        }

        public static AnimationCurve rainTireCurve
        {
            get
            {
                return _INSTANCE._rainTireCurve;
            }
        }

        public static float curveSpeedFactorModificator
        {
            get
            {
                return _INSTANCE._curveSpeedFactorModificator;
            }
        }

        [Space(10)]
        [Header("Acceleration and deceleration")]
        [SerializeField]
        private setterClass_AccelerationDeceleration _accelerationDeceleration;
        /// <summary>
        /// Plain serializable holder so these values appear as a nested block in the inspector.
        /// This class only exposes it through accessorDeceleration.
        /// </summary>
        [Serializable]
        public class setterClass_AccelerationDeceleration
        {
            public float accelerationValue;
            public float decelerationValue;

            public AnimationCurve accelerationCurve;
            public AnimationCurve decelerationCurve;

            public float maxSpeedValue;
            public float minSpeedValue;

        }
        public static setterClass_AccelerationDeceleration accelerationDeceleration
        {
            get => _INSTANCE._accelerationDeceleration;
        }

        
        [Serializable]
        public class setterClass_CrashRisk
        {
            [Header("Speeds (%)")]
            public float FastCrashRisk = 1;
            public float FasterCrashRisk = 3;
            public float FastestCrashRisk = 10;
            [Header("Attitudes (%)")]
            public float neutralAttitudeCrashRisk = 1;
            public float takeoverCrashRisk = 5;
            public float followCrashRisk = 2;
            public float defendCrashRisk = 3;
            public float letPassCrashRisk = 0.8f;
            [Space(10)]
            [Tooltip("Distance pour ignorer l'attitude dans le calcule du crash risk")]
            public float crashDistanceToIgnoreAttitude = 50f;
            [Space(10)]
            [Tooltip("Max modificator for speed with opponent when takeover")]
            public float difSpeedCrashRiskMultiplicator = 1;
            /// <summary>
            /// Integer field, unlike the other risk values, which are floats.
            /// </summary>
            public int randomCrashRiskModificator = 2;
            public float crashFriction = 10;
            public float crashTestDelay = 1;
            [Header("Max tires crash risk by lifetime (%)")]
            public float maxTireCrashRisk = 5;
        }

        /// <summary>
        /// The only accessor that tolerates a missing instance. It then falls back to 10, the same
        /// value as the field's default, so it can be read before Awake or in a scene without a
        /// BikesManager.
        /// </summary>
        public static float segmentStatVariationValue
        {
            get
            {
                if (_INSTANCE == null) return 10;
                return _INSTANCE._segmentStatVariationValue;
            }
        }



        [Space(20)]
        [Tooltip("variation des stats dans les segments en pourcentage")]
        [SerializeField]
        private float _segmentStatVariationValue = 10;

        public static float breakFactor
        {
            get
            {
                // Caps the absolute base-speed difference used to widen the forward alert bands in
                // checkDistance. With the default 5, speeds of 120 and 110 contribute 5, not 10.
                return _INSTANCE._breakFactor;
            }
        }

        [Space(10)]
        [Tooltip("Le facteur de break représente la distance maximal entre 2 motos pour freiner")]
        [SerializeField]
        private float _breakFactor = 5f;

        public static DistanceAlertController distanceAlert
        {
            get
            {
                return _INSTANCE._distanceAlert;
            }
        }

        public static float EndRaceTargetSpeed
        {
            get
            {
                return _INSTANCE._endRaceTargetSpeed;
            }
        }

        public static float StartRaceMeshDistance
        {
            get
            {
                return _INSTANCE._startRaceMeshDistance;
            }
        }

        public static float EngineFailureFriction
        {
            get
            {
                return _INSTANCE._engineFailureFriction;
            }
        }

        public static float EngineFailureLocalFValue
        {
            get
            {
                return _INSTANCE._engineFailureLocalFValue;
            }
        }

        public static float EngineStopLocalFValue
        {
            get
            {
                return _INSTANCE._engineStopLocalFValue;
            }
        }

        public static bool Mindblast
        {
            get
            {
                return _INSTANCE._mindblast;
            }
            set
            {
                _INSTANCE._mindblast = value;
            }
        }

        public static int NumberOfCrashedMotos
        {
            get
            {
                return _INSTANCE._numberOfCrashedMotos;
            }
            set
            {
                _INSTANCE._numberOfCrashedMotos = value;
            }
        }

        /// <summary>
        /// Compared against NumberOfCrashedRidersForBlackFlag at the end of checkForBlackBlag. That
        /// routine resets it to 0 when the threshold is not reached.
        /// </summary>
        public static int NumberOfCrashedMotosInARow
        {
            get
            {
                return _INSTANCE._numberOfCrashedMotosInARow;
            }
            set
            {
                _INSTANCE._numberOfCrashedMotosInARow = value;
            }
        }

        /// <summary>
        /// True only while the checkForBlackBlag coroutine is running. It is set at the coroutine's
        /// first step and cleared at its last.
        /// </summary>
        public static bool CheckForBlackFlagRoutineStarted
        {
            get
            {
                return _INSTANCE._checkForBlackFlagRoutineStarted;
            }
        }

        public static bool BlackFlag
        {
            get
            {
                return _INSTANCE._blackFlag;
            }
        }

        /// <summary>
        /// Last lap count seen on the leader. setLapsTxt refreshes it, and it is 0 until the leader
        /// completes a lap.
        /// </summary>
        public static int Laps
        {
            get
            {
                return _INSTANCE._laps;
            }
        }
        #endregion

        /// <summary>
        /// Name of the event that ReloadMainScene sends to RaceManager.RaceManagementFSM. It is
        /// public, so other classes can fire the same transition.
        /// </summary>
        public const string LOAD_MANAGER_SCENE_STRING = "LoadManagerScene";
        /// <summary>
        /// Loaded through Resources.Load, so these paths are relative to a Resources folder and
        /// carry no file extension.
        /// </summary>
        private const string BIKE_AND_RIDER_RESOURCE_PATH = "BikesAndRiders/BikeAndRider";
        private const string PLAYER_TEAM_RIDER1_MAT_PATH = "BikesAndRiders/MAT_PlayerLowPolyRider1";
        private const string PLAYER_TEAM_RIDER2_MAT_PATH = "BikesAndRiders/MAT_PlayerLowPolyRider2";
        private const string PLAYER_TEAM_PIT_STOP_CREW_MAT_PATH = "BikesAndRiders/MAT_PlayerTeamPitStopCrew";

        /// <summary>
        /// Once setRacePosition has run, ordered from most to least traveled distance, so index 0
        /// is the leader. Crashed bikes stay in this array.
        /// </summary>
        private PackageBehaviour[] _motos;
        /// <summary>
        /// Starts as a clone of _motos. removeMotoFromArray shrinks it, and it is re-sorted
        /// alongside _motos.
        /// </summary>
        private PackageBehaviour[] _motosWithoutCrashedRiders;
        /// <summary>
        /// Per-frame cache of non-crashed bikes sorted by ascending splineDistance, their place
        /// within the current lap regardless of lap count. Update clears it so the next neighbour
        /// query rebuilds it from fresh positions.
        /// </summary>
        private PackageBehaviour[] _motosPositionOnLap;
        private bool _mindblast;
        private int _numberOfCrashedMotos;
        private int _numberOfCrashedMotosInARow;
        private bool _checkForBlackFlagRoutineStarted;
        private bool _blackFlag;
        /// <summary>
        /// Makes sure the pre-start lap label is written only once while waiting for the start.
        /// </summary>
        private bool _firstLapTxtSet;

        // Test all bikes distances
        private DistanceBetweenTwoMotos[] _distanceBetweenArray;

        /// <summary>
        /// Leader seen on the previous frame, used to detect a change of leader. setLapsTxt also
        /// reads it.
        /// </summary>
        private PackageBehaviour _firstBike;

        private int _laps;

        /// <summary>
        /// A second BikesManager throws here while the first instance stays registered, so the
        /// scene must hold exactly one.
        /// </summary>
        private void Awake()
        {
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
            }
            else
            {
                throw (new Exception("BikesManager ne peut pas être instancier plus d'une fois!"));
            }
        }

        /// <summary>
        /// Order matters. setBikesPackageOfTheMainScene reads motos, which spawns the bikes, so it
        /// has to come first; bikes are then placed, and only then ranked. Rider 2's crash-risk
        /// view is refreshed only when the player has a second rider.
        /// </summary>
        private void Start()
        {
            setBikesPackageOfTheMainScene();
            setBikesStartPosition();
            setRacePosition();
            UIManager.attitudeBtns.updateCrashRiskViews(1);

            //Change crash risk for 24 maces
            if(PlayerManager.checkIfPlayerRider2Exist()) //Awful unless we enable the bike on all positions
            {
                UIManager.attitudeBtns.updateCrashRiskViews(2);
            }

        }

        /// <summary>
        /// While paused nothing is updated at all. Before the start only the lap label is set,
        /// once. After the start, setLapsTxt must follow setFirstBike because it reads _firstBike,
        /// which is still null until setFirstBike has run.
        /// </summary>
        private void Update()
        {
            if (RaceManager.paused) return;
            if (RaceManager.raceStarted == false)
            {
                if (!_firstLapTxtSet)
                {
                    setLapsTxt(false);
                    _firstLapTxtSet = true;
                }
                return;
            }

            // The first call also builds the pair list. Every later call only refreshes the pairs'
            // distances.
            calculateDistanceBetweenAllMotos();
            // Invalidates the on-lap cache so getBikeForward and getBikeBackward rebuild it from
            // this frame's spline distances.
            setMotoPositionOnLapEmpty();
            setFirstBike();
            setLapsTxt(true);
        }

        /// <summary>
        /// Removes the package only from the non-crashed list, so it still counts in
        /// getMotoByPosition and getPositionByMoto. The package must be present: with no match,
        /// index stays -1 and RemoveAt throws ArgumentOutOfRangeException.
        /// </summary>
        public static void removeMotoFromArray(PackageBehaviour pPackage)
        {
            int index = -1;

            for (int i = 0; i < _INSTANCE._motosWithoutCrashedRiders.Length; i++)
            {
                if (_INSTANCE._motosWithoutCrashedRiders[i] == pPackage)
                {
                    index = i;
                    break;
                }
            }

            // Goes through a List to drop one element, then converts back to an array, because
            // arrays have a fixed length.
            List<PackageBehaviour> bList = new List<PackageBehaviour>(_INSTANCE._motosWithoutCrashedRiders);
            bList.RemoveAt(index);
            _INSTANCE._motosWithoutCrashedRiders = bList.ToArray();
        }

        /// <summary>
        /// Re-ranks before reading, so the answer reflects current distances. Positions are 1-based
        /// and clamped: with 24 bikes, 0 returns the leader and 30 returns the 24th bike.
        /// </summary>
        public static PackageBehaviour getMotoByPosition(int pos)
        {
            _INSTANCE.setRacePosition();

            if (pos < 1)
            {
                pos = 1;
            }
            else if (pos > _INSTANCE._motos.Length)
            {
                pos = _INSTANCE._motos.Length;
            }

            return _INSTANCE._motos[pos - 1];
        }

        /// <summary>
        /// Unlike getMotoByPosition, this neither re-ranks nor clamps. It uses the order left by
        /// the last setRacePosition, and pos must lie between 1 and the array length.
        /// </summary>
        public static PackageBehaviour getMotoByPositionWithoutCrashedRiders(int pos)
        {
            return _INSTANCE._motosWithoutCrashedRiders[pos - 1];
        }

        /// <summary>
        /// Re-ranks first, then searches by reference. Returns the 1-based position, or -1 when the
        /// package is not in _motos.
        /// </summary>
        public static int getPositionByMoto(PackageBehaviour pMoto)
        {
            _INSTANCE.setRacePosition();

            for (int i = 0; i < _INSTANCE._motos.Length; i++)
            {
                if (_INSTANCE._motos[i] == pMoto)
                {
                    // retourne la position : Position c'est l'index + 1
                    return (i + 1);
                }
            }

            return -1;
        }

        public static int getUserRider1Position()
        {
            return getPositionByMoto(PlayerManager.getPlayerMoto1());
        }

        public static int getUserRider2Position()
        {
            return getPositionByMoto(PlayerManager.getPlayerMoto2());
        }

        /// <summary>
        /// Récupère la moto devant la moto envoyer pour la distance lateral (sur un tour)
        /// </summary>
        /// <param name="pBike"></param>
        /// <returns></returns>
        public static PackageBehaviour getBikeForward(PackageBehaviour pBike)
        {
            // Walks the on-lap order, sorted by ascending splineDistance, and returns the entry
            // after pBike. For the bike furthest along the spline it wraps to the first entry,
            // because on a loop that bike is next ahead. With A at 10 m, B at 50 m and C at 300 m,
            // forward of A is B and forward of C is A. Returns null when pBike is not among the
            // non-crashed bikes.
            _INSTANCE.setMotoPositionOnLap();

            bool nextBike = false;

            foreach (PackageBehaviour tempBike in _INSTANCE._motosPositionOnLap)
            {
                if (nextBike)
                {
                    return tempBike;
                }

                if (pBike == tempBike) nextBike = true;
            }

            // Reached only when pBike was the last entry, so the loop ended before it could return
            // the following one.
            if (nextBike)
            {
                return _INSTANCE._motosPositionOnLap[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Récupère la moto derrière la moto envoyer pour la distance lateral (sur un tour)
        /// </summary>
        /// <param name="pBike"></param>
        /// <returns></returns>
        public static PackageBehaviour getBikeBackward(PackageBehaviour pBike)
        {
            // Mirror of getBikeForward. It returns the entry before pBike and wraps the first
            // entry to the last, so with A at 10 m, B at 50 m and C at 300 m, backward of A is C
            // and backward of C is B. Returns null when pBike is absent.
            _INSTANCE.setMotoPositionOnLap();

            PackageBehaviour lastMoto = null;

            foreach (PackageBehaviour tempBike in _INSTANCE._motosPositionOnLap)
            {
                if (pBike == tempBike)
                {
                    if (lastMoto == null)
                    {
                        return _INSTANCE._motosPositionOnLap[_INSTANCE._motosPositionOnLap.Length - 1];
                    }
                    else
                    {
                        return lastMoto;
                    }
                }

                lastMoto = tempBike;
            }

            return null;
        }

        /// <summary>
        /// Signed gap along the way spline that takes the start/finish seam into account. Of the
        /// raw difference, the difference with one spline length added to pMoto1, and the
        /// difference with one subtracted, it keeps the one with the smallest magnitude. With a
        /// 1000 m spline, pMoto1 at 10 and pMoto2 at 990, the raw value is -980 and the +1000 case
        /// gives 20, so it returns 20: pMoto1 is 20 m ahead across the line. A positive result
        /// means pMoto1 is ahead.
        /// </summary>
        public static float calculateLogicalDistance(PackageBehaviour pMoto1, PackageBehaviour pMoto2)
        {
            CurvySpline wayPointSpline = RaceManager.waySpline;

            float dist = 0;
            float dist2 = 0;

            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    dist = pMoto1.splineDistance - pMoto2.splineDistance;
                }
                else if (i == 1)
                {
                    dist2 = (pMoto1.splineDistance + wayPointSpline.Length) - pMoto2.splineDistance;
                    // The strict less-than keeps the earlier candidate on a tie.
                    dist = (Mathf.Abs(dist2) < Mathf.Abs(dist)) ? dist2 : dist;
                }
                else if (i == 2)
                {
                    dist2 = (pMoto1.splineDistance - wayPointSpline.Length) - pMoto2.splineDistance;
                    dist = (Mathf.Abs(dist2) < Mathf.Abs(dist)) ? dist2 : dist;
                }
            }

            return dist;
        }

        /// <summary>
        /// Runs its body only once, while _motos is null. It walks the grid container's children in
        /// hierarchy order and skips children without a GridStartPositionBehaviour. It then checks
        /// that every startingPosition is set and unique.
        /// </summary>
        public void setMotos()
        {
            if (_motos == null)
            {

                _motos = new PackageBehaviour[0];
                // New root object at the origin that parents every spawned bike.
                var motosContainer = new GameObject();
                motosContainer.name = "MotosContainer";
                motosContainer.transform.position = Vector3.zero;
                int i = 0;

                foreach (Transform item in RaceManager.GridStartPositionsContainer.transform)
                {
                    GridStartPositionBehaviour bGrid = item.GetComponent<GridStartPositionBehaviour>();

                    if (bGrid == null) continue;

                    // isActiveAndEnabled is false when either the slot's GameObject is inactive or
                    // the component is disabled. With more than 20 riders, such a slot has its
                    // GameObject reactivated and is used; otherwise it stays empty.
                    if (!bGrid.isActiveAndEnabled)
                    {
                        //Empty grid on weekends with only 20 riders is voluntary
                        //But on a bounced team, the gridPositions are already set up as there could be more riders to be able to bounce one team
                        if(GameGmanager.globalTeamsController.teamsRidersList.Count > 20) //Awful unless we enable the bike on all positions
                        {
                            item.gameObject.SetActive(true);
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // represente une moto AND un pilote
                    PackageBehaviour motoInstance = Resources.Load<PackageBehaviour>(BIKE_AND_RIDER_RESOURCE_PATH);
                    // Spawned at the slot's x and z with y forced to 0, taking the slot's
                    // rotation.
                    motoInstance = Instantiate(motoInstance, new Vector3(item.transform.position.x, 0.0f, item.transform.position.z), item.transform.rotation, motosContainer.transform);
                    motoInstance.startingPosition = bGrid.position;

                    // Grows the array by one per spawned bike and copies the old entries across,
                    // so after n bikes it holds exactly n entries.
                    PackageBehaviour[] bList = _motos;
                    this._motos = new PackageBehaviour[bList.Length + 1];

                    for (int j = 0; j < bList.Length; j++)
                    {
                        _motos[j] = bList[j];
                    }

                    // i equals the previous length here, so the new bike fills the freshly added
                    // last slot.
                    _motos[i++] = motoInstance;
                }

                // Indexed by startingPosition - 1, so positions must run from 1 to the number of
                // bikes. A larger number throws IndexOutOfRangeException instead of one of the
                // messages below.
                bool[] positionTestList = new bool[_motos.Length];

                for (i = 0; i < this._motos.Length; i++)
                {

                    if (_motos[i].startingPosition == 0)
                    {
                        throw (new Exception("Une GridStartPosition position n'a pas été défini!"));
                    }
                    else if (positionTestList[_motos[i].startingPosition - 1])
                    {
                        throw (new Exception("Deux GridStartPosition sont settées à la même position."));
                    }
                    else
                    {
                        positionTestList[_motos[i].startingPosition - 1] = true;
                    }
                }
            }
        }

        /// <summary>
        /// Takes a shallow copy of _motos the first time it is called, in whatever order _motos has
        /// at that moment. Later changes come only from removeMotoFromArray and the re-sorting in
        /// setRacePosition.
        /// </summary>
        public void setMotosWithoutCrashedRiders()
        {
            if (_motosWithoutCrashedRiders == null)
            {
                _motosWithoutCrashedRiders = (PackageBehaviour[])_motos.Clone();
            }
        }

        /// <summary>
        /// The motos getter ensures the grid exists. getMotoByPosition then re-ranks before reading
        /// the last slot.
        /// </summary>
        public static PackageBehaviour getLast()
        {
            return getMotoByPosition(motos.Length);
        }

        /// <summary>
        /// Retourne la dernière moto classé en tenant compte des crashs
        /// </summary>
        /// <returns></returns>
        public static PackageBehaviour getRealLast()
        {
            // Does not re-rank, so the answer reflects the order from the last setRacePosition
            // call.
            return getMotoByPositionWithoutCrashedRiders(_INSTANCE._motosWithoutCrashedRiders.Length);
        }

        public static PackageBehaviour getFirst()
        {
            return getMotoByPosition(1);
        }

        /// <summary>
        /// Each getMotoByPosition call re-ranks, so this method sorts three times when the leader
        /// changes. _firstBike is updated on every change, but RaceManager is told about the new
        /// leader only while its commentary routine runs.
        /// </summary>
        private void setFirstBike()
        {
            setRacePosition();

            if (_firstBike != getMotoByPosition(1))
            {
                _firstBike = getMotoByPosition(1);

                if (RaceManager.CommentaryRoutineIsRunning)
                {
                    RaceManager.LeaderRider = _firstBike;
                    RaceManager.HasALeaderCommentary = true;
                }
            }
        }

        /// <summary>
        /// Before the start it always shows lap 1. After the start it acts only when the leader's
        /// lap count differs from _laps, and it shows that count plus one, so a leader with 0
        /// completed laps shows lap 1. A weather forecast is requested each time the new count is a
        /// multiple of 3 (3, 6, 9).
        /// </summary>
        private void setLapsTxt(bool raceStarted)
        {
            if (raceStarted == false)
            {
                UIManager.setLapsTxt(1);
            }
            else
            {
                // Comparing against the current leader means a change of leader to a bike with a
                // different lap count also triggers an update.
                if (_laps == _firstBike.laps) return;
                _laps = _firstBike.laps;

                if (_laps % 3 == 0)
                    RaceManager.setWeatherForecast(_laps);

                UIManager.setLapsTxt(_firstBike.laps + 1);
            }
        }

        /// <summary>
        /// Sorts both arrays by ascending traveled distance and then reverses them, leaving the
        /// leader at index 0. Because the sort is stable and the whole array is then reversed,
        /// bikes with exactly equal distances swap their relative order on every call.
        /// </summary>
        private void setRacePosition()
        {
            setMotos();
            setMotosWithoutCrashedRiders();

            _motos = _motos.OrderBy(go => go.getTraveledDistance(false)).ToArray();
            _motosWithoutCrashedRiders = _motosWithoutCrashedRiders.OrderBy(go => go.getTraveledDistance(false)).ToArray();

            Array.Reverse(_motos);
            Array.Reverse(_motosWithoutCrashedRiders);
        }

        /// <summary>
        /// Builds the cache at most once per frame, from the non-crashed bikes only. It sorts them
        /// by ascending splineDistance, so a bike a lap down can sit between bikes on the leading
        /// lap.
        /// </summary>
        private void setMotoPositionOnLap()
        {
            if (_motosPositionOnLap == null)
            {
                _motosPositionOnLap = (PackageBehaviour[])_motosWithoutCrashedRiders.Clone();
                _motosPositionOnLap = _motosPositionOnLap.OrderBy(go => go.splineDistance).ToArray();
            }
        }

        /// <summary>
        /// Called each race frame by Update so that getBikeForward and getBikeBackward never use
        /// positions from an earlier frame.
        /// </summary>
        private void setMotoPositionOnLapEmpty()
        {
            _motosPositionOnLap = null;
        }

        /// <summary>
        /// Calcul toutes les distances lateral et forward entre les 24 motos. Ratio distance beetween two bikes en temps que facteur de difficulté.
        /// </summary>
        private void calculateDistanceBetweenAllMotos()
        {
            if (_distanceBetweenArray == null)
            {
                setRacePosition();

                // calcul le nombre de distances
                int position = 0;
                int count = 0;

                foreach (PackageBehaviour tempMoto1 in _motos)
                {
                    // The pre-increment makes the bike at index p count the n - p - 1 bikes after
                    // it, matching the nested loop that fills the array below.
                    for (int i = ++position; i < _motos.Length; i++)
                    {
                        count++;
                    }
                }

                _distanceBetweenArray = new DistanceBetweenTwoMotos[count];
                position = 0;
                count = 0;

                // calcul les distances
                foreach (PackageBehaviour tempMoto1 in _motos)
                {
                    for (int i = position + 1; i < _motos.Length; i++)
                    {
                        _distanceBetweenArray[count++] = new DistanceBetweenTwoMotos(tempMoto1, _motos[i]);
                    }

                    position++;
                }
            }

            foreach (DistanceBetweenTwoMotos dis in _distanceBetweenArray)
            {
                dis.calculateDistance();
            }
        }

        /// <summary>
        /// Reads motos through the getter, so it is safe even if the grid had not been built yet.
        /// </summary>
        private void setBikesStartPosition()
        {
            foreach (PackageBehaviour motoItem in motos)
            {
                motoItem.setStartedPosition();
            }
        }

        /// <summary>
        /// Looks up each bike's rider by startingPosition - 1, so teamsRidersList must be ordered
        /// by grid position. Outside debug mode, player bikes get the rider's own corner entry,
        /// corner exit and top speed. Every other bike gets the average of rider, crew chief and
        /// bike stats plus one random offset. All stats are scaled by 1000 before setStats.
        /// Example: rider 0.8, chief 0.6, bike 0.7 average 0.7; an offset of 0.02 gives 0.72, and
        /// the bike receives 720.
        /// </summary>
        private void setBikesPackageOfTheMainScene()
        {
            RiderData rData;

            GameObject crewChiefGO;
            GameObject bikeGO;

            float topSpeedStat;
            float riderTopSpeedStat;
            float crewChiefTopSpeedStat;
            float bikeTopSpeedStat;
            float riderCornerEntryStat;
            float riderCornerExitStat;
            float crewChiefCornerEntryStat;
            float crewChiefCornerExitStat;
            float bikeCornerEntryStat;
            float bikeCornerExitStat;

            for (int i = 0; i < motos.Length; i++)
            {
                rData = GameGmanager.globalTeamsController.teamsRidersList[motos[i].startingPosition - 1];

                // Test if this bike is one of player's bike AND is not in debug
                if (rData.team.isPlayerTeam && !GameGmanager.DebugMode)
                {
                    _motos[i].setStats((rData.Characteristics.CornerEntry * 1000), (rData.Characteristics.CornerExit * 1000), (rData.Characteristics.TopSpeed * 1000));
                }
                else
                {
                    riderCornerEntryStat = rData.Characteristics.CornerEntry;
                    riderCornerExitStat = rData.Characteristics.CornerExit;
                    riderTopSpeedStat = rData.Characteristics.TopSpeed;

                    if (rData.Information.IsRider1)
                    {
                        if (!GameGmanager.DebugMode)
                        {
                            // Crew chief and bike IDs are 1-based indexes into the saved data
                            // lists. Rider 1 reads Crew1's IDs here, and rider 2 reads Crew2's IDs
                            // in the other branch.
                            crewChiefGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[rData.team.Crew1.CrewChief1ID - 1];
                            bikeGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[rData.team.Crew1.Bike1ID - 1];
                        }
                        else
                        {
                            crewChiefGO = (GameObject)DebugRaceManager.CrewChiefsArrayList[rData.team.Crew1.CrewChief1ID - 1];
                            bikeGO = (GameObject)DebugRaceManager.ManufacturersArrayList[rData.team.Crew1.Bike1ID - 1];
                        }

                        crewChiefCornerEntryStat = crewChiefGO.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        crewChiefCornerExitStat = crewChiefGO.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        crewChiefTopSpeedStat = crewChiefGO.GetComponent<CrewChiefData>().Characteristics.TopSpeed;

                        bikeCornerEntryStat = bikeGO.GetComponent<BikeData>().Characteristics.CornerEntry;
                        bikeCornerExitStat = bikeGO.GetComponent<BikeData>().Characteristics.CornerExit;
                        bikeTopSpeedStat = bikeGO.GetComponent<BikeData>().Characteristics.TopSpeed;

                        // A single draw per bike is added to all three stats, so they shift
                        // together. UnityEngine.Random.Range with float arguments can return
                        // either bound.
                        float malus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        riderCornerEntryStat = ((riderCornerEntryStat + crewChiefCornerEntryStat + bikeCornerEntryStat) / 3) + malus;
                        riderCornerExitStat = ((riderCornerExitStat + crewChiefCornerExitStat + bikeCornerExitStat) / 3) + malus;
                        topSpeedStat = ((riderTopSpeedStat + crewChiefTopSpeedStat + bikeTopSpeedStat) / 3) + malus;
                    }
                    else
                    {
                        if (!GameGmanager.DebugMode)
                        {
                            crewChiefGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.CrewChiefsArrayList[rData.team.Crew2.CrewChief2ID - 1];
                            bikeGO = (GameObject)MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList[rData.team.Crew2.Bike2ID - 1];
                        }
                        else
                        {
                            crewChiefGO = (GameObject)DebugRaceManager.CrewChiefsArrayList[rData.team.Crew2.CrewChief2ID - 1];
                            bikeGO = (GameObject)DebugRaceManager.ManufacturersArrayList[rData.team.Crew2.Bike2ID - 1];
                        }

                        crewChiefCornerEntryStat = crewChiefGO.GetComponent<CrewChiefData>().Characteristics.CornerEntry;
                        crewChiefCornerExitStat = crewChiefGO.GetComponent<CrewChiefData>().Characteristics.CornerExit;
                        crewChiefTopSpeedStat = crewChiefGO.GetComponent<CrewChiefData>().Characteristics.TopSpeed;

                        bikeCornerEntryStat = bikeGO.GetComponent<BikeData>().Characteristics.CornerEntry;
                        bikeCornerExitStat = bikeGO.GetComponent<BikeData>().Characteristics.CornerExit;
                        bikeTopSpeedStat = bikeGO.GetComponent<BikeData>().Characteristics.TopSpeed;

                        float malus = UnityEngine.Random.Range(GameGmanager.MaxFlatMalusForAI, GameGmanager.MaxFlatBonusForAI);

                        riderCornerEntryStat = ((riderCornerEntryStat + crewChiefCornerEntryStat + bikeCornerEntryStat) / 3) + malus;
                        riderCornerExitStat = ((riderCornerExitStat + crewChiefCornerExitStat + bikeCornerExitStat) / 3) + malus;
                        topSpeedStat = ((riderTopSpeedStat + crewChiefTopSpeedStat + bikeTopSpeedStat) / 3) + malus;
                    }
                    _motos[i].setStats((riderCornerEntryStat * 1000), (riderCornerExitStat * 1000), (topSpeedStat * 1000));
                }

                _motos[i].myRider.setName(rData.Information.Name);

                _motos[i].color = rData.team.Information.color;

                //Team Colory bike
                _motos[i].motoMeshRenderer.materials = new Material[] {
                    rData.team.Information.bikeMaterial
                };

                //Team's colory material for gui pellet
                _motos[i].pelletColorMeshRenderer.material.color = rData.team.Information.color;

                _motos[i].pitStopCrew1MeshRenderer.materials = new Material[] { Resources.Load<Material>(PLAYER_TEAM_PIT_STOP_CREW_MAT_PATH) };
                _motos[i].pitStopCrew2MeshRenderer.materials = new Material[] { Resources.Load<Material>(PLAYER_TEAM_PIT_STOP_CREW_MAT_PATH) };
                _motos[i].pitStopCrew3MeshRenderer.materials = new Material[] { Resources.Load<Material>(PLAYER_TEAM_PIT_STOP_CREW_MAT_PATH) };
                _motos[i].pitStopCrew4MeshRenderer.materials = new Material[] { Resources.Load<Material>(PLAYER_TEAM_PIT_STOP_CREW_MAT_PATH) };

                // The pellet starts hidden. Only its colour is prepared here.
                _motos[i].pellet.SetActive(false);

                // AI riders take their team's crew material, while player riders use the fixed
                // materials loaded from Resources.
                if (!rData.team.isPlayerTeam)
                {
                    if (rData.Information.IsRider1)
                        _motos[i].riderMeshRenderer.materials = new Material[] { rData.team.Crew1.rider1Material };
                    else
                        _motos[i].riderMeshRenderer.materials = new Material[] { rData.team.Crew2.rider2Material };
                }
                else
                {
                    if (rData.Information.IsRider1)
                        _motos[i].riderMeshRenderer.materials = new Material[] { Resources.Load<Material>(PLAYER_TEAM_RIDER1_MAT_PATH) };
                    else
                        _motos[i].riderMeshRenderer.materials = new Material[] { Resources.Load<Material>(PLAYER_TEAM_RIDER2_MAT_PATH) };
                }

                _motos[i].isPlayerPackage = rData.team.isPlayerTeam;

                // Only player bikes show the coloured disk. On other bikes its renderer is
                // switched off.
                if (_motos[i].isPlayerPackage)
                {
                    _motos[i].playerDiskMeshRenderer.material.color = rData.team.Information.color;
                }
                else
                {
                    _motos[i].playerDiskMeshRenderer.enabled = false;
                }

                // Every package, player or AI, is passed to PlayerManager.addPlayerMoto.
                PlayerManager.addPlayerMoto(_motos[i]);
            }

            // Rider 1's panel is always filled. Rider 2's panel is filled only when the player has
            // a second rider.
            if (!PlayerManager.checkIfPlayerRider2Exist())
            {
                UIManager.SetRider1Infos(GameGmanager.globalTeamsController
                    .GetRiderDataByName(PlayerManager.getPlayerMoto1().myRider.getName()));
            }
            else
            {
                UIManager.SetRider1Infos(GameGmanager.globalTeamsController
                    .GetRiderDataByName(PlayerManager.getPlayerMoto1().myRider.getName()));
                UIManager.SetRider2Infos(GameGmanager.globalTeamsController
                    .GetRiderDataByName(PlayerManager.getPlayerMoto2().myRider.getName()));
            }
        }

        /// <summary>
        /// Snapshots the current race time, segment number and lap into each bike, including
        /// crashed ones, for the simulation that checkForBlackBlag starts through
        /// SimuleAndReloadMainScene. Each rider's segment must carry a SegmentBehaviour.
        /// </summary>
        public static void setRidersDatasForSimulation()
        {
            foreach (PackageBehaviour tempBike in _INSTANCE._motos)
            {
                tempBike.RaceTimeToAddForSimulation = RaceManager.raceTime;
                tempBike.CurrentSegmentNumberForSimulation = tempBike.myRider.segment.GetComponent<SegmentBehaviour>().SegmentNumber;
                tempBike.CurrentLapForSimulation = tempBike.laps;
            }
        }

        /// <summary>
        /// Returns as soon as one bike is still racing, meaning not finished, not blue-flagged, not
        /// crashed and without a dead engine. Otherwise it writes every rider's result, marks the
        /// race finished and starts the reload and the sound fade-out.
        /// </summary>
        public static void checkIfRaceIsFinished()
        {
            foreach (PackageBehaviour item in _INSTANCE._motos)
            {
                if (!item.myRider.finished && !item.HaveBeenBlueFlaged && !item.inCrash && !item.EngineDead)
                {
                    return;
                }
            }

            GlobalTeamsController gtc = GameGmanager.globalTeamsController;

            foreach (PackageBehaviour item in _INSTANCE._motos)
            {
                string riderName = item.myRider.getName();
                RiderData riderData = gtc.GetRiderDataByName(riderName);

                if (item.inCrash || item.EngineDead)
                {
                    // A crashed or engine-dead bike gets 100000 minus its CrashPosition in place
                    // of a real time.
                    riderData.raceTime = 100000 - item.CrashPosition;
                    riderData.HasCrashed = true;
                }
                else if (item.HaveBeenBlueFlaged)
                {
                    // A blue-flagged bike's time comes from its current rank among n bikes: with
                    // 24 bikes, position 20 gives 100000 - 5*40 = 99800 and position 24 gives
                    // 99960, so a better position yields a smaller value.
                    riderData.raceTime = 100000 - (((_INSTANCE._motos.Length) + 1 - getPositionByMoto(item)) * 40);
                    riderData.NumberOfLapsFinished = item.laps;
                }
                else
                {
                    riderData.raceTime = item.finishedRaceTime;
                    riderData.NumberOfLapsFinished = item.laps;
                }
            }

            GameGmanager.raceController.raceFinished = true;
            GameGmanager.raceController.FirstMotoHasArrived = false;

            // Both coroutines run on this instance, so they stop if the manager is disabled or
            // destroyed.
            _INSTANCE.StartCoroutine(_INSTANCE.ReloadMainScene());
            _INSTANCE.StartCoroutine(RaceStartBehaviour.FadeOutRaceAmbientSound());
        }

        /// <summary>
        /// Starts a new coroutine on every call. Callers can check CheckForBlackFlagRoutineStarted
        /// to avoid starting overlapping checks.
        /// </summary>
        public static void StartCheckForBlackFlagRoutine()
        {
            _INSTANCE.StartCoroutine(_INSTANCE.checkForBlackBlag());
        }

        public static void StartSetFinishedRaceTimeRoutine()
        {
            _INSTANCE.StartCoroutine(_INSTANCE.setFinishedRaceTime());
        }

        /// <summary>
        /// WaitForSeconds follows Time.timeScale, so the delay stretches if time is slowed.
        /// </summary>
        private IEnumerator ReloadMainScene()
        {
            yield return new WaitForSeconds(GameGmanager.raceController.timeAfterFinishedRace);

            RaceManager.RaceManagementFSM.SendEvent(LOAD_MANAGER_SCENE_STRING);
        }

        /// <summary>
        /// Waits until TimeBeforeCheckingForBlackFlag of race time has passed, counting only
        /// unpaused frames, so a pause lengthens the wait. If enough bikes crashed in a row it
        /// raises the black flag and records every rider's result. Otherwise it resets the in-a-row
        /// count and, when the player's riders have crashed, simulates the rest of the race.
        /// </summary>
        private IEnumerator checkForBlackBlag()
        {
            _checkForBlackFlagRoutineStarted = true;
            float timer = 0;

            while (timer < GameGmanager.raceController.TimeBeforeCheckingForBlackFlag)
            {
                if (!RaceManager.paused)
                {
                    timer += RaceManager.raceDeltaTime();
                }

                yield return new WaitForEndOfFrame();
            }

            if (_numberOfCrashedMotosInARow >= GameGmanager.raceController.NumberOfCrashedRidersForBlackFlag)
            {
                _blackFlag = true;

                // Show black flag
                UIManager.ShowBlackFlag();

                RaceManager.StopCommentaryRoutine();
                RaceManager.StopCommentaryRoutineWithDelay();

                UIManager.commentaryUIController.setBlackFlagCommentary();
                UIManager.ShowBlackFlagCommentary();

                GlobalTeamsController gtc = GameGmanager.globalTeamsController;

                foreach (PackageBehaviour item in _motos)
                {
                    string riderName = item.myRider.getName();
                    RiderData riderData = gtc.GetRiderDataByName(riderName);

                    // Bikes that setFinishedRaceTime flagged as crashed in an earlier lap get a
                    // crash time. All others keep the time copied by setFinishedRaceTime and are
                    // credited with the track's full lap count.
                    if (item.inCrashInAnotherLap)
                    {
                        riderData.raceTime = 100000 - item.CrashPosition;
                        riderData.HasCrashed = true;
                    }
                    else
                    {
                        riderData.raceTime = item.finishedRaceTime;
                        riderData.NumberOfLapsFinished = RaceManager.CurrentTrackNumberOfLaps;

                        if (item.inCrash)
                        {
                            riderData.HasCrashedInBlackFlagLap = true;
                        }
                        else
                        {
                            riderData.HasCrashedInBlackFlagLap = false;
                        }
                    }
                }

                GameGmanager.raceController.raceFinished = true;
                GameGmanager.raceController.FirstMotoHasArrived = false;

                StartCoroutine(_INSTANCE.ReloadMainScene());
                StartCoroutine(RaceStartBehaviour.FadeOutRaceAmbientSound());
            }
            else
            {
                // Starts the next sequence from zero, so only crashes within one check window can
                // trigger the flag.
                _numberOfCrashedMotosInARow = 0;

                if (PlayerManager.playersRidersIsCrashed())
                {
                    setRidersDatasForSimulation();

                    // _motos[0] is the leader as of the last re-rank. Only that bike runs the
                    // simulation coroutine.
                    StartCoroutine(_motos[0].SimuleAndReloadMainScene());
                    StartCoroutine(RaceStartBehaviour.FadeOutRaceAmbientSound());
                }
            }

            _checkForBlackFlagRoutineStarted = false;
        }

        /// <summary>
        /// Waits until the end of the current frame, then freezes each bike's state. Bikes that are
        /// crashed or engine-dead are marked as crashed in another lap, and any engine failure is
        /// recorded on the rider. All other bikes get their pending finishedRaceTimeTemp copied
        /// into finishedRaceTime, which checkForBlackBlag later reads.
        /// </summary>
        private IEnumerator setFinishedRaceTime()
        {
            yield return new WaitForEndOfFrame();

            GlobalTeamsController gtc = GameGmanager.globalTeamsController;

            foreach (PackageBehaviour item in _motos)
            {
                if (item.inCrash || item.EngineDead)
                {
                    item.inCrashInAnotherLap = true;
                    if (item.EngineDead)
                    {
                        gtc.GetRiderDataByName(item.myRider.getName()).HadEngineFailure = true;
                    }
                }
                else
                {
                    item.finishedRaceTime = item.finishedRaceTimeTemp;
                }
            }
        }

        /// <summary>
        /// Draws one index in the range 0 to Length-1. If it lands on a player bike or on one
        /// already waiting to pit, the call does nothing and does not retry.
        /// </summary>
        public void SendRandomAIRiderToPit()
        {
            int randomInt = UnityEngine.Random.Range(0, _motos.Length);

            if (!_motos[randomInt].PitStopWanted && !_motos[randomInt].isPlayerPackage)
            {
                _motos[randomInt].PitStopWanted = true;
                _pitRandomRiderText.text = _motos[randomInt].myRider.getName();
            }
        }

        /// <summary>
        /// Uses the same single-draw selection and skip rule as SendRandomAIRiderToPit, but sets
        /// SabotageModificator on the chosen bike.
        /// </summary>
        public void SabotageRandomBike(float sabotageValue)
        {
            int randomInt = UnityEngine.Random.Range(0, _motos.Length);

            if (!_motos[randomInt].PitStopWanted && !_motos[randomInt].isPlayerPackage)
            {
                _motos[randomInt].SabotageModificator = sabotageValue;
                _sabotageRandomRiderText.text = _motos[randomInt].myRider.getName();
            }
        }

        /// <summary>
        /// Flags every bike, player bikes included.
        /// </summary>
        public void SendAllRidersToPit()
        {
            foreach (PackageBehaviour item in _motos)
            {
                item.PitStopWanted = true;
            }
        }

        #region DistanceBetweenTwoMotos Class

        /// <summary>
        /// Threshold multipliers for the alert bands: a smaller factor means a closer and more
        /// severe band. They are public, static and writable, so changing one affects every pair
        /// from the next frame on.
        /// </summary>
        public static float GREEN_FACTOR = 1.9f;
        public static float YELLOW_FACTOR = 1.7f;
        public static float RED_FACTOR = 1.4f;
        public static float BLACK_FACTOR = 1f;
        public static float LATERAL_ADJUSTMENT = 1.5f;

        /// <summary>
        /// One unordered pair of bikes. It caches their absolute lateral and forward gaps and
        /// reports alert levels to both bikes.
        /// </summary>
        private class DistanceBetweenTwoMotos
        {
            private float _lateralDistance;
            private float _forwardDistance;

            private PackageBehaviour[] _motos = new PackageBehaviour[2];

            public DistanceBetweenTwoMotos(PackageBehaviour pMoto1, PackageBehaviour pMoto2)
            {
                _motos[0] = pMoto1;
                _motos[1] = pMoto2;

                // Computes the distances once on construction, so the alerts apply from the first
                // frame.
                calculateDistance();
            }

            public float lateralDistance
            {
                get
                {
                    return _lateralDistance;
                }
            }

            public float forwardDistance
            {
                get
                {
                    return _forwardDistance;
                }
            }

            public PackageBehaviour[] motos
            {
                get
                {
                    return _motos;
                }
            }

            /// <summary>
            /// Does nothing when either bike is crashed or engine-dead, so the last computed
            /// distances stay stored. The forward gap is the plain absolute difference of the two
            /// splineDistance values.
            /// </summary>
            public void calculateDistance()
            {
                if (_motos[0].inCrash || _motos[1].inCrash || _motos[0].EngineDead || _motos[1].EngineDead) return;

                _lateralDistance = Mathf.Abs(_motos[0].lateralPosition - _motos[1].lateralPosition);
                _forwardDistance = Mathf.Abs(_motos[0].splineDistance - _motos[1].splineDistance);

                checkDistance();
            }

            /// <summary>
            /// Maps each gap to a band. With the default 0.7 width, lateral gaps below 0.7, 1.47,
            /// 1.785 and 1.995 are black, red, yellow and green, and anything wider is none. With
            /// the default 2 length and a speed difference of 3, forward red, yellow and green
            /// apply below 7, 8.5 and 9.5 times their modifier, and black applies below 2 times its
            /// own. Both bikes are notified, each with the other as argument, only when both bands
            /// are set.
            /// </summary>
            private void checkDistance()
            {
                RiderController.alertDistance latDist = RiderController.alertDistance.none;
                RiderController.alertDistance fwDist = RiderController.alertDistance.none;
                float breakDif = _motos[0].myBike.baseSpeed - _motos[1].myBike.baseSpeed;

                breakDif = Mathf.Abs(breakDif);

                // Clamps the speed difference to breakFactor. The black forward band ignores it,
                // while the other bands widen with it.
                breakDif = breakDif > breakFactor ? breakFactor : breakDif;

                if (_lateralDistance < bikeWidth * BLACK_FACTOR)
                {
                    latDist = RiderController.alertDistance.black;
                }
                else if (_lateralDistance < bikeWidth * LATERAL_ADJUSTMENT * RED_FACTOR)
                {
                    latDist = RiderController.alertDistance.red;
                }
                else if (_lateralDistance < bikeWidth * LATERAL_ADJUSTMENT * YELLOW_FACTOR)
                {
                    latDist = RiderController.alertDistance.yellow;
                }
                else if (_lateralDistance < bikeWidth * LATERAL_ADJUSTMENT * GREEN_FACTOR)
                {
                    latDist = RiderController.alertDistance.green;
                }

                if (_forwardDistance < bikeLength * BLACK_FACTOR * distanceAlert.blackAlertModificator)
                {
                    fwDist = RiderController.alertDistance.black;
                }
                else if (_forwardDistance < ((bikeLength * RED_FACTOR) + (breakDif * RED_FACTOR)) * distanceAlert.redAlertModificator)
                {
                    fwDist = RiderController.alertDistance.red;
                }
                else if (_forwardDistance < ((bikeLength * YELLOW_FACTOR) + (breakDif * YELLOW_FACTOR)) * distanceAlert.yellowAlertModificator)
                {
                    fwDist = RiderController.alertDistance.yellow;
                }
                else if (_forwardDistance < ((bikeLength * GREEN_FACTOR) + (breakDif * GREEN_FACTOR)) * distanceAlert.greenAlertModificator)
                {
                    fwDist = RiderController.alertDistance.green;
                }

                // A pair that is outside the green band on either axis produces no call here at
                // all.
                if ((fwDist != RiderController.alertDistance.none) && (latDist != RiderController.alertDistance.none))
                {
                    _motos[0].distanceChecked(_motos[1], latDist, fwDist);
                    _motos[1].distanceChecked(_motos[0], latDist, fwDist);
                }
            }
        }
        #endregion
    }
}
