/*
 * Shows an in-app product's price and localized name and requests its purchase when the buy button
 * is pressed. Init ignores a repeat of the same product.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBuyDiamondBox : MonoBehaviour
{
		public Text precio;
		public Text reward;
		private InAppBase.InAppProduct product;

		private void Start ()
		{
	
		}
	
		void Update ()
		{
	
		}

		public void Init (InAppBase.InAppProduct pr)
		{
				if (product == pr) {
						return;
				}

				product = pr;

				precio.text = pr.price;
				reward.text = LocaleManager.getLiteral (pr.name_literal);
		}

		public void ButtonBuyProduct ()
		{
				InAppBase.GetInstance ().RequestPurchase (product.id);
		}
}
