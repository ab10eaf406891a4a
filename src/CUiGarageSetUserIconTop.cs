/*
 * Shows the player's current user icon with its rarity background and frame, plus buttons to reset
 * it to the default or change it. load works out the texture path from UserWork.UserIcon and loads
 * it, create applies that same path, and release_after frees it. work_pic_path links the three
 * calls and must be set before create.
 */
using UnityEngine;

public class CUiGarageSetUserIconTop : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,		// 0:ウインドウ
		ICON,			// 1:プレイヤーアイコン
		ICON_BG,		// 2:プレイヤーアイコン（背景）
		ICON_FL,		// 3:プレイヤーアイコン（枠画像）
		BTN_DEFAULT,	// 4:設定を戻す
		BTN_CHANGE,		// 5:ユーザーアイコンの変更
		
		MAX,
	}
	
	/// <summary>
	/// Full texture path set in create_player_icon_res and reused to create and release the
	/// texture.
	/// </summary>
	string work_pic_path = string.Empty;
	
//--------------------------------------------------------------------------------
	public CUiGarageSetUserIconTop()
	{

	}
//--------------------------------------------------------------------------------
	// 初期化
	public override void initialize()
	{
		CUiManager.add_prefab( this );
	}

//--------------------------------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file( "option_usericon_change", "textmesh" );
		create_player_icon_res();
	}
//--------------------------------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "option_usericon_change" );
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		FindList.Set( menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW,		"list_listarea"),
			new FindList((int)eOBJECT_ID.ICON,		"icon_option_usericon_charabig_ui"),
			new FindList((int)eOBJECT_ID.ICON_BG,	"icon_uicon_chara_bg"),
			new FindList((int)eOBJECT_ID.ICON_FL,	"icon_uicon_chara_huti"),
			new FindList((int)eOBJECT_ID.BTN_DEFAULT,	"btn_option_usericon_default"),
			new FindList((int)eOBJECT_ID.BTN_CHANGE,	"btn_option_usericon_uiconhenkou"),
			
		});
		visible_object = new GameObject2[3];
		// The first visible entry is a separate charaicon object not held in menu_object.
		visible_object[0] = new GameObject2( menu_prefab.FindObject( "icon_option_usericon_charaicon" ) );
		visible_object[1] = menu_object[(int)eOBJECT_ID.BTN_DEFAULT];
		visible_object[2] = menu_object[(int)eOBJECT_ID.BTN_CHANGE];
		
		// アイコン画像設定.
		GDCItemData current_id = new GDCItemData( UserWork.UserIcon );
		menu_object[(int)eOBJECT_ID.ICON   ].SetTexture( CUiManager.create_texture( work_pic_path ) );
		// The rarity level sets the U coordinate of the background and frame UVs.
		menu_object[(int)eOBJECT_ID.ICON_BG].SetUV( current_id.RareLevel, 0.0f );
		menu_object[(int)eOBJECT_ID.ICON_FL].SetUV( current_id.RareLevel, 0.0f );
	}
	
//--------------------------------------------------------------------------------
	public override void release_after() 
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "option_usericon_change" );
		release_player_icon_res();
		menu_prefab.Delete();
	}
	
	public override void start_in_before()
	{
		// Stops the two button animations ahead of the entry transition.
		menu_object[(int)eOBJECT_ID.BTN_DEFAULT].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_CHANGE ].StopAnim( false );
	}
	
	public override void update()
	{
		
	}
	

	private void create_player_icon_res()
	{
		// Example: a character pic of 12 gives ui_tex/tex_icon_chara/icon_charabig012.
		string pic_no = string.Format( "{0:D3}", new GDCItemData( UserWork.UserIcon ).GetCHARACTER().pic ); 
		work_pic_path = "ui_tex/tex_icon_chara/icon_charabig" + pic_no;
		CUiManager.load_file_tex( work_pic_path );
	}
	
	private void release_player_icon_res()
	{
		// Frees the texture loaded under the same path.
		CUiManager.release_file_tex( work_pic_path );
	}
}
