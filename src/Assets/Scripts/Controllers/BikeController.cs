/*
 * Moves one bike each frame. The wheels update first; then move picks a handling stat and a target
 * speed and eases baseSpeed toward that target. The resulting distance is added to either the main
 * way spline or the pit-stop spline, and the bike is steered sideways toward the rider's target
 * position. On the way spline, running past the spline's length counts as a lap: lap and section
 * times are stored, and the UI is refreshed when this bike is UIManager.motoChosen. baseSpeed and
 * lateralForce carry over between frames, so both act as accumulated state.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Controllers
{
    public class BikeController : PackageController
    {
        private wheelsController _myWheels;
        /// <summary>
        /// Current speed. Only the acceleration/deceleration step in moveToSpline changes it, and
        /// the value persists from frame to frame.
        /// </summary>
        public float baseSpeed = 0f;
        /// <summary>
        /// Sideways step added to lateralPosition each frame. It keeps its value between frames, so
        /// steering builds up and is damped rather than being set outright.
        /// </summary>
        public float lateralForce = 0f;
        
        public BikeController(PackageBehaviour pPackageBehaviour) : base(pPackageBehaviour)
        {
            _myWheels = new wheelsController(pPackageBehaviour);
        }

        #region public getter
        
        public wheelsController myWheels => _myWheels;
        
        #endregion

        public override void start()
        {
            _myWheels.start();
        }

        public override void update()
        {
            // The wheels update before movement, so they work from the speed and position left by
            // the previous frame.
            _myWheels.update();
            
            move();
        }

        private void move()
        {
            string statKey = "stat";
            string targetSpeedKey = "targetSpeed";
            Dictionary<string, float> statAndTargetSpeed = getStatAndTargetSpeed(statKey, targetSpeedKey, _myPackage.WaySplineIsSelected);

            moveToSpline(statAndTargetSpeed[statKey], statAndTargetSpeed[targetSpeedKey], _myPackage.WaySplineIsSelected);

            // Sideways steering is skipped while the rider is heading into the pit box, unless the
            // rider has to leave it.
            if (!_myPackage.myRider.NeedToJoinPitBox || _myPackage.myRider.HasToLeavePitBox)
            {
                moveToLateral(statAndTargetSpeed[statKey]);
            }
        }

        /// <summary>
        /// Returns the stat and the target speed under the caller's keys. In overtake mode the stat
        /// comes from the segment 5 units behind the current spline distance. A finished rider's
        /// target speed is replaced by the end-race speed first.
        /// </summary>
        private Dictionary<string, float> getStatAndTargetSpeed(string pStatKey, string pTargetSpeedKey, bool waySplineUsed)
        {
            float stat;
            float targetSpeed;

            if (waySplineUsed)
            {
                stat = _myPackage.getStatBySegment();

                if (_myPackage.myRider.finished)
                {
                    _myPackage.myRider.targetSpeed = BikesManager.EndRaceTargetSpeed;
                }
            
                if (_myPackage.myRider.duelMode == RiderController.DuelModes.overtake)
                {
                    SegmentBehaviour segment = RaceManager.getSegment(_myPackage.splineDistance - 5f, RaceManager.waySpline);
                    stat = _myPackage.getStatBySegment(segment);
                    targetSpeed = _myPackage.myRider.targetSpeed;
                }
                else
                {
                    stat = _myPackage.getStatBySegment();
                    if (_myPackage.myRider.finished)
                    {
                        _myPackage.myRider.targetSpeed = BikesManager.EndRaceTargetSpeed;
                    }
                    targetSpeed = _myPackage.myRider.targetSpeed;
                }
            }
            else
            {
                stat = _myPackage.getStatBySegment();
                targetSpeed = _myPackage.myRider.targetSpeed;
            }

            return new Dictionary<string, float>
            {
                { pStatKey, stat  },
                { pTargetSpeedKey,   targetSpeed }
            };
        }

        private void moveToSpline(float pStat, float pTargetSpeed, bool waySplineUsed)
        {
            // Dividing by 3.6 is the km/h-to-m/s factor, so the configured limits match baseSpeed,
            // which is added to distance per second of race time.
            float maxSpeedPerHour = BikesManager.accelerationDeceleration.maxSpeedValue / 3.6f;
            float minSpeedPerHour = BikesManager.accelerationDeceleration.minSpeedValue / 3.6f;
            // While the bike is entering the pit lane, baseSpeed is held as it is, but distance
            // below still advances at that speed.
            if (!_myPackage.myRider.EnteringPitLane)
            {
	            if (baseSpeed < pTargetSpeed)
	            {
	            	// Speed is mapped to 0–1 across the configured range and used to evaluate the
	            	// curve. For example, limits of 0 and 100 with baseSpeed 50 give 0.5, so the
	            	// rate is curve(0.5) × accelerationValue.
	            	float normalizedAcceleration = (baseSpeed - minSpeedPerHour) / (maxSpeedPerHour - minSpeedPerHour);
					float acceleration = BikesManager.accelerationDeceleration.accelerationCurve.Evaluate(normalizedAcceleration) * BikesManager.accelerationDeceleration.accelerationValue;

					// The rate is capped at the remaining gap. With a rate of 8 and a gap of 3 it
					// becomes 3, and it is then scaled by the frame's delta time.
					if (acceleration > pTargetSpeed - baseSpeed)
					{
						acceleration = pTargetSpeed - baseSpeed;
					}
					
	                baseSpeed += acceleration * RaceManager.raceDeltaTime();
	            }
	            else if (baseSpeed > pTargetSpeed)
	            {
	            	// Braking uses the same 0–1 mapping of the current speed, evaluated on the
	            	// deceleration curve.
	            	float normalizedDeceleration = (baseSpeed - minSpeedPerHour) / (maxSpeedPerHour - minSpeedPerHour);
					float deceleration = BikesManager.accelerationDeceleration.decelerationCurve.Evaluate(normalizedDeceleration) * BikesManager.accelerationDeceleration.decelerationValue;

					if (deceleration > baseSpeed - pTargetSpeed)
					{
						deceleration = baseSpeed - pTargetSpeed;
					}
					
	                baseSpeed -= deceleration * RaceManager.raceDeltaTime();
	            }
            }
            
            if (waySplineUsed)
            {
                CurvySpline waySpline = RaceManager.waySpline;
                
                // realTraveledDistance gets the raw distance, while splineDistance is divided by
                // curveSpeedFactor.
                _myPackage.realTraveledDistance += baseSpeed * RaceManager.raceDeltaTime();
				_myPackage.splineDistance += baseSpeed * RaceManager.raceDeltaTime() / _myPackage.curveSpeedFactor;

				// Running past the end counts as crossing the line. With a length of 1000, a
				// distance of 1003 wraps to 3.
				if (_myPackage.splineDistance > waySpline.Length)
				{	
					// For a bike that started before the finish line, the first crossing only
					// clears the flag and no lap is counted.
					if (!_myPackage.startBeforeFinishLine && _myPackage.laps < RaceManager.CurrentTrackNumberOfLaps)
					{
						_myPackage.setSectionTime(_myPackage.counterSection);
						// The lap's time is recorded at index laps before the increment.
						// timeInRace then moves to now, so the next lap is timed from this point.
						_myPackage.timeOfLap[_myPackage.laps] = RaceManager.TimeLap - _myPackage.timeInRace;
						_myPackage.timeInRace = RaceManager.TimeLap;
						_myPackage.laps++;

						_myPackage.finishedRaceTimeTemp = RaceManager.raceTime;

						// When this bike is the one returned by getRealLast, the finish-time
						// routine is started.
						if (_myPackage.myRider.getName() == BikesManager.getRealLast().myRider.getName())
						{
							BikesManager.StartSetFinishedRaceTimeRoutine();
						}

						if (_myPackage == UIManager.motoChosen)
						{
							_myPackage.displayTimeSection(_myPackage.counterSection, true);

							UIManager.updateDebugPastLapTimeView();
							UIManager.updateRaceTimeView();
						}
					}
					else
					{
						_myPackage.startBeforeFinishLine = false;
					}
					
					_myPackage.counterSection = 0;
					_myPackage.splineDistance -= waySpline.Length;
				}

				// While laps remain, the running time of the current lap is rewritten every frame.
				if (!_myPackage.startBeforeFinishLine && _myPackage.laps < RaceManager.CurrentTrackNumberOfLaps)
				{
					_myPackage.timeOfLap[_myPackage.laps] = RaceManager.TimeLap - _myPackage.timeInRace;

					if (_myPackage == UIManager.motoChosen)
					{
						UIManager.updateCurrentLapTimeView();

					}

					// At most one section is closed per frame. Sections stop at SectionTimeWanted
					// - 1, so the last section's time is set when the lap wraps.
					if (_myPackage.counterSection < RaceManager.SectionTimeWanted - 1 && _myPackage.splineDistance > LandmarkBehaviour.Landmarks[_myPackage.counterSection].distanceInSpline)
					{
						_myPackage.setSectionTime(_myPackage.counterSection);
						if (_myPackage == UIManager.motoChosen)
						{
							_myPackage.displayTimeSection(_myPackage.counterSection, false);
						}
						_myPackage.counterSection++;
					}
				}
            }
            else
            {
                // On the pit-stop spline, only the distances advance; there are no lap or section
                // checks.
                _myPackage.realTraveledDistance += baseSpeed * RaceManager.raceDeltaTime();
                _myPackage.PitStopSplineDistance += baseSpeed * RaceManager.raceDeltaTime() / _myPackage.curveSpeedFactor;
            }
        }

        private void moveToLateral(float pStat)
        {
            // A small constant term, so the bike still drifts toward its target when baseSpeed is
            // near zero.
            float additionalForceForLowSpeed = RaceManager.raceDeltaTime() / 1000f;
            float lateralFactor = 5000000f;

            if (_myPackage.myRider.targetLateralPos < _myPackage.lateralPosition)
            {
                // The push grows with stat and speed; stat 100 at baseSpeed 50 adds 100 /
                // 5,000,000 × 50 × dt.
                lateralForce -= pStat / lateralFactor * baseSpeed * RaceManager.raceDeltaTime() + additionalForceForLowSpeed;
            }
            else if (_myPackage.myRider.targetLateralPos > _myPackage.lateralPosition)
            {
                lateralForce += pStat / lateralFactor * baseSpeed * RaceManager.raceDeltaTime() + additionalForceForLowSpeed;
            }

            // This damps overshoot. A force of 0.03 against a remaining gap of 0.2 gives 0.3 >
            // 0.2, so the force halves to 0.015.
            if (Mathf.Abs(lateralForce * 10) > Mathf.Abs(_myPackage.lateralPosition - _myPackage.myRider.targetLateralPos))
            {
                lateralForce /= 2f;
            }

            bool packagesSortingAuthorized = _myPackage.myRider.packagesSortingAuthorized;
            float packagesSortingAuthorizedDistance = _myPackage.myRider.packagesSortingAuthorizedDistance;
            
            // Authorization switches on once splineDistance passes the rider's threshold. Nothing
            // here turns it back off.
            if (!packagesSortingAuthorized && packagesSortingAuthorizedDistance < _myPackage.splineDistance)
            {
                _myPackage.myRider.packagesSortingAuthorized = true;
            }

            // Until authorized, sideways movement is cut to 1% of the computed force.
            lateralForce *= _myPackage.myRider.packagesSortingAuthorized ? 1f : 0.01f;
            
            _myPackage.lateralPosition += lateralForce;
        }
    }
}
