/*
 * Pairs the left window and the right window of the customisation result screen. initialize builds
 * both from the same vehicle part id, and puts the left window into display type 1. release
 * releases both, update does nothing, and set_level_up forwards the level-up value to the left
 * window only.
 */
using UnityEngine;

//===================================================================
/// <summary>
/// 改造結果の処理です
/// </summary>
//===================================================================
public class CUiGarageKurumaCustomResult {
	//=============================================
	//変数
	//=============================================
	private CUiGarageKurumaCustomL2 m_L2;	//左画面ウィンドウ
	private CUiGarageKurumaCustomResultR m_R;

	//=============================================
	//メソッド
	//=============================================
	//---------------------------------------------
	// 初期化
	//---------------------------------------------
	public void initialize(int parts_tank_id)
	{
		m_L2 = new CUiGarageKurumaCustomL2();
		m_L2.initialize();
		// The part has to be set on the left window before its display type is chosen.
		m_L2.init_set_parts(parts_tank_id);
		m_L2.init_visible_type( 1 );
		m_R = new CUiGarageKurumaCustomResultR();
		m_R.initialize(parts_tank_id);
	}

	//---------------------------------------------
	//終了
	//---------------------------------------------
	public void release()
	{
		m_L2.release();
		m_R.release();
	}
	
	//---------------------------------------------
	// 更新
	//---------------------------------------------
	public void update()
	{
	
	}

	//---------------------------------------------
	// レベルアップ演出用
	//---------------------------------------------
	public void set_level_up(int lvup)
	{
		// Only the left window receives the level-up value; the right window has no level-up
		// handling.
		m_L2.set_level_up(lvup);
	}
}
