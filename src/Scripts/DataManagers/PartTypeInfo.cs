/*
 * Component that stores which part type its game object represents.
 */
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.Managers;

namespace Data {
	public class PartTypeInfo : MonoBehaviour{
		public OrderPartsManager.PartType PartType;
	}
}
