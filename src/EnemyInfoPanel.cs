/*
 * Shows the health and name of the enemy passed to updateEnemyInfo and reactivates the panel each
 * time. Once the enemy has no HP left, it shows a localized dead label and hides itself 1.5
 * seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyInfoPanel : MonoBehaviour
{
		public Text enemyHp;
		public Text enemyInfo;

		public Image filledHP;

		void Start ()
		{	

		}

		void Update ()
		{
	
		}

		public void updateEnemyInfo (Enemy enemy)
		{
				gameObject.SetActive (true);
				// Cancelling first stops a hide scheduled by an earlier death from closing the
				// panel while another enemy is shown.
				CancelInvoke ("hideInfo");

				//HP
				if (enemy.Hp > 0) {
						enemyHp.text = NumberConvertor.formatNumber ((float)enemy.Hp);
						filledHP.fillAmount = ((float)(enemy.Hp / enemy.StartingHP));
				} else {
						enemyHp.text = LocaleManager.getLiteral ("_dead") + "!";
						Invoke ("hideInfo", 1.5f);
						filledHP.fillAmount = 0;
				}

				//Name
				enemyInfo.text = enemy.name;
		}

		private void hideInfo ()
		{
				gameObject.SetActive (false);
		}
}
