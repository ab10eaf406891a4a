/*
 * Shows up to four story choices as buttons and returns the text of the one the player releases
 * on. Create checks the count, stores the strings and starts loading the button prefab. Update
 * polls that load and builds the buttons through Create_csv. It then steps through a short reveal,
 * waits for a choice, plays the press and close animations, and from then on returns the chosen
 * string; until that point it returns null.
 */
using UnityEngine;

public class ScpMsgSel
{
	//--------------------------      
	// 定数..
	//--------------------------      
	private const int MAX_SEL = 4;									// 選択肢数		

	//--------------------------      
	// メンバ..
	//--------------------------      
	private Text[] m_text = null;									// テキスト
	private GameObjectUI[] m_txt_base = null;							// ボタン土台
	private GameObjectUI[] m_listBtns = null;							// ボタン01
	private string sel_result;                                      // 選択結果
	private int sel_index;											// 押した位置

	private int m_step = 0;												// 処理ステップ
	private int m_cnt = 0;												// 待ちカウント
	private bool m_wait_load = false;									// ロード待ち
	private int m_sel_num;
	private string[] m_strings;
	private int m_line_str;

	/// <summary>
	/// 選択肢を作成する。....作成数と文字列
	/// </summary>
	public void Create( int iBtn, string[] msgs, int line_str )
	{
		// Counts from 0 to MAX_SEL are accepted; any other count returns before a load is started.
		if ( iBtn < 0 || MAX_SEL < iBtn )
		{
			return;
		}

		GL.StartCoroutine( GL.m_server.LoadCacheObjNotIns( "ui/FIX/story_charatalk_list", null ) );
		m_wait_load = true;
		m_sel_num = iBtn;
		m_strings = msgs;
		m_line_str = line_str;
	}

	private void Create_csv( int iBtn, string[] msgs, int line_str )
	{
		if ( iBtn < 0 || MAX_SEL < iBtn )
		{
			return;
		}

		GameObject csvPrefab = GL.m_server.GetObj();

		m_text = new Text[iBtn];
		m_txt_base = new GameObjectUI[iBtn];
		m_listBtns = new GameObjectUI[iBtn];

		// Every button gets the width of the longest string.
		int wordMax = 0;
		for ( int i = 0; i < iBtn; ++i )
		{
			int len = msgs[i].Length;
			if ( len > wordMax )
			{
				wordMax = len;
			}
		}

		// Example: a 10-character longest string gives nagasa 2, centerValue (20 - 1) * 10.5 =
		// 199.5 and firstDist 222, so line_str -1 puts the list at X -232.4, 1 at 232.4 and any
		// other value at 0.
		float nagasa = wordMax * 0.2f;
		float centerValue = ( ( nagasa * 10 ) - 1 ) * 10.5f;

		float firstDist = 22.5f + centerValue;

		float inputX = 0;
		if ( line_str == -1 )
		{
			inputX = -454.4f + firstDist;
		}else if( line_str == 1 )
		{
			inputX = 454.4f - firstDist;
		}

		for ( int i = 0; i < iBtn; i++ )
		{
			float y = 0.0f;

			m_text[i] = Text.Create( msgs[i],
					     new Text.Style( 0f, 0f, 0f, Color.white, 80, 1.0f ) );

			// Two choices sit at -60 and 60, three at -120, -20 and 80; other counts are spaced 85
			// apart from -165, so four sit at -165, -80, 5 and 90.
			if ( iBtn == 2 )
			{
				y = -60f + 120f * i;
			}else if ( iBtn == 3 )
			{
				y = -120f + 100f * i;
			}else
			{
				y = -165 + 85f * i;
			}
			// The Text uses y + 260 and X + 568, while its base uses -y + 60, so both lines must
			// change together to keep the text on its button.
			m_text[i].SetPos( inputX + 568f, ( y + 320f ) - 60f, -100f, true );	//吹き出しの座標設定
			m_text[i].SetLayer( LAYER.USER_10 );
			m_text[i].SetVisible( false );

			m_txt_base[i] = new GameObjectUI( (GameObject)Object.Instantiate( (GameObject)csvPrefab ) );	// instatiateして取り出し
			m_txt_base[i].SetPos( inputX, -y + 60.0f );
			m_listBtns[i] = new GameObjectUI( m_txt_base[i].FindObject( "btn_talklist01" ) );
			m_listBtns[i].SetAnimClip( "001", false );
			m_listBtns[i].AddAnimClip( "002", false );
			ControlButton control_btn = m_listBtns[i].GetComponent< ControlButton >();
			if ( control_btn != null )
			{
				// The sub id read back in Update indexes m_text, which ties a press to its string.
				control_btn.m_sub_id = i;
			}
			m_txt_base[i].SetLayer( LAYER.USER_10 );
		}

		//長さが違う画像を置き換える処理
		for ( int j = 0; j < iBtn; j ++ ){
		    // Middle pieces are stretched by nagasa and the end caps moved to -firstDist and
		    // firstDist, matching the width computed above.
		    Transform[] ts = m_listBtns[j].m_obj.GetComponentsInChildren<Transform>();
		    
		    foreach (Transform t in ts) {
				GameObject child = t.gameObject;
	            if ( child.name == "T_btn_list01"){
					new GameObject2( child ).SetSclX( nagasa );
	            } else if ( child.name == "btn_list01m" || child.name == "btn_list01m_g") {
					new GameObject2( child ).SetSclX( nagasa );
				} else if ( child.name == "btn_list01l" || child.name == "btn_list01l_g" ){
					new GameObject2( child ).SetLocalPosX( -firstDist );
				} else if ( child.name == "btn_list01r" || child.name == "btn_list01r_g" ){
					new GameObject2( child ).SetLocalPosX( firstDist );
				}
			}
		}
	}

	/// <summary>
	/// Updateload......
	/// </summary>
	public bool UpdateLoad()
	{
		Update();

		// True while the prefab has not been built yet.
		return m_wait_load;
	}

	/// <summary>
	/// レイヤー
	/// </summary>
	public void SetLayer( LAYER layer )
	{
		// Uses the arrays built by Create_csv, so it only works after loading.
		for ( int i = 0, max = m_text.Length; i < max; i ++ ){
			m_text[i].SetLayer( layer );
		}
		for ( int i = 0, max = m_txt_base.Length; i < max; i ++ ){
			m_txt_base[i].SetLayer( layer );
		}
		for ( int i = 0, max = m_listBtns.Length; i < max; i ++ ){
			m_listBtns[i].SetLayer( layer );
		}
	}

	/// <summary>
	/// 更新する。
	/// </summary>
	public string Update()
	{
		if ( m_wait_load )
		{
			if ( (bool)GL.m_server.GetObj() )
			{
				Create_csv( m_sel_num, m_strings, m_line_str );
				m_wait_load = false;
			}
			return null;
		}
		// m_step is never reset, so each instance runs a single selection.
		switch( m_step )	// 最初の処理
		{
		case 0:
			//最後はNULLを返す
			m_cnt = 0;
			m_step = 1;
			break;
		case 1:
			// The texts become visible on the fourth frame of step 1.
			if ( ( ++m_cnt ) >= 4 ){							// 4フレームセットアウトした。
				for ( int i = 0, max = m_text.Length; i < max; i ++ ){
					m_text[i].SetVisible( true );				// 選択肢表示
				}
				m_step = 2;
			}
			break;

		case 2:
			if ( InputManager.IsRelease( true ) && InputManager.GetTouchBtnId( false ) == (int)BTN_ID.FLSELECT01 ){
				// The sub id set in Create_csv gives the index of the chosen choice.
				int index = InputManager.GetTouchBtnSubId( true );
				sel_result = m_text[ index ].m_str;
				sel_index = index;
				m_step = 10;
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );		
			}
			break;

		case 10:
			m_listBtns[sel_index].SetAnimClip( "003", false );
			m_listBtns[sel_index].AddAnimClip( "002", false );
			m_step = 11;
			m_cnt = 0;
			break;

		case 11:
			if ( ( ++m_cnt ) >= 3 )
			{
				m_step = 12;
			}
			break;
		case 12:
			// Clip 004 plays on every button and all texts are hidden.
			for ( int i = 0, max = m_listBtns.Length; i < max; i ++ ){
				m_listBtns[i].SetAnimClip( "004", false );
			}
			if ( m_text != null )
			{
				for ( int i = 0, max = m_text.Length; i < max; i ++ )
				{
					if ( m_text[i] != null )
					{
						m_text[i].SetVisible( false );
					}
				}
			}
			m_step = 13;
			m_cnt = 0;
			break;
		case 13:
			// After six more frames the result is returned, and again on every later call, because
			// m_step stays 13.
			if ( ( ++m_cnt ) >= 6 )
			{
				return sel_result;
			}
			break;
		}
		return null;
	}

	/// <summary>
	/// 削除する...
	/// </summary>
	public void Delete()
	{
		// Texts and base instances are deleted; the button wrappers found inside the bases are
		// only dropped.
		if ( m_text != null ){
			for ( int i = 0, max = m_text.Length; i < max; i ++ ){
				if ( m_text[i] != null )
				{
					m_text[i].Delete();
					m_text[i] = null;
				}
			}
			m_text = null;
		}

		if ( m_listBtns != null ){
			for ( int i = 0, max = m_listBtns.Length; i < max; i ++ ){
				m_listBtns[i] = null;
			}
			m_listBtns = null;
		}

		if ( m_txt_base != null ){
			for ( int i = 0, max = m_txt_base.Length; i < max; i ++ ){
				if ( m_txt_base[i] != null )
				{
					m_txt_base[i].Delete();
					m_txt_base[i] = null;
				}
			}
			m_txt_base = null;
		}
		InputManager.SetTouchLock();
	}
}
