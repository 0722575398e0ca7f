// Stand-in for Curvy (FluffyUnderware.Curvy): CurvySplineSegment. Written from the project's callers; not Curvy's code.
//
// A control point of a CurvySpline (its parent object). The control points that start a segment are the
// spline's Segments; a segment runs from its control point to the next one.
using System;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySplineSegment : MonoBehaviour
    {
        [NonSerialized] CurvySpline _spline;
        [NonSerialized] int _controlPointIndex = -1;
        [NonSerialized] int _segmentIndex = -1;

        #region Spline
        /// <summary>The spline this control point belongs to (its parent's CurvySpline).</summary>
        public CurvySpline Spline
        {
            get
            {
                Transform parent = transform.parent;
                if (_spline == null || parent == null || !ReferenceEquals(_spline.transform, parent))
                    _spline = parent != null ? parent.GetComponent<CurvySpline>() : null;
                return _spline;
            }
        }

        /// <summary>The control point's world position.</summary>
        public Vector3 position
        {
            get { return transform.position; }
        }

        /// <summary>The next control point (wrapping when the spline is Closed; null after the last one otherwise).</summary>
        public CurvySplineSegment NextControlPoint
        {
            get { return Refreshed() ? _spline.ControlPointAt(_controlPointIndex + 1) : null; }
        }

        /// <summary>The previous control point (wrapping when the spline is Closed; null before the first one otherwise).</summary>
        public CurvySplineSegment PreviousControlPoint
        {
            get { return Refreshed() ? _spline.ControlPointAt(_controlPointIndex - 1) : null; }
        }
        #endregion

        #region Distances
        /// <summary>Distance along the spline where this segment starts.</summary>
        public float Distance
        {
            get { return Refreshed() ? _spline.SegmentStart(_segmentIndex) : 0f; }
        }

        /// <summary>Arc length of this segment (0 when it starts no segment).</summary>
        public float Length
        {
            get { return Refreshed() ? _spline.SegmentLength(_segmentIndex) : 0f; }
        }

        /// <summary>Distance from the segment's start of a local F.</summary>
        public float LocalFToDistance(float localF)
        {
            return Refreshed() && _segmentIndex >= 0 ? _spline.SegmentLocalFToDistance(_segmentIndex, localF) : 0f;
        }

        /// <summary>Local F of a distance from the segment's start.</summary>
        public float DistanceToLocalF(float localDistance)
        {
            return Refreshed() && _segmentIndex >= 0 ? _spline.SegmentDistanceToLocalF(_segmentIndex, localDistance) : 0f;
        }
        #endregion

        #region Interpolation
        /// <summary>Unit tangent (spline's local space) at a local F of this segment.</summary>
        public Vector3 GetTangent(float localF)
        {
            if (!Refreshed())
                return Vector3.forward;
            if (_segmentIndex >= 0)
                return _spline.SegmentTangentAt(_segmentIndex, localF);
            // The end point of an open spline: the tangent where the last segment ends
            int last = _spline.SegmentCount - 1;
            return last >= 0 ? _spline.SegmentTangentAt(last, 1f) : Vector3.forward;
        }
        #endregion

        #region Spline bookkeeping
        /// <summary>Set by the spline when it (re)builds.</summary>
        internal void Bind(CurvySpline spline, int controlPointIndex, int segmentIndex)
        {
            _spline = spline;
            _controlPointIndex = controlPointIndex;
            _segmentIndex = segmentIndex;
        }

        /// <summary>Brings the spline up to date; false when this object is not a control point of a spline.</summary>
        bool Refreshed()
        {
            CurvySpline spline = Spline;
            if (spline == null)
                return false;
            spline.Refresh();
            return ReferenceEquals(_spline, spline) && _controlPointIndex >= 0;
        }

        void OnEnable()
        {
            MarkSplineDirty();
        }

        void OnDisable()
        {
            MarkSplineDirty();
        }

        void OnDestroy()
        {
            MarkSplineDirty();
        }

        void MarkSplineDirty()
        {
            Transform parent = transform != null ? transform.parent : null;
            CurvySpline spline = parent != null ? parent.GetComponent<CurvySpline>() : null;
            if (spline != null)
                spline.MarkDirty();
        }
        #endregion
    }
}
