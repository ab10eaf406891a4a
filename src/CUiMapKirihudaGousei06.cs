/*
 * Runs a combine screen like CUiMapKirihudaGousei05 but with an optional extra card passed to
 * initialize, which slots at index 5 and above show, and a discard button in place of cancel.
 * Touching a card checks it and makes it the single selected card whose picture, level and text
 * the window shows; touching a window card records m_change_index. Combining applies the result
 * locally through Map.SynMapCard with the extra card's id and plays a movie; discarding calls
 * Map.Syn6DelMapCard when slot 5 exists. Both end in RELEASE, which is_end reports before the
 * owner calls release().
 */
using UnityEngine;

public class CUiMapKirihudaGousei06
{
	enum eMODE {
		NORMAL,
		MOVIE,
		WAIT_API,
		RELEASE,
	}
	/// <summary>
	/// Only NORMAL, MOVIE and RELEASE are set here; update steps NORMAL and MOVIE.
	/// </summary>
	int m_mode;

	//-----------------------------------------------
	// ボタンID
	//-----------------------------------------------
	enum eBTN_ID {
		/// <summary>
		/// Touch ids returned by InputManager.GetTouchBtnId that id_normal reacts to.
		/// </summary>
		BTN_GOUSEI  = 137,
		BTN_HAKI    = 138,
		CARD        = 139,
		WINDOW_CARD = 144,
	}
	
	//-----------------------------------------------
	// キリフダの枚数
	//-----------------------------------------------
	int m_card_num;

	//-----------------------------------------------
	// ウィンドウ
	//-----------------------------------------------
	CUiMapKirihudaGouseiWindow06 m_window;
	
	//-----------------------------------------------
	// キリフダ
	//-----------------------------------------------
	CUiBattleKirihudaCard[]		m_card;

	//-----------------------------------------------
	// 組み合わせるイメージたち
	//-----------------------------------------------
	CUiKirihudaCustomMovie		m_movie;

	//-----------------------------------------------
	// 初期のカードのID
	//-----------------------------------------------
	int m_item_id;
	/// <summary>
	/// Level of the extra card; used for any checked index of 5 or above when building the movie's
	/// level list.
	/// </summary>
	int m_item_level;
	
	//-----------------------------------------------
	// 入れ替えのカードのID
	//-----------------------------------------------
	int m_change_index;

	//-----------------------------------------------
	// オーバーレイ
	//-----------------------------------------------
	bool	m_gray;
	
	//-----------------------------------------------
	// カードのテーブル
	//-----------------------------------------------
	float[,] table = {
		{   0, 0,    0,   0,   0,   0 },	// 0枚(使わない)
		{   0, 0,    0,   0,   0,   0 },	// 1枚(使わない)
		{-200, 200,  0,   0,   0,   0 },	// 2枚
		{-280, 0,    280, 0,   0,   0 },	// 3枚
		{-360, -120, 120, 360, 0,   0 },	// 4枚
		{-380, -190, 0,   190, 380, 0 },	// 5枚
		{-440, -264, -88, 88,  264, 440 },	// 6枚
	};
	
	public CUiMapKirihudaGousei06()
	{
	}

	public void initialize( LAYER layer, int item_id, int item_level ) 
	{
		//-----------------------------------------------
		// 最大値はカードを増やしているので枚数に1を加算
		//-----------------------------------------------
		m_card_num = UserWork.GetKirifudaNum();

		//-----------------------------------------------
		// 加算カード追加
		m_item_id		= item_id;
		m_item_level	= item_level;
		// -1 until a window card is touched; it is passed as is to Map.Syn6DelMapCard.
		m_change_index  = -1;
		// A negative item id means no extra card; otherwise one more slot is added, e.g. five
		// owned cards plus an extra give six slots at -440 to 440.
		if ( 0 <= m_item_id ) {
			m_card_num ++;
		}

		//-----------------------------------------------
		// ウィンドウ初期化
		//-----------------------------------------------
		m_window = new CUiMapKirihudaGouseiWindow06();
		m_window.initialize();
		m_window.set_layer( layer );

		//-----------------------------------------------
		// キリフダの初期化
		//-----------------------------------------------
		m_card = new CUiBattleKirihudaCard[m_card_num];
		for ( int i = 0; i < m_card_num; ++i )
		{
			// Row by slot count, column by slot; the table covers counts up to six.
			float	pos = table[m_card_num, i];
			
			int		id  = 0;
			int		lv  = 0;
			// Indices 0 to 4 come from UserWork.GetKirifuda2 and 5 and above from the extra card.
			if ( i < 5 ) {
				id = UserWork.GetKirifuda2( i ).itemId;
				lv = UserWork.GetKirifuda2( i ).lv;
			}
			if ( 5 <= i ) {
				id = m_item_id;
				lv = m_item_level;
			}

			m_card[i] = new CUiBattleKirihudaCard();
			m_card[i].initialize( i, id, lv, true );
			m_card[i].set_pos( pos, 0f );
			m_card[i].set_layer( layer );
		}

		//-----------------------------------------------
		// グレーオーバーレイ開始
		//-----------------------------------------------
		if ( !FadeManager.IsGray() )
		{
			// Same overlay ownership as CUiMapKirihudaGousei05: m_gray is set only when this call
			// starts it.
			FadeManager.PlayGray( 1.0f, layer, 0.0f );
			m_gray = true;
		}

		m_mode = (int)eMODE.NORMAL;
	}

	public void release()
	{
		//-----------------------------------------------
		// グレーオーバーレイを終了
		//-----------------------------------------------
		if ( m_gray ) {
			FadeManager.EndGray();
		}

		//-----------------------------------------------
		// ウィンドウ解放
		//-----------------------------------------------
		m_window.release();

		//-----------------------------------------------
		// キリフダ解放
		//-----------------------------------------------
		for ( int i = 0; i < m_card_num; ++i )
		{
			m_card[i].release();
		}
	}
	
	public void update()
	{
		switch (m_mode)
		{
		case (int)eMODE.NORMAL: id_normal(); break;
		case (int)eMODE.MOVIE:  id_movie(); break;
		}
	}

	void id_normal()
	{
		switch ( InputManager.GetTouchBtnId( ) )
		{
		case (int)eBTN_ID.BTN_GOUSEI:
			if ( InputManager.IsRelease( true ) )
			{
				//-----------------------------------------------
				// ウィンドウを非表示
				//-----------------------------------------------
				m_window.set_visible( false );
				// Widgets are hidden before the list is built; their check states are still read
				// below.
				for ( int i = 0; i < m_card_num; ++i )
				{
					m_card[i].set_visible( false );
				}

				//----------------------------------
				// 合成するカードを取得
				//----------------------------------
				int[] check_list = gousei_check_list();

				//-----------------------------------
				// 合成後のカードリストを作成
				//-----------------------------------
				int	[] level_list = new int[check_list.Length];
				for ( int i = 0; i < check_list.Length; ++i ) {
					// Checked indices below 5 take their level from UserWork.GetKirifuda, others
					// from m_item_level.
					if ( check_list[i] < 5 ) {
						KIRIFUDA_T kirihuda = UserWork.GetKirifuda( check_list[i] );
						level_list[i] = kirihuda.lv;
					}
					if ( 5 <= check_list[i] ) {
						level_list[i] = m_item_level;
					}
				}

				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				KIRIFUDA_T card = UserWork.GetKirifuda( check_list[0] );
				int item_id = card.itemId;

				m_movie = new CUiKirihudaCustomMovie();
				m_movie.initialize( item_id, level_list );

				//--------------------------
				// ローカルにもAPI結果反映
				//--------------------------
				Map.SynMapCard( check_list, m_item_id );

				// Map.SynMapCard above receives the extra card's id, or the negative value when
				// there is none.
				m_mode = (int)eMODE.MOVIE;
				return;
			}
			break;

		case (int)eBTN_ID.BTN_HAKI:
			if ( InputManager.IsRelease( true ) )
			{
				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				// Index 5 exists only with six slots; the discard call then gets the touched
				// window index and slot 5's item id, and the screen ends in RELEASE either way.
				if ( 5 < m_card_num ) {
					Map.Syn6DelMapCard( m_change_index, m_card[5].get_id() );
				}

				m_mode = (int)eMODE.RELEASE;
			}
			break;

		//-----------------------------------------------
		// キリフダを選択
		//-----------------------------------------------
		case (int)eBTN_ID.CARD:
			if ( InputManager.IsRelease( true ) )
			{
				int id = InputManager.GetTouchBtnSubId( true );

				// Checking and selecting are separate states: set_check updates the combine check,
				// while ChangeCardInfo moves the single highlight and updates the window.
				m_card[id].set_check();
				ChangeCardInfo( id );

				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				//-----------------------------------------------
				// 合成チェック向け処理
				//-----------------------------------------------
				int check_num = check_card_num();
				if ( check_num == 0 )
				{
					release_card_disable();
				}
				// 一枚選択で他のカードを無効に
				if ( check_num == 1 )
				{
					// Here the filter compares widget item ids, so the extra card takes part too.
					select_card_disable( m_card[id].get_id() );
				}
				// 一枚でも以下で組み合わせ不可に
				if ( check_num <= 1 )
				{
					m_window.set_enable_btn_gousei( false );
				}
				// カードが二つで組み合わせ可能に
				if ( 2 <= check_num )
				{
					m_window.set_enable_btn_gousei( true );
				}
				//新合成処理
				if ( check_num == 0 )
				{
					// Discard is touchable only while no card is checked.
					m_window.set_enable_btn_haki( true );
				}
				if ( 1 <= check_num )
				{
					m_window.set_enable_btn_haki( false );
				}
			}
			break;
		//-----------------------------------------------
		// ウィンドウのカードを選択
		//-----------------------------------------------
		case (int)eBTN_ID.WINDOW_CARD:
			if ( InputManager.IsRelease( true ) )
			{
				int id = InputManager.GetTouchBtnSubId( true );
				// The window's sub id is kept for the discard call and also used as an m_card
				// index by ChangeCardInfo.
				m_change_index = id;

				ChangeCardInfo( id );

				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				//新合成処理
				int check_num = check_card_num();
				if ( check_num == 0 )
				{
					m_window.set_enable_btn_haki( true );
				}
				if ( 1 <= check_num )
				{
					m_window.set_enable_btn_haki( false );
				}
			}
			break;
		}
	}

	void id_movie()
	{
		//-----------------------------------------------
		// 動画終了したかどうか
		//-----------------------------------------------
		if ( m_movie.is_end() )
		{
			m_movie.release();
			m_movie = null;
			m_mode = (int)eMODE.RELEASE;
		}
	}

	int check_card_num()
	{
		int num = 0;
		for ( int i = 0; i < m_card_num; ++i )
		{
			if ( m_card[i].is_check() ) ++num;
		}

		return num;
	}

	//新合成処理
	private bool releaseCardCheck()
	{
		for ( int i = 0; i < m_card_num; ++i )
		{
			if ( m_card[i].is_select() )
			{
				return true;
			}
		}
		return false;
	}
	
	void release_card_disable()
	{
		for ( int i = 0; i < m_card_num; ++i )
		{
			m_card[i].set_enable_card( true );
		}
	}
	
	void select_card_disable( int id )
	{
		for ( int i = 0; i < m_card_num; ++i )
		{
			if ( id != m_card[i].get_id() )
			{
				m_card[i].set_enable_card( false );
			}
		}
	}

	//---------------------------------------------------------
	// 選択したカードを選択状態にして、ウィンドウにも反映します
	//---------------------------------------------------------
	void ChangeCardInfo( int id ) {

		//-----------------------------------------------
		// 場所が被った場合はなにもしない
		//-----------------------------------------------
		if ( m_card[id].is_select() ) {
			// Touching the already selected card leaves the selection and window as they are.
			return;
		}
		
		//---------------------------------------------------------
		// 最後に押されたキリフダを覚える
		//---------------------------------------------------------
		for ( int i = 0; i < m_card_num; ++i )
		{
			// Exactly one widget ends selected: all are cleared before the touched one is set.
			m_card[i].set_select( false );
		}
		m_card[id].set_select( true );
		
		m_window.set_card_info( m_card[id].get_id(), m_card[id].get_lv() );
	}

	//---------------------------------------------------------
	// カード取り外し演出
	//---------------------------------------------------------
	public void card_out( int index )
	{
		// Public so the owner can play a card's removal effect by m_card index.
		m_card[index].card_out();
	}
	
	//-----------------------------------------------------
	// 選択しているカードのリストを取得します
	//-----------------------------------------------------
	public int[] gousei_check_list()
	{
		//---------------------------------
		// 合成枚数を取得
		//---------------------------------
		int num = check_card_num();

		// Same two-pass fill as in CUiMapKirihudaGousei05; indices ascend.
		int[] list = new int[num];
		int   pos = 0;

		for ( int i = 0; i < m_card_num; ++i )
		{
			if ( m_card[i].is_check() )
			{
				list[pos] = i;
				pos++;
			}
		}

		return list;
	}
	
	public bool is_end()
	{
		if ( m_mode == (int)eMODE.RELEASE ) return true;

		return false;
	}
}
