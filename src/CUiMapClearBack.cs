/*
 * Background part of the map clear effect. The map_clear_bk prefab is created hidden, map_clear
 * shows it and plays its "Take 001" clip, and release_after unregisters the prefab and frees the
 * file.
 */
using UnityEngine;

// マップクリア演出の背景演出
public class CUiMapClearBack : CUiPrefab
{
    public CUiMapClearBack()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		CUiManager.load_file( "map_clear_bk" );
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object( "map_clear_bk" );
        menu_prefab.SetVisible(false);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "map_clear_bk" );
        menu_prefab.Delete();
	}

    public void map_clear()
    {
		menu_prefab.SetVisible( true );
		menu_prefab.SetAnimClip( "Take 001" , true );
    }
}
