/*
 * Runs the screen for combining a user's cards as a small state machine stepped by update().
 * initialize() builds the help window and one card widget per owned card, spaced by table, and may
 * start a gray overlay. In NORMAL mode touches check cards and start the combine, which either
 * calls the server through seq_result_api or, after set_api(false), applies the result locally.
 * Both paths hide the widgets and play a movie whose end moves to RELEASE; cancel or back moves to
 * RETURN. The owner polls is_end and is_return and then calls release().
 */
using System.Collections;
using UnityEngine;

public class CUiMapKirihudaGousei05
{
	enum eMODE {
		NORMAL,
		MOVIE,
		WAIT_API,
		RELEASE,
		RETURN,
	}
	/// <summary>
	/// Holds an eMODE value as int; WAIT_API has no branch in update, so input is ignored until
	/// seq_result_api sets the next mode.
	/// </summary>
	int m_mode;

	//-----------------------------------------------
	// ボタンID
	//-----------------------------------------------
	enum eBTN_ID {
		/// <summary>
		/// Touch ids returned by InputManager.GetTouchBtnId that id_normal reacts to.
		/// </summary>
		BTN_CANCEL  = 24,
		BTN_GOUSEI  = 137,
		CARD        = 139,
		WINDOW_CARD = 144,
		BTN_BACK    = 572,
	}
	
	//-----------------------------------------------
	// キリフダの枚数
	//-----------------------------------------------
	int m_card_num;

	//-----------------------------------------------
	// ウィンドウ
	//-----------------------------------------------
	CUiMapKirihudaGouseiWindow05 m_window;

	//-----------------------------------------------
	// キリフダ
	//-----------------------------------------------
	CUiBattleKirihudaCard[]		m_card;

	//-----------------------------------------------
	// 組み合わせるイメージたち
	//-----------------------------------------------
	CUiKirihudaCustomMovie		m_movie;

	//-----------------------------------------------
	// オーバーレイ
	//-----------------------------------------------
	bool	m_gray;

	//-----------------------------------------------
	// 組み合わせるAPI呼び出す？
	//-----------------------------------------------
	int		m_initial_wait;
	/// <summary>
	/// True by default; set_api(false) switches the combine button to the local path that skips the
	/// server call.
	/// </summary>
	bool	m_use_api;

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
	
	public CUiMapKirihudaGousei05()
	{
	}

	public void initialize() 
	{
		//-----------------------------------------------
		// パラメータ初期化
		//-----------------------------------------------
		m_card_num = UserWork.GetKirifudaNum();
		
		//-----------------------------------------------
		// ウィンドウ初期化
		//-----------------------------------------------
		m_window = new CUiMapKirihudaGouseiWindow05();
		m_window.initialize( );
		m_window.set_layer( LAYER.USER_2 );

		//-----------------------------------------------
		// キリフダの初期化
		//-----------------------------------------------
		m_card = new CUiBattleKirihudaCard[m_card_num];
		for ( int i = 0; i < m_card_num; ++i )
		{
			// Row is the card count and column the slot, giving the x position; e.g. 3 cards sit
			// at -280, 0 and 280. The table has rows 0 to 6, so the count must be at most six.
			float	pos = table[m_card_num, i];
			int		id  = UserWork.GetKirifuda( i ).itemId;
			int		lv  = UserWork.GetKirifuda( i ).lv;
			m_card[i] = new CUiBattleKirihudaCard();
			m_card[i].initialize( i, id, lv, true );
			m_card[i].set_kirihuda_name( "\n" + UserWork.GetKirifuda( i ).Name );
			m_card[i].set_pos( pos, 0f );
			m_card[i].set_layer( LAYER.USER_2 );
		}

		//-----------------------------------------------
		// グレーオーバーレイ開始
		//-----------------------------------------------
		if ( !FadeManager.IsGray() )
		{
			// m_gray records that this screen started the overlay, so release ends it only then
			// and leaves an overlay started elsewhere in place.
			FadeManager.PlayGray( 1.0f, LAYER.USER_2, 100.0f );
			m_gray = true;
		}

		m_use_api = true;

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
		//--------------------------------------
		// チュートリアル中のタッチ
		//--------------------------------------
		switch (Menu.m_tutorial_btn)
		{
		case Menu.TUTORIAL_BTN.MAP_GOUSEI_A:
			{
				// Each tutorial request is cleared before it is handled, so it acts once; A
				// targets card 0 and B card 1, with the 2 variants passing false.
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
				m_card[0].update_tutorial(true);
			}
			break;

		case Menu.TUTORIAL_BTN.MAP_GOUSEI_A2:
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
				m_card[0].update_tutorial(false);
			}
			break;

		case Menu.TUTORIAL_BTN.MAP_GOUSEI_B:
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
				m_card[1].update_tutorial(true);
			}
			break;

		case Menu.TUTORIAL_BTN.MAP_GOUSEI_B2:
			{
				Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.NONE;
				m_card[1].update_tutorial(false);
			}
			break;
		}

		switch (m_mode)
		{
		// RELEASE and RETURN have no branch, so the screen stays idle until the owner releases it.
		case (int)eMODE.NORMAL: id_normal(); break;
		case (int)eMODE.MOVIE:  id_movie(); break;
		}
	}

	void id_normal()
	{
		//--------------------------------------
		// 初回画面表示の入力ロック
		//--------------------------------------
		if (m_initial_wait < 45)
		{
			// Counts id_normal calls up to 45 and raises Menu.m_tutorial_break once on reaching
			// it; the touch handling below still runs during the count.
			++m_initial_wait;
			if (m_initial_wait >= 45 )
			{
				Menu.m_tutorial_break = true;
			}
		}

		switch ( InputManager.GetTouchBtnId( ) )
		{
		case (int)eBTN_ID.BTN_GOUSEI:
			if ( InputManager.IsRelease( true ) )
			{
				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				
				// Local path: the same steps as seq_result_api without the server call, then
				// Map.SynMapCard with -1 as its second argument, where CUiMapKirihudaGousei06
				// passes its extra card's id.
				if ( !m_use_api ) {

					//----------------------------------
					// 合成するカードを取得
					//----------------------------------
					int[] check_list = gousei_check_list();
					
					//-----------------------------------
					// 合成後のカードリストを作成
					//-----------------------------------
					int	[] level_list = new int[check_list.Length];
					// Levels are read by the checked indices, in the same order as check_list.
					for ( int i = 0; i < check_list.Length; ++i ) {
						KIRIFUDA_T kirihuda = UserWork.GetKirifuda( check_list[i] );
						level_list[i] = kirihuda.lv;
					}

					//-----------------------------------
					// ウィンドウを非表示
					//-----------------------------------
					m_window.set_visible( false );
					for ( int i = 0; i < m_card_num; ++i )
					{
						m_card[i].set_visible( false );
					}

					// The movie uses the first checked card's item id.
					KIRIFUDA_T card = UserWork.GetKirifuda( check_list[0] );
					int item_id = card.itemId;

					m_movie = new CUiKirihudaCustomMovie();
					m_movie.initialize( item_id, level_list );

					//--------------------------
					// ローカルにもAPI結果反映
					//--------------------------
					Map.SynMapCard( check_list, -1 );

					m_mode = (int)eMODE.MOVIE;
					Menu.m_tutorial_break = true;
				} else {
					// The coroutine sets MOVIE on success or NORMAL on failure; WAIT_API keeps
					// input off meanwhile.
					GL.StartCoroutine( seq_result_api() );
					m_mode = (int)eMODE.WAIT_API;
				}
			}
			break;

		case (int)eBTN_ID.BTN_CANCEL:
		case (int)eBTN_ID.BTN_BACK:
			if ( InputManager.IsRelease( true ) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				// is_return then reports true; no movie or combine happens.
				m_mode = (int)eMODE.RETURN;
				Menu.m_tutorial_break = true;
				return;
			}
			break;

		//-----------------------------------------------
		// キリフダを選択
		//-----------------------------------------------
		case (int)eBTN_ID.CARD:
			if ( InputManager.IsRelease( true ) )
			{
				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				// The sub id is used directly as the index into m_card and into UserWork.
				int id = InputManager.GetTouchBtnSubId( true );

				//-----------------------------------------------
				// 押したら、必ず選択するように変更
				//-----------------------------------------------
				m_card[id].set_check();
				//-----------------------------------------------
				// 合成チェック向け処理
				//-----------------------------------------------
				int check_num = check_card_num();
				// カード解除
				if ( check_num == 0 )
				{
					// With nothing checked every card becomes selectable again.
					release_card_disable();
				}
				// 一枚選択
				if ( check_num == 1 )
				{
					// After the first pick only cards with the same item id stay enabled; e.g.
					// picking a card of item 30 disables every card of another item.
					select_card_disable( UserWork.GetKirifuda( id ).itemId );
				}
				// カード選択 or 解除
				// 一枚以下の組み合わせ無効
				if ( check_num <= 1 )
				{
					m_window.set_enable_btn_gousei( false );
				}
				// 二枚以上から組み合わせ可
				if ( 2 <= check_num )
				{
					// The combine button needs at least two checked cards.
					m_window.set_enable_btn_gousei( true );
				}
			}
			break;

		//-----------------------------------------------
		// ウィンドウのカードを選択
		//-----------------------------------------------
		case (int)eBTN_ID.WINDOW_CARD:
			if ( InputManager.IsRelease( true ) )
			{
				//-----------------------------------------------
				// SE再生
				//-----------------------------------------------
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				int id = InputManager.GetTouchBtnSubId( true );

				// The sub id is handed to the window as a UserWork card index to show that card's
				// details.
				m_window.set_card( id );
			}
			break;
			
		}
	}

	void id_movie()
	{
		//---------------------------------------------
		// 動画終了したかどうか
		//---------------------------------------------
		if ( m_movie.is_end() )
		{
			// The movie is released and dropped here; RELEASE then makes is_end true.
			m_movie.release();
			m_movie = null;
			m_mode = (int)eMODE.RELEASE;
		}
	}

	int check_card_num()
	{
		// Counts checked widgets; gousei_check_list sizes its array from this.
		int num = 0;
		for ( int i = 0; i < m_card_num; ++i )
		{
			if ( m_card[i].is_check() ) ++num;
		}

		return num;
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
			if ( id != UserWork.GetKirifuda( i ).itemId )
			{
				m_card[i].set_enable_card( false );
			}
		}
	}
	//-----------------------------------------------------
	// 選択しているカードのリストを取得します
	//-----------------------------------------------------
	int[] gousei_check_list()
	{
		//---------------------------------
		// 合成枚数を取得
		//---------------------------------
		int num = check_card_num();
		
		// Sized by a first pass so the second pass fills it exactly; e.g. checks on 0, 2 and 3
		// give [0, 2, 3] in ascending order.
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

	IEnumerator seq_result_api()
	{
		//-----------------------------------------
		// 選択中のカードのキリフダIDを配列に突っ込む
		//-----------------------------------------
		int[]	card_list = gousei_check_list();
		
		//-----------------------------------------
		// 合成後のカードリストを作成
		//-----------------------------------------
		int		   i;
		int	[]		level_list = new int[card_list.Length];
		for ( i = 0; i < card_list.Length; ++i ) {
			KIRIFUDA_T kirihuda = UserWork.GetKirifuda( card_list[i] );
			level_list[i] = kirihuda.lv;
		}
		
		// Indices of the checked cards are sent; their levels were captured above, before this
		// call.
		AGAPI.Context<AGCardSynthesisResult> ctx = AGAPI.TrumpCard.Synthesis( card_list );
		yield return GL.StartCoroutine( ctx.WaitForAPI() );
		
		// On any non-success result the screen goes back to NORMAL with all widgets still shown
		// and no local change.
		if (ctx.result != AGAPI.APIResult.Success) {
			m_mode = (int)eMODE.NORMAL;
			yield break;
		}
		
		m_window.set_visible( false );
		for ( i = 0; i < m_card_num; ++i )
		{
			m_card[i].set_visible( false );
		}

		KIRIFUDA_T card = UserWork.GetKirifuda( card_list[0] );
		int item_id = card.itemId;

		m_movie = new CUiKirihudaCustomMovie();
		m_movie.initialize( item_id, level_list );
		
		m_mode = (int)eMODE.MOVIE;
		
		yield break;
	}
	
	public void set_api( bool apply )
	{
		m_use_api = apply;
	}
	
	public bool is_end()
	{
		if ( m_mode == (int)eMODE.RELEASE ) return true;

		return false;
	}

	public bool is_return()
	{
		if ( m_mode == (int)eMODE.RETURN ) return true;

		return false;
	}
}
