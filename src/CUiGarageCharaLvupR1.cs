/*
 * Draws five character slots, each with a portrait, a numbered icon and a button, plus a count
 * text, the BTN_ALL_OFF button and a GUERRILLA object. initialize copies the slot ids, where -1
 * marks an empty slot. load then loads the layout and the portraits of filled slots, and create
 * binds the objects and fills each slot. release_after frees the layout and textures and deletes
 * the prefab. off_character and all_off_character empty slots after create and keep material_num
 * and its text in step.
 */
using UnityEngine;
using System.Collections.Generic;
using valnetor;


/**
 * キャラ強化選択ウィジェット
 */
public class CUiGarageCharaLvupR1 : CUiPrefab
{
	#region Enum定義
	enum eOBJECT_ID
	{
		WINDOW = 0,					//!< ウィンドウ

		ICON_NUMBER_01,
		ICON_NUMBER_02,
		ICON_NUMBER_03,
		ICON_NUMBER_04,
		ICON_NUMBER_05,

		BTN_MINI_01,
		BTN_MINI_02,
		BTN_MINI_03,
		BTN_MINI_04,
		BTN_MINI_05,

		BTN_ALL_OFF,

		GUERRILLA,

		MAX
	};

	enum eTEXT_ID
	{
		TEXT_MATERIAL_NUM = 0,

		MAX
	};
	#endregion


	/// <summary>
	/// Copy of the caller's slot ids, where -1 is an empty slot. It stays null when initialize gets
	/// no array; then every slot is drawn empty and no portraits load.
	/// </summary>
	private int[] material_chara_ids = null;
	/// <summary>
	/// Portrait paths packed from index 0 in slot order of the filled slots, so unused entries stay
	/// null.
	/// </summary>
	private string[] texture_paths = null;
	private int	material_num;
	/// <summary>
	/// Set to false by create as soon as one slot is filled; while it stays true, the start hooks
	/// keep BTN_ALL_OFF greyed out.
	/// </summary>
	private bool is_empty = true;
	private Text[] text = new Text[1];
	/**
	 * コンストラクタ
	 */
	public CUiGarageCharaLvupR1()
	{
	}

	/**
	 * 初期化
	 */
	public void initialize( int[] chara_ids = null )
	{
		CUiManager.add_prefab( this );
			
		if( chara_ids != null )
		{
			material_chara_ids = new int[chara_ids.Length];
			// Copied so later changes to the caller's array don't change the slots shown.
			chara_ids.CopyTo( material_chara_ids, 0 );
		}
		
		texture_paths = new string[5];
		material_num = 0;
	}
	
	/**
	 * データのロード.
	 */
	public override void load()
	{
		CUiManager.load_file( "chara_kyoka_right", null );
		load_textures();
	}
	
	/**
	 * データのクリエイト.
	 */
	public override void create()
	{
		// プレハブからオブジェクトを生成
		menu_prefab = CUiManager.create_object( "chara_kyoka_right" );
		
		// オブジェクトの設定
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set( menu_prefab, ref menu_object,
			new FindList((int)eOBJECT_ID.WINDOW,			"bg_charakyouka_sozai"),

			new FindList((int)eOBJECT_ID.ICON_NUMBER_01,	"icon_sozaislctR_parts01"),
			new FindList((int)eOBJECT_ID.ICON_NUMBER_02,	"icon_sozaislctR_parts02"),
			new FindList((int)eOBJECT_ID.ICON_NUMBER_03,	"icon_sozaislctR_parts03"),
			new FindList((int)eOBJECT_ID.ICON_NUMBER_04,	"icon_sozaislctR_parts04"),
			new FindList((int)eOBJECT_ID.ICON_NUMBER_05,	"icon_sozaislctR_parts05"),

			new FindList((int)eOBJECT_ID.BTN_MINI_01,		"btn_sozai_tsuihazu01"),
			new FindList((int)eOBJECT_ID.BTN_MINI_02,		"btn_sozai_tsuihazu02"),
			new FindList((int)eOBJECT_ID.BTN_MINI_03,		"btn_sozai_tsuihazu03"),
			new FindList((int)eOBJECT_ID.BTN_MINI_04,		"btn_sozai_tsuihazu04"),
			new FindList((int)eOBJECT_ID.BTN_MINI_05,		"btn_sozai_tsuihazu05"),

			new FindList((int)eOBJECT_ID.BTN_ALL_OFF,		"btn_charakyouka_subetehazusu"),

			new FindList((int)eOBJECT_ID.GUERRILLA,			"guerrilla")
	
		);
		
		text[0] = Text.Find( menu_prefab,	"charapage_slctbunshi" );
		
		text[0].SetText( 0 );
		
		menu_object[(int)eOBJECT_ID.GUERRILLA].SetVisible(false,false);

		
		// Slot i takes number image column i % 4, row 2 + i / 4, so slots 0 to 3 sit on row 2 and
		// slot 4 wraps to column 0, row 3.
		for( int i = 0; i < 5; ++i )
		{
			menu_object[(int)eOBJECT_ID.ICON_NUMBER_01 + i].SetUV(i % 4, 2 + (i / 4));
		}

		// Starts disabled; the loop below enables it again only if some slot holds a character.
		set_enable_all_off( false );
		
		if(	material_chara_ids != null )
		{
			for( int i = 0; i < 5; ++i )
			{
				// A filled slot shows its portrait mesh, sets its button to UV (0,1) and colours
				// background and frame by rarity; -1 just hides the mesh.
				if( material_chara_ids[i] != -1 )
				{
					int chara_id = material_chara_ids[i];
					
					GDChara wk_gdchara = new GDChara( chara_id );
					
					string root = "partsR0" + (i+1).ToString();
				
					// ボタン以外
					GameObject obj = menu_prefab.FindObject( root );
					
					( (MeshRenderer)obj.GetComponent< MeshRenderer >() ).enabled = true;
					
					// ボタン
					menu_object[(int)eOBJECT_ID.BTN_MINI_01 + i].SetUV(0,1);

					// 画像
					UT.SetTexture( obj, CUiManager.create_texture( UT.GetCharaBigPath(chara_id)) );

					// Background and frame take their UV column from the character's rarity;
					// off_character later moves both to column 5.
					obj = menu_prefab.FindObject( root + "_bg" );
					(new GameObject2( obj )).SetUV( wk_gdchara.Rarity, 0.0f);

					obj = menu_prefab.FindObject( root + "_waku" );
					(new GameObject2( obj )).SetUV( wk_gdchara.Rarity, 0.0f);
					

					set_enable_all_off( true );
					

					is_empty = false;
					// Counts filled slots; set_material_num writes the total to the text after the
					// loop.
					++material_num;
				}
				else
				{
					GameObject obj = menu_prefab.FindObject( "partsR0" + (i+1).ToString() );
					
					( (MeshRenderer)obj.GetComponent< MeshRenderer >() ).enabled = false;
				}
			}
		}
		else
		{
			for( int i = 0; i < 5; ++i )
			{
				GameObject obj = menu_prefab.FindObject( "partsR0" + (i+1).ToString() );
					
				( (MeshRenderer)obj.GetComponent< MeshRenderer >() ).enabled = false;
			}
		}
		
		set_material_num( material_num );
		
		
	}
	
	/**
	 * データの解放.
	 */
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "chara_kyoka_right" );
		release_textures();

		menu_prefab.Delete();
	}
	
	/**
	 * 開始後の前処理.
	 */
	public override void start_in_before()
	{
		if(	is_empty == true )
		{
			set_enable_all_off( false );
		}
	}

	/**
	 * 開始後の後処理.
	 */
	public override void start_in_after()
	{
		if(	is_empty == true )
		{
			set_enable_all_off( false );
		}
		set_guerrilla_icon();
	}
	
	/**
	 * 更新.
	 */
	public override void update()
	{
		set_guerrilla_icon();
	}
	


	
	/// <summary>
	/// Empties slot serial (0 to 4): hides the portrait, resets its button to UV (0,0), moves
	/// background and frame to column 5, and lowers the count by one with the text updated.
	/// </summary>
	public void off_character( int serial )
	{
		
		string root = "partsR0";
		
		string wk;
		int wk_num = serial+1;
		wk = root + wk_num.ToString();
		GameObject obj = menu_prefab.FindObject( wk );
		( (MeshRenderer)obj.GetComponent< MeshRenderer >() ).enabled = false;
		menu_object[(int)eOBJECT_ID.BTN_MINI_01 + serial].SetUV(0,0);

		obj = menu_prefab.FindObject( wk + "_bg" );
		(new GameObject2( obj )).SetUV( 5.0f, 0.0f);

		obj = menu_prefab.FindObject( wk + "_waku" );
		(new GameObject2( obj )).SetUV( 5.0f, 0.0f);

		
		set_material_num( material_num-=1 );
	}
	
	/// <summary>
	/// Each off_character call lowers the count, so the final set_material_num(0) leaves it at zero
	/// however many slots were filled.
	/// </summary>
	public void all_off_character()
	{
		for( int i = 0; i < 5; ++i )
		{
			off_character( i );
		}
		
		set_enable_all_off( false );
		set_material_num( 0 );
	}
	
	public void set_enable_all_off( bool flg )
	{
		if( flg == false )
		{
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color(0.5f, 0.5f, 0.5f, 1.0f) );
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled(false);

		}
		if( flg == true )
		{
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetColorRGB( new Color(1, 1, 1, 1.0f) );
			menu_object[(int)eOBJECT_ID.BTN_ALL_OFF].SetTouchEnabled(true );

		}
	}
	
	/// <summary>
	/// Stores the count even before create; the text is written only once the prefab exists, and
	/// create writes the stored value itself.
	/// </summary>
	public void set_material_num( int num )
	{
		material_num = num;
		
		if( menu_prefab == null )
		{
			return;
		}
		
		text[0].SetText( material_num );


	}

	/// <summary>
	/// z advances only for ids other than -1, so paths land packed in slot order; for example ids
	/// {-1, 12, -1, 7, -1} fill texture_paths[0] and [1].
	/// </summary>
	void load_textures()
	{
		if (material_chara_ids != null)
		{
			int z = 0;
			foreach (int num in material_chara_ids)
			{
				if (num == -1) continue;
				texture_paths[z] = UT.GetCharaBigPath(num);
				CUiManager.load_file_tex(texture_paths[z]);
				z++;
			}
		}
	}

	/// <summary>
	/// Releases every path load_textures stored; null entries belong to slots that loaded nothing.
	/// </summary>
	void release_textures()
	{
		if (material_chara_ids != null)
		{
			foreach (string tex in texture_paths)
			{
				if (tex == null) continue;
				CUiManager.release_file_tex(tex);
			}
		}
	}


	/// <summary>
	/// Re-applies the GUERRILLA texture through CUiGuerrillaManager with a single type; it runs on
	/// start and on every update.
	/// </summary>
	public void set_guerrilla_icon()
	{
		GameObject2 guerrilla = menu_object[(int)eOBJECT_ID.GUERRILLA];
		GUERRILLA_TYPE[] wk_type = new GUERRILLA_TYPE[]{GUERRILLA_TYPE.CHARA_DAISEIKOU};
		CUiGuerrillaManager.set_texture( 0, guerrilla, wk_type, -1 );
	}
}
