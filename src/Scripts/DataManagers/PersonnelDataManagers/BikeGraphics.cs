/*
 * Component holding the portrait and flag sprites shown for a bike.
 */
using UnityEngine;

namespace CrewGraphics
{
	public class BikeGraphics : MonoBehaviour
	{
		public Sprite Portrait;
		public Sprite Flag;
	}
}
