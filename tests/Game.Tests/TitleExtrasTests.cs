using System;
using System.IO;
using UnityEngine;
using Xunit;

// The title's extra buttons (J04, J05): a player with a saved account back at the title (README step 4).
public class TitleExtrasTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TitleExtrasTests(StartFixture fixture) { f = fixture; }

	[Fact]
	public void J05RepairClearsTheCacheAndTheNextDownloadFetchesAgain()
	{
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		f.Restart();
		// A bundle the engine keeps from an earlier download.
		string catalog = UserIO.cachePath + "catalog", bundle = Path.Combine(Application.temporaryCachePath, "bundles", "old");
		Directory.CreateDirectory(Path.GetDirectoryName(bundle));
		File.WriteAllText(bundle, "");
		DateTime mark = new DateTime(2001, 1, 1);
		File.SetLastWriteTime(catalog, mark);
		// Cancel leaves the cache as it was and stays at the title.
		Assert.True(f.TapUntil(() => f.Shows("プレイデータ以外の全データを破棄"), "T_btn_data02"));
		Assert.True(f.TapUntil(() => !f.Shows("プレイデータ以外の全データを破棄"), "T_btn_dialog_cancel"));
		f.Until(() => false, 60);
		Assert.Equal("Title", f.Host.Scene);
		Assert.Equal(mark, File.GetLastWriteTime(catalog));
		Assert.True(File.Exists(bundle));
		// OK: the cache goes, the download gets the catalog anew, then the garage.
		Assert.True(f.TapUntil(() => f.Shows("プレイデータ以外の全データを破棄"), "T_btn_data02"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Game", "T_btn_dialog_ok"));
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		Assert.False(File.Exists(bundle));
		Assert.True(File.GetLastWriteTime(catalog) > mark);
	}

	/// <summary>Taps a field of the transfer dialog and types into it.</summary>
	void Type(string field, string text)
	{
		Assert.True(f.TapUntil(() => TouchScreenKeyboard.current != null && !TouchScreenKeyboard.current.done, field));
		f.Host.Text(text);
		Assert.True(f.Until(() => f.TextOf(field == "T_code01" ? "textarea_mess01" : "textarea_mess02") == text, 60));
	}

	[Fact]
	public void J04TransferChecksTheTypedId()
	{
		// The other player's account, with a transfer code (as Support.GetInheriting makes it) in his server file.
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		int other = UserWork.UserId;
		LitJson.JsonData p = f.State();
		p["inheriting_code"] = "CODE1234";
		p["inheriting_expire"] = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss");
		File.WriteAllText(f.StateFile, p.ToJson());
		// This device has no account.
		File.Delete(f.AccountFile);
		f.Restart();
		Assert.True(f.TapUntil(() => f.Shows("T_code01"), "T_btn_op_05_data"));
		// An ID that is not a number: the screen's own check.
		Type("T_code01", "abc");
		Type("T_code02", "CODE1234");
		Assert.True(f.TapUntil(() => f.Shows("入力情報に誤りがあります。"), "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("入力情報に誤りがあります。"), "T_btn_close"));
		// Cancel: back to the title, still no account here.
		Assert.True(f.TapUntil(() => !f.Shows("T_code01"), "T_btn_dialog_cancel"));
		Assert.True(f.TitleWaits());
		Assert.False(File.Exists(f.AccountFile));
		Assert.Equal("CODE1234", (string)LitJson.JsonMapper.ToObject(File.ReadAllText(Path.Combine(f.StateDir, other + ".json")))["inheriting_code"]);
	}
}
