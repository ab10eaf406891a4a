/*
 * Shows a confirmation window for starting one quest, filled with that quest's area number, area
 * name, area-sub label and quest name. initialize registers the window with CUiManager and clears
 * the quest index, load requests the "queststart_window" asset, and create builds it, looks up its
 * two buttons and four text fields and fills them. The texts are filled only inside create, so
 * set_quest_id has to run before create; a later call does not refresh them. release_after
 * unregisters the window and frees its file and prefab.
 */
using UnityEngine;
using System.Security.Cryptography;

/**
	ミッション開始確認
 7100- 7199
 */
public class CUiGarageSallyQuestStartW : CUiPrefab
{
	const string VERSION = "queststart_window";

	enum eOBJECT_ID
	{
		WINDOW,
		BTN_OK,
		BTN_CANCEL,

		MAX
	};

	enum eTEXT_ID
	{
		TEXT_ERIA_NUM,
		TEXT_ERIA_NAME,
		TEXT_QUESLCT_NUM,
		TEXT_STORY_NAME,

		MAX
	};

	int m_quest_index;
	Text[] m_text = new Text[ (int)eTEXT_ID.MAX ];


	public CUiGarageSallyQuestStartW()
	{
	}
	
	public override void initialize()
	{

		//リストに自分を追加、 this と一対一対応のクラス。
		CUiManager.add_prefab(this);


		// -1 means no quest is chosen, and SetData leaves the text fields untouched while the
		// index stays negative.
		m_quest_index = -1;

		return;
	}


	public override void load()
	{
		CUiManager.load_file( VERSION, "textmesh" );
		return;
	}
	public override void create()
	{

		menu_prefab = CUiManager.create_object( VERSION );


		//オブジェクトリストの取得
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab,
		              ref this.menu_object,
		              new FindList[] {
			new FindList( (int)eOBJECT_ID.WINDOW, VERSION ),
			new FindList( (int)eOBJECT_ID.BTN_OK, "btn_quewin_OK" ),
			new FindList( (int)eOBJECT_ID.BTN_CANCEL, "btn_quewin_cancel" )

		} );

		//テキストリストの取得
		FindList.Text( menu_prefab,
		               ref this.m_text,
		               new FindList[] {
			new FindList( (int)eTEXT_ID.TEXT_ERIA_NUM , "questart_erianum01"  ),
			new FindList( (int)eTEXT_ID.TEXT_ERIA_NAME, "questart_erianame01"  ),
			new FindList( (int)eTEXT_ID.TEXT_QUESLCT_NUM , "questart_erianum02"  ),
			new FindList( (int)eTEXT_ID.TEXT_STORY_NAME , "questart_erianame02" ),
			
		} );



		
		// visible_object gets its own GameObject2 wrappers for the OK and cancel buttons, found
		// again by name rather than taken from menu_object.
		visible_object = new GameObject2[ 2 ];
		this.visible_object[ 0 ] = new GameObject2( menu_prefab.FindObject( "btn_quewin_OK" ));
		this.visible_object[ 1 ] = new GameObject2( menu_prefab.FindObject( "btn_quewin_cancel" ));



		// Runs once at build time, so the quest index must already be set for the texts to show
		// anything.
		SetData();

		return;
	}
	


	
	public override void release_after()
	{

		//リストに自分を削除、 this と一対一対応のクラス。
		CUiManager.remove_prefab( this );

		CUiManager.release_file( VERSION );
		menu_prefab.Delete();
		

		return;
	}



	public override void start_in_before()
	{
		
		menu_object[(int)eOBJECT_ID.BTN_OK].StopAnim( false );
		menu_object[(int)eOBJECT_ID.BTN_CANCEL].StopAnim( false );
		return;
	}
	
	public override void start_in_after()
	{
		
		menu_object[(int)eOBJECT_ID.BTN_OK].SetAnimClip( null,false );
		return;
	}




	
	public override void update()
	{

		// During the sortie-start tutorial step, the OK button is handed to the tutorial each
		// frame as its target.
		if(Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SORTITE_START)
		{
			Menu.SetTutorialButton(menu_object[(int)eOBJECT_ID.BTN_OK].m_obj, null);
		}

		return;
	}

	public void set_quest_id(int a_index)
	{
		m_quest_index = a_index;

		return;
	}

	void SetData()
	{
		// The index is used directly as a position in DATA.QUEST_DATA.
		if( 0 <= m_quest_index )
		{
			QUEST_DATA data = DATA.QUEST_DATA[m_quest_index];

			m_text[(int)eTEXT_ID.TEXT_ERIA_NUM].SetText( DATA.GetAreaNum( data.area_id ) );
			m_text[(int)eTEXT_ID.TEXT_ERIA_NAME].SetText( DATA.GetAreaData( data.area_id ).area_name );
			// Joins the two ids with a dash; area_id 3 and sub_id 2 give "3-2".
			m_text[(int)eTEXT_ID.TEXT_QUESLCT_NUM].SetText( data.area_id + "-" + data.sub_id );
			m_text[(int)eTEXT_ID.TEXT_STORY_NAME].SetText( data.quest_name );
		}
	}
}
