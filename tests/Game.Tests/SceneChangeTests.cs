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
		// The title's root: its Awake sets GL up as every scene root does.
		new GameObject("Title").AddComponent<GlobalMonoBehaviour>();
		UserIO.SaveJsonCache("catalog", new CatalogData[0]);

		// The title's repair answer asks for the cache to go with the scene change.
		UT.ChangeScene("Game", true);
		host.Step(1);

		GameObject game = GameObject.Find("Game");
		Assert.Equal("Game", host.Scene);
		Assert.NotNull(game.GetComponent<Game>());
		Assert.Null(GameObject.Find("Title"));
		Assert.NotNull(GameObject.Find("GlobalManager"));
		Assert.False(File.Exists(UserIO.cachePath + "catalog"));
		Object.DestroyImmediate(game);
	}
}
