/*
 * Keeps one static list of live LandmarkBehaviour instances: Awake adds each one and OnDestroy
 * removes it. Callers set distanceInSpline and then call OrderList to sort the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours
{
    public class LandmarkBehaviour : MonoBehaviour
    {
        [HideInInspector] public float distanceInSpline = 0f;

        private static List<LandmarkBehaviour> _landmarks = new List<LandmarkBehaviour>();

        /// <summary>
        /// Returns a new array, so changes to it don't touch the shared list.
        /// </summary>
        public static LandmarkBehaviour[] Landmarks => _landmarks.ToArray();

        private void Awake()
        {
            Add(this);
        }

        private void Add(LandmarkBehaviour pLandmark)
        {
            _landmarks.Add(pLandmark);
        }

        private void Remove(LandmarkBehaviour pLandmark)
        {
            _landmarks.Remove(pLandmark);
        }
        
        /*  Trie la liste landmarks dans l'ordre croissant du "distanceInSpline"    */
        public static void OrderList()
        {
            // The sort is in place, and a later Awake appends at the end, so new landmarks need
            // another sort.
            _landmarks.Sort(delegate (LandmarkBehaviour x, LandmarkBehaviour y)
            {
                return x.distanceInSpline.CompareTo(y.distanceInSpline);
            });
        }
        
        private void OnDestroy()
        {
            Remove(this);
        }
    }
}
