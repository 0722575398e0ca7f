/*
 * Builds and animates the live standings list and positions the numbered markers that float over
 * each bike. Awake records the template row's position, and Start records which child index holds
 * each part of that row. The first Update creates one PositionModuleController per bike, reusing
 * the template for the leader and cloning it, along with a position label, for each of the rest.
 * Every Update then lets each module animate and reassigns places from the order of
 * BikesManager.motosWithoutCrashedRiders. Crash, pit, DNF and gap calls are routed to the module
 * whose moto matches.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers
{
    [Serializable]
    public class StandingsController
    {
        [SerializeField, Tooltip("module d'un rider dans les standings")]
        private GameObject _riderPositionModule = null;
        [SerializeField, Tooltip("Espace entre les Rider Position Modules")]
        private float _riderPositionModulesSpacing = 43.0f;
        [SerializeField, Space(10), Tooltip("Text de la position du standing")]
        private TextMeshProUGUI _positionTxt = null;
        [SerializeField, Tooltip("Background de la position du standing")]
        private Image _positionBkg = null;
        [SerializeField, Tooltip("Image de la couleur de l'équipe")]
        private Image _teamColorImg = null;
        [SerializeField, Tooltip("Texte du nom du pilote")]
        private TextMeshProUGUI _riderNameTxt = null;
        [SerializeField, Tooltip("Background du nom du pilote")]
        private Image _riderNameBkg = null;
        [SerializeField, Tooltip("Texte du gap")]
        private TextMeshProUGUI _gapTxt = null;



        [SerializeField, Header("Mouvement"), Tooltip("FadeIn and FadeOut factor")]
        private AnimationCurve _fadeMovementFactor = null;
        [SerializeField, Tooltip("Temps de l'animation en seconde")]
        private float _animationTime = 1.0f;

        [SerializeField, Header("Sprites"), Tooltip("Pole Position Sprite")]
        private Sprite _polePositionSprite = null;
        [SerializeField, Tooltip("Grey Sprite")]
        private Sprite _greySprite = null;
        [SerializeField, Tooltip("Grey Dark Sprite")]
        private Sprite _greyDarkSprite = null;
        [SerializeField, Tooltip("User Highlight Sprite")]
        private Sprite _userHighlightSprite = null;

        /// <summary>
        /// One module per bike, in the starting order of BikesManager.motos; it stays null until
        /// the first Update, so calls that look up modules depend on that Update having run.
        /// </summary>
        private PositionModuleController[] _riderPositionModules = null;

        private Vector3 _firstModuleLocalPosition = default;
        private Vector3 _vectorDown = Vector3.down;
        private Vector3 _vectorUp = Vector3.up;
        /// <summary>
        /// Positions of the template row's children in sibling order, found once in Start and
        /// exposed through the accessors; cloned rows keep the same child order, and an index stays
        /// 0 if its part is not a direct child.
        /// </summary>
        private int _teamColorImgIndex = default;
        private int _riderNameTxtIndex = default;
        private int _gapTxtIndex = default;
        private int _riderNameBkgIndex = default;
        private bool firstUpdate = true;

        /// <summary>
        /// A position number is appended, so place 3 loads Textures/Positions/TEX_Pos3 from a
        /// Resources folder.
        /// </summary>
        private const string POSITION_TEXTURE_PATH_PREFIX = "Textures/Positions/TEX_Pos";

        #region Accessors
        public float riderPositionModulesSpacing { get { return _riderPositionModulesSpacing; } }
        public int teamColorImgIndex { get { return _teamColorImgIndex; } }
        public int riderNameTxtIndex { get { return _riderNameTxtIndex; } }
        public int riderNameBkgIndex { get { return _riderNameBkgIndex; } }
        public int gapTxtIndex { get { return _gapTxtIndex; } }
        public Vector3 firstModuleLocalPosition { get { return _firstModuleLocalPosition; } }
        public AnimationCurve fadeMovementFactor { get { return _fadeMovementFactor; } }
        public float animationTime { get { return _animationTime; } }

        public Sprite PolePositionSprite { get { return _polePositionSprite; } }
        public Sprite GreyDarkSprite { get { return _greyDarkSprite; } }
        public Sprite UserHighlightSprite { get { return _userHighlightSprite; } }
        #endregion

        #region Start
        /// <summary>
        /// Reads the template row's position before any module moves it; it is exposed as
        /// firstModuleLocalPosition to anchor later row placement.
        /// </summary>
        public void Awake(UIManager pUIManager)
        {
            _firstModuleLocalPosition = _riderPositionModule.transform.localPosition;
        }

        public void Start()
        {
            setChildrensIndex();
        }
        #endregion

        #region Standing Update
        public void Update()
        {
            // Modules are built once, on the first Update call rather than in Start.
            if (firstUpdate) 
            {
                setRiderPositionModules();
                firstUpdate = false; 
            }
            updateAllRiderPositionModules();
            setRidersPosition();
        }
        #endregion

        //PUBLIC METHODS
        #region Standings Modules Methods
        public void setRiderPositionModules()
        {
            // The array order sets the starting places, with entry i taking place i + 1; the loop
            // runs over a copy of the array's entries.
            _riderPositionModules = new PositionModuleController[BikesManager.motos.Length];
            var motosClone = (PackageBehaviour[])BikesManager.motos.Clone();

            for (int i = 0; i < motosClone.Length; i++)
            {
                var moto = motosClone[i];
                // The marker's offset is reset before it is raised, so rebuilding does not stack
                // offsets.
                moto.pellet.transform.localPosition = Vector3.zero;
                // Place 1 reuses the template row and its existing position label instead of
                // cloning them.
                if (i == default)
                {
                    _riderPositionModules[i] = new PositionModuleController(this, _riderPositionModule, moto, i);
                    _positionTxt.text = 1.ToString();
                    moto.pelletPositionQuadMeshRenderer.material.mainTexture = Resources.Load<Texture>(POSITION_TEXTURE_PATH_PREFIX + 1);

                    if (moto.isPlayerPackage)
                    {
                        if (!PlayerManager.checkIfPlayerRider2Exist())
                        {
                            // Markers are raised in steps of 0.3: with 20 bikes, a player marker
                            // sits (20 + 2) * 0.3 = 6.6 up, or 7.5 when a second player rider
                            // exists, which is above every AI marker.
                            moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 2) * 0.3f);
                        }
                        else
                        {
                            moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 5) * 0.3f);
                        }

                        moto.pellet.transform.localScale = Vector3.one * RaceCameraBehaviour.PlayersPelletLocalScale;
                    }
                    else
                    {
                        // AI markers drop with place: with 20 bikes, the leader sits (20 - 1) *
                        // 0.3 = 5.7 up and the last bike sits at 0.
                        moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length - (i + 1)) * 0.3f);
                        moto.pellet.transform.localScale = Vector3.one * RaceCameraBehaviour.FirstRiderAIPelletLocalScale;
                    }
                }
                else
                {
                    // Every other place gets a cloned row plus its own position label and
                    // background, each placed under the same parent as its template.
                    var newModule = UnityEngine.Object.Instantiate(_riderPositionModule, _riderPositionModule.gameObject.transform.parent);
                    var newPosBkg = UnityEngine.Object.Instantiate(_positionBkg, _positionBkg.gameObject.transform.parent);
                    var newPosTxt = UnityEngine.Object.Instantiate(_positionTxt, _positionTxt.gameObject.transform.parent);
                    setPositionTxtLocalPos(newPosTxt, newPosBkg, i + 1);

                    _riderPositionModules[i] = new PositionModuleController(this, newModule, moto,  i);

                    if (moto.isPlayerPackage)
                    {
                        moto.pelletPositionQuadMeshRenderer.material.mainTexture = Resources.Load<Texture>(POSITION_TEXTURE_PATH_PREFIX + (i + 1));
                        moto.pellet.transform.localScale = Vector3.one * RaceCameraBehaviour.PlayersPelletLocalScale;

                        if (!PlayerManager.checkIfPlayerRider2Exist())
                        {
                            moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 2) * 0.3f);
                        }
                        else
                        {
                            // With two player riders, the one ahead of its teammate gets the
                            // higher step. For example, rider 1 in place 3 and rider 2 in place 7
                            // gives rider 1 the +5 step and rider 2 the +2 step, so the two
                            // markers sit at different heights.
                            if (TaldeNix.GALMELIA.Behaviours.GlobalManagers.GameGmanager.globalTeamsController.GetRiderDataByName(moto.myRider.getName()).Information.IsRider1)
                            {
                                if (i + 1 < BikesManager.getUserRider2Position())
                                {
                                    moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 5) * 0.3f);
                                }
                                else
                                {
                                    moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 2) * 0.3f);
                                }
                            }
                            else
                            {
                                if (i + 1 < BikesManager.getUserRider1Position())
                                {
                                    moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 5) * 0.3f);
                                }
                                else
                                {
                                    moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length + 2) * 0.3f);
                                }
                            }
                        }
                    }
                    else
                    {
                        moto.pellet.transform.localPosition += (_vectorUp * (BikesManager.motos.Length - (i + 1)) * 0.3f);
                        moto.pellet.transform.localScale = Vector3.one * RaceCameraBehaviour.RidersAIPelletLocalScale;
                        // The other AI markers get the place-1 texture, but their renderer is
                        // turned off, so at setup only the leader and player markers show a
                        // number.
                        moto.pelletPositionQuadMeshRenderer.material.mainTexture = Resources.Load<Texture>(POSITION_TEXTURE_PATH_PREFIX + 1); 
                        moto.pelletPositionQuadMeshRenderer.enabled = false;
                    }
                }
            }
        }
        #endregion

        //PRIVATE METHODS
        #region Standings Modules Positions
        private void setChildrensIndex()
        {
            int i = 0;

            // Compares each direct child of the template with the referenced parts; children that
            // match none still advance the counter, so the indices follow sibling order.
            foreach (Transform child in _riderPositionModule.transform)
            {
                var childGameObject = child.gameObject;
                if (childGameObject == _riderNameTxt.gameObject)
                {
                    _riderNameTxtIndex = i;
                }
                else if (childGameObject == _teamColorImg.gameObject)
                {
                    _teamColorImgIndex = i;
                }
                else if (childGameObject == _gapTxt.gameObject)
                {
                    _gapTxtIndex = i;
                }
                else if (childGameObject == _riderNameBkg.gameObject)
                {
                    _riderNameBkgIndex = i;
                }

                i++;
            }
        }

        private void setPositionTxtLocalPos(TextMeshProUGUI pPositionTxt, Image pPositionBkg, int pPos)
        {
            pPositionTxt.text = pPos.ToString();
            pPositionTxt.color = Color.white;
            pPositionBkg.sprite = _greySprite;

            // Labels are fixed slots stacked downward: with a spacing of 43, place 3 sits (3 - 1)
            // * 43 = 86 units below the first label.
            pPositionTxt.gameObject.transform.localPosition = _positionTxt.transform.localPosition + _vectorDown * (pPos - 1) * riderPositionModulesSpacing;
            pPositionBkg.gameObject.transform.localPosition = _positionBkg.transform.localPosition + _vectorDown * (pPos - 1) * riderPositionModulesSpacing;
        }

        private void setRidersPosition()
        {
            // The order of this array is taken as the current race order, with entry i at place i
            // + 1.
            var motosClone = (PackageBehaviour[])BikesManager.motosWithoutCrashedRiders.Clone();

            for (int i = 0; i < motosClone.Length; i++)
            {
                if (!motosClone[i].inCrash && !motosClone[i].EngineDead)
                {
                    findPositionModuleControllerByMoto(motosClone[i]).UpdateModulePosition(i + 1);
                }
                else
                {
                    // A crashed or dead-engine bike is sent to the last place of the current list
                    // and removed from the array. The loop then stops, so bikes after it are
                    // placed on the next Update and at most one removal happens per call.
                    findPositionModuleControllerByMoto(motosClone[i]).UpdateModulePosition(motosClone.Length);
                    BikesManager.removeMotoFromArray(motosClone[i]);
                    return;
                }
            }
        }

        private void updateAllRiderPositionModules()
        {
            foreach (var positionModule in _riderPositionModules)
            {
                positionModule.Update();
            }
        }
        #endregion

        #region Standings Modules Update
        /// <summary>
        /// A linear search by reference; it returns null for a moto that was not registered when
        /// the modules were built, and the callers below use the result directly.
        /// </summary>
        private PositionModuleController findPositionModuleControllerByMoto(PackageBehaviour pMoto)
        {
            foreach (var positionModule in _riderPositionModules)
            {
                if (pMoto == positionModule.moto)
                {
                    return positionModule;
                }
            }

            return null;
        }

        public void setCrashed(PackageBehaviour pMoto)
        {
            findPositionModuleControllerByMoto(pMoto).setCrashed();
        }

        public void setDNF(PackageBehaviour pMoto)
        {
            findPositionModuleControllerByMoto(pMoto).setDNF();
        }

        public void setPit(PackageBehaviour pMoto, bool useRedColor)
        {
            // Both branches pass the flag through unchanged to setInPit.
            if (useRedColor)
            {
                findPositionModuleControllerByMoto(pMoto).setInPit(true);
            }
            else
            {
                findPositionModuleControllerByMoto(pMoto).setInPit(false);
            }
        }

        public void setGap(PackageBehaviour pMoto)
        {
            findPositionModuleControllerByMoto(pMoto).setGap();
        }

        public void resetGapTxtColor(PackageBehaviour pMoto)
        {
            findPositionModuleControllerByMoto(pMoto).resetGapTxtColor();
        }

        /// <summary>
        /// Refreshes every module, including those of crashed or retired bikes.
        /// </summary>
        public void UpdateAllGaps()
        {
            foreach (var positionModule in _riderPositionModules)
            {
                positionModule.setGap();
            }
        }
        #endregion
    }
}
