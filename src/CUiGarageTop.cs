//==========================================================
/*!
	@file	CUiGarageTop.cs
	@date	2012/03/06
*/
//==========================================================
using UnityEngine;
using System.Xml;			//	XML用
using System;
using valnetor;


//==============================================================
/*!
 * @brief	機動メイン
 */
//==============================================================
public class CUiGarageTop{
	/// <summary>
	/// Each sub-UI is created in initialize and owned here, and release frees all of them.
	/// </summary>
	private CUiGarageTopMain m_main;			//	メイン
	private CUiGarageTopItemIcon m_item_icon;	//	アイテムアイコン
	private CUiGarageTopInfo m_info;			//	情報メニュー
	private CUiGarageTopMaterial m_material;	//	情報メニュー素材
	private CUiGarageTopMenu m_menu;			//	メニュー
	private CUiMessageWindow m_dialog;			//	ダイアログ
	/// <summary>
	/// While true, the info menu's extra buttons are shown and its touch is disabled; cases 0 and
	/// 591 switch it back.
	/// </summary>
	private bool m_tutorial;					//	

	/// <summary>
	/// Cleared at the start of every update_normal, so get_press_button reports a press for the
	/// frame it happened in only.
	/// </summary>
	private int m_button = 0;
	/// <summary>
	/// Holds a MODE value; the dialog state replaces normal input handling until the dialog ends.
	/// </summary>
	private int m_state = 0;

	//-------------------------------
	private enum MODE{ 
		NORMAL, 
		DIALOG
	};


	//-------------------------------
	//	初期化
	public void initialize(){
		//	メイン
		m_main = new CUiGarageTopMain();
		m_main.initialize();
		m_main.set_layer(LAYER.USER_2);

		//	アイテムアイコン
		m_item_icon = new CUiGarageTopItemIcon();
		m_item_icon.initialize(3);

		//	情報メニュー
		m_info = new CUiGarageTopInfo();
		m_info.initialize();
		m_info.set_layer(LAYER.USER_3);
		
		//	情報メニュー素材
		m_material = new CUiGarageTopMaterial();
		m_material.initialize();
		m_material.set_layer(LAYER.USER_2);
		
		//	メニュー
		m_menu = new CUiGarageTopMenu();
		m_menu.initialize();
		m_menu.set_layer(LAYER.USER_2);

		//	チュートリアル
		m_tutorial = false;

		m_state = 0;
	}

	//-------------------------------
	//	解放
	public void release(){
		m_main.release();
		m_item_icon.release();
		m_info.release();
		m_material.release();
		m_menu.release();
		// The dialog exists only while MODE.DIALOG is active, so it may already be null here.
		if(m_dialog != null){
			m_dialog.release();
			m_dialog = null;
		}
	}

	//-------------------------------
	//	アップデート
	public void update(){
		switch(m_state){
		case (int)MODE.NORMAL:
			update_normal();
			break;
		case (int)MODE.DIALOG:
			update_dialog();
			break;
		}
	}

	//-------------------------------
	//	チケット効果残り時間取得
	private static int[] ski_time_get(){
		// The order here fixes the meaning of the returned array: index 0 is experience, 1 is
		// attack and 2 is skill.
		_ITEM_KOUKA[] target = new _ITEM_KOUKA[]{ _ITEM_KOUKA.EXP_UP_TICKET, _ITEM_KOUKA.ATK_UP_TICKET, _ITEM_KOUKA.SKILL_UP_TICKET };	//	チケット効果
		// Entries start at 0, so a kind with no live ticket reports 0 seconds.
		int[] ret = new int[target.Length];	//	ターゲット分容量確保
		for(int i = 0; i < target.Length; i++){
			foreach(AGTicket ticket in UserWork.Tickets){
				GDCItemData item = new GDCItemData(ticket.item_id);
				// Expired tickets are skipped, and so are tickets whose item is not an SM_DOUGU or
				// whose effect kind differs from the target.
				if(ticket.expire < UserWork.GetGameTime()){	continue;	}	//	期限切れ
				if(item.IsSM_DOUGU() == false){				continue;	}	//	アイテムじゃなかったら次チケット
				if (DATA.ITEM_KOUKA[(int)item.GetSM_DOUGU().kouka].kouka != (int)target[i])
				{													continue;	}	//	効果不一致
				int range = (int)(ticket.expire - UserWork.GetGameTime()).TotalSeconds;	//	秒
				// Keeps the longest remaining time for each kind; for example, two experience
				// tickets with 600 and 1800 seconds left give ret[0] = 1800.
				if(range > ret[i])	{	ret[i] = range;	}						//	替わったら挿入
			}
		}
		return ret;
	}

	//-------------------------------
	//	アップデート通常
	public void update_normal(){
		//	予定チケットに効果を付加
		int[] time = ski_time_get();				//	試算
		// Polled every frame, so the effect icons turn off as soon as the last matching ticket
		// expires.
		m_item_icon.set_exp_up((time[0] > 0));		//	経験値
		m_item_icon.set_atk_up((time[1] > 0));		//	攻撃力
		m_item_icon.set_skill_up((time[2] > 0));	//	はっど

		//	チケット効果説明
		if(InputManager.IsTouch()){
			GameObject obj = InputManager.GetTouchObj();
			// A touch on this named object opens the effect dialog and returns at once, so no
			// button handling runs in that frame.
			if(obj != null && obj.name == "icon_hatsudokoka")
			{
				m_dialog = new CUiMessageWindow();
				m_dialog.initialize(2,1,LAYER.DIALOG);
				// Starts empty; update_dialog fills in the text on its first frame.
				m_dialog.set_text(string.Empty);
				m_state = (int)MODE.DIALOG;
				return;
			}
		}

		m_button = 0;
		switch(InputManager.GetTouchBtnId()){
		case 0:
			// While the menu tutorial runs, a touch on id 0 is ignored and cannot close the info
			// overlay.
			if(Menu.IsTutorial()){	break;	}
			if(InputManager.IsRelease(true)&&m_tutorial){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				FadeManager.EndGray();
				m_info.set_touch_disable(false);
				m_info.set_visible_button(false);
				m_tutorial = false;
			}
			break;

		// Id 35 is recognised but does nothing.
		case 35:
			break;

		case 611:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 611;
				Menu.m_tutorial_break = true;
			}
			break;
			
		//	商店
		case 36:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 36;
				Menu.m_tutorial_break = true;
			}
			break;
			
		//	工場
		case 37:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 37;
			}
			break;
			
		//	集会所
		case 38:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 38;
				Menu.m_tutorial_break = true;
			}
			break;
		
		//	戦闘モード設定
		case 39:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 39;
				Menu.m_tutorial_break = true;
			}
			break;
			
		//	TEST
		case 40:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 40;
			}
			break;
			
		//	情報メニューボタン
		case 591:
			if(InputManager.IsRelease(true)){
				// During the tutorial, the overlay can be opened with this button but not closed.
				if(Menu.IsTutorial() && m_tutorial){	break;	}
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				if(m_tutorial == false){
					// The gray fade is skipped during the tutorial, while touch and button state
					// still toggle.
					if(!Menu.IsTutorial())	{	FadeManager.PlayGray(1.0f,LAYER.USER_3,0.0f);	}
					m_info.set_touch_disable(true);
					m_info.set_visible_button(true);
					m_tutorial = true;
				}else if(m_tutorial==true){
					if(!Menu.IsTutorial()) 	{	FadeManager.EndGray();	}
					m_info.set_touch_disable(false);
					m_info.set_visible_button(false);
					m_tutorial = false;
				}
			}
			break;
			
		//	フィールド出撃
		case 9:
			if(InputManager.IsRelease(true)){
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.MENU_DEPARITURES);
				m_button = 9;
			}
			break;
			
		//	お着替え
		case 11:
			if(InputManager.IsRelease(true)){
				m_info.set_touch_disable(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 11;
			}
			break;

		// ブースター
		case 14:
			if(InputManager.IsRelease(true))
			{
				m_info.set_touch_disable(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 14;
			}
			break;

		//	キャラクター
		case 12:
			if(InputManager.IsRelease(true)){
				m_info.set_touch_disable(false);
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 12;
			}
			break;
			
		//	右パネル
		case 10:
			// Outside the tutorial, releasing the right panel also re-enables touch on the info
			// menu.
			if(InputManager.IsRelease(true)){
				if(Menu.IsTutorial() == false){
					m_info.set_touch_disable(false);	//	右ボタン開放中？
				}
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				m_button = 10;
			}
			break;
		}
	}

	//-------------------------------
	//	アップデートダイアログ
	public void update_dialog(){
		//	試算
		int[] time = ski_time_get();				//	試算
		string temp = string.Empty;
		// The text is rebuilt every frame so the countdown stays live; for example, 3725 seconds
		// shows as 01:02:05.
		if(time[0] > 0){	temp +=	"経験値アップ　　 " +System.TimeSpan.FromSeconds(time[0]).ToString()+System.Environment.NewLine;	}
		if(time[1] > 0){	temp +=	"攻撃力アップ　　 " +System.TimeSpan.FromSeconds(time[1]).ToString()+System.Environment.NewLine;	}
		if(time[2] > 0){	temp +=	"特技発動率アップ " +System.TimeSpan.FromSeconds(time[2]).ToString()+System.Environment.NewLine;	}
		// If no ticket kind has time left, the dialog shows a single "none" line instead of an
		// empty body.
		if(temp == string.Empty){	temp = "なし";	}
		m_dialog.set_text(temp);

		// Once the player closes the dialog, it is released and normal input handling resumes in
		// the next update.
		if(m_dialog.is_end()){
			m_dialog.release();
			m_dialog = null;
			m_state = (int)MODE.NORMAL;
		}


	}

	//-------------------------------
	//	ボタン押した情報を取得
	public int get_press_button(){
		return m_button;
	}

	//-------------------------------
	//	機体取得
	public CUiTank get_ui_tank(){
		return m_main.ui_tank;
	}

	//--------------------------------------------------------------
	//	メイン画面取得
	public CUiGarageTopMain get_ui_main(){
		return m_main;
	}

	//-------------------------------
	//	ボタンNEWアイコンreflesh
	public void refresh_new_icon(){
		m_menu.refresh_new_icon();
		m_info.refresh_new_icon();
	}
}




//===================================
//	編集画面用キャラモジウィンドウ		
//===================================
public class CUiGarageTopCharaIcon{
	/// <summary>
	/// Holds one window per slot, matched by index with m_tex_name.
	/// </summary>
	private CUiGarageTopCharaIconWindow[]	m_window;			//	アイコンウィンドウ
	private string[]						m_tex_name;			//	テクスチャ名
	private int								m_state;			//	状態
	/// <summary>
	/// pos_x and pos_z hold three positions, so this count must not exceed three.
	/// </summary>
	private int								m_team_num = 3; 	//　枠数
	private enum eMODE{ LOAD, NORMAL, RELEASE }
	private float[] pos_x = new float[]{260.0f,180.0f,340.0f};
	private float[] pos_z = new float[]{-170.0f,-170.0f,-170.0f};


	//---------------------------------------------
	//	初期化
	public void	initialize(int iNum = 3){
		m_team_num = iNum;

		m_window = new CUiGarageTopCharaIconWindow[m_team_num];
		for(int i = 0; i < m_team_num; i++){
			m_window[i] = new CUiGarageTopCharaIconWindow();
			m_window[i].initialize();
			m_window[i].set_layer(LAYER.USER_2);
			m_window[i].set_pos(pos_x[i],pos_z[i]);
		}
		m_tex_name = new string[m_team_num];
		for(int i = 0; i < m_team_num; i++){
			m_tex_name[i] = string.Empty;
		}
		// Starts in NORMAL, so no portrait is loaded until update_texture is called.
		m_state = ( int )eMODE.NORMAL;
	}

	//---------------------------------------------
	//	解放
	public void	release(){
		for(int i = 0; i < m_team_num; i++){
			m_window[i].release();
		}
		for(int i = 0; i < m_team_num; i++){
			CUiManager.release_file_tex(m_tex_name[i]);
		}
	}

	//---------------------------------------------
	//	更新
	public void	update(){
		// Does nothing until every window has built its prefab, so create_after never touches an
		// uncreated window.
		if(!is_file_load_end()){ return; }

		switch(m_state){
		case (int)eMODE.NORMAL:
			break;
		// Waits for the manager's file loads before applying the textures requested by
		// update_texture.
		case (int)eMODE.LOAD:
			if(CUiManager.is_file_load_end()){
				create_after();
				m_state = (int)eMODE.NORMAL;
			}
			break;
		}
	}

	private bool is_file_load_end(){
		for(int i = 0; i < m_team_num; i++){
			if(!m_window[i].is_create()){ return false; }
		}
		return true;
	}

	//--------------------------------------------------------------
	//	テクスチャ更新
	public void update_texture(){
		// A request made while an earlier load is still pending is dropped rather than queued.
		if(m_state == ( int )eMODE.LOAD){ return;	}

		//	編成前のデータを解放
		for(int i = 0; i < m_team_num; i++){
			if(m_tex_name[i] == string.Empty){	continue;	}
			CUiManager.release_file_tex(m_tex_name[i]);
			m_tex_name[i] = string.Empty;
		}

		//	名前取得
		for(int i = 0; i < m_team_num; i++){
			// Only positive member ids get a portrait; empty slots keep the empty string, and
			// create_after hides their window.
			if(0 < UserWork.CurrentTeam.member[i]){
				int icon = (new valnetor.GDChara(UserWork.CurrentTeam.member[i])).Picture;	//	アイコンNo取得
				// D3 pads the picture number to three digits; for example, picture 7 gives
				// icon_charabig007.
				m_tex_name[i] = "ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0,0:D3}",icon);
				CUiManager.load_file_tex(m_tex_name[i]);
			}
		}
		
		m_state = ( int )eMODE.LOAD;
	}

	//--------------------------------------------------------------
	//	アイテム作成アフター　ファイル読み込み完了後
	private void create_after(){
		for(int i = 0; i < m_team_num; i++){
			if(m_tex_name[i] != string.Empty){
				Texture2D tex = CUiManager.create_texture(m_tex_name[i]);
				m_window[i].set_texture(tex);
				m_window[i].set_visible(true);
			}else{
				m_window[i].set_visible(false);
			}
		}
	}

	//---------------------------------------------
	//	終了したか
	public bool	is_end(){
		// Returns true only in the RELEASE state.
		if(m_state == ( int )eMODE.RELEASE){	return true;	}
		return false;
	}
}
