/*
 * Passes this transform to the video popup's scaleStarPos each time the object is enabled.
 */
using UnityEngine;

public class StarsVideoTween : MonoBehaviour
{
    private void OnEnable()
    {
        God.instance.ui.uiPopups.uiVideos.scaleStarPos(this.transform);
    }
}
