/*
 * Shows one friend's tank on the left of the garage: a 3D CUiTank inside TANK_VIEW_RECT plus
 * labels for tank name, user name, gold and a current/max counter. set_kuruma picks one of three
 * builders by m_kuruma_type, and set_henkyaku_tank covers the return type. Each builder fills the
 * labels and then queues a tank rebuild through m_last_kuruma_serial and m_camera_step. update
 * performs the queued rebuild once the old tank has finished moving. Otherwise a horizontal slide
 * pans the camera and a tap on the model opens the full-size view. The owner switches model and
 * arrow touch through set_is_touch and set_arrow_touch_enabled.
 */
using System.Linq;
using UnityEngine;
using valnetor;

public class CUiGarageFriendCheckTankL : CUiPrefab
{
    /// <summary>
    /// Screen rectangle of the tank view, used here for the camera, the slide check and the pan
    /// scaling, and by CUiGarageFriendCheckTank for its swipe check.
    /// </summary>
    public static readonly Rect TANK_VIEW_RECT = new Rect( 12, 174, 550, 263 );
    /// <summary>
    /// Third position coordinate used for every tank placement and auto move.
    /// </summary>
    private const float TANK_POS = -160;

    //オブジェクト.
    private enum eOBJECT_ID
    {
        WINDOW = 0,         //枠.
        FRIEND_ICON,        //フレンド顔アイコン.
        SLASH,              ///.
        BTN_INFO,           //武装情報ボタン.
        BTN_LEFT,           //左.
        BTN_RIGHT,          //右.
        PARTS_TYPE,         //パーツタイプ.

        MAX,
    };

    //テキストボックス.
    private enum eTEXT_ID
    {
        TEXT_KURUMA,                //車名.
        TEXT_USER_NAME,             //ユーザー名.
        TEXT_G_NUM,                 //G数表記.
        MAX,
    };

    //現在のトップページ数値.
    private enum eNUM_ID
    {
        NUM_CURRENT_TOP,            //現在のトップ.
        NUM_MAX_TOP,                //マックストップ.
        MAX,
    };

    //タンクのタイプ取得用.
    private enum eTANK_TYPE
    {
        FRIEND,     //フレンド.
        SINSEI,     //申請中.
        RENTAL,     //のきげん.
        HENKYAKU    //返却.
    };

    /// <summary>
    /// Null between dropping an old tank and the rebuild in update.
    /// </summary>
    private CUiTank m_tank = null;
    /// <summary>
    /// 0 makes the new tank appear in place; 1 starts it at y 800 and 2 at y -800, then it moves to
    /// 0.
    /// </summary>
    private int m_camera_step;

    /// <summary>
    /// -1 until set_kuruma gets a valid index; start_in_after replays set_kuruma only when it is 0
    /// or more.
    /// </summary>
    private int m_now_kuruma_index;

    private CUiGarageKurumaTankFullUp m_tank_full_up = null;

    private int m_select_max;

    private TextureNum[] m_num = new TextureNum[(int)eNUM_ID.MAX];
    private Text[] m_hi_text = new Text[(int)eTEXT_ID.MAX];

    private int m_kuruma_type;

    private bool m_is_touch;

    /// <summary>
    /// -1 means no rebuild is pending; any other value is the serial the next rebuild in update
    /// uses.
    /// </summary>
    private int m_last_kuruma_serial = -1;

    public CUiGarageFriendCheckTankL()
    {
    }

    //初期化.
    public override void initialize()
    {
        m_now_kuruma_index = -1;
        m_select_max = 0;
        m_tank_full_up = new CUiGarageKurumaTankFullUp();
        m_tank_full_up.initialize(LAYER.USER_9, 7.0f);

        m_is_touch = true;

        m_kuruma_type = (int)eTANK_TYPE.FRIEND;
        CUiManager.add_prefab(this);
    }
    
    //ロード.
    public override void load()
    {
        CUiManager.load_file("rental_kuruma");
    }

    //生成.
    public override void create()
    {
        menu_prefab = CUiManager.create_object("rental_kuruma");
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        FindList.Set(menu_prefab, ref menu_object, new FindList[] { 
            new FindList((int)eOBJECT_ID.WINDOW, "win_equip" ),
            new FindList((int)eOBJECT_ID.FRIEND_ICON, "frieL" ),
            new FindList((int)eOBJECT_ID.SLASH, "slush" ),
            new FindList((int)eOBJECT_ID.BTN_INFO, "btn_kuruma_kihon_partssyousaion" ),
            new FindList((int)eOBJECT_ID.BTN_LEFT, "btn_kuruma_yazirusi_left" ),
            new FindList((int)eOBJECT_ID.BTN_RIGHT, "btn_kuruma_yazirusi_right" ),
            new FindList((int)eOBJECT_ID.PARTS_TYPE, "text_kuruma_kihon_top" ),
        });

        m_num[(int)eNUM_ID.NUM_CURRENT_TOP] = TextureNum.Find( menu_prefab, "text_rentaltopnum_bunshi" );
        m_num[(int)eNUM_ID.NUM_MAX_TOP] = TextureNum.Find( menu_prefab, "text_rentaltopnum_bunbo" );

        m_hi_text[(int)eTEXT_ID.TEXT_KURUMA] = Text.Find(menu_prefab, "kuruma_kurumaname");
        m_hi_text[(int)eTEXT_ID.TEXT_USER_NAME] = Text.Find(menu_prefab, "kuruma_username");
        m_hi_text[(int)eTEXT_ID.TEXT_G_NUM] = Text.Find(menu_prefab, "rental_G_num");

        // The friend icon stays hidden during the in-transition; start_in_after shows it.
        menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetVisible( false , false );

        //返却の場合、矢印を隠す.
        if(m_kuruma_type == (int)eTANK_TYPE.HENKYAKU){
            menu_object[(int)eOBJECT_ID.BTN_LEFT].SetVisible(false, false);
            menu_object[(int)eOBJECT_ID.BTN_RIGHT].SetVisible(false, false);
            menu_object[(int)eOBJECT_ID.SLASH].SetVisible(false, false);
        }
    }


    /// <summary>
    /// パネルの後に並ぶ背景レイヤーを。
    /// </summary>
    protected override void update_layer_after()
    {
        if( menu_prefab != null )
        {
            // Moves win_equip onto the UI background layer after the panel layers are set.
            GameObject2 panel = new GameObject2( menu_prefab.FindObject("win_equip") );
            panel.SetLayer( LAYER.UI_BACKGROUND );
        }
    }

    //inが終わった後の処理.
    public override void start_in_after(){
        menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetVisible(true , false);

        // A set_kuruma made before the prefab existed only stored the index; it is replayed here
        // with step 0 now that the labels exist.
        if( m_now_kuruma_index >= 0 ){
            set_kuruma( m_now_kuruma_index , 0 );
        }
        else if( m_kuruma_type == (int)eTANK_TYPE.HENKYAKU ){
            set_henkyaku_tank();
        }
    }



    //リリース.
    public override void release()
    {
        // The tank is released before base.release.
        if (m_tank != null)
        {
            m_tank.release();
            m_tank = null;
        }
        base.release();
    }

    //生成後.
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("rental_kuruma");

        //プレハブ削除.
        menu_prefab.Delete();

        if(m_tank_full_up != null){
            m_tank_full_up.release();
            m_tank_full_up = null;
        }
    }

    //更新.
    public override void update()
    {
        if (m_tank != null)
        {
            m_tank.update();
        }

        // With no rebuild pending, slides pan the camera; this needs a tank, the full-up view
        // closed and model touch allowed.
        if (m_last_kuruma_serial == -1)
        {
            if (m_tank != null && m_tank_full_up.is_open() == false && m_is_touch == true)
            {
                bool is_slide = false;
                if (InputManager.IsSlide() == true) {
                    if (TANK_VIEW_RECT.Contains(InputManager.GetSlideStartPos()) == true) {
                        float offset = InputManager.GetSlideOffset().x;
                        // The offset is scaled from the rect width up to 1136, so a 275-pixel
                        // slide inside the 550-wide rect gives about 568, applied negated.
                        offset = offset * 1136f / TANK_VIEW_RECT.width;
                        m_tank.set_camera_pos(-offset, 0, 0, 1);
                        is_slide = true;
                    }
                }

                if (is_slide == false) {
                    // Without a slide the camera is sent back to 0, passing 0.2 where the slide
                    // passes 1.
                    m_tank.set_camera_pos(0f, 0f, 0f, 0.2f);
                }
            }
        }

        else if( m_tank == null || m_tank.is_end_auto_pos() == true )
        {
            // A pending rebuild waits until the old tank's auto move has ended, so an outgoing
            // tank finishes sliding before it is replaced.
            if (m_tank != null) {
                m_tank.release();
            }

            m_tank = new CUiTank();
            m_tank.initialize( LAYER.USER_6, true, true, 0);

            m_tank.add_tank( m_last_kuruma_serial,
                0, TANK_POS, 0, 1.8f );

            m_tank.set_camera_rect(TANK_VIEW_RECT);

            if( m_camera_step != 0 ){
                // For step 1 the new tank starts at y 800 after the old one left toward -800; step
                // 2 mirrors this, giving one continuous slide.
                m_tank.set_pos( 0 , ( m_camera_step == 1 ? 800 : -800 ) , TANK_POS , 0 );
                m_tank.set_auto_pos( 0 , 0.0f, TANK_POS, 4.0f );
            }

            // Clearing the serial marks the rebuild done, so this branch runs once per queued
            // change.
            m_last_kuruma_serial = -1;
            m_camera_step = 0;
        }


        // is_touch_tank returns false when m_tank is null, so the call after && only runs with a
        // tank; the full-up view opens only once the tank has stopped moving.
        if( is_touch_tank() == true && m_tank.is_end_auto_pos() == true ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

            m_tank_full_up.open();
        }

    }

    /// <summary>
    /// フレンド.
    /// </summary>
    private void create_tank_friend( int index, int camera_step_ ){

        // Reads the static friend list that the scroll also uses.
        AGFriend friend_chara = CUiScroll.get_friend_list()[index];
        GDTank tank = new GDTank(110);

        //車数情報.
        m_tank_full_up.set_tank_number(110);

        // The counter is 1-based: index 0 shows 1 of m_select_max.
        m_num[(int)eNUM_ID.NUM_CURRENT_TOP].SetNum( index + 1 );
        m_num[(int)eNUM_ID.NUM_MAX_TOP].SetNum( m_select_max );

        m_hi_text[(int)eTEXT_ID.TEXT_KURUMA].SetText( tank.Name );
        m_hi_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText( friend_chara.glory_history.user_name );
        m_hi_text[(int)eTEXT_ID.TEXT_G_NUM].SetText( friend_chara.another_rental.gold );

        // With step 0 the old tank is dropped at once. Otherwise it is sent to y -800 for step 1
        // or 800 for step 2, and update waits for that move.
        if( m_tank != null ){
            if( camera_step_ == 0 ){
                m_tank.release();
                m_tank = null;
            }
            else
            {
                m_tank.set_auto_pos(0, camera_step_ == 1 ? -800 : 800, TANK_POS, 4.0f);
            }
        }

        m_last_kuruma_serial = 110;
        m_camera_step = camera_step_;
    }

    /// <summary>
    /// 申請中.
    /// </summary>
    private void create_tank_sinsei( int index, int camera_step_ ){

        // Uses UserWork.Friends, not the scroll list; an entry without another_rental leaves the
        // labels and tank unchanged.
        AGFriend friend_chara = UserWork.Friends[index];

        if( friend_chara.another_rental == null ){
            return;
        }

        GDTank tank = new GDTank(110);

        //車数情報.
        m_tank_full_up.set_tank_number(110);

        int number = 0;
        // Counts status-3 entries up to and including index, giving a 1-based position among them:
        // with statuses 3,1,3 and index 2 the counter shows 2. If the entry at index is not status
        // 3, every status-3 entry is counted.
        for (int i = 0, ie = UserWork.Friends.Length; i < ie; ++i )
        {
            if ( UserWork.Friends[i].status == 3 )
            {
                number++;

                if( i == index ){
                    break;
                }
            }
        }

        m_num[(int)eNUM_ID.NUM_CURRENT_TOP].SetNum( number );
        m_num[(int)eNUM_ID.NUM_MAX_TOP].SetNum( m_select_max );

        m_hi_text[(int)eTEXT_ID.TEXT_KURUMA].SetText( tank.Name );
        m_hi_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText( friend_chara.glory_history.user_name );
        m_hi_text[(int)eTEXT_ID.TEXT_G_NUM].SetText( friend_chara.another_rental.gold );

        menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetUV( 0, 1 );

        if( m_tank != null ){
            if( camera_step_ == 0 ){
                m_tank.release();
                m_tank = null;
            }
            else
            {
                m_tank.set_auto_pos(0, (camera_step_ == 1 ? -800 : 800), TANK_POS, 4.0f);
            }
        }

        m_last_kuruma_serial = 110;
        m_camera_step = camera_step_;
    }


    /// <summary>
    /// のきげん.
    /// </summary>
    private void create_tank_rental( int index, int camera_step_ )
    {
        // This builder reads the rental search list, and its counter max is that list's length
        // rather than m_select_max.
        AGFriend friend_chara = UserWork.RentalSearchFriends[index];
        GDTank tank = new GDTank(110);

        //車数情報.
        m_tank_full_up.set_tank_number(110);

        m_num[(int)eNUM_ID.NUM_CURRENT_TOP].SetNum( index + 1 );
        m_num[(int)eNUM_ID.NUM_MAX_TOP].SetNum( UserWork.RentalSearchFriends.Length );

        m_hi_text[(int)eTEXT_ID.TEXT_KURUMA].SetText( tank.Name );
        m_hi_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText( friend_chara.glory_history.user_name );
        m_hi_text[(int)eTEXT_ID.TEXT_G_NUM].SetText( friend_chara.another_rental.gold );

        // UV 0 for status 1 and UV 1 for any other status select the icon variant.
        if (friend_chara.status == 1 )
        {
            menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetUV(0, 0);
        }
        else
        {
            menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetUV(0, 1);
        }

        // The tank is queued for rebuild only when the first soubi_parts entry is set; otherwise the old
        // tank stays as it is.
        if( tank.soubi_parts[0].no != 0 ){
            Debug.Log( "アイテム番号;" + tank.soubi_parts[0].no );
            Debug.Log( new GDCItemData((int)tank.soubi_parts[0].no).Name() );
    
            m_hi_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText( friend_chara.glory_history.user_name );
            m_hi_text[(int)eTEXT_ID.TEXT_G_NUM].SetText( friend_chara.another_rental.gold );
    
            if( m_tank != null ){
                if( camera_step_ == 0 ){
                    m_tank.release();
                    m_tank = null;
                }
                else
                {
                    m_tank.set_auto_pos(0, camera_step_ == 1 ? -800 : 800, TANK_POS, 4.0f);
                }
            }

            m_last_kuruma_serial = 110;
            m_camera_step = camera_step_;
        }
    }


    /// <summary>
    /// 返却.
    /// </summary>
    public void set_henkyaku_tank()
    {
        AGFriend friend_chara = UserWork.RentalInfo.friend;
        GDTank tank = new GDTank(110);

        //車数情報.
        m_tank_full_up.set_tank_number(110);

        m_num[(int)eNUM_ID.NUM_CURRENT_TOP].SetVisible(false);
        m_num[(int)eNUM_ID.NUM_MAX_TOP].SetVisible(false);

        m_hi_text[(int)eTEXT_ID.TEXT_KURUMA].SetText( tank.Name );
        m_hi_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText( friend_chara.glory_history.user_name );
        m_hi_text[(int)eTEXT_ID.TEXT_G_NUM].SetText( friend_chara.another_rental.gold );

        //ステータスで表示を変える
        if (friend_chara.status == 1)
        {
            menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetUV(0, 0);
        }
        else
        {
            menu_object[(int)eOBJECT_ID.FRIEND_ICON].SetUV(0, 1);
        }
        

        // The return case always rebuilds in place: the old tank is dropped and the step is 0.
        if (m_tank != null)
        {
            m_tank.release();
            m_tank = null;
        }

        
        m_last_kuruma_serial = 110;
        m_camera_step = 0;

        // The arrows are hidden again here, as create also does for this type.
        menu_object[(int)eOBJECT_ID.BTN_LEFT].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.BTN_RIGHT].SetVisible(false, false);
    }



    /// <summary>
    /// 車を作る.
    /// </summary>
    public void set_kuruma( int index, int camera_step_ ){

        // A negative index is ignored and the previous index kept.
        if( index >= 0 ){
            m_now_kuruma_index = index;
        }
        else{
            return;
        }

        // Without a prefab only the index is stored; start_in_after builds it later.
        if( menu_prefab != null ){
            if( m_kuruma_type == (int)eTANK_TYPE.FRIEND ){
                create_tank_friend( m_now_kuruma_index , camera_step_ );
            }
            else if( m_kuruma_type == (int)eTANK_TYPE.SINSEI ){
                create_tank_sinsei( m_now_kuruma_index , camera_step_ );
            }
            else{
                // Any type other than FRIEND and SINSEI, HENKYAKU included, goes to the rental
                // builder.
                create_tank_rental( m_now_kuruma_index , camera_step_ );
            }
        }
    }

    /// <summary>
    /// 選んでいる車装備.
    /// </summary>
    public void set_status_under( int serial ){
        CUiGarageKurumaEquipL.set_status_under( menu_prefab , serial );
    }

    /// <summary>
    /// 車種別ステータス最終計算値.
    /// </summary>
    public void set_status_type_equip( int type , int equip_edit ){
        CUiGarageKurumaEquipL.set_status_type_equip( menu_prefab , type , equip_edit );
    }

    /// <summary>
    /// 最大数.
    /// </summary>
    public void set_select_max( int max ){
        // Values below 1 are ignored, so the counter max keeps its previous value, which is 0
        // after initialize.
        if( max >= 1 ){
            m_select_max = max;
        }
    }

    /// <summary>
    /// 「フレンド」仕様書タイプか.
    /// </summary>
    public void set_tank_type_friend(){
        m_kuruma_type = (int)eTANK_TYPE.FRIEND;
    }

    /// <summary>
    /// 「申請中」仕様書タイプか.
    /// </summary>
    public void set_tank_type_sinsei(){
        m_kuruma_type = (int)eTANK_TYPE.SINSEI;
    }

    /// <summary>
    /// 「のきげん」仕様書タイプか.
    /// </summary>
    public void set_tank_type_rental(){
        m_kuruma_type = (int)eTANK_TYPE.RENTAL;
    }

    /// <summary>
    /// 「返却」仕様書タイプか.
    /// </summary>
    public void set_tank_type_henkyaku(){
        m_kuruma_type = (int)eTANK_TYPE.HENKYAKU;
    }

    /// <summary>
    /// 車切り替えボタンをさわれるようにするのか、さわらないようにするのか.
    /// 
    /// inactive: さわらないようにする.
    /// </summary>
    public void set_arrow_touch_enabled( bool active )
    {
        menu_object[ (int)eOBJECT_ID.BTN_LEFT ].SetTouchEnabled( active );
        menu_object[ (int)eOBJECT_ID.BTN_RIGHT ].SetTouchEnabled( active );
    }

    /// <summary>
    /// i情報を見るボタンを触れるようにするかどうか.
    /// </summary>
    public void set_enable_btn_on( bool active )
    {
        // The disabled state also greys the info button to half brightness.
        if( active == true ){
            menu_object[ (int)eOBJECT_ID.BTN_INFO ].SetTouchEnabled( true );
            menu_object[ (int)eOBJECT_ID.BTN_INFO ].SetColorRGB( new Color( 1 , 1 , 1 , 1 ) );
        }
        else{
            menu_object[ (int)eOBJECT_ID.BTN_INFO ].SetTouchEnabled( false );
            menu_object[ (int)eOBJECT_ID.BTN_INFO ].SetColorRGB( new Color( 0.5f , 0.5f , 0.5f , 1 ) );
        }

    }

    /// <summary>
    /// 車をタッチしたか
    /// </summary>
    public bool is_touch_tank(){
        if (m_tank == null || m_is_touch == false) {
            return false;
        }
        //モデルをタッチした && 押されていたら.
        if (m_tank.get_touch_tank_index() >= 0 && InputManager.IsRelease() == true) {
            return true;
        }

        return false;
    }


    //タンクの拡大画面_遊び画面が開いているかどうか.
    internal bool is_open_full_tank() {
        return (m_tank_full_up != null && m_tank_full_up.is_open() == true);
    }

    /// <summary>
    /// 車タッチ切り替え用.
    /// </summary>
    public void set_is_touch( bool is_touch ) {
        m_is_touch = is_touch;
    }

}//class CUiGarageFriendCheckTankL.
