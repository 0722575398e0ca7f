/*
 * Credits purchased money packs to the player's balance and records the sale. Each of the five buy
 * methods adds its money argument to the PlayMaker global CurrentBalanceInt and asks the
 * save-manager FSM to persist the balance. Only when GDPR consent is given does it also send a
 * GameAnalytics business event with a fixed amount and item id for that pack.
 */
using UnityEngine;
using GameAnalyticsSDK;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
	public class ShopManager : MonoBehaviour {
		#region FSMs

		/// <summary>
		/// FSM that handles the SaveCurrentBalance event. It must be assigned in the inspector,
		/// since every buy method sends to it.
		/// </summary>
		[SerializeField] private PlayMakerFSM _saveManagerFSM;


		#endregion

		public void BuyMoneyPack1(int money)
		{
			// Read-modify-write on the global: a balance of 500 and money 1000 leave 1500. A
			// negative money lowers the balance.
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value + money;
			_saveManagerFSM.SendEvent("SaveCurrentBalance");
			if (GlobalManager.GDPRConsentBool)
			{
				// The reported amount is fixed per pack and does not depend on money.
				GameAnalytics.NewBusinessEventGooglePlay("USD", 99, "MoneyPack", "MoneyPack1", "Shop", null, null);
			}
		}

        public void BuyMoneyPack2(int money)
		{
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value + money;
			_saveManagerFSM.SendEvent("SaveCurrentBalance");
			if (GlobalManager.GDPRConsentBool)
			{
				GameAnalytics.NewBusinessEventGooglePlay("USD", 249, "MoneyPack", "MoneyPack2", "Shop", null, null);
			}
		}

        public void BuyMoneyPack3(int money)
		{
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value + money;
			_saveManagerFSM.SendEvent("SaveCurrentBalance");
			if (GlobalManager.GDPRConsentBool)
			{
				GameAnalytics.NewBusinessEventGooglePlay("USD", 349, "MoneyPack", "MoneyPack3", "Shop", null, null);
			}
		}

        public void BuyMoneyPack4(int money)
		{
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value + money;
			_saveManagerFSM.SendEvent("SaveCurrentBalance");
			if (GlobalManager.GDPRConsentBool)
			{
				GameAnalytics.NewBusinessEventGooglePlay("USD", 599, "MoneyPack", "MoneyPack4", "Shop", null, null);
			}
		}

        public void BuyMoneyPack5(int money)
		{
			HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value = HutongGames.PlayMaker.FsmVariables.GlobalVariables.GetFsmInt("CurrentBalanceInt").Value + money;
			_saveManagerFSM.SendEvent("SaveCurrentBalance");
			if (GlobalManager.GDPRConsentBool)
			{
				// Same flow as the other packs; only the reported amount and item id differ.
				GameAnalytics.NewBusinessEventGooglePlay("USD", 1199, "MoneyPack", "MoneyPack5", "Shop", null, null);
			}
		}
	}
}
