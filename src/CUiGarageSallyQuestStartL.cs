/*
 * Left panel of the quest start screen that shows the quest's description text in a scroll. create
 * reads the text from the quest table, turns escaped line breaks into real ones, and sizes the
 * scroll by the line count. update points tutorial highlights at this panel.
 */
using UnityEngine;

public class CUiGarageSallyQuestStartL : CUiPrefab
{
    //---------------------------------------------
	// 列挙型
    //---------------------------------------------
	private enum eOBJECT_ID
	{
		WINDOW					=  0,	// ウィンドウ
		
		MAX						,
	}

    private enum eTEXT_ID
    {
		TEXT_QUESLCT_SETUMEI	=  0,	// ステージ説明文

		MAX						,
	}

    //---------------------------------------------
	// メンバ変数
    //---------------------------------------------
	int			m_QuestID;
	Text[]		m_Text = new Text[(int)eTEXT_ID.MAX];

	//---------------------------------------------
	// メソッド
	//---------------------------------------------
	/**
	 * constructor
	 */
	public CUiGarageSallyQuestStartL()
	{
		
	}
	
	/**
	 * 初期化
	 */
	public override void initialize()
	{
		CUiManager.add_prefab(this);
		// -1 means no quest set yet; create then falls back to quest table entry 0.
		m_QuestID = -1;
	}

	/**
	 * ファイル読み込み
	 */
	public override void load()
	{
		CUiManager.load_file("queststart_L");
		CUiManager.load_file("questselect_extext");
	}

	/**
	 * prefab作成
	 */
	public override void create()
	{
		// prefab
		menu_prefab = CUiManager.create_object("queststart_L");

		// オブジェクト
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("list_listarea") );
		
		QUEST_DATA qd;
		// set_quest_id must run before create for the chosen quest's text to be used.
		if( m_QuestID >= 0 )
		{
			qd = DATA.QUEST_DATA[m_QuestID];
		}
		else
		{
			qd = DATA.QUEST_DATA[0];
		}

		string ret = qd.text;
		
		// Each backslash-n pair in the data becomes a line break, then any remaining backslash
		// also becomes a line break.
		ret = ret.Replace( "\\n", "\n" );
		ret = ret.Replace('\\', '\n' );
		
		// テキストを表示させる
		int size = 38;
		// The height is 38 per line. Example: a text with 4 lines after replacement gives 152.
		string[] ch = ret.Split(new char[]{'\n'});				// 改行文字
		int text_size = ch.Length;	// テキストの個数すうを計算
		scroll = new CUiScroll();
		scroll.initialize(3, SCROLL_TYPE.NORMAL, 1, (size * text_size), menu_prefab, "questselect_extext");
		scroll.set_scroll_rest(22,188,562,455);
		
		m_Text[(int)eTEXT_ID.TEXT_QUESLCT_SETUMEI] = Text.Find(scroll.get_list_object(0), "extext");	// 説明
		m_Text[(int)eTEXT_ID.TEXT_QUESLCT_SETUMEI].SetText( ret );
	}
	
	/**
	 * 更新
	 * param[in] sec 秒
	 */
	public override void update()
	{
		// At the two left-side tutorial steps, highlights either the whole panel or the scroll's
		// list area.
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.QUEST_GO_LEFT )
		{
			Menu.SetTutorialObj( menu_prefab.m_obj );
			Menu.SetTutorialObjScroll( scroll.get_camera() );
		}
		else
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.QUEST_GO_LEFT_SCROLL )
		{
			Menu.SetTutorialObj( menu_prefab.m_obj );
			Menu.SetTutorialScroll( scroll.get_list_area(), scroll.get_camera() );
		}
	}

	/**
	 * "多-開放"後処理
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("queststart_L");
		
		// prefab
		menu_prefab.Delete();

		// scroll
		scroll.release();
	}
	
	
	public void set_quest_id(int id)
	{
		m_QuestID = id;
	}
}
