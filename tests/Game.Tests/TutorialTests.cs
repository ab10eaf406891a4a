using System;
using System.IO;
using Xunit;

public class TutorialTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TutorialTests(StartFixture fixture) { f = fixture; }

	static bool Touchable(string name)
	{
		UnityEngine.GameObject go = UnityEngine.GameObject.Find(name);
		return go != null && go.GetComponent<UnityEngine.Collider>().enabled;
	}

	/// <summary>A value of the player's server file, null while the server is writing it.</summary>
	string Saved(Func<LitJson.JsonData, LitJson.JsonData> value)
	{
		try {
			return value(f.State()).ToString();
		} catch (Exception) {
			return null;
		}
	}

	int Point() { return int.Parse(Saved(p => p["tutorial_point"]) ?? "-1"); }

	/// <summary>Types a name into the open name dialog and closes it.</summary>
	void Name(string name)
	{
		Assert.True(f.TapUntil(() => Touchable("T_textarea")));
		f.Host.TapObject("T_textarea");
		f.Until(() => false, 30);
		f.Host.Text(name);
		f.Until(() => false, 30);
		f.Host.TapObject("T_btn_close");
		f.Until(() => false, 30);
	}

	[Fact]
	public void J07NewPlayerGoesThroughTheTutorial()
	{
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		Assert.True(f.Until(() => f.Shows("名前入力")));
		// An empty name is refused: the dialog comes back and the server file keeps no name.
		Name("");
		f.Until(() => false, 100);
		Assert.True(f.Shows("名前入力") && !f.Shows("tank01(Clone)"));
		Assert.Equal(0, Point());
		Name("テスト");
		Assert.True(f.Until(() => f.Shows("tank01(Clone)") && f.Shows("名前入力")));
		Assert.True(f.Until(() => Point() == 2 && Saved(p => p["user_name"]) == "テスト", 100));
		Name("タンク");
		Assert.True(f.TapUntil(() => Touchable("T_btn_dialog_ok"), "T_btn_charaselct_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("tutorial_charaselct"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => Point() == 4));
		Assert.Equal("タンク", Saved(p => p["set_frame"][0]["set_name"]));
		// The garage comes up in its tutorial layout and waits for the sortie button (the furthest step that runs now:
		// the sortie's team check has no prefab yet).
		Assert.True(f.Until(() => f.Shows("T_btn_syutsugeki") && Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.NONE));
	}
}
