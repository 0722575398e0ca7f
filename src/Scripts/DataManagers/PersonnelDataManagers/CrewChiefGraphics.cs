/*
 * Component holding the portrait and flag sprites shown for a crew chief.
 */
using UnityEngine;

namespace CrewGraphics
{
	public class CrewChiefGraphics : MonoBehaviour
	{	
		public Sprite Portrait;
		public Sprite Flag;
	}
}
