using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Rental (J35): two players on one server stand-in. The team menu's buttons are top_button prefabs, all named
// btn_withicon, so they are tapped where `show` puts them (slot 0 formation, 1 register, 2 borrow, 3 return).
public class RentalTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public RentalTests(StartFixture fixture) { f = fixture; }

	/// <summary>A new player past the tutorial by this name and experience, with his first character (as Tutorial.SetGender
	/// gives it).</summary>
	void Player(string name, int exp, Action<LitJson.JsonData> edit = null)
	{
		f.Player(p => { p["user_name"] = name; p["user_admin"]["exp"] = exp; edit?.Invoke(p); });
	}

	/// <summary>The team menu from the garage top (the garage menu's team button), then its button in the slot until cond
	/// holds.</summary>
	bool Menu(int slot, Func<bool> cond)
	{
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "garagemenu(Clone)/btn_gmenu_team/T_btn_gmenu_team"), f.Log());
		return f.TapSlot(slot, cond);
	}

	[Fact]
	public void J35APlayerLendsHisVehicleAnotherBorrowsAndReturnsIt()
	{
		// ALPHA (class 8), with a spare engine and a hunter, finds no tank to borrow: the server's error, and the search stays.
		int hunter = 0;
		Player("ALPHA", 700, p => { LitJson.JsonData spare = LitJson.JsonMapper.ToObject(p["parts_list"][1].ToJson()); spare["user_item_serial"] = 900; p["parts_list"].Add(spare); hunter = CharacterTests.Give(p, 28, 1, 1, 2); });
		int a = UserWork.UserId;
		Assert.True(Menu(2, () => f.Shows("T_btn_rtank_kensaku")), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("対象が見つかりません。"), "T_btn_rtank_kensaku"), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("対象が見つかりません。") && f.Shows("T_btn_rtank_kensaku"), "T_btn_close"), f.Log());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_1pageback"), f.Log());
		// He registers his first team's vehicle for rent with his hunter, picked from his characters, at a price he sets on the
		// slider.
		Assert.True(Menu(1, () => f.Shows("T_btn_rtank_ok")), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("list_charaslct04_area"), "T_btn_list_main"), f.Log());
		f.Until(() => false, 60);
		Assert.True(f.Until(() => f.TapRow("list03_charaname", "ハンター")), f.Log());
		Assert.True(f.Until(() => f.TextOf("list03_charaname") == "ハンター" && f.Shows("T_btn_rtank_ok")), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_slidebar_rental"), "T_gedan_slct_ato"), f.Log());
		// The dialog's opening ends before its slider takes a touch.
		Assert.True(f.Until(() => GameObject.Find("T_slidebar_rental").GetComponent<Collider>().enabled), f.Log());
		f.Host.SlideObject("T_slidebar_rental", -170, 0);
		f.Until(() => false, 10);
		int price = int.Parse(f.TextOf("kingaku_num"));
		Assert.InRange(price, 101, 10000);
		Assert.True(f.TapUntil(() => !f.Shows("T_slidebar_rental"), "T_btn_dialog_yes"), f.Log());
		Assert.Equal(price.ToString(), f.TextOf("rental_toroku_kingaku_num"));
		Assert.True(f.TapUntil(() => f.Shows("以下のクルマを登録します。よろしいですか？"), "T_btn_rtank_ok"), f.Log());
		Assert.Equal("ALPHA", f.TextOf("rental_username"));
		Assert.True(f.TapUntil(() => f.Shows("登録が完了しました。"), "T_btn_dialog_yes"), f.Log());
		LitJson.JsonData lent = f.State()["register_info"];
		Assert.Equal(price, (int)lent["gold"]);
		Assert.Equal(hunter, (int)lent["set_chara_serial"]);
		Assert.DoesNotContain("\"user_item_serial\":900", lent["parts_list"].ToJson());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_close"), f.Log());

		// BETA searches all players' tanks in the default price range: ALPHA's; he borrows it for an hour.
		Player("BETA", 700);
		int gold = (int)f.State()["user_admin"]["gold"];
		Assert.True(Menu(2, () => f.Shows("T_btn_rtank_kensaku")), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_username") == "ALPHA", "T_btn_rtank_kensaku"), f.Log());
		Assert.Equal(price.ToString(), f.TextOf("rental_G_num"));
		// The character tab: ALPHA's hunter; the vehicle tab back.
		Assert.True(f.TapUntil(() => f.TextOf("rental_chara_katagaki") == "ハンターハンター", "T_btn_tab_chara"), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_username") == "ALPHA", "T_btn_tab_kuruma"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_rental_1h"), "T_btn_rtank_rental"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("以下の内容でクルマをレンタルしますか？"), "T_btn_rental_1h"), f.Log());
		Assert.Equal(price.ToString(), f.TextOf("rental_rentalG_num"));
		Assert.True(f.TapUntil(() => f.Shows("レンタルタンクのレンタルが完了しました。"), "T_btn_dialog_yes"), f.Log());
		// Rental.Decide: the hour's price paid to ALPHA (his next garage pays it out), the tank BETA's for an hour.
		LitJson.JsonData b = f.State();
		Assert.Equal(gold - price, (int)b["user_admin"]["gold"]);
		Assert.Equal(a, (int)b["rental_info"]["friend"]["user_id"]);
		Assert.InRange(DateTime.Parse((string)b["rental_info"]["expire"]) - DateTime.Now, TimeSpan.FromMinutes(55), TimeSpan.FromMinutes(61));
		Assert.Equal(price, (int)LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(f.StateDir, a + ".json")))["rental_income"]);
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_close"), f.Log());

		// The return screen shows the borrowed tank, its parts and its character, returned from there (Rental.Release);
		// ALPHA's friendship is offered, declined.
		Assert.True(Menu(3, () => f.TextOf("rental_user_name") == "ALPHA"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("\"V4エンジン\""), "T_btn_rtank_henkyaku_kakunin"), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("rental_chara_katagaki") == "ハンターハンター", "T_btn_tab_chara"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("このレンタルタンクを返却しますか？"), "T_btn_rental_char_hen"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("レンタルタンクを返却しました。"), "T_btn_dialog_yes"), f.Log());
		Assert.Null(f.State()["rental_info"]);
		Assert.True(f.TapUntil(() => f.Shows("ALPHAさんにフレンド申請を送りますか？"), "T_btn_close"), f.Log());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_dialog_no"), f.Log());
		Assert.Equal(0, f.State()["friends"].Count);
	}

	[Fact]
	public void J35RentalWaitsForClassEight()
	{
		// A new player (class 1): the team menu's rental buttons say when they open.
		Player("GAMMA", 0);
		Assert.True(Menu(1, () => f.Shows("ユーザークラス「８」になると")), f.Log());
		Assert.True(f.TapUntil(() => !f.Shows("ユーザークラス"), "T_btn_close"), f.Log());
		Assert.Null(f.State()["register_info"]);
		Assert.Equal(4, f.Buttons().Count);
	}

	[Fact]
	public void J35SearchingAgainAfterGoingBackFromTheResults()
	{
		// ALPHA lends his first team's tank with his character; his icon is a hunter he has.
		Player("ALPHA", 700, p => { CharacterTests.Give(p, 28, 1, 1, 2); p["user_icon"] = 28; });
		LitJson.JsonData team = f.State()["team"][0];
		Assert.True(f.Api(AGAPI.Rental.Register((int)team["set_team_1"], (int)team["set_character_1"], 500).WaitForAPI()));
		string a = f.StateFile, icon = "ui_tex/tex_icon_chara/icon_charabig" + new GDCItemData(28).GetCHARACTER().pic.ToString("D3");
		// BETA finds it (the hunter's picture loaded) and goes back to the search; ALPHA takes his character as his icon
		// meanwhile (set in his server file); BETA's next search finds the tank with that icon, and he leaves: the hunter's
		// picture is let go.
		Player("BETA", 700);
		Assert.True(Menu(2, () => f.Shows("T_btn_rtank_kensaku")), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_username") == "ALPHA", "T_btn_rtank_kensaku"), f.Log());
		Assert.NotNull(CUiManager.create_texture(icon));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_rtank_kensaku"), "T_btn_1pageback"), f.Log());
		LitJson.JsonData pa = LitJson.JsonMapper.ToObject(File.ReadAllText(a));
		pa["user_icon"] = -1;
		File.WriteAllText(a, pa.ToJson());
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_username") == "ALPHA", "T_btn_rtank_kensaku"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("T_btn_rtank_kensaku"), "T_btn_1pageback"), f.Log());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_1pageback"), f.Log());
		Assert.Null(CUiManager.create_texture(icon));
	}
}
