/*
 * Groups the three panels of the quest start screen, W, L and R, on one UI layer and gives them a
 * touch camera. initialize creates the panels and the camera and disables touch for that camera;
 * release undoes both. set_quest_id passes the id to each panel that exists, and set_visible
 * toggles all three together.
 */
using UnityEngine;

public class CUiGarageSallyQuestStart
{
    //---------------------------------------------
	// 消さない
    //---------------------------------------------
	CUiGarageSallyQuestStartW m_CUiQuestStartW;
	CUiGarageSallyQuestStartL m_CUiQuestStartL;
	CUiGarageSallyQuestStartR m_CUiQuestStartR;

    //---------------------------------------------
	// 列挙型
    //---------------------------------------------
    private enum eMODE
	{
		NORMAL,		// 標準
		RELEASE,	// 戻り後待機
    }

	


	//---------------------------------------------
	// メンバ変数
    //---------------------------------------------
	Camera		m_TouchCamera;		// 座標用
	int			m_QuestID;	// クエストID
	int			m_Result;	// 勝利フラグ

	//---------------------------------------------
	// メソッド
	//---------------------------------------------
	public void initialize()
	{
		// --- 現在地表示 ---
		m_CUiQuestStartW = new CUiGarageSallyQuestStartW();
		m_CUiQuestStartW.initialize();
		m_CUiQuestStartW.set_layer(LAYER.USER_2);

		// --- 現在地表示 ---
		m_CUiQuestStartL = new CUiGarageSallyQuestStartL();
		m_CUiQuestStartL.initialize();
		m_CUiQuestStartL.set_layer(LAYER.USER_2);
		
		// --- 現在地表示 ---
		m_CUiQuestStartR = new CUiGarageSallyQuestStartR();
		m_CUiQuestStartR.initialize();
		m_CUiQuestStartR.set_layer(LAYER.USER_2);
		
		// The camera is registered for LAYER.USER_2, the layer all three panels were put on, and
		// touch is disabled for it until release.
		m_TouchCamera = GL.AddCameraUiEx(" for QuestStart" ,LAYER.USER_2);
		InputManager.SetTouchDisableEx( m_TouchCamera, true );
		m_Result = 0;
	}

	public void release()
	{
		m_CUiQuestStartW.release();
		m_CUiQuestStartW = null;
		
		m_CUiQuestStartL.release();
		m_CUiQuestStartL = null;
		
		m_CUiQuestStartR.release();
		m_CUiQuestStartR = null;
		
		InputManager.SetTouchDisableEx( m_TouchCamera, false );
		GL.DeleteCameraEx( m_TouchCamera );
	}

	public void update()
	{

	}
	
	public bool is_end()
	{
		// Ends only when m_Result equals 1; initialize sets it to 0.
		if( m_Result == 1 ) return true;
		return false;
	}
	
	/**
	 * クエストIDを設定
	 */
	public void set_quest_id(int id)
	{
		m_QuestID = id;

		// The null checks allow this call before initialize, in which case the id is only stored
		// here.
		if( m_CUiQuestStartL != null )
		{
			m_CUiQuestStartL.set_quest_id( m_QuestID );
		}
		
		if( m_CUiQuestStartR != null )
		{
			m_CUiQuestStartR.set_quest_id( m_QuestID );
		}
		
		if( m_CUiQuestStartW != null )
		{
			m_CUiQuestStartW.set_quest_id( m_QuestID );
		}
	}

	internal void set_visible(bool flg)
	{
		// This method does no null checks, so it must be called between initialize and release.
		m_CUiQuestStartL.set_visible( flg );
		m_CUiQuestStartR.set_visible( flg );
		m_CUiQuestStartW.set_visible( flg );
	}
}
