/*
 * Top panel that shows a block of free text in a vertical scroll; set_text rebuilds the scroll so
 * its height fits the number of lines in the text.
 */
using UnityEngine;

public class CUiGarageSallyQuestSelectU : CUiPrefab
{
	enum eOBJECT_ID
	{
		WINDOW					=  0,	// ウィンドウ
		
		MAX						,
	}


	//---------------------------------------------
	// メソッド
	//---------------------------------------------

	/**
	 * constructor
	 */
	public CUiGarageSallyQuestSelectU()
	{
	}
	
	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	/**
	 * ファイル読み込み
	 */
	public override void load()
	{
		CUiManager.load_file("questselect_ue");
		CUiManager.load_file("questselect_extext");
	}

	/**
	 * prefab作成
	 */
	public override void create()
	{
		// prefab
		menu_prefab = CUiManager.create_object("questselect_ue");

		// オブジェクト
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("list_listarea") );

		// テキストを表示させる
		scroll = new CUiScroll();
		scroll.initialize(1, SCROLL_TYPE.NORMAL, 1, 500, menu_prefab, "questselect_extext");
		scroll.set_scroll_rest(12,84,564,351);
	}

	/**
	 * "多-開放"後処理
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		CUiManager.release_file("questselect_ue");
		CUiManager.release_file("questselect_extext");

		// prefab
		menu_prefab.Delete();

		// scroll
		scroll.release();
	}

	/**
	 * IN後処理
	 */
	public override void start_in_after()
	{
		
	}


	//---------------------------------------------
	// 引数
	//---------------------------------------------
	/**
	 * テキスト設定
	 */
	public void set_text(string path)
	{
		if( is_create() )
		{
			int size = 38;
			string[] ch = path.Split(new char[]{'\n'});				// 改行文字
			// The height is 38 per line. Example: text with two newlines has 3 lines, giving a
			// height of 114.
			int text_size = ch.Length;	// テキストの個数すうを計算
			
			// The old scroll is released before it is initialized again with the new height.
			if( scroll != null ) scroll.release();
			scroll.initialize(1, SCROLL_TYPE.NORMAL, 1, (size * text_size), menu_prefab, "questselect_extext");
			scroll.set_scroll_rest(12,84,564,351);
			
			Text.Find(scroll.get_list_object(0), "extext").SetText( path );
			
			// 見えなくする
			if( is_normal() != true )
			{
				// When the prefab is not in its normal state, the new text is kept hidden.
				scroll.get_list_object(0).SetVisible(false);
			}
		}
	}
}
