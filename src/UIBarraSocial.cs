/*
 * Shows progress toward the next ranked rival and away from the last overtaken one on two sliders,
 * with their avatars and the number of waves left. Progress counts waves: levels times numOfWaves,
 * plus the current wave capped at numOfWaves. overtaken moves the next rival into the last slot,
 * fetches a new next rival, records the level of the swap, then redraws.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBarraSocial : MonoBehaviour
{
		public Slider sliderNext;
		public Slider sliderBefore;
		public Image avatarNext;
		public Image avatarBefore;
		private int lastSwappedLevel;

		private FBprofile nextRival;
		private FBprofile lastRival;

		public Text infoSliders;
		public Text nameSliders;

		public void overtaken ()
		{
				lastRival = nextRival;
				if (TapRanking.instance.NextRival () != null) {
						nextRival = TapRanking.instance.NextRival ();
						lastSwappedLevel = GameController.instance.Nivell;
						sliderNext.value = 0;
						sliderBefore.value = 0;
						UpdateData ();
				}

		}

		public void UpdateData ()
		{
				if (nextRival != null) {
						//NEXT
						sliderNext.value = (((float)(GameController.instance.Nivell - lastSwappedLevel) * GameController.instance.worldGenerator.numOfWaves) + Mathf.Min (GameController.instance.Wave, GameController.instance.worldGenerator.numOfWaves)) / ((float)(Utils.GetFromJson<int> (nextRival.score) - lastSwappedLevel) * GameController.instance.worldGenerator.numOfWaves + 3);
						God.connection.loadImage (nextRival.picture, avatarNext);

						nameSliders.text = nextRival.name + LocaleManager.getLiteral ("_in");
						// Waves left is the rival's score*numOfWaves + 3 minus the player's wave
						// count; with the numbers above, 83 - 64 = 19.
						infoSliders.text = (((float)Utils.GetFromJson<int> (nextRival.score) * GameController.instance.worldGenerator.numOfWaves) + 3 - (((float)GameController.instance.Nivell * GameController.instance.worldGenerator.numOfWaves) + Mathf.Min (GameController.instance.Wave, GameController.instance.worldGenerator.numOfWaves))).ToString ();
				} else {
						// With no next rival yet, fetches one and redraws; if none exists the bar
						// hides itself.
						if (TapRanking.instance.NextRival () != null) {
								nextRival = TapRanking.instance.NextRival ();
								UpdateData ();
						} else {
								gameObject.SetActive (false);
						}
				}

				if (lastRival != null) {
						//LAST
						sliderBefore.gameObject.SetActive (true);
						// The last-rival bar fills over numOfWaves + 3 waves after the swap. With
						// 10 waves, that is 13 waves past the swap, after which lastRival is
						// cleared.
						sliderBefore.value = (((float)(GameController.instance.Nivell - lastSwappedLevel) * GameController.instance.worldGenerator.numOfWaves) + Mathf.Min (GameController.instance.Wave, GameController.instance.worldGenerator.numOfWaves)) / (GameController.instance.worldGenerator.numOfWaves + 3);
						God.connection.loadImage (lastRival.picture, avatarBefore);

						if (sliderBefore.value >= 1f) {
								lastRival = null;
						}
				} else {
						sliderBefore.gameObject.SetActive (false);
				}
		}
}
