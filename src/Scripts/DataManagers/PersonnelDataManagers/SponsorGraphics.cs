/*
 * Component holding the portrait sprite shown for a sponsor.
 */
using UnityEngine;

namespace CrewGraphics
{
	public class SponsorGraphics : MonoBehaviour
	{	
		public Sprite Portrait;
	}
}
