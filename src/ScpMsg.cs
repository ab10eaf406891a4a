/*
 * Shows story dialogue in a talk window and reveals it one character per frame, with each
 * character fading in on its own. The first Set only stores the text and starts loading the window
 * prefab. Update polls that load, Create builds the window, fast-forward button, arrow and Text,
 * and then passes the stored text back to Set. During the reveal, Convert expands {…} tags in
 * place at the current index. A touch or the fast button shows the whole message at once, and a
 * later touch closes a finished message. A trailing ■ keeps the message open so the next Set
 * appends to it.
 */
using UnityEngine;

/// <summary>
/// ストーリー用テキストクラス
/// </summary>
public class ScpMsg
{
	//--------------------------      
	// 定数..
	//--------------------------      
	private const int MAX_LINE_CHAR                 = 100;                              //１ラインの最大文字列数
	private const int LINE_STR                      = 65;                               //１ラインの文字列

	private enum OBJECT {
		WINDOW,
		BTN_FAST,
		ARROW,
		MAX
	}

	//--------------------------      
	// メンバ..
	//--------------------------      
	private GameObjectUI m_objCsv;                      //strCSV
	private GameObjectUI[] m_objs = null;               //0:Window, 1:fastbtn, 2:arrow
	private Scp m_scp = null;
	private Text m_text = null;                         //テキスト
	/// <summary>
	/// null means no message is open: Set then starts a new one; otherwise Set appends.
	/// </summary>
	private string m_msg = null;                        //処理中の文字
	private int m_strNum;                               // テキストの文字数
	/// <summary>
	/// Count of characters revealed so far; Convert rewrites the text at this position.
	/// </summary>
	private int m_index;                                // ポインター
	/// <summary>
	/// True when the current text ended with ■: the message stays open for appending and no arrow
	/// is shown.
	/// </summary>
	private bool m_res_art_msg = false;
	/// <summary>
	/// Saved Z of the window root, and m_dipAlphaText that of the Text, restored by
	/// SetVisible(true).
	/// </summary>
	private float m_dipAlpha = 0;
	private float m_dipAlphaText = 0;
	/// <summary>
	/// Set while a touch is held, so the OK sound plays once per press.
	/// </summary>
	private bool m_touch_lock = false;
	/// <summary>
	/// True from LoadCSV until Create has run; UpdateLoad returns it.
	/// </summary>
	private bool m_loadComp = false;
	/// <summary>
	/// Text passed to the first Set, kept until Create hands it back.
	/// </summary>
	private string m_strCSVName = null;
	private bool m_end_read = false;                    // ロード完了
	/// <summary>
	/// Per-character fade alpha, indexed by display position. Starts with MAX_LINE_CHAR entries and
	/// grows when a longer message is shown.
	/// </summary>
	private float[] m_dip_chara = new float[MAX_LINE_CHAR];	// 文字ごとの透明度

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ScpMsg( Scp scp )
	{
		m_scp = scp;
	}

	/// <summary>
	/// ローディング
	/// </summary>
	void LoadCSV( string csv )
	{
		// Only requests the prefab; Update builds the window once GL.m_server.GetObj returns an
		// object.
		GL.StartCoroutine( GL.m_server.LoadCacheObjNotIns( "ui/FIX/story_charatalk", null ) );	//unloadせずロードキャッシング
		m_loadComp = true;
		m_strCSVName = csv;
		m_end_read = false;
	}

	// ローディング後生成
	private void Create( string str )
	{
		GameObject csvPrefab = GL.m_server.GetObj();
		m_objCsv = new GameObjectUI( (GameObject)Object.Instantiate( (GameObject)csvPrefab ) );
		m_objs = new GameObjectUI[(int)OBJECT.MAX];

		// The three parts are looked up inside the new instance by name and start hidden; Set
		// shows the window and the button.
		GameObjectUI obj = new GameObjectUI( m_objCsv.FindObject( "ui_window_talk" ) );			//ｳｨﾝﾄﾞｳ
		obj.SetVisible(false, false);
		obj.SetLayer( LAYER.USER_10 );
		m_objs[0] = obj; 

		obj = new GameObjectUI( m_objCsv.FindObject( "btn_hayaokuri" ) );						//ボタン
		obj.SetVisible(false, false);
		obj.SetLayer( LAYER.USER_10 );
		m_objs[1] = obj;

		obj = new GameObjectUI( m_objCsv.FindObject( "btn_talk_down" ) );						//矢印
		obj.SetVisible(false, false);
		obj.SetLayer( LAYER.USER_10 );
		m_objs[2] = obj;

		m_text = Text.Create( null, new Text.Style( 295f, 468f, -100f, Color.white, LINE_STR, LINE_STR * 0.01f) ); 
		m_text.SetLayer( LAYER.USER_10 );

		// Both Z values are saved before anything is hidden, so SetVisible(true) has the shown
		// position to return to.
		m_dipAlpha = m_objCsv.GetPosZ();						// 表示位置Z保存
		m_dipAlphaText = m_text.GetPosZ();						// 表示位置Z保存
		m_touch_lock = false;

		// Set now finds m_objCsv and starts the stored message.
		Set( str );
	}

	/// <summary>
	/// Updateload......
	/// </summary>
	public bool UpdateLoad()
	{
		Update();

		return m_loadComp;
	}

	public bool IsLoadEnd()
	{
		return m_end_read;
	}

	/// <summary>
	/// テキストをセットする...
	/// </summary>
	public void Set( string str )
	{
		// テキスト設定...
		if ( m_objCsv == null )
		{
			// Before Create runs, the text is only stored; another Set before then replaces it and
			// requests the prefab again.
			LoadCSV( str );
			return;
		}

		if ( m_msg == null )
		{
			// Fade values are cleared only for a new message; when appending, the characters
			// already shown stay visible.
			for ( int i = 0; i < m_dip_chara.Length; i++ )
			{
				m_dip_chara[i] = 0;
			}

			m_msg = str;
			m_strNum = str.Length;
			m_index = 0;

			GameObjectUI obj = m_objs[(int)OBJECT.WINDOW];		// ウィンドウ
			if ( !obj.GetVisible() )
			{
				// Show animations start only on parts that are hidden, so a window that is already
				// open is not replayed.
				obj.SetAnimClip( "002", false );
				obj.SetVisible( true, false );
			}
			obj = m_objs[(int)OBJECT.BTN_FAST];					// Ffボタン
			if ( !obj.GetVisible() )
			{
				obj.SetAnimClip( "002", false );
				obj.SetVisible( true, false );
			}

			// 矢印OFF
			obj = m_objs[(int)OBJECT.ARROW];					// スクロールマーク
			obj.SetVisible( false, false );

			m_text.SetText( string.Empty );						// テキストセット
		}else{
			// Appending keeps m_index, so the reveal continues after the earlier text.
			m_msg += str;
			m_strNum += str.Length;
		}

		// Checks the last character; with an empty new message the index is -1 and the string
		// indexer throws.
		if ( m_msg[m_strNum - 1] == '■' )					// 改行ならＯＫ
		{
			m_msg = m_msg.Remove( m_strNum - 1, 1 );
			m_strNum = m_msg.Length;
			m_res_art_msg = true;
		}else
		{
			m_res_art_msg = false;
		}

		// Grows the fade array to the text length before Update indexes it.
		ReserveDipChara();
		SetVisible( true );
	}

	/// <summary>
	/// Showing plays clip 001 and then 002; hiding only plays 003 and leaves the arrow visible.
	/// </summary>
	private void ArrowScroll( bool on )
	{
		GameObjectUI obj = m_objs[(int)OBJECT.ARROW];
		if ( on )
		{
			obj.SetAnimClip( "001", false );
			obj.AddAnimClip( "002", false );
			obj.SetVisible( true, false );
		}else{
			obj.SetAnimClip( "003", false );
		}
	}

	private void ReserveDipChara()
	{
		// Array.Resize keeps the existing values, so characters that have already faded in stay
		// visible.
		if ( m_dip_chara.Length < m_strNum )
		{
			System.Array.Resize( ref m_dip_chara, m_strNum );
		}
	}

	/// <summary>
	/// Frames Update waits before it reads input or reveals more; set by a W tag and cleared by
	/// every Convert call.
	/// </summary>
	private int m_wait_frame = 0;
	/// <summary>
	/// 変換文字処理...
	/// </summary>
	private void Convert( int i )
	{
		// Cleared first, so a delay only remains if this call converts a wait tag.
		m_wait_frame = 0;
		// Tags are removed and replaced at m_index rather than at i, so callers pass m_index. A
		// tag with no closing } is left in the text unchanged.
		if ( m_msg[i] != '{' ){														// 置き換え文字は{から始まる
			return;
		}
		int mode = 0;
		string numStr = string.Empty;
		while ( ++i < m_strNum )
		{
			switch( mode )
			{
				// The first recognised letter after { picks the tag, and characters before it are
				// skipped. Tags that carry a value read it after /, collecting characters up to }.
				case 0:															//各仕分け
					if( m_msg[i] == 'W' ){
						mode = 10;
					}else if( m_msg[i] == 'U' ){								//置き換え文字これからはUNAMEを使ってください
						mode = 20;
					}else if( m_msg[i] == 'I' ){
						mode = 30;
					}else if( m_msg[i] == 'M' ){							// M
						mode = 50;
					}else if( m_msg[i] == 'V' ){							// v
						mode = 60;
					}else if( m_msg[i] == 'T' ){							// t
						mode = 70;
					}else if( m_msg[i] == 'R' ){							// R
						mode = 80;
					}
					break;
					
				case 10:														//ウエイト
					if( m_msg[i] == '/' ){
						mode = 11;
					}
					break;
					
				case 11:														//ウエイト
					if( m_msg[i] == '}' ){
						// Example: in Hi{W/30}there with m_index 2, } is at 7, so 6 characters are
						// removed, leaving Hithere, and the reveal pauses for the next 30 Update
						// calls.
						int count = i - m_index + 1;
						m_msg = m_msg.Remove( m_index, count );
						m_strNum = m_msg.Length;

						// A value that is not an integer makes int.Parse throw.
						m_wait_frame = int.Parse( numStr );							//ウエイトはテキスト取得後フレーム数で記述
						return;
					}
					numStr += m_msg[i];
					break;

				case 20:															// {UNAME}
					if( m_msg[i] == '}' ){
						int count = i - m_index + 1;
						m_msg = m_msg.Remove( m_index, count );
						// Any characters between U and } are ignored; the whole tag is replaced by
						// UserWork.UserName.
						m_msg = m_msg.Insert( m_index, UserWork.UserName );
						m_strNum = m_msg.Length;
						return;
					}
					break;

				case 30:														//アイテム名置き換え
					if( m_msg[i] == '/' ){
						mode = 31;
					}
					break;
					
				case 31:														//アイテム名置き換え
					if( m_msg[i] == '}' ){
						int count = i - m_index + 1;
						m_msg = m_msg.Remove( m_index, count );
						// The value is read as an item id for GDCItemData, whose name replaces the
						// tag.
						m_msg = m_msg.Insert( m_index, new GDCItemData( int.Parse(numStr) ).Name() );
						m_strNum = m_msg.Length;
						return;
					}
					numStr += m_msg[i];
					break;

				case 50:														//心アイコンが挿入されました
					if( m_msg[i] == '/' ){
						mode = 51;
					}
					break;
					
				case 51:														//心アイコンが挿入されました
					if( m_msg[i] == '}' ){
						int count = i - m_index + 1;
						m_msg = m_msg.Remove( m_index, count );
						// The tag becomes ♥ whatever value it carries.
						m_msg = m_msg.Insert( m_index, "♥" );
						m_strNum = m_msg.Length;
						return;
					}
					numStr += m_msg[i];
					break;

				case 60:														//Score置き換え
					if( m_msg[i] == '/' ){
						mode = 61;
					}
					break;
					
				case 61:														//Score置き換え
					if( m_msg[i] == '}' ){
						int count = i - m_index + 1;
						int pape_num = -1;
						int score_num = -1;
						m_msg = m_msg.Remove( m_index, count );
						// Keys a to e read m_scp.m_val[0..4], VAL_A to VAL_E read
						// GL.m_map.m_scp_val[0..4], and GOLD and OLD_IRON read user values; any
						// other key removes the tag and inserts nothing.
						if( numStr == "a" )										//a
						{
							pape_num = 0;
						}else if( numStr == "b" )								//b
						{
							pape_num = 1;
						}else if( numStr == "c" )								//c
						{
							pape_num = 2;
						}else if( numStr == "d" )								//d
						{
							pape_num = 3;
						}else if( numStr == "e" )								//e
						{
							pape_num = 4;
						}else if( numStr == "VAL_A" )							//SCPVAL_A
						{
							score_num = 0;
						}else if( numStr == "VAL_B" )							//SCPVAL_B
						{
							score_num = 1;
						}else if( numStr == "VAL_C" )							//SCPVAL_C
						{
							score_num = 2;
						}else if( numStr == "VAL_D" )							//SCPVAL_D
						{
							score_num = 3;
						}else if( numStr == "VAL_E" )							//SCPVAL_E
						{
							score_num = 4;
						}else if( numStr == "GOLD" )							//ゴールド
						{
							m_msg = m_msg.Insert( m_index, UserWork.Gold.ToString() );
						}else if( numStr == "OLD_IRON" )						//鉄
						{
							m_msg = m_msg.Insert( m_index, UserWork.GetItemNum(10).ToString() );
						}
						if( pape_num >= 0 )
						{
							m_msg = m_msg.Insert( m_index, m_scp.m_val[pape_num].ToString() );
						}
						if( score_num >= 0 )
						{
							m_msg = m_msg.Insert( m_index, GL.m_map.m_scp_val[score_num].ToString() );
						}
						m_strNum = m_msg.Length;
						return;
					}
					numStr += m_msg[i];
					break;

				case 70:														// 所持している最大クラスの乗り物を表示
					if( m_msg[i] == '}' ){
						int count = i - m_index + 1;
						m_msg = m_msg.Remove( m_index, count );

						// This word is kept unless a team slot's chassis is of tank or car type;
						// slots holding -1 are skipped, and the first slot of either type decides
						// the word.
						string type_name = "バイク";
						bool decide = false;
						for( int j = 0, jmax = UserWork.CurrentTeam.tank.Length; j < jmax; j ++ ){

							int tank_id = UserWork.CurrentTeam.tank[j];
							if( tank_id == -1 )
							{
								continue;
							}
							valnetor.GDTank tank = new valnetor.GDTank( tank_id );
							ST_SYASI_TYPE type = new GDCItemData( (int)( tank.soubi_parts[0].no )).GetST_SYASI().Type();
							switch( type )
							{
							case ST_SYASI_TYPE.ST_TANK_TYPE:
								type_name = "戦車";
								decide = true;
								break;
							case ST_SYASI_TYPE.ST_CAR_TYPE:
								type_name = "クルマ";
								decide = true;
								break;
							}
							if( decide )
							{
								break;
							}
						}
						m_msg = m_msg.Insert( m_index, type_name );
						m_strNum = m_msg.Length;
						return;
					}
					break;

				case 80:														// 帰港地
					if( m_msg[i] == '}' ){
						int count = i - m_index + 1;
						m_msg = m_msg.Remove( m_index, count );
						// Replaced by the name of the tank in the current team's first slot.
						m_msg = m_msg.Insert( m_index, new valnetor.GDTank( (int)UserWork.CurrentTeam.tank[ 0 ] ).Name );
						m_strNum = m_msg.Length;
						return;
					}
					break;
			}
		}
	}

	/// <summary>
	/// 表示(FALSE:CSV非表示)
	/// </summary>
	public void SetVisible( bool sio )
	{
		// Hides by moving both objects to Z -10000 rather than switching them off, and shows them
		// by restoring the Z values saved in Create, so both objects must already exist.
		if ( sio ){
			m_objCsv.SetPosZ( m_dipAlpha );
			m_text.SetPosZ( m_dipAlphaText );
		}else{
			m_objCsv.SetPosZ( -10000.0f );
			m_text.SetPosZ( -10000.0f );
		}
	}

	/// <summary>
	/// 表示中か...
	/// </summary>
	public bool GetVisible()
	{
		return m_objCsv.GetVisible();
	}

	/// <summary>
	/// 更新する...
	/// </summary>
	public bool Update()
	{
		// Returns false when a touch lands on a fully shown message, when a touch completes a
		// ■-ended message, or in the frame a ■-ended message finishes on its own; otherwise it
		// returns true.
		bool ret = true;
		if ( m_loadComp )
		{
			if ( (bool)GL.m_server.GetObj() )
			{
				Create( m_strCSVName );
				m_loadComp = false;
				m_end_read = true;
			}
			return true;
		}

		// During a wait, input and the reveal are skipped, but the characters already shown keep
		// fading in below.
		if ( m_wait_frame != 0 )													//ウエイトがあれば実行
		{
			m_wait_frame --;
		}else
		{
			// The first touch reveals the rest at once; a touch after the text is complete closes
			// a normal message.
			if ( InputManager.IsTouch() || InputManager.GetTouchBtnId(false) == (int)BTN_ID.FASTBTN01 )
			{
				if ( !m_touch_lock ){
					m_touch_lock = true;
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				}

				if ( m_index < m_strNum ){
					// Converts each position as it is reached so that tags are expanded before
					// they are shown; the length is checked again on every pass because Convert
					// changes it.
					while( m_index < m_strNum )							//ｽｷｯﾌﾟ状態の場合でも表示文字が止まる場合がある為下記修正
					{
						if ( m_index == 0 )	            				//最初だけは貯める
						{
							Convert( m_index );
						}

						m_index ++;

						if ( m_index < m_strNum )                       //貯めた後
						{
							Convert( m_index );
						}
					}
					ReserveDipChara();
					for ( int i = 0; i < m_index; i++ )					// 一気に全部表示
					{
						m_dip_chara[i] = 1f;
						m_text.SetAlpha( m_dip_chara[i], i );
					}
					m_text.SetText( m_msg );
					// A normal message shows the arrow and returns true; a ■-ended one falls
					// through and returns false.
					if ( !m_res_art_msg ){
						ArrowScroll( true );
						return true;
					}
				}else{
					for ( int i = 0; i < m_index; i++ ){				// 一気に全部表示
						m_dip_chara[i] = 1f;
						m_text.SetAlpha( m_dip_chara[i], i );
					}
					if ( !m_res_art_msg )   							//改行のならメッセージを残す
					{															
						// Only now will the next Set start a new message.
						m_msg = null;										// ここでは改行のみＯＫ
					}
				}
				return false;
			}else{
				m_touch_lock = false;
			}
	
			if ( m_msg != null && m_index < m_strNum )
			{
				// Index 0 is converted before the first step, because after that Convert only runs
				// on the position just reached.
				if ( m_index == 0 )
				{
					Convert( m_index );
				}
	
				m_index ++;
				if ( m_index < m_strNum )
				{
					Convert( m_index );
				}
	
				ReserveDipChara();
				if ( m_index >= m_strNum )							//最後の文字まで表示した(スキップした場合も同じ)
				{
					if ( m_res_art_msg )
					{
						for ( int i = 0; i < m_index; i++ ){				// 一気に全部表示
							m_dip_chara[i] = 1f;
							m_text.SetAlpha( m_dip_chara[i], i );
						}
						ret = false;
					}else{
						ArrowScroll( true );
					}
				}
				// Only the revealed prefix is given to the Text; the per-character alphas below
				// fade it in.
				m_text.SetText( m_msg.Substring( 0, m_index ) );
			}		
		}
		//明滅処理

		for ( int i = 0; i < m_index; i++ )
		{
			if ( m_dip_chara[i] < 1.0f )
			{
				// Each revealed character gains UT.f(0.15f) alpha per frame, clamped at 1.
				m_dip_chara[i] += UT.f( 0.15f );
				if ( m_dip_chara[i] > 1.0f )
				{
					m_dip_chara[i] = 1.0f;
				}
				m_text.SetAlpha( m_dip_chara[i], i );
			}
		}
		return ret;
	}

	public void SetLayer(LAYER layer)
	{
		if(m_text != null)
		{
			m_text.SetLayer( layer );
		}
		if( m_objCsv != null )
		{
			m_objCsv.SetLayer( layer );
		}
	}

	/// <summary>
	/// 削除する...
	/// </summary>
	public void Delete()
	{                                                                  
		// Only the Text and the window root are deleted; the three part wrappers are just dropped.
		if ( m_text != null ){
			m_text.Delete();
			m_text = null;
		}

		if ( m_objs != null ){
			for ( int i = 0, max = m_objs.Length; i < max; i++ ){
				m_objs[i] = null;
			}
			m_objs = null;
		}

		if ( m_objCsv != null ){
			m_objCsv.Delete();
			m_objCsv = null;
		}

		InputManager.SetTouchLock();
	}
}
