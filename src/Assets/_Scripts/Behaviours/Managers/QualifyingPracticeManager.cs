/*
 * Runs the qualifying practice screen as a single scene instance that owns two rider focus meters
 * (FillFocusRiderController) and one traffic meter (TrafficController). Awake hands this manager
 * and a rider number to each focus controller and wires the two send buttons, and Start hands it
 * to the traffic controller. Those controllers read the shared tuning values back through the
 * getters. Each frame, Update ticks the traffic meter and only the focus meters enabled by
 * CheckForUpdatingFillFocusRiders. Public event methods raise flags on the controllers, and this
 * MonoBehaviour also starts and stops the coroutines that lock meter movement.
 */
using System.Collections;
using System.Collections.Generic;
using TaldeNix.GALMELIA.Behaviours.Managers.QualifyingPracticeControllers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
    public class QualifyingPracticeManager : MonoBehaviour {

        #region ENCAPSULATION

        /// <summary>
        /// Set once in Awake; a second instance throws there instead of replacing it.
        /// </summary>
        private static QualifyingPracticeManager _INSTANCE;
        /// <summary>
        /// Gate the per-frame Update calls of each focus meter; both stay false until
        /// CheckForUpdatingFillFocusRiders sets them, so neither meter moves before that call.
        /// </summary>
        private bool _updateFillFocusRider1;
        private bool _updateFillFocusRider2;

        #endregion

        
        #region UNITY INSPECTOR FIELDS

        [Header("Manager")]

        [SerializeField]
        [Tooltip("Event : le rider dit bonjour a la camera et perd son focus en conséquence")]
        private bool _rider1HelloToCamera;
        [SerializeField]
        [Tooltip("Event : le rider est completement concentré pendant un court laps de temps")]
        private bool _rider1HyperFocus;
        [SerializeField]
        [Tooltip("Event : le rider dit bonjour a la camera et perd son focus en conséquence")]
        private bool _rider2HelloToCamera;
        [SerializeField]
        [Tooltip("Event : le rider est completement concentré pendant un court laps de temps")]
        private bool _rider2HyperFocus;
        [SerializeField]
        [Tooltip("Event : envoyer une moto sur le circuit, fait augmenter la barre de traffic en conséquence")]
        private  bool _sendMoto;
        /// <summary>
        /// Wired to SendRider in SetButtons; ForceSendRiders also checks whether each one is
        /// active.
        /// </summary>
        [SerializeField]
        private Button _sendRider1Btn;
        [SerializeField]
        private Button _sendRider2Btn;

        [Space(10)]

        [SerializeField]
        [Tooltip("Seuil (en pourcent par rapport a la hauteur du focus metter) pour lequel la barre descendra et resetra bloquée pendant un court laps de temps lorsque le rider perd son focus")]
        private float _loseFocusStep;

        [Space(10)]

        [SerializeField]
        [Tooltip("Son permettant d'indiquer que le focus d'un rider vient d'atteindre 100%")]
        private AudioSource _focusPositiveFeedback;

        #region TRAFFIC

        [Space(10)]
        [Header("Traffic metter")]

        [SerializeField]
        private TrafficController _traffic;
        #endregion


        #region FOCUS RIDER 1

        [Space(10)]
        [Header("Focus Rider 1")]

        [SerializeField]
        private FillFocusRiderController _focusRider1;
        #endregion


        #region FOCUS RIDER 2

        [Space(10)]
        [Header("Focus Rider 2")]

        [SerializeField]
        private FillFocusRiderController _focusRider2;

        #endregion


        #region PLAYMAKER FSM

        [Space(10)]
        [Header("Playmaker")]

        [SerializeField]
        public PlayMakerFSM riderFocusFSM;
        #endregion


        #region FOCUS GLOBALS        

        [Space(10)]
        [Header("Shared Focus Metters")]

        [SerializeField]
        [Tooltip("Valeur de départ du fill focus, comprise entre 0 et 1")]
        private float _startFocusPercentage = 0.5f;

        [SerializeField]
        [Tooltip("La barre parcourera au minimum x pourcent de la hauteur du focus metter avant de changer de direction")]
        private int _minimumPercentageByMovement = 20;
        [SerializeField]
        [Tooltip("La barre parcourera au maximum x pourcent de la hauteur du focus metter avant de changer de direction")]
        private int _maximumPercentageByMovement = 30;
        /// <summary>
        /// On the same percent scale as the movement percentages (25 means a quarter of the meter
        /// height), while _startFocusPercentage is a 0 to 1 fraction (0.5 is half height).
        /// </summary>
        [SerializeField]
        [Tooltip("Seuil (en pourcent par rapport a la hauteur du focus metter) en dessous duquel la barre ne descendra jamais (a part si un event ne le lui oblige)")]
        private float _minimumStep = 25f;
        
        [SerializeField]
        [Tooltip("temps pendant lequel le mopuvement de la barre de focus sera arrêté apres que le joueur ait perdu son focus")]
        private float _loseFocusLockTime = 5f;

        [SerializeField]
        [Tooltip("temps pendant lequel le mopuvement de la barre de focus sera arrété a 100% quand le rider est completement concentré")]
        private float _hyperFocusLockTime = .5f;

        #endregion

        #endregion



        #region PRELOADER

        #region SINGLETON

        /// <summary>
        /// Returns null until Awake has run on the scene instance.
        /// </summary>
        public static QualifyingPracticeManager INSTANCE {
            get {
                return _INSTANCE;
            }
        }

        #endregion


        #region GETTERS

        public TrafficController Traffic {
            get {
                return _traffic;
            }
        }

        public FillFocusRiderController FocusRider1 {
            get {
                return _focusRider1;
            }
        }
        
        public FillFocusRiderController FocusRider2 {
            get {
                return _focusRider2;
            }
        }

        public float StartFocusPercentage {
            get {
                return _startFocusPercentage;
            }
        }
        
        public int MinimumPercentageByMovement {
            get {
                return _minimumPercentageByMovement;
            }
        }
        public int MaximumPercentageByMovement {
            get {
                return _maximumPercentageByMovement;
            }
        }
        public float MinimumStep {
            get {
                return _minimumStep;
            }
        }
        public float LoseFocusStep {
            get {
                return _loseFocusStep;
            }
        }
        public float LoseFocusLockTime {
            get {
                return _loseFocusLockTime;
            }
        }
        public float HyperFocusLockTime {
            get {
                return _hyperFocusLockTime;
            }
        }

        #endregion



        #region UNITY CALL BACK METHODS

        /// <summary>
        /// Both focus controllers are initialised and the buttons wired before _INSTANCE is
        /// published, so anything reading INSTANCE finds a manager whose meters are already set up.
        /// </summary>
        private void Awake() {
            if(_INSTANCE != null) {
                throw new System.Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            } else {
                _focusRider1.Init(this, 1);
                _focusRider2.Init(this, 2);
                SetButtons();
                _INSTANCE = this;
            }
        }

        /// <summary>
        /// Runs after every Awake in the scene has run, so the traffic controller is initialised
        /// later than the focus controllers.
        /// </summary>
        private void Start() {
            _traffic.Init(this);
        }

        /// <summary>
        /// The controllers' Update methods are called from here instead of by Unity, so a meter
        /// whose flag is false is frozen; traffic is ticked every frame unconditionally.
        /// </summary>
        private void Update() {
            if(_updateFillFocusRider1) {
                _focusRider1.Update();

            }

            if(_updateFillFocusRider2) {
                _focusRider2.Update();

            }

            _traffic.Update();
        }

        #endregion


        #region CUSTOM FUNCTIONS

        /// <summary>
        /// Each lambda reads the field when the button is clicked, so it always sends the
        /// controller stored at that moment.
        /// </summary>
        private void SetButtons() {
            _sendRider1Btn.onClick.AddListener(() => SendRider(_focusRider1));
            _sendRider2Btn.onClick.AddListener(() => SendRider(_focusRider2));
        }

        /// <summary>
        /// Sending locks the meter and marks it sent; any lock coroutine the controller stored is
        /// stopped so it cannot run on after the send, and the null check skips the stop when none
        /// is stored.
        /// </summary>
        public void SendRider(FillFocusRiderController riderChoice) {
            riderChoice.movementLocked = true;
            riderChoice.riderSent = true;
            if(riderChoice.routine != null) {
                StopCoroutine(riderChoice.routine);
            }
        }

        #region FOCUS EVENTS

        /// <summary>
        /// remet les focus des riders dans leur etat de depart
        /// </summary>
        public void NextAction() {
            // Resets both meters whatever their update flags are.
            _focusRider1.GetToStartState();
            _focusRider2.GetToStartState();
        }



        /// <summary>
        /// declencher les events de focus des riders
        /// </summary>
        public void setRider1HyperFocus() {
            // Only raises a flag on the controller; nothing in this class clears it.
            _focusRider1.hyperFocus = true;
        }
        public void setRider1LoseFocus() {
            _focusRider1.helloToCamera = true;
        }
        public void setRider2HyperFocus() {
            _focusRider2.hyperFocus = true;
        }
        public void setRider2LoseFocus() {
            _focusRider2.helloToCamera = true;
        }

        public void SendMoto() {
            // Only raises a flag on the traffic controller, which is ticked every frame in Update.
            _traffic.sendMoto = true;
        }

        /// <summary>
        /// Sends only the riders whose button is still active, for example when a phase ends before
        /// the player has pressed both.
        /// </summary>
        public void ForceSendRiders() {
            if(_sendRider1Btn.IsActive()) {
                SendRider(_focusRider1);
            }
            if(_sendRider2Btn.IsActive()) {
                SendRider(_focusRider2);
            }
        }

        #endregion


        #region BONUS FUNCTIONS

        public void SetRider1FinalFocusPercentageView(int finalPercentageValue) {
            _focusRider1.setFinalFocusPercentageView(finalPercentageValue);
        }

        public void SetRider2FinalFocusPercentageView(int finalPercentageValue) {
            _focusRider2.setFinalFocusPercentageView(finalPercentageValue);
        }

        /// <summary>
        /// Lets a controller pass one of its own iterator methods, since the coroutine has to run
        /// on this MonoBehaviour.
        /// </summary>
        public delegate System.Collections.IEnumerator LockMovementDel(float seconds);
         
        /// <summary>
        /// Starts del(parm) here and returns the handle, which the caller can keep, for example as
        /// its routine, and later pass to StopCoroutineMovement or have SendRider stop.
        /// </summary>
        public Coroutine LockMovement(LockMovementDel del, float parm) {
            return StartCoroutine(del(parm));
        }
        
        public void StopCoroutineMovement(Coroutine routine) {
            StopCoroutine(routine);
        }
        
        /// <summary>
        /// Play audiomanager feedback sound when focus is of a rider is at 100%
        /// </summary>
        public void PlayFocusPositiveFeedback() {
            _focusPositiveFeedback.Play();
        }

        #endregion


        #region UPDATE FUNCTIONS

        /// <summary>
        /// Rider 1's meter updates exactly when CurrentSuperpoleIs1Bool differs from
        /// Rider1IsInSuperpole2. Trace: superpole 1 with the rider not in superpole 2 gives true;
        /// superpole 2 with the rider in superpole 2 gives true; superpole 1 with the rider in
        /// superpole 2 gives false.
        /// </summary>
        public void CheckForUpdatingFillFocusRiders(){
            // only one rider is going to the second superpole but the top one in the pratice sent rank is going to the superpole 2
            // because he is the most likely to appear on the second half the know the player is going or not in the second superpole 
            if((MainSceneGlobalSmanager.CurrentSuperpoleIs1Bool && !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1IsInSuperpole2) || (!MainSceneGlobalSmanager.CurrentSuperpoleIs1Bool && MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider1IsInSuperpole2)) {
                _updateFillFocusRider1 = true;
            } else {
                _updateFillFocusRider1 = false;
            }


            // When the second team is locked, _updateFillFocusRider2 is not touched and keeps its
            // previous value, which is false unless an earlier call set it.
            if(MainSceneGlobalSmanager.playerTeamData.PlayerProgression.SecondTeamUnlocked) {

                if((MainSceneGlobalSmanager.CurrentSuperpoleIs1Bool && !MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2IsInSuperpole2) || (!MainSceneGlobalSmanager.CurrentSuperpoleIs1Bool && MainSceneGlobalSmanager.playerTeamData.SeasonProgression.Rider2IsInSuperpole2)) {
                    _updateFillFocusRider2 = true;
                } else {
                    _updateFillFocusRider2 = false;
                }

            }
        }

        #endregion


        #endregion

        #endregion

    }
}
