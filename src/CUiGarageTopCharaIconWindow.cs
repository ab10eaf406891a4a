/*
 * Builds one small framed character icon for the garage screen from the general_window_icon
 * prefab. The UI manager drives load and create after initialize registers it, and release_after
 * frees the prefab. The frame and icon stay hidden until set_texture shows both with the given
 * portrait.
 */
using UnityEngine;
using valnetor;

//==============================================================
/*!
 * @brief	キャラアイコンウィンドウ
 */
//==============================================================
public class CUiGarageTopCharaIconWindow : CUiPrefab {
	//--------------------------------------------------------------
	//	配置オブジェクト
	//--------------------------------------------------------------
	private enum eOBJECT_ID{
		WINDOW				=	0,	//	窓
		ICON				,		//	キャラアイコン
		MAX
	}
	//--------------------------------------------------------------
	//　基本
	//-------------------------------------------------------------- 
	//	コンストラクタ
	public CUiGarageTopCharaIconWindow() : base(){}	
	public override void initialize(){
		CUiManager.add_prefab(this);
	}
	
	//	ロード
	public override void load(){
		//	プレハブ
		CUiManager.load_file("general_window_icon",null);
	}

	//	作成
	public override void create(){
		menu_prefab = CUiManager.create_object("general_window_icon");
		menu_object = new GameObject2[( int )eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("dialog_chara_icon"));
		menu_object[(int)eOBJECT_ID.ICON] = new GameObject2(menu_prefab.FindObject("partsL01"));
		// Both parts stay hidden until set_texture is called, so a slot with no portrait shows
		// nothing.
		menu_object[(int)eOBJECT_ID.WINDOW].SetVisible(false);
		menu_object[(int)eOBJECT_ID.ICON].SetVisible(false);
	}

	//	終了後
	public override void release_after(){
		CUiManager.remove_prefab(this);
		CUiManager.release_file("general_window_icon");
		menu_prefab.Delete();
	}

	//	テクスチャ
	public void set_texture(Texture2D tex){
		menu_object[(int)eOBJECT_ID.WINDOW].SetVisible(true);
		menu_object[(int)eOBJECT_ID.ICON].SetVisible(true);
		menu_object[(int)eOBJECT_ID.ICON].SetTexture(tex);
	}
};
