using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using DG.Tweening;

namespace TaldeNix.GALMELIA.Behaviours
{
    /// <summary>
    /// Runs the race-start sequence once the loading screen is hidden: camera fly-in, black fade,
    /// starting lights, sound hand-offs, then button activation and the tutorial or commentary.
    /// Timed waits use real time, but the fade and camera loops advance with Time.deltaTime, so
    /// they follow Time.timeScale.
    /// </summary>
    public class RaceStartBehaviour : MonoBehaviour
    {
        #region FIELDS
        /// <summary>
        /// The static methods below dereference this, so they need an instance that has already run
        /// Awake.
        /// </summary>
        private static RaceStartBehaviour _INSTANCE;
        /// <summary>
        /// Update keeps polling every frame, so this flag is what keeps the procedure from being
        /// launched more than once.
        /// </summary>
        private bool _startProcedureLaunched;

        //FSM
        [Header("FSM")]
        [SerializeField] private PlayMakerFSM _raceUIFSM; //La FSM gérant l'affichage des panels lors du départ.

        //AUDIO
        //ENGINES WARM UP
        [Space(10)] [Header("Audio sources")]
        [Space(5)] [Header("Engines Warm Up Audio Source")]
        [SerializeField, Tooltip("Son d'ambiance des motos qui chauffent")]
        private AudioSource _enginesWarmUpSound;            //Son des moteurs qui chauffent.
        [SerializeField]private float _enginesWarmUpVolumeMin;
        [SerializeField] private float _enginesWarmUpVolumeMax;
        [SerializeField, Tooltip("Temps en secondes pour le premier fade In du son")]
        private float _enginesWarmUpFirstFadeIn;            //Temps du fade In du son des moteurs qui chauffent (premier fade).
        [SerializeField, Tooltip("Temps en secondes pour le second fade In du son")]
        private float _enginesWarmUpSecondFadeIn;           //Temps du fade In du son des moteurs qui chauffent (second fade).
        [SerializeField, Tooltip("Temps en secondes pour le fade Out du son")]
        private float _enginesWarmUpFadeOut;                //Temps du fade Out du son des moteurs qui chauffent (fade Out).

        //READY TO START
        [Space(5)] [Header("Ready To Start Audio Source")]
        [SerializeField, Tooltip("Son des motos prêtes pour le départ")]
        private AudioSource _readyToStartSound;             //Son des motos prêtes pour le départ.
        [SerializeField] private float _readyToStartVolumeMin;
        [SerializeField] private float _readyToStartVolumeMax;
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _readyToStartFadeIn;                  //Temps du fade In du son des motos prêtes pour le départ (fade In).
        [SerializeField, Tooltip("Temps en secondes pour le fade Out du son")]
        private float _readyToStartFadeOut;                 //Temps du fade Out du son des motos prêtes pour le départ (fade Out).

        //RACE START
        [Space(5)] [Header("Race Start Audio Source")]
        [SerializeField, Tooltip("Son du début de course")]
        private AudioSource _raceStartSound;                //Son du début de course.
        [SerializeField] private float _raceStartVolumeMin;
        [SerializeField] private float _raceStartVolumeMax;
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _raceStartFadeIn;                     //Temps du fade In du son du début de course (fade In).
        [SerializeField, Tooltip("Temps en secondes pour le fade Out du son")]
        private float _raceStartFadeOut;                    //Temps du fade Out du son du début de course (fade Out).

        //RACE AMBIENT
        [Space(5)] [Header("Race Ambient Audio Source")]
        [SerializeField, Tooltip("Ambiance de course")]
        private AudioSource _raceAmbientSound;              //Ambiance de course.
        [SerializeField] private float _raceAmbientVolumeMin;
        [SerializeField] private float _raceAmbientVolumeMax;
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _raceAmbientFadeIn;                   //Temps du fade In du son d'ambiance de la course (fade In).
        [SerializeField, Tooltip("Temps en secondes pour le fade In du son")]
        private float _raceAmbientFadeOut;                  //Temps du fade Out du son d'ambiance de la course (fade Out).
        [SerializeField ,Tooltip("Temps en secondes avant le début du fade Out du son")]
        private float _timeBeforeRaceAmbientFadeOut;        //Temps en secondes avant le début du fade out du son

        //SFX
        [Space(10)] [Header("SFX Audio Source")]
        [SerializeField, Tooltip("Yes confirm")]
        private AudioSource _yesConfirmSound;               //SFX de confirmation
        [SerializeField, Tooltip("No Cancel")]
        private AudioSource _noCancelSound;                 //SFX d'annulation
        [SerializeField, Tooltip("Menu In")]
        private AudioSource _menuInSound;                   //SFX de menu
        [SerializeField, Tooltip("MenuOut")]
        private AudioSource _menuOutSound;                  //SFX de menu

        //CAMERA
        [Space(10)] [Header("Camera features")]
        [SerializeField, Tooltip("GameObject correspondant à la position de départ de la caméra")]
        private GameObject _cameraStartAnimationPositionGO; //Le GameObject correspondant à la position de départ de l'animation d'ouverture de la caméra.
        [SerializeField, Tooltip("GameObject correspondant à la position d'arrivée de la caméra")]
        private GameObject _cameraEndAnimationPositionGO;   //Le GameObject correspondant à la position d'arrivée de l'animation d'ouverture de la caméra.
        [SerializeField, Tooltip("Courbe influant sur la vitesse de navigation de la camera, doit obligatoirement être comprise entre 0 et 1 en ordonnée et en abscisse,plus les valeurs en y sont rapprochées, plus la caméra se déplacera lentement, plus elles seront éloignées, plus elle se déplacera vite")]
        private AnimationCurve _cameraCruisingCurve;        //La courbe importante dans le déplacement de la caméra de sa position de départ à sa position d'arrivée. 

        //BLACK FADE
        [Space(10)] [Header("Black Fade features")]
        [SerializeField]
        private Image _blackScreenImage;                    //Image noire pour le fade du départ.
        [SerializeField]
        private float _blackScreenFadeIn;                   //Temps pour que l'image noire devienne opaque.
        [SerializeField]
        private float _blackScreenFadeOut;                  //Temps pour que l'image noire devienne transparente.

        //STARTING LIGHTS
        [Space(10)] [Header("Starting Lights")]
        [SerializeField]
        private Image _startingLights;                      //Le tableau comportant les lumières de départ de la course.
        [SerializeField]
        private Sprite _lightsOff;                          //Le sprite du tableau des startings lights avec les lumières éteintes.

        //TEMPS/DEPLACEMENTS/COURBES
        [Space(10)] [Header("Delays")]
        [SerializeField, Tooltip("Temps en secondes avant que la caméra commence son animation")]
        private float _delayBeforeCameraStartAnimation;     //Le temps avant de lancer l'animation de la caméra au début de la course
        [SerializeField, Tooltip("Temps en secondes d'animation de la caméra")]
        private float _cameraAnimationTime;                 //Le temps que va prendre l'animation de la caméra au début de la course.
        [SerializeField, Tooltip("Temps en secondes avant d'afficher les startings ligts (après la fin de l'animation de la camera)")]
        private float _delayBeforeDisplayingStartingLights; //Le temps avant de faire apparaître les luminières de départ de la course.
        [SerializeField, Tooltip("Temps en secondes avant d'éteindre les startings ligts")]
        private float _delayBeforeTurningOffStartingLights; //Le temps avant d'éteindre les luminières de départ de la course.
        [SerializeField, Tooltip("Temps en secondes avant de faire disparaître les startings ligts")]
        private float _delayBeforeHidingStartingLights;     //Le temps avant de faire disparaître les luminières de départ de la course.
        [SerializeField, Tooltip("Temps en secondes avant de faire jouer la race ambient sound")]
        private float _delayBeforePlayingRaceAmbientSound;  //Le temps avant de lancer le son d'ambiance de la course
        #endregion

        private void Awake()
        {
            // The first instance to wake keeps the slot. Later ones do not replace it, and nothing
            // here clears it.
            if(_INSTANCE == null)
            {
                _INSTANCE = this;
            }
        }


        private void Update()
        {
            //Tant que l'écran de chargement n'est pas caché, ne pas lancer la procédure de départ.
            if(!_startProcedureLaunched && RaceManager.LoadingScreenHidden == true)
            {
                // Muting happens once, before the sequence starts, from the SFX setting at that
                // moment.
                if(GlobalManager.SFXBool == false)
                {
                    muteSFXSounds();
                }

                StartCoroutine(LaunchStartProcedure());
                // Set in the same frame as StartCoroutine, so the next Update cannot launch a
                // second sequence.
                _startProcedureLaunched = true;
            }
        }


        /// <summary>
        /// Local SFX sources are muted by setting their volume to 0, not by stopping them; the
        /// other managers mute their own sounds.
        /// </summary>
        private void muteSFXSounds()
        {
            _yesConfirmSound.volume = 0;
            _noCancelSound.volume = 0;
            _menuInSound.volume = 0;
            _menuOutSound.volume = 0;

            RaceManager.MuteCrashSound();
            RaceManager.MuteEngineFailureSound();
            RaceManager.MutePartFailureSound();
            RaceManager.MuteTireFailureSound();

            UIManager.MuteClickPowerUpSound();
            UIManager.MutePowerUpReadySound();

            RaceCameraBehaviour.MuteCameraDezoomSound();

        }


        private IEnumerator LaunchStartProcedure()
        {
           
            // Shared by every loop below and reset to 0 before each one.
            float timer = 0.0f;

            
            // When skipped, the camera pose is left as it is and the black screen does not fade
            // in, but the fade-out below still starts from opaque.
            if(!GlobalManagers.GameGmanager.SkipRaceStartPocedure)
            {
                //On initialise la position et la rotation de la camera sur sa position de départ
                RaceCameraBehaviour.getActive().transform.position = _cameraStartAnimationPositionGO.transform.position;
                RaceCameraBehaviour.getActive().transform.rotation = _cameraStartAnimationPositionGO.transform.rotation;

                //On lance le premier fade In du son des moteurs qui chauffent
                StartCoroutine(FadeInEnginesWarmUpSound(true));


                //On attend le temps necessaire avant de lancer l'animation
                yield return new WaitForSecondsRealtime(_delayBeforeCameraStartAnimation);

                //On lance la chauffe des moto
                StartCoroutine(FadeInEnginesWarmUpSound(false));

                //On lance l'animation de la caméra
                while(timer < _cameraAnimationTime)
                {
                    //La position de la camera est interpolée entre sa position de départ et sa position d'arrivée, le tout selon la courbe _cameraCruisingCurve
                    RaceCameraBehaviour.getActive().transform.position = Vector3.Lerp(_cameraStartAnimationPositionGO.transform.position, _cameraEndAnimationPositionGO.transform.position, _cameraCruisingCurve.Evaluate(timer / _cameraAnimationTime));
                    // The curve value goes into Lerp, which clamps t to 0..1, so curve values
                    // outside that range hold the camera at an end pose.
                    RaceCameraBehaviour.getActive().transform.rotation = Quaternion.Lerp(_cameraStartAnimationPositionGO.transform.rotation, _cameraEndAnimationPositionGO.transform.rotation, _cameraCruisingCurve.Evaluate(timer / _cameraAnimationTime));

                    // The ratio is evaluated before the increment and the loop exits once timer
                    // reaches the duration, so the last sampled t is just under 1. With 2 s at 60
                    // fps, the last sample is about 1.98 / 2 = 0.99.
                    timer += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }

                // Snaps to the exact end pose because the loop never evaluates t = 1.
                RaceCameraBehaviour.getActive().transform.position = _cameraEndAnimationPositionGO.transform.position;
                RaceCameraBehaviour.getActive().transform.rotation = _cameraEndAnimationPositionGO.transform.rotation;

                //L'écran noir commence le fade In
                timer = 0;
                // A duration of 0 skips the loop, which also avoids dividing by zero, and the line
                // after the loop sets full opacity.
                while(timer < _blackScreenFadeIn)
                {
                    // Only alpha changes; RGB is kept from the Image.
                    _blackScreenImage.color = new Color(_blackScreenImage.color.r, _blackScreenImage.color.g, _blackScreenImage.color.b, timer / _blackScreenFadeIn);
                    timer += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }
                _blackScreenImage.color = new Color(_blackScreenImage.color.r, _blackScreenImage.color.g, _blackScreenImage.color.b, 1);
            }


            // Set on both the normal and the skipped path.
            RaceManager.CameraStartingAnimationFinished = true;


            //L'écran noir commence le fade out
            timer = 0;
            // Always runs, even when the intro is skipped. With 0.5 s, at timer 0.25 the alpha is
            // 1 - 0.5 = 0.5.
            while (timer < _blackScreenFadeOut)
            {
                _blackScreenImage.color = new Color(_blackScreenImage.color.r, _blackScreenImage.color.g, _blackScreenImage.color.b, 1 - timer / _blackScreenFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            _blackScreenImage.color = new Color(_blackScreenImage.color.r, _blackScreenImage.color.g, _blackScreenImage.color.b, 0);

            //On active les boutons afin que le player puisse faire des actions en cours de procédure
            UIManager.Rider1PortraitButton.interactable = true;
            // The portrait buttons open before the lights appear; the other buttons wait until the
            // lights go off.
            UIManager.Rider2PortraitButton.interactable = true;


            //On attend le temps nécéssaire avant de faire apparaître les startings lights
            yield return new WaitForSecondsRealtime(_delayBeforeDisplayingStartingLights);
            // The event names must match the events defined in the FSM exactly.
            _raceUIFSM.SendEvent("ShowStartingLights");

            //On éteint le son des moteurs et on lance le son "Ready to start"
            StartCoroutine(FadeOutEnginesWarmUpSound());
            // The warm-up fade-out and the ready-to-start fade-in run at the same time.
            StartCoroutine(FadeInReadyToStartSound());

            //On attend le temps nécéssaire avant d'éteindre les startings lights
            yield return new WaitForSecondsRealtime(_delayBeforeTurningOffStartingLights);
            // Lights going off is the start signal; raceStarted and the gestures follow in the
            // same frame.
            _startingLights.sprite = _lightsOff;


            //On stop le son "ready to star" et on lance le son "race start"
            StartCoroutine(FadeOutReadyToStartSound());
            StartCoroutine(FadeInRaceStartSound());

            //On indique que la course a commencé
            RaceManager.raceStarted = true;
            RaceCameraBehaviour.ActivateAllGestures();

            //On active les autres boutons
            UIManager.Rider1DashboardButton.interactable = true;
            UIManager.Rider1PitBoardButton.interactable = true;
            UIManager.Rider2DashboardButton.interactable = true;
            UIManager.Rider2PitBoardButton.interactable = true;
            UIManager.PauseButton.interactable = true;
            // The speed button is enabled here only when the game manager asks for it.
            if (GlobalManagers.GameGmanager.ActivateSpeedButtonAtRaceStart)
                UIManager.SpeedButton.interactable = true;

            //On lance le tuto si besoin
            if (!GlobalManager.RaceTutorialDoneBool)
            {
                // Either the tutorial or the commentary is started, never both.
                StartCoroutine(InitRaceTuto());

            }
            else
            {
                StartCoroutine(LaunchRaceCommentaryAfterDelay());
            }

            //On attend le temps nécéssaire avant de faire disparaître les startings lights
            yield return new WaitForSecondsRealtime(_delayBeforeHidingStartingLights);
            _raceUIFSM.SendEvent("HideStartingLights");

            //On attend le temps nécéssaire avant de fade out le son de départ et fade in le son d'ambiance de la course
            yield return new WaitForSecondsRealtime(_delayBeforePlayingRaceAmbientSound);
            // Outside normal speed, the race-start sound keeps playing here and the ambient sound
            // is not started; FadeRaceStartSound can fade it later.
            if (RaceManager.normalSpeed)
            {
                StartCoroutine(FadeOutRaceStartSound());
                StartCoroutine(FadeInRaceAmbientSound());
            }
        }


        //SONS

        private IEnumerator FadeInEnginesWarmUpSound(bool firstFadeIn)
        {
            // Each ambient coroutine reads AmbientBool on its own when it starts. When the flag is
            // false it neither plays nor stops anything.
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            // The first fade starts playback from silence up to VolumeMin. The second raises Min
            // to Max without restarting. Both write the same volume, so they run one after the
            // other only if _delayBeforeCameraStartAnimation is at least
            // _enginesWarmUpFirstFadeIn.
            if(firstFadeIn == true)
            {
                _enginesWarmUpSound.volume = 0;
                _enginesWarmUpSound.Play();

                while (timer < _enginesWarmUpFirstFadeIn)
                {
                    // With VolumeMin 0.4 and a 2 s fade, the volume is 0.2 at 1 s.
                    _enginesWarmUpSound.volume = Mathf.Lerp(0, _enginesWarmUpVolumeMin, timer / _enginesWarmUpFirstFadeIn);
                    timer += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }

                _enginesWarmUpSound.volume = _enginesWarmUpVolumeMin;
            }
            else
            {
                while (timer < _enginesWarmUpSecondFadeIn)
                {
                    _enginesWarmUpSound.volume = Mathf.Lerp(_enginesWarmUpVolumeMin, _enginesWarmUpVolumeMax, timer / _enginesWarmUpSecondFadeIn);
                    timer += Time.deltaTime;
                    yield return new WaitForEndOfFrame();
                }

                _enginesWarmUpSound.volume = _enginesWarmUpVolumeMax;
            }

            
        }

        private IEnumerator FadeOutEnginesWarmUpSound()
        {
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            while(timer < _enginesWarmUpFadeOut)
            {
                // Fades from VolumeMax whatever the current volume is, then stops the source.
                _enginesWarmUpSound.volume = Mathf.Lerp(_enginesWarmUpVolumeMax, 0, timer / _enginesWarmUpFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _enginesWarmUpSound.Stop();
        }


        private IEnumerator FadeInReadyToStartSound()
        {
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            // Playback starts at VolumeMin, not at silence.
            _readyToStartSound.volume = _readyToStartVolumeMin;
            _readyToStartSound.Play();

            while(timer < _readyToStartFadeIn)
            {
                _readyToStartSound.volume = Mathf.Lerp(_readyToStartVolumeMin, _readyToStartVolumeMax, timer / _readyToStartFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _readyToStartSound.volume = _readyToStartVolumeMax;
        }
        
        private IEnumerator FadeOutReadyToStartSound()
        {
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            while (timer < _readyToStartFadeOut)
            {
                // Fades from VolumeMax to 0, then stops.
                _readyToStartSound.volume = Mathf.Lerp(_readyToStartVolumeMax, 0, timer / _readyToStartFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _readyToStartSound.Stop();
        }


        private IEnumerator FadeInRaceStartSound()
        {
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            _raceStartSound.volume = _raceStartVolumeMin;
            _raceStartSound.Play();

            while (timer < _raceStartFadeIn)
            {
                _raceStartSound.volume = Mathf.Lerp(_raceStartVolumeMin, _raceStartVolumeMax, timer / _raceStartFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _raceStartSound.volume = _raceStartVolumeMax;
        }

        private IEnumerator FadeOutRaceStartSound()
        {
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            while (timer < _raceStartFadeOut)
            {
                _raceStartSound.volume = Mathf.Lerp(_raceStartVolumeMax, 0, timer / _raceStartFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _raceStartSound.Stop();
        }


        private IEnumerator FadeInRaceAmbientSound()
        {
            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            float timer = 0;

            _raceAmbientSound.volume = _raceAmbientVolumeMin;
            _raceAmbientSound.Play();
            

            while (timer < _raceAmbientFadeIn)
            {
                _raceAmbientSound.volume = Mathf.Lerp(_raceAmbientVolumeMin, _raceAmbientVolumeMax, timer / _raceAmbientFadeIn);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _raceAmbientSound.volume = _raceAmbientVolumeMax;
        }

        /// <summary>
        /// Static so other code can fade the ambient sound; it needs _INSTANCE to be set. It waits
        /// in real time before the fade begins.
        /// </summary>
        public static IEnumerator FadeOutRaceAmbientSound()
        {

            if (GlobalManager.AmbientBool == false)
            {
                yield break;
            }

            // Counting only starts after the real-time wait.
            float timer = 0;

            yield return new WaitForSecondsRealtime(_INSTANCE._timeBeforeRaceAmbientFadeOut);

            while (timer < _INSTANCE._raceAmbientFadeOut)
            {
                _INSTANCE._raceAmbientSound.volume = Mathf.Lerp(_INSTANCE._raceAmbientVolumeMax, 0, timer / _INSTANCE._raceAmbientFadeOut);
                timer += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            _INSTANCE._raceAmbientSound.Stop();
        }




        private IEnumerator InitRaceTuto()
        {
            // The delay comes from the race controller on the game manager, and the wait uses real
            // time.
            yield return new WaitForSecondsRealtime(GlobalManagers.GameGmanager.raceController.timeBeforeInitiatingRaceTuto);
            UIManager.InitRaceTuto();
        }
        
        private IEnumerator LaunchRaceCommentaryAfterDelay()
        {
            yield return new WaitForSecondsRealtime(GlobalManagers.GameGmanager.raceController.TimeBeforeLaunchingRaceCommentary);
            RaceManager.StartCommentaryRoutine();
        }

        #region Public methods

        /// <summary>
        /// Throws NullReferenceException if no instance has run Awake.
        /// </summary>
        public static bool RaceStartSoundIsPlaying()
        {
            return _INSTANCE._raceStartSound.isPlaying;
        }

        /// <summary>
        /// The coroutine runs on the instance, so it stops if that GameObject is deactivated or
        /// destroyed.
        /// </summary>
        public static void FadeRaceStartSound()
        {
            _INSTANCE.StartCoroutine(_INSTANCE.FadeOutRaceStartSound());
        }
        #endregion
    }
}
