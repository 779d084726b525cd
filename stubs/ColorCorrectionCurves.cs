// Stand-in for Unity Standard Assets' ColorCorrectionCurves image effect: keeps its curves and
// saturation, draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour
	{
		// identity curves, as the effect starts
		public AnimationCurve redChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		public AnimationCurve greenChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		public AnimationCurve blueChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
		public float saturation = 1f;

		public void UpdateParameters()
		{
		}
	}
}
