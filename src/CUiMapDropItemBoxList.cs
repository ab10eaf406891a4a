/*
 * Builds and runs a result screen that shows the items dropped by enemies on the map as boxes, ten
 * per page in two rows of five, leaving out items whose IsSM_DOUGU check is true. initialize
 * snapshots the drops, marks first-time items, loads assets and picks one of two flows; update
 * must then run each frame and dispatches on m_mode, while open_mode advances a numbered sub-state
 * in m_open_mode. In the garage flow the boxes of a page open one after another, first-time items
 * get a full-screen reveal with rarity-dependent effects and a model or portrait, and afterwards
 * boxes can be tapped for details or the next page requested; the other flow only browses pages. A
 * texture that is not ready diverts update to TEX_LOAD, after which the same sub-state runs again.
 * release frees boxes, textures, models and files, and is_open_end reports when the final state
 * has been reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class CUiMapDropItemBoxList {
    //--------------------------------------------------

    // 全ドロップ数
    private int m_lootCount = 0;

    // リストの数
    private int m_total_page;

    // 現在描画しているボックスの数
    private int m_draw_box_loop;

    // 現在のページ
    private int m_current_page;

    // ページ番号
    private int m_page_idx;

    // ガチャ風結果画面のウィンドウ
    private CUiMapResultDropItemWindow m_garage_next_btn;

    // 通常結果画面のウィンドウ
    private CUiMapDropItemWindow m_next_btn;

    // 前へ戻るボタン
    private CUiBack m_window_back_btn;

    // 単純表示用のオブジェクト
    private CUiMapDropItemBox[] m_boxes;

    // 開けるオブジェクト及びアイテム一覧の取得にのみ使用
    private LootData[] m_loot_data;

    // ガチャUIのオブジェクト
    private GameObject2 m_gacha_list;

    // ガチャUIのエフェクト
    private GameObject2[] m_gacha_children;

    // 初取得アイコン
    private GameObject2[] m_get_item_box_item_icon;

    // 取得アイテム情報
    private UiGarageGachaResultPartsInfo m_garage_page;

    // 戦車
    private CUiTank m_tank;

    // キャラ画像
    private GameObject2 m_gacha_msg_logo;

    // 戦車以外の表示物
    private CUiParts m_poster_parts;

    // 戦利品なしの画像
    private GameObject2 m_gacha_msg_back;

    // 戦利品なしの時に使うダミー
    private GameObject2[] m_gacha_msg_list;

    // 選択されたアイテムID
    private int m_get_item_id;

    // 開封の進行状態
    private int m_open_mode;

    // 待ちフレーム
    private int m_draw_wait;

    // 表示レイヤー
    private LAYER m_layer;
    /// <summary>
    /// Boxes, icons and message objects go on m_layer, while item layers, the info panel and the
    /// portrait go on m_next_layer.
    /// </summary>
    private LAYER m_next_layer;

    private bool m_is_garage;
    /// <summary>
    /// Returned by is_open_end; it is set once the last page is done, the no-drop message is shown,
    /// or touch id 24 is pressed while browsing.
    /// </summary>
    private bool m_is_open_draw;

    //--------------------------------------------------
    // レア度毎のテクスチャパス
    private string[] m_flash_b_list = new string[5];
    /// <summary>
    /// Each array has one slot per rarity texture index, with slot = GetTexIdx() - 1. load_mode
    /// fills the slots only for rarities present in the drops, so the other slots stay null.
    /// </summary>
    private string[] m_flash_slide_list = new string[5];
    private string[] m_flash03_list = new string[5];
    private string[] m_item_get_list = new string[5];

    /// <summary>
    /// Each load call in load_mode adds one entry to these lists, so that release can free every
    /// load it made.
    /// </summary>
    private List<string> m_file_list = new List<string>();
    private List<int> m_tank_list = new List<int>();

    //--------------------------------------------------
    private int m_mode;

    /// <summary>
    /// update acts only on LOAD, NORMAL, OPEN and TEX_LOAD; in OPEN_END or RELEASE it does nothing.
    /// </summary>
    private enum MODE: int {
        LOAD,       // 読み込み中
        NORMAL,     // 通常状態
        OPEN,       // 開封モード
        OPEN_END,   // 開封終了
        TEX_LOAD,   // テクスチャ読み込み
        RELEASE,    // リリース処理

    };

    /// <summary>
    /// Each value is the slot in m_gacha_children for the child object found by name in
    /// load_mode_garage; MAX gives the array length.
    /// </summary>
    private enum GATYA_CHILD_ID: int {
        BG,
        TAKOON,
        TAKION_FLASH,
        LIGHT_BALL_BODY,
        LIGHT_BALL01,
        LIGHT_BALL02,
        LIGHT_BALL03,
        LIGHT_BALL04,
        RANK_NAME,
        RANK_NAME2,
        RANK_NAME3,
        RANK_NAME4,
        FLASH,
        TEXT_WINDOW,
        ITEM_FRAME_BACK,
        BG_ITEM_GET,
        ITEM_GET_FLASH_A,
        ITEM_GET_FLASH_B,
        ITEM_GET_FLASH_C,
        FONT_ITEM_NAME,
        FONT_BACK,
        KIRA,
        KIRA2,
        KIRA3,
        KIRA4,
        KIRA_LINE,
        KIRA_HEX,
        MAX,
    };

    //--------------------------------------------------
    // 初期化
    public void initialize( LAYER org_layer
        , LAYER next_layer
        , bool is_garage
        ) {

        // The first pass only counts the drops that are kept, so the LootData array can be sized
        // before it is filled.
        m_lootCount = 0;
        foreach( AGEnemyDropResult info in GL.m_map.m_enemy_drop_result ) {
            if( new GDCItemData( info.item_id ).IsSM_DOUGU() ) {
                continue;
            }
            ++m_lootCount;
        }
        if( m_lootCount == 0 ) {
            m_total_page = 1;
        } else {
            // Example: 23 kept drops gives 23 / 10 = 2, plus 1 for the remainder 3, so 3 pages;
            // exactly 20 gives 2 pages.
            m_total_page = m_lootCount / 10 + ( m_lootCount % 10 > 0 ? 1 : 0 );
        }

        // 全部
        m_loot_data = new LootData[m_lootCount];
        // The second pass must skip exactly the same drops as the first pass, so that cnt ends
        // equal to m_lootCount and every slot is filled.
        int cnt = 0;
        foreach( AGEnemyDropResult info in GL.m_map.m_enemy_drop_result ) {
            if( new GDCItemData( info.item_id ).IsSM_DOUGU() ) {
                continue;
            }
            m_loot_data[cnt] = new LootData( info.item_id );
            ++cnt;
        }

        // Must run after the array is complete; it clears is_first on repeated item ids.
        adjust_first_data();

        // 変数の初期化
        m_page_idx = 0;
        m_current_page = 0;
        m_open_mode = 0;
        m_get_item_id = -1;

        m_layer = org_layer;
        m_next_layer = next_layer;
        m_is_garage = is_garage;
        m_is_open_draw = false;

        // The set of files depends on whether anything dropped, and release frees the same set by
        // testing m_lootCount again.
        if( m_is_garage ) {
            if( m_lootCount == 0 ) {
                CUiManager.load_file( "map_tanchiki_shippai" );
            } else {
                CUiManager.load_file( "gacha_ensyutu" );
                CUiManager.load_file( "gacha_ensyutu_kekka01_image" );
                CUiManager.load_file( "icon_listicon" );
            }

            m_garage_page = new UiGarageGachaResultPartsInfo();
            m_garage_page.initialize( m_next_layer );

            m_garage_next_btn = new CUiMapResultDropItemWindow();
            m_garage_next_btn.initialize( org_layer );

            // Queues the rarity textures, models and portraits for loading; MODE.LOAD then waits
            // in load_mode_garage until loading has finished.
            load_mode();

            // 状態設定
            m_mode = (int)MODE.LOAD;
        }
        else {
            // The browsing flow needs no loading, so it goes straight to OPEN, where state 0 waits
            // for this window to finish.
            m_next_btn = new CUiMapDropItemWindow();
            m_next_btn.initialize( org_layer );
            m_next_btn.set_current_page( 1 );
            m_next_btn.set_max_page( m_total_page );

            m_window_back_btn = new CUiBack();
            m_window_back_btn.initialize();
            m_window_back_btn.set_layer( org_layer );

            // 状態設定
            m_mode = (int)MODE.OPEN;
        }
    }

    //--------------------------------------------------
    // リリース
    public void release() {
        // Only the current page's boxes remain here, because earlier pages were released in states
        // 11/12 or 15 when the page changed.
        if( m_boxes != null ) {
            int i = 0;
            int max_id = m_boxes.Length;
            while( i < max_id ) {
                m_boxes[i].release();

                ++i;
            }
        }

        if( m_is_garage ) {
            // Frees every rarity slot of the four texture path arrays that load_mode filled.
            for( int i = 0; i < m_flash_b_list.Length; ++i ) {
                CUiManager.release_file_tex( m_flash_b_list[i] );
                CUiManager.release_file_tex( m_flash_slide_list[i] );
                CUiManager.release_file_tex( m_flash03_list[i] );
                CUiManager.release_file_tex( m_item_get_list[i] );
            }
            foreach( var path in m_file_list ) {
                CUiManager.release_file_tex( path );
            }
            foreach( var id in m_tank_list ) {
                CUiManager.release_file_tank_direct( id );
            }

            if( m_gacha_list != null ) {
                m_gacha_list.Delete();
            }

            if( m_gacha_msg_back != null ) {
                m_gacha_msg_back.Delete();
            }
            
            // Matches the "parts" pack load at the end of load_mode.
            CUiManager.release_file_pack( "parts" );
            if( m_lootCount == 0 ) {
                CUiManager.release_file( "map_tanchiki_shippai" );
            } else {
                CUiManager.release_file( "gacha_ensyutu" );
                CUiManager.release_file( "gacha_ensyutu_kekka01_image" );
                CUiManager.release_file( "icon_listicon" );
            }

            m_garage_page.rerease();
            m_garage_next_btn.release();

            if( m_gacha_msg_logo != null ) {
                m_gacha_msg_logo.Delete();
            }

            if( m_get_item_box_item_icon != null ) {
                int i = 0;
                int max_id = m_get_item_box_item_icon.Length;
                while( i < max_id ) {
                    if( m_get_item_box_item_icon[i] != null ) {
                        m_get_item_box_item_icon[i].Delete();
                    }
                    ++i;
                }
            }
        }
        else {
            // In the browsing flow only the two windows own resources here.
            m_next_btn.release();
            m_window_back_btn.release();
        }
    }

    //--------------------------------------------------
    // ファイル読み込み
    private void load_mode() {
        string resource_root = "ui_tex/gacha/";

        // For each drop, records the effect texture paths for its rarity and preloads its model or
        // portrait; rarities that repeat overwrite the same slot with the same path.
        for( int i = 0, count = m_loot_data.Length; i < count; ++i ) {
            GDCItemData item = m_loot_data[i].item;
            int rare_texture_idx = m_loot_data[i].GetTexIdx();
            int list_idx = rare_texture_idx - 1;

            // Example: GetTexIdx() of 3 writes to slot 2 the path ending "ef05_flash_b_03",
            // because the int is appended after "_0".
            m_flash_b_list[list_idx] = resource_root + "ef05_flash_b_0" + rare_texture_idx;
            m_flash_slide_list[list_idx] = resource_root + "ef05_flash_slide_0" + rare_texture_idx;
            m_flash03_list[list_idx] = resource_root + "ef08_flash03_b_0" + rare_texture_idx;
            m_item_get_list[list_idx] = resource_root + "BG_item_get_0" + rare_texture_idx;

            // 3Dロード
            if( item.IsST_SYASI() ) {
                // 車両
                int id = item.GetST_SYASI().Model();
                CUiManager.load_file_tank_direct( id );
                m_tank_list.Add( id );
            }
            else if( item.IsCHARA() ) {
                // オペレーター
                string path = UT.GetCharaBigPath2( item.GetCHARACTER().pic );
                // Two character images are loaded: the large path and the 2D path; states 3 and
                // 16/17 create the full portrait from the 2D path.
                CUiManager.load_file_tex( path );
                m_file_list.Add( path );

                path = UT.GetChara2DPath( item.GetCHARACTER().pic );
                CUiManager.load_file_tex( path );
                m_file_list.Add( path );
            }
        }

        // 物置
        CUiManager.load_file_pack( "parts" );
    }

    //--------------------------------------------------
    // 共有テクスチャ配布用
    public Texture2D create_texture( string path ) {
        // open_mode treats a null result as a texture that has not been loaded yet and calls
        // pre_open_mode to load it.
        return CUiManager.create_texture( path );
    }

    //--------------------------------------------------
    // 更新
    public void update() {
        // Called once per frame; each mode handler decides whether to advance.
        switch( m_mode ) {
        case (int)MODE.LOAD:
            load_mode_garage();
            break;

        case (int)MODE.NORMAL:
            normal_mode();
            break;

        case (int)MODE.OPEN:
            open_mode();
            break;

        case (int)MODE.TEX_LOAD:
            // m_open_mode is left untouched, so the sub-state that asked for the textures runs
            // again and now finds them.
            if( CUiManager.is_file_load_end() ) {
                m_mode = (int)MODE.OPEN;
            }
            break;
        }
    }

    //--------------------------------------------------
    private void load_mode_garage() {
        // Waits for every file queued in initialize and load_mode before creating any objects from
        // them.
        if( CUiManager.is_file_load_end() == false ) {
            return;
        }

        // Without drops, only the failure message object is built; it stays hidden until state 0
        // shows it.
        if (m_lootCount == 0) {
            m_gacha_msg_back = CUiManager.create_object("map_tanchiki_shippai");
            m_gacha_msg_list = new GameObject2[2];
            // Hides the "tanchi_shippai" child and rewrites the "text_shippai" text, so that only
            // the no-drop text appears.
            UT.SetVisible(m_gacha_msg_back.FindObject("tanchi_shippai"), false);
            GameObject target_game_object;
            var t = Text.Find( m_gacha_msg_back, "text_shippai" );
            t.SetText("戦利品なし");
            target_game_object = m_gacha_msg_back.FindObject("text_shippai");

            m_gacha_msg_list[0] = new GameObject2(target_game_object);
            m_gacha_msg_list[0].SetVisible(false, false);

            target_game_object = m_gacha_msg_back.FindObject("sistmmess_map_tanchiki");
            m_gacha_msg_list[1] = new GameObject2(target_game_object);

            m_gacha_msg_list[1].SetAnimClip("Take 001", false);

            m_gacha_msg_back.SetVisible(false, false);
            m_gacha_msg_back.SetLayer(m_layer);
        }
        else {
            m_gacha_list = CUiManager.create_object("gacha_ensyutu");

            // If the object could not be created yet, the method returns while still in LOAD, so
            // the next frame tries again.
            if( m_gacha_list == null ) {
                return;
            }

            m_gacha_list.SetLayer( LAYER.USER_4 );

            // FindList.Set puts each named child into the slot given by its id, so the list below
            // must use the enum values.
            m_gacha_children = new GameObject2[(int)GATYA_CHILD_ID.MAX];
            FindList.Set( m_gacha_list, ref m_gacha_children, new FindList[]{
                new FindList( (int)GATYA_CHILD_ID.BG, "BG_gacha_ensyutu" ),
                new FindList( (int)GATYA_CHILD_ID.TAKOON, "takion_teleporter" ),
                new FindList( (int)GATYA_CHILD_ID.TAKION_FLASH, "takion_teleporter_flash" ),
                new FindList( (int)GATYA_CHILD_ID.LIGHT_BALL_BODY, "light_vanish" ),
                new FindList( (int)GATYA_CHILD_ID.LIGHT_BALL01, "light_ball01" ),
                new FindList( (int)GATYA_CHILD_ID.LIGHT_BALL02, "light_ball02" ),
                new FindList( (int)GATYA_CHILD_ID.LIGHT_BALL03, "light_ball03" ),
                new FindList( (int)GATYA_CHILD_ID.LIGHT_BALL04, "light_ball04" ),
                new FindList( (int)GATYA_CHILD_ID.RANK_NAME, "kakimozi_item_rank01" ),
                new FindList( (int)GATYA_CHILD_ID.RANK_NAME2, "kakimozi_item_rank02" ),
                new FindList( (int)GATYA_CHILD_ID.RANK_NAME3, "kakimozi_item_rank03" ),
                new FindList( (int)GATYA_CHILD_ID.RANK_NAME4, "kakimozi_item_rank04" ),
                new FindList( (int)GATYA_CHILD_ID.FLASH, "ef_flash_launch" ),
                new FindList( (int)GATYA_CHILD_ID.TEXT_WINDOW, "window_text_gacha" ),
                new FindList( (int)GATYA_CHILD_ID.ITEM_FRAME_BACK, "itemframe_back"),
                new FindList( (int)GATYA_CHILD_ID.BG_ITEM_GET, "BG_item_get" ),
                new FindList( (int)GATYA_CHILD_ID.ITEM_GET_FLASH_A, "item_get_flash_a" ),
                new FindList( (int)GATYA_CHILD_ID.ITEM_GET_FLASH_B, "item_get_flash_b" ),
                new FindList( (int)GATYA_CHILD_ID.ITEM_GET_FLASH_C, "item_get_flash_c" ),
                new FindList( (int)GATYA_CHILD_ID.FONT_ITEM_NAME, "font_item_name" ),
                new FindList( (int)GATYA_CHILD_ID.FONT_BACK, "systemfont_back" ),
                new FindList( (int)GATYA_CHILD_ID.KIRA, "effect_particle_gacha_kira_01" ),
                new FindList( (int)GATYA_CHILD_ID.KIRA2, "effect_particle_gacha_kira_02" ),
                new FindList( (int)GATYA_CHILD_ID.KIRA3, "effect_particle_gacha_kira_03" ),
                new FindList( (int)GATYA_CHILD_ID.KIRA4, "effect_particle_gacha_kira_04" ),
                new FindList( (int)GATYA_CHILD_ID.KIRA_LINE, "effect_particle_gacha_line" ),
                new FindList( (int)GATYA_CHILD_ID.KIRA_HEX, "effect_particle_gacha_hexagon_01" ),
            } );
            // Every effect starts hidden; state 3 shows only the effects that match the item's
            // rarity.
            foreach( GameObject2 e in m_gacha_children ) {
                e.SetVisible( false, false );
            }

            m_garage_next_btn.set_current_page( 1 );
            m_garage_next_btn.set_max_page( m_total_page );

            // The portrait holder is kept hidden on the item layer until a character item is
            // revealed.
            m_gacha_msg_logo = CUiManager.create_object("gacha_ensyutu_kekka01_image");
            if (m_gacha_msg_logo != null) {
                m_gacha_msg_logo.SetLayer( m_next_layer );
                m_gacha_msg_logo.SetVisible(false, false);
            }
        }

        // Both branches end in OPEN; there open_mode begins at state 0.
        m_mode = (int)MODE.OPEN;
    }

    //--------------------------------------------------
    // ノーマルモード
    private void normal_mode() {

    }

    //--------------------------------------------------
    // 開封時
    private void open_mode() {
        // Each call runs at most one state step. A state that is waiting returns and is tried
        // again next frame, and a state that finishes sets the next m_open_mode.
        switch( m_open_mode ) {
        case 0:
            //納品結果画面で結果を表示するので、自分の上にある納品結果画面を閉じるのを待つ
            if( m_is_garage ) {
                if( m_garage_next_btn.start_end == false ) {
                    return;
                }

                // 物がない場合
                if( m_lootCount == 0 ) {
                    m_gacha_msg_back.SetVisible(true, false);
                    m_gacha_msg_list[1].SetVisible(false, false);
                    m_gacha_msg_list[0].SetVisible(true, false);

                    m_is_open_draw = true;

                    m_open_mode = 12;
                    m_garage_next_btn.set_visible_garage_btn(true);
                    return;
                }
            }
            else {
                if( m_next_btn != null ) {
                    if( m_next_btn.IsEnd == false ) {
                        return;
                    }
                }
            }

            // 描画数調整
            int loop_max = m_lootCount - m_page_idx * 10;
            if( loop_max > 10 ) {
                loop_max = 10;
            }

            // ツリー作成
            m_draw_box_loop = loop_max;
            m_boxes = new CUiMapDropItemBox[m_draw_box_loop];
            m_get_item_box_item_icon = new GameObject2[m_draw_box_loop];

            // Slots 0 to 4 form the top row at y 100 and slots 5 to 9 the bottom row at y -70,
            // with x running from -360 to 360 in steps of 180.
            int[] pos_x = new int[] { -360, -180, 0, 180, 360, -360, -180, 0, 180, 360 };
            int[] pos_y = new int[] { 100, 100, 100, 100, 100, -70, -70, -70, -70, -70 };

            int idx = 0;

            for( int i = 0; i < m_draw_box_loop; ++i ) {
                int refer_num = i + m_page_idx*10;

                idx = i;

                int px = pos_x[idx];
                int py = pos_y[idx];
                // When fewer than 6 drops exist in total they fit in one row, so the row is
                // centred at y 0.
                if( m_lootCount < 6 ) {
                    py = 0;
                }
                // Example: browsing flow with 3 drops gives y = 0 - 50 = -50; with 8 drops the
                // bottom row sits at -120.
                if( m_is_garage == false ) {
                    py -= 50;
                }

                m_boxes[idx] = new CUiMapDropItemBox(m_is_garage);
                m_boxes[idx].initialize( m_loot_data[refer_num].item_id );
                m_boxes[idx].set_pos( (float)px, (float)py );
                m_boxes[idx].set_layer( m_layer );
                m_boxes[idx].set_item_layer( m_next_layer );

                // The first-time icon is placed at the box's x and y with z -120 and starts
                // hidden; state 7 shows it once that box has been opened.
                if( m_is_garage && m_loot_data[refer_num].is_first ) {
                    if( m_loot_data[refer_num].item.IsSM_DOUGU() == false ) {
                        GameObject2 go = CUiManager.create_object( "icon_listicon" );
                        go.SetLayer( m_layer );
                        go.SetVisible( false,false );
                        go.SetPos( px, py, -120.0f );

                        m_get_item_box_item_icon[idx] = go;
                    }
                }
            }

            m_open_mode = 1;

            break;

        case 1:
            // Waits until every box on the page reports that it has been created.
            for( int i = 0, box_count = m_boxes.Length; i < box_count; ++i ) {
                if( m_boxes[i].is_create() == false ) {
                    return;
                }
            }

            // The garage flow starts opening at the box index held in m_current_page, while the
            // browsing flow goes to page navigation.
            if( m_is_garage ) {
                m_open_mode = 2;
            }
            else {
                m_open_mode = 14;
            }

            break;

        case 2:
            // Opens the current box and plays one sound for rarity below 4 and another for rarity
            // 4 or above.
            m_boxes[m_current_page].set_open();

            if( m_loot_data[m_current_page + m_page_idx * 10].item.RareLevel < 4 ) {
                SoundManager.RawPlaySE( SPKG_L.medal61 );
            }
            else {
                SoundManager.RawPlaySE( SPKG_L.light_the5_respon );
            }

            // The 5-frame wait lets the box open before state 3 decides whether a reveal follows.
            m_draw_wait = 5;
            m_open_mode = 3;

            break;

        case 3:
            // The pre-decrement means 5 calls pass before the code below runs.
            if( --m_draw_wait > 0 ) {
                return;
            }

            // Only the first occurrence of an item not already in UserWork.ItemZukan gets the full
            // reveal; any other box skips to state 9.
            if( m_loot_data[m_current_page + m_page_idx * 10].is_first == false ) {
                m_open_mode = 9;
                return;
            }

            if( m_loot_data[m_current_page + m_page_idx*10].item.IsSM_DOUGU() ) {
                m_open_mode = 9;
                return;
            }

            int rare = m_loot_data[m_current_page + m_page_idx*10].item.RareLevel;
            int rare_textureed = m_loot_data[m_current_page + m_page_idx * 10].GetTexIdx();

            //tex preload
            if( create_texture( m_flash_b_list[rare_textureed - 1] ) == null ) {
                string[] dummy2 = new string[4];
                dummy2[0] = m_flash_b_list[rare_textureed - 1];
                dummy2[1] = m_flash_slide_list[rare_textureed - 1];
                dummy2[2] = m_flash03_list[rare_textureed - 1];
                dummy2[3] = m_item_get_list[rare_textureed - 1];
                pre_open_mode( dummy2 );
                break;
            }

            SoundManager.RawPlaySE( SPKG_L.nc181396 );

            GameObject2 font_back = m_gacha_children[(int)GATYA_CHILD_ID.FONT_BACK];
            if( font_back != null ) {
                font_back.SetVisible( true, false );
                font_back.SetPosZ( -100.0f );
            }

            bool call_rank_flash = false;
            bool call_item_get_flash = false;
            bool call_star = false;

            // レアリティー毎に変更
            switch( rare ) {
            case 2:
            case 3:
                call_rank_flash = true;
                call_star = true;
                break;

            case 4:
                call_rank_flash = true;
                call_item_get_flash = true;
                call_star = true;
                break;

            default:
                break;
            }

            if( call_rank_flash ) {
                GameObject2 rank = m_gacha_children[(int)GATYA_CHILD_ID.ITEM_GET_FLASH_A];
                if( rank != null ) {
                    Texture2D magenta_bg_texture = create_texture( m_flash_b_list[rare_textureed - 1] );
                    Texture2D slide_texture = create_texture( m_flash_slide_list[rare_textureed - 1] );
                    // Replaces the textures on the two named children with the textures for this
                    // rarity before the animation plays.
                    foreach( Transform child in rank.m_obj.GetComponentsInChildren<Transform>() ) {
                        GameObject go = child.gameObject;
                        if( go.name == "ef05_flash_g" ) {
                            UT.SetTexture( go, magenta_bg_texture );
                        }
                        else if( go.name == "ef05_flash_slide_g" ) {
                            UT.SetTexture( go, slide_texture );
                        }
                    }
                    rank.SetAnimClip( "Take 001", false );
                    rank.SetVisible( true, false );
                }
            }

            if( call_item_get_flash ) {
                GameObject2 item_get_flash_fx = m_gacha_children[(int)GATYA_CHILD_ID.ITEM_GET_FLASH_B];
                if( item_get_flash_fx != null ) {
                    item_get_flash_fx.SetAnimClip( "Take 001", false );
                    item_get_flash_fx.SetVisible( true, false );
                }
            }

            if( call_star ) {
                GameObject2 star_line = m_gacha_children[(int)GATYA_CHILD_ID.ITEM_GET_FLASH_C];
                if( star_line != null ) {
                    Texture2D star_item_get_stripe_texture = create_texture( m_flash03_list[rare_textureed - 1] );
                    foreach( Transform child in star_line.m_obj.GetComponentsInChildren<Transform>() ) {
                        GameObject go = child.gameObject;
                        // D2 pads i to two digits, so i = 1 matches "ef08_flash03_b001_g" and i =
                        // 11 matches "ef08_flash03_b011_g".
                        for( int i = 1; i <= 11; ++i ) {
                            if( go.name == "ef08_flash03_b0" + string.Format( "{0:D2}", i ) + "_g" ) {
                                UT.SetTexture( go, star_item_get_stripe_texture );
                            }
                        }
                    }

                    star_line.SetAnimClip( "Take 001", false );
                    star_line.SetVisible( true, false );
                }
            }

            GameObject2 rank_name;
            GameObject2 rank_name_particle;
            // Picks the rank caption and its particle by rarity; rarity 4 also starts the line and
            // hexagon particles, and any rarity outside 2 to 4 uses the first caption.
            switch( rare )
            {
            case 2:
                rank_name = m_gacha_children[(int)GATYA_CHILD_ID.RANK_NAME2];
                rank_name_particle = m_gacha_children[(int)GATYA_CHILD_ID.KIRA2];
                break;

            case 3:
                rank_name = m_gacha_children[(int)GATYA_CHILD_ID.RANK_NAME3];
                rank_name_particle = m_gacha_children[(int)GATYA_CHILD_ID.KIRA3];
                break;

            case 4:
                GameObject2 kakimozi_item_lb = m_gacha_children[(int)GATYA_CHILD_ID.KIRA_LINE];
                if( kakimozi_item_lb != null ) {
                    kakimozi_item_lb.PlayParticle();
                    kakimozi_item_lb.SetVisible( true, false );
                }
                GameObject2 kakimozi_item_he = m_gacha_children[(int)GATYA_CHILD_ID.KIRA_HEX];
                if( kakimozi_item_he != null ) {
                    kakimozi_item_he.PlayParticle();
                    kakimozi_item_he.SetVisible( true, false );
                }
                rank_name = m_gacha_children[(int)GATYA_CHILD_ID.RANK_NAME4];
                rank_name_particle = m_gacha_children[(int)GATYA_CHILD_ID.KIRA4];
                break;

            default:
                rank_name = m_gacha_children[(int)GATYA_CHILD_ID.RANK_NAME];
                rank_name_particle = m_gacha_children[(int)GATYA_CHILD_ID.KIRA];
                break;
            }
            if( rank_name != null ) {
                rank_name.SetAnimClip( "Take 001", false );
                rank_name.SetVisible( true, false );
            }
            if( rank_name_particle != null ) {
                rank_name_particle.PlayParticle();
                rank_name_particle.SetVisible( true, false );
            }

            GameObject2 item_get_flash_stance = m_gacha_children[(int)GATYA_CHILD_ID.BG_ITEM_GET];
            if( item_get_flash_stance != null ) {
                Texture2D stance_texture = create_texture( m_item_get_list[rare_textureed - 1] );
                // Only the first child named "BG_item_get_obj" gets the rarity background texture.
                foreach( Transform board in item_get_flash_stance.m_obj.GetComponentsInChildren<Transform>() ) {
                    GameObject go = board.gameObject;
                    if( go.name == "BG_item_get_obj") {
                        UT.SetTexture( go, stance_texture );
                        break;
                    }
                }
                item_get_flash_stance.SetAnimClip( "Take 001", false );
                item_get_flash_stance.SetVisible( true, false );
            }

            // ゲット文字
            GameObject2 get_name = m_gacha_children[(int)GATYA_CHILD_ID.FONT_ITEM_NAME];
            if( get_name != null ) {
                Text t = get_name.FindText();
                if( t != null )
                {
                    t.SetText( m_loot_data[m_current_page + m_page_idx * 10].item.Name() );
                }
                get_name.SetVisible( true , false );
            }

            // Each item type gets its own display; item types not listed here show no model.
            GDCItemData data = m_loot_data[m_current_page + m_page_idx*10].item;
            if( data.IsCHARA() ) {
                Texture2D chara_full = CUiManager.create_texture( UT.GetChara2DPath( data.GetCHARACTER().pic ) );

                m_gacha_msg_logo.SetVisible( true, false );
                GameObject2[] dummy = new GameObject2[3];
                FindList.Set( m_gacha_msg_logo, ref dummy, new FindList[]{
                                new FindList(1, "chara_full_1024"),
                                new FindList(0, "chara_full_2048"),
                                new FindList(2, "chara_full" )
                        }
                );

                // Example: a 1024-wide texture goes on the chara_full_1024 object (slot 1), and a
                // 2048-wide one goes on chara_full_2048 (slot 0); the other object is hidden.
                if( chara_full.width <= 1024  ) {
                    dummy[1].SetVisible( true, false );
                    dummy[1].SetTexture( chara_full );
                    dummy[0].SetVisible( false, false );
                }
                else {
                    dummy[0].SetVisible( true, false );
                    dummy[0].SetTexture( chara_full );
                    dummy[1].SetVisible( false, false );
                }
                // During the reveal the portrait sits at half scale; state 6 moves it and restores
                // full scale.
                dummy[2].SetPos( 0.0f, -100.0f );
                dummy[2].SetSclX( 0.5f );
                dummy[2].SetSclZ( 0.5f );
            }
            else if( data.IsST_SYASI() ) {
                // 戦車
                m_tank = new CUiTank();
                m_tank.initialize( LAYER.USER_5, true, false, 0.0f );
                m_tank.add_tank_direct( data.GetItemId(), 0.0f, -160.0f, 0.0f, 1.8f, -1 );
                m_tank.set_camera_rect( 0.0f, 150.0f, 1136.0f, 380.0f );
            }
            else if( data.IsST_CUNIT() ) {
               m_poster_parts = new CUiParts();
               m_poster_parts.initialize( LAYER.USER_5, true, false ,2 );
               m_poster_parts.add_cunit( data.GetST_CUNIT().model, 0.0f, 2.0f, 0.0f, 1.2f );
            }
            else if( data.IsST_ENGINE() ) {
               m_poster_parts = new CUiParts();
               m_poster_parts.initialize( LAYER.USER_5, true, false, 2 );
               m_poster_parts.add_engine( data.GetST_ENGINE().model, 0.0f, 2.0f, 0.0f, 1.2f );
            }
            else if( data.IsST_HEIKI() ) {
               m_poster_parts = new CUiParts();
               m_poster_parts.initialize( LAYER.USER_5, true, false ,2 );
               m_poster_parts.add_parts_gacha2( data.GetItemId() );
               m_poster_parts.set_color( data.GetST_HEIKI().color );
            }

            // Hides all boxes and icons so that only the reveal is visible; state 7 brings them
            // back.
            for( int i = 0; i < m_draw_box_loop; ++i ) {
                if( m_boxes[i] != null ) {
                    m_boxes[i].set_visible( false );
                }
                GameObject2 item_icon_temp = m_get_item_box_item_icon[i];
                if( item_icon_temp != null ) {
                    item_icon_temp.SetVisible(false,false);
                }
            }

            // State 4 waits 5 frames, then state 5 waits another 55 before the white-out starts.
            m_draw_wait = 5;
            m_open_mode = 4;

            break;
        
        case 4:
            if( --m_draw_wait <= 0 ) {
                m_draw_wait = 55;
                m_open_mode = 5;
            }

            break;

        case 5:
            if( --m_draw_wait <= 0 ) {
                FadeManager.WhiteOut( 15.0f);
                m_open_mode = 6;
            }

            break;

        case 6:
            // Waits for the white-out to finish, then fades back in on the detail layout built
            // below.
            if( FadeManager.IsPlay() ) {
                return;
            }

            FadeManager.WhiteIn( 15.0f );

            // 演出切り替え
            GameObject2 open_set;
            int get_item_count;
            GDCItemData open_draw_data = m_loot_data[m_current_page + m_page_idx*10].item;
            open_set = null;
            get_item_count = open_draw_data.RareLevel;

            // In the detail layout the portrait moves to (-240, -235) at full scale, and models
            // are rebuilt with offset positions and a smaller camera area.
            if( open_draw_data.IsCHARA() ) {
                GameObject2 chara_full = new GameObject2( m_gacha_msg_logo.FindObject( "chara_full" ) );
                chara_full.SetPos( -240.0f, -235.0f );
                chara_full.SetSclX( 1.0f );
                chara_full.SetSclZ( 1.0f );
            }
            else if( open_draw_data.IsST_SYASI() ) {
                // 戦車
                if( m_tank != null ) {
                    m_tank.release();
                    m_tank = null;
                }
                if( m_poster_parts != null ) {
                    m_poster_parts.release();
                    m_poster_parts = null;
                }
                m_tank = new CUiTank();
                m_tank.initialize( LAYER.USER_5, true, false, 0.0f );
                m_tank.add_tank_direct( open_draw_data.GetItemId(), 0.0f, -160.0f, 0.0f, 1.8f, -1 );
                m_tank.set_camera_rect( 42.0f, 174.0f, 580.0f, 263.0f );
            }
            else if( open_draw_data.IsST_CUNIT() ) {
                if( m_tank != null ) {
                    m_tank.release();
                    m_tank = null;
                }
                if( m_poster_parts != null ) {
                    m_poster_parts.release();
                    m_poster_parts = null;
                }
                m_poster_parts = new CUiParts();
                m_poster_parts.initialize( LAYER.USER_5, true, false ,2 );
                m_poster_parts.add_cunit( open_draw_data.GetST_CUNIT().model, -11.0f, 3.0f, 0.0f, 1.2f );
            }
            else if( open_draw_data.IsST_ENGINE() ) {
                if( m_tank != null ) {
                    m_tank.release();
                    m_tank = null;
                }
                if( m_poster_parts != null ) {
                    m_poster_parts.release();
                    m_poster_parts = null;
                }
                m_poster_parts = new CUiParts();
                m_poster_parts.initialize( LAYER.USER_5, true, false, 2 );
                m_poster_parts.add_engine( open_draw_data.GetST_ENGINE().model, -11.0f, 3.0f, 0.0f, 1.2f );
            }
            else if( open_draw_data.IsST_HEIKI() ) {
                if( m_tank != null ) {
                    m_tank.release();
                    m_tank = null;
                }
                if( m_poster_parts != null ) {
                    m_poster_parts.release();
                    m_poster_parts = null;
                }
                m_poster_parts = new CUiParts();
                m_poster_parts.initialize( LAYER.USER_5, true, false, 2 );
                m_poster_parts.add_parts_gacha( open_draw_data.GetItemId() );
                m_poster_parts.set_color( open_draw_data.GetST_HEIKI().color );
            }

            // Fills the info panel for the revealed item.
            m_garage_page.set_info_item_number( open_draw_data.GetItemId(), false );

            if( get_item_count == 4 ) {
                open_set = m_gacha_children[(int)GATYA_CHILD_ID.KIRA_HEX];
                if( open_set != null ) {
                    open_set.PlayParticle();
                    open_set.SetVisible( true, false );
                }
            }

            // Hides the reveal captions and flashes while keeping the rarity background, so that
            // the detail layout replaces them after the fade.
            int[] off_list = new int[] {
                    (int)GATYA_CHILD_ID.RANK_NAME,
                    (int)GATYA_CHILD_ID.RANK_NAME2,
                    (int)GATYA_CHILD_ID.RANK_NAME3,
                    (int)GATYA_CHILD_ID.RANK_NAME4,
                    (int)GATYA_CHILD_ID.FONT_ITEM_NAME,
                    (int)GATYA_CHILD_ID.ITEM_GET_FLASH_A,
                    (int)GATYA_CHILD_ID.ITEM_GET_FLASH_B,
                    (int)GATYA_CHILD_ID.ITEM_GET_FLASH_C,
                    (int)GATYA_CHILD_ID.FONT_BACK
                };

            for( int i = 0, max_id = off_list.Length; i < max_id; ++i ) {
                open_set = m_gacha_children[off_list[i]];
                if( open_set != null ) {
                    open_set.SetVisible( false, false );
                }
            }

            m_open_mode = 7;

            break;

        case 7:
            // Waits for a release on touch button 361 before closing the detail view.
            if( InputManager.IsRelease( true ) && InputManager.GetTouchBtnId( true ) == 361 ) {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                int child_idx = 0;
                int child_max = m_gacha_children.Length;
                while( child_idx < child_max ) {
                    m_gacha_children[child_idx].SetVisible( false, false );

                    ++child_idx;
                }

                for( int i = 0; i < m_draw_box_loop; ++i ) {
                    m_boxes[i].set_visible( true );
                }

                // Shows the first-time icons for boxes 0 to m_current_page, the ones opened so
                // far; example: m_current_page 2 shows icons 0, 1 and 2.
                for( int i = 0; i < m_current_page + 1; ++i ) {
                    GameObject2 item_icon_temp = m_get_item_box_item_icon[i];
                    if( item_icon_temp != null ) {
                        item_icon_temp.SetVisible(true,false);
                    }
                }

                if( m_garage_page != null ) {
                    m_garage_page.out_info();
                }

                if( m_gacha_msg_logo != null ) {
                    m_gacha_msg_logo.SetVisible( false, false );
                }

                if( m_tank != null ) {
                    m_tank.release();
                    m_tank = null;
                }
                if( m_poster_parts != null ) {
                    m_poster_parts.release();
                    m_poster_parts = null;
                }

                m_open_mode = 8;
            }

            break;

        // Passes one extra frame before advancing, so the button release is not read again in the
        // same frame.
        case 8:
            m_open_mode = 9;
            break;

        case 9:
            // Example: with 3 boxes, after box 2 m_current_page becomes 3, which is not below 3,
            // so the page is finished.
            ++m_current_page;

            if( m_current_page < m_draw_box_loop ) {
                m_open_mode = 2;
            }
            else {
                m_open_mode = 10;
            }

            break;

        case 10:
            // Example: 23 drops make 3 pages; after page 0, m_page_idx 1 is below 3, so the
            // next-page button is offered, while after the third page the garage button is
            // offered.
            ++m_page_idx;

            if( m_page_idx < m_total_page ) {
                m_garage_next_btn.set_visible_next_btn( true );
                m_garage_next_btn.set_visible_garage_btn( false );
                m_open_mode = 11;
            }
            else {
                m_garage_next_btn.set_visible_garage_btn( true );
                m_garage_next_btn.set_visible_next_btn( false );
                m_is_open_draw = true;

                m_open_mode = 12;
            }
            break;

        case 11:
        case 12:
            // State 11 is reached when more pages remain and state 12 on the last page; taps move
            // to 16 or 17 so that the return state is known.
            if( InputManager.IsRelease( true ) == false ) {
                return;
            }

            // アイテム押下時
            GameObject target_btn = InputManager.GetTouchObj();
            if( target_btn != null ) {
                // The touched object's parent is searched for "chara_select_icon_flame", and the
                // ControlButton found there supplies the item id.
                GameObject icon_go = new GameObject2( new GameObject2( target_btn ).GetParent() ).FindObject("chara_select_icon_flame");
                if( icon_go != null ) {
                    ControlButton button = icon_go.GetComponent<ControlButton>();
                    if( button != null )
                    {
                        SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                        m_get_item_id = button.m_sub_id;
                        if( m_open_mode == 11 ) {
                            m_open_mode = 16;
                        }
                        else {
                            m_open_mode = 17;
                        }
                    }
                }
            }

            // Touch id 390 releases this page's boxes and icons, updates the counter to m_page_idx
            // + 1 (already advanced in state 10), and returns to state 0 to build the next page.
            if( InputManager.GetTouchBtnId( false ) == 390 ) {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                for( int i = 0, count = m_draw_box_loop; i < count; ++i ) {
                    m_boxes[i].release();

                    GameObject2 item_icon_temp = m_get_item_box_item_icon[i];
                    if( item_icon_temp != null ) {
                        item_icon_temp.Delete();
                    }
                }

                m_garage_next_btn.set_visible_next_btn( false );
                m_garage_next_btn.set_visible_garage_btn( false );

                m_current_page = 0;
                m_garage_next_btn.set_current_page( m_page_idx + 1 );

                m_open_mode = 0;
            }

            break;

        case 13:
            // Do Nothing...
            break;

        case 14:
            if( InputManager.IsRelease( true ) ) {
                // Touch 388 steps the page index down and 389 steps it up, after which state 15
                // rebuilds the page; touch 24 marks the screen finished.
                switch( InputManager.GetTouchBtnId( false ) ) {
                    default:  break;
                    case 388:
                        --m_page_idx;
                        m_next_btn.set_current_page( m_page_idx + 1 );

                        m_open_mode = 15;

                        break;

                    case 389:
                        ++m_page_idx;
                        m_next_btn.set_current_page( m_page_idx + 1 );

                        m_open_mode = 15;

                        break;

                    case 24:
                        m_is_open_draw = true;
                        break;
                }
            }

            break;

        case 15:
            // Releases the current page's boxes and icons and resets the box index, so that state
            // 0 builds the newly selected page.
            for( int i = 0, count = m_draw_box_loop; i < count; ++i ) {
                m_boxes[i].release();
                
                GameObject2 item_icon_temp = m_get_item_box_item_icon[i];
                if( item_icon_temp != null ) {
                    item_icon_temp.Delete();
                }
            }

            m_current_page = 0;
            m_open_mode = 0;

            break;

        case 16:
        case 17:
            // Rarity is looked up from the tapped id with the same mapping as LootData.GetTexIdx.
            GDCItemData target_info = new GDCItemData( m_get_item_id );

            int target_rare_textureed = UT.GetRareTexIdx( target_info.RareLevel );

            //tex preload
            if( create_texture( m_item_get_list[target_rare_textureed - 1] ) == null ) {
                string[] dummy2 = new string[1];
                dummy2[0] = m_item_get_list[target_rare_textureed - 1];
                pre_open_mode( dummy2 );
                break;
            }

            m_garage_page.set_info_item_number( m_get_item_id, true );

            GameObject2 target_flash_stance = m_gacha_children[(int)GATYA_CHILD_ID.BG_ITEM_GET];
            if( target_flash_stance != null ) {
                Texture2D stance_texture = create_texture( m_item_get_list[target_rare_textureed - 1] );
                foreach( Transform board in target_flash_stance.m_obj.GetComponentsInChildren<Transform>() ) {
                    GameObject go = board.gameObject;
                    if( go.name == "BG_item_get_obj" ) {
                        UT.SetTexture( go, stance_texture );
                        break;
                    }
                }
                target_flash_stance.SetAnimClip( "Take 001", false );
                target_flash_stance.SetVisible( true, false );
            }

            // Goes straight to the detail layout without the reveal animation: the portrait is set
            // up and then moved to (-240, -235) at full scale.
            if( target_info.IsCHARA() ) {
                Texture2D chara_full = CUiManager.create_texture( UT.GetChara2DPath( target_info.GetCHARACTER().pic ) );

                m_gacha_msg_logo.SetVisible( true, false );
                GameObject2[] dummy = new GameObject2[3];
                FindList.Set( m_gacha_msg_logo, ref dummy, new FindList[]{
                                new FindList(1, "chara_full_1024"),
                                new FindList(0, "chara_full_2048"),
                                new FindList(2, "chara_full" )
                        }
                );

                if( chara_full.width <= 1024  ) {
                    dummy[1].SetVisible( true, false );
                    dummy[1].SetTexture( chara_full );
                    dummy[0].SetVisible( false, false );
                }
                else {
                    dummy[0].SetVisible( true, false );
                    dummy[0].SetTexture( chara_full );
                    dummy[1].SetVisible( false, false );
                }

                dummy[2].SetPos( 0.0f, -100.0f );
                dummy[2].SetSclX( 0.5f );
                dummy[2].SetSclZ( 0.5f );

                GameObject2 chara_full_action = new GameObject2( m_gacha_msg_logo.FindObject( "chara_full" ) );
                chara_full_action.SetPos( -240.0f, -235.0f );
                chara_full_action.SetSclX( 1.0f );
                chara_full_action.SetSclZ( 1.0f );
            }
            else if( target_info.IsST_SYASI() ) {
                m_tank = new CUiTank();
                m_tank.initialize( LAYER.USER_5, true, false, 0.0f );
                m_tank.add_tank_direct( m_get_item_id, 0.0f, -160.0f, 0.0f, 1.8f, -1 );
                m_tank.set_camera_rect( 42.0f, 174.0f, 580.0f, 263.0f );
            }
            else if( target_info.IsST_CUNIT() ) {
                m_poster_parts = new CUiParts();
                m_poster_parts.initialize( LAYER.USER_5, true, false ,2 );
                m_poster_parts.add_cunit( target_info.GetST_CUNIT().model, -11.0f, 3.0f, 0.0f, 1.2f );
            }
            else if( target_info.IsST_ENGINE() ) {
               m_poster_parts = new CUiParts();
               m_poster_parts.initialize( LAYER.USER_5, true, false, 2 );
                m_poster_parts.add_engine( target_info.GetST_ENGINE().model, -11.0f, 3.0f, 0.0f, 1.2f );
            }
            else if( target_info.IsST_HEIKI() ) {
               m_poster_parts = new CUiParts();
               m_poster_parts.initialize( LAYER.USER_5, true, false, 2 );
                m_poster_parts.add_parts_gacha( target_info.GetItemId() );
                m_poster_parts.set_color( target_info.GetST_HEIKI().color );
            }
            // Boxes are hidden and made untouchable, so taps cannot start a second detail view
            // while this one is open.
            foreach( var target_box in m_boxes ) {
                target_box.set_visible( false );
                target_box.set_enable_touch( false );
            }

            Debug.Log("おーぷんげっと" + m_open_mode);
            // State 16 came from 11 and goes to 18, while 17 came from 12 and goes to 19, so the
            // close step knows which buttons to restore.
            if( m_open_mode == 16 ) {
                m_garage_next_btn.set_visible_next_btn( false );
                m_garage_next_btn.set_visible_garage_btn( false );
                m_open_mode = 18;
            }
            else {
                m_garage_next_btn.set_visible_garage_btn( false );
                m_garage_next_btn.set_visible_next_btn( false );
                m_open_mode = 19;
            }
            break;

        case 18:
        case 19:
            // Touch id 24 closes the detail view, frees the model, restores the boxes and returns
            // to state 11 or 12 depending on where the tap came from.
            if( InputManager.IsRelease( true )
                 && InputManager.GetTouchBtnId( true ) == 24 ) {
                SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
                m_garage_page.out_info();

                GameObject2 gacha_msg_logo_back = m_gacha_children[(int)GATYA_CHILD_ID.BG_ITEM_GET];
                if( gacha_msg_logo_back != null ) {
                    gacha_msg_logo_back.SetVisible( false, false );
                }
                if( m_gacha_msg_logo != null ) {
                    m_gacha_msg_logo.SetVisible( false, false );
                }
                if( m_tank != null ) {
                    m_tank.release();
                    m_tank = null;
                }
                if( m_poster_parts != null ) {
                    m_poster_parts.release();
                    m_poster_parts = null;
                }

                foreach( var target_box in m_boxes ) {
                    target_box.set_visible( true );
                    target_box.set_enable_touch( true );
                }
                if( m_open_mode == 18 ) {
                    m_garage_next_btn.set_visible_next_btn( true );
                    m_garage_next_btn.set_visible_garage_btn( false );
                    m_open_mode = 11;
                }
                else {
                    m_garage_next_btn.set_visible_garage_btn( true );
                    m_garage_next_btn.set_visible_next_btn( false );
                    m_open_mode = 12;
                }
            }
            break;
        }
    }
    //--------------------------------------------------
    // 開封時テクスチャ読み込み
    private void pre_open_mode( string[] load_list ) {
        // Queues each path for loading and switches update to TEX_LOAD. The caller must break
        // without changing m_open_mode so that the same state runs again after loading.
        foreach( var str in load_list ) {
            CUiManager.load_file_tex( str );
        }

        // 読み込みモードへ
        m_mode = (int)MODE.TEX_LOAD;

    }

    //--------------------------------------------------
    // 重複排除
    private void adjust_first_data() {
        // Keeps is_first only on the first occurrence of each item id. Example: ids [7, 9, 7], all
        // new, leave index 2 with is_first false. LootData is a class, so e_info writes into the
        // array element.
        for( int s_idx = 0, count = m_loot_data.Length; s_idx < count; ++s_idx ) {
            LootData s_info = m_loot_data[s_idx];
            if( s_info.is_first == false ) {
                continue;
            }

            for( int e_idx = s_idx + 1; e_idx < count; ++e_idx ) {
                LootData e_info = m_loot_data[e_idx];
                if( e_info.is_first == false ) {
                    continue;
                }
                if( e_info.item_id != s_info.item_id ) {
                    continue;
                }
                e_info.is_first = false;
            }
        }
    }
    
    //--------------------------------------------------
    // 開封モード
    public void set_box_open() {
        // Restarts opening at box 0 of the current page; m_open_mode is left as it is.
        m_current_page = 0;
        m_mode = (int)MODE.OPEN;
    }

    //--------------------------------------------------
    public void set_box_open_all() {
        // Skips the open animation on every current box and switches to OPEN_END, where update no
        // longer advances the sequence.
        if( m_boxes != null ) {
            for( int i = 0; i < m_boxes.Length; ++i ) {
                m_boxes[i].set_open_skip();
            }
        }

        m_mode = (int)MODE.OPEN_END;
    }

    //--------------------------------------------------
    public bool is_normal_mode() {
        return m_mode == (int)MODE.NORMAL;
    }

    /// <summary>
    /// True once the garage sequence reaches its final state, the no-drop message is shown, or
    /// touch id 24 is pressed while browsing.
    /// </summary>
    public bool is_open_end() {
        return m_is_open_draw;
    }

    //--------------------------------------------------
    // 開いたかどうか判定する為にアイテムIDだけ持たせる
    private class LootData {
        public GDCItemData item;
        public int item_id;
        public bool is_first;

        public LootData( int org_item_id ) {
            item_id = org_item_id;
            is_first = true;
            
            foreach( int itemId in UserWork.ItemZukan ) {
                if( itemId == item_id ) {
                    is_first = false;
                    break;
                }
            }

            item = new GDCItemData( item_id );
        }

        /// <summary>
        /// Converts rarity into a 1-based texture index; load_mode and open_mode subtract 1 from it
        /// to index the texture path arrays.
        /// </summary>
        public int GetTexIdx() {
            return UT.GetRareTexIdx( item.RareLevel );
        }
    }
}
