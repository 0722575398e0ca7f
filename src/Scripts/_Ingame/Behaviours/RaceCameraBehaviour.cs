using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using DigitalRubyShared;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours
{
    /// <summary>
    /// Follows the selected player's bike, orbits it with pan, zooms with pinch, and switches to a
    /// fixed top-down view on double tap. The uniform localScale serves as the camera distance.
    /// Pellet settings are read statically through the active instance.
    /// </summary>
    public class RaceCameraBehaviour : MonoBehaviour
    {

        // GESTION DES PELLETS

        public static float PlayersPelletLocalScale { get { return getActive()._playersPelletLocalScale; } }
        /// <summary>
        /// These getters go through getActive(), which returns null when no registered camera is
        /// active and enabled, so they throw in that case.
        /// </summary>
        public static float RidersAIPelletLocalScale { get { return getActive()._ridersAIPelletLocalScale; } }
        public static float FirstRiderAIPelletLocalScale { get { return getActive()._firstRiderAIPelletLocalScale; } }
        public static float PelletUpValueOnY { get { return getActive()._pelletUpValueOnY; } }
        
        [Header("Start angle")]
        [SerializeField]
        [Tooltip("Angle latéral par raport au derière de la moto au départ")]
        private float _startLateralAngle;

        [SerializeField]
        [Tooltip("Angle vertical par raport au sol au départ")]
        private float _startVerticalAngle = 45;

        [SerializeField]
        [Tooltip("Distance de la caméra au départ")]
        private float _startDistance = 20;

        [Header("Max, min vertical angle")]
        [Space(10)]
        [SerializeField]
        [Tooltip("Angle vertical minimum")]
        private float _minAngle = 10;

        [SerializeField]
        [Tooltip("Angle vertical maximum")]
        private float _maxAngle = 80;

        [Header("Max, min zoom")]
        [Space(10)]
        [SerializeField]
        [Tooltip("distance minimum de la caméra par rapport à la moto")]
        private float _minDistance = 5;

        [SerializeField]
        [Tooltip("distance maximum de la caméra par rapport à la moto")]
        private float _maxDistance = 50;

        [Header("Camera Bump")]
        [Space(10)]
        [SerializeField]
        [Tooltip("distance minimum de la caméra avant de forcer la réalisation du bump down")]
        private float _bumpMinDistance = 5;

        [SerializeField]
        [Tooltip("distance maximum de la caméra avant de forcer la réalisation du bump up")]
        private float _bumpMaxDistance = 20;

        [SerializeField]
        [Tooltip("Temps de réalisation du bump de la camera")]
        private float _bumpTime = 2;

        [Header("Speed multiplicator")]
        [Space(10)]
        [SerializeField]
        [Tooltip("distance minimum de la caméra par rapport à la moto")]
        private float _rotationSpeedMultiplicator = 0.1f;

        [SerializeField]
        [Tooltip("distance maximum de la caméra par rapport à la moto")]
        private float _zoomSpeedMultiplicator = 0.5f;

        [Header("Pellets features")]
        [Space(10)]
        [SerializeField]
        [Tooltip("Scale pour les pellets du joueur")]
        private float _playersPelletLocalScale = 3.75f;

        [SerializeField]
        [Tooltip("Scale pour les pellets des riders AI qui ne sont pas en première position")]
        private float _ridersAIPelletLocalScale = 1f;

        [SerializeField]
        [Tooltip("Scale pour la pellet du rider AI qui est en première position")]
        private float _firstRiderAIPelletLocalScale = 2.5f;
        
        [SerializeField]
        [Tooltip("Temps de navigation de la caméra entre les deux vues")]
        private float _cameraCruisingTime = 1.5f;

        [Header("Top Down Camera")]
        [Space(10)]
        [SerializeField]
        [Tooltip("Son du dezoom de la camera")]
        private AudioSource _cameraDezoomSound;
        /// <summary>
        /// Only zeroes the volume; the double tap still plays the source.
        /// </summary>
        public static void MuteCameraDezoomSound()
        {
            getActive()._cameraDezoomSound.volume = 0;
        }

        [SerializeField]
        [Tooltip("Valeur de montée sur l'axe Y de chaque pellet les unes par rapport aux autres en vue top Down")]
        private float _pelletUpValueOnY = .6f;

        [SerializeField]
        [Tooltip("Courbe influant sur la vitesse de navigation de la camera, doit obligatoirement être comprise entre 0 et 1 en ordonnée et en abscisse,plus les valeurs en y sont rapprochées, plus la caméra se déplacera lentement, plus elles seront éloignées, plus elle se déplacera vite")]
        private AnimationCurve _cameraCruisingCurve;


        [Header("Transition Image features")]
        [Space(10)]
        [SerializeField]
        private Image _transitionImage;

        [SerializeField]
        private float _fadeIn = 0.2f;

        [SerializeField]
        private float _fadeOut = 0.2f;
        

        //Gestures
        FingersScript _fingersScript;
        private PanGestureRecognizer _panGesture;
        private ScaleGestureRecognizer _scaleGesture;
        private TapGestureRecognizer _doubleTapGesture;

        //getters et setters
        float _currentVerticalAngle = 0;

        //utiles pendant la deceleration angulaire de la caméra una fois l'utilisateur a arreté de toucher l'écran
        float _DSpeed = 0.95f;

        bool _canCheckScale = true;

        //Utile pendant les drag pour connaitre les mouvements finger par finger
        Vector2 lastFingerPosition;

        //utilisé pour enregistrer les dernieres position d'une drag
        Vector3?[] PanGestureLastsPosition;

        //Utilisé de toute manière, stocké pour des raisons de perf afin de ne pas avoir à refaire les opérations nécessaires à la création d'un vector3
        Vector3 _vectorUp;
        Vector3 _vectorRight;
        Vector3 _vectorZero;

        //Top Down View
        Quaternion _lastRotationBeforeTopDownView;
        bool _topDownView;
        //stock la localScale minimum (le plus haut possible) en angle = 40°
        Vector3 _minLocalScale;
        Vector3 _lastLocalScaleBeforeTopDownView;

        /// <summary>
        /// Every camera adds itself here in Awake and removes itself in OnDestroy. The static
        /// accessors use the first one that is active and enabled.
        /// </summary>
        static List<RaceCameraBehaviour> _raceCamera = new List<RaceCameraBehaviour>();

        public static bool TopDownView { get { return getActive()._topDownView; } }

        private void Awake()
        {
            _raceCamera.Add(this);
        }

        // Use this for initialization
        void Start()
        {
            _vectorUp = Vector3.up;
            _vectorRight = Vector3.right;
            _vectorZero = Vector3.zero;

            //Gestion de la caméra via le lancement d'un fingersScriptPro
            FingersScript.CreateSingletonFromPrefabIfNeeded(gameObject);

            _fingersScript = FingersScript.Instance;

            // Each Create method registers its gesture. All three are removed right after so the
            // intro animation can't be disturbed; ActivateAllGestures adds them back.
            CreateDoubleTapGesture();
            CreateScaleGesture();
            CreatePanGesture();

            //On désactive pour éviter de bouger la caméra pendant l'animation de début
            FingersScript.Instance.RemoveGesture(_doubleTapGesture);
            FingersScript.Instance.RemoveGesture(_scaleGesture);
            FingersScript.Instance.RemoveGesture(_panGesture);

        }

        // Update is called once per frame
        void LateUpdate()
        {
            //check la distance
            if(!_topDownView && RaceManager.CameraStartingAnimationFinished)
            {
                // _canCheckScale is also false while a pinch or a bump runs, so a new bump isn't
                // started every frame.
                if(_canCheckScale && RaceManager.raceStarted ) //Attend la fin de l'animation de la toute premère frame de la course, sinon il y aura un bug d'affichage pour le premier joueur
                    checkScale();

                //set la position objet
                setPosition();

                //décélération de la vitesse angulaire
                angularVelocityDeceleration();
            }
        }

        public static RaceCameraBehaviour getActive()
        {
            foreach(RaceCameraBehaviour o in _raceCamera)
            {
                if (o.isActiveAndEnabled)
                    return o;
            }
            return null;
        }

        bool firstFrame = true;

        /// <summary>
        /// Not called in top-down view, so the cruise and the top-down pose aren't overwritten.
        /// Only position tracks the bike; rotation and scale stay under the user's control.
        /// </summary>
        void setPosition()
        {   
            //obtenir la position de la moto du joueur
            PackageBehaviour playerMoto = PlayerManager.getSelectedPlayerMoto();

            //We allways need the follow the position of the player
            transform.position = playerMoto.transform.position;

            /***** premiere frame *****/

            if (firstFrame)
            {
                // The first call sets the start pose. _minLocalScale keeps the start distance and
                // is the scale the camera takes when cruising to the top-down view.
                firstFrame = false;
                //on set la rotation initiale
                transform.rotation = playerMoto.transform.rotation;

                //on incline la caméra légérement initialement pour l'animation
                transform.Rotate(_vectorRight, _startVerticalAngle);
                transform.RotateAround(transform.position, _vectorUp, _startLateralAngle);

                //on set la distance initiale
                _minLocalScale = new Vector3(_startDistance, _startDistance, _startDistance);
                transform.localScale = _minLocalScale;

                //set current angles
                _currentVerticalAngle = _startVerticalAngle;
            }
        }

        /// <summary>
        /// Eases an out-of-range distance back: below _minDistance up to it, above _maxDistance
        /// down to it. performBump clears _canCheckScale, so only one bump runs at a time.
        /// </summary>
        void checkScale()
        {
            if (transform.localScale.x < _minDistance)
            {
                StartCoroutine(performBump(false));
                
            }
            else if (transform.localScale.x > _maxDistance)
            {
                StartCoroutine(performBump(true));
            }

        }

        void angularVelocityDeceleration()
        {
            // Applied once per LateUpdate, so a fling's spin halves in about 14 frames (0.95^14 ≈
            // 0.49).
            GetComponent<Rigidbody>().angularVelocity *= _DSpeed;
        }

        //first pour le pan obtained in panget param collection
        private GestureTouch FirstTouch(ICollection<GestureTouch> touches)
        {
            foreach (GestureTouch t in touches) { return t; }
            // An empty collection yields a new default touch.
            return new GestureTouch();
        }

        //Pan gesture permet de gérer les mouvements de caméra

        private void PanGestureCallback(GestureRecognizer gesture, ICollection<GestureTouch> touches)
        {
            //si on scale
            if (_scaleGesture.State == GestureRecognizerState.Executing) return;

            GestureTouch t = FirstTouch(touches);
            if (gesture.State == GestureRecognizerState.Began)
            {
                BeginDrag(t.X, t.Y);
            }
            else if (gesture.State == GestureRecognizerState.Executing)
            {
                DragTo(t.X, t.Y);
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                EndDrag(t.X, t.Y);
            }
        }

        private void CreatePanGesture()
        {
            _panGesture = new PanGestureRecognizer();
            _panGesture.MinimumNumberOfTouchesToTrack = 1;
            _panGesture.Updated += PanGestureCallback;
            FingersScript.Instance.AddGesture(_panGesture);
        }

        //ici on record les valeurs premières de la drag pour la déceleration
        private void BeginDrag(float screenX, float screenY)
        {
            // Keeps the last 5 touch samples, newest at index 0, with x and y in screen pixels and
            // z the time in milliseconds. EndDrag reads this array, so BeginDrag has to have run
            // first.
            PanGestureLastsPosition = new Vector3?[5];
            PanGestureLastsPosition[0] = new Vector3(screenX, screenY, Time.realtimeSinceStartup * 1000f); //permet de calculer la vitesse avec horaire milliseconds
            lastFingerPosition = new Vector2(screenX, screenY);
        }

        private void DragTo(float screenX, float screenY)
        {
            //On met les dernières positions à jour pour le calcul de la décélération

            Vector3?[] newValue = new Vector3?[PanGestureLastsPosition.Length];

            // Shifts every sample one slot older and drops the oldest.
            System.Array.Copy(PanGestureLastsPosition, 0, newValue, 1, PanGestureLastsPosition.Length - 1);

            PanGestureLastsPosition = newValue;

            PanGestureLastsPosition[0] = new Vector3(screenX, screenY, Time.realtimeSinceStartup * 1000f);

            //ici on peut avoir l'information sur la drag de l'utilisateur et mettre à jour la rotation de la caméra


            //Position X
            float moveX = screenX - lastFingerPosition.x;

            //Multiplicator
            moveX *= _rotationSpeedMultiplicator;

            //On rotate la caméra autour du joueur

            transform.RotateAround(transform.position, _vectorUp, (moveX));

            //Position Y
            float moveY = (lastFingerPosition.y - screenY);

            //Multiplicator
            moveY *= _rotationSpeedMultiplicator;

            //On rotate la camera autour de l'axe des X en vertical

            //On check les min max angles
            if (moveY + _currentVerticalAngle < _minAngle)
            {
                // Keeps _currentVerticalAngle within [_minAngle, _maxAngle]. At 75 with a 10
                // degree move and a max of 80, only 5 degrees are applied.
                moveY = _minAngle - _currentVerticalAngle;
            }
            else if (moveY + _currentVerticalAngle > _maxAngle)
            {
                moveY = _maxAngle - _currentVerticalAngle;
            }

            _currentVerticalAngle += moveY;

            transform.Rotate(_vectorRight, moveY);

            //on sauvegarde les positions start
            lastFingerPosition = new Vector2(screenX, screenY);
        }

        private void EndDrag(float screenX, float screenY)
        {
            //On calcul la deceleration angulaire en fonction des dernières valeurs d'angle et de temps de la finger drag

            Vector3 last = new Vector3(); //derniere position du finger
            // Index 0 is the newest sample; the loop leaves last at the oldest recorded one. Fling
            // speed is the horizontal travel between them over the time since the oldest. Example:
            // 200 px with the oldest 0.25 s ago gives 800 px/s, times 0.01 is 8, times 0.1 is 0.8
            // rad/s around world up.
            Vector3 first = PanGestureLastsPosition[0].Value;

            foreach (Vector3? v in PanGestureLastsPosition)
            {
                if (!v.HasValue)
                    break;

                last = v.Value;
            }

            //utilisé pour la vitesse
            float elapsedSeconds = ((Time.realtimeSinceStartup * 1000f - last.z) / 1000);
            //utilisé pour l'angle
            float moveX = first.x - last.x;

            //vitesse
            float speed = ((moveX / elapsedSeconds) * 0.01f);

            //Add velocity!
            GetComponent<Rigidbody>().angularVelocity = _vectorUp * speed * _rotationSpeedMultiplicator;
        }

        //Enregistre et applique le zoom de l'utilisateur
        void ScaleGestureCallback(GestureRecognizer gesture, ICollection<GestureTouch> touches)
        {

            // A ScaleMultiplier above 1 shrinks the distance. With zoom speed 0.5, 1.1 gives a
            // factor of 0.95 and 0.9 gives 1.05. The result is clamped to [_bumpMinDistance,
            // _bumpMaxDistance].
            if (gesture.State == GestureRecognizerState.Executing) //execute tant qu'il y a des changements de valeurs
            {

                //Si on est a scale il faut temp arréter checkscale qui risquerait de faire des modifs ridicules et casser l'interaction
                _canCheckScale = false;

                //LocalScaleMultiplicator
                //_scaleGesture.ScaleMultiplier est un multiplicator
                float _localScaleMultiplicator = (((_scaleGesture.ScaleMultiplier - 1) * -1) * _zoomSpeedMultiplicator) + 1;

                //Si on dépasse la distance minimum
                if (transform.localScale.x * _localScaleMultiplicator < _bumpMinDistance)
                {
                    transform.localScale = new Vector3(_bumpMinDistance, _bumpMinDistance, _bumpMinDistance);

                }
                //si on dépasse la distance maximum
                else if (transform.localScale.x * _localScaleMultiplicator > _bumpMaxDistance)
                {
                    transform.localScale = new Vector3(_bumpMaxDistance, _bumpMaxDistance, _bumpMaxDistance);
                }
                else //si tout va bien on procède au zoom "normal"
                {
                    transform.localScale *= _localScaleMultiplicator;
                }
            }
            else if (gesture.State == GestureRecognizerState.Ended)
            {
                // The distance check resumes only once the pinch ends.
                _canCheckScale = true;
            }
        }


        private void CreateScaleGesture()
        {

            _scaleGesture = new ScaleGestureRecognizer();
            _scaleGesture.Updated += ScaleGestureCallback;
            FingersScript.Instance.AddGesture(_scaleGesture);
        }

        /// <summary>
        /// Eases the distance back into range. All gestures are removed for the duration and come
        /// back at the end, together with the distance check.
        /// </summary>
        IEnumerator performBump(bool bumpUp)
        {
            //Réalisé quand check permet la distance minimum ou distance maximum

            _canCheckScale = false;

            FingersScript.Instance.RemoveGesture(_panGesture);
            FingersScript.Instance.RemoveGesture(_scaleGesture);
            FingersScript.Instance.RemoveGesture(_doubleTapGesture);

            float _timer = 0;

            //distance actuelle de la caméra
            Vector3 _currentLocalScale = transform.localScale;

            //on réalise l'opération en fonction de la bool qui dit si caméra doit s'éloigner ou le contraire

            if (bumpUp)
            {
                //vecteur de fin 
                Vector3 targetScale = new Vector3(_maxDistance, _maxDistance, _maxDistance);

                //on réalise le bump
                while (_timer < _bumpTime)
                {
                    transform.localScale = Vector3.Lerp(_currentLocalScale, targetScale, _timer);
                    _timer += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                // Snaps to the exact target, since the loop can stop short of it.
                transform.localScale = targetScale;

                //le bump est réalisé
            }
            else
            {
                //vecteur de fin
                Vector3 targetScale = new Vector3(_minDistance, _minDistance, _minDistance);

                //on réalise le bump
                while (_timer < _bumpTime)
                {
                    transform.localScale = Vector3.Lerp(_currentLocalScale, targetScale, _timer);
                    _timer += Time.deltaTime;

                    yield return new WaitForEndOfFrame();
                }

                transform.localScale = targetScale;


                //le bump est terminé
            }

            _canCheckScale = true;

            FingersScript.Instance.AddGesture(_panGesture);
            FingersScript.Instance.AddGesture(_scaleGesture);
            FingersScript.Instance.AddGesture(_doubleTapGesture);
        }

        private void DoubleTapGestureCallback(GestureRecognizer gesture, ICollection<GestureTouch> touches)
        {
            if (gesture.State == GestureRecognizerState.Ended) //comme c'est un tap on attend la fin pour le faire
            {

                //Mettre ici les instructions pour passer à la vue du dessus
                if (!_topDownView)
                {
                    // The saved pose is what PlayTransitionAnimation restores. Pan and scale stay
                    // removed for the whole top-down view, and double tap is removed until the
                    // cruise ends, so a second toggle can't start mid-flight.
                    _topDownView = true;
                    _lastRotationBeforeTopDownView = transform.rotation;
                    _lastLocalScaleBeforeTopDownView = transform.localScale;

                    //Pour éviter les effets de bords on doit arreter toutes les velocités
                    GetComponent<Rigidbody>().angularVelocity = _vectorZero;

                    //Reinitalisation des gestures
                    FingersScript.Instance.RemoveGesture(_doubleTapGesture);

                    //Son du dezoom de la camera
                    _cameraDezoomSound.Play();

                    // Flies to the pose of RaceManager.TopDownCameraGO.
                    StartCoroutine(CruiseCamera(RaceManager.TopDownCameraGO.transform.position, RaceManager.TopDownCameraGO.transform.rotation, _cameraCruisingTime, _cameraCruisingCurve));

                    FingersScript.Instance.RemoveGesture(_panGesture);
                    FingersScript.Instance.RemoveGesture(_scaleGesture);
                }
                else
                {
                    FingersScript.Instance.RemoveGesture(_doubleTapGesture);
                    // The return happens behind a fade; double tap stays removed until the fade
                    // out ends.
                    StartCoroutine(PlayTransitionAnimation(_transitionImage, _fadeIn, _fadeOut));
                }
            }
        }
        
        private void CreateDoubleTapGesture()
        {
            _doubleTapGesture = new TapGestureRecognizer();
            _doubleTapGesture.NumberOfTapsRequired = 2;
            _doubleTapGesture.Updated += DoubleTapGestureCallback;
            FingersScript.Instance.AddGesture(_doubleTapGesture);
        }

        /// <summary>
        /// Moves position, rotation and scale along the curve, sampled at timer/seconds in [0,1),
        /// so the last assignments are what land exactly on the target. Pellets switch on once,
        /// halfway through.
        /// </summary>
        IEnumerator CruiseCamera(Vector3 targetPosition, Quaternion targetRotation, float seconds, AnimationCurve cruisingCurve)
        {
            float timer = 0;

            Vector3 startPos = transform.position;
            Quaternion startRot = transform.rotation;
            bool pelletsDisplayed = false;

            while (timer < seconds)
            {
                transform.position = Vector3.Lerp(startPos, targetPosition, cruisingCurve.Evaluate(timer / seconds));
                transform.rotation = Quaternion.Lerp(startRot, targetRotation, cruisingCurve.Evaluate(timer / seconds));
                transform.localScale = Vector3.Lerp(_lastLocalScaleBeforeTopDownView, _minLocalScale,cruisingCurve.Evaluate(timer / seconds));

                //A la moitié du chemin on affiche les pellets
                if (!pelletsDisplayed && (timer/seconds)>0.5)
                {
                    PelletBehaviour.showPellets();
                    pelletsDisplayed = true;
                }

                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();

            }

            transform.position = targetPosition;
            transform.rotation = targetRotation;
            transform.localScale = _minLocalScale;

            // Only the double tap comes back; pan and scale stay off while in top-down view.
            FingersScript.Instance.AddGesture(_doubleTapGesture);

        }

        /// <summary>
        /// Fades to opaque, swaps the camera back while the screen is covered, then fades out. With
        /// a zero fade time the loop is skipped and alpha jumps straight to its end value.
        /// </summary>
        IEnumerator PlayTransitionAnimation(Image transitionImage, float fadeInTime, float fadeOutTime)
        {
            float timer = 0;

            //Fade In
            while(timer < fadeInTime)
            {
                transitionImage.color = new Color(transitionImage.color.r, transitionImage.color.g, transitionImage.color.b, timer / fadeInTime);

                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            transitionImage.color = new Color(transitionImage.color.r, transitionImage.color.g, transitionImage.color.b, 1);

            //Update CameraValues
            _topDownView = false;
            // Position isn't restored here: once _topDownView is false, the next LateUpdate
            // follows the bike again.
            transform.rotation = _lastRotationBeforeTopDownView;
            transform.localScale = _lastLocalScaleBeforeTopDownView;


            //Update Pellets
            PelletBehaviour.hidePellets();

            //Fade Out
            timer = 0;
            while (timer < fadeOutTime)
            {
                transitionImage.color = new Color(transitionImage.color.r, transitionImage.color.g, transitionImage.color.b, 1f - (timer / (fadeOutTime)));

                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            transitionImage.color = new Color(transitionImage.color.r, transitionImage.color.g, transitionImage.color.b, 0);


            //Update Gestures
            FingersScript.Instance.AddGesture(_panGesture);
            // Gestures come back only after the image is fully clear.
            FingersScript.Instance.AddGesture(_scaleGesture);
            FingersScript.Instance.AddGesture(_doubleTapGesture);
        }

        /// <summary>
        /// Adds all three gestures back to the active camera, undoing their removal in Start.
        /// </summary>
        public static void ActivateAllGestures()
        {
            FingersScript.Instance.AddGesture(getActive()._doubleTapGesture);
            FingersScript.Instance.AddGesture(getActive()._scaleGesture);
            FingersScript.Instance.AddGesture(getActive()._panGesture);
        }

        /// <summary>
        /// Static way back from the top-down view on the active camera, using the same fade as a
        /// double tap.
        /// </summary>
        public static void ResumeNormalView()
        {
            //remove double tap
            FingersScript.Instance.RemoveGesture(getActive()._doubleTapGesture);

            getActive().StartCoroutine(getActive().PlayTransitionAnimation(getActive()._transitionImage, getActive()._fadeIn, getActive()._fadeOut));
        }

        void OnDestroy()
        {
            _raceCamera.Remove(this);
        }
    }
}
