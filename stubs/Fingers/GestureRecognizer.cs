// Stand-in for Fingers - Touch Gestures (DigitalRubyShared): the gesture recognisers. Written from the project's callers; not Fingers' code.
using System.Collections.Generic;

namespace DigitalRubyShared
{
    public enum GestureRecognizerState
    {
        Possible,
        Began,
        Executing,
        Ended
    }

    /// <summary>A touch on the screen, in pixels.</summary>
    public struct GestureTouch
    {
        public float X { get; }
        public float Y { get; }
    }

    public delegate void GestureRecognizerUpdated(GestureRecognizer gesture, ICollection<GestureTouch> touches);

    /// <summary>
    /// A gesture recogniser. There is no touch screen here: the host (or a test) plays a gesture by calling
    /// Raise with the state and the touches, which reaches the Updated handlers while the gesture is added to
    /// FingersScript.Instance.
    /// </summary>
    public class GestureRecognizer
    {
        public GestureRecognizerState State { get; private set; } = GestureRecognizerState.Possible;

        public event GestureRecognizerUpdated Updated;

        /// <summary>
        /// Moves the gesture to that state with those touches and calls its Updated handlers. Returns false (and
        /// does nothing) when the gesture is not added to FingersScript.Instance, as a removed gesture gets no touches.
        /// </summary>
        public bool Raise(GestureRecognizerState state, params GestureTouch[] touches)
        {
            if (!FingersScript.Instance.Gestures.Contains(this)) return false;
            State = state;
            GestureRecognizerUpdated handlers = Updated;
            if (handlers != null) handlers(this, new List<GestureTouch>(touches ?? new GestureTouch[0]));
            return true;
        }
    }

    public class PanGestureRecognizer : GestureRecognizer
    {
        public int MinimumNumberOfTouchesToTrack { get; set; } = 1;
    }

    /// <summary>
    /// ScaleMultiplier is fixed at 1 in this stub, so handlers never see a zoom; in Fingers it
    /// follows the pinch.
    /// </summary>
    public class ScaleGestureRecognizer : GestureRecognizer
    {
        /// <summary>The scale change since the last update (1 = none).</summary>
        public float ScaleMultiplier { get; } = 1f;
    }

    public class TapGestureRecognizer : GestureRecognizer
    {
        public int NumberOfTapsRequired { get; set; } = 1;
    }
}
