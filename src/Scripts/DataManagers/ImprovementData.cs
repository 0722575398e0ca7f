/*
 * Inspector-set component describing one hospitality improvement: its name, type, applied bonus,
 * unlock cost and upgrade cost.
 */
using System;
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.Managers;


namespace Data {
	[Serializable]
	public class ImprovementData : MonoBehaviour{
		public string improvementName;
		public HospitalityManager.ImprovementType improvementSelection;
		public float _bonusApplied;
		public int unlockCostValue;
		public int upgradeCostValue;
	}
}
