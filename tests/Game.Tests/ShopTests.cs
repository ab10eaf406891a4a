using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

// The town's shop (J29-J31): from the garage top, town (40), the town's shop button, then the shop menu's buttons; the
// menu buttons are top_button prefabs, all named btn_withicon, so they are tapped where `show` puts them (in slot order).
public class ShopTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public ShopTests(StartFixture fixture) { f = fixture; }

	/// <summary>The garage top, town, the town's shop (slot 0), then the shop menu's slot.</summary>
	void ToShop(int slot, Action<LitJson.JsonData> edit)
	{
		f.GarageTop(edit);
		Assert.True(f.TapUntil(() => f.Shows("text_shoptop01"), "T_btn_gmenu_map"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapSlot(0, () => f.Shows("ショップでは")), f.Host.Show() + string.Join("\n", f.Host.Errors));
		f.Until(() => false, 30);
		List<string[]> b = f.Buttons();
		f.Host.Tap(float.Parse(b[slot][0]), float.Parse(b[slot][1]));
	}

	static int Count(LitJson.JsonData p, int id)
	{
		foreach (LitJson.JsonData it in p["item_list"])
		{
			if ((int)it["item_id"] == id)
			{
				return (int)it["count"];
			}
		}
		return 0;
	}

	[Fact]
	public void J29ItemShopSellsForGold()
	{
		ToShop(1, p => p["user_admin"]["gold"] = 1000);
		// res/server/shop.json: item 3 for 100 G first, item 14 for 2000 G fourth.
		Assert.True(f.Until(() => f.TextOf("num_shop_item_title01") == "100 G"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		int held = Count(f.State(), 3);
		Assert.True(f.TapUntil(() => f.Shows("text_item_setsumei"), "T_btn_1C_ok"));
		Assert.True(f.TapUntil(() => f.TextOf("num_item_total") == "200", "T_btn_shop_item_buy_plus"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.TextOf("num_shop_item_buy_held") == (held + 2).ToString(), "T_btn_shop_item_buy_decide"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		LitJson.JsonData s = f.State();
		Assert.Equal(800, (int)s["user_admin"]["gold"]);
		Assert.Equal(held + 2, Count(s, 3));
		// Too little gold for item 14: its buy button takes no touch, the count window stays shut.
		Assert.True(f.TapUntil(() => f.TextOf("text_shop_item_buy_name") == "メタマイト", "T_btn_shop_item_select04"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		f.Host.TapObject("T_btn_1C_ok");
		f.Until(() => false, 60);
		Assert.False(f.Shows("text_item_setsumei"));
		Assert.Equal(800, (int)f.State()["user_admin"]["gold"]);
	}

	[Fact]
	public void J30FuelFillsTheTankForCoins()
	{
		ToShop(2, p => { p["fuel"] = 3; p["user_admin"]["platinum_coin_free"] = 15; });
		string max = UserWork.GetFuelMax().ToString();
		Assert.True(f.Until(() => f.TextOf("text_charge_bunsi") == "3" && f.TextOf("text_charge_bunbo") == max), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("プラチナコインを10消費して"), "T_btn_nenryo_decide"));
		Assert.True(f.TapUntil(() => f.Shows("燃料を回復しました。"), "T_btn_dialog_ok"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// A tank more, as the confirm dialog says: past the tank's size.
		string more = (3 + UserWork.GetFuelMax()).ToString();
		Assert.Equal(more, f.TextOf("text_charge_bunsi"));
		LitJson.JsonData s = f.State();
		Assert.Equal(more, s["fuel"].ToString());
		Assert.Equal(5, (int)s["user_admin"]["platinum_coin_free"]);
		Assert.True(f.TapUntil(() => !f.Shows("燃料を回復しました。"), "T_btn_close"));
		// A full tank: the screen says so and asks the server nothing.
		Assert.True(f.TapUntil(() => f.Shows("燃料は満タンです。"), "T_btn_nenryo_decide"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal(5, (int)f.State()["user_admin"]["platinum_coin_free"]);
	}

	/// <summary>Taps the field, then types into the keyboard it opens, until the field shows the text.</summary>
	void Type(string part, string field, string text)
	{
		Assert.True(f.Until(() =>
		{
			f.Host.TapObject(part);
			f.Until(() => false, 30);
			f.Host.Text(text);
			return f.Until(() => f.TextOf(field) == text, 10);
		}, 20));
	}

	[Fact]
	public void J31CoinPurchaseStaysUnpaidUnlessTheTestPays()
	{
		ToShop(3, null);
		// No birth date yet: the age window first; a year without a month is the screen's own refusal.
		Assert.True(f.Until(() => f.Shows("text_win_nenrei01")), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Type("T_num_input01", "textarea_mess_year", "1990");
		Assert.True(f.TapUntil(() => f.Shows("文字列や、文字数の合わない値を"), "T_btn_dialog_ok"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => !f.Shows("文字列や、文字数の合わない値を"), "T_btn_close"));
		Type("T_num_input02", "textarea_mess_month", "1");
		Assert.True(f.TapUntil(() => f.TextOf("num_shop_item_sheet") == "120", "T_btn_dialog_ok"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal("10", f.TextOf("num_shop_item_money"));
		LitJson.JsonData s = f.State();
		Assert.Equal(1990, (int)s["birth_year"]);
		int coins = (int)s["user_admin"]["platinum_coin"];
		// The test pays this one, at the store and at the server's receipt check: the coins come.
		GoogleIAB.payNextPurchase(new GooglePurchase { productId = "coin_10", signature = "",
			originalJson = "{\"orderId\":\"GPA.TEST-1\",\"productId\":\"coin_10\",\"purchaseState\":0}" });
		GameServer.InAppBilling.PayNextReceipt();
		Assert.True(f.TapUntil(() => f.Shows("プラチナコインの購入が完了しました。"), "btn_list_main"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal(coins + 10, (int)f.State()["user_admin"]["platinum_coin"]);
		Assert.True(f.TapUntil(() => !f.Shows("プラチナコインの購入が完了しました。"), "T_btn_close"));
		// Else the store stand-in answers unpaid: the screen's failed purchase, no coins.
		Assert.True(f.TapUntil(() => f.Shows("課金アイテム購入時にエラーが発生しました。"), "btn_list_main"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		f.Until(() => false, 60);
		Assert.Equal(coins + 10, (int)f.State()["user_admin"]["platinum_coin"]);
	}
}
