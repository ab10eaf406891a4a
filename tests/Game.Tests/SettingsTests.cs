using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The settings (J37): garage top, settings (T_btn_set), then the settings top's buttons.
public class SettingsTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public SettingsTests(StartFixture fixture) { f = fixture; }

	/// <summary>A player past the tutorial with his first character (as Tutorial.SetGender gives it) at the settings top.</summary>
	void ToSettings(Action<LitJson.JsonData> edit = null)
	{
		f.Player(edit);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_settei_namehen"), "T_btn_set"));
	}

	/// <summary>Taps the text field and types the text.</summary>
	void Type(string text)
	{
		Assert.True(f.TapUntil(() => TouchScreenKeyboard.current != null, "T_textarea"));
		f.Host.Text(text);
		f.Until(() => false, 10);
	}

	[Fact]
	public void J37NameIsChangedAndAnEmptyNameRefused()
	{
		ToSettings();
		Assert.True(f.TapUntil(() => f.Shows("名前を入力してください"), "T_btn_settei_namehen"));
		// An empty name: the screen's OK stays untouchable and the dialog stays.
		Type("");
		f.Host.TapObject("T_btn_dialog_ok");
		f.Until(() => false, 60);
		Assert.True(f.Shows("名前を入力してください"));
		Type("TANAKA");
		Assert.Equal("TANAKA", f.TextOf("textarea_mess"));
		Assert.True(f.TapUntil(() => !f.Shows("名前を入力してください"), "T_btn_dialog_ok"));
		// Back at the garage top, the new name.
		Assert.True(f.TapUntil(() => f.TextOf("username") == "TANAKA", "T_btn_1pageback"));
		Assert.Equal("TANAKA", (string)f.State()["user_name"]);
	}

	[Fact]
	public void J37IconGoesBackToTheDefault()
	{
		ToSettings(p => p["user_icon"] = 26);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_option_usericon_default"), "T_btn_settei_usericon"));
		Assert.True(f.TapUntil(() => f.Shows("設定をデフォルトに変更すると"), "T_btn_option_usericon_default"));
		Assert.True(f.TapUntil(() => f.Shows("デフォルトの設定に変更しました。"), "T_btn_dialog_ok"));
		Assert.Equal(-1, (int)f.State()["user_icon"]);
		Assert.True(f.TapUntil(() => !f.Shows("デフォルトの設定に変更しました。"), "T_btn_close"));
	}

	[Fact]
	public void J37IconIsChosenFromTheCharacterEncyclopedia()
	{
		// The soldier (26) is the icon; the zukan holds the mechanic (27, job 1) too.
		ToSettings(p => { p["user_icon"] = 26; p["item_zukan"].Add(27); });
		Assert.True(f.TapUntil(() => f.Shows("T_btn_option_usericon_uiconhenkou"), "T_btn_settei_usericon"));
		// The list opens on its first job; the second job's tab lists the mechanic.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_list_tab02"), "T_btn_option_usericon_uiconhenkou"));
		Assert.True(f.TapUntil(() => f.TextOf("list03_charaname") == "メカニック", "T_btn_list_tab02"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		// The row asks first; cancel leaves the icon as it is.
		Assert.True(f.TapUntil(() => f.Shows("このユーザーアイコンでいいですか？"), "btn_list_main"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => !f.Shows("このユーザーアイコンでいいですか？"), "T_btn_dialog_cancel"));
		Assert.Equal(26, (int)f.State()["user_icon"]);
		Assert.True(f.TapUntil(() => f.Shows("このユーザーアイコンでいいですか？"), "btn_list_main"));
		Assert.True(f.TapUntil(() => f.Shows("ユーザーアイコンを変更しました。"), "T_btn_dialog_ok"), f.Host.Show() + string.Join("\n", f.Host.Errors));
		Assert.Equal(27, (int)f.State()["user_icon"]);
		Assert.True(f.TapUntil(() => f.Shows("T_btn_option_usericon_uiconhenkou"), "T_btn_close"), f.Host.Show() + string.Join("\n", f.Host.Errors));
	}

	[Fact]
	public void J37OptionsAreSavedAndSentToTheServer()
	{
		mm4.GameConfig before = mm4.g_config.Clone();
		ToSettings();
		// The list is drawn by its scroll camera once the window is in.
		Assert.True(f.TapUntil(() => Regex.IsMatch(f.Host.Show(), "for Scroll \\(depth \\d+\\)\n(  .*\n)*  T_btn_config_speed2 "), "T_btn_settei_op"));
		// Battle speed 2, no push notices, the BGM slider touched halfway.
		f.Host.TapObject("T_btn_config_speed2");
		f.Until(() => false, 10);
		f.Host.TapObject("T_btn_config_off");
		f.Until(() => false, 10);
		f.Host.TapObject("T_bgm");
		f.Until(() => false, 10);
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_config_speed2"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => AGAPI.m_request_count == 0));
		Assert.Equal(1, mm4.g_config.btl_speed);
		Assert.False(mm4.g_config.push_notice);
		float bgm = mm4.g_config.bgm_volume;
		Assert.True(bgm < 1f);
		// Kept: read back as at the next start.
		mm4.GameConfig.Load();
		Assert.Equal(1, mm4.g_config.btl_speed);
		Assert.Equal(bgm, mm4.g_config.bgm_volume);
		// The server has the device's settings: no push key.
		Assert.Equal("", (string)f.State()["client_info"]["push_key"]);
		mm4.g_config = before;
		before.Apply();
		before.Save();
	}

	[Fact]
	public void J37PresentCodeGivesItsPresentOnce()
	{
		ToSettings();
		int presents = f.State()["present"].Count;
		Assert.True(f.TapUntil(() => f.Shows("プレゼントコードを入力してください"), "T_btn_settei_present"));
		Type("WELCOME2026");
		Assert.True(f.TapUntil(() => f.Shows("以下のアイテムがプレゼントボックスへ送られました。"), "T_btn_dialog_ok"));
		Assert.True(f.Shows("『" + DATA.GetItemText(1, 5000) + "』"));
		Assert.Equal(presents + 2, f.State()["present"].Count);
		Assert.True(f.TapUntil(() => !f.Shows("以下のアイテム"), "T_btn_close"));
		// The same code again: refused.
		Assert.True(f.TapUntil(() => f.Shows("プレゼントコードを入力してください"), "T_btn_settei_present"));
		Type("WELCOME2026");
		Assert.True(f.TapUntil(() => f.Shows("このシリアルコードは使用済みです。"), "T_btn_dialog_ok"));
		Assert.Equal(presents + 2, f.State()["present"].Count);
	}

	[Fact]
	public void J37TransferCodeIsShownAndKeptByTheServer()
	{
		ToSettings();
		Assert.True(f.TapUntil(() => f.Shows("window_option_dialog"), "T_btn_settei_hikitugi"));
		Assert.True(f.TapUntil(() => f.TextOf("text_num_code") != null && f.TextOf("text_num_code") != "", "T_btn_dialog_ok"));
		// The code the transfer (J04) asks for: the server keeps it for this account.
		LitJson.JsonData p = f.State();
		Assert.Equal((string)p["inheriting_code"], f.TextOf("text_num_code"));
		Assert.Equal(UserWork.UserId.ToString(), f.TextOf("text_num_id"));
		Assert.True(f.TapUntil(() => f.TextOf("text_num_code") == null, "T_btn_option_gaiyou_toziru"));
		Assert.True(f.Until(() => f.Shows("T_btn_settei_hikitugi")));
	}

	[Fact]
	public void J37InviteShowsThePlayersInviteCode()
	{
		ToSettings();
		LitJson.JsonData p = f.State();
		Assert.True(f.TapUntil(() => f.TextOf("text_num_syoutai_code01") == (string)p["invite_code"], "T_btn_settei_friend"));
		Assert.Equal(p["invite_count"].ToString(), f.TextOf("text_num_ninnzuu"));
		// Back: the settings top again.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_settei_friend"), "T_btn_1pageback"));
	}

	[Fact]
	public void J37WebPagesOpenTheirAddresses()
	{
		ToSettings();
		// The official site: asked first, then the browser gets its address.
		Application.openedURLs.Clear();
		Assert.True(f.TapUntil(() => f.Shows("公式サイトへ遷移します。"), "T_btn_settei_site"));
		Assert.True(f.TapUntil(() => !f.Shows("公式サイトへ遷移します。"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => Application.openedURLs.Contains("http://officialsite.example/")));
		// The terms: a page in the game's web view, from the server; closed by its button.
		Assert.True(f.TapUntil(() => UnityEngine.Object.FindObjectOfType(typeof(WebViewObject)) != null, "T_btn_settei_kiyaku"));
		Assert.EndsWith("html/termsofuse/riyoukiyaku.html", ((WebViewObject)UnityEngine.Object.FindObjectOfType(typeof(WebViewObject))).url);
		Assert.True(f.TapUntil(() => UnityEngine.Object.FindObjectOfType(typeof(WebViewObject)) == null, "T_btn_tojiru"));
		Application.openedURLs.Clear();
	}

	[Fact]
	public void J37HelpListsTheSectionsAndOpensAPage()
	{
		ToSettings();
		// The sections of res/json/game_data/help_section.json, then the helps of the first, then its first page.
		Assert.True(f.TapUntil(() => f.TextOf("help_listnameL") == "基本", "T_btn_settei_help"));
		Assert.Equal("戦車", f.TextOf("help_listnameR"));
		Assert.True(f.TapUntil(() => f.TextOf("help_listnameL") == "出撃のしかた", "btn_helpL"));
		Assert.Equal("基本", f.TextOf("text_title"));
		Assert.True(f.TapUntil(() => UnityEngine.Object.FindObjectOfType(typeof(WebViewObject)) != null, "btn_helpL"));
		Assert.EndsWith("help/index.php?help_id=1", ((WebViewObject)UnityEngine.Object.FindObjectOfType(typeof(WebViewObject))).url);
		Assert.True(f.TapUntil(() => UnityEngine.Object.FindObjectOfType(typeof(WebViewObject)) == null, "T_btn_tojiru"));
		// Back to the sections, then to the settings top.
		Assert.True(f.TapUntil(() => f.TextOf("help_listnameL") == "基本", "T_btn_1pageback"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_settei_help"), "T_btn_1pageback"));
	}
}
