// Stand-in for Curvy (FluffyUnderware.Curvy): CurvyClamping. Written from the project's callers; not Curvy's code.
namespace FluffyUnderware.Curvy
{
    /// <summary>How a TF or a distance outside the spline's range is brought back into it.</summary>
    public enum CurvyClamping
    {
        /// <summary>Held at the nearest end.</summary>
        Clamp,
        /// <summary>Wrapped around (0 follows the end).</summary>
        Loop,
        /// <summary>Goes back and forth between both ends.</summary>
        PingPong
    }

    internal static class CurvyClampingUtility
    {
        /// <summary>Brings value into [0, max] according to the clamping mode.</summary>
        public static float Apply(float value, float max, CurvyClamping clamping)
        {
            if (max <= 0f)
                return 0f;
            switch (clamping)
            {
                case CurvyClamping.Loop:
                    if (value >= 0f && value <= max)
                        return value;
                    float r = value % max;
                    if (r < 0f)
                        r += max;
                    return r;
                case CurvyClamping.PingPong:
                    if (value >= 0f && value <= max)
                        return value;
                    float period = 2f * max;
                    float p = value % period;
                    if (p < 0f)
                        p += period;
                    return p <= max ? p : period - p;
                default:
                    return value < 0f ? 0f : (value > max ? max : value);
            }
        }
    }
}
