using System;
using System.Text.RegularExpressions;
using Xunit;

// The customise shop's limit break and rare metal (J32): town (40), its customise button (1001), then the shop's menu
// (its buttons all named btn_withicon: paint, rename, limit break, rare metal for a player under level 20).
public class CustomLimitTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public CustomLimitTests(StartFixture fixture) { f = fixture; }

	/// <summary>From the garage top to the shop's menu item (2 limit break, 3 rare metal) with the first vehicle's chassis
	/// customised to the level given (buggy: limit 6, and 5 a limit break); its serial.</summary>
	int Open(int item, int super, int level, Action<LitJson.JsonData> edit, Func<bool> shown)
	{
		int chassis = 0;
		f.GarageTop(p =>
		{
			chassis = (int)p["set_frame"][0]["set_user_chassis"];
			foreach (LitJson.JsonData part in p["parts_list"])
			{
				if ((int)part["user_item_serial"] == chassis)
				{
					part["item_super"] = super;
					part["item_para_1_0"] = level;
				}
			}
			// The limit break and rare metal open once a part is customised to its limit; the server keeps that bit.
			p["unlock_flag"] = 1;
			edit(p);
		});
		Assert.True(f.TapUntil(() => f.Shows("ここはドゥームストーンの町です。"), "T_btn_gmenu_map"));
		Assert.True(f.TapSlot(1, () => f.Shows("ここでは、クルマに関する改造が行えます。")), f.Log());
		f.Until(() => false, 60);
		Assert.True(f.TapSlot(item, shown), f.Log());
		return chassis;
	}

	/// <summary>The row of the item in the player's items (a new player holds some rare metal).</summary>
	static LitJson.JsonData ItemOf(LitJson.JsonData p, int item)
	{
		foreach (LitJson.JsonData it in p["item_list"])
		{
			if ((int)it["item_id"] == item)
			{
				return it;
			}
		}
		return null;
	}

	/// <summary>Whether some part so named shows the text (the parts view stays under the result window).</summary>
	bool Has(string part, string text)
	{
		return Regex.IsMatch(f.Host.Show(), "^  " + part + " \\([^)]*\\) \"" + Regex.Escape(text) + "\"$", RegexOptions.Multiline);
	}

	[Fact]
	public void J32ALimitBreakRaisesThePartsLimitForRareMetalAndGold()
	{
		// Broken once (limit 6 + 5 = 11) and customised to 11: the next break takes 11 / 10 = 1 rare metal and 3000 gold.
		int chassis = Open(2, 5, 11, p => { p["user_admin"]["gold"] = 3500; ItemOf(p, 13)["count"] = 1; }, () => f.Shows("T_jyodan_slct_mae"));
		Assert.Equal("1", f.TextOf("kuruma_syozi_num"));
		// The vehicle pick opens on the first vehicle's chassis; OK takes it to the parts view with the cost.
		Assert.True(f.TapUntil(() => f.Shows("for Scroll"), "T_jyodan_slct_mae"), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_hituyou_num") == "1" && f.Shows("T_btn_kaizou_genkaitoppa"), "T_btn_1C_ok"), f.Log());
		Assert.Equal("11", f.TextOf("kuruma_kaizoulv_bunbo"));
		Assert.Equal("3000", f.TextOf("kuruma_hiyou_num"));
		// The break, its effect (a tap ends it), then the result: the limit is 16, broken twice (★10).
		Assert.True(f.TapUntil(() => f.Shows("T_btn_dialog_ok"), "T_btn_kaizou_genkaitoppa"), f.Log());
		Assert.True(f.Until(() => Has("kuruma_kaizoulv_bunbo", "16") && Has("kuruma_star_num", "10")), f.Host.Show());
		LitJson.JsonData st = f.State();
		Assert.Equal(10, (int)CharacterTests.Part(st, chassis)["item_super"]);
		Assert.Equal(500, (int)st["user_admin"]["gold"]);
		Assert.Equal(0, (int)ItemOf(st, 13)["count"]);
	}

	[Fact]
	public void J32ALimitBreakIsRefusedAtLevel99()
	{
		// Broken up to the cap (6 + 93 = 99) and customised to 99: the screen refuses before any cost.
		int chassis = Open(2, 93, 99, p => p["user_admin"]["gold"] = 5000, () => f.Shows("T_jyodan_slct_mae"));
		Assert.True(f.TapUntil(() => f.Shows("for Scroll"), "T_jyodan_slct_mae"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("限界突破改造を行えません。"), "T_btn_1C_ok"), f.Log());
		// Closed: back at the vehicle pick; the server file is as it was.
		Assert.True(f.TapUntil(() => !f.Shows("限界突破改造を行えません。") && f.Shows("T_btn_1C_ok"), "T_btn_close"), f.Host.Show());
		LitJson.JsonData st = f.State();
		Assert.Equal(93, (int)CharacterTests.Part(st, chassis)["item_super"]);
		Assert.Equal(5000, (int)st["user_admin"]["gold"]);
	}

	[Fact]
	public void J32RareMetalIsMeltedFromAPartForGold()
	{
		// A spare V8 engine (rarity 1): it melts into one rare metal for 1000 gold; a spare V4 engine for the next.
		int v8 = 0, v4 = 0, held = 0;
		Open(3, 0, 0, p =>
		{
			v8 = CharacterTests.Give(p, 18, 1);
			v4 = CharacterTests.Give(p, 17, 1);
			CharacterTests.Part(p, v8)["item_para_1_0"] = CharacterTests.Part(p, v4)["item_para_1_0"] = 0;
			p["user_admin"]["gold"] = 1500;
			held = (int)ItemOf(p, 13)["count"];
		},
			() => f.Shows("T_icon_sozaislctR_parts01"));
		Assert.Equal(held.ToString(), f.TextOf("text_metal_num"));
		// The first slot opens the parts list; the engine picked, done: the slot holds it and the cost is 1000.
		Assert.True(f.TapUntil(() => f.Shows("for Scroll"), "T_icon_sozaislctR_parts01"), f.Log());
		f.Until(() => false, 60);
		Assert.True(f.Until(() => f.TapRow("list03_soubihenkouparts", "V8エンジン") && f.Until(() => f.TextOf("text_urinenum") == "1000", 120)), f.Host.Show());
		Assert.True(f.TapUntil(() => f.TextOf("text_cost_num") == "1000", "T_btn_2R_kanryo"), f.Log());
		Assert.Equal("1", f.TextOf("text_tab_bunshi"));
		// Melt: a rare part asks first; then the effect and the count got.
		Assert.True(f.TapUntil(() => f.Shows("ぷちレア以上のパーツが含まれています。"), "T_btn_tyubsyutsu"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("レアメタルを1個、抽出しました！"), "T_btn_dialog_ok"), f.Log());
		LitJson.JsonData st = f.State();
		Assert.Null(CharacterTests.Part(st, v8));
		Assert.Equal(500, (int)st["user_admin"]["gold"]);
		Assert.Equal(held + 1, (int)ItemOf(st, 13)["count"]);
		// 500 gold left: with the V4 engine in the slot the cost, 1000, is more than that and the button takes no touch.
		Assert.True(f.TapUntil(() => f.TextOf("text_metal_num") == (held + 1).ToString() && !f.Shows("抽出しました"), "T_btn_close"), f.Host.Show());
		Assert.True(f.TapUntil(() => f.Shows("for Scroll"), "T_icon_sozaislctR_parts01"), f.Log());
		f.Until(() => false, 60);
		Assert.True(f.Until(() => f.TapRow("list03_soubihenkouparts", "V4エンジン") && f.Until(() => f.TextOf("text_urinenum") == "1000", 120)), f.Host.Show());
		Assert.True(f.TapUntil(() => f.TextOf("text_cost_num") == "1000", "T_btn_2R_kanryo"), f.Log());
		f.Host.TapObject("T_btn_tyubsyutsu");
		f.Until(() => false, 200);
		Assert.True(f.Shows("T_icon_sozaislctR_parts01") && AGAPI.m_request_count == 0);
		Assert.NotNull(CharacterTests.Part(f.State(), v4));
		Assert.Equal(500, (int)f.State()["user_admin"]["gold"]);
	}
}
