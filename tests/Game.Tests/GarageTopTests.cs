using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The garage top's popups and its info corner (J09-J12): a player past the tutorial at the garage top (README step 5),
// his server file set first where the state is one he can't reach yet.
public class GarageTopTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public GarageTopTests(StartFixture fixture) { f = fixture; }

	static LitJson.JsonData Present(int id, int item, int num)
	{
		LitJson.JsonData pr = LitJson.JsonMapper.ToObject("{\"__class\":\"AGPresent\",\"title\":\"GIFT\",\"created_time\":\"2026-01-01 00:00:00\"}");
		pr["id"] = id;
		pr["item_id"] = item;
		pr["item_num"] = num;
		return pr;
	}

	[Fact]
	public void J11ThePresentBoxListsThePresentsAndReceivingAllAddsThem()
	{
		f.GarageTop(p => { p["present"].Clear(); p["present"].Add(Present(1, 1, 300)); p["present"].Add(Present(2, 1, 200)); });
		int gold = (int)f.State()["user_admin"]["gold"];
		// The list shows the server's presents, one page.
		Assert.True(f.TapUntil(() => f.TextOf("text_present_item") == DATA.GetItemText(1, 300), "T_btn_pre"));
		Assert.Contains("text_present_item (568, 382) \"" + DATA.GetItemText(1, 200) + "\"", f.Host.Show());
		Assert.Equal("1", f.TextOf("text_num_bunbo"));
		// Receive all: the server gives both, the box is empty.
		Assert.True(f.TapUntil(() => f.Shows("以下のプレゼントを受け取りました。"), "T_btn_present_ikatu"));
		LitJson.JsonData p = f.State();
		Assert.Equal(gold + 500, (int)p["user_admin"]["gold"]);
		Assert.Equal(0, p["present"].Count);
		// The list again, now empty: the screen's own message; closing it goes back to the garage top.
		Assert.True(f.TapUntil(() => f.Shows("現在、受け取れるプレゼントはありません。"), "T_btn_close"));
		Assert.True(f.TapUntil(() => f.TextOf("text_present_item") == null && !f.Shows("ありません"), "T_btn_close"));
		Assert.True(f.Until(() => f.Shows("T_btn_pre")), string.Join("\n", f.Host.Errors));
	}

	[Fact]
	public void J12TheNewsListsTheServersNoticesAndARowOpensItsPage()
	{
		f.GarageTop();
		// Support.GetInformation: the notices of res/server/information.json, news first.
		Assert.True(f.TapUntil(() => f.TextOf("oshirase_title_center") == "サービス開始のお知らせ", "T_btn_news"));
		Assert.True(f.TapUntil(() => f.TextOf("oshirase_title_center") == "ガチャに新しい仲間が登場", "T_btn_htmlpage_event"));
		Assert.True(f.TapUntil(() => f.TextOf("oshirase_title_center") == "サービス開始のお知らせ", "T_btn_htmlpage_news"));
		// The row opens its page in the web view (information id 2) in place of the list.
		Assert.True(f.TapUntil(() => GameObject.Find("Html") != null, "btn_list_main"));
		Assert.EndsWith("information/index.php?info_id=2", GameObject.Find("Html").GetComponent<WebViewObject>().url);
		Assert.Null(f.TextOf("oshirase_title_center"));
		// Close: the garage top again, the page gone.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_news"), "T_btn_htmlpage_close"));
		Assert.Null(GameObject.Find("Html"));
		// A second notice read: what was read is kept on the device; the game quit and started again reads it back
		// and logs in.
		Assert.True(f.TapUntil(() => f.TextOf("oshirase_title_center") == "サービス開始のお知らせ", "T_btn_news"));
		Assert.True(f.TapUntil(() => f.TextOf("oshirase_title_center") == "ガチャに新しい仲間が登場", "T_btn_htmlpage_event"));
		Assert.True(f.TapUntil(() => GameObject.Find("Html") != null, "btn_list_main"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_news"), "T_btn_htmlpage_close"));
		f.Dispose();
		f.Begin();
		Assert.True(f.TapUntil(f.TitleWaits));
		f.Host.Tap(10, 10);
		Assert.True(f.Until(() => f.TextOf("coin_g") != null, 1500), string.Join("\n", f.Host.Errors));
	}

	[Fact]
	public void J09TheFirstLoginOfADayShowsTheLoginBonusThatTheServerGave()
	{
		// The last login yesterday: this login is the day's first, the server gives day 2's bonus.
		f.GarageTop(p => { p["last_login_time"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd HH:mm:ss"); });
		LOGIN_BONUS_REWARD day2 = Array.Find(DATA.LOGIN_BONUS_REWARD, r => r.login_bonus_id == 1 && r.day == 2);
		Assert.True(f.Until(() => f.TextOf("text_title") == DATA.LOGIN_BONUS[0].title));
		Assert.Contains("\"" + DATA.GetItemText(day2.item_id, (uint)day2.item_count) + "\"", f.Host.Show());
		LitJson.JsonData p = f.State();
		Assert.Equal(2, (int)p["login_days"]);
		LitJson.JsonData got = p["present"][p["present"].Count - 1];
		Assert.Equal(day2.item_id, (int)got["item_id"]);
		Assert.Equal(day2.item_count, (int)got["item_num"]);
		// The garage took the bonus to show it once.
		Assert.Equal(0, p["login_bonus"].Count);
		// Closing it (476) goes on to the garage top.
		Assert.True(f.TapUntil(() => f.TextOf("text_title") == null, "T_btn_loginbonus_toziru"));
		Assert.True(f.Until(() => f.Shows("T_btn_news")), string.Join("\n", f.Host.Errors));
	}

	[Fact]
	public void J10TheRentalIncomeIsPaidAndShown()
	{
		// Another player rented this player's vehicle: the price waits in his file until his next garage.
		int gold = 0;
		f.GarageTop(p => { p["rental_income"] = 300; gold = (int)p["user_admin"]["gold"]; });
		Assert.True(f.Until(() => f.TextOf("text_title") == "レンタル報酬"));
		Assert.Equal("300G", f.TextOf("text_mozi_itemname"));
		LitJson.JsonData s = f.State();
		Assert.Equal(gold + 300, (int)s["user_admin"]["gold"]);
		Assert.Equal(0, (int)s["rental_income"]);
		// Closing it (476) goes on to the garage top, whose gold holds the income (paid at the login).
		Assert.True(f.TapUntil(() => f.TextOf("text_title") == null, "T_btn_loginbonus_toziru"));
		Assert.True(f.Until(() => f.Shows("T_btn_news")), string.Join("\n", f.Host.Errors));
		Assert.Equal((gold + 300).ToString(), f.TextOf("coin_g"));
	}

	[Fact]
	public void J10TheBorrowedVehiclesEndIsShownAndItsOwnerAskedAsFriend()
	{
		// ALPHA lends his first team's vehicle and BETA borrows it for an hour (J35's register and borrow); the hour is
		// over: its end set back in BETA's server file, as README says.
		f.Player(p => p["user_name"] = "ALPHA");
		int a = UserWork.UserId;
		LitJson.JsonData team = f.State()["team"][0];
		Assert.True(f.Api(AGAPI.Rental.Register((int)team["set_team_1"], (int)team["set_character_1"], 100).WaitForAPI()));
		f.Player(p => p["user_name"] = "BETA");
		Assert.True(f.Api(AGAPI.Rental.Decide(a, 1).WaitForAPI()));
		LitJson.JsonData p = f.State();
		p["rental_info"]["expire"] = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-dd HH:mm:ss");
		File.WriteAllText(f.StateFile, p.ToJson());
		f.Restart();
		f.Host.Tap(10, 10);
		// The garage top: the rental's end, then ALPHA's card with the friend request it offers.
		Assert.True(f.Until(() => f.Shows("レンタル時間が終了しました")), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("ALPHAさんにフレンド申請を送りますか？"), "T_btn_close"), f.Log());
		Assert.Equal("ALPHA", f.TextOf("rental_username"));
		Assert.True(f.TapUntil(() => f.Shows("ALPHAさんへフレンド申請を送りました。"), "T_btn_dialog_yes"), f.Log());
		// Friend.Request: asked; closing it, Rental.Release gives the vehicle back and the garage top goes on.
		Assert.Equal(2, (int)f.State()["friends"][0]["status"]);
		Assert.Equal(a, (int)f.State()["friends"][0]["user_id"]);
		Assert.True(f.TapUntil(() => !f.Shows("フレンド申請を送りました"), "T_btn_close"));
		Assert.True(f.Until(() => f.State()["rental_info"] == null && UserWork.RentalInfo == null));
		Assert.True(f.Until(() => f.Shows("T_btn_news")), f.Log());
	}
}
