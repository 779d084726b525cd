/*
 * Every two seconds, pushes the camera's ColorCorrectionCurves one small step. It raises the blue
 * floor by valToSet, lowers the red and green ceilings by the same amount and lowers saturation to
 * match. valToSet moves by 0.01 per step and reverses direction when it leaves the 0 to 0.5 range,
 * so the tint swings back and forth. The camera must carry a ColorCorrectionCurves component.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
public class CameraColorControl : MonoBehaviour {
    public Camera myCam;
    bool imPositive;
    float valToSet = 0;
    float timeCounting;

	// Update is called once per frame
	void Update () {
        // timeCounting starts at 0, so the first step happens once the game clock passes two
        // seconds.
        if(Time.time - timeCounting > 2f)
        {
            timeCounting = Time.time;
            ColorCorrectionCurves curves=myCam.GetComponent<ColorCorrectionCurves>();
            curves.blueChannel.MoveKey(0, new Keyframe(0, 0 + valToSet));
            curves.blueChannel.MoveKey(1, new Keyframe(1, 1));
            curves.blueChannel.SmoothTangents(0, 0f);
            curves.blueChannel.SmoothTangents(1, 0f);

            curves.redChannel.MoveKey(0, new Keyframe(0, 0));
            curves.redChannel.MoveKey(1, new Keyframe(1, 1 - valToSet));
            curves.redChannel.SmoothTangents(0, 0f);
            curves.redChannel.SmoothTangents(1, 0f);

            curves.greenChannel.MoveKey(0, new Keyframe(0, 0));
            curves.greenChannel.MoveKey(1, new Keyframe(1, 1 - valToSet));
            curves.greenChannel.SmoothTangents(0, 0f);
            curves.greenChannel.SmoothTangents(1, 0f);

            curves.saturation = 1 - valToSet;
            curves.UpdateParameters();
            // The value is applied first and changed afterwards. Starting at 0 with imPositive
            // false, it drops to -0.01, which flips the direction, so the next step applies -0.01
            // and then climbs again.
            if (imPositive)
                valToSet += 0.01f;
            else
                valToSet -= 0.01f;
            // The flip happens only after the bound is crossed, so the applied values run from
            // about -0.01 to 0.51.
            if (valToSet > 0.5f || valToSet < 0f)
                imPositive = !imPositive;
        }

    }
}
