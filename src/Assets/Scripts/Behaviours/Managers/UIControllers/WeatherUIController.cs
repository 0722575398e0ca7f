/*
 * Drives the race screen's weather display. Three forecast images, for now and for three and six
 * laps ahead, each get one of four sprites chosen by weather state. A water level between 0 and 1
 * is held and mirrored in a fill gauge. Every change to the level, increases and decreases
 * included, goes through one setter, which clamps the value and updates the gauge, so the stored
 * level and the gauge agree after any call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {

    [System.Serializable]
    public class WeatherUIController {

        // SERIALIZED FIELDS
        [Header ("Forecasts Images")]
        [SerializeField] [Tooltip ("Image de la météo actuelle")] private Image    _nowForecastImage;
        [SerializeField] [Tooltip ("Image de la météo prévue dans 3 tours")] private Image    _3LapsForecastImage;
        [SerializeField] [Tooltip ("Image de la météo prévue dans 6 tours")] private Image    _6LapsForecastImage;

        [Space (5f)]
        [Header ("Weather Sprites")]
        [SerializeField] [Tooltip ("Clear Weather Icon")] private Sprite    _clearSprite;
        [SerializeField] [Tooltip ("Cloudy Weather Icon")] private Sprite    _cloudySprite;
        [SerializeField] [Tooltip ("Rainy Weather Icon")] private Sprite    _rainySprite;
        [SerializeField] [Tooltip ("Storm Weather Icon")] private Sprite    _stormSprite;

        [Space (5f)]
        [Header ("Water On Track")]
        [SerializeField] [Tooltip ("Jauge de l'eau sur la piste (vide = piste sèche, pleine = piste totalement mouillée)")] private Image    _waterFiller;

        // Quantité d'eau sur la piste, entre 0 (piste sèche) et 1 (piste totalement mouillée). La course commence sur une piste sèche
        private float _waterFillAmount = 0f;

        /////////////////////////////////////////////////////////////////////////////////////////////////////

        #region PUBLIC_METHODS

        #region Forecasts
        public void SetNowForecast (RaceManager.WeatherState pWeatherState) {
            // The three forecast setters differ only in which image they update; the sprite choice
            // is shared in setForecastSprite.
            setForecastSprite (_nowForecastImage, pWeatherState);
        }

        public void Set3LapsForecast (RaceManager.WeatherState pWeatherState) {
            setForecastSprite (_3LapsForecastImage, pWeatherState);
        }

        public void Set6LapsForecast (RaceManager.WeatherState pWeatherState) {
            setForecastSprite (_6LapsForecastImage, pWeatherState);
        }
        #endregion // Forecasts

        #region Water Filler
        public float GetWaterFillAmountValue () {
            return _waterFillAmount;
        }

        public void setWaterFillAmountValue (float pFillAmount) {
            // Clamping keeps the level in range: at 0.8, IncreaseWaterFillerFillAmountValue(0.3)
            // stores 1, not 1.1, and a later decrease of 0.3 then gives 0.7.
            _waterFillAmount = Mathf.Clamp01 (pFillAmount);
            // The gauge is written only here, so until the first call it shows whatever the scene
            // set, not the field's starting 0.
            _waterFiller.fillAmount = _waterFillAmount;
        }

        public void IncreaseWaterFillerFillAmountValue (float pValue) {
            setWaterFillAmountValue (_waterFillAmount + pValue);
        }

        public void DecreaseWaterFillerFillAmountValue (float pValue) {
            setWaterFillAmountValue (_waterFillAmount - pValue);
        }

        public bool checkIfTrackIsTotallyDry () {
            // Because the setter clamps, the level can reach exactly 0 or exactly 1, so these
            // tests hold at both ends of the range.
            return _waterFillAmount <= 0f;
        }

        public bool checkIfTrackIsTotallyWet () {
            return _waterFillAmount >= 1f;
        }
        #endregion // Water Filler

        #endregion // PUBLIC_METHODS

        #region PRIVATE_METHODS
        private void setForecastSprite (Image pForecastImage, RaceManager.WeatherState pWeatherState) {
            // A state other than these four leaves the image's sprite as it was.
            switch (pWeatherState) {
                case RaceManager.WeatherState.Clear:
                    pForecastImage.sprite = _clearSprite;
                    break;
                case RaceManager.WeatherState.Cloudy:
                    pForecastImage.sprite = _cloudySprite;
                    break;
                case RaceManager.WeatherState.Rainy:
                    pForecastImage.sprite = _rainySprite;
                    break;
                case RaceManager.WeatherState.Storm:
                    pForecastImage.sprite = _stormSprite;
                    break;
            }
        }
        #endregion // PRIVATE_METHODS
    }
}
