/*
 * Turns a whole-number slider position into an amount of money invested and a bonus chance, both
 * rising in fixed steps from configured minimums toward configured maximums. Init must run once
 * before use. It derives the step count and per-step chance from the balancing fields, sets up the
 * slider, hooks the slider's change event, and shows the minimums. Each later slider move
 * recomputes CurrentMoneyInvested and CurrentBonusChance and rewrites both texts, while
 * UpdatePartTypeText sets the part label and icon on its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers
{
    [System.Serializable]
    public class MoneyInvestedController
    {
        private int _moneyToInvest;

        private int _partChanceToGain;

        private int _currentMoneyInvested;
        public int CurrentMoneyInvested
        {
            get { return _currentMoneyInvested; }
        }

        private int _currentBonusChance;
        public int CurrentBonusChance
        {
            get { return _currentBonusChance; }
        }

        private int _currentSliderValue;

        private int _sliderStep;

        private float _partChanceStep;

        [Header("Objects")]

        [SerializeField]
        private Slider _sliderMoneyInvested;

        public Slider SliderMoneyInvested
        {
            get { return _sliderMoneyInvested; }
        }

        [Space(10)]
        [Header("Images")]

        [SerializeField]
        private Image _partTypeIcon;

        [Space(10)]
        [Header("Parts Icons")]

        [SerializeField]
        private Sprite _cornerEntryIcon;

        [SerializeField]
        private Sprite _cornerExitIcon;

        [SerializeField]
        private Sprite _topSpeedIcon;

        [Space(10)]
        [Header("Text fields")]

        [SerializeField]
        private TextMeshProUGUI _moneyInvestedText;

        [SerializeField]
        private TextMeshProUGUI _partRarityBonusText;

        [SerializeField]
        private TextMeshProUGUI _partTypeText;

        [Space(10)]
        [Header("Game Balancing")]

        [SerializeField]
        private int _minimumMoneyInvested;

        [SerializeField]
        private int _maximumMoneyInvested;

        [SerializeField]
        private int _moneyStep;

        [SerializeField]
        private int _minimumPartChance;

        [SerializeField]
        private int _maximumPartChance;

        public void Init(OrderPartsMenuManager behaviour)
        {
            _moneyToInvest = _maximumMoneyInvested - _minimumMoneyInvested;
            _partChanceToGain = _maximumPartChance - _minimumPartChance;

            _sliderMoneyInvested.onValueChanged.AddListener(delegate {
                UpdateMoneyInvestedAndBonusChance();
            });

            // Integer division gives the number of slider positions: min 100, max 1000 and step
            // 100 yield 9. If the range is not a multiple of the step, the remainder is lost, so
            // the top position stops below the maximum. A step of 0 throws DivideByZeroException.
            _sliderStep = _moneyToInvest / _moneyStep;
            _sliderMoneyInvested.minValue = 0;
            _sliderMoneyInvested.maxValue = _sliderStep;
            _sliderMoneyInvested.wholeNumbers = true;

            // This is the chance added per slider position, kept as a float because it need not be
            // whole. Chances from 5 to 50 over 10 positions give 4.5.
            _partChanceStep = (float)_partChanceToGain / (float)_sliderStep;

            // Starting values match slider position 0 so the getters and texts agree before the
            // first change event arrives.
            _currentMoneyInvested = _minimumMoneyInvested;
            _currentBonusChance = _minimumPartChance;

            _moneyInvestedText.text = _minimumMoneyInvested.ToString() + " $";
            _partRarityBonusText.text = _minimumPartChance.ToString() + " %";
        }

        /// <summary>
        /// Any other part type falls to the default and leaves the previous label and icon in
        /// place.
        /// </summary>
        public void UpdatePartTypeText(OrderPartsManager.PartType partType)
        {
            switch(partType)
            {
                case OrderPartsManager.PartType.CornerEntryPart:
                    _partTypeText.text = "Corner Entry";
                    _partTypeIcon.sprite = _cornerEntryIcon;
                    break;
                case OrderPartsManager.PartType.CornerExitPart:
                    _partTypeText.text = "Corner Exit";
                    _partTypeIcon.sprite = _cornerExitIcon;
                    break;
                case OrderPartsManager.PartType.TopSpeedPart:
                    _partTypeText.text = "Top Speed";
                    _partTypeIcon.sprite = _topSpeedIcon;
                    break;
                default:
                    break;
            }

        }

        private void UpdateMoneyInvestedAndBonusChance()
        {
            // The cast cannot drop a fraction because Init sets wholeNumbers on the slider.
            _currentSliderValue = (int)_sliderMoneyInvested.value;
            _currentMoneyInvested = _minimumMoneyInvested + _moneyStep * _currentSliderValue;
            // Mathf.RoundToInt sends halves to the even integer. With minimum 5 and 4.5 per step,
            // position 1 gives 5 + 4 = 9 and position 3 gives 5 + 14 = 19. Money at position 3,
            // with minimum 100 and step 100, is 400.
            _currentBonusChance = _minimumPartChance + Mathf.RoundToInt(_partChanceStep * _currentSliderValue);

            _moneyInvestedText.text = _currentMoneyInvested.ToString() + " $";
            _partRarityBonusText.text = _currentBonusChance.ToString() + " %";

        }

    }
}
