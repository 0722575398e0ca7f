/*
 * Simulates a traffic level as a 0..1 value shown on a UI Slider and a localized label. Setting
 * sendMoto makes the value climb by _increasePercentage percent of the range from where it is,
 * after which it drains back to 0. The value's position sets currentArea, which other controllers
 * read. Init must run first to find the Slider and cache the three translations. Each Update then
 * moves the value, pushes it to the slider, recomputes the area and refreshes the label, in that
 * order.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using I2.Loc;

namespace TaldeNix.GALMELIA.Behaviours.Managers.QualifyingPracticeControllers
{
    [System.Serializable]
    public class TrafficController
    {
        #region Private Variables

        /// <summary>
        /// Traffic value, kept between 0 and 1 by the border snaps; it starts at the slider's
        /// minValue.
        /// </summary>
        private float                   _currentSliderValue;
        /// <summary>
        /// Value when the last moto was sent; the climb ends at this value plus
        /// _increasePercentage/100.
        /// </summary>
        private float                   _pickSliderValue;
        private bool                    _needToMoveLeft;
        private bool                    _needToMoveRight;
        private Slider                  _trafficMettterSlider;
        /// <summary>
        /// Cached once in Init from the I2 Localization keys; UpdateStateView only chooses among
        /// these strings.
        /// </summary>
        private string                  _lightTranslation;
        private string                  _normalTranslation;
        private string                  _heavyTranslation;

        #endregion Private Variables

        #region Editor Variables

        #region Metter

        [SerializeField]
        private TextMeshProUGUI         _trafficStateText;
        [Header("Traffic Metter Objects")]
        [SerializeField]
        private GameObject              _trafficMeterObj;

        [Space(10)]
        [Header("Bar")]
        [Tooltip("Vitesse de déplacement de la barre a droite")]
        [SerializeField]
        private float                   _increaseSpeed = 500;

        [Tooltip("Vitesse de déplacement de la barre a gauche")]
        [SerializeField]
        private float                   _cooldownSpeed = 100;
        [Tooltip("Quqnd une moto est envoyée, la valeur du pourcentage de la largeur du traffic metter est ajoutée a la position actulle de la barre (quand la barre est dans sa position initiale, si une moto est envoyée, elle montera donc jusqu'a x pourcent de la largeur du traffic metter")]
        [SerializeField]
        private float                   _increasePercentage = 40;

        #endregion Metter

        #region Area Start Setup

        [Space(10)]
        [Header("Areas")]

        [SerializeField]
        private float                   _greenAreaPercentage = 34;
        [SerializeField]
        private float                   _yellowAreaPercentage = 32;

        #endregion Area Start Setup

        #endregion Editor Variables

        #region Public Variables

        [HideInInspector]
        public bool                     sendMoto;
        [HideInInspector]
        public TrafficArea              currentArea= TrafficArea.Excellent;

        #endregion Public Variables

        /// <summary>
        /// Declared as Bad, Good, Excellent, so their underlying values are 0, 1 and 2.
        /// </summary>
        public enum TrafficArea
        {
            Bad,
            Good,
            Excellent
        }

        public void                     Init(QualifyingPracticeManager behaviour)
        {
            _trafficMettterSlider = _trafficMeterObj.GetComponent<Slider>();
            _currentSliderValue = _trafficMettterSlider.minValue;
            _lightTranslation = LocalizationManager.GetTranslation("Traffic_Light");
            _normalTranslation = LocalizationManager.GetTranslation("Traffic_Normal");
            _heavyTranslation = LocalizationManager.GetTranslation("Traffic_Heavy");
        }

        public void                     Update()
        {
            UpdatePosition();
            UpdateSliderValue();
            UpdateArea();
            UpdateStateView();
        }

        public void                     UpdateStateView()
        {
            switch (currentArea)
            {
                case TrafficArea.Excellent:
                    _trafficStateText.text = _lightTranslation;
                    break;
                case TrafficArea.Good:
                    _trafficStateText.text = _normalTranslation;
                    break;
                case TrafficArea.Bad:
                    _trafficStateText.text = _heavyTranslation;
                    break;
            }
        }

        #region Movement Computation

        /// <summary>
        /// Moves the value by speed × Time.deltaTime. Hitting 1 snaps there and switches to the
        /// leftward cooldown. Hitting 0 snaps there and stops until the next sendMoto.
        /// </summary>
        private void                    ComputeNextSliderValue(float offset, bool moveRight)
        {
            offset *= Time.deltaTime;

            if (moveRight)
            {
                if (checkIfBorderReachedWithOffset(offset, moveRight))
                {
                    _currentSliderValue = 1; 
                    _needToMoveRight = false;
                    _needToMoveLeft = true;
                }
                else
                {
                    _currentSliderValue += offset;
                }
            }
            else
            {
                if (checkIfBorderReachedWithOffset(offset, moveRight))
                {
                    _currentSliderValue = 0;
                    _needToMoveLeft = false;
                }
                else
                {
                    _currentSliderValue -= offset;
                }
            }
        }

        private bool                    checkIfBorderReachedWithOffset(float pOffset, bool moveRight)
        {
            if(moveRight)
            {
                if (_currentSliderValue + pOffset > 1)
                {
                    return true;
                }
            }
            else
            {
                if (_currentSliderValue - pOffset < 0)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Movement Computation

        #region View Update

        private void                    UpdatePosition()
        {
            // A new send restarts the climb from the current value, even mid-cooldown.
            // _needToMoveLeft may still be true, but the right-move branch is checked first.
            if(sendMoto)
            {
                _pickSliderValue = _currentSliderValue;
                sendMoto = false;
                _needToMoveRight = true;
            }

            if (_needToMoveRight || _needToMoveLeft)
            {
                if (_needToMoveRight)
                {
                    // For example, pick 0.2 with 40 percent climbs while below 0.6, then cools
                    // down to 0.
                    if (_currentSliderValue < (_increasePercentage / 100) + _pickSliderValue)
                    {
                        ComputeNextSliderValue(_increaseSpeed, true);
                    }
                    else
                    {
                        _needToMoveRight = false;
                        _needToMoveLeft = true;
                    }
                }
                else
                {
                    ComputeNextSliderValue(_cooldownSpeed, false);
                }
            }
        }

        private void                    UpdateSliderValue()
        {
            _trafficMettterSlider.value = _currentSliderValue;
        }

        /// <summary>
        /// With 34 and 32, values below 0.34 give Excellent (light label), below 0.66 give Good
        /// (normal), and anything higher gives Bad (heavy).
        /// </summary>
        private void                    UpdateArea()
        {
            if (_currentSliderValue < _greenAreaPercentage / 100)
            {
                currentArea = TrafficArea.Excellent;
            }
            else if (_currentSliderValue < (_greenAreaPercentage + _yellowAreaPercentage) / 100)
            {
                currentArea = TrafficArea.Good;
            }
            else
            {
                currentArea = TrafficArea.Bad;
            }
        }

        #endregion View Update
    }
}
