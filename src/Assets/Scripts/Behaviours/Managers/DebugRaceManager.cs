/*
 * Holds the single scene instance that exposes four PlayMaker array lists (riders, teams, crew
 * chiefs and manufacturers) as static ArrayList properties. Awake registers the instance, then
 * caches the PlayMakerArrayListProxy component from each inspector-assigned object. The static
 * getters read those cached proxies, so they only work after this Awake has run. When
 * GameGmanager.DebugMode is on, Awake also switches off the grid start position object.
 */
using System;
using System.Collections;
using UnityEngine;
using HutongGames.PlayMaker;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class DebugRaceManager : MonoBehaviour
    {
        #region attributes

        #region imported attributes

        [Header("Prefabs ArrayLists")]
        [SerializeField]
        private GameObject _ridersArrayListObj;
        [Space(2)]
        [Header("Teams ArrayList")]
        [SerializeField]
        private GameObject _teamsArrayListObj;

        [Space(2)]
        [Header("Prefabs ArrayLists")]
        [SerializeField]
        private GameObject _crewChiefsArrayListObj;
        [Space(2)]
        [Header("Teams ArrayList")]
        [SerializeField]
        private GameObject _manufacturersArrayListObj;
        [Space(10)]

        [Header("Grid Start Position")]
        [SerializeField]
        private GameObject _gridStartPosition26;

        #endregion imported attributes

        #region private attributes

        /// <summary>
        /// Filled in Awake from _ridersArrayListObj. If that object has no PlayMakerArrayListProxy,
        /// GetComponent gives null and RidersArrayList then fails on access; the same holds for the
        /// three proxies below.
        /// </summary>
        private PlayMakerArrayListProxy _ridersPMArrayListProxy;

        private PlayMakerArrayListProxy _teamsPMArrayListProxy;

        private PlayMakerArrayListProxy _crewChiefsPMArrayListProxy;

        private PlayMakerArrayListProxy _manufacturersPMArrayListProxy;

        /// <summary>
        /// Assigned by the first Awake to run, and nothing in this class resets it.
        /// </summary>
        private static DebugRaceManager _INSTANCE;

        #endregion private attributes

        #region public attributes

        public static DebugRaceManager INSTANCE
        {
            get { return _INSTANCE; }
        }
        public static ArrayList RidersArrayList
        {
            // Goes through _INSTANCE and its cached proxy, so reading any of these lists before
            // Awake throws a NullReferenceException.
            get { return _INSTANCE._ridersPMArrayListProxy._arrayList; }
        }

        public static ArrayList TeamsArrayList
        {
            get { return _INSTANCE._teamsPMArrayListProxy._arrayList; }
        }

        public static ArrayList CrewChiefsArrayList
        {
            get { return _INSTANCE._crewChiefsPMArrayListProxy._arrayList; }
        }

        public static ArrayList ManufacturersArrayList
        {
            get { return _INSTANCE._manufacturersPMArrayListProxy._arrayList; }
        }

        #endregion public attributes

        #endregion attributes

        #region class methods

        private void Awake()
        {
            #region singleton pattern
            // A second DebugRaceManager throws here, before its own proxies are cached. The first
            // instance's lists stay the ones exposed.
            if (_INSTANCE == null)
                _INSTANCE = this;
            else
                throw new Exception(GetType().Name + " ne peut pas être instancier plus d'une fois!");
            #endregion singleton pattern

            // ARRAYLISTS
            _ridersPMArrayListProxy = _ridersArrayListObj.GetComponent<PlayMakerArrayListProxy>();
            _teamsPMArrayListProxy = _teamsArrayListObj.GetComponent<PlayMakerArrayListProxy>();
            _crewChiefsPMArrayListProxy = _crewChiefsArrayListObj.GetComponent<PlayMakerArrayListProxy>();
            _manufacturersPMArrayListProxy = _manufacturersArrayListObj.GetComponent<PlayMakerArrayListProxy>();

            // In debug mode the grid start object is deactivated as soon as the scene wakes.
            if (GameGmanager.DebugMode)
            {
                _gridStartPosition26.SetActive(false);
            }
        }

        #endregion class methods
    }
}
