using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Web requests of the game, run as WWW coroutines on God's object: images for avatars (kept
/// per address once loaded) and form posts.
/// </summary>
public class Connection : MonoBehaviour {

	public static string gameUrl = "http://www.game.example/";

	public delegate void GeneralCallback(string data, bool success);
	public delegate void ImageCallback(Texture2D t, bool ok);

	Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	/// <summary>
	/// Shows the image at url in target, downloading it the first time.
	/// </summary>
	public void loadImage(string url, Image target) {
		Sprite cached;
		if (sprites.TryGetValue(url, out cached)) {
			target.sprite = cached;
			return;
		}
		fetchImage(url, delegate(Texture2D t, bool ok) {
			if (!ok) {
				return;
			}
			Sprite sp;
			if (!sprites.TryGetValue(url, out sp)) {
				sp = Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f), 100);
				sprites.Add(url, sp);
			}
			// The image may be gone by now (an enemy killed meanwhile).
			if (target != null) {
				target.sprite = sp;
			}
		});
	}

	public void fetchImage(string url, ImageCallback cb) {
		StartCoroutine(fetchImageTask(url, cb));
	}

	IEnumerator fetchImageTask(string url, ImageCallback cb) {
		WWW www = new WWW(url);
		yield return www;
		bool ok = string.IsNullOrEmpty(www.error);
		cb(ok ? www.texture : null, ok);
	}

	/// <summary>
	/// POSTs form to url; cb gets the answer's text and whether it came without error.
	/// </summary>
	public void postUrl(string url, Dictionary<string, string> form, GeneralCallback cb) {
		StartCoroutine(postUrlTask(url, form, cb));
	}

	IEnumerator postUrlTask(string url, Dictionary<string, string> form, GeneralCallback cb) {
		WWWForm wwwForm = new WWWForm();
		foreach (KeyValuePair<string, string> field in form) {
			wwwForm.AddField(field.Key, field.Value);
		}
		WWW www = new WWW(url, wwwForm);
		yield return www;
		cb(www.text, string.IsNullOrEmpty(www.error));
	}
}
