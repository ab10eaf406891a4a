using UnityEngine;

/// <summary>
/// Joins the map detail panel and the area list, and swaps the garage background to match the
/// chosen map.
/// </summary>
public class CUiGarageSallySearchSelect
{
	CUiGarageSallyQuestSelectD	_objD;
	CUiGarageSallySearchSelectR	_objR;
	int                          _max_area;
	bool                         _lock;
	Texture2D                    _bg_bak;
	int                          m_last_map_bgn_id;
	int                          _last_area_id = -1;
	
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="detail">    A detail.</param>
	public void initialize(int detail)
	{
		_objD = new CUiGarageSallyQuestSelectD();
		_objD.initialize();
		
		_objR = new CUiGarageSallySearchSelectR();
		_objR.initialize(detail);
		
		_lock    = false;
		// The current garage background is kept so that release can put it back.
		_bg_bak  = CUiGarage.get_garage_bg().get_garage_bg().get_bg();
		_max_area = 0;
		m_last_map_bgn_id = -1;
	}
	
	/// <summary>
	/// 解放.
	/// </summary>
	public void release()
	{
		_objD.release();
		_objD = null;
		_objR.release();
		_objR = null;
		
		CUiGarage.get_garage_bg().get_garage_bg().set_bg(_bg_bak);
	}
	
	/// <summary>
	/// 更新.
	/// </summary>
	public void update()
	{
		if ( _lock || ! CUiManager.is_file_load_end() )
		{
			return;
		}
		
		// The detail panel and background are refreshed only when the selected area changes, not
		// on every frame.
		if ( 0 <= _objR.get_select_id() && _last_area_id != _objR.get_select_id() )
		{
			_last_area_id = _objR.get_select_id();
			
			var map_id = _objR.get_scroll().get_select_quest_id();
			_objD.set_map(map_id);

			_objR.set_tab_quest_id( map_id );
			GL.StartCoroutine(_BgSet(DATA.QUEST_DATA[map_id]));
		}
	}
	
	/// <summary>
	/// 押されたボタンの id を返す.
	/// </summary>
	/// <returns>The press button.</returns>
	public int get_press_button()
	{
		return _objR.get_scroll().get_press_button();
	}
	
	/// <summary>
	/// マップのクエスト id を返す.
	/// </summary>
	/// <returns>The quest identifier.</returns>
	public int get_quest_id()
	{
		return _objR.get_scroll().get_select_quest_id();
	}
	
	/// <summary>
	/// 選択クエスト id を取得する.
	/// </summary>
	/// <returns>The select quest identifier.</returns>
	/// <param name="select_id">Select identifier.</param>
	public int get_select_quest_id( int select_id )
	{
		var obj = _objR.get_scroll().get_list_object( select_id );
		// The quest id lives in the m_sub_id of the row's "btn_list_main" button, not in the row
		// index.
		return obj.FindObject("btn_list_main").GetComponent<ControlButton>().m_sub_id;
	}
	
	/// <summary>
	/// 表示・非表示の設定をする.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void set_visible(bool flag)
	{
		_objD.set_visible(flag);
		_objR.set_visible(flag);
		if ( flag ) _objD.set_map(_objR.get_scroll().get_select_quest_id());
	}
	
	/// <summary>
	/// 操作が可能かどうか設定する.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public void set_enable_touch(bool flag)
	{
		_objD.set_enable_touch(flag);
		_objR.set_enable_touch(flag);
	}
	
	/// <summary>
	/// 構築状態か.
	/// </summary>
	/// <returns><c>true</c>, if create was ised, <c>false</c> otherwise.</returns>
	public bool is_create()
	{
		if( !_objD.is_create() )
			return false;
		
		if( !_objR.is_create() )
			return false;
		
		return true;
	}
	
	//==============================================================
	// 情報設定
	//--------------------------------------------------------------
	
	public void set_area_num( int scroll_id, int area_num )
	{
		// _max_area starts at 0 and nothing shown raises it, so these setters return at once as
		// they stand.
		if( _max_area <= scroll_id )
			return;
		
		_objR.set_area_num( scroll_id, area_num );
	}
	
	public void set_quest_num( int scroll_id, int quest_num )
	{
		if( _max_area <= scroll_id )
			return;
		
		_objR.set_quest_num( scroll_id, quest_num );
	}
	
	public void set_quest_name( int scroll_id, string quest_name )
	{
		if( _max_area <= scroll_id )
			return;
		
		_objR.set_quest_name(scroll_id, quest_name );
	}
	
	/// <summary>
	/// 背景の再設定.
	/// </summary>
	/// <param name="quest">Quest.</param>
	System.Collections.IEnumerator _BgSet(QUEST_DATA quest)
	{
		// The background is loaded only when the background id differs from the last one, so
		// picking maps that share a background loads nothing.
		if ( m_last_map_bgn_id != quest.map_background_id )
		{
			m_last_map_bgn_id = quest.map_background_id;
			yield return GL.StartCoroutine(GL.m_server.LoadCacheTexWebp(UT.GetMapBgPath(m_last_map_bgn_id), null));
			CUiGarage.get_garage_bg().get_garage_bg().set_bg(GL.m_server.GetTex());
			_lock = false;
		}
	}
}
