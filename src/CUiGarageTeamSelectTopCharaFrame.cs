/*
 * Shows one slot of the team-select screen: character portrait, name, job, level, vehicle name,
 * total power, SP and a 3D vehicle model, plus badges that mark the slot as unusable and why. Slot
 * indices below three read the current team's member and tank arrays, and any higher index uses
 * the rental character with vehicle id 100. load, create_after and release_after each repeat that
 * same split, so whatever is loaded is also used and released. The UI manager calls load, create
 * and create_after in turn. create hides every badge, create_after picks the ones to show through
 * check_utilize, and then end turns true.
 */
using UnityEngine;
using valnetor;

//==============================================================
/*!
 * @brief	チーム選択キャラ枠
 */
//==============================================================
public class CUiGarageTeamSelectTopCharaFrame : CUiPrefab {
	//--------------------------------------------------------------
	private int m_funou = 0;
	/// <summary>
	/// Built in create_after only when the vehicle has a first equipped part; otherwise it stays
	/// null, which is why set_tank_pos, set_visible_tank and release_after all test it first.
	/// </summary>
	private Tank m_tank = null;
	/// <summary>
	/// Below three this indexes the current team's member and tank arrays; any other value selects
	/// the rental character and vehicle 100.
	/// </summary>
	private int m_team_idx;
	/// <summary>
	/// Indexes the four-entry tank_disp_x in create_after, so it must be 0 to 3.
	/// </summary>
	private int pos_num;
	private bool m_is_create = false;
	/// <summary>
	/// Holds one row for each possible count of reason badges, 0 to 3. check_utilize takes row
	/// m_funou and gives the three badges their x positions from its columns; for example, one
	/// reason uses row 1, which puts the first badge at 90.7 and the other two at 0.
	/// </summary>
	private float[,] tank_pos = new float[4,3]{{0.0f,0.0f,0.0f},{90.7f,0.0f,0.0f},{45.6f,45.6f ,0.0f},{0.5f,0.5f,0.5f}};
	//--------------------------------------------------------------
	//	配置オブジェクト
	//--------------------------------------------------------------
	private enum eOBJECT_ID{
		WINDOW		 		=	0,
		KANOU				,	//	可能
		HUNOU				,	//	不能
		HUNOU_OBI			,	//	不能表示
		HUNOU_ICON01		,	//	不能理由
		HUNOU_ICON02		,	//	不能理由
		HUNOU_ICON03		,	//	不能理由
		NOT_SET				,	//	未設定
		JOB					,	//	職業
		CHARA				,	//	キャラ
		ICON_BG				,	//	キャラ背景
		MEM_STA				,	//	メンバーステータス
		MAX			
	}


	private enum eTEXT_ID{		
		TEXT_CHARA_NAME	=	0,
		TEXT_KURUMA		,
		TEXT_SOUGOU_NUM	,
		TEXT_SP_NUM		,
		MAX			
	}
	//--------------------------------------------------------------
	private	enum eNUM_ID{
		NUM_LV		,
		MAX
	}
	Text[] obj_text = new Text[(int)eTEXT_ID.MAX] ;
	TextureNum[] obj_num = new TextureNum[(int)eNUM_ID.MAX] ;
	//--------------------------------------------------------------
	private bool m_enable_flag;
	/// <summary>
	/// Copied from initialize's _is_not_set; when true, create_after hides both the vehicle model
	/// and the whole prefab.
	/// </summary>
	private bool m_badge_visible;
	/// <summary>
	/// Stays null when a team slot has no member, because load then skips the portrait.
	/// </summary>
	private string m_chara_tex_name;
	//--------------------------------------------------------------
	//　基本
	//--------------------------------------------------------------
	//	コンストラクタ
	public CUiGarageTeamSelectTopCharaFrame() : base(){
	}

	/// <summary>
	/// Becomes true only as create_after finishes, so callers can poll it to know the slot is fully
	/// built.
	/// </summary>
	public bool end {
		get{ return m_is_create; }
	}

	//	初期化
	public void initialize(int num,int pos,bool _is_not_set=false){
		// Registering with the manager is what later drives load, create and create_after for this
		// frame.
		CUiManager.add_prefab(this);
		m_funou = 0;
		m_enable_flag = true;
		m_badge_visible = _is_not_set;
		m_team_idx = num;
		pos_num = pos;
	}

	//	ロード
	public override void load(){
		//	プレハブ
		CUiManager.load_file("teamselect_nakami","textmesh");
		
		//	キャラ設定
		S_TEAM team = UserWork.CurrentTeam;
		
		if(m_team_idx<3){
			// A member of 0 or below means an empty slot, so no portrait is loaded and the texture
			// name stays null.
			if(team.member[m_team_idx] > 0)
			{
				m_chara_tex_name = UT.GetCharaBigPath(team.member[m_team_idx]);
				CUiManager.load_file_tex(m_chara_tex_name);
			}
			// For the vehicle, zero counts as a set id and only a negative value means none,
			// unlike the member check above.
			if(team.tank[m_team_idx] >= 0)
			{
				CUiManager.load_file_tank(team.tank[m_team_idx]);
			}
		}else{
			m_chara_tex_name = UT.GetCharaBigPath(UserWork.RentalCharaSerial);
			CUiManager.load_file_tex(m_chara_tex_name);
			CUiManager.load_file_tank(100);
		}
	}

	//	作成
	public override void create(){
		menu_prefab = CUiManager.create_object("teamselect_nakami");
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];


		FindList.Set(menu_prefab,
	             ref menu_object,
	             new FindList[]{
				new FindList((int)eOBJECT_ID.WINDOW		,"teamselct_nakami"		),
				new FindList((int)eOBJECT_ID.KANOU		,"jisoukanou"			),
				new FindList((int)eOBJECT_ID.HUNOU		,"jisoufunou"			),
				new FindList((int)eOBJECT_ID.HUNOU_OBI	,"icon_teamselect_zisoufunou"),
				new FindList((int)eOBJECT_ID.HUNOU_ICON01,"btn_teamselect_funouriyuu01"),
				new FindList((int)eOBJECT_ID.HUNOU_ICON02,"btn_teamselect_funouriyuu"),
				new FindList((int)eOBJECT_ID.HUNOU_ICON03,"btn_teamselect_funouriyuu02"),
				new FindList((int)eOBJECT_ID.NOT_SET	,"mitouroku"),
				new FindList((int)eOBJECT_ID.JOB	,"text_job"),
				new FindList((int)eOBJECT_ID.ICON_BG	,"charaBG"),
				new FindList((int)eOBJECT_ID.CHARA	,"chara"),
				new FindList((int)eOBJECT_ID.MEM_STA	,"icon_teamselect_menbericon")
				}
		);


		// The level is drawn as a texture number rather than text, so it is kept apart from
		// obj_text.
		obj_num[(int)eNUM_ID.NUM_LV] = TextureNum.Find(menu_prefab,"text_team_charalv_num");


		FindList.Text(menu_prefab,
		              ref obj_text,
		              new FindList[]{
			new FindList((int)eTEXT_ID.TEXT_CHARA_NAME	,"charaname"			),
			new FindList((int)eTEXT_ID.TEXT_KURUMA	,"kurumaname"			),
			new FindList((int)eTEXT_ID.TEXT_SOUGOU_NUM	,"garege_sougouryoku_num"),
			new FindList((int)eTEXT_ID.TEXT_SP_NUM		,"garege_sp_num")
		}
		);

		// These dash placeholders remain on screen whenever create_after finds no vehicle data.
		obj_text[(int)eTEXT_ID.TEXT_KURUMA].SetText("--------");
		obj_text[(int)eTEXT_ID.TEXT_SOUGOU_NUM].SetText("-----");
		obj_text[(int)eTEXT_ID.TEXT_SP_NUM].SetText("-----");
		// Every reason badge and the not-set label start hidden; create_after turns on only the
		// ones that apply.
		menu_object[(int)eOBJECT_ID.HUNOU_OBI].SetVisible(false);
		menu_object[(int)eOBJECT_ID.NOT_SET].SetVisible(false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON01].SetVisible(false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON02].SetVisible(false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON03].SetVisible(false);
	}
	
	//	作成後
	public override void create_after(){
		set_visible_text_all(true);
		
		S_TEAM team = UserWork.CurrentTeam;

		int chara = 0;
		int tank = 0;
		if(m_team_idx < 3){
			chara = team.member[m_team_idx];
			tank = team.tank[m_team_idx];
		}else{
			chara = UserWork.RentalCharaSerial;
			tank = 100;
		}

		valnetor.GDChara gdchara = null;
		valnetor.GDTank gdtank = null;
		// Only a positive character id gets data here, as in load.
		if(chara > 0)
		{	
			gdchara = new valnetor.GDChara(chara);
		}
		if(tank >= 0)
		{	
			gdtank = new valnetor.GDTank(tank);
		}

		//	キャラ設定
		if(gdchara != null){
			if(m_chara_tex_name != null){
				menu_object[(int)eOBJECT_ID.CHARA].SetTexture(CUiManager.create_texture(m_chara_tex_name));
			}else{
				menu_object[(int)eOBJECT_ID.CHARA].SetVisible(false);
			}
			obj_text[((int)eTEXT_ID.TEXT_CHARA_NAME)].SetText(gdchara.Name);
			menu_object[(int)eOBJECT_ID.JOB].SetUV(0,gdchara.Job);
			menu_object[(int)eOBJECT_ID.ICON_BG].SetUV(gdchara.Rarity,0);
			obj_num[(int)eNUM_ID.NUM_LV].SetNum(gdchara.Level, null);
		}else{
			obj_text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetText("---");
			menu_object[(int)eOBJECT_ID.JOB].SetVisible(false);
			obj_num[(int)eNUM_ID.NUM_LV].SetVisible(false);
		}
		// Gives one x position per pos_num, shared by the vehicle model and the frame; for
		// example, pos 2 places both at x 140.
		float[] tank_disp_x = new float[4]{-420.0f, -140.0f , 140.0f , 420.0f};
		if(gdtank != null){
			obj_text[((int)eTEXT_ID.TEXT_KURUMA)].SetText(gdtank.Name);
			obj_text[((int)eTEXT_ID.TEXT_SOUGOU_NUM)].SetText(CalcCharaPower(tank));
			obj_text[((int)eTEXT_ID.TEXT_SP_NUM)].SetText(gdtank.SpMax());
			// The 3D model is only built when the first equipped part number is nonzero.
			if(gdtank.soubi_parts[0].no != 0){
				CUiTank new_ui_tank = new CUiTank();
				new_ui_tank.initialize(LAYER.USER_1,false);
				m_tank = new_ui_tank.add_tank(tank,tank_disp_x[pos_num],-170.0f, 0f, 2.2f);
				m_tank.SetRotY(210.0f);

				if(m_badge_visible == true){
					m_tank.SetVisible(false);
				}
			}
			// Reasons are only checked when vehicle data exists; with no vehicle, the not-set
			// label replaces the usable marker below.
			if(check_utilize(m_team_idx) == false)
			{
				m_enable_flag = false;
				menu_object[(int)eOBJECT_ID.HUNOU_OBI].SetVisible(true);
				menu_object[(int)eOBJECT_ID.KANOU].SetVisible(false);
			}
		}else{
			m_enable_flag = false;
			menu_object[(int)eOBJECT_ID.NOT_SET].SetVisible(true);
			menu_object[(int)eOBJECT_ID.KANOU].SetVisible(false);
		}

		// Slot 0 keeps the prefab's default member icon, slot 3 uses UV row 2, and slots 1 and 2
		// use row 1.
		if(m_team_idx == 0)
		{
		}else 
		if(m_team_idx == 3)
		{
			menu_object[(int)eOBJECT_ID.MEM_STA].SetUV(0,2);
		}else 
		{
			menu_object[(int)eOBJECT_ID.MEM_STA].SetUV(0,1);
		}

		set_pos(tank_disp_x[pos_num],0.0f);
		menu_object[(int)eOBJECT_ID.HUNOU].SetLayer(LAYER.USER_2);	//不能理由が手前にくるようにレイヤーを変更
		menu_object[(int)eOBJECT_ID.KANOU].SetLayer(LAYER.USER_2);	//からくるップが奥にくるようにレイヤーを変更


		m_is_create = true;
		
		// Re-hides the usable marker after the layer change, covering both the check_utilize and
		// no-vehicle paths.
		if(m_enable_flag == false){
			menu_object[(int)eOBJECT_ID.KANOU].SetVisible(false);
		}
		
		menu_object[(int)eOBJECT_ID.HUNOU_ICON01].SetAnimClip("Take 001",false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON02].SetAnimClip("Take 001",false);
		menu_object[(int)eOBJECT_ID.HUNOU_ICON03].SetAnimClip("Take 001",false);
		
		set_enable_touch(true);
		mode = 6;
		
		if(m_badge_visible == true){
			menu_prefab.SetVisible(false);
		}
	}
	//	終了後　
	public override void release_after(){
		CUiManager.remove_prefab(this);
		CUiManager.release_file("teamselect_nakami");
		CUiManager.release_file_tex(m_chara_tex_name);
		if(m_team_idx <3){
			if(UserWork.CurrentTeam.tank[m_team_idx] >= 0)
			{
				CUiManager.release_file_tank(UserWork.CurrentTeam.tank[m_team_idx]);
			}
		}else{
			CUiManager.release_file_tank(100);
		}
		menu_prefab.Delete();
		if(m_tank != null){
			m_tank.Delete();
			m_tank = null;
		}
	}

	public void set_tank_pos(float x,float z){
		if(m_tank != null){
			m_tank.SetPos(x,z);
		}
	}

	public void set_visible_tank(bool vis){
		if(m_tank != null){
			m_tank.SetVisible(vis);
		}
	}

	//	総合戦闘力計算
	private int CalcCharaPower(int tank){
		// Adds up the weapon total power of the parts in equipment entries 5 to 9. Ids of zero or
		// less are skipped, so a vehicle with nothing in those entries gives 0.
		int work =0;
		valnetor.GDTank gtank = new valnetor.GDTank(tank);
		for(int i=0;i<5;i++)
		{
			int parts = gtank.gd_tank.soubi[5+i];
			if(parts>0)
			{
				_ST_ITEM item = UserWork.GetParts(parts);
				work += item.CalcWeaponTotalPower();
			}
		}
		return work;
	}
	
	//　使用可能かチェック
	private bool check_utilize(int num){
		S_TEAM team = UserWork.CurrentTeam;
		// Each failed condition below shows the badge at HUNOU_ICON01 plus m_funou, gives it a UV
		// row for its reason, and then advances m_funou. This depends on the three badge ids
		// staying consecutive in eOBJECT_ID.
		bool enable_flag = true;
		int chara = 0;
		valnetor.GDTank gtank = null;
		if(m_team_idx < 3){
			chara = team.member[m_team_idx];
			gtank = new valnetor.GDTank((int)team.tank[num]);
		}else{
			chara = UserWork.RentalCharaSerial;
			gtank = new valnetor.GDTank(100);
		}
		if( chara <= 0 ){
			enable_flag = false;
			menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetVisible(true);
			menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetUV(0,0);
			m_funou++;
		}
		// If the first part is missing, only the UV 4 badge is added and the part checks are
		// skipped. That caps the total at three badges, one per badge object, and keeps the count
		// within tank_pos's four rows.
		if(gtank.soubi_parts[0].no > 0 )
		{
			if(gtank.soubi_parts[1].no == 0 && gtank.soubi_parts[2].no == 0 )
			{
				enable_flag=false;
				menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetVisible(true);
				menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetUV(0,2);
				m_funou++;
			}
			// The weight check only runs when parts 3 or 4 are present, so a slot never shows both
			// the UV 3 and UV 1 badges.
			if(gtank.soubi_parts[3].no == 0 && gtank.soubi_parts[4].no == 0)
			{
				enable_flag=false;
				menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetVisible(true);
				menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetUV(0,3);
				m_funou++;
			}else if(gtank.IsWeightOver()){
				enable_flag=false;
				menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetVisible(true);
				menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetUV(0,1);
				m_funou++;
			}
		}else{
			enable_flag=false;
			menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetVisible(true);
			menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + m_funou].SetUV(0,4);
			m_funou++;
		}
		// m_funou now holds the number of reasons found, and it picks the tank_pos row that
		// spreads the visible badges.
		for(int i=0;i<3;i++){
			menu_object[( int )eOBJECT_ID.HUNOU_ICON01 + i].SetPosX(tank_pos[m_funou,i]);
		}
		return enable_flag;
	}

	public override void set_visible(bool vis)
	{
		// Only toggles the prefab; the vehicle model is shown and hidden separately through
		// set_visible_tank.
		if (menu_prefab != null)
		{
			menu_prefab.SetVisible(vis);
		}
	}
};
