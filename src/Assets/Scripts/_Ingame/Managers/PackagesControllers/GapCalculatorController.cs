/*
 * Estimates how many seconds a package trails the race leader by replaying a trail of (traveled
 * distance, race time) samples. Each package's instance appends a sample on every eleventh Update
 * while the package is not last, and trims samples from the front that the last package has
 * already passed. When its package is last, it sets the trail to null instead. The static
 * calculation reads the first package's trail, brackets the given package's distance between two
 * samples and interpolates when the leader stood there.
 */
using System.Collections.Generic;
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;

namespace TaldeNix.GALMELIA.Behaviours.PackageControllers
{
public class GapCalculatorController
    {   
        List<GapPointController> _gapPointControllers = new List<GapPointController>();
        private PackageBehaviour _parentBehaviour;
        /// <summary>
        /// Calls still to skip before the next sampling; at 0 the next Update samples and resets it
        /// to 10.
        /// </summary>
        private int updateDelay;

        public GapCalculatorController(PackageBehaviour pPackage)
        {
            _parentBehaviour = pPackage;
        }

        public void Update()
        {
            //Delay the execution because NOT all gaps are needed for each frame
            if(updateDelay > 0)
            {
                updateDelay--;
                return;
            }

            //reset
            updateDelay = 10;

            
        
            addGapController();
            removeGapControllers();
        }


        private void addGapController()
        {
            // The trail becomes null rather than empty; the next call on a non-last package
            // recreates it below.
            if(_parentBehaviour.isLast)
            {
                setGapControllersEmpty();
                return;
            }

            if (_gapPointControllers == null)
            {
                _gapPointControllers = new List<GapPointController>();
            }

            GapPointController lastGapPoint = new GapPointController(_parentBehaviour.getTraveledDistance(false), RaceManager.raceTime);
            
            _gapPointControllers.Add(lastGapPoint);
        }

        private void removeGapControllers()
        {
            if (_gapPointControllers == null || _gapPointControllers.Count == 0) return;

            // Recurses to drop every leading sample behind the last package, one per call,
            // stopping at the first sample still ahead or when the list empties.
            if (_gapPointControllers[0].distance < BikesManager.getLast().getTraveledDistance(false))
            {
                _gapPointControllers.RemoveAt(0);
                this.removeGapControllers();
            }
        }

        private void setGapControllersEmpty()
        {
            _gapPointControllers = null;
        }

       
        /**
        * Calculate how mush time a package needs to catch up the first rider
        */
        public static float calculateGapByTraveledDistance(PackageBehaviour pPackage)
        {       
            //prevent the first from having negative gap.
            if (pPackage.isFirst) return 0;

            // A null trail, set while that package was last, is read as empty.
            List<GapPointController> gapCalcultors = BikesManager.getFirst().gapCalculator._gapPointControllers ?? new List<GapPointController>();

            // The leader's live position is the upper bracket when the package is beyond every
            // recorded sample.
            GapPointController firstPackage = new GapPointController(BikesManager.getFirst().getTraveledDistance(false), RaceManager.raceTime);
            
            GapPointController targetGapController2;

            if(gapCalcultors.Count == 0) 
            {
                targetGapController2 = firstPackage;
            }
            else
            {
                //For the blink, we take the last
                targetGapController2 = gapCalcultors[gapCalcultors.Count-1];
            }

            float packageTraveledDistance = pPackage.getTraveledDistance(false);

            //Iterate in reverse to get the closest GapPoint
            for(int i = gapCalcultors.Count-1; i >= 0; i--) 
            {
                // Walking from the newest sample, the first one behind the package becomes the
                // lower bracket, and firstPackage keeps the sample just above it. With samples
                // (100m,10s) and (200m,20s) and the package at 150m, the brackets are (200,20) and
                // (100,10).
                if(packageTraveledDistance > gapCalcultors[i].distance)
                {
                    targetGapController2 = gapCalcultors[i];
                    break;
                }
                firstPackage = gapCalcultors[i];
            }

            return claculateGapEnterTwoGapPoint(firstPackage,targetGapController2, packageTraveledDistance);
        }   

        private static float claculateGapEnterTwoGapPoint(GapPointController targetGapController1, GapPointController targetGapController2, float traveledDistance)
        {      
            
            float traveledDistanceToTargetGapController2 = traveledDistance - targetGapController2.distance;
            
            float distanceBetweenTargetGapController = targetGapController1.distance - targetGapController2.distance;

            // A zero-length bracket uses the lower sample's time alone, avoiding division by zero.
            float percentageDistance = distanceBetweenTargetGapController == 0 ? 0 : traveledDistanceToTargetGapController2 / distanceBetweenTargetGapController;            
            
            float timeBetweenTargetGaps = targetGapController1.time - targetGapController2.time;
         
            // Continuing the example at race time 25s: 50/100 gives 0.5, then 0.5*10+10 is 15s, so
            // the gap is 25-15=10s.
            float gapTime = RaceManager.raceTime - ((timeBetweenTargetGaps * percentageDistance) + targetGapController2.time);

            // Clamped so the result is never negative.
            if(gapTime < 0) return 0;
            
            return gapTime;
        }      
    
    }

    /// <summary>
    /// An immutable distance and race-time pair recorded for one sampling.
    /// </summary>
    public class GapPointController
    {   
        float _distance;
        float _time;

        public GapPointController(float pDistance, float pTime)
        {
            _distance = pDistance;
            _time = pTime;
        }

        public float distance{ get { return _distance; } }
        public float time{ get { return _time; } }
    }
}
