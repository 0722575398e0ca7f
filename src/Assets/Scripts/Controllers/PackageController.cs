/*
 * Holds a package's handling stats: cornerEntry, cornerExit and topSpeed. The constructor seeds
 * them from the behaviour's start values, and start() replaces them with the behaviour's current
 * values. A negative value marks a stat as unset; reading it through its property rolls a random
 * whole number from BikesManager's range and keeps it.
 */
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Controllers
{
    public abstract class PackageController : BasePackageController
    {
        //STATS
        private float _cornerEntry = -1;
        private float _cornerExit = -1;
        private float _topSpeed = -1;

        public PackageController(PackageBehaviour pPackageBehaviour) : base(pPackageBehaviour)
        {
            _cornerEntry = pPackageBehaviour.start_cornerEntry;
            _cornerExit = pPackageBehaviour.start_cornerExit;
            _topSpeed = pPackageBehaviour.start_topSpeed;
        }

        public float cornerEntry
        {
            get
            {
                setStat(ref _cornerEntry);

                return _cornerEntry;
            }
        }

        public float cornerExit 
        {
            get
            {
                setStat(ref _cornerExit);

                return _cornerExit;
            }
        }

        public float topSpeed
        {
            get
            {
                setStat(ref _topSpeed);

                return _topSpeed;
            }
        }

        /// <summary>
        /// Rolls only when the stat is negative. Unity's integer Random.Range excludes the upper
        /// bound, so minRandom 50 and maxRandom 100 yield 50 to 99. Equal or reversed bounds throw.
        /// </summary>
        private static void setStat(ref float stat)
        {
            if (stat < 0)
            {
                int minRandom = BikesManager.minRandom;
                int maxRandom = BikesManager.maxRandom;

                if (minRandom >= maxRandom)
                {
                    throw new System.Exception("La variable minRandom doit être inférieur à maxRandom");
                }

                stat = 1f * UnityEngine.Random.Range(minRandom, maxRandom);
            }
        }

        private void setStats()
        {
            _cornerEntry = _myPackage.cornerEntry;
            _cornerExit = _myPackage.cornerExit;
            _topSpeed = _myPackage.topSpeed;
        }

        /// <summary>
        /// Sets all three stats at once. A negative value here makes the next property read roll
        /// that stat randomly.
        /// </summary>
        public void setStats(float pCornerEntry, float pCornerExit, float pTopspeed)
        {
            _cornerEntry = pCornerEntry;
            _cornerExit = pCornerExit;
            _topSpeed = pTopspeed;
        }

        public override void start()
        {
            setStats();
        }
    }
}
