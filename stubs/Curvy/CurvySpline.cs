// Stand-in for Curvy (FluffyUnderware.Curvy): CurvySpline. Written from the project's callers; not Curvy's code.
//
// A Catmull-Rom spline through its control points: the child GameObjects that carry a CurvySplineSegment,
// in child order. Positions are in the spline's local space (the control points' localPosition), as the
// callers expect: they add spline.transform.position to what Interpolate... returns, and give
// GetNearestPointTF a position relative to the spline.
//
// TF is the spline's parameter (0..1): each segment has an equal share of it, and inside a segment the
// local F (0..1) is the curve's own parameter. Distances are real arc lengths, measured by sampling every
// segment; distance <-> TF goes through those samples.
//
// The spline refreshes itself when it is used after its control points changed (added, removed, moved,
// reordered) or after SetDirtyAll, so it is usable as soon as its control points exist.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        /// <summary>Samples taken per segment to measure its length.</summary>
        const int SamplesPerSegment = 100;

        /// <summary>When set, the last control point joins the first one (one more segment).</summary>
        public bool Closed;

        #region Cache (rebuilt on change)
        [NonSerialized] bool _dirty = true;
        [NonSerialized] bool _builtClosed;
        [NonSerialized] Transform[] _children;
        [NonSerialized] Vector3[] _childLocal;
        [NonSerialized] List<CurvySplineSegment> _controlPoints = new List<CurvySplineSegment>();
        [NonSerialized] List<CurvySplineSegment> _segments = new List<CurvySplineSegment>();
        [NonSerialized] Vector3[] _points = new Vector3[0];
        [NonSerialized] int _segCount;
        [NonSerialized] float[] _segStart = new float[0];
        [NonSerialized] float[] _segLength = new float[0];
        [NonSerialized] float[][] _segCum = new float[0][];
        [NonSerialized] Vector3[][] _segSamples = new Vector3[0][];
        [NonSerialized] float _length;
        #endregion

        #region Structure
        /// <summary>The control points that start a segment (all of them when Closed, all but the last otherwise).</summary>
        public List<CurvySplineSegment> Segments
        {
            get { EnsureFresh(); return _segments; }
        }

        /// <summary>The control point where the last segment ends (the first one when Closed).</summary>
        public CurvySplineSegment LastVisibleControlPoint
        {
            get
            {
                EnsureFresh();
                if (_segCount == 0)
                    return _controlPoints.Count > 0 ? _controlPoints[_controlPoints.Count - 1] : null;
                return _builtClosed ? _controlPoints[0] : _controlPoints[_controlPoints.Count - 1];
            }
        }

        /// <summary>Total arc length of the spline.</summary>
        public float Length
        {
            get { EnsureFresh(); return _length; }
        }

        /// <summary>True when the spline has at least one segment (refreshed on the way if needed).</summary>
        public bool IsInitialized
        {
            get { EnsureFresh(); return _segCount > 0; }
        }

        /// <summary>Marks the curve as changed: it is rebuilt on its next use.</summary>
        public void SetDirtyAll(bool dirtyCurve, bool dirtyOrientation)
        {
            _dirty = true;
        }

        /// <summary>Rebuilds the curve now if anything changed.</summary>
        public void Refresh()
        {
            EnsureFresh();
        }
        #endregion

        #region TF, distance and segments
        /// <summary>Distance along the spline of the point at TF.</summary>
        public float TFToDistance(float tf)
        {
            EnsureFresh();
            if (_segCount == 0)
                return 0f;
            int seg;
            float f;
            SplitTF(Clamp(tf, 1f), out seg, out f);
            return _segStart[seg] + LocalFToLocalDistance(seg, f);
        }

        /// <summary>TF of the point at that distance along the spline.</summary>
        public float DistanceToTF(float distance)
        {
            EnsureFresh();
            if (_segCount == 0)
                return 0f;
            float d = Clamp(distance, _length);
            int seg = SegmentIndexAtDistance(d);
            return (seg + LocalDistanceToLocalF(seg, d - _segStart[seg])) / _segCount;
        }

        /// <summary>The segment that holds that distance.</summary>
        public CurvySplineSegment DistanceToSegment(float distance, CurvyClamping clamping)
        {
            EnsureFresh();
            if (_segCount == 0)
                return null;
            return _segments[SegmentIndexAtDistance(Clamp(distance, _length))];
        }

        #endregion

        #region Interpolation
        /// <summary>Position (spline's local space) at TF.</summary>
        public Vector3 Interpolate(float tf)
        {
            EnsureFresh();
            if (_segCount == 0)
                return _points.Length > 0 ? _points[0] : Vector3.zero;
            int seg;
            float f;
            SplitTF(Clamp(tf, 1f), out seg, out f);
            return EvaluateSegment(seg, f);
        }

        /// <summary>Position (spline's local space) at that distance along the spline.</summary>
        public Vector3 InterpolateByDistanceFast(float distance)
        {
            return Interpolate(DistanceToTF(distance));
        }

        /// <summary>TF of the point of the spline nearest to a position given in the spline's local space.</summary>
        public float GetNearestPointTF(Vector3 localPosition)
        {
            EnsureFresh();
            if (_segCount == 0)
                return 0f;

            // Coarse: the nearest sample
            int bestSeg = 0, bestK = 0;
            float bestSq = float.MaxValue;
            for (int s = 0; s < _segCount; s++)
            {
                Vector3[] pts = _segSamples[s];
                for (int k = 0; k < pts.Length; k++)
                {
                    float sq = SqrDistance(pts[k], localPosition);
                    if (sq < bestSq)
                    {
                        bestSq = sq;
                        bestSeg = s;
                        bestK = k;
                    }
                }
            }

            // Fine: golden-section search between the neighbouring samples
            double step = 1.0 / ((double)SamplesPerSegment * _segCount);
            double center = (bestSeg + (double)bestK / SamplesPerSegment) / _segCount;
            double a = center - step, b = center + step;
            if (!_builtClosed)
            {
                a = Math.Max(0.0, a);
                b = Math.Min(1.0, b);
            }
            const double invPhi = 0.6180339887498949;
            double c = b - (b - a) * invPhi, d = a + (b - a) * invPhi;
            float fc = SqrDistance(PointAtUnclampedTF(c), localPosition);
            float fd = SqrDistance(PointAtUnclampedTF(d), localPosition);
            for (int i = 0; i < 40; i++)
            {
                if (fc < fd)
                {
                    b = d; d = c; fd = fc;
                    c = b - (b - a) * invPhi;
                    fc = SqrDistance(PointAtUnclampedTF(c), localPosition);
                }
                else
                {
                    a = c; c = d; fc = fd;
                    d = a + (b - a) * invPhi;
                    fd = SqrDistance(PointAtUnclampedTF(d), localPosition);
                }
            }
            double tf = (a + b) * 0.5;
            // Keep the sample itself if the refinement did not beat it (e.g. at an open end)
            if (SqrDistance(PointAtUnclampedTF(tf), localPosition) > bestSq)
                tf = center;
            tf = WrapOrClamp(tf);
            float result = (float)tf;
            // On a closed spline TF 1 is TF 0
            return _builtClosed && result >= 1f ? 0f : result;
        }
        #endregion

        #region Segment access (for CurvySplineSegment)
        internal int SegmentCount
        {
            get { EnsureFresh(); return _segCount; }
        }

        internal float SegmentStart(int seg)
        {
            EnsureFresh();
            if (_segCount == 0)
                return 0f;
            return seg < 0 ? _length : _segStart[seg];
        }

        internal float SegmentLength(int seg)
        {
            EnsureFresh();
            return seg < 0 || seg >= _segCount ? 0f : _segLength[seg];
        }

        internal Vector3 SegmentTangentAt(int seg, float localF)
        {
            EnsureFresh();
            return SegmentTangent(seg, Clamp01(localF));
        }

        internal float SegmentLocalFToDistance(int seg, float localF)
        {
            EnsureFresh();
            return LocalFToLocalDistance(seg, Clamp01(localF));
        }

        internal float SegmentDistanceToLocalF(int seg, float localDistance)
        {
            EnsureFresh();
            return LocalDistanceToLocalF(seg, localDistance);
        }

        internal CurvySplineSegment ControlPointAt(int index)
        {
            EnsureFresh();
            int n = _controlPoints.Count;
            if (n == 0)
                return null;
            if (_builtClosed)
                return _controlPoints[((index % n) + n) % n];
            return index >= 0 && index < n ? _controlPoints[index] : null;
        }

        /// <summary>Called by a control point when it is enabled, disabled or destroyed.</summary>
        internal void MarkDirty()
        {
            _dirty = true;
        }
        #endregion

        #region Building
        /// <summary>Rebuilds the curve when the control points (or Closed) changed since the last build.</summary>
        void EnsureFresh()
        {
            Transform t = transform;
            int count = t.childCount;
            bool changed = _dirty || _children == null || _builtClosed != Closed || count != _children.Length;
            if (!changed)
            {
                for (int i = 0; i < count; i++)
                {
                    Transform child = t.GetChild(i);
                    if (!ReferenceEquals(child, _children[i]) || !SameVector(child.localPosition, _childLocal[i]))
                    {
                        changed = true;
                        break;
                    }
                }
            }
            if (changed)
                Rebuild();
        }

        void Rebuild()
        {
            Transform t = transform;
            int count = t.childCount;
            _children = new Transform[count];
            _childLocal = new Vector3[count];
            var controlPoints = new List<CurvySplineSegment>();
            for (int i = 0; i < count; i++)
            {
                Transform child = t.GetChild(i);
                _children[i] = child;
                _childLocal[i] = child.localPosition;
                CurvySplineSegment cp = child.GetComponent<CurvySplineSegment>();
                if (cp != null)
                    controlPoints.Add(cp);
            }
            _builtClosed = Closed;
            _dirty = false;

            int n = controlPoints.Count;
            _segCount = n < 2 ? 0 : (_builtClosed ? n : n - 1);
            _points = new Vector3[n];
            for (int i = 0; i < n; i++)
                _points[i] = controlPoints[i].transform.localPosition;

            var segments = new List<CurvySplineSegment>();
            for (int i = 0; i < n; i++)
            {
                int seg = i < _segCount ? i : -1;
                controlPoints[i].Bind(this, i, seg);
                if (seg >= 0)
                    segments.Add(controlPoints[i]);
            }
            _controlPoints = controlPoints;
            _segments = segments;

            _segStart = new float[_segCount];
            _segLength = new float[_segCount];
            _segCum = new float[_segCount][];
            _segSamples = new Vector3[_segCount][];
            double total = 0.0;
            for (int s = 0; s < _segCount; s++)
            {
                var cum = new float[SamplesPerSegment + 1];
                var pts = new Vector3[SamplesPerSegment + 1];
                double len = 0.0;
                pts[0] = EvaluateSegment(s, 0f);
                for (int k = 1; k <= SamplesPerSegment; k++)
                {
                    pts[k] = EvaluateSegment(s, (float)k / SamplesPerSegment);
                    len += Math.Sqrt(SqrDistance(pts[k], pts[k - 1]));
                    cum[k] = (float)len;
                }
                _segCum[s] = cum;
                _segSamples[s] = pts;
                _segStart[s] = (float)total;
                _segLength[s] = (float)len;
                total += len;
            }
            _length = (float)total;
        }
        #endregion

        #region Maths
        /// <summary>Splits a TF in [0, 1] into a segment index and its local F.</summary>
        void SplitTF(float tf, out int seg, out float localF)
        {
            double x = (double)tf * _segCount;
            seg = (int)Math.Floor(x);
            if (seg >= _segCount)
            {
                seg = _segCount - 1;
                localF = 1f;
                return;
            }
            if (seg < 0)
            {
                seg = 0;
                localF = 0f;
                return;
            }
            localF = (float)(x - seg);
        }

        /// <summary>A TF that may step past the ends, wrapped when Closed, clamped otherwise.</summary>
        double WrapOrClamp(double tf)
        {
            if (!_builtClosed)
                return Math.Max(0.0, Math.Min(1.0, tf));
            tf %= 1.0;
            return tf < 0.0 ? tf + 1.0 : tf;
        }

        /// <summary>Position for a TF that may step past the ends (wrapped when Closed, clamped otherwise).</summary>
        Vector3 PointAtUnclampedTF(double tf)
        {
            int seg;
            float f;
            SplitTF((float)WrapOrClamp(tf), out seg, out f);
            return EvaluateSegment(seg, f);
        }

        /// <summary>Index of the segment holding a distance in [0, Length].</summary>
        int SegmentIndexAtDistance(float d)
        {
            int lo = 0, hi = _segCount - 1;
            while (lo < hi)
            {
                int mid = (lo + hi + 1) / 2;
                if (_segStart[mid] <= d)
                    lo = mid;
                else
                    hi = mid - 1;
            }
            return lo;
        }

        float LocalFToLocalDistance(int seg, float f)
        {
            float[] cum = _segCum[seg];
            float x = f * SamplesPerSegment;
            int k = (int)Math.Floor(x);
            if (k >= SamplesPerSegment)
                return cum[SamplesPerSegment];
            if (k < 0)
                return 0f;
            return cum[k] + (cum[k + 1] - cum[k]) * (x - k);
        }

        float LocalDistanceToLocalF(int seg, float localDistance)
        {
            float[] cum = _segCum[seg];
            float len = cum[SamplesPerSegment];
            if (localDistance <= 0f || len <= 0f)
                return 0f;
            if (localDistance >= len)
                return 1f;
            int lo = 0, hi = SamplesPerSegment;
            while (hi - lo > 1)
            {
                int mid = (lo + hi) / 2;
                if (cum[mid] <= localDistance)
                    lo = mid;
                else
                    hi = mid;
            }
            float span = cum[hi] - cum[lo];
            float part = span > 0f ? (localDistance - cum[lo]) / span : 0f;
            return (lo + part) / SamplesPerSegment;
        }

        void SegmentPoints(int seg, out Vector3 p0, out Vector3 p1, out Vector3 p2, out Vector3 p3)
        {
            int n = _points.Length;
            if (_builtClosed)
            {
                p0 = _points[(seg - 1 + n) % n];
                p1 = _points[seg];
                p2 = _points[(seg + 1) % n];
                p3 = _points[(seg + 2) % n];
            }
            else
            {
                p0 = _points[Math.Max(seg - 1, 0)];
                p1 = _points[seg];
                p2 = _points[Math.Min(seg + 1, n - 1)];
                p3 = _points[Math.Min(seg + 2, n - 1)];
            }
        }

        /// <summary>Uniform Catmull-Rom between the segment's control point and the next one.</summary>
        Vector3 EvaluateSegment(int seg, float t)
        {
            Vector3 p0, p1, p2, p3;
            SegmentPoints(seg, out p0, out p1, out p2, out p3);
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * ((2f * p1)
                + (p2 - p0) * t
                + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
                + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        Vector3 SegmentTangent(int seg, float t)
        {
            Vector3 p0, p1, p2, p3;
            SegmentPoints(seg, out p0, out p1, out p2, out p3);
            Vector3 d = 0.5f * ((p2 - p0)
                + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (2f * t)
                + (3f * p1 - p0 - 3f * p2 + p3) * (3f * t * t));
            if (d.sqrMagnitude < 1e-12f)
                d = p2 - p1;
            return d.sqrMagnitude < 1e-12f ? Vector3.forward : d.normalized;
        }

        static float SqrDistance(Vector3 a, Vector3 b)
        {
            float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
            return x * x + y * y + z * z;
        }

        static bool SameVector(Vector3 a, Vector3 b)
        {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        static float Clamp01(float f)
        {
            return f < 0f ? 0f : (f > 1f ? 1f : f);
        }

        /// <summary>A TF or a distance held in [0, max] (0 when max is not positive).</summary>
        static float Clamp(float value, float max)
        {
            if (max <= 0f)
                return 0f;
            return value < 0f ? 0f : (value > max ? max : value);
        }
        #endregion
    }
}
