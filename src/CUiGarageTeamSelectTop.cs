/*
 * Shows the top team view in the garage: the team number, its name, its total combat power, and
 * one frame per used slot showing member and tank. initialize picks the slot count, 3 or 4 by
 * UserWork.RentalInfo, and the prefab container by confirm mode, then builds the frames and two
 * cameras. update accepts no input until every frame has finished, then switches team through
 * buttons, or through flicks outside confirm mode. team_change_button rebuilds frames and texts
 * for the new team. release destroys the frames before base release, and release_after deletes the
 * prefab and both cameras.
 */
using UnityEngine;

public class CUiGarageTeamSelectTop : CUiPrefab
{
	enum eOBJECT_ID
	{
		WINDOW,

		MAX,
	}

	enum eTEXT_ID
	{
		TEXT_TEAM_NAME,		//チーム名
		TEXT_SNTOU,			//戦闘力
		TEXT_TEAM_SENTOURYOKU,		//戦闘力の数値

		MAX,
	}

	enum eNUM_ID
	{
		TEAM,

		MAX,
	}

	CUiGarageTeamSelectTopCharaFrame[]		m_teamFrame;

	/// <summary>
	/// Three slots, or four when UserWork.RentalInfo is set; initialize decides this.
	/// </summary>
	int										kTEAM_COUNT		=	3;

	/// <summary>
	/// Selects the teamconfirm container and turns off flick switching.
	/// </summary>
	bool									m_bConfirmMode;
	string									m_container;

	UnityEngine.Camera						m_teamCamera;
	UnityEngine.Camera						m_statusCamera;

	Text[]									m_Text = new Text[(int)(eTEXT_ID.MAX)];
	TextureNum[]							m_Num = new TextureNum[(int)(eNUM_ID.MAX)];

	//
	//=================================================================
	public void initialize(bool pConfirmMode = false)
	{
		CUiManager.add_prefab(this);

		if (UserWork.RentalInfo == null)
		{
			kTEAM_COUNT	=	3;
		}else
			kTEAM_COUNT	=	4;

		m_bConfirmMode	=	pConfirmMode;

		// The two checks cover both values, so m_container is always set before load reads it.
		if (m_bConfirmMode)
		{
			m_container = "teamconfirm";
		}
		if (!m_bConfirmMode)
		{
			m_container = "teamselect";
		}

		// Frames are built before the cameras and read UserWork.CurrentTeam at that moment.
		create_teamtank(true);

		m_teamCamera = GL.AddCameraEx();
		m_teamCamera.name += " for Formation Tank";
		m_teamCamera.transform.position = new Vector3(0.0F,900.0F,-3430.0F);
		m_teamCamera.transform.rotation = Quaternion.Euler(15.0F, 0.0F, 0.0F);
		m_teamCamera.fieldOfView = 10.0F;
		m_teamCamera.nearClipPlane = 10.0F;
		m_teamCamera.farClipPlane = 8000.0F;
		m_teamCamera.cullingMask = 256;

		m_statusCamera = GL.AddCameraUiEx(" for Tank Status",LAYER.USER_2);
		m_statusCamera.transform.position = new Vector3(0.0F, 0.0F, -1200.0F);
		m_statusCamera.farClipPlane = 2000;
		CUiGarage.reset_system_message();
	}

	//
	//=================================================================
	//=================================================================
	//外部Prefab読み込みの記述
	public override void load()
	{
		//TABLE_ID 読み込み
		CUiManager.load_file(m_container);
	}

	//
	//=================================================================
	//外部Prefabの生成・破棄の記述
	public override void create()
	{
		menu_prefab = CUiManager.create_object(m_container);		//生成
		menu_object = new GameObject2[1];
		menu_object[(int)(eOBJECT_ID.WINDOW)] = new GameObject2(menu_prefab.FindObject("win_teamselct"));

		FindList.Text(menu_prefab,ref m_Text
			,new FindList((int)eTEXT_ID.TEXT_TEAM_NAME		,"text_teamname")
			,new FindList((int)eTEXT_ID.TEXT_SNTOU				,"text_teamsentou")
			,new FindList((int)eTEXT_ID.TEXT_TEAM_SENTOURYOKU			,"text_teamsentounum")
			);
		
		m_Num[(int)eNUM_ID.TEAM				] = TextureNum.Find(menu_prefab, "teamnum");

		// Team number is shown 1-based.
		m_Num[(int)eNUM_ID.TEAM].SetNum(UserWork.CurrentTeamId+1);

		set_text_team_name();

		int kCombatPower	= UserWork.calcTeamCombatPower();
		
		if ( UserWork.RentalInfo != null)
		{	
			// The extra power from calcCombatPower(100) is added on top of the team total.
			kCombatPower	+=	UserWork.calcCombatPower(100);
		}
		m_Text[(int)(eTEXT_ID.TEXT_TEAM_SENTOURYOKU)].SetText(kCombatPower);
	}
	public override void create_after()
	{
		// Puts the three texts on LAYER.USER_2, the layer handed to m_statusCamera.
		m_Text[(int)(eTEXT_ID.TEXT_TEAM_NAME)].SetLayer(LAYER.USER_2);
		m_Text[(int)(eTEXT_ID.TEXT_SNTOU)].SetLayer(LAYER.USER_2);
		m_Text[(int)(eTEXT_ID.TEXT_TEAM_SENTOURYOKU)].SetLayer(LAYER.USER_2);
		
		base.create_after();
	}
	public override void release()
	{
		// Frames are freed before base.release runs the prefab teardown.
		destroy_teamtank();

		base.release();

	}

	//
	//=================================================================
	//
	public override void release_after()
	{

		//prefab消すよ
		CUiManager.remove_prefab(this);
		CUiManager.release_file(m_container);

		//破棄
		menu_prefab.Delete();
		
		GL.DeleteCameraEx(m_teamCamera);
		GL.DeleteCameraEx(m_statusCamera);
	}

	//
	//=================================================================
	//
	public override void start_in_after()
	{
		if (m_teamFrame != null) {
			// Slots without a frame stay null and are skipped.
			for (int i = 0; i < kTEAM_COUNT; i++) {		//()の値で可変に
				if (m_teamFrame[i] != null) {
					m_teamFrame[i].set_visible(true);
					m_teamFrame[i].set_visible_tank(true);
				}
			}
		}
	}

	//=================================================================
	//
	public override void update()
	{
		if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.TEAM_OK ) {
			Menu.SetTutorialButton( menu_prefab.FindObject( "btn_tmslct_go" ) );
		}
		// Null slots count as ready, so input waits only on frames that exist. Example: three
		// slots with frames [ended, null, running] give 2 ready, so update returns early.
		int ready_team = 0;
		for ( int i = 0 ; i < kTEAM_COUNT ; i ++ )
		{	if ( m_teamFrame[i] == null)
			{	ready_team ++;}
			else if ( m_teamFrame[i].end == true)
			{	ready_team ++;}
		}
		if ( kTEAM_COUNT != ready_team ) return;
		
		switch ( InputManager.GetTouchBtnId(false) )
		{
		case 0:
			// 何もしない
			break;
			
		case Menu.TOUCH.TEAM_PREV :
			if ( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
				// TEAM_PREV passes +1 and TEAM_NEXT passes -1 to team_change_button.
				team_change_button(1);
				break;
			}
			break;

		case Menu.TOUCH.TEAM_NEXT:
			if ( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
				team_change_button(-1);
				break;
			}
			break;

		default:
			break;
		}
		if ( m_bConfirmMode == false ) {
			InputManager.FLICK_INPUT			flick		= InputManager.GetFlick();
			if(flick == InputManager.FLICK_INPUT.RIGHT)			// フリックで前のチームへ
			{
				SoundManager.RawPlaySE( SPKG_L.SE_FLICK );
				team_change_button(-1);
			}
			if(flick == InputManager.FLICK_INPUT.LEFT)			// フリックで次のチームへ
			{
				SoundManager.RawPlaySE( SPKG_L.SE_FLICK );
				team_change_button(1);
			}
		}

	}
//===========================================
	void create_teamtank(bool pIsInit)
	{
		// A frame is made for a slot with a member or a tank, and always for slots 0 and 3;
		// base_id counts only frames created, so they get consecutive positions. Example: only
		// slot 0 used, with rental, gives slot 0 base 0 and slot 3 base 1.
		S_TEAM team = UserWork.CurrentTeam;
		m_teamFrame = new CUiGarageTeamSelectTopCharaFrame[kTEAM_COUNT];
		int base_id = 0;
		for ( int i = 0 ; i < kTEAM_COUNT ; i ++)
		{
			if(team.member[i] != -1 ||
			   team.tank[i] != -1 ||
			   i == 0 ||
			   i == 3 )	{
				m_teamFrame[i] = new CUiGarageTeamSelectTopCharaFrame();
				m_teamFrame[i].initialize(i,base_id,pIsInit);
				base_id ++;
			}
		}
	}
	void destroy_teamtank()
	{
		if ( m_teamFrame != null ) {
			for ( int i = 0 ; i < kTEAM_COUNT ; i ++){
				if ( m_teamFrame[i] != null){
					m_teamFrame[i].release();
					// Nulling each slot lets update count it as ready until a new frame replaces
					// it.
					m_teamFrame[i] = null;
				}
			}
		}
	}
	void team_change_button( int pValue)
	{
		// Frames read the current team, so they are destroyed before the id changes and rebuilt
		// after it.
		destroy_teamtank();
		// The new id is UT.Repeat applied to the current id plus pValue, with the arguments 0 and
		// 5.
		UserWork.CurrentTeamId	=	UT.Repeat(UserWork.CurrentTeamId+pValue,0,5);
		create_teamtank(false);

		m_Num[(int)eNUM_ID.TEAM				].SetNum(UserWork.CurrentTeamId+1);

		set_text_team_name();
		int kCombatPower	= UserWork.calcTeamCombatPower();
		if ( UserWork.RentalInfo != null)
		{
			kCombatPower	+=	UserWork.calcCombatPower(100);
		}
		m_Text[(int)(eTEXT_ID.TEXT_TEAM_SENTOURYOKU)].SetText(kCombatPower);
	}
	void set_text_team_name()
	{
		string teamname = UserWork.CurrentTeam.name;

		// A team with no name is shown as チーム plus its 1-based id; id 2 gives チーム3.
		if ( teamname == null)
		{
			teamname = "チーム"+(UserWork.CurrentTeamId+1);
		}
		m_Text[(int)(eTEXT_ID.TEXT_TEAM_NAME)].SetText(teamname);
	}
}
