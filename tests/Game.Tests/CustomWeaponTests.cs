using System;
using System.Linq;
using Xunit;

// J32 customise shop: weapon holes and the double engine / C-unit, from town 1001's menu (its i-th btn_withicon: 2 holes,
// 3 hole undo, 4 double engine at level 21 and more) and the vehicle pick.
public class CustomWeaponTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public CustomWeaponTests(StartFixture fixture) { f = fixture; }

	static LitJson.JsonData Chassis(LitJson.JsonData p) { return p["parts_list"][0]; }

	static int Metamite(LitJson.JsonData p) { return p["item_list"].Cast<LitJson.JsonData>().Where(it => (int)it["item_id"] == 14).Sum(it => (int)it["count"]); }

	/// <summary>A player of level 22 with 100000 gold (edit changes his file further) at the customise shop, the menu's
	/// button opened.</summary>
	void Open(int button, Action<LitJson.JsonData> edit = null)
	{
		f.GarageTop(p => { p["user_admin"]["exp"] = 2100; p["user_admin"]["gold"] = 100000; if (edit != null) { edit(p); } });
		Assert.True(f.TapUntil(() => f.Shows("ここはドゥームストーンの町です。"), "T_btn_gmenu_map"));
		Assert.True(f.TapSlot(1, () => f.Shows("ここでは、クルマに関する改造が行えます。")));
		Assert.True(f.TapSlot(button, () => !f.Shows("ここでは、クルマに関する改造が行えます。")));
	}

	[Fact]
	public void J32AHoleIsAddedForItsMetamiteAndGold()
	{
		Open(2);
		int metamite = Metamite(f.State());
		// The first vehicle's chassis has 2 holes; the third (n = 2 from 0) costs n + 1 = 3 metamite, 10000 gold each.
		Assert.True(f.TapUntil(() => f.TextOf("partsname03") == "未拡張", "T_btn_1C_ok"), string.Join("\n", f.Host.Errors));
		// One tap (each adds a hole) once the screen is in.
		f.Until(() => false, 30);
		f.Host.TapObject("T_btn_3R_anatuika");
		Assert.True(f.Until(() => f.TextOf("kuruma_hiyou_num") == "30000", 100));
		Assert.Equal("3", f.TextOf("kuruma_metam_num"));
		Assert.True(f.TapUntil(() => f.Shows("改造を行いますか？"), "T_btn_hole_seisan"));
		// Back at the vehicle pick, the chassis shows 3 holes.
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st02_num") == "3", "T_btn_dialog_ok"));
		LitJson.JsonData p = f.State();
		Assert.Equal(3, (int)Chassis(p)["item_para_3_0"]);
		Assert.Equal(70000, (int)p["user_admin"]["gold"]);
		Assert.Equal(metamite - 3, Metamite(p));
	}

	[Fact]
	public void J32AChassisWithAllItsHolesGetsTheScreensMessage()
	{
		Open(2, p => Chassis(p)["item_para_3_0"] = 5);
		Assert.True(f.TapUntil(() => f.Shows("これ以上穴を開けることはできません。"), "T_btn_1C_ok"));
		Assert.False(f.Shows("T_btn_3R_anatuika"));
		LitJson.JsonData s = f.State();
		Assert.Equal(5, (int)Chassis(s)["item_para_3_0"]);
		Assert.Equal(100000, (int)s["user_admin"]["gold"]);
	}

	[Fact]
	public void J32AddedHolesAreClosedAndTheirWeaponTakenOff()
	{
		// The chassis has a third hole with the first vehicle's cannon moved into it.
		Open(3, p => { Chassis(p)["item_para_3_0"] = 3; p["set_frame"][0]["set_chassis_hole_id_3"] = p["set_frame"][0]["set_chassis_hole_id_1"]; p["set_frame"][0]["set_chassis_hole_id_1"] = 0; });
		Assert.True(f.TapUntil(() => f.TextOf("partsname03") == "20mm砲", "T_btn_1C_ok"), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("穴をもとに戻すには以下の物が必要です。"), "T_btn_hole_seisan"));
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st02_num") == "2", "T_btn_dialog_ok"), string.Join("\n", f.Host.Errors));
		LitJson.JsonData s = f.State();
		Assert.Equal(2, (int)Chassis(s)["item_para_3_0"]);
		Assert.Equal(0, (int)s["set_frame"][0]["set_chassis_hole_id_3"]);
		Assert.Equal(97000, (int)s["user_admin"]["gold"]);
	}

	[Fact]
	public void J32DoubleEngineTakesThePlaceOfADoubleCUnitOnceTheScreenAsks()
	{
		// The chassis carries a double C-unit with a second C-unit on.
		int metamite = 0;
		Open(4, p =>
		{
			Chassis(p)["item_para_3_2"] = 1;
			LitJson.JsonData cu = LitJson.JsonMapper.ToObject(p["parts_list"][2].ToJson());
			p["next_serial"] = (int)p["next_serial"] + 1;
			cu["user_item_serial"] = (int)p["next_serial"];
			p["parts_list"].Add(cu);
			p["set_frame"][0]["set_user_c_unit_w"] = (int)p["next_serial"];
			metamite = Metamite(p);
		});
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_ok"), "T_jyodan_slct_mae"));
		Assert.True(f.TapUntil(() => f.Shows("ダブルCユニットに改造済みです。"), "T_btn_1C_ok"));
		Assert.True(f.TapUntil(() => f.TextOf("list03_soubihenkouparts") == "バギー", "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => f.Shows("ダブルエンジンの改造が完了しました。"), "T_btn_engine_run"));
		Assert.True(f.TapUntil(() => f.TextOf("text_win_top") == "シャシーのダブルエンジン化が完了しました。", "BG_gousei_ensyutu"));
		LitJson.JsonData s = f.State();
		Assert.Equal(1, (int)Chassis(s)["item_para_3_1"]);
		Assert.Equal(0, (int)Chassis(s)["item_para_3_2"]);
		Assert.Equal(0, (int)s["set_frame"][0]["set_user_c_unit_w"]);
		Assert.Equal(50000, (int)s["user_admin"]["gold"]);
		Assert.Equal(metamite - 5, Metamite(s));
		// After the result, return in the vehicle pick goes to the start screen, not to the converted chassis' cost screen.
		Assert.True(f.TapUntil(() => f.TextOf("list03_soubihenkouparts") == "", "T_btn_dialog_ok"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_ok"), "T_jyodan_slct_mae"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_1C_ok"), "T_btn_1pageback"), f.Log());
		f.Until(() => false, 30);
		Assert.Equal("", f.TextOf("list03_soubihenkouparts"));
	}

	[Fact]
	public void J32NoToTheConversionQuestionLeavesTheChassisUnchosen()
	{
		// A chassis with one conversion, in the other's screen (4 double engine, 5 double C-unit), which asks before it takes
		// that one off.
		foreach (var c in new[] { Tuple.Create(4, "item_para_3_2", "ダブルCユニットに改造済みです。"), Tuple.Create(5, "item_para_3_1", "ダブルエンジンに改造済みです。") })
		{
			Open(c.Item1, p => Chassis(p)[c.Item2] = 1);
			Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_ok"), "T_jyodan_slct_mae"));
			Assert.True(f.TapUntil(() => f.Shows(c.Item3), "T_btn_1C_ok"));
			Assert.True(f.TapUntil(() => !f.Shows(c.Item3), "T_btn_dialog_cancel"), f.Log());
			// Return in the vehicle pick goes to the start screen, not to the cost screen of the chassis declined.
			Assert.True(f.TapUntil(() => !f.Shows("T_btn_1C_ok"), "T_btn_1pageback"), f.Log());
			f.Until(() => false, 30);
			Assert.Equal("", f.TextOf("list03_soubihenkouparts"));
		}
	}

	[Fact]
	public void J32DoubleEngineShortOfGoldKeepsItsButtonOff()
	{
		Open(4, p => p["user_admin"]["gold"] = 40000);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_ok"), "T_jyodan_slct_mae"));
		Assert.True(f.TapUntil(() => f.TextOf("list03_soubihenkouparts") == "バギー", "T_btn_1C_ok"));
		// 50000 gold is needed: the button takes no tap.
		int n = 0;
		Assert.False(f.Until(() => { if (++n % 30 == 0) f.Host.TapObject("T_btn_engine_run"); return f.Shows("ダブルエンジンの改造が完了しました。"); }, 300));
		LitJson.JsonData s = f.State();
		Assert.Equal(0, (int)Chassis(s)["item_para_3_1"]);
		Assert.Equal(40000, (int)s["user_admin"]["gold"]);
	}

	[Fact]
	public void J32DoubleEngineTheServerRefusesShowsWhyAndTheScreenGoesOn()
	{
		Open(4);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_ok"), "T_jyodan_slct_mae"));
		Assert.True(f.TapUntil(() => f.TextOf("list03_soubihenkouparts") == "バギー", "T_btn_1C_ok"));
		// The gold is spent elsewhere while the cost screen is open: the server refuses the conversion.
		LitJson.JsonData p = f.State();
		p["user_admin"]["gold"] = 40000;
		System.IO.File.WriteAllText(f.StateFile, p.ToJson());
		Assert.True(f.TapUntil(() => f.Shows("素材またはゴールドが足りません。"), "T_btn_engine_run"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("素材またはゴールドが足りません。"), "T_btn_close"), f.Log());
		// The cost screen still answers: back goes to the vehicle pick.
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_engine_run"), "T_btn_1pageback"), f.Log());
		Assert.Equal(0, (int)Chassis(f.State())["item_para_3_1"]);
	}
}
