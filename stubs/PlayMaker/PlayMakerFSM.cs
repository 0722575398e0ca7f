// Stand-in for PlayMaker: PlayMakerFSM, the state machine component. Written from the project's callers; not PlayMaker's code.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A state machine of a scene. The machines' graphs are not in the repository, so this one only records the
/// events sent to it: each SendEvent prints "FSM &lt;object name&gt;: &lt;event&gt;" and is kept in SentEvents.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
    /// <summary>Every event sent to any FSM, in order, as "&lt;object name&gt;: &lt;event&gt;".</summary>
    public static readonly List<string> SentEvents = new List<string>();

    public void SendEvent(string eventName)
    {
        string objectName = gameObject.name;
        SentEvents.Add(objectName + ": " + eventName);
        Engine.Output.WriteLine("FSM " + objectName + ": " + eventName);
    }
}
