/*
 * Offers an upgrade paid in diamonds: Init stores the price and the texts, and the buy button
 * spends that many diamonds.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChangeDiamondBox : MonoBehaviour
{
		public static string COIN_COLLECTOR = "COIN_COLLECTOR";

		public Text precio;
		public Text reward;
		public Text desc;
		private string rewardLitdesc;
		private string rewardLiteral;
		private int precioValor;
		private static CashFlow.Delegate_SpendCashCallback ck;

		public void Init (string textReward, string textDesc, int val)
		{
				precioValor = val;

				precio.text = Utils.formatNumber (precioValor);
				reward.text = textReward;
				desc.text = textDesc;
		}

		public void ButtonBuyProduct ()
		{
				// The follow-up runs only when spendCash reports success. On success the collect
				// time increases, the tutorial advances and plays its next step if it is at state
				// 10, and the perks panel is refreshed.
				God.diamonds.spendCash (precioValor, delegate(bool success) {
			
						if (success) {
								GameController.instance.increaseCollectTime ();
								if (GameController.instance.tutorialController.tutorialState == 10) { //Se trata de una compra de diamantes desde el tutorial
										GameController.instance.tutorialController.increaseState ();
										GameController.instance.tutorialController.playState ();
								}
								God.instance.ui.uiGlobal.uiGame.panelPerks.GetComponent<UIPerks> ().updateData ();
						}
				});
		}
}
