/*
 * Exposes an integer set in the Inspector as a read-only position, defaulting to 0.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours
{
    public class GridStartPositionBehaviour : MonoBehaviour
    {
        [SerializeField, Tooltip("Position de la grid")] private int _position = 0;

        public int position => _position;
    }
}
