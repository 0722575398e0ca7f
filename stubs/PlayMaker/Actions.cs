// Stand-in for PlayMaker: the HutongGames.PlayMaker.Actions namespace, which the project imports but from which it calls nothing.
namespace HutongGames.PlayMaker.Actions
{
    internal static class NamespaceAnchor
    {
    }
}
