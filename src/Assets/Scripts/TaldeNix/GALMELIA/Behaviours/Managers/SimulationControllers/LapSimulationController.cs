/*
 * Estimates how long a rider takes to cover the track. For each spline segment it divides the
 * segment length by an average speed, which the segment's SegmentBehaviour computes from three
 * stats, and sums the results. The track spline is cloned from the current track on first use and
 * kept for later calls unless it is replaced through waySpline.
 */
using FluffyUnderware.Curvy;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.Managers.SimulationControllers {
	[System.Serializable]
	public class LapSimulationController {
		#region MonoBehaviours

		#endregion

		#region SciptableObjects
		[Header("MonoBehaviour objects")]
		[SerializeField, Tooltip("Team Data controller object")] private PlayerTeamData _playerTeamData;
		#endregion

		private CurvySpline _waySpline;

		#region Getters / Setters
		public PlayerTeamData PlayerTeamDatas { get => _playerTeamData; }
		#endregion

		public CurvySpline waySpline { set => _waySpline = value; }

		/// <summary>
		/// Called once from SimulationManager.Awake and does nothing.
		/// </summary>
		public void Awake(SimulationManager pParent) {

		}

		#region Methods
		/// <summary>
		/// segmentNumber is the first segment simulated. Passing 0 covers the whole lap, and a
		/// value at or past the segment count returns 0.
		/// </summary>
		public float simulateLap(float pCornerEntry, float pCornerExit, float pTopSpeed, int segmentNumber, bool bikeUsed = false) {
			float vLapTime = 0;
			if (_waySpline == null) {
				_waySpline = getWaySpline();
				initSpline(_waySpline);
			}
			for (int i = segmentNumber; i < _waySpline.Segments.Count; i++) {
				if (bikeUsed) {
					vLapTime += simulateSegment(_waySpline.Segments[i], pCornerEntry, pCornerExit, pTopSpeed, true);
				} else {
					vLapTime += simulateSegment(_waySpline.Segments[i], pCornerEntry, pCornerExit, pTopSpeed, false);
				}
			}
			return vLapTime;
		}

		private float simulateSegment(CurvySplineSegment splineSegment, float pCornerEntry, float pCornerExit, float pTopSpeed, bool bikeUsed) {
			float vSpeedAvg;
			if (bikeUsed) {
				// Scales all three stats by one random factor in [1 - v/100, 1]. With v = 5 the
				// factor lies between 0.95 and 1.
				float vStatRandomness = Random.Range(-1f * BikesManager.segmentStatVariationValue, 0f) / 100f + 1;
				float vStatAdjustedCornerEntry = pCornerEntry * vStatRandomness;
				float vStatAdjustedCornerExit = pCornerExit * vStatRandomness;
				float vStatAdjustedTopSpeed = pTopSpeed * vStatRandomness;
				vSpeedAvg = getSpeedBySegment(splineSegment, vStatAdjustedCornerEntry, vStatAdjustedCornerExit, vStatAdjustedTopSpeed);
			} else {
				// This factor equals the value from getRandomStatVariation. Unlike the bike path,
				// this path multiplies the stats by 1000 before passing them on.
				float vStatRandomness = 1 - (1 - PackageBehaviour.getRandomStatVariation());
				pCornerEntry *= vStatRandomness;
				pCornerExit *= vStatRandomness;
				pTopSpeed *= vStatRandomness;
				vSpeedAvg = getSpeedBySegment(splineSegment, pCornerEntry * 1000, pCornerExit * 1000, pTopSpeed * 1000);
			}
			float vSegmentLength = splineSegment.Length;
			// Time is length over average speed; a zero speed gives an infinite float.
			return vSegmentLength / vSpeedAvg;
		}

		private float getSpeedBySegment(CurvySplineSegment splineSegment, float pCornerEntry, float pCornerExit, float pTopSpeed) {
			SegmentBehaviour vSegmentBehaviour = splineSegment.GetComponent<SegmentBehaviour>();
			return vSegmentBehaviour.getSpeedBySegment(pCornerEntry, pCornerExit, pTopSpeed);
		}


		/// <summary>
		/// Marks the cloned spline dirty and refreshes it, so segment data such as Length are
		/// computed before the lap loop reads them.
		/// </summary>
		private void initSpline(CurvySpline pSpline) {
			pSpline.SetDirtyAll(true, true);
			pSpline.Refresh();
		}

		private CurvySpline getWaySpline() {
			if (_waySpline != null) {
				return _waySpline;
			}
			else {
				return Object.Instantiate(GlobalManager.CurrentTrackGO.GetComponent<TrackData>().WaySpline.GetComponent<CurvySpline>());
			}
		}


		private int getTrackNumber() {
			return _playerTeamData.PlayerProgression.currentRound;
		}
		#endregion
	}
}
