/*
 * Fills a rental-character detail panel from the character whose serial is in
 * UserWork.CurrentPreviewrCharaSerial, plus the name and gold of a friend picked from one of
 * several sources. initialize sets defaults, builds the upper-body display and registers the
 * prefab. load names the asset, create instantiates it and binds objects, numbers and texts by
 * name, and release_after undoes all of that. m_chara_type selects which routine set_chara_status
 * uses. m_cur_index remembers the row, so create and start_in_after can draw it once the prefab
 * exists. Each display routine ends in chara_skill, which fills the three skill slots.
 */
using System;
using UnityEngine;

public class CUiGarageFriendCheckCharaD : CUiPrefab
{
	/// <summary>
	/// Values index menu_object and must match the FindList entries in create; MAX sizes the array,
	/// 13 slots.
	/// </summary>
	private enum eOBJECT_ID
	{
		WINDOW,			// ウィンドウ
		FRIEND_ICON,	// フレンドアイコン
		SLASH,			// スラッシュ
		CHARA_BG, CHARA_FL,// 同僚キャラクター
		BTN_CHARA_UP,	// キャラ強化ボタン
		EXP_GAUGE,		// 経験値ゲージ
		SKILL_01,		// スキル着色
		SKILL_02,
		SKILL_03,
		SKILL_LV_01,	// スキルレベル着色
		SKILL_LV_02,
		SKILL_LV_03,
		MAX,
	}

	/// <summary>
	/// TEXT_SKILL_01 to _03 must stay 0 to 2, since chara_skill addresses the skill names through
	/// the literal positions 0, 1 and 2.
	/// </summary>
	private enum eTEXT_ID
	{
		TEXT_SKILL_01,		// スキル名
		TEXT_SKILL_02,
		TEXT_SKILL_03,
		TEXT_KURUMA,		// レンタル車名
		TEXT_USER_NAME,		// ユーザー名
		TEXT_KATAGAKI,		// 称号
		TEXT_CHARA_NAME,	// キャラクター名
		TEXT_JOB_NAME,		// 職業名
		TEXT_RARTY,			// キャラクターレアリティ名
		TEXT_LV_NUM,		// キャラクターレベル	
		TEXT_EXP_NUM,		// 経験値
		TEXT_NEXT_EXP,		// 次の経験地
		TEXT_WAN_NUM,		// 頑丈
		TEXT_SOU_NUM,		// 走行
		TEXT_OTOKO_NUM,		// 男気
		TEXT_SENN_NUM,		// 戦闘
		TEXT_UNN_NUM,		// 運転
		TEXT_BUKI_NUM,		// 武器
		TEXT_G_NUM,			// G数
		MAX,
	}
	/// <summary>
	/// NUM_SKILL_01 to _03 must likewise stay 0 to 2 for chara_skill's numskillpos table; the last
	/// two entries show the row number and the total.
	/// </summary>
	private enum eNUM_ID
	{
		NUM_SKILL_01,	// スキルレベル連番1
		NUM_SKILL_02,	// スキルレベル連番2
		NUM_SKILL_03,	// スキルレベル連番3
		NUM_CURRENT_TOP,// お友達リスト連番1
		NUM_MAX_TOP,	// お友達リスト連番2
		MAX,
	}
	/// <summary>
	/// FRIEND reads CUiScroll's list, SINSEI reads UserWork.Friends with status 3, HENKYAKU
	/// reads henkyaku_data, and any other value reads UserWork.RentalSearchFriends.
	/// </summary>
	enum eCHARA_TYPE : int
	{
		FRIEND,
		SINSEI,
		RENTAL,
		HENKYAKU,
	}
	
	/// <summary>
	/// Upper-body view created in initialize on LAYER.USER_3 and freed in release_after; every
	/// display routine passes it the preview serial.
	/// </summary>
	CUiGarageCharaTopFullUp cur_chara_top_full = null;

	TextureNum[] m_num = new TextureNum[ (int)eNUM_ID.MAX ];
	Text[] m_text = new Text[ (int)eTEXT_ID.MAX ];	// テキスト関連

	/// <summary>
	/// -1 means no row has been chosen yet; set_chara_status stores a row only when it is
	/// non-negative.
	/// </summary>
	int	m_cur_index = 0;		// 何番目のフレンドか
	/// <summary>
	/// Total shown beside the row number; set_select_max ignores values under 1, so the total stays
	/// 0 until a valid value is set.
	/// </summary>
	int	m_max_index = 0;		// フレンドの総数
	
	/// <summary>
	/// One of eCHARA_TYPE, FRIEND by default, and changed only through the set_chara_type_*
	/// methods.
	/// </summary>
	int m_chara_type = 0;
	// イニシャライズ
	public override void initialize()
	{
		m_cur_index = -1;
		m_max_index = 0;
		m_chara_type = (int)eCHARA_TYPE.FRIEND;
		
		// 上半身フル表示
		cur_chara_top_full = new CUiGarageCharaTopFullUp();
		cur_chara_top_full.initialize( LAYER.USER_3, 7 );
		
		// 登録
		CUiManager.add_prefab( this );
	}

	public override void load()
	{
		// This asset name must match create_object in create and release_file in release_after.
		CUiManager.load_file( "rental_chara_nakami","textmesh" );
	}
	
	//--------------------------------------------------------------------
	// ウィンドウ作成
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "rental_chara_nakami" );
		
		// メニューオブジェクト
		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];

		// Each FindList pairs an eOBJECT_ID slot with the name of a child object inside the
		// instantiated prefab.
		FindList.Set( menu_prefab,ref menu_object, new FindList[]{
			new FindList( (int)eOBJECT_ID.WINDOW,			"win_rental_char" ),		// 全体ウィンドウ
			new FindList( (int)eOBJECT_ID.FRIEND_ICON,		"frieL_aninashiui" ),		// フレンドの顔
			new FindList( (int)eOBJECT_ID.SLASH,			"slush" ),					// スラッシュ
			
			new FindList( (int)eOBJECT_ID.CHARA_BG,			"waku_char_bg" ),			// 大立ち絵の背景
			new FindList( (int)eOBJECT_ID.CHARA_FL,			"waku_char_fuchi" ),		// 大立ち絵の背景
			
			new FindList( (int)eOBJECT_ID.BTN_CHARA_UP,		"btn_char_plus" ),			// キャラ強化ボタン
			new FindList( (int)eOBJECT_ID.EXP_GAUGE,		"expber_02" ),				// 経験値ゲージ
			
			new FindList( (int)eOBJECT_ID.SKILL_01,			"btn_char_skill01" ),			// スキル画像選択
			new FindList( (int)eOBJECT_ID.SKILL_02,			"btn_char_skill02" ),
			new FindList( (int)eOBJECT_ID.SKILL_03,			"btn_char_skill03" ),
			
			new FindList( (int)eOBJECT_ID.SKILL_LV_01,		"text_skilllevel_right01" ),	// スキルLv選択
			new FindList( (int)eOBJECT_ID.SKILL_LV_02,		"text_skilllevel_right02" ),
			new FindList( (int)eOBJECT_ID.SKILL_LV_03,		"text_skilllevel_right03" ),
		} );

		// ナンバー
		m_num[ (int)eNUM_ID.NUM_SKILL_01 ] = TextureNum.Find( menu_prefab, "rental_skillLv01" );				// スキルレベル
		m_num[ (int)eNUM_ID.NUM_SKILL_02 ] = TextureNum.Find( menu_prefab, "rental_skillLv02" );				// スキルレベル
		m_num[ (int)eNUM_ID.NUM_SKILL_03 ] = TextureNum.Find( menu_prefab, "rental_skillLv03" );				// スキルレベル
		m_num[ (int)eNUM_ID.NUM_CURRENT_TOP ] = TextureNum.Find( menu_prefab,"text_rentaltopnum_bunshi" );		// フレンドリスト　現在位置
		m_num[ (int)eNUM_ID.NUM_MAX_TOP ] = TextureNum.Find( menu_prefab,"text_rentaltopnum_bunbo" );			// フレンドリスト　最大値
		
		// テキスト
		FindList.Text( menu_prefab,ref m_text, new FindList[]{
			new FindList( (int)eTEXT_ID.TEXT_SKILL_01,		"rental_skillname01" ), 	// スキル01
			new FindList( (int)eTEXT_ID.TEXT_SKILL_02,		"rental_skillname02" ),
			new FindList( (int)eTEXT_ID.TEXT_SKILL_03,		"rental_skillname03" ),
			new FindList( (int)eTEXT_ID.TEXT_KURUMA,		"rental_kurumaname" ),		// レンタルカー名
			new FindList( (int)eTEXT_ID.TEXT_USER_NAME,		"rental_username" ),		// ユーザー名
			new FindList( (int)eTEXT_ID.TEXT_KATAGAKI,		"rental_chara_katagaki" ),	// 称号
			new FindList( (int)eTEXT_ID.TEXT_CHARA_NAME,	"rental_chara_name" ),		// キャラクター名
			new FindList( (int)eTEXT_ID.TEXT_JOB_NAME,		"rental_chara_jobname" ),	// 職業名
			new FindList( (int)eTEXT_ID.TEXT_RARTY,			"rental_chara_rarty" ),		// レアリティ
			new FindList( (int)eTEXT_ID.TEXT_LV_NUM,		"rental_chara_Lvnum" ),		// キャラクターレベル
			new FindList( (int)eTEXT_ID.TEXT_EXP_NUM,		"rental_exp_num" ),			// 経験値
			new FindList( (int)eTEXT_ID.TEXT_NEXT_EXP,		"charapage_UpExpnum" ),		// 次の経験地
			new FindList( (int)eTEXT_ID.TEXT_WAN_NUM,		"rental_power_num" ),		// スピード
			new FindList( (int)eTEXT_ID.TEXT_SOU_NUM,		"rental_speed_num" ),		// アクセル
			new FindList( (int)eTEXT_ID.TEXT_OTOKO_NUM,		"rental_man_num" ),			// オトコ
			new FindList( (int)eTEXT_ID.TEXT_SENN_NUM,		"rental_fightlv_num" ),		// 戦闘
			new FindList( (int)eTEXT_ID.TEXT_UNN_NUM,		"rental_drivelv_num" ),		// 運転
			new FindList( (int)eTEXT_ID.TEXT_BUKI_NUM,		"rental_weaponlv_num" ),	// 武器
			new FindList( (int)eTEXT_ID.TEXT_G_NUM,			"rental_rentalG_num" ),		// レンタルG
		} );

		// ナンバー
		m_num[ (int)eNUM_ID.NUM_SKILL_01 ].SetNum(0, null);
		m_num[ (int)eNUM_ID.NUM_SKILL_02 ].SetNum(0, null);
		m_num[ (int)eNUM_ID.NUM_SKILL_03 ].SetNum(0, null);
		
		// A row chosen before create is drawn now. With no row, only HENKYAKU draws, from
		// UserWork.RentalInfo, and only this path also hides SLASH.
		if( m_cur_index >= 0 ){
			set_chara_status( m_cur_index );
		}else if( m_chara_type == (int)eCHARA_TYPE.HENKYAKU ){
			set_henykaku_chara();
			menu_object[ (int)eOBJECT_ID.SLASH ].SetVisible( false );
		}
	}
	
	public override void start_in_before()
	{
		// Before the panel comes in, the skill-level images are stopped, and the chara-up button
		// and skill images are set to clip "Take 001".
		menu_object[ (int)eOBJECT_ID.SKILL_LV_01 ].StopAnim( false );
		menu_object[ (int)eOBJECT_ID.SKILL_LV_02 ].StopAnim( false );
		menu_object[ (int)eOBJECT_ID.SKILL_LV_03 ].StopAnim( false );
		
		menu_object[ (int)eOBJECT_ID.BTN_CHARA_UP ].SetAnimClip( "Take 001", false );
		
		menu_object[ (int)eOBJECT_ID.SKILL_01 ].SetAnimClip( "Take 001", false );
		menu_object[ (int)eOBJECT_ID.SKILL_02 ].SetAnimClip( "Take 001", false );
		menu_object[ (int)eOBJECT_ID.SKILL_03 ].SetAnimClip( "Take 001", false );
	}
	
	public override void start_in_after()
	{
		// Redraws with the same rules as create, then disables touch on the three skill images, so
		// they are shown but do not react.
		if( m_cur_index >= 0 ){
			set_chara_status( m_cur_index );
		}else if( m_chara_type == (int)eCHARA_TYPE.HENKYAKU ){
			set_henykaku_chara();
		}

		menu_object[ (int)eOBJECT_ID.SKILL_01 ].SetTouchEnabled(false);	// スキル無効
		menu_object[ (int)eOBJECT_ID.SKILL_02 ].SetTouchEnabled(false);
		menu_object[ (int)eOBJECT_ID.SKILL_03 ].SetTouchEnabled(false);
	}

	// 終了
	public override void release_after()
	{
		// Undoes initialize, load and create: unregisters the prefab, releases the asset, frees
		// the upper-body view and deletes the instance.
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file( "rental_chara_nakami" );

		if( cur_chara_top_full != null ){
			cur_chara_top_full.release();
			cur_chara_top_full = null;
		}

		menu_prefab.Delete();
	}
	
	public override void update()
	{
	}
	
	//--------------------------------------------------------------------
	private void chara_status( int index )
	{
		// numの数字を変更
		m_num[ (int)eNUM_ID.NUM_CURRENT_TOP ].SetNum( index + 1,null);
		// The counters show the 1-based row over m_max_index; for example, index 2 with a total of
		// 7 shows 3 and 7. They are set before the serial check, so with no valid serial the rest
		// of the panel keeps what it showed last.
		m_num[ (int)eNUM_ID.NUM_MAX_TOP ].SetNum( m_max_index,null);
		
		if( UserWork.CurrentPreviewrCharaSerial <= 0 ){
			return;
		}
		
		// 上半身表示
		cur_chara_top_full.set_texture_chara_serial( UserWork.CurrentPreviewrCharaSerial );
		
		// Character stats come from the preview serial and the car name from valnetor.GDTank(110);
		// the friend row below is read only for its user name and gold.
		valnetor.GDChara chara= new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);
		valnetor.GDTank tank = new valnetor.GDTank(110);
		
		AGFriend friend = CUiScroll.get_friend_list()[index];
		
		// テキスト設定
		m_text[ (int)eTEXT_ID.TEXT_KURUMA ].SetText( tank.Name );		// 車名
		m_text[ (int)eTEXT_ID.TEXT_USER_NAME ].SetText( friend.glory_history.user_name );		// ユーザー名
		
		m_text[ (int)eTEXT_ID.TEXT_KATAGAKI ].SetText( chara.Title + chara.Name );		// 称号？
		
		m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetText( "" ); m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetVisible( false );	// キャラクター名(表示しない)
		m_text[ (int)eTEXT_ID.TEXT_JOB_NAME ].SetText( chara.JobName() );		// 職業名
		m_text[ (int)eTEXT_ID.TEXT_RARTY ].SetText( chara.RareName() );		// レアリティ
		
		m_text[ (int)eTEXT_ID.TEXT_LV_NUM ].SetText( chara.Level.ToString() );		// キャラクターレベル
	
		m_text[ (int)eTEXT_ID.TEXT_EXP_NUM ].SetText( chara.CalcCumulativeExp().ToString() );	// 累計経験値
		m_text[ (int)eTEXT_ID.TEXT_NEXT_EXP ].SetText( chara.CalcNextExp().ToString() );		// 次の経験地
	
		float exp_scale = 0;
		if( chara.Level < 99 ){
			// The gauge fill is Experience divided by the table entry for the current Level; for
			// example, 150 of 600 gives 0.25. From level 99 up, the table is not read and the
			// gauge is set to 0.
			exp_scale = (float)(chara.Experience)/(float)(DATA.CHARACTER_EXP[(int)chara.Level].exp);
		}
		menu_object[ (int)eOBJECT_ID.EXP_GAUGE ].SetSclX( exp_scale );
	
		// ステータス数字
		m_text[ (int)eTEXT_ID.TEXT_WAN_NUM ].SetText( (int)chara.CalcAttack() );				// 頑丈	白
		m_text[ (int)eTEXT_ID.TEXT_SOU_NUM ].SetText( (int)chara.CalcAgility() );				// 走行
		m_text[ (int)eTEXT_ID.TEXT_OTOKO_NUM ].SetText( (int)chara.Manliness );		// 男気
		m_text[ (int)eTEXT_ID.TEXT_SENN_NUM ].SetText( (int)chara.CalcBattleLv() );			// 戦闘
		m_text[ (int)eTEXT_ID.TEXT_UNN_NUM ].SetText( (int)chara.CalcDriveLv() );				// 運転
		m_text[ (int)eTEXT_ID.TEXT_BUKI_NUM ].SetText( (int)chara.CalcWeaponLv() );			// 武器
		
		m_text[ (int)eTEXT_ID.TEXT_G_NUM ].SetText( friend.another_rental.gold );		// ゴールド
	
		// The portrait path pads chara.Picture to three digits, so 12 gives icon_charabig012; the
		// other routines build it with UT.GetCharaBigPath instead.
		String charaName = String.Format("{0:D3}", chara.Picture);
		GameObject fram = menu_prefab.FindObject ("waku_chara01");
		UT.SetTexture( fram, CUiManager.create_texture("ui_tex/tex_icon_chara/icon_charabig" + charaName) );
		
		// キャラクター背景
		menu_object[ (int)eOBJECT_ID.CHARA_BG ].SetUV(chara.Rarity,0);
		// chara.Rarity is the first SetUV argument for both the background and the frame.
		menu_object[ (int)eOBJECT_ID.CHARA_FL ].SetUV(chara.Rarity,0);
		
		// スキル
		chara_skill();
	}

	private void henkyaku( int index )
	{
		// 連番
		int cur_index = 0;
		// The row number counts status-3 entries up to index, so statuses {3, 1, 3} with index 2
		// give 2. The break fires only when Friends[index] itself has status 3; otherwise every
		// status-3 entry is counted.
		for(int i=0;i<UserWork.Friends.Length;i++){
			if( UserWork.Friends[i].status == 3 ){
				cur_index++;
				if( i == index )
					break;
			}
		}
		
		// アイコン変更
		menu_object[ (int)eOBJECT_ID.FRIEND_ICON ].SetUV(0, 1);
				
		// numの数字を変更
		m_num[ (int)eNUM_ID.NUM_CURRENT_TOP ].SetNum( cur_index,null);
		m_num[ (int)eNUM_ID.NUM_MAX_TOP ].SetNum( m_max_index,null);
		
		// キャラ表示
		cur_chara_top_full.set_texture_chara_serial( UserWork.CurrentPreviewrCharaSerial );
		
		valnetor.GDChara chara= new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);
		valnetor.GDTank tank = new valnetor.GDTank(110);
		
		// The friend comes straight from UserWork.Friends[index], not from the scroll list.
		AGFriend friend = UserWork.Friends[index];

		// テキスト設定
		m_text[ (int)eTEXT_ID.TEXT_KURUMA ].SetText( tank.Name );		// 車名
		m_text[ (int)eTEXT_ID.TEXT_USER_NAME ].SetText( friend.glory_history.user_name );		// ユーザー名
		
		m_text[ (int)eTEXT_ID.TEXT_KATAGAKI ].SetText( chara.Title + chara.Name );		// 称号？
		
		m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetText( "" ); m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetVisible( false );	// キャラクター名(表示しない)
		m_text[ (int)eTEXT_ID.TEXT_JOB_NAME ].SetText( chara.JobName() );		// 職業名
		m_text[ (int)eTEXT_ID.TEXT_RARTY ].SetText( chara.RareName() );		// レアリティ
		
		m_text[ (int)eTEXT_ID.TEXT_LV_NUM ].SetText( chara.Level.ToString() );		// キャラクターレベル
	
		m_text[ (int)eTEXT_ID.TEXT_EXP_NUM ].SetText( chara.CalcCumulativeExp().ToString() );	// 累計経験値
		m_text[ (int)eTEXT_ID.TEXT_NEXT_EXP ].SetText( chara.CalcNextExp().ToString() );		// 次の経験地
	
		float exp_scale = 0;
		if( chara.Level < 99 ){
			exp_scale = (float)(chara.Experience)/(float)(DATA.CHARACTER_EXP[(int)chara.Level].exp);
		}
		menu_object[ (int)eOBJECT_ID.EXP_GAUGE ].SetSclX( exp_scale );
	
		// ステータス数字
		m_text[ (int)eTEXT_ID.TEXT_WAN_NUM ].SetText( (int)chara.CalcAttack() );				// 頑丈	白
		m_text[ (int)eTEXT_ID.TEXT_SOU_NUM ].SetText( (int)chara.CalcAgility() );				// 走行
		m_text[ (int)eTEXT_ID.TEXT_OTOKO_NUM ].SetText( (int)chara.Manliness );		// 男気
		m_text[ (int)eTEXT_ID.TEXT_SENN_NUM ].SetText( (int)chara.CalcBattleLv() );			// 戦闘
		m_text[ (int)eTEXT_ID.TEXT_UNN_NUM ].SetText( (int)chara.CalcDriveLv() );				// 運転
		m_text[ (int)eTEXT_ID.TEXT_BUKI_NUM ].SetText( (int)chara.CalcWeaponLv() );			// 武器
		
		m_text[ (int)eTEXT_ID.TEXT_G_NUM ].SetText( friend.another_rental.gold );		// ゴールド
	
		GameObject fram = menu_prefab.FindObject ("waku_chara01");
		UT.SetTexture( fram, CUiManager.create_texture( UT.GetCharaBigPath( UserWork.CurrentPreviewrCharaSerial )) );
		
		// キャラクター背景
		menu_object[ (int)eOBJECT_ID.CHARA_BG ].SetUV(chara.Rarity,0);
		menu_object[ (int)eOBJECT_ID.CHARA_FL ].SetUV(chara.Rarity,0);
		
		// スキル
		chara_skill();
	}
	
	private void rental( int index )
	{
		// index selects into UserWork.RentalSearchFriends, and the total shown is RentalSearchFriends.Length, not m_max_index.
		AGFriend friend = UserWork.RentalSearchFriends[index];
		
		// numの数字を変更
		m_num[ (int)eNUM_ID.NUM_CURRENT_TOP ].SetNum( index + 1,null);
		m_num[ (int)eNUM_ID.NUM_MAX_TOP ].SetNum( UserWork.RentalSearchFriends.Length, null);
		
		// アイコン変更
		if(friend.status == 1){
			// Status 1 selects icon UV (0, 0); any other status selects (0, 1).
			menu_object[ (int)eOBJECT_ID.FRIEND_ICON ].SetUV(0, 0);
		}else{
			menu_object[ (int)eOBJECT_ID.FRIEND_ICON ].SetUV(0, 1);
		}
		
		// With no preview serial, this stops after the counters and icon and leaves the rest of
		// the panel as it was.
		if( UserWork.CurrentPreviewrCharaSerial <= 0 ){
			return;
		}
		
		// キャラ表示
		cur_chara_top_full.set_texture_chara_serial( UserWork.CurrentPreviewrCharaSerial );
		
		valnetor.GDChara chara= new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);
		valnetor.GDTank tank = new valnetor.GDTank(110);

		// テキスト設定
		m_text[ (int)eTEXT_ID.TEXT_KURUMA ].SetText( tank.Name );		// 車名
		m_text[ (int)eTEXT_ID.TEXT_USER_NAME ].SetText(friend.glory_history.user_name );		// ユーザー名
		
		m_text[ (int)eTEXT_ID.TEXT_KATAGAKI ].SetText( chara.Title + chara.Name );		// 称号？
		
		m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetText( "" ); m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetVisible( false );	// キャラクター名(表示しない)
		m_text[ (int)eTEXT_ID.TEXT_JOB_NAME ].SetText( chara.JobName() );		// 職業名
		m_text[ (int)eTEXT_ID.TEXT_RARTY ].SetText( chara.RareName() );		// レアリティ
		
		m_text[ (int)eTEXT_ID.TEXT_LV_NUM ].SetText( chara.Level.ToString() );		// キャラクターレベル
	
		m_text[ (int)eTEXT_ID.TEXT_EXP_NUM ].SetText( chara.CalcCumulativeExp().ToString() );	// 累計経験値
		m_text[ (int)eTEXT_ID.TEXT_NEXT_EXP ].SetText( chara.CalcNextExp().ToString() );		// 次の経験地
	
		float exp_scale = 0;
		if( chara.Level < 99 ){
			exp_scale = (float)(chara.Experience)/(float)(DATA.CHARACTER_EXP[(int)chara.Level].exp);
		}
		menu_object[ (int)eOBJECT_ID.EXP_GAUGE ].SetSclX( exp_scale );

		// ステータス数字
		m_text[ (int)eTEXT_ID.TEXT_WAN_NUM ].SetText( (int)chara.CalcAttack() );				// 頑丈	白
		m_text[ (int)eTEXT_ID.TEXT_SOU_NUM ].SetText( (int)chara.CalcAgility() );				// 走行
		m_text[ (int)eTEXT_ID.TEXT_OTOKO_NUM ].SetText( (int)chara.Manliness );		// 男気
		m_text[ (int)eTEXT_ID.TEXT_SENN_NUM ].SetText( (int)chara.CalcBattleLv() );			// 戦闘
		m_text[ (int)eTEXT_ID.TEXT_UNN_NUM ].SetText( (int)chara.CalcDriveLv() );				// 運転
		m_text[ (int)eTEXT_ID.TEXT_BUKI_NUM ].SetText( (int)chara.CalcWeaponLv() );			// 武器
		
		m_text[ (int)eTEXT_ID.TEXT_G_NUM ].SetText( friend.another_rental.gold );		// ゴールド
		
		// キャラクター画像
		GameObject fram = menu_prefab.FindObject ("waku_chara01");
		UT.SetTexture( fram, CUiManager.create_texture( UT.GetCharaBigPath( UserWork.CurrentPreviewrCharaSerial )) );
		
		// キャラクター背景
		menu_object[ (int)eOBJECT_ID.CHARA_BG ].SetUV(chara.Rarity,0);
		menu_object[ (int)eOBJECT_ID.CHARA_FL ].SetUV(chara.Rarity,0);
		
		// スキル
		chara_skill();
	}
	
	public void set_henykaku_chara()
	{
		// Reads the single friend in UserWork.RentalInfo rather than any list; when none is set,
		// the panel is left unchanged.
		AGFriend friend = UserWork.RentalInfo.friend;
		
		if( friend == null ){
			return;
		}
		
		// アイコン変更
		if(friend.status == 1){
			menu_object[ (int)eOBJECT_ID.FRIEND_ICON ].SetUV(0, 0);
		}else{
			menu_object[ (int)eOBJECT_ID.FRIEND_ICON ].SetUV(0, 1);
		}

		// numの数字を変更
		m_num[ (int)eNUM_ID.NUM_CURRENT_TOP ].SetVisible(false);
		m_num[ (int)eNUM_ID.NUM_MAX_TOP ].SetVisible(false);

		// 上半身表示
		cur_chara_top_full.set_texture_chara_serial( UserWork.CurrentPreviewrCharaSerial );

		valnetor.GDChara chara= new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);
		valnetor.GDTank tank = new valnetor.GDTank(110);

		// テキスト設定
		m_text[ (int)eTEXT_ID.TEXT_KURUMA ].SetText( tank.Name );		// 車名
		m_text[ (int)eTEXT_ID.TEXT_USER_NAME ].SetText( friend.glory_history.user_name );		// ユーザー名
		
		m_text[ (int)eTEXT_ID.TEXT_KATAGAKI ].SetText( chara.Title + chara.Name );		// 称号？
		
		m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetText( "" ); m_text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetVisible( false );	// キャラクター名(表示しない)
		m_text[ (int)eTEXT_ID.TEXT_JOB_NAME ].SetText( chara.JobName() );		// 職業名
		m_text[ (int)eTEXT_ID.TEXT_RARTY ].SetText( chara.RareName() );		// レアリティ
		
		m_text[ (int)eTEXT_ID.TEXT_LV_NUM ].SetText( chara.Level.ToString() );		// キャラクターレベル
		
		m_text[ (int)eTEXT_ID.TEXT_EXP_NUM ].SetText( chara.CalcCumulativeExp().ToString() );	// 累計経験値
		m_text[ (int)eTEXT_ID.TEXT_NEXT_EXP ].SetText( chara.CalcNextExp().ToString() );		// 次の経験地
		
		float exp_scale = 0;
		if( chara.Level < 99 ){
			exp_scale = (float)(chara.Experience)/(float)(DATA.CHARACTER_EXP[(int)chara.Level].exp);
		}
		menu_object[ (int)eOBJECT_ID.EXP_GAUGE ].SetSclX( exp_scale );
		
		// ステータス数字
		m_text[ (int)eTEXT_ID.TEXT_WAN_NUM ].SetText( (int)chara.CalcAttack() );				// 頑丈	白
		m_text[ (int)eTEXT_ID.TEXT_SOU_NUM ].SetText( (int)chara.CalcAgility() );				// 走行
		m_text[ (int)eTEXT_ID.TEXT_OTOKO_NUM ].SetText( (int)chara.Manliness );		// 男気
		m_text[ (int)eTEXT_ID.TEXT_SENN_NUM ].SetText( (int)chara.CalcBattleLv() );			// 戦闘
		m_text[ (int)eTEXT_ID.TEXT_UNN_NUM ].SetText( (int)chara.CalcDriveLv() );				// 運転
		m_text[ (int)eTEXT_ID.TEXT_BUKI_NUM ].SetText( (int)chara.CalcWeaponLv() );			// 武器
		
		m_text[ (int)eTEXT_ID.TEXT_G_NUM ].SetText( friend.another_rental.gold );		// ゴールド
		
		GameObject fram = menu_prefab.FindObject ("waku_chara01");
		UT.SetTexture( fram, CUiManager.create_texture( UT.GetCharaBigPath( UserWork.CurrentPreviewrCharaSerial )) );

		// キャラクター背景
		menu_object[ (int)eOBJECT_ID.CHARA_BG ].SetUV(chara.Rarity,0);
		menu_object[ (int)eOBJECT_ID.CHARA_FL ].SetUV(chara.Rarity,0);
		
		// スキル
		chara_skill();
	}
	
	// スキル
	private void chara_skill()
	{
		// Skills are read from a new GDChara built from the same preview serial the caller used.
		valnetor.GDChara chara= new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);

		// スキル1,2,3の位置
		int[] textskillpos = { 0, 1, 2 };
		int[] numskillpos = { 0, 1, 2 };

		// The four tables map slot i to its text, number, skill image and level image; each holds
		// three entries, one per slot.
		int[] imgskill = { (int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03 };
		int[] imgsill_level = { (int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02, (int)eOBJECT_ID.SKILL_LV_03 };
		
		_CHARACTER_T.Skill[] skill = chara.Skills;

		for(int i=0,max_slot=skill.Length;i<max_slot;++i){
			// An id of 0 marks an empty slot: the name becomes "スロット" plus the 1-based slot
			// number, so slot index 1 gives "スロット2", and the level number and level image are
			// hidden.
			if( skill[i].id == 0 ){
				m_text[ textskillpos[i] ].SetText("スロット" + (i+1));
				
				m_num[ numskillpos[i] ].SetVisible( false );
				
				menu_object[ imgskill[i] ].SetUV(0, 4);
				menu_object[ imgsill_level[i] ].SetVisible( false );
			}else{
				// A filled slot shows the skill's name from DATA.SKIL_DATA and an image row chosen
				// by GetSkillType().
				menu_object[ imgsill_level[i] ].SetVisible( true );
				
				m_text[textskillpos[i]].SetVisible(true);
				m_text[textskillpos[i]].SetText( DATA.SKIL_DATA[(int)skill[i].id].name );
				
				menu_object[ imgskill[i] ].SetUV(0, skill[i].GetSkillType());
				
				// At level 10 the number is hidden and level image UV (0, 1) is shown; any other
				// level is printed, with UV (0, 0).
				if(skill[i].lv == 10){
					m_num[ numskillpos[i] ].SetVisible(false);
					menu_object[ imgsill_level[i] ].SetUV(0, 1);
				}else{
					m_num[ numskillpos[i] ].SetNum(skill[i].lv, null);
					m_num[ numskillpos[i] ].m_obj.SetVisible( true );
					menu_object[ imgsill_level[i] ].SetUV(0, 0);
				}
			}
		}
	}
	
	// キャラステータス切り替え
	public void set_chara_status(int index)
	{
		// キャラクター情報でも変えよっか・・・
		if( index >= 0 ){
			// A negative index keeps the stored row, so set_chara_status(-1) just redraws it.
			m_cur_index = index;
		}
		
		// Before create, only the row is stored, and create or start_in_after draw it later.
		// SINSEI goes to henkyaku; RENTAL and HENKYAKU both go to rental, because only create and
		// start_in_after send HENKYAKU to set_henykaku_chara, and only while m_cur_index is -1.
		if( menu_prefab != null ){		// プレハブが読み込まれているなら
			if( m_chara_type == (int)eCHARA_TYPE.FRIEND )
				chara_status( m_cur_index );
			else if( m_chara_type == (int)eCHARA_TYPE.SINSEI )
				henkyaku( m_cur_index );
			else
				rental( m_cur_index );
		}
	}

	public void set_select_max( int index )
	{
		// Values below 1 are ignored; 0, for example, leaves the previous total.
		if( index >= 1 )
			m_max_index = index;
	}

	/// <summary>
	/// The type only changes which routine set_chara_status calls; setting it does not redraw the
	/// panel.
	/// </summary>
	public void set_chara_type_friend(){
		m_chara_type = (int)eCHARA_TYPE.FRIEND;
	}
	public void set_chara_type_sinsei(){
		m_chara_type = (int)eCHARA_TYPE.SINSEI;
	}
	public void set_chara_type_rental(){
		m_chara_type = (int)eCHARA_TYPE.RENTAL;
	}
	public void set_chara_type_henkyaku(){
		m_chara_type = (int)eCHARA_TYPE.HENKYAKU;
	}
}
