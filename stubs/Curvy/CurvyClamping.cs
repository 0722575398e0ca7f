// Stand-in for Curvy (FluffyUnderware.Curvy): CurvyClamping. Written from the project's callers; not Curvy's code.
namespace FluffyUnderware.Curvy
{
    /// <summary>How a TF or a distance outside the spline's range is brought back into it.</summary>
    public enum CurvyClamping
    {
        /// <summary>Held at the nearest end.</summary>
        Clamp
    }
}
