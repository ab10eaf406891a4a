using System;
using System.IO;
using UnityEngine;
using Xunit;

// Scenes change only through UT.ChangeScene: the title hands over to the download scene.
public class SceneChangeTests
{
	[Fact]
	public void ChangeSceneHandsOverToTheNextScene()
	{
		Action<string> host = PlayerLoop.LoadScene;
		string loaded = null;
		PlayerLoop.LoadScene = name => loaded = name;
		try
		{
			// The title's root: its Awake sets GL up as every scene root does.
			new GameObject("Title").AddComponent<GlobalMonoBehaviour>();
			UserIO.SaveJsonCache("catalog", new CatalogData[0]);

			// The title's repair answer asks for the cache to go with the scene change.
			UT.ChangeScene("Game", true);
			PlayerLoop.Frame(1f / 30);

			Assert.Equal("Game", loaded);
			Assert.NotNull(GameObject.Find("GlobalManager"));
			Assert.False(File.Exists(UserIO.cachePath + "catalog"));
		}
		finally
		{
			PlayerLoop.LoadScene = host;
		}
	}
}
