/*
 * Component tagging a part object with its rarity, its type enum and the type as text.
 */
using System;
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.Managers;

namespace Data {
	[Serializable]
	public class PartData : MonoBehaviour {
		//part Informations
		public OrderPartsManager.PartRarity PartRarity;
		public OrderPartsManager.PartType PartType;
		public string PartTypeString;
	}
}
