/*
 * Moves a focus bar up and down inside a UI meter in world space, by random amounts between set
 * bounds. Init sizes the meter and bar and records the bar's y, which the edge formulas treat as
 * the meter's vertical centre. Each Update calls UpdatePosition. That method draws a move whenever
 * the direction changes and steps the bar with MoveBar until it reaches the target or an edge. At
 * an edge, checkIfBorderReachedWithOffset decides whether to snap. Movement is paused through the
 * static movementLocked, which every instance shares.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.QualifyingPracticeControllers
{
    [System.Serializable]
    public class FocusRiderController
    {
        #region Private Variables

        /// <summary>
        /// Centre reference for all edge limits. The top stop is start + H/2 − barH/2, which is
        /// start + 278 with the defaults.
        /// </summary>
        private float                                       _startPositionBarOnY;
        /// <summary>
        /// Bar y at the last direction change; moves are measured from it.
        /// </summary>
        private float                                       _pickPositionBarOnY;
        private int                                         _currentPercentageMove;
        private bool                                        _loseFocus;
        private bool                                        _maxFocus;

        #endregion Private Variables

        #region Editor Variables

        #region Metter

        [SerializeField]
        private float                                       _focusMeterWidth = 100;
        [SerializeField]
        private float                                       _focusMeterHeight = 600;
        [Header("Focus Rider Metter")]
        [SerializeField]
        private GameObject                                  _focusMeterObj;

        [SerializeField]
        private float                                       _barFocusWidth = 161;
        [SerializeField]
        private float                                       _barFocusHeight = 44;
        [SerializeField]
        private float                                       _barMoveSpeed = 10;
        [SerializeField]
        private int                                         _minimumPercentageByMovement = 20;
        [SerializeField]
        private int                                         _maximumPercentageByMovement = 30;
        /// <summary>
        /// Percent of the meter height, counted from its bottom, below which an ordinary down move
        /// is stopped. 25 puts the floor at start − 128 with the default sizes (150 − 300 + 22).
        /// </summary>
        [SerializeField]
        private float                                       _minimumStep = 25;
        [Space(10)]
        [Header("Bar")]
        [SerializeField]
        private GameObject                                  _barFocusObj;

        [Space(10)]
        [Header("Events")]

        [SerializeField]
        private float                                       _loseFocusStep;

        private bool                                        _needToMoveUp = true;
        private bool _changeDirection = true;

        #endregion Metter

        #endregion Editor Variables

        #region Public Variables

        /// <summary>
        /// Static, so setting it freezes every FocusRiderController at once.
        /// </summary>
        public static bool                                  movementLocked = false;

        #endregion Public Variables

        public void                 Init(QualifyingPracticeManager behaviour)
        {
            _focusMeterObj.GetComponent<RectTransform>().sizeDelta = new Vector2(_focusMeterWidth, _focusMeterHeight);
            _barFocusObj.GetComponent<RectTransform>().sizeDelta = new Vector2(_barFocusWidth, _barFocusHeight);
            _startPositionBarOnY = _barFocusObj.transform.position.y;
        }

        public void                 Update()
        {
            UpdatePosition();
        }

        #region Movement Computation

        /// <summary>
        /// Steps the bar by speed × Time.deltaTime along its local y axis (Translate defaults to
        /// Space.Self), while the limits are tested on world y. A step that would pass the top
        /// snaps the bar to the top stop and turns it down. A step that would pass the active floor
        /// snaps the bar to that floor and turns it up. Both cases set _changeDirection, so
        /// UpdatePosition draws a new move.
        /// </summary>
        private void MoveBar(float offset, bool moveUp, bool minimumStepApply)
        {
            offset *= Time.deltaTime;

            if(moveUp)
            {
                if(checkIfBorderReachedWithOffset(offset, moveUp, minimumStepApply))
                {
                    _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _startPositionBarOnY + (_focusMeterHeight / 2) - (_barFocusHeight / 2), _barFocusObj.transform.position.z);
                    _needToMoveUp = false;
                    _changeDirection = true;

                    if (_maxFocus)
                    {
                        _maxFocus = false;
                    }
                }
                else
                {
                    _barFocusObj.transform.Translate(0, offset, 0);
                }
            }

            else
            {
                if(checkIfBorderReachedWithOffset(offset, moveUp, minimumStepApply))
                {
                    if(minimumStepApply)
                    {
                        // Floor y is meter bottom + step% × H + barH/2, so the bar's bottom edge
                        // rests on the step line.
                        _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _startPositionBarOnY + (_minimumStep / 100 * _focusMeterHeight) - (_focusMeterHeight / 2) + _barFocusHeight / 2, _barFocusObj.transform.position.z);
                    }
                    else
                    {
                        _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _startPositionBarOnY + (_loseFocusStep / 100 * _focusMeterHeight) - (_focusMeterHeight / 2) + _barFocusHeight / 2, _barFocusObj.transform.position.z);
                    }

                    _needToMoveUp = true;
                    _changeDirection = true;
                }
                else
                {
                    _barFocusObj.transform.Translate(0, -offset, 0);
                }
            }
        }

        /// <summary>
        /// Uses the same limits as MoveBar's snaps, tested on the would-be y before the bar moves.
        /// </summary>
        private bool checkIfBorderReachedWithOffset(float pOffset, bool moveUp, bool minimumStepApply)
        {
            if(moveUp)
            {
                if(_barFocusObj.transform.position.y + pOffset > _startPositionBarOnY + (_focusMeterHeight / 2) - (_barFocusHeight / 2))
                {
                    return true;
                }
            }
            else
            {
                if(minimumStepApply)
                {
                    if(_barFocusObj.transform.position.y - pOffset < _startPositionBarOnY + (_minimumStep / 100 * _focusMeterHeight) - (_focusMeterHeight / 2) + _barFocusHeight / 2)
                    {
                        return true;
                    }
                }

                else
                {
                    if(_barFocusObj.transform.position.y - pOffset < _startPositionBarOnY + (_loseFocusStep / 100 * _focusMeterHeight) -(_focusMeterHeight / 2) + _barFocusHeight / 2)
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
        /// When a direction change is pending, draws a move size and records the current y as the
        /// pick. The bar then steps up while y &lt; pick + H × move/100 (pick 0 with move 20 goes
        /// up to 120), and down while y &gt; pick − H × move/100. Reaching the target reverses
        /// direction and draws again. A max-focus climb and a lose-focus dive ignore the target and
        /// run to the edge.
        /// </summary>
        private void                UpdatePosition()
        {
            if (!movementLocked)
            {
                if (_changeDirection)
                {
                    if (_loseFocus)
                    {
                        // Integer Random.Range excludes its maximum, so with _minimumStep 25 and a
                        // maximum of 30 the move is 26 to 29 percent.
                        _currentPercentageMove = Random.Range((int)_minimumStep + 1, _maximumPercentageByMovement);
                        _loseFocus = false;
                    }
                    else
                    {
                        // With the defaults this is 20 to 29 percent of the meter height, that is
                        // 120 to 174 units.
                        _currentPercentageMove = Random.Range(_minimumPercentageByMovement, _maximumPercentageByMovement);
                    }
                    _pickPositionBarOnY = _barFocusObj.transform.position.y;
                    _changeDirection = false;
                }

                if (_needToMoveUp)
                {
                    if (_maxFocus)
                    {
                        MoveBar(_barMoveSpeed, true, false);
                    }
                    else if (_barFocusObj.transform.position.y < (_focusMeterHeight * ((float)_currentPercentageMove / 100)) + _pickPositionBarOnY)
                    {
                        MoveBar(_barMoveSpeed, true, false);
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
                        MoveBar(_barMoveSpeed, false, false);
                    }
                    else if (_barFocusObj.transform.position.y > _pickPositionBarOnY - (_focusMeterHeight * ((float)_currentPercentageMove / 100)))
                    {
                        MoveBar(_barMoveSpeed, false, true);
                    }
                    else
                    {
                        _needToMoveUp = true;
                        _changeDirection = true;
                    }
                }
            }
        }

        #endregion View Update
    }
}
