using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// The shops: the heart shop's pack, the coin shop's five diamond-for-coin packs, the diamond
/// shop's five store packs and PaymentManager's product table, each shop's close button; and the device clock
/// the game's timers read.
/// </summary>
public partial class MainScene {

	static readonly string[] coinPacks = { "3", "10", "25", "50", "120" };
	static readonly int[] coinAmounts = { 3000, 11000, 30000, 65000, 168000 };
	static readonly string[] diamondPacks = { "pack_diamond_10", "pack_diamond_25", "pack_diamond_60", "pack_diamond_130", "pack_diamond_350" };
	static readonly float[] diamondPrices = { 0.99f, 1.99f, 4.99f, 9.99f, 24.99f };

	void BuildShops() {
		// Heart shop: one pack, 5 hearts for 5 diamonds (HeartShopController.Buy ignores the item name).
		GameObject heartShop = gc.heartShopPanel;
		HeartShopController heartController = heartShop.GetComponent<HeartShopController>();
		heartController.pf = gameControllerObj.GetComponent<PlayerProfile>();
		CloseButton(heartShop, heartController);
		PriceNode hearts = Pack(heartShop, "heartPack", "energy_5", 5, 5);
		hearts.postfix_price = " diamonds";

		// Coin shop: the controller pushes each pack's item name (its diamond cost), amount and price to its node.
		GameObject coinShop = gc.coinShopPanel;
		CoinShopController coins = coinShop.GetComponent<CoinShopController>();
		CloseButton(coinShop, coins);
		foreach (PriceNode node in Packs(coinShop, coins, "coin", coinPacks, coinAmounts, Array.ConvertAll(coinPacks, float.Parse))) {
			node.postfix_price = " diamonds";
		}

		// Diamond shop: store packs named x_name_N (Socket.OnPaymentSuccessful credits N diamonds); GameController
		// shows it without a close callback, so its close button also calls CloseDiamondPanel.
		GameObject diamondShop = gc.diamondShopPanel;
		DiamondShopController diamonds = diamondShop.GetComponent<DiamondShopController>();
		SceneBuilder.Bind(CloseButton(diamondShop, diamonds), diamondShop, "CloseDiamondPanel");
		int[] diamondAmounts = Array.ConvertAll(diamondPacks, pack => int.Parse(pack.Split('_')[2]));
		foreach (PriceNode node in Packs(diamondShop, diamonds, "diamond", diamondPacks, diamondAmounts, diamondPrices)) {
			node.prefix_price = "$";
		}
		SceneBuilder.Add<PaymentManager>(b.Root("PaymentManager")).appProductIdentifiers = diamondPacks;

		SceneBuilder.Add<DeviceClock>(b.Root("DeviceClock"));
	}

	/// <summary>A shop's close button: a ClickCallBack the shop's SetButtonCallBack fills.</summary>
	static GameObject CloseButton(GameObject shop, Component controller) {
		GameObject close = SceneBuilder.Button(shop, "closeButton");
		SceneBuilder.Add<ClickCallBack>(close);
		SceneBuilder.Set(controller, "closeButton", close);
		return close;
	}

	/// <summary>A shop's packs: each a node the controller fills from its item name, amount and price fields.</summary>
	static PriceNode[] Packs(GameObject shop, Component controller, string field, string[] items, int[] amounts, float[] prices) {
		PriceNode[] nodes = new PriceNode[items.Length];
		for (int i = 0; i < items.Length; i++) {
			string n = (i + 1).ToString();
			nodes[i] = Pack(shop, field + n, null, 0, 0);
			SceneBuilder.Set(controller, field + n, nodes[i].gameObject);
			SceneBuilder.Set(controller, "itemName" + n, items[i]);
			SceneBuilder.Set(controller, "amount" + n, amounts[i]);
			SceneBuilder.Set(controller, "price" + n, prices[i]);
			SceneBuilder.Set(controller, "bonusLabel" + n, string.Empty);
		}
		return nodes;
	}

	/// <summary>A pack: a PriceNode with its amount and price labels and a buy button sending Buy(item) to the shop.</summary>
	static PriceNode Pack(GameObject shop, string name, string item, int amount, float price) {
		GameObject pack = SceneBuilder.Child(shop, name);
		PriceNode node = SceneBuilder.Add<PriceNode>(pack);
		node.shopController = shop;
		node.amountLabel = SceneBuilder.Label(pack, "amountLabel").gameObject;
		node.priceLabel = SceneBuilder.Label(pack, "priceLabel").gameObject;
		node.buyButton = SceneBuilder.Button(pack, "buyButton");
		BuyItem buy = SceneBuilder.Add<BuyItem>(node.buyButton);
		buy.shop = shop;
		if (item != null) {
			node.itemName = buy.itemName = item;
			node.amount = amount;
			node.price = price;
		}
		return node;
	}
}

/// <summary>
/// The device clock as the game's timers read it (not a game script). The offline hearts (StandaloneManager), the
/// reward chest (VungleDravetiaManager) and the ad period (PlayHavenAdsManager) count wall-clock time since a
/// stamp in PlayerPrefs, while `wait` runs game time far faster than the wall clock, so the two would part. Each
/// whole second the game has run ahead of the wall clock moves every stamp that far into the past, as if the clock
/// had moved on with the game; stored times never lie in the future, so later starts agree too.
/// </summary>
public class DeviceClock : MonoBehaviour {

	static readonly string[] stamps = { "lastUpdate", "vungleLastUpdate", "PlayHavenAdsLastUpdate" };
	readonly Stopwatch wall = Stopwatch.StartNew();
	double ahead;

	void Update() {
		ahead = Math.Max(0, ahead + Time.deltaTime - wall.Elapsed.TotalSeconds);
		wall.Restart();
		if (ahead >= 1) {
			int seconds = (int)ahead;
			ahead -= seconds;
			foreach (string stamp in stamps) {
				if (PlayerPrefs.HasKey(stamp)) {
					PlayerPrefs.SetString(stamp, DateTime.Parse(PlayerPrefs.GetString(stamp)).AddSeconds(-seconds).ToString());
				}
			}
		}
	}
}
