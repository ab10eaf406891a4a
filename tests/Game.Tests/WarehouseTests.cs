using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The warehouse (J24-J27): garage menu 38, the warehouse's top and its parts, characters, items and trump cards.
public class WarehouseTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public WarehouseTests(StartFixture fixture) { f = fixture; }

	/// <summary>Taps a list's row by the name it shows (a list's rows are clones under one name).</summary>
	void TapRow(string name, string part = "list03_soubihenkouparts")
	{
		Match m = Regex.Match(f.Host.Show(), @"^  " + part + @" \((-?\d+), (-?\d+)\) """ + Regex.Escape(name) + @"""$", RegexOptions.Multiline);
		Assert.True(m.Success, name);
		f.Host.Tap(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
		f.Until(() => false, 30);
	}

	[Fact]
	public void J24SellingAPartGivesItsPriceAndAnEquippedOneCantBeChosen()
	{
		// A spare of the first engine, fitted nowhere (the newest, the list's first row).
		f.GarageTop(p => { LitJson.JsonData c = LitJson.JsonMapper.ToObject(p["parts_list"][1].ToJson()); c["user_item_serial"] = 900; p["parts_list"].Add(c); });
		LitJson.JsonData before = f.State();
		string spare = new GDCItemData((int)before["parts_list"][1]["item_no"]).Name(), fitted = new GDCItemData((int)before["parts_list"][4]["item_no"]).Name();
		Assert.True(f.TapUntil(() => f.Shows("T_btn_sokotop_parts"), "T_btn_gmenu_soko"));
		Assert.True(f.TapUntil(() => f.Shows("\"" + spare + "\""), "T_btn_sokotop_parts"));
		// The sell mode (through the synthesis tab, as the screen goes).
		Assert.True(f.TapUntil(() => f.Shows("T_btn_souko_baikyaku"), "T_btn_souko_modechenge"));
		Assert.True(f.TapUntil(() => f.Shows("list_partsbaikyaku02_area"), "T_btn_souko_baikyaku"));
		f.Until(() => false, 60);
		// A fitted part: the screen's message.
		TapRow(fitted);
		Assert.True(f.Until(() => f.Shows("この項目は選択できません。"), 300));
		Assert.True(f.TapUntil(() => !f.Shows("この項目は選択できません。"), "T_btn_close"));
		// Nothing chosen: the sell button takes no touch.
		f.Host.TapObject("T_btn_2R_baikyaku");
		Assert.False(f.Until(() => f.Shows("売価は"), 60));
		// The spare: its price, the question, then Shop.SellParts.
		TapRow(spare);
		int price = int.Parse(f.TextOf("text_urinenum"));
		Assert.True(f.TapUntil(() => f.Shows("売価は" + price + "Ｇ"), "T_btn_2R_baikyaku"));
		Assert.True(f.TapUntil(() => !f.Shows("売価は"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => f.State()["parts_list"].Count == before["parts_list"].Count - 1, 600));
		LitJson.JsonData p2 = f.State();
		Assert.True(price > 0);
		Assert.Equal((int)before["user_admin"]["gold"] + price, (int)p2["user_admin"]["gold"]);
		foreach (LitJson.JsonData part in p2["parts_list"])
		{
			Assert.NotEqual(900, (int)part["user_item_serial"]);
		}
	}

	[Fact]
	public void J25SellingACharacterGivesItsPriceAndTheLockedOneCantBeChosen()
	{
		// The hunter locked (J20), the mechanic free (the README gives characters in the server file).
		int hunter = 0, mechanic = 0;
		f.GarageTop(p => { hunter = CharacterTests.Give(p, 28, 1); mechanic = CharacterTests.Give(p, 27, 1); p["parts_list"][p["parts_list"].Count - 2]["possess_flag"] = 3; });
		int gold = (int)f.State()["user_admin"]["gold"];
		Assert.True(f.TapUntil(() => f.Shows("T_btn_sokotop_char"), "T_btn_gmenu_soko"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_souko_baikyakumodechenge"), "T_btn_sokotop_char"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_baikyaku"), "T_btn_souko_baikyakumodechenge"));
		f.Until(() => false, 60);
		// The locked hunter is refused, the mechanic chosen: its price.
		TapRow("ハンター", "list03_charaname");
		TapRow("メカニック", "list03_charaname");
		int price = int.Parse(f.TextOf("text_urinenum"));
		// Rare characters ask first; then the price of what was chosen, and Shop.SellParts.
		Assert.True(f.TapUntil(() => f.Shows("ぷちレア以上"), "T_btn_1C_baikyaku"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("売価は" + price + "Ｇ"), "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("売価は"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => f.State()["user_admin"]["gold"].ToString() != gold.ToString(), 600));
		LitJson.JsonData p2 = f.State();
		Assert.Equal(gold + price, (int)p2["user_admin"]["gold"]);
		Assert.True(price > 0);
		Assert.Contains(p2["parts_list"].Cast<LitJson.JsonData>(), c => (int)c["user_item_serial"] == hunter);
		Assert.DoesNotContain(p2["parts_list"].Cast<LitJson.JsonData>(), c => (int)c["user_item_serial"] == mechanic);
		// The list now lacks the one sold.
		Assert.True(f.Until(() => !f.Shows("\"メカニック\"") && f.Shows("\"ハンター\""), 300), f.Host.Show());
	}

	[Fact]
	public void J27DiscardingATrumpCardTakesItFromTheListAndTheServer()
	{
		// A new player holds one card (res/server/new_player.json).
		f.GarageTop();
		Assert.True(f.TapUntil(() => f.Shows("T_btn_sokotop_kirihuda"), "T_btn_gmenu_soko"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_2L_haki"), "T_btn_sokotop_kirihuda"));
		Assert.True(f.Until(() => f.TextOf("list06_sokoitem_listitem") == "切り札：ファイア"));
		// The screen asks first; cancel keeps the card.
		Assert.True(f.TapUntil(() => f.Shows("選択した切り札を破棄します"), "T_btn_2L_haki"));
		Assert.True(f.TapUntil(() => !f.Shows("選択した切り札を破棄します"), "T_btn_dialog_cancel"));
		Assert.Equal(1, f.State()["user_card"].Count);
		// OK: TrumpCard.Remove.
		Assert.True(f.TapUntil(() => f.Shows("選択した切り札を破棄します"), "T_btn_2L_haki"));
		Assert.True(f.TapUntil(() => f.TextOf("list06_sokoitem_listitem") == "切り札がありません。", "T_btn_dialog_ok"));
		Assert.Equal(0, f.State()["user_card"].Count);
	}

	[Fact]
	public void J26SellingItemsTakesTheCountChosenAndGivesTheirPrice()
	{
		// A new player holds 3 回復カプセル (item 3, the list's first row, chosen at the start).
		f.GarageTop();
		int gold = (int)f.State()["user_admin"]["gold"];
		Assert.True(f.TapUntil(() => f.Shows("T_btn_sokotop_item"), "T_btn_gmenu_soko"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_2L_baikyaku"), "T_btn_sokotop_item"));
		Assert.True(f.Until(() => f.TextOf("list06_sokoitem_listitemnum02") == "3"));
		int price = int.Parse(f.TextOf("text_urinenum"));
		// The count window (1 to the 3 held); cancel sells nothing.
		Assert.True(f.TapUntil(() => f.TextOf("num_item_slide02") == "3", "T_btn_2L_baikyaku"));
		Assert.True(f.TapUntil(() => f.TextOf("num_item_slide02") == null, "T_btn_shop_item_buy_cancel"));
		Assert.Equal(gold, (int)f.State()["user_admin"]["gold"]);
		// One sold: Shop.SellItem.
		Assert.True(f.TapUntil(() => f.TextOf("num_item_slide02") == "3", "T_btn_2L_baikyaku"));
		Assert.Equal("1", f.TextOf("num_item_pcs"));
		Assert.True(f.Shows("選択したアイテムを売却します。"));
		Assert.True(f.TapUntil(() => f.TextOf("list06_sokoitem_listitemnum02") == "2", "T_btn_shop_item_buy_decide"));
		LitJson.JsonData p = f.State();
		Assert.Equal(gold + price, (int)p["user_admin"]["gold"]);
		Assert.Equal(2, (int)p["item_list"][0]["count"]);
		Assert.Equal(3, (int)p["item_list"][0]["item_id"]);
	}

	[Fact]
	public void J26UsingATicketTakesItAndStartsItsEffect()
	{
		// A player holding one 経験値アップチケット (item 5; item_effect kouka 5, 60 minutes).
		f.GarageTop(p => { LitJson.JsonData t = LitJson.JsonMapper.ToObject(p["item_list"][0].ToJson()); t["item_id"] = 5; t["count"] = 1; p["item_list"].Clear(); p["item_list"].Add(t); });
		Assert.True(f.TapUntil(() => f.Shows("T_btn_sokotop_item"), "T_btn_gmenu_soko"));
		Assert.True(f.TapUntil(() => f.TextOf("list06_sokoitem_listitem") == "経験値アップチケット", "T_btn_sokotop_item"));
		// The question shows the effect's time left; cancel keeps the ticket.
		Assert.True(f.TapUntil(() => f.Shows("残り　00:00:00"), "T_btn_2R_shiyou"));
		Assert.True(f.TapUntil(() => !f.Shows("残り　"), "T_btn_dialog_cancel"));
		Assert.Equal(0, f.State()["ticket"].Count);
		// OK: UserWork.UseTicket.
		Assert.True(f.TapUntil(() => f.Shows("残り　00:00:00"), "T_btn_2R_shiyou"));
		Assert.True(f.TapUntil(() => f.Shows("『経験値アップチケット』を使用しました。"), "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => f.TextOf("list06_sokoitem_listitem") == "アイテムがありません", "T_btn_close"));
		LitJson.JsonData s = f.State();
		Assert.Equal(0, (int)s["item_list"][0]["count"]);
		Assert.Equal(5, (int)s["ticket"][0]["item_id"]);
		// The garage top's first effect icon shows the time left.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_gmenu_soko"), "T_btn_1pageback"));
		Match m = Regex.Match(f.Host.Show(), @"^  icon_kouka\(Clone\) \((\d+), (\d+)\)", RegexOptions.Multiline);
		Assert.True(f.Until(() => { f.Host.Tap(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)); return f.Shows("経験値アップ　　 00:5"); }, 300));
	}
}
