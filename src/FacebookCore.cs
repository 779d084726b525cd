using UnityEngine;
using Facebook;
using System;
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// The Facebook session under FacebookCity: login, the player's profile with its friends, and the
/// app requests friends sent to the player.
/// </summary>
public abstract class FacebookCore : MonoBehaviour {

	public static FacebookCore instance;

	public delegate void OnFacebookLoggedIn(bool ok);
	public event OnFacebookLoggedIn eventOnFacebookLoggedIn;
	public event Action eventRequestsLoaded;

	public FBprofile me;
	public List<FBrequest> requests = new List<FBrequest>();

	// Read and cleared by FacebookCity.Update, which applies the profile once per login.
	protected bool facebookProfileNeedsRefresh;
	protected bool facebookLoginResult;
	protected bool loginWithUserAction;

	public static FacebookCore GetInstance() {
		return instance;
	}

	protected virtual void Awake() {
		instance = this;
	}

	public bool isLoggedIn() {
		return FB.IsLoggedIn && me != null;
	}

	/// <summary>
	/// Logs in, then loads the profile, the friends and the requests before OnLoggedIn.
	/// </summary>
	public void Login(string permissions, OnFacebookLoggedIn callback) {
		loginWithUserAction = true;
		FB.Login(permissions, delegate(FBResult result) {
			if (result.Error != null || !FB.IsLoggedIn) {
				LoginFailed(callback);
				return;
			}
			FB.API("/me", HttpMethod.GET, delegate(FBResult meResult) {
				if (meResult.Error != null) {
					LoginFailed(callback);
					return;
				}
				JsonElement user = JsonDocument.Parse(meResult.Text).RootElement;
				FBprofile profile = FBprofile.FBUser(user.GetProperty("id").GetString(), user.GetProperty("name").GetString(), "0");
				// The score server's best for the player is its social score (UIFriends keeps the larger).
				int best;
				if (CloudScore.instance.TryGetScore(profile.id, out best)) {
					profile.score = best.ToString();
					profile.scores[0] = profile.score;
				}
				FB.API("/me/friends", HttpMethod.GET, delegate(FBResult friendsResult) {
					if (friendsResult.Error != null) {
						LoginFailed(callback);
						return;
					}
					foreach (JsonElement f in JsonDocument.Parse(friendsResult.Text).RootElement.GetProperty("data").EnumerateArray()) {
						profile.friends.Add(FBprofile.FBfriend(f.GetProperty("id").GetString(), f.GetProperty("name").GetString()));
					}
					me = profile;
					LoadRequests();
					OnLoggedIn(callback);
				});
			});
		});
	}

	void LoginFailed(OnFacebookLoggedIn callback) {
		if (eventOnFacebookLoggedIn != null) {
			eventOnFacebookLoggedIn(false);
		}
		if (callback != null) {
			callback(false);
		}
	}

	protected virtual void OnLoggedIn(OnFacebookLoggedIn callback) {
		if (eventOnFacebookLoggedIn != null) {
			eventOnFacebookLoggedIn(true);
		}
		if (callback != null) {
			callback(true);
		}
	}

	/// <summary>
	/// Reloads the requests sent to the player, then raises eventRequestsLoaded.
	/// </summary>
	void LoadRequests() {
		FB.API("/me/apprequests", HttpMethod.GET, delegate(FBResult result) {
			if (result.Error != null) {
				Debug.Log("Facebook requests: " + result.Error);
				return;
			}
			List<FBrequest> loaded = new List<FBrequest>();
			foreach (JsonElement r in JsonDocument.Parse(result.Text).RootElement.GetProperty("data").EnumerateArray()) {
				FBrequest request = new FBrequest();
				request.id = r.GetProperty("id").GetString();
				request.from_id = r.GetProperty("from").GetProperty("id").GetString();
				request.type = r.GetProperty("data").GetString();
				loaded.Add(request);
			}
			requests = loaded;
			if (eventRequestsLoaded != null) {
				eventRequestsLoaded();
			}
		});
	}

	/// <summary>
	/// Deletes the request on Facebook and reloads the list, so requests that came in since show too.
	/// </summary>
	public void DeleteRequest(FBrequest request, FacebookDelegate callback) {
		FB.API("/" + request.id, HttpMethod.DELETE, delegate(FBResult result) {
			LoadRequests();
			if (callback != null) {
				callback(result);
			}
		});
	}

	/// <summary>
	/// Back from the Facebook dialogs (or the background): requests may have arrived.
	/// </summary>
	protected void OnApplicationFocus(bool focus) {
		if (focus && isLoggedIn()) {
			LoadRequests();
		}
	}
}
