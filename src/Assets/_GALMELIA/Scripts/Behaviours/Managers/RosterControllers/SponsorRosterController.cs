using System;
using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;

namespace TaldeNix.GALMELIA.Behaviours.Managers.RosterControllers
{
    /// <summary>
    /// Class attached to the RosterManager. 
    /// Deals with the management of the Sponsors (already Init in the Roster)
    /// </summary>
    [Serializable]
    public class SponsorRosterController
    {

        #region Private Members

        // ----- PLAYMAKER -----
        // PlayMakerArrayList related elements (the main sponsors ones and the secondary sponsors ones)
        private PlayMakerArrayListProxy[] _mainSponsorsPMArrayListProxy;
        /// <summary>
        /// This holds every proxy found on the secondary object. Only the three with recognised
        /// names are kept in the fields below.
        /// </summary>
        private PlayMakerArrayListProxy[] _secondarySponsorsPMArrayListProxy;

        /// <summary>
        /// Init fills these fields by matching referenceName. A field stays null when no proxy
        /// carries the matching name, and InitSponsorsTiersList then throws a
        /// NullReferenceException at the foreach over that proxy.
        /// </summary>
        private PlayMakerArrayListProxy _mainSponsorsMoreFundingsPMArrayListProxy;
        private PlayMakerArrayListProxy _mainSponsorsMoreBonusPMArrayListProxy;
        private PlayMakerArrayListProxy _mainSponsorsBalancedPMArrayListProxy;
        
        private PlayMakerArrayListProxy _secondarySponsorsMoreFundingsPMArrayListProxy;
        private PlayMakerArrayListProxy _secondarySponsorsMoreBonusPMArrayListProxy;
        private PlayMakerArrayListProxy _secondarySponsorsBalancedPMArrayListProxy;

        // ----- MAIN -----
        [Header("Sponsors Array Lists")] 
        [SerializeField] private GameObject _mainSponsorsArrayListObj;
        /// <summary>
        /// This must be assigned in the inspector before Init runs, since GetComponents is called
        /// on it directly.
        /// </summary>
        [SerializeField] private GameObject _secondarySponsorsArrayListObj;

        // Main sponsors ...
        // ... with "More fundings but less bonus" style
        private List<GameObject> _tier1MainSponsorsMoreFundings = new List<GameObject>();
        /// <summary>
        /// These lists are private and lack SerializeField, so Unity does not serialize them. The
        /// initializers keep them non-null for the first Clear.
        /// </summary>
        private List<GameObject> _tier2MainSponsorsMoreFundings = new List<GameObject>();
        private List<GameObject> _tier3MainSponsorsMoreFundings = new List<GameObject>();
        private List<GameObject> _tier4MainSponsorsMoreFundings = new List<GameObject>();

        // ... with "Less fundings but more bonus" style
        private List<GameObject> _tier1MainSponsorsMoreBonus = new List<GameObject>();
        private List<GameObject> _tier2MainSponsorsMoreBonus = new List<GameObject>();
        private List<GameObject> _tier3MainSponsorsMoreBonus = new List<GameObject>();
        private List<GameObject> _tier4MainSponsorsMoreBonus = new List<GameObject>();

        // ... with "Balanced" es style
        private List<GameObject> _tier1MainSponsorsBalanced = new List<GameObject>();
        private List<GameObject> _tier2MainSponsorsBalanced = new List<GameObject>();
        private List<GameObject> _tier3MainSponsorsBalanced = new List<GameObject>();
        private List<GameObject> _tier4MainSponsorsBalanced = new List<GameObject>();


        // Secondary sponsors ...
        // ... with "More fundings but less bonus" style
        private List<GameObject> _tier1SecondarySponsorsMoreFundings = new List<GameObject>();
        private List<GameObject> _tier2SecondarySponsorsMoreFundings = new List<GameObject>();
        private List<GameObject> _tier3SecondarySponsorsMoreFundings = new List<GameObject>();
        private List<GameObject> _tier4SecondarySponsorsMoreFundings = new List<GameObject>();

        // ... with "Less fundings but more bonus" style
        private List<GameObject> _tier1SecondarySponsorsMoreBonus = new List<GameObject>();
        private List<GameObject> _tier2SecondarySponsorsMoreBonus = new List<GameObject>();
        private List<GameObject> _tier3SecondarySponsorsMoreBonus = new List<GameObject>();
        private List<GameObject> _tier4SecondarySponsorsMoreBonus = new List<GameObject>();

        // ... with "Balanced" es style
        private List<GameObject> _tier1SecondarySponsorsBalanced = new List<GameObject>();
        private List<GameObject> _tier2SecondarySponsorsBalanced = new List<GameObject>();
        private List<GameObject> _tier3SecondarySponsorsBalanced = new List<GameObject>();
        private List<GameObject> _tier4SecondarySponsorsBalanced = new List<GameObject>();

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Method to initialize the list of the sponsors tiers 
        /// </summary>
        public void InitSponsorsTiersList()
        {
            // Clearing the list
            _tier1MainSponsorsMoreFundings.Clear();
            // The clearing is required because this method can run more than once, and each call
            // reshuffles. Without it, a second call would append every sponsor again next to the
            // entries from the first call.
            _tier2MainSponsorsMoreFundings.Clear();
            _tier3MainSponsorsMoreFundings.Clear();
            _tier4MainSponsorsMoreFundings.Clear();
            
            _tier1MainSponsorsMoreBonus.Clear();
            _tier2MainSponsorsMoreBonus.Clear();
            _tier3MainSponsorsMoreBonus.Clear();
            _tier4MainSponsorsMoreBonus.Clear();
            
            _tier1MainSponsorsBalanced.Clear();
            _tier2MainSponsorsBalanced.Clear();
            _tier3MainSponsorsBalanced.Clear();
            _tier4MainSponsorsBalanced.Clear();
            
            _tier1SecondarySponsorsMoreFundings.Clear();
            _tier2SecondarySponsorsMoreFundings.Clear();
            _tier3SecondarySponsorsMoreFundings.Clear();
            _tier4SecondarySponsorsMoreFundings.Clear();
            
            _tier1SecondarySponsorsMoreBonus.Clear();
            _tier2SecondarySponsorsMoreBonus.Clear();
            _tier3SecondarySponsorsMoreBonus.Clear();
            _tier4SecondarySponsorsMoreBonus.Clear();
            
            _tier1SecondarySponsorsBalanced.Clear();
            _tier2SecondarySponsorsBalanced.Clear();
            _tier3SecondarySponsorsBalanced.Clear();
            _tier4SecondarySponsorsBalanced.Clear();
            
            // Building up ...
            // ... the main sponsors with "More Fundings" style the tier lists
            foreach (GameObject sponsor in _mainSponsorsMoreFundingsPMArrayListProxy.preFillGameObjectList)
            {
                // Every entry in the proxy must have a SponsorData component. Each sponsor lands
                // in exactly one tier list, and a Tier value outside Tier1 to Tier4 matches no
                // case, so that sponsor is skipped without any error.
                switch (sponsor.GetComponent<SponsorData>().Information.Tier)
                {
                    case RosterManager.Tiers.Tier1:
                    {
                        _tier1MainSponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier2:
                    {
                        _tier2MainSponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier3:
                    {
                        _tier3MainSponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier4:
                    {
                        _tier4MainSponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                }
            }

            // One instance is shared by all twenty-four shuffles, so each list draws fresh keys
            // from the same sequence.
            var randValue = new System.Random();

            // This shuffles the list by giving each sponsor a random sort key. OrderBy computes
            // each key once per element, so the order stays consistent during the sort. For
            // example, A, B and C drawing keys 17, 5 and 9 end up as B, C, A, and B becomes the
            // sponsor handed out. ToList replaces the field with a new list instance, so anything
            // holding the old list keeps the unshuffled order.
            _tier1MainSponsorsMoreFundings = _tier1MainSponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            _tier2MainSponsorsMoreFundings = _tier2MainSponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            _tier3MainSponsorsMoreFundings = _tier3MainSponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            _tier4MainSponsorsMoreFundings = _tier4MainSponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            
            
            // ... the main sponsors with "More Bonus" style the tier lists
            foreach (GameObject sponsor in _mainSponsorsMoreBonusPMArrayListProxy.preFillGameObjectList)
            {
                switch (sponsor.GetComponent<SponsorData>().Information.Tier)
                {
                    case RosterManager.Tiers.Tier1:
                    {
                        _tier1MainSponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier2:
                    {
                        _tier2MainSponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier3:
                    {
                        _tier3MainSponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier4:
                    {
                        _tier4MainSponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                }
            }

            // This uses the same keyed shuffle as the More Fundings lists. The first entry of each
            // list becomes the sponsor returned by its getter.
            _tier1MainSponsorsMoreBonus = _tier1MainSponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            _tier2MainSponsorsMoreBonus = _tier2MainSponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            _tier3MainSponsorsMoreBonus = _tier3MainSponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            _tier4MainSponsorsMoreBonus = _tier4MainSponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            
            
            // ... the main sponsors with "Balanced" style the tier lists
            foreach (GameObject sponsor in _mainSponsorsBalancedPMArrayListProxy.preFillGameObjectList)
            {
                switch (sponsor.GetComponent<SponsorData>().Information.Tier)
                {
                    case RosterManager.Tiers.Tier1:
                    {
                        _tier1MainSponsorsBalanced.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier2:
                    {
                        _tier2MainSponsorsBalanced.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier3:
                    {
                        _tier3MainSponsorsBalanced.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier4:
                    {
                        _tier4MainSponsorsBalanced.Add(sponsor);
                        break;
                    }
                }
            }

            // This is the same shuffle for the Balanced main sponsors.
            _tier1MainSponsorsBalanced = _tier1MainSponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
            _tier2MainSponsorsBalanced = _tier2MainSponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
            _tier3MainSponsorsBalanced = _tier3MainSponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
            _tier4MainSponsorsBalanced = _tier4MainSponsorsBalanced.OrderBy(x => randValue.Next()).ToList();

            
            // ... the secondary sponsors with "More Fundings" style the tier lists
            foreach (GameObject sponsor in _secondarySponsorsMoreFundingsPMArrayListProxy.preFillGameObjectList)
            {
                switch (sponsor.GetComponent<SponsorData>().Information.Tier)
                {
                    case RosterManager.Tiers.Tier1:
                    {
                        _tier1SecondarySponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier2:
                    {
                        _tier2SecondarySponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier3:
                    {
                        _tier3SecondarySponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier4:
                    {
                        _tier4SecondarySponsorsMoreFundings.Add(sponsor);
                        break;
                    }
                }
            }

            // This is the same shuffle for the secondary sponsors with the More Fundings style.
            _tier1SecondarySponsorsMoreFundings = _tier1SecondarySponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            _tier2SecondarySponsorsMoreFundings = _tier2SecondarySponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            _tier3SecondarySponsorsMoreFundings = _tier3SecondarySponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            _tier4SecondarySponsorsMoreFundings = _tier4SecondarySponsorsMoreFundings.OrderBy(x => randValue.Next()).ToList();
            
            
            // ... the secondary sponsors with "More Bonus" style the tier lists
            foreach (GameObject sponsor in _secondarySponsorsMoreBonusPMArrayListProxy.preFillGameObjectList)
            {
                switch (sponsor.GetComponent<SponsorData>().Information.Tier)
                {
                    case RosterManager.Tiers.Tier1:
                    {
                        _tier1SecondarySponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier2:
                    {
                        _tier2SecondarySponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier3:
                    {
                        _tier3SecondarySponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier4:
                    {
                        _tier4SecondarySponsorsMoreBonus.Add(sponsor);
                        break;
                    }
                }
            }

            // This is the same shuffle for the secondary sponsors with the More Bonus style.
            _tier1SecondarySponsorsMoreBonus = _tier1SecondarySponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            _tier2SecondarySponsorsMoreBonus = _tier2SecondarySponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            _tier3SecondarySponsorsMoreBonus = _tier3SecondarySponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            _tier4SecondarySponsorsMoreBonus = _tier4SecondarySponsorsMoreBonus.OrderBy(x => randValue.Next()).ToList();
            
            
            // ... the secondary sponsors with "Balanced" style the tier lists
            foreach (GameObject sponsor in _secondarySponsorsBalancedPMArrayListProxy.preFillGameObjectList)
            {
                switch (sponsor.GetComponent<SponsorData>().Information.Tier)
                {
                    case RosterManager.Tiers.Tier1:
                    {
                        _tier1SecondarySponsorsBalanced.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier2:
                    {
                        _tier2SecondarySponsorsBalanced.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier3:
                    {
                        _tier3SecondarySponsorsBalanced.Add(sponsor);
                        break;
                    }
                    case RosterManager.Tiers.Tier4:
                    {
                        _tier4SecondarySponsorsBalanced.Add(sponsor);
                        break;
                    }
                }
            }

            // This is the same shuffle for the secondary Balanced sponsors. It is the last step,
            // so the getters can read the lists once this returns.
            _tier1SecondarySponsorsBalanced = _tier1SecondarySponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
            _tier2SecondarySponsorsBalanced = _tier2SecondarySponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
            _tier3SecondarySponsorsBalanced = _tier3SecondarySponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
            _tier4SecondarySponsorsBalanced = _tier4SecondarySponsorsBalanced.OrderBy(x => randValue.Next()).ToList();
        }

        /// <summary>
        /// Method to init our SponsorRosterController
        /// </summary>
        public void Init()
        {
            // Initializing the PlayMakerArrayListProxy (for the Main Sponsors)
            _mainSponsorsPMArrayListProxy = _mainSponsorsArrayListObj.GetComponents<PlayMakerArrayListProxy>();

            // Only proxies on this exact GameObject are found, not those on its children. With no
            // proxies at all, the array is empty, the loop never runs, and all three fields stay
            // null.
            for (int i = 0; i < _mainSponsorsPMArrayListProxy.Length; i++)
            {
                // The name must match exactly, including case. Proxies with other names are
                // ignored. If two proxies share a name, the later one in the component order
                // replaces the earlier one.
                if (_mainSponsorsPMArrayListProxy[i].referenceName == "MainSponsorsMoreFundings")
                {
                    _mainSponsorsMoreFundingsPMArrayListProxy = _mainSponsorsPMArrayListProxy[i];
                }
                else if (_mainSponsorsPMArrayListProxy[i].referenceName == "MainSponsorsMoreBonus")
                {
                    _mainSponsorsMoreBonusPMArrayListProxy = _mainSponsorsPMArrayListProxy[i];
                }
                else if (_mainSponsorsPMArrayListProxy[i].referenceName == "MainSponsorsBalanced")
                {
                    _mainSponsorsBalancedPMArrayListProxy = _mainSponsorsPMArrayListProxy[i];
                }
            }
            
            // Initializing the PlayMakerArrayListProxy (for the Secondary Sponsors)
            _secondarySponsorsPMArrayListProxy = _secondarySponsorsArrayListObj.GetComponents<PlayMakerArrayListProxy>();
            
            for (int i = 0; i < _secondarySponsorsPMArrayListProxy.Length; i++)
            {
                // This follows the same matching rules as the main sponsors: exact names only, the
                // last duplicate wins, and a missing name leaves its field null.
                if (_secondarySponsorsPMArrayListProxy[i].referenceName == "SecondarySponsorsMoreFundings")
                {
                    _secondarySponsorsMoreFundingsPMArrayListProxy = _secondarySponsorsPMArrayListProxy[i];
                }
                else if (_secondarySponsorsPMArrayListProxy[i].referenceName == "SecondarySponsorsMoreBonus")
                {
                    _secondarySponsorsMoreBonusPMArrayListProxy = _secondarySponsorsPMArrayListProxy[i];
                }
                else if (_secondarySponsorsPMArrayListProxy[i].referenceName == "SecondarySponsorsBalanced")
                {
                    _secondarySponsorsBalancedPMArrayListProxy = _secondarySponsorsPMArrayListProxy[i];
                }
            }

            // Initializing our lists of sponsors per tier and gaming style associated
            InitSponsorsTiersList();
        }

        /// <summary>
        /// Method to get a random Tier 1 Main Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier1MainSponsorMoreFundings()
        {
            // The "random" pick is not made per call. It returns the first entry of a list that
            // was shuffled in the last InitSponsorsTiersList call, and it does not remove that
            // entry. Every call returns the same sponsor until the lists are rebuilt. If no
            // sponsor of this tier and style was found, the list is empty and indexing it throws
            // ArgumentOutOfRangeException.
            return _tier1MainSponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 2 Main Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier2MainSponsorMoreFundings()
        {
            // This is the same fixed first entry as the Tier 1 getter. It repeats until the lists
            // are rebuilt and throws when the list is empty.
            return _tier2MainSponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 3 Main Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier3MainSponsorMoreFundings()
        {
            // This returns the same entry on every call, and throws if no Tier 3 sponsor of this
            // style exists.
            return _tier3MainSponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 4 Main Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier4MainSponsorMoreFundings()
        {
            // This returns the same entry on every call, and throws if no Tier 4 sponsor of this
            // style exists.
            return _tier4MainSponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 1 Main Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier1MainSponsorMoreBonus()
        {
            // This returns the first entry of the shuffled list, not a new draw, and throws when
            // the list is empty.
            return _tier1MainSponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 2 Main Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier2MainSponsorMoreBonus()
        {
            return _tier2MainSponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 3 Main Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier3MainSponsorMoreBonus()
        {
            return _tier3MainSponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 4 Main Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier4MainSponsorMoreBonus()
        {
            return _tier4MainSponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 1 Main Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier1MainSponsorBalanced()
        {
            // This is a fixed first entry as well. It needs at least one Tier 1 Balanced main
            // sponsor.
            return _tier1MainSponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 2 Main Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier2MainSponsorBalanced()
        {
            return _tier2MainSponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 3 Main Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier3MainSponsorBalanced()
        {
            return _tier3MainSponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 4 Main Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier4MainSponsorBalanced()
        {
            return _tier4MainSponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 1 Secondary Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier1SecondarySponsorMoreFundings()
        {
            // The secondary getters follow the same rule: the first shuffled entry, unchanged
            // between calls, and an exception on an empty list.
            return _tier1SecondarySponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 2 Secondary Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier2SecondarySponsorMoreFundings()
        {
            return _tier2SecondarySponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 3 Secondary Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier3SecondarySponsorMoreFundings()
        {
            return _tier3SecondarySponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 4 Secondary Sponsor with a More Fundings Style
        /// </summary>
        public GameObject GetRandomTier4SecondarySponsorMoreFundings()
        {
            return _tier4SecondarySponsorsMoreFundings[0];
        }

        /// <summary>
        /// Method to get a random Tier 1 Secondary Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier1SecondarySponsorMoreBonus()
        {
            // This returns the same entry until InitSponsorsTiersList runs again.
            return _tier1SecondarySponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 2 Secondary Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier2SecondarySponsorMoreBonus()
        {
            return _tier2SecondarySponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 3 Secondary Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier3SecondarySponsorMoreBonus()
        {
            return _tier3SecondarySponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 4 Secondary Sponsor with a More Bonus Style
        /// </summary>
        public GameObject GetRandomTier4SecondarySponsorMoreBonus()
        {
            return _tier4SecondarySponsorsMoreBonus[0];
        }

        /// <summary>
        /// Method to get a random Tier 1 Secondary Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier1SecondarySponsorBalanced()
        {
            // This needs at least one Tier 1 Balanced secondary sponsor, or indexing throws.
            return _tier1SecondarySponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 2 Secondary Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier2SecondarySponsorBalanced()
        {
            return _tier2SecondarySponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 3 Secondary Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier3SecondarySponsorBalanced()
        {
            return _tier3SecondarySponsorsBalanced[0];
        }

        /// <summary>
        /// Method to get a random Tier 4 Secondary Sponsor with a Balanced Style
        /// </summary>
        public GameObject GetRandomTier4SecondarySponsorBalanced()
        {
            return _tier4SecondarySponsorsBalanced[0];
        }
        #endregion
    }
}
