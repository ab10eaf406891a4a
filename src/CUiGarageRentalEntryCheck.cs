/*
 * Builds one confirmation dialog for two cases: renting a friend's tank, or registering a tank of
 * the user's own. Both cases share one layout that shows user, character and tank details along
 * with a 3D tank model. set_rental_check and set_register_check may run before or after create.
 * Before the prefab exists, they only store their arguments and the is_rental mode, and create
 * replays the matching setter. After create, they write the UI at once. initialize makes a dialog
 * camera and a tank camera, and release_after removes the prefab, restores touch, deletes both
 * cameras and ends the gray fade.
 */
using UnityEngine;



public class CUiGarageRentalEntryCheck : CUiPrefab
{

    Camera				cui_camera				= null;
    Camera				tank_camera				= null;
    CUiTank				tank_obj				= null;
    /// <summary>
    /// Holds an eCHECK_TYPE value; its starting 0 equals RENTAL, so create takes the rental branch
    /// unless set_register_check stored data first.
    /// </summary>
    int					is_rental				= 0;
	/// <summary>
	/// Indexes UserWork.RentalSearchFriends; -1 means no rental data is stored, so a replayed
	/// set_rental_check returns early.
	/// </summary>
	int					rental_slot;
	int					rental_time;
	/// <summary>
	/// These keep the set_register_check arguments so create can replay them; register_chara -1
	/// likewise means nothing is stored.
	/// </summary>
	int					register_chara;
	int					register_tank;
	int					register_rental_money;
	int					register_money;

	TextureNum[]		icons	 = new TextureNum[ (int)eNUM_ID.MAX ];
	Text[]				text					= new Text[ (int)eTEXT_ID.MAX ];

    enum eCHECK_TYPE
    {
		RENTAL,		//レンタル確認
		REGISTER	//登録確認
    }

    public override void initialize()
    {
        CUiManager.add_prefab( this );
        set_layer( LAYER.USER_3 );
        cui_camera = GL.AddCameraUiEx( " for RentalCheck", LAYER.USER_3 );
		// Touch on this camera stays disabled until release_after turns it back on, which happens
		// just before the camera is deleted.
		InputManager.SetTouchDisableEx( cui_camera, true );

        tank_camera = GL.AddCameraUiEx( " for Tank Status", LAYER.USER_7 );
        tank_camera.transform.position = new Vector3( 0, 0, -1200 );
        tank_camera.farClipPlane = 2000.0f;
        // The tank camera is placed two above the dialog camera, and the setters give the model
        // tank_camera.depth - 1. For example, a dialog depth of 10 puts the tank camera at 12 and
        // passes 11 to the model.
        tank_camera.depth = cui_camera.depth + 2;


		is_rental				= 0;
		rental_slot				= -1;
		rental_time				= -1;
		register_chara			= -1;
		register_tank			= -1;
		register_rental_money	= -1;

    }

	// カリプレファブとレンタル確認プレファブを読む
    public override void load()
    {
        CUiManager.load_file( "rental_karicheck_dialog", null );

    }
	// カリプレファブとレンタル確認プレファブを作る
    public override void create()
    {
		// Grays layer USER_3 behind the dialog; FadeManager.EndGray in release_after ends it.
		FadeManager.PlayGray(1.0f, LAYER.USER_3, 0);

		menu_prefab = CUiManager.create_object( "rental_karicheck_dialog" );
		set_pos_z( -100.0f );
        menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];


        FindList.Set(menu_prefab, ref menu_object, new FindList[]
        {
            new FindList((int)eOBJECT_ID.WINDOW,				"bg_rtank_henkyaku_fresin"),
            new FindList((int)eOBJECT_ID.CHARA_BG,				"BG_henkyaku_charaicon"),
            new FindList((int)eOBJECT_ID.JOB,					"text_job"),
            new FindList((int)eOBJECT_ID.TANK_STATUS,			"kuruma_status"),
            new FindList((int)eOBJECT_ID.RENTAL_TIME_FL,		"dialog_rtank_henkyaku03"),
            new FindList((int)eOBJECT_ID.RENTAL_TIME,			"text_rentalzikan"),
        });

        // Four slots: FindList fills slots 1 to 3, and slot 0 is then taken from the JOB object
        // already found in menu_object.
        visible_object = new GameObject2[ 4 ];
		FindList.Set(menu_prefab, ref visible_object, new FindList[]
		{
			new FindList(1,	"text_leveljob"),
			new FindList(2,	"text_rentalryoukin"),
			new FindList(3,	"text_rentalzikan")
		});

        visible_object[0] = menu_object[ (int)eOBJECT_ID.JOB ];

		//キャラレベル
		icons[0] = TextureNum.Find(menu_prefab, "ren_fre_lv_num");
		// Only slot 0 of icons is used, for the character level; the setters overwrite this
		// number.
		icons[0].SetNum(234);


		FindList.Text(menu_prefab, ref text ,new FindList[]
		{
			new FindList( (int)eTEXT_ID.TEXT_TITLE,				"rental_window_title"),
			new FindList( (int)eTEXT_ID.TEXT_USER_NAME,			"rental_username"),
			new FindList( (int)eTEXT_ID.TEXT_CLASS_LV,			"rental_classlevel_num"),
			new FindList( (int)eTEXT_ID.TEXT_LAST_LOGIN_NUM,	"rental_lastlogin_num"),
			new FindList( (int)eTEXT_ID.TEXT_G_NUM,				"rental_allgetG_num"),
			new FindList( (int)eTEXT_ID.TEXT_CHARA_NAME,		"rental_charaname"),
			new FindList( (int)eTEXT_ID.TEXT_KURUMA,			"rental_kurumaname"),
			new FindList( (int)eTEXT_ID.TEXT_SOUGOURYOKU,		"rental_sougou_num"),
			new FindList( (int)eTEXT_ID.TEXT_SP_NUM,			"rental_sp_num"),
			new FindList( (int)eTEXT_ID.TEXT_RENTAL_G_NUM,		"rental_rentalG_num"),
			new FindList( (int)eTEXT_ID.TEXT_NOKORI_NUM,		"rental_rentaltime_num"),
			new FindList( (int)eTEXT_ID.TEXT_RENTAL_TIME,		"rental_rentaltime")
		});
		// Indices follow eTEXT_ID, from 1 for TEXT_USER_NAME to 10 for TEXT_NOKORI_NUM. These
		// values stay on screen only when no setter has stored data.
		text[1].SetText("ゆーざーめい");
		text[2].SetText("123");
		text[3].SetText("1");
		text[4].SetText("1234567890");
		text[5].SetText("きゃらめい");
		text[6].SetText("くるまめい");
		text[7].SetText("12345");
		text[8].SetText("67890");
		text[9].SetText("12345");
		text[10].SetText("24");

		// Replays whichever setter stored data before the prefab existed, and because menu_prefab
		// is now set, the replay writes the UI. With nothing stored, only the title is set, since
		// set_rental_check gets slot -1 and returns.
		if(is_rental == (int)eCHECK_TYPE.RENTAL)
		{
			text[0].SetText("以下の内容でクルマをレンタルしますか？");
			set_rental_check( rental_slot, rental_time );
		}
		if(is_rental == (int)eCHECK_TYPE.REGISTER)
		{
			text[0].SetText( "以下のクルマを登録します。よろしいですか？" );
			set_register_check( register_chara, register_tank, register_rental_money, register_money );
		}
    }

    public override void release()
    {
        // The tank model is freed before base.release runs.
        if ( tank_obj != null )
        {
            tank_obj.release();
        }

        base.release();
    }

    public override void release_after()
    {
        CUiManager.remove_prefab( this );
		CUiManager.release_file( "rental_karicheck_dialog" );
        menu_prefab.Delete();
		// Touch is restored while cui_camera still exists, before both cameras are deleted.
		InputManager.SetTouchDisableEx(cui_camera, false);
        GL.DeleteCameraEx( cui_camera );
        GL.DeleteCameraEx( tank_camera );

		FadeManager.EndGray();
    }

	public override void start_in_after()
	{
		// tank_obj exists only if a setter ran with valid arguments; the model is kept hidden
		// until the intro finishes so it does not show over the sliding window.
		if ( tank_obj != null )
		{
			tank_obj.set_visible( true );
		}
		// Moves the tank status panel onto USER_7, the layer tank_camera was created for.
		menu_object[ (int)eOBJECT_ID.TANK_STATUS ].SetLayer( LAYER.USER_7 );
	}

    public override void update()
    {
    }

	// レンタル確認のセット処理
	public void set_rental_check(int in_slot,int in_time)
	{
		// A negative slot leaves all stored state and the UI unchanged, including is_rental.
		if( in_slot >= 0 )
		{
			rental_slot = in_slot;
		}else{
			return;
		}

		rental_time = in_time;

		is_rental = (int)eCHECK_TYPE.RENTAL;

		// Without a prefab, the call only stores slot, time and mode for create to replay.
		if( menu_prefab != null )
		{
			AGFriend				friend		= UserWork.RentalSearchFriends[rental_slot];
			valnetor.GDTank				tankdata	= new valnetor.GDTank(110);
			valnetor.GDChara			charadata	= new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);


			//キャラレベル
			icons[0].SetNum(charadata.Level, null);
			text[1].SetText(friend.glory_history.user_name);
			text[2].SetText(friend.glory_history.user_level);
			text[3].SetText(UserWork.GetLastLoginTimeString(friend.glory_history.last_login_time));
			text[4].SetText(friend.glory_history.gold);
			text[5].SetText(charadata.Name);
			text[6].SetText(tankdata.Name);

			text[7].SetText(calc_weapon_power(110));
			text[8].SetText(tankdata.SpMax());
			// The fee shown is the friend's another_rental.gold times in_time; for example, 50 for
			// 3 shows 150.
			text[9].SetText(friend.another_rental.gold * in_time);
			text[10].SetText(rental_time);

			//キャラ絵
			GameObject		chara_img = menu_prefab.FindObject("icon_rtank_henkyaku01_chara");
			if(chara_img != null)
			{
				UT.SetTexture(chara_img, CUiManager.create_texture(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial)));
			}

			//キャラアイコン
			GDCItemData	item = new GDCItemData( friend.glory_history.user_icon );
			GameObject	chara_icon = menu_prefab.FindObject("icon_rtank_henkyaku_charabig");
			if(chara_icon != null)
			{
				int pic = item.GetCHARACTER().pic;
				// Pads the picture number to three digits, so pic 7 loads icon_charabig007.
				string		name =  string.Format("{0:D3}",pic);
				UT.SetTexture(chara_icon, CUiManager.create_texture("ui_tex/tex_icon_chara/icon_charabig" + name));
			}

			//キャラレアリティ
			GameObject	chara_bg = menu_prefab.FindObject("icon_henkyaku_chara_bg");
			if(chara_bg != null)
			{
				// Both frame pieces take the icon item's RareLevel as their first UV argument,
				// while CHARA_BG below uses the character's Rarity.
				new GameObject2(chara_bg).SetUV(item.RareLevel,0);
			}

			GameObject	chara_huti = menu_prefab.FindObject("icon_henkyaku_chara_huti");
			if(chara_huti != null)
			{
				new GameObject2(chara_huti).SetUV(item.RareLevel,0);
			}

			menu_object[(int)eOBJECT_ID.CHARA_BG].SetUV(charadata.Rarity, 0.0f );
			menu_object[(int)eOBJECT_ID.JOB].SetUV(0, charadata.Job );

			// A new CUiTank is made each time this branch runs, and it replaces tank_obj.
			tank_obj = new CUiTank();
			tank_obj.initialize(LAYER.USER_4,true, true,tank_camera.depth - 1.0f);
			tank_obj.add_tank( 110, 0.0f, -170.0f, 0, 2.2f );
			tank_obj.set_camera_rect( new Rect(549.0f, 334.0f, 329.0f, 171.0f ) );
			tank_obj.set_visible( false );

		}
	}
	// 登録確認のセット処理
	public void set_register_check( int in_chara, int in_tank, int in_rental_money, int in_money )
	{
		// A negative character leaves all stored state and the UI unchanged.
		if( in_chara >= 0 )
		{
			register_chara = in_chara;
		}else{
			return;
		}

		register_tank			=	in_tank;
		register_rental_money	=	in_rental_money;
		register_money			=	in_money;
		is_rental = (int)eCHECK_TYPE.REGISTER;
		if( menu_prefab != null )
		{
			valnetor.GDTank				tankdata	= new valnetor.GDTank(in_tank);
			valnetor.GDChara			charadata	= new valnetor.GDChara( in_chara );

			//キャラレベル
			icons[0].SetNum(charadata.Level, null);
			// Register mode shows the current user's own name and level and the given money in
			// place of the friend data.
			text[1].SetText(UserWork.UserName);
			text[2].SetText(UserWork.Lv);
			text[3].SetText("0");
			text[4].SetText(register_money);
			text[5].SetText(charadata.Name);
			text[6].SetText(tankdata.Name);
	
			text[7].SetText(calc_weapon_power(in_tank));
			text[8].SetText(tankdata.SpMax());
			text[9].SetText(in_rental_money);
			text[10].SetText(rental_time);
	
			//キャラ絵
			GameObject		chara_img = menu_prefab.FindObject("icon_rtank_henkyaku01_chara");
			if(chara_img != null)
			{
				UT.SetTexture(chara_img, CUiManager.create_texture(UT.GetCharaBigPath(in_chara)));
			}
	
			//キャラアイコン
			GDCItemData	item = new GDCItemData( UserWork.UserIcon );
			GameObject	chara_icon = menu_prefab.FindObject("icon_rtank_henkyaku_charabig");
			if(chara_icon != null)
			{
				int pic = item.GetCHARACTER().pic;
				string		name =  string.Format("{0:D3}",pic);
				UT.SetTexture(chara_icon, CUiManager.create_texture("ui_tex/tex_icon_chara/icon_charabig" + name));
			}
	
			//キャラレアリティ
			GameObject	chara_bg = menu_prefab.FindObject("icon_henkyaku_chara_bg");
			if(chara_bg != null)
			{
				new GameObject2(chara_bg).SetUV(item.RareLevel,0);
			}
	
			GameObject	chara_huti = menu_prefab.FindObject("icon_henkyaku_chara_huti");
			if(chara_huti != null)
			{
				new GameObject2(chara_huti).SetUV(item.RareLevel,0);
			}
	
			menu_object[(int)eOBJECT_ID.CHARA_BG].SetUV(charadata.Rarity, 0.0f );
			menu_object[(int)eOBJECT_ID.JOB].SetUV(0, charadata.Job );
	
			//レンタル時間
			menu_object[(int)eOBJECT_ID.RENTAL_TIME_FL].SetVisible(false,false);
			menu_object[(int)eOBJECT_ID.RENTAL_TIME].SetSclX(0f);
			text[(int)eTEXT_ID.TEXT_NOKORI_NUM].SetText(""); 
			text[(int)eTEXT_ID.TEXT_RENTAL_TIME].SetText(""); 
			
			tank_obj = new CUiTank();
			tank_obj.initialize(LAYER.USER_4,true, true,tank_camera.depth - 1.0f);
			tank_obj.add_tank( in_tank, 0.0f, -170.0f, 0, 2.2f );
			tank_obj.set_camera_rect( new Rect(549.0f, 334.0f, 329.0f, 171.0f ) );
			tank_obj.set_visible( false );
		}
	}

	/// <summary>
	/// Sums CalcWeaponTotalPower over the parts in soubi slots 5 to 9, skipping ids of 0 or less.
	/// For example, ids 12, 0, 7, 0, 0 add the powers of parts 12 and 7, and a tank with none gives
	/// 0.
	/// </summary>
	private int calc_weapon_power(int in_tank)
	{
		int				sum = 0;
		valnetor.GDTank		tankdata	= new valnetor.GDTank(in_tank);
		for (int i = 0; i < 5; ++i)
		{
			int id = tankdata.gd_tank.soubi[5 + i];
			if (id > 0)
			{
				_ST_ITEM item = UserWork.GetParts(id);
				sum += item.CalcWeaponTotalPower();
			}
		}

		return sum;
	}

    //**************************************************
    // Enum.
    //**************************************************

    enum eOBJECT_ID
    {
		/// <summary>
		/// Indices into menu_object; MAX sizes the array.
		/// </summary>
		WINDOW = 0,
		CHARA_BG,
		JOB,
		TANK_STATUS,
		RENTAL_TIME_FL,
		RENTAL_TIME,

        MAX
    }

    enum eTEXT_ID
    {
		/// <summary>
		/// Order matches the text[] indices the setters write.
		/// </summary>
		TEXT_TITLE = 0,
		TEXT_USER_NAME,
		TEXT_CLASS_LV,
		TEXT_LAST_LOGIN_NUM,
		TEXT_G_NUM,
		TEXT_CHARA_NAME,
		TEXT_KURUMA,
		TEXT_SOUGOURYOKU,
		TEXT_SP_NUM,
		TEXT_RENTAL_G_NUM,
		TEXT_NOKORI_NUM,
		TEXT_RENTAL_TIME,

		MAX
    }

	enum eNUM_ID
	{
		NUM_CHARA_LV = 0,

		MAX
	}

}
