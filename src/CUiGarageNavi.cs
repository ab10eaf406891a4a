/*
 * Shows the navigator character portrait. initialize builds the texture name from the character's
 * 2D path and appends UserWork.NaviImageId when it is positive, so an id of 3 adds "3". load
 * fetches the shared "ui_story_chara" object and that texture, create puts the texture on the
 * object, and release goes straight to release_after.
 */
using UnityEngine;

public class CUiGarageNavi : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		MAX
	}

	private string m_name;

	public void initialize(int charaId = 700)
	{
		m_name = UT.GetChara2DPath(charaId);
		if (UserWork.NaviImageId > 0)
		{
			m_name += UserWork.NaviImageId;
		}
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("ui_story_chara");
		CUiManager.load_file_tex(m_name);
	}

	public override void create()
	{
		base.menu_prefab = CUiManager.create_object("ui_story_chara");
		menu_prefab.SetLayer(LAYER.UI);
		menu_prefab.SetTexture(CUiManager.create_texture(m_name));
	}

	public override void create_after()
	{
		menu_prefab.SetPos(-367f, -178f);
	}

	public override void release()
	{
		release_after();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("ui_story_chara");
		CUiManager.release_file_tex(m_name);
		base.menu_prefab.Delete();
	}
}
