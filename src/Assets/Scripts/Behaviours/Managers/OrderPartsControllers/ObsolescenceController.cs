/*
 * Shows, for two bikes with three part slots each, how much of a part's usable time remains as a
 * fill bar, and how many rounds are left before it becomes obsolete as localized text. Init must
 * run before the Image properties are read, because it pulls each Image component from its
 * serialized GameObject into the private fill fields. A caller takes one matching image and text
 * from the properties. It passes them to UpdateObsolescencePartViews with the remaining rounds and
 * the part's full use time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using I2.Loc;

namespace TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers
{
    [System.Serializable]
    public class ObsolescenceController
    {
        /// <summary>
        /// These fill fields are not serialized and remain null until Init sets them.
        /// </summary>
        private Image _Bike1CENObsolescenceFillImage;

        private Image _Bike1CEXObsolescenceFillImage;

        private Image _Bike1TSPObsolescenceFillImage;

        private Image _Bike2CENObsolescenceFillImage;

        private Image _Bike2CEXObsolescenceFillImage;

        private Image _Bike2TSPObsolescenceFillImage;

        [Header("Bike 1 Objects")]
        [SerializeField]
        private GameObject _Bike1CENObsolescenceObj;

        [SerializeField]
        private GameObject _Bike1CEXObsolescenceObj;

        [SerializeField]
        private GameObject _Bike1TSPObsolescenceObj;

        [Space(10)]
        [Header("Bike 1 Obsolescence Text fields")]
        [SerializeField]
        private TextMeshProUGUI _Bike1CENObsolescenceText;

        [SerializeField]
        private TextMeshProUGUI _Bike1CEXObsolescenceText;

        [SerializeField]
        private TextMeshProUGUI _Bike1TSPObsolescenceText;

        [Space(10)]
        [Header("Bike 2 Objects")]

        [SerializeField]
        private GameObject _Bike2CENObsolescenceObj;

        [SerializeField]
        private GameObject _Bike2CEXObsolescenceObj;

        [SerializeField]
        private GameObject _Bike2TSPObsolescenceObj;

        [Space(10)]
        [Header("Bike 2 Obsolescence Text fields")]
        [SerializeField]
        private TextMeshProUGUI _Bike2CENObsolescenceText;

        [SerializeField]
        private TextMeshProUGUI _Bike2CEXObsolescenceText;

        [SerializeField]
        private TextMeshProUGUI _Bike2TSPObsolescenceText;

        public Image Bike1CENObsolescenceFillImage
        {
            get { return _Bike1CENObsolescenceFillImage; }
        }

        public TextMeshProUGUI Bike1CENObsolescenceText
        {
            get { return _Bike1CENObsolescenceText; }
        }

        public Image Bike1CEXObsolescenceFillImage
        {
            get { return _Bike1CEXObsolescenceFillImage; }
        }

        public TextMeshProUGUI Bike1CEXObsolescenceText
        {
            get { return _Bike1CEXObsolescenceText; }
        }

        public Image Bike1TSPObsolescenceFillImage
        {
            get { return _Bike1TSPObsolescenceFillImage; }
        }

        public TextMeshProUGUI Bike1TSPObsolescenceText
        {
            get { return _Bike1TSPObsolescenceText; }
        }

        public Image Bike2CENObsolescenceFillImage
        {
            get { return _Bike2CENObsolescenceFillImage; }
        }

        public TextMeshProUGUI Bike2CENObsolescenceText
        {
            get { return _Bike2CENObsolescenceText; }
        }

        public Image Bike2CEXObsolescenceFillImage
        {
            get { return _Bike2CEXObsolescenceFillImage; }
        }

        public TextMeshProUGUI Bike2CEXObsolescenceText
        {
            get { return _Bike2CEXObsolescenceText; }
        }

        public Image Bike2TSPObsolescenceFillImage
        {
            get { return _Bike2TSPObsolescenceFillImage; }
        }

        public TextMeshProUGUI Bike2TSPObsolescenceText
        {
            get { return _Bike2TSPObsolescenceText; }
        }

        public void Init(OrderPartsManager behaviour)
        {
            // GetComponent returns null when an object has no Image, so a later update on that bar
            // would throw a NullReferenceException.
            this._Bike1CENObsolescenceFillImage = this._Bike1CENObsolescenceObj.GetComponent<Image>();
            this._Bike1CEXObsolescenceFillImage = this._Bike1CEXObsolescenceObj.GetComponent<Image>();
            this._Bike1TSPObsolescenceFillImage = this._Bike1TSPObsolescenceObj.GetComponent<Image>();

            this._Bike2CENObsolescenceFillImage = this._Bike2CENObsolescenceObj.GetComponent<Image>();
            this._Bike2CEXObsolescenceFillImage = this._Bike2CEXObsolescenceObj.GetComponent<Image>();
            this._Bike2TSPObsolescenceFillImage = this._Bike2TSPObsolescenceObj.GetComponent<Image>();
        }

        /// <summary>
        /// Unlike the expectation bar, this one shows remaining time and drains as rounds pass: 3
        /// rounds left of a use time of 6 gives 3 / 6 = 0.5. The float cast on the numerator keeps
        /// this from being integer division, which would give 0 for every value below the full use
        /// time. Use time must be above zero for a meaningful fraction.
        /// </summary>
        public void UpdateObsolescencePartViews(Image choiceImage, TextMeshProUGUI choiceText, int choiceCurrentMonthObsolescence, int currentPartUseTime)
        {
            choiceImage.fillAmount = (float)choiceCurrentMonthObsolescence / currentPartUseTime;

            // The translated template is written into the text and then reused as the format
            // string, so SetText fills its {0} with the remaining rounds.
            choiceText.text = LocalizationManager.GetTranslation("Obsolete in {0} Round(s)");
            choiceText.SetText(choiceText.text, (float)choiceCurrentMonthObsolescence);
        }
        
    }
}
