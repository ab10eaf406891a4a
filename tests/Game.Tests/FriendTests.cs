using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Friends (J36): two players on one server stand-in. The friend screen's menu buttons are top_button prefabs, all named
// btn_withicon, so they are tapped where `show` puts them (slot 0 requests received, 1 search, 2 rental, 3 friends).
public class FriendTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public FriendTests(StartFixture fixture) { f = fixture; }

	/// <summary>The friend screen from the garage top, then its menu's button in the slot until cond holds.</summary>
	bool Menu(int slot, Func<bool> cond)
	{
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_friend"));
		return f.TapSlot(slot, cond);
	}

	/// <summary>Taps the text field and types the text.</summary>
	void Type(string text)
	{
		Assert.True(f.TapUntil(() => TouchScreenKeyboard.current != null, "T_textarea"));
		f.Host.Text(text);
		f.Until(() => false, 10);
	}

	LitJson.JsonData FriendOf(int user, int other)
	{
		LitJson.JsonData p = LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(f.StateDir, user + ".json")));
		foreach (LitJson.JsonData x in p["friends"])
		{
			if ((int)x["user_id"] == other)
			{
				return x;
			}
		}
		return null;
	}

	[Fact]
	public void J36APlayerFindsAnotherByIdAndTheOtherAcceptsTheRequest()
	{
		f.Player(p => p["user_name"] = "ALPHA");
		int a = UserWork.UserId;
		byte[] account = File.ReadAllBytes(f.AccountFile);
		f.Player(p => p["user_name"] = "BETA");
		int b = UserWork.UserId;
		// BETA searches: an id that no one has first (the screen says so and asks again), then ALPHA's.
		Assert.True(Menu(1, () => f.Shows("お友達のＩＤを入力して")));
		Type("999999999");
		Assert.True(f.TapUntil(() => f.Shows("対象が見つかりません。"), "T_btn_dialog_kensaku"));
		Assert.True(f.TapUntil(() => f.Shows("お友達のＩＤを入力して"), "T_btn_close"));
		Type(a.ToString("000000000"));
		Assert.True(f.TapUntil(() => f.TextOf("rental_username") == "ALPHA", "T_btn_dialog_kensaku"));
		Assert.True(f.Until(() => f.Shows("ALPHAさんにフレンド申請を送りますか？")));
		Assert.True(f.TapUntil(() => f.Shows("フレンド申請を送りました。"), "T_btn_dialog_yes"));
		Assert.Equal(2, (int)FriendOf(b, a)["status"]);
		Assert.Equal(3, (int)FriendOf(a, b)["status"]);
		// ALPHA logs in: the request received, accepted.
		File.WriteAllBytes(f.AccountFile, account);
		f.Restart();
		f.Host.Tap(10, 10);
		Assert.True(f.Until(() => f.TextOf("coin_g") != null));
		Assert.Equal(a, UserWork.UserId);
		Assert.True(Menu(0, () => f.TextOf("rental_username") == "BETA"));
		Assert.True(f.TapUntil(() => f.Shows("BETAさんのフレンド申請を承認しますか？"), "btn_list_main03"));
		Assert.True(f.TapUntil(() => f.Shows("承認しました。"), "T_btn_dialog_yes"));
		Assert.Equal(1, (int)FriendOf(a, b)["status"]);
		Assert.Equal(1, (int)FriendOf(b, a)["status"]);
		// No request left: the screen says so and goes back to the menu; the friends list has BETA.
		Assert.True(f.TapUntil(() => f.Shows("現在、フレンド申請は届いていません。"), "T_btn_close"));
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_close"));
		Assert.True(Menu(3, () => f.TextOf("rental_username") == "BETA"));
		Assert.Equal("1", f.TextOf("friend_user_bunshi"));
		// His card from the list: his character and his tank (the server hands his first team's).
		Assert.True(f.TapUntil(() => f.Shows("BETAさんのフレンド登録を解除しますか？"), "btn_list_main"));
		Assert.Equal("ソルジャー", f.TextOf("rental_charaname"));
		Assert.Contains("tank01(Clone)", f.Host.Show());
		Assert.True(f.TapUntil(() => !f.Shows("解除しますか"), "T_btn_dialog_no"));
		Assert.Equal(1, (int)FriendOf(a, b)["status"]);
	}

	[Fact]
	public void J36AFriendsTankFromTheListAndTheFriendshipEndedThere()
	{
		// BETA and ALPHA friends already, as the README sets it in both server files.
		f.Player(p => p["user_name"] = "BETA");
		int b = UserWork.UserId;
		f.GarageTop(p => { p["user_name"] = "ALPHA"; p["friends"].Add(LitJson.JsonMapper.ToObject("{\"user_id\": " + b + ", \"status\": 1}")); });
		int a = UserWork.UserId;
		string other = Path.Combine(f.StateDir, b + ".json");
		LitJson.JsonData pb = LitJson.JsonMapper.ToObject(File.ReadAllText(other));
		pb["friends"].Add(LitJson.JsonMapper.ToObject("{\"user_id\": " + a + ", \"status\": 1}"));
		File.WriteAllText(other, pb.ToJson());
		Assert.True(Menu(3, () => f.TextOf("rental_username") == "BETA"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// His tank from his row: his name over his first team's tank.
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_username") == "BETA", "btn_list_mainR"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.Until(() => f.Shows("tank01(Clone)"), 600), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// The character tab: his character (his first, as SetGender gave it) with his name; the vehicle tab back.
		Assert.True(f.TapUntil(() => f.TextOf("rental_username") == "BETA", "T_btn_tab_chara"), f.Log());
		Assert.Equal("ねらいうち", f.TextOf("rental_skillname01"));
		Assert.True(f.TapUntil(() => f.Shows("tank01(Clone)"), "T_btn_tab_kuruma"), f.Log());
		// Ending the friendship there: asked first, then gone from both files.
		Assert.True(f.TapUntil(() => f.Shows("BETAさんのフレンド登録を解除しますか？"), "T_btn_rental_kuruma_hen"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Shows("解除しました。"), "T_btn_dialog_yes"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Null(FriendOf(a, b));
		Assert.Null(FriendOf(b, a));
	}

	[Fact]
	public void J36ARequestFromAPlayerWhoseFirstTeamHasNoCharacter()
	{
		// BETA, with his character as his icon but out of his first team, has asked ALPHA (set in both server files); ALPHA
		// accepts.
		f.Player(p => p["user_name"] = "BETA");
		int b = UserWork.UserId;
		f.GarageTop(p => { p["user_name"] = "ALPHA"; p["friends"].Add(LitJson.JsonMapper.ToObject("{\"user_id\": " + b + ", \"status\": 3}")); });
		int a = UserWork.UserId;
		string other = Path.Combine(f.StateDir, b + ".json");
		LitJson.JsonData pb = LitJson.JsonMapper.ToObject(File.ReadAllText(other));
		pb["friends"].Add(LitJson.JsonMapper.ToObject("{\"user_id\": " + a + ", \"status\": 2}"));
		foreach (LitJson.JsonData x in pb["parts_list"])
		{
			if ((int)x["user_item_serial"] == (int)pb["team"][0]["set_character_1"])
			{
				pb["user_icon"] = x["item_no"];
			}
		}
		pb["team"][0]["set_character_1"] = 0;
		File.WriteAllText(other, pb.ToJson());
		Assert.True(Menu(0, () => f.TextOf("rental_username") == "BETA"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("BETAさんのフレンド申請を承認しますか？"), "btn_list_main03"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("承認しました。"), "T_btn_dialog_yes"), f.Log());
		Assert.Equal(1, (int)FriendOf(a, b)["status"]);
		// ALPHA's friends list has BETA: his tank, the character tab (its panel empty) and back, and the list is left;
		// then a search by BETA's id.
		Assert.True(f.TapUntil(() => f.Shows("現在、フレンド申請は届いていません。"), "T_btn_close"), f.Log());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_close"), f.Log());
		Assert.True(Menu(3, () => f.TextOf("rental_username") == "BETA"), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("kuruma_username") == "BETA", "btn_list_mainR"), f.Log());
		Assert.True(f.Until(() => f.Shows("tank01(Clone)"), 600), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("rental_chara_nakami(Clone)"), "T_btn_tab_chara"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("tank01(Clone)"), "T_btn_tab_kuruma"), f.Log());
		Assert.True(f.TapUntil(() => f.TextOf("rental_username") == "BETA", "T_btn_1pageback"), f.Log());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_1pageback"), f.Log());
		Assert.True(Menu(1, () => f.Shows("お友達のＩＤを入力して")), f.Log());
		Type(b.ToString("000000000"));
		Assert.True(f.TapUntil(() => f.TextOf("rental_username") == "BETA", "T_btn_dialog_kensaku"), f.Log());
		Assert.True(f.TapUntil(() => f.Shows("お友達のＩＤを入力して"), "T_btn_dialog_no"), f.Log());
		Assert.True(f.TapUntil(() => f.Buttons().Count == 4, "T_btn_dialog_cancel"), f.Log());
	}
}
