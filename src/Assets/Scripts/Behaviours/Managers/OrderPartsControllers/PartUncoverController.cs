/*
 * Displays the quality and bonus of a revealed part. Init must be given the reveal manager first,
 * because the bonus values are read through its OrderParts.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

namespace TaldeNix.GALMELIA.Behaviours.Managers.OrderPartsControllers
{
    [System.Serializable]
    public class PartUncoverController
    {
        private OrderPartsRevealManager _parentBehaviour;

        [Header("Part Uncovered Text fields")]
        [SerializeField]
        private TextMeshProUGUI _partQuality;

        [SerializeField]
        private TextMeshProUGUI _partStatictics;


        public void Init(OrderPartsRevealManager behaviour)
        {
            this._parentBehaviour = behaviour;
        }

        public void displayRevealedPartFeatures(OrderPartsManager.PartRarity rarity)
        {
            // Concatenating the enum writes its member name, such as Bronze.
            this._partQuality.text = "Part Quality : " + rarity;

            switch(rarity)
            {
                case OrderPartsManager.PartRarity.Bronze:
                    // Each rarity's bonus is scaled by 100 before display. A rarity with no case
                    // leaves the statistics text unchanged.
                    this._partStatictics.text = " + " + (this._parentBehaviour.OrderParts.BronzePartBonus * 100).ToString();
                    break;
                case OrderPartsManager.PartRarity.Silver:
                    this._partStatictics.text = " + " + (this._parentBehaviour.OrderParts.SilverPartBonus * 100).ToString();
                    break;
                case OrderPartsManager.PartRarity.Gold:
                    this._partStatictics.text = " + " + (this._parentBehaviour.OrderParts.GoldPartBonus * 100).ToString();
                    break;
            }
        }
    }
}
