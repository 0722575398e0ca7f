/*
 * Simulates one motorbike-and-rider unit during a race in Unity. Once the race has started and is
 * not paused, each frame advances the bike and rider controllers, places the object on the way
 * spline or the pit-stop spline from a distance and a lateral offset, and samples a smoothed
 * speed. A coroutine regularly recomputes heading and lean from the rider's current segment.
 * Corner crash rolls, crash and engine-stall animation, pit stops and AI tire and attitude choices
 * share state through flags read by Update and several coroutines. Effective stats are base stats
 * multiplied by attitude, power-up, tire and per-segment factors. When no player rider is left
 * racing, the remaining results are estimated by lap simulation before a scene-change event is
 * sent.
 */
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Controllers;
using FluffyUnderware.Curvy;
using System;
using System.Collections.Generic;
using System.Collections;
using TaldeNix.GALMELIA.Behaviours.PackageControllers;
using GlobalManagers = TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TMPro;
using static TaldeNix.GALMELIA.Controllers.wheelsController;

namespace TaldeNix.GALMELIA.Behaviours {
    public class PackageBehaviour : MonoBehaviour {

        //[TEST]
        [Header("--- GameObject qui suit la spline centrale [pour les test seulement] ---")]
        [SerializeField] public GameObject centralCheckerSphere;

        /// <summary>
        /// Base stats shown in the inspector. In Start, the private setStats replaces them with the
        /// bike/rider average unless the global game manager is already instantiated. The public
        /// setStats overload writes them directly. The cornerEntry, cornerExit and topSpeed
        /// properties multiply them by every modifier.
        /// </summary>
        [Header("--- Moto Package Stats [-1 = Random stat] ---")]
        [SerializeField, Range(-1, 1000)]
        private float _cornerEntry = -1;
        [SerializeField, Range(-1, 1000)]
        private float _cornerExit = -1;
        [SerializeField, Range(-1, 1000)]
        private float _topSpeed = -1;
        /// <summary>
        /// Starting grid position, only stored and exposed here through startingPosition.
        /// </summary>
        [SerializeField, Tooltip("Position du début de la course")]
        private int _startingPosition;

        /// <summary>
        /// Chooses between the player and AI paths. AI packages get default crash risks in Start
        /// and a start tire on their first frame. Player packages drive the crash and pit-stop UI
        /// updates.
        /// </summary>
        public bool isPlayerPackage;

        /// <summary>
        /// Derived in setAngle from how far the point one spline unit ahead lies from the bike,
        /// raised to a configured exponent. It stays at 1 until the first setAngle call.
        /// </summary>
        private float _curveSpeedFactor = 1;
        private float _powerUpStatsModificator = 1;
        private float _wheelLifetimeModificator = 1;
        private float _weatherLifetimeModificator = 1;
        /// <summary>
        /// Defaults to 100, while the other multipliers default to 1. Here it is only read and
        /// written through PowerUpLifetimeModificator.
        /// </summary>
        private float _powerUpLifetimeModificator = 100;
        /// <summary>
        /// Recomputed every running frame by checkTireAndWaterOnTrack from the tire compound, the
        /// rider attitude and the track water level. A value of 1 means no weather effect.
        /// </summary>
        private float _weatherCrashRisk = 1;
        private float _weatherPerformanceModificator = 1;
        /// <summary>
        /// Reset to 1 after a pit stop that replaces a failed tire or repairs the bike. Otherwise
        /// it is only set through SabotageModificator.
        /// </summary>
        private float _sabotageModificator = 1;
        /// <summary>
        /// Per-segment random multiplier drawn by getRandomStatVariation, so it is never above 1.
        /// It applies to the live stats but not to the Simulation stats.
        /// </summary>
        private float _segmentStatVariation = 1;
        /// <summary>
        /// True while on the main way spline and false on the pit-stop spline. It decides which
        /// distance field setPosition and the lean coroutine use, and corner crash rolls only
        /// happen while it is true.
        /// </summary>
        private bool _waySplineIsSelected = true;
        private Color _color = Color.white;

        private RiderController _myRider;
        private Quaternion _currentLeanRotation = Quaternion.AngleAxis(0, Vector3.forward);
        private BikeController _myBike;
        private float _curveAngle;
        /// <summary>
        /// Distance along the way spline. It is compared with _crashTestPos for corner crashes and
        /// added to laps × spline length in getTraveledDistance.
        /// </summary>
        private float _splineDistance;
        private float _pitStopSplineDistance;
        /// <summary>
        /// Signed sideways offset from the spline centre. getPosition places positive values to the
        /// right of the direction of travel.
        /// </summary>
        private float _lateralPosition;
        private int _counterSection;
        /// <summary>
        /// Lap time at the previous section mark. setSectionTime subtracts it to get the time spent
        /// in the section just finished.
        /// </summary>
        private float _sectionTimeAccumulated;
        /// <summary>
        /// Lets the AI start tire be picked once, on the first Update, even before the race has
        /// started.
        /// </summary>
        private bool _firstFrame = true;
        private bool _startBeforeFinishLine;
        /// <summary>
        /// Attitude-dependent stat multiplier. Start sets the fast value, and the attitude routine
        /// switches it between the fast, faster and fastest values.
        /// </summary>
        private float _statsModificator;
        private bool _inCrash;
        private bool _inCrashInAnotherLap;
        private bool _inPit;
        private bool _goGoGoActivated;
        /// <summary>
        /// While set, checkCornerCrash skips every corner crash roll.
        /// </summary>
        private bool _goGoGoActivatedForNoCrash;
        private string _riderNameThatBlueFlagedMe = string.Empty;
        /// <summary>
        /// Null until the bike crashes. The crashDistance property casts it, so that property may
        /// only be read after checkCrash has recorded a crash.
        /// </summary>
        private float? _crashDistance = null;
        private Vector3 _crashDirection;
        /// <summary>
        /// Cached axis vectors used by the crash and engine-stall rotations.
        /// </summary>
        private Vector3 _vectorForward = Vector3.forward;
        private Vector3 _vectorBack = Vector3.back;
        private Vector3 _vectorLeft = Vector3.left;
        private Vector3 _vectorRight = Vector3.right;
        private Vector3 _vectorDown = Vector3.down;
        /// <summary>
        /// Position before setPosition moved the bike this frame. The crash and engine-stall slide
        /// direction is the current position minus this one.
        /// </summary>
        private Vector3 _lastPos;
        /// <summary>
        /// Speed at which a crashed or stalled bike keeps sliding. It starts at the bike's base
        /// speed and drops by friction every frame until it is clamped at zero.
        /// </summary>
        private float _crashSpeed;
        /// <summary>
        /// Cooldown after each crash roll. checkCrash returns at once while it is positive, and
        /// inCrashBehaviour counts it down in race time while the bike is upright.
        /// </summary>
        private float _crashTextDelay;
        /// <summary>
        /// Race time left before the next speed sample. Samples are taken every 0.5 seconds.
        /// </summary>
        private float _globalSpeedCalculatorDelay = 0.5f;
        private float _globalSpeed;
        /// <summary>
        /// History of the last 40 base-speed samples, newest at index 0. A zero marks a slot not
        /// yet filled, so the average covers up to about 20 seconds of racing.
        /// </summary>
        private float[] _baseSpeedArray = new float[40];
        /// <summary>
        /// Spline distance at which the next random corner crash roll fires. setSegmentCrashPos
        /// arms it, and checkCornerCrash clears it once the bike reaches it.
        /// </summary>
        private float? _crashTestPos = null;
        private GapCalculatorController _gapCalculator;
        private float _leanAngle;
        private float[] _targetAngles;
        private float _targetAngle;
        private float _finishedRaceTime = 0;
        private float _finishedRaceTimeTemp = 0;
        /// <summary>
        /// Zero-based order in which this bike crashed or stalled, taken from the shared crash
        /// counter before that counter is incremented.
        /// </summary>
        private int _crashPosition;
        private float _raceTimeToAddForSimulation;
        /// <summary>
        /// Per-bike progress used by SimuleAndReloadMainScene: time already driven, segment reached
        /// and lap reached. These are set from outside.
        /// </summary>
        private int _currentSegmentNumberForSimulation;
        private int _currentLapForSimulation;

        /// <summary>
        /// Resources paths for the rider mesh variants and the pit crew prefab loaded in Awake.
        /// </summary>
        private const string RIDER_LEFT_TURN_GAMEOBJECT = "Meshes/Rider_LeftTurn";
        private const string RIDER_RIGHT_TURN_GAMEOBJECT = "Meshes/Rider_RightTurn";
        private const string RIDER_SPEED_GAMEOBJECT = "Meshes/Rider_Speed";
        private const string RIDER_STOP_GAMEOBJECT = "Meshes/Rider_Stop";
        private const string RIDER_CRASH_L_GAMEOBJECT = "Meshes/Rider_Crash_L";
        private const string RIDER_CRASH_R_GAMEOBJECT = "Meshes/Rider_Crash_R";
        private const string RIDER_CRASH_SLIDE_GAMEOBJECT = "Meshes/Rider_Crash_Slidev2";
        private const string PIT_STOP_CREW_RESOURCE_PATH = "BikesAndRiders/PitStopCrew";
 
        /// <summary>
        /// Rider mesh variants swapped into riderMesh. The turn meshes are set in
        /// calculateLeanAngle and the crash and slide meshes in inCrashBehaviour. The speed and
        /// stop meshes are used at the start, in pit stops and on engine failure.
        /// </summary>
        private Mesh _riderLeftTurnMesh;
        private Mesh _riderRightTurnMesh;
        private Mesh _riderCrashLeftMesh;
        private Mesh _riderCrashRightMesh;
        private Mesh _riderCrashSlideMesh;
        private Mesh _riderSpeedMesh;
        private Mesh _riderStopMesh;

        private Transform _riderTransform;
        private Transform _motoTransform;

        /// <summary>
        /// Guards that let the disappear routine and the lean routine each start only once per
        /// bike.
        /// </summary>
        private bool _motoAndRiderHaveDisappeared = false;
        private bool _disappearRoutineStarted = false;
        private bool _calculateAngleRoutineStarted = false;
        /// <summary>
        /// Pit-stop request state. The AI sets it in checkPitStopForAIRider, and MotoReplacement
        /// consumes and clears the tire and repair requests.
        /// </summary>
        private bool _pitStopWanted = false;
        private bool _canChangeTire = false;
        private bool _wantNewTire = false;
        private bool _wantBikeRepairs = false;
        /// <summary>
        /// Failure schedule and current failure flags, exposed through properties. MotoReplacement
        /// clears the tire and part failure flags when the matching service is done.
        /// </summary>
        private bool _willHaveFailure = false;
        private RaceManager.FailureTypes _failureType;
        private int _failureLapNumber;
        private int _failureSegmentNumber;
        private bool _engineDead = false;
        private bool _hasPartFailure = false;
        private bool _hasTireFailure = false;
        private TireTypes _pitStopTireChoice;
        private bool _haveBeenBlueFlaged = false;
        /// <summary>
        /// Handles kept so the attitude and blue-flag routines can be stopped later.
        /// </summary>
        private Coroutine _checkForChangingRiderAttitude;
        private Coroutine _HidingBlueFlagRoutine;

        /// <summary>
        /// Yaw-only rotation that matches the top-down camera. Awake captures it, and LateUpdate
        /// applies it to the pellet in top-down view.
        /// </summary>
        private Quaternion _topDownPelletRotaion;

        private GameObject _shadowRootGO;
        private GameObject _pitStopCrew;
        private GameObject _pitStopCrewModel;

        /// <summary>
        /// Displayed speed in km/h, refreshed each running frame by setSpeedKMH.
        /// </summary>
        [System.NonSerialized] public int speedInKMH;
        [System.NonSerialized] public GameObject pellet;
        [System.NonSerialized] public MeshFilter riderMesh;
        [System.NonSerialized] public MeshRenderer riderMeshRenderer;
        [System.NonSerialized] public MeshRenderer motoMeshRenderer;
        /// <summary>
        /// Looked up on the loaded pit crew prefab in Awake, not on the crew instances spawned
        /// during pit stops.
        /// </summary>
        [System.NonSerialized] public MeshRenderer pitStopCrew1MeshRenderer;
        [System.NonSerialized] public MeshRenderer pitStopCrew2MeshRenderer;
        [System.NonSerialized] public MeshRenderer pitStopCrew3MeshRenderer;
        [System.NonSerialized] public MeshRenderer pitStopCrew4MeshRenderer;
        [System.NonSerialized] public MeshRenderer shadowMeshRenderer;
        [System.NonSerialized] public MeshRenderer playerDiskMeshRenderer;
        [System.NonSerialized] public MeshRenderer pelletPositionQuadMeshRenderer;
        [System.NonSerialized] public MeshRenderer pelletColorMeshRenderer;
        [System.NonSerialized] public ParticleSystem engineFailureParticleSystem;
        [System.NonSerialized] public ParticleSystem partFailureParticleSystem;
        [System.NonSerialized] public ParticleSystem tireFailureParticleSystem;

        //////////// RESULTS //////////////
        public int laps = 0;
        /// <summary>
        /// Indexed [section, lap] with one extra lap column, so setSectionTime can still write at
        /// index laps when laps equals the lap count.
        /// </summary>
        public float[,] sectionTime;
        /// <summary>
        /// One entry per lap of the race.
        /// </summary>
        public float[] timeOfLap;
        public float timeInRace = 0;
        //////////////////////////////////

        public TireTypes tireChoice;

        /// <summary>
        /// Returned by getTraveledDistance(true). It is only read here and written elsewhere.
        /// </summary>
        [NonSerialized] public float realTraveledDistance;
        /// <summary>
        /// Multiplied with the weather and tire factors in calculateCrashRisk. The attitude routine
        /// replaces speedCrashRisk whenever it changes attitude.
        /// </summary>
        [NonSerialized] public float speedCrashRisk;
        [NonSerialized] public float attitudeCrashRisk;
        private float crashTime;
        private Color? defaultColor = null;
        /// <summary>
        /// crashAngle follows the lean while the bike is upright, so a fall starts from the current
        /// lean. crashLaterality stays 0 until the first crash frame picks a side.
        /// crashRotationSpeed is the random spin used while sliding, and translateDone makes the
        /// slide setup run once.
        /// </summary>
        private float crashAngle;
        private float crashLaterality;
        private float crashRotationSpeed;
        private bool translateDone = false;
        #region Properties
        public int startingPosition {
            get { return _startingPosition; }
            set { _startingPosition = value; }
        }
        public float lateralPosition {
            get { return _lateralPosition; }
            set { _lateralPosition = value; }
        }
        public float splineDistance {
            get { return _splineDistance; }
            set { _splineDistance = value; }
        }
        public float PitStopSplineDistance {
            get { return _pitStopSplineDistance; }
            set { _pitStopSplineDistance = value; }
        }
        public float packageCornerEntry {
            get { return _cornerEntry; }
        }
        public float packageCornerExit {
            get { return _cornerExit; }
        }
        public float packageTopSpeed {
            get { return _topSpeed; }
        }
        public float SegmentStatVariation {
            set { _segmentStatVariation = value; }
        }
        /// <summary>
        /// Live stats: base stat × attitude × power-up × tires × segment variation. Example: base
        /// 200, attitude 1.1, power-up 1, tires 0.9 and segment 0.95 give 200 × 1.1 × 0.9 × 0.95 =
        /// 188.1. These dereference _myBike, so they only work after Awake.
        /// </summary>
        public float cornerEntry {
            get { return _cornerEntry * _statsModificator * _powerUpStatsModificator * _myBike.myWheels.wheelsStatsModificator * _segmentStatVariation; }
        }
        public float cornerExit {
            get { return _cornerExit * _statsModificator * _powerUpStatsModificator * _myBike.myWheels.wheelsStatsModificator * _segmentStatVariation; }
        }
        public float topSpeed {
            get { return _topSpeed * _statsModificator * _powerUpStatsModificator * _myBike.myWheels.wheelsStatsModificator * _segmentStatVariation; }
        }

        /// <summary>
        /// The Simulation stats leave out the power-up and per-segment multipliers, so lap
        /// simulation gets steady values.
        /// </summary>
        public float SimulationCornerEntry
        {
            get { return _cornerEntry * _statsModificator * _myBike.myWheels.wheelsStatsModificator; }
        }
        public float SimulationCornerExit
        {
            get { return _cornerExit * _statsModificator * _myBike.myWheels.wheelsStatsModificator; }
        }
        public float SimulationTopSpeed
        {
            get { return _topSpeed * _statsModificator * _myBike.myWheels.wheelsStatsModificator; }
        }

        public float statsModificator {
            get { return _statsModificator; }
            set { _statsModificator = value; }
        }
        public float SabotageModificator {
            get { return _sabotageModificator; }
            set { _sabotageModificator = value; }
        }
        public float WeatherPerformanceModificator {
            get { return _weatherPerformanceModificator; }
        }
        public float PowerUpStatsModificator {
            set { _powerUpStatsModificator = value; }
        }
        public float curveSpeedFactor {
            get { return _curveSpeedFactor; }
        }
        public int counterSection {
            get { return _counterSection; }
            set { _counterSection = value; }
        }
        public float wheelLifetimeModificator {
            get { return _wheelLifetimeModificator; }
            set { _wheelLifetimeModificator = value; }
        }
        public float weatherLifetimeModificator {
            get { return _weatherLifetimeModificator; }
        }
        public float PowerUpLifetimeModificator {
            get { return _powerUpLifetimeModificator; }
            set { _powerUpLifetimeModificator = value; }
        }
        public float WeatherCrashRisk {
            get { return _weatherCrashRisk; }
        }
        public BikeController myBike {
            get { return _myBike; }
        }
        public RiderController myRider {
            get { return _myRider; }
        }

        public bool startBeforeFinishLine {
            get { return _startBeforeFinishLine; }
            set { _startBeforeFinishLine = value; }
        }

        /// <summary>
        /// Same backing fields as packageCornerEntry and its siblings, with private setters.
        /// </summary>
        public float start_cornerEntry {
            get { return _cornerEntry; }
            private set { _cornerEntry = value; }
        }

        public float start_cornerExit {
            get { return _cornerExit; }
            private set { _cornerExit = value; }
        }

        public float start_topSpeed {
            get { return _topSpeed; }
            private set { _topSpeed = value; }
        }

        public bool inCrash {
            get { return _inCrash; }
        }
        public bool inCrashInAnotherLap {
            get { return _inCrashInAnotherLap; }
            set { _inCrashInAnotherLap = value; }
        }
        public bool inPit {
            get { return _inPit; }
            set { _inPit = value; }
        }
        public bool GoGoGoActivated {
            get { return _goGoGoActivated; }
            set { _goGoGoActivated = value; }
        }

        public bool GoGoGoActivatedForNoCrash {
            set { _goGoGoActivatedForNoCrash = value; }
        }

        public float globalSpeed {
            get { return _globalSpeed; }
        }
        /// <summary>
        /// Ranks come from BikesManager: first means position 1, and last means the bike
        /// BikesManager returns as last.
        /// </summary>
        public bool isFirst {
            get { return BikesManager.getPositionByMoto(this) == 1; }
        }
        public bool isLast {
            get { return BikesManager.getLast() == this; }
        }
        public GapCalculatorController gapCalculator {
            get { return _gapCalculator; }
        }

        public Color color {
            get { return _color; }
            set { _color = value; }
        }

        public float finishedRaceTime
        {
            get
            {
                return _finishedRaceTime;
            }

            set
            {
                _finishedRaceTime = value;
            }
        }

        public float finishedRaceTimeTemp
        {
            get
            {
                return _finishedRaceTimeTemp;
            }

            set
            {
                _finishedRaceTimeTemp = value;
            }
        }

        /// <summary>
        /// Unwraps the nullable crash distance, so it is only valid after a crash.
        /// </summary>
        public float crashDistance {
            get { return (float)_crashDistance; }
        }

        public int CrashPosition {
            get { return _crashPosition; }
        }

        public float RaceTimeToAddForSimulation {
            get { return _raceTimeToAddForSimulation; }
            set { _raceTimeToAddForSimulation = value; }
        }

        public int CurrentSegmentNumberForSimulation {
            get { return _currentSegmentNumberForSimulation; }
            set { _currentSegmentNumberForSimulation = value; }
        }

        public int CurrentLapForSimulation {
            get { return _currentLapForSimulation; }
            set { _currentLapForSimulation = value; }
        }

        public bool MotoAndRiderHaveDisappeared {
            get { return _motoAndRiderHaveDisappeared; }
        }

        public bool WaySplineIsSelected {
            get { return _waySplineIsSelected; }
            set { _waySplineIsSelected = value; }
        }

        public bool PitStopWanted {
            get { return _pitStopWanted; }
            set { _pitStopWanted = value; }
        }

        public bool CanChangeTire {
            get { return _canChangeTire; }
            set { _canChangeTire = value; }
        }

        public bool WantNewTire {
            get { return _wantNewTire; }
            set { _wantNewTire = value; }
        }

        public bool WantBikeRepairs {
            get { return _wantBikeRepairs; }
            set { _wantBikeRepairs = value; }
        }

        public bool WillHaveFailure {
            get => _willHaveFailure;
            set => _willHaveFailure = value;
        }

        public RaceManager.FailureTypes FailureType {
            get => _failureType;
            set => _failureType = value;
        }

        public int FailureLapNumber {
            get => _failureLapNumber;
            set => _failureLapNumber = value;
        }

        public int FailureSegmentNumber {
            get => _failureSegmentNumber;
            set => _failureSegmentNumber = value;
        }

        public bool EngineDead {
            get => _engineDead;
            set => _engineDead = value;
        }

        public bool HasPartFailure {
            get => _hasPartFailure;
            set => _hasPartFailure = value;
        }

        public bool HasTireFailure {
            get => _hasTireFailure;
            set => _hasTireFailure = value;
        }

        public string RiderNameThatBlueFlagedMe {
            get => _riderNameThatBlueFlagedMe;
            set => _riderNameThatBlueFlagedMe = value;
        }

        public wheelsController.TireTypes PitStopTireChoice {
            get => _pitStopTireChoice;
            set => _pitStopTireChoice = value;
        }

        public bool HaveBeenBlueFlaged {
            get => _haveBeenBlueFlaged;
            set => _haveBeenBlueFlaged = value;
        }

        #endregion

        #region API
        /// <summary>
        /// Loads the shared meshes and the pit crew prefab, then finds child objects by name. The
        /// prefab therefore needs ShadowRoot (holding PelletRoot, Shadow and PlayerDisk), Rider,
        /// Moto, and ParticleSystems with the three failure systems. A missing child breaks the
        /// lookup chain with a null reference. It also reads the top-down camera from RaceManager,
        /// so that object must exist first.
        /// </summary>
        private void Awake()
        {
            start_cornerEntry = _cornerEntry;
            start_cornerExit = _cornerExit;
            start_topSpeed = _topSpeed;

            //Meshes
            _riderLeftTurnMesh = Resources.Load<Mesh>(RIDER_LEFT_TURN_GAMEOBJECT);
            _riderRightTurnMesh = Resources.Load<Mesh>(RIDER_RIGHT_TURN_GAMEOBJECT);
            _riderCrashLeftMesh = Resources.Load<Mesh>(RIDER_CRASH_L_GAMEOBJECT);
            _riderCrashRightMesh = Resources.Load<Mesh>(RIDER_CRASH_R_GAMEOBJECT);
            _riderCrashSlideMesh = Resources.Load<Mesh>(RIDER_CRASH_SLIDE_GAMEOBJECT);
            _riderSpeedMesh = Resources.Load<Mesh>(RIDER_SPEED_GAMEOBJECT);
            _riderStopMesh = Resources.Load<Mesh>(RIDER_STOP_GAMEOBJECT);

            _pitStopCrew = Resources.Load<GameObject>(PIT_STOP_CREW_RESOURCE_PATH);
            
            _shadowRootGO = transform.Find("ShadowRoot").gameObject;
            pellet = transform.Find("ShadowRoot").Find("PelletRoot").gameObject;
            riderMesh = transform.Find("Rider").gameObject.GetComponent<MeshFilter>();
            _riderTransform = transform.Find("Rider").gameObject.transform;
            _motoTransform = transform.Find("Moto").gameObject.transform;
            riderMeshRenderer = transform.Find("Rider").gameObject.GetComponent<MeshRenderer>();
            motoMeshRenderer = transform.Find("Moto").gameObject.GetComponent<MeshRenderer>();
            shadowMeshRenderer = transform.Find("ShadowRoot").gameObject.transform.Find("Shadow").gameObject.GetComponent<MeshRenderer>();
            playerDiskMeshRenderer = transform.Find("ShadowRoot").gameObject.transform.Find("PlayerDisk").gameObject.GetComponent<MeshRenderer>();
            pelletPositionQuadMeshRenderer = pellet.transform.Find("PositionQuad").GetComponent<MeshRenderer>();
            pelletColorMeshRenderer = pellet.transform.Find("PelletColor").GetComponent<MeshRenderer>();

            engineFailureParticleSystem = transform.Find("ParticleSystems").Find("EngineFailureParticleSystem").GetComponent<ParticleSystem>();
            partFailureParticleSystem = transform.Find("ParticleSystems").Find("PartFailureParticleSystem").GetComponent<ParticleSystem>();
            tireFailureParticleSystem = transform.Find("ParticleSystems").Find("TireFailureParticleSystem").GetComponent<ParticleSystem>();

            pitStopCrew1MeshRenderer = _pitStopCrew.transform.Find("PITstop_Staff-KneelingFR").gameObject.GetComponent<MeshRenderer>();
            pitStopCrew2MeshRenderer = _pitStopCrew.transform.Find("PITstop_Staff-KneelingRR").gameObject.GetComponent<MeshRenderer>();
            pitStopCrew3MeshRenderer = _pitStopCrew.transform.Find("PITstop_Staff-TimeCheck").gameObject.GetComponent<MeshRenderer>();
            pitStopCrew4MeshRenderer = _pitStopCrew.transform.Find("PITstop_Staff-GoGoGo").gameObject.GetComponent<MeshRenderer>();

            // Only the camera's yaw is kept, so the pellet turns with the view but never tilts.
            _topDownPelletRotaion = Quaternion.Euler(0, RaceManager.TopDownCameraGO.gameObject.gameObject.transform.eulerAngles.y, 0);

            // The controllers are created here because Start, the stat properties and Update all
            // dereference them.
            _myBike = new BikeController(this);
            _myRider = new RiderController(this);

            _gapCalculator = new GapCalculatorController(this);
        }

        /// <summary>
        /// AI bikes begin with the fast speed crash risk and the neutral attitude risk. Splines are
        /// refreshed and stats averaged before the bike and rider controllers start. Every bike
        /// then gets the fast stat and tire-wear multipliers until the attitude routine changes
        /// them.
        /// </summary>
        private void Start() {
            if (!isPlayerPackage) {
                speedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
                attitudeCrashRisk = BikesManager.crashRisk.neutralAttitudeCrashRisk;
            }

            RaceManager.RefreshSplines();
            setStats();

            _myBike.start();
            _myRider.start();

            statsModificator = BikesManager.fastPercent;
            wheelLifetimeModificator = BikesManager.fastWheelLifetimeLoss;

            // Example: a 3-lap race with 2 sections gives sectionTime[2,4] and timeOfLap[3].
            sectionTime = new float[RaceManager.SectionTimeWanted, RaceManager.CurrentTrackNumberOfLaps + 1]; // Attention C'est tableau[i,j] i : cotés (A ou B) de facon arbitraire. j: tours de course
            timeOfLap = new float[RaceManager.CurrentTrackNumberOfLaps]; // un temps par tour de course

            for (int i = 0; i < RaceManager.CurrentTrackNumberOfLaps + 1; i++) {
                for (int j = 0; j < RaceManager.SectionTimeWanted; j++) {
                    sectionTime[j, i] = 0;
                }
            }

            for (int i = 0; i < RaceManager.CurrentTrackNumberOfLaps; i++) {
                timeOfLap[i] = 0;
            }
        }
        //Compute Motos step by step
        private void Update()
        {
            // The AI start tire is set before the start gate, so it is ready on the grid.
            if (_firstFrame && !isPlayerPackage)
            {
              setAIStartTire();
              _firstFrame = false;
            }
            // Nothing moves before the start, while paused, or while the pit-stop routine holds
            // the bike in its box.
            if (!RaceManager.raceStarted)
            {
                return;
            }
            if (RaceManager.paused)
            {
                return;
            }

            if(myRider.MotoReplacement)
            {
                return;
            }

            // The lean routine starts on the first running frame. It ends by itself once the bike
            // crashes or the engine dies, and the flag keeps it from restarting.
            if(!_calculateAngleRoutineStarted)
            {
                StartCoroutine(setMotoLeanAngle());
                _calculateAngleRoutineStarted = true;
            }

            // Race logic runs first, so a crash detected this frame is animated in the same frame.
            inRaceBehaviour();
            inCrashBehaviour();
        }

        private void LateUpdate()
        {
            // LateUpdate runs after Update and the coroutines have rotated the bike. The shadow
            // therefore keeps only the bike's yaw and the pellet keeps the camera yaw, ignoring
            // lean and crash rolls.
            lockShadowRootRotation();
            lockPelletRotation();
        }

        /// <summary>
        /// Smoothed speed used by crash risk and duels. Every 0.5 s of race time, the current base
        /// speed is pushed to the front, the oldest sample drops out, and entries up to the first
        /// zero are averaged. Example: buffer [20, 18, 0, …] with base speed 22 becomes [22, 20,
        /// 18, 0, …], so i = 3 and globalSpeed = 60 / 3 = 20. A sample of exactly zero cuts the
        /// history there.
        /// </summary>
        private void calculateGlobalSpeed()
        {
            // Between samples, globalSpeed keeps its last value.
            if (_globalSpeedCalculatorDelay > 0)
            {
                _globalSpeedCalculatorDelay -= RaceManager.raceDeltaTime();
                return;
            }
            _globalSpeedCalculatorDelay = 0.5f;
            int i = 1;
            float currentBaseSpeed = _myBike.baseSpeed;
            float[] newBaseSpeedArray = new float[_baseSpeedArray.Length];
            newBaseSpeedArray[0] = currentBaseSpeed;
            for (int j = 1; j < _baseSpeedArray.Length; j++) {
                if (_baseSpeedArray[j - 1] == 0)
                    break;
                newBaseSpeedArray[j] = _baseSpeedArray[j - 1];
                i++;
                currentBaseSpeed += newBaseSpeedArray[j];
            }
            _baseSpeedArray = newBaseSpeedArray;
            _globalSpeed = currentBaseSpeed / i;
        }

        /// <summary>
        /// A dead engine freezes this logic, and the EngineStop coroutine moves the bike instead.
        /// The corner crash roll runs before the crash gate, so a crash this frame skips all normal
        /// motion.
        /// </summary>
        private void inRaceBehaviour() {
            if(_engineDead) {
                return;
            }
            if(_waySplineIsSelected) {
                checkCornerCrash();
            }
            if (_inCrash) {
                return;
            }
            // Gaps and weather factors update first. The controllers then advance the bike and
            // setPosition places it at the new distance. Speed samples and km/h are read last.
            _gapCalculator.Update();
            checkTireAndWaterOnTrack();
            _myBike.update();
            _myRider.update();
            setPosition();
            calculateGlobalSpeed();
            setSpeedKMH();
        }

        //Random crash on corner
        private void checkCornerCrash()
        {
            // Corner crashes are skipped in these cases: already crashed, GoGoGo protection, the
            // crash-free opening laps, race tutorial not done, tutorial laps before the rain
            // tutorial lap, event tutorials, and after finishing.
            if (_inCrash || _goGoGoActivatedForNoCrash) {
                return;
            }
            if(laps < GlobalManagers.GameGmanager.raceController.LapsNumberWithoutCrash) {
                return;
            }
            if (!GlobalManager.RaceTutorialDoneBool) {
                return;
            }
            if (RaceManager.IsRaceWithTuto && laps < RaceManager.LapForRainTuto) {
                return;
            }
            if (RaceManager.IsRaceWithEventTuto) {
                return;
            }
            if (_myRider.finished)
                return;
            // Each armed position gives one roll. When the spline distance reaches _crashTestPos,
            // the position is cleared and checkCrash rolls once. Example: armed at 512.3, the roll
            // happens on the first frame splineDistance reaches 512.3.
            if (_crashTestPos == null)
                return;
            if (_crashTestPos != null && _crashTestPos > splineDistance)
                return;
            _crashTestPos = null;
            checkCrash();
        }

        private void inCrashBehaviour() {
            // While upright, the crash-roll cooldown counts down and the current lean is stored as
            // the angle a fall would start from.
            if (!_inCrash) {
                if (_crashTextDelay > 0) {
                    _crashTextDelay -= RaceManager.raceDeltaTime();
                }
                crashAngle = _leanAngle;
                return;
            }

            if (_motoAndRiderHaveDisappeared)
            {
                return;
            }

            // A crashed bike makes every upright bike within one bike length roll with +100 risk.
            // A roll succeeds when the random draw in [0, 100] is not above the risk, so those
            // bikes go down unless their cooldown is still running.
            foreach (PackageBehaviour moto in BikesManager.motos) {
                if (moto.inCrash)
                    continue;
                float distance = Vector3.Distance(this.transform.position, moto.transform.position);
                if (distance < BikesManager.bikeLength)
                    moto.checkCrash(100);
            }
            // Fall phase, until the bike has rolled past 90 degrees.
            if (Mathf.Abs(crashAngle) < 90)
            {
                // The first crash frame picks the fall side from the lean sign. A positive lean
                // falls with laterality 1 and the left crash mesh; zero or negative falls with -1
                // and the right mesh. The random slide spin is also fixed here.
                if(crashLaterality == 0)
                {
                    if(crashAngle > 0)
                    {
                        crashLaterality = 1; 
                        riderMesh.mesh = _riderCrashLeftMesh;
                    }
                    else
                    {
                        crashLaterality = -1;
                        riderMesh.mesh = _riderCrashRightMesh;
                    }
                    // Integer Random.Range excludes its maximum, so this gives 0 or 1, mapped to
                    // -1 or +1.
                    int randomSign = UnityEngine.Random.Range(0, 2) * 2 - 1;
                    crashRotationSpeed = UnityEngine.Random.Range(0f, 300f) * randomSign;
                }

                // Rolls 100 degrees per second of race time. Example: lean 30 with laterality 1
                // and 0.02 s frames adds 2 degrees per frame, so 90 is reached after 30 frames,
                // which is 0.6 s.
                float crashVelocity = 100;
                float angle = crashVelocity * RaceManager.raceDeltaTime() * crashLaterality;
                this.transform.Rotate(_vectorForward, angle);
                crashAngle += angle;
            }
            else
            {
                // Slide setup runs once: the slide mesh goes on, the whole package is raised 0.42
                // world units, and the rider turns 180 degrees for falls with positive laterality.
                if(!translateDone)
                {
                    riderMesh.mesh = _riderCrashSlideMesh;
                    this.transform.Translate(0, 0.42f, 0, Space.World);
                    if ((crashLaterality) > 0) {
                        _riderTransform.Rotate(_vectorForward, 180);
                    }
                    translateDone = true;
                }
                // The spin loses 100 per second of race time toward zero and snaps to zero once a
                // step would overshoot. Example: 250 with 0.02 s frames loses 2 per frame and
                // stops after 125 frames. The bike spins about its left axis, and the rider spins
                // about world down at a divided rate.
                float constVel = 100;
                float modVel = constVel * RaceManager.raceDeltaTime() * Mathf.Sign(crashRotationSpeed);
                if(Mathf.Abs(crashRotationSpeed) < Mathf.Abs(modVel)) {
                    crashRotationSpeed = 0;
                }
                if(crashRotationSpeed != 0) {
                    crashRotationSpeed -= modVel;
                    _motoTransform.Rotate(_vectorLeft, crashRotationSpeed * RaceManager.raceDeltaTime());
                    _riderTransform.Rotate(_vectorDown, crashRotationSpeed * RaceManager.raceDeltaTime() / GlobalManagers.GameGmanager.bikesController.divideValueRiderRotation, Space.World);
                }
                // While still sliding, the rider moves by a fixed world X amount each frame,
                // regardless of frame time.
                if(_crashSpeed > 0) {
                    _riderTransform.Translate(GlobalManagers.GameGmanager.bikesController.translateValueOnX, 0, 0, Space.World);
                }
            }

            // In both phases the package slides along its last direction of travel and slows by
            // crashFriction per second. Example: 30 units/s with friction 15 stops after 2 s.
            // After that, the disappear routine starts once.
            transform.position = transform.position + _crashDirection * _crashSpeed * RaceManager.raceDeltaTime();
            _crashSpeed -= BikesManager.crashRisk.crashFriction * RaceManager.raceDeltaTime();
            _crashSpeed = _crashSpeed < 0 ? 0 : _crashSpeed;

            if (_crashSpeed <= 0 && !_disappearRoutineStarted)
            {
                StartCoroutine(MakeMotoAndRiderDisappear(GlobalManagers.GameGmanager.raceController.timeBeforeRiderCrashedDisappear));
                _disappearRoutineStarted = true;
            }
        }

        /// <summary>
        /// Multiplies by 3.6 (metres per second to km/h) and rounds to one decimal; the int cast
        /// then truncates. Example: 27.79 gives 100.044, which rounds to 100.0 and is stored as
        /// 100.
        /// </summary>
        private void setSpeedKMH() {
            speedInKMH = (int)(Mathf.Round(_myBike.baseSpeed * 3.6f * 10) / 10);
        }

        /// <summary>
        /// Wraps any distance into 0..Length by whole laps. Example with Length 1000: 2350 gives
        /// 350 and -120 gives 880, while exactly 1000 stays 1000.
        /// </summary>
        public float getSplineDistance(float pDistance) {
            CurvySpline waySpline = RaceManager.waySpline;
            while (pDistance > waySpline.Length)
                pDistance -= waySpline.Length;
            while (pDistance < 0)
                pDistance += waySpline.Length;
            return pDistance;
        }

        public void makeCollision(PackageBehaviour pOtherMoto) {
        }

        /// <summary>
        /// Averages the bike and rider stats. It is skipped when the global game manager is
        /// instantiated, which leaves the inspector values or those set by the public overload.
        /// Example: bike 300 and rider 200 give 250.
        /// </summary>
        private void setStats() {
            if (GlobalManagers.GameGmanager.isInstantiated) {
                return;
            }
            _cornerEntry = (_myBike.cornerEntry + _myRider.cornerEntry) / 2;
            _cornerExit = (_myBike.cornerExit + _myRider.cornerExit) / 2;
            _topSpeed = (_myBike.topSpeed + _myRider.topSpeed) / 2;
        }
        //Asign the right start position
        public void setStartedPosition() {
            // Snaps the bike to the nearest point on the way spline and faces it along the track.
            // The lateral offset is the distance to that point, with its sign taken from the side
            // the point lies on and then flipped, so a bike right of centre gets a positive
            // offset. Bikes in the second half of the lap count as starting before the finish
            // line, and getTraveledDistance puts them one lap back.
            CurvySpline waySpline = RaceManager.waySpline;
            float distance = waySpline.TFToDistance(waySpline.GetNearestPointTF(transform.position));
            _splineDistance = distance;
            setAngle(false, _splineDistance, RaceManager.waySpline);
            Vector3 splinePosition = waySpline.InterpolateByDistanceFast(distance) + waySpline.transform.position;
            _lateralPosition = Mathf.Sign(getLaterality(splinePosition)) * -1 * Vector3.Distance(splinePosition, transform.position);
            _startBeforeFinishLine = _splineDistance > (waySpline.Length / 2);
        }
        //Setting the position for this moto
        private void setPosition() {
            // Recorded before moving, so a crash can take its direction from this frame's motion.
            _lastPos = transform.position;

            // In the pit lane, the pit-stop spline distance is used with the same lateral offset.
            if (!_waySplineIsSelected) {
                transform.position = getPosition(_pitStopSplineDistance, _lateralPosition, RaceManager.PitStopSpline);
            }
            else {
                transform.position = getPosition(_splineDistance, _lateralPosition, RaceManager.waySpline);
            }

        }
        //Setting the rotation for this moto   
        private void setAngle(bool start, float pDistance, CurvySpline waySpline) {
            // Heading comes from the spline. Only the lean coroutine passes start = true, which
            // adds the lean angle as a roll about z. On a straight, the point one unit ahead is
            // about 1 away, so the curve factor is 1. In a bend the distance differs: for example
            // 1.1 with exponent 2 gives 1.21.
            transform.rotation = getAngle(pDistance, waySpline);
            if (start) {
                calculateLeanAngle();
                transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, _leanAngle);
            }
            _curveSpeedFactor = Vector3.Distance(transform.position, getPosition(pDistance + 1, _lateralPosition, waySpline));
            _curveSpeedFactor = Mathf.Pow(_curveSpeedFactor, BikesManager.curveSpeedFactorModificator);
        }

        private void lockPelletRotation()
        {
            // Applies only in top-down view. Otherwise the pellet keeps the shadow root's yaw-only
            // rotation.
            if (RaceCameraBehaviour.TopDownView)
            {
                pellet.transform.rotation = _topDownPelletRotaion;
            }
        }

        //Lock the rotation of the Shadow Root on the Y euler value of the bike around the axel
        private void lockShadowRootRotation()
        {
            _shadowRootGO.transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        }

        //Find the position depending of the distance on the spline
        public Vector3 getPosition(float pDistance, float pLateralPos, CurvySpline waySpline) {
            // A distance past the end of the spline is wrapped back by one Length.
            if (pDistance > waySpline.Length) {
                pDistance -= waySpline.Length;
            }
            else if (pDistance < 0) {
                pDistance = waySpline.Length - pDistance;
            }
            // Adding 90 degrees to the heading's yaw gives the horizontal vector to the right of
            // travel. Example: heading yaw 0 (along +z) gives 90°, the vector (1, 0, 0), so a
            // lateral offset of 2 lands 2 units along +x.
            float angle = (getAngle(pDistance, waySpline).eulerAngles.y + 90) * Mathf.Deg2Rad;
            float z = Mathf.Cos(angle);
            float x = Mathf.Sin(angle);
            Vector3 newVector = new Vector3(x, 0, z);
            // Spline samples are local to the spline. Adding its transform position applies only
            // the spline's translation, not its rotation or scale.
            Vector3 splinePosition = waySpline.InterpolateByDistanceFast(pDistance) + waySpline.transform.position;
            return splinePosition + (newVector * pLateralPos);
        }
        //Return the position on the spline
        private Vector3 getVectorPositionByPosition(float distance, CurvySpline waySpline) {
            // Wraps by a single Length either way, so inputs must lie within one lap of the valid
            // range.
            if (distance > waySpline.Length) {
                distance -= waySpline.Length;
            }
            else if (distance < 0) {
                distance += waySpline.Length;
            }
            return waySpline.InterpolateByDistanceFast(distance) + waySpline.transform.position;
        }
        //Calculate the rotation depending of the spline
        private Quaternion getAngle(float pDistance, CurvySpline waySpline) {
            // The heading points from the sample at the distance to the sample one unit further
            // on. Near the end, the second sample wraps to the lap start, so the heading carries
            // on across the finish line.
            float[] distanceTimesArray = new float[2] { pDistance, pDistance + 1 };
            for (int i = 0; i < 2; i++) {
                if (distanceTimesArray[i] > waySpline.Length) {
                    distanceTimesArray[i] -= waySpline.Length;
                }
                else if (distanceTimesArray[i] < 0) {
                    distanceTimesArray[i] = waySpline.Length - distanceTimesArray[i];
                }
            }
            Vector3 firstTrackPosition = getVectorPositionByPosition(distanceTimesArray[0], waySpline);
            Vector3 secondTrackPosition = getVectorPositionByPosition(distanceTimesArray[1], waySpline);
            Vector3 direction = secondTrackPosition - firstTrackPosition;
            return Quaternion.LookRotation(direction);
        }

        /// <summary>
        /// On a corner exit, returns the angle between the segment's start tangent and the vector
        /// from the segment start to the bike. Otherwise, returns the angle between the next
        /// control point's tangent and the vector from the bike to that point.
        /// </summary>
        private float getLeanAngle(SegmentBehaviour.SegmentType type)
        {
            if(type == SegmentBehaviour.SegmentType.CornerExit)
            {
                Vector3 currentDirection = this.transform.position - _myRider.segment.position;
                return Vector3.Angle(_myRider.segment.GetTangent(0), currentDirection);
            }
            else
            {
                Vector3 currentDirection = _myRider.segment.NextControlPoint.position - this.transform.position;
                return Vector3.Angle(_myRider.segment.NextControlPoint.GetTangent(0), currentDirection);
            }
        }

        /// <summary>
        /// Interpolates lean from the current segment's target angle to the next segment's, using
        /// the rider's CurrentLocalF or the segment's TargetAngleCurve applied to it. Left turns
        /// are positive and right turns negative. When the next turn goes the other way, the rider
        /// mesh flips once the lean crosses zero. Example: left 40 to right 30, linear, gives 5 at
        /// 0.5 (still left) and -2 at 0.6, which switches to the right-turn mesh.
        /// </summary>
        private void calculateLeanAngle()
        {
            if (_myRider.segment.GetComponent<SegmentBehaviour>().CurveDirection == SegmentBehaviour.TurnDirection.LeftTurn)
            {
                if(_myRider.segment.GetComponent<SegmentBehaviour>().UseTargetAngleCurve)
                {
                    if(_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().CurveDirection == SegmentBehaviour.TurnDirection.LeftTurn)
                    {
                        _leanAngle = Mathf.Lerp(_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.GetComponent<SegmentBehaviour>().TargetAngleCurve.Evaluate(_myRider.CurrentLocalF));
                    }
                    else
                    {
                        _leanAngle = Mathf.Lerp(_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, -_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.GetComponent<SegmentBehaviour>().TargetAngleCurve.Evaluate(_myRider.CurrentLocalF));
                        if(_leanAngle <= 0)
                        {
                            riderMesh.mesh = _riderRightTurnMesh;
                        }
                    }
                }
                else
                {
                    if (_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().CurveDirection == SegmentBehaviour.TurnDirection.LeftTurn)
                    {
                        _leanAngle = Mathf.Lerp(_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.CurrentLocalF);
                    }
                    else
                    {
                        _leanAngle = Mathf.Lerp(_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, -_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.CurrentLocalF);
                        if (_leanAngle <= 0)
                        {
                            riderMesh.mesh = _riderRightTurnMesh;
                        }
                    }
                }
            }
            else if(_myRider.segment.GetComponent<SegmentBehaviour>().CurveDirection == SegmentBehaviour.TurnDirection.RightTurn)
            {
                if (_myRider.segment.GetComponent<SegmentBehaviour>().UseTargetAngleCurve)
                {
                    if (_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().CurveDirection == SegmentBehaviour.TurnDirection.LeftTurn)
                    {
                        _leanAngle = Mathf.Lerp(-_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.GetComponent<SegmentBehaviour>().TargetAngleCurve.Evaluate(_myRider.CurrentLocalF));
                        if(_leanAngle >= 0) {
                            riderMesh.mesh = _riderLeftTurnMesh;
                        }
                    }
                    else
                    {
                        _leanAngle = Mathf.Lerp(-_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, -_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.GetComponent<SegmentBehaviour>().TargetAngleCurve.Evaluate(_myRider.CurrentLocalF));
                    }
                }
                else
                {
                    if (_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().CurveDirection == SegmentBehaviour.TurnDirection.LeftTurn)
                    {
                        _leanAngle = Mathf.Lerp(-_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.CurrentLocalF);
                        if(_leanAngle >= 0)
                        {
                            riderMesh.mesh = _riderLeftTurnMesh;
                        }
                    }
                    else
                    {
                        _leanAngle = Mathf.Lerp(-_myRider.segment.GetComponent<SegmentBehaviour>().TargetAngle, -_myRider.segment.NextControlPoint.GetComponent<SegmentBehaviour>().TargetAngle, _myRider.CurrentLocalF);
                    }
                }
            }
        }

        //Calculate the lost of performance depending the weather (water on the track) and the wheels
        private void checkTireAndWaterOnTrack() {
            // Water fill is used as a 0–1 fraction, and the config values as percentages. Rain
            // tires suffer as the track dries. Example: rain-tire wear 50 at fill 0.2 gives a
            // lifetime factor of 1 + 50 × 0.8 / 100 = 1.4.
            if (tireChoice == TireTypes.Rain)
            {
                _weatherLifetimeModificator = 1 + GlobalManagers.GameGmanager.raceController.RainTireWearDuringDryWeather * (1 - UIManager.weatherUIController.GetWaterFillAmountValue()) / 100;
                _weatherCrashRisk = 1 + GlobalManagers.GameGmanager.raceController.RainTireCrashRiskModificatorDuringDryWeather * (1 - UIManager.weatherUIController.GetWaterFillAmountValue()) / 100;
                _weatherPerformanceModificator = 1 - GlobalManagers.GameGmanager.raceController.RainTirePerformanceLossDuringDryWeather * (1 - UIManager.weatherUIController.GetWaterFillAmountValue()) / 100;
            }
            else
            {
                // Slicks suffer as the water rises. Example: a 30 percent loss at fill 0.5 gives
                // performance 0.85. Crash risk also depends on attitude; an attitude outside these
                // five cases keeps the previous value.
                _weatherLifetimeModificator = 1;
                _weatherPerformanceModificator = 1 - GlobalManagers.GameGmanager.raceController.SlickTirePerformanceLossDuringWetWeather * UIManager.weatherUIController.GetWaterFillAmountValue() / 100;
                switch (_myRider.attitude)
                {
                    case RiderController.attitudes.Takeover:
                        _weatherCrashRisk = 1 + GlobalManagers.GameGmanager.raceController.SlickTireAttackCrashRiskModificatorDuringWetWeather * UIManager.weatherUIController.GetWaterFillAmountValue() / 100;
                        break;
                    case RiderController.attitudes.Follow:
                        _weatherCrashRisk = 1 + GlobalManagers.GameGmanager.raceController.SlickTireFollowCrashRiskModificatorDuringWetWeather * UIManager.weatherUIController.GetWaterFillAmountValue() / 100;
                        break;
                    case RiderController.attitudes.Defend:
                        _weatherCrashRisk = 1 + GlobalManagers.GameGmanager.raceController.SlickTireDefendCrashRiskModificatorDuringWetWeather * UIManager.weatherUIController.GetWaterFillAmountValue() / 100;
                        break;
                    case RiderController.attitudes.none:
                        _weatherCrashRisk = 1 + GlobalManagers.GameGmanager.raceController.SlickTireNeutralCrashRiskModificatorDuringWetWeather * UIManager.weatherUIController.GetWaterFillAmountValue() / 100;
                        break;
                    case RiderController.attitudes.Letpass:
                        _weatherCrashRisk = 1 + GlobalManagers.GameGmanager.raceController.SlickTireLetPassCrashRiskModificatorDuringWetWeather * UIManager.weatherUIController.GetWaterFillAmountValue() / 100;
                        break;
                }
            }
        }

        /// <summary>
        /// Debug mode always gives Soft. In clear or cloudy weather, track abrasivity is compared
        /// with percentage thresholds; any other weather gives Rain. Example: medium threshold 60
        /// and low 30 with abrasivity 0.45 gives Medium.
        /// </summary>
        private void setAIStartTire()
        {
            if(!GlobalManagers.GameGmanager.DebugMode)
            {
                if (RaceManager.CurrentWeatherState == RaceManager.WeatherState.Clear || RaceManager.CurrentWeatherState == RaceManager.WeatherState.Cloudy)
                {
                    if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GlobalManagers.GameGmanager.raceController.MediumAbrasivityPercentage / 100)
                    {
                        tireChoice = TireTypes.Hard;
                    }
                    else if (GlobalManager.CurrentTrackGO.GetComponent<TrackData>().Abrasivity > GlobalManagers.GameGmanager.raceController.LowAbrasivityPercentage / 100)
                    {
                        tireChoice = TireTypes.Medium;
                    }
                    else
                    {
                        tireChoice = TireTypes.Soft;
                    }
                }
                else
                {
                    tireChoice = TireTypes.Rain;
                }
            }
            else
            {
                tireChoice = TireTypes.Soft;
            }
        }

        /// <summary>
        /// Sets the compound and resets tire lifetime to 0. calculateCrashRisk adds risk in
        /// proportion to lifetime capped at 1, so a fresh tire adds none. Any other enum value
        /// leaves everything unchanged.
        /// </summary>
        private void changeAIRiderTire(TireTypes newTire)
        {
            switch (newTire)
            {
                case TireTypes.Soft:
                    tireChoice = TireTypes.Soft;
                    _myBike.myWheels.tireLifetime = 0;
                    break;
                case TireTypes.Medium:
                    tireChoice = TireTypes.Medium;
                    _myBike.myWheels.tireLifetime = 0;
                    break;
                case TireTypes.Hard:
                    tireChoice = TireTypes.Hard;
                    _myBike.myWheels.tireLifetime = 0;
                    break;
                case TireTypes.Rain:
                    tireChoice = TireTypes.Rain;
                    _myBike.myWheels.tireLifetime = 0;
                    break;
            }

        }

        #region Failure

        private void stopPartFailureParticleSystems()
        {
            // Only the part-failure effect stops after repairs; the engine and tire effects are
            // handled separately.
            partFailureParticleSystem.Stop();
        }

        private void stopTireFailureParticleSystems()
        {
            tireFailureParticleSystem.Stop();
        }

        public void stopAllFailureParticleSystems()
        {
            // Stop ends all three effects when the bike disappears. PauseAllFailureParticleSystems
            // below freezes them instead of clearing them.
            engineFailureParticleSystem.Stop();
            partFailureParticleSystem.Stop();
            tireFailureParticleSystem.Stop();
        }

        public void PauseAllFailureParticleSystems()
        {
            engineFailureParticleSystem.Pause();
            partFailureParticleSystem.Pause();
            tireFailureParticleSystem.Pause();
        }       

        #endregion

        /// <summary>
        /// Draws a percentage in [-max, 0] and turns it into a multiplier, so segment variation can
        /// only lower stats. Example: max 5 gives 0.95 to 1.
        /// </summary>
        public static float getRandomStatVariation() {
            float maxValabs = BikesManager.segmentStatVariationValue;
            float tempRand = UnityEngine.Random.Range(-1 * maxValabs, 0);
            tempRand /= 100;
            return tempRand + 1;
        }

        public void setSegmentStatVariation() {
            _segmentStatVariation = getRandomStatVariation();
        }

        public void setSegmentCrashPos() {
            // Top-speed segments are never armed and keep any position armed earlier.
            if (_myRider.segment.GetComponent<SegmentBehaviour>().segmentType == SegmentBehaviour.SegmentType.TopSpeed) {
                return;
            }

            // Raising the draw to the power 1.5 pulls it toward 0, which is the start of a corner
            // exit. Corner entries flip it toward the end. Example: a draw of 0.5 becomes 0.354,
            // so the roll comes at 35.4 percent of an exit or 64.6 percent of an entry.
            float zeRand = UnityEngine.Random.Range(0, 1f);
            zeRand = Mathf.Pow(zeRand, 1.5f);
            if (_myRider.segment.GetComponent<SegmentBehaviour>().segmentType == SegmentBehaviour.SegmentType.CornerEntry) {
                zeRand = 1 - zeRand;
            }
            _crashTestPos = _myRider.segment.Distance + (zeRand * _myRider.segment.Length);
        }

        public float getStatBySegment() {
            // Uses the rider's current segment.
            return getStatBySegment(_myRider.segment.GetComponent<SegmentBehaviour>());
        }

        public float getStatBySegment(SegmentBehaviour pSegment) {
            // Returns -1 for any other segment type.
            switch (pSegment.segmentType) {
                case SegmentBehaviour.SegmentType.CornerEntry:
                    return cornerEntry;
                case SegmentBehaviour.SegmentType.CornerExit:
                    return cornerExit;
                case SegmentBehaviour.SegmentType.TopSpeed:
                    return topSpeed;
            }
            return -1;
        }

        public float getLaterality(Vector3 pPos) {
            // Positive means the point lies to the bike's right in its local space.
            return transform.InverseTransformPoint(pPos).x;
        }

        public void setSectionTime(int counter) {
            // Example: lap time 45.2 with the last mark at 30.0 stores 15.2 for this section and
            // lap, then moves the mark to 45.2.
            sectionTime[counter, laps] = RaceManager.TimeLap - _sectionTimeAccumulated;
            _sectionTimeAccumulated = RaceManager.TimeLap;
        }

        public void displayTimeSection(int counter, bool displayPast) {
            // The displayPast branch also reads the previous lap column, so it needs laps to be at
            // least 1.
            if (!displayPast) {
                UIManager.currentTimeSections[counter].text = "i" + (counter + 1) + ": " + formatTime(sectionTime[counter, laps]);
            }
            else {
                for (int i = 0; i < RaceManager.SectionTimeWanted; i++) {
                    UIManager.currentTimeSections[i].text = "i" + (i + 1) + ": " + formatTime(sectionTime[i, laps]);
                    UIManager.pastTimeSection[i].text = "i" + (i + 1) + ": " + formatTime(sectionTime[i, laps - 1]);
                }
            }
        }

        public float getAttackDuelFactor() {
            // Duel strength adds the speed for the current segment, the instant base speed and the
            // smoothed speed, then scales by the rider's attack modifier. The defence version uses
            // the defence modifier.
            float segSpeed = RaceManager.getSegment(splineDistance, RaceManager.waySpline).getSpeedBySegment(this);
            return (segSpeed + _myBike.baseSpeed + globalSpeed) * _myRider.attackDuelFactorModificator;
        }

        public float getDefenseDuelFactor() {
            float segSpeed = RaceManager.getSegment(splineDistance, RaceManager.waySpline).getSpeedBySegment(this);
            return (segSpeed + myBike.baseSpeed + globalSpeed) * _myRider.defenceDuelFactorModificatio;
        }

        public float getTraveledDistance(bool realDistance) {
            // The logical distance used for ranking is laps × Length + spline distance, minus one
            // Length for bikes that started before the line. Example with Length 1000: laps 2 at
            // 300 gives 2300, and such a bike at 950 on lap 0 gives -50. Crashed or stalled bikes
            // return their crash order. Finishers return (laps + 1) × Length minus
            // FinishedPosition, so a smaller FinishedPosition ranks higher.
            if (!_myRider.finished) {
                if (!_inCrash && !_engineDead) {
                    if (realDistance)
                        return realTraveledDistance;

                    float startDist = 0;

                    float currentDist = _startBeforeFinishLine ? _splineDistance - (RaceManager.waySpline.Length) : _splineDistance;
                    CurvySpline waySpline = RaceManager.waySpline;
                    return laps * waySpline.Length + currentDist - startDist;
                }
                else {
                    return _crashPosition;
                }
            }
            else {
                return (RaceManager.CurrentTrackNumberOfLaps + 1) * RaceManager.waySpline.Length - _myRider.FinishedPosition;
            }
        }

        public float getTraveledDistance() {
            // The parameterless overload returns the real distance.
            return getTraveledDistance(true);
        }

        public void distanceChecked(PackageBehaviour pOtherMoto, RiderController.alertDistance pLateralAlert, RiderController.alertDistance pForwardAlert) {
            _myRider.distanceChecked(pOtherMoto, pLateralAlert, pForwardAlert);
        }


        #endregion

        #region Elements

        #region Static
        #region functions
        public static string formatTime(float time) {
            // Minutes appear only from 60 s, with the seconds zero-padded; there are always three
            // decimals. Example: 125.4567 gives "2:05.457" and 45.12 gives "45.120".
            string f = string.Empty;
            if(time >= 60) {
                f += ((int)time / 60) + ":";
                time -= 60 * ((int)time / 60);
                f += (time % 60 < 10 ? "0" : string.Empty) + string.Format("{0:F3}", time);
            }
            else {
                f += string.Format("{0:F3}", time);
            }

            return f;
        }
        #endregion
        #endregion

        #region Others
        public float calculateCrashRisk() {
            // Uses the stored attitude, speed and weather risks with the rider's current attitude.
            return calculateCrashRisk(attitudeCrashRisk, speedCrashRisk, _weatherCrashRisk, _myRider.attitude);
        }

        public float calculateCrashRisk(float pAttitudeCrashRisk, float pSpeedCrashRisk, float pWeatherCrashRisk, RiderController.attitudes attitude) {
            if (!_goGoGoActivated) {                                                                  //Booléen pour vérifier qu'on active le GoGoGo pour que les activations futures n'impactent pas sur la courbe en cours
                float speedDifCrashRisk = 0;
                PackageBehaviour tempMoto = null;
                // Attacking riders pay for closing on the bike ahead, and defending riders for
                // pulling away from the bike behind. This only applies within
                // crashDistanceToIgnoreAttitude, using smoothed speeds converted to km/h. A
                // negative difference is clamped to 0.
                if (attitude == RiderController.attitudes.Takeover || attitude == RiderController.attitudes.Follow) {
                    tempMoto = _myRider.currentForwarder;
                    if (tempMoto != null && Mathf.Abs(BikesManager.calculateLogicalDistance(this, tempMoto)) < BikesManager.crashRisk.crashDistanceToIgnoreAttitude) {
                        speedDifCrashRisk = (tempMoto.globalSpeed - _globalSpeed) * 3.6f * BikesManager.crashRisk.difSpeedCrashRiskMultiplicator;
                    }
                }
                else if (attitude == RiderController.attitudes.Defend) {
                    tempMoto = _myRider.currentBackwarder;
                    if (tempMoto != null && Mathf.Abs(BikesManager.calculateLogicalDistance(this, tempMoto)) < BikesManager.crashRisk.crashDistanceToIgnoreAttitude) {
                        speedDifCrashRisk = (_globalSpeed - tempMoto.globalSpeed) * 3.6f * BikesManager.crashRisk.difSpeedCrashRiskMultiplicator;
                    }
                }
                if (tempMoto != null && speedDifCrashRisk < 0)
                    speedDifCrashRisk = 0;

                // Tire lifetime is capped at 1, so the tire factor runs from 1 to 1 +
                // maxTireCrashRisk / 100. Example: attitude 2, speed 1.5, weather 1.2, max tire
                // risk 50 and lifetime 0.4 give 2 × 1.5 × 1.2 × 1.2 = 4.32. A closing speed of 2
                // units/s with multiplier 0.5 adds 7.2 × 0.5 = 3.6, for a total of 7.92.
                float tireLifetimeCrashModificator = _myBike.myWheels.tireLifetime > 1 ? 1 : _myBike.myWheels.tireLifetime;
                float maxTireCrashLoss = BikesManager.crashRisk.maxTireCrashRisk * tireLifetimeCrashModificator;
                float tireCrashLossModificator = 1 + maxTireCrashLoss / 100;
                return pAttitudeCrashRisk * pSpeedCrashRisk * pWeatherCrashRisk * tireCrashLossModificator + speedDifCrashRisk;
            }
            return 0;
            
        }

        public void checkCrash() {
            checkCrash(0);
        }

        public void checkCrash(float crashModificator) {
            // Each roll first starts the cooldown. Then every one of the
            // randomCrashRiskModificator draws in [0, 100] must be at or below the risk for a
            // crash. Example: risk 10 with 2 draws crashes with probability 0.1 × 0.1, which is 1
            // percent. With zero draws the bike always crashes.
            if (_crashTextDelay > 0)
                return;
            _crashTextDelay = BikesManager.crashRisk.crashTestDelay;
            float crashRisk = calculateCrashRisk() + crashModificator;
            bool hasCrashed = true;
            for (int i = 0; i < BikesManager.crashRisk.randomCrashRiskModificator; i++) {
                if (UnityEngine.Random.Range(0f, 100f) > crashRisk) {
                    hasCrashed = false;
                    break;
                }
            }
            if (hasCrashed) {
                // Crash bookkeeping: start the black-flag check if needed, and record this bike's
                // crash order in the shared counters.
                _inCrash = true;

                //Start crash check process if it isn't already started and if the black flag hasn't already been shown
                if (!BikesManager.CheckForBlackFlagRoutineStarted && BikesManager.BlackFlag == false) {
                    BikesManager.StartCheckForBlackFlagRoutine();
                }

                _crashPosition = BikesManager.NumberOfCrashedMotos;
                BikesManager.NumberOfCrashedMotos += 1;
                BikesManager.NumberOfCrashedMotosInARow += 1;
                // For a player crash: restore the normal view and race speed 1, and mark the
                // rider's portrait. If this rider was selected and a team-mate is still racing,
                // select the team-mate. Then play the sound, show commentary unless the black flag
                // is out, and store the crash speed.
                if(isPlayerPackage) {
                    if(RaceCameraBehaviour.TopDownView)
                    {
                        RaceCameraBehaviour.ResumeNormalView();
                    }
                    UIManager.raceSpeedController.setSpeed1();
                    
                    if(GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).Information.IsRider1) {
                        UIManager.DisplayRiderCrashBkg(1);
                        UIManager.DisableRiderPortraitButton(1);
                        if (PlayerManager.SelectedMoto == 1 && !PlayerManager.playersRidersIsCrashed()) {
                            PlayerManager.SelectedMoto = 0;
                            UIManager.ToggleRiderBody(1);
                        }
                        RaceManager.PlayCrashSound();
                    }
                    else {
                        UIManager.DisplayRiderCrashBkg(2);
                        UIManager.DisableRiderPortraitButton(2);
                        if (PlayerManager.SelectedMoto == 0 && !PlayerManager.playersRidersIsCrashed()) {
                            PlayerManager.SelectedMoto = 1;
                            UIManager.ToggleRiderBody(2);
                        }
                        RaceManager.PlayCrashSound();
                    }


                    RaceManager.StopCommentaryRoutine();
                    RaceManager.StopCommentaryRoutineWithDelay();
                    if (BikesManager.BlackFlag == false)
                    {
                        UIManager.commentaryUIController.setCrashCommentary(_myRider.getName(), true);
                        UIManager.ShowCrashCommentary();
                        RaceManager.StartCommentaryRoutineWithDelay();
                    }

                    GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).CrashSpeed = speedInKMH;
                }
                else if (RaceManager.CommentaryRoutineIsRunning)
                {
                    RaceManager.CrashedRider = this;
                    RaceManager.HasACrashCommentary = true;
                }

                // Slide data: logical distance at the crash, the direction of last frame's
                // movement, and a starting speed equal to the base speed.
                _crashDistance = getTraveledDistance();
                _crashDirection = (transform.position - _lastPos).normalized;
                _crashSpeed = _myBike.baseSpeed;

                UIManager.standingsController.setCrashed(this);
            }
        }

        public void checkPitStopForAIRider()
        {
            // AI pit decisions only happen while more laps remain than
            // LapsNumberPreventingPitStop.
            if (RaceManager.CurrentTrackNumberOfLaps - laps > GlobalManagers.GameGmanager.raceController.LapsNumberPreventingPitStop)
            {
                float ranValue, maxPercentageChance, prop, penalty;
                if (RaceManager.CurrentWeatherState == RaceManager.WeatherState.Rainy || RaceManager.CurrentWeatherState == RaceManager.WeatherState.Storm)
                {
                    // In rain or storm, once water passes the wet minimum, the chance grows
                    // linearly and reaches 1 at the wet maximum. Example: min 30, max 80 and fill
                    // 0.55 give 0.5. In the second half of the race, a last-lap penalty scaled by
                    // race progress lowers it. A draw at or below the chance requests rain tires.
                    if (UIManager.weatherUIController.GetWaterFillAmountValue() > GlobalManagers.GameGmanager.raceController.WetWeatherMinFillAmountValueForPitStop / 100)
                    {
                        ranValue = UnityEngine.Random.Range(0, 1f);
                        maxPercentageChance = (UIManager.weatherUIController.GetWaterFillAmountValue() - GlobalManagers.GameGmanager.raceController.WetWeatherMinFillAmountValueForPitStop / 100) / (GlobalManagers.GameGmanager.raceController.WetWeatherMaxFillAmountValueForPitStop / 100 - GlobalManagers.GameGmanager.raceController.WetWeatherMinFillAmountValueForPitStop / 100);
                        if (laps + 1 > RaceManager.CurrentTrackNumberOfLaps / 2f)
                        {
                            if (RaceManager.CurrentTrackNumberOfLaps % 2 == 0)
                            {
                                prop = (float)((laps + 1 - RaceManager.CurrentTrackNumberOfLaps / 2) / (RaceManager.CurrentTrackNumberOfLaps / 2 - GlobalManagers.GameGmanager.raceController.LapsNumberPreventingPitStop));
                            }
                            else
                            {
                                prop = (float)((laps + 1 - RaceManager.CurrentTrackNumberOfLaps / 2) / (RaceManager.CurrentTrackNumberOfLaps / 2 + 1 - GlobalManagers.GameGmanager.raceController.LapsNumberPreventingPitStop));
                            }
                            penalty = 1 - prop * GlobalManagers.GameGmanager.raceController.LastLapPenaltyForPitStop / 100;
                            maxPercentageChance *= penalty;
                        }
                        if (ranValue <= maxPercentageChance)
                        {
                            _pitStopWanted = true;
                            _wantNewTire = true;
                            _pitStopTireChoice = TireTypes.Rain;
                        }
                    }
                }
                else
                {
                    // In other weather this only applies below the dry maximum. The value comes
                    // from the dry bounds and is raised by the penalty in the second half. A pit
                    // is requested when the draw is at or above it.
                    if (UIManager.weatherUIController.GetWaterFillAmountValue() < GlobalManagers.GameGmanager.raceController.DryWeatherMaxFillAmountValueForPitStop / 100)
                    {
                        ranValue = UnityEngine.Random.Range(0, 1f);
                        maxPercentageChance = (UIManager.weatherUIController.GetWaterFillAmountValue() - GlobalManagers.GameGmanager.raceController.DryWeatherMinFillAmountValueForPitStop / 100) / (GlobalManagers.GameGmanager.raceController.DryWeatherMaxFillAmountValueForPitStop / 100 - GlobalManagers.GameGmanager.raceController.DryWeatherMinFillAmountValueForPitStop / 100);
                        if (laps + 1 > RaceManager.CurrentTrackNumberOfLaps / 2f)
                        {
                            if (RaceManager.CurrentTrackNumberOfLaps % 2 == 0)
                            {
                                prop = (float)((laps + 1 - RaceManager.CurrentTrackNumberOfLaps / 2) / (RaceManager.CurrentTrackNumberOfLaps / 2 - GlobalManagers.GameGmanager.raceController.LapsNumberPreventingPitStop));
                            }
                            else
                            {
                                prop = (float)((laps + 1 - RaceManager.CurrentTrackNumberOfLaps / 2) / (RaceManager.CurrentTrackNumberOfLaps / 2 + 1 - GlobalManagers.GameGmanager.raceController.LapsNumberPreventingPitStop));
                            }
                            penalty = 1 + prop * GlobalManagers.GameGmanager.raceController.LastLapPenaltyForPitStop / 100;
                            maxPercentageChance *= penalty;
                        }
                        if (ranValue >= maxPercentageChance)
                        {
                            _pitStopWanted = true;
                            _wantNewTire = true;

                            // Integer Random.Range excludes 3, so soft, medium and hard are
                            // equally likely.
                            ranValue = UnityEngine.Random.Range(0, 3);
                            if(ranValue == 0)
                            {
                                _pitStopTireChoice = TireTypes.Soft;
                            }
                            else if(ranValue == 1)
                            {
                                _pitStopTireChoice = TireTypes.Medium;
                            }
                            else
                            {
                                _pitStopTireChoice = TireTypes.Hard;
                            }
                        }
                    }
                }
            }
        }

        public void setStats(float pCornerEntry, float pCornerExit, float pTopspeed) {
            // Pushes the same three stats to the bike, the rider and this package.
            _myBike.setStats(pCornerEntry, pCornerExit, pTopspeed);
            _myRider.setStats(pCornerEntry, pCornerExit, pTopspeed);
            _cornerEntry = pCornerEntry;
            _cornerExit = pCornerExit;
            _topSpeed = pTopspeed;
        }

        #region Coroutines

        /// <summary>
        /// Public entry points that let other classes run this bike's coroutines on its own
        /// MonoBehaviour.
        /// </summary>
        public void StartChangeRidersStartingMeshRoutine()
        {
            StartCoroutine(ChangeRidersStartingMesh());
        }

        public void StartMotoReplacementRoutine()
        {
            StartCoroutine(MotoReplacement());
        }

        public void StartBrakeForEnteringPitLaneRoutine()
        {
            StartCoroutine(BrakeForEnteringPitLane());
        }

        public void StartCheckForChangingRiderAttitudeRoutine()
        {
            _checkForChangingRiderAttitude = StartCoroutine(CheckForChangingRiderAttitudeRoutine());
        }

        public void StopCheckForChangingRiderAttitudeRoutine()
        {
            // Any exception raised while stopping is caught and ignored.
            try
            {
                StopCoroutine(_checkForChangingRiderAttitude);
            }
            catch
            { }
        }

        public void StartHidingBlueFlagRoutine()
        {
            try
            {
                _HidingBlueFlagRoutine = StartCoroutine(HidingBlueFlagRoutine());
            }
            catch
            { }
        }

        public void StopHidingBlueFlagRoutine()
        {
            try
            {
                StopCoroutine(_HidingBlueFlagRoutine);
            }
            catch
            { }
        }

        public void StartEngineStopRoutine()
        {
            StartCoroutine(EngineStop());          
        }

        private IEnumerator ChangeRidersStartingMesh()
        {
            // Polls every frame until the real traveled distance reaches StartRaceMeshDistance,
            // then switches to the speed mesh and tells the rider controller.
            while(getTraveledDistance() < BikesManager.StartRaceMeshDistance)
            {
                yield return new WaitForEndOfFrame();
            }
            
            riderMesh.mesh = _riderSpeedMesh;
            _myRider.routineStartMeshHasFinished = true;
        }

        public IEnumerator SimuleAndReloadMainScene()
        {
            // Ends the race by estimate once the player's riders are out. It waits
            // timeAfterPlayerCrash, writes a result for every bike, adds random crashes, marks the
            // race finished and sends the scene-load event.
            yield return new WaitForSeconds(GlobalManagers.GameGmanager.raceController.timeAfterPlayerCrash);

            foreach(PackageBehaviour moto in BikesManager.motos)
            {               
                string riderName = moto.myRider.getName();
                RiderData riderData = GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(riderName);
                // Crashed or stalled bikes get 100000 minus their crash order, so later crashers
                // get smaller times.
                if(moto.inCrash || moto.EngineDead)
                {
                    riderData.raceTime = 100000 - moto.CrashPosition;
                    riderData.HasCrashed = true;
                }
                else if(moto.HaveBeenBlueFlaged)
                {
                    // Blue-flagged bikes are one lap short, with a time based on position.
                    // Example: 20 bikes and position 5 give 100000 − 16 × 40 = 99360.
                    riderData.raceTime = 100000 - (BikesManager.motos.Length + 1 - BikesManager.getPositionByMoto(moto)) * 40;
                    riderData.NumberOfLapsFinished = RaceManager.CurrentTrackNumberOfLaps - 1;
                }
                else
                {
                    // Other bikes get the time so far, plus the rest of the current lap from the
                    // current segment, plus the full laps left. Example: 10 laps on lap index 6
                    // adds 3 full laps.
                    float time = moto.RaceTimeToAddForSimulation + SimulationManager.lapSimulation.simulateLap(moto.SimulationCornerEntry, moto.SimulationCornerExit, moto.SimulationTopSpeed, moto.CurrentSegmentNumberForSimulation, true) + SimulationManager.lapSimulation.simulateLap(moto.SimulationCornerEntry, moto.SimulationCornerExit, moto.SimulationTopSpeed, 0, true) * (RaceManager.CurrentTrackNumberOfLaps - moto.CurrentLapForSimulation - 1);
                    riderData.raceTime = time;
                    riderData.NumberOfLapsFinished = RaceManager.CurrentTrackNumberOfLaps;
                }
            }

            int numberOfRidersToMakeCrash;

            // Extra crashes number from 0 up to the maximum minus those already crashed,
            // inclusive, hence the +1 for the exclusive integer Range. Example: max 3 with 1
            // crashed gives 0 to 2.
            if (GlobalManagers.GameGmanager.raceController.MaxRidersCrashDuringSimulation - BikesManager.NumberOfCrashedMotos > 0)
            {
                numberOfRidersToMakeCrash = UnityEngine.Random.Range(0, GlobalManagers.GameGmanager.raceController.MaxRidersCrashDuringSimulation - BikesManager.NumberOfCrashedMotos + 1);
            }
            else
            {
                numberOfRidersToMakeCrash = 0;
            }


            if (numberOfRidersToMakeCrash != 0)
            {
                // Picks upright bikes without repeats, replaces their simulated time with a
                // crash-order time and increments the shared counter.
                List<PackageBehaviour> remainingMotosList = new List<PackageBehaviour>(BikesManager.motos);
                foreach (PackageBehaviour moto in BikesManager.motos)
                {
                    if (moto.inCrash || moto.EngineDead)
                    {
                        remainingMotosList.Remove(moto);
                    }
                }
                for (int i = 0; i < numberOfRidersToMakeCrash; i++)
                {
                    int ranIndex = UnityEngine.Random.Range(0, remainingMotosList.Count);
                    PackageBehaviour moto = remainingMotosList[ranIndex];
                    string riderName = moto.myRider.getName();
                    RiderData riderData = GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(riderName);
                    riderData.raceTime = 100000 - BikesManager.NumberOfCrashedMotos;
                    riderData.HasCrashed = true;
                    BikesManager.NumberOfCrashedMotos++;
                    remainingMotosList.Remove(moto);
                }
            }
            GlobalManagers.GameGmanager.raceController.raceFinished = true;
            GlobalManagers.GameGmanager.raceController.FirstMotoHasArrived = false;
            RaceManager.RaceManagementFSM.SendEvent("LoadManagerScene");
        }

        private IEnumerator MakeMotoAndRiderDisappear(float time)
        {
            // After the delay, hides the bike, rider, shadow, player disk and pellet and stops the
            // failure effects. For a player with two riders, if this rider was selected and the
            // other is still racing, selection moves to the other.
            yield return new WaitForSeconds(time);
            motoMeshRenderer.enabled = false;
            riderMeshRenderer.enabled = false;
            shadowMeshRenderer.enabled = false;
            playerDiskMeshRenderer.enabled = false;
            stopAllFailureParticleSystems();
            _motoAndRiderHaveDisappeared = true;
            pellet.SetActive(false);
            if (isPlayerPackage && PlayerManager.checkIfPlayerRider2Exist())
            {
                if(GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).Information.IsRider1 && PlayerManager.SelectedMoto == 0 && !PlayerManager.playersRidersIsCrashed())
                {
                    PlayerManager.SelectedMoto = 1;
                    UIManager.ToggleRiderBody(2);
                }
                else if (!GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).Information.IsRider1 && PlayerManager.SelectedMoto == 1 && !PlayerManager.playersRidersIsCrashed())
                {
                    PlayerManager.SelectedMoto = 0;
                    UIManager.ToggleRiderBody(1);
                }
            }
        }

        #region routines

        private IEnumerator setMotoLeanAngle() {
            // Recomputes heading, lean and curve factor at a fixed real-time interval, unaffected
            // by time scale, until a crash or engine death.
            while (!_inCrash && !_engineDead) {
                yield return new WaitForSecondsRealtime(GlobalManagers.GameGmanager.bikesController.secondsBeforeCalculatingNewAngle);
                if(_waySplineIsSelected) {
                    setAngle(true, _splineDistance, RaceManager.waySpline);
                }
                else {
                    setAngle(true, _pitStopSplineDistance, RaceManager.PitStopSpline);
                }                
            }
        }

        private IEnumerator MotoReplacement()
        {
            // The bike slows to the segment minimum at once. It waits 0.5 s of real time before
            // leaving the segment's occupancy count.
            myRider.targetSpeed = _myRider.segment.GetComponent<SegmentBehaviour>().getMinSpeedBySegment();
            myBike.baseSpeed = myRider.targetSpeed;

            yield return new WaitForSecondsRealtime(0.5f);

            _myRider.segment.GetComponent<SegmentBehaviour>().NumberOfMotosOnSegment -= 1;

            riderMesh.mesh = _riderStopMesh;

            // The crew spawns at the bike and is turned 180 degrees when the box is on the left.
            _pitStopCrewModel = Instantiate(_pitStopCrew, transform.position, transform.rotation, transform.parent);
            if(RaceManager.BoxDirection == RaceManager.TranslateDirection.Left)
            {
                _pitStopCrewModel.transform.Rotate(Vector3.up, 180);
            }

            tireFailureParticleSystem.Stop();
            float timer;

            // Tire service waits tiresReplacementTime of race time. Player tires change through
            // PlayerManager slot 0 or 1, AI tires through changeAIRiderTire. Clearing a tire
            // failure also resets the sabotage factor.
            if( _wantNewTire)
            {
                timer = GlobalManagers.GameGmanager.raceController.tiresReplacementTime;
                while( timer > 0)
                {
                    timer -= RaceManager.raceDeltaTime();
                    yield return new WaitForEndOfFrame();
                }

                if(isPlayerPackage)
                {
                    if(!PlayerManager.checkIfPlayerRider2Exist())
                    {
                        PlayerManager.ChangeTires(0);
                        UIManager.ResetPitStopTiresScroll(1);
                        if (!_hasPartFailure)
                        {
                            UIManager.SetAllrightBikeIcon(1);
                        }
                    }
                    else if(GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).Information.IsRider1)
                    {
                        PlayerManager.ChangeTires(0);
                        UIManager.ResetPitStopTiresScroll(1);
                        if (!_hasPartFailure)
                        {
                            UIManager.SetAllrightBikeIcon(1);
                        }
                    }
                    else
                    {
                        PlayerManager.ChangeTires(1);
                        UIManager.ResetPitStopTiresScroll(2);
                        if (!_hasPartFailure)
                        {
                            UIManager.SetAllrightBikeIcon(2);
                        }
                    }
                }
                else
                {
                    changeAIRiderTire(_pitStopTireChoice);
                }

                if(_hasTireFailure)
                {
                    _sabotageModificator = 1;
                }

                stopTireFailureParticleSystems();
                  

                _canChangeTire = false;
                _wantNewTire = false;
                _hasTireFailure = false;
            }

            // Repairs wait bikeRepairTime of race time, then reset the sabotage factor and the
            // part failure.
            if(_wantBikeRepairs)
            {
                timer = GlobalManagers.GameGmanager.raceController.bikeRepairTime;
                while(timer > 0)
                {
                    timer -= RaceManager.raceDeltaTime();
                    yield return new WaitForEndOfFrame();
                }

                _sabotageModificator = 1;
                _hasPartFailure = false; 

                stopPartFailureParticleSystems();

                if (isPlayerPackage)
                {
                    if(GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).Information.IsRider1)
                    {
                        UIManager.SetAllrightBikeIcon(1);
                        UIManager.ResetBikeRepairs(1);
                    }
                    else
                    {
                        UIManager.SetAllrightBikeIcon(2);
                        UIManager.ResetBikeRepairs(2);
                    }

                }

                _wantBikeRepairs = false;
            }

            if (isPlayerPackage)
            {
                if (!PlayerManager.checkIfPlayerRider2Exist())
                {
                    UIManager.PitStopPlayer1IconCheckMark.Hide(true);
                }
                else if (GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).Information.IsRider1)
                {
                    UIManager.PitStopPlayer1IconCheckMark.Hide(true);
                }
                else
                {
                    UIManager.PitStopPlayer2IconCheckMark.Hide(true);
                }
            }

            // Holds the bike until the segment reports no other bikes or PitStopSecurityTime runs
            // out; in the second case the count is forced to 0.
            bool forceLeavingPitBox = false;
            timer = GlobalManagers.GameGmanager.raceController.PitStopSecurityTime;
            while (_myRider.segment.GetComponent<SegmentBehaviour>().NumberOfMotosOnSegment > 0 && forceLeavingPitBox == false)
            {
                timer -= RaceManager.raceDeltaTime();
                if (timer <= 0)
                {
                    forceLeavingPitBox = true;
                    _myRider.segment.GetComponent<SegmentBehaviour>().NumberOfMotosOnSegment = 0;
                }
                yield return new WaitForEndOfFrame();
            }
            riderMesh.mesh = _riderSpeedMesh;
            _myRider.HasToLeavePitBox = true;
            _myRider.MotoReplacement = false;
        
            if(_myRider.AheadPitBoxChosen)
            {
                GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(_myRider.getName()).team.aheadPitBoxTaken = false;
            }

            // The tire flag is only cleared when tires were changed, so an untreated tire failure
            // restarts its effect.
            if (_hasTireFailure)
            {
                tireFailureParticleSystem.Play();
            }
            StartCoroutine(LeavePitBox());
        }

        IEnumerator LeavePitBox()
        {
            // The crew despawn runs alongside. The lateral offset is interpolated from the box
            // shift back to 0. Example: shift 3 over 2 s gives 2.25 after 0.5 s.
            StartCoroutine(DespawnPitCrew());
            float timer = 0f;
            float shiftValue;
            if (RaceManager.BoxDirection == RaceManager.TranslateDirection.Right)
            {
                shiftValue = RaceManager.ShiftValueInPitBox;
            }
            else
            {
                shiftValue = -RaceManager.ShiftValueInPitBox;
            }
            while (timer < RaceManager.LeavingPitBoxTime)
            {
                _lateralPosition = Mathf.Lerp(shiftValue, 0, timer / RaceManager.LeavingPitBoxTime);
                timer += RaceManager.raceDeltaTime();           
                yield return new WaitForEndOfFrame();
            }
            _myRider.HasToLeavePitBox = false;
        }

        private IEnumerator DespawnPitCrew()
        {
            // Swaps the crew pose, then destroys the crew after DespawnPitCrewTime of race time.
            float timer = 0;
            _pitStopCrewModel.transform.Find("PITstop_Staff-TimeCheck").gameObject.SetActive(false);
            _pitStopCrewModel.transform.Find("PITstop_Staff-GoGoGo").gameObject.SetActive(true);

            while(timer < RaceManager.DespawnPitCrewTime)
            {
                timer += RaceManager.raceDeltaTime();
                yield return new WaitForEndOfFrame();
            }

            Destroy(_pitStopCrewModel);
        }

        IEnumerator CheckForChangingRiderAttitudeRoutine()
        {
            // Every TimeBeforeChangingAttitude real seconds, an attitude is picked by duel mode.
            // Start or overtake chooses between Takeover and Follow, defensive between Defend and
            // Letpass, each setting its stats, tire wear and crash risk. It is normally a coin
            // flip, but after MaxNumberOfSameAttitudeInARow of one attitude the other is forced.
            // Example: with max 3, the next pick after 3 Takeovers is Follow.
            int _numberOfTakeoverInARow = 0;
            int _numberOfFollowInARow = 0;
            int _numberOfDefendInARow = 0;
            int _numberOfLetPassInARow = 0;

            while(true)
            {
                yield return new WaitForSecondsRealtime(GlobalManagers.GameGmanager.raceController.TimeBeforeChangingAttitude);

                int randValue;

                if (_myRider.duelMode == RiderController.DuelModes.start || _myRider.duelMode == RiderController.DuelModes.overtake)
                {
                    if (_numberOfTakeoverInARow >= GlobalManagers.GameGmanager.raceController.MaxNumberOfSameAttitudeInARow)
                    {
                        _myRider.setAttitude(RiderController.attitudes.Follow);   //Follow                
                        _statsModificator = BikesManager.fasterPercent;   //Faster                
                        _wheelLifetimeModificator = BikesManager.fasterWheelLifetimeLoss;   //le pneu s'use plus lentement          
                        speedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;   //risque de chute plus faible

                        _numberOfFollowInARow++;
                        _numberOfTakeoverInARow = 0;
                    }
                    else if (_numberOfFollowInARow >= GlobalManagers.GameGmanager.raceController.MaxNumberOfSameAttitudeInARow)
                    {
                        _myRider.setAttitude(RiderController.attitudes.Takeover);   //Takeover                
                        _statsModificator = BikesManager.fastestPercent;   //Fastest                
                        _wheelLifetimeModificator = BikesManager.fastestWheelLifetimeLoss;   //le pneu s'use plus vite            
                        speedCrashRisk = BikesManager.crashRisk.FastestCrashRisk;   //risque de chute plus elevé

                        _numberOfTakeoverInARow++;
                        _numberOfFollowInARow = 0;
                    }
                    else
                    {
                        randValue = UnityEngine.Random.Range(0, 2);

                        if (randValue == 0)
                        {
                            _myRider.setAttitude(RiderController.attitudes.Takeover);   //Takeover                
                            _statsModificator = BikesManager.fastestPercent;   //Fastest                
                            _wheelLifetimeModificator = BikesManager.fastestWheelLifetimeLoss;   //le pneu s'use plus vite            
                            speedCrashRisk = BikesManager.crashRisk.FastestCrashRisk;   //risque de chute plus elevé

                            _numberOfTakeoverInARow++;
                            _numberOfFollowInARow = 0;
                        }
                        else
                        {
                            _myRider.setAttitude(RiderController.attitudes.Follow);   //Follow                
                            _statsModificator = BikesManager.fasterPercent;   //Faster                
                            _wheelLifetimeModificator = BikesManager.fasterWheelLifetimeLoss;   //le pneu s'use plus lentement          
                            speedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;   //risque de chute plus faible

                            _numberOfFollowInARow++;
                            _numberOfTakeoverInARow = 0;
                        }
                    }
                }
                else if (_myRider.duelMode == RiderController.DuelModes.defensive)
                {
                    if (_numberOfDefendInARow >= GlobalManagers.GameGmanager.raceController.MaxNumberOfSameAttitudeInARow)
                    {
                        _myRider.setAttitude(RiderController.attitudes.Letpass);   //Letpass               
                        _statsModificator = BikesManager.fastPercent;   //Fast               
                        _wheelLifetimeModificator = BikesManager.fastWheelLifetimeLoss;   //le pneu s'use plus lentement              
                        speedCrashRisk = BikesManager.crashRisk.FastCrashRisk;   //risque de chute plus faible

                        _numberOfLetPassInARow++;
                        _numberOfDefendInARow = 0;
                    }
                    else if (_numberOfLetPassInARow >= GlobalManagers.GameGmanager.raceController.MaxNumberOfSameAttitudeInARow)
                    {
                        _myRider.setAttitude(RiderController.attitudes.Defend);   //Defend                
                        _statsModificator = BikesManager.fasterPercent;   //Faster                
                        _wheelLifetimeModificator = BikesManager.fasterWheelLifetimeLoss;   //le pneu s'use plus lentement            
                        speedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;   //risque de chute plus faible

                        _numberOfDefendInARow++;
                        _numberOfLetPassInARow = 0;
                    }
                    else
                    {
                        randValue = UnityEngine.Random.Range(0, 2);

                        if (randValue == 0)
                        {
                            _myRider.setAttitude(RiderController.attitudes.Defend);   //Defend                
                            _statsModificator = BikesManager.fasterPercent;   //Faster                
                            _wheelLifetimeModificator = BikesManager.fasterWheelLifetimeLoss;   //le pneu s'use plus lentement            
                            speedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;   //risque de chute plus faible

                            _numberOfDefendInARow++;
                            _numberOfLetPassInARow = 0;
                        }
                        else
                        {
                            _myRider.setAttitude(RiderController.attitudes.Letpass);   //Letpass               
                            _statsModificator = BikesManager.fastPercent;   //Fast               
                            _wheelLifetimeModificator = BikesManager.fastWheelLifetimeLoss;   //le pneu s'use plus lentement              
                            speedCrashRisk = BikesManager.crashRisk.FastCrashRisk;   //risque de chute plus faible

                            _numberOfLetPassInARow++;
                            _numberOfDefendInARow = 0;
                        }
                    }
                }
            }
        }

        IEnumerator HidingBlueFlagRoutine()
        {
            // After a real-time delay, hides the blue flag and lets the rider stop yielding.
            yield return new WaitForSecondsRealtime(GlobalManagers.GameGmanager.raceController.TimeBeforeHidingBlueFlag);

            UIManager.HideBlueFlag();
            _myRider.MustGetOutTheWay = false;
        }

        IEnumerator BrakeForEnteringPitLane()
        {
            // Interpolates base speed to the target over BrakingTimeForEnteringPitLane using
            // Unity's scaled frame time rather than race time. Example: 40 to 20 over 2 s gives 30
            // after 1 s.
            float timer = 0f;

            //Lerp currentSpeed and pitStopSpeed between 0 and multiplicator
            float startBaseSpeed = _myBike.baseSpeed;
            while (timer < RaceManager.BrakingTimeForEnteringPitLane)
            {
                _myBike.baseSpeed = Mathf.Lerp(startBaseSpeed, myRider.targetSpeed, timer / RaceManager.BrakingTimeForEnteringPitLane);
                timer += Time.deltaTime;               
                yield return new WaitForEndOfFrame();
            }

            _myBike.baseSpeed = myRider.targetSpeed;
            _myRider.EnteringPitLane = false;
        }

        IEnumerator EngineStop()
        {
            // An engine stall coasts the bike with EngineFailureFriction. It counts in the crash
            // order but not in the in-a-row counter, and the bike is marked DNF.
            _crashSpeed = _myBike.baseSpeed;
            _crashDirection = (transform.position - _lastPos).normalized;

            _crashPosition = BikesManager.NumberOfCrashedMotos;
            BikesManager.NumberOfCrashedMotos += 1;

            // The lean is rotated back toward 0 at 100 degrees per second of race time. Example:
            // lean 20 with 0.02 s frames loses 2 degrees per frame and is upright after 10 frames.
            float EngineFailureAngle = _leanAngle;
            float EngineFailureLaterality = 0;
            if (EngineFailureAngle > 0)
            {           
                EngineFailureLaterality = -1;
            
            }
            else
            {          
                EngineFailureLaterality = 1;
            }

            UIManager.standingsController.setDNF(this);
            while (_crashSpeed > 0)
            {
                transform.position = transform.position + _crashDirection * _crashSpeed * RaceManager.raceDeltaTime();
                _crashSpeed -= BikesManager.EngineFailureFriction * RaceManager.raceDeltaTime();
                _crashSpeed = _crashSpeed < 0 ? 0 : _crashSpeed;

                if (EngineFailureLaterality == -1)
                {            
                    if(EngineFailureAngle > 0)
                    {
                        float crashVelocity = 100;
                        float angle = crashVelocity * RaceManager.raceDeltaTime() * EngineFailureLaterality;
                        this.transform.Rotate(_vectorForward, angle);
                        EngineFailureAngle += angle;
                    }                 
                }
                else 
                {
                    if(EngineFailureAngle < 0)
                    {
                        float crashVelocity = 100;
                        float angle = crashVelocity * RaceManager.raceDeltaTime() * EngineFailureLaterality;
                        this.transform.Rotate(_vectorForward, angle);
                        EngineFailureAngle += angle;
                    }                   
                }
                
                yield return new WaitForEndOfFrame();
            }

            riderMesh.mesh = _riderStopMesh;      
            StartCoroutine(MakeMotoAndRiderDisappear(GlobalManagers.GameGmanager.raceController.timeBeforeRiderCrashedDisappear));

            // If no player rider is left racing, rider data is prepared for simulation, the result
            // routine starts and the ambient sound fades.
            if (PlayerManager.playersRidersIsCrashed())
            {
                BikesManager.setRidersDatasForSimulation();              
                StartCoroutine(SimuleAndReloadMainScene());
                StartCoroutine(RaceStartBehaviour.FadeOutRaceAmbientSound());
            }

            yield break;
        }

        

        #endregion

        #endregion
        #endregion
        #endregion
    }
}
