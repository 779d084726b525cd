/*
 * Plays the achievement sound and fills in the localized title and description. Then it plays the
 * alert animation matching levels 1 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAlertAchivement : MonoBehaviour
{
		public Animator anim;
		public Text title;
		public Text description;


		public void alertAchivement (int level, string _title, string _description, float value)
		{
				SoundManager.playSound ("achievement");
				title.text = LocaleManager.getLiteral (_title);
				// The "x" placeholder in the description literal is filled with value as text.
				description.text = LocaleManager.getLiteral (_description, "x", value.ToString ());
				switch (level) {
				case 1:
						anim.Play ("AlertAchievement1");
						break;
				case 2:
						anim.Play ("AlertAchievement2");
						break;
				case 3:
						anim.Play ("AlertAchievement3");
						break;
				case 4:
						anim.Play ("AlertAchievement4");
						break;
				case 5:
						anim.Play ("AlertAchievement5");
						break;
				// Other levels play no animation, but the sound and texts have already been set.
				default:
						return;
				}
		}
}
