/*
 * Component holding the portrait and flag sprites shown for a rider.
 */
using UnityEngine;

namespace CrewGraphics
{
	public class RiderGraphics : MonoBehaviour
	{
		public Sprite Portrait;
		public Sprite Flag;
	}
}
