/*
 * Runs one motorbike race scene as a single instance whose inspector settings and runtime state
 * are read through static properties. Every static member goes through _INSTANCE, so Awake must
 * have run before any of them is used. Start fixes the lap count, plans the weather changes and
 * fills the three forecast slots (now, in 3 laps, in 6 laps). The first Update measures landmark
 * and pit distances and rolls the bike failures. Later Updates, once raceStarted is latched and
 * speed is not zero, advance the timers and the track water gauge. setRaceSpeed moves audio and
 * particles between paused, normal and warp states, and commentary coroutines show messages from
 * flags that other scripts raise.
 */
#region ----------- Namespaces

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using FluffyUnderware.Curvy;
using UnityEngine;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;

#endregion ----------- End namespaces

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class RaceManager : MonoBehaviour
    {
        #region -------------- Constants

        /// <summary>
        /// Stored in PackageBehaviour.FailureType when a failure is rolled in the first Update or
        /// triggered by the TriggerUserRider methods. None is the zero value, so it is what an
        /// unset field holds.
        /// </summary>
        public enum FailureTypes
        {
            None = 0,
            Engine = 1,
            Part = 2,
            Tire = 3
        }

        /// <summary>
        /// The numeric values match cases 0 to 3 of GlobalManager.StartWeatherForNextRace in
        /// chooseRandomWeatherChangeInRace. Throughout the forecast code, Clear and Cloudy form the
        /// dry family and Rainy and Storm the wet family, and checkForWeather drains or fills the
        /// water gauge by family.
        /// </summary>
        public enum WeatherState
        {
            Clear = 0, // Sec
            Cloudy = 1, // Entre
            Rainy = 2, // Pluvieux
            Storm = 3 // Enorme pluie
        }

        /// <summary>
        /// Side of the pit boxes. It is only exposed through BoxDirection and is not read in this
        /// class.
        /// </summary>
        public enum TranslateDirection
        {
            Left,
            Right
        }

        #endregion -------------- End constants

        #region -------------- Inspector assigned variables

        /// <summary>
        /// Main track spline. Landmark distances, the package sorting distance and failure segment
        /// numbers are all measured on it. Internal code reads this field directly, while outside
        /// callers go through waySpline, which refreshes it first when it is not initialized.
        /// </summary>
        [SerializeField, Header("Splines")]
        private CurvySpline _waySpline;

        /// <summary>
        /// Pit lane spline, handed out unchanged through PitStopSpline. Nothing here refreshes it.
        /// </summary>
        [SerializeField]
        private CurvySpline _pitStopSpline;

        [SerializeField, Header("Pit Stop Features"), Space(10)]
        private CurvySplineSegment _waySplineEndPitStop;

        /// <summary>
        /// Start point for setPitStopDistance, which walks forward from this control point to the
        /// segment flagged as end of pit stop.
        /// </summary>
        [SerializeField]
        private CurvySplineSegment _waySplineFinishLine;

        [SerializeField, Space(5)]
        private TranslateDirection _boxDirection;

        /// <summary>
        /// Read only by other scripts through ShiftValueInPitBox. The sign and direction of the
        /// shift come from BoxDirection on the reading side, not from this value.
        /// </summary>
        [SerializeField, Tooltip("Valeur de décalage (à droite ou à gauche, selon la position des boxs) des motos qui rentrent dans leur pit")]
        private float _shiftValueInPitBox;

        [SerializeField, Tooltip("Valeur de décalage pour la moto de devant dans le pit box (valeur comprise entre 0 et 1, correspond à une valeur locale F du segment APRES le point d'arret du pit box)")]
        private float _aheadLocalFValueInPitBox;

        [SerializeField, Tooltip("Valeur de décalage pour la moto de derrière dans le pit box (valeur comprise entre 0 et 1, correspond à une valeur locale F du segment AVANT le point d'arret du pit box)")]
        private float _behindLocalFValueInPitBox;

        /// <summary>
        /// Exposed through LeavingPitBoxTime. Like the other pit timings below, it is not used
        /// inside this class.
        /// </summary>
        [SerializeField, Tooltip("Temps de replacement des motos du pit box jusqu'à la spline du pit")]
        private float _leavingPitBoxTime = 3.0f;

        [SerializeField, Tooltip("Temps écoulé à partir du moment où la moto redémarre du pit box et quand les Pit Crew disparaisse")]
        private float _despawnPitCrewTime = 2.0f;

        [SerializeField, Tooltip("Temps de freinage des motos en entrée du pit lane")]
        private float _brakingTimeForEnteringPitLane = 1.5f;

        [SerializeField, Tooltip("Multiplicateur de décalage des motos en sortie de pit (si =2, les motos se décaleront 2 fois plus qu'habituellement)")]
        private float _leavingPitStopShiftMultiplicator = 2.0f;

        [SerializeField, Header("Race Ambient Audio Source"), Tooltip("Ambiance de course")]
        private AudioSource _raceAmbientSound;

        /// <summary>
        /// Start volume of FadeInRaceAmbientSound. Every fade-in restarts the clip from this
        /// volume, even if the source was already playing.
        /// </summary>
        [SerializeField]
        private float _raceAmbientVolumeMin;

        /// <summary>
        /// End volume of the ambient fade-in, and also the fixed start volume of
        /// FadeOutRaceAmbientSound, whatever the source's current volume is.
        /// </summary>
        [SerializeField]
        private float _raceAmbientVolumeMax;

        /// <summary>
        /// Seconds for the ambient fade-in. If it is zero or negative, the fade loop never runs and
        /// the volume jumps straight to _raceAmbientVolumeMax.
        /// </summary>
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _raceAmbientFadeIn;

        /// <summary>
        /// Used as the duration of FadeOutRaceAmbientSound. At zero, the source is stopped on the
        /// first step without any ramp.
        /// </summary>
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _raceAmbientFadeOut;

        /// <summary>
        /// Played only while the race speed equals one of the speed controller's warp factors.
        /// setRaceSpeed fades it in and out.
        /// </summary>
        [SerializeField, Space(5), Tooltip("Time Warp")]
        private AudioSource _timeWarpSound;

        [SerializeField]
        private float _timeWarpVolumeMin;

        /// <summary>
        /// Target of FadeInTimeWarpSound and start level of FadeOutTimeWarpSound.
        /// </summary>
        [SerializeField]
        private float _timeWarpVolumeMax;

        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _timeWarpFadeIn;

        /// <summary>
        /// Duration used by FadeOutTimeWarpSound. At the end the source is stopped, not just
        /// silenced.
        /// </summary>
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _timeWarpFadeOut;

        /// <summary>
        /// Played by PlayCrashSound. This class only silences it, through MuteCrashSound.
        /// </summary>
        [SerializeField, Space(5), Header("Moto Effects in Race"), Tooltip("Crash Sound")]
        private AudioSource _crashSound;

        /// <summary>
        /// Played by PlayEngineFailureSound and directly by TriggerUserRiderEngineFailure.
        /// </summary>
        [SerializeField, Tooltip("Engine Failure Sound")]
        private AudioSource _engineFailureSound;

        [SerializeField, Tooltip("Part Failure Sound")]
        private AudioSource _partFailureSound;

        [SerializeField, Tooltip("Tire Failure Sound")]
        private AudioSource _tireFailureSound;

        /// <summary>
        /// Lap count used only when GameGmanager.DebugMode is on. Otherwise Start takes the count
        /// from the current track's TrackData.
        /// </summary>
        [SerializeField, Space(10)]
        private int _numberOfLaps;

        [SerializeField, Tooltip("Nombres de sections intermédiaires voulues")]
        private int _sectionTimeWanted;

        [SerializeField]
        private float _racetrackWidth;

        /// <summary>
        /// Exposed through Abrasivity. No wear is computed in this class.
        /// </summary>
        [SerializeField, Tooltip("Abrasivité de la piste (en pourcent), influe directement sur la distance maximale d'usure des pneus (distance d'usure max = distance max - pourcentage d'abrasivité)")]
        private float _abrasivity;

        /// <summary>
        /// Serialized starting value. increaseTimeLap adds the scaled frame time to it on every
        /// active frame, and nothing in this class resets it.
        /// </summary>
        [SerializeField]
        private float _timeLap;

        /// <summary>
        /// Lower bound, in percent, for the random share of distance in
        /// calculatePackagesSortingAuthorized. The inspector Range keeps it within 0 to 100.
        /// </summary>
        [SerializeField, Space(10), Range(0, 100)]
        private int _min_PackagesSortingAuthorized_PC;

        /// <summary>
        /// Upper bound, in percent, paired with the field above. Equal bounds give a fixed share.
        /// </summary>
        [SerializeField, Range(0, 100)]
        private int _max_PackagesSortingAuthorized_PC;

        [SerializeField, Space(10)]
        private GameObject _gridStartPositionsContainer;

        [SerializeField, Space(10), Tooltip("RaceManagementFSM PlayMakerFSM pour acceder au event playmaker")]
        private PlayMakerFSM _raceManagementFSM;

        [SerializeField, Header("Top Down Camera"), Space(10), Tooltip("GameObject sur lequel sera positionné la caméra")]
        private GameObject _topDownCameraGO;

        /// <summary>
        /// Must carry a ParticleSystem. setRaceSpeed and both rain particle coroutines call
        /// GetComponent on it. The fade coroutines activate this object at the start of rain and
        /// deactivate it when rain stops.
        /// </summary>
        [SerializeField, Space(10), Header("Weather features")]
        private GameObject _rainParticlesGO;

        /// <summary>
        /// Written into RenderSettings.skybox when rain stops in setWeatherForecast.
        /// </summary>
        [SerializeField, Space(5)]
        private Material _skyboxClear;

        /// <summary>
        /// Written into RenderSettings.skybox whenever rain starts: at a wet start, on a forecast
        /// shift into rain, and in PM_TriggerRain.
        /// </summary>
        [SerializeField]
        private Material _skyboxRain;

        /// <summary>
        /// One source serves both Rainy and Storm. Only the target volume differs, which lets Rainy
        /// and Storm swap by ramping the volume without restarting the clip.
        /// </summary>
        [SerializeField, Space(5), Tooltip("Son de la pluie")]
        private AudioSource _rainSound;

        /// <summary>
        /// Rain volume for Rainy. It is also the lower end of the Rainy/Storm ramps in
        /// setWeatherForecast and the start of the fade-out when pausing in Rainy.
        /// </summary>
        [SerializeField]
        private float _rainVolumeRainyWeather;

        /// <summary>
        /// Rain volume for Storm, and the level a pause fade-out starts from in any wet state other
        /// than Rainy.
        /// </summary>
        [SerializeField]
        private float _rainVolumeStormWeather;

        /// <summary>
        /// Shared by every FadeInRainSound call, whether rain is starting or Rainy is rising to
        /// Storm.
        /// </summary>
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _rainFadeIn;

        /// <summary>
        /// Shared by every FadeOutRainSound call, whether stopping rain, pausing, or Storm easing
        /// to Rainy.
        /// </summary>
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _rainFadeOut;

        /// <summary>
        /// Driven only by FadeInStormSound and FadeOutStormSound, between _stormVolumeMin and
        /// _stormVolumeMax.
        /// </summary>
        [SerializeField, Space(2), Tooltip("Song of storm")]
        private AudioSource _stormSound;

        [SerializeField]
        private float _stormVolumeMin;

        [SerializeField]
        private float _stormVolumeMax;

        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _stormFadeIn;

        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _stormFadeOut;

        #endregion -------------- End Inspector

        #region -------------- Properties

        /// <summary>
        /// Lazy getter. If Curvy reports the spline as not initialized, RefreshSplines rebuilds it
        /// before it is returned, so outside callers receive a usable spline.
        /// </summary>
        public static CurvySpline waySpline
        {
            get
            {
                // On s'assure que la spline est bien active et si ce n'est pas le cas, on la refresh
                if (!_INSTANCE._waySpline.IsInitialized)
                {
                    RefreshSplines();
                }

                return _INSTANCE._waySpline;
            }
        }

        /// <summary>
        /// Returned as is, with no initialization check.
        /// </summary>
        public static CurvySpline PitStopSpline
        {
            get { return _INSTANCE._pitStopSpline; }
        }

        /// <summary>
        /// Zero until Start has run, because the backing field is filled there.
        /// </summary>
        public static int CurrentTrackNumberOfLaps
        {
            get { return _INSTANCE._currentTrackNumberOfLaps; }
        }

        public static int SectionTimeWanted
        {
            get { return _INSTANCE._sectionTimeWanted; }
        }

        public static float RacetrackWidth
        {
            get { return _INSTANCE._racetrackWidth; }
        }

        public static float Abrasivity
        {
            get { return _INSTANCE._abrasivity; }
        }

        /// <summary>
        /// Backed by a serialized field declared among the private variables, so it can be tuned in
        /// the inspector.
        /// </summary>
        public static float duelTopspeedFactor
        {
            get { return _INSTANCE._duelTopspeedFactor; }
        }

        public static float duelCornerentryFactor
        {
            get { return _INSTANCE._duelCornerentryFactor; }
        }

        public static float TimeLap
        {
            get { return _INSTANCE._timeLap; }
        }

        /// <summary>
        /// Sum of raceDeltaTime over frames after the race started. Paused frames add nothing, and
        /// warp frames add more than real time.
        /// </summary>
        public static float raceTime
        {
            get { return _INSTANCE._raceTime; }
        }

        /// <summary>
        /// Exact comparison with 0. It holds because setRaceSpeed stores the value it receives
        /// unchanged.
        /// </summary>
        public static bool paused
        {
            get { return 0f == _INSTANCE._raceSpeed; }
        }

        /// <summary>
        /// True only for exactly 1, the value setRaceSpeed treats as normal speed.
        /// </summary>
        public static bool normalSpeed
        {
            get { return 1f == _INSTANCE._raceSpeed; }
        }

        /// <summary>
        /// True when the speed equals either warp factor of the speed controller. Any other
        /// non-zero value other than 1 is neither paused, normal nor warp.
        /// </summary>
        public static bool timeWarp
        {
            get { return _INSTANCE._raceSpeed == UIManager.raceSpeedController.SecondSpeedFactor || _INSTANCE._raceSpeed == UIManager.raceSpeedController.ThirdSpeedFactor; }
        }

        /// <summary>
        /// One-way latch. Setting false throws, and setting true again has no further effect.
        /// Update skips timers and weather until this becomes true.
        /// </summary>
        public static bool raceStarted
        {
            get { return _INSTANCE._raceStarted; }
            // Because of the throw, nothing can mark the race as not started again once it has
            // started.
            set
            {
                // On vérifie que _raceStarted ne peut pas être mis à false
                if (!value)
                {
                    throw new System.Exception("_raceStarted ne peut pas être défini à false");
                }

                // On active raceStarted
                _INSTANCE._raceStarted = true;
            }
        }

        /// <summary>
        /// Plain shared flag. Other scripts both set and read it, and this class never reads it.
        /// </summary>
        public static bool CameraStartingAnimationFinished
        {
            get { return _INSTANCE._cameraStartingAnimationFinished; }
            set { _INSTANCE._cameraStartingAnimationFinished = value; }
        }

        /// <summary>
        /// Becomes true through PM_IndicateLoadingScreenHidden and never goes back to false.
        /// </summary>
        public static bool LoadingScreenHidden
        {
            get { return _INSTANCE._loadingScreenHidden; }
        }

        public static GameObject GridStartPositionsContainer
        {
            get { return _INSTANCE._gridStartPositionsContainer; }
        }

        public static PlayMakerFSM RaceManagementFSM
        {
            get { return _INSTANCE._raceManagementFSM; }
        }

        public static GameObject TopDownCameraGO
        {
            get { return _INSTANCE._topDownCameraGO; }
        }

        /// <summary>
        /// Zero until the first Update calls setPitStopDistance, which fills it once.
        /// </summary>
        public static float PitStopDistance
        {
            get { return _INSTANCE._pitStopDistance; }
        }

        /// <summary>
        /// Pit stop end point on the main spline, passed out for other scripts.
        /// </summary>
        public static CurvySplineSegment WaySplineEndPitStop
        {
            get { return _INSTANCE._waySplineEndPitStop; }
        }

        public static TranslateDirection BoxDirection
        {
            get { return _INSTANCE._boxDirection; }
        }

        public static float ShiftValueInPitBox
        {
            get { return _INSTANCE._shiftValueInPitBox; }
        }

        public static float AheadLocalFValueInPitBox
        {
            get { return _INSTANCE._aheadLocalFValueInPitBox; }
        }

        public static float BehindLocalFValueInPitBox
        {
            get { return _INSTANCE._behindLocalFValueInPitBox; }
        }

        public static float LeavingPitBoxTime
        {
            get { return _INSTANCE._leavingPitBoxTime; }
        }

        public static float DespawnPitCrewTime
        {
            get { return _INSTANCE._despawnPitCrewTime; }
        }

        public static float BrakingTimeForEnteringPitLane
        {
            get { return _INSTANCE._brakingTimeForEnteringPitLane; }
        }

        public static float LeavingPitStopShiftMultiplicator
        {
            get { return _INSTANCE._leavingPitStopShiftMultiplicator; }
        }

        /// <summary>
        /// Changes only at Start, in setWeatherForecast, in PM_TriggerRain and in
        /// setCurrentWeatherState.
        /// </summary>
        public static WeatherState CurrentWeatherState
        {
            get { return _INSTANCE._currentWeatherState; }
        }

        /// <summary>
        /// Part of the overtake commentary pair. Other scripts set the two riders and then
        /// HasAOvertakeCommentary. LaunchCommentaryRoutine dereferences both riders as soon as the
        /// flag is true, so they must be assigned first.
        /// </summary>
        public static PackageBehaviour OvertakerRider
        {
            get { return _INSTANCE._overtakerRider; }
            set { _INSTANCE._overtakerRider = value; }
        }

        public static PackageBehaviour OvertakenRider
        {
            get { return _INSTANCE._overtakenRider; }
            set { _INSTANCE._overtakenRider = value; }
        }

        public static bool HasAOvertakeCommentary
        {
            get { return _INSTANCE._hasAOvertakeCommentary; }
            set { _INSTANCE._hasAOvertakeCommentary = value; }
        }

        /// <summary>
        /// Must be set before HasACrashCommentary is raised, since the commentary loop reads its
        /// rider name as soon as the flag is set.
        /// </summary>
        public static PackageBehaviour CrashedRider
        {
            get { return _INSTANCE._crashedRider; }
            set { _INSTANCE._crashedRider = value; }
        }

        /// <summary>
        /// Cleared by LaunchCommentaryRoutine after a message cycle, together with the leader and
        /// overtake flags.
        /// </summary>
        public static bool HasACrashCommentary
        {
            get { return _INSTANCE._hasACrashCommentary; }
            set { _INSTANCE._hasACrashCommentary = value; }
        }

        /// <summary>
        /// Read by the commentary loop when HasALeaderCommentary is set. Its isPlayerPackage value
        /// chooses the player variant of the message.
        /// </summary>
        public static PackageBehaviour LeaderRider
        {
            get { return _INSTANCE._leaderRider; }
            set { _INSTANCE._leaderRider = value; }
        }

        public static bool HasALeaderCommentary
        {
            get { return _INSTANCE._hasALeaderCommentary; }
            set { _INSTANCE._hasALeaderCommentary = value; }
        }

        /// <summary>
        /// Stored only, for other scripts. Nothing here reads it.
        /// </summary>
        public static PackageBehaviour WinnerRider
        {
            get { return _INSTANCE._winnerRider; }
            set { _INSTANCE._winnerRider = value; }
        }

        /// <summary>
        /// Shared flag that other scripts set and read. This class does not use it.
        /// </summary>
        public static bool CheckForGap
        {
            get { return _INSTANCE._checkForGap; }
            set { _INSTANCE._checkForGap = value; }
        }

        /// <summary>
        /// Starts true and follows PM_SetStandingsDisplayedBool afterwards.
        /// </summary>
        public static bool StandingsDisplayed
        {
            get
            {
                return _INSTANCE._standingsDisplayed;
            }
        }

        public static bool Rider1BodyDisplayed
        {
            get { return _INSTANCE._rider1BodyDisplayed; }
        }

        public static bool Rider2BodyDisplayed
        {
            get { return _INSTANCE._rider2BodyDisplayed; }
        }

        /// <summary>
        /// Set true when LaunchCommentaryRoutine starts. Only StopCommentaryRoutine sets it back to
        /// false, so it can stay true after the coroutine dies for another reason.
        /// </summary>
        public static bool CommentaryRoutineIsRunning
        {
            get { return _INSTANCE._commentaryRoutineIsRunning; }
        }

        /// <summary>
        /// Set in Start when the race tutorial has not been done.
        /// </summary>
        public static bool IsRaceWithTuto
        {
            get { return _INSTANCE._isRaceWithTuto; }
        }

        /// <summary>
        /// Set in Start only when the race tutorial is done but the event tutorial is not, so this
        /// and IsRaceWithTuto are never both true.
        /// </summary>
        public static bool IsRaceWithEventTuto
        {
            get { return _INSTANCE._isRaceWithEventTuto; }
        }

        /// <summary>
        /// Holds its default of 7 until SetLapForRainTuto recomputes it from the current lap.
        /// </summary>
        public static int LapForRainTuto
        {
            get { return _INSTANCE._lapForRainTuto; }
        }

        #endregion -------------- End properties

        #region ------------- Private variables

        /// <summary>
        /// Filled by Awake. Awake accepts a new instance only while this compares equal to null.
        /// Unity's overloaded equality makes a destroyed instance compare as null, so a fresh scene
        /// load can register again.
        /// </summary>
        private static RaceManager _INSTANCE;

        /// <summary>
        /// Scratch holding the spline TF that GetNearestPointTF returns for each landmark in
        /// setLandmarkDistance, before it becomes a distance.
        /// </summary>
        private float tf;

        /// <summary>
        /// Multiplier applied to Time.deltaTime by raceDeltaTime. 0 means paused, 1 means normal,
        /// and the controller's warp factors trigger the warp audio.
        /// </summary>
        private float _raceSpeed = 1.0f;
        private float _raceTime;
        /// <summary>
        /// Saved by PM_PauseRace and restored by PM_ResumeRace. The static PauseRace does not write
        /// it, and it starts at 0, so a resume with no earlier PM_PauseRace sets the speed to 0.
        /// </summary>
        private float _lastRaceSpeed;

        private bool _loadingScreenHidden;

        private bool _raceStarted;

        /// <summary>
        /// Starts true so that, until PlayMaker reports otherwise, the standings count as shown.
        /// </summary>
        private bool _standingsDisplayed = true;

        private bool _cameraStartingAnimationFinished;

        private float _pitStopDistance;

        private WeatherState _currentWeatherState;
        /// <summary>
        /// Forecast slot for three laps ahead. setWeatherForecast moves it into
        /// _currentWeatherState and refills it from the six-lap slot.
        /// </summary>
        private WeatherState _3LapsWeatherState;
        /// <summary>
        /// Forecast slot for six laps ahead. It is rolled again on every setWeatherForecast call,
        /// based on the slot that was just moved forward.
        /// </summary>
        private WeatherState _6LapsWeatherState;
        /// <summary>
        /// How many family switches (dry to wet or back) are planned: 0, 1 or 2. It is chosen once
        /// in chooseRandomWeatherChangeInRace.
        /// </summary>
        private int _numberOfWeatherChange;
        /// <summary>
        /// Planned change measured in blocks of three laps. The forecast code compares value*3 with
        /// lap numbers, so 4 stands for lap 12.
        /// </summary>
        private int _firstWeatherChange;
        /// <summary>
        /// Second planned change in three-lap blocks. It is only meaningful when
        /// _numberOfWeatherChange is 2 and is 0 otherwise.
        /// </summary>
        private int _secondWeatherChange;

        /// <summary>
        /// Guards the one-time setup at the top of Update, which needs every object's Start to have
        /// run.
        /// </summary>
        private bool _firstUpdate;

        private PackageBehaviour _overtakerRider;
        private PackageBehaviour _overtakenRider;
        private bool _hasAOvertakeCommentary;
        private PackageBehaviour _crashedRider;
        private bool _hasACrashCommentary;
        private PackageBehaviour _leaderRider;
        private bool _hasALeaderCommentary;
        private PackageBehaviour _winnerRider;
        private bool _checkForGap;

        private bool _rider1BodyDisplayed;
        private bool _rider2BodyDisplayed;

        /// <summary>
        /// Handle of the newest LaunchCommentaryRoutine. StopCommentaryRoutine can stop only the
        /// coroutine behind this handle.
        /// </summary>
        private Coroutine _commentaryRoutine;
        private bool _commentaryRoutineIsRunning = false;
        /// <summary>
        /// Handle of the newest delayed restart. PM_StartCommentaryRoutineWithDelay stops it before
        /// starting another, which keeps at most one pending.
        /// </summary>
        private Coroutine _commentaryRoutineWithDelay;

        /// <summary>
        /// Kept so CancelFadeOut can interrupt an ambient fade-out when the speed returns to
        /// normal, before the fade-in starts.
        /// </summary>
        private Coroutine _raceAmbientFadeOutRoutine;
        private Coroutine _timeWarpFadeOutRoutine;
        /// <summary>
        /// Set only by setRaceSpeed when pausing. Rain fade-outs started from setWeatherForecast
        /// are not stored here.
        /// </summary>
        private Coroutine _rainFadeOutRoutine;

        private bool _isRaceWithTuto;
        private bool _isRaceWithEventTuto;

        /// <summary>
        /// Lap at which the rain tutorial ends. It is replaced by SetLapForRainTuto.
        /// </summary>
        private int _lapForRainTuto = 7; // Valeur par défaut

        /// <summary>
        /// Serialized despite its region, and exposed as duelTopspeedFactor. It is not used inside
        /// this class.
        /// </summary>
        [SerializeField, Space(10)]
        private float _duelTopspeedFactor = 0.5f;

        [SerializeField]
        private float _duelCornerentryFactor = 0.01f;

        #endregion -------------- End private variables

        /// <summary>
        /// Filled in Start, either from TrackData or from _numberOfLaps in debug mode. Failure lap
        /// ranges and weather change blocks are derived from it.
        /// </summary>
        private int _currentTrackNumberOfLaps;

        #region ------------- Unity methods

        /// <summary>
        /// Registers the singleton. A second RaceManager throws here, which aborts its Awake and
        /// leaves the first one registered.
        /// </summary>
        void Awake()
        {
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
            }
            else
            {
                throw new System.Exception("RaceManager ne peut pas être instancier plus d'une fois!");
            }
        }

        // Use this for initialization
        void Start()
        {
            // Récupère le nombre de tours de l'instance
            if (!GameGmanager.DebugMode)
                _currentTrackNumberOfLaps = GlobalManager.CurrentTrackGO.GetComponent<TrackData>().NumberOfLaps;
            else
                _currentTrackNumberOfLaps = _numberOfLaps;

            // The order matters: chooseRandomWeatherChangeInRace needs the lap count set just
            // above, and setStartWeatherForecast reads the change count and first change block it
            // picks.
            chooseRandomWeatherChangeInRace();
            setStartWeatherForecast();

            // The race tutorial takes priority. The event tutorial flag is set only once the race
            // tutorial is done, and with both done neither flag is set.
            if (!GlobalManager.RaceTutorialDoneBool)
            {
                _isRaceWithTuto = true;
            }
            else if (!GlobalManager.RaceEventTutorialDoneBool)
            {
                _isRaceWithEventTuto = true;
            }          
        }

        // Update is called once per frame
        void Update()
        {
            #region ---------- First Update

            // Runs on the first frame instead of in Start, so that every scene object's Start has
            // run before landmarks, spline segments and bikes are read.
            if (!_firstUpdate)
            {
                // Landmark and pit distances come first. They read only spline geometry, while the
                // failure rolls that follow need the lap count set in Start.
                setLandmarkDistance();
                setPitStopDistance();
                // AI failures are rolled before the player bikes, each with its own shuffled
                // percentage list.
                setAIRiderFailures();
                setRider1FailuresForRace();

                // The second player bike may not exist, and setRider2FailuresForRace dereferences
                // it without a check.
                if (PlayerManager.checkIfPlayerRider2Exist())
                {
                    setRider2FailuresForRace();
                }

                _firstUpdate = true;
            }

            #endregion ---------- End first update

            // Si la course n'a pas encore commencée on ne fait pas les instructions ci-dessous
            if (!_raceStarted)
                return;

            // Si la course est en pause, on ne fait pas les instructions ci-dessous
            if (paused)
                return;

            // Reached only when started and not paused. Both timers and the water gauge then
            // advance by the same speed-scaled frame time.
            increaseTimeLap();
            updateRaceTime();
            checkForWeather();
        }

        #endregion -------------- End Unity methods

        #region ------------- Public methods

        // Calcul la distance de la spline du circuit à laquelle le joueur peut trier les paquets
        public static float calculatePackagesSortingAuthorized()
        {
            // Uses the field directly, not waySpline, so no refresh happens here.
            CurvySpline splineToConsiderate = _INSTANCE._waySpline;

            // Random.Range with floats can return either bound. For example, min 20 and max 40 may
            // roll 30, which gives a factor of 0.30.
            float packagesSortingAuthorized_PC = UnityEngine.Random.Range((float)_INSTANCE._min_PackagesSortingAuthorized_PC, (float)_INSTANCE._max_PackagesSortingAuthorized_PC) * 0.01f;
            // Scales the Distance of the second entry in Segments. With that Distance at 500 and a
            // factor of 0.30, the result is 150.
            return splineToConsiderate.Segments[1].Distance * packagesSortingAuthorized_PC;            
        }

        // Vérifie si les splines sont bien initialié
        public static bool RefreshIsInitialized
        {
            // Throws with an explicit message if the spline field was never assigned, instead of
            // failing later on a null reference.
            get
            {
                if (_INSTANCE._waySpline == null)
                    throw new System.Exception("#### The curvySpline is not setted inside RaceManager! ####");

                return _INSTANCE._waySpline.IsInitialized;
            }
        }

        // Rafraichit les splines
        public static void RefreshSplines()
        {
            // Does nothing when the spline is already initialized. Otherwise it marks the spline
            // dirty and calls Refresh, so Curvy rebuilds it before use.
            if (!RefreshIsInitialized)
            {
                _INSTANCE._waySpline.SetDirtyAll(true, true);
                _INSTANCE._waySpline.Refresh();
            }                
        }

        #region -------- Sounds

        #region -------------------- Unit test methods

        // Joue le son de crash
        public static void PlayCrashSound()
        {
            // Restarts the clip from the beginning. It does not restore a volume set to 0 by
            // MuteCrashSound.
            _INSTANCE._crashSound.Play();
        }

        // Coupe le son de crash
        public static void MuteCrashSound()
        {
            // Silences the source without stopping it. Nothing in this class raises the volume
            // again, so later plays also stay silent.
            _INSTANCE._crashSound.volume = 0f;
        }

        // Joue le son de panne moteur
        public static void PlayEngineFailureSound()
        {
            // Same pattern as the crash pair: plays at the source's current volume.
            _INSTANCE._engineFailureSound.Play();
        }

        // Coupe le son de panne moteur
        public static void MuteEngineFailureSound()
        {
            // Zero volume stays in place after this, since nothing here resets it.
            _INSTANCE._engineFailureSound.volume = 0f;
        }

        // Joue le son de panne de pièce
        public static void PlayPartFailureSound()
        {
            // Also played directly by TriggerUserRiderPartFailure through the instance field.
            _INSTANCE._partFailureSound.Play();
        }

        // Coupe le son de panne de pièce
        public static void MutePartFailureSound()
        {
            // Silences the part failure source without stopping it.
            _INSTANCE._partFailureSound.volume = 0f;
        }

        // Joue le son de panne de pneu
        public static void PlayTireFailureSound()
        {
            // Also played directly by TriggerUserRiderFlatTire.
            _INSTANCE._tireFailureSound.Play();
        }

        // Coupe le son de panne de pneu
        public static void MuteTireFailureSound()
        {
            // Silences the tire failure source without stopping it.
            _INSTANCE._tireFailureSound.volume = 0f;
        }

        #endregion -------------------- End unit test methods

        /// <summary>
        /// Static coroutine, so it must be started through a MonoBehaviour. setRaceSpeed starts it
        /// on _INSTANCE. It uses Time.deltaTime without the race speed, so the fade still runs
        /// while the race is paused.
        /// </summary>
        public static IEnumerator FadeInRaceAmbientSound()
        {
            // With ambient sound off in the options, the source is not touched at all, not even
            // stopped.
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;
            _INSTANCE._raceAmbientSound.volume = _INSTANCE._raceAmbientVolumeMin;
            _INSTANCE._raceAmbientSound.Play();
            while (timer < _INSTANCE._raceAmbientFadeIn)
            {
                // Linear ramp. With min 0.2, max 0.8 and a 2 s fade, one second in gives 0.5.
                _INSTANCE._raceAmbientSound.volume = Mathf.Lerp(_INSTANCE._raceAmbientVolumeMin, _INSTANCE._raceAmbientVolumeMax, timer / _INSTANCE._raceAmbientFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // The last loop step stops short of the target, so the target volume is set after the
            // loop.
            _INSTANCE._raceAmbientSound.volume = _INSTANCE._raceAmbientVolumeMax;
        }

        /// <summary>
        /// Starts from _raceAmbientVolumeMax, not from the current volume. A fade-out that
        /// interrupts a fade-in therefore first jumps up to the maximum.
        /// </summary>
        public static IEnumerator FadeOutRaceAmbientSound()
        {
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;

            while (timer < _INSTANCE._raceAmbientFadeOut)
            {
                _INSTANCE._raceAmbientSound.volume = Mathf.Lerp(_INSTANCE._raceAmbientVolumeMax, 0f, timer / _INSTANCE._raceAmbientFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // Stopping here is what lets the isPlaying checks in setRaceSpeed treat a finished
            // fade-out as silent.
            _INSTANCE._raceAmbientSound.Stop();
        }

        /// <summary>
        /// Same shape as the ambient fade-in: it restarts the clip at the minimum volume and ramps
        /// to the maximum over _timeWarpFadeIn seconds.
        /// </summary>
        public static IEnumerator FadeInTimeWarpSound()
        {
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;
            _INSTANCE._timeWarpSound.volume = _INSTANCE._timeWarpVolumeMin;
            _INSTANCE._timeWarpSound.Play();
            while (timer < _INSTANCE._timeWarpFadeIn)
            {
                _INSTANCE._timeWarpSound.volume = Mathf.Lerp(_INSTANCE._timeWarpVolumeMin, _INSTANCE._timeWarpVolumeMax, timer / _INSTANCE._timeWarpFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _INSTANCE._timeWarpSound.volume = _INSTANCE._timeWarpVolumeMax;
        }

        /// <summary>
        /// Ramps from the maximum to 0 whatever the current level, then stops the source.
        /// </summary>
        public static IEnumerator FadeOutTimeWarpSound()
        {
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;

            while (timer < _INSTANCE._timeWarpFadeOut)
            {
                _INSTANCE._timeWarpSound.volume = Mathf.Lerp(_INSTANCE._timeWarpVolumeMax, 0f, timer / _INSTANCE._timeWarpFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _INSTANCE._timeWarpSound.Stop();
        }

        #endregion --------------------- End sounds

        #region ---------- Calls from PlayMaker

        // Démarre la course
        public void PM_StartRace()
        {
            // Goes through the property setter, so it can only ever latch the race as started.
            raceStarted = true;
        }

        // Indique à l'instance que l'écran de chargement est caché
        public void PM_IndicateLoadingScreenHidden()
        {
            _loadingScreenHidden = true;
        }

        // Met la course en pause
        public void PM_PauseRace()
        {
            // The speed is saved before it is overwritten, so PM_ResumeRace can return to warp as
            // well as to normal speed.
            _lastRaceSpeed = _raceSpeed;
            setRaceSpeed(0f);
        }

        // Met la course en pause
        public static void PauseRace()
        {
            // Pauses without saving the previous speed, unlike PM_PauseRace.
            setRaceSpeed(0f);
        }

        // Reprend la course
        public void PM_ResumeRace()
        {
            // Goes through setRaceSpeed, so audio and particles switch back to match the restored
            // speed.
            setRaceSpeed(_lastRaceSpeed);
        }

        /// <summary>
        /// Jumps straight to Storm without moving the forecast slots, which keep their previous
        /// values until the next setWeatherForecast call.
        /// </summary>
        public void PM_TriggerRain()
        {
            _currentWeatherState = WeatherState.Storm;

            UIManager.EnableRiderPitStopButton(1);

            if (PlayerManager.checkIfPlayerRider2Exist())
                UIManager.EnableRiderPitStopButton(2);

            // Every bike, AI included, may change tires from now on.
            foreach (PackageBehaviour rider in BikesManager.motos)
            {
                rider.CanChangeTire = true;
            }

            RenderSettings.skybox = _INSTANCE._skyboxRain;

            // startParticles true activates the rain object and zeroes the emission, then ramps it
            // from 0 to the storm rate over the configured time.
            _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainParticles(0.0f, GameGmanager.raceController.StormWeatherRateOverTime, GameGmanager.raceController.StormParticlesFadeInAndOut, true));

            // playSound true restarts the rain clip at volume 0 before ramping to the storm
            // volume.
            _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeStormWeather, true));
        }

        // Force le passage du Garbage Collector
        public void PM_CollectGarbageCollector()
        {
            // Forces a full collection at a point chosen by the PlayMaker graph.
            System.GC.Collect();
        }

        // Démarre la routine des commentaires
        public void PM_StartCommentaryRoutine()
        {
            StartCommentaryRoutine();
        }

        // Démarre la routine des commentaires avec délai si elle ne tourne pas déjà
        public void PM_StartCommentaryRoutineWithDelay()
        {
            // A pending delayed restart is cancelled first, so repeated calls keep at most one
            // delay chain. A new chain starts only if the main routine is not flagged as running.
            StopCommentaryRoutineWithDelay();

            if (!_commentaryRoutineIsRunning)
            {
                StartCommentaryRoutineWithDelay();
            }
        }

        // Indique si le classement est affiché
        public void PM_SetStandingsDisplayedBool(bool isDisplayed)
        {
            // Written by PlayMaker and read by other scripts through StandingsDisplayed.
            _standingsDisplayed = isDisplayed;
        }

        // Indique si le corps du pilote 1 est affiché
        public void PM_SetRider1BodyDisplayedBool(bool isDisplayed)
        {
            _rider1BodyDisplayed = isDisplayed;
        }

        // Indique si le corps du pilote 2 est affiché
        public void PM_SetRider2BodyDisplayedBool(bool isDisplayed)
        {
            _rider2BodyDisplayed = isDisplayed;
        }

        #endregion ---------- End calls from PlayMaker

        #region ---------- Commentary routines

        // Lance la routine des commentaires
        public static void StartCommentaryRoutine()
        {
            // Each call starts another LaunchCommentaryRoutine and keeps only the newest handle.
            // The empty catch hides any exception from the start.
            try
            {
                _INSTANCE._commentaryRoutine = _INSTANCE.StartCoroutine(_INSTANCE.LaunchCommentaryRoutine());
            }
            catch
            {
            }
        }

        // Arrête la routine des commentaires
        public static void StopCommentaryRoutine()
        {
            try
            {
                // If StopCoroutine throws, the catch swallows it and the running flag below stays
                // unchanged, because it is assigned afterwards.
                _INSTANCE.StopCoroutine(_INSTANCE._commentaryRoutine);
                _INSTANCE._commentaryRoutineIsRunning = false;
            }
            catch
            {
            }
        }

        // Lance la routine des commentaires avec délai
        public static void StartCommentaryRoutineWithDelay()
        {
            try
            {
                // Stores the new delayed routine's handle, replacing the previous one without
                // stopping it. Callers stop it first with StopCommentaryRoutineWithDelay.
                _INSTANCE._commentaryRoutineWithDelay = _INSTANCE.StartCoroutine(_INSTANCE.LaunchCommentaryRoutineWithDelay());
            }
            catch
            {
            }
        }

        // Arrête la routine des commentaires avec délai
        public static void StopCommentaryRoutineWithDelay()
        {
            try
            {
                // Stops only the chain behind the stored handle. Exceptions are swallowed.
                _INSTANCE.StopCoroutine(_INSTANCE._commentaryRoutineWithDelay);
            }
            catch
            {
            }
        }

        #endregion ---------- End commentary routines

        #region ---------- Pit stop

        // Le joueur demande un arrêt au stand pour la moto 1
        public static void Player1WantPitStop()
        {
            // Only raises the request flag on player bike 1. The pit entry itself is handled where
            // PitStopWanted is read.
            PlayerManager.getPlayerMoto1().PitStopWanted = true;
        }

        // Le joueur annule l'arrêt au stand pour la moto 1
        public static void Player1CancelPitStop()
        {
            PlayerManager.getPlayerMoto1().PitStopWanted = false;
        }

        // Le joueur demande un arrêt au stand pour la moto 2
        public static void Player2WantPitStop()
        {
            // Assumes player bike 2 exists, with no check here.
            PlayerManager.getPlayerMoto2().PitStopWanted = true;
        }

        // Le joueur annule l'arrêt au stand pour la moto 2
        public static void Player2CancelPitStop()
        {
            PlayerManager.getPlayerMoto2().PitStopWanted = false;
        }

        #endregion ---------- End pit stop

        #region ---------- Calls from UI

        // Sélectionne le joueur avec la moto 1
        public void selectPlayerRider1()
        {
            // Index 0 is player bike 1 and index 1 is player bike 2, the same encoding the failure
            // and crash methods test.
            PlayerManager.SelectedMoto = 0;
        }

        // Sélectionne le joueur avec la moto 2
        public void selectPlayerRider2()
        {
            PlayerManager.SelectedMoto = 1;
        }

        // Set le tour pour la fin du tuto
        public void SetLapForRainTuto()
        {
            // Current lap plus a configured number of laps. With Laps at 5 and a setting of 3, the
            // tutorial ends on lap 8.
            _lapForRainTuto = BikesManager.Laps + GameGmanager.raceController.LapsNumberWithoutCrashAfterRainTuto;
        }

        #endregion ---------- End calls from UI

        // Temps écoulé pendant la frame en tenant compte de la vitesse de la course
        public static float raceDeltaTime()
        {
            // Frame time scaled by race speed. At 0.016 s and speed 2 it returns 0.032, and at
            // speed 0 it returns 0, which freezes the timers and the water gauge.
            return Time.deltaTime * _INSTANCE._raceSpeed;
        }

        // Définie le taux d'avancement du jeu
        public static void setRaceSpeed(float pRaceSpeedValue)
        {
            // The ParticleSystem is looked up on every call. The three speed blocks below are
            // independent checks on the stored value, and a value matching none of them only
            // updates the pause button.
            ParticleSystem _rainParticles = _INSTANCE._rainParticlesGO.GetComponent<ParticleSystem>();
            _INSTANCE._raceSpeed = pRaceSpeedValue;
            UIManager.raceSpeedController.updatePauseBtnState();

            // Pause: fades out every looping race sound, pauses rain particles and pauses the
            // player bikes' failure effects.
            if (0.0f == _INSTANCE._raceSpeed)
            {
                if (_INSTANCE._raceAmbientSound.isPlaying)
                    _INSTANCE._raceAmbientFadeOutRoutine = _INSTANCE.StartCoroutine(FadeOutRaceAmbientSound());

                if (_INSTANCE._timeWarpSound.isPlaying)
                    _INSTANCE._timeWarpFadeOutRoutine = _INSTANCE.StartCoroutine(FadeOutTimeWarpSound());

                if (RaceStartBehaviour.RaceStartSoundIsPlaying())
                    RaceStartBehaviour.FadeRaceStartSound();

                if (_INSTANCE._rainSound.isPlaying)
                {
                    if (_INSTANCE._currentWeatherState == WeatherState.Rainy)
                    {
                        // FadeOutRainSound takes the target level first and the start level
                        // second, so this ramps from the Rainy volume down to 0 and then stops the
                        // clip.
                        _INSTANCE._rainFadeOutRoutine = _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRainSound(0f, _INSTANCE._rainVolumeRainyWeather, true));
                    }
                    else
                    {
                        _INSTANCE._rainFadeOutRoutine = _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRainSound(0f, _INSTANCE._rainVolumeStormWeather, true));
                    }
                }

                if (_rainParticles.isPlaying)
                {
                    // Pauses only this system. The false argument leaves child systems out.
                    _rainParticles.Pause(false);
                }

                // Only player bikes have their failure particles paused here. AI bikes are not
                // touched.
                PlayerManager.getPlayerMoto1().PauseAllFailureParticleSystems();

                if (PlayerManager.checkIfPlayerRider2Exist())
                {
                    PlayerManager.getPlayerMoto2().PauseAllFailureParticleSystems();
                }
            }

            // Normal speed: restores ambient audio, removes warp audio, brings wet weather back,
            // and replays one failure effect per player bike still on track.
            if (1.0f == _INSTANCE._raceSpeed)
            {
                // The pending ambient fade-out is cancelled first. Otherwise it would keep
                // lowering the volume and stop the source after the new fade-in had started.
                CancelFadeOut(ref _INSTANCE._raceAmbientFadeOutRoutine, _INSTANCE._raceAmbientSound);
                _INSTANCE.StartCoroutine(FadeInRaceAmbientSound());

                // The warp fade-out handle is stored, so a later switch back to warp can cancel
                // it.
                if (_INSTANCE._timeWarpSound.isPlaying)
                    _INSTANCE._timeWarpFadeOutRoutine = _INSTANCE.StartCoroutine(FadeOutTimeWarpSound());

                // CancelFadeOut stops the rain source when a fade-out was pending, so the
                // isPlaying checks below see it as silent and fade rain in again from 0.
                CancelFadeOut(ref _INSTANCE._rainFadeOutRoutine, _INSTANCE._rainSound);

                // Rain audio and particles return only in wet states. In dry states they stay
                // stopped or paused.
                if (_INSTANCE._currentWeatherState == WeatherState.Rainy)
                {
                    if (!_INSTANCE._rainSound.isPlaying)
                    {
                        _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeRainyWeather, true));
                    }
                    // Play(false) resumes the paused system without restarting its children,
                    // mirroring the Pause(false) used when pausing.
                    if (_rainParticles.isPaused)
                    {
                        _rainParticles.Play(false);
                    }
                }
                else if (_INSTANCE._currentWeatherState == WeatherState.Storm)
                {
                    if (!_INSTANCE._rainSound.isPlaying)
                    {
                        _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeStormWeather, true));
                    }
                    if (_rainParticles.isPaused)
                    {
                        _rainParticles.Play(false);
                    }
                }

                // The checks run in the order engine, part, tire. A bike with several failures
                // replays only the first matching effect.
                if (!PlayerManager.getPlayerMoto1().MotoAndRiderHaveDisappeared)
                {
                    if (PlayerManager.getPlayerMoto1().EngineDead)
                    {
                        PlayerManager.getPlayerMoto1().engineFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto1().HasPartFailure)
                    {
                        PlayerManager.getPlayerMoto1().partFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto1().HasTireFailure)
                    {
                        PlayerManager.getPlayerMoto1().tireFailureParticleSystem.Play();
                    }
                }

                // The second bike is checked for existence before use, since getPlayerMoto2 is
                // only valid when it exists.
                if (PlayerManager.checkIfPlayerRider2Exist() && !PlayerManager.getPlayerMoto2().MotoAndRiderHaveDisappeared)
                {
                    if (PlayerManager.getPlayerMoto2().EngineDead)
                    {
                        PlayerManager.getPlayerMoto2().engineFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto2().HasPartFailure)
                    {
                        PlayerManager.getPlayerMoto2().partFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto2().HasTireFailure)
                    {
                        PlayerManager.getPlayerMoto2().tireFailureParticleSystem.Play();
                    }
                }
            }

            // Warp speed: the warp loop replaces the ambient loop, while rain and failure effects
            // resume as at normal speed.
            if (_INSTANCE._raceSpeed == UIManager.raceSpeedController.SecondSpeedFactor || _INSTANCE._raceSpeed == UIManager.raceSpeedController.ThirdSpeedFactor)
            {
                // Cancelling a pending warp fade-out stops the source, so the isPlaying check
                // below starts a fresh fade-in.
                CancelFadeOut(ref _INSTANCE._timeWarpFadeOutRoutine, _INSTANCE._timeWarpSound);
                if (!_INSTANCE._timeWarpSound.isPlaying)
                    _INSTANCE.StartCoroutine(FadeInTimeWarpSound());

                // The ambient fade-out handle is kept, so returning to normal speed can cancel it.
                if (_INSTANCE._raceAmbientSound.isPlaying)
                    _INSTANCE._raceAmbientFadeOutRoutine = _INSTANCE.StartCoroutine(FadeOutRaceAmbientSound());

                CancelFadeOut(ref _INSTANCE._rainFadeOutRoutine, _INSTANCE._rainSound);

                // Same handling as in the pause branch: the race start sound is faded when leaving
                // normal speed.
                if (RaceStartBehaviour.RaceStartSoundIsPlaying())
                    RaceStartBehaviour.FadeRaceStartSound();

                if (_INSTANCE._currentWeatherState == WeatherState.Rainy)
                {
                    if (!_INSTANCE._rainSound.isPlaying)
                    {
                        _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeRainyWeather, true));
                    }
                    if (_rainParticles.isPaused)
                    {
                        _rainParticles.Play(false);
                    }
                }
                else if (_INSTANCE._currentWeatherState == WeatherState.Storm)
                {
                    if (!_INSTANCE._rainSound.isPlaying)
                    {
                        _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeStormWeather, true));
                    }
                    if (_rainParticles.isPaused)
                    {
                        _rainParticles.Play(false);
                    }
                }

                if (!PlayerManager.getPlayerMoto1().MotoAndRiderHaveDisappeared)
                {
                    if (PlayerManager.getPlayerMoto1().EngineDead)
                    {
                        PlayerManager.getPlayerMoto1().engineFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto1().HasPartFailure)
                    {
                        PlayerManager.getPlayerMoto1().partFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto1().HasTireFailure)
                    {
                        PlayerManager.getPlayerMoto1().tireFailureParticleSystem.Play();
                    }
                }

                if (PlayerManager.checkIfPlayerRider2Exist() && !PlayerManager.getPlayerMoto2().MotoAndRiderHaveDisappeared)
                {
                    if (PlayerManager.getPlayerMoto2().EngineDead)
                    {
                        PlayerManager.getPlayerMoto2().engineFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto2().HasPartFailure)
                    {
                        PlayerManager.getPlayerMoto2().partFailureParticleSystem.Play();
                    }
                    else if (PlayerManager.getPlayerMoto2().HasTireFailure)
                    {
                        PlayerManager.getPlayerMoto2().tireFailureParticleSystem.Play();
                    }
                }
            }
        }

        // Arrête un fade out en cours et coupe la source pour qu'elle puisse être relancée
        private static void CancelFadeOut(ref Coroutine routine, AudioSource source)
        {
            // A handle is cleared only here. One left by a fade-out that already finished still
            // passes this check, and the source is then stopped anyway, which the caller's
            // isPlaying checks pick up.
            if (routine == null)
                return;

            _INSTANCE.StopCoroutine(routine);
            routine = null;
            source.Stop();
        }

        // Retourne le segment correspondant à une distance sur la spline donnée
        public static SegmentBehaviour getSegment(float pDistance, CurvySpline splineUsed)
        {
            // Wraps a single lap in each direction. With a length of 1000, -50 becomes 950 and
            // 1200 becomes 200, while 2500 becomes 1500 and is then clamped to the spline end.
            if (pDistance < 0f)
            {
                pDistance = splineUsed.Length + pDistance;
            }
            else if (pDistance > splineUsed.Length)
            {
                pDistance -= splineUsed.Length;
            }

            // Returns the SegmentBehaviour on the Curvy segment found at that distance. The caller
            // gets null if that segment has no such component.
            return splineUsed.DistanceToSegment(pDistance, CurvyClamping.Clamp).GetComponent<SegmentBehaviour>();
        }

        // Convertir un temps donné en secondes en un format (HH:MM:SS)
        public static string formatTime(float time)
        {
            // There is no hour field. The output is M:SS.mmm from 60 s upward and S.mmm below.
            // string.Format uses the current culture's decimal separator.
            string timeFormatted = "";

            // Si le temps est > à 1 minute, on converti en (HH:)MM:SS, sinon on converti le temps en SS:XXX
            if (time >= 60f)
            {
                // Minutes
                timeFormatted += ((int)time / 60) + ":";
                // Subtracts the whole minutes taken from the truncated value. For 125.5 this gives
                // "2:", and 5.5 seconds remain.
                time -= (60 * ((int)time / 60));

                // Secondes
                timeFormatted += ((time % 60) < 10 ? "0" : "") + string.Format("{0:F3}", time);
            }
            else
            {
                // Under a minute, seconds are not padded, so 42.1 becomes "42.100" and 5 becomes
                // "5.000".
                timeFormatted += string.Format("{0:F3}", time);
            }

            return timeFormatted;
        }

        // Set current weather state
        public void setCurrentWeatherState(WeatherState newState)
        {
            // Only replaces the current state. Forecast slots, visuals and sound are left
            // unchanged.
            _currentWeatherState = newState;
        }

        // Trigger engine failure for user rider 1
        public void TriggerUserRiderEngineFailure(bool otherUserRider)
        {
            // With otherUserRider false, the currently selected player bike fails. With true, the
            // other player bike fails and takes over control, but only if it exists and is neither
            // crashed nor already engine-dead; otherwise nothing happens.
            PackageBehaviour tempPackage;

            if (!otherUserRider)
            {
                // Leaves the top-down view and drops to speed 1 so the failure is seen at normal
                // pace. setSpeed1 presumably ends up in setRaceSpeed, with its audio switching.
                if (RaceCameraBehaviour.TopDownView)
                {
                    RaceCameraBehaviour.ResumeNormalView();
                }

                UIManager.raceSpeedController.setSpeed1();
                tempPackage = PlayerManager.getSelectedPlayerMoto();

                // The UI slot comes from the rider data's IsRider1 flag, not from SelectedMoto, so
                // it follows the rider's team slot.
                if (GameGmanager.globalTeamsController.GetRiderDataByName(tempPackage.myRider.getName()).Information.IsRider1)
                {
                    UIManager.DisableRiderPortraitButton(1);
                    UIManager.DisplayRiderEngineFailureBkg(1);
                    UIManager.SetEngineFailureBikeIcon(1);
                }
                else
                {
                    UIManager.DisableRiderPortraitButton(2);
                    UIManager.DisplayRiderEngineFailureBkg(2);
                    UIManager.SetEngineFailureBikeIcon(2);
                }
                // Called through the instance field, because this method is not static.
                _engineFailureSound.Play();

                // Both commentary routines are stopped first, so the running loop cannot replace
                // the failure message. The delayed routine later hides the message and restarts
                // the loop.
                StopCommentaryRoutine();
                StopCommentaryRoutineWithDelay();
                if (!BikesManager.BlackFlag)
                {
                    UIManager.commentaryUIController.setEngineFailureCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                    UIManager.ShowEngineFailureCommentary();
                    StartCommentaryRoutineWithDelay();
                }

                // The bike flag and the engine stop routine come after the UI updates. The
                // particle effect plays immediately.
                tempPackage.EngineDead = true;
                tempPackage.engineFailureParticleSystem.Play();
                tempPackage.StartEngineStopRoutine();
            }
            else
            {
                if (PlayerManager.checkIfPlayerRider2Exist())
                {
                    // Si le joueur est en train de conduire la moto 1 et que la moto 2 n'est pas down
                    if (PlayerManager.SelectedMoto == 0 && !PlayerManager.getPlayerMoto2().inCrash && !PlayerManager.getPlayerMoto2().EngineDead)
                    {
                        if (RaceCameraBehaviour.TopDownView)
                        {
                            RaceCameraBehaviour.ResumeNormalView();
                        }

                        UIManager.raceSpeedController.setSpeed1();
                        tempPackage = PlayerManager.getPlayerMoto2();

                        UIManager.DisableRiderPortraitButton(2);
                        UIManager.DisplayRiderEngineFailureBkg(2);
                        UIManager.SetEngineFailureBikeIcon(2);
                        _engineFailureSound.Play();
                        // Control switches to the bike that is failing, and its body is shown, so
                        // the player watches the breakdown.
                        PlayerManager.SelectedMoto = 1;
                        UIManager.ToggleRiderBody(2);

                        StopCommentaryRoutine();
                        StopCommentaryRoutineWithDelay();
                        if (!BikesManager.BlackFlag)
                        {
                            UIManager.commentaryUIController.setEngineFailureCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                            UIManager.ShowEngineFailureCommentary();
                            StartCommentaryRoutineWithDelay();
                        }

                        tempPackage.EngineDead = true;
                        tempPackage.engineFailureParticleSystem.Play();
                        tempPackage.StartEngineStopRoutine();
                    }
                    // Si le joueur est en train de conduire la moto 2 et que la moto 1 n'est pas down
                    else if (PlayerManager.SelectedMoto == 1 && !PlayerManager.getPlayerMoto1().inCrash && !PlayerManager.getPlayerMoto1().EngineDead)
                    {
                        if (RaceCameraBehaviour.TopDownView)
                        {
                            RaceCameraBehaviour.ResumeNormalView();
                        }

                        UIManager.raceSpeedController.setSpeed1();
                        tempPackage = PlayerManager.getPlayerMoto1();

                        UIManager.DisableRiderPortraitButton(1);
                        UIManager.DisplayRiderEngineFailureBkg(1);
                        UIManager.SetEngineFailureBikeIcon(1);
                        _engineFailureSound.Play();
                        // Mirror of the branch above: bike 1 fails while the player is on bike 2,
                        // and control moves to bike 1.
                        PlayerManager.SelectedMoto = 0;
                        UIManager.ToggleRiderBody(1);

                        StopCommentaryRoutine();
                        StopCommentaryRoutineWithDelay();
                        if (!BikesManager.BlackFlag)
                        {
                            UIManager.commentaryUIController.setEngineFailureCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                            UIManager.ShowEngineFailureCommentary();
                            StartCommentaryRoutineWithDelay();
                        }

                        tempPackage.EngineDead = true;
                        tempPackage.engineFailureParticleSystem.Play();
                        tempPackage.StartEngineStopRoutine();
                    }
                }
            }
        }

        // Trigger part failure for user rider 1
        public void TriggerUserRiderPartFailure(bool otherUserRider)
        {
            PackageBehaviour tempPackage;

            if (!otherUserRider)
            {
                if (RaceCameraBehaviour.TopDownView)
                {
                    RaceCameraBehaviour.ResumeNormalView();
                }

                UIManager.raceSpeedController.setSpeed1();
                tempPackage = PlayerManager.getSelectedPlayerMoto();

                // Speed modifier from the configured loss. With a float percentage of 20, the
                // modifier is 1 - 0.2 = 0.8.
                tempPackage.SabotageModificator = 1.0f - (GameGmanager.raceController.PartFailureSpeedLossPercentage / 100);

                if (GameGmanager.globalTeamsController.GetRiderDataByName(tempPackage.myRider.getName()).Information.IsRider1)
                {
                    UIManager.SetPartFailureBikeIcon(1);
                    // Enables the pit stop button so the player can bring the damaged bike in.
                    UIManager.EnableRiderPitStopButton(1);
                }
                else
                {
                    UIManager.SetPartFailureBikeIcon(2);
                    UIManager.EnableRiderPitStopButton(2);
                }
                _partFailureSound.Play();
                StopCommentaryRoutine();
                StopCommentaryRoutineWithDelay();
                if (!BikesManager.BlackFlag)
                {
                    UIManager.commentaryUIController.setPartFailureCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                    UIManager.ShowPartFailureCommentary();
                    StartCommentaryRoutineWithDelay();
                }

                // A part failure keeps the bike running. It sets HasPartFailure and FailureType
                // instead of EngineDead.
                tempPackage.HasPartFailure = true;
                tempPackage.FailureType = FailureTypes.Part;
                tempPackage.partFailureParticleSystem.Play();
            }
            else
            {
                if (PlayerManager.checkIfPlayerRider2Exist())
                {
                    // Si le joueur est en train de conduire la moto 1 et que la moto 2 n'est pas down
                    if (PlayerManager.SelectedMoto == 0 && !PlayerManager.getPlayerMoto2().inCrash && !PlayerManager.getPlayerMoto2().EngineDead)
                    {
                        if (RaceCameraBehaviour.TopDownView)
                        {
                            RaceCameraBehaviour.ResumeNormalView();
                        }

                        UIManager.raceSpeedController.setSpeed1();
                        tempPackage = PlayerManager.getPlayerMoto2();
                        // Same speed loss formula as in the selected-bike branch, applied to bike
                        // 2.
                        tempPackage.SabotageModificator = 1.0f - (GameGmanager.raceController.PartFailureSpeedLossPercentage / 100);

                        UIManager.SetPartFailureBikeIcon(2);
                        UIManager.EnableRiderPitStopButton(2);
                        _partFailureSound.Play();
                        PlayerManager.SelectedMoto = 1;
                        UIManager.ToggleRiderBody(2);
                        
                        StopCommentaryRoutine();
                        StopCommentaryRoutineWithDelay();
                        if (!BikesManager.BlackFlag)
                        {
                            UIManager.commentaryUIController.setPartFailureCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                            UIManager.ShowPartFailureCommentary();
                            StartCommentaryRoutineWithDelay();
                        }

                        tempPackage.HasPartFailure = true;
                        tempPackage.FailureType = FailureTypes.Part;
                        tempPackage.partFailureParticleSystem.Play();
                    }
                    // Si le joueur est en train de conduire la moto 2 et que la moto 1 n'est pas down
                    else if (PlayerManager.SelectedMoto == 1 && !PlayerManager.getPlayerMoto1().inCrash && !PlayerManager.getPlayerMoto1().EngineDead)
                    {
                        if (RaceCameraBehaviour.TopDownView)
                        {
                            RaceCameraBehaviour.ResumeNormalView();
                        }

                        UIManager.raceSpeedController.setSpeed1();
                        tempPackage = PlayerManager.getPlayerMoto1();
                        // Same speed loss formula, applied to bike 1 when control switches back to
                        // it.
                        tempPackage.SabotageModificator = 1.0f - (GameGmanager.raceController.PartFailureSpeedLossPercentage / 100);

                        UIManager.SetPartFailureBikeIcon(1);
                        UIManager.EnableRiderPitStopButton(1);
                        _partFailureSound.Play();
                        PlayerManager.SelectedMoto = 0;
                        UIManager.ToggleRiderBody(1);

                        StopCommentaryRoutine();
                        StopCommentaryRoutineWithDelay();
                        if (!BikesManager.BlackFlag)
                        {
                            UIManager.commentaryUIController.setPartFailureCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                            UIManager.ShowPartFailureCommentary();
                            StartCommentaryRoutineWithDelay();
                        }

                        tempPackage.HasPartFailure = true;
                        tempPackage.FailureType = FailureTypes.Part;
                        tempPackage.partFailureParticleSystem.Play();
                    }
                }
            }
        }

        // Trigger flat tyre for user rider 1
        public void TriggerUserRiderFlatTire(bool otherUserRider)
        {
            PackageBehaviour tempPackage;

            if (!otherUserRider)
            {
                if (RaceCameraBehaviour.TopDownView)
                {
                    RaceCameraBehaviour.ResumeNormalView();
                }

                UIManager.raceSpeedController.setSpeed1();
                tempPackage = PlayerManager.getSelectedPlayerMoto();

                // Flat tire speed loss. It works like the part failure but reads
                // FlatTireSpeedLossPercentage.
                tempPackage.SabotageModificator = 1.0f - (GameGmanager.raceController.FlatTireSpeedLossPercentage / 100);

                if (GameGmanager.globalTeamsController.GetRiderDataByName(tempPackage.myRider.getName()).Information.IsRider1)
                {
                    UIManager.SetFlatTireBikeIcon(1);
                    UIManager.EnableRiderPitStopButton(1);
                }
                else
                {
                    UIManager.SetFlatTireBikeIcon(2);
                    UIManager.EnableRiderPitStopButton(2);
                }
                _tireFailureSound.Play();
                StopCommentaryRoutine();
                StopCommentaryRoutineWithDelay();
                if (!BikesManager.BlackFlag)
                {
                    UIManager.commentaryUIController.setFlatTireCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                    UIManager.ShowFlatTireCommentary();
                    StartCommentaryRoutineWithDelay();
                }

                tempPackage.HasTireFailure = true;
                // Allows a tire change at the next pit stop, which part and engine failures do not
                // grant.
                tempPackage.CanChangeTire = true;
                tempPackage.FailureType = FailureTypes.Tire;
                tempPackage.tireFailureParticleSystem.Play();
            }
            else
            {
                if (PlayerManager.checkIfPlayerRider2Exist())
                {
                    // Si le joueur est en train de conduire la moto 1 et que la moto 2 n'est pas down
                    if (PlayerManager.SelectedMoto == 0 && !PlayerManager.getPlayerMoto2().inCrash && !PlayerManager.getPlayerMoto2().EngineDead)
                    {
                        if (RaceCameraBehaviour.TopDownView)
                        {
                            RaceCameraBehaviour.ResumeNormalView();
                        }

                        UIManager.raceSpeedController.setSpeed1();
                        tempPackage = PlayerManager.getPlayerMoto2();
                        // Bike 2 takes the flat tire speed loss computed the same way.
                        tempPackage.SabotageModificator = 1.0f - (GameGmanager.raceController.FlatTireSpeedLossPercentage / 100);

                        UIManager.SetFlatTireBikeIcon(2);
                        UIManager.EnableRiderPitStopButton(2);
                        _tireFailureSound.Play();
                        PlayerManager.SelectedMoto = 1;
                        UIManager.ToggleRiderBody(2);

                        StopCommentaryRoutine();
                        StopCommentaryRoutineWithDelay();
                        if (!BikesManager.BlackFlag)
                        {
                            UIManager.commentaryUIController.setFlatTireCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                            UIManager.ShowFlatTireCommentary();
                            StartCommentaryRoutineWithDelay();
                        }

                        tempPackage.HasTireFailure = true;
                        tempPackage.CanChangeTire = true;
                        tempPackage.FailureType = FailureTypes.Tire;
                        tempPackage.tireFailureParticleSystem.Play();
                    }
                    // Si le joueur est en train de conduire la moto 2 et que la moto 1 n'est pas down
                    else if (PlayerManager.SelectedMoto == 1 && !PlayerManager.getPlayerMoto1().inCrash && !PlayerManager.getPlayerMoto1().EngineDead)
                    {
                        if (RaceCameraBehaviour.TopDownView)
                        {
                            RaceCameraBehaviour.ResumeNormalView();
                        }

                        UIManager.raceSpeedController.setSpeed1();
                        tempPackage = PlayerManager.getPlayerMoto1();
                        // Bike 1 takes the flat tire speed loss when the player is on bike 2.
                        tempPackage.SabotageModificator = 1.0f - (GameGmanager.raceController.FlatTireSpeedLossPercentage / 100);

                        UIManager.SetFlatTireBikeIcon(1);
                        UIManager.EnableRiderPitStopButton(1);
                        _tireFailureSound.Play();
                        PlayerManager.SelectedMoto = 0;
                        UIManager.ToggleRiderBody(1);

                        StopCommentaryRoutine();
                        StopCommentaryRoutineWithDelay();
                        if (!BikesManager.BlackFlag)
                        {
                            UIManager.commentaryUIController.setFlatTireCommentary(tempPackage.myRider.getName(), tempPackage.isPlayerPackage);
                            UIManager.ShowFlatTireCommentary();
                            StartCommentaryRoutineWithDelay();
                        }

                        tempPackage.HasTireFailure = true;
                        tempPackage.CanChangeTire = true;
                        tempPackage.FailureType = FailureTypes.Tire;
                        tempPackage.tireFailureParticleSystem.Play();
                    }
                }
            }
        }

        // Make other user crash
        public void MakeOtherUserRiderCrash()
        {
            // Has an effect only with two player bikes and an available other bike. Control and
            // the rider body switch to it before its checkCrash is called. No sound, commentary or
            // failure flag is set here.
            if (PlayerManager.checkIfPlayerRider2Exist())
            {
                // Si le joueur est en train de conduire la moto 1 et que la moto 2 n'est pas down
                if (PlayerManager.SelectedMoto == 0 && !PlayerManager.getPlayerMoto2().inCrash && !PlayerManager.getPlayerMoto2().EngineDead)
                {
                    if (RaceCameraBehaviour.TopDownView)
                    {
                        RaceCameraBehaviour.ResumeNormalView();
                    }

                    UIManager.raceSpeedController.setSpeed1();
                    PlayerManager.SelectedMoto = 1;
                    UIManager.ToggleRiderBody(2);
                    PlayerManager.getPlayerMoto2().checkCrash(100);
                }
                // Si le joueur est en train de conduire la moto 2 et que la moto 1 n'est pas down
                else if (PlayerManager.SelectedMoto == 1 && !PlayerManager.getPlayerMoto1().inCrash && !PlayerManager.getPlayerMoto1().EngineDead)
                {
                    if (RaceCameraBehaviour.TopDownView)
                    {
                        RaceCameraBehaviour.ResumeNormalView();
                    }

                    UIManager.raceSpeedController.setSpeed1();
                    PlayerManager.SelectedMoto = 0;
                    UIManager.ToggleRiderBody(1);
                    PlayerManager.getPlayerMoto1().checkCrash(100);
                }
            }
        }

        // Set weather forecast & rain start
        public static void setWeatherForecast(int lap)
        {
            // Weather change
            int randomValue;
            // Advances the forecast by one step for the given lap. Visuals, audio and commentary
            // change only for the transitions Cloudy→Rainy/Storm, Rainy→Cloudy, Rainy→Storm and
            // Storm→Rainy. Any other pair only shifts the slots.
            if (_INSTANCE._currentWeatherState == WeatherState.Cloudy)
            {
                if (_INSTANCE._3LapsWeatherState == WeatherState.Rainy)
                {
                    // Entering rain enables both pit buttons and tire changes for every bike, so
                    // riders can switch to wet tires.
                    UIManager.EnableRiderPitStopButton(1);

                    if (PlayerManager.checkIfPlayerRider2Exist())
                        UIManager.EnableRiderPitStopButton(2);

                    foreach (PackageBehaviour rider in BikesManager.motos)
                    {
                        rider.CanChangeTire = true;
                    }

                    RenderSettings.skybox = _INSTANCE._skyboxRain;

                    // Activates the rain object and ramps emission from 0 to the Rainy rate over
                    // the configured fade time.
                    _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainParticles(0.0f, GameGmanager.raceController.RainyWeatherRateOverTime, GameGmanager.raceController.RainyParticlesFadeInAndOut, true));

                    _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeRainyWeather, true));

                    // The white flag stays visible until the lap count reaches this lap plus the
                    // configured number of display laps.
                    _INSTANCE.StartCoroutine(_INSTANCE.ShowWhiteFlag(lap));

                    StopCommentaryRoutine();
                    StopCommentaryRoutineWithDelay();
                    if (!BikesManager.BlackFlag)
                    {
                        UIManager.commentaryUIController.setStartRainCommentary();
                        UIManager.ShowRainStartCommentary();
                    }

                    // During the race tutorial, the rain tutorial starts instead of the delayed
                    // commentary restart, so the commentary loop is not restarted from here.
                    if (!GlobalManager.RaceTutorialDoneBool)
                    {
                        _INSTANCE.StartCoroutine(_INSTANCE.InitRainTuto());
                    }
                    else
                    {
                        if (!BikesManager.BlackFlag)
                        {
                            StartCommentaryRoutineWithDelay();
                        }
                    }
                }
                else if (_INSTANCE._3LapsWeatherState == WeatherState.Storm)
                {
                    // Same as the Rainy start but at Storm intensity, for particles and for sound.
                    UIManager.EnableRiderPitStopButton(1);

                    if (PlayerManager.checkIfPlayerRider2Exist())
                        UIManager.EnableRiderPitStopButton(2);

                    foreach (PackageBehaviour rider in BikesManager.motos)
                    {
                        rider.CanChangeTire = true;
                    }

                    RenderSettings.skybox = _INSTANCE._skyboxRain;

                    _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainParticles(0.0f, GameGmanager.raceController.StormWeatherRateOverTime, GameGmanager.raceController.StormParticlesFadeInAndOut, true));

                    _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(0f, _INSTANCE._rainVolumeStormWeather, true));

                    _INSTANCE.StartCoroutine(_INSTANCE.ShowWhiteFlag(lap));

                    StopCommentaryRoutine();
                    StopCommentaryRoutineWithDelay();
                    if (!BikesManager.BlackFlag)
                    {
                        UIManager.commentaryUIController.setStartRainCommentary();
                        UIManager.ShowRainStartCommentary();
                    }

                    if (!GlobalManager.RaceTutorialDoneBool)
                    {
                        _INSTANCE.StartCoroutine(_INSTANCE.InitRainTuto());
                    }
                    else
                    {
                        if (!BikesManager.BlackFlag)
                        {
                            StartCommentaryRoutineWithDelay();
                        }
                    }
                }
            }
                // Si on a de la pluie dans 3 tours on arrete la pluie et on passe en temps clair
            else if (_INSTANCE._currentWeatherState == WeatherState.Rainy)
            {
                // Leaving rain: the clear sky returns, particles fade out and are deactivated, and
                // rain audio fades to 0 and stops. Pit and tire options are enabled again for the
                // switch back.
                if (_INSTANCE._3LapsWeatherState == WeatherState.Cloudy)
                {
                    UIManager.EnableRiderPitStopButton(1);

                    if (PlayerManager.checkIfPlayerRider2Exist())
                        UIManager.EnableRiderPitStopButton(2);

                    foreach (PackageBehaviour rider in BikesManager.motos)
                    {
                        rider.CanChangeTire = true;
                    }

                    RenderSettings.skybox = _INSTANCE._skyboxClear;

                    // FadeOutRainParticles takes the lower rate first. This ramps from the Rainy
                    // rate down to 0, then deactivates the object.
                    _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRainParticles(0.0f, GameGmanager.raceController.RainyWeatherRateOverTime, GameGmanager.raceController.RainyParticlesFadeInAndOut, true));

                    _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRainSound(0f, _INSTANCE._rainVolumeRainyWeather, true));

                    _INSTANCE.StartCoroutine(_INSTANCE.ShowWhiteFlag(lap));

                    StopCommentaryRoutine();
                    StopCommentaryRoutineWithDelay();
                    if (!BikesManager.BlackFlag)
                    {
                        UIManager.commentaryUIController.setStopRainCommentary();
                        UIManager.ShowRainStopCommentary();
                        StartCommentaryRoutineWithDelay();
                    }
                }
                else if (_INSTANCE._3LapsWeatherState == WeatherState.Storm)
                {
                    // Rainy to Storm only intensifies. The false arguments keep particles active
                    // and keep the clip playing while emission and volume ramp from Rainy to Storm
                    // levels.
                    _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainParticles(GameGmanager.raceController.RainyWeatherRateOverTime, GameGmanager.raceController.StormWeatherRateOverTime, GameGmanager.raceController.TransitionParticlesFadeInAndOut, false));
                    _INSTANCE.StartCoroutine(_INSTANCE.FadeInRainSound(_INSTANCE._rainVolumeRainyWeather, _INSTANCE._rainVolumeStormWeather, false));
                }
            }
            else if (_INSTANCE._currentWeatherState == WeatherState.Storm && _INSTANCE._3LapsWeatherState == WeatherState.Rainy)
            {
                // Storm to Rainy eases down: emission and volume ramp from Storm to Rainy levels,
                // and nothing is stopped.
                _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRainParticles(GameGmanager.raceController.RainyWeatherRateOverTime, GameGmanager.raceController.StormWeatherRateOverTime, GameGmanager.raceController.TransitionParticlesFadeInAndOut, false));
                _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRainSound(_INSTANCE._rainVolumeRainyWeather, _INSTANCE._rainVolumeStormWeather, false));
            }

            // Shifts the slots: the three-lap forecast becomes the current weather, and the UI's
            // now and three-lap displays move one step. The six-lap slot is rolled again below.
            _INSTANCE._currentWeatherState = _INSTANCE._3LapsWeatherState;
            UIManager.weatherUIController.SetNowForecast(_INSTANCE._3LapsWeatherState);
            UIManager.weatherUIController.Set3LapsForecast(_INSTANCE._6LapsWeatherState);

            _INSTANCE._3LapsWeatherState = _INSTANCE._6LapsWeatherState;

            // With no planned change, the new six-lap forecast stays in the same dry or wet family
            // as the new three-lap slot, 50/50 between its two states.
            if (_INSTANCE._numberOfWeatherChange == 0)
            {
                // Random the 6 LAP Forecast
                if (_INSTANCE._3LapsWeatherState == WeatherState.Clear || _INSTANCE._3LapsWeatherState == WeatherState.Cloudy)
                {
                    // Random.Range with ints excludes the maximum, so this returns 0 or 1.
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Clear);
                        _INSTANCE._6LapsWeatherState = WeatherState.Clear;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Cloudy;
                    }
                }
                else
                {
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Rainy;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                        _INSTANCE._6LapsWeatherState = WeatherState.Storm;
                    }
                }
            }
            // S'il y a un ou deux changements de météo
            else
            {
                // Random the 6 LAP Forecast
                if (_INSTANCE._firstWeatherChange * 3 == lap + 6 || _INSTANCE._secondWeatherChange * 3 == lap + 6)
                {
                    if (_INSTANCE._3LapsWeatherState == WeatherState.Clear || _INSTANCE._3LapsWeatherState == WeatherState.Cloudy)
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                            _INSTANCE._6LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                            _INSTANCE._6LapsWeatherState = WeatherState.Storm;
                        }
                    }
                    else
                    {
                        // At a change from wet, the six-lap slot becomes Cloudy, the dry state
                        // next to rain.
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Cloudy;
                    }
                }
                else if (_INSTANCE._firstWeatherChange * 3 == lap + 9 || _INSTANCE._secondWeatherChange * 3 == lap + 9)
                {
                    if (_INSTANCE._3LapsWeatherState == WeatherState.Clear || _INSTANCE._3LapsWeatherState == WeatherState.Cloudy)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Cloudy;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Rainy;
                    }
                }
                else if (_INSTANCE._3LapsWeatherState == WeatherState.Clear || _INSTANCE._3LapsWeatherState == WeatherState.Cloudy)
                {
                    // Away from planned changes, the six-lap slot stays in the current family, as
                    // in the no-change case.
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Clear);
                        _INSTANCE._6LapsWeatherState = WeatherState.Clear;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Cloudy;
                    }
                }
                else
                {
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                        _INSTANCE._6LapsWeatherState = WeatherState.Rainy;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                        _INSTANCE._6LapsWeatherState = WeatherState.Storm;
                    }
                }
            }
        }

        #endregion ------------- End public methods

        #region ------------- Private methods

        #region ---------- Timer managements

        // Temps pour la course
        private void updateRaceTime()
        {
            // Accumulates speed-scaled time, so warp makes race time run faster than real time.
            _raceTime += raceDeltaTime();
        }

        // Temps par tour
        private void increaseTimeLap()
        {
            // Shares the same scaled delta as updateRaceTime, so the two advance together.
            _timeLap += raceDeltaTime ();
        }

        #endregion ---------- End timer managements

        // Check s'il y a un changement de météo en course
        private void checkForWeather()
        {
            // Moves the track water gauge each active frame, down in dry states and up in wet
            // ones, and stops once it is fully dry or fully wet.
            switch (_currentWeatherState)
            {
                case WeatherState.Clear:
                    if (!UIManager.weatherUIController.checkIfTrackIsTotallyDry())
                    {
                        // The change per frame is raceDeltaTime divided by a configured value.
                        // With 60, each second of race time moves the gauge by 1/60. Clear drains
                        // using the Storm divisor and Cloudy using the Rainy one.
                        UIManager.weatherUIController.DecreaseWaterFillerFillAmountValue(raceDeltaTime() * (1f / GameGmanager.raceController.StormWaterFillAmountIncreaseDivideValue));
                    }
                    break;

                case WeatherState.Cloudy:
                    if (!UIManager.weatherUIController.checkIfTrackIsTotallyDry())
                    {
                        UIManager.weatherUIController.DecreaseWaterFillerFillAmountValue(raceDeltaTime() * (1f / GameGmanager.raceController.RainyWaterFillAmountIncreaseDivideValue));
                    }
                    break;

                case WeatherState.Rainy:
                    if (!UIManager.weatherUIController.checkIfTrackIsTotallyWet())
                    {
                        // Rainy fills using the Rainy divisor and Storm using the Storm divisor,
                        // so the wet rates differ only through these settings.
                        UIManager.weatherUIController.IncreaseWaterFillerFillAmountValue(raceDeltaTime() * (1f / GameGmanager.raceController.RainyWaterFillAmountIncreaseDivideValue));
                    }
                    break;

                case WeatherState.Storm:
                    if (!UIManager.weatherUIController.checkIfTrackIsTotallyWet())
                    {
                        UIManager.weatherUIController.IncreaseWaterFillerFillAmountValue(raceDeltaTime() * (1f / GameGmanager.raceController.StormWaterFillAmountIncreaseDivideValue));
                    }
                    break;
            }
        }

        // Set les distances pour les landmarks
        void setLandmarkDistance()
        {
            // Each landmark's position is offset by the spline's position, mapped to the nearest
            // TF, and converted to a distance along the track. The list is sorted by
            // LandmarkBehaviour.OrderList afterwards.
            foreach (LandmarkBehaviour pLandmark in LandmarkBehaviour.Landmarks)
            {
                tf = _waySpline.GetNearestPointTF(pLandmark.transform.position - _waySpline.transform.position);
                pLandmark.distanceInSpline = _waySpline.TFToDistance(tf);
            }

            // Sort the landmarks list
            LandmarkBehaviour.OrderList();
        }

        // Set la distance maximale entre la station de départ et la ligne d'arrivée
        void setPitStopDistance ()
        {
            // Adds segment lengths from the finish line control point forward. The segment flagged
            // IsEndPitStop is excluded. The loop ends only at such a segment.
            CurvySplineSegment tempSegment = _waySplineFinishLine;
            while (tempSegment.GetComponent<SegmentBehaviour>().PitStopSetting != SegmentBehaviour.PitStopFeature.IsEndPitStop)
            {
                // Adds to the field rather than assigning it, so the single call from the first
                // Update gives the total.
                _pitStopDistance += tempSegment.Length;

                tempSegment = tempSegment.NextControlPoint;
            }
        }

        #region ---------- Failure manager

        // Set les pannes pour l'IA / Rider 1 / Rider 2
        void setAIRiderFailures()
        {
            // Gives at most one AI bike a failure. The roll uses a shuffled list of the values 0
            // to 100 and a random index into it.
            List<int> percentageAIfailurePossiblity = new List<int>();

            List<CurvySplineSegment> segmentsWithEnginePosssiblity = new List<CurvySplineSegment>();

            // On set la liste entre 0 et 100
            for (int i = 0; i <= 100; i++)
            {
                percentageAIfailurePossiblity.Add(i);
            }

            var randValue = new System.Random();
            // Shuffles by sorting on random keys, so each index holds a random value from 0 to
            // 100.
            percentageAIfailurePossiblity = percentageAIfailurePossiblity.OrderBy(x => randValue.Next()).ToList();

            // Int Range excludes 101, so the index is 0 to 100. A risk of p passes for p+1 of the
            // 101 values; for example p = 10 gives 11/101, about 10.9%.
            int randomNumber = UnityEngine.Random.Range(0, 101);
            if (percentageAIfailurePossiblity[randomNumber] <= GameGmanager.raceController.AIFailureRiskPercentage)
            {
                // On cherche une moto qui n'est pas celle du joueur
                int randomIndex;

                // Draws until it hits a non-player bike. At least one AI bike must exist for the
                // loop to end.
                do
                {
                    randomIndex = UnityEngine.Random.Range(0, BikesManager.motos.Length);
                }
                while (BikesManager.motos[randomIndex].isPlayerPackage);

                // Each of the three failure types is equally likely.
                randomNumber = UnityEngine.Random.Range(0, 3);

                switch (randomNumber)
                {
                    case 0: // Panne moteur
                        BikesManager.motos[randomIndex].WillHaveFailure = true;
                        BikesManager.motos[randomIndex].FailureType = FailureTypes.Engine;
                        // Int Range excludes the top, so the lap is Min+1 to laps minus the
                        // protected last laps, inclusive. With 20 laps, minimum 2 and 3 protected
                        // laps, that is 3 to 17.
                        BikesManager.motos[randomIndex].FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForEngineFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutEngineFailure);

                        // Set the possible segments for the failure
                        foreach (CurvySplineSegment segment in _waySpline.Segments)
                        {
                            // Engine failures are limited to segments flagged
                            // EngineFailurePossible, so the track needs at least one such segment.
                            if (segment.GetComponent<SegmentBehaviour>().EngineFailurePossible)
                            {
                                segmentsWithEnginePosssiblity.Add(segment);
                            }
                        }

                        // On choisit le segment au hasard
                        randomNumber = UnityEngine.Random.Range(0, segmentsWithEnginePosssiblity.Count);
                        BikesManager.motos[randomIndex].FailureSegmentNumber = segmentsWithEnginePosssiblity[randomNumber].GetComponent<SegmentBehaviour>().SegmentNumber;
                        break;

                    case 1: // Panne de pièce
                        BikesManager.motos[randomIndex].WillHaveFailure = true;
                        BikesManager.motos[randomIndex].FailureType = FailureTypes.Part;
                        BikesManager.motos[randomIndex].FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForPartFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutPartFailure);
                        // Part and tire failures may land on any segment number from 0 up to that
                        // of the control point before the last visible one.
                        BikesManager.motos[randomIndex].FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        break;

                    case 2: // Panne de pneu
                        BikesManager.motos[randomIndex].WillHaveFailure = true;
                        BikesManager.motos[randomIndex].FailureType = FailureTypes.Tire;
                        BikesManager.motos[randomIndex].FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                        BikesManager.motos[randomIndex].FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        break;
                }
            }
        }

        // Set the possibility of a failure in rider 1 and the number of laps when it will happen
        void setRider1FailuresForRace()
        {
            List<int> percentage_FailurePossiblity = new List<int>();
            List<CurvySplineSegment> segmentsWithEnginePosssiblity = new List<CurvySplineSegment>();

            // While the race tutorial is done and the event tutorial is not, bike 1 always gets a
            // scripted part failure on segment 14, three laps before the end.
            if (GlobalManager.RaceTutorialDoneBool && !GlobalManager.RaceEventTutorialDoneBool)
            {
                PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Part;
                PlayerManager.getPlayerMoto1().FailureLapNumber = _currentTrackNumberOfLaps - 3;
                PlayerManager.getPlayerMoto1().FailureSegmentNumber = 14;
            }
            else
            {
                // On set la liste entre 0 et 100
                for (int i = 0; i <= 100; i++)
                {
                    percentage_FailurePossiblity.Add(i);
                }

                var randValue = new System.Random();
                // The same shuffle as for the AI. Each later check draws a fresh index into this
                // one list.
                percentage_FailurePossiblity = percentage_FailurePossiblity.OrderBy(x => randValue.Next()).ToList();

                // On set le boolean pour la panne moteur
                if (GlobalManager.Rider1EngineFailurePossible)
                {
                    int randomValue = UnityEngine.Random.Range(0, 101);
                    if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.EngineFailureRiskPercentage)
                    {
                        PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                        PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Engine;
                        PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForEngineFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutEngineFailure);

                        // Set the possible segments for the failure
                        foreach (CurvySplineSegment segment in _waySpline.Segments)
                        {
                            if (segment.GetComponent<SegmentBehaviour>().EngineFailurePossible)
                            {
                                segmentsWithEnginePosssiblity.Add(segment);
                            }
                        }

                        // Picks one of the engine-eligible segments. The list is built per call
                        // from the spline's flagged segments.
                        randomValue = UnityEngine.Random.Range(0, segmentsWithEnginePosssiblity.Count);
                        PlayerManager.getPlayerMoto1().FailureSegmentNumber = segmentsWithEnginePosssiblity[randomValue].GetComponent<SegmentBehaviour>().SegmentNumber;
                    }
                    else if (GlobalManager.Rider1PartFailurePossible)
                    {
                        randomValue = UnityEngine.Random.Range(0, 101);
                        if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.PartFailureRiskPercentage)
                        {
                            PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                            PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Part;
                            PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForPartFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutPartFailure);
                            // Same lap and segment ranges as the AI part failure.
                            PlayerManager.getPlayerMoto1().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        }
                        else if (GlobalManager.Rider1FlatTirePossible)
                        {
                            randomValue = UnityEngine.Random.Range(0, 101);
                            if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                            {
                                PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                                PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Tire;
                                PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                                PlayerManager.getPlayerMoto1().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                            }
                        }
                    }
                    else if (GlobalManager.Rider1FlatTirePossible)
                    {
                        randomValue = UnityEngine.Random.Range(0, 101);
                        if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                        {
                            PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                            PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Tire;
                            PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                            PlayerManager.getPlayerMoto1().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        }
                    }
                }
                // On set le boolean pour la panne des pièces moto 1
                else if (GlobalManager.Rider1PartFailurePossible)
                {
                    int randomValue = UnityEngine.Random.Range(0, 101);
                    if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.PartFailureRiskPercentage)
                    {
                        PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                        PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Part;
                        PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForPartFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutPartFailure);
                        PlayerManager.getPlayerMoto1().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                    }
                    else if (GlobalManager.Rider1FlatTirePossible)
                    {
                        randomValue = UnityEngine.Random.Range(0, 101);
                        if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                        {
                            PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                            PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Tire;
                            PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                            PlayerManager.getPlayerMoto1().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        }
                    }
                }
                // On set le boolean pour la panne des pneus moto 1
                else if (GlobalManager.Rider1FlatTirePossible)
                {
                    int randomValue = UnityEngine.Random.Range(0, 101);
                    if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                    {
                        PlayerManager.getPlayerMoto1().WillHaveFailure = true;
                        PlayerManager.getPlayerMoto1().FailureType = FailureTypes.Tire;
                        PlayerManager.getPlayerMoto1().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                        PlayerManager.getPlayerMoto1().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                    }
                }
            }
        }

        void setRider2FailuresForRace()
        {
            List<int> percentage_FailurePossiblity = new List<int>();
            List<CurvySplineSegment> segmentsWithEnginePosssiblity = new List<CurvySplineSegment>();

            // During the event tutorial nothing is assigned, so bike 2 gets no failure while bike
            // 1 gets the scripted one.
            if (GlobalManager.RaceTutorialDoneBool && !GlobalManager.RaceEventTutorialDoneBool)
            {

            }
            else
            {
                // On set la liste entre 0 et 100
                for (int i = 0; i <= 100; i++)
                {
                    percentage_FailurePossiblity.Add(i);
                }

                var randValue = new System.Random();
                // Bike 2 uses its own shuffle, independent of bike 1's list.
                percentage_FailurePossiblity = percentage_FailurePossiblity.OrderBy(x => randValue.Next()).ToList();

                // On set le boolean pour la panne moteur
                if (GlobalManager.Rider2EngineFailurePossible)
                {
                    int randomValue = UnityEngine.Random.Range(0, 101);
                    if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.EngineFailureRiskPercentage)
                    {
                        PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                        PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Engine;
                        PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForEngineFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutEngineFailure);

                        // Set the possible segments for the failure
                        foreach (CurvySplineSegment segment in _waySpline.Segments)
                        {
                            if (segment.GetComponent<SegmentBehaviour>().EngineFailurePossible)
                            {
                                segmentsWithEnginePosssiblity.Add(segment);
                            }
                        }

                        randomValue = UnityEngine.Random.Range(0, segmentsWithEnginePosssiblity.Count);
                        PlayerManager.getPlayerMoto2().FailureSegmentNumber = segmentsWithEnginePosssiblity[randomValue].GetComponent<SegmentBehaviour>().SegmentNumber;
                    }
                    else if (GlobalManager.Rider2PartFailurePossible)
                    {
                        randomValue = UnityEngine.Random.Range(0, 101);
                        if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.PartFailureRiskPercentage)
                        {
                            PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                            PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Part;
                            PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForPartFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutPartFailure);
                            PlayerManager.getPlayerMoto2().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        }
                        else if (GlobalManager.Rider2FlatTirePossible)
                        {
                            randomValue = UnityEngine.Random.Range(0, 101);
                            if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                            {
                                PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                                PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Tire;
                                PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                                PlayerManager.getPlayerMoto2().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                            }
                        }
                    }
                    else if (GlobalManager.Rider2FlatTirePossible)
                    {
                        randomValue = UnityEngine.Random.Range(0, 101);
                        if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                        {
                            PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                            PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Tire;
                            PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                            PlayerManager.getPlayerMoto2().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        }
                    }
                }
                // On set le boolean pour la panne des pièces
                else if (GlobalManager.Rider2PartFailurePossible)
                {
                    int randomValue = UnityEngine.Random.Range(0, 101);
                    if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.PartFailureRiskPercentage)
                    {
                        PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                        PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Part;
                        PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForPartFailure + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutPartFailure);
                        PlayerManager.getPlayerMoto2().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                    }
                    else if (GlobalManager.Rider2FlatTirePossible)
                    {
                        randomValue = UnityEngine.Random.Range(0, 101);
                        if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                        {
                            PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                            PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Tire;
                            PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                            PlayerManager.getPlayerMoto2().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                        }
                    }
                }
                // On set le boolean pour la panne des pneus
                else if (GlobalManager.Rider2FlatTirePossible)
                {
                    int randomValue = UnityEngine.Random.Range(0, 101);
                    if (percentage_FailurePossiblity[randomValue] <= GameGmanager.raceController.FlatTireRiskPercentage)
                    {
                        PlayerManager.getPlayerMoto2().WillHaveFailure = true;
                        PlayerManager.getPlayerMoto2().FailureType = FailureTypes.Tire;
                        PlayerManager.getPlayerMoto2().FailureLapNumber = UnityEngine.Random.Range(GameGmanager.raceController.MinimumLapForFlatTire + 1, _currentTrackNumberOfLaps + 1 - GameGmanager.raceController.NumberOfLastLapsWithoutFlatTire);
                        PlayerManager.getPlayerMoto2().FailureSegmentNumber = UnityEngine.Random.Range(0, _waySpline.LastVisibleControlPoint.PreviousControlPoint.GetComponent<SegmentBehaviour>().SegmentNumber + 1);
                    }
                }
            }
        }

        #endregion ---------- End failure manager

        // Choisit le nombre de changement météo au départ de la course
        private void chooseRandomWeatherChangeInRace()
        {
            // Int Range excludes 101, so the value is 0 to 100. It is compared against the
            // two-change percentage below.
            int randomValue = UnityEngine.Random.Range(0, 101);

            // The start weather index maps onto WeatherState, and unknown values fall back to
            // Clear.
            switch (GlobalManager.StartWeatherForNextRace)
            {
                case 0: // Clear
                    _currentWeatherState = WeatherState.Clear;
                    break;
                case 1: // Cloudy
                    _currentWeatherState = WeatherState.Cloudy;
                    break;
                case 2: // Rainy
                    _currentWeatherState = WeatherState.Rainy;
                    break;
                case 3: // Storm
                    _currentWeatherState = WeatherState.Storm;
                    break;
                default:
                    _currentWeatherState = WeatherState.Clear;
                    break;
            }

            // During the race tutorial, the plan is fixed below to one change at block 2 (lap 6),
            // so the tutorial always sees rain.
            if (GlobalManager.RaceTutorialDoneBool)
            {
                // Si il y a 2 changements
                if (randomValue <= GameGmanager.raceController.TwoWeatherChangePercentage)
                {
                    // Two changes. With 24 laps, the first is drawn from blocks 2–4 (1–4 for
                    // Cloudy or Rainy) and the second from blocks 6–8, that is laps 18 to 24.
                    _numberOfWeatherChange = 2;

                    if (_currentWeatherState == WeatherState.Clear || _currentWeatherState == WeatherState.Storm)
                    {
                        // Starting in Clear or Storm, the first change cannot be block 1. A
                        // two-state move needs one block for the transition forecast.
                        _firstWeatherChange = UnityEngine.Random.Range(2, (_currentTrackNumberOfLaps / 2) / 3 + 1);
                    }
                    else
                    {
                        _firstWeatherChange = UnityEngine.Random.Range(1, (_currentTrackNumberOfLaps / 2) / 3 + 1);
                    }

                    // Starts two blocks after the largest possible first change, so the two
                    // changes cannot share or touch a block.
                    _secondWeatherChange = UnityEngine.Random.Range((_currentTrackNumberOfLaps / 2) / 3 + 2, _currentTrackNumberOfLaps / 3 + 1);
                }
                else
                {
                    // A fresh roll, so the one-change chance applies only when the two-change roll
                    // missed.
                    randomValue = UnityEngine.Random.Range(0, 101);

                    // Si il y a un seul changement
                    if (randomValue <= GameGmanager.raceController.OneWeatherChangePercentage)
                    {
                        _numberOfWeatherChange = 1;

                        if (_currentWeatherState == WeatherState.Clear || _currentWeatherState == WeatherState.Storm)
                        {
                            // With 24 laps, a single change falls in blocks 2 to 8 from Clear or
                            // Storm, and 1 to 8 otherwise.
                            _firstWeatherChange = UnityEngine.Random.Range(2, (_currentTrackNumberOfLaps / 3) + 1);
                        }
                        else
                        {
                            _firstWeatherChange = UnityEngine.Random.Range(1, (_currentTrackNumberOfLaps / 3) + 1);
                        }
                    }
                    // S'il n'y a pas de changements
                    else
                    {
                        _numberOfWeatherChange = 0;
                    }
                }
            }
            else
            {
                // Tutorial plan: one change at block 2, which setStartWeatherForecast pairs with a
                // Storm six-lap forecast.
                _numberOfWeatherChange = 1;
                _firstWeatherChange = 2;
            }
        }

        // Set weather forecast at start
        void setStartWeatherForecast()
        {
            if (_currentWeatherState == WeatherState.Rainy)
            {
                // A wet start fills the gauge to a random level between the configured min and
                // max, divided by 100.
                UIManager.weatherUIController.setWaterFillAmountValue(UnityEngine.Random.Range((GameGmanager.raceController.RainyWeatherMinStartFillAmount / 100), (GameGmanager.raceController.RainyWeatherMaxStartFillAmount / 100)));

                RenderSettings.skybox = _INSTANCE._skyboxRain;

                // Uses a short 0.1 s ramp, so the rain is already there when the race opens.
                StartCoroutine(FadeInRainParticles(0.0f, GameGmanager.raceController.RainyWeatherRateOverTime, 0.1f, true));
                
                StartCoroutine(FadeInRainSound(0f, _rainVolumeRainyWeather, true));

            }
            else if (_currentWeatherState == WeatherState.Storm)
            {
                UIManager.weatherUIController.setWaterFillAmountValue(UnityEngine.Random.Range((GameGmanager.raceController.StormWeatherMinStartFillAmount / 100), (GameGmanager.raceController.StormWeatherMaxStartFillAmount / 100)));

                RenderSettings.skybox = _INSTANCE._skyboxRain;

                StartCoroutine(FadeInRainParticles(0.0f, GameGmanager.raceController.StormWeatherRateOverTime, 0.1f, true));

                StartCoroutine(FadeInRainSound(0f, _rainVolumeStormWeather, true));
            }

            // Sets the now display; the two forecast slots are filled below.
            UIManager.weatherUIController.SetNowForecast(_currentWeatherState);

            // Weather change
            int randomValue;
            // Si pas de changements météo sur le 3 LAP forecast, on met le même weather que le NOW weather
            if (_numberOfWeatherChange == 0)
            {
                // Random the 3 LAP Forecast
                if (_currentWeatherState == WeatherState.Clear || _currentWeatherState == WeatherState.Cloudy)
                {
                    // With no change planned, both forecast slots stay in the start family, each
                    // drawn 50/50 independently.
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Clear);
                        _3LapsWeatherState = WeatherState.Clear;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Cloudy);
                        _3LapsWeatherState = WeatherState.Cloudy;
                    }

                    // Random the 6 LAP Forecast
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Clear);
                        _6LapsWeatherState = WeatherState.Clear;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _6LapsWeatherState = WeatherState.Cloudy;
                    }

                    return;
                }
                else
                {
                    randomValue = UnityEngine.Random.Range(0, 2);
                    // Random the 3 LAP Forecast
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Rainy);
                        _3LapsWeatherState = WeatherState.Rainy;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Storm);
                        _3LapsWeatherState = WeatherState.Storm;
                    }

                    // Random the 6 LAP Forecast
                    randomValue = UnityEngine.Random.Range(0, 2);
                    if (randomValue == 0)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                        _6LapsWeatherState = WeatherState.Rainy;
                    }
                    else
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                        _6LapsWeatherState = WeatherState.Storm;
                    }
                    return;
                }
            }
            // S'il y a un ou deux changements de météo
            else
            {
                // Dry start. Block 1 puts wet weather in both slots; block 2 gives Cloudy then
                // wet; block 3 gives dry then Cloudy; later blocks give dry in both.
                // setWeatherForecast keeps the pipeline going from there.
                if (_currentWeatherState == WeatherState.Clear || _currentWeatherState == WeatherState.Cloudy)
                {
                    // set 3 lap forecast
                    if (_firstWeatherChange * 3 == 3)
                    {
                        // A change at block 1 is three laps out, so the three-lap slot already
                        // shows rain.
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Rainy);
                            _3LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Storm);
                            _3LapsWeatherState = WeatherState.Storm;
                        }
                    }
                    else if (_firstWeatherChange * 3 == 6)
                    {
                        // A change at block 2 puts Cloudy in the three-lap slot as the step before
                        // rain in the six-lap slot.
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Cloudy);
                        _3LapsWeatherState = WeatherState.Cloudy;
                    }
                    else if (_firstWeatherChange * 3 == 9)
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Clear);
                            _3LapsWeatherState = WeatherState.Clear;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Cloudy);
                            _3LapsWeatherState = WeatherState.Cloudy;
                        }
                    }
                    else
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Clear);
                            _3LapsWeatherState = WeatherState.Clear;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Cloudy);
                            _3LapsWeatherState = WeatherState.Cloudy;
                        }
                    }

                    // set 6 lap forecast
                    if (_firstWeatherChange * 3 == 3)
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                            _6LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                            _6LapsWeatherState = WeatherState.Storm;
                        }
                    }
                    else if (_firstWeatherChange * 3 == 6 && GlobalManager.RaceTutorialDoneBool)
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                            _6LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                            _6LapsWeatherState = WeatherState.Storm;
                        }
                    }
                    else if (_firstWeatherChange * 3 == 6 && !GlobalManager.RaceTutorialDoneBool)
                    {
                        // In the tutorial the six-lap slot is always Storm. If setWeatherForecast
                        // is called at laps 3 and 6, Cloudy becomes current at lap 3 and Storm
                        // starts at lap 6.
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                        _6LapsWeatherState = WeatherState.Storm;
                    }
                    else if (_firstWeatherChange * 3 == 9)
                    {
                        // A change at block 3 puts Cloudy in the six-lap slot. The wet forecast
                        // arrives through the lap+6 check in setWeatherForecast.
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _6LapsWeatherState = WeatherState.Cloudy;
                    }
                    else
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Clear);
                            _6LapsWeatherState = WeatherState.Clear;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                            _6LapsWeatherState = WeatherState.Cloudy;
                        }
                    }
                }
                else
                {
                    // set 3 lap forecast
                    if (_firstWeatherChange * 3 == 3)
                    {
                        // Wet start mirror: block 1 gives Cloudy then dry; block 2 gives Rainy
                        // then Cloudy; block 3 gives wet then Rainy; later blocks stay wet.
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Cloudy);
                        _3LapsWeatherState = WeatherState.Cloudy;
                    }
                    else if (_firstWeatherChange * 3 == 6)
                    {
                        UIManager.weatherUIController.Set3LapsForecast(WeatherState.Rainy);
                        _3LapsWeatherState = WeatherState.Rainy;
                    }
                    else if (_firstWeatherChange * 3 == 9)
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Rainy);
                            _3LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Storm);
                            _3LapsWeatherState = WeatherState.Storm;
                        }
                    }
                    else
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Rainy);
                            _3LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set3LapsForecast(WeatherState.Storm);
                            _3LapsWeatherState = WeatherState.Storm;
                        }
                    }

                    // set 6 lap forecast
                    if (_firstWeatherChange * 3 == 3)
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Clear);
                            _6LapsWeatherState = WeatherState.Clear;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                            _6LapsWeatherState = WeatherState.Cloudy;
                        }
                    }
                    else if (_firstWeatherChange * 3 == 6)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Cloudy);
                        _6LapsWeatherState = WeatherState.Cloudy;
                    }
                    else if (_firstWeatherChange * 3 == 9)
                    {
                        UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                        _6LapsWeatherState = WeatherState.Rainy;
                    }
                    else
                    {
                        randomValue = UnityEngine.Random.Range(0, 2);
                        if (randomValue == 0)
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Rainy);
                            _6LapsWeatherState = WeatherState.Rainy;
                        }
                        else
                        {
                            UIManager.weatherUIController.Set6LapsForecast(WeatherState.Storm);
                            _6LapsWeatherState = WeatherState.Storm;
                        }
                    }
                }
            }           
        }

        #region ---------- Coroutines

        // Routine d'affichage des commentaires de la course avec delais
        IEnumerator LaunchCommentaryRoutineWithDelay()
        {
            // On attend avant de fermer le commentaire
            yield return new WaitForSecondsRealtime(GameGmanager.raceController.TimeBeforeHidingCommentary);

            // On fermer le commentaire courant
            UIManager.HideAllCommentaries();

            // On attend avant que le jeu relance une commentary routine
            yield return new WaitForSecondsRealtime(GameGmanager.raceController.TimeBeforeNewCommentary);

            // On relance une commentary routine
            StartCommentaryRoutine();
        }

        // Start de la routine de fade in du son de la pluie
        IEnumerator FadeInRainSound(float volumeMin, float volumeMax, bool playSound)
        {
            // With ambient off, nothing happens, so rain audio never starts while that option is
            // off.
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;
            // playSound true restarts the clip at 0 for a fresh rain start. False keeps a playing
            // clip and only ramps its volume, which is how Rainy rises to Storm.
            if (playSound)
            {
                _rainSound.volume = 0f;
                _rainSound.Play();
            }

            while (timer < _rainFadeIn)
            {
                // The ramp goes from volumeMin to volumeMax. Every shown caller starting a new
                // clip passes 0 as volumeMin.
                _rainSound.volume = Mathf.Lerp(volumeMin, volumeMax, timer / _rainFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // The final step stops short of the target, so the target is set after the loop.
            _rainSound.volume = volumeMax;
        }

        // Start de la routine de fade out du son de la pluie
        IEnumerator FadeOutRainSound(float volumeMin, float volumeMax, bool stopSound)
        {
            // Both fades of one source can run at once. FadeInRainSound and this coroutine would
            // then write the volume on alternate frames.
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;

            while (timer < _rainFadeOut)
            {
                // Ramps from volumeMax down to volumeMin. The parameter order gives the lower
                // level first even though the volume travels downwards.
                _rainSound.volume = Mathf.Lerp(volumeMax, volumeMin, timer / _rainFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // With stopSound false the clip keeps playing at volumeMin, which is the Storm to
            // Rainy case.
            if (stopSound)
            {
                _rainSound.Stop();
            }
        }

        // Start de la routine de fade In du son du storm
        IEnumerator FadeInStormSound()
        {
            // Same pattern as the ambient fade-in, using the storm source and its own limits.
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;
            _stormSound.volume = _stormVolumeMin;
            _stormSound.Play();
            while (timer < _stormFadeIn)
            {
                _stormSound.volume = Mathf.Lerp(_stormVolumeMin, _stormVolumeMax, timer / _stormFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _stormSound.volume = _stormVolumeMax;
        }

        // Start de la routine de fade Out du son du storm
        IEnumerator FadeOutStormSound()
        {
            // Ramps from _stormVolumeMax to 0 over _stormFadeOut seconds, then stops the storm
            // source.
            if (!GlobalManager.AmbientBool) // condition son on/off menu options
                yield break;

            float timer = 0f;

            while (timer < _stormFadeOut)
            {
                _stormSound.volume = Mathf.Lerp(_stormVolumeMax, 0f, timer / _stormFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _stormSound.Stop();
        }

        // Start de la routine de fade in des rainParticles
        IEnumerator FadeInRainParticles(float particlesMin, float particlesMax, float fadeIn, bool startParticles)
        {
            // The emission module is a struct, but its setters write straight into the particle
            // system, so assigning rateOverTime through this copy takes effect.
            var emissionModule = _rainParticlesGO.GetComponent<ParticleSystem>().emission;
            float timer = 0f;

            // Only a fresh start activates the object and zeroes emission. A Rainy to Storm ramp
            // keeps the system running at its current rate.
            if (startParticles)
            {
                _rainParticlesGO.SetActive(true);
                emissionModule.rateOverTime = 0.0f;
            }

            // A fadeIn of zero or less skips the loop, and the rate jumps to particlesMax.
            while (timer < fadeIn)
            {
                emissionModule.rateOverTime = Mathf.Lerp(particlesMin, particlesMax, timer / fadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            emissionModule.rateOverTime = particlesMax;
        }

        // Start de la routine de fade out des rainParticles
        IEnumerator FadeOutRainParticles(float particlesMin, float particlesMax, float fadeOut, bool stopParticles)
        {
            // Ramps emission from particlesMax down to particlesMin. Time.deltaTime is not scaled
            // by race speed, so it also progresses during a pause.
            var emissionModule = _rainParticlesGO.GetComponent<ParticleSystem>().emission;
            float timer = 0f;

            while (timer < fadeOut)
            {
                emissionModule.rateOverTime = Mathf.Lerp(particlesMax, particlesMin, timer / fadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            emissionModule.rateOverTime = particlesMin;

            // Deactivates the rain object only when rain ends. A Storm to Rainy ease-down keeps it
            // active at the Rainy rate.
            if (stopParticles)
            {
                _rainParticlesGO.SetActive(false);
            }
        }

        // Routine pour faire apparaître le drapeau blanc avant d'arreter la pluie
        IEnumerator ShowWhiteFlag(int currentLap)
        {
            // Shows the flag immediately and checks the lap count every frame. With currentLap 6
            // and 2 display laps, the flag hides once BikesManager.Laps equals 8.
            UIManager.ShowWhiteFlag();

            // The test is equality, so the flag is hidden on the frame the lap count reaches
            // exactly that value.
            while (currentLap + GameGmanager.raceController.LapsNumberForWhiteFlagDisplay != BikesManager.Laps)
            {
                yield return new WaitForEndOfFrame();
            }

            UIManager.HideWhiteFlag();
        }

        /// <summary>
        /// Waits in real time, so neither race speed nor Time.timeScale changes the delay before
        /// the rain tutorial opens.
        /// </summary>
        IEnumerator InitRainTuto()
        {
            yield return new WaitForSecondsRealtime(GameGmanager.raceController.timeBeforeInitiatingRainTuto);

            UIManager.InitRainTuto();
        }

        // cette coroutine vérifie toutes les une image si une nouvelle notification doit être affichée
        IEnumerator LaunchCommentaryRoutine()
        {
            // Infinite loop. Only StopCoroutine ends it, and that is also the only place the
            // running flag goes back to false.
            _commentaryRoutineIsRunning = true;

            while (true)
            {
                // Checks the flags once per frame. Crash has priority over leader, and leader over
                // overtake.
                yield return new WaitForEndOfFrame();

                // Si il y a un ou plusieurs crashs à afficher, on affiche l'un des crash
                if (_hasACrashCommentary)
                {
                    // The player flag is always false here, whoever crashed.
                    UIManager.commentaryUIController.setCrashCommentary(_crashedRider.myRider.getName(), false);
                    UIManager.ShowCrashCommentary();
                }
                // Si il n'y a pas de crash à afficher et qu'il y a un leader à afficher
                else if (_hasALeaderCommentary)
                {
                    // Si le leader est le joueur
                    if (_leaderRider.isPlayerPackage)
                    {
                        UIManager.commentaryUIController.setLeadingCommentary(_leaderRider.myRider.getName(), true);
                    }
                    else
                    {
                        UIManager.commentaryUIController.setLeadingCommentary(_leaderRider.myRider.getName(), false);
                    }

                    UIManager.ShowLeadingCommentary();
                }
                else if (_hasAOvertakeCommentary)
                {
                    // Si le package overtaker et overtaken sont le joueur
                    if (_overtakerRider.isPlayerPackage && _overtakenRider.isPlayerPackage)
                    {
                        // Player bike 1's color is passed in every case. The two booleans tell
                        // which side of the overtake is a player bike.
                        UIManager.commentaryUIController.setOvertakeCommentary(_overtakerRider.myRider.getName(), _overtakenRider.myRider.getName(), PlayerManager.getPlayerMoto1().color, true, true);
                    }
                    // ou on ne check que le package overtaker
                    else if (_overtakerRider.isPlayerPackage)
                    {
                        UIManager.commentaryUIController.setOvertakeCommentary(_overtakerRider.myRider.getName(), _overtakenRider.myRider.getName(), PlayerManager.getPlayerMoto1().color, true, false);
                    }
                    // ou on check seulement que le package overtaken est le joueur
                    // ou aucun des deux n'est le joueur
                    else
                    {
                        // This also covers a player bike being overtaken by an AI bike, which gets
                        // the same message as an AI-only overtake.
                        UIManager.commentaryUIController.setOvertakeCommentary(_overtakerRider.myRider.getName(), _overtakenRider.myRider.getName(), PlayerManager.getPlayerMoto1().color, false, false);
                    }

                    UIManager.ShowOvertakeCommentary();
                }

                // After any message, it holds for the hiding delay, hides, waits the gap, then
                // clears all three flags. Events of lower priority raised meanwhile are dropped,
                // not queued.
                if (_hasACrashCommentary || _hasALeaderCommentary || _hasAOvertakeCommentary)
                {
                    yield return new WaitForSecondsRealtime(GameGmanager.raceController.TimeBeforeHidingCommentary);

                    // On ferme le commentaire courant
                    UIManager.HideAllCommentaries();

                    yield return new WaitForSecondsRealtime(GameGmanager.raceController.TimeBeforeNewCommentary);

                    // On reset
                    _hasACrashCommentary = false;
                    _hasALeaderCommentary = false;
                    _hasAOvertakeCommentary = false;
                }
            }
        }

        #endregion ---------- End coroutines

        #endregion ------------- End private methods
    }
}
