/*
 * Shows the confirm screen for an icon change, with the current icon on the left and the chosen
 * character on the right, on its own layer and camera. initialize stores the chosen id, and create
 * looks both icons up through GDCItemData to pick their big icon textures and to set the
 * background and frame by rarity. release_after frees the file and the camera. The OK and cancel
 * buttons have no handling here.
 */
using UnityEngine;

public class CUiGarageSetUserIconCheck : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW = 0,		// 0:ウインドウ
		ICON_LEFT,		// 1:本来のキャラ画像（左側）
		ICON_LEFT_BG,	// 2:右側ユーザーアイコンBG
		ICON_LEFT_FL,	// 3:右側ユーザーアイコン枠
		ICON_RIGHT,		// 4:新キャラ画像（右側）
		ICON_RIGHT_BG,	// 5:右側新ユーザーアイコンBG
		ICON_RIGHT_FL,	// 6:右側新ユーザーアイコン枠
		BTN_OK,			// 7:【決定】ボタン
		BTN_CANCEL,		// 8:【やめる】ボタン
		
		MAX,
	}

	UnityEngine.Camera ui_camera;

	/// <summary>
	/// Character id picked on the select screen; create reads it as this.sel_id because a local of
	/// the same name shadows it.
	/// </summary>
	int sel_id;

//--------------------------------------------------------------------------------
	// 初期化
	public void initialize( int select )
	{
		CUiManager.add_prefab( this );
		// Uses LAYER.USER_1 with its own UI camera, separate from the screens underneath.
		set_layer( LAYER.USER_1 );

		ui_camera = GL.AddCameraUiEx( " for UserIconCheck", LAYER.USER_1 );
		sel_id = select;
	}

	//--------------------------------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file( "option_usericon_change_kakunin", "textmesh" );
	}

	//--------------------------------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "option_usericon_change_kakunin" );
		Text.Find( menu_prefab, "text_kakunin" ).SetText( "このユーザーアイコンでいいですか？" );
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set( menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.WINDOW,			"ui_window"),
			new FindList((int)eOBJECT_ID.ICON_LEFT,		"charaicon_usericon_left_chara"),
			new FindList((int)eOBJECT_ID.ICON_LEFT_BG,	"charaicon_uicon_left_bg"),
			new FindList((int)eOBJECT_ID.ICON_LEFT_FL,	"charaicon_uicon_left_huti"),
			new FindList((int)eOBJECT_ID.ICON_RIGHT,		"charaicon_usericon_right_chara"),
			new FindList((int)eOBJECT_ID.ICON_RIGHT_BG,	"charaicon_uicon_right_bg"),
			new FindList((int)eOBJECT_ID.ICON_RIGHT_FL,	"charaicon_uicon_right_huti"),
			new FindList((int)eOBJECT_ID.BTN_OK,			"btn_dialog_ok"),
			new FindList((int)eOBJECT_ID.BTN_CANCEL,		"btn_dialog_cancel"),
			
		});
		
		GDCItemData cur_id = new GDCItemData( UserWork.UserIcon );
		// Picture numbers are zero-padded to three digits, e.g. pic 7 becomes 007 and the texture
		// name icon_charabig007.
		string left_pic_no = string.Format( "{0:D3}", cur_id.GetCHARACTER().pic ); 
		GDCItemData sel_id = new GDCItemData( this.sel_id );
		string select_pic_no = string.Format( "{0:D3}", sel_id.GetCHARACTER().pic ); 
		
		// Eight entries: everything in menu_object except the window.
		visible_object = new GameObject2[8];
		visible_object[0] = menu_object[(int)eOBJECT_ID.ICON_LEFT];
		visible_object[1] = menu_object[(int)eOBJECT_ID.ICON_LEFT_BG];
		visible_object[2] = menu_object[(int)eOBJECT_ID.ICON_LEFT_FL];
		visible_object[3] = menu_object[(int)eOBJECT_ID.ICON_RIGHT];
		visible_object[4] = menu_object[(int)eOBJECT_ID.ICON_RIGHT_BG];
		visible_object[5] = menu_object[(int)eOBJECT_ID.ICON_RIGHT_FL];
		visible_object[6] = menu_object[(int)eOBJECT_ID.BTN_OK];
		visible_object[7] = menu_object[(int)eOBJECT_ID.BTN_CANCEL];
		
		string left_path  = "icon_charabig" + left_pic_no;
		string right_path = "icon_charabig" + select_pic_no;

		menu_object[(int)eOBJECT_ID.ICON_LEFT   ].SetTexture( CUiManager.create_texture_pack( left_path, "ui_tex/tex_icon_chara" ) );
		// Shifts the background and frame UVs horizontally by rarity level, with V fixed at 0.
		menu_object[(int)eOBJECT_ID.ICON_LEFT_BG].SetUV( cur_id.RareLevel, 0.0f );
		menu_object[(int)eOBJECT_ID.ICON_LEFT_FL].SetUV( cur_id.RareLevel, 0.0f );
		menu_object[(int)eOBJECT_ID.ICON_RIGHT  ].SetTexture( CUiManager.create_texture_pack( right_path, "ui_tex/tex_icon_chara" ) );
		menu_object[(int)eOBJECT_ID.ICON_RIGHT_BG].SetUV( sel_id.RareLevel, 0.0f );
		menu_object[(int)eOBJECT_ID.ICON_RIGHT_FL].SetUV( sel_id.RareLevel, 0.0f );
	}
	
//--------------------------------------------------------------------------------
	public override void release_after() 
	{
		// Frees what initialize and load set up: the registration, the loaded file, the prefab and
		// the dedicated camera.
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "option_usericon_change_kakunin" );
		menu_prefab.Delete();
		
		GL.DeleteCameraEx( ui_camera );
	}
	
	public override void start_in_before()
	{
		// Stops both button animations before the entry transition.
		menu_object[(int)eOBJECT_ID.BTN_OK    ].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_CANCEL].StopAnim( false );
	}
	
	public override void update()
	{
	}
}
