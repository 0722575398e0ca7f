// Stand-in for ArrayMaker (PlayMaker add-on): PlayMakerArrayListProxy. Written from the project's callers; not ArrayMaker's code.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An ArrayList held by a GameObject so that FSMs and scripts share it; found by referenceName among the
/// proxies of one object. preFillGameObjectList is the list set in the inspector: on Awake its objects are
/// put in the ArrayList when that is still empty.
/// </summary>
public class PlayMakerArrayListProxy : MonoBehaviour
{
    public string referenceName = "";

    public List<GameObject> preFillGameObjectList = new List<GameObject>();

    public ArrayList _arrayList = new ArrayList();

    private void Awake()
    {
        if (_arrayList.Count == 0) _arrayList.AddRange(preFillGameObjectList);
    }

    /// <summary>Adds a value at the end of the list. type names the value's type ("GameObject", "int"...).</summary>
    public void Add(object value, string type, bool silent = false)
    {
        _arrayList.Add(value);
    }

    /// <summary>Empties the list and its prefill list.</summary>
    public void cleanPrefilledLists()
    {
        preFillGameObjectList.Clear();
        _arrayList.Clear();
    }
}
