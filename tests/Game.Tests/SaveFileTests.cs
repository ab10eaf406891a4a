using System.IO;
using Xunit;

// The local save file the start's resume check reads (Game.cs: GL.LoadMap, then m_init).
public class SaveFileTests
{
	[Fact]
	public void MapSaveReadsBackAsWritten()
	{
		int tutorial = UserWork.TutorialPoint;
		GL.MapData map = GL.m_map;
		try
		{
			UserWork.TutorialPoint = 999;
			GL.m_map = new GL.MapData();
			GL.m_map.m_quest_id = 1001;
			GL.m_map.m_select = 4;
			GL.m_map.m_btl_cnt = 2;
			GL.SaveMap(true);

			// The file is kept scrambled with the local key.
			string text = File.ReadAllText(UserIO.documentPath + GL.FILE_MAP);
			Assert.DoesNotContain("m_quest_id", text);

			GL.m_map = null;
			GL.LoadMap();
			Assert.True(GL.m_map.m_init);
			Assert.Equal(1001, GL.m_map.m_quest_id);
			Assert.Equal(4, GL.m_map.m_select);
			Assert.Equal(2, GL.m_map.m_btl_cnt);

			// Leaving the map saves a fresh one, so the next start goes to the garage.
			GL.SaveMap(false);
			GL.LoadMap();
			Assert.False(GL.m_map.m_init);
			Assert.Equal(0, GL.m_map.m_quest_id);
		}
		finally
		{
			UserWork.TutorialPoint = tutorial;
			GL.m_map = map;
		}
	}
}
