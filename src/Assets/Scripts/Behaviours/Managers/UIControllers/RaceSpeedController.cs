/*
 * Drives the race's pause and speed buttons. Start builds a speed table of normal speed plus two
 * inspector factors and hooks up both buttons. After that, the speed button cycles through the
 * table and the pause button toggles between 0 and the selected entry. The chosen index is kept
 * across pauses, and the pause button's normal colour is cached in UIManager's shared dictionary.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers
{
    [Serializable]
    public class RaceSpeedController
    {
        [SerializeField, Header("Boutons"), Tooltip("Bouton pause")] private Button _pauseBtn = null;
        [SerializeField, Tooltip("Bouton pause")] private Button _speedBtn = null;

        [SerializeField, Space(10), Header("Facteurs de vitesse"), Tooltip("2e facteur de vitesse")] private float _2ndSpeedFactor = default;
        [SerializeField, Tooltip("3e facteur de vitesse")] private float _3rdSpeedFactor = default;

        /// <summary>
        /// The speed table is built in Start; the click handlers index into it and are registered
        /// there too.
        /// </summary>
        private float[] _raceSpeeds;
        private int _raceSpeedsIndex = default;

        #region Accessors
        public Button PauseBtn { get { return _pauseBtn; } }
        public Button SpeedBtn { get { return _speedBtn; } }
        public float SecondSpeedFactor { get { return _2ndSpeedFactor; } }
        public float ThirdSpeedFactor { get { return _3rdSpeedFactor; } }
        #endregion

        #region Start
        public void Start(UIManager pUIManager)
        {
            _raceSpeeds = new float[] { 1.0f, _2ndSpeedFactor, _3rdSpeedFactor };

            _pauseBtn.onClick.AddListener(() => OnClickPause(_pauseBtn));
            _speedBtn.onClick.AddListener(() => OnClickSpeed(_speedBtn));
        }
        #endregion

        #region Pause & Speed Methods
        void OnClickPause(Button pPauseBtn)
        {
            //la vitesse doit switcher entre pause et la vitesse de la derniere clicke+
            if (RaceManager.paused)
            {
                // Resumes at the last chosen speed rather than at 1, since the index does not
                // change while paused.
                RaceManager.setRaceSpeed(_raceSpeeds[_raceSpeedsIndex]);
            }
            else
            {
                RaceManager.setRaceSpeed(0);
            }
            updatePauseBtnState();
        }

        void OnClickSpeed(Button pSpeedBtn)
        {
            // Increments, then wraps to 0 on reaching the table length: index 2 becomes 3, which
            // equals the length 3, so it returns to 0.
            _raceSpeedsIndex = (_raceSpeedsIndex += 1) == _raceSpeeds.Length ? 0 : _raceSpeedsIndex;
            updateSpeedBtnValue(pSpeedBtn);
            RaceManager.setRaceSpeed(_raceSpeeds[_raceSpeedsIndex]);
        }
        #endregion

        //Private Methods
        #region Update Button Methods
        void updateSpeedBtnValue(Button pSpeedBtn)
        {
            // The label is the rounded factor, but entries past the first show at least x2, so a
            // factor of 1.4 reads "x2" while index 0 reads "x1".
            var roundedValue = Mathf.RoundToInt(_raceSpeeds[_raceSpeedsIndex]);
            if (_raceSpeedsIndex != 0)
            {
                roundedValue = roundedValue >= 2 ? roundedValue : 2;
            }
            pSpeedBtn.GetComponentInChildren<TextMeshProUGUI>().text = "x" + roundedValue;
        }

        public void updatePauseBtnState()
        {
            if (RaceManager.paused)
            {
                // The unpressed colour is cached the first time the button is shown pressed, so it
                // can be restored later.
                if (!UIManager.normalButtonColors.ContainsKey(_pauseBtn))
                {
                    UIManager.normalButtonColors[_pauseBtn] = _pauseBtn.image.color;
                }

                _pauseBtn.image.color = UIManager.pressedBtnColor;
            }
            else
            {
                if (!UIManager.normalButtonColors.ContainsKey(_pauseBtn))
                {
                    // With nothing cached, the colour was never changed here, so there is nothing
                    // to restore.
                    return;
                }

                _pauseBtn.image.color = UIManager.normalButtonColors[_pauseBtn];
            }
        }
        #endregion

        /// <summary>
        /// Forces normal speed and resets the index, so the label reads x1 and the next speed click
        /// moves to the second factor.
        /// </summary>
        public void setSpeed1()
        {
            RaceManager.setRaceSpeed(1);
            _raceSpeedsIndex = 0;
            updateSpeedBtnValue(_speedBtn);
        }
    }
}
