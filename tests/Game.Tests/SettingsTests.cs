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

	static IEnumerator Then(IEnumerator wait, Action done)
	{
		yield return GL.StartCoroutine(wait);
		done();
	}

	/// <summary>A player past the tutorial with his first character (as Tutorial.SetGender gives it) at the settings top.</summary>
	void ToSettings(Action<LitJson.JsonData> edit = null)
	{
		f.GarageTop(edit);
		bool done = false;
		GL.StartCoroutine(Then(AGAPI.Tutorial.SetGender(1).WaitForAPI(), () => done = true));
		Assert.True(f.Until(() => done));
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
}
