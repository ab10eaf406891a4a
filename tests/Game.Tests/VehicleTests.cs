using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Vehicles (J17-J19): the garage menu's vehicles (36) screen; a list's rows share their parts' names, so a row is tapped
// where the list's camera shows its text.
public class VehicleTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public VehicleTests(StartFixture fixture) { f = fixture; }

	/// <summary>A part of the given item added to the player's server file; its serial.</summary>
	internal static int AddPart(LitJson.JsonData p, int itemNo)
	{
		LitJson.JsonData part = LitJson.JsonMapper.ToObject(p["parts_list"][1].ToJson());
		p["next_serial"] = (int)p["next_serial"] + 1;
		part["user_item_serial"] = (int)p["next_serial"];
		part["item_no"] = itemNo;
		p["parts_list"].Add(part);
		return (int)p["next_serial"];
	}

	/// <summary>Waits for the row on the list's camera, taps it once, then waits for cond.</summary>
	bool TapRowThen(Func<bool> cond, string part, string text)
	{
		f.Until(() => false, 60);
		return f.Until(() => f.TapRow(part, text)) && f.Until(cond);
	}

	static int Set(LitJson.JsonData p, string slot) { return (int)p["set_frame"][0][slot]; }

	[Fact]
	public void J17APartPickedFromTheSlotsListIsSavedInTheSet()
	{
		int cu = 0, gun = 0;
		f.GarageTop(p => { AddPart(p, 18); cu = AddPart(p, 20); gun = AddPart(p, 21); });
		// The set's slots: chassis, C-unit, engine, the weapons; the chassis' figures under the view.
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st01") == "基本SP", "T_btn_gmenu_kuruma"));
		// The C-unit's slot opens the list of C-units; the highlighted one's figures show.
		Assert.True(TapRowThen(() => f.TextOf("kuruma_parts_st01") == "攻撃ボーナス" && f.Shows("\"Cユニット改\""), "list04_sobinowpartsname", "Cユニット標準"));
		Assert.True(f.Until(() => f.TextOf("kuruma_parts_st01_num") == UserWork.GetParts(cu).CalcCUnitMeicyu().ToString()));
		// Picked: UserWork.SetTank saves the set; the slot shows the new part.
		Assert.True(TapRowThen(() => Regex.IsMatch(f.Host.Show(), "list04_sobinowpartsname \\(\\d+, \\d+\\) \"Cユニット改\""), "list03_soubihenkouparts", "Cユニット改"));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0));
		Assert.Equal(cu, Set(f.State(), "set_user_c_unit"));
		// A weapon's slot (the rows came back one higher) lists the cannons its hole takes, the new one first: picked, it is
		// saved in the hole; the unequip button takes it off.
		Assert.True(TapRowThen(() => f.TextOf("kuruma_parts_st01") == "戦闘力" && f.Shows("T_btn_1C_souhazu"), "list04_sobinowpartsname", "20mm砲"));
		Assert.True(TapRowThen(() => f.Shows("list04_sobinowpartsname") && AGAPI.m_request_count == 0, "list03_soubihenkouparts", "20mm砲"));
		Assert.Equal(gun, Set(f.State(), "set_chassis_hole_id_1"));
		Assert.True(TapRowThen(() => f.Shows("T_btn_1C_souhazu"), "list04_sobinowpartsname", "20mm砲"));
		f.Until(() => false, 60);
		Assert.True(f.Host.TapObject("T_btn_1C_souhazu") && f.Until(() => f.Shows("\"装備なし\"") && AGAPI.m_request_count == 0));
		Assert.Equal(0, Set(f.State(), "set_chassis_hole_id_1"));
		// Auto-equip on vehicle 2, registered with a spare chassis and the C-unit the player chose: the proposal colours
		// the rows it changed, the change saves the spare engine in the set and keeps his C-unit, though a better one is free.
		int engine = 0, unit = 0;
		f.GarageTop(p =>
		{
			LitJson.JsonData set = LitJson.JsonMapper.ToObject("{\"__class\": \"AGSetFrame\", \"user_set_id\": 1}");
			set["set_user_chassis"] = AddPart(p, 15);
			p["set_frame"].Add(set);
			engine = AddPart(p, 17);
			unit = AddPart(p, 19);
			set["set_user_c_unit"] = unit;
			AddPart(p, 20);
		});
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st01") == "基本SP", "T_btn_gmenu_kuruma"));
		Assert.True(f.TapUntil(() => f.TextOf("kurumaname_num") == "2", "T_btn_kuruma_yazirusi_right"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_soubihenkou") && f.Shows("\"V4エンジン\""), "T_btn_1C_omakase"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("おまかせ装備機能にて装備を変更しました。"), "T_btn_1C_soubihenkou"), f.Log());
		Assert.True(f.Until(() => AGAPI.m_request_count == 0));
		Assert.Equal(engine, (int)f.State()["set_frame"][1]["set_user_engine"]);
		Assert.Equal(unit, (int)f.State()["set_frame"][1]["set_user_c_unit"]);
	}

	[Fact]
	public void J18AVehicleIsRegisteredFromFreePartsThenNoChassisIsLeft()
	{
		// A second chassis, engine and C-unit outside the first vehicle.
		int chassis = 0;
		f.GarageTop(p => { chassis = AddPart(p, (int)p["parts_list"][0]["item_no"]); AddPart(p, (int)p["parts_list"][1]["item_no"]); AddPart(p, (int)p["parts_list"][2]["item_no"]); });
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st01") == "基本SP", "T_btn_gmenu_kuruma"));
		// The next vehicle is not registered: its button registers one.
		Assert.True(f.TapUntil(() => f.TextOf("kurumaname_num") == "2", "T_btn_kuruma_yazirusi_right"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_shinki_omakase"), "T_btn_1C_omakase"));
		// Let the parts be picked: the same button now asks for the name.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_omakase"), "T_btn_shinki_omakase"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_garage_dialog_touroku"), "T_btn_1C_omakase"));
		// The dialog's check: with the name emptied the register button takes no touch.
		Assert.True(f.TapUntil(() => TouchScreenKeyboard.current != null, "T_textarea"));
		f.Host.Text("");
		Assert.True(f.Until(() => f.TextOf("textarea_mess") == ""));
		f.Host.TapObject("T_btn_garage_dialog_touroku");
		f.Until(() => false, 60);
		Assert.True(f.Shows("T_btn_garage_dialog_touroku") && f.State()["set_frame"].Count == 1);
		Assert.True(f.TapUntil(() => TouchScreenKeyboard.current != null, "T_textarea"));
		f.Host.Text("二号車");
		Assert.True(f.Until(() => f.TextOf("textarea_mess") == "二号車"));
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_garage_dialog_touroku"), "T_btn_garage_dialog_touroku"));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0 && f.State()["set_frame"].Count == 2), string.Join("\n", f.Host.Errors));
		LitJson.JsonData set = f.State()["set_frame"][1];
		Assert.Equal("二号車", (string)set["set_name"]);
		Assert.Equal(chassis, (int)set["set_user_chassis"]);
		// The third: the one spare chassis is in the second vehicle now, nothing to register with.
		Assert.True(f.TapUntil(() => f.TextOf("kurumaname_num") == "3", "T_btn_kuruma_yazirusi_right"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_shinki_omakase"), "T_btn_1C_omakase"));
		Assert.True(f.TapUntil(() => f.Shows("装備できるシャシーがありませんでした"), "T_btn_shinki_omakase"));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0));
		Assert.Equal(2, f.State()["set_frame"].Count);
		// The screen keeps the vehicle shown for the next time; the first again.
		CUiGarageKurumaEquip.init_select_tank();
	}

	[Fact]
	public void J19AMaterialRaisesTheBasePartsLevelForGold()
	{
		int mat = 0, mat2 = 0;
		// Two spare V4 engines; gold for a synthesis at level 0 (100) and one at level 1 (150).
		f.GarageTop(p => { mat = AddPart(p, 17); mat2 = AddPart(p, 17); p["user_admin"]["gold"] = 250; });
		int engine = (int)f.State()["set_frame"][0]["set_user_engine"];
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st01") == "基本SP", "T_btn_gmenu_kuruma"));
		Assert.True(f.TapUntil(() => f.Shows("T_jyodan_mae"), "T_btn_kuruma_gouseitab"));
		// The base: the first vehicle's engine, from the list of its slots.
		Assert.True(f.TapUntil(() => f.Shows("for Scroll"), "T_jyodan_mae"));
				Assert.True(TapRowThen(() => f.TextOf("list03_soubihenkouparts") == "V4エンジン", "list04_sobinowpartsname", "V4エンジン"), f.Host.Show());
		// Twice, going on with the same base: the first engine brings it to level 1, the second fills 100 of the gauge's
		// 120 (no level gained). Each time a material in the first slot, from the list of engines; done; run: the effect
		// plays through untouched (its clips, art missing, end at once), a tap at its end shows the result.
		foreach (string cost in new[] { "100", "150" })
		{
			Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_souhazu"), "T_btn_sozaislctR_parts01"));
			Assert.True(TapRowThen(() => f.TextOf("kuruma_hiyou_num") == cost, "list03_soubihenkouparts", "V4エンジン"), f.Host.Show());
			Assert.True(f.TapUntil(() => f.Shows("T_btn_kuruma_kaizou_kaizouzikkou"), "T_btn_1C_souhazu"));
			Assert.True(f.Host.TapObject("T_btn_kuruma_kaizou_kaizouzikkou"));
			Assert.True(f.Until(() => f.Shows("for GouseiTypeA")), f.Log());
			f.Until(() => false, 120);
			Assert.True(f.TapUntil(() => f.Shows("T_btn_kuruma_kaizou_keizoku")), f.Log());
			Assert.Equal(1, (int)PartOf(f.State(), engine)["item_kaizo_lv"]);
			Assert.True(f.TapUntil(() => !f.Shows("T_btn_kuruma_kaizou_keizoku"), "T_btn_kuruma_kaizou_keizoku"));
		}
		// The server took 100 + 150 gold and both engines.
		LitJson.JsonData st = f.State();
		Assert.Equal(0, (int)st["user_admin"]["gold"]);
		Assert.Equal(100, (int)PartOf(st, engine)["item_para_2_0"]);
		Assert.True(PartOf(st, mat) == null && PartOf(st, mat2) == null);
	}

	[Fact]
	public void J19WithTooLittleGoldTheSynthesisCannotBeRun()
	{
		int mat = 0;
		// One spare V4 engine; 50 gold, short of the 100 one material costs at level 0.
		f.GarageTop(p => { mat = AddPart(p, 17); p["user_admin"]["gold"] = 50; });
		int engine = (int)f.State()["set_frame"][0]["set_user_engine"];
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_parts_st01") == "基本SP", "T_btn_gmenu_kuruma"));
		Assert.True(f.TapUntil(() => f.Shows("T_jyodan_mae"), "T_btn_kuruma_gouseitab"));
		Assert.True(f.TapUntil(() => f.Shows("for Scroll"), "T_jyodan_mae"));
		Assert.True(TapRowThen(() => f.TextOf("list03_soubihenkouparts") == "V4エンジン", "list04_sobinowpartsname", "V4エンジン"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_souhazu"), "T_btn_sozaislctR_parts01"));
		Assert.True(TapRowThen(() => f.TextOf("kuruma_hiyou_num") == "100", "list03_soubihenkouparts", "V4エンジン"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_kuruma_kaizou_kaizouzikkou"), "T_btn_1C_souhazu"));
		// The screen's check: the cost (100, in red) is above the gold, the run button is greyed and takes no touch.
		Assert.Equal("100", f.TextOf("kuruma_hiyou_num"));
		f.Until(() => false, 30);
		f.Host.TapObject("T_btn_kuruma_kaizou_kaizouzikkou");
		f.Until(() => false, 120);
		Assert.False(f.Shows("T_btn_kuruma_kaizou_keizoku"));
		// No request goes: the server's refusal ("素材またはゴールドが足りません。") is not shown.
		Assert.False(f.Shows("ゴールドが足りません"));
		// The picker of the second slot takes the material back (a tap on its row); back: no material, no cost.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1C_souhazu"), "T_btn_sozaislctR_parts02"));
		Assert.True(TapRowThen(() => f.TextOf("kuruma_hiyou_num") == "0", "list03_soubihenkouparts", "V4エンジン"), f.Host.Show());
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_1C_souhazu"), "T_btn_1pageback"));
		Assert.True(f.Until(() => f.TextOf("kuruma_hiyou_num") == "0", 120), f.Host.Show());
		LitJson.JsonData st = f.State();
		Assert.Equal(50, (int)st["user_admin"]["gold"]);
		Assert.Equal(0, (int)PartOf(st, engine)["item_kaizo_lv"]);
		Assert.NotNull(PartOf(st, mat));
	}

	static LitJson.JsonData PartOf(LitJson.JsonData p, int serial)
	{
		foreach (LitJson.JsonData part in p["parts_list"])
		{
			if ((int)part["user_item_serial"] == serial)
			{
				return part;
			}
		}
		return null;
	}
}
