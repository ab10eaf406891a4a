/// <summary>
/// Detail box for one monster: its name, its count from UserWork.MonsterZukan and its appearance
/// areas. create builds it from the left_under07_zukan prefab and fills all three texts with the
/// --- placeholder. set_monster writes real values for a non-negative id and the placeholder again
/// for a negative one.
/// </summary>
internal class CUiGarageChallengeDataMonsterD : CUiPrefab
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eOBJECT_ID
	{
		WINDOW=0,	//ウィンドウ
		
		MAX
	}

	private enum eTEXT_ID
	{
		MONSTER_NAME=0,	//モンスター名前
		GEKITUI_NUM,		//撃墜数
		SYUTUGEN_AREA,	//出現エリア
		
		MAX
	}
	
	private Text[]							m_text			= new Text[ (int)eTEXT_ID.MAX ];
	
	
	public CUiGarageChallengeDataMonsterD()
	{
		    
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		CUiManager.load_file( "left_under07_zukan", null );
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object( "left_under07_zukan" );
		
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set( menu_prefab, ref menu_object,
		new FindList[] {
		new FindList( (int)eOBJECT_ID.WINDOW,		"bg_left_top_under07_mon" ),
		} );

		FindList.Text( menu_prefab, ref m_text,
		new FindList[] {
		new FindList( (int)eTEXT_ID.MONSTER_NAME,	"text_monster_name" ),
		new FindList( (int)eTEXT_ID.GEKITUI_NUM,	"text_gekihasuu_num" ),
		new FindList( (int)eTEXT_ID.SYUTUGEN_AREA,	"text_syutugenarea_area" ),
		} );
		
		// The box reads --- until the first selection.
		m_text[(int)eTEXT_ID.MONSTER_NAME].SetText( "---" );
		m_text[(int)eTEXT_ID.GEKITUI_NUM].SetText( "---" );
		m_text[(int)eTEXT_ID.SYUTUGEN_AREA].SetText( "---" );
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "left_under07_zukan" );
		
		menu_prefab.Delete();
	}

	public override void update()
	{

	}
	
	//----------------------その他
	
	//モンスター情報を表示
	public void set_monster( int monster_id )
	{
		if( monster_id < 0 )
		{
			m_text[(int)eTEXT_ID.MONSTER_NAME].SetText( "---" );
			m_text[(int)eTEXT_ID.GEKITUI_NUM].SetText( "---" );
			m_text[(int)eTEXT_ID.SYUTUGEN_AREA].SetText( "---" );
			
			return ;
		}
		// The name comes from GDCMonData, the count from MonsterZukan by id, and the area text
		// from DATA.GetShutugenQuestStr. The id must be a MonsterZukan key;
		// CUiGarageChallengeDataMonster meets this by taking ids from that dictionary's keys.
		GDCMonData mon_data		= new GDCMonData( monster_id );
		m_text[(int)eTEXT_ID.MONSTER_NAME].SetText( mon_data.Name() );
		m_text[(int)eTEXT_ID.GEKITUI_NUM].SetText( UserWork.MonsterZukan[monster_id] );
		m_text[(int)eTEXT_ID.SYUTUGEN_AREA].SetText( DATA.GetShutugenQuestStr(monster_id) );
	}
}
