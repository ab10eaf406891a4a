/*
 * Holds plain record classes for master data (characters, skills, quests, maps, bonuses, help)
 * plus the runtime helpers that sit on GameObject2. Effect and Enemy each add a MonoBehaviour
 * controller at construction and destroy it again in Delete. FadeManager keeps all fade and
 * gray-overlay state in static fields; its Update advances alpha each frame while its own object
 * is active, and it deactivates that object once neither a fade nor an overlay remains. FL wraps
 * System.IO calls for saving, loading, copying and listing files.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class _CHARACTER_T {

	public class Skill {
		public ushort					id;						//スキルID
		public byte						lv;						//スキルLV
		public Skill () {
			id = 0;
			lv = 0;
		}
		/// <summary>
		/// Groups skill ids into kinds: the listed crouch or prone ids give 1, the listed action
		/// ids give 2, and any other id gives 0. For example, id 18 gives 2 and id 5 gives 0.
		/// </summary>
		public int GetSkillType () {
			switch (id) {
			case 32 :	//機体の横に足かけて覗き込む
			case 15 :	//伏せて狙い撃つ
			case 17 :	//伏せて防御
			case 19 :	//屈む
				return 1;

			case 13 :	//クイックステップ
			case 18 :	//オーバードライブ
			case 20 :	//停車
			case 30 :	//サーチライト照射
			case 22 :	//バスターキャノン発射準備
			case 24 :	//肉盾
			case 25 :	//被写体対象変更
			case 36 :	//カバー
			case 37 :	//神速
			case 4 :	//突撃
			case 42 :	//高速医療パック
			case 48 :	//瞬間装填
				return 2;
			}
			return 0;
		}
	}
			
	public string				name;				//名前
	public string				toorina;			//通り名
	public byte					job;				//職業
	public byte					sex;				//性別
	public short				otoko;				//男の偉さ
	public ushort				baseparam;			//ベースパラメータ
	public Skill[]				skill = UT.CreateArray<Skill> (3);
													//習得スキル
	public ushort				pic;				//顔画像ID
	public ushort				model;				//3Dモデル
	public ushort[]				cutin;
													//カットインID
	public ushort[]				weapon = new ushort[3];
													//武装固定ID

	internal bool				man_check () { return man_check (job); }

	/// <summary>
	/// Returns false only for job values 0x6c and 0x6d; every other job returns true.
	/// </summary>
	public static bool			man_check (byte job) {
		switch (job) {
		case 0x6c :
		case 0x6d :
			return false;
		default :
			return true;
		}
	}

}

public class _CHARACTER_BASE_PARA {

	public ushort				first_strength;		//筋力
	public ushort				first_agility;		//反射神経

	//人物エディットでのみ使用
	public ushort				average_strength;	//平均筋力
	public ushort				average_agility;	//平均反射神経
	public ushort				average_battle_lv;	//平均戦闘技術
	public ushort				average_drive_lv;	//平均走行技術
	public ushort				average_weapon_lv;	//平均射撃技術
}

public class _SS_SKIL {
	public string				name;				//名前
	public byte					hatudo;				//発動条件
	public byte					siyou_jyoken;		//使用条件
	public ushort				act_no;				//アクションID
	public byte					kodo_f;			//エモーション
	public byte					speed_hosei;		//発動
	public byte					data;				//固有値
	public byte					data2;				//固有値2
	string						commentary;		//解説
	/// <summary>
	/// Looks up level values for data and data2 and fills the placeholders in the commentary text.
	/// For example, if the data value at this level is 120, $N becomes "120" and $U becomes "20".
	/// An id outside the table comes back unchanged from Get, so it is printed as-is.
	/// </summary>
	public string				GetCommentary (int lv) {
		string cmt = commentary;

		int work = _SS_SKIL_LVDATA.Get(data, lv);
		int work2 = _SS_SKIL_LVDATA.Get(data2, lv);

		int uwanose = work - 100;
		cmt = cmt.Replace("$N", work.ToString());
		cmt = cmt.Replace("$K", work2.ToString());
		cmt = cmt.Replace("$U", uwanose.ToString());

		return cmt;
	}
}

public class _SS_SKIL_LVDATA {
	/// <summary>
	/// Eleven entries, one for each level from 0 to 10.
	/// </summary>
	public ushort[]				data = UT.CreateArray<ushort> (11, 0);
													//データ
	public static int Get (int id, int lv) {
		// A negative id or one past the end of DATA.SKIL_LVDATA is returned as the value itself
		// rather than looked up.
		if (id < 0) {
			return id;
		}
		if (id >= DATA.SKIL_LVDATA.Length) {
			return id;
		}

		// lv is clamped to 0..10 to match the 11-entry table, so lv 15 reads entry 10 and lv -3
		// reads entry 0.
		if (lv < 0) {
			lv = 0;
		}
		if (lv > 10) {
			lv = 10;
		}

		return DATA.SKIL_LVDATA[id].data[lv];
	}
}

public class CHARACTER_EXP {
	public uint					exp;				//必要経験値
}

public class _ST_ANA_KAIZO_ANA {
	public byte					tuika_lv;			//改造レベルで通った分の追加レベル
	public byte					ananasi;			//穴無しか改造済みか	0:穴無し 100:改造済み
	public ushort[]				kaizo = new ushort[6] {0,0,0,0,0,0};
													//追加パーツ
}

public class _MD_ENC {
	public byte					tile_no;			//背景タイル
	public byte					spurize_ritu;		//先制攻撃 か反撃 になる確率
	public byte					spurize_flg;		//先制 or反撃  0:反撃　非0:先制
	public byte					turn;				//出現残りターン	0:永久	1以上:残りターン（毎ターン -1）
	public ushort[]				in_tbl = new ushort[16];
													//登場モンスターテーブル
}

public class _MD_PARTY {
	public byte					jyoken;				//出現条件(TRUE_FALSE)
	public ConstValuePaser<byte>
								syori_no;			//出現条件(呼び出し前)
	public byte					eventId;			//出現条件( 味方が死んでも戦場に出る場合の条件)
	public byte					haithiId;			//参戦地ID
	public byte					bg;					//戦場背景番号
	public byte					limit_turn;			//制限ターン数
	/// <summary>
	/// The four slots start out null and must be filled before use.
	/// </summary>
	public _MD_PARTY.Elem[]		party = new _MD_PARTY.Elem[4];

	public class Elem {
		public ushort				monNo;
		public ConstValuePaser<ushort>
									num;

		[System.ObsoleteAttribute("")]
		[System.Runtime.CompilerServices.IndexerName("gae")]
		public ushort this[int idx] {
			// Index 0 returns monNo and any other index returns num converted by its explicit cast
			// to ushort.
			get {
				if (idx == 0)
					return this.monNo;
				else
					return (ushort)this.num;
			}
		}
	}
}

public class _SB_SHUBI_TYPE {
	public Int32 []				shubi;
}

public class _TAI_SHUZOKU_DATA {
	public string				target;
	public byte					job;
	public byte					is_def;
	public byte					rate;
}

public class _CLASS_NAME {
	public ushort				lv;					//免許レベル
	public string				toorina;			//名前
}

public class _CHARA_GOUSEI_EXP {
	public ushort				exp;				//必要経験値
}

public class _USER_LEVEL {
	public ushort				max_fuel;
	public ushort				max_friend;
	public uint					exp;				//必要経験値
}

public class _FACILITIES_EXTEND {
	public byte					name;				//ファシリティ名
	public byte					lv;					//ファシリティのレベル
	public uint					gold;				//その時点のファシリティの建設を行った際に必要なゴールド
	public uint					tetukuzu;			//	あるだけ使われる鉄屑
	public uint					scrap;				//	あるだけ使われるスクラップ不可
	public uint					mokuzai;			//	あるだけ使われる木材不可
	public byte					effect_point;		//エフェクトが発動される際に参照する場所の名前
}

public class _SM_ITEM_KOUKA {
	public ushort				kouka;				//効果
	public ushort				btl_kouka;			//戦闘中効果
	public ushort				data1;				//データ１
	public ushort				data2;				//データ２
	public ushort				add1;				//戦闘中装備時に使用できる効果
	public ushort				add2;				//戦闘中効果
}
public class QUEST_DATA {

	public string quest_name;				//クエスト名 
	public string map_id;					//マップタイプ 
	public int use_fuel;					//初回ガソリン消費量 
	public int continue_fuel;				//2回目以後のガソリン消費量 
	public int category;					//カテゴリ	[0=校内][1=校外]
	public int map_background_id;			//マップ背景ID 
	public int battle_background_id;		//パーティクル演出切替	[1=発生] 
	public int encount_table_usually_id;	//遭遇テーブル_通常 
	public int encount_table_lucky_id;		//遭遇テーブル_ラッキー 
	public int item_drop_table_usually_id;	//宝箱ドロップテーブル_通常 
	public int item_drop_table_lucky_id;	//宝箱ドロップテーブル_ラッキー 
	public int item_drop_table_metal_detector_id;
											//宝箱ドロップテーブル_メタル 
	public int monster_drop_table_creature_id;
											//生物ドロップテーブル 
	public int monster_drop_table_non_creature_id;
											//非生物ドロップテーブル
	public int boss_lv;						//ボスレベル 
	public int boss_id;						//ボスモンスターID 
	public int get_exp;						//獲得経験値 
	public int get_gold;					//獲得ゴールド 

	public int special_reward_1_item_id;	//クリア報酬_アイテム 
	public int special_reward_1_count;		//クリア報酬_アイテム個数 
	public int special_reward_2_item_id;	//クリア報酬_確率 
	public int special_reward_2_count;		//クリア報酬_確率(※使用になる可能性あり)

	public int boss_drop_rank_1_table_id;	//評価SSSドロップテーブル
	public int boss_drop_rank_2_table_id;	//評価Aドロップテーブル
	public int boss_drop_rank_3_table_id;	//評価B以下ドロップテーブル 

	public int class_lv;					//免許レベル 
	public int area_id;						//エリア 
	public int sub_id;						//エリアNO 
	public string wanted_name;				//テスト:賞金首
	public int wanted_texture;				//賞金首テクスチャNO 
	public string text;

}
public class QUEST_MAP_DATA {

	public string mass_type_id;				//マスタイプ
	public float x_coordinate;				//X位置情報
	public float y_coordinate;				//Y位置情報
	public int necessary_skilled; 			//マス効果_技能条件
	public int use_metal_detector_id;		//マス効果_ボタン出現【使用可能な場合】都度判定
	public int accessory_1; 				//残留値パーツ①
	public int accessory_2; 				//残留値パーツ②
	public int accessory_3; 				//残留値パーツ③
	public int line_id_1;					//派生元座標ID①
	public int line_id_2;					//派生元座標ID②
	public string script;						//マス前 
	public string btl_script;					//マス後 

}

public class QUEST_AREA_DATA {

	public int id;
	public string area_name;
}

public class QUEST_SKILL_LEVEL {

	public UInt16				quest_id;
	public byte[]				point = new byte[6];		//各スキルの上昇値
};

public class GUERRILLA_BONUS
{
	public int type;
	public int icon;
	public int data1;
	public int data2;

	internal GUERRILLA_BONUS(GUERRILLA_TYPE type, GUERRILLA_ICON icon, int data1, int data2)
	{
		// The enum arguments are stored as their int values.
		this.type = (int) type;			// 効果タイプ
		this.icon = (int) icon;			// アイコン定義ID
		this.data1 = data1;
		this.data2 = data2;
	}

	public string icon_texture
	{
		// D2 pads the icon number to at least two digits: icon 7 gives
		// ".../tex_text_statusevent07", while 123 stays "123". icon_string is the same name
		// without the folder.
		get { return string.Format("ui/tex_text_statusevent/tex_text_statusevent{0:D2}", icon); }
	}
	public string icon_string
	{
		get { return string.Format("tex_text_statusevent{0:D2}", icon); }
	}
}

public class _ST_HUNT_DATA {
	public string				title;
	public byte					difficulty;		// 難易度
	public byte					type;			// 種類
	public ushort				data1;			// データ１
	public ushort				data2;			// データ２

	public ushort				reward_id;		// 報酬ID
	public uint					reward_num;		// 報酬の数

	public ushort				jyoken_id;		// 条件ID(外部参照)
}
	
public class _CHARA_MODEL_T {
	public ushort				chara_id;		//キャラレア度
	public ushort				act_id;			//アクションファイルID
	public ushort				motion_no;		//3Dモデルのモーション番号
}

public class _MOUNT_MODEL {
	public ushort				act_id;			// アクション
	public ushort[]				model = new ushort[4];	// 横、前、リクライニングなし後、リクライニングあり後
}

public class _CHARA_SCALE_T {
	public ushort				chara_id;		//キャラレア度
	public ushort				battlescale;	//戦場時のスケール倍率
	public ushort				garagescale;	// ホームでのスケール倍率
}

public class TIPS_T {
	public string message;		//メッセージ
	public int jyouken;			//条件
}

public class ERROR_MESSAGE {
	public int id;				//ID
	public string message;		//メッセージ
}

public class LOGIN_BONUS {
	public int id;				//ID
	public string title;		//タイトル
}

public class LOGIN_BONUS_REWARD {
	public int login_bonus_id;	//ログインBONUSID
	public int day;				//日
	public ushort item_id;			//アイテムID
	public int item_count;		//アイテム数
}

public class CUSTOMIZE_GAUGE {
	public int exp;		//経験値
	public int gold;	//G
}

public class HELP_SECTION {
	public int id;			//ID
	public string title;	//タイトル
	public int jyouken;		//条件
}

public class HELP_DATA {
	public int id;			//ID
	public int section_id;	//SECTION_ID
	public string title;	//タイトル
	public int jyouken;		//条件
}

/// <summary>
/// エフェクトオブジェクト
/// </summary>
public class Effect : GameObject2
{
	/// <summary>
	/// Controller added in the constructors; Delete destroys it before the base object goes away.
	/// </summary>
	ControlEffect	m_control;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="instant_f">アニメが１回で終了するか（ループしない）</param>
	public Effect(string fname, bool instant_f = false) : base(fname)
	{
		meffect_init(instant_f);
	}
	public Effect(GameObject obj, bool instant_f = false) : base(obj)
	{
		meffect_init(instant_f);
	}

	/// <summary>
	/// 【プライベート】共通初期化処理
	/// </summary>
	void		meffect_init(bool instant_f)
	{
		// The controller is added to this GameObject2 and told whether the effect should remove
		// itself when its animation ends.
		m_control = AddComponent<ControlEffect>();
		m_control.Init(this, instant_f);
	}

	/// <summary>
	/// 消滅
	/// </summary>
	public override void Delete()
	{
		// The controller component is destroyed explicitly before the base Delete.
		UnityEngine.Object.Destroy(m_control);
		base.Delete();
	}

	/// <summary>
	/// エフェクトアニメ終了チェック
	/// </summary>
	public bool		IsAnimEnd()
	{
		// After the controller has auto-deleted the object, this reports true.
		return m_control.IsAnimEnd();
	}

	/// <summary>
	/// 描画の優先レイヤー
	/// </summary>
	public void		SetLayer(LAYER layer)
	{
		m_control.SetLayer(layer);
	}
}

/// <summary>
/// エフェクト制御用スクリプト
/// </summary>
public class ControlEffect : MonoBehaviour
{
	public GameObject2			m_obj;

	ControlAnimation			m_anim;

	bool						m_instant_f = false;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ControlEffect()
	{
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init(GameObject2 obj, bool instant_f = false)
	{
		m_obj = obj;

		//アニメーション無しオブジェクトの場合はアニメーションオブジェクト(子オブジェクト)を探す
		if (m_obj.m_anim == null && m_obj.m_particle == null) {
			// GetComponentsInChildren includes the root transform. The first transform with an
			// Animation wins over a ParticleSystem on the same transform, and the search stops at
			// the first match of either.
			var anim_trans = m_obj.m_obj.GetComponentsInChildren<Transform>();
			foreach (var trans in anim_trans) {
				if (trans.animation != null) {
					m_obj.m_anim = trans.animation;
					break;
				} else if (trans.particleSystem != null) {
					m_obj.m_particle = trans.particleSystem;
					break;
				}
			}
		}

		// カリングしない
		m_obj.SetAnimCulling(false);

		// instant_f が true でもループアニメや、パーティクルが無限の場合は無効
		if (instant_f) {
			// Auto-removal is kept only for non-looping playback. An animation state in Loop mode
			// or a looping particle system turns instant_f off, so looping effects stay until
			// deleted by hand.
			var anim_state = m_obj.GetAnimState();
			if (anim_state != null) {
				if (anim_state.wrapMode == WrapMode.Loop) {
					instant_f = false;
				}
			} else {
				var particle = m_obj.GetParticleSystem();
				if (particle != null && particle.loop) {
					instant_f = false;
				}
			}
		}
		m_instant_f = instant_f;

		//コントロールアニメーションコンポーネントを取っておく
		m_anim = m_obj.AddComponentControlAnimation();
	}

	/// <summary>
	/// 更新処理
	/// </summary>
	void Update()
	{
		// instantでアニメ終了した時は自動消滅
		if (m_instant_f && m_obj != null) {
			// After Delete, m_obj is set to null so that later frames skip this check; IsAnimEnd
			// reports it as ended, while SetLayer would still dereference null.
			if (m_obj.IsAnimEnd(child_check:true) == true) {
				m_obj.Delete();
				m_obj = null;	// アニメーションが続くかもしれないので、m_objは参照終わりにして置く
			}
		}
	}

	/// <summary>
	/// エフェクトアニメ終了チェック
	/// </summary>
	public bool		IsAnimEnd()
	{
		// A null m_obj counts as ended, since it is only cleared after the object was deleted.
		return m_obj == null || m_obj.IsAnimEnd(child_check:true);
	}
	
	/// <summary>
	/// 描画の優先レイヤー
	/// </summary>
	public void		SetLayer(LAYER layer)
	{
		m_obj.SetLayer(layer);
	}

	/// <summary>
	/// 解放（クラス単体はDeleteでOKだが、コンポーネントは手動で破棄
	/// </summary>
	void term()
	{
		//コントロールアニメーションコンポーネントを破棄
		Destroy(m_anim);
	}
	void OnDestroy()
	{
		// The ControlAnimation component is separate from this one, so it is destroyed here when
		// the controller is destroyed.
		term();
	}
}

/// <summary>
/// 戦闘時敵オブジェクト
/// </summary>
public class Enemy : GameObject2
{
	ControlEnemy	m_control;
	ControlAnimation m_anim;


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public Enemy(int id) : base(GetFileName(id))
	{
		menemy_init();
	}

	//共通化のために参照したい
	public Enemy(int id, GameObject obj) : base(obj)
	{
		menemy_init();
	}

	public static string GetFileName(int id)
	{
		// The id is zero-padded to four digits before UT.SFN: id 12 gives "enemy/ez0012".
		return UT.SFN("enemy/ez"+string.Format("{0:D4}", id));
	}
	public static GameObject GetObj(int id)
	{
		// Loads the enemy object from the server's in-memory cache under the same file name the
		// constructor uses.
		return GL.m_server.LoadCacheMemoryObj(GetFileName(id));
	}

	/// <summary>
	/// 【プライベート】共通初期化処理
	/// </summary>
	void		menemy_init()
	{
		// ControlEnemy.Init runs first and sets the layer, culling and hidden effect renderers.
		// The ControlAnimation is added afterwards.
		m_control = this.AddComponent<ControlEnemy>();
		m_control.Init(this);

		m_anim = AddComponentControlAnimation ();
	}

	/// <summary>
	/// 消滅
	/// </summary>
	public override void Delete()
	{
		// Both added components are destroyed before the base Delete, since they are not removed
		// by it here.
		UnityEngine.Object.Destroy(m_control);
		UnityEngine.Object.Destroy(m_anim);
		base.Delete();
	}

	/// <summary>
	/// アニメーションを再生する
	/// </summary>
	public void		PlayAnim(int a)
	{
		m_control.PlayAnim(a);
	}
	/// <summary>
	/// 被攻撃エフェクトホールド状態の取得
	/// </summary>
	public bool		IsAttackHold()
	{
		return m_anim.m_attack_hold;
	}

	/// <summary>
	/// 攻撃エフェクトの表示
	/// </summary>
	public void		SetAttackVisible(bool visible)
	{
		string[] name = new string[9];
		// Builds the names Attack1 through Attack9 and sets the enabled state of matching
		// renderers.
		for (int ii=0; ii<9; ii++) {	name[ii] = "Attack" + (ii+1);	}
		UT.SetRenderEnabled (m_obj, name, visible);
		m_anim.m_visibility_off = visible;
		m_anim.m_visibility_off_debug = visible;
	}
	/// <summary>
	/// 照準エフェクトの表示
	/// </summary>
	public void SetAssignVisible(bool is_visible)
	{
		string name = "Assign";
		Color col;
		if ( is_visible ) {
			col = Color.white;
		}
		else {
			col = new Color(0f, 0f, 0f, 0f);
		}
		// Only the first renderer named "Assign" is changed. Each of its materials gets _Color
		// white when shown or fully transparent black when hidden.
		foreach ( Renderer renderer in m_obj.GetComponentsInChildren<Renderer>() ) {
			if( renderer.name == name ) {
				renderer.enabled = is_visible;
				foreach ( Material m in renderer.materials) {
					m.SetColor ("_Color", col);
				}
				break;
			}
		}
		m_anim.m_visibility_off = is_visible;
		m_anim.m_visibility_off_debug = is_visible;
	}
}

/// <summary>
/// 戦闘時敵オブジェクト制御用スクリプト
/// </summary>
public class ControlEnemy : MonoBehaviour
{
	GameObject2			m_obj;		// 親のオブジェクト


	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ControlEnemy()
	{
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init(GameObject2 obj)
	{
		m_obj = obj;
		m_obj.SetLayer(LAYER.PLAYER);
		m_obj.SetAnimCulling(false);	// 敵はカリングしない

		// エフェクトオブジェクトは非表示
		string[] name = new string[19];
		name[0] = "Assign";
		for (int ii=1; ii<=9; ii++) {
			name[ii] = "Hit"+ii;
		}
		for (int ii=1; ii<=9; ii++) {
			name[ii+9] = "Attack"+ii;
		}
		UT.SetRenderEnabled (m_obj.m_obj, name, false);
		foreach( Renderer renderer in m_obj.m_obj.GetComponentsInChildren<Renderer>() ) {
			string layer = renderer.name;
			// Renderers whose names start with S_, BS_, YS_ or XS_ are moved to layer 2.
			if(layer.StartsWith("S_")||layer.StartsWith("BS_")||layer.StartsWith("YS_")||layer.StartsWith("XS_")){
				renderer.gameObject.layer=2;
			}
		}
	}
	public void Delete()
	{
	}

	/// <summary>
	/// アニメーションを再生
	/// </summary>
	public void PlayAnim(int anim)
	{
		// -1 clears the clip. Any other number is used as a three-digit clip name, so 5 plays
		// "005".
		if (anim == -1) {		//アニメを止める
			m_obj.SetAnimClip(null);
		} else {		//アニメを再生する
			m_obj.SetAnimClip(string.Format("{0:D3}", anim));
		}
	}
}

/// <summary>
/// フェードマネージャ
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
	/// <summary>
	/// One gray overlay: m_play true while it fades in, false while it fades out, and m_frame is
	/// the fade length in frames.
	/// </summary>
	class GrayData {
		public GameObject2			m_obj;
		public bool					m_play;
		public float				m_frame;
		public GrayData(GameObject2 obj, float frame)
		{
			m_obj = obj;
			m_play = true;
			m_frame = frame;
		}
	}

	const float WAIT_FRAME	= 7.5f;

	/// <summary>
	/// The singleton's own object. It is activated whenever a fade or overlay starts, so Update
	/// runs, and deactivated by _GrayCheck when both are done.
	/// </summary>
	static GameObject			m_obj;					// 自分のオブジェクト
	static float					m_alpha = 0.0f;
	static float					m_target_alpha = 0.0f;
	static float					m_plus_alpha = 0.0f;		// 1フレーム辺りの加算値
	static Color					m_color;
	static GameObject2			m_blackout = null;

	static Texture2D			m_gray_tex = null;		// モノクロにする時のスクリーンレンダリングテクスチャ
	/// <summary>
	/// Covers the screen plus one pixel on each side, sized from the screen dimensions when the
	/// static fields are initialised.
	/// </summary>
	static Rect					m_gray_rect = new Rect( -1.0f, -1.0f, Screen.width+2, Screen.height+2 );
	static bool					m_play = false;

	static byte					m_fade_out = 0;			// 最終的なα値が 0 (0:フェードイン中　1:フェードアウト中 2:真っ白)
	static List<GrayData>		m_gray = new List<GrayData>();		// グレーポリゴン



	//--初期化---//
	public override void _Awake()
	{

		if( m_obj == null ) {
			m_obj = gameObject;
			m_obj.SetActive( false );
		}
	}


	//--パブリックメソッド
	//フェードアウト・フェードイン
	static void	_FadeAction( float s, float e, float frame, Color col )
	{
		//同じ値であれば処理を何もしない nによって止まってしまうので、iのみに
		if( frame == 0.0f && s > e ) {
			Delete();
			return;
		}

		// The overlay is created once and reused until Delete. DontDestroyOnLoad keeps it across
		// scene changes, which lets a fade-out carry into the next scene. It starts transparent
		// only for a timed fade upward.
		if( m_blackout == null ) {
			m_blackout = new GameObject2("ui/blackout");
			m_blackout.SetSclZ (1.18f);
			m_blackout.SetColor (col);
			if( frame>0.0f && e>s ) {
				m_blackout.SetAlpha(0.0f);
			}
			m_blackout.SetLayer(LAYER.FADE);
			DontDestroyOnLoad(m_blackout.m_obj);
		}


		m_alpha = s;
		m_target_alpha = e;
		if( frame != 0.0f ) {
			// Per-frame step: FadeOut(7.5) gives (1-0)/7.5 ≈ 0.133 per frame, and FadeIn(7.5)
			// gives about -0.133.
			m_plus_alpha = (e-s)/frame;
		}
		else {
			m_plus_alpha = 0.0f;
		}
		m_play = true;


		m_color = col;


		//フェードイン・アウトの場合に確実に間違いが出ないようにするための処理
		//フレーム加算を行わずアルファを決定
		if( frame==0.0f && s<e ) {
			m_alpha = e;
			m_play = false;

			if( m_color.r == 1.0f && m_color.g == 1.0f && m_color.b == 1.0f ) {
				m_fade_out = 2;
			}
			else {
				m_fade_out = 1;
			}
		}
		m_obj.SetActive( true );
	}
	//フェード演出中かどうか
	public static bool	IsPlay()
	{
		return m_play;
	}
	public static bool	IsPlayEnd()
	{
		return !m_play;
	}
	//グレーが使用中かどうか
	public static bool	IsGray()
	{
		return ( m_gray.Count != 0 );
	}
	//フェードの状態
	public static int	GetFadeOut()
	{
		return m_fade_out;
	}
	//フェードの削除・グレーの削除
	public static void	Delete()
	{
		m_gray_tex = null;
		m_play = false;
		// Clears the fade state back to 0, removes the overlay, and lets _GrayCheck deactivate the
		// manager if no gray overlays remain.
		m_fade_out = 0;
		if( m_blackout != null ) {
			m_blackout.Delete();
			m_blackout = null;
		}

		_GrayCheck();
	}
	//フェードアウト
	public static void	FadeOut(float frame = WAIT_FRAME)
	{	_FadeAction( 0.0f, 1.0f, frame, Color.black );		}
	//フェードハーフアウト
	public static void	FadeHalfOut(float frame = WAIT_FRAME)
	{	_FadeAction( 0.0f, 0.5f, frame, Color.black );		}
	//ホワイトアウト
	public static void	WhiteOut( float frame = WAIT_FRAME )
	{	_FadeAction( 0.0f, 1.0f, frame, Color.white );		}
	//赤くフィルターをかける
	public static void	RedOut( float frame = WAIT_FRAME )
	{	_FadeAction( 0.0f, 1.0f, frame, Color.red );		}
	//ピンク
	public static void	PinkOut( float frame = WAIT_FRAME )
	{	_FadeAction( 0.0f, 1.0f, frame, new Color(1f,0.68f,0.78f,1) );		}
	//フェードイン
	public static void	FadeIn(float frame = WAIT_FRAME)
	{	_FadeAction( 1.0f, 0.0f, frame, Color.black );		}
	//フェードハーフイン
	public static void	FadeHalfIn(float frame = WAIT_FRAME)
	{	_FadeAction( 0.5f, 0.0f, frame, Color.black );		}
	//ホワイトイン
	public static void	WhiteIn( float frame = WAIT_FRAME )
	{	_FadeAction( 1.0f, 0.0f, frame, Color.white );		}
	//赤いフィルターを消す
	public static void	RedIn( float frame = WAIT_FRAME )
	{	_FadeAction( 1.0f, 0.0f, frame, Color.red );		}
	public static void	PinkIn( float frame = WAIT_FRAME )
	{	_FadeAction( 1.0f, 0.0f, frame, new Color(1f,0.68f,0.78f,1) );		}

	/// <summary>
	/// モノクロ演出を開始する
	/// </summary>
	public static void	PlayGray( float frame = 10.0f, LAYER layer = LAYER.UI, float z = 0.0f )
	{
		// The overlay starts transparent and is appended to m_gray; Update then raises its alpha
		// by 1/frame per step.
		GameObject2 obj = new GameObject2("ui/grayout02");
		obj.SetPos(0, 0, z);
		obj.SetSclZ (1.18f);
		obj.SetAlpha(0.0f);
		obj.SetLayer( layer );
		m_gray.Add( new GrayData( obj, frame ) );
		m_obj.SetActive( true );
	}
	public static void	PlayGrayScp( float frame = 10.0f, LAYER layer = LAYER.UI, float z = 0.0f )
	{
		GameObject2 obj = new GameObject2("ui/grayout02");
		obj.SetPos(0, 0, z);
		obj.SetSclX (1.2f);
		obj.SetSclZ (1.4f);
		obj.SetAlpha(0.0f);
		obj.SetLayer( layer );
		m_gray.Add( new GrayData( obj, frame ) );
		m_obj.SetActive( true );
	}

	/// <summary>
	/// モノクロ演出を終了する
	/// </summary>
	public static void	EndGray()
	{
		// Only the newest overlay is told to fade out, and the one below it is made visible again,
		// since it was hidden while the newest one faded in.
		int count = m_gray.Count-1;
		if( count >= 0 ) {
			m_gray[count].m_play = false;
			count--;
			if( count >= 0 ) {	// 以前のモノクロするものがあったら表示しておく
				m_gray[count].m_obj.SetVisible( true );
			}
		}
	}

	//フェードの更新
	void		Update()
	{
		if( m_play ) {
			//アルファ値の更新
			m_alpha += UT.f(m_plus_alpha);

			//最終値が超えたら終了
			if( m_plus_alpha > 0.0f ) {
				if( m_alpha >= m_target_alpha ) {
					m_alpha = m_target_alpha;
					m_play = false;

					if( m_color.r == 1.0f && m_color.g == 1.0f && m_color.b == 1.0f ) {
						m_fade_out = 2;
					}
					else {
						m_fade_out = 1;
					}
				}
			}
			else if( m_alpha <= m_target_alpha ) {
				m_alpha = m_target_alpha;
				Delete();
			}

			//テクスチャの色をブレンド
			if( m_blackout != null ) {
				m_blackout.SetAlpha(m_alpha);
			}
		}


		//グレーポリゴンの処理
		for( int ii=0, max=m_gray.Count; ii<max; ii++ ) {
			GrayData data = m_gray[ii];

			if( data.m_obj != null ) {
				// A fading-in overlay gains 1/m_frame alpha per step. From alpha 0.5 onward it
				// hides every other overlay. With frame 10 that happens after five steps.
				if( data.m_play ) {
					if (data.m_obj.GetAlpha ()<1f) {
						data.m_obj.AddAlpha(UT.f(1.0f/data.m_frame));
						if( data.m_obj.GetAlpha()>=0.5f ) {
							for( int i=0; i<max; i++ ) {
								if( i != ii ) {
									GrayData id = m_gray[i];
									if( id.m_obj!= null && id.m_obj.GetVisible() ) {
										id.m_obj.SetVisible(false);
									}
								}
							}
						}
					}
				}
				else {
					// A stopped overlay loses alpha at the same rate and is deleted at 0. Its null
					// m_obj marks it for removal below.
					data.m_obj.AddAlpha(UT.f(-1.0f/data.m_frame));
					if( data.m_obj.GetAlpha() <= 0.0f ) {
						data.m_obj.Delete();
						data.m_obj = null;
					}
				}
			}
		}
		bool delete_f = false;
		// Removes one null entry per pass and rescans, since RemoveAt shifts the indices, until a
		// pass finds none.
		while( true ) {
			bool delete_re = false;
			for( int ii=0, max=m_gray.Count; ii<max; ii++ ) {
				if( m_gray[ii].m_obj == null ) {
					m_gray.RemoveAt(ii);
					delete_f = true;
					delete_re = true;
					break;
				}
			}
			if( !delete_re ) { break; }
		}
		if( delete_f ) {
			_GrayCheck();
		}
	}
	/// <summary>
	/// 【プライベート】グレーポリゴンのリストをチェックして、消滅処理を行う
	/// </summary>
	static void	_GrayCheck()
	{
		// フェードもグレーも終了したら 非活性
		if( !m_play && m_gray.Count == 0 ) {
			// Deactivates only when no fade is playing and the overlay list is empty.
			m_obj.SetActive(false);
		}
	}

	//描画処理
	void	OnGUI()
	{
		if( m_gray_tex != null ) {
			//テクスチャを描画
			m_color.a = m_alpha;
			// m_color's alpha follows the current fade alpha, so the texture blends at the same
			// level.
			GUI.color = m_color;
			GUI.DrawTexture(m_gray_rect, m_gray_tex);
		}
	}
}

//　UIでもらいうけ
public static class FL
{
	public static bool IsFile(string fname)
	{
		return true;
	}

	public static bool IsResFile(string asset_name, string res_name)
	{
		return true;
	}

	public static bool IsDirectory( string dirpath )
	{
		return true;
	}
	/// <summary>
	/// ファイルをセーブする
	/// </summary>
	public static void SaveFile(string fname, string str)
	{
		// Writes the whole text, replacing any existing file.
		File.WriteAllText(fname, str);
	}
	/// <summary>
	/// ファイルをロードする
	/// </summary>
	public static string LoadFile(string fname)
	{
		return File.ReadAllText(fname);
	}
	public static void LoadFileLine(ref string[] lines, string fname)
	{
		lines = File.ReadAllLines(fname);
	}

	/// <summary>
	/// ファイル一式複製（アクセス権限等ける）
	/// </summary>
	public static void CopyFile(string path_s, string path_d)
	{
		// The third argument allows overwriting an existing destination file.
		File.Copy(path_s, path_d, true);
	}

	public static void GetFiles( ref string[] files, string dir, int mode = 0, string ext="*", string exceptExt = null)
	{
		// If the folder does not exist, files is left exactly as the caller passed it.
		if (!Directory.Exists(dir)) {
			return ;
		}
		// Only the top folder is searched, with the pattern "*." plus ext.
		files = Directory.GetFiles(dir, "*."+ext);
		if (exceptExt != null) {
			var array = new List<string>(files);
			var flg = true;
			// Path.GetExtension includes the dot, so one is prefixed before comparing. Each pass
			// removes one match and restarts, until none are left.
			exceptExt = "."+exceptExt;
			while (flg) {
				flg = false;
				for (int i=0,imax=array.Count; i<imax; i++) {
					if (Path.GetExtension(array[i]) == exceptExt ) {
						array.RemoveAt(i);
						flg = true;
						break;
					}
				}
			}
			files = array.ToArray();
		}

		// Mode 1 keeps only the file name and mode 2 also drops the extension, so "dir/a.txt"
		// becomes "a.txt" or "a". Any other mode keeps full paths.
		if (mode > 0) {
			var max = files.Length;
			switch (mode) {
			case 1:
				for (int ii=0; ii<max; ii++) {
					files[ii] = Path.GetFileName (files[ii]);
				}
				break;

			case 2:
				for (int ii=0; ii<max; ii++) {
					files[ii] = Path.GetFileNameWithoutExtension (files[ii]);
				}
				break;
			}
		}
	}
	/// <summary>
	/// フォルダ以下のファイルを全て取得（フルパスファイル名,抽出モード(0:FULLPATH 1:FILENAME 2:FILENAMEのみ),拡張子,除外拡張子）
	/// </summary>
	public static void GetFiles( ref List<string> files, string dir, int mode = 0, string ext="*", string exceptExt = null)
	{
	}
	/// <summary>
	///フォルダ以下を全て取得（フルパスファイル名,抽出モード(0:FULLPATH 1:FILENAME 2:FILENAMEのみ),拡張子,除外拡張子）
	/// </summary>
	public static void GetFilesSub( ref string[] files, string dir, int mode = 0, string ext="*", string exceptExt = null)
	{
	}
	/// <summary>
	/// フォルダ以下を全て
	/// </summary>
	public static void GetFilesSub( ref List<string> files, string dir, int mode = 0, string ext="*", string exceptExt = null)
	{
	}
	/// <summary>
	/// フォルダ
	/// </summary>
	public static void GetDirectory( ref string[] dirs, string dir, int mode = 0)
	{
	}
	/// <summary>
	/// フォルダリスト
	/// </summary>
	public static void GetDirectory( ref List<string> dirs, string dir, int mode = 0)
	{
	}

	//ダイアログ系

	/// <summary>
	/// ファイルセーブダイアログを表示
	/// </summary>
	public static string SaveFileDialog( string fname = null )
	{
		return null;
	}


	/// <summary>
	/// ファイルロードダイアログを表示
	/// </summary>
	public static string LoadFileDialog( string fname = null )
	{
		return null;
	}
}
