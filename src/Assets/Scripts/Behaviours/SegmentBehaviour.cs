/*
 * Holds the settings of one track segment and turns a package's skill values into a travel speed
 * in metres per second. The segment type chooses which skill applies and which default km/h range
 * is used. Any min or max speed left at zero or below is replaced by that default once, either in
 * Start or on the first speed query, whichever comes first. getSpeedBySegment then maps the chosen
 * skill linearly between the min and max speeds, both converted to m/s. The other fields are
 * exposed read-only, except the motos-on-segment counter, which callers set.
 */
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.Managers;

namespace TaldeNix.GALMELIA.Behaviours
{
    public class SegmentBehaviour : MonoBehaviour
    {
        #region Enums
        /// <summary>
        /// Selects which skill getSpeedBySegment reads and which default speed range setMinMaxSpeed
        /// applies.
        /// </summary>
        public enum SegmentType
        {
            CornerEntry,
            CornerExit,
            TopSpeed
        }

        public enum PitStopFeature
        {
            None,
            IsStartPitStop,
            IsEndPitStop,
            PitStopFinishLine,
            MidRace,
            CheckForPitStop,
            PitStopBox1,
            PitStopBox2,
            PitStopBox3,
            PitStopBox4,
            PitStopBox5,
            PitStopBox6,
            PitStopBox7,
            PitStopBox8,
            PitStopBox9,
            PitStopBox10,
            PitStopBox11,
            PitStopBox12,
            PitStopBox13,
            PitStopBox14,
            PitStopBox15,
            PitStopBox16,
            PitStopBox17,
            PitStopBox18,
            PitStopBox19,
            PlayerPitStopBox,
            LeavingPitStop,
            CheckForDisablingOvertake,
            EnteringPitLane
        }

        /// <summary>
        /// Used both for the curve direction and for the animation turn direction.
        /// </summary>
        public enum TurnDirection
        {
            None,
            LeftTurn,
            RightTurn
        }

        public enum DuelLaterality
        {
            SetTheValue,
            left,
            right,
            IDontKnow
        }

        #endregion

        #region Fields

        [SerializeField] PitStopFeature _pitStopSetting;
        [SerializeField] DuelLaterality _duelLaterality;
        [SerializeField] SegmentType _segmentType;        
        [SerializeField] TurnDirection _curveDirection;        
        [SerializeField] TurnDirection _animationTurnDirection;
        [SerializeField, Tooltip("Toujours commencer par 0 pour le premier segment CP0000 #LogiqueDeProg ^^")] int _segmentNumber;
        [SerializeField] float _minSpeed;
        [SerializeField] float _maxSpeed;
        [SerializeField] float _targetAngle;
        [SerializeField, Tooltip("Courbe permettant d'interpoler l'angle d'inclinaison de la moto entre l'angle d'entrée de section et l'angle de sortie (doit être comprise entre 0 et 1 en abscisse et en ordonnée, plus la courbe est exponentielle, plus on atteindra vite l'angle de sortie de section)")]
        AnimationCurve _targetAngleCurve;
        [SerializeField] bool _useTargetAngleCurve;
        [SerializeField] bool _engineFailurePossible;

        /// <summary>
        /// Nothing in this class changes the counter; it is read and written only through
        /// NumberOfMotosOnSegment.
        /// </summary>
        int _numberOfMotosOnSegment;
        /// <summary>
        /// Guard flag so that setMinMaxSpeed applies the defaults only once.
        /// </summary>
        bool MinMaxSpeedSetted ;

        /// <summary>
        /// Default speed ranges in km/h, one min/max pair per segment type.
        /// </summary>
        float _defaultMinTopSpeed = 290, _defaultMaxTopSpeed = 330, _defaultMinCornerEntry = 80, 
            _defaultMaxCornerEntry = 200, _defaultMinCornerExit = 80, _defaultMaxCornerExit = 250;

        #endregion

        #region Accessors

        // Public accessors:
        public PitStopFeature PitStopSetting { get { return _pitStopSetting; } }
        public SegmentType segmentType { get { return _segmentType; } }        
        public TurnDirection CurveDirection { get { return _curveDirection; } }
        public TurnDirection AnimationTurnDirection { get { return _animationTurnDirection; } }        
        public int SegmentNumber { get { return _segmentNumber; } }
        public float TargetAngle { get { return _targetAngle; } }


        public AnimationCurve TargetAngleCurve
        {
            get
            {
                return _targetAngleCurve;
            }
        }

        public bool UseTargetAngleCurve
        {
            get
            {
                return _useTargetAngleCurve;
            }
        }

        public bool EngineFailurePossible
        {
            get
            {
                return _engineFailurePossible;
            }
        }

        public int NumberOfMotosOnSegment
        {
            get
            {
                return _numberOfMotosOnSegment;
            }
            set
            {
                _numberOfMotosOnSegment = value;
            }
        }

        /// <summary>
        /// SetTheValue is reported as null, so callers must handle a segment whose side was never
        /// chosen; every other value is returned as it is.
        /// </summary>
        public DuelLaterality? duelLaterality {
            get
            {
                if(_duelLaterality == DuelLaterality.SetTheValue)
                    return null;

                return _duelLaterality;
            }
        }

        #endregion

        #region MonoBehaviour Methods
        void Awake()
        {
        }

        void Start()
        {
            setMinMaxSpeed();
        }

        void Update()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only fields at zero or below are replaced, so an inspector value is kept, e.g. a
        /// TopSpeed segment with min 0 and max 340 ends up with the range 290 to 340.
        /// </summary>
        void setMinMaxSpeed()
        {
            if (MinMaxSpeedSetted) return;

            MinMaxSpeedSetted = true;
            if (_minSpeed <= 0)
            {
                switch (_segmentType)
                {
                    case SegmentType.CornerEntry:
                        _minSpeed = _defaultMinCornerEntry;
                        break;
                    case SegmentType.CornerExit:
                        _minSpeed = _defaultMinCornerExit;
                        break;
                    case SegmentType.TopSpeed:
                        _minSpeed = _defaultMinTopSpeed;
                        break;
                }
            }

            if (_maxSpeed <= 0)
            {
                switch (_segmentType)
                {
                    case SegmentType.CornerEntry:
                        _maxSpeed = _defaultMaxCornerEntry;
                        break;
                    case SegmentType.CornerExit:
                        _maxSpeed = _defaultMaxCornerExit;
                        break;
                    case SegmentType.TopSpeed:
                        _maxSpeed = _defaultMaxTopSpeed;
                        break;
                }
            }
        }

        float getMinSpeedByMeterPerSecond()
        {
            return getSpeedByMeterPerSecond(_minSpeed);
        }

        float getMaxSpeedByMeterPerSecond()
        {
            return getSpeedByMeterPerSecond(_maxSpeed);
        }

        /// <summary>
        /// Converts km/h to m/s by dividing by 3.6, e.g. 180 km/h gives 50 m/s.
        /// </summary>
        float getSpeedByMeterPerSecond(float speedPerKMH)
        {
            try
            {
                return speedPerKMH / 3.6f;
            }
            catch (System.DivideByZeroException)
            {
                return 0;
            }
        }


        public float getSpeedBySegment(float pCornerEntry, float pCornerExit, float pTopSpeed)
        {
            // Called here as well as in Start, so a query made before Start still sees the
            // defaults.
            setMinMaxSpeed();

            float maxSpeed = getMaxSpeedByMeterPerSecond();
            float minSpeed = getMinSpeedByMeterPerSecond();
            float levelSpeed = 0;

            switch (_segmentType)
            {
                case SegmentType.CornerEntry:
                    levelSpeed = pCornerEntry;
                    break;
                case SegmentType.CornerExit:
                    levelSpeed = pCornerExit;
                    break;
                case SegmentType.TopSpeed:
                    levelSpeed = pTopSpeed;
                    break;
            }

            // The skill is read on a 0 to 1000 scale and is not clamped. For a CornerEntry segment
            // with the defaults (80 to 200 km/h, i.e. 22.22 to 55.56 m/s), a skill of 500 gives
            // 500 × 33.33 / 1000 + 22.22 = 38.89 m/s (140 km/h). A skill of 0 gives the minimum,
            // 1000 gives the maximum, and higher values go past the maximum.
            return (levelSpeed * (maxSpeed - minSpeed) / 1000) + minSpeed;
        }

        /// <summary>
        /// Return le nombre de metre parcouru en 1 seconde en fonction du skill de la moto
        /// </summary>
        /// <param name="pMoto"></param>
        /// <returns></returns>
        public float getSpeedBySegment(PackageBehaviour pMoto)
        {
            return getSpeedBySegment(pMoto.cornerEntry, pMoto.cornerExit, pMoto.topSpeed);
        }

        /// <summary>
        /// Unlike getSpeedBySegment, this does not call setMinMaxSpeed, so before Start it converts
        /// the raw inspector value, which may still be zero.
        /// </summary>
        public float getMinSpeedBySegment()
        {
            return getMinSpeedByMeterPerSecond();
        }

        #endregion
    }
}
