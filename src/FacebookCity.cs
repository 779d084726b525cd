/*
 * Wraps the inherited Facebook login in a game-level flow, and adds posting feed stories, sending
 * app requests tagged with a request type, and loading taggable friends; the plain classes below
 * hold parsed results and profile data. LoginFB stores a one-shot callback and passes
 * onStartSessionLogin to Login. onStartSessionLogin sets the inherited flags and fires that
 * callback. The next Update reads the flags, copies me.id and me.picture into God.Perfil and
 * fetches the picture into me.photo. feed and sendFriendRequest only start a login when the user
 * is not logged in, so the caller must repeat the action afterwards.
 */
using UnityEngine;
using Facebook;
using System.Collections.Generic;
using System;

/// <summary>
/// Facebook City.
/// </summary>
public class FacebookCity : FacebookCore
{
    public List<FacebookTaggableFriend> taggableFriends;
    public Dictionary<string, UserRanking> worldFriends;

    /// <summary>
    /// Sent as the app request's type argument so ask and give requests can be told apart; both are
    /// static but not readonly, so they can be reassigned.
    /// </summary>
    public static string RequestTypeAskDiamonds = "friend_ask_diamonds";
    public static string RequestTypeGiveDiamonds = "friend_give_diamonds";

    /// <summary>
    /// Gets the callback.
    /// </summary>
    /// <param name="result">If set to <c>true</c> result.</param>
    public delegate void _callbackLogin(bool result);
    /// <summary>
    /// Held only until the next onStartSessionLogin call, which invokes it and then sets it to
    /// null.
    /// </summary>
    _callbackLogin callback;

    public bool useTestFacebook;
    public string fakeFacebookId = string.Empty;

    /// <summary>
    /// Awakes the game object and initializes 
    /// it with the Facebook API components
    /// </summary>
    protected override void Awake()
    {
        // Created before base.Awake so the dictionary is already non-null while the base setup
        // runs.
        worldFriends = new Dictionary<string, UserRanking>();
        base.Awake();

        // onStartSessionLogin is both subscribed here and passed to Login; if it runs twice for
        // one login, only the first call finds the stored callback.
        eventOnFacebookLoggedIn += onStartSessionLogin;
        eventRequestsLoaded += onRequestsLoaded;
    }

    public void Start()
    {
    }

    public void LoginFB(_callbackLogin callback)
    {
        this.callback = callback;

        // Permissions go as one comma-separated string.
        Login("public_profile,user_friends", onStartSessionLogin);
    }

    void forceFakeFacebook()
    {
    }

    /// <summary>
    /// Posts a story to the wall.
    /// </summary>
    public void feed(string title, string text, Connection.GeneralCallback callback)
    {
        // When logged out, this starts a login with no callback and returns, so nothing is posted
        // and the caller's callback never fires.
        if (!FB.IsLoggedIn)
        {
            LoginFB(null);
            return;
        }
        // The link points at the game URL plus "web/index.php"; success reported to the callback
        // means only that result.Error is null or empty, and result.Text is passed on unparsed.
        FB.Feed(string.Empty, Connection.gameUrl + "web/index.php", title, text, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null,
            delegate(FBResult result)
            {
                if (callback != null)
                {
                    callback(result.Text, string.IsNullOrEmpty(result.Error));
                }
            }
            );
    }

    /// <summary>
    /// Applies the loaded profile once after a successful login.
    /// </summary>
    public void Update()
    {
        if (facebookProfileNeedsRefresh)
        {
            // The flag is cleared before the work, so a login's profile is applied at most once,
            // even if an exception is thrown below.
            facebookProfileNeedsRefresh = false;
            // Both a successful login and a non-empty id are needed; a failed login only clears
            // the flag.
            if (facebookLoginResult && !string.IsNullOrEmpty(me.id))
            {
                try
                {

                    God.Perfil.FacebookID = me.id;
                    God.Perfil.Image = me.picture;
                    if (loginWithUserAction)
                    {

                        loginWithUserAction = false;

                    }
                    // The texture is assigned whatever the success flag says, so me.photo may end
                    // up holding a failed download's result.
                    God.connection.fetchImage(me.picture, delegate(UnityEngine.Texture2D theTexture, bool success)
                    {
                        me.photo = theTexture;
                    });
                }
                catch (UnityException ex)
                {
                    Debug.Log("Exception facebook.onStartSessionLogin");
                    Debug.Log(ex.Message);
                    Debug.Log(ex.StackTrace);
                }
            }
        }
    }

    /// <summary>
    /// Sets the flags rather than working here, which defers the profile work to the next Update.
    /// </summary>
    void onStartSessionLogin(bool res)
    {
        facebookProfileNeedsRefresh = true;
        facebookLoginResult = res;
        if (callback != null)
        {
            callback(res);
            callback = null;
        }
    }

    protected override void OnLoggedIn(OnFacebookLoggedIn callback)
    {
        // Base login handling runs first; the PlayerPrefs key below is read with an empty-string
        // default.
        base.OnLoggedIn(callback);
        string invitationId = PlayerPrefs.GetString("INVITATION_SENT", string.Empty);
        if (invitationId == string.Empty)
        {
            return;
        }
    }

    public void sendFriendAskStar(string[] friends, Connection.GeneralCallback callback=null)
    {
        var title = LocaleManager.getLiteral("_fb_request_friend_ask_diamonds_title");
		var text = LocaleManager.getLiteral("_fb_request_friend_ask_diamonds_text");
        sendFriendRequest(friends, title, text, RequestTypeAskDiamonds, callback);
    }

    /// <summary>
    /// The single friend is wrapped in a one-element array and no result callback is passed.
    /// </summary>
    public void sendFriendGiveStar(string friend)
    {
		var title = LocaleManager.getLiteral("_fb_request_friend_give_diamonds_title");
		var text = LocaleManager.getLiteral("_fb_request_friend_give_diamonds_text");
        sendFriendRequest(new string[] {friend}, title, text, RequestTypeGiveDiamonds, null);
    }

    public void sendFriendRequest(string[] friendIds, string title, string text, string type, Connection.GeneralCallback callback)
    {
        if (!FB.IsLoggedIn)
        {
            LoginFB(null);
            return;
        }
        // The arguments are message, recipients, filters and exclude ids (both null), max
        // recipients 1, the type as request data, then the title.
        FB.AppRequest( text, friendIds, null, null, 1, type, title,
            delegate(FBResult result)
            {
                if (callback != null)
                {
                    callback(result.Text, string.IsNullOrEmpty(result.Error));
                }
            }
        );
    }

    private void CheckFriendInvites()
    {
    }


    /// <summary>
    /// Invite this user
    /// </summary>
    public void Invite()
    {
    }

    public void getTaggableFriends()
    {
        // taggableFriends stays as it was until the first response. A null parse sets it to an
        // empty list, and a caught UnityException leaves the previous value in place.
        FB.API("/me/taggable_friends", HttpMethod.GET, delegate(FBResult res)
           {
                Debug.Log("res: " + res);
                try
                {
                    var taggableFriendsQueryResult = Utils.GetFromJson<FacebookTaggableFriendQueryResult>(res.Text);
                    if (taggableFriendsQueryResult != null)
                    {
                        this.taggableFriends = taggableFriendsQueryResult.data;
                    }
                    else
                    {
                        this.taggableFriends = new List<FacebookTaggableFriend>();
                    }
                }
                catch (UnityException ex)
                {
                    Debug.LogError(ex.Message);
                    Debug.LogError(ex.StackTrace);
                    Debug.Log(res.Text);
                }
            }
        );
    }

    public void onRequestsLoaded()
    {
        // Runs when the base raises eventRequestsLoaded, so the friends popup's buttons follow the
        // loaded requests.
        God.instance.ui.uiPopups.uiFriends.RefreshRequestButtons();
    }
}

/// <summary>
/// Field names match the Graph response keys ("data", "id", "name", "picture", "url",
/// "is_silhouette") that Utils.GetFromJson maps by name.
/// </summary>
public class FacebookTaggableFriendQueryResult
{
    public List<FacebookTaggableFriend> data;
}

public class FacebookTaggableFriend
{
    public string id;
    public string name;
    public FacebookTaggableFriendPicture picture;
}

public class FacebookTaggableFriendPicture
{
    public FacebookTaggableFriendPictureData data;
}

public class FacebookTaggableFriendPictureData
{
    public bool is_silhouette;
    public string url;
}

#region Other classes

/// <summary>
/// A record counts as achieved once achieve sets a non-empty instance_id; the constructor leaves
/// likes and comments at 0.
/// </summary>
public class FBlogro
{
    public string id;
    public string title;
    public string url;
    public string description;
    public string image_url;

    public int likes;
    public int comments;
    public string instance_id = string.Empty;

    public FBlogro(string _id, string _title, string _url, string _description, string _imageUrl, string po)
    {
        id = _id;
        title = _title;
        url = _url;
        description = _description;
        image_url = _imageUrl;
    }

    /// <summary>
    /// int.Parse throws on null or non-numeric counts; instance_id is assigned first, so it already
    /// holds the new id when the throw happens.
    /// </summary>
    public void achieve(string _instanceId, string _likes, string _comments)
    {
        instance_id = _instanceId;
        likes = int.Parse(_likes);
        comments = int.Parse(_comments);
    }

    public bool achieved()
    {
        return instance_id != string.Empty;
    }
}
public class FBprofile
{
    public string name;
    public string score = "0";
    public string id;
    public string picture;
    public Texture2D photo;
    public List<FBprofile> friends;
    public bool isFriend;
    public int rank;
    public Dictionary<int, string> scores;

    /// <summary>
    /// Only non-friend profiles get a friends list; for friends it stays null.
    /// </summary>
    public FBprofile(bool _isFriend)
    {
        isFriend = _isFriend;
        if (!isFriend)
        {
            friends = new List<FBprofile>();
        }
        scores = new Dictionary<int, string>();
        id = string.Empty;
        name = string.Empty;
        picture = string.Empty;
        score = "0";
        rank = -1;
    }

    /// <summary>
    /// The picture URL is the Graph picture endpoint for the id at 100x100 pixels. The rank
    /// parameter is not stored, so rank stays -1 from the constructor.
    /// </summary>
    public static FBprofile FBfriend(string id, string name, string score, int rank = -1)
    {
        FBprofile ret = new FBprofile(true);
        ret.scores = new Dictionary<int, string>();
        ret.id = id;
        ret.name = name;
        ret.score = score;
        ret.picture = "https://graph.facebook.com/" + ret.id + "/picture?width=100&height=100";
        return ret;
    }

    public static FBprofile FBfriend(string id, string name)
    {
        FBprofile ret = new FBprofile(true);
        ret.scores = new Dictionary<int, string>();
        ret.id = id;
        ret.name = name;
        // This overload gives an empty score instead of the constructor's "0".
        ret.score = string.Empty;
        ret.picture = "https://graph.facebook.com/" + ret.id + "/picture?width=100&height=100";
        return ret;
    }

    /// <summary>
    /// Unlike FBfriend, this stores the rank and gives the profile a friends list.
    /// </summary>
    public static FBprofile FBUser(string id, string name, string score, int rank = -1)
    {
        FBprofile ret = new FBprofile(false);
        ret.scores = new Dictionary<int, string>();
        ret.id = id;
        ret.name = name;
        ret.score = score;
        ret.picture = "https://graph.facebook.com/" + ret.id + "/picture?width=100&height=100";
        ret.rank = rank;
        return ret;
    }
}


public class FBrequest
{
    public string id;
    public string from_id;
    public string from_name;
    public string type;
    public string when;
    public string picture;
}

#endregion Other classes

/// <summary>
/// Holds a request dialog's reply: the request id, the recipient ids in to, and whether the user
/// cancelled.
/// </summary>
public class FacebookRequestResponse
{
    public string request;
    public string updated_frictionless;
    public string[] to;
    public bool cancelled;
}
