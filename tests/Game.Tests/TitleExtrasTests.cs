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
	public void J04TransferTakesTheOtherAccountOverWithItsCode()
	{
		// The other player's account, with a transfer code (as Support.GetInheriting makes it) in his server file.
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		int other = UserWork.UserId;
		string idText = UserWork.UserIdText, file = f.StateFile;
		LitJson.JsonData p = f.State();
		p["tutorial_point"] = 999;
		p["inheriting_code"] = "CODE1234";
		p["inheriting_expire"] = DateTime.Now.AddDays(7).ToString("yyyy-MM-dd HH:mm:ss");
		File.WriteAllText(file, p.ToJson());
		// This device has no account.
		File.Delete(f.AccountFile);
		f.Restart();
		Assert.True(f.TapUntil(() => f.Shows("T_code01"), "T_btn_op_05_data"));
		// An ID that is not a number: the screen's own check.
		Type("T_code01", "abc");
		Type("T_code02", "CODE1234");
		Assert.True(f.TapUntil(() => f.Shows("入力情報に誤りがあります。"), "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("入力情報に誤りがあります。"), "T_btn_close"));
		// The right code: the account is taken over, the code spent, and the title goes on with it.
		Type("T_code01", idText);
		Assert.True(f.TapUntil(() => f.Shows("データ引継ぎ完了！！"), "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Game", "T_btn_close"));
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		Assert.Equal(other, UserWork.UserId);
		p = LitJson.JsonMapper.ToObject(File.ReadAllText(file));
		Assert.Null(p["inheriting_code"]);
		Assert.Equal((string)p["password"], UserWork.UserPassword);
		f.Restart();
		Assert.Equal(idText, f.TextOf("id_num"));
		// On a third device the spent code: the server refuses it (4038) with its message; nothing is taken over.
		File.Delete(f.AccountFile);
		f.Restart();
		Assert.True(f.TapUntil(() => f.Shows("T_code01"), "T_btn_op_05_data"));
		Type("T_code01", idText);
		Type("T_code02", "CODE1234");
		Assert.True(f.TapUntil(() => f.Shows("IDまたは引き継ぎコードが違います。"), "T_btn_dialog_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("IDまたは引き継ぎコードが違います。"), "T_btn_close"));
		Assert.True(f.TapUntil(() => !f.Shows("T_code01"), "T_btn_dialog_cancel"));
		Assert.True(f.TitleWaits());
		Assert.False(File.Exists(f.AccountFile));
	}
}
