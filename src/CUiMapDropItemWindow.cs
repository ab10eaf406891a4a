/*
 * Keeps a page counter for a window of found items and shows the left and right arrows only where
 * another page exists. initialize() registers the window, resets the counters and adds a UI camera
 * on the given layer. create() reads the counters, so values set before it still appear, while
 * set_max_page and set_current_page refresh the display only once the prefab exists.
 * start_in_after() marks the window as shown, which IsEnd reports, and release_after() removes the
 * camera added in initialize.
 */
using UnityEngine;

//===============================================
// 説　明  　: 探索で手に入るアイテムのウィンドウ
//===============================================
public class CUiMapDropItemWindow : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		NEXT_BTN,
		CURSOR_L,
		CURSOR_R,

		MAX,
	}

	private enum eTEXT_ID
	{
		PAGE_NOW,
		PAGE_MAX,
		MAX,
	}

	private int m_pageNow = 0;
	private int m_pageMax = 0;
	/// <summary>
	/// Set only in start_in_after; initialize clears it again.
	/// </summary>
	private bool isEnd = false;

	Text[] m_text = new Text[(int)eTEXT_ID.MAX];
	Camera m_camera;

	//=========================
	//　コンストラクタ
	//=========================
	public CUiMapDropItemWindow()
	{
	}

	//=========================
	//　初期化処理
	//=========================
	public void initialize( LAYER layer = LAYER.UI )
	{
		CUiManager.add_prefab( this );
		this.m_pageNow  = 0;
		this.m_pageMax  = 0;
		this.isEnd = false;

		// カメラの設定
		m_camera = GL.AddCameraUiEx(" for MapDropItem", layer);

		// レイヤーを設定
		this.set_layer(layer);
	}
	
	//=========================
	//　ファイル読み込み処理
	//=========================
	override public void load( )
	{
		CUiManager.load_file("map_senrihin_tansaku");
	}
	
	//=========================
	//　オブジェクト生成処理
	//=========================
	override public void create( )
	{
		menu_prefab = CUiManager.create_object("map_senrihin_tansaku");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		//--メニューオブジェクト--
		menu_object[(int)eOBJECT_ID.WINDOW]		= new GameObject2( menu_prefab.FindObject("window_senrihin") );
		menu_object[(int)eOBJECT_ID.NEXT_BTN]	= new GameObject2( menu_prefab.FindObject("btn_senrihin_tugi") );
		menu_object[(int)eOBJECT_ID.CURSOR_L]	= new GameObject2( menu_prefab.FindObject("btn_tansaku_senrihin_yazirusi_L") );
		menu_object[(int)eOBJECT_ID.CURSOR_R]	= new GameObject2( menu_prefab.FindObject("btn_tansaku_senrihin_yazirusi_R") );

		//--テキスト--
		m_text[(int)eTEXT_ID.PAGE_NOW]	= menu_prefab.FindText("systemfont_page_bunshi");
		m_text[(int)eTEXT_ID.PAGE_MAX]	= menu_prefab.FindText("systemfont_page_bunbo");

		// The next button stays hidden; nothing in this class shows it again.
		menu_object[(int)eOBJECT_ID.NEXT_BTN].SetVisible( false );

		// ページが１以下なら右カーソルを非表示
		if(m_pageMax <= 1) 
		{
			menu_object[(int)eOBJECT_ID.CURSOR_R].SetVisible( false );
		}
		// 左は非表示
		menu_object[(int)eOBJECT_ID.CURSOR_L].SetVisible( false );

		// テキスト反映
		m_text[(int)eTEXT_ID.PAGE_NOW].SetText( m_pageNow );
		m_text[(int)eTEXT_ID.PAGE_MAX].SetText( m_pageMax );
	}

	//=========================
	//　リリース処理
	//=========================
	override public void release_after( )
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file("map_senrihin_tansaku");
		menu_prefab.Delete();

		// カメラ解放
		GL.DeleteCameraEx(m_camera);
	}

	//=========================
	//　生成時処理
	//=========================
	override public void create_after( )
	{
	}

	// 表示完了時
	override public void start_in_after( )
	{
		// IsEnd turns true here, once the window has finished appearing.
		isEnd = true;

		// ページが１以下なら右カーソルのタッチ無効
		if(m_pageMax <= 1) 
		{
			// Touch is disabled separately from visibility, which create already set for the same
			// conditions.
			menu_object[(int)eOBJECT_ID.CURSOR_R].SetTouchEnabled( false );
		}
		// カーソルタッチを無効に変更
		menu_object[(int)eOBJECT_ID.CURSOR_L].SetTouchEnabled( false );
	}
		
	//=========================
	//　更新処理
	//=========================
	override public void update()
	{

	}

	//=========================
	//　最大ページを設定
	//=========================
	public void set_max_page( int max )
	{
		// Only the text is refreshed; the arrows follow the new maximum at the next
		// set_current_page.
		this.m_pageMax = max;

		// テキスト表示が更新されていない場合は反映
		if(menu_prefab != null)
		{
			m_text[(int)eTEXT_ID.PAGE_MAX].SetText( m_pageMax );
		}
	}

	//=========================
	//　現在ページを設定
	//=========================
	public void set_current_page( int page_now )
	{
		this.m_pageNow = page_now;
		// テキスト表示が更新されていない場合は反映
		if(menu_prefab == null) return;

		m_text[(int)eTEXT_ID.PAGE_NOW].SetText( m_pageNow );

		// カーソルの表示とタッチを切り替え
		if(m_pageNow <= 1) 
		{
			// Left arrow only from page 2 on, right arrow only below the maximum; e.g. page 1 of 3
			// hides left and shows right, page 3 of 3 shows left and hides right.
			menu_object[(int)eOBJECT_ID.CURSOR_L].SetVisible(false);
			menu_object[(int)eOBJECT_ID.CURSOR_L].SetTouchEnabled( false );
		} else
		{
			menu_object[(int)eOBJECT_ID.CURSOR_L].SetVisible(true);
			menu_object[(int)eOBJECT_ID.CURSOR_L].SetTouchEnabled( true );
		}
		if(m_pageNow >= m_pageMax)
		{
			menu_object[(int)eOBJECT_ID.CURSOR_R].SetVisible(false);
			menu_object[(int)eOBJECT_ID.CURSOR_R].SetTouchEnabled( false );
		} else
		{
			menu_object[(int)eOBJECT_ID.CURSOR_R].SetVisible(true);
			menu_object[(int)eOBJECT_ID.CURSOR_R].SetTouchEnabled( true );
		}
	}

	//=========================
	//　終了フラグを取得
	//=========================
	public bool IsEnd
	{
		get { return isEnd; }
	}
}
