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
}
