/*
 * Caps the engine at 30 frames per second as soon as the object wakes, then on Start keeps the
 * device screen from sleeping and initializes GameAnalytics.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.GlobalManagers
{
    using GameAnalyticsSDK;

    public class GameStartSetup : MonoBehaviour
    {
        [Header("Resolution Values")]

        [SerializeField]
        [Tooltip("Nombre de pixels en X")]
        private int _resolutionOnX;

        [SerializeField]
        [Tooltip("Nombre de pixels en Y")]
        private int _resolutionOnY;

        // Use this for initialization
        void Awake()
        {
            //Force the engine refresh-rate
            Application.targetFrameRate = 30;
        }


        private void Start()
        {
            // Keeps the display on during long idle stretches such as races.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            GameAnalytics.Initialize();
        }
    }
}
