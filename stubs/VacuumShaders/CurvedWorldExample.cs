// Stand-in for VacuumShaders Curved World: the VacuumShaders.CurvedWorld.Example namespace, which the project imports but from which it calls nothing.
namespace VacuumShaders.CurvedWorld.Example
{
    internal static class NamespaceAnchor
    {
    }
}
