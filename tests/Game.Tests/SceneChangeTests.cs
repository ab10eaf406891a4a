using System.IO;
using UnityEngine;
using Xunit;

// Scenes change only through UT.ChangeScene: the title hands over to the download scene.
public class SceneChangeTests
{
	[Fact]
	public void ChangeSceneHandsOverToTheNextScene()
	{
		Player.Host host = new Player.Host();
		host.Start("Title");
		host.Step(1);
		UserIO.SaveJsonCache("catalog", new CatalogData[0]);

		// The title's repair answer asks for the cache to go with the scene change.
		UT.ChangeScene("Game", true);
		host.Step(1);

		Assert.Equal("Game", host.Scene);
		Assert.Null(GameObject.Find("Title"));
		Assert.NotNull(GameObject.Find("GlobalManager"));
		Assert.False(File.Exists(UserIO.cachePath + "catalog"));
	}
}
