/*
 * Holds game-wide tuning values and the four gameplay controllers on one prefab loaded from
 * Resources, and exposes them through static properties. Every static getter except isInstantiated
 * reads through instance. The first such read from anywhere loads the prefab, clones it and keeps
 * the clone alive across scene loads; later reads reuse that cached clone. All values come from
 * the prefab's serialized inspector fields and have no setters here, so callers can only read
 * them. When the clone starts, it initializes the teams controller unless debug mode is set.
 */
using TaldeNix.GALMELIA.Behaviours.GlobalManagers.GameControllers;

namespace TaldeNix.GALMELIA.Behaviours.GlobalManagers
{
    using System;
    using UnityEngine;

    /// <summary>
    /// The single shared object lives in _instance, which only the instance getter assigns, so the
    /// prefab clone is the one every static property reads from.
    /// </summary>
    public class GameGmanager : MonoBehaviour
    {
        // The static instance of the GameManager to ensure a single instance
        private static GameGmanager _instance;

        // The path to the Resources where the GameManager prefab is located
        private const string _PrefabName = "GlobalManagers/GameGmanager";

        /// <summary>
        /// Read directly by Start to skip teams controller initialization, and exposed to other
        /// code through DebugMode.
        /// </summary>
        [SerializeField]
        [Tooltip("booléen à cocher lorsque l'on veut tester le jeu en partant d'une race scene, à décocher en fonctionnement normal")]
        private bool _debugMode;

        [Space(10)]

        [SerializeField]
        [Tooltip("booléen à cocher lorsque l'on veut skipper la race start procédure, à décocher en fonctionnement normal")]
        private bool _skipRaceStartPocedure;

        [Space(10)]

        [SerializeField]
        [Tooltip("booléen à cocher lorsque l'on veut activer le bouton de speed en début de course, à décocher en fonctionnement normal")]
        private bool _activateSpeedButtonAtRaceStart;


        #region Controllers
        //les controllers responsables des managers

        // Globel teams confrontation controller
        [Space(10)]
        [SerializeField]
        private GlobalTeamsController _GlobalTeamsController;

        // Race Controller
        [Space(10)]
        [SerializeField]
        private RaceController _raceController;

        // Global UI Controller
        [Space(10)]
        [SerializeField]
        private GlobalUIController _globalUIController;

        //Bikes Controller
        [Space(10)]
        [SerializeField]
        private BikesController _bikesController;
        #endregion


        #region Tiers Values

        /// <summary>
        /// Tier values are only stored and handed out here, through Tier2Value to Tier4Value.
        /// </summary>
        [Space(10)]
        [Header("Tiers Values")]

        [SerializeField]
        private int _tier2Value;

        [SerializeField]
        private int _tier3Value;

        [SerializeField]
        private int _tier4Value;
        #endregion


        #region rosterFeedRandom
        [Space(5)]
        [Header("Roster Random Values")]

        [SerializeField]
        private int _rosterFeedRandomMin;

        /// <summary>
        /// The min and max values are returned as set in the inspector; nothing here checks that
        /// min is not above max.
        /// </summary>
        [SerializeField]
        private int _rosterFeedRandomMax;
        #endregion


        #region Qualifying AI Bonus
        [Space(5)]
        [Header("Qualifying AI riders stats bonus")]

        [SerializeField]
        [Tooltip("Pourcentage bonus appliqué aux stats des riders AI pendant les qualifications")]
        private float _qualifyingAIBonusPercentage;
        #endregion


        #region randomAbrasivityEvolutionAndTyresPickUpOfAI
        [Space(5)]
        [Header("Race Setup Random Values")]

        [SerializeField]
        [Tooltip("Nombre minimum de riders AI dissidents qui prendront des pneus différents par rapport aux autres (en temps sec)")]
        private int _minNumberOfDissidentRiders;

        /// <summary>
        /// Like the roster pair, this bound is not compared with the minimum here.
        /// </summary>
        [SerializeField]
        [Tooltip("Nombre maximum de riders AI dissidents qui prendront des pneus différents par rapport aux autres (en temps sec)")]
        private int _maxNumberOfDissidentRiders;
        #endregion


        #region PriceReparation
        [Space(5)]
        [Header("Repair Costs")]

        [SerializeField]
        [Tooltip("Prix mininmum de réparation de la moto après un crash")]
        private int _minRepairCost;

        /// <summary>
        /// Each speed bound sits beside a repair cost bound; both pairs are only stored and read
        /// here.
        /// </summary>
        [SerializeField]
        [Tooltip("Vitesse minimum entrainant le prix de réparation minimum de la moto après un crash")]
        private float _minSpeedCost;

        [SerializeField]
        [Tooltip("Prix maximum de réparation de la moto après un crash")]
        private int _maxRepairCost;

        [SerializeField]
        [Tooltip("Vitesse maximum entrainant le prix de réparation maximum de la moto après un crash")]
        private float _maxSpeedCost;
        #endregion


        #region Calcul du pourcentage de temps pour le finish de la course
        [Space (5)]
        [Header("Simulation features")]

        [SerializeField]
        [Tooltip("Malus de temps par rapport au placement sur la grid pour le simulate race")]
        private float _gridMalus;

        [SerializeField]
        [Tooltip("Malus de temps pour le simulate race si le joueur a pris des pneus slick alors que la course par sous la pluie")]
        private float _slickTireMalus;

        [SerializeField]
        [Tooltip("Malus de temps pour le simulate race si le joueur a pris des pneus rain alors que la course par sous le beau temps")]
        private float _rainTireMalus;

        [SerializeField]
        [Tooltip("Malus de temps pour le simulate race si le joueur a fait un mauvais choix de pneu par rapport à l'abrasivité de la course")]
        private float _abrasivityMalus;
        #endregion


        #region GlobalPercentageDuringSessions
        [Space(2)]

        [SerializeField]
        [Tooltip("valeur maximale de bonus en flat qui pourra être appliqué au stat des AI lors des FP, des QP et de la race")]
        private float _maxFlatBonusForAI;

        /// <summary>
        /// Bonus and malus bounds are kept as separate fields, so each has its own getter and
        /// inspector value.
        /// </summary>
        [SerializeField]
        [Tooltip("valeur maximale de malus en flat qui pourra être appliqué au stat des AI lors des FP, des QP et de la race")]
        private float _maxFlatMalusForAI;
        #endregion


        #region GettersAndMethods
        /// <summary>
        /// Getter for GameGmanager instance
        /// </summary>
       public static GameGmanager instance
        {
            get
            {
                // Unity's overloaded comparison also treats a destroyed object as null, so a
                // destroyed clone causes a fresh load on the next read.
                if (_instance == null)
                {
                   // Loading happens lazily on first access rather than at scene start, so the
                   // first caller pays the load and clone cost.
                   _instance = getInstance();
                }
                return _instance;
            }
            
        }


        /// <summary>
        /// Gets the static instance of GameGManager and calls Instantiate & DontDestroyOnLoad
        /// </summary>
        private static GameGmanager getInstance()
        {
            // Starts as null so that a failed load flows into Instantiate below and triggers the
            // not-found error.
            GameGmanager res = null;

            try
            {
                try
                {   

                    // Resources.Load returns null when nothing of this type exists at the path;
                    // any exception thrown here is swallowed and res stays null.
                    res = Resources.Load<GameGmanager>(_PrefabName);
                }
                catch { }
        
                
                // Clones the loaded prefab so the live object is a scene instance, not the asset
                // itself; Instantiate throws ArgumentException when given null, which the outer
                // catch turns into the prefab-not-found message.
                res = Instantiate(res);
                // Without this the clone would be destroyed on the next scene load, and the cached
                // reference would then read as null.
                DontDestroyOnLoad(res);
            }
            catch (ArgumentException)
            {
                throw new ArgumentException("GameManager Prefab not found inside Resources folder");
            }

            // The returned clone is the one the instance getter caches in _instance.
            return res;

        }

        /// <summary>
        /// Bool pour saber si le gameManager a déjà été charger
        /// </summary>
        public static bool isInstantiated { get { return _instance != null; } }



        /// <summary>
        /// This and every getter below read through instance, so calling any of them before the
        /// manager exists loads the prefab as a side effect.
        /// </summary>
        public static bool DebugMode { get { return instance._debugMode; } }


        public static bool SkipRaceStartPocedure { get { return instance._skipRaceStartPocedure; } }


        public static bool ActivateSpeedButtonAtRaceStart { get { return instance._activateSpeedButtonAtRaceStart; } }


        /// <summary>
        /// Controller getters return whatever reference was assigned on the prefab, or null if that
        /// slot was left empty.
        /// </summary>
        public static GlobalTeamsController globalTeamsController { get { return instance._GlobalTeamsController; } }


        public static RaceController raceController { get { return instance._raceController; } }

        public static BikesController bikesController { get { return instance._bikesController; } }

        /// <summary>
        /// Getter for GlobalUIController instance
        /// </summary>
        public static GlobalUIController globalUIController { get { return instance._globalUIController; } }

        /// <summary>
        /// A typical read is GameGmanager.Tier2Value, which returns the integer stored on the
        /// prefab clone.
        /// </summary>
        public static int Tier2Value { get { return instance._tier2Value; } }

        public static int Tier3Value { get { return instance._tier3Value; } }

        public static int Tier4Value { get { return instance._tier4Value; } }


        public static int RosterfeedRandomMin { get { return instance._rosterFeedRandomMin; } }

        public static int RosterfeedRandomMax { get { return instance._rosterFeedRandomMax; } }

        /// <summary>
        /// Returned as stored; any conversion from percentage to factor happens in the calling
        /// code.
        /// </summary>
        public static float QualifyingAIBonusPercentage { get { return instance._qualifyingAIBonusPercentage; } }

        public static int MinNumberOfDissidentRiders { get { return instance._minNumberOfDissidentRiders; } }

        public static int MaxNumberOfDissidentRiders { get { return instance._maxNumberOfDissidentRiders; } }

        public static int MinRepairCost { get { return instance._minRepairCost; } }

        public static float MinSpeedCost { get { return instance._minSpeedCost; } }

        public static int MaxRepairCost { get { return instance._maxRepairCost; } }

        public static float MaxSpeedCost { get { return instance._maxSpeedCost; } }

        public static float GridMalus { get { return instance._gridMalus; } }

        public static float SlickTireMalus { get { return instance._slickTireMalus; } }

        public static float RainTireMalus { get { return instance._rainTireMalus; } }

        public static float AbrasivityMalus { get { return instance._abrasivityMalus; } }

        public static float MaxFlatBonusForAI { get { return instance._maxFlatBonusForAI; } }

        public static float MaxFlatMalusForAI { get { return instance._maxFlatMalusForAI; } }
        #endregion

        /// <summary>
        /// Runs once on the clone after it is instantiated; skipping Init in debug mode lets a race
        /// scene be started directly without team setup.
        /// </summary>
        void Start()
        {
            if (_debugMode == false)
            {
                _GlobalTeamsController.Init();
            }

            

        }



    }




}
