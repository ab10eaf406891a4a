/*
 * Shows the map result window and data panel on one layer with their own UI camera, and ends once
 * the OK button is released.
 */
using UnityEngine;

//=========================
//　マップ結果画面クラス
//=========================
public class CUiMapResult {

	enum eBTN_ID {
		BTN_OK = 23,
	}
	
	int m_id;
	CUiMapResultWindow m_window;
	CUiMapResultData   m_data;


	Camera		m_camera;

	public CUiMapResult() {
	}

	//=========================
	//　初期化
	//=========================
	public void initialize( LAYER layer, int guest_data = 0 ) {
		m_window = new CUiMapResultWindow();
		m_window.initialize( guest_data );
		m_window.set_layer( layer );
		
		m_data = new CUiMapResultData();
		m_data.initialize( 1 );
		m_data.set_layer( layer );
		
		m_camera = GL.AddCameraUiEx( " for MapResult",  layer );
	}
	
	//=========================
	//　メインループ
	//=========================
	public void update() {
		// Once OK is released m_id stays 1, so is_end returns true from then on.
		if ( InputManager.GetTouchBtnId( false ) == (int)eBTN_ID.BTN_OK ) {
			if ( InputManager.IsRelease( true ) ) {
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_id = 1;
			}
		}
	}

	//=========================
	//　リリース
	//=========================
	public void release()
	{
		m_window.release();
		m_data.release();
		// Deletes the camera added in initialize.
		GL.DeleteCameraEx( m_camera );
	}

	public bool is_end() {
		if ( m_id == 1 )
			return true;

		return false;
	}
}
