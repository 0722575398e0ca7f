/*
 * Shows, for two bikes with three cooldown slots each, how far a waiting period has progressed as
 * a fill bar, and how many rounds remain as localized text. Init must run first, because it pulls
 * the Image component from each serialized GameObject into the private fill fields that the Image
 * properties return. A caller then takes one matching image and text from the properties. It
 * passes them to UpdateExpectationPartViews with the remaining cooldown and the full period, or
 * passes the image to resetExpectationFillAmount to empty a bar.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using I2.Loc;

namespace TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers
{
    [System.Serializable]
    public class ExpectationPartsController
    {
        /// <summary>
        /// The six fill Image fields are not serialized. They stay null until Init copies them from
        /// the matching cooldown objects, so the Image properties also return null before then.
        /// </summary>
        private Image _Bike1CENMonthCooldownFillImage;

        private Image _Bike1CEXMonthCooldownFillImage;

        private Image _Bike1TSPMonthCooldownFillImage;

        private Image _Bike2CENMonthCooldownFillImage;

        private Image _Bike2CEXMonthCooldownFillImage;

        private Image _Bike2TSPMonthCooldownFillImage;

        [Header("Bike 1 Objects")]
        
        [SerializeField]
        private GameObject _Bike1CENMonthCooldownObj;

        [SerializeField]
        private GameObject _Bike1CEXMonthCooldownObj;

        [SerializeField]
        private GameObject _Bike1TSPMonthCooldownObj;

        [Space(10)]
        [Header("Bike 1 Text fields")]
        [SerializeField]
        private TextMeshProUGUI _Bike1CENAvailableValueText;

        [SerializeField]
        private TextMeshProUGUI _Bike1CEXAvailableValueText;

        [SerializeField]
        private TextMeshProUGUI _Bike1TSPAvailableValueText;

        [Space(10)]
        [Header("Bike 2 Objects")]

        [SerializeField]
        private GameObject _Bike2CENMonthCooldownObj;

        [SerializeField]
        private GameObject _Bike2CEXMonthCooldownObj;

        [SerializeField]
        private GameObject _Bike2TSPMonthCooldownObj;

        [Space(10)]
        [Header("Bike 2 Text fields")]
        [SerializeField]
        private TextMeshProUGUI _Bike2CENAvailableValueText;

        [SerializeField]
        private TextMeshProUGUI _Bike2CEXAvailableValueText;

        [SerializeField]
        private TextMeshProUGUI _Bike2TSPAvailableValueText;

        public Image Bike1CENMonthCooldownFillImage
        {
            get { return _Bike1CENMonthCooldownFillImage; }
        }

        public TextMeshProUGUI Bike1CENAvailableValueText
        {
            get { return _Bike1CENAvailableValueText; }
        }

        public Image Bike1CEXMonthCooldownFillImage
        {
            get { return _Bike1CEXMonthCooldownFillImage; }
        }

        public TextMeshProUGUI Bike1CEXAvailableValueText
        {
            get { return _Bike1CEXAvailableValueText; }
        }

        public Image Bike1TSPMonthCooldownFillImage
        {
            get { return _Bike1TSPMonthCooldownFillImage; }
        }

        public TextMeshProUGUI Bike1TSPAvailableValueText
        {
            get { return _Bike1TSPAvailableValueText; }
        }

        public Image Bike2CENMonthCooldownFillImage
        {
            get { return _Bike2CENMonthCooldownFillImage; }
        }

        public TextMeshProUGUI Bike2CENAvailableValueText
        {
            get { return _Bike2CENAvailableValueText; }
        }

        public Image Bike2CEXMonthCooldownFillImage
        {
            get { return _Bike2CEXMonthCooldownFillImage; }
        }

        public TextMeshProUGUI Bike2CEXAvailableValueText
        {
            get { return _Bike2CEXAvailableValueText; }
        }

        public Image Bike2TSPMonthCooldownFillImage
        {
            get { return _Bike2TSPMonthCooldownFillImage; }
        }

        public TextMeshProUGUI Bike2TSPAvailableValueText
        {
            get { return _Bike2TSPAvailableValueText; }
        }

        public void Init(OrderPartsManager behaviour)
        {
            // GetComponent returns null when an object has no Image, which leaves the field null
            // and makes a later fill update on that bar throw a NullReferenceException.
            this._Bike1CENMonthCooldownFillImage = this._Bike1CENMonthCooldownObj.GetComponent<Image>();
            this._Bike1CEXMonthCooldownFillImage = this._Bike1CEXMonthCooldownObj.GetComponent<Image>();
            this._Bike1TSPMonthCooldownFillImage = this._Bike1TSPMonthCooldownObj.GetComponent<Image>();
            
            this._Bike2CENMonthCooldownFillImage = this._Bike2CENMonthCooldownObj.GetComponent<Image>();
            this._Bike2CEXMonthCooldownFillImage = this._Bike2CEXMonthCooldownObj.GetComponent<Image>();
            this._Bike2TSPMonthCooldownFillImage = this._Bike2TSPMonthCooldownObj.GetComponent<Image>();
        }

        /// <summary>
        /// The bar shows elapsed time as a fraction of the full period. With a period of 4 and 1
        /// round left, fill is (4 - 1) / 4 = 0.75; with 4 rounds left it is 0. The float cast
        /// applies to the difference before dividing, so this is not integer division, which would
        /// give 0 for every partial value. The period must be above zero for a meaningful fraction.
        /// </summary>
        public void UpdateExpectationPartViews(Image choiceImage, TextMeshProUGUI choiceText, int choiceCurrentMonthCooldown, int currentExpectationPartMonth)
        {
            choiceImage.fillAmount = (float)(currentExpectationPartMonth - choiceCurrentMonthCooldown) / currentExpectationPartMonth;

            // The translated template is stored in the text and then passed back as the format, so
            // SetText replaces its {0} with the remaining cooldown.
            choiceText.text = LocalizationManager.GetTranslation("Arrive in {0} Round(s)");
            choiceText.SetText(choiceText.text, (float)choiceCurrentMonthCooldown);
        }

        /// <summary>
        /// Only the bar is emptied; the rounds text keeps its last value.
        /// </summary>
        public void resetExpectationFillAmount(Image choiceImage)
        {
            choiceImage.fillAmount = 0;
        }
    }
}
