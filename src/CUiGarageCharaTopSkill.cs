/*
 * Shows one character's skill details in three slots (name, level, activation rate and commentary)
 * under a header with title, job, level and rarity. The serial and the empty-slot prompt flag are
 * stored through init_set_chara_skill and applied in both entry hooks, which then hide the whole
 * prefab. Callers can fill it directly through either set_chara_skill overload, and nothing is
 * drawn until create has run. A separate overlay with a message is shown or hidden from
 * visible_flag, set through set_visible_over and also reapplied at each entry.
 */
using UnityEngine;

//
//.REX
// キャラガレージのtop画面 REX情報 : REXカード情報
//
public class CUiGarageCharaTopSkill : CUiPrefab {
   //
   //private: メンバー変数

   // 独自
   private bool   visible_flag;           //!< 特技1は上書き不可能かどうか
   private int    set_base_chara_serial_id;   //!< 表示するキャラクターのシリアルID
   private bool   set_base_rexcard;           //!< 空きスロットに追加の案内を出すかどうか
   /// <summary>
   /// Sized by eTEXT_ID.MAX and filled by name lookup in create, so the enum order is the array
   /// order.
   /// </summary>
   private Text[] m_TextSkill = new Text[(int)eTEXT_ID.MAX];

   /// <summary>
   /// Members index menu_object and match the FindList entries in create; MAX sizes the array.
   /// </summary>
   private enum eOBJECT_ID {
      WINDOW,
      OVER,
      SKILL_01,
      SKILL_02,
      SKILL_03,
      SKILL_LV_01,
      SKILL_LV_02,
      SKILL_LV_03,
      SKILL_HATUDOU_01,
      SKILL_HATUDOU_02,
      SKILL_HATUDOU_03,
      SKILL_PERCENT_01,
      SKILL_PERCENT_02,
      SKILL_PERCENT_03,

      MAX,
   };

   /// <summary>
   /// Each per-slot group of three stays in order 01 to 03 so the arrays built in set_chara_skill
   /// can index by slot.
   /// </summary>
   private enum eTEXT_ID {
      TEXT_KATAGAKI,
      TEXT_NAME,
      TEXT_JOB_NAME,
      TEXT_LV,
      TEXT_RARE,
      TEXT_SKILL_NAME_01,
      TEXT_SKILL_NAME_02,
      TEXT_SKILL_NAME_03,
      TEXT_SKILL_LV_01,
      TEXT_SKILL_LV_02,
      TEXT_SKILL_LV_03,
      TEXT_SKILL_LV_NUM_01,
      TEXT_SKILL_LV_NUM_02,
      TEXT_SKILL_LV_NUM_03,
      TEXT_SKILL_HATUDOU_01,
      TEXT_SKILL_HATUDOU_02,
      TEXT_SKILL_HATUDOU_03,
      TEXT_SKILL_TEXT_01,
      TEXT_SKILL_TEXT_02,
      TEXT_SKILL_TEXT_03,

      MAX,
   };

   //
   //.public CUiGarageCharaTopSkill() : constructor.
   //
   public CUiGarageCharaTopSkill() {
   }

   //
   //.public initialize() : #override
   //
   public override void initialize() {
      // Paired with remove_prefab in release_after.
      CUiManager.add_prefab(this);

      visible_flag		= false;
      // -1 makes both entry hooks skip the skill fill until init_set_chara_skill stores a serial;
      // set_base_rexcard is not set here and keeps its default of false.
      set_base_chara_serial_id	= -1;
   }

   //
   //.public load() : #override
   //
   public override void load() {
      CUiManager.load_file("chara_skillselect", "textmesh");
   }

   //
   //.public create() : #override
   //
   public override void create() {
      menu_prefab	= CUiManager.create_object("chara_skillselect");

      menu_object	= new GameObject2[(int)eOBJECT_ID.MAX];
      FindList.Set( menu_prefab, ref menu_object, new FindList[] {
         new FindList( (int)eOBJECT_ID.WINDOW,		"bg_tokugigousei_tokugisentaku" ),
         new FindList( (int)eOBJECT_ID.OVER,		"kabuseru" ),
         new FindList( (int)eOBJECT_ID.SKILL_01,	"bg_tokugigousei_left_01" ),
         new FindList( (int)eOBJECT_ID.SKILL_02,	"bg_tokugigousei_left_02" ),
         new FindList( (int)eOBJECT_ID.SKILL_03,	"bg_tokugigousei_left_03" ),
         new FindList( (int)eOBJECT_ID.SKILL_LV_01,	"charapage_LvL01" ),
         new FindList( (int)eOBJECT_ID.SKILL_LV_02,	"charapage_LvL02" ),
         new FindList( (int)eOBJECT_ID.SKILL_LV_03,	"charapage_LvL03" ),
         new FindList( (int)eOBJECT_ID.SKILL_HATUDOU_01,	"charapage_hatsudo01" ),
         new FindList( (int)eOBJECT_ID.SKILL_HATUDOU_02,	"charapage_hatsudo02" ),
         new FindList( (int)eOBJECT_ID.SKILL_HATUDOU_03,	"charapage_hatsudo03" ),
         new FindList( (int)eOBJECT_ID.SKILL_PERCENT_01,	"charapage_percent03" ),
         new FindList( (int)eOBJECT_ID.SKILL_PERCENT_02,	"charapage_percent04" ),
         new FindList( (int)eOBJECT_ID.SKILL_PERCENT_03,	"charapage_percent05" ),
      });

      FindList.Text( menu_prefab, ref m_TextSkill, new FindList[] {
         new FindList( (int)eTEXT_ID.TEXT_KATAGAKI,			"charapage_katagaki" ),
         new FindList( (int)eTEXT_ID.TEXT_NAME	,			"charapage_name" ),
         new FindList( (int)eTEXT_ID.TEXT_JOB_NAME,			"charapage_jobname" ),
         new FindList( (int)eTEXT_ID.TEXT_LV,				"charapage_Lvnum" ),
         new FindList( (int)eTEXT_ID.TEXT_RARE,				"charapage_rarty" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_NAME_01,	"charapage_skillname01L" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_NAME_02,	"charapage_skillname02L" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_NAME_03,	"charapage_skillname03L" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_LV_01,		"charapage_LvL01" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_LV_02,		"charapage_LvL02" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_LV_03,		"charapage_LvL03" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_LV_NUM_01,	"charapage_LvnumL01" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_LV_NUM_02,	"charapage_LvnumL02" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_LV_NUM_03,	"charapage_LvnumL03" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_HATUDOU_01,	"charapage_hatsudonum01" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_HATUDOU_02,	"charapage_hatsudonum02" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_HATUDOU_03,	"charapage_hatsudonum03" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_TEXT_01,	"charapage_skilltext01" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_TEXT_02,	"charapage_skilltext02" ),
         new FindList( (int)eTEXT_ID.TEXT_SKILL_TEXT_03,	"charapage_skilltext03" ),
      });
   }

   //
   //.public release_after() : #override
   //
   public override void release_after() {
      CUiManager.remove_prefab(this);
      CUiManager.release_file("chara_skillselect");

      if(menu_prefab!=null) {
         menu_prefab.Delete();
      }
   }

   //
   //.public start_in_before() : #override
   //
   public override void start_in_before() {
      // Both entry hooks run the same steps: reapply the overlay, show the text_ugokanai object,
      // fill skills from the stored serial, then hide the whole prefab, so it stays hidden until
      // something else shows it.
      update_visible_over();
      UT.SetVisible( menu_prefab.FindObject("text_ugokanai"), true );

      if(set_base_chara_serial_id>=0) {
         set_chara_skill( set_base_chara_serial_id, set_base_rexcard );
      }
      menu_prefab.SetVisible( false, false );
   }

   //
   //.public start_in_after() : #override
   //
   public override void start_in_after() {
      update_visible_over();
      UT.SetVisible( menu_prefab.FindObject("text_ugokanai"), true );

      if(set_base_chara_serial_id>=0) {
         set_chara_skill( set_base_chara_serial_id, set_base_rexcard );
      }
      menu_prefab.SetVisible( false, false );
   }

   //
   //.public init_set_chara_skill() :
   //
   public void init_set_chara_skill( int chara_serial, bool rex_card = false ) {
      // Only stores the values; the skill fill happens at the next entry hook, or at once through
      // set_chara_skill.
      set_base_chara_serial_id	= chara_serial;
      set_base_rexcard		= rex_card;
   }

   //
   //.public set_chara_skill() :
   //
   public void set_chara_skill( int chara_serial, bool visible_enable = false ) {
      // Resolves the serial to its part record and defers to the record overload.
      set_chara_skill( UserWork.GetParts( chara_serial ), visible_enable );
   }

   public void set_chara_skill( _ST_ITEM ST_ITEM, bool visible_enable = false ) {
      // Before create, the text and object arrays are not bound, so the call does nothing.
      if(is_create()==false) {
         return;
      }

      valnetor.GDChara data = new valnetor.GDChara( ST_ITEM );

      // As in the left panel, title and name share the KATAGAKI text and NAME is emptied.
      m_TextSkill[ (int)eTEXT_ID.TEXT_KATAGAKI ].SetText( data.Title + data.Name );
      m_TextSkill[ (int)eTEXT_ID.TEXT_NAME	    ].SetText( string.Empty );
      m_TextSkill[ (int)eTEXT_ID.TEXT_JOB_NAME	].SetText( data.JobName() );

      m_TextSkill[ (int)eTEXT_ID.TEXT_LV ].SetText( (int)data.Level );
      m_TextSkill[ (int)eTEXT_ID.TEXT_RARE		].SetText( data.RareName() );

      // Each array gives slot i's entry in one group, so one loop index reaches all nine elements
      // of that slot.
      int[]   anName	= new int[]{ (int)eTEXT_ID.TEXT_SKILL_NAME_01,    (int)eTEXT_ID.TEXT_SKILL_NAME_02,    (int)eTEXT_ID.TEXT_SKILL_NAME_03 };
      int[]   anLv	= new int[]{ (int)eTEXT_ID.TEXT_SKILL_LV_01,      (int)eTEXT_ID.TEXT_SKILL_LV_02,      (int)eTEXT_ID.TEXT_SKILL_LV_03 };
      int[]   anLvNum	= new int[]{ (int)eTEXT_ID.TEXT_SKILL_LV_NUM_01,  (int)eTEXT_ID.TEXT_SKILL_LV_NUM_02,  (int)eTEXT_ID.TEXT_SKILL_LV_NUM_03 };
      int[]   anHatsudo = new int[]{ (int)eTEXT_ID.TEXT_SKILL_HATUDOU_01,(int)eTEXT_ID.TEXT_SKILL_HATUDOU_02,(int)eTEXT_ID.TEXT_SKILL_HATUDOU_03 };
      int[]   anText	= new int[]{ (int)eTEXT_ID.TEXT_SKILL_TEXT_01,    (int)eTEXT_ID.TEXT_SKILL_TEXT_02,    (int)eTEXT_ID.TEXT_SKILL_TEXT_03 };
      int[]   anIcon	= new int[]{ (int)eOBJECT_ID.SKILL_01,    (int)eOBJECT_ID.SKILL_02,    (int)eOBJECT_ID.SKILL_03 };
      int[]   anLvIcon	= new int[]{ (int)eOBJECT_ID.SKILL_LV_01, (int)eOBJECT_ID.SKILL_LV_02, (int)eOBJECT_ID.SKILL_LV_03 };
      int[]   anHatsudoIcon = new int[]{ (int)eOBJECT_ID.SKILL_HATUDOU_01, (int)eOBJECT_ID.SKILL_HATUDOU_02, (int)eOBJECT_ID.SKILL_HATUDOU_03 };
      int[]   anPercentIcon = new int[]{ (int)eOBJECT_ID.SKILL_PERCENT_01, (int)eOBJECT_ID.SKILL_PERCENT_02, (int)eOBJECT_ID.SKILL_PERCENT_03 };
      _CHARACTER_T.Skill[] aSkill  = data.Skills;

      // A skill with id 0 is an empty slot. Filled slots take their name, rate and level
      // commentary from the skill tables by id and level and show their level, activation and
      // percent objects.
      for(int i=0, e=aSkill.Length; i<e; i++) {
         if(aSkill[i].id!=0) {
            menu_object[ anIcon [i] ].SetUV( 0.0f, aSkill[i].GetSkillType() );
            m_TextSkill[ anName [i] ].SetText( DATA.SKIL_DATA[ aSkill[i].id ].name );

            // Level 10 shows the fixed "LvMAX" text with no number; other levels show "Lv" and the
            // number in a separate text.
            if(aSkill[i].lv==10) {
               m_TextSkill[ anLv [i] ].SetText( "LvMAX" );
               m_TextSkill[ anLvNum [i] ].SetText( string.Empty );
            } else {
               m_TextSkill[ anLv [i] ].SetText( "Lv" );
               m_TextSkill[ anLvNum [i] ].SetText( (int)aSkill[i].lv );
            }

            m_TextSkill[ anHatsudo [i] ].SetText( DATA.get_skill_rate(  aSkill[i].id, aSkill[i].lv ) );
            m_TextSkill[ anText [i] ].SetText( DATA.SKIL_DATA[ aSkill [i].id ].GetCommentary(aSkill[i].lv) );

            menu_object [ anLvIcon [i] ].SetVisible( true, false );
            menu_object [ anHatsudoIcon [i] ].SetVisible( true, false );
            menu_object [ anPercentIcon [i] ].SetVisible( true, false );

         } else {
            // Empty slots use icon UV row 3, the text plus i+1 for the name (slot 0 shows 1), and
            // blank values with the level, activation and percent objects hidden.
            menu_object[ anIcon [i] ].SetUV( 0.0f, 3.0f );
            m_TextSkill[ anName [i] ].SetText( "スロット"+(i+1) );
            m_TextSkill[ anLvNum[i] ].SetText( string.Empty );
            m_TextSkill[ anHatsudo[i] ].SetText( string.Empty );
            // visible_enable true writes the red prompt into an empty slot's commentary; false
            // leaves it blank.
            if(visible_enable==true) {
               m_TextSkill[ anText[i] ].SetText( "<color=red>新たに特技を追加します</color>" );
            } else {
               m_TextSkill[ anText[i] ].SetText( string.Empty );
            }

            menu_object [ anLvIcon [i] ].SetVisible( false, false );
            menu_object [ anHatsudoIcon [i] ].SetVisible( false, false );
            menu_object [ anPercentIcon [i] ].SetVisible( false, false );

         }
      }
   }

   //
   //.public set_visible_over() :
   //
   public void set_visible_over( bool busou_flag ) {
      // The flag is kept so both entry hooks can reapply it after the prefab is rebuilt or
      // reshown.
      visible_flag	= busou_flag;
      update_visible_over();
   }

   //
   //.public update_visible_over() :
   //
   public void update_visible_over() {
      // Before create there is no overlay to change, so the flag is only stored and applied at the
      // next entry.
      if(menu_prefab==null) {
         return ;
      }
      // The overlay's message text is set only while it is visible and cleared otherwise.
      menu_object[ (int)eOBJECT_ID.OVER ].SetVisible( visible_flag, true );
      Text in_text	= Text.Find( menu_object[ (int)eOBJECT_ID.OVER ], "charapage_akakome03" );
      if(visible_flag==true) {
         in_text.SetText( "特技１は上書きできません。");
      } else {
         in_text.SetText( string.Empty );
      }
   }

   //
   //.public set_visible_text() :
   //
   public void set_visible_text( bool in_visible ) {
      // Before create, the call does nothing and is not remembered for later.
      if(menu_prefab==null) {
         return ;
      }
      UT.SetVisible( menu_prefab.FindObject("text_ugoku_moji"), in_visible );
      UT.SetVisible( menu_prefab.FindObject("text_ugoku_suji"), in_visible );
   }
};
