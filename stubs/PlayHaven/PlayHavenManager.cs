// Stand-in for the PlayHaven SDK's manager: no ad service here. Requests are numbered and printed;
// the host raises what the service would send (a reward, a purchase offer) with GiveReward and
// PresentPurchase.
using UnityEngine;

namespace PlayHaven
{
	public delegate void PurchasePresentedTriggerHandler(int requestId, Purchase purchase);
	public delegate void RewardTriggerHandler(int requestId, Reward reward);

	public class PlayHavenManager
	{
		static PlayHavenManager _instance;
		int lastRequestId;

		public event PurchasePresentedTriggerHandler OnPurchasePresented;
		public event RewardTriggerHandler OnRewardGiven;

		public static PlayHavenManager instance {
			get {
				if(_instance == null) {
					_instance = new PlayHavenManager();
				}
				return _instance;
			}
		}

		public int ContentPreloadRequest(string placement) {
			Debug.Log("PlayHaven preload " + placement);
			return ++lastRequestId;
		}

		public void ProductPurchaseTrackingRequest(Purchase purchase, PurchaseResolution resolution) {
			Debug.Log("PlayHaven purchase tracking " + purchase.productIdentifier + " x" + purchase.quantity
				+ " receipt " + purchase.receipt + ": " + resolution);
		}

		public void ProductPurchaseResolutionRequest(PurchaseResolution resolution) {
			Debug.Log("PlayHaven purchase resolution " + resolution);
		}

		// Host-facing: the ad service grants a reward.
		public void GiveReward(string name, int quantity) {
			Reward reward = new Reward();
			reward.name = name;
			reward.quantity = quantity;
			Debug.Log("PlayHaven reward " + name + " x" + quantity);
			if(OnRewardGiven != null) {
				OnRewardGiven(++lastRequestId, reward);
			}
		}

		// Host-facing: the ad service offers a product for sale.
		public void PresentPurchase(string productId, int quantity) {
			Purchase purchase = new Purchase();
			purchase.productIdentifier = productId;
			purchase.quantity = quantity;
			Debug.Log("PlayHaven purchase presented " + productId + " x" + quantity);
			if(OnPurchasePresented != null) {
				OnPurchasePresented(++lastRequestId, purchase);
			}
		}
	}
}
