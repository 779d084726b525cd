// Stand-in for the ads service: a rewarded video is always available and ends watched (its callback
// comes the next frame, after the caller has closed its popup); interstitials are counted and printed.
using System;
using UnityEngine;

public static class AdVideoManager
{
	public delegate void VideoCallback(string res, int num);

	public static int awardedVideosShown;
	public static int interstitialsShown;

	public static bool isAwardedVideoAvailable(string placement)
	{
		return true;
	}

	public static void ShowAwardedVideo(string placement, VideoCallback cb)
	{
		awardedVideosShown++;
		Console.WriteLine("AdVideoManager rewarded video " + placement);
		// the video "plays" for one frame, then reports it was watched
		AdVideoPlayer player = new GameObject("AdVideoPlayer").AddComponent<AdVideoPlayer>();
		player.callback = cb;
	}

	public static void ShowInterstitialVideo()
	{
		interstitialsShown++;
		Console.WriteLine("AdVideoManager interstitial " + interstitialsShown);
	}
}

// The playing video: ends watched in its first Update and removes itself.
public class AdVideoPlayer : MonoBehaviour
{
	public AdVideoManager.VideoCallback callback;

	void Update()
	{
		Destroy(gameObject);
		callback("COMPLETED", 1);
	}
}
