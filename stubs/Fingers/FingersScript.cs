// Stand-in for Fingers - Touch Gestures (DigitalRubyShared): FingersScript. Written from the project's callers; not Fingers' code.
using System.Collections.Generic;
using UnityEngine;

namespace DigitalRubyShared
{
    /// <summary>The one object that holds the gestures that receive touches.</summary>
    public class FingersScript : MonoBehaviour
    {
        private static FingersScript _instance;

        private readonly List<GestureRecognizer> _gestures = new List<GestureRecognizer>();

        /// <summary>The instance, made on first use (kept across scene loads).</summary>
        public static FingersScript Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject go = new GameObject("FingersScript");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<FingersScript>();
                }
                return _instance;
            }
        }

        /// <summary>The gestures added, in order.</summary>
        public IList<GestureRecognizer> Gestures
        {
            get { return _gestures.AsReadOnly(); }
        }

        public static void CreateSingletonFromPrefabIfNeeded(GameObject parent)
        {
            FingersScript instance = Instance;
        }

        public bool AddGesture(GestureRecognizer gesture)
        {
            if (gesture == null || _gestures.Contains(gesture)) return false;
            _gestures.Add(gesture);
            return true;
        }

        public bool RemoveGesture(GestureRecognizer gesture)
        {
            return _gestures.Remove(gesture);
        }
    }
}
