using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The gacha (J28): garage menu 39, the platinum gacha's coin draw as the garage top reaches it; the server draws from
// res/server/gacha.json with its seeded random.
public class GachaTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public GachaTests(StartFixture fixture) { f = fixture; }

	/// <summary>The platinum gacha's count window for a coin draw.</summary>
	void ToCoinDraw()
	{
		Assert.True(f.TapUntil(() => f.Shows("T_btn_coin_draw01"), "gacha_top01"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1time_draw_o"), "T_btn_coin_draw01"));
	}

	[Fact]
	public void J28ACoinDrawShowsWhatTheServerDrewAndTooFewCoinsSaySo()
	{
		// 5 free coins and 25 bought: one draw of 30.
		f.GarageTop(p => p["user_admin"]["platinum_coin"] = 25);
		int parts = f.State()["parts_list"].Count;
		Assert.True(f.TapUntil(() => f.Shows("gacha_top01"), "T_btn_gmenu_gacha"));
		// The platinum gacha's banner in the middle (568, 320), as the README says, opens its gacha.
		f.Until(() => false, 150);
		f.Host.Tap(568, 320);
		Assert.True(f.Until(() => f.Shows("T_btn_coin_draw01"), 100), f.Host.Show() + string.Join("\n", f.Host.Errors));
		ToCoinDraw();
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_1time_draw_o"), "T_btn_1time_draw_o"));
		// The show starts once the server has drawn; taps move it on to the list of what was got.
		Assert.True(f.Until(() => f.State()["parts_list"].Count == parts + 1));
		LitJson.JsonData p2 = f.State(), got = p2["parts_list"][parts];
		string name = new GDCItemData((int)got["item_no"]).Name();
		Assert.True(f.TapUntil(() => f.TextOf("font_item_name") == name, "T_BG_gacha_ensyutu"));
		Assert.Equal(0, (int)p2["user_admin"]["platinum_coin"] + (int)p2["user_admin"]["platinum_coin_free"]);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_gacha_tugi"), "T_BG_gacha_ensyutu"));
		// The details' next, then the list's "take and end": back at the gacha's screen.
		Assert.True(f.TapUntil(() => f.Host.TapObject("T_btn_gacha_tugi") && f.Until(() => false, 30) || !f.Shows("gacha_ensyutu"), "T_btn_uketotte_syuuryou"));
		// No coins left: the screen says so before any draw, and offers the coin shop (J31); cancel goes back.
		ToCoinDraw();
		Assert.True(f.TapUntil(() => f.Shows("プラチナコインが不足しています"), "T_btn_1time_draw_o"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1time_draw_o"), "T_btn_dialog_cancel"));
		Assert.Equal(parts + 1, f.State()["parts_list"].Count);
	}

	[Fact]
	public void J28SellingFromTheResultGivesItsPriceAndTakesWhatWasDrawn()
	{
		f.GarageTop(p => p["user_admin"]["platinum_coin"] = 25);
		int parts = f.State()["parts_list"].Count;
		Assert.True(f.TapUntil(() => f.Shows("gacha_top01"), "T_btn_gmenu_gacha"));
		ToCoinDraw();
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_1time_draw_o"), "T_btn_1time_draw_o"));
		Assert.True(f.Until(() => f.State()["parts_list"].Count == parts + 1));
		LitJson.JsonData p2 = f.State();
		int serial = (int)p2["parts_list"][parts]["user_item_serial"], gold = (int)p2["user_admin"]["gold"];
		string name = new GDCItemData((int)p2["parts_list"][parts]["item_no"]).Name();
		Assert.True(f.TapUntil(() => f.Shows("T_btn_gacha_tugi"), "T_BG_gacha_ensyutu"));
		// The details' next, then the list's sell (362): what was drawn, listed to choose.
		Assert.True(f.TapUntil(() => f.Host.TapObject("T_btn_gacha_tugi") && f.Until(() => false, 30) || f.Shows("T_btn_3R_baikyaku"), "T_btn_baikyaku_mode"));
		f.Until(() => false, 60);
		Match m = Regex.Match(f.Host.Show(), @"^  list03_soubihenkouparts \((-?\d+), (-?\d+)\) """ + Regex.Escape(name) + @"""$", RegexOptions.Multiline);
		Assert.True(m.Success, f.Host.Show());
		f.Host.Tap(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value));
		f.Until(() => false, 30);
		int price = int.Parse(f.TextOf("text_urinenum"));
		// Rare ones ask first; then the price of what was chosen, and Shop.SellParts.
		Assert.True(f.TapUntil(() => f.Shows("ぷちレア以上") || f.Shows("売価は"), "T_btn_3R_baikyaku"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		if (f.Shows("ぷちレア以上"))
		{
			Assert.True(f.TapUntil(() => f.Shows("売価は"), "T_btn_dialog_ok"));
		}
		Assert.True(f.Shows("売価は" + price + "Ｇ"), f.Host.Show());
		Assert.True(f.TapUntil(() => !f.Shows("売価は"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => f.State()["parts_list"].Count == parts, 600));
		LitJson.JsonData p3 = f.State();
		Assert.True(price > 0);
		Assert.Equal(gold + price, (int)p3["user_admin"]["gold"]);
		Assert.DoesNotContain(p3["parts_list"].Cast<LitJson.JsonData>(), c => (int)c["user_item_serial"] == serial);
		// All sold: the sell screen ends, back at the gacha's screen.
		Assert.True(f.Until(() => !f.Shows("T_btn_3R_baikyaku") && f.Shows("T_btn_coin_draw01"), 600), f.Host.Show());
	}
}
