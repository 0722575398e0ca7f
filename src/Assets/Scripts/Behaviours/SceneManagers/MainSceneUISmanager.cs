/*
 * Builds the rows of the main scene's result and standings screens, one row per position, by
 * cloning hidden template rows on demand and filling their named text fields. A single registered
 * instance, set in Awake, is reached through static accessors, and Awake also hides every template
 * so that only clones and activated fixed rows are visible. Each display method looks up the row
 * for a position in a per-screen list, clones and offsets a template when that index does not
 * exist yet, then writes position, names, times or points and, for the player's entry, switches on
 * a highlight and may scroll to it. Destroy and reset methods remove standings clones, clear rider
 * standings highlights or blank the player's lap texts.
 */
using TaldeNix.GALMELIA.Behaviours.Managers;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace TaldeNix.GALMELIA.Behaviours.SceneManagers
{
    /**
     * Classe qui gere l'interface utilisateur de la Scene Principale
     */
    public class MainSceneUISmanager : MonoBehaviour
    {
        /// <summary>
        /// Holds the one registered scene UI manager; it is filled by instantiateSmanager during
        /// Awake and read by every static accessor below.
        /// </summary>
        private static MainSceneUISmanager _instance;

        /// <summary>
        /// Each results screen is configured with a Content object, a template row that Awake hides
        /// and the display methods clone, and a Scrollbar that is moved to the player's row. The
        /// Content objects are only handed out through static accessors, while clones are placed
        /// under the template's own parent.
        /// </summary>
        [Header("Race Weekend")]
        [SerializeField, Tooltip("Content du RiderPositionModule pour le free practice 1 resultat")]
        private GameObject _FP1ResultsContent;

        [SerializeField, Tooltip("RiderPositionModule pour le free practice 1 resultat")]
        private GameObject _FP1ResultsModule;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour le free practice 1 resultat")]
        private Scrollbar _FP1ResultsScrollbar;


        /// <summary>
        /// Free practice 2 and 3 follow the same layout as session 1. displayFreePracticeResults
        /// selects among the three sets by session number.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("Content du RiderPositionModule pour le free practice 2 resultat")]
        private GameObject _FP2ResultsContent;

        [SerializeField, Tooltip("RiderPositionModule pour le free practice 2 resultat")]
        private GameObject _FP2ResultsModule;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour le free practice 2 resultat")]
        private Scrollbar _FP2ResultsScrollbar;


        [Space(5)]
        [SerializeField, Tooltip("Content du RiderPositionModule pour le free practice 3 resultat")]
        private GameObject _FP3ResultsContent;

        [SerializeField, Tooltip("RiderPositionModule pour le free practice 3 resultat")]
        private GameObject _FP3ResultsModule;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour le free practice 3 resultat")]
        private Scrollbar _FP3ResultsScrollbar;


        /// <summary>
        /// Template and scrollbar for the free practice best-results screen, filled by
        /// displayFreePracticeBestResults without a session number.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("Content du RiderPositionModule pour le free practice ResultsMenu")]
        private GameObject _FPResultsContent;

        [SerializeField, Tooltip("RiderPositionModule pour le free practice ResultsMenu")]
        private GameObject _FPResultsMenu;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour le free practice ResultsMenu")]
        private Scrollbar _FPResultsScrollbar;


        /// <summary>
        /// The Superpole 1 preview has no scrollbar; displaySuperpole1Preview writes only the rider
        /// name and race number and may switch on the highlight.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("Content du RiderPositionModule pour le Superpole 1")]
        private GameObject _Superpole1PreviewContent;

        [SerializeField, Tooltip("RiderPositionModule pour le Superpole 1")]
        private GameObject _Superpole1PreviewModule;


        /// <summary>
        /// The Superpole 2 preview uses three templates: the normal row for positions below 11, a
        /// first-place row for position 11, and a second-place row for any position above 11.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("RiderPositionModule pour le Superpole 2")]
        private GameObject _Superpole2PreviewModule;

        [SerializeField, Tooltip("First Place pour le Superpole 1")]
        private GameObject _FirstPlaceSuperpole2Module;

        [SerializeField, Tooltip("Second Place pour le Superpole 1")]
        private GameObject _SecondPlaceSuperpole2Module;


        /// <summary>
        /// Superpole 1 results use fixed rows for positions 1 and 2, which are activated directly
        /// and never cloned, plus a Rest template cloned for position 3 onward.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("Content du RiderPositionModule pour les resultats de Superpole 1")]
        private GameObject _Superpole1ResultsContent;

        [SerializeField, Tooltip("RiderPositionModule1 pour les resultats de Superpole 1")]
        private GameObject _Superpole1ResultsModule1;

        [SerializeField, Tooltip("RiderPositionModule2 pour les resultats de Superpole 1")]
        private GameObject _Superpole1ResultsModule2;

        [SerializeField, Tooltip("RiderPositionModuleRest pour les resultats de Superpole 1")]
        private GameObject _Superpole1ResultsModuleRest;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour les resultats de Superpole 1")]
        private Scrollbar _Superpole1ResultsScrollbar;


        /// <summary>
        /// Superpole 2 results use a fixed row for position 1 and a Rest template cloned for
        /// position 2 onward.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("RiderPositionModule1 pour les resultats de Superpole 2")]
        private GameObject _Superpole2ResultsModule1;

        [SerializeField, Tooltip("RiderPositionModuleRest pour les resultats de Superpole 2")]
        private GameObject _Superpole2ResultsModuleRest;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour les resultats de Superpole 2")]
        private Scrollbar _Superpole2ResultsScrollbar;


        /// <summary>
        /// Combined superpole results share the Superpole 2 layout: one fixed row for the first
        /// position and cloned Rest rows after it.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("Content du RiderPositionModule pour les resultats de Superpole combinée")]
        private GameObject _SuperpoleCombinedResultsContent;

        [SerializeField, Tooltip("RiderPositionModule1 pour les resultats de Superpole combinée")]
        private GameObject _SuperpoleCombinedResultsModule1;

        [SerializeField, Tooltip("RiderPositionModuleRest pour les resultats de Superpole combinée")]
        private GameObject _SuperpoleCombinedResultsModuleRest;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour les resultats de Superpole combinée")]
        private Scrollbar _SuperpoleCombinedResultsScrollbar;


        /// <summary>
        /// Race results also keep a fixed winner row and a Rest template. The winner row has a
        /// RaceTimeValue cell where the other rows have a GapValue cell.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("RiderPositionModule pour les resultats de la course")]
        private GameObject _RaceResultsContent;

        [SerializeField, Tooltip("RiderPositionModule1 pour les resultat de la course")]
        private GameObject _RaceResultsModule1;

        [SerializeField, Tooltip("RiderPositionModuleRest pour les resultat de la course")]
        private GameObject _RaceResultsModuleRest;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour les resultat de la course")]
        private Scrollbar _RaceResultsScrollbar;


        /// <summary>
        /// Standings rows are spaced by the three spacing values of this group. The free practice,
        /// superpole and race screens also reuse _RiderPositionModuleSpacing.
        /// </summary>
        [Space(10)]
        [Header("Standings Menu")]
        [SerializeField, Tooltip("Content du RiderPositionModule pour les resultats des standings")]
        private GameObject _RiderPositionContent;

        [SerializeField, Tooltip("RiderPositionModule pour les resultats des standings")]
        private GameObject _RiderPositionModule;

        [SerializeField, Tooltip("Scrollbar du RiderPositionModule pour les resultats des standings")]
        private Scrollbar _RiderPositionScrollbar;

        /// <summary>
        /// Distance in local units between consecutive rider rows. With 25, the row for position 4
        /// sits 75 units below its template.
        /// </summary>
        [SerializeField, Tooltip("Espace vertical entre les RiderPositionModule")]
        private float _RiderPositionModuleSpacing = 25;


        /// <summary>
        /// Team standings have their own template, scrollbar and spacing, so team rows can be laid
        /// out independently of rider rows.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("TeamPositionModule pour les resultats des standings")]
        private GameObject _TeamPositionModule;

        [SerializeField, Tooltip("Scrollbar du TeamPositionModule pour les resultats des standings")]
        private Scrollbar _TeamPositionScrollbar;

        [SerializeField, Tooltip("Espace vertical entre les TeamPositionModule")]
        private float _TeamPositionModuleSpacing = 25;


        /// <summary>
        /// Manufacturer standings have a template and spacing but no scrollbar, because the
        /// manufacturer display never scrolls or highlights.
        /// </summary>
        [Space(5)]
        [SerializeField, Tooltip("ManufacturerPositionModule pour les resultat des standings")]
        private GameObject _ManufacturerPositionModule;

        [SerializeField, Tooltip("Espace vertical entre les ManufacturerPositionModule")]
        private float _ManufacturerPositionModuleSpacing = 25;


        /// <summary>
        /// Text fields for the player's two riders. They are exposed read-only through the instance
        /// properties below and reset to "-" by resetRider1FPLapTimesText and
        /// resetRider2FPLapTimesText.
        /// </summary>
        [Space(10)]
        [Header("Free Practice Menu")]
        [SerializeField, Tooltip("Nom du rider1 du joueur")]
        private TextMeshProUGUI _playerRider1Name;

        [SerializeField, Tooltip("Lap1 du rider1 du joueur")]
        private TextMeshProUGUI _playerRider1Lap1;

        [SerializeField, Tooltip("Lap2 du rider1 du joueur")]
        private TextMeshProUGUI _playerRider1Lap2;

        [SerializeField, Tooltip("Lap3 du rider1 du joueur")]
        private TextMeshProUGUI _playerRider1Lap3;


        [Space(5)]
        [SerializeField, Tooltip("Nom du rider2 du joueur")]
        private TextMeshProUGUI _playerRider2Name;

        [SerializeField, Tooltip("Lap1 du rider2 du joueur")]
        private TextMeshProUGUI _playerRider2Lap1;

        [SerializeField, Tooltip("Lap2 du rider2 du joueur")]
        private TextMeshProUGUI _playerRider2Lap2;

        [SerializeField, Tooltip("Lap3 du rider2 du joueur")]
        private TextMeshProUGUI _playerRider2Lap3;

        /// <summary>
        /// Single lap fields for the qualifying menu. Nothing in this class writes them; they are
        /// only exposed through PlayerRider1QualifyingLap and PlayerRider2QualifyingLap.
        /// </summary>
        [Header("Qualifying Menu")]
        [SerializeField, Tooltip("Lap du rider1 du joueur")]
        private TextMeshProUGUI _playerRider1QualifyingLap;

        [Space(5)]
        [SerializeField, Tooltip("Lap du rider2 du joueur")]
        private TextMeshProUGUI _playerRider2QualifyingLap;


        /// <summary>
        /// Clones created for each screen, kept in creation order. Because new clones are appended,
        /// index i holds the row for position i + 1 only while positions are first requested in
        /// ascending order with no gaps.
        /// </summary>
        private List<GameObject> _FP1ResultsModuleList = new List<GameObject>();
        private List<GameObject> _FP2ResultsModuleList = new List<GameObject>();
        private List<GameObject> _FP3ResultsModuleList = new List<GameObject>();

        /// <summary>
        /// Clones for the best-results screen, indexed from position 1 like the session lists.
        /// </summary>
        private List<GameObject> _FPResultsMenuList = new List<GameObject>();

        /// <summary>
        /// Preview clones. The Superpole 2 list also receives the first-place and second-place
        /// clones after the ten normal rows.
        /// </summary>
        private List<GameObject> _Superpole1PreviewModuleList = new List<GameObject>();
        private List<GameObject> _Superpole2PreviewModuleList = new List<GameObject>();

        /// <summary>
        /// On screens with fixed leading rows, these lists start at the first cloned position:
        /// index 0 is position 3 for Superpole 1 results and position 2 for Superpole 2 results.
        /// </summary>
        private List<GameObject> _Superpole1ResultsModuleList = new List<GameObject>();
        private List<GameObject> _Superpole2ResultsModuleList = new List<GameObject>();

        /// <summary>
        /// Combined and race result clones, with index 0 holding position 2, because position 1
        /// uses a fixed row.
        /// </summary>
        private List<GameObject> _SuperpoleCombinedResultsModuleList = new List<GameObject>();

        private List<GameObject> _RaceResultsMenuList = new List<GameObject>();

        /// <summary>
        /// Standings clones. DestroyAllModulesInStandings destroys their contents and empties them.
        /// </summary>
        private List<GameObject> _RiderPositionModuleList = new List<GameObject>();
        private List<GameObject> _TeamPositionModuleList = new List<GameObject>();
        private List<GameObject> _ManufacturerPositionModuleList = new List<GameObject>();


        /// <summary>
        /// Direction used to push clones below their template; it is multiplied by a spacing and a
        /// row count.
        /// </summary>
        private Vector3 _vectorDown = Vector3.down;

        private Color? FreePracticeResultNormalColor = null;

        #region Singleton and Init

        /// <summary>
        /// Registers this component as the single instance, or throws if one is already registered.
        /// Because _instance is a UnityEngine.Object, the == null check is also true once an
        /// earlier instance has been destroyed, so a new one can register then.
        /// </summary>
        private void instantiateSmanager()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            else throw new System.Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
        }

        /// <summary>
        /// Returns null until an Awake has registered an instance.
        /// </summary>
        public static MainSceneUISmanager instance
        {
            get
            {
                return _instance;
            }
        }
        /// <summary>
        /// These lap and name accessors are instance properties, unlike the static ones further
        /// down, so callers reach them through instance.
        /// </summary>
        public TextMeshProUGUI PlayerRider1Name
        {
            get
            {
                return _playerRider1Name;
            }
        }

        public TextMeshProUGUI PlayerRider1Lap1
        {
            get
            {
                return _playerRider1Lap1;
            }
        }

        public TextMeshProUGUI PlayerRider1Lap2
        {
            get
            {
                return _playerRider1Lap2;
            }
        }

        public TextMeshProUGUI PlayerRider1Lap3
        {
            get
            {
                return _playerRider1Lap3;
            }
        }

        public TextMeshProUGUI PlayerRider2Name
        {
            get
            {
                return _playerRider2Name;
            }
        }

        public TextMeshProUGUI PlayerRider2Lap1
        {
            get
            {
                return _playerRider2Lap1;
            }
        }

        public TextMeshProUGUI PlayerRider2Lap2
        {
            get
            {
                return _playerRider2Lap2;
            }
        }

        public TextMeshProUGUI PlayerRider2Lap3
        {
            get
            {
                return _playerRider2Lap3;
            }
        }

        public TextMeshProUGUI PlayerRider1QualifyingLap
        {
            get
            {
                return _playerRider1QualifyingLap;
            }
        }

        public TextMeshProUGUI PlayerRider2QualifyingLap
        {
            get
            {
                return _playerRider2QualifyingLap;
            }
        }

        /// <summary>
        /// Static shortcuts to serialized fields of the registered instance. Reading them before
        /// any Awake has set _instance throws NullReferenceException.
        /// </summary>
        public static GameObject FP1ResultsContent
        {
            get
            {
                return _instance._FP1ResultsContent;
            }
        }
        public static GameObject FP2ResultsContent
        {
            get
            {
                return _instance._FP2ResultsContent;
            }
        }
        public static GameObject FP3ResultsContent
        {
            get
            {
                return _instance._FP3ResultsContent;
            }
        }
        public static GameObject FPResultsContent
        {
            get
            {
                return _instance._FPResultsContent;
            }
        }
        public static GameObject Superpole1PreviewContent
        {
            get
            {
                return _instance._Superpole1PreviewContent;
            }
        }
        public static GameObject Superpole1ResultsContent
        {
            get
            {
                return _instance._Superpole1ResultsContent;
            }
        }
        public static GameObject SuperpoleCombinedResultsContent
        {
            get
            {
                return _instance._SuperpoleCombinedResultsContent;
            }
        }
        public static GameObject RaceResultsContent
        {
            get
            {
                return _instance._RaceResultsContent;
            }
        }

        public static GameObject RiderPositionContent
        {
            get
            {
                return _instance._RiderPositionContent;
            }
        }

        /// <summary>
        /// Lets callers read the same spacing that this class uses to offset rider rows.
        /// </summary>
        public static float RiderPositionModuleSpacing
        {
            get
            {
                return _instance._RiderPositionModuleSpacing;
            }
        }
        #endregion

        /// <summary>
        /// Registration comes first, so a duplicate throws before any UI is touched. Then every
        /// template and fixed row is hidden. Templates stay hidden and only their clones are shown,
        /// while fixed rows reappear when their display method activates them.
        /// </summary>
        private void Awake()
        {
            instantiateSmanager();

            _FP1ResultsModule.SetActive(false);
            _FP2ResultsModule.SetActive(false);
            _FP3ResultsModule.SetActive(false);

            // The best-results template is hidden the same way as the session templates.
            _FPResultsMenu.SetActive(false);

            // Preview templates are hidden, including both special Superpole 2 rows.
            _Superpole1PreviewModule.SetActive(false);

            _Superpole2PreviewModule.SetActive(false);
            _FirstPlaceSuperpole2Module.SetActive(false);
            _SecondPlaceSuperpole2Module.SetActive(false);

            // Fixed first and second rows are hidden too, so a screen shows them only after its
            // display method has written position 1 or 2.
            _Superpole1ResultsModule1.SetActive(false);
            _Superpole1ResultsModule2.SetActive(false);
            _Superpole1ResultsModuleRest.SetActive(false);

            _Superpole2ResultsModule1.SetActive(false);
            _Superpole2ResultsModuleRest.SetActive(false);

            _SuperpoleCombinedResultsModule1.SetActive(false);
            _SuperpoleCombinedResultsModuleRest.SetActive(false);

            _RaceResultsModule1.SetActive(false);
            _RaceResultsModuleRest.SetActive(false);

            // Standings templates are hidden; the standings lists hold only clones, so
            // DestroyAllModulesInStandings never removes these.
            _RiderPositionModule.SetActive(false);
            _TeamPositionModule.SetActive(false);
            _ManufacturerPositionModule.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        /**
          * Display une position dans le menu Free Practice Results, 
          * 
          * @param int pPos La position 
          * @param Color pColor La couleur de l'equipe du contenu concerner 
          * @param string pRiderName Le nom du rider concerner
          * @param string pTeamName Le nom de l'equipe du contenu concerner
          * @param float pTime Le temps en seconde par rapport au premier
          * @param float pGap Le temps en seconde par rapport au premier
          * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
          */
        public void displayFreePracticeResults(int pFreePracticeNum, int pPos, Color pColor, string pRiderName, string pTeamName, float pTime, float pGap, int pRaceNumber, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet)
        {
            // Picks the list for free practice session 1, 2 or 3. Any other number leaves the list
            // null, and indexing it below throws NullReferenceException, which the catch does not
            // handle.
            List<GameObject> freePracticeResults = null;
            GameObject resultsModule = null;

            switch (pFreePracticeNum)
            {
                case 1:
                    freePracticeResults = _FP1ResultsModuleList;
                    break;
                case 2:
                    freePracticeResults = _FP2ResultsModuleList;
                    break;
                case 3:
                    freePracticeResults = _FP3ResultsModuleList;
                    break;
            }

            // Reuses the row already built for this position when the list reaches index pPos - 1.
            // Otherwise the List indexer throws ArgumentOutOfRangeException, also for pPos of 0 or
            // less, and a new row is cloned.
            try
            {
                resultsModule = freePracticeResults[pPos-1];
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Chooses the template of the same session whose list was picked above.
                switch (pFreePracticeNum)
                {
                    case 1:
                        resultsModule = _FP1ResultsModule;
                        break;
                    case 2:
                        resultsModule = _FP2ResultsModule;
                        break;
                    case 3:
                        resultsModule = _FP3ResultsModule;
                        break;
                }

                // Instantiate with a parent keeps the template's local position under that same
                // parent, so the clone starts on top of the template before it is moved.
                resultsModule = GameObject.Instantiate(resultsModule, resultsModule.transform.parent);
                resultsModule.SetActive(true);
                // Moves the clone down pPos - 1 rows: with a spacing of 25, position 1 stays on
                // the template and position 5 moves 100 units down.
                resultsModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 1);
                // Appended rather than inserted at pPos - 1, so later lookups match a position
                // only when positions were first shown in the order 1, 2, 3 and so on.
                freePracticeResults.Add(resultsModule);
            }

            // Each row must have a Data child holding these named children. Transform.Find returns
            // null for a missing name, which makes the next Find or GetComponent call throw.
            TextMeshProUGUI position = resultsModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = resultsModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI rider = resultsModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = resultsModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI team = resultsModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI lapTime = resultsModule.transform.Find("Data").Find("LapTimeValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = resultsModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();

            // Every cell is overwritten on each call, so a reused row shows only the latest rider
            // for its position.
            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            // The gap and lap time are formatted from seconds by GlobalManager helpers.
            gap.text = GlobalManager.formatSecondeToGapForma(pGap);
            team.text = pTeamName;
            lapTime.text = GlobalManager.formatSecondeToRaceTime(pTime);
            raceNumber.text = pRaceNumber.ToString();
            // The highlight is only ever switched on here. A reused row keeps any earlier
            // highlight, because no method in this class clears free practice highlights.
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = resultsModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                // The caller passes scrollbarAlreadySet so the scroll happens once per fill; this
                // method never sets that flag itself.
                if (!scrollbarAlreadySet)
                {
                    switch (pFreePracticeNum)
                    {
                        case 1:
                            // Scrolls towards the player's row. With pPos 5 and pRiderNumber 21,
                            // value = 1 - 5 / 20 = 0.75, and position pRiderNumber - 1 gives 0.
                            _FP1ResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                            break;
                        case 2:
                            _FP2ResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                            break;
                        case 3:
                            _FP3ResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                            break;
                    }
                }
            }
        }


        /**
        * Display une position dans le menu Free Practice BestResults, 
        * 
        * @param int pPos La position 
        * @param Color pColor La couleur de l'equipe du contenu concerner 
        * @param string pRiderName Le nom du rider concerner
        * @param string pTeamName Le nom de l'equipe du contenu concerner
        * @param float pTime Le temps en seconde par rapport au premier
        * @param float pGap Le temps en seconde par rapport au premier
        * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
        */
        public void displayFreePracticeBestResults(int pPos, Color pColor, string pRiderName, string pTeamName, float pTime, float pGap, int pRaceNumber, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet)
        {
            // Same reuse-or-clone scheme as displayFreePracticeResults, but with a single list,
            // template and scrollbar for the best-results screen.
            List<GameObject> freePracticeResults = _FPResultsMenuList;
            GameObject resultsModule = _FPResultsMenu;

            try
            {
                resultsModule = freePracticeResults[pPos - 1];
            }
            catch (ArgumentOutOfRangeException e)
            {

                // The clone goes under the template's parent, next to the other best-results rows.
                resultsModule = GameObject.Instantiate(resultsModule, resultsModule.transform.parent);
                resultsModule.SetActive(true);
                // Also spaced with _RiderPositionModuleSpacing, pPos - 1 rows below the template.
                resultsModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 1);
                freePracticeResults.Add(resultsModule);
            }

            TextMeshProUGUI position = resultsModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = resultsModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI rider = resultsModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = resultsModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI team = resultsModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI lapTime = resultsModule.transform.Find("Data").Find("LapTimeValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = resultsModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();

            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            gap.text = GlobalManager.formatSecondeToGapForma(pGap);
            team.text = pTeamName;
            lapTime.text = GlobalManager.formatSecondeToRaceTime(pTime);
            raceNumber.text = pRaceNumber.ToString();
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = resultsModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    // Same scroll formula: position 10 of 21 riders gives 1 - 10 / 20 = 0.5.
                    _FPResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                }
            }
        }


        /**
          * Display une position dans le menu Superpole1Preview, 
          * 
          * @param int pPos La position 
          * @param string pRiderName Le nom du rider concerner
          * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
          */
        public void displaySuperpole1Preview(int pPos, string pRiderName, int pRaceNumber, bool pIsRiderPlayer)
        {
            // Rows are reused or cloned with list index and offset both equal to pPos - 1, as in
            // the free practice screens.
            List<GameObject> superpole1PreviewsModuleList = _Superpole1PreviewModuleList;
            GameObject previewModule = _Superpole1PreviewModule;

            try
            {
                previewModule = superpole1PreviewsModuleList[pPos - 1];
            }
            catch (ArgumentOutOfRangeException e)
            {
                
                previewModule = GameObject.Instantiate(previewModule, previewModule.transform.parent);
                previewModule.SetActive(true);
                // Preview rows share the rider spacing: position 3 sits two rows below the
                // template.
                previewModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos-1);
                superpole1PreviewsModuleList.Add(previewModule);
            }

            // Preview rows keep RiderValue, RaceNumberValue and PlayerTeam directly under the row,
            // not under Data or Graphics.
            TextMeshProUGUI rider = previewModule.transform.Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = previewModule.transform.Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();
            

            rider.text = pRiderName;
            raceNumber.text = pRaceNumber.ToString();
            // As on the other screens, the highlight is only switched on here and never cleared.
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = previewModule.transform.Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
            }
        }


        /**
          * Display une position dans le menu Superpole2Preview, 
          * 
          * @param int pPos La position 
          * @param string pRiderName Le nom du rider concerner
          * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
          */
        public void displaySuperpole2Preview(int pPos, string pRiderName, int pRaceNumber, bool pIsRiderPlayer)
        {
            List<GameObject> superpole2PreviewsModuleList = _Superpole2PreviewModuleList;
            GameObject previewModule;

            // Positions below 11, including 0 or less, use the normal template at list index pPos
            // - 1, and only this branch writes text.
            if (pPos < 11)
            {
                previewModule = _Superpole2PreviewModule;

                try
                {
                    previewModule = superpole2PreviewsModuleList[pPos - 1];
                }
                catch (ArgumentOutOfRangeException e)
                {
                    
                    previewModule = GameObject.Instantiate(previewModule, previewModule.transform.parent);
                    previewModule.SetActive(true);
                    // Position 10 lands nine rows below the normal template.
                    previewModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos-1);
                    superpole2PreviewsModuleList.Add(previewModule);
                }

                TextMeshProUGUI rider = previewModule.transform.Find("RiderValue").GetComponent<TextMeshProUGUI>();
                TextMeshProUGUI raceNumber = previewModule.transform.Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();
                

                rider.text = pRiderName;
                raceNumber.text = pRaceNumber.ToString();
                if (pIsRiderPlayer)
                {
                    GameObject playerHighlight = previewModule.transform.Find("PlayerTeam").gameObject;
                    playerHighlight.SetActive(true);
                }
            }
            else if (pPos == 11)
            {
                // Position 11 takes the first-place template. It shares the list with the normal
                // rows, so index 10 exists only after positions 1 to 10 have been added. Positions
                // 11 and above get no rider name, race number or highlight from this method.
                previewModule = _FirstPlaceSuperpole2Module;

                try
                {
                    previewModule = superpole2PreviewsModuleList[pPos - 1];
                }
                catch (ArgumentOutOfRangeException e)
                {

                    previewModule = GameObject.Instantiate(previewModule, previewModule.transform.parent);
                    previewModule.SetActive(true);
                    // Offset pPos - 2 = 9 rows, measured from the first-place template rather than
                    // the normal one.
                    previewModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 2);
                    superpole2PreviewsModuleList.Add(previewModule);
                }
            }
            else
            {
                // Any position above 11 takes the second-place template at list index pPos - 1.
                previewModule = _SecondPlaceSuperpole2Module;

                try
                {
                    previewModule = superpole2PreviewsModuleList[pPos - 1];
                }
                catch (ArgumentOutOfRangeException e)
                {

                    previewModule = GameObject.Instantiate(previewModule, previewModule.transform.parent);
                    previewModule.SetActive(true);
                    // Offset pPos - 3: position 12 also lands 9 rows below its own template.
                    previewModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 3);
                    superpole2PreviewsModuleList.Add(previewModule);
                }
            }
        }


        /**
          * Display une position dans le menu Superpole1Results, 
          * 
          * @param int pPos La position 
          * @param Color pColor La couleur de l'equipe du contenu concerner 
          * @param string pRiderName Le nom du rider concerner
          * @param string pTeamName Le nom de l'equipe du contenu concerner
          * @param float pTime Le temps en seconde par rapport au premier
          * @param float pGap Le temps en seconde par rapport au premier
          * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
          */
        public void displaySuperpole1Results(int pPos, Color pColor, string pRiderName, string pTeamName, float pTime, float pGap, int pRaceNumber, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet)
        {
            List<GameObject> superpole1ResultsModuleList = _Superpole1ResultsModuleList;
            GameObject resultsModule;

            // Positions 1 and 2 have fixed rows. From position 3 on, list index and row offset are
            // both pPos - 3, so position 3 sits on the Rest template and position 6 sits three
            // rows below it.
            if (pPos > 2)
            {
                resultsModule = _Superpole1ResultsModuleRest;

                try
                {
                    resultsModule = superpole1ResultsModuleList[pPos - 3];
                }
                catch (ArgumentOutOfRangeException e)
                {

                    resultsModule = GameObject.Instantiate(resultsModule, resultsModule.transform.parent);
                    resultsModule.SetActive(true);
                    // The offset is counted from the Rest template, not from the fixed rows, so
                    // the layout of the first two rows comes from the scene.
                    resultsModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 3);
                    superpole1ResultsModuleList.Add(resultsModule);
                }
            }
            else
            {
                // Any position of 2 or less other than 1, including 0, falls to the second fixed
                // row.
                if (pPos == 1)
                {
                    resultsModule = _Superpole1ResultsModule1;
                }
                else
                {
                    resultsModule = _Superpole1ResultsModule2;
                }
                // Fixed rows are hidden in Awake and shown only here; they are written again on
                // each call instead of being cloned.
                resultsModule.SetActive(true);
            }

            // Fixed and cloned rows must share the same Data and Graphics child names, because one
            // set of lookups serves both.
            TextMeshProUGUI position = resultsModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = resultsModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI rider = resultsModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = resultsModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI team = resultsModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI lapTime = resultsModule.transform.Find("Data").Find("LapTimeValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = resultsModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();

            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            gap.text = GlobalManager.formatSecondeToGapForma(pGap);
            team.text = pTeamName;
            lapTime.text = GlobalManager.formatSecondeToRaceTime(pTime);
            raceNumber.text = pRaceNumber.ToString();
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = resultsModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    // The scroll uses the overall position, so the fixed rows count too: position
                    // 3 of 21 gives 1 - 3 / 20 = 0.85.
                    _Superpole1ResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                }
            }
        }


        /**
         * Display une position dans le menu Superpole2Results, 
         * 
         * @param int pPos La position 
         * @param Color pColor La couleur de l'equipe du contenu concerner 
         * @param string pRiderName Le nom du rider concerner
         * @param string pTeamName Le nom de l'equipe du contenu concerner
         * @param float pTime Le temps en seconde par rapport au premier
         * @param float pGap Le temps en seconde par rapport au premier
         * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
         */
        public void displaySuperpole2Results(int pPos, Color pColor, string pRiderName, string pTeamName, float pTime, float pGap, int pRaceNumber, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet)
        {
            List<GameObject> superpole2ResultsModuleList = _Superpole2ResultsModuleList;
            GameObject resultsModule;

            // Only position 1 has a fixed row. From position 2 on, index and offset are pPos - 2,
            // so position 2 sits on the Rest template and position 4 sits two rows below it.
            if (pPos > 1)
            {
                resultsModule = _Superpole2ResultsModuleRest;

                try
                {
                    resultsModule = superpole2ResultsModuleList[pPos - 2];
                }
                catch (ArgumentOutOfRangeException e)
                {

                    resultsModule = GameObject.Instantiate(resultsModule, resultsModule.transform.parent);
                    resultsModule.SetActive(true);
                    resultsModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 2);
                    superpole2ResultsModuleList.Add(resultsModule);
                }
            }
            else
            {
                // Position 1, or any smaller value, writes into the fixed winner row.
                resultsModule = _Superpole2ResultsModule1;
                resultsModule.SetActive(true);
            }


            TextMeshProUGUI position = resultsModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = resultsModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI rider = resultsModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = resultsModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI team = resultsModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI lapTime = resultsModule.transform.Find("Data").Find("LapTimeValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = resultsModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();

            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            gap.text = GlobalManager.formatSecondeToGapForma(pGap);
            team.text = pTeamName;
            lapTime.text = GlobalManager.formatSecondeToRaceTime(pTime);
            raceNumber.text = pRaceNumber.ToString();
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = resultsModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    _Superpole2ResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                }
            }
        }


        /**
         * Display une position dans le menu SuperpoleCombinedResults, 
         * 
         * @param int pPos La position 
         * @param Color pColor La couleur de l'equipe du contenu concerner 
         * @param string pRiderName Le nom du rider concerner
         * @param string pTeamName Le nom de l'equipe du contenu concerner
         * @param float pTime Le temps en seconde par rapport au premier
         * @param float pGap Le temps en seconde par rapport au premier
         * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
         */
        public void displaySuperpoleCombinedResults(int pPos, Color pColor, string pRiderName, string pTeamName, float pTime, float pGap, int pRaceNumber, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet)
        {
            // Same layout as the Superpole 2 results: one fixed row for position 1 and Rest clones
            // with index and offset pPos - 2.
            List<GameObject> superpoleCombinedResultsModuleList = _SuperpoleCombinedResultsModuleList;
            GameObject resultsModule;

            if (pPos > 1)
            {
                resultsModule = _SuperpoleCombinedResultsModuleRest;

                try
                {
                    resultsModule = superpoleCombinedResultsModuleList[pPos - 2];
                }
                catch (ArgumentOutOfRangeException e)
                {

                    resultsModule = GameObject.Instantiate(resultsModule, resultsModule.transform.parent);
                    resultsModule.SetActive(true);
                    // With a spacing of 25, position 7 is placed 125 units below the Rest
                    // template.
                    resultsModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 2);
                    superpoleCombinedResultsModuleList.Add(resultsModule);
                }
            }
            else
            {
                resultsModule = _SuperpoleCombinedResultsModule1;
                resultsModule.SetActive(true);
            }


            TextMeshProUGUI position = resultsModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = resultsModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI rider = resultsModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = resultsModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI team = resultsModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI lapTime = resultsModule.transform.Find("Data").Find("LapTimeValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = resultsModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();

            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            gap.text = GlobalManager.formatSecondeToGapForma(pGap);
            team.text = pTeamName;
            lapTime.text = GlobalManager.formatSecondeToRaceTime(pTime);
            raceNumber.text = pRaceNumber.ToString();
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = resultsModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    // Scrolls this screen only; the other screens keep their own scrollbar values.
                    _SuperpoleCombinedResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                }
            }
        }


        /**
         * Display une position dans le menu RaceResults, 
         * 
         * @param int pPos La position 
         * @param Color pColor La couleur de l'equipe du contenu concerner 
         * @param string pRiderName Le nom du rider concerner
         * @param string pTeamName Le nom de l'equipe du contenu concerner
         * @param float pTime Le temps en seconde par rapport au premier
         * @param float pGap Le temps en seconde par rapport au premier
         * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
         */
        public void displayRaceResults(int pPos, Color pColor, string pRiderName, string pTeamName, float pTime, float pGap, int pRaceNumber, int points, bool pHasCrashed, int pLapsNumber, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet, int currentTrackNumberOfLaps)
        {
            List<GameObject> raceResultsMenuList = _RaceResultsMenuList;
            GameObject resultsModule;

            // The winner gets the fixed row. Later positions reuse or clone Rest rows at index and
            // offset pPos - 2, as on the superpole screens.
            if (pPos > 1)
            {
                resultsModule = _RaceResultsModuleRest;

                try
                {
                    resultsModule = raceResultsMenuList[pPos - 2];
                }
                catch (ArgumentOutOfRangeException e)
                {

                    resultsModule = GameObject.Instantiate(resultsModule, resultsModule.transform.parent);
                    resultsModule.SetActive(true);
                    resultsModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 2);
                    raceResultsMenuList.Add(resultsModule);
                }
            }
            else
            {
                resultsModule = _RaceResultsModule1;
                resultsModule.SetActive(true);
            }


            // GapValue is looked up later and only for rows after the winner, because the winner
            // row has a RaceTimeValue cell in its place.
            TextMeshProUGUI position = resultsModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = resultsModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI rider = resultsModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI team = resultsModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI pointsText = resultsModule.transform.Find("Data").Find("PointsValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI raceNumber = resultsModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();

            // Only rows after the winner have a gap cell. The winner's row shows its total race
            // time in RaceTimeValue instead.
            if (pPos > 1)
            {
                TextMeshProUGUI gap = resultsModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
                // A crash or a time above 99980 shows DNF. This is checked before the lap count,
                // so a crashed rider never shows a lap count.
                if(pHasCrashed || pTime > 99980)
                {
                    gap.text = "DNF";
                }
                else if (pLapsNumber < currentTrackNumberOfLaps)
                {
                    // Riders with fewer laps than the track's total show that count, for example
                    // "18 Laps" for 18 of 20. Otherwise the formatted gap to the first rider is
                    // shown.
                    gap.text = pLapsNumber + " Laps";
                }
                else gap.text = GlobalManager.formatSecondeToGapForma(pGap);
            }
            else
            {
                TextMeshProUGUI racetime = resultsModule.transform.Find("Data").Find("RaceTimeValue").GetComponent<TextMeshProUGUI>();
                racetime.text = GlobalManager.formatSecondeToRaceTime(pTime);
            }

            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            team.text = pTeamName;
            raceNumber.text = pRaceNumber.ToString();
            // Zero points shows "-", while 25 shows "+25".
            pointsText.text = points == 0 ? "-" : "+"+points;
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = resultsModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    // Scroll value from the overall finishing position: 5th of 21 gives 0.75.
                    _RaceResultsScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                }
            }
        }


        /**
         * Display une position dans le menu RiderStandingsResults, 
         * 
         * @param int pPos La position 
         * @param Color pColor La couleur de l'equipe du contenu concerner 
         * @param string pRiderName Le nom du rider concerner
         * @param string pTeamName Le nom de l'equipe du contenu concerner
         * @param Sprite pRiderFlag Le drapeau du rider concerner
         * @param int pPointsGap 
         * @param int pRaceNumber
         * @param int points
         * @param bool pIsRiderPlayer Si le rider est celui du joueur ou non
         */
        public void displayRiderStanding(int pPos, Color pColor, string pRiderName, string pTeamName, Sprite pRiderFlag, int pPointsGap, int pRaceNumber, int points, int pRiderNumber, bool pIsRiderPlayer, bool scrollbarAlreadySet)
        {
            // Reuse-or-clone with list index and offset pPos - 1, using the rider spacing.
            List<GameObject> riderPositionModuleList = _RiderPositionModuleList;
            GameObject riderPositionModule = _RiderPositionModule;

            try
            {
                riderPositionModule = riderPositionModuleList[pPos - 1];
            }
            catch (ArgumentOutOfRangeException e)
            {

                riderPositionModule = GameObject.Instantiate(riderPositionModule, riderPositionModule.transform.parent);
                riderPositionModule.SetActive(true);
                riderPositionModule.transform.localPosition += _vectorDown * _RiderPositionModuleSpacing * (pPos - 1);
                riderPositionModuleList.Add(riderPositionModule);
            }


            TextMeshProUGUI position = riderPositionModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = riderPositionModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI team = riderPositionModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI rider = riderPositionModule.transform.Find("Data").Find("RiderValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = riderPositionModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI pointsText = riderPositionModule.transform.Find("Data").Find("PointsValue").GetComponent<TextMeshProUGUI>();
            // CountryValue is an Image whose sprite is replaced by the rider's flag.
            Image country = riderPositionModule.transform.Find("Data").Find("CountryValue").GetComponent<Image>();
            TextMeshProUGUI raceNumber = riderPositionModule.transform.Find("Data").Find("RaceNumberValue").GetComponent<TextMeshProUGUI>();


            position.text = pPos.ToString();
            teamColor.color = pColor;
            rider.text = pRiderName;
            team.text = pTeamName;
            pointsText.text = points.ToString();
            country.sprite = pRiderFlag;
            raceNumber.text = pRaceNumber.ToString();
            // A zero gap, as for the leader, shows "-"; a gap of 12 points shows "-12".
            if (pPointsGap == 0)
            {
                gap.text = "-";
            }
            else
            {
                gap.text = "-" + pPointsGap.ToString();
            }
            // Highlights set here can be cleared by ResetPlayerTeamHighLightInRiderStandings.
            if (pIsRiderPlayer)
            {
                GameObject playerHighlight = riderPositionModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    // Position 1 of 21 riders gives 1 - 1 / 20 = 0.95.
                    _RiderPositionScrollbar.value = 1 - ((float)pPos / ((float)pRiderNumber - 1));
                }
            }
        }


        /**
         * Détruit un module de Standings
         * 
         * @param int pPos La position 
         */
        public void DestroyModuleInRiderStandings(int pPos)
        {
            // Takes a zero-based list index, unlike the one-based positions of the display
            // methods: pPos 0 removes the row for position 1.
            List<GameObject> riderPositionModuleList = _RiderPositionModuleList;
            GameObject riderPositionModule = _RiderPositionModule;

            // An index outside the list throws before anything is removed, and the empty catch
            // turns that into a no-op.
            try
            {
                riderPositionModule = riderPositionModuleList[pPos];

                // Removing shifts later rows down one index in the list while their on-screen
                // places stay, so a later display call for a position reuses the row that sat
                // below it.
                riderPositionModuleList.RemoveAt(pPos);

                // Object.Destroy takes effect at the end of the frame; the list entry is already
                // gone by then.
                Destroy(riderPositionModule);
            }
            catch (ArgumentOutOfRangeException e)
            {

            }
        }



        /**
         * Détruit tous les modules de Standings ayant étés instantier
         */
        public void DestroyAllModulesInStandings()
        {
            // Destroys only clones. Templates are not in these lists and stay hidden, and the next
            // display calls clone fresh rows because the lists start empty.
            List<GameObject> modulesList = _RiderPositionModuleList;

            // Destroying inside the foreach is allowed because the list itself changes only
            // through Clear after the loop.
            foreach (GameObject module in modulesList)
            {
                Destroy(module);
            }

            modulesList.Clear();


            modulesList = _TeamPositionModuleList;

            foreach (GameObject module in modulesList)
            {
                Destroy(module);
            }

            modulesList.Clear();


            modulesList = _ManufacturerPositionModuleList;

            foreach (GameObject module in modulesList)
            {
                Destroy(module);
            }

            modulesList.Clear();
        }


        /**
         * Remet un module en générale.
         */
        public void ResetPlayerTeamHighLightInRiderStandings()
        {
            // Turns off the highlight on every rider standings clone only; rows on the other
            // screens are not touched.
            foreach (GameObject module in _RiderPositionModuleList)
            {
                GameObject playerHighlight = module.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(false);
            }
        }


        /**
         * Display une position dans le menu TeamStandingsResults, 
         * 
         * @param int pPos La position 
         * @param Color pColor La couleur de l'equipe du contenu concerner 
         * @param string pTeamName Le nom de l'equipe du contenu concerner
         * @param int pPointsGap 
         * @param int points
         * @param bool pIsTeamPlayer Si c'est l'equipe du joueur ou non
         */
        public void displayTeamsStanding(int pPos, Color pColor, string pTeamName, int pPointsGap, int points, int pTeamNumber, bool pIsTeamPlayer, bool scrollbarAlreadySet)
        {
            // Same reuse-or-clone scheme, spaced by _TeamPositionModuleSpacing. Team rows have no
            // rider, flag or race number cells.
            List<GameObject> teamPositionModuleList = _TeamPositionModuleList;
            GameObject teamPositionModule = _TeamPositionModule;

            try
            {
                teamPositionModule = teamPositionModuleList[pPos - 1];
            }
            catch (ArgumentOutOfRangeException e)
            {

                teamPositionModule = GameObject.Instantiate(teamPositionModule, teamPositionModule.transform.parent);
                teamPositionModule.SetActive(true);
                // With a team spacing of 25, position 3 sits 50 units below the template.
                teamPositionModule.transform.localPosition += _vectorDown * _TeamPositionModuleSpacing * (pPos-1);
                teamPositionModuleList.Add(teamPositionModule);
            }


            TextMeshProUGUI position = teamPositionModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            Image teamColor = teamPositionModule.transform.Find("Data").Find("TeamColorValue").GetComponent<Image>();
            TextMeshProUGUI team = teamPositionModule.transform.Find("Data").Find("TeamValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = teamPositionModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI pointsText = teamPositionModule.transform.Find("Data").Find("PointsValue").GetComponent<TextMeshProUGUI>();


            position.text = pPos.ToString();
            teamColor.color = pColor;
            team.text = pTeamName;
            pointsText.text = points.ToString();
            if (pPointsGap == 0)
            {
                gap.text = "-";
            }
            else
            {
                gap.text = "-" + pPointsGap.ToString();
            }
            if (pIsTeamPlayer)
            {
                GameObject playerHighlight = teamPositionModule.transform.Find("Graphics").Find("PlayerTeam").gameObject;
                playerHighlight.SetActive(true);
                if (!scrollbarAlreadySet)
                {
                    // Uses the team count instead of the rider count: 3rd of 11 teams gives 1 - 3
                    // / 10 = 0.7.
                    _TeamPositionScrollbar.value = 1 - ((float)pPos / ((float)pTeamNumber - 1));
                }
            }
        }


        /**
         * Display une position dans le menu ManufacturerStandingsResults, 
         * 
         * @param int pPos La position 
         * @param string pManufacturerName Le nom du manufacturier concerner
         * @param int pPointsGap 
         * @param int points
         */
        public void displayManufacturersStanding(int pPos, string pManufacturerName, int pPointsGap, int points)
        {
            // Reuse-or-clone with its own spacing. Manufacturer rows are never highlighted and
            // this screen has no scrollbar to move.
            List<GameObject> ManufacutrerPositionModuleList = _ManufacturerPositionModuleList;
            GameObject ManufacutrerPositionModule = _ManufacturerPositionModule;

            try
            {
                ManufacutrerPositionModule = ManufacutrerPositionModuleList[pPos - 1];
            }
            catch (ArgumentOutOfRangeException e)
            {

                ManufacutrerPositionModule = GameObject.Instantiate(ManufacutrerPositionModule, ManufacutrerPositionModule.transform.parent);
                ManufacutrerPositionModule.SetActive(true);
                // With a spacing of 25, position 2 sits one row, 25 units, below the template.
                ManufacutrerPositionModule.transform.localPosition += _vectorDown * _ManufacturerPositionModuleSpacing * (pPos-1);
                ManufacutrerPositionModuleList.Add(ManufacutrerPositionModule);
            }

            TextMeshProUGUI position = ManufacutrerPositionModule.transform.Find("Data").Find("PositionValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI pointsText = ManufacutrerPositionModule.transform.Find("Data").Find("PointsValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI manufacturer = ManufacutrerPositionModule.transform.Find("Data").Find("ManufacturerValue").GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI gap = ManufacutrerPositionModule.transform.Find("Data").Find("GapValue").GetComponent<TextMeshProUGUI>();


            position.text = pPos.ToString();
            pointsText.text = points.ToString();
            manufacturer.text = pManufacturerName;
            // The same gap rule as the other standings: 0 shows "-" and 8 shows "-8".
            if (pPointsGap == 0)
            {
                gap.text = "-";
            }
            else
            {
                gap.text = "-" + pPointsGap.ToString();
            }
        }


        /**
         * Reset les Lap Times du Menu de Free Practice 
         */
        public void resetRider1FPLapTimesText()
        {
            // Writes "-" into the three free practice lap fields of rider 1; the name and
            // qualifying lap fields are left as they are.
            _playerRider1Lap1.text = "-";
            _playerRider1Lap2.text = "-";
            _playerRider1Lap3.text = "-";
        }


        /**
         * Reset les Lap Times du Menu de Free Practice 
         */
        public void resetRider2FPLapTimesText()
        {
            // Same reset for rider 2; the two riders are reset separately, so either can be
            // cleared on its own.
            _playerRider2Lap1.text = "-";
            _playerRider2Lap2.text = "-";
            _playerRider2Lap3.text = "-";
        }
    }
}
