/*
 * Fills the left-hand panel of a character screen from one character serial: title, job, rarity,
 * level, experience gauge, stats, lock key, portrait and up to three skill slots. initialize
 * stores the serial and display mode and builds the chara_full helper. load pulls the layout and,
 * in icon mode, the icon texture pack. create binds the named child objects, fills the status with
 * auto_create set so skills are skipped, and start_in_after then fills the skills. A serial of -1
 * resets every field to dash placeholders and restores the portrait texture that create captured
 * before the first update.
 */
using UnityEngine;

//
//.L
// キャラガレージのtop画面 左側表示
//
public class CUiGarageCharaTopL : CUiPrefab {
   //
   //private: メンバー変数

   // 引数で取得
   //

   CUiGarageCharaTopFullUp	chara_full;
   UnityEngine.Texture2D	saved_tex;			//!< テクスチャのアドレスを保存
   int						sereal;				//!< 表示キャラクターのシリアルID
   bool						st_disp_3D;			//!< キャラクター表示かどうか


   // 独自
   // 
   private int		    serial_id;

   /// <summary>
   /// Both arrays are sized by their enum's MAX member and filled by name lookup in create, so the
   /// enum order is also the array index order.
   /// </summary>
   private TextureNum[] m_numSkill		= new TextureNum[(int)eNUM_ID.MAX];
   private Text[] 	    m_textSkill		= new Text[(int)eTEXT_ID.MAX];

   //
   //.public CUiGarageCharaTopL() : constructor.
   //
   public CUiGarageCharaTopL() {
   }

   //
   //.public initialize() : #override
   //
   public void initialize(int in_id = -1, bool front_mode = false) {
      // Registration here is undone by remove_prefab in release_after; the two calls form a pair
      // over the panel's lifetime.
      CUiManager.add_prefab(this);
      // chara_full must exist before create runs, because create calls set_chara_status, which
      // forwards the serial to chara_full without a null check.
      chara_full  = new CUiGarageCharaTopFullUp();
      chara_full.initialize( LAYER.USER_3, 7 );

      // -1 here is not final: create replaces it with the first entry of the character tab list.
      sereal      = in_id;
      st_disp_3D  = front_mode;
   }

   //
   //.public load() : #override
   //
   public override void load() {
      CUiManager.load_file("chara_main", "textmesh");
      // Only icon mode (st_disp_3D false) reads portraits from the texture pack, so the pack is
      // loaded only then; 3D mode builds its portrait from a path in createTexture.
      if(st_disp_3D==false) {
         LoadTexture();
      }
   }

   //
   //.public create() : #override
   //
   public override void create() {
      menu_prefab = CUiManager.create_object("chara_main");

      menu_object	    = new GameObject2[(int)eOBJECT_ID.MAX];
      FindList.Set( menu_prefab, ref menu_object, new FindList[] {
         new FindList( (int)eOBJECT_ID.WINDOW,			"bg_charagamen_top" ),
         new FindList( (int)eOBJECT_ID.LOCK_KEY,			"keyL_big" ),
         new FindList( (int)eOBJECT_ID.ICON,			"waku_chara_ui" ),
         new FindList( (int)eOBJECT_ID.ICON_BG,			"waku_bg" ),
         new FindList( (int)eOBJECT_ID.ICON_FL,			"waku_fuchi" ),
         new FindList( (int)eOBJECT_ID.EXP_GAUGE,		"expber_02" ),
         new FindList( (int)eOBJECT_ID.SKILL_01,		"btn_charagamen_skill01" ),
         new FindList( (int)eOBJECT_ID.SKILL_02,		"btn_charagamen_skill02" ),
         new FindList( (int)eOBJECT_ID.SKILL_03,		"btn_charagamen_skill03" ),
         new FindList( (int)eOBJECT_ID.SKILL_LV_01,		"text_charagamen_skilllv_01" ),
         new FindList( (int)eOBJECT_ID.SKILL_LV_02,		"text_charagamen_skilllv_02" ),
         new FindList( (int)eOBJECT_ID.SKILL_LV_03,		"text_charagamen_skilllv_03" ),
      });

      // Collects the three skill-level objects, by the same index order as the skill slots, into
      // the base class's visible_object array.
      visible_object	    = new GameObject2[3];
      visible_object[0]	    = menu_object[(int)eOBJECT_ID.SKILL_LV_01];
      visible_object[1]	    = menu_object[(int)eOBJECT_ID.SKILL_LV_02];
      visible_object[2]	    = menu_object[(int)eOBJECT_ID.SKILL_LV_03];

      FindList.TextureNum( menu_prefab, ref m_numSkill, new FindList[] {
         new FindList( (int)eNUM_ID.NUM_SKILL_01,		"charapage_skillLv01" ),
         new FindList( (int)eNUM_ID.NUM_SKILL_02,		"charapage_skillLv02" ),
         new FindList( (int)eNUM_ID.NUM_SKILL_03,		"charapage_skillLv03" ),
      });

      // Numbers start at 0 and are hidden just below; set_chara_skill later sets the real level
      // and shows only slots whose skill is below level 10.
      m_numSkill[(int)eNUM_ID.NUM_SKILL_01].SetNum(0);
      m_numSkill[(int)eNUM_ID.NUM_SKILL_02].SetNum(0);
      m_numSkill[(int)eNUM_ID.NUM_SKILL_03].SetNum(0);

      FindList.Text( menu_prefab, ref m_textSkill, new FindList[] {
         new FindList( (int)eTEXT_ID.TEXT_SKILL_01,		"charapage_skillname01" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_02,		"charapage_skillname02" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_03,		"charapage_skillname03" ),
         new FindList( (int)eTEXT_ID.TEXT_KATAGAKI,		"charapage_katagaki" ),
         new FindList( (int)eTEXT_ID.TEXT_NAME,			"charapage_name" ),
         new FindList( (int)eTEXT_ID.TEXT_JOB_NAME,		"charapage_jobname" ),
         new FindList( (int)eTEXT_ID.TEXT_RARTY,		"charapage_rarty" ),
         new FindList( (int)eTEXT_ID.TEXT_LV_NUM,		"charapage_Lvnum" ),
         new FindList( (int)eTEXT_ID.TEXT_EXP_NUM,		"charapage_Expnum" ),
         new FindList( (int)eTEXT_ID.TEXT_NEXT_EXP,		"charapage_UpExpnum" ),
         new FindList( (int)eTEXT_ID.TEXT_WAN_NUM,		"charapage_wannum" ),
         new FindList( (int)eTEXT_ID.TEXT_SOU_NUM,		"charapage_sounum" ),
         new FindList( (int)eTEXT_ID.TEXT_OTOKO_NUM,	"charapage_otokonum" ),
         new FindList( (int)eTEXT_ID.TEXT_SENN_NUM,		"charapage_sennum" ),
         new FindList( (int)eTEXT_ID.TEXT_UNN_NUM,		"charapage_unnum" ),
         new FindList( (int)eTEXT_ID.TEXT_BUKI_NUM,		"charapage_bukinum" ),
      });

      // Falls back to the first serial of the character tab list, which therefore must hold at
      // least one entry when no serial was passed.
      if(sereal==-1) {
         sereal   = CUiScroll.get_chara_list(eTAB_ID.TAB_CHARA)[0];
      }

      m_numSkill[(int)eNUM_ID.NUM_SKILL_01].SetVisible( false );
      m_numSkill[(int)eNUM_ID.NUM_SKILL_02].SetVisible( false );
      m_numSkill[(int)eNUM_ID.NUM_SKILL_03].SetVisible( false );

      m_textSkill[(int)eTEXT_ID.TEXT_SKILL_01].SetVisible( false );
      m_textSkill[(int)eTEXT_ID.TEXT_SKILL_02].SetVisible( false );
      m_textSkill[(int)eTEXT_ID.TEXT_SKILL_03].SetVisible( false );

      // The layout's own icon texture is kept before set_chara_status overwrites it, so the -1
      // path can restore it later; swapping these two lines would save the character portrait
      // instead.
      saved_tex             = (UnityEngine.Texture2D)menu_object[(int)eOBJECT_ID.ICON].GetTexture();
      // auto_create true skips the skill fill here; start_in_after fills the skills once the panel
      // comes in.
      set_chara_status( sereal, true );
   }

   //
   //.public release_after() : #override
   //
   public override void release_after() {
      // Releases in the reverse order of setup: manager registration, layout file, texture pack,
      // then the helper and the prefab instance, each guarded against null.
      CUiManager.remove_prefab(this);
      CUiManager.release_file("chara_main");
      ReleaseTexture();
      
      if(chara_full!=null) {
         chara_full.release();
      }
      if(menu_prefab!=null) {
         menu_prefab.Delete();
      }
   }

   //
   //.public start_in_before() : #override
   //
   public override void start_in_before() {
      // Before the entry, sets only the three skill icons' vertical UV, to the skill type or to
      // row 4 for an empty slot (id 0). The text and level follow in start_in_after. Skill index i
      // maps onto icon anIcon[i], so only three skills fit.
      int[]   anIcon	= new int[]{ (int)eOBJECT_ID.SKILL_01, (int)eOBJECT_ID.SKILL_02, (int)eOBJECT_ID.SKILL_03 };
      valnetor.GDChara data  = new valnetor.GDChara( sereal );
      _CHARACTER_T.Skill[] aSkill  = data.Skills;
      for(int i=0, e=aSkill.Length; i<e; i++) {
         if( aSkill[i].id!=0 ) {
            menu_object[ anIcon[i] ].SetUV( 0.0f, aSkill[i].GetSkillType() );
         } else {
            menu_object[ anIcon[i] ].SetUV( 0.0f, 4.0f );
         }
      }
   }

   //
   //.public start_in_after() : #override
   //
   public override void start_in_after() {
      // Fills skill names and levels for the serial chosen in create, completing what create
      // skipped with auto_create.
      set_chara_skill( sereal );
   }


   //
   //.public set_chara_status() :
   //
   public void set_chara_status( int in_serial, bool auto_create = false ) {

      // serial_id keeps the last serial shown so update_enable_skill can refill the skills without
      // a new argument.
      serial_id		= in_serial;
      chara_full.set_texture_chara_serial( in_serial );

      // The -1 path shows no character: dashes in every value, empty skill slots, an empty gauge,
      // the lock key at UV row 1, and the saved icon texture with rarity frames at UV 0.
      if(in_serial==-1) {
         m_textSkill[(int)eTEXT_ID.TEXT_KATAGAKI].SetText( "該当項目なし" );
         m_textSkill[(int)eTEXT_ID.TEXT_NAME	    ].SetText( string.Empty );
         m_textSkill[(int)eTEXT_ID.TEXT_JOB_NAME].SetText( "----" );
         m_textSkill[(int)eTEXT_ID.TEXT_RARTY  ].SetText( "----" );
         m_textSkill[(int)eTEXT_ID.TEXT_LV_NUM ].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_EXP_NUM].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_NEXT_EXP].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_WAN_NUM].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_SOU_NUM].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_OTOKO_NUM].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_SENN_NUM].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_UNN_NUM	].SetText( "-" );
         m_textSkill[(int)eTEXT_ID.TEXT_BUKI_NUM].SetText( "-" );

         set_chara_skill( -1 );

         menu_object[ (int)eOBJECT_ID.EXP_GAUGE ].SetSclX( 0.0f );
         menu_object[ (int)eOBJECT_ID.LOCK_KEY  ].SetUV( 0.0f, 1.0f );
         menu_object[ (int)eOBJECT_ID.ICON      ].SetTexture( saved_tex );
         menu_object[ (int)eOBJECT_ID.ICON_BG   ].SetUV( 0.0f, 0.0f);
         menu_object[ (int)eOBJECT_ID.ICON_FL   ].SetUV( 0.0f, 0.0f);
         return;
      }

      valnetor.GDChara data	= new valnetor.GDChara( in_serial );

      // Title and name are joined into the one KATAGAKI text, so the separate NAME text is emptied
      // and hidden.
      m_textSkill[(int)eTEXT_ID.TEXT_KATAGAKI].SetText( data.Title + data.Name );
      m_textSkill[(int)eTEXT_ID.TEXT_NAME	    ].SetText( string.Empty );
      m_textSkill[(int)eTEXT_ID.TEXT_NAME	].SetVisible( false );

      m_textSkill[(int)eTEXT_ID.TEXT_JOB_NAME].SetText( data.JobName() );
      m_textSkill[(int)eTEXT_ID.TEXT_RARTY  ].SetText( data.RareName() );
      m_textSkill[(int)eTEXT_ID.TEXT_LV_NUM ].SetText( (int)data.Level );

      m_textSkill[(int)eTEXT_ID.TEXT_EXP_NUM ].SetText( data.CalcCumulativeExp().ToString() );
      m_textSkill[(int)eTEXT_ID.TEXT_NEXT_EXP].SetText( data.CalcNextExp().ToString() );

      // The gauge scale is the experience held at this level over the table's requirement for the
      // level. For example, Experience 50 and a table value of 200 give a scale of 0.25. At level
      // 99 or above the table is not read and the scale stays 0.
      float sclx	= 0.0f;
      if(data.Level<99) {
         sclx	= (float)data.Experience / (float)DATA.CHARACTER_EXP[data.Level].exp;
      }
      menu_object[ (int)eOBJECT_ID.EXP_GAUGE ].SetSclX( sclx );

      m_textSkill[ (int)eTEXT_ID.TEXT_WAN_NUM ].SetText( (int)data.CalcAttack() );
      m_textSkill[ (int)eTEXT_ID.TEXT_SOU_NUM ].SetText( (int)data.CalcAgility() );
      m_textSkill[ (int)eTEXT_ID.TEXT_OTOKO_NUM ].SetText( (int)data.Manliness );
      m_textSkill[ (int)eTEXT_ID.TEXT_SENN_NUM	].SetText( (int)data.CalcBattleLv() );
      m_textSkill[ (int)eTEXT_ID.TEXT_UNN_NUM ].SetText( (int)data.CalcDriveLv() );
      m_textSkill[ (int)eTEXT_ID.TEXT_BUKI_NUM	].SetText( (int)data.CalcWeaponLv() );

      // Callers that pass auto_create true leave the skill slots to a later set_chara_skill call.
      if(auto_create!=true) {
         set_chara_skill( in_serial );
      }

      _ST_ITEM state_part	= UserWork.GetParts( in_serial );

      // The lock key uses UV row 0 when the part's HasPossessFlag2 is set and row 1 otherwise, the
      // same row the -1 path uses.
      if( state_part.HasPossessFlag2==true ) {
         menu_object[ (int)eOBJECT_ID.LOCK_KEY ].SetUV( 0.0f, 0.0f );
      } else {
         menu_object[ (int)eOBJECT_ID.LOCK_KEY ].SetUV( 0.0f, 1.0f );
      }

      // The portrait comes from createTexture, and both frame layers take their horizontal UV from
      // Rarity, so each rarity value picks one column.
      menu_object[ (int)eOBJECT_ID.ICON   ].SetTexture( createTexture(data.Picture) );
      menu_object[ (int)eOBJECT_ID.ICON_BG].SetUV( data.Rarity, 0.0f );
      menu_object[ (int)eOBJECT_ID.ICON_FL].SetUV( data.Rarity, 0.0f );
   }

   //
   //.public set_chara_skill() :
   //
   public void set_chara_skill( int chara_serial ) {

      int[]   anText	= new int[]{ (int)eTEXT_ID.TEXT_SKILL_01,    (int)eTEXT_ID.TEXT_SKILL_02,    (int)eTEXT_ID.TEXT_SKILL_03 };
      int[]   anNum	= new int[]{ (int)eNUM_ID.NUM_SKILL_01,       (int)eNUM_ID.NUM_SKILL_02,       (int)eNUM_ID.NUM_SKILL_03 };
      int[]   anIcon	= new int[]{ (int)eOBJECT_ID.SKILL_01,    (int)eOBJECT_ID.SKILL_02,    (int)eOBJECT_ID.SKILL_03 };
      int[]   anLv	= new int[]{ (int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02, (int)eOBJECT_ID.SKILL_LV_03 };

      // Serial -1 fills all three slots as empty: the text plus i+1 (slot 0 shows 1), a hidden
      // number, UV row 4, touch off and a hidden level object.
      if(chara_serial==-1) {
         for(int i=0, e=3; i<e; i++ ) {
            m_textSkill[ anText[i] ].SetText( "スロット"+(i+1) );

            m_numSkill[ anNum[i] ].SetVisible( false );

            menu_object[ anIcon [i] ].SetUV( 0.0f, 4.0f );
            menu_object[ anIcon [i] ].SetTouchEnabled( false );
            menu_object[ anLv [i] ].SetVisible( false, false );
         }
         return;
      }

      valnetor.GDChara data		= new valnetor.GDChara( chara_serial );
      _CHARACTER_T.Skill[] aSkill  = data.Skills;

      // A skill with id 0 is an empty slot and is drawn exactly like the -1 case. Filled slots
      // take their name from the skill table by id and become touchable.
      for(int i=0, e=aSkill.Length; i<e; i++) {
         if( aSkill[i].id!=0 ) {
            m_textSkill[ anText[i] ].SetText( DATA.SKIL_DATA[ aSkill[ i ].id ].name );

            menu_object[ anIcon [i] ].SetUV( 0.0f, aSkill[i].GetSkillType() );
            m_textSkill [ anText[i] ].SetVisible( true );
            menu_object [ anIcon [i] ].SetTouchEnabled( true );
            menu_object [ anLv [i] ].SetVisible( true, false );

            // At level 10 the number is hidden and the level object switches to UV row 1. Other
            // levels show the number over UV row 0.
            if(aSkill[i].lv==10) {
               m_numSkill[ anNum[i] ].SetVisible( false );
               menu_object [ anLv [i] ].SetUV( 0.0f, 1.0f );
            } else {
               m_numSkill[ anNum[i] ].SetNum( aSkill[i].lv );
               m_numSkill [ anNum[i] ].m_obj.SetVisible( true, false );
               menu_object [ anLv [i] ].SetUV( 0.0f, 0.0f );
            }
         } else {
            m_textSkill[ anText[i] ].SetText( "スロット"+(i+1) );

            m_numSkill[ anNum[i] ].SetVisible( false );

            menu_object[ anIcon [i] ].SetUV( 0.0f, 4.0f );
            menu_object[ anIcon [i] ].SetTouchEnabled( false );
            menu_object[ anLv [i] ].SetVisible( false, false );
         }
      }
   }

   /// <summary>
   /// Only forwards to chara_full when it exists, so calling this before initialize does nothing.
   /// </summary>
   public void set_layer_and_depth_chara_full( LAYER in_layer, int in_depth ) {
      if(chara_full!=null) {
         chara_full.set_layer_and_depth( in_layer, in_depth );
      }
   }

   //
   //.private Texture2D createTexture() :
   //
   private Texture2D createTexture(int inId) {
      Texture2D texture;
      // 3D mode loads the portrait by path. Icon mode names an entry in the loaded pack by a
      // three-digit zero-padded id, for example id 7 gives "icon_charabig007".
      if(st_disp_3D) {
         texture	= CUiManager.create_texture( UT.GetCharaBigPath2( inId ) );
      } else {
         string file_name	= "icon_charabig" + string.Format("{0:D3}", inId );
         texture	= CUiManager.create_texture_pack( file_name, "ui_tex/tex_icon_chara" );
      }
      return texture;
   }

   private void LoadTexture() {
      CUiManager.load_file_tex_pack( "ui_tex/tex_icon_chara" );
   }

   private void ReleaseTexture() {
      CUiManager.release_file_tex_pack( "ui_tex/tex_icon_chara" );
   }

   /// <summary>
   /// Refills the skill slots for the serial last passed to set_chara_status, or the empty layout
   /// if that serial was -1.
   /// </summary>
   public void update_enable_skill() {
      set_chara_skill( serial_id );
   }

   /// <summary>
   /// Values index menu_object and must match the FindList entries in create; MAX sizes the array,
   /// so new members go before MAX.
   /// </summary>
   private enum eOBJECT_ID {
      WINDOW,
      LOCK_KEY,
      ICON,
      ICON_BG,
      ICON_FL,
      EXP_GAUGE,
      SKILL_01,
      SKILL_02,
      SKILL_03,
      SKILL_LV_01,
      SKILL_LV_02,
      SKILL_LV_03,
      MAX,
   };

   /// <summary>
   /// TEXT_SKILL_01..03 come first so that slot i's name text is found through anText, not by a
   /// direct enum offset.
   /// </summary>
   private enum eTEXT_ID {
      TEXT_SKILL_01,
      TEXT_SKILL_02,
      TEXT_SKILL_03,
      TEXT_KATAGAKI,
      TEXT_NAME,
      TEXT_JOB_NAME,
      TEXT_RARTY,
      TEXT_LV_NUM,
      TEXT_EXP_NUM,
      TEXT_NEXT_EXP,
      TEXT_WAN_NUM,
      TEXT_SOU_NUM,
      TEXT_OTOKO_NUM,
      TEXT_SENN_NUM,
      TEXT_UNN_NUM,
      TEXT_BUKI_NUM,

      MAX,
   };

   /// <summary>
   /// Three numbers, one per skill slot. MAX sizes m_numSkill.
   /// </summary>
   private enum eNUM_ID {
      NUM_SKILL_01,
      NUM_SKILL_02,
      NUM_SKILL_03,

      MAX,
   };

};
