/*
 * Runs the quest map scene. Start loads the map rows, turns them into a MapExcelData, builds the
 * piece and line objects in ExceltMapToAc2d, places the tank and cameras, then loops once per
 * frame. Each pass handles the menu, follow-ups after a battle, the metal detector, pinch zoom,
 * scrolling and piece taps. A tap is routed by SearchRoot's breadth-first search over revealed
 * lines, and UpdateMove then drives the tank and starts the piece's event. Per-piece progress
 * lives in GL.m_map (copied by AdminToMap, saved by MapEndProc), so the map can be rebuilt when
 * the scene returns from Battle. Static helpers change UserWork inventory and append logs that
 * MapResult sends to the server at clear or give-up.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//**********************************************************************
//
// [マップ] マップ処理
//
//**********************************************************************

public class Map : GlobalMonoBehaviour
{
    /// <summary>
    /// Capacity of every per-piece and per-line array in MapExcelData. Piece and line indices are
    /// later stored as bytes, so the usable range of 0–255 fits inside it.
    /// </summary>
    public const int MAP_DATA_MAX = 256;

    // 定数
    const string ASSET_MAP      = "map";                  // 「map.unity3d」
    /// <summary>
    /// Effect bundle read by LoadMapEffectPack; Start readies it and UpdateMapClear unloads it
    /// together with the map bundle.
    /// </summary>
    const string ASSET_MAP_EFF  = "eff_map";              // 「eff_map.unity3d」
    /// <summary>
    /// Readied in Start together with the other bundles before any map object is created.
    /// </summary>
    const string ASSET_TWEPON   = "chara/tweapon";        // 「chara/tweapon.unity3d」

    // オブジェクト定数
    const float  MAP_LINE_Z_POS     = 50.0f;              // マップのライン

    // カメラ定数
    const float  CAMERA_MOVE_Z_MIN  = -10000.0f;          // カメラズーム範囲（最小）
    /// <summary>
    /// Pinch zoom clamps camera z into [-10000, -1600]; a more negative z is farther out. The
    /// scroll speed factor divides the current z by this maximum.
    /// </summary>
    const float  CAMERA_MOVE_Z_MAX  = -1600.0f;           // カメラズーム範囲（最大）
    /// <summary>
    /// Multiplies the pinch distance change per frame into a z step. A pinch delta of 10 moves the
    /// camera 150 units closer.
    /// </summary>
    const float  ZOOM_STEP          = 15.0f;              // 一回につき、ズームする数値
    const float  ZOOM_SCALE         = 20.0f;              // カメラズームに無関係でズームさせる倍率
    /// <summary>
    /// Camera z on first entry, and the z that SetCameraPos resets both cameras to.
    /// </summary>
    const float  CAMERA_Z_DEF       = -4000.0f;
    const float  CAMERA_RATE_IN     = (0.8f);
    const float  CAMERA_PIECE_RATE_IN = (0.8f);
    /// <summary>
    /// Scale of the piece under the finger. Normal pieces use 0.8 (MakePieceObj), and SetScl
    /// enlarges the T_piece child for any scale other than exactly 0.8.
    /// </summary>
    const float  PIECE_SEL_SCALE    = (0.72f);            // マス選択時の大きさ
    /// <summary>
    /// Scroll speed factor: z / CAMERA_MOVE_Z_MAX * 0.4, so at the default z of -4000 it is 2.5 *
    /// 0.4 = 1.0. It is also the scale of the two HUD piece icons.
    /// </summary>
    const float  TANK_CAMERA_MUL    = (0.4f);

    /// <summary>
    /// Added to the tank model's scale in SetPlayer.
    /// </summary>
    const float  SC_MAX     = 11.2f;

    // リソース
    private String m_strTank;             // タンクのファイル名

	// Excel
	private String[] m_excel_row = new String[]{
                                                "ID", 
                                                "マスの種類",
                                                "X座標",
                                                "Y座標",
                                                "必要熟練度",
                                                "金属探知機用\nアイテムドロップテーブルID",
                                                "付属データ１",
                                                "付属データ２",
                                                "付属データ３",
                                                "ラインID１",
                                                "ラインID２",
                                                "スクリプト名",
                                                "戦闘後スクリプト名"
                                            };
    /// <summary>
    /// Position in this array equals the PIECE_TYPE value, so the order must follow the enum
    /// exactly. Downloaded and TSV type labels are matched against these strings by exact
    /// comparison. The doubled backslash means the label holds a literal backslash followed by n,
    /// not a line break.
    /// </summary>
    private static String[] m_excel_piece = new String[]{   
                                                "スタート", 
                                                "ボス",
                                                "ゴール",
                                                "WANTED",
                                                "エンカウント",
                                                "木箱",
                                                "イベント",
                                                "強エンカウント",
                                                "ラッキー\\n（モンスター）",
                                                "ラッキー\\n（アイテム）",
                                                "トレーダー",
                                                "ダンジョン\\n（洞窟）",
                                                "ダンジョン\\n（廃ビル）",
                                                "町",
                                                "切り札",
                                                "砂漠",
                                                "荒野",
                                                "転送装置",
                                                "ボス２",
                                                "キラキラ",
                                                "ボスダンジョン\\n（洞窟）",
                                                "ボスダンジョン\\n（廃ビル）",
                                                "砂浜",
                                                "サバンナ",
                                                "工場",
                                                "市街地",
                                                "森",
                                                "沼",
                                                "巨石",
                                                "火山",
                                                "何もない",
                                                "ボス３",
                                                "ダンジョン２\\n（洞窟）"
                                            };
  
    // 範囲
    private Vector2 m_range_max     = new Vector2(-3500, -3500);
    /// <summary>
    /// m_range_max (-3500) and m_range_now_max (+3500) are the seeds for the bounds search.
    /// CheckMapRange starts the minimum at +3500 and the maximum at -3500, so the first revealed
    /// piece replaces both.
    /// </summary>
    private Vector2 m_range_now_max = new Vector2(3500, 3500);
    /// <summary>
    /// Upper corner of the scroll area: the largest x/y over revealed pieces plus 300. UpdateScroll
    /// and ResetCameraPos clamp the camera to it.
    /// </summary>
    private Vector2 m_range_now_max_p;
    /// <summary>
    /// Lower corner of the scroll area: the smallest x/y over revealed pieces minus 300.
    /// </summary>
    private Vector2 m_range_now_min_p;
	/// <summary>
	/// Piece index held on the previous frame. When a different piece is held, the scales are reset
	/// and the preview route is rebuilt.
	/// </summary>
	private int m_prev_touch;

    // カメラ
    private GameObject  m_camera;
    /// <summary>
    /// Second perspective camera that shares position, field of view and far plane with the map
    /// camera. Every camera move in this class updates both of them.
    /// </summary>
    private GameObject  m_camera_btl;
    /// <summary>
    /// Map camera. Touch on it is disabled while effects, scripts or the menu run, and tutorial
    /// focus cameras copy its settings.
    /// </summary>
    private Camera      m_cam_map;
    private Camera      m_cam_btl;

    // 煙演出
    private Effect              m_eff_move;
    private Effect              m_eff_stop;
    private Effect              m_eff_after;
    /// <summary>
    /// Countdown read by UpdateSmokeAfter. It starts at 0, so the first call spawns a trail effect
    /// and resets it to 1; after that every call spawns one.
    /// </summary>
    private int                 m_eff_after_cnt;
    /// <summary>
    /// Effect spawned at the tank when the metal detector is used.
    /// </summary>
    private Effect              m_eff_metal;

	// 背景
	private Shader		             m_srd_line;
	/// <summary>
	/// Shader fetched in Start next to m_srd_line; MakeLineA uses only m_srd_line.
	/// </summary>
	private Shader		             m_srd_line2;
	/// <summary>
	/// Loaded from the map bundle in Start.
	/// </summary>
	private Texture2D	             m_tex_line;

    // ライン
    private class MapLineData {
        /// <summary>
        /// Route line object; MakeLine creates it and ClearPiece, ClearLine and DeleteLine delete
        /// it.
        /// </summary>
        public GameObject2 m_obj;                           // オブジェクト
        /// <summary>
        /// Only read for m_linea_list entries, whose objects get a LineRenderer in MakeLineA.
        /// UpdateLineA changes its material alpha.
        /// </summary>
        public LineRenderer m_line;                         // ライン
        /// <summary>
        /// Index into m_piece_list of one end of the line.
        /// </summary>
        public int m_idx;                                   // マスのインデックス
        /// <summary>
        /// Index into m_piece_list of the other end. A line has no direction, so searches test both
        /// ends.
        /// </summary>
        public int m_idx2;                                  // マスのインデックス
        public int m_root;                                  // ルートインデックス
        /// <summary>
        /// True once the line is revealed. GetNextPiece and GetRootLine only walk lines with this
        /// set, so routes never pass hidden lines.
        /// </summary>
        public bool m_track;                                // ルートフラグ

        /// <summary>
        /// The LineRenderer lookup is done once here, so UpdateLineA does not search components
        /// every frame.
        /// </summary>
        public MapLineData(GameObject2 obj, int idx, int idx2) {
            m_obj = obj;
            m_line = obj.GetComponent<LineRenderer>();
            m_idx = idx;
            m_idx2 = idx2;
            m_root = 0;
            m_track = false;
        }
        
        public bool GetVisible() 
        {
            return m_obj.GetVisible();
        }

        public void SetVisible( bool visible ) 
        {
            m_obj.SetVisible( visible, false );
        }

        public void SetAlpha( float alpha ) 
        {
            m_obj.SetAlpha( alpha );
        }
    }
    /// <summary>
    /// Lines in load order. Each index matches a line record of the map data, and SearchRoot in
    /// line mode returns indices into this list.
    /// </summary>
    private List<MapLineData> m_line_list   = new List<MapLineData>();
    /// <summary>
    /// Temporary red preview lines of the route to the held piece. A release only commits a move
    /// when this list is non-empty.
    /// </summary>
    private List<MapLineData> m_linea_list  = new List<MapLineData>();
    /// <summary>
    /// Phase of the preview blink; reset to 1 whenever a new preview is built and advanced 1.8 per
    /// UpdateLineA call.
    /// </summary>
    private float m_linea_time              = 1.0f;
    private int m_linea_cnt                 = 1;
    /// <summary>
    /// Pieces to step through, filled by SearchRoot in move mode. SearchRoot replaces the list
    /// object through its ref parameter; UpdateMove reads it and clears it.
    /// </summary>
    private List<int> m_root_list           = new List<int>();

    // マスデータ 
    private class MapPieceData {
        /// <summary>
        /// Piece model. UpdateMapClear sets it to null after deleting it.
        /// </summary>
        public GameObject2 m_obj;                           // オブジェクト
        /// <summary>
        /// Monster model, only made for S_ENCOUNT pieces whose party resolves to a cached model,
        /// else null.
        /// </summary>
        public Enemy m_enemy;                               // 表示するモンスター情報
        /// <summary>
        /// Type used for drawing and for most checks (START detection, boss and dungeon handling,
        /// HUD icons).
        /// </summary>
        public PIECE_TYPE m_type;                           // 表示上のマスの種類
        /// <summary>
        /// Type used when UpdateMove picks the event. It only differs from m_type for a trader with
        /// no item: that piece is drawn as NONE but keeps TRADER here, so UpdateMove shows the
        /// "nothing here" message.
        /// </summary>
        public PIECE_TYPE m_type_pro;                       // マスの種類
        /// <summary>
        /// Index into the quest skill table, not a point value. GetSpSkillPoint turns it into the
        /// required skill, with 0 meaning no requirement.
        /// </summary>
        public int m_skill_point;                           // マスへの必要熟練度
        public Text m_text;                                 // マス上の文字
        /// <summary>
        /// Copied from the map data but never read inside this class.
        /// </summary>
        public int m_metal_detector;                        // 金属探知機のアイテムID
        /// <summary>
        /// Meaning depends on the type: party id for ENCOUNT, S_ENCOUNT and HUGE_ROCK, floor count
        /// for dungeons.
        /// </summary>
        public int m_data1;                                 // データ１（マスの種類で決まります）
        /// <summary>
        /// For dungeons, the encounter table used on each floor.
        /// </summary>
        public int m_data2;                                 // データ２（マスの種類で決まります）
        public int m_data3;                                 // データ３（マスの種類で決まります）
        public String m_scp_name;                           // スクリプト名
        public String m_btl_scp_name;                       // 戦闘後のスクリプト名
        public Text m_back_text;                            // マス上の数
        
        /// <summary>
        /// Revealed and reachable. ExceltMapToAc2d rebuilds it from GL.m_map.m_track, and
        /// AdminToMap copies it back.
        /// </summary>
        public bool m_track;                                // ルートフラグ
        /// <summary>
        /// Already visited. Grey pieces skip their event, are drawn at half brightness and hide
        /// their monster.
        /// </summary>
        public bool m_gray;                                 // グレー表示フラグ
        /// <summary>
        /// The metal detector has been used here; shows the "sumi" child and blocks a second use.
        /// </summary>
        public bool m_metal_use;                            // 金属探知機使用済みフラグ

        /// <summary>
        /// Both type fields start equal. ExceltMapToAc2d later sets m_type_pro back to TRADER for
        /// traders that were turned into NONE.
        /// </summary>
        public MapPieceData(GameObject2 obj, PIECE_TYPE type, Enemy enemy = null) {
            m_obj = obj;
            m_enemy = enemy;
            m_type = type;
            m_type_pro = type;
            m_skill_point = 0;
            m_text = null;
            m_metal_detector = 0;
            m_data1 = 0;
            m_data2 = 0;
            m_data3 = 0;
            m_scp_name = null;
            m_btl_scp_name = null;
            m_back_text = null;
            m_track = false;
            m_gray = false;
            m_metal_use = false;
        }

        public bool GetVisible() 
        {
            return m_obj.GetVisible();
        }

        /// <summary>
        /// The "T_piece" child is always hidden here and only enlarged by SetScl. The "sumi" child
        /// follows m_metal_use while the piece is shown. The monster plays its idle clip only on
        /// visible, not yet visited pieces.
        /// </summary>
        public void SetVisible( bool visible ) 
        {
            m_obj.SetVisible( visible, false );
            m_obj.SetVisible( false, "T_piece" );
            if( visible == false ) {
                m_obj.SetVisible( false, "sumi" );
            } else {
                m_obj.SetVisible( m_metal_use, "sumi" );
            }
            if( m_enemy != null ) {
                if( visible == true && m_gray == false ) {
                    m_enemy.SetVisible( true, false );
                    m_enemy.SetAnimClip( "Take 001", false ); 
                } else {
                    m_enemy.SetVisible( false, false );
                    m_enemy.StopAnim( false );
                }
            }
        }

        /// <summary>
        /// Marks the piece as searched and shows the mark at once, without waiting for a SetVisible
        /// call.
        /// </summary>
        public void SetMetalUse() 
        {
            m_metal_use = true;
            m_obj.SetVisible( true, "sumi" );
        }

        public void SetAlpha( float alpha ) 
        {
            m_obj.SetAlpha( alpha );
        }

        /// <summary>
        /// Tints the whole piece grey by c, then sets the under-plate and mark back to white so
        /// only the piece face looks dimmed.
        /// </summary>
        public void SetColor( float c ) 
        {
            m_obj.SetColor( new Color( c, c, c, 1.0f ) );
            m_obj.SetColorMat( Color.white, "piece_under" );
            m_obj.SetColorMat( Color.white, "sumi" );
        }

        /// <summary>
        /// Adds c to RGB with alpha 0 so transparency does not change. UpdateMapPass calls it five
        /// times with -0.1 to fade a visited piece from 1 to 0.5. The monster is darkened too.
        /// </summary>
        public void AddColor( float c ) 
        {
            m_obj.AddColor( new Color( c, c, c, 0.0f ) );
            m_obj.SetColorMat( Color.white, "piece_under" );
            m_obj.SetColorMat( Color.white, "sumi" );
            if( m_enemy != null ) {
                m_enemy.AddColor( new Color( c, c, c, 0.0f ) );
            }
        }

        public Color GetColor() 
        {
            return m_obj.GetColor();
        }

        /// <summary>
        /// Uses an exact float compare with 0.8. At the normal scale the label child stays at 1; at
        /// the selected scale of 0.72 it grows to 1.08.
        /// </summary>
        public void SetScl( float scl ) 
        {
            m_obj.SetScl( scl );
            foreach ( var renderer in m_obj.m_obj.GetComponentsInChildren<Transform> () ) {
                var go = renderer.gameObject;
                if( go.name ==  "T_piece" ) {
                    if( scl == 0.8f ) {
                        go.transform.localScale = Vector3.one;
                    } else {
                        float p_scl = 1.08f;
                        go.transform.localScale = new Vector3( p_scl, p_scl, p_scl );
                    }
                }
            }
        }
    }
    /// <summary>
    /// The list index is the piece id used by lines, GL.m_map.m_select, the GL.m_map flag arrays
    /// and the server's quest_map_mass_id fields. The order must therefore follow the map data.
    /// </summary>
    private List<MapPieceData> m_piece_list = new List<MapPieceData>();

    // エクセルデータ
    private class MapExcelData {
        /// <summary>
        /// Pieces that got a known type. Piece arrays are filled from 0 up to this count.
        /// </summary>
        public byte m_piece_cnt;
        /// <summary>
        /// Line records read. Line arrays are indexed by this count, not by piece.
        /// </summary>
        public byte m_line_cnt;
        /// <summary>
        /// Default entries are 0, which is PIECE_TYPE.START.
        /// </summary>
        public PIECE_TYPE[] m_piece_type        = new PIECE_TYPE[MAP_DATA_MAX];
        /// <summary>
        /// Stored as text and parsed with float.Parse only when the piece is built.
        /// </summary>
        public string[] m_piece_pos_x           = new string[MAP_DATA_MAX];
        public string[] m_piece_pos_y           = new string[MAP_DATA_MAX];
        /// <summary>
        /// Skill table index, 0–255.
        /// </summary>
        public byte[] m_piece_skill_point       = new byte[MAP_DATA_MAX];
        public short[] m_piece_metal_detector   = new short[MAP_DATA_MAX];
        public short[] m_piece_data1            = new short[MAP_DATA_MAX];
        public short[] m_piece_data2            = new short[MAP_DATA_MAX];
        public short[] m_piece_data3            = new short[MAP_DATA_MAX];
        /// <summary>
        /// Line endpoints as piece indices; a byte cast keeps values in 0–255.
        /// </summary>
        public byte[] m_line_idx1               = new byte[MAP_DATA_MAX];
        public byte[] m_line_idx2               = new byte[MAP_DATA_MAX];
        public string[] m_piece_scp_name        = new string[MAP_DATA_MAX];
        public string[] m_piece_btl_scp_name    = new string[MAP_DATA_MAX];
    }

    // ルート検索
    private class Root {
        /// <summary>
        /// Piece this search node stands on.
        /// </summary>
        public int m_idx;
        /// <summary>
        /// Piece the node came from. GetNextPiece leaves it out, so a route never steps straight
        /// back, though longer loops are still possible.
        /// </summary>
        public int m_before;
        /// <summary>
        /// Pieces visited before m_idx, in order, starting with the search start.
        /// </summary>
        public List<int> m_data;

        public Root( int idx = 0, int before = 0 ) {
            m_idx = idx;
            m_before = before;
            m_data = new List<int>();
        }

        /// <summary>
        /// Copies only the position and the previous piece, not the path. SearchRoot copies the
        /// path itself, so each node owns its own list.
        /// </summary>
        public Root Clone() {
            return new Root( m_idx, m_before );
        }
    }
    
    // マップUI
    private CUiMap m_ui_map;                                // マップ管理
    /// <summary>
    /// Clear banner UI; made in UpdateMapClear and released by _OnDestroy if still alive.
    /// </summary>
    private CUiMapClear m_ui_map_clear;                     // クリア演出
    /// <summary>
    /// Tank background of the clear banner; released once the banner finishes or is skipped.
    /// </summary>
    private CUiMapClearBack m_ui_map_clear_back;            // クリア演出　タンク背景

    // プレイヤーキャラクター
    private GameObject2         m_tank_obj;                 // モデル
    /// <summary>
    /// Model number of the first tank of the current team; it also picks the tank bundle readied in
    /// Start.
    /// </summary>
    private int                 m_tank_no;                  // タンクのモデル番号
    /// <summary>
    /// Type shown in the current-piece icon, or DISABLE so SetMapPath rebuilds it.
    /// </summary>
    private PIECE_TYPE          m_now_piece;                // 現在のマスの種類
    /// <summary>
    /// Type shown in the next-piece icon, DISABLE when hidden.
    /// </summary>
    private PIECE_TYPE          m_next_piece;               // 次のマスの種類
    /// <summary>
    /// HUD icons made by SetMapPath and SetMapPiece.
    /// </summary>
    private GameObject2         m_start_obj, m_next_obj;    // 現在のマス、次のマスの表示

    // 状態フラグ
    private bool m_efft;                                    // 演出中
    /// <summary>
    /// True from a committed tap until UpdateMove finishes. Tap handling and menu updates are
    /// skipped meanwhile.
    /// </summary>
    private bool m_move;                                    // 移動中
    /// <summary>
    /// True while a metal-detector hint message is shown, so it is only set once per press.
    /// </summary>
    private bool m_metal_msg;                               // 金属探知機のメッセージ表示中

    // タッチメニュー
    private GameObject2 m_metal_obj;                        // 金属探知機
    /// <summary>
    /// Background object; gets the downloaded map background texture.
    /// </summary>
    private GameObjectUI m_bg;                              // 背景
	/// <summary>
	/// Quest row used for the boss id, encounter tables, battle background and clear rewards.
	/// </summary>
	private QUEST_DATA m_quest_data;						// クエストデータ
	/// <summary>
	/// Server roll for this run: seed, boss and lucky changes, drops, events, finds and per-piece
	/// battle seeds. When the API gave nothing it is an empty object, so every list check below
	/// sees null.
	/// </summary>
	private AGMapDetail m_m_decode;							// ＡＰＩのデコード
    /// <summary>
    /// Tutorial pointer arrow, loaded only in tutorial mode.
    /// </summary>
    private GameObject2 m_tutorial_obj;                     // チュートリアル演出
    
    // マップ状態
    private int m_metal_detector_old;

    // チュートリアルの注目演出
    private int m_focus_idx;
    /// <summary>
    /// Whether the tank was also moved to the focus layer and must be moved back.
    /// </summary>
    private bool m_focus_tank;
    /// <summary>
    /// Extra cameras made by StartTutorialFocus so the focused objects draw above the grey overlay;
    /// deleted by EndTutorialFocus.
    /// </summary>
    private Camera m_cam_tutorial;
    private Camera m_cam_tutorial_btl;
    private Camera m_cam_tutorial_ui;
    /// <summary>
    /// Layers the focused piece and tank had before, restored at the end of the focus.
    /// </summary>
    private LAYER m_save_piece_layer;
    private LAYER m_save_tank_layer;

    // マップ結果演出
    private int m_x;
    /// <summary>
    /// Outcome found in Start after a battle. The main loop acts on it once and resets it to NONE,
    /// except MAP_CLEAR, which leaves the scene.
    /// </summary>
    private BTL_RESULT m_result;
    /// <summary>
    /// Normal encounter table of the quest, used for encounters, boss pieces and event battles.
    /// </summary>
    private int m_encount_nomal;
    /// <summary>
    /// Lucky encounter table, used for LUCKY_MONS pieces.
    /// </summary>
    private int m_encount_luck;
    /// <summary>
    /// When true, the next UpdateMapPass after a dungeon or an event is skipped and the flag is
    /// cleared.
    /// </summary>
    private bool p_clear;
    /// <summary>
    /// Copied from the script; makes UpdateMapClear return at once.
    /// </summary>
    private bool m_clear_off;
    /// <summary>
    /// Copied from the script, or set when a dungeon is declined at its entrance. The next
    /// UpdateMapPass then leaves the piece unvisited, once.
    /// </summary>
    private bool m_pass_off_one;
    /// <summary>
    /// Copied from the script; UpdateScp then runs the clear sequence.
    /// </summary>
    private bool m_clear_on;
    /// <summary>
    /// Copied from the script; UpdateScp then runs MapGiveUp.
    /// </summary>
    private bool m_clear_fail;
    /// <summary>
    /// Copied from the script; UpdateScp then starts a battle through UpdateBonus.
    /// </summary>
    private bool m_clear_btl;
    /// <summary>
    /// Copied from the script; makes the next UpdateTreasureChest give the item without the found
    /// message.
    /// </summary>
    private bool p_item_skip;

    // マップ演出
    private enum BTL_RESULT {
        /// <summary>
        /// Nothing to handle; also the value on first entry.
        /// </summary>
        NONE                    = 0,
        /// <summary>
        /// Ordinary battle finished; the piece is passed normally.
        /// </summary>
        ENCOUNT_END             ,
        /// <summary>
        /// Boss or WANTED beaten; runs the clear sequence.
        /// </summary>
        MAP_CLEAR               ,
        /// <summary>
        /// A dungeon floor was won; UpdateDungeon asks about the next floor.
        /// </summary>
        DUNGEON_WIN             ,
        /// <summary>
        /// A boss dungeon floor finished; the next floor follows, or the clear runs when the
        /// deepest floor is passed.
        /// </summary>
        BOSS_DUNGEON            ,
        /// <summary>
        /// Battle at a giant rock won; the piece is passed.
        /// </summary>
        HUGE_ROCK_WIN           ,
        /// <summary>
        /// Battle at a giant rock lost; the tank backs off to the previous piece.
        /// </summary>
        HUGE_ROCK_LOSE          ,
        /// <summary>
        /// A dungeon battle was lost; the floor count resets and the piece is passed.
        /// </summary>
        DUNGEON_LOSE            ,
    };


    // マスの種類
    private enum PIECE_TYPE {
        /// <summary>
        /// DISABLE (-1) means "no type" for the HUD icon fields. Every other value is the index of
        /// its label in m_excel_piece, and MakePieceObj picks texture "pieceNN" with NN = value +
        /// 1.
        /// </summary>
        DISABLE                 = -1,
        START                   = 0,
        BOSS                    ,
        GOAL                    ,
        WANTED                  ,
        ENCOUNT                 ,
        WOOD_BOX                ,
        EVENT                   ,
        S_ENCOUNT               ,
        LUCKY_MONS              ,
        LUCKY_ITEM              ,
        TRADER                  ,
        DUNGEON_CAVE            ,
        DUNGEON_BUIL            ,
        TOWN                    ,
        TRUNMP_CARD             ,
        DESERT                  ,
        WILD                    ,
        TRANS_DEVICE            ,
        BOSS2                   ,
        KIRAKIRA                ,
        BOSS_DUNGEON_CAVE       ,
        BOSS_DUNGEON_BUIL       ,
        DUNE                    ,
        SAVANNAH                ,
        FACETORY                ,
        URBAN_AREA              ,
        FOREST                  ,
        SWAMP                   ,
        HUGE_ROCK               ,
        VOLCANO                 ,
        /// <summary>
        /// Type an empty trader is drawn as.
        /// </summary>
        NONE                    ,
        BOSS3                   ,
        DUNGEON_CAVE2           ,
    };

    #region Map
    // アセットからリソースを取得する
    GameObjectUI LoadMapPack( string name )
    {
        // Builds an object from the map bundle, which must be readied first (Start does this).
        return new GameObjectUI( name, ASSET_MAP );
    }

    // マップアセットからテクスチャーを取得する
    Texture2D LoadMapPackTex( string tex )
    {
        // Texture from the cached map bundle.
        return GL.m_server.LoadCacheMemoryTex( tex, ASSET_MAP );
    }

    // マップエフェクトアセットからリソースを取得する
    Effect LoadMapEffectPack( string name, bool amime = false )
    {
        // Effect objects go on USER_7, the same layer as the tank and monsters.
        var eff = new Effect( GL.m_server.LoadCacheMemoryObj( name, ASSET_MAP_EFF ), amime );
        eff.SetLayer( LAYER.USER_7 );
        return eff;
    }

    // 値をとる
    MapExcelData LoadMapTSV( string name, bool try_ = false )
    {
        // Reads a binary table of records: a piece index byte, a column number byte, then one
        // string that UT.GetByteStr reads and moves start_idx past. Column 1 sets the type by
        // label (counting pieces), columns 2–12 fill the other arrays, and column 9 also counts
        // lines. Line columns are stored at the record's piece index.
        MapExcelData data = new MapExcelData();
        byte[] bytes;
        if (!try_)
        {
            // Normal mode reads a TextAsset through UT.Load. try_ mode reads a plain file and
            // returns empty data when the file does not exist.
            bytes = UT.Load<TextAsset>(name, null).bytes;
        }
        else
        {
            if (!FL.IsFile(name))
            {
                bytes = null;
            }
            else
            {
                // Opened with FileShare.ReadWrite so the read works even if another handle has the
                // file open for writing.
                using (var stream = new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                }
            }
        }
        // With no bytes, the returned data has counts 0 and builds an empty map.
        if (bytes == null)
        {
            return data;
        }

        int start_idx = 0;
        int bytes_len = bytes.Length;

        byte piece_cnt  = 0;
        byte line_cnt   = 0;
        while (start_idx < bytes_len)
        {
            // Alias of the whole buffer; records are read one by one until start_idx reaches the
            // end.
            byte[] work = bytes;
            int piece_idx = (sbyte)work[start_idx++];
            sbyte excel_row = (sbyte)work[start_idx++];

            String str;
            UT.GetByteStr(work, ref start_idx, out str);
            switch (excel_row)
            {
            // A label not in m_excel_piece changes nothing: the type stays at its default START
            // and the piece count does not grow. Only the first matching label counts.
            case 1: 
                for (int i = 0, max = m_excel_piece.Length; i < max; ++i) {
                    if (m_excel_piece[i] == str) {
                        data.m_piece_type[piece_idx] = (PIECE_TYPE)i;
                        ++piece_cnt;
                        break;
                    }
                } 
                break;
            case 2: data.m_piece_pos_x[piece_idx] = str                    ; break;
            case 3: data.m_piece_pos_y[piece_idx] = str                    ; break;
            // Convert.ToByte and Convert.ToInt16 throw when the text is not a number or is out of
            // range, so a bad cell stops the whole load.
            case 4: data.m_piece_skill_point[piece_idx] = Convert.ToByte ( str ); break;
            case 5: data.m_piece_metal_detector[piece_idx] = Convert.ToInt16( str ); break;
            case 6: data.m_piece_data1[piece_idx] = Convert.ToInt16( str ); break;
            case 7: data.m_piece_data2[piece_idx] = Convert.ToInt16( str ); break;
            case 8: data.m_piece_data3[piece_idx] = Convert.ToInt16( str ); break;
            // Each ID-1 cell is one line, so the line count equals the number of column-9 records.
            case 9: 
                data.m_line_idx1[piece_idx]       = Convert.ToByte ( str );
                ++line_cnt;
                break;
            case 10: data.m_line_idx2[piece_idx]      = Convert.ToByte ( str ); break;
            case 11: data.m_piece_scp_name[piece_idx]      = str; break;
            case 12: data.m_piece_btl_scp_name[piece_idx]      = str; break;
            }
        }
        // Counts are bytes; more than 255 pieces or lines would wrap.
        data.m_piece_cnt = piece_cnt;
        data.m_line_cnt  = line_cnt;

        return data;
    }

    // スペシャル熟練データの確認
    int GetSpSkillPoint( int index )
    {
        // Index 0 needs no skill. Index n returns entry n-1 of the quest skill table, so
        // m_skill_point 2 gives stbl[1]. A missing table also gives 0, which lets every piece
        // open.
        if (index > 0)
        {
            byte[] stbl = UserWork.GetQuestSkillTbl(GL.m_map.m_quest_id);
            if (stbl != null)
            {
                return (int)stbl[index - 1];
            }
        }
        return 0;
    }

    // マップ
    void AdminToMap()
    {
        // Copies each piece's progress into GL.m_map by index, so a rebuilt map (after Battle)
        // gets the same flags back in ExceltMapToAc2d.
        for ( int i = 0, max = m_piece_list.Count; i < max; ++i ) {
            GL.m_map.m_track[i] = m_piece_list[i].m_track;
            GL.m_map.m_gray[i] = m_piece_list[i].m_gray;
            GL.m_map.m_metal_use[i] = m_piece_list[i].m_metal_use;
        }

        // Snapshots the user's gold and other data, fuel, parts, items and cards into the map
        // save.
        GL.m_map.m_map_user_admin   = UserWork.UserAdmin;
        GL.m_map.m_map_fuel         = new AGFuel();
        GL.m_map.m_map_fuel.fuel    = UserWork.GetFuelD();
        GL.m_map.m_map_fuel.fuel_start_time = UserWork.GetFuelStartTimeD();
        GL.m_map.m_map_parts        = UserWork.RawPartsList;
        GL.m_map.m_map_item         = UserWork.RawItemList;
        GL.m_map.m_map_card         = UserWork.Cards;
    }

    /// <summary>
    /// Copies the current state into GL.m_map, then saves it with the true flag. It runs after any
    /// change that must survive leaving the scene.
    /// </summary>
    void MapEndProc()
    {
        AdminToMap();
        GL.SaveMap( true );
    }

    // マップ
    void ExceltMapToAc2d( MapExcelData data )
    {
        // Deletes any earlier pieces and lines, so new pieces are added starting at index 0 and
        // each matches its data index.
        ClearPiece();
        //------------------------------
        // マス変化
        //------------------------------
        if (m_m_decode.boss_change_mass != null) {
            //------------------------------
            // ボス系マス変化
            //------------------------------
            for ( int piece_idx = 0; piece_idx < data.m_piece_cnt; piece_idx++ ) {
                // Only indices listed by the server change. BOSS, BOSS2 and WANTED become plain
                // ENCOUNT with no fixed party (data1 = 0). BOSS3 becomes LUCKY_MONS. Any other
                // type only logs an error and keeps its type.
                for ( int i = 0, max = m_m_decode.boss_change_mass.Length; i < max; i++ ) {
                    if ( m_m_decode.boss_change_mass[i] == piece_idx ) {
                        switch ( data.m_piece_type[piece_idx] ) {
                        case PIECE_TYPE.BOSS : 
                        case PIECE_TYPE.BOSS2 :
                        case PIECE_TYPE.WANTED:
                            data.m_piece_type[piece_idx] = PIECE_TYPE.ENCOUNT;
                            data.m_piece_data1[piece_idx] = 0;
                            break;
                        case PIECE_TYPE.BOSS3:
                            data.m_piece_type[piece_idx] = PIECE_TYPE.LUCKY_MONS;
                            data.m_piece_data1[piece_idx] = 0;
                            break;
                        case PIECE_TYPE.BOSS_DUNGEON_CAVE :
                        case PIECE_TYPE.BOSS_DUNGEON_BUIL :
                            Debug.LogError( "ボス系マス変化エラー？仕様には指定がなかった" );
                            break;
                        default :
                            Debug.LogError( "ボス系マス変化エラー？" );
                            break;
                        }
                        // Stops at the first matching entry, so a piece listed twice is converted
                        // once.
                        break;
                    }
                }
            }
        }
        if (m_m_decode.lucky_mass != null) {
            //------------------------------
            // ラッキーマス変化
            //------------------------------
            for ( int piece_idx = 0; piece_idx < data.m_piece_cnt; piece_idx++ ) {
                // Listed pieces become lucky: WOOD_BOX and KIRAKIRA turn into LUCKY_ITEM, ENCOUNT
                // turns into LUCKY_MONS. This runs after the boss change, so a boss already turned
                // into ENCOUNT here becomes LUCKY_MONS.
                for ( int i = 0, max = m_m_decode.lucky_mass.Length; i < max; i++ ) {
                    if ( m_m_decode.lucky_mass[i] == piece_idx ) {
                        switch ( data.m_piece_type[piece_idx] ) {
                        case PIECE_TYPE.WOOD_BOX :
                        case PIECE_TYPE.KIRAKIRA:
                            data.m_piece_type[piece_idx] = PIECE_TYPE.LUCKY_ITEM;
                            break;
                        case PIECE_TYPE.ENCOUNT :
                            data.m_piece_type[piece_idx] = PIECE_TYPE.LUCKY_MONS;
                            break;
                        default :
                            Debug.LogError( "ラッキーマス変化エラー？" );
                            break;
                        }
                        break;
                    }
                }
            }
        }
        //------------------------------
        // 表示
        //------------------------------
        for ( int piece_idx = 0, max = data.m_piece_cnt; piece_idx < max; piece_idx++ ) {
            // One pass per piece, in data order, so m_piece_list[piece_idx] is the piece just
            // made.
            var pos = Vector3.zero;
            PIECE_TYPE type = data.m_piece_type[ piece_idx ];
            bool tradar = false;
            // A trader with a drop entry of item 0 is shown as NONE. Only the first drop entry for
            // the piece is checked, and tradar records the swap so m_type_pro can be set back to
            // TRADER.
            if ( type == PIECE_TYPE.TRADER ) {
                if (m_m_decode.mass_drop_list != null) {
                    //------------------------------
                    // アイテムのないトレーダーは何もないマスにする
                    //------------------------------
                    for (int i = 0, max2 = m_m_decode.mass_drop_list.Length; i < max2; i++) {
                        AGMassDrop ami = m_m_decode.mass_drop_list[i];
                        if (ami.quest_map_mass_id == piece_idx) {
                            if (ami.item_id == 0) {
                                tradar = true;
                                type = PIECE_TYPE.NONE;
                            }
                            break;
                        }
                    }
                }
            }

            // Coordinates are stored as text and parsed here.
            pos.x = float.Parse( data.m_piece_pos_x[ piece_idx ] );
            pos.y = float.Parse( data.m_piece_pos_y[ piece_idx ] );
            // data1 is passed as the party id so S_ENCOUNT pieces can build their monster model.
            MakePiece( data.m_piece_data1[ piece_idx ], pos, type );
            MapPieceData piece = m_piece_list[ piece_idx ];
            piece.m_skill_point = data.m_piece_skill_point[ piece_idx ];
            piece.m_metal_detector = data.m_piece_metal_detector[ piece_idx ];
            piece.m_data1 = data.m_piece_data1[ piece_idx ];
            piece.m_data2 = data.m_piece_data2[ piece_idx ];
            piece.m_data3 = data.m_piece_data3[ piece_idx ];
            piece.m_scp_name = data.m_piece_scp_name[ piece_idx ];
            piece.m_btl_scp_name = data.m_piece_btl_scp_name[ piece_idx ];
            // The start piece is always revealed and counted as visited; other pieces take their
            // saved flags from GL.m_map.
            if (type == PIECE_TYPE.START) {
                piece.m_track = true;
                piece.m_gray = true;
            } else {
                piece.m_track = GL.m_map.m_track[piece_idx];
                piece.m_gray = GL.m_map.m_gray[ piece_idx ];
            }
            piece.m_metal_use = GL.m_map.m_metal_use[ piece_idx ];
            // Every piece starts hidden. The two reveal passes below show the reachable ones.
            piece.SetVisible( false );
            if ( tradar == true ) {
                piece.m_type_pro = PIECE_TYPE.TRADER;
            }
        }

        // Lines are built after all pieces exist, because MakeLine reads both ends' positions and
        // types.
        for ( int line_idx = 0, max = data.m_line_cnt; line_idx < max; line_idx++ ) {
            MakeLine( data.m_line_idx1[ line_idx ], data.m_line_idx2[ line_idx ] );
            MapLineData line = m_line_list[ line_idx ];
            line.SetVisible( false );
        }
        //**************************************************
        // スタート地点をオブジェクトから取得
        //**************************************************
        int base_idx = 0;
        // Finds the first START piece. On first entry the player is placed there and the previous
        // selection is set to it. If there is no START, the lines from piece 0 are revealed.
        for ( int piece_idx = 0, max = data.m_piece_cnt; piece_idx < max; piece_idx++ ) {
            if ( m_piece_list[ piece_idx ].m_type == PIECE_TYPE.START ) {
                if ( GL.m_map.m_init == false ) {
                    GL.m_map.m_select_old = (short)piece_idx;
                    GL.m_map.m_select = piece_idx;
                }
                base_idx = piece_idx;
                break;
            }
        }
        // Reveals each line touching the start whose two ends both pass the skill check. With
        // skill 3 and end requirements 0 and 5, the line and its far piece stay hidden.
        int skill_point = UserWork.GetMapSkillPoint( GL.m_map.m_quest_id );
        for ( int line_idx = 0, max = data.m_line_cnt; line_idx < max; line_idx++ ) {
            MapLineData line = m_line_list[ line_idx ];
            if ( line.m_idx == base_idx || line.m_idx2 == base_idx ) {
                MapPieceData piece = m_piece_list[ line.m_idx ];
                MapPieceData piece2 = m_piece_list[ line.m_idx2 ];
                if ( skill_point >= GetSpSkillPoint(piece.m_skill_point) && skill_point >= GetSpSkillPoint(piece2.m_skill_point) ) {
                    //------------------------------
                    // ライン
                    //------------------------------
                    line.m_track = true;
                    line.SetVisible( true );
                    //------------------------------
                    // マス
                    //------------------------------
                    piece.m_track = true;
                    piece.SetVisible( true );
                    piece2.m_track = true;
                    piece2.SetVisible( true );
                }
            }
        }
        // On first entry, only the start area is revealed; everything else waits for
        // UpdateMapPass.
        if (!GL.m_map.m_init) {
            return;
        }
        // Rebuild after a battle: a line shows when both ends are saved as revealed. Visited
        // pieces other than START are dimmed to the same 0.5 that UpdateMapPass fades them to.
        // Only pieces at the end of some line are handled.
        for ( int line_idx = 0, max = data.m_line_cnt; line_idx < max; line_idx++ ) {
            MapLineData line = m_line_list[ line_idx ];
            MapPieceData pieceA = m_piece_list[ line.m_idx ];
            MapPieceData pieceB = m_piece_list[ line.m_idx2 ];
            //------------------------------
            // ライン
            //------------------------------
            if ( pieceA.m_track && pieceB.m_track ) {
                line.m_track = true;
                line.SetVisible( true );
            }
            //------------------------------
            // マス
            //------------------------------
            if ( pieceA.m_track ) {
                if ( pieceA.m_gray && pieceA.m_type != PIECE_TYPE.START) {
                    pieceA.SetColor( 0.5f );
                }
                pieceA.SetVisible( true );
            }
            if ( pieceB.m_track ) {
                if ( pieceB.m_gray && pieceB.m_type != PIECE_TYPE.START) {
                    pieceB.SetColor( 0.5f );
                }
                pieceB.SetVisible( true );
            }
            if ( pieceA.m_metal_use ) {
                pieceA.SetMetalUse();
            }
            if ( pieceB.m_metal_use ) {
                pieceB.SetMetalUse();
            }
        }
    }

    // チュートリアル中か
    bool IsTutorialSubTopPos() 
    {
        // Tutorial check used all through the map flow.
        return Menu.IsTutorial();
    }

    // カメラ位置を修正する
    void SetCameraPos()
    {
		// Centres both cameras on the tank at the default zoom and stores that z, undoing any
		// pinch zoom.
		Vector3 p_pos = m_tank_obj.GetPos();
		p_pos.z = CAMERA_Z_DEF;
        GL.m_map.m_camera_z = p_pos.z;

        Transform cam_tr = m_camera.transform;
        Vector3 cam_pos = p_pos;
        m_camera_btl.transform.position = cam_pos;
        cam_tr.position = cam_pos;
    }

    // プレイヤーキャラクターの移動範囲を更新
    void CheckMapRange()
    {
        // Bounding box of all revealed pieces, then grown by 300 on each side. It must be
        // recomputed after pieces are revealed so scrolling can reach them.
        m_range_now_min_p = m_range_now_max;
        m_range_now_max_p = m_range_max;
        for (int i = 0, max = m_piece_list.Count; i < max; i++ )
        {
            var piece = m_piece_list[i];
            if( piece.m_track ) {
                var pos = piece.m_obj.GetPos();
                if (pos.x < m_range_now_min_p.x)
                {
                    m_range_now_min_p.x = pos.x;
                }
                if (pos.x > m_range_now_max_p.x)
                {
                    m_range_now_max_p.x = pos.x;
                }
                if (pos.y < m_range_now_min_p.y)
                {
                    m_range_now_min_p.y = pos.y;
                }
                if (pos.y > m_range_now_max_p.y)
                {
                    m_range_now_max_p.y = pos.y;
                }
            }
        }

        // With revealed pieces at x from 0 to 1000, scrolling is limited to -300 to 1300.
        float add = 300;	// マスの表示を真ん中に合わせる為
        m_range_now_min_p.x -= add;
        m_range_now_min_p.y -= add;
        m_range_now_max_p.x += add;
        m_range_now_max_p.y += add;
    }

    // スクリプト
    IEnumerator UpdateScpOff( string scp_name )
    {
        // Script names are given without a folder; the bytes are downloaded before the script
        // object reads them.
        scp_name = "script/" + scp_name;
        yield return StartCoroutine( GL.m_server.DownloadBytes( scp_name + ".bytes" ) );

        Scp scp;
        // Script run with no piece positions and the battle flag off; it is updated each frame
        // until it reports done.
        scp = new Scp( scp_name, false, GL.m_camera.transform.position, null, false );
        while (scp.Update() == true)
        {
            yield return 0;
        }
        scp.Delete();
        // Waits at most 15 frames for a grey fade left by the script. It stops on the 15th frame
        // even if the fade is still running.
        int cnt = 0;
        while (FadeManager.IsGray() == true)
        {
            if (++cnt >= 15)
            {
                break;
            }
            yield return 0;
        }
    }

    // マスの画面上の位置
    Vector2 GetMassPos( int idx )
    {
        // Projects the piece's world position through the map camera and converts it to UI
        // coordinates. The extra 100 on y puts the tutorial arrow above the piece.
        Vector3 pos = m_piece_list[idx].m_obj.GetPos();
        pos = m_cam_map.WorldToScreenPoint( pos );
        Vector2 ret = InputManager.ChangePosMode( new Vector2( pos.x, pos.y ), InputManager.POS_MODE.C_TO_RU );
        ret.y += 100.0f;
        return ret;
    }

    // スクリプト
    IEnumerator UpdateScp( string scp_name, bool btl_scp )
    {
        // Locks input (m_efft) for the whole script. Piece positions are snapshotted first so the
        // script can refer to pieces by index.
        MapScreenFade( false );
        Vector3[] mass_pos = new Vector3[m_piece_list.Count];
        for (int i = 0, max = m_piece_list.Count; i < max; ++i ) {
            var piece = m_piece_list[i];
            mass_pos[i] = piece.m_obj.GetPos();
        }
        yield return StartCoroutine( GL.m_server.DownloadBytes( scp_name + ".bytes" ) );

        bool first = false;

        // The battle-script flag and the current camera position go to the script; "first" is
        // always false here.
        Scp scp = new Scp( scp_name, btl_scp, m_camera_btl.transform.position, mass_pos, first );
        // Tells the script whether the current piece is a boss, so it can branch on it.
        switch (m_piece_list[GL.m_map.m_select].m_type)
        {
        case PIECE_TYPE.BOSS               :          
        case PIECE_TYPE.BOSS2              :              
        case PIECE_TYPE.BOSS3              :         
            scp.m_boss_piece = true;
            break;
        default:
            scp.m_boss_piece = false;
            break;
        }
        while (scp.Update() == true)
        {
            yield return 0;
        }

        // The script's outcome flags are copied before Delete, then used here and by later
        // UpdateMapClear and UpdateMapPass calls.
        m_clear_off = scp.m_clear_off;
        m_pass_off_one = scp.m_pass_off;
        m_clear_on = scp.m_clear_on;
        m_clear_fail = scp.m_clear_fail;
        m_clear_btl = scp.m_scp_btl;
        scp.m_boss_piece = false;
        p_item_skip = scp.m_item_msg_skip;

        scp.Delete();

        // A script that asks for a battle leads into UpdateBonus, which changes to the Battle
        // scene and never returns. So the fade-in and clear checks below only run without a
        // battle.
        if( m_clear_btl == true )    {
            m_clear_btl = false;
            yield return StartCoroutine( UpdateBonus() );
        } 

        // Input is unlocked before a clear or give-up sequence, which then handles its own
        // locking.
        MapScreenFade( true );
        if( m_clear_on == true ) {
            yield return StartCoroutine( UpdateMapClear() );
        } else if ( m_clear_fail == true ) {
            yield return StartCoroutine( MapGiveUp() );
        }
    }

    /// <summary>
    /// Releases any UI objects still alive when the component is destroyed; each one is set to null
    /// so it is released once.
    /// </summary>
    public override void _OnDestroy()
    {
        if ( m_ui_map != null ) {
            m_ui_map.release();
            m_ui_map = null;
        }
        if ( m_ui_map_clear != null ) {
            m_ui_map_clear.release();
            m_ui_map_clear = null;
        }
        if ( m_ui_map_clear_back != null ) {
            m_ui_map_clear_back.release();
            m_ui_map_clear_back = null;
        }
    }

    // ドロップしたものを追加する
    bool AddMapDrop( int item_id, int count, int limit_break )
    {
        // Item id 1 is added as gold. Other ids go to parts, trump cards or items. It returns
        // false only when the card slots are full (AddMapCard gives 1) or the item is already at
        // 999 (AddMapItem gives 2). Parts always succeed.
        GDCItemData data = new GDCItemData( item_id );
        if ( item_id != 1 ) {
            if ( data.IsParts() ) {
                AddMapParts( item_id, limit_break );
            } else if ( data.IsKirifuda() ) {
                if ( AddMapCard( item_id, true ) == 1 ) {
                    return false;
                }
            } else if ( AddMapItem( item_id, count ) == 2 ) {
                return false;
            }
        } else {
            AddMapGold( count );
        }
        return true;
    }

    // 金属探知機で見つけたアイテム
    bool GetMetalDetectorItem( ref List<int> item_list )
    {
        // Unlike GetMassDrop, this adds every find entry for the current piece, so one search can
        // give several items. Entries with item 0 are skipped; the AddMapDrop result is not
        // checked.
        bool find = false;
        if ( m_m_decode.find_mass != null ) {
            for ( int i = 0, max = m_m_decode.find_mass.Length; i < max; i++ ) {
                AGFinderMass mass = m_m_decode.find_mass[i];
                if ( GL.m_map.m_select == mass.quest_map_mass_id ) {
                    int item_id = mass.item_id;
                    if ( item_id != 0 ) {
                        Debug.Log( "アイテムID " + item_id );
                        Debug.Log( "アイテム数 " + mass.item_count );
                        Debug.Log( "限界突破 " + mass.limit_break );
                        AddMapDrop( item_id, mass.item_count, mass.limit_break );
                        item_list.Add( item_id );
                        find = true;
                    }
                }
            }
        }
        return find;
    }

    // マスのドロップ
    AGMassDrop GetMassDrop()
    {
        // Returns the first drop entry for the current piece, or null when there is none or its
        // item is 0. The search stops at the first entry for the piece either way.
        AGMassDrop ret = null;
        if ( m_m_decode.mass_drop_list != null ) {
            for ( int i = 0, max = m_m_decode.mass_drop_list.Length; i < max; i++ ) {
                AGMassDrop drop = m_m_decode.mass_drop_list[i];
                if ( GL.m_map.m_select == drop.quest_map_mass_id ) {
                    if ( drop.item_id != 0 ) {
                        Debug.Log( "アイテムID " + drop.item_id );
                        Debug.Log( "アイテム数 " + drop.item_count );
                        Debug.Log( "限界突破 " + drop.limit_break );
                        ret = drop;
                    }
                    break;
                }
            }
        }
        return ret;
    }

    // イベントマスの抽選結果
    AGDropEvent GetDropEvent()
    {
        // First event roll for the current piece. UpdateMove picks the event by its
        // expectation_id.
        AGDropEvent ret = null;
        if ( m_m_decode.drop_event != null ) {
            for ( int i = 0, max = m_m_decode.drop_event.Length; i < max; i++ ) {
                AGDropEvent ev = m_m_decode.drop_event[i];
                if ( GL.m_map.m_select == ev.quest_map_mass_id ) {
                    Debug.Log( "イベント " + ev.expectation_id );
                    ret = ev;
                    break;
                }
            }
        }
        return ret;
    }

    /// <summary>
    /// Clamps the new total to 0–9999999, so 9999950 + 100 gives 9999999 and a -100 charge at 40
    /// gives 0. The result is pushed through OnUserAdmin.
    /// </summary>
    public static void AddMapGold( int gold )
    {
        int now = UserWork.UserAdmin.gold;
        now += gold;
        if ( now > 9999999 ) {
            now = 9999999;
        } else if ( now < 0 ) {
            now = 0;
        }
        UserWork.UserAdmin.gold = now;
        UserWork.OnUserAdmin( UserWork.UserAdmin, false );
    }

    /// <summary>
    /// The new part gets serial = list count + 1, level 1 and no upgrades; limit_break is cut to a
    /// byte.
    /// </summary>
    public static void AddMapParts( int item_no, int limit_break )
    {
        AGParts parts = new AGParts();
        parts.user_item_serial = UserWork.RawPartsList.Count + 1;
        parts.possess_flag = 0;
        parts.parent_item_serial = 0u;
        parts.item_no = (ushort)item_no;
        parts.item_kaizo_lv = 0;
        parts.item_super = (byte)limit_break;
        parts.item_lv = 1;
        parts.item_exp = 0u;
        UserWork.RawPartsList.Add( parts );
        UserWork.OnPartsList( UserWork.RawPartsList.ToArray(), false );
    }

    /// <summary>
    /// Returns 0 when a new stack was made, 1 when an existing stack grew, and 2 when the stack was
    /// already at 999 and nothing was added. Counts are capped at 999, so 995 + 10 gives 999 with
    /// result 1. The list is pushed on every call.
    /// </summary>
    public static int AddMapItem( int item_id, int count )
    {
        int ret = 0;
        AGItem item;
        for ( int i = 0, max = UserWork.RawItemList.Count; i < max; i++ ) {
            item = UserWork.RawItemList[i];
            if ( item.item_id == item_id ) {
                if ( item.count >= 999 ) {
                    return 2;
                }
                item.count += count;
                if ( item.count > 999 ) {
                    item.count = 999;
                }
                ret = 1;
                break;
            }
        }
        if ( ret == 0 ) {
            item = new AGItem();
            item.item_id = item_id;
            item.count += count;
            if ( item.count > 999 ) {
                item.count = 999;
            }
            UserWork.RawItemList.Add( item );
        }
        UserWork.OnItemList( UserWork.RawItemList.ToArray(), false );
        return ret;
    }

    // 切り札の追加（空きがなければ1）
    static int AddMapCard( int row, bool log = true )
    {
        // Puts the card in the first empty slot (card_row 0), sets card_id to that slot index and
        // level 1, and logs the gain when log is true. It returns 1 and pushes nothing when every
        // slot is taken.
        int ret = 1;
        for ( int i = 0, max = UserWork.Cards.Length; i < max; i++ ) {
            AGCard card = UserWork.Cards[i];
            if ( card.card_row == 0 ) {
                card.card_id = i;
                card.card_row = row;
                card.card_lv = 1;
                if ( log ) {
                    AddTursampCardGet( i, row );
                }
                ret = 0;
                break;
            }
        }
        if ( ret == 0 ) {
            UserWork.OnCardList( UserWork.Cards, false );
        }
        return ret;
    }

    // 通過したマスの記録
    void SetMapPieceSave( bool find = false )
    {
        // Finds the pass record for the current piece or makes one. A normal pass clears is_find
        // and stamps exec_date. A metal-detector find only stamps is_find the first time. New
        // records are added to the list at the end.
        AGPassingMass item = null;
        bool flag = false;
        for ( int i = 0, max = GL.m_map.m_pass_mass.Count; i < max; i++ ) {
            item = GL.m_map.m_pass_mass[i];
            if ( item.quest_map_mass_id == GL.m_map.m_select ) {
                flag = true;
                break;
            }
        }
        if ( !flag ) {
            item = new AGPassingMass();
            item.quest_map_mass_id = GL.m_map.m_select;
        }
        if ( !find ) {
            item.is_find = null;
            item.exec_date = UserWork.GetGameTime();
        } else {
            if ( !item.is_find.HasValue ) {
                item.is_find = UserWork.GetGameTime();
            }
        }
        if ( !flag ) {
            GL.m_map.m_pass_mass.Add( item );
        }
        // Debug dump of all pass records.
        for ( int i = 0, max = GL.m_map.m_pass_mass.Count; i < max; i++ ) {
            item = GL.m_map.m_pass_mass[i];
            Debug.Log( item.quest_map_mass_id );
            Debug.Log( item.is_find );
            Debug.Log( item.exec_date );
        }
    }

    // 起動
    IEnumerator Start()
    {
        Crittercism.LeaveBreadcrumb( "Map.Start()" );
        // Game-wide setup must finish before any UserWork or GL data is read.
        yield return StartCoroutine( GameMain.Init() );
        UserWork.SetRentalTank( true );
        GL.m_partytrack_wanted = 0;
        // First entry into this quest: reset the saved map, set the default zoom, and fill every
        // team slot's SP to its maximum (-1 marks an empty slot).
        if ( GL.m_map.m_init == false ) {
            UserWork.UserAdmin.active_team_id = UserWork.CurrentTeamId;
            GL.m_map.Clear();
            GL.m_map.m_camera_z = CAMERA_Z_DEF;
            for ( int i = 0, max = GL.m_map.m_tank_sp.Length; i < max; ++i ) {
                int tno = UserWork.CurrentTeam.tank[ i ];
                if ( tno != -1 ) {
                    GL.m_map.m_tank_sp[ i ] = new valnetor.GDTank( tno ).SpMax();
                }
            }
            //------------------------------
            // ゲリラボーナス
            //------------------------------
            GUERRILLA_BONUS[] gur_data = UserWork.GuerrillaBonusCheck( GL.m_map.m_quest_id, new GUERRILLA_TYPE[]{ GUERRILLA_TYPE.EXP, GUERRILLA_TYPE.GOLD, GUERRILLA_TYPE.ATK, GUERRILLA_TYPE.SKILL, GUERRILLA_TYPE.JUKUREN } );
            // Copies the active time-limited bonuses of the listed kinds for this quest into the
            // map save.
            if ( gur_data != null && gur_data.Length > 0 ) {
                int gur_data_len = gur_data.Length;
                GL.m_map.m_guerrilla = new GL.GUERRILLA_BONUS_MAP[ gur_data_len ];
                for ( int i = 0; i < gur_data_len; ++i ) {
                    GUERRILLA_BONUS gb = gur_data[i];
                    GL.m_map.m_guerrilla[i] = new GL.GUERRILLA_BONUS_MAP();
                    GL.m_map.m_guerrilla[i].m_type = gb.type;
                    GL.m_map.m_guerrilla[i].m_data1 = gb.data1;
                }
            }
            // Looks up this quest's server entry; when ids repeat, the last match wins.
            if ( UserWork.MapQuests != null ) {
                for ( int i = 0, max = UserWork.MapQuests.Length; i < max; ++i ) {
                    if ( GL.m_map.m_quest_id == UserWork.MapQuests[i].id ) {
                        GL.m_map.m_quest = UserWork.MapQuests[i];
                    }
                }
            }
            // Without an API result the decode object is empty and no server rolls apply. With
            // one, Unity's RNG is seeded from it so rolls made on the map are repeatable.
            if ( GL.m_map.m_api == null ) {
                m_m_decode = new AGMapDetail();
            } else {
                m_m_decode = GL.m_map.m_api;
                Debug.LogWarning( "シード値 " + m_m_decode.se );
                UnityEngine.Random.seed = m_m_decode.se;
            }
            // Fresh action logs for this run. MapResult sends them, and the static Add…Log helpers
            // check some of them for null to spot battles that did not start from a map.
            GL.m_map.m_pass_mass = new List<AGPassingMass>();
            GL.m_map.m_btl_result = new List<AGBattleResult>();
            GL.m_map.m_enemy_destroy = new List<AGEnemyDestroy>();
            GL.m_map.m_enemy_drop_result = new List<AGEnemyDropResult>();
            GL.m_map.m_card_get = new List<AGTrumpCardGet>();
            GL.m_map.m_card_mix = new List<AGTrumpCardMix>();
            GL.m_map.m_card_use = new List<AGTrumpCardUse>();
            GL.m_map.m_item_use = new List<AGItemUse>();
            GL.m_map.m_sp_max = new List<AGSpMax>();
            GL.m_map.m_continue = new List<AGContinue>();
            GL.m_map.m_story_drop = new List<AGStoryDrop>();
            GL.m_map.m_skill_cnt = 0;
            GL.m_map.m_enemy_drop_roll = new List<AGEnemyDropRoll>();
            // Weekly-type and legend quests send a tracking event on first entry.
            switch ( GL.m_map.m_category ) {
            case QUEST_CATEGO.DAILY:
            case QUEST_CATEGO.WEEKLY:
            case QUEST_CATEGO.MONTHLY:
            case QUEST_CATEGO.LEGEND:
                GL.SendPartyTrack( GL.PARTYTRACK_TYPE.FIRST_WANTED );
                break;
            }
        } else if ( GL.m_map.m_api == null ) {
            m_m_decode = new AGMapDetail();
        } else {
            m_m_decode = GL.m_map.m_api;
            m_pass_off_one = GL.m_map.m_pass_off;
        }
        m_tank_no = new valnetor.GDTank( UserWork.CurrentTeam.tank[0] ).Model();
        // All bundles must be cached before pieces, effects, lines or the tank are built from
        // them.
        yield return StartCoroutine( GL.m_server.ReadyCacheMemory( ASSET_MAP ) );
        yield return StartCoroutine( GL.m_server.ReadyCacheMemory( ASSET_MAP_EFF ) );
        yield return StartCoroutine( GL.m_server.ReadyCacheMemory( ASSET_TWEPON ) );
        m_strTank = Tank.GetFileName( m_tank_no );
        yield return StartCoroutine( GL.m_server.ReadyCacheMemory( m_strTank ) );
        m_srd_line = Shader.Find( "Custom/Color" );
        m_srd_line2 = Shader.Find( "Custom/Texture" );
        m_tex_line = LoadMapPackTex( "mapline" );
        //------------------------------
        // カメラ
        //------------------------------
        {
            // Map camera. Its extra culling bit adds a layer to what it draws.
            Camera cam = GL.AddCameraEx();
            cam.transform.position = new Vector3( 0.0f, 0.0f, GL.m_map.m_camera_z );
            cam.fieldOfView = 15.5f;
            cam.farClipPlane = 12000.0f;
            cam.cullingMask |= 8192;
            m_cam_map = cam;
            m_camera = cam.gameObject;
        }
        {
            // Second camera at the same place with a 5 unit near plane and a different extra
            // culling bit.
            Camera cam = GL.AddCameraEx();
            cam.transform.position = new Vector3( 0.0f, 0.0f, GL.m_map.m_camera_z );
            cam.fieldOfView = 15.5f;
            cam.nearClipPlane = 5.0f;
            cam.farClipPlane = 12000.0f;
            cam.cullingMask |= 16384;
            m_cam_btl = cam;
            m_camera_btl = cam.gameObject;
        }
        {
            // UI camera for USER_8, the layer messages and choices use.
            Camera cam = GL.AddCameraUiEx( string.Empty, LAYER.USER_8 );
            cam.farClipPlane = 12000.0f;
        }
        //------------------------------
        // マップデータ
        //------------------------------
        int bg_id = 0;
        // Downloads the map rows. On error it loads the Title scene and waits forever so nothing
        // below runs.
        QUEST_DATA quest_data = DATA.QUEST_DATA[ GL.m_map.m_quest_id ];
        DATA.MapDownlodContext ctx = DATA.DownloadMapData( quest_data.map_id );
        yield return StartCoroutine( ctx.WaitForDownload() );
        if ( ctx.GetError() != null ) {
            Debug.LogError( ctx.GetError() );
            UT.ChangeScene( "Title" );
            while ( true ) {
                yield return 0;
            }
        }
        QUEST_MAP_DATA[] mapdata = ctx.GetResult();
        MapExcelData md = new MapExcelData();
        int pc = 0;
        int lc = 0;
        for ( int i = 0, max = mapdata.Length; i < max; ++i ) {
            QUEST_MAP_DATA qmd = mapdata[i];
            int hit = -1;
            for ( int j = 0, max2 = m_excel_piece.Length; j < max2; ++j ) {
                if ( m_excel_piece[j] == qmd.mass_type_id ) {
                    hit = j;
                    break;
                }
            }
            if ( hit != -1 ) {
                md.m_piece_type[pc] = (PIECE_TYPE)hit;
                md.m_piece_pos_x[pc] = qmd.x_coordinate.ToString();
                md.m_piece_pos_y[pc] = qmd.y_coordinate.ToString();
                // Values are cut to the array types (byte, short); larger numbers would wrap.
                md.m_piece_skill_point[pc] = (byte)qmd.necessary_skilled;
                md.m_piece_metal_detector[pc] = (short)qmd.use_metal_detector_id;
                md.m_piece_data1[pc] = (short)qmd.accessory_1;
                md.m_piece_data2[pc] = (short)qmd.accessory_2;
                md.m_piece_data3[pc] = (short)qmd.accessory_3;
                md.m_piece_scp_name[pc] = qmd.script;
                md.m_piece_btl_scp_name[pc] = qmd.btl_script;
                pc++;
                if ( qmd.line_id_1 != qmd.line_id_2 ) {
                    md.m_line_idx1[lc] = (byte)qmd.line_id_1;
                    md.m_line_idx2[lc] = (byte)qmd.line_id_2;
                    lc++;
                }
            } else {
                md.m_line_idx1[lc] = (byte)qmd.line_id_1;
                md.m_line_idx2[lc] = (byte)qmd.line_id_2;
                lc++;
            }
        }
        md.m_piece_cnt = (byte)pc;
        md.m_line_cnt = (byte)lc;
        //------------------------------
        // 強エンカウントのモンスターを事前読込
        //------------------------------
        for ( int i = 0, max = md.m_piece_cnt; i < max; ++i ) {
            if ( md.m_piece_type[i] == PIECE_TYPE.S_ENCOUNT ) {
                int sp_party = md.m_piece_data1[i];
                if ( 1 <= sp_party && sp_party < DATA.MON_PARTY_DATA.Length ) {
                    _MD_PARTY mp = DATA.MON_PARTY_DATA[ sp_party ];
                    int mons_no = mp.party[0].monNo;
                    if ( mons_no > 0 ) {
                        mons_no = new GDCMonData( mons_no ).Pic1;
                        yield return StartCoroutine( GL.m_server.ReadyCacheMemory( Enemy.GetFileName( mons_no ) ) );
                    }
                }
            }
        }
        // Built before the quest fields below are set; the build does not use them.
        ExceltMapToAc2d( md );
        bg_id = quest_data.map_background_id;
        m_encount_nomal = quest_data.encount_table_usually_id;
        m_encount_luck = quest_data.encount_table_lucky_id;
        GL.m_map.m_continue_fuel = (short)quest_data.continue_fuel;
        GL.m_map.m_category = (QUEST_CATEGO)quest_data.category;
        m_quest_data = quest_data;
        //------------------------------
        // 背景
        //------------------------------
        GameObjectUI obj = LoadMapPack( "bg01" );
        GameObject obj2 = obj.FindObject( "BG_common" );
        if ( obj2 != null ) {
            yield return StartCoroutine( GL.m_server.LoadCacheTexWebp( UT.GetMapBgPath( bg_id ), null ) );
            m_bg = new GameObjectUI( obj2 );
            m_bg.SetTexture( GL.m_server.GetTex() );
        }
        // Needs the revealed flags from the build; SetPlayer then places the tank on the saved
        // selection.
        CheckMapRange();
        SetPlayer( GL.m_map.m_select, m_tank_no );
        m_ui_map = new CUiMap();
        m_ui_map.initialize();
        // The map UI loads over several frames; buttons are only looked up once it is loaded and
        // in its normal state.
        while ( true ) {
            m_ui_map.update();
            if ( m_ui_map.is_load_end() && m_ui_map.ui_map.is_normal() ) {
                break;
            }
            yield return 0;
        }
        m_metal_obj = new GameObject2( m_ui_map.ui_map.find_object( "btn_tanchiki" ) );
        // Item 7 is the item the metal detector uses up; with none left the button starts grey.
        if ( UserWork.GetItemNum( 7 ) <= 0 ) {
            SetMetalButton( false );
        }
        // Tutorial: load the pointer arrow hidden, block touch on the focus layers USER_9 and
        // USER_10, and turn flick off until later steps allow it.
        if ( IsTutorialSubTopPos() ) {
            yield return StartCoroutine( GL.m_server.LoadCacheObj( "ui/FIX/tutorial", null ) );
            m_tutorial_obj = new GameObject2( GL.m_server.GetObj() );
            m_tutorial_obj.SetVisible( false, false );
            InputManager.SetTouchDisableEx( new LAYER[]{ LAYER.USER_9, LAYER.USER_10 }, true );
            InputManager.FlickEnable( false );
        }
        //------------------------------
        // フェード
        //------------------------------
        int fade_out = FadeManager.GetFadeOut();
        if ( fade_out > 0 ) {
            if ( fade_out == 1 ) {
                FadeManager.FadeIn( 7.5f );
            } else {
                FadeManager.WhiteIn( 7.5f );
            }
            while ( FadeManager.IsPlay() ) {
                yield return 0;
            }
        }
        //------------------------------
        // BGM
        //------------------------------
        SoundManager.BGM_LABEL bgm_label = SoundManager.BGM_LABEL.NONE;
        // Story and search quests choose by sub id (1–2, 3, other); time-limited and dangerous
        // quests have their own tracks; every other category uses the WANTED track. Playback
        // resumes at the BGM time saved before battle.
        switch ( GL.m_map.m_category ) {
        case QUEST_CATEGO.QUEST:
        case QUEST_CATEGO.SEARCH:
            switch ( m_quest_data.sub_id ) {
            case 1:
            case 2:
                bgm_label = SoundManager.BGM_LABEL.MAP_1;
                break;
            case 3:
                bgm_label = SoundManager.BGM_LABEL.MAP_2;
                break;
            default:
                bgm_label = SoundManager.BGM_LABEL.MAP_3;
                break;
            }
            break;
        case QUEST_CATEGO.GUERRILLA:
            bgm_label = SoundManager.BGM_LABEL.MAP_GUERRILLA;
            break;
        case QUEST_CATEGO.DANGEROUS:
            bgm_label = SoundManager.BGM_LABEL.MAP_DANGEROUS;
            break;
        default:
            bgm_label = SoundManager.BGM_LABEL.MAP_WANTED;
            break;
        }
        if ( bgm_label != SoundManager.BGM_LABEL.NONE ) {
            SoundManager.PlayBGM( bgm_label, true, GL.m_map.m_bgm_time );
        }
        //------------------------------
        // 開始演出・戦闘結果
        //------------------------------
        if ( GL.m_map.m_init == false ) {
            m_ui_map.ui_map.map_start();
            while ( !m_ui_map.ui_map.is_end_map_start() ) {
                yield return 0;
            }
            if ( m_m_decode.fever == 1 ) {
                m_ui_map.ui_map.map_fever();
                SoundManager.RawPlaySE( (SPKG_L)219 );
                while ( !m_ui_map.ui_map.is_end_map_fever() ) {
                    yield return 0;
                }
            }
        } else {
            // After a battle the current piece is the one fought on. Unless it is already grey,
            // its type decides the follow-up. The floor counter is kept for dungeon types, because
            // UpdateDungeon compares it with the floor count.
            MapPieceData mpd = m_piece_list[ GL.m_map.m_select ];
            if ( !mpd.m_gray ) {
                switch ( mpd.m_type ) {
                case PIECE_TYPE.BOSS:
                case PIECE_TYPE.BOSS2:
                case PIECE_TYPE.BOSS3:
                case PIECE_TYPE.WANTED:
                    GL.m_map.m_btl_cnt = 0;
                    m_result = BTL_RESULT.MAP_CLEAR;
                    break;
                case PIECE_TYPE.DUNGEON_CAVE:
                case PIECE_TYPE.DUNGEON_BUIL:
                case PIECE_TYPE.DUNGEON_CAVE2:
                    if ( GL.m_map.m_btl_result_win ) {
                        m_result = BTL_RESULT.DUNGEON_WIN;
                    } else {
                        m_result = BTL_RESULT.DUNGEON_LOSE;
                    }
                    break;
                case PIECE_TYPE.BOSS_DUNGEON_CAVE:
                case PIECE_TYPE.BOSS_DUNGEON_BUIL:
                    m_result = BTL_RESULT.BOSS_DUNGEON;
                    break;
                case PIECE_TYPE.HUGE_ROCK:
                    if ( GL.m_map.m_btl_result_win ) {
                        m_result = BTL_RESULT.HUGE_ROCK_WIN;
                    } else {
                        m_result = BTL_RESULT.HUGE_ROCK_LOSE;
                    }
                    break;
                default:
                    GL.m_map.m_btl_cnt = 0;
                    m_result = BTL_RESULT.ENCOUNT_END;
                    break;
                }
            }
        }
        // Keeps a small fever badge for the whole run.
        if ( m_m_decode.fever == 1 ) {
            m_ui_map.ui_map.map_fever_small( true );
        }
        bool start_script = false;
        // DISABLE makes SetMapPath rebuild the current-piece icon on the next call.
        m_now_piece = PIECE_TYPE.DISABLE;
        m_next_piece = PIECE_TYPE.DISABLE;
        SetMapPath();
        // First entry runs the start piece's script once in the loop below and saves the fresh map
        // state right away.
        if ( GL.m_map.m_init == false ) {
            start_script = true;
            MapEndProc();
        }
        //------------------------------
        // メインループ
        //------------------------------
        while ( true ) {
            // Tutorial stages run once each and then move GL.m_tutorial_proc on, so later passes
            // do nothing here.
            if ( IsTutorialSubTopPos() ) {
                switch ( GL.m_tutorial_proc ) {
                case GL.TUTORIAL_PROC.START_1:
                    {
                        yield return StartCoroutine( UpdateScpOff( "scptutorial02T013" ) );
                        yield return StartCoroutine( UpdateTutorialFocus( GL.m_map.m_select, true ) );
                        yield return StartCoroutine( UpdateScpOff( "scptutorial02T014" ) );
                        yield return StartCoroutine( UpdateTutorialFocus( GL.m_map.m_select + 1, false ) );
                        yield return StartCoroutine( UpdateScpOff( "scptutorial02T015" ) );
                        int next_idx = GL.m_map.m_select + 1;
                        StartTutorialFocus( next_idx, false );
                        m_tutorial_obj.SetPos( (Vector3)GetMassPos( next_idx ) );
                        m_tutorial_obj.SetVisible( true, false );
                        // Limits touch to piece 1's object, so only the guided piece can be
                        // tapped.
                        InputManager.SetTouchObjChk( m_piece_list[ 1 ].m_obj.m_obj );
                        GL.m_tutorial_proc = GL.TUTORIAL_PROC.FIRST_1;
                    }
                    break;
                case GL.TUTORIAL_PROC.START_2:
                    yield return StartCoroutine( UpdateScpOff( "scptutorial04T036" ) );
                    InputManager.SetTouchDisable( LAYER.USER_6, false );
                    GL.m_tutorial_proc = GL.TUTORIAL_PROC.FIRST_2;
                    break;
                case GL.TUTORIAL_PROC.START_3:
                    // Tutorial three gives one more of item 3 when the player has exactly one.
                    if ( UserWork.GetItemNum( 3 ) == 1 ) {
                        AddMapItem( 3, 1 );
                    }
                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T053" ) );
                    InputManager.SetTouchDisable( LAYER.USER_6, false );
                    GL.m_tutorial_proc = GL.TUTORIAL_PROC.FIRST_3;
                    break;
                }
            } else if ( start_script ) {
                start_script = false;
                MapPieceData mpd = m_piece_list[ GL.m_map.m_select ];
                if ( mpd.m_type == PIECE_TYPE.START ) {
                    string scp_name = mpd.m_scp_name;
                    if ( isScriptEnable( scp_name ) ) {
                        yield return StartCoroutine( UpdateScp( "script/" + scp_name, false ) );
                    }
                }
            }
            // Waits for any running script or effect started by a coroutine before reading input.
            while ( m_efft ) {
                yield return 0;
            }
            // While the menu is open, map touch is off and only the menu updates. Choosing return
            // runs MapGiveUp, which changes scene.
            if ( !m_move ) {
                if ( !m_ui_map.is_visible_menu() ) {
                    m_ui_map.update();
                } else {
                    InputManager.SetTouchDisable( m_cam_map, true );
                    while ( m_ui_map.is_visible_menu() ) {
                        m_ui_map.update();
                        if ( m_ui_map.is_return() ) {
                            yield return GL.StartCoroutine( MapGiveUp() );
                        }
                        yield return 0;
                    }
                    InputManager.SetTouchDisable( m_cam_map, false );
                }
            }
            // Tank and monsters are turned every frame, which also moves the trailing smoke.
            SetMapRotate();
            SetEnemyRotate();
            //------------------------------
            // 戦闘結果
            //------------------------------
            if ( m_result != BTL_RESULT.NONE ) {
                // The post-battle script of the piece runs first, then the follow-up for the
                // result.
                MapPieceData mpd = m_piece_list[ GL.m_map.m_select ];
                string scp_name = mpd.m_btl_scp_name;
                if ( isScriptEnable( scp_name ) ) {
                    yield return StartCoroutine( UpdateScp( "script/" + scp_name, true ) );
                }
                switch ( m_result ) {
                case BTL_RESULT.ENCOUNT_END:
                    // Normal pass, then tutorial steps that depend on which guided battle just
                    // ended.
                    yield return StartCoroutine( UpdateMapPass() );
                    if ( IsTutorialSubTopPos() ) {
                        switch ( GL.m_tutorial_proc ) {
                        case GL.TUTORIAL_PROC.BTL_END_1:
                            yield return StartCoroutine( UpdateScpOff( "scptutorial02T020" ) );
                            InputManager.SetTouchObjChk( m_piece_list[ 3 ].m_obj.m_obj );
                            GL.m_tutorial_proc = GL.TUTORIAL_PROC.CLEAR_1;
                            break;
                        case GL.TUTORIAL_PROC.BTL_END_2:
                            InputManager.SetTouchDisable( LAYER.USER_6, false );
                            break;
                        case GL.TUTORIAL_PROC.NEXT_3a:
                            if ( GL.m_map.m_select == 5 ) {
                                yield return StartCoroutine( UpdateScpOff( "scptutorial06T063" ) );
                                GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_KIRI_3;
                            }
                            InputManager.SetTouchDisable( LAYER.USER_6, false );
                            break;
                        case GL.TUTORIAL_PROC.BTL_KIRI_3:
                        case GL.TUTORIAL_PROC.BTL_END_3:
                            InputManager.SetTouchDisable( LAYER.USER_6, false );
                            break;
                        }
                    }
                    m_result = BTL_RESULT.NONE;
                    break;
                case BTL_RESULT.MAP_CLEAR:
                    // Leaves the scene; m_result is not reset because the clear ends with a scene
                    // change.
                    yield return StartCoroutine( UpdateMapClear() );
                    break;
                case BTL_RESULT.DUNGEON_WIN:
                    // Asks about the next floor; if that led to a battle the scene has already
                    // changed. Otherwise the piece is passed unless p_clear was set.
                    yield return StartCoroutine( UpdateDungeon( false ) );
                    if ( p_clear ) {
                        p_clear = false;
                    } else {
                        yield return StartCoroutine( UpdateMapPass() );
                    }
                    m_result = BTL_RESULT.NONE;
                    break;
                case BTL_RESULT.BOSS_DUNGEON:
                    // Asks about the next boss-dungeon floor; when no battle follows, the clear
                    // sequence runs unless p_clear was set.
                    yield return StartCoroutine( UpdateDungeon( true ) );
                    if ( p_clear ) {
                        p_clear = false;
                    } else {
                        yield return StartCoroutine( UpdateMapClear() );
                    }
                    m_result = BTL_RESULT.NONE;
                    break;
                case BTL_RESULT.HUGE_ROCK_WIN:
                    yield return StartCoroutine( UpdateMapPass() );
                    m_result = BTL_RESULT.NONE;
                    break;
                case BTL_RESULT.HUGE_ROCK_LOSE:
                    // Losing at a giant rock moves the tank back to the previous piece without a
                    // pass, so the rock stays unvisited.
                    yield return StartCoroutine( UpdatePlayerMove( GL.m_map.m_select_old, false ) );
                    GL.m_map.m_select = GL.m_map.m_select_old;
                    SetMapPath();
                    m_result = BTL_RESULT.NONE;
                    break;
                case BTL_RESULT.DUNGEON_LOSE:
                    // A lost dungeon battle resets the floor count, so entering again starts from
                    // the first floor.
                    GL.m_map.m_btl_cnt = 0;
                    yield return StartCoroutine( UpdateMapPass() );
                    m_result = BTL_RESULT.NONE;
                    break;
                }
            }
            //------------------------------
            // 入力
            //------------------------------
            bool root_on = false;
            int find = -1;
            // 0 means no detector input, 1 means the button is held, 2 means the detector was just
            // used.
            int update_mode = UpdateMetalDetector();
            if ( update_mode == 2 ) {
                //------------------------------
                // 金属探知機
                //------------------------------
                if ( m_metal_obj != null ) {
                    // Lets the button's flick animation finish before the result screen opens.
                    while ( !m_metal_obj.IsAnimEnd( false ) ) {
                        yield return 0;
                    }
                }
                CUiGarageGachaResult ui_gacha = new CUiGarageGachaResult();
                if ( ui_gacha != null ) {
                    List<int> metal_item = new List<int>();
                    // Gives the found items and shows them in the result UI, then saves because
                    // inventory changed.
                    bool metal_result = GetMetalDetectorItem( ref metal_item );
                    ui_gacha.initialize_map( metal_result, metal_item.ToArray() );
                    while ( !ui_gacha.IsCreateEnd() ) {
                        yield return 0;
                    }
                    while ( true ) {
                        ui_gacha.update();
                        if ( ui_gacha.is_end_get() ) {
                            break;
                        }
                        yield return 0;
                    }
                    ui_gacha.release();
                    ui_gacha = null;
                    MapEndProc();
                }
            } else if ( update_mode == 0 ) {
                // Pinch changes camera z by distance change × 15, clamped to the zoom range. From
                // -4000, a pinch change of 10 gives -3850. Both cameras move and the z is saved.
                if ( !IsTutorialSubTopPos() && InputManager.IsPinch() ) {
                    //------------------------------
                    // ズーム
                    //------------------------------
                    float scroll = InputManager.GetPinchDistDiff() * ZOOM_STEP;
                    Vector3 pos = m_camera.transform.position;
                    pos.z = Mathf.Clamp( pos.z + scroll, CAMERA_MOVE_Z_MIN, CAMERA_MOVE_Z_MAX );
                    m_camera.transform.position = pos;
                    m_camera_btl.transform.position = pos;
                    GL.m_map.m_camera_z = pos.z;
                } else {
                    //------------------------------
                    // スクロール
                    //------------------------------
                    if ( !IsTutorialSubTopPos() ) {
                        Vector3 cam_pos = m_camera.transform.position;
                        // Scroll speed grows with distance: at z -4000 the factor is -4000 / -1600
                        // × 0.4 = 1.0, and at -8000 it is 2.0. The scroll is clamped to the
                        // revealed area.
                        float cam_add = m_camera.transform.position.z / CAMERA_MOVE_Z_MAX * TANK_CAMERA_MUL;
                        if ( InputManager.UpdateScroll( 0, null, ref cam_pos, true, m_range_now_min_p, m_range_now_max_p, 1.0f, 0.77f, cam_add ) ) {
                            m_camera.transform.position = cam_pos;
                            m_camera_btl.transform.position = cam_pos;
                        }
                    }
                    // Taps and the scripted tutorial steps below only run while the tank is not
                    // moving.
                    if ( !m_move ) {
                        if ( IsTutorialSubTopPos() ) {
                            switch ( GL.m_tutorial_proc ) {
                            // Tutorial two, after reaching piece 4: walks through the menu, item,
                            // tile-pack and tank buttons, each behind a grey overlay with the
                            // arrow, then waits for the menu step to finish.
                            case GL.TUTORIAL_PROC.BTL_END_2:
                                if ( GL.m_map.m_select == 4 ) {
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial04T038" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_MENU;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_1, -100.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_1, 452.0f, -220.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_ITEM;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -1000.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, 200.0f, 220.0f, -1100.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_TILEPACK;
                                    InputManager.FlickEnable( true );
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_3, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_3, 0.0f, -140.0f, 0.0f, 180.0f ) );
                                    FadeManager.EndGray();
                                    InputManager.FlickEnable( false );
                                    yield return new WaitForSeconds( 1.0f );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_TANK;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_4, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_4, 0.0f, 180.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    yield return new WaitForSeconds( 1.0f );
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial04T039" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_MENU2;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -1200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, 452.0f, -220.0f, -1300.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_MENU3;
                                    while ( Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE ) {
                                        m_ui_map.update();
                                        yield return 0;
                                    }
                                    GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_CMD_2a;
                                }
                                break;
                            // Tutorial three at piece 1: teaches opening the trump card panel and
                            // its buttons.
                            case GL.TUTORIAL_PROC.FIRST_3:
                                if ( GL.m_map.m_select == 1 ) {
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T054" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_KIRIFUDA;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_1, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_1, -446.0f, -200.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_KIRIFUDA2;
                                    while ( Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE ) {
                                        m_ui_map.update();
                                        yield return 0;
                                    }
                                    while ( !CUiManager.is_file_load_end() ) {
                                        yield return 0;
                                    }
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T055" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_KIRIFUDA_B;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, 200.0f, -155.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T056" ) );
                                    GL.m_tutorial_proc = GL.TUTORIAL_PROC.NEXT_3;
                                }
                                break;
                            // Tutorial three at piece 2: teaches card merging with touch blocked
                            // on the piece layer, then lets taps through again.
                            case GL.TUTORIAL_PROC.NEXT_3:
                                if ( GL.m_map.m_select == 2 ) {
                                    InputManager.SetTouchDisable( LAYER.USER_6, true );
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T057" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_KIRIFUDA;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_1, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_1, -446.0f, -200.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_KIRIFUDA2;
                                    while ( Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE ) {
                                        m_ui_map.update();
                                        yield return 0;
                                    }
                                    while ( !CUiManager.is_file_load_end() ) {
                                        yield return 0;
                                    }
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T058" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_GOUSEI_A;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, -197.0f, 200.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_GOUSEI_A2;
                                    while ( Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE ) {
                                        m_ui_map.update();
                                        yield return 0;
                                    }
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T059" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_GOUSEI_B;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, 197.0f, 200.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_GOUSEI_B2;
                                    while ( Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE ) {
                                        m_ui_map.update();
                                        yield return 0;
                                    }
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T060" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_GOUSEI_OK;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, 395.0f, -155.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    Menu.m_tutorial_break = false;
                                    while ( !Menu.m_tutorial_break ) {
                                        m_ui_map.update();
                                        yield return 0;
                                    }
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T061" ) );
                                    Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.MAP_KIRIFUDA_B;
                                    FadeManager.PlayGray( 3.0f, LAYER.USER_2, -200.0f );
                                    yield return StartCoroutine( MoveTutorialArrow( LAYER.USER_2, 200.0f, -155.0f, 0.0f, 0.0f ) );
                                    FadeManager.EndGray();
                                    yield return StartCoroutine( UpdateScpOff( "scptutorial06T062" ) );
                                    GL.m_tutorial_proc = GL.TUTORIAL_PROC.NEXT_3a;
                                    InputManager.SetTouchDisable( LAYER.USER_6, false );
                                }
                                break;
                            }
                        }
                        //------------------------------
                        // マスのタッチ
                        //------------------------------
                        GameObject tobj = InputManager.GetTouchObj();
                        if ( tobj != null ) {
                            for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
                                MapPieceData mpd = m_piece_list[i];
                                GameObject2 piece_obj = mpd.m_obj;
                                if ( piece_obj == null || piece_obj.m_obj != tobj || !piece_obj.GetVisible() ) {
                                    continue;
                                }
                                if ( GL.m_map.m_select != i ) {
                                    find = i;
                                }
                                break;
                            }
                            if ( find != -1 ) {
                                // On release, a move is committed only when a preview route was
                                // built while holding and the move search finds a non-empty path.
                                // The selection is updated before moving, and UpdateMove runs in
                                // parallel while m_move blocks new taps.
                                if ( InputManager.IsRelease( true ) ) {
                                    if ( m_linea_list.Count > 0 ) {
                                        m_root_list.Clear();
                                        if ( SearchRoot( ref m_root_list, GL.m_map.m_select, find, true ) && m_root_list.Count > 0 ) {
                                            GL.m_map.m_select_old = (short)GL.m_map.m_select;
                                            GL.m_map.m_select = find;
                                            m_move = true;
                                            m_ui_map.out_menu();
                                            if ( Menu.IsTutorial() ) {
                                                switch ( GL.m_tutorial_proc ) {
                                                case GL.TUTORIAL_PROC.FIRST_1:
                                                case GL.TUTORIAL_PROC.BTL_CMD_1:
                                                    InputManager.ResetTouchObjChk();
                                                    m_tutorial_obj.SetVisible( false, false );
                                                    EndTutorialFocus();
                                                    break;
                                                case GL.TUTORIAL_PROC.CLEAR_1:
                                                    InputManager.ResetTouchObjChk();
                                                    break;
                                                }
                                            }
                                            StartCoroutine( UpdateMove() );
                                        }
                                    }
                                } else {
                                    // While holding, a change of target piece resets every scale
                                    // and clears the old preview so a new one is built.
                                    if ( m_prev_touch != find ) {
                                        for ( int i = 0, max = m_piece_list.Count; i < max; ++i ) {
                                            m_piece_list[i].SetScl( 0.8f );
                                        }
                                        ClearLineA();
                                    }
                                    if ( m_linea_list.Count == 0 ) {
                                        List<int> root = new List<int>();
                                        // Line mode returns the indices of the lines on the
                                        // shortest route; each becomes a blinking red line.
                                        if ( SearchRoot( ref root, GL.m_map.m_select, find, false ) ) {
                                            m_linea_time = 1.0f;
                                            m_linea_cnt = 1;
                                            for ( int i = 0, max = root.Count; i < max; ++i ) {
                                                MapLineData mld = m_line_list[ root[i] ];
                                                MakeLineA( mld.m_idx, mld.m_idx2 );
                                            }
                                        }
                                    }
                                    m_prev_touch = find;
                                    root_on = true;
                                }
                            }
                        }
                    }
                }
            }
            // With nothing targeted, pieces go back to normal size and the next-piece icon is
            // hidden, unless a move is running.
            if ( find == -1 ) {
                for ( int i = 0, max = m_piece_list.Count; i < max; ++i ) {
                    m_piece_list[i].SetScl( 0.8f );
                }
                if ( !m_move ) {
                    SetMapPiece( PIECE_TYPE.DISABLE );
                }
            } else {
                // The target piece is shown smaller and its type goes to the next-piece icon.
                m_piece_list[ find ].SetScl( PIECE_SEL_SCALE );
                SetMapPiece( m_piece_list[ find ].m_type );
            }
            // Preview lines only blink while a piece is held; otherwise they are removed.
            if ( !root_on ) {
                ClearLineA();
            } else {
                UpdateLineA();
            }
            yield return 0;
        }
    }

    // つながっている次のマス
    void GetNextPiece( ref List<int> list, int idx, int before )
    {
        // Adds the far end of every revealed line that touches idx and has both ends revealed,
        // except the piece the search came from. Two lines to the same piece add it twice.
        for ( int max = m_line_list.Count, i = 0; i < max; i++ ) {
            MapLineData line = m_line_list[i];
            if ( !line.m_track ) {
                continue;
            }
            int idx1 = line.m_idx;
            int idx2 = line.m_idx2;
            if ( idx1 == idx || idx2 == idx ) {
                MapPieceData piece1 = m_piece_list[ idx1 ];
                MapPieceData piece2 = m_piece_list[ idx2 ];
                if ( piece1.m_track && piece2.m_track ) {
                    int next;
                    if ( idx1 == idx ) {
                        next = idx2;
                    } else {
                        next = idx1;
                    }
                    if ( next != before ) {
                        list.Add( next );
                    }
                }
            }
        }
    }

    // ルート上のライン
    void GetRootLine( ref List<int> list, int[] root )
    {
        int line_max = m_line_list.Count;
        int root_max = root.Length;
        for ( int i = 0; i < line_max; i++ ) {
            MapLineData line = m_line_list[i];
            if ( !line.m_track ) {
                continue;
            }
            int idx1 = line.m_idx;
            int idx2 = line.m_idx2;
            for ( int j = 0; j < root_max - 1; j++ ) {
                int r1 = root[j];
                int r2 = root[j + 1];
                if ( idx1 == r1 && idx2 == r2 || idx1 == r2 && idx2 == r1 ) {
                    MapPieceData piece1 = m_piece_list[ idx1 ];
                    MapPieceData piece2 = m_piece_list[ idx2 ];
                    if ( piece1.m_track && piece2.m_track ) {
                        list.Add( i );
                    }
                }
            }
        }
    }

    // ルート検索（move時はマスのリスト、それ以外はラインのリスト）
    bool SearchRoot( ref List<int> list, int start, int goal, bool move )
    {
        // Breadth-first search over revealed lines, so the first node to reach the goal has the
        // fewest steps. m_before only blocks direct back-steps, so the dequeue limit of 100000
        // bounds the search on looping maps. It returns false when the goal cannot be reached or
        // the limit runs out.
        Queue<Root> queue = new Queue<Root>();
        Root root = new Root( start, start );
        int limit = 100000;
        queue.Enqueue( root.Clone() );
        while ( queue.Count != 0 ) {
            if ( --limit <= 0 ) {
                break;
            }
            root = queue.Dequeue();
            // Route 0→1→3: the goal node has path [0,1], then [0,1,3]. Move mode drops the start
            // to give [1,3], the pieces to step onto; line mode turns the full path into line
            // indices. When start equals goal, move mode gives an empty list.
            if ( root.m_idx == goal ) {
                root.m_data.Add( goal );
                if ( move ) {
                    root.m_data.RemoveAt( 0 );
                    // Replaces the caller's list object with the path; the caller's variable then
                    // points to it.
                    list = root.m_data;
                } else {
                    GetRootLine( ref list, root.m_data.ToArray() );
                }
                return true;
            }
            List<int> next_list = new List<int>();
            GetNextPiece( ref next_list, root.m_idx, root.m_before );
            foreach ( int next in next_list ) {
                // Each next node gets its own copy of the path plus the current piece, because
                // Clone does not copy the path.
                Root next_root = root.Clone();
                next_root.m_idx = next;
                next_root.m_before = root.m_idx;
                foreach ( int data in root.m_data ) {
                    next_root.m_data.Add( data );
                }
                next_root.m_data.Add( root.m_idx );
                queue.Enqueue( next_root );
            }
        }
        return false;
    }

    // マス上のモンスター
    Enemy MakeEnemy( int party_id, Vector3 pos )
    {
        // Uses the first member of a party id in 1..table length-1. It returns null when the
        // party, monster or cached model is missing, which is why Start readies S_ENCOUNT monsters
        // first.
        int model = -1;
        if ( 1 <= party_id && party_id < DATA.MON_PARTY_DATA.Length ) {
            _MD_PARTY party = DATA.MON_PARTY_DATA[ party_id ];
            int mons_no = party.party[0].monNo;
            if ( mons_no > 0 ) {
                model = new GDCMonData( mons_no ).Pic1;
            }
        }
        if ( model == -1 ) {
            return null;
        }
        GameObject obj = GL.m_server.LoadCacheMemoryObj( Enemy.GetFileName( model ), null );
        if ( obj == null ) {
            return null;
        }
        Enemy enemy = new Enemy( model, obj );
        // Lifts the monster 20 units above the piece centre.
        pos.y += 20.0f;
        enemy.SetPos( pos );
        enemy.SetScl( 40.0f );
        float ry = 0.0f;
        // Same tilt as the tank (GetPlayerRot) with facing 0; SetEnemyRotate turns it towards the
        // tank each frame.
        Quaternion rot = Quaternion.Euler( -30.0f, 0.0f, 0.0f );
        rot *= Quaternion.Euler( 0.0f, 90.0f, 0.0f );
        rot *= Quaternion.Euler( 0.0f, -ry, 0.0f );
        enemy.SetRot( rot );
        Vector3 box_min = new Vector3();
        Vector3 box_size = new Vector3();
        enemy.GetMeshBox( "Hit1", ref box_min, ref box_size );
        // Sizes the model by its Hit1 box: scale = 5000 / L × L^(1/4), where L is the sum of the
        // box sides. With L = 100 this gives 50 × 3.16 ≈ 158. Bigger models get smaller scales,
        // though not in proportion.
        float len = box_size.z + box_size.y + box_size.x;
        float sq = (float)Math.Sqrt( len );
        box_size.x = 5000.0f / len * (float)Math.Sqrt( sq );
        box_size.y = box_size.x;
        box_size.z = box_size.x;
        enemy.SetScl( box_size );
        // Starts still and hidden; SetVisible on the piece shows it and starts its idle clip.
        enemy.StopAnim( false );
        enemy.SetVisible( false, false );
        enemy.SetLayer( LAYER.USER_7 );
        return enemy;
    }

    // マスのオブジェクト
    GameObject2 MakePieceObj( Vector3 pos, PIECE_TYPE type )
    {
        // Every piece uses the same model with a type texture "pieceNN", NN = type + 1 as two
        // digits: START gives piece01 and DUNGEON_CAVE2 gives piece33. It sits 100 units nearer
        // the camera than its data z.
        GameObject2 obj;
        string name = "piece01";
        obj = LoadMapPack( name );
        pos.z -= 100.0f;
        obj.SetPos( pos );
        obj.SetScl( 0.8f );
        obj.SetVisible( false, "piece_under" );
        obj.SetLayer( LAYER.USER_6 );
        string tex = "piece" + string.Format( "{0:D2}", (int)type + 1 );
        obj.SetTextureMatAB( tex, "piece01", ASSET_MAP );
        return obj;
    }

    /// <summary>
    /// Only S_ENCOUNT pieces show a monster.
    /// </summary>
    void MakePiece( int party_id, Vector3 pos, PIECE_TYPE type )
    {
        Enemy enemy = null;
        if ( type == PIECE_TYPE.S_ENCOUNT ) {
            enemy = MakeEnemy( party_id, pos );
        }
        m_piece_list.Add( new MapPieceData( MakePieceObj( pos, type ), type, enemy ) );
    }

    // マスの種類を変更
    void ChangePiece( string type_name, int idx )
    {
        // Looks up the new type by label and swaps in a new red-tinted object at the same place.
        // The old monster and texts are removed, and m_type_pro is left unchanged.
        MapPieceData piece = m_piece_list[ idx ];
        GameObject2 obj = piece.m_obj;
        if ( obj != null ) {
            for ( int i = 0, max = m_excel_piece.Length; i < max; i++ ) {
                if ( type_name == m_excel_piece[i] ) {
                    piece.m_type = (PIECE_TYPE)i;
                    Vector3 pos = obj.GetPos();
                    obj.Delete();
                    obj = MakePieceObj( pos, piece.m_type );
                    obj.SetColor( Color.red );
                    piece.m_obj = obj;
                    if ( piece.m_enemy != null ) {
                        piece.m_enemy.Delete();
                        piece.m_enemy = null;
                    }
                    if ( piece.m_text != null ) {
                        piece.m_text.Delete();
                        piece.m_text = null;
                    }
                    if ( piece.m_back_text != null ) {
                        piece.m_back_text.Delete();
                        piece.m_back_text = null;
                    }
                    m_piece_list[ idx ] = piece;
                    break;
                }
            }
        }
    }

    // マスの削除
    int DeletePiece( GameObject target )
    {
        // Removes the piece owning the given object and returns its old index, or -1. Later pieces
        // move down one index, and lines keep their stored indices.
        for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
            MapPieceData piece = m_piece_list[i];
            GameObject2 obj = piece.m_obj;
            if ( obj.m_obj == target ) {
                obj.Delete();
                if ( piece.m_enemy != null ) {
                    piece.m_enemy.Delete();
                }
                if ( piece.m_text != null ) {
                    piece.m_text.Delete();
                }
                if ( piece.m_back_text != null ) {
                    piece.m_back_text.Delete();
                }
                m_piece_list.RemoveAt( i );
                return i;
            }
        }
        return -1;
    }

    // ラインの作成
    void MakeLine( int idx, int idx2 )
    {
        // Places a stretched line sprite at the midpoint of two pieces, turned by Direction and
        // scaled in x by distance / 64. Pieces 320 units apart give a scale of 5.
        GameObject2 obj;
        MapPieceData piece = m_piece_list[ idx ];
        MapPieceData piece2 = m_piece_list[ idx2 ];
        bool trans = false;
        if ( piece.m_type == PIECE_TYPE.TRANS_DEVICE && piece2.m_type == PIECE_TYPE.TRANS_DEVICE ) {
            trans = true;
        }
        Vector3 pos = piece.m_obj.GetPos();
        Vector3 pos2 = piece2.m_obj.GetPos();
        pos.z += MAP_LINE_Z_POS;
        pos2.z += MAP_LINE_Z_POS;
        obj = LoadMapPack( "mapline03" );
        Vector3 center = pos + ( pos2 - pos ) * 0.5f;
        center.z = pos.z;
        obj.SetPos( center );
        obj.SetRotZ( Direction( pos, pos2 ) );
        obj.SetSclX( Vector3.Distance( pos, pos2 ) / 64.0f );
        // A line between two teleporters is made invisible and still. UpdateMapPass marks it
        // revealed without fading it in, so it counts for routes but is never drawn.
        if ( trans ) {
            obj.StopAnim( false );
            obj.SetAlpha( 0.0f );
        }
        obj.SetLayer( LAYER.USER_6 );
        m_line_list.Add( new MapLineData( obj, idx, idx2 ) );
    }

    // ラインの削除
    bool DeleteLine( int idx )
    {
        for ( int i = 0, max = m_line_list.Count; i < max; i++ ) {
            MapLineData line = m_line_list[i];
            if ( line.m_idx == idx || line.m_idx2 == idx ) {
                line.m_obj.Delete();
                m_line_list.RemoveAt( i );
                return true;
            }
        }
        return false;
    }

    void ClearLine()
    {
        for ( int i = 0, max = m_line_list.Count; i < max; i++ ) {
            MapLineData line = m_line_list[i];
            line.m_obj.Delete();
        }
        m_line_list.Clear();
    }

    // ルート表示用のライン
    void MakeLineA( int idx, int idx2 )
    {
        // Builds a two-point LineRenderer in half-transparent red between the pieces. At z+45 it
        // sits slightly nearer the camera than the map lines at z+50.
        GameObject2 obj = new GameObject2();
        LineRenderer line = obj.AddComponent<LineRenderer>();
        line.material = new Material( m_srd_line );
        line.material.color = new Color( 1.0f, 0.0f, 0.0f, 0.5f );
        line.SetWidth( MAP_LINE_Z_POS, MAP_LINE_Z_POS );
        line.SetVertexCount( 2 );
        Vector3 pos = m_piece_list[ idx ].m_obj.GetPos();
        Vector3 pos2 = m_piece_list[ idx2 ].m_obj.GetPos();
        pos.z += 45.0f;
        pos2.z += 45.0f;
        line.SetPosition( 0, pos );
        line.SetPosition( 1, pos2 );
        obj.SetAlpha( 0.0f );
        obj.SetLayer( LAYER.USER_6 );
        m_linea_list.Add( new MapLineData( obj, idx, idx2 ) );
    }

    // ルート表示用のラインの点滅
    void UpdateLineA()
    {
        // Alpha follows |sin(t × 0.02π)|, with t growing 1.8 per frame. The pulse repeats every 50
        // units of t, about 28 frames. At the first frame (t = 1) the sine is about 0.063 before
        // the clamp.
        float alpha = m_linea_time;
        alpha = Mathf.Abs( Mathf.Sin( alpha * Mathf.PI * 0.02f ) );
        alpha = UT.Clamp( alpha, 0.5f );
        for ( int i = 0, max = m_linea_list.Count; i < max; i++ ) {
            MapLineData line = m_linea_list[i];
            Color color = line.m_line.material.color;
            color.a = alpha;
            line.m_line.material.color = color;
        }
        m_linea_time += 1.8f;
    }

    /// <summary>
    /// Deletes the preview lines; the list is only touched when it has entries.
    /// </summary>
    void ClearLineA()
    {
        int max = m_linea_list.Count;
        if ( max > 0 ) {
            for ( int i = 0; i < max; i++ ) {
                MapLineData line = m_linea_list[i];
                line.m_obj.Delete();
            }
            m_linea_list.Clear();
        }
    }

    /// <summary>
    /// Deletes every piece object with its monster and texts, then every line, leaving both lists
    /// empty for a rebuild.
    /// </summary>
    void ClearPiece()
    {
        for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
            MapPieceData piece = m_piece_list[i];
            piece.m_obj.Delete();
            if ( piece.m_enemy != null ) {
                piece.m_enemy.Delete();
            }
            if ( piece.m_text != null ) {
                piece.m_text.Delete();
            }
            if ( piece.m_back_text != null ) {
                piece.m_back_text.Delete();
            }
        }
        m_piece_list.Clear();
        for ( int i = 0, max = m_line_list.Count; i < max; i++ ) {
            m_line_list[i].m_obj.Delete();
        }
        m_line_list.Clear();
    }

    // プレイヤーをマスに配置
    void SetPlayerPos( int idx )
    {
        // Puts the tank 15 units above the piece with the saved rotation, then moves both cameras
        // over it, each keeping its own zoom.
        MapPieceData piece = m_piece_list[ idx ];
        Vector3 pos = piece.m_obj.GetPos();
        Vector3 tank_pos = pos;
        tank_pos.y += 15.0f;
        float[] rot = GL.m_map.m_player_rot;
        m_tank_obj.SetRot( rot[0], rot[1], rot[2] );
        m_tank_obj.SetPos( tank_pos );
        SetMapRotate();
        pos.z = m_camera.transform.position.z;
        m_camera.transform.position = pos;
        pos.z = m_camera_btl.transform.position.z;
        m_camera_btl.transform.position = pos;
    }

    // カメラをプレイヤーに合わせる
    void ResetCameraPos()
    {
        // Centres both cameras on the tank inside the scroll area, keeping their zoom.
        Vector3 pos = m_tank_obj.GetPos();
        pos.x = Mathf.Clamp( pos.x, m_range_now_min_p.x, m_range_now_max_p.x );
        pos.y = Mathf.Clamp( pos.y, m_range_now_min_p.y, m_range_now_max_p.y );
        Transform tr = m_camera.transform;
        pos.z = tr.position.z;
        tr.position = pos;
        tr = m_camera_btl.transform;
        pos.z = tr.position.z;
        tr.position = pos;
    }

    /// <summary>
    /// Packs the run's inventory and every action log from GL.m_map into a map result, then sends
    /// it through the tutorial API in tutorial mode or the normal API otherwise. On failure it
    /// loads Title and waits forever.
    /// </summary>
    public static IEnumerator MapResult(bool success)
    {
        AGMapHistory p = new AGMapHistory();
        p.quest_id      = GL.m_map.m_quest_id;
        p.parts_list    = UserWork.RawPartsList.ToArray();
        p.item_list     = UserWork.RawItemList.ToArray();
        p.user_card     = UserWork.Cards;
        p.exit_type     = success ? 1 : 0;

        AGQuestLog q = new AGQuestLog();
        q.passing_mass      = GL.m_map.m_pass_mass.ToArray();
        q.battle_result     = GL.m_map.m_btl_result.ToArray();
        q.enemy_destroy     = GL.m_map.m_enemy_destroy.ToArray();
        q.enemy_drop        = GL.m_map.m_enemy_drop_result.ToArray();
        q.trump_card_get    = GL.m_map.m_card_get.ToArray();
        q.trump_card_mix    = GL.m_map.m_card_mix.ToArray();
        q.trump_card_use    = GL.m_map.m_card_use.ToArray();
        q.item_use          = GL.m_map.m_item_use.ToArray();
        q.sp_max            = GL.m_map.m_sp_max.ToArray();
        q.continue_log      = GL.m_map.m_continue.ToArray();
        q.story_drop        = GL.m_map.m_story_drop.ToArray();
        q.skill_count       = GL.m_map.m_skill_cnt;
        q.enemy_drop_roll   = GL.m_map.m_enemy_drop_roll.ToArray();
        p.quest_log         = q;

        AGAPI.Context<AGMapResult> ctx;
        if( Menu.IsTutorial() == false ) {
            ctx = AGAPI.Map.Result( p );
        } else {
            // チュートリアルでのAPI発行
            ctx = AGAPI.Tutorial.MapResult( p );
        }
        yield return GL.StartCoroutine( ctx.WaitForAPI() );
        if( ctx.result != AGAPI.APIResult.Success ) {
            UT.ChangeScene( "Title" );
            while ( true ) {
                yield return 0;
            }
        }
    }

    // クリア時のBGM
    IEnumerator UpdateLevelUpSE()
    {
        // Polls m_x every frame for the rest of the object's life. 1 or 2 retries its jingle until
        // PlayBGM reports success, then stays at 10. It starts at 0, so nothing plays until
        // UpdateMapClear sets a state.
        m_x = 0;
        for (;;) {
            switch (m_x) {
            case 1 :
                if ( SoundManager.PlayBGM( SoundManager.BGM_LABEL.QUEST_CLEAR, false, 0.0f ) ) {
                    m_x = 10;
                }
                break;
            case 2 :
                if ( SoundManager.PlayBGM( SoundManager.BGM_LABEL.LEVEL_UP, false, 0.0f ) ) {
                    m_x = 10;
                }
                break;
            }
            yield return 0;
        }
    }

    // マップクリア
    IEnumerator UpdateMapClear()
    {
        // The jingle poller starts first, so a skipped clear still leaves it waiting at state 0.
        StartCoroutine(UpdateLevelUpSE());
        if (m_clear_off == true)
        {
            m_clear_off = false;
            yield break;
        }
        // Locks input and adds UI cameras for the banner and its tank background.
        MapScreenFade( false );
        LAYER clear_layer = LAYER.USER_2;
        LAYER tank_layer = LAYER.USER_3;
        Camera cam = GL.AddCameraUiEx( string.Empty, clear_layer );
        Camera cam2 = GL.AddCameraUiEx( string.Empty, tank_layer );
        cam.farClipPlane = 12000.0f;
        cam2.farClipPlane = 12000.0f;
        m_ui_map_clear = new CUiMapClear();
        m_ui_map_clear.initialize();
        m_ui_map_clear_back = new CUiMapClearBack();
        m_ui_map_clear_back.initialize();
        while ( !m_ui_map_clear.start_in_end() ) {
            yield return 0;
        }
        m_ui_map_clear.set_layer( clear_layer );
        m_ui_map_clear.set_tank_layer( tank_layer );
        m_ui_map_clear.map_clear();
        m_ui_map_clear_back.set_layer( tank_layer );
        m_ui_map_clear_back.set_pos_z( -100.0f );
        m_ui_map_clear_back.map_clear();
        // Plays the clear jingle once the banner is up. A touch skips the banner.
        m_x = 1;
        while ( true ) {
            if ( m_ui_map_clear.is_end_map_clear() ) {
                break;
            }
            if ( InputManager.IsTouch() ) {
                m_ui_map_clear.skip_map_clear();
                break;
            }
            yield return 0;
        }
        m_ui_map_clear_back.release();
        m_ui_map_clear_back = null;
        GL.DeleteCameraEx( cam2 );
        //------------------------------
        // マップの破棄
        //------------------------------
        if ( m_tank_obj != null ) {
            m_tank_obj.Delete();
            m_tank_obj = null;
        }
        if ( m_metal_obj != null ) {
            m_metal_obj.Delete();
            m_metal_obj = null;
        }
        if ( m_bg != null ) {
            m_bg.Delete();
            m_bg = null;
        }
        for ( int i = 0, max = m_piece_list.Count; i < max; ++i ) {
            if ( m_piece_list[i].m_obj != null ) {
                m_piece_list[i].m_obj.Delete();
                m_piece_list[i].m_obj = null;
            }
        }
        for ( int i = 0, max = m_line_list.Count; i < max; ++i ) {
            if ( m_line_list[i].m_obj != null ) {
                m_line_list[i].m_obj.Delete();
                m_line_list[i].m_obj = null;
            }
        }
        GL.m_server.UnloadCacheMemory( ASSET_MAP, false );
        GL.m_server.UnloadCacheMemory( ASSET_MAP_EFF, false );
        GL.m_server.UnloadCacheMemory( m_strTank, false );

        CUiMapResult ui_map_result = null;
        CUiMapResultMapExtend map_ex = null;
        CUiMapResultClearReward clear_reward = null;
        CUiMapResultWantedClear wanted_clear = null;
        CUiMapResultLevelup levelup = null;

        // Special rewards; an item id of 0 means that slot has no reward.
        int sp_reward1 = m_quest_data.special_reward_1_item_id;
        int sp_count1 = m_quest_data.special_reward_1_count;
        int sp_reward2 = m_quest_data.special_reward_2_item_id;
        int sp_count2 = m_quest_data.special_reward_2_count;

        // The state machine below runs in steps: 0–1 WANTED banner, 2–3 result screen, 5 level up,
        // 6 extra picker, 7 map extension, 8–9 rewards, 10 done. mode_sub picks the extra: 1 = a
        // skill threshold was crossed, 2 = special rewards.
        int mode = 0;
        int mode_sub = 0;
        switch ( GL.m_map.m_category ) {
        case QUEST_CATEGO.SEARCH:
        case QUEST_CATEGO.WEEKLY:
        case QUEST_CATEGO.MONTHLY:
        case QUEST_CATEGO.DANGEROUS:
            int skill_point = UserWork.GetMapSkillPoint( GL.m_map.m_quest_id );
            // Gain from this run; a threshold is crossed when it lies above the old total and at
            // or below the new one. With skill 8, gain 3 and threshold 10, mode_sub becomes 1.
            int next_point = skill_point + GL.m_map.GetJukuren( 1 );
            // 特技熟練表示
            for ( int i = 0, max = DATA.QUEST_SKILL_LEVEL.Length; i < max; ++i ) {
                QUEST_SKILL_LEVEL qsl = DATA.QUEST_SKILL_LEVEL[i];
                if ( GL.m_map.m_quest_id == qsl.quest_id ) {
                    for ( int j = 0, max2 = qsl.point.Length; j < max2; ++j ) {
                        int point = qsl.point[j];
                        if ( point > skill_point && next_point >= point ) {
                            mode_sub = 1;
                            break;
                        }
                    }
                    break;
                }
            }
            mode = 2;
            break;
        // These categories show the WANTED banner first and may show special rewards.
        case QUEST_CATEGO.DAILY:
        case QUEST_CATEGO.LEGEND:
            // 特別報酬 
            if( sp_reward1 != 0 || sp_reward2 != 0 ) {
                mode_sub = 2;
            }
            mode = 0;
            break;
        default:
            // 特別報酬 
            if ( sp_reward1 != 0 || sp_reward2 != 0 ) {
                mode_sub = 2;
            }
            mode = 2;
            break;
        }

        while( true ) {
            switch (mode) {
            //------------------------------------------------
            // WANTED撃破演出
            //------------------------------------------------
            case 0 : 
                wanted_clear = new CUiMapResultWantedClear();
                wanted_clear.initialize( LAYER.USER_3 );
                mode = 1;
                break;
            case 1 :
                wanted_clear.update();
                if ( wanted_clear.is_end() ) {
                    wanted_clear.release();
                    wanted_clear = null;
                    mode = 2;
                }
                break;
            //------------------------------------------------
            // マップ成功演出
            //------------------------------------------------
            case 2 : 
                ui_map_result = new CUiMapResult();
                ui_map_result.initialize( LAYER.USER_3, 1 );

                // In tutorial, waits for UI files, shows the guided steps of tutorial one, and
                // then turns the touch layers and flick back on.
                if ( IsTutorialSubTopPos() == true ) {
                    while ( CUiManager.is_file_load_end() == false ) {
                        yield return 0;
                    }
                    switch ( GL.m_tutorial_proc ) {
                    case GL.TUTORIAL_PROC.CLEAR_1 :
                        yield return StartCoroutine( UpdateScpOff( "scptutorial02T021" ) );
                        m_tutorial_obj.SetLayer(LAYER.USER_3);
                        yield return StartCoroutine(UpdateTutorial(Menu.TUTORIAL_BTN.MAP_CLEAR_LEFT));
                        yield return StartCoroutine(UpdateScpOff("scptutorial02T022"));
                        break;
                    }
                    InputManager.SetTouchDisableEx( new LAYER[]{ LAYER.USER_9, LAYER.USER_10 }, false );
                    InputManager.FlickEnable( true );
                }
                mode = 3;
                break;
            case 3 : 
                ui_map_result.update();
                if ( ui_map_result.is_end() ) {
                    ui_map_result.release();
                    ui_map_result = null;
                    // Finds the highest level from current+1 whose needed exp is at or below the
                    // current exp plus the quest's exp; the last table entry is never checked.
                    // Current exp 900 + 200 against a threshold of 1000 gives one level up.
                    int next_lv = UserWork.Lv;
                    uint next_exp_pre = UserWork.Exp + (uint)m_quest_data.get_exp;
                    for (int lv = UserWork.Lv + 1, max = DATA.USER_LEVEL.Length - 1; lv < max; ++lv) {
                        if (next_exp_pre >= DATA.USER_LEVEL[lv].exp) {
                            next_lv = lv;
                        }
                    }
                    if (next_lv > UserWork.Lv ) {
                        int lv_type = 0;
                        // The level-up screen gets type 1 when a class-name level is crossed in
                        // this jump.
                        for (int i = 0, max = DATA.CLASS_NAME.Length; i < max; i++) {
                            int lv = DATA.CLASS_NAME[i].lv;
                            if (lv > UserWork.Lv && next_lv >= lv) {
                                lv_type = 1;
                                break;
                            }
                        }
                        levelup = new CUiMapResultLevelup();
                        levelup.initialize( LAYER.USER_3, lv_type, 1, next_lv );
                        // Switches the poller to the level-up jingle.
                        m_x = 2;
                        mode = 5;
                    }
                    else {
                        mode = 6;
                    }
                }
                break;
            //------------------------------------------------
            // レベルアップ演出
            //------------------------------------------------
            case 5:
                levelup.update();
                if (levelup.is_end()) {
                    levelup.release();
                    levelup = null;
                    mode = 6;
                }
                break;
            //------------------------------------------------
            // MAP拡張演出・特別報酬
            //------------------------------------------------
            case 6 : 
                switch ( mode_sub ) {
                case 1 :
                    map_ex = new CUiMapResultMapExtend();
                    map_ex.initialize( LAYER.USER_3, 1 );
                    mode = 7;
                    break;
                case 2:
                    clear_reward = new CUiMapResultClearReward();
                    string reward_name1 = DATA.GetItemText( (ushort)sp_reward1, (uint)sp_count1 );
                    clear_reward.initialize( LAYER.USER_3, 1, reward_name1 );
                    mode = 8;
                    break;
                default:
                    mode = 10;
                    break;
                }
                break;
            case 7 : 
                if ( map_ex != null ) {
                    map_ex.update();
                    if ( map_ex.is_end() ) {
                        map_ex.release();
                        map_ex = null;
                        mode = 10;
                    }
                }
                break;
            case 8:
                if ( clear_reward != null ) {
                    clear_reward.update();
                    if ( clear_reward.is_end() ) {
                        clear_reward.release();
                        clear_reward = null;
                        // A second reward screen follows only when the second slot has an item.
                        if ( sp_reward2 != 0 ) {
                            clear_reward = new CUiMapResultClearReward();
                            string reward_name2 = DATA.GetItemText( (ushort)sp_reward2, (uint)sp_count2 );
                            clear_reward.initialize( LAYER.USER_3, 1, reward_name2 );
                            mode = 9;
                        }
                        else {
                            mode = 10;
                        }
                    }
                }
                break;
            case 9 :
                if ( clear_reward != null ) {
                    clear_reward.update();
                    if ( clear_reward.is_end() ) {
                        clear_reward.release();
                        clear_reward = null;
                        mode = 10;
                    }
                }
                break;
            }
            if ( mode == 10 ) {
                break;
            }
            yield return 0;
        }

        // The drop summary gets its own UI camera on USER_3 for as long as it is shown.
        LAYER layer = LAYER.USER_3;
        {
            Camera ui_cam = GL.AddCameraUiEx( string.Empty, layer );
            ui_cam.farClipPlane = 12000;
            //------------------------------------------------
            // ドロップアイテム演出
            //------------------------------------------------
            CUiMapResultDropItem ui_drop = new CUiMapResultDropItem();
            if ( ui_drop != null ) {
                ui_drop.initialize();
                for ( ;; ) {
                    ui_drop.update();
                    if ( ui_drop.is_end() ) {
                        break;
                    }
                    yield return 0;
                }
                ui_drop.release();
            }
            GL.DeleteCameraEx( ui_cam );
        }

        // Sends the successful result before any story or rental step.
        yield return GL.StartCoroutine( MapResult( true ) );

        //======================================================================
        // ストーリークリアによる抽選
        //======================================================================
        if( Menu.IsTutorial() == false && GL.m_map.m_category == QUEST_CATEGO.QUEST ) {
            yield return StartCoroutine( AGAPI.Map.GetList().WaitForAPI());
            if( Menu.IsNextStory( GL.m_map.m_quest_id ) == false ) {
                yield return StartCoroutine( Menu.NotStory( true ) );
            }
        }
        //======================================================================
        // レンタル操作の終了
        //======================================================================
        if( UserWork.RentalInfo != null && UserWork.RentalInfo.friend.status != 1 && UserWork.rental_map_clear_request == false ) {
            UserWork.rental_map_clear_request = true;
            //------------------------------
            // 事前読込
            //------------------------------
            String user_face = UT.GetCharaBigPath2(new GDCItemData(UserWork.RentalInfo.friend.glory_history.user_icon).GetCHARACTER().pic);
            String chara_face = UT.GetCharaBigPath( UserWork.RentalCharaSerial );
            CUiManager.load_file_tex( user_face );
            CUiManager.load_file_tex( chara_face );
            CUiManager.load_file_tank( 100 );
            for (;;) {
                if ( CUiManager.is_file_load_end() == true ) {
                    break;
                }
                yield return 0;
            }
            CUiGarageRentalFriend ui = new CUiGarageRentalFriend();
            if ( ui != null ) {
                ui.initialize( UserWork.RentalInfo.friend );
                for (;;) {
                    ui.update();
                    if ( ui.is_end() ) {
                        break;
                    }
                    yield return 0;
                }
                ui.release();
            }
            CUiManager.release_file_tex( user_face );
            CUiManager.release_file_tex( chara_face );
            CUiManager.release_file_tank( 100 );
        }

        FadeManager.FadeOut( 7.5f ); 
        while ( FadeManager.IsPlay() ) {
            yield return 0;
        }

        // Clears the saved selection and every piece flag so the next map starts fresh.
        GL.m_map.m_select = 0;
        GL.m_map.m_select_old = 0;
        for (int i = 0, max = GL.m_map.m_track.Length; i < max; ++i) {
            GL.m_map.m_track[i] = false;
        }
        for (int i = 0, max = GL.m_map.m_gray.Length; i < max; ++i) {
            GL.m_map.m_gray[i] = false;
        }
        for (int i = 0, max = GL.m_map.m_metal_use.Length; i < max; ++i) {
            GL.m_map.m_metal_use[i] = false;
        }

        //------------------------------
        // チュートリアルの処理
        //------------------------------
        if (IsTutorialSubTopPos()) {
            // Repeats the tutorial progress request until it succeeds, with no limit on tries.
            for (;;) {
                // チュートリアルの進行を設定
                AGAPI.Context<AGDummyAPI> ctx = AGAPI.Tutorial.SetProgress(UserWork.TutorialPoint + 1);	// Apiを発行し終わるのを待つ
                yield return StartCoroutine(ctx.WaitForAPI());
                if (ctx.result == AGAPI.APIResult.Success) {	// エラーが無くなるまで繰り返す
                    break;
                }
            }
        }

        //------------------------------
        // アンロックチュートリアル
        //------------------------------
        GL.m_unlock_tutorial.Check( UnlockTutorial.SCENE.MAP_CLEAR );

        //------------------------------
        // 最初のエリアのクリア記録
        //------------------------------
        QUEST_DATA qd = DATA.QUEST_DATA[GL.m_map.m_quest_id];
        if (qd.category == 1 && qd.area_id == 1) {
            switch (qd.sub_id) { 
            case 1: GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_1_CLEAR); break;
            case 2: GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_2_CLEAR); break;
            case 3: GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_3_CLEAR); break;
            case 4: GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_4_CLEAR); break;
            case 5: 
                GL.SendPartyTrack(GL.PARTYTRACK_TYPE.MAP1_5_CLEAR);
                GL.SendGoogleAnalytics("Map1-5CLR");
                break;
            }
        }

        //------------------------------
        // 戻る
        //------------------------------
        GL.SaveMap( false );
        UT.ChangeScene( "Menu" );

        while (true) {
            yield return 0;
        }
    }

    /// <summary>
    /// Fades out and, when a map run is active (both drop lists exist), empties the enemy drop logs
    /// before sending a failed result. It then loads Menu and waits forever.
    /// </summary>
    public static IEnumerator MapGiveUp()
    {
        FadeManager.FadeOut( 7.5f ); 
        while ( FadeManager.IsPlay() ) {
            yield return 0;
        }

        if ( GL.m_map.m_enemy_drop_result != null && GL.m_map.m_enemy_drop_roll != null ) {
            GL.m_map.m_enemy_drop_result.Clear();  
            GL.m_map.m_enemy_drop_roll.Clear();    
            yield return GL.StartCoroutine( MapResult( false ) );
            GL.SaveMap( false );
        }

        UT.ChangeScene( "Menu" );

        while (true) {
            yield return 0;
        }
    }

    // マスを通過した後の処理
    IEnumerator UpdateMapPass()
    {
        // Reveals every line around the current piece whose two ends pass the skill check. New
        // pieces start at alpha 0 with their monster at scale 0 and are faded in below. It then
        // marks the current piece visited and saves.
        var map_data = m_piece_list[ GL.m_map.m_select ];
        var piece_list = new List<MapPieceData>();
        var line_list  = new List<GameObject2>();
        int skill_point = UserWork.GetMapSkillPoint( GL.m_map.m_quest_id );
        var scl_list = new List<Vector3>();
        for (int i = 0, max = m_line_list.Count; i < max; ++i ) {
            MapLineData line_data = m_line_list[i];
            if (line_data.m_idx == GL.m_map.m_select || line_data.m_idx2 == GL.m_map.m_select) {
                MapPieceData start_data = m_piece_list[line_data.m_idx];
                MapPieceData end_data = m_piece_list[line_data.m_idx2];
                if (skill_point >= GetSpSkillPoint(start_data.m_skill_point) && skill_point >= GetSpSkillPoint(end_data.m_skill_point)) {
                    // Teleporter pairs only become usable for routes; their lines stay invisible.
                    if( start_data.m_type == PIECE_TYPE.TRANS_DEVICE && 
                        end_data.m_type == PIECE_TYPE.TRANS_DEVICE ) {
                        line_data.m_track = true;
                    } else if ( line_data.GetVisible() == false ) {
                        // プラスマイナスでの透明度なので0からの状態に設定
                        line_data.SetAlpha( 0.0f );
                        line_data.m_track = true;
                        line_data.SetVisible( true );
                        line_list.Add( line_data.m_obj );
                    }

                    // Vector3.one stands in for pieces without a monster; scl_list stays aligned
                    // with piece_list either way.
                    Vector3 scl = Vector3.one;
                    if ( start_data.GetVisible() == false ) {
                        start_data.SetAlpha( 0 );
                        start_data.SetVisible( true );
                        if ( start_data.m_enemy != null ) {
                            scl = start_data.m_enemy.GetScl();
                            start_data.m_enemy.SetScl( 0 );
                        }
                        start_data.m_track = true; 
                        piece_list.Add( start_data );
                        scl_list.Add( scl );
                    }
                    if ( end_data.GetVisible() == false ) {
                        end_data.SetAlpha( 0 );
                        end_data.SetVisible( true );
                        if ( end_data.m_enemy != null ) {
                            scl = end_data.m_enemy.GetScl();
                            end_data.m_enemy.SetScl( 0 );
                        }
                        end_data.m_track = true;
                        piece_list.Add( end_data );
                        scl_list.Add( scl );
                    }
                }
            }
        }
        // Scroll bounds must grow to the new pieces before the player can scroll there.
        CheckMapRange();
        GL.m_map.m_pass_off = false;
        // A one-time pass_off (from a script or a declined dungeon) leaves the piece unvisited;
        // GL.m_map.m_pass_off keeps that across a save.
        if ( map_data.m_gray == false ) {
            if ( m_pass_off_one == true ) {
                m_pass_off_one = false;
                GL.m_map.m_pass_off = true;
            } else {
                bool gray_skip = false;

                // GOAL pieces are never marked visited.
                switch (map_data.m_type)
                {
                case PIECE_TYPE.GOAL:
                    gray_skip = true;
                    break;
                }

                if (gray_skip == false)
                {
                    map_data.m_gray = true;
                    Color color = map_data.GetColor();
                    // Only a piece at full brightness fades: five steps of -0.1 take red from 1 to
                    // 0.5, the same value a rebuild uses. Its monster is hidden and the pass is
                    // recorded.
                    if (color.r >= 1) {
                        int frame = 5;
                        const float col = -0.5f;
                        float col_scl = col / frame;
                        // 初期値の色が１である必要性がある
                        while (true) {
                            map_data.AddColor(col_scl);
                            if (--frame <= 0) {
                                break;
                            }
                            yield return 0;
                        }
                        if (map_data.m_enemy != null) {
                            map_data.m_enemy.StopAnim(false);
                            map_data.m_enemy.SetVisible(false, false);
                        }
                        SetMapPieceSave();
                    }
                }
            }
        }
        SetMapPiece( PIECE_TYPE.DISABLE );
        SetMapPath();

        // New lines and pieces fade in over 5 frames at +0.2 alpha each. Monsters grow by a fifth
        // of their size per frame, capped per axis, and are set to their exact size at the end.
        if( line_list.Count > 0 || piece_list.Count > 0 ) {
            int frame = 5;
            const float col = 1.0f;
            float col_scl = col / frame;
            //------------------------------
            // 新しく出現したマスの演出
            //------------------------------
            for ( int i = 0, max = piece_list.Count; i < max; ++i ) {
                piece_list[i].m_obj.SetAnimClip( "Take 001", false );
                SoundManager.RawPlaySE( (SPKG_L)224 );
            }
            while ( true ) {
                for ( int i = 0, max = line_list.Count; i < max; ++i ) {
                    line_list[i].AddAlpha( col_scl );
                }
                for ( int i = 0, max = piece_list.Count; i < max; ++i ) {
                    piece_list[i].m_obj.AddAlpha( col_scl );
                    GameObject2 enemy = piece_list[i].m_enemy;
                    if ( enemy != null ) {
                        enemy.AddScl( scl_list[i] / frame );
                        Vector3 scl = enemy.GetScl();
                        if ( scl.x > scl_list[i].x ) {
                            scl.x = scl_list[i].x;
                        }
                        if ( scl.y > scl_list[i].y ) {
                            scl.y = scl_list[i].y;
                        }
                        if ( scl.z > scl_list[i].z ) {
                            scl.z = scl_list[i].z;
                        }
                        enemy.SetScl( scl );
                    }
                }
                if ( --frame <= 0 ) {
                    for ( int i = 0, max = piece_list.Count; i < max; ++i ) {
                        GameObject2 enemy = piece_list[i].m_enemy;
                        if ( enemy != null ) {
                            enemy.SetScl( scl_list[i] );
                        }
                    }
                    break;
                }
                yield return 0;
            }
        }
        // Saves the revealed and visited state; the pass_off marker only needs to be in that save.
        MapEndProc();

        GL.m_map.m_pass_off = false;
    }

    #endregion

    #region Map Screen
    // フェード
    void MapScreenFade( bool in_ )
    {
        //------------------------------
        // 演出中は入力を止める為
        //------------------------------
        if ( in_ == false ) {
            // Blocking also turns off the map UI's touch and the map camera's touch; unblocking
            // turns both back on.
            m_efft = true;
            if ( m_ui_map != null ) {
                m_ui_map.set_touch_enabled( false );
            }
            InputManager.SetTouchDisable( m_cam_map, true );
        } else {
            m_efft = false;
            if ( m_ui_map != null ) {
                m_ui_map.set_touch_enabled( true );
            }
            InputManager.SetTouchDisable( m_cam_map, false );
        }
    }
    #endregion

    #region Map AC2D
    // 戦闘へ
    IEnumerator UpdateBonus()
    {
        //------------------------------
        // 演出
        //------------------------------
        SoundManager.RawPlaySE( (SPKG_L)49 );

        // Plays the intro effect that fits the piece. A boss dungeon uses the boss effect only on
        // the floor with a fixed party. WANTED first runs the poster slide.
        switch (m_piece_list[GL.m_map.m_select].m_type)
        {
        case PIECE_TYPE.BOSS:
        case PIECE_TYPE.BOSS2:
        case PIECE_TYPE.BOSS3:
            CScreenEffect.start( CScreenEffect.TYPE.BOSS, false );
            break;
        case PIECE_TYPE.BOSS_DUNGEON_CAVE:
        case PIECE_TYPE.BOSS_DUNGEON_BUIL:
            if( GL.m_map.m_sp_party_id == 0 ) {
                CScreenEffect.start( CScreenEffect.TYPE.FIRST, false );
            } else {
                CScreenEffect.start( CScreenEffect.TYPE.BOSS, false );
            }
            break;
        case PIECE_TYPE.WANTED:
            yield return GL.StartCoroutine( UpdateBonusWanted() );
            break;
        case PIECE_TYPE.S_ENCOUNT:
            CScreenEffect.start( CScreenEffect.TYPE.F_ENEMY, false );
            break;
        default:
            CScreenEffect.start( CScreenEffect.TYPE.FIRST, false );
            break;
        }
        while ( CScreenEffect.is_play() ) {
            yield return 0;
        }

        //------------------------------
        // 乱数値を設定
        //------------------------------
        AdminToMap();
        // Battle seeds come from the server entry for this piece. The Unity seed adds the dungeon
        // floor count, so seed 500 on floor 2 gives 502 and each floor rolls differently.
        if (m_m_decode.mass_info != null) {
            for (int i = 0, max = m_m_decode.mass_info.Length; i < max; i++) {
                AGMassInfo ami = m_m_decode.mass_info[i];
                if (GL.m_map.m_select == ami.quest_map_mass_id) {
                    GL.m_mt_rand.SetSeed(ami.se);
                    UnityEngine.Random.seed = ami.se + GL.m_map.m_btl_cnt;
                    break;
                }
            }
        }

        //------------------------------
        BattleMMS.m_wanted_lv = 0;
        BattleMMS.m_wanted_id = null;
        GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.NORMAL;
        // BGM type for the battle scene. A boss dungeon uses boss music on its party floor and
        // dungeon music otherwise.
        switch ( m_piece_list[GL.m_map.m_select].m_type ) {
        case PIECE_TYPE.BOSS:
        case PIECE_TYPE.BOSS2:
        case PIECE_TYPE.BOSS3:
            GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.BOSS;
            break;
        case PIECE_TYPE.BOSS_DUNGEON_CAVE:
        case PIECE_TYPE.BOSS_DUNGEON_BUIL:
            if( GL.m_map.m_sp_party_id != 0 ) {
                GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.BOSS;
            } else {
                GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.BOSS_DUNGEON;
            }
            break;
        case PIECE_TYPE.DUNGEON_CAVE2:
            GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.EX_DUNGEON;
            break;
        case PIECE_TYPE.WANTED:
            GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.WANTED;
            // The WANTED level is the quest's boss level plus the server's extra level; the ids
            // are the nonzero members of the boss party.
            AGMapQuest m_q = GL.m_map.m_quest;
            if (m_q != null) {
                QUEST_DATA qd = DATA.QUEST_DATA[m_q.id];
                BattleMMS.m_wanted_lv = qd.boss_lv + m_q.wanted_lv;
                Debug.Log(BattleMMS.m_wanted_lv);
                _MD_PARTY md_party = DATA.MON_PARTY_DATA[qd.boss_id];
                List<int> mons_no = new List<int>();
                foreach (_MD_PARTY.Elem elem in md_party.party) {
                    if (elem.monNo != 0) {
                        mons_no.Add( elem.monNo );
                        Debug.Log(elem.monNo);
                    }
                }
                BattleMMS.m_wanted_id = mons_no.ToArray();
            }
            GL.m_partytrack_wanted = 1;
            break;
        case PIECE_TYPE.S_ENCOUNT:
            GL.m_map.m_bgm_type = GL.MAP_BGM_TYPE.FENEMY;
            break;
        }
        // Saves the BGM time so the map track resumes at the same point afterwards, then goes to
        // Battle and waits forever.
        GL.m_map.m_bgm_time = SoundManager.GetTimeBGM( -1 );
        UT.ChangeScene( "Battle" );

        while (true) {
            yield return 0;
        }
    }

    // ウォンテッド演出
    IEnumerator UpdateBonusWanted()
    {
        // Shows the poster off screen at x 850, waits for it, pauses 5 frames, and slides it left
        // 100 per frame. x goes 850, 750, … 50, then -50, which is clamped to 0, so the slide
        // takes 9 frames. After 15 more frames the WANTED effect plays and the poster is released.
        int count = 0;
        CUiMapResultWantedClearData poster = new CUiMapResultWantedClearData();
        poster.initialize( GL.m_map.m_quest, false );
        poster.set_layer( LAYER.USER_1 );
        poster.set_pos_z(-100);
        poster.set_pos(850, 0);

        //------------------------------
        while ( true ) {
            if ( poster.is_create() == true ) {
                break;
            }
            yield return 0;
        }
        count = 5;
        while ( count-- > 0 ) {
            yield return 0;
        }
        float in_speed = 100;
        bool is_sraid_in = true;
        while ( is_sraid_in == true ) {
            float x = poster.get_pos_x();
            float y = poster.get_pos_y();
            x -= in_speed;

            if ( x <= 0 ) {
                x = 0;
                is_sraid_in = false;
            }
            poster.set_pos( x, y );
            yield return 0;
        }
        count = 15;
        while ( count-- > 0 ) {
            yield return 0;
        }
        CScreenEffect.start( CScreenEffect.TYPE.WANTED, false );
        while ( CScreenEffect.is_play() ) {
            yield return 0;
        }
        poster.release();
        poster = null;
    }

    // トレーダー演出
    IEnumerator UpdateTrader()
    {
        // Does nothing without a drop. Otherwise a trader greets the player, hands over the drop
        // (a full card or item stack is not reported) and shows it in the result UI.
        AGMassDrop p_tradar = GetMassDrop();
        if ( p_tradar == null ) {
            yield break;
        }
        ScpMsg msg_scp = new ScpMsg( null );
        ScpChara chara_scp = new ScpChara();
        if ( msg_scp != null && chara_scp != null ) {
            string chara_name = "トレーダー女";
            MapScreenFade( false );
            chara_scp.Create( chara_name, 0, 0 );
            while ( chara_scp.Update() == true ) {
                yield return 0;
            }
            msg_scp.Set( "「ここは、トレーダーキャンプです。\r\n　何かおひとつ、どうですか？" );
            while ( msg_scp.UpdateLoad() == true ) {
                yield return 0;
            }
            chara_scp.SetTalk( chara_name );
            chara_scp.SetLayer( LAYER.USER_8 );
            msg_scp.SetLayer( LAYER.USER_8 );
            while ( true ) {
                chara_scp.Update();
                if ( msg_scp.Update() == false ) {
                    break;
                }
                yield return 0;
            }

            CUiGarageGachaResult ui_gacha = new CUiGarageGachaResult();
            if ( ui_gacha != null ) {

                AddMapDrop(p_tradar.item_id, p_tradar.item_count, p_tradar.limit_break);

                ui_gacha.initialize_map(true, new int[] { p_tradar.item_id } );
                while ( ui_gacha.IsCreateEnd() == false) {
                    yield return 0;
                }
                for ( ;; ) {
                    ui_gacha.update();

                    if (ui_gacha.is_end_get()) {
                        break;
                    }
                    yield return 0;
                }
                ui_gacha.release();
                ui_gacha = null;
            }

            msg_scp.Set( "「ありがとうございました！" );
            while ( msg_scp.Update() == true ) {
                yield return 0;
            }

            msg_scp.Delete();
            msg_scp = null;
            chara_scp.Delete();
            chara_scp = null;
            MapScreenFade( true );
        }
    }

    // ダンジョン演出
    IEnumerator UpdateDungeon( bool boss )
    {
        // m_btl_cnt counts floors done and data1 is the dungeon's floor count. The first visit
        // asks whether to explore; later normal dungeons ask again, and boss dungeons just go on.
        // A yes sets up the floor battle.
        ScpMsg msg_scp = new ScpMsg( null );
        ScpMsgSel msg_scp_sel = new ScpMsgSel();
        if ( msg_scp != null && msg_scp_sel != null ) {
            MapScreenFade( false );
            MapPieceData data = m_piece_list[ GL.m_map.m_select ];
            if ( GL.m_map.m_btl_cnt < data.m_data1 ) {
                bool pass = false;
                if ( GL.m_map.m_btl_cnt == 0 ) {
                    msg_scp.Set( "ダンジョンを発見した！\r\n探索しますか？" );
                } else {
                    if ( !boss ) {
                        msg_scp.Set( "ダンジョンの探索を続けますか？" );
                    } else {
                        msg_scp.Set( "さらに探索を続けた。" );
                        pass = true;
                    }
                }
                while ( msg_scp.UpdateLoad() == true ) {
                    yield return 0;
                }
                msg_scp.SetLayer( LAYER.USER_8 );
                while ( msg_scp.Update() == true ) {
                    yield return 0;
                }
                // The first choice, "探索する", means continue.
                bool first = false;
                if ( pass == false ) {
                    string[] str = "探索する/やめる".Split(new Char[]{'/'});
                    string sel = null;
                    msg_scp_sel.Create( str.Length, str, 0 );
                    while ( msg_scp_sel.UpdateLoad() == true ) {
                        yield return 0;
                    }
                    msg_scp_sel.SetLayer( LAYER.USER_8 );
                    while ( true ) {
                        sel = msg_scp_sel.Update();
                        if ( sel != null ) {
                            break;
                        }
                        yield return 0;
                    }
                    msg_scp_sel.Delete();
                    msg_scp_sel = null;
                    if ( sel == str[0] ) {
                        first = true;
                    }
                } else {
                    first = true;
                }
                // One frame passes so the choice UI is gone before the next message.
                yield return 0;
                if ( first == true ) {
                    if ( pass == false ) {
                        msg_scp.Set( "ダンジョンの探索を始めた！" );
                        while ( msg_scp.Update() == true ) {
                            yield return 0;
                        }
                        msg_scp.Delete();
                        msg_scp = null;
                    }
                    // With data1 = 3 the floor entered at count 2 is the last. Boss dungeons and
                    // DUNGEON_CAVE2 then fight the quest boss party; other floors use no fixed
                    // party.
                    if ( GL.m_map.m_btl_cnt == data.m_data1 - 1 ) {
                        if ( boss == true || data.m_type == PIECE_TYPE.DUNGEON_CAVE2 ) {
                            GL.m_map.m_sp_party_id = m_quest_data.boss_id;
                        } else {
                            GL.m_map.m_sp_party_id = 0;
                        }
                        GL.m_map.m_dungeon_last = true;
                    } else {
                        GL.m_map.m_sp_party_id = 0;
                        GL.m_map.m_dungeon_last = false;
                    }
                    // Floors draw from the encounter table in data2; building dungeons use battle
                    // background 29, others 28.
                    GL.m_map.m_encount_id = data.m_data2;
                    switch ( data.m_type ) {
                    case PIECE_TYPE.DUNGEON_BUIL:
                    case PIECE_TYPE.BOSS_DUNGEON_BUIL:
                        GL.m_map.m_btl_back_id = 29;
                        break;
                    default:
                        GL.m_map.m_btl_back_id = 28;
                        break;
                    }
                    // UpdateBonus changes scene, so a floor with a party does not come back here.
                    if ( MapPartyCheck() == true ) {
                        yield return StartCoroutine( UpdateBonus() );
                    }
                } else {
                    //------------------------------
                    // ダンジョンを出ていくと言った場合
                    //------------------------------
                    msg_scp.Set( "ダンジョン探索をやめることにした。" );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                    msg_scp.Delete();
                    msg_scp = null;
                    // Turning back at the entrance keeps the piece unvisited for the next pass;
                    // the floor count resets either way.
                    if ( GL.m_map.m_btl_cnt == 0 ) {
                        m_pass_off_one = true;
                    }
                    GL.m_map.m_btl_cnt = 0;
                }
            } else {
                //------------------------------
                // 一番奥にたどり着いた場合
                //------------------------------
                GL.m_map.m_btl_cnt = 0;
                msg_scp.Set( "どうやら、ダンジョンの一番奥にまで\r\nたどり着いたようだ。" );
                while ( msg_scp.UpdateLoad() == true ) {
                    yield return 0;
                }
                msg_scp.SetLayer( LAYER.USER_8 );
                while ( msg_scp.Update() == true ) {
                    yield return 0;
                }
                msg_scp.Delete();
                msg_scp = null;
                yield return 0;
                yield return StartCoroutine( UpdateTreasureChest() );
                yield return 0;
                msg_scp = new ScpMsg( null );
                if ( msg_scp != null ) {
                    msg_scp.Set( string.Format("{0}は\nダンジョンを脱出した。", UserWork.UserName) );
                    while ( msg_scp.UpdateLoad() == true ) {
                        yield return 0;
                    }
                    msg_scp.SetLayer( LAYER.USER_8 );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                    msg_scp.Delete();
                    msg_scp = null;
                }
            }
            MapScreenFade( true );
        }
    }

    // 木箱演出
    IEnumerator UpdateTreasureChest()
    {
        // The "nothing found" message stays unless the item was really stored: item 1 is gold, a
        // full card list or a stack at 999 keeps the default text. p_item_skip still gives the
        // item but hides the message once.
        AGMassDrop drop = GetMassDrop();
        ScpMsg msg_scp = new ScpMsg( null );
        if ( msg_scp != null ) {
            string msg = "しかし何も見つからなかった";
            if ( drop != null ) {
                if ( drop.item_id != 1 ) {
                    GDCItemData item = new GDCItemData( drop.item_id );
                    string item_name = DATA.GetItemText( (ushort)drop.item_id, (uint)drop.item_count );
                    if ( item.IsParts() ) {
                        AddMapParts( drop.item_id, drop.limit_break );
                        msg = string.Format( "なんと！\r\n{0}を見つけた！\r\n{0}を手に入れた！", item_name );
                    } else if ( item.IsKirifuda() ) {
                        if ( AddMapCard( drop.item_id, true ) == 0 ) {
                            msg = string.Format( "なんと！\r\n{0}を見つけた！\r\n{0}を手に入れた！", item_name );
                        }
                    } else if ( AddMapItem( drop.item_id, drop.item_count ) != 2 ) {
                        msg = string.Format( "なんと！\r\n{0}を見つけた！\r\n{0}を手に入れた！", item_name );
                    }
                } else {
                    string item_name = DATA.GetItemText( (ushort)drop.item_id, (uint)drop.item_count );
                    AddMapGold( drop.item_count );
                    msg = string.Format( "なんと！\r\n{0}を見つけた！\r\n{0}を手に入れた！", item_name );
                }
            }
            if ( p_item_skip ) {
                p_item_skip = false;
            } else {
                msg_scp.Set( msg );
                while ( msg_scp.UpdateLoad() == true ) {
                    yield return 0;
                }
                msg_scp.SetLayer( LAYER.USER_8 );
                while ( msg_scp.Update() == true ) {
                    yield return 0;
                }
            }
            msg_scp.Delete();
            msg_scp = null;
        }
    }

    // 何もないマス
    IEnumerator UpdateNoFight()
    {
        // Locks input, shows the empty-piece message, and unlocks.
        ScpMsg msg_scp = new ScpMsg( null );
        if ( msg_scp != null ) {
            MapScreenFade( false );
            msg_scp.Set( "ここには何もないようだ。\r\nただ、風だけが吹いている……。" );
            while ( msg_scp.UpdateLoad() == true ) {
                yield return 0;
            }
            msg_scp.SetLayer( LAYER.USER_8 );
            while ( msg_scp.Update() == true ) {
                yield return 0;
            }
            msg_scp.Delete();
            msg_scp = null;
            MapScreenFade( true );
        }
    }

    // 街演出
    IEnumerator UpdateTown()
    {
        // The town offers an SP refill. The gold check reads UserWork.Gold; on yes, every team
        // slot's SP goes to its maximum, 100 gold is taken through AddMapGold, and the use is
        // logged.
        ScpMsg msg_scp = new ScpMsg( null );
        ScpChara chara_scp = new ScpChara();
        ScpMsgSel msg_scp_sel = new ScpMsgSel();
        if ( msg_scp != null && chara_scp != null && msg_scp_sel != null ) {
            MapScreenFade( false );
            string chara_name = "トレーダー女";
            chara_scp.Create( chara_name, 0, 0 );
            while ( chara_scp.Update() == true ) {
                yield return 0;
            }
            msg_scp.Set( "「ここは、満タンサービスです。\r\n　１００Ｇで、クルマのSPを\r\n　満タンにしますよ。いかがですか？" );
            while ( msg_scp.UpdateLoad() == true ) {
                yield return 0;
            }
            chara_scp.SetTalk( chara_name );
            chara_scp.SetLayer( LAYER.USER_8 );
            msg_scp.SetLayer( LAYER.USER_8 );
            while ( true ) {
                chara_scp.Update();
                if ( msg_scp.Update() == false ) {
                    break;
                }
                yield return 0;
            }

            string[] str = "満タンにする/満タンにしない".Split(new Char[]{'/'});
            string sel = null;
            msg_scp_sel.Create( str.Length, str, 0 );
            while ( msg_scp_sel.UpdateLoad() == true ) {
                yield return 0;
            }
            msg_scp_sel.SetLayer( LAYER.USER_8 );
            while ( true ) {
                sel = msg_scp_sel.Update();
                if ( sel != null ) {
                    break;
                }
                yield return 0;
            }
            msg_scp_sel.Delete();
            msg_scp_sel = null;
            yield return 0;
            
            if ( sel == str[0] ) {
                if ( UserWork.Gold >= 100 ) {
                    msg_scp.Set( "「かしこまりました。\r\n　では、満タンにしますね。" );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                    yield return 0;
                    msg_scp.Set( "「全車、SP！\r\n　まんたーーーん！" );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                    yield return 0;
                    msg_scp.Set( "「はい、OKよ！\r\n　では、良い旅を！" );
                    for ( int i = 0, max = GL.m_map.m_tank_sp.Length; i < max; ++i ) {
                        int no = UserWork.CurrentTeam.tank[ i ];
                        if ( no != -1 ) {
                            valnetor.GDTank t = new valnetor.GDTank( no );
                            GL.m_map.m_tank_sp[ i ] = t.SpMax();
                        }
                    }
                    AddMapGold(-100);
                    AddSpMaxShopUseLog();
                } else {
                    msg_scp.Set( "「あら、おカネが足りないみたいね。\r\n　では、お気をつけて！" );
                }
            } else {
                msg_scp.Set( "「そうですか。\r\n　では、お気をつけて！" );
            }
            while ( msg_scp.Update() == true ) {
                yield return 0;
            }

            msg_scp.Delete();
            msg_scp = null;
            chara_scp.Delete();
            chara_scp = null;
            MapScreenFade( true );
        }
    }

    // 切り札
    IEnumerator UpdateTrunmp()
    {
        // Gives the drop as a trump card. When every slot is taken, the map UI opens the
        // merge-or-discard picker for it and waits until the UI is back to normal. The card icons
        // refresh afterwards.
        AGMassDrop tradar = GetMassDrop();
        ScpMsg msg_scp = new ScpMsg( null );
        if ( msg_scp != null ) {
            if ( tradar != null ) {
                GDCItemData data = new GDCItemData(tradar.item_id);
                string item_name = data.Name();
                if ( AddMapCard( tradar.item_id, true ) == 0 ) {
                    msg_scp.Set( string.Format( "なんと！\r\n{0}を見つけた！\r\n{0}を手に入れた！", item_name ) );
                    while ( msg_scp.UpdateLoad() == true ) {
                        yield return 0;
                    }
                    msg_scp.SetLayer( LAYER.USER_8 );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                } else {
                    msg_scp.Set( string.Format( "なんと！\r\n{0}を見つけた！", item_name ) ); 
                    while ( msg_scp.UpdateLoad() == true ) {
                        yield return 0;
                    }
                    msg_scp.SetLayer( LAYER.USER_8 );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                    yield return 0;
                    msg_scp.Set( "他の切り札と合成するか、\r\n破棄する切り札を選択してください。" );
                    while ( msg_scp.Update() == true ) {
                        yield return 0;
                    }
                    m_ui_map.start_kirihuda_06( tradar.item_id, 1 );
                    for (;;) {
                        m_ui_map.update();
                        if ( m_ui_map.is_normal() == true ) {
                            break;
                        } 
                        yield return 0;
                    }
                }
                m_ui_map.update_kirihuda_icon();
            } else {
                msg_scp.Set( "しかし何も見つからなかった" );
                while ( msg_scp.UpdateLoad() == true ) {
                    yield return 0;
                }
                msg_scp.SetLayer( LAYER.USER_8 );
                while ( msg_scp.Update() == true ) {
                    yield return 0;
                }
            }
            msg_scp.Delete();
            msg_scp = null;
        }
    }

    // 移動
    IEnumerator UpdateMove()
    {
        // Steps the tank through m_root_list. A step between two teleporters is instant.
        // Afterwards the previous selection is the second-to-last step, so route [4,6,9] leaves 6
        // and a lost rock battle can back up one piece.
        int root_cnt = m_root_list.Count;
        int prev = GL.m_map.m_select_old;
        StartSmoke();
        for (int i = 0; i < root_cnt; ++i) {
            int sel = m_root_list[i];
            bool trans = false;
            if ( m_piece_list[prev].m_type == PIECE_TYPE.TRANS_DEVICE && 
                 m_piece_list[sel].m_type == PIECE_TYPE.TRANS_DEVICE ) {
                trans = true;
            }
            yield return StartCoroutine( UpdatePlayerMove( sel, trans ) );
            prev = sel;
        }
        //------------------------------
        // 一つ前の番号に更新
        //------------------------------
        if ( root_cnt >= 2 ) {
            GL.m_map.m_select_old = (short)m_root_list[root_cnt-2];
        }
        m_root_list.Clear();
        EndSmoke();

        var map_data = m_piece_list[ GL.m_map.m_select ];
        //------------------------------
        // ここでスクリプト処理を探す。
        //------------------------------
        if ( map_data.m_gray == false || map_data.m_type == PIECE_TYPE.START ){
            string scp_name = map_data.m_scp_name;
            if ( isScriptEnable( scp_name ) == true ) {
                yield return StartCoroutine( UpdateScp( "script/" + scp_name, false ) );
            }
        }
        // マップ演出
        switch ( map_data.m_type_pro ) {
        //------------------------------
        case PIECE_TYPE.GOAL :
            yield return StartCoroutine( UpdateMapClear() );
            break;
        //------------------------------
        case PIECE_TYPE.BOSS :              // ボス
        case PIECE_TYPE.WANTED :            // WANTED
        case PIECE_TYPE.ENCOUNT :           // エンカウント
        case PIECE_TYPE.S_ENCOUNT :         // 強エンカウント
        case PIECE_TYPE.BOSS2 :             // ボス２
        case PIECE_TYPE.BOSS3:
            // Encounters use their data1 party and boss types the quest boss party; all use the
            // normal table and the quest background. MapPartyCheck skips the battle when there is
            // nothing to fight.
            if ( map_data.m_gray == false ) {
                GL.m_map.m_sp_party_id = 0;
                switch ( map_data.m_type_pro ) {
                case PIECE_TYPE.ENCOUNT :
                case PIECE_TYPE.S_ENCOUNT :
                    GL.m_map.m_sp_party_id = map_data.m_data1;
                    break;
                default : // BOSS    ,WANTED  ,BOSS2
                    GL.m_map.m_sp_party_id = m_quest_data.boss_id;
                    break;
                }
                //------------------------------
                GL.m_map.m_encount_id = m_encount_nomal;
                GL.m_map.m_btl_back_id = m_quest_data.battle_background_id;
                if ( MapPartyCheck() == true ) {
                    yield return StartCoroutine( UpdateBonus() );
                }
            }
            break;
            //------------------------------
        case PIECE_TYPE.LUCKY_MONS :        // ラッキー（モンスター）;
            // Lucky battles use the lucky table.
            if ( map_data.m_gray == false ) {
                if ( map_data.m_type_pro == PIECE_TYPE.ENCOUNT) {
                    GL.m_map.m_sp_party_id = map_data.m_data1;
                } else {
                    GL.m_map.m_sp_party_id = 0;
                }
                GL.m_map.m_encount_id = m_encount_luck;
                GL.m_map.m_btl_back_id = m_quest_data.battle_background_id;
                if ( MapPartyCheck() == true ) {
                    yield return StartCoroutine( UpdateBonus() );
                }
            }
            break;
        //------------------------------
        case PIECE_TYPE.WOOD_BOX :          // 木箱
        case PIECE_TYPE.LUCKY_ITEM :        // ラッキー（アイテム）
        case PIECE_TYPE.KIRAKIRA:           // キラキラ
            if ( map_data.m_gray == false ) {
                yield return StartCoroutine( UpdateTreasureChest() );
            }
            break;
        //------------------------------
		case PIECE_TYPE.EVENT :             // イベント
            // Event pieces use the server roll: 1 trader, 2 town, 3 battle on the normal table, 4
            // treasure, anything else or no roll gives the empty message.
            if ( map_data.m_gray == false ) {
                AGDropEvent event_result = GetDropEvent();
                if ( event_result != null ) {
                    switch ( event_result.expectation_id ) {
                    case 1:         
                        yield return StartCoroutine( UpdateTrader() );
                        break;
                    case 2:
                        yield return StartCoroutine( UpdateTown() );
                        break;
                    case 3:
                        GL.m_map.m_sp_party_id = 0;
                        GL.m_map.m_encount_id = m_encount_nomal;
                        GL.m_map.m_btl_back_id = m_quest_data.battle_background_id;
                        if ( MapPartyCheck() == true ) {
                            yield return StartCoroutine( UpdateBonus() );
                        }
                        break;
                    case 4:        
                        yield return StartCoroutine(UpdateTreasureChest());
                        break;
                    default:
                        yield return StartCoroutine( UpdateNoFight() );
                        break;
                    }
                } else {
                    yield return StartCoroutine( UpdateNoFight() );
                }
            }
            break;
        //------------------------------
        case PIECE_TYPE.TRADER :            // トレーダー
            // A real trader runs the trade; one swapped to NONE shows the empty message.
            if ( map_data.m_gray == false ) {
                if ( map_data.m_type == PIECE_TYPE.TRADER ) {
                     yield return StartCoroutine( UpdateTrader() );
                } else {
                     yield return StartCoroutine( UpdateNoFight() );
                }
            }
            break;
        //------------------------------
        case PIECE_TYPE.DUNGEON_CAVE :      // ダンジョン（洞窟）
        case PIECE_TYPE.DUNGEON_BUIL :
        case PIECE_TYPE.DUNGEON_CAVE2 :
            if ( map_data.m_gray == false ) {
                yield return StartCoroutine( UpdateDungeon( false ) );
            }
            break;
        case PIECE_TYPE.BOSS_DUNGEON_CAVE:  // ボスダンジョン（洞窟）
        case PIECE_TYPE.BOSS_DUNGEON_BUIL:
            if ( map_data.m_gray == false ) {
                yield return StartCoroutine( UpdateDungeon( true ) );
            }
            break;
        //------------------------------
        case PIECE_TYPE.TOWN :              // 町
            if ( map_data.m_gray == false ) {
                yield return StartCoroutine( UpdateTown() );
            }
            break;
        //------------------------------
        case PIECE_TYPE.TRUNMP_CARD :       // 切り札
            if ( map_data.m_gray == false ) {
                yield return StartCoroutine( UpdateTrunmp() );
            }
            break;
        //------------------------------
        case PIECE_TYPE.TRANS_DEVICE :      // 転送装置
            // Reveals the surroundings first, then shows the teleport message even on later
            // visits. It jumps the tank to the first teleporter joined to this one by any line,
            // hidden or not, and makes it the current piece.
            if ( map_data.m_gray == false ) {
                yield return StartCoroutine( UpdateMapPass() );
            }
            ScpMsg msg_scp = new ScpMsg( null );
            if ( msg_scp != null ) {
                msg_scp.Set( string.Format( "{0}は\r\n転送装置でテレポートした！", UserWork.UserName ) );
                while ( msg_scp.UpdateLoad() == true ) {
                    yield return 0;
                }
                msg_scp.SetLayer( LAYER.USER_8 );
                while ( msg_scp.Update() == true ) {
                    yield return 0;
                }
                msg_scp.Delete();
                msg_scp = null;
            }
            for ( int i = 0, max = m_line_list.Count; i < max; ++i ) {
                var line_data = m_line_list[i];
                int next = -1;
                if ( line_data.m_idx == GL.m_map.m_select ) {
                    next = line_data.m_idx2;
                } else if ( line_data.m_idx2 == GL.m_map.m_select ) {
                    next = line_data.m_idx;
                }
                if ( next != -1 ) {
                    var map_data_piece = m_piece_list[next];
                    if ( map_data_piece.m_type == PIECE_TYPE.TRANS_DEVICE ) {
                        Vector3 pos = map_data_piece.m_obj.GetPos();
                        pos.y += 15.0f;
                        m_tank_obj.SetPos( pos );
                        GL.m_map.m_select_old = (short)GL.m_map.m_select;
                        GL.m_map.m_select = next;
                        SetCameraPos();
                        break;
                    }
                }
            }
            break;
        //------------------------------
        case PIECE_TYPE.HUGE_ROCK :         // 巨石の向こう側
            // The rock fight always starts, with data1 as the party and no MapPartyCheck.
            if ( map_data.m_gray == false ) {
                GL.m_map.m_sp_party_id = map_data.m_data1;
                GL.m_map.m_btl_back_id = m_quest_data.battle_background_id;
                yield return StartCoroutine( UpdateBonus() );
            }
            break;
        }

        // The tutorial re-centres the camera, resetting zoom, before the pass.
        if ( IsTutorialSubTopPos() == true ) {
            SetCameraPos();
        }

        // p_clear skips this one pass; otherwise the piece landed on is passed, which also covers
        // the teleport target.
        if ( p_clear == true ) {
            p_clear = false;
        } else {
            yield return StartCoroutine( UpdateMapPass() );
        }

        if ( IsTutorialSubTopPos() == true ) {
            switch ( GL.m_tutorial_proc ) {
            // Tutorial one after the first move: points at the next piece and limits touch to
            // piece 2.
            case GL.TUTORIAL_PROC.FIRST_1 :
                yield return StartCoroutine( UpdateScpOff( "scptutorial02T016" ) );
                int next_idx = (GL.m_map.m_select + 1);
                StartTutorialFocus( next_idx, false );
                m_tutorial_obj.SetPos( (Vector3)GetMassPos( next_idx ) );
                m_tutorial_obj.SetVisible( true, false );
                InputManager.SetTouchObjChk( m_piece_list[ 2 ].m_obj.m_obj );
                GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_CMD_1;
                break;
            case GL.TUTORIAL_PROC.FIRST_2:
				yield return StartCoroutine(UpdateScpOff("scptutorial04T037"));
                GL.m_tutorial_proc = GL.TUTORIAL_PROC.BTL_CMD_2;
                break;
            }
        }

        // Unblocks taps and slides the menu back in.
        m_move = false;
        m_ui_map.in_menu();
    }

    IEnumerator UpdatePlayerMove( int piece_index, bool trans )
    {
        // The target is marked revealed at once and the tank's rotation toward it is saved in
        // GL.m_map for rebuilds.
        var map_data_new = m_piece_list[ piece_index ];

        var new_pos = map_data_new.m_obj.GetPos();
        map_data_new.m_track = true;
        new_pos.y += 15;
        Vector3 end_pos = new_pos;

        float new_ry = Direction( m_tank_obj.m_trans.position, end_pos );
        GL.m_map.m_player_rot = new float[]{ 0.0f, new_ry, 0.0f };

        // Normal steps move one seventh of the gap per frame for 7 frames and snap once within one
        // step. A 140-unit gap moves 20 per frame. Teleport steps skip to the final position.
        if ( trans == false ) {
            int frame = 7;
            Vector3 add = ( new_pos - m_tank_obj.GetPos() ) / frame;
            bool miss = false;
            float end_range = add.magnitude;
            do {
                if ( miss == false ) {
                    float len = Vector3.Distance( m_tank_obj.GetPos(), end_pos );
                    if ( len <= end_range ) {
                        m_tank_obj.SetPos( end_pos );
                        miss = true;
                    }else {
                        m_tank_obj.AddPos( add );
                    }
                }
                SetMapRotate();
                yield return 0;
            } while ( --frame > 0 );
        }
        m_tank_obj.SetPos( new_pos );
    }

    // プレイヤーの配置
    void SetPlayer( int idx, int tank_no )
    {
        // An out-of-range index leaves everything as is. Otherwise the tank is rebuilt from the
        // first team slot and placed. The camera is reset to the default zoom only on first entry.
        if ( idx >= m_piece_list.Count ) {
            return;
        }
        if ( m_tank_obj != null ) {
            m_tank_obj.Delete();
            m_tank_obj = null;
        }
        m_tank_obj = TankLoader.FromSTANK( UserWork.GetTank( UserWork.CurrentTeam.tank[0] ) );
        m_tank_obj.AddScl( SC_MAX );
        m_tank_obj.SetLayer( LAYER.USER_7 );
        m_tank_obj.StopAnim( false );
        GL.m_map.m_select = idx;
        SetPlayerPos( idx );
        if ( GL.m_map.m_init == false ) {
            SetCameraPos();
        }
        // Hides piece labels and any text objects on every piece.
        SetPieceTitle( false );
        for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
            MapPieceData piece = m_piece_list[i];
            if ( piece.m_text != null ) {
                piece.m_text.SetVisible( false );
            }
            if ( piece.m_back_text != null ) {
                piece.m_back_text.SetVisible( false );
            }
        }
    }

    // マスの文字表示
    void SetPieceTitle( bool visible )
    {
        // Shows or hides the first renderer whose name starts with "T_" in each piece and sets its
        // colour to white or clear black.
        for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
            MapPieceData piece = m_piece_list[i];
            GameObject2 obj = piece.m_obj;
            foreach ( Renderer renderer in obj.m_obj.GetComponentsInChildren<Renderer>() ) {
                if ( renderer.name.StartsWith( "T_" ) ) {
                    renderer.enabled = visible;
                    Color color;
                    if ( visible ) {
                        color = Color.white;
                    } else {
                        color = new Color( 0.0f, 0.0f, 0.0f, 0.0f );
                    }
                    foreach ( Material mat in renderer.materials ) {
                        mat.SetColor( "_Color", color );
                    }
                    break;
                }
            }
        }
    }

    // 選択したマスを赤く表示
    void SetPieceSelect( int idx )
    {
        // Tints the piece at idx red and all other pieces white; null objects are skipped.
        for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
            GameObject2 obj = m_piece_list[i].m_obj;
            if ( obj != null ) {
                if ( i == idx ) {
                    obj.SetColor( Color.red );
                } else {
                    obj.SetColor( Color.white );
                }
            }
        }
    }

    // 金属探知機ボタンの表示
    void SetMetalButton( bool enable )
    {
        // Enabled means white, disabled means half grey. The label child is always set to clear
        // black, and the disabled state also clears "btn_tnchi_g".
        if ( m_metal_obj != null ) {
            if ( enable ) {
                m_metal_obj.SetColor( Color.white );
                m_metal_obj.SetColor( new Color( 0.0f, 0.0f, 0.0f, 0.0f ), "T_btn_tnchi" );
            } else {
                Color gray = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
                m_metal_obj.SetColor( gray );
                m_metal_obj.SetColor( new Color( 0.0f, 0.0f, 0.0f, 0.0f ), "T_btn_tnchi" );
                m_metal_obj.SetColor( new Color( 0.0f, 0.0f, 0.0f, 0.0f ), "btn_tnchi_g" );
            }
        }
    }

    // 金属探知機（0:通常 1:ボタン操作中 2:使用）
    int UpdateMetalDetector()
    {
        // Pushes item 7's count to the UI when it changes. A right flick on button 16 with
        // detectors left uses one on a piece not yet searched (mode 2), or dismisses the message
        // if the piece was searched. Holding the button shows a hint once (mode 1); releasing
        // clears it.
        int num = UserWork.GetItemNum( 7 );
        if ( m_metal_detector_old != num ) {
            m_metal_detector_old = num;
            m_ui_map.ui_map.update_metal_detector( m_metal_detector_old );
            if ( m_metal_detector_old <= 0 ) {
                SetMetalButton( false );
            }
        }
        int mode = 0;
        int btn_id = InputManager.GetTouchBtnId( false );
        bool used = false;
        if ( btn_id == 16 ) {
            InputManager.SetTouchMoveOk();
            InputManager.SetTouchUiInOk();
        }
        if ( m_metal_obj != null ) {
            Color color = m_metal_obj.GetColor();
            // A piece already searched greys the button once its animation ends; otherwise the
            // button is kept white.
            if ( m_piece_list[ GL.m_map.m_select ].m_metal_use ) {
                if ( m_metal_obj.IsAnimEnd( false ) ) {
                    Color gray = new Color( 0.5f, 0.5f, 0.5f, 1.0f );
                    if ( color != gray ) {
                        SetMetalButton( false );
                    }
                }
                used = true;
            } else if ( color != Color.white ) {
                SetMetalButton( true );
            }
        }
        if ( m_metal_detector_old <= 0 ) {
            SetMetalButton( false );
        }
        if ( InputManager.GetFlick() == InputManager.FLICK_INPUT.RIGHT && InputManager.GetFlickBtnId() == 16 && 0 < m_metal_detector_old ) {
            if ( m_metal_obj != null ) {
                m_metal_obj.SetAnimClip( "004", false );
            }
            if ( !used ) {
                // Use: effect at the tank, mark the piece, record the find time, and spend one
                // item 7.
                m_eff_metal = LoadMapEffectPack( "efm103_map", true );
                m_eff_metal.SetPos( m_tank_obj.GetPos() );
                m_piece_list[ GL.m_map.m_select ].SetMetalUse();
                SetMapPieceSave( true );
                SubMapItem( 7 );
                mode = 2;
            } else {
                m_metal_msg = false;
                if ( m_ui_map != null ) {
                    m_ui_map.set_delete_message( 60.0f );
                }
            }
            // A flick also stops any scroll in progress and re-centres the camera on the tank.
            InputManager.ResetScroll( -1 );
            ResetCameraPos();
        } else if ( btn_id == 16 ) {
            if ( used && !m_metal_msg ) {
                m_metal_msg = true;
                if ( m_ui_map != null ) {
                    m_ui_map.set_message( "この場所はすでに探知済みです。", true );
                }
            } else if ( !used && !m_metal_msg ) {
                m_metal_msg = true;
                if ( 0 < m_metal_detector_old && m_ui_map != null ) {
                    m_ui_map.set_message( "ボタンを右にフリックすると、金属探知機を使用します。", false );
                }
            }
            mode = 1;
        } else if ( !InputManager.IsKeep() && m_metal_msg ) {
            m_metal_msg = false;
            if ( m_ui_map != null ) {
                m_ui_map.reset_message();
            }
        }
        return mode;
    }

    // 現在のマスの表示
    void SetMapPath()
    {
        // Rebuilds the current-piece icon only when the type changes. It is drawn at (500, -192)
        // on the HUD layer without its label, mark or under-plate.
        PIECE_TYPE type = m_piece_list[ GL.m_map.m_select ].m_type;
        if ( type != m_now_piece ) {
            if ( m_start_obj != null ) {
                m_start_obj.Delete();
                m_start_obj = null;
            }
            GameObject2 obj = MakePieceObj( new Vector3( 500.0f, -192.0f, 15.0f ), type );
            obj.SetScl( TANK_CAMERA_MUL );
            obj.SetVisible( false, "T_piece" );
            obj.SetVisible( false, "sumi" );
            obj.SetVisible( false, "piece_under" );
            obj.SetLayer( LAYER.USER_1 );
            m_start_obj = obj;
            m_now_piece = type;
        }
    }

    // 次のマスの表示
    void SetMapPiece( PIECE_TYPE type )
    {
        // Rebuilds the next-piece icon at (500, 13) when the type changes; DISABLE removes it once
        // and tells the UI to hide its frame.
        if ( type != PIECE_TYPE.DISABLE ) {
            if ( type != m_next_piece ) {
                if ( m_next_obj != null ) {
                    m_next_obj.Delete();
                    m_next_obj = null;
                }
                GameObject2 obj = MakePieceObj( new Vector3( 500.0f, 13.0f, 15.0f ), type );
                obj.SetScl( TANK_CAMERA_MUL );
                obj.SetVisible( false, "T_piece" );
                obj.SetVisible( false, "sumi" );
                obj.SetVisible( false, "piece_under" );
                obj.SetLayer( LAYER.USER_1 );
                m_next_obj = obj;
                m_ui_map.ui_map.set_next_piece( true );
                m_next_piece = type;
            }
        } else if ( m_next_piece != PIECE_TYPE.DISABLE ) {
            if ( m_next_obj != null ) {
                m_next_obj.Delete();
                m_next_obj = null;
            }
            m_ui_map.ui_map.set_next_piece( false );
            m_next_piece = PIECE_TYPE.DISABLE;
        }
    }

    // プレイヤーの向き
    void SetMapRotate()
    {
        // Turns the tank to the saved facing. While moving, the smoke follows 150 units behind the
        // tank in its facing direction, and a trail puff is spawned.
        Quaternion rot = GetPlayerRot();
        m_tank_obj.SetRot( rot );
        if ( m_eff_move != null ) {
            UpdateSmokeAfter();
            Matrix4x4 mtx = Matrix4x4.TRS( Vector3.zero, rot, Vector3.one );
            Vector3 ofs = new Vector3( 0.0f, 0.0f, -150.0f );
            ofs = mtx.MultiplyVector( ofs );
            m_eff_move.SetPos( m_tank_obj.GetPos() + ofs );
            m_eff_move.SetRot( rot );
        }
    }

    // モンスターをプレイヤーに向ける
    void SetEnemyRotate()
    {
        // Turns each monster toward the tank with the same tilt the tank uses.
        for ( int i = 0, max = m_piece_list.Count; i < max; i++ ) {
            MapPieceData piece = m_piece_list[i];
            if ( piece.m_enemy != null ) {
                float ry = Direction( piece.m_enemy.GetPos(), m_tank_obj.m_trans.position );
                Quaternion rot = Quaternion.Euler( -30.0f, 0.0f, 0.0f );
                rot *= Quaternion.Euler( 0.0f, 90.0f, 0.0f );
                rot *= Quaternion.Euler( 0.0f, -ry, 0.0f );
                piece.m_enemy.SetRot( rot );
            }
        }
    }

    Quaternion GetPlayerRot()
    {
        // Tilt -30° about x, turn 90° about y, then the saved facing as negative y rotation.
        // MakeEnemy and SetEnemyRotate build monster rotations the same way.
        float ry = GL.m_map.m_player_rot[1];
        Quaternion rot = Quaternion.Euler( -30.0f, 0.0f, 0.0f );
        rot *= Quaternion.Euler( 0.0f, 90.0f, 0.0f );
        rot *= Quaternion.Euler( 0.0f, -ry, 0.0f );
        return rot;
    }

    // 煙演出
    void StartSmoke()
    {
        // Moving smoke; UpdateMove starts it before the first step, and EndSmoke needs it to
        // exist.
        m_eff_move = LoadMapEffectPack( "ef_smoke_map", false );
    }

    void EndSmoke()
    {
        // Puts a stop effect where the moving smoke ended, then removes the moving smoke.
        m_eff_stop = LoadMapEffectPack( "ef_smoke_stop_map", true );
        m_eff_stop.SetPos( m_eff_move.GetPos() );
        m_eff_stop.SetRot( m_eff_move.GetRot() );
        m_eff_move.Delete();
        m_eff_move = null;
    }

    void UpdateSmokeAfter()
    {
        m_eff_after_cnt--;
        if ( m_eff_after_cnt <= 0 ) {
            m_eff_after = LoadMapEffectPack( "ef_smoke_after_map", true );
            m_eff_after.SetPos( m_tank_obj.GetPos() );
            m_eff_after_cnt = 1;
        }
    }

    // 2点間の角度
    float Direction( Vector3 from, Vector3 to )
    {
        // Angle from one point to another in the XY plane, in degrees 0–360 counter-clockwise from
        // +x. (0,0) to (0,10) gives 90; (0,0) to (0,-10) gives -90, stored as 270.
        float x = to.x - from.x;
        float y = to.y - from.y;
        float rad = Mathf.Atan2( y, x );
        float deg = rad * Mathf.Rad2Deg;
        if ( deg < 0.0f ) {
            deg += 360.0f;
        }
        return deg;
    }
    
    // スクリプトが有効か
    bool isScriptEnable( string scp_name )
    {
        // Scripts run only for a non-empty name and never in SEARCH quests.
        if ( scp_name != null && scp_name != string.Empty && GL.m_map.m_category != QUEST_CATEGO.SEARCH ) {
            return true;
        }
        return false;
    }

    // 戦闘するパーティがあるか
    bool MapPartyCheck()
    {
        // A battle is skipped only when there is no fixed party and the encounter table has no
        // monster set.
        if ( GL.m_map.m_sp_party_id == 0 && Encount.in_monster_set( GL.m_map.m_encount_id ) == 0 ) {
            return false;
        }
        return true;
    }

    // 戦闘記録
    public static void AddEnemyDestroyLog( int id, int kira )
    {
        // Counts kills per monster, piece, kira flag and floor, adding one to an existing record
        // when all four match.
        if ( GL.m_map.m_enemy_destroy == null ) {
            Debug.LogError( "マップからの戦闘でない" );
            return;
        }
        //-------------------------
        AGEnemyDestroy item = null;
        bool flag = false; 
        int btl_cnt = GL.m_map.m_btl_cnt;
        for ( int i = 0, max = GL.m_map.m_enemy_destroy.Count; i < max; ++i ) {
            item = GL.m_map.m_enemy_destroy[ i ];
            if ( item.monster_id == id &&
                 item.quest_map_mass_id == GL.m_map.m_select &&
                 item.kira == kira &&
                 item.battle_count == btl_cnt ) {
                flag = true;
                break;
            }
        }
        if ( !flag ) {
            item = new AGEnemyDestroy();
            item.quest_map_mass_id = GL.m_map.m_select;
            item.monster_id = id;
            item.kira = kira;
            item.battle_count = btl_cnt;
        }
        item.destroy_count++;
        if ( !flag ) {
            GL.m_map.m_enemy_destroy.Add( item );
        }
    }

    // ドロップ記録
    public static void AddEnemyDropLog( int id, int count, int limit_break )
    {
        // Adds one drop record per call, tagged with the current piece.
        if ( GL.m_map.m_enemy_drop_result == null ) {
            Debug.LogError( "マップからの戦闘でない" );
            return;
        }
        //-------------------------
        AGEnemyDropResult item = null;
        item = new AGEnemyDropResult();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.item_id = id;
        item.item_count = count;
        item.limit_break = limit_break;

        GL.m_map.m_enemy_drop_result.Add( item );
    }

    // ドロップ抽選記録
    public static void AddEnemyDropRollLog( int type, int se_idx )
    {
        // Adds the drop roll type and seed index used, tagged with the current piece.
        if ( GL.m_map.m_enemy_drop_roll == null ) {
            Debug.LogError( "マップからの戦闘でない" );
            return;
        }
        //-------------------------
        AGEnemyDropRoll item = null;
        item = new AGEnemyDropRoll();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.drop_type = type;
        item.se_idx = se_idx;

        GL.m_map.m_enemy_drop_roll.Add( item );
    }

	// 切り札獲得の記録
	private static void AddTursampCardGet(int id, int row) {
        // Logs a gain with the slot index as card id; there is no null check, so it needs an
        // active map run.
        AGTrumpCardGet item = new AGTrumpCardGet();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.card_id = id;
        item.card_row = row;
        item.exec_date = UserWork.GetGameTime();

        GL.m_map.m_card_get.Add(item);
	}

	// 切り札合成の記録
	private static void AddTursampCardMix(int a, int[] b) {
        // Logs a merge: target slot and material slots.
        AGTrumpCardMix item = new AGTrumpCardMix();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.card_id1 = a;
        item.card_id2 = b;
        item.exec_date = UserWork.GetGameTime();

        GL.m_map.m_card_mix.Add(item);
	}
	
	// 切り札使用の記録
	public static void AddCardUseLog( int id, int row )
    {
        // Logs the slot and card type used, tagged with the current piece.
        if ( GL.m_map.m_card_use == null ) {
            Debug.LogError( "マップからの戦闘でない" );
            return;
        }
        //-------------------------
        AGTrumpCardUse item = null;
        item = new AGTrumpCardUse();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.card_id = id;
        item.card_row = row;
        item.exec_date = UserWork.GetGameTime();

        GL.m_map.m_card_use.Add( item );
    }

    /// <summary>
    /// Empties slot no after logging its use, then packs the slots. Each empty slot pulls the next
    /// filled one after it, and ids become slot indices. [A,–,B,C] becomes [A,B,C,–].
    /// </summary>
    public static void SubMapCard( int no )
    {
        bool flag = false;
        for ( int i = 0, max = UserWork.Cards.Length; i < max; ++i ) {
            AGCard data = UserWork.Cards[i];
            //-------------------------
            // 対象のID
            //-------------------------
            if ( i == no ) {
                AddCardUseLog( no, data.card_row );
                data.card_id = 0;
                data.card_row = 0;
                data.card_lv = 0;
                flag = true;
                break;
            }
        }
        //-------------------------
        // IDの整列
        //-------------------------
        if ( flag ) {
            for ( int i = 0, max = UserWork.Cards.Length; i < max; ++i ) {
                AGCard data = UserWork.Cards[i];
                data.card_id = i;
                if ( data.card_row == 0 ) {
                    for (int j = (i + 1); j < max; ++j) {
                        AGCard set = UserWork.Cards[j];
                        if (set.card_row != 0) {
                            //------------------------------
                            // 後ろの切り札を詰める
                            //------------------------------
                            data.card_row = set.card_row;
                            data.card_lv = set.card_lv;
                            set.card_row = 0;
                            set.card_lv = 0;
                            break;
                        }
                    }
                }
            }
            UserWork.OnCardList(UserWork.Cards, false);
        }
    }

    /// <summary>
    /// set_list[0] is the target slot and the rest are materials. Each material adds its level, or
    /// 1 with add set to -1 when its index is past the slots, capped at 9: lv 3 + 2 + 4 gives 9.
    /// Materials are emptied and slots packed, then, when add ≥ 0, a new card of type add is placed
    /// in the first empty slot.
    /// </summary>
    public static void SynMapCard( int [] set_list, int add )
    {
        bool flag = false;
        for ( int i = 0, max = UserWork.Cards.Length; i < max; ++i ) {
            AGCard data = UserWork.Cards[i];
            //-------------------------
            // 合成先
            //-------------------------
            if ( i == set_list[0] ) {
                for ( int j = 1, max_ = set_list.Length; j < max_; ++j ) {
                    int add_card = 1;
                    int s_id = set_list[j];
                    if ( s_id < max ) {
                        add_card = UserWork.Cards[ s_id ].card_lv;
                    } else {
                        add = -1;
                    }
                    data.card_lv += add_card;
                    if ( data.card_lv > 9 ) {
                        data.card_lv = 9;
                    }
                }
                break;
            }
        }
        //-------------------------
        // 合成素材を消す
        //-------------------------
        for ( int i = 0, max = UserWork.Cards.Length; i < max; ++i ) {
            AGCard data_b = UserWork.Cards[i];
            for ( int j = 1, max_ = set_list.Length; j < max_; ++j ) {
                if ( i == set_list[j] ) {
                    data_b.card_id = 0;
                    data_b.card_row = 0;
                    data_b.card_lv = 0;
                    flag = true;
                    break;
                }
            }
        }

        //-------------------------
        // IDの整列
        //-------------------------
        if ( flag ) {
            for ( int i = 0, max = UserWork.Cards.Length; i < max; ++i ) {
                AGCard data = UserWork.Cards[i];
                data.card_id = i;
                if ( data.card_row == 0 ) {
                    for (int j = (i + 1); j < max; ++j) {
                        AGCard set = UserWork.Cards[j];
                        if (set.card_row != 0) {
                            //------------------------------
                            // 後ろの切り札を詰める
                            //------------------------------
                            data.card_row = set.card_row;
                            data.card_lv = set.card_lv;
                            set.card_row = 0;
                            set.card_lv = 0;
                            break;
                        }
                    }
                }
            }
            //-------------------------
            // 切り札発生
            //-------------------------
            if (add >= 0) {
                for (int i = 0, max = UserWork.Cards.Length; i < max; ++i) {
                    AGCard data = UserWork.Cards[i];
                    if (data.card_row == 0) {
                        data.card_row = add;
                        data.card_lv = 1;
                        AddTursampCardGet(i, add);
                        break;
                    }
                }
            }   
        }
        // Pushed even if no material slot matched.
        UserWork.OnCardList(UserWork.Cards, false);
        //-------------------------
        // 合成素材の一覧
        //-------------------------
        int[] s_list = new int[set_list.Length - 1];
        for (int i = 0, max = s_list.Length; i < max; ++i) {
            int j = set_list[i + 1];
            // 5はワイルドカード
            if (j == 5) {
                j = -1;
            }
            s_list[i] = j;
        }
        AddTursampCardMix( set_list[0], s_list );
    }

    /// <summary>
    /// Empties slot no after logging its use, moves cards down one slot at a time, pushes the list,
    /// then adds a card of type row through AddMapCard.
    /// </summary>
    public static void Syn6DelMapCard( int no, int row )
    {
        bool flag = false;
        for ( int i = 0, max = UserWork.Cards.Length; i < max; ++i ) {
            AGCard data = UserWork.Cards[i];
            //-------------------------
            // 対象のID
            //-------------------------
            if ( i == no ) {
                AddCardUseLog( no, data.card_row );
                data.card_id = 0;
                data.card_row = 0;
                data.card_lv = 0;
                flag = true;
                break;
            }
        }
        //-------------------------
        // IDの整列
        //-------------------------
        if ( flag ) {
            // One pass where each empty slot takes its right neighbour: [A,–,B,C] gives [A,B,–,C],
            // then [A,B,C,–].
            for ( int i = 0, max = UserWork.Cards.Length - 1; i < max; ++i ) {
                AGCard data = UserWork.Cards[i];
                data.card_id = i;
                if ( data.card_row == 0 ) {
                    AGCard set = UserWork.Cards[i + 1];
                    data.card_row = set.card_row;
                    data.card_lv = set.card_lv;
                    set.card_row = 0;
                }
            }
            UserWork.OnCardList(UserWork.Cards, false);
            AddMapCard(row, true);
        }
    }

    // アイテム使用の記録
    public static void AddItemUseLog( int id )
    {
        // Logs one item use for the current piece.
        if ( GL.m_map.m_item_use == null ) {
            Debug.LogError( "マップからの戦闘でない" );
            return;
        }
        //-------------------------
        AGItemUse item = null;
        item = new AGItemUse();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.item_id = id;
        item.exec_date = UserWork.GetGameTime();

        GL.m_map.m_item_use.Add( item );
    }

    /// <summary>
    /// Takes one from the first stack with this id when the count is above 0; item 7 is not logged.
    /// The list is only pushed when something changed.
    /// </summary>
    public static void SubMapItem( int no )
    {
        bool flag = false;
        for ( int i = 0, max = UserWork.RawItemList.Count; i < max; ++i ) {
            AGItem data = UserWork.RawItemList[i];
            if ( data.item_id == no ) {
                if ( data.count > 0 ) {
                    //------------------------
                    // 金属探知機は記録しない
                    //------------------------
                    if ( no != 7 ) {
                        AddItemUseLog( no );
                    }
                    //-------------------------
                    data.count--;
                    flag = true;
                }
                break;
            }
        }
        if ( flag ) {
            UserWork.OnItemList(UserWork.RawItemList.ToArray(), false);
        }
    }

    // 満タンサービスの記録
    public static void AddSpMaxShopUseLog()
    {
        // Logs a refill for the current piece; there is no null check, so it needs an active map
        // run.
        AGSpMax item = new AGSpMax();
        item.quest_map_mass_id = GL.m_map.m_select;

        GL.m_map.m_sp_max.Add( item );
    }

    // コンティニューの記録
    public static void AddContinueLog( int type, int pay_type, int value )
    {
        // Logs the continue type, payment type and amount for the current piece.
        if ( GL.m_map.m_continue == null ) {
            Debug.LogError( "マップからの戦闘でない" );
            return;
        }
        //-------------------------
        AGContinue item = null;
        item = new AGContinue();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.type = type;
        item.pay_type = pay_type;
        item.pay_value = value;
        item.exec_date = UserWork.GetGameTime();

        GL.m_map.m_continue.Add( item );
    }

    // ストーリードロップの記録
    public static void AddStoryDropLog( int a, int b, int c )
    {
        // Logs a story drop for the current piece; there is no null check.
        AGStoryDrop item = new AGStoryDrop();
        item.quest_map_mass_id = GL.m_map.m_select;
        item.occurrence = a;
        item.item_id = b;
        item.item_count = c;
        item.exec_date = UserWork.GetGameTime();

        GL.m_map.m_story_drop.Add( item );
    }

    // パーティのキャラのレベルと経験値をパーツ一覧に反映する
    public static void UpdateChara()
    {
        // Copies level and exp from each team member's character data into the part whose serial
        // equals that member number.
        int len = UserWork.CurrentTeam.member.Length;
        foreach ( AGParts data in UserWork.RawPartsList ) {
            for ( int i = 0; i < len; ++i ) {
                int no = UserWork.CurrentTeam.member[i];
                if ( data.user_item_serial == no ) {
			        valnetor.GDChara chara_data = new valnetor.GDChara(no);
                    data.item_lv = chara_data.Level;
                    data.item_exp = chara_data.Experience;
                    break;
                }
            }
        } 
        UserWork.OnPartsList(UserWork.RawPartsList.ToArray (), false);
    }
    #endregion

    #region Map Tutorial
    // チュートリアル ボタンの案内
    IEnumerator UpdateTutorial( Menu.TUTORIAL_BTN btn )
    {
        // Covers the screen in grey on USER_8 with its own camera, waits until the guided button
        // is pressed (Menu resets m_tutorial_btn), then shows the arrow at that button's offset
        // for 2 seconds.
        float tutorial_x = 0;
        float tutorial_y = 0;

        Camera cam = GL.AddCameraUiEx( string.Empty, LAYER.USER_8 );
        cam.depth = 13;

        FadeManager.PlayGray( 3.0f, LAYER.USER_8, 100.0f );
        switch ( btn ) {
        case Menu.TUTORIAL_BTN.MAP_CLEAR_LEFT :
            tutorial_x = -150;
            tutorial_y = 175;
            break;
        }

        Menu.m_tutorial_btn = btn;
        //------------------------
        // ボタンが押されるのを待つ
        //------------------------
        while ( Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE ) {
            yield return 0;
        }
        m_tutorial_obj.SetPos(tutorial_x, tutorial_y);
        m_tutorial_obj.SetVisible( true, false );
        m_tutorial_obj.SetLayer( LAYER.USER_8 );
        yield return new WaitForSeconds( 2 );

        m_tutorial_obj.SetVisible( false, false );

        //------------------------------
        // 強制的にレイヤーを戻してみる
        //------------------------------
        if (Menu.m_tutorial_obj != null && Menu.m_tutorial_obj_layer != null) {
            for (int i = 0, max = Menu.m_tutorial_obj.Count; i < max; ++i) {
                UT.SetLayer( Menu.m_tutorial_obj[i], Menu.m_tutorial_obj_layer[i] );
            }
            Menu.m_tutorial_obj.Clear();
            Menu.m_tutorial_obj = null;
            Menu.m_tutorial_obj_layer.Clear();
            Menu.m_tutorial_obj_layer = null;
        }

        FadeManager.EndGray();
        if ( cam != null ) {
            GL.DeleteCameraEx( cam );
            cam = null;
        }
    }

    // チュートリアル 矢印を一定時間表示
    IEnumerator UpdateTutorialArrow( Vector3 pos )
    {
        // Shows the arrow at a screen position for 2 seconds.
        m_tutorial_obj.SetPos( pos );
        m_tutorial_obj.SetVisible( true, false );
        yield return new WaitForSeconds( 2.0f );
        m_tutorial_obj.SetVisible( false, false );
    }

    // チュートリアル 完了を待つ
    IEnumerator MoveTutorialArrow()
    {
        // Keeps the menu UI updating until Menu reports the step done, then lifts the touch limit.
        Menu.m_tutorial_break = false;
        while ( Menu.m_tutorial_break == false ) {
            m_ui_map.update();
            yield return 0;
        }
        InputManager.ResetTouchObjChk();
    }

    IEnumerator MoveTutorialArrow( LAYER layer, float x, float y, float z = 0.0f, float r_z = 0.0f )
    {
        // Keeps the menu UI updating until the step ends. The arrow appears once at (x, y, z)
        // turned r_z, after Menu clears the guided button, and Menu's arrow_ex flag hides it.
        bool mission = false;
        Menu.m_tutorial_break = false;
        Menu.m_tutorial_arrow_ex = false;
        while ( Menu.m_tutorial_break == false ) {
            m_ui_map.update();
            if ( mission == false ) {
                if ( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.NONE ) {
                    mission = true;
                    if ( layer != LAYER.NONE ) {
                        m_tutorial_obj.SetLayer( layer );
                    }
                    m_tutorial_obj.SetPos( x, y, z );
                    m_tutorial_obj.SetRotZ( r_z );
                    m_tutorial_obj.SetVisible( true, false );
                }
            }
            if ( Menu.m_tutorial_arrow_ex ) {
                Menu.m_tutorial_arrow_ex = false;
                m_tutorial_obj.SetVisible( false, false );
            }
            yield return 0; 
       }
        m_tutorial_obj.SetVisible( false, false );
        InputManager.ResetTouchObjChk();
    }

    // チュートリアル マスに注目させる
    IEnumerator UpdateTutorialFocus( int idx, bool tank )
    {
        // Highlights a piece (and the tank if asked) while the arrow points at it for 2 seconds,
        // then puts everything back.
        StartTutorialFocus( idx, tank );
        yield return StartCoroutine( UpdateTutorialArrow( (Vector3)GetMassPos( idx ) ) );
        EndTutorialFocus();
    }

    void StartTutorialFocus( int idx, bool tank )
    {
        // Moves the piece (and tank) to layers USER_9/USER_10 and adds cameras that copy the map
        // cameras but also draw those layers. The grey overlay on USER_1 then leaves them bright.
        // The old layers and the cameras are stored for EndTutorialFocus.
        GameObject2 obj = m_piece_list[ idx ].m_obj;
        LAYER piece_layer = LAYER.USER_9;
        LAYER tank_layer = LAYER.USER_10;
        LAYER ui_layer = LAYER.USER_11;
        Camera cam_btl = null;
        LAYER save_tank_layer = LAYER.NONE;

        Camera cam = GL.AddCameraEx();
        cam.transform.position = m_cam_map.transform.position;
        cam.nearClipPlane = m_cam_map.nearClipPlane;
        cam.fieldOfView = m_cam_map.fieldOfView;
        cam.farClipPlane = m_cam_map.farClipPlane;
        // Turns on the culling bit of the focus layer.
        cam.cullingMask |= 1 << (int)piece_layer;
        if ( tank ) {
            cam_btl = GL.AddCameraEx();
            cam_btl.transform.position = m_cam_btl.transform.position;
            cam_btl.nearClipPlane = m_cam_btl.nearClipPlane;
            cam_btl.fieldOfView = m_cam_btl.fieldOfView;
            cam_btl.farClipPlane = m_cam_btl.farClipPlane;
            cam_btl.cullingMask |= 1 << (int)tank_layer;
        }
        Camera cam_ui = GL.AddCameraUiEx( string.Empty, ui_layer );
        FadeManager.PlayGray( 3.0f, LAYER.USER_1, -200.0f );
        LAYER save_piece_layer = obj.GetLayer();
        obj.SetLayer( piece_layer );
        if ( tank ) {
            save_tank_layer = m_tank_obj.GetLayer();
            m_tank_obj.SetLayer( tank_layer );
        }
        m_focus_idx = idx;
        m_focus_tank = tank;
        m_cam_tutorial = cam;
        m_cam_tutorial_btl = cam_btl;
        m_cam_tutorial_ui = cam_ui;
        m_save_piece_layer = save_piece_layer;
        m_save_tank_layer = save_tank_layer;
        m_tutorial_obj.SetLayer( ui_layer );
    }

    void EndTutorialFocus()
    {
        // Removes the overlay, puts the saved layers back, and deletes every focus camera that was
        // made.
        GameObject2 obj = m_piece_list[ m_focus_idx ].m_obj;
        FadeManager.EndGray();
        obj.SetLayer( m_save_piece_layer );
        if ( m_focus_tank ) {
            m_tank_obj.SetLayer( m_save_tank_layer );
        }
        if ( m_cam_tutorial != null ) {
            GL.DeleteCameraEx( m_cam_tutorial );
            m_cam_tutorial = null;
        }
        if ( m_cam_tutorial_btl != null ) {
            GL.DeleteCameraEx( m_cam_tutorial_btl );
            m_cam_tutorial_btl = null;
        }
        if ( m_cam_tutorial_ui != null ) {
            GL.DeleteCameraEx( m_cam_tutorial_ui );
            m_cam_tutorial_ui = null;
        }
    }
    #endregion
}
