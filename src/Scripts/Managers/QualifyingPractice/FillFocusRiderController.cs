/*
 * Drives one rider's focus gauge: a 0..1 focus value that wanders up and down by random amounts,
 * shown as an Image fill, a colour and a percentage text. Update first starts or stops a timed
 * lock through the parent QualifyingPracticeManager. While the gauge is unlocked, UpdatePosition
 * then steers the value through ComputeNextPercentage and the view methods redraw it. Outside code
 * drives it through public flags: helloToCamera forces a dive toward the lose-focus floor,
 * hyperFocus a climb to full focus, and riderSent a final snapshot sent to the parent's FSM.
 * Reaching those extremes raises loseFocusStopTime or hyperFocusStopTime, which the next Update
 * turns into a LockMovement coroutine that freezes the gauge.
 */
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.QualifyingPracticeControllers
{
    [System.Serializable]
    public class FillFocusRiderController
    {
        #region Private Variables

        /// <summary>
        /// Supplies tuning values, feedback, the lock coroutine helpers, the traffic state and the
        /// FSM. It is set by Init and read by nearly every method.
        /// </summary>
        private QualifyingPracticeManager   _parentBehaviour;
        private Image                       _fillImage;

        private int                         _riderNumber;

        //Variables pour Update pourcentage//////////

        private bool                        _changeDirection = true;
        /// <summary>
        /// Focus value at the last direction change. The current move ends _currentPercentageMove
        /// percent above or below it.
        /// </summary>
        private float                       _pickCurrentAmount;
        /// <summary>
        /// Size of the current move in whole percent, redrawn at each direction change.
        /// </summary>
        private int                         _currentPercentageMove;

        /// <summary>
        /// Focus as a 0..1 fraction, used directly as the Image fill amount. It is clamped to 1 at
        /// the top and to MinimumStep/100 or LoseFocusStep/100 at the bottom.
        /// </summary>
        private float                       _currentFocusPercentage;
        private bool                        _needToMoveUp;

        /// <summary>
        /// Set by helloToCamera. While it is set, a downward move ignores the move target and runs
        /// to the lose-focus floor.
        /// </summary>
        private bool                        _loseFocus;
        /// <summary>
        /// Set by hyperFocus. While it is set, an upward move ignores the move target and runs to
        /// 1, where the flag clears and the hyper-focus lock is requested.
        /// </summary>
        private bool                        _maxFocus;
        private Vector4                     _currentColor;

        #endregion Private Variables

        #region Editor Variables

        #region Objects

        [Header("Focus Rider Objects")]
        [SerializeField]
        private GameObject                  _focusMeterObj;
        [SerializeField]
        private TextMeshProUGUI             _percentageText;
        [SerializeField]
        private TextMeshProUGUI             _finalPercentageText;

        #endregion Objects

        #region Movement

        [Space(10)]
        [Header("Movement")]
        [Tooltip("Vitesse de déplacement globale de la barre")]
        public float                        _moveSpeed = 0.3f;

        #endregion Movement

        #endregion Editor Variables

        #region Public Variables

        [HideInInspector]
        public bool                         movementLocked;
        [HideInInspector]
        public bool                         helloToCamera;
        [HideInInspector]
        public bool                         hyperFocus;
        [HideInInspector]
        public bool                         loseFocusStopTime;
        [HideInInspector]
        public bool                         hyperFocusStopTime;
        [HideInInspector]
        public bool                         riderSent;
        [HideInInspector]
        public float                        finalFocusPercentage;
        [HideInInspector]
        public TrafficController.TrafficArea finalTrafficState;
        /// <summary>
        /// Lock coroutine returned by the parent. CheckStartOrStopRoutine asks the parent to stop
        /// it whenever movement is not locked.
        /// </summary>
        [HideInInspector]
        public Coroutine                    routine;

        #endregion Public Variables

        public int                          RiderNumber { get { return _riderNumber; } }

        /// <summary>
        /// Picks a random starting direction. StartFocusPercentage is used as a 0..1 fraction,
        /// unlike MinimumStep and LoseFocusStep, which are divided by 100.
        /// </summary>
        public void         Init(QualifyingPracticeManager behaviour, int riderNumber)
        {
            _parentBehaviour = behaviour;
            _riderNumber = riderNumber;
            _fillImage = _focusMeterObj.GetComponent<Image>();
            _currentFocusPercentage = _parentBehaviour.StartFocusPercentage;

            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                _needToMoveUp = true;
            }
            else
            {
                _needToMoveUp = false;
            }
        }

        /// <summary>
        /// The order matters. Pending lock requests become a coroutine first, the gauge moves and
        /// redraws only while unlocked, and a sent rider is snapshotted even while locked.
        /// riderSent is cleared so the snapshot runs once per send.
        /// </summary>
        public void         Update()
        {
            CheckStartOrStopRoutine();

            if (!movementLocked)
            {
                UpdatePosition();
                UpdateColor();
                UpdateImageView();
                UpdatePercentageView();
            }

            if (riderSent)
            {
                GetFinalView();
                riderSent = false;
            }
        }

        /// <summary>
        /// Returns the gauge to its Init state and clears every public flag, then redraws.
        /// UpdateColor depends on movementLocked, which is cleared just before the redraw.
        /// </summary>
        public void         GetToStartState()
        {
            int rand = Random.Range(0, 2);
            if (rand == 0)
            {
                _needToMoveUp = true;
            }
            else
            {
                _needToMoveUp = false;
            }
            _currentFocusPercentage = _parentBehaviour.StartFocusPercentage;
            _changeDirection = true;
            _loseFocus = false;
            _maxFocus = false;

            movementLocked = false;
            helloToCamera = false;
            hyperFocus = false;
            loseFocusStopTime = false;
            hyperFocusStopTime = false;
            riderSent = false;

            UpdateColor();
            UpdateImageView();
            UpdatePercentageView();
        }

        #region Movement Computation

        /// <summary>
        /// Advances focus by speed × Time.deltaTime in one direction; for example 0.3 at 0.02 s
        /// adds 0.006. A step that would cross the top sets focus to exactly 1, plays the positive
        /// feedback and turns down. A step that would cross the floor snaps to it and turns up.
        /// Both edges set _changeDirection, so the next frame draws a new move.
        /// </summary>
        private void         ComputeNextPercentage(float offset, bool moveUp, bool minimumStepApply)
        {
            offset *= Time.deltaTime;

            if (moveUp)
            {
                if (checkIfBorderReachedWithOffset(offset, moveUp, minimumStepApply))
                {
                    _parentBehaviour.PlayFocusPositiveFeedback();

                    _currentFocusPercentage = 1;
                    _needToMoveUp = false;
                    _changeDirection = true;
                    if (_maxFocus)
                    {
                        _maxFocus = false;
                        // Only a hyper-focus climb requests the lock when it tops out; ordinary
                        // climbs just reverse.
                        hyperFocusStopTime = true;
                    }
                }
                else
                {
                    _currentFocusPercentage += offset;
                }
            }
            else
            {
                if (checkIfBorderReachedWithOffset(offset, moveUp, minimumStepApply))
                {
                    // Ordinary down moves stop at MinimumStep. Only the lose-focus dive uses the
                    // LoseFocusStep floor and requests the lose-focus lock.
                    if (minimumStepApply)
                    {
                        _currentFocusPercentage = _parentBehaviour.MinimumStep / 100;
                    }
                    else
                    {
                        _currentFocusPercentage = _parentBehaviour.LoseFocusStep / 100;
                        loseFocusStopTime = true;
                    }

                    _needToMoveUp = true;
                    _changeDirection = true;
                }
                else
                {
                    _currentFocusPercentage -= offset;
                }
            }
        }

        /// <summary>
        /// Tests the step before it is applied. Upward steps are checked against 1, downward steps
        /// against MinimumStep/100 or LoseFocusStep/100, both of which are given in percent.
        /// </summary>
        private bool        checkIfBorderReachedWithOffset(float pOffset, bool moveUp, bool minimumStepApply)
        {
            if (moveUp)
            {
                if (_currentFocusPercentage + pOffset > 1)
                {
                    return true;
                }
            }
            else
            {
                if (minimumStepApply)
                {
                    if (_currentFocusPercentage - pOffset < _parentBehaviour.MinimumStep / 100)
                    {
                        return true;
                    }
                }
                else
                {
                    if (_currentFocusPercentage - pOffset < _parentBehaviour.LoseFocusStep / 100)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion Movement Computation

        #region View Update

        /// <summary>
        /// Applies the outside flags, draws a new move when a direction change is pending, then
        /// steps toward the target. Going up, focus climbs while below pick + move/100 (pick 0.5
        /// and move 25 stop at 0.75). Going down, it falls while above pick − move/100 (down to
        /// 0.25). Reaching the target reverses direction and draws a new move.
        /// </summary>
        private void         UpdatePosition()
        {
            if (!movementLocked)
            {
                if (helloToCamera)
                {
                    _needToMoveUp = false;
                    _loseFocus = true;
                    helloToCamera = false;
                }

                if (hyperFocus)
                {
                    _needToMoveUp = true;
                    _maxFocus = true;
                    hyperFocus = false;
                }

                if (_changeDirection)
                {
                    // _loseFocus is cleared here. So if a direction change is pending when
                    // helloToCamera arrives, the move becomes an ordinary down move of at least
                    // MinimumStep + 1 percent instead of the dive.
                    if (_loseFocus)
                    {
                        // Integer Random.Range excludes its maximum, so with MinimumStep 25 and a
                        // maximum of 30 the move is 26 to 29 percent.
                        _currentPercentageMove = Random.Range((int)_parentBehaviour.MinimumStep + 1, _parentBehaviour.MaximumPercentageByMovement);
                        _loseFocus = false;
                    }
                    else
                    {
                        _currentPercentageMove = Random.Range(_parentBehaviour.MinimumPercentageByMovement, _parentBehaviour.MaximumPercentageByMovement);
                    }
                    _pickCurrentAmount = _currentFocusPercentage;
                    _changeDirection = false;
                }

                if (_needToMoveUp)
                {
                    if (_maxFocus)
                    {
                        ComputeNextPercentage(_moveSpeed, true, false);
                    }
                    else if (_currentFocusPercentage < 1 * ((float)_currentPercentageMove / 100) + _pickCurrentAmount)
                    {
                        ComputeNextPercentage(_moveSpeed, true, false);
                    }
                    else
                    {
                        _needToMoveUp = false;
                        _changeDirection = true;
                    }
                }
                else
                {
                    if (_loseFocus)
                    {
                        ComputeNextPercentage(_moveSpeed, false, false);
                    }
                    else if (_currentFocusPercentage > _pickCurrentAmount - 1 * ((float)_currentPercentageMove / 100))
                    {
                        ComputeNextPercentage(_moveSpeed, false, true);
                    }
                    else
                    {
                        _needToMoveUp = true;
                        _changeDirection = true;
                    }
                }
            }
        }

        private void         UpdateColor()
        {
            if (!movementLocked)
            {
                float r, g, b;

                // Each channel is blended from its constant at focus 0 to 1 at full focus, so the
                // colour reaches (1, 1, 1) when focus is 1.
                r = Mathf.Lerp(0.9254902f, 1f, _currentFocusPercentage);
                g = Mathf.Lerp(0.13333334f, 1f, _currentFocusPercentage);
                b = Mathf.Lerp(0.16078432f, 1f, _currentFocusPercentage);
                _currentColor = new Vector4(r, g, b, 1);
            }
        }

        private void         UpdateImageView()
        {
            _fillImage.fillAmount = _currentFocusPercentage;
            _fillImage.color = _currentColor;
        }

        private void         UpdatePercentageView()
        {
            // For example, 0.756 rounds to 76 and is shown as "76 %".
            int percentageConvert = Mathf.RoundToInt(_currentFocusPercentage * 100);

            _percentageText.text = percentageConvert + " %";
        }

        /// <summary>
        /// Records the unrounded focus and the parent's current traffic area for this rider. It
        /// then fires an FSM event named from the rider number; rider 2 sends "SendRider2".
        /// </summary>
        private void         GetFinalView()
        {
            int             focusLevel = Mathf.RoundToInt(_currentFocusPercentage * 100);
            string          eventName = "SendRider" + _riderNumber;

            finalFocusPercentage = _currentFocusPercentage;
            finalTrafficState = _parentBehaviour.Traffic.currentArea;
            _parentBehaviour.riderFocusFSM.SendEvent(eventName);
            _percentageText.text = focusLevel + " %";
        }

        public void         setFinalFocusPercentageView(int finalPercentageValue)
        {
            _finalPercentageText.text = finalPercentageValue + " %";
        }

        #endregion View Update

        #region Coroutine Stop Check

        /// <summary>
        /// Each raised stop flag replaces routine with a new lock. If both are raised, the
        /// hyper-focus lock is requested last and is the one kept in routine.
        /// </summary>
        private void         CheckStartOrStopRoutine()
        {
            if (loseFocusStopTime)
            {
                routine = _parentBehaviour.LockMovement(LockMovement, _parentBehaviour.LoseFocusLockTime);
            }

            if (hyperFocusStopTime)
            {
                routine = _parentBehaviour.LockMovement(LockMovement, _parentBehaviour.HyperFocusLockTime);
            }

            if (!movementLocked)
            {
                if (routine != null)
                {
                    _parentBehaviour.StopCoroutineMovement(routine);
                }
            }
        }

        #endregion Coroutine Stop Check

        /// <summary>
        /// Locks movement and clears both stop flags that CheckStartOrStopRoutine reacts to. It
        /// then waits the given seconds of scaled game time and unlocks.
        /// </summary>
        public IEnumerator  LockMovement(float seconds)
        {
            movementLocked = true;
            if (loseFocusStopTime)
            {
                loseFocusStopTime = false;
            }
            if (hyperFocusStopTime)
            {
                hyperFocusStopTime = false;
            }
            yield return new WaitForSeconds(seconds);
            movementLocked = false;
        }
    }
}
