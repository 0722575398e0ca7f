/*
 * Drives Appodeal rewarded video ads and pays their reward into the PlayMaker balance.
 * InitializeAppodealSDK must run first: it disables a fixed set of ad networks, initializes only
 * rewarded video with the GDPR consent flag, and registers this object for callbacks. ShowRewarded
 * stores the reward, then either shows a loaded ad or opens the failure popup. When the ad shows,
 * music and ambience are muted. When it closes, they are restored, the stored amount is added to
 * the global balance, saved through an FSM event, and the done menu is notified.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;
using HutongGames.PlayMaker;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class AdManager : MonoBehaviour, IRewardedVideoAdListener
    {
        /// <summary>
        /// Fetched in Start and used by the shown and closed callbacks, so Start must have run
        /// before any ad is displayed.
        /// </summary>
        private SoundManager _soundManager;

        /// <summary>
        /// Carries the reward from ShowRewarded to the close callback; a second ShowRewarded call
        /// before close overwrites it.
        /// </summary>
        private int _currentRewardedMoneyToAdd;

        [Header("Sound Manager GameObject")]
        //-- LocalControl
        [SerializeField]
        private GameObject _soundManagerGO;

        [Space(5)]

        [Header("FSM")]
        //-- LocalControl
        [SerializeField]
        private PlayMakerFSM _saveManagerFSM;

        [SerializeField]
        private PlayMakerFSM _purchaseDoneMenuFSM;

        [SerializeField]
        private PlayMakerFSM _purchaseFailedMenuFSM;





        private void Start()
        {
            _soundManager = _soundManagerGO.GetComponent<SoundManager>();
        }



        public void InitializeAppodealSDK()
        {
            string testKey;

            if (Application.platform == RuntimePlatform.Android)
            {
                testKey = "YOUR_ANDROID_APPODEAL_APP_KEY";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                testKey = "YOUR_IOS_APPODEAL_APP_KEY";
            }
            else
            {
                testKey = "YOUR_IOS_APPODEAL_APP_KEY";
            }
                        


            // These configuration calls come before initialize so the SDK starts with these
            // settings already applied.
            Appodeal.disableLocationPermissionCheck();

            Appodeal.disableNetwork("adcolony");
            Appodeal.disableNetwork("admob");
            Appodeal.disableNetwork("amazon_ads");
            Appodeal.disableNetwork("appnext");
            Appodeal.disableNetwork("avocarrot");
            Appodeal.disableNetwork("facebook");
            Appodeal.disableNetwork("flurry");
            Appodeal.disableNetwork("inmobi");
            Appodeal.disableNetwork("inner-active");
            Appodeal.disableNetwork("ironsource");
            Appodeal.disableNetwork("mobvista");
            Appodeal.disableNetwork("mailru");
            Appodeal.disableNetwork("mmedia");
            Appodeal.disableNetwork("mopub");
            Appodeal.disableNetwork("ogury");
            Appodeal.disableNetwork("openx");
            Appodeal.disableNetwork("pubnative");
            Appodeal.disableNetwork("smaato");
            Appodeal.disableNetwork("startapp");
            Appodeal.disableNetwork("yandex");

            // The consent flag comes from GlobalManager, so it must be set before this call to
            // reach the SDK.
            Appodeal.initialize(testKey, Appodeal.REWARDED_VIDEO, GlobalManager.GDPRConsentBool);
            // Without this registration, the shown and closed handlers never run, so no muting,
            // reward or save would happen.
            Appodeal.setRewardedVideoCallbacks(this);
        }



        public void ShowRewarded(int moneyToAdd)
        {
            _currentRewardedMoneyToAdd = moneyToAdd;

            // When no ad is cached yet, the user gets the failure popup instead, and the stored
            // amount is never paid.
            if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
            {
                Appodeal.show(Appodeal.REWARDED_VIDEO);
            }
            else
            {
                _purchaseFailedMenuFSM.SendEvent("ShowPopUp");
            }
        }



        #region Appodeal AD CallBacks
        public void onRewardedVideoLoaded(bool isPrecache)
        {

        }


        public void onRewardedVideoFailedToLoad()
        {

        }


        public void onRewardedVideoExpired()
        {

        }


        public void onRewardedVideoShown()
        {
            _soundManager.MuteAmbience();
            _soundManager.MuteMusic();

        }


        public void onRewardedVideoClosed(bool finished)
        {
            _soundManager.ReactivateAmbience();
            _soundManager.ReactivateMusic();

            // For example, with a balance of 500 and ShowRewarded(100), the global
            // CurrentBalanceInt becomes 600, and the save event below persists it.
            FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value += _currentRewardedMoneyToAdd;
            _saveManagerFSM.SendEvent("SaveCurrentBalance");
            _purchaseDoneMenuFSM.SendEvent("AdDisplayDone");

        }


        public void onRewardedVideoFinished(double amount, string name)
        {

        }
        #endregion
    }
}
