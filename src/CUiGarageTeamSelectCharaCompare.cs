/*
 * Shows the shared "teamformation_charahikaku" window behind the comparison on LAYER.USER_1, with
 * its own UI camera on that layer. release_after unregisters the prefab, releases the file, and
 * deletes both the object and that camera.
 */
using UnityEngine;


public class CUiGarageTeamSelectCharaCompare : CUiPrefab
{
 	enum eOBJECT_ID{
		WINDOW = 0,

		MAX,
 	};
	private Camera			m_camera;
	
	public CUiGarageTeamSelectCharaCompare()
	{
	}
	
	public override void initialize()
	{		
		CUiManager.add_prefab(this);
	}
	
	public override void load()
	{
		CUiManager.load_file( "teamformation_charahikaku", null);
	}
		
	public override void create()
	{
		menu_prefab = CUiManager.create_object("teamformation_charahikaku");	
		menu_prefab.SetLayer(LAYER.USER_1);	
		
		menu_object =  new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW]		= new GameObject2( menu_prefab.FindObject("win_garage_henko_chara"));
		
		m_camera = GL.AddCameraUiEx(  " for chara compare", LAYER.USER_1);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file( "teamformation_charahikaku");
		menu_prefab.Delete();
		GL.DeleteCameraEx( m_camera );

	}
}
