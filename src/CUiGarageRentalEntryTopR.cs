/*
 * Drives a right panel where a tank, a character and a money amount are picked. Each has a BF and
 * AF button pair: BF is visible while the value is unset and AF once it is set. kuruma, chara and
 * kingaku are negative while unset, and the OK button is greyed and untouchable while any of them
 * is. create and start_in_after apply the stored values to the buttons, the set_ and init_ methods
 * change one value and its buttons at runtime, and set_enable_touch reapplies touch for the whole
 * panel.
 */
using valnetor;
using UnityEngine;

public class CUiGarageRentalEntryTopR : CUiPrefab
{
	int				kuruma;
	int 			chara;
	int 			kingaku;

	TextureNum[] 	icons	= new TextureNum[ (int)eNUM_ID.MAX ];
	Text[]			text	= new Text[ (int)eTEXT_ID.MAX ];

    //--------------------------------------------------

    public void initialize( int in_kuruma, int in_chara, int in_kingaku )
    {
        // This overload takes the starting values; they are only stored here and are shown by
        // create.
        CUiManager.add_prefab( this );

		kuruma		=	in_kuruma;
		chara		=	in_chara;
		kingaku		=	in_kingaku;
    }

    public override void load()
    {
        CUiManager.load_file( "rental_toroku_R", "textmesh" );
    }

    public override void create()
    {
        menu_prefab                 = CUiManager.create_object( "rental_toroku_R" );
        menu_object                 = new GameObject2[ (int)eOBJECT_ID.MAX ];
		FindList.Set(menu_prefab, ref menu_object, new FindList[]
		{
			new FindList((int)eOBJECT_ID.WINDOW,				"bg_rtank_right"),
			new FindList((int)eOBJECT_ID.BTN_KURUMA_BF,			"jyodan_slct_mae"),
			new FindList((int)eOBJECT_ID.BTN_KURUMA_AF,			"jyodan_slct_ato"),
			new FindList((int)eOBJECT_ID.BTN_CHARA_BF,			"tyudan_slct_mae"),
			new FindList((int)eOBJECT_ID.BTN_CHARA_AF,			"tyudan_slct_ato"),
			new FindList((int)eOBJECT_ID.BTN_MONEY_BF,			"gedan_slct_mae"),
			new FindList((int)eOBJECT_ID.BTN_MONEY_AF,			"gedan_slct_ato"),
			new FindList((int)eOBJECT_ID.BTN_OK,				"btn_rtank_ok"),
		});

		icons[(int)eNUM_ID.NUM_KURUMA_NUM]	 = TextureNum.Find(menu_prefab, "kurumaname_num");
		icons[(int)eNUM_ID.NUM_MONEY]		 = TextureNum.Find(menu_prefab, "rental_toroku_kingaku_num");

		text[(int)eTEXT_ID.TEXT_KURUMA_NAME]	= Text.Find(menu_prefab, "rental_kurumaname");
		text[(int)eTEXT_ID.TEXT_CHARA_NAME]		= Text.Find(menu_prefab, "list03_charaname");
		text[(int)eTEXT_ID.TEXT_CHARA_JOB]		= Text.Find(menu_prefab, "list03_charajob");
		text[(int)eTEXT_ID.TEXT_CHARA_LV]		= Text.Find(menu_prefab, "list03_charalevel_num");

		// A negative kuruma hides AF so BF remains; otherwise set_kuruma fills the name and
		// number.
		if(kuruma >= 0)
		{
			set_kuruma( kuruma );
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_AF	].SetVisible		( false		, false );
		}
		
		// Only a chara above zero fills the character button, while 0 or below takes the else
		// branch. Both branches hide AF here, and start_in_after shows it again for a set
		// character.
		if(chara > 0)
		{
			set_chara( chara );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF].SetVisible			( false		, false );
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF].SetVisible			( false		, false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF].SetTouchEnabled		( false );
		}
		
		// kingaku 0 counts as set: BF is hidden, AF gets touch and the number 0 is shown.
		if(kingaku >= 0)
		{
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF].SetVisible			( false		, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF].SetTouchEnabled		( false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF].SetTouchEnabled		( true );
			icons[ (int)eNUM_ID.NUM_MONEY ].SetNum	(kingaku);
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetVisible			( false		, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetTouchEnabled		( false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF ].SetTouchEnabled		( true );
		}

		// Any negative value greys OK to half brightness and blocks touch; set_money or
		// set_enable_btn_ok can turn it back on.
		if( (kuruma < 0)||(chara < 0)||(kingaku < 0) )
		{
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB(new Color(0.5f,0.5f,0.5f,1.0f));
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled(false);
		}

    }

	public override void release()
	{
		if(menu_object != null)
		{
			// Hides BTN_CHARA_AF before base.release runs.
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetVisible( false, false );
		}

		base.release();
	}

    public override void release_after()
    {
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "rental_toroku_R" );

        if ( menu_prefab != null )
        {
            menu_prefab.Delete();
        }
    }


	public override void start_in_before()
	{
		//ボタンアニメ停止
		GameObject2	obj = new GameObject2( menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].FindObject( "btn_list_main" ) );
		obj.SetAnimClip( "Take 001", false );
	}

    public override void start_in_after()
	{
		// Repeats create's button rules after the intro; here a set character's AF button is also
		// shown and made touchable.
		if(kuruma >= 0)
		{
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_BF ].SetVisible( false, false );
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_AF ].SetVisible( false, false );
		}

		if(chara > 0)
		{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF ].SetTouchEnabled( false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetTouchEnabled(true);
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetVisible( true, false );
			{
				//ボタンアニメ停止
				GameObject2 obj = new GameObject2( menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].FindObject( "btn_list_main" ) );
				obj.SetAnimClip( "Take 001", false );
			}
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetTouchEnabled(false);
		}

		if(kingaku >= 0)
		{
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF ].SetTouchEnabled(false);
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetTouchEnabled(true);
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetTouchEnabled(false);
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF ].SetTouchEnabled(true);
		}

		if( (kuruma < 0)||(chara < 0)||(kingaku < 0) )
		{
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB(new Color(0.5f,0.5f,0.5f,1.0f));
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled(false);
		}
    }

    public override void update()
    {

    }

	public void set_visible_tank( bool in_vis )
	{
		if( in_vis )
		{
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_BF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_AF ].SetVisible( true, false );
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_BF ].SetVisible( true, false );
			menu_object[ (int)eOBJECT_ID.BTN_KURUMA_AF ].SetVisible( false, false );
		}
	}

	public void set_visible_chara( bool in_vis )
	{
		if( in_vis )
		{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF].SetVisible( false,false);
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF].SetVisible( true,false );
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF].SetVisible( true,false  );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF].SetVisible( false, false  );
		}
	}
	/// <summary>
	/// A non-negative amount lights OK only when kuruma and chara are both 0 or more. A negative
	/// amount flips the buttons back to BF but leaves OK as it was.
	/// </summary>
	public void set_money(int in_kingaku)
	{
		kingaku	=	in_kingaku;
		if(kingaku >= 0)
		{
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF].SetVisible( true, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF].SetTouchEnabled( true );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF].SetTouchEnabled( false );

			icons[ (int)eNUM_ID.NUM_MONEY ].SetNum(kingaku);

			if( kuruma >= 0 && chara >= 0 )
			{
				menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB(new Color(1.0f,1.0f,1.0f,1.0f));
				menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled(true);
			}

		}else{
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF ].SetVisible( true, false);
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_BF ].SetTouchEnabled( true );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_MONEY_AF ].SetTouchEnabled( false );
		}
	}

	public void set_enable_btn_ok( bool in_flag )
	{
		if(in_flag)
		{
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled(true);
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB(new Color(1.0f,1.0f,1.0f ));
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetTouchEnabled(false);
			menu_object[ (int)eOBJECT_ID.BTN_OK ].SetColorRGB(new Color(0.5f,0.5f,0.5f));
		}
	}

	/// <summary>
	/// Only the value and the tank buttons change; OK keeps its current state.
	/// </summary>
	public void init_kuruma()
	{
		kuruma = -1;
		set_visible_tank( false );
	}

	public void set_kuruma( int in_tank )
	{
		kuruma	= in_tank;
		// Before create, only the value is stored, and create calls set_kuruma again when it is
		// not negative.
		if( menu_prefab == null )
			return;

		menu_object[ (int)eOBJECT_ID.BTN_KURUMA_BF].SetVisible(false,false);
		GDTank				tankdata	= new GDTank(kuruma);
		// Above 100, the number shown is the registered frame's user_set_id plus one; otherwise it
		// is kuruma plus one, so kuruma 2 shows 3.
		if(kuruma > 100)
		{
			icons[ (int)eNUM_ID.NUM_KURUMA_NUM ].SetNum(UserWork.RegisterInfo.set_frame.user_set_id + 1, null);
		}else{
			icons[ (int)eNUM_ID.NUM_KURUMA_NUM ].SetNum(kuruma+1, null);
		}
		text[ (int)eTEXT_ID.TEXT_KURUMA_NAME ].SetText(tankdata.Name);
	}

	public void init_chara()
	{
		chara = -1;
		set_visible_chara( false );
	}

	public void set_chara( int in_chara )
	{
		chara	= in_chara;
		if( menu_prefab == null )
			return;

		// A negative in_chara returns the buttons to BF with touch. Otherwise AF is shown and
		// filled with name, job, level and picture, with the rarity passed as the second UV
		// argument.
		if(in_chara < 0)
		{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF ].SetVisible( true ,false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF ].SetTouchEnabled(true);
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetVisible( false, false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetTouchEnabled(false);
		}else{
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF ].SetVisible( false ,false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_BF ].SetTouchEnabled(false);
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetVisible( true, false );
			menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].SetTouchEnabled(true);

			GDChara				charadata	= new GDChara(chara);
			text[ (int)eTEXT_ID.TEXT_CHARA_NAME ].SetText(charadata.Name);
			text[ (int)eTEXT_ID.TEXT_CHARA_JOB ].SetText(charadata.JobName());
			text[ (int)eTEXT_ID.TEXT_CHARA_LV ].SetText(charadata.Level.ToString());

			//キャラ絵
			GameObject		chara_img = menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].FindObject("icon_list03_chara00");
			UT.SetTexture(chara_img, CUiManager.create_texture(UT.GetCharaListPath(chara)));

			GameObject		object_bg = menu_object[ (int)eOBJECT_ID.BTN_CHARA_AF ].FindObject("btn_list_main");
			new GameObject2(object_bg).SetUV( 0, charadata.Rarity);
		}
	}

	//--------------------------------------------------

	public override void set_enable_touch(bool set)
	{
		if(menu_prefab == null || menu_object == null)	return ;
		menu_prefab.SetTouchEnabled(set);
		// The kuruma and money AF buttons lose touch whatever set is, and the chara AF follows set
		// only when chara is 0 or more.
		menu_object[(int)eOBJECT_ID.BTN_KURUMA_AF].SetTouchEnabled(false);
		if(chara >= 0)
		{
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetTouchEnabled(set);
		}else{
			menu_object[(int)eOBJECT_ID.BTN_CHARA_AF].SetTouchEnabled(false);
		}
		menu_object[(int)eOBJECT_ID.BTN_MONEY_AF].SetTouchEnabled(false);
		// OK needs kuruma 0 or more and both chara and kingaku above zero, so kingaku 0 keeps it
		// untouchable here even though create treats 0 as set.
		if( kuruma >= 0 && chara > 0 && kingaku > 0)
		{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(set);
		}else{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(false);
		}
	}
		
    //--------------------------------------------------
		
    enum eOBJECT_ID
    {
        WINDOW = 0,
		BTN_KURUMA_BF,
		BTN_KURUMA_AF,
		BTN_CHARA_BF,
		BTN_CHARA_AF,
		BTN_MONEY_BF,
		BTN_MONEY_AF,
		BTN_OK,

        MAX,
    }

    enum eTEXT_ID
    {
        TEXT_KURUMA_NAME = 0,
		TEXT_CHARA_NAME,
		TEXT_CHARA_JOB,
		TEXT_CHARA_LV,
		
		MAX,
    }

    enum eNUM_ID
    {
		NUM_KURUMA_NUM = 0,
		NUM_MONEY,

        MAX
    }
}
