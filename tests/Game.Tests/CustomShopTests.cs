using System;
using UnityEngine;
using Xunit;

// The customise shop (J32): from the garage top, town (40), then the town menu's customise button (1001, the second
// btn_withicon); the shop's menu buttons are btn_withicon too, in slot order: paint, rename, and what the player's level opens.
public class CustomShopTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public CustomShopTests(StartFixture fixture) { f = fixture; }

	/// <summary>From the garage top to the customise shop's menu, then its entry in the slot.</summary>
	void ToCustom(int slot, Func<bool> cond)
	{
		Assert.True(f.TapUntil(() => f.Shows("ここはドゥームストーンの町です。"), "T_btn_gmenu_map"));
		Assert.True(f.TapSlot(1, () => f.Shows("ここでは、クルマに関する改造が行えます。")), f.Log());
		Assert.True(f.TapSlot(slot, cond), f.Log());
	}

	[Fact]
	public void J32PaintTakesTheGoldAndTheServerKeepsTheColours()
	{
		// The first vehicle: the chassis (serial 1) is colour 1, its first weapon (serial 4) colour 1 (index 0).
		f.GarageTop(p => p["user_admin"]["gold"] = 110);
		ToCustom(0, () => f.Shows("T_btn_paint_ok01"));
		Assert.True(f.TapUntil(() => f.TextOf("paint_hiyounum") == "0G", "T_btn_paint_ok01"), f.Log());
		// The chassis (50 G) and the first weapon (20 G).
		Assert.True(f.TapUntil(() => f.TextOf("paint_hiyounum") == "50G", "T_btn_paintcolor03"), f.Log());
		f.Host.TapObject("T_btn_paintplace02");
		f.Until(() => false, 30);
		Assert.True(f.TapUntil(() => f.TextOf("paint_hiyounum") == "70G", "T_btn_paintcolor04"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("合計70Ｇです。"), "T_btn_paint_ok02"), f.Host.Show());
		Assert.True(f.TapUntil(() => !f.Shows("合計70Ｇです。"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0 && (int)f.State()["user_admin"]["gold"] == 40), string.Join("\n", f.Host.Errors));
		LitJson.JsonData parts = f.State()["parts_list"];
		Assert.Equal(2, (int)parts[0]["item_para_1_3"]);
		Assert.Equal(4, (int)parts[3]["item_para_1_3"]);
		// Back at the pick; the vehicle again: 40 gold is short of the chassis' 50, so OK takes no touch.
		Assert.True(f.TapUntil(() => f.TextOf("paint_hiyounum") == "0G", "T_btn_paint_ok01"), f.Host.Show());
		Assert.True(f.TapUntil(() => f.TextOf("paint_hiyounum") == "50G", "T_btn_paintcolor01"), f.Host.Show());
		f.Host.TapObject("T_btn_paint_ok02");
		f.Until(() => false, 60);
		Assert.False(f.Shows("ペイントを実行しますか？"));
		Assert.Equal(2, (int)f.State()["parts_list"][0]["item_para_1_3"]);
	}

	[Fact]
	public void J32RenameSavesTheSetsName()
	{
		f.GarageTop();
		ToCustom(1, () => f.Shows("T_btn_1C_ok"));
		Assert.True(f.TapUntil(() => f.Shows("名前を登録してください。"), "T_btn_1C_ok"), f.Log());
		// An empty name: OK takes no touch.
		f.Host.TapObject("T_btn_dialog_ok");
		f.Until(() => false, 60);
		Assert.True(f.Shows("名前を登録してください。"));
		Assert.True(f.TapUntil(() => TouchScreenKeyboard.current != null, "T_textarea"));
		f.Host.Text("一号車");
		Assert.True(f.Until(() => f.TextOf("textarea_mess") == "一号車"));
		Assert.True(f.TapUntil(() => !f.Shows("名前を登録してください。"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0 && (string)f.State()["set_frame"][0]["set_name"] == "一号車"), string.Join("\n", f.Host.Errors));
		Assert.True(f.Until(() => f.TextOf("kuruma_kurumaname") == "一号車"), f.Host.Show());
	}
}
