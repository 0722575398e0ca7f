/*
 * Moves a UI bar up and down inside a meter in a random walk. The step size depends on a
 * three-state area, and the area changes as the bar drifts away from or back toward its starting
 * height. Init sizes the meter and bar and records the bar's starting y, which every later
 * distance is measured from. Each UpdatePosition call may randomly flip direction after a
 * cooldown, then runs CheckIfBorderReached to flip direction or change area, then MoveBar to apply
 * the step. _currentArea and _moveToUp are the state these three methods share, so UpdatePosition
 * must only be called after Init.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.QualifyingPracticeControllers._OLD
{
    [System.Serializable]
    public class OldFocusController
    {
        #region Private Variables

        /// <summary>
        /// Bar y captured by Init. Every distance check and the edge snap measure from it, so the
        /// usable range is this value plus or minus _focusMeterHeight/2.
        /// </summary>
        private float                               _startPositionBarOnY;
        /// <summary>
        /// Frames since the last random direction flip. Init fills it to the cooldown, so the very
        /// first UpdatePosition may already flip.
        /// </summary>
        private int                                 _counterFrame;

        #endregion Private Variables

        #region Editor Variables

        #region Metter

        [SerializeField]
        private float                               _focusMeterWidth = 100;
        [SerializeField]
        private float                               _focusMeterHeight = 600;
        [Header("Focus Rider Metter")]
        [SerializeField]
        private GameObject                          _focusMeterObj;

        [SerializeField]
        private float                               _barFocusWidth = 161;
        [SerializeField]
        private float                               _barFocusHeight = 44;
        [SerializeField]
        private TrafficController.TrafficArea       _currentArea = TrafficController.TrafficArea.Good;
        [SerializeField]
        private float                               _greenAreaMoveOffset = 1;
        [SerializeField]
        private float                               _yellowAreaMoveOffset = 1;
        [SerializeField]
        private float                               _redAreaMoveOffset = 1;
        [SerializeField]
        private float                               _randomPlusOrMinus = 4;
        [Space(10)]
        [Header("Bar")]
        [SerializeField]
        private GameObject                          _barFocusObj;
        [SerializeField]
        private int                                 _directionChangeCooldown = 20;
        [SerializeField]
        private bool                                _moveToUp = true;

        #endregion Metter

        #region Area Start Setup

        [Space(10)]
        [Header("Areas Percentage")]

        [SerializeField]
        private float                               _yellowAreaPercentage = 32;

        #endregion Area Start Setup

        #endregion Editor Variables

        public  TrafficController.TrafficArea       CurrentArea { get { return _currentArea; } }

        public OldFocusController() { }

        public void Init(QualifyingPracticeManager behaviour)
        {
            _focusMeterObj.GetComponent<RectTransform>().sizeDelta = new Vector2(_focusMeterWidth, _focusMeterHeight);
            _barFocusObj.GetComponent<RectTransform>().sizeDelta = new Vector2(_barFocusWidth, _barFocusHeight);
            _startPositionBarOnY = _barFocusObj.transform.position.y;
            _counterFrame = _directionChangeCooldown;
        }

        /// <summary>
        /// Picks a random step around the current area's base offset and applies it in the current
        /// direction. If the step would carry the bar more than half the meter height from the
        /// start y, the bar is instead snapped exactly to that edge, on the side the overshoot
        /// points to.
        /// </summary>
        public void     MoveBar()
        {
            float offset = 0;

            switch (_currentArea)
            {
                case TrafficController.TrafficArea.Excellent:
                    offset = Random.Range(_greenAreaMoveOffset - _randomPlusOrMinus, _greenAreaMoveOffset + _randomPlusOrMinus);
                    break;
                case TrafficController.TrafficArea.Good:
                    offset = Random.Range(_yellowAreaMoveOffset - _randomPlusOrMinus, _yellowAreaMoveOffset + _randomPlusOrMinus);
                    break;
                case TrafficController.TrafficArea.Bad:
                    offset = Random.Range(_redAreaMoveOffset - _randomPlusOrMinus, _redAreaMoveOffset + _randomPlusOrMinus);
                    break;
            }

            if (_moveToUp)
            {
                if (checkIfBorderReachedWithOffset(offset))
                {
                    // Mathf.Sign of the would-be distance selects the top or bottom edge. For
                    // example, start 0, y 298 and offset 5 give +1, so y becomes 300.
                    _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _startPositionBarOnY + Mathf.Sign(_barFocusObj.transform.position.y + offset - _startPositionBarOnY) * (_focusMeterHeight / 2), _barFocusObj.transform.position.z);
                }
                else
                {
                    _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _barFocusObj.transform.position.y + offset, _barFocusObj.transform.position.z);
                }
            }
            else
            {
                if (checkIfBorderReachedWithOffset(offset))
                {
                    _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _startPositionBarOnY + Mathf.Sign(_barFocusObj.transform.position.y - offset - _startPositionBarOnY) * (_focusMeterHeight / 2), _barFocusObj.transform.position.z);
                }
                else
                {
                    // Moving down subtracts the step, so a negative step drawn from the
                    // plus-or-minus spread raises the bar.
                    _barFocusObj.transform.position = new Vector3(_barFocusObj.transform.position.x, _barFocusObj.transform.position.y - offset, _barFocusObj.transform.position.z);
                }
            }
        }

        /// <summary>
        /// Compares the bar's distance from the start y with the meter edge (half the height) and
        /// the Good band half-height, and updates direction or area from that. It reads the
        /// position left by the previous MoveBar.
        /// </summary>
        public void     CheckIfBorderReached()
        {
            float offset = 0;
            // Half of the Good band height: 600 × 0.32 / 2 = 96 with the defaults.
            float yellowAreaToReach = (_focusMeterHeight * (_yellowAreaPercentage / 100)) / 2;
            offset = Mathf.Abs(_barFocusObj.transform.position.y - _startPositionBarOnY);

            switch (_currentArea)
            {
                // Outside Good, the bar reverses at the meter edge and falls back to Good once it
                // is again within the band.
                case TrafficController.TrafficArea.Excellent:
                case TrafficController.TrafficArea.Bad:
                    if (offset > _focusMeterHeight / 2)
                    {
                        if (_moveToUp)
                        {
                            _moveToUp = false;
                        }
                        else
                        {
                            _moveToUp = true;
                        }
                    }
                    else if (offset < yellowAreaToReach)
                    {
                        _currentArea = TrafficController.TrafficArea.Good;
                    }
                    break;
                case TrafficController.TrafficArea.Good:
                    // On leaving the band, a coin flip (Random.Range(0, 2) gives 0 or 1) either
                    // reverses the bar back into the band or keeps it going and changes the area:
                    // upward into Bad, downward into Excellent.
                    if (offset > yellowAreaToReach)
                    {
                        int   newValue = Random.Range(0, 2);

                        if (_moveToUp)
                        {
                            if (newValue == 0)
                            {
                                _moveToUp = false;
                            }
                            else
                            {
                                _currentArea = TrafficController.TrafficArea.Bad;
                            }
                        }
                        else
                        {
                            if (newValue == 0)
                            {
                                _moveToUp = true;
                            }
                            else
                            {
                                _currentArea = TrafficController.TrafficArea.Excellent;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Once the counter has reached _directionChangeCooldown, each call has a 1 in 8 chance
        /// (Random.Range(0, 8) yields 0 to 7) to flip direction and restart the count. The counter
        /// does not advance while it is at or above the cooldown.
        /// </summary>
        public void     UpdatePosition()
        {
            if (_counterFrame >= _directionChangeCooldown)
            {
                int   newValue = Random.Range(0, 8);

                if (newValue == 0)
                {
                    if (_moveToUp)
                    {
                        _moveToUp = false;
                    }
                    else
                    {
                        _moveToUp = true;
                    }
                    _counterFrame = 0;
                }
            }
            else
            {
                _counterFrame++;
            }
            // The check runs before MoveBar, so area and direction reflect the position left by
            // the previous frame's move.
            CheckIfBorderReached();
            MoveBar();
        }

        #region Border Offset Check

        /// <summary>
        /// Predicts whether applying pOffset in the current direction would put the bar more than
        /// half the meter height from the start y, on either side.
        /// </summary>
        private bool    checkIfBorderReachedWithOffset(float pOffset)
        {
            float   offset = 0;

            if (_moveToUp)
            {
                offset = Mathf.Abs((_barFocusObj.transform.position.y + pOffset) - _startPositionBarOnY);
                if (offset > _focusMeterHeight / 2)
                {
                    return true;
                }
            }
            else
            {
                offset = Mathf.Abs((_barFocusObj.transform.position.y - pOffset) - _startPositionBarOnY);
                if (offset > _focusMeterHeight / 2)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Border Offset Check
    }
}
