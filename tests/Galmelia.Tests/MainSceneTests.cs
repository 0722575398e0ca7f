/*
 * Checks main-scene managers in a newly started game. Each test calls Play.Start, then drives
 * managers with host command strings passed to Play.Run. It checks either the printed output or
 * shared engine state, such as loaded resources, mixer parameters, the UI culture and environment
 * variables. Tests that change process-wide state restore it in a finally block, because tests run
 * one at a time and a leftover value would carry into later tests.
 */
using System;
using System.Globalization;
using GalmeliaHost;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

namespace Galmelia.Tests
{
    public class MainSceneTests
    {
        /// <summary>
        /// These are the resource paths of the two bike textures. Comparing the references loaded
        /// from them shows whether a texture was kept or unloaded and loaded again.
        /// </summary>
        const string BikeBlue = "Textures/Bikes/LowPoly/Bike_LOW-Player_Blue", BikeRed = "Textures/Bikes/LowPoly/Bike_LOW-Player_Red";

        [Fact]
        public void TeamColourPutsThatColoursTexturesOnTheTeamMaterialsAndLetsTheOthersGo()
        {
            Play.Start();
            // Both textures are loaded before the colour is chosen, so the later Assert.Same and
            // Assert.NotSame can tell a kept object from a reloaded one.
            Texture blue = Resources.Load<Texture>(BikeBlue), red = Resources.Load<Texture>(BikeRed);
            Play.Run("call ColorTextureLoaderManager.ChooseRedColor");
            Assert.Same(red, Resources.Load<Material>("PlayerTeamLowPolyBike").mainTexture);
            Assert.Equal("Textures/Hospitality/TEX_Hospitality_Bar_RED", Resources.Load<Material>("hospitalityBar").mainTexture.name);
            // The team colour variable is set before UnloadOtherColors runs. Afterwards red must
            // still be the same object, while loading blue returns a different reference.
            Play.Run("set PlayerTeamColorString Red", "call ColorTextureLoaderManager.UnloadOtherColors");
            Assert.Same(red, Resources.Load<Texture>(BikeRed));
            Assert.NotSame(blue, Resources.Load<Texture>(BikeBlue));
        }

        [Fact]
        public void BadWordsAreFoundInANameAndACleanNamePasses()
        {
            Play.Start();
            // The host prints a call's return value after "=>", so the test looks for the boolean
            // in the output.
            Assert.Contains("=> True", Play.Run("call BadWordsManager.TestForBadWords \"Damn Racing\""));
            Assert.Contains("=> False", Play.Run("call BadWordsManager.TestForBadWords \"Galmelia Racing\""));
        }

        [Fact]
        public void MutingKeepsTheMixerVolumesAndReactivatingGivesThemBack()
        {
            Play.Start();
            AudioMixer mixer = Resources.Load<AudioMixer>("masterMixer");
            // -12 is a non-default level. Muting must drive it to -80, and reactivating must
            // restore exactly -12 rather than a fixed level, which shows the previous value was
            // kept.
            mixer.SetFloat("AmbienceVolume", -12f);
            Play.Run("call SoundManager.MuteAmbience");
            float v;
            mixer.GetFloat("AmbienceVolume", out v);
            Assert.Equal(-80f, v);
            Play.Run("call SoundManager.ReactivateAmbience");
            mixer.GetFloat("AmbienceVolume", out v);
            Assert.Equal(-12f, v);
        }

        [Fact]
        public void PhoneLanguageFollowsTheSystemLanguage()
        {
            Play.Start();
            // The UI culture is saved here and restored in finally, so a failing assertion cannot
            // leave French or German set for later tests.
            CultureInfo before = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                // The language is taken from the culture as its upper-case two-letter code, so
                // fr-FR gives FR and de-DE gives DE.
                Assert.Contains("LanguageString = FR", Play.Run("call MainSceneGlobalSmanager.PM_GetPhoneLanguage", "get LanguageString"));
                CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
                Assert.Contains("LanguageString = DE", Play.Run("call MainSceneGlobalSmanager.PM_GetPhoneLanguage", "get LanguageString"));
            }
            finally { CultureInfo.CurrentUICulture = before; }
        }

        [Fact]
        public void StorePageOpensOnPhonesOnly()
        {
            Play.Start();
            try
            {
                // With GALMELIA_PLATFORM unset, no OpenURL line is printed. Each phone platform
                // prints its own store page. The variable is cleared in finally.
                Assert.DoesNotContain("OpenURL", Play.Run("call MainSceneGlobalSmanager.OpenPrileRelPage"));
                Environment.SetEnvironmentVariable("GALMELIA_PLATFORM", "Android");
                Assert.Contains("OpenURL https://store.example/android/developer", Play.Run("call MainSceneGlobalSmanager.OpenPrileRelPage"));
                Environment.SetEnvironmentVariable("GALMELIA_PLATFORM", "IPhonePlayer");
                Assert.Contains("OpenURL https://store.example/ios/developer", Play.Run("call MainSceneGlobalSmanager.OpenPrileRelPage"));
            }
            finally { Environment.SetEnvironmentVariable("GALMELIA_PLATFORM", null); }
        }

        [Fact]
        public void GameStartSetsFrameRateAndSleepAndStartsAnalyticsAndRaceTimesAreFormatted()
        {
            // The frame rate and sleep timeout are first set to other values, so the assertions
            // prove that game start changed them. The analytics event list is cleared so an
            // Initialize left by an earlier test does not count.
            Application.targetFrameRate = -1;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            GameAnalyticsSDK.GameAnalytics.Events.Clear();
            Play.Start();
            Assert.Equal(30, Application.targetFrameRate);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            Assert.Contains("Initialize", GameAnalyticsSDK.GameAnalytics.Events);
            // Traced: 83.5 s is 1 minute, 23 s and 500 ms, which gives "1.23.500". Under a minute
            // the minutes are dropped, as in "9.250". A positive gap gets a plus sign and three
            // decimals, and a zero gap is shown as "-".
            Assert.Equal("1.23.500", GlobalManager.formatSecondeToRaceTime(83.5f));
            Assert.Equal("9.250", GlobalManager.formatSecondeToRaceTime(9.25f));
            Assert.Equal("+0.750", GlobalManager.formatSecondeToGapForma(0.75f));
            Assert.Equal("-", GlobalManager.formatSecondeToGapForma(0f));
        }
    }
}
