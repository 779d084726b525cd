/*
 * Displays one friend's ranking row: name, first score, rank, avatar, and buttons to answer that
 * friend's pending diamond request. Init skips all work when given the same profile again.
 * RefreshFriendRequest takes the first pending request from this friend. It shows the give button
 * for an ask request or the collect button for a gift request. Both button handlers disable their
 * button while the request is deleted and refresh the row in the callback.
 */
using Facebook;
using UnityEngine;
using UnityEngine.UI;

public class UIBoxFriend : MonoBehaviour
{
		public Text position;
		public Text nombre;
		public Text points;
		public Text prestiges;
		public Text giftDiamonds;
		public Image avatar;
		public Button giveDiamond;
		public Button collectDiamond;

		private FBprofile friend;
		private FBrequest request;

		public void Init (FBprofile profile, int rank = -1)
		{
				if (friend == profile) {
						return;
				}

				friend = profile;
				nombre.text = friend.name;
				points.text = Utils.formatNumber (Utils.GetFromJson<int> (friend.scores [0]));
				// A rank of -1, the default, means the rank stored on the profile is shown.
				if (rank == -1) {
						position.text = Utils.formatNumber (friend.rank);
				} else {
						position.text = Utils.formatNumber (rank);
				}
				God.connection.loadImage (friend.picture, avatar);
				RefreshFriendRequest ();
		}

		public void RefreshFriendRequest ()
		{
				giftDiamonds.text = GameController.FacebookDiamondsForRequest.ToString ();

				request = null;
				foreach (FBrequest rq in FacebookCore.instance.requests) {
						if (rq.from_id == friend.id) {
								request = rq;
								break;
						}
				}

				// Both buttons are hidden first, so when no request matches, neither shows.
				giveDiamond.gameObject.SetActive (false);
				collectDiamond.gameObject.SetActive (false);

				if (request != null) {
						if (request.type == FacebookCity.RequestTypeAskDiamonds) {
								giveDiamond.gameObject.SetActive (true);
						}

						if (request.type == FacebookCity.RequestTypeGiveDiamonds) {
								collectDiamond.gameObject.SetActive (true);
						}
				}
		}

		public void ButtonRequestSendDiamonds ()
		{
				((FacebookCity)FacebookCore.instance).sendFriendGiveStar (request.from_id); 
				// The button stays disabled until the deletion callback runs, so the same request
				// cannot be answered again from this button meanwhile.
				giveDiamond.interactable = false;
				FacebookCore.instance.DeleteRequest (request, delegate(FBResult result) {
						RefreshFriendRequest ();
						giveDiamond.interactable = true;
				});
		}

		public void ButtonRequestReceiveDiamonds ()
		{
				// The diamonds are awarded before the request deletion completes.
				God.diamonds.awardCash (GameController.FacebookDiamondsForRequest, true);
				collectDiamond.interactable = false;

				FacebookCore.instance.DeleteRequest (request, delegate(FBResult result) {
						RefreshFriendRequest ();
						collectDiamond.interactable = true;
				});
		}
}
