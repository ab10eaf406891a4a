/*
 * Builds a modal friend confirmation dialog for one AGFriend. initialize registers the dialog with
 * CUiManager, keeps the friend data and adds two UI cameras. load and create fill the
 * friend_dialog prefab with the friend's profile, the previewed character and the stats of tank
 * 110, and they set up that tank's 3D model. start_in_after writes one of four confirmation
 * messages, picked by m_Mode, and shows the model. A set_mode_* call must come after initialize,
 * because initialize resets the mode to 0 and the accept flag to true. release and release_after
 * then free the model, prefab, cameras, touch block and gray fade.
 */
using UnityEngine;

public class CUiGarageFriendDialog : CUiPrefab
{
    /// <summary>
    /// 表示項目
    /// </summary>
    private enum eOBJECT_ID
    {
        WINDOW = 0,				    //ウィンドウ
        JOB,                        //仕事	
        BG,                         //BG
        TANK_STATUS,                //車
        MAX,						//項目の最大数
    };

    /// <summary>
    /// テキスト項目
    /// </summary>
    private enum eTEXT_ID
    {
        TEXT_SYSTEM_MESSAGE = 0,	
        MAX,						//項目の最大数
    };

    /// <summary>
    /// Topテキスト項目
    /// </summary>
    private enum eTEXT_TOP_ID
    {
        /// <summary>
        /// Each index is paired with a prefab text name in the FindList.Text call in create, which
        /// fills m_TextTopGlory at that same index.
        /// </summary>
        TEXT_TOP_USER_NAME = 0,	
        TEXT_TOP_CLASS_LV,	
        TEXT_TOP_LAST_LOGIN_NUM,	
        TEXT_TOP_G_NUM,	
        TEXT_TOP_CHARA_NAME,	
        TEXT_TOP_KURUMA,	
        TEXT_TOP_SOUGOURYOKU,	
        TEXT_TOP_SP_NUM,	
        MAX,						//項目の最大数
    };

    /// <summary>
    /// 数字項目
    /// </summary>
    private enum eNUM_ID
    {
        NUM_CHARA_LV = 0,	

        MAX,						//項目の最大数
    };

    #region // 変数

    // 表示用のカメラ
    private Camera m_HaikeiCamera;
    /// <summary>
    /// Created for layer m_Layer + 2, two depth steps above the background camera.
    /// </summary>
    private Camera m_SpriteCamera;
    /// <summary>
    /// The base layer from initialize; the tank model uses m_Layer + 1, while the status panel and
    /// the sprite camera use m_Layer + 2.
    /// </summary>
    private LAYER m_Layer;

    // 車両表示クラス
    private CUiTank m_Car = null;

	Text[] m_Text = new Text[(int)eTEXT_ID.MAX];
	Text[] m_TextTopGlory = new Text[(int)eTEXT_TOP_ID.MAX];

 	TextureNum[] m_TexNum			= new TextureNum[(int)eNUM_ID.MAX];		//画面に表示する数値

    AGFriend m_Data = null;

    /// <summary>
    /// Selects the message in start_in_after: 0 is the rental friend request, 1 the answer to a
    /// request, 2 a friend request and 3 a friend release.
    /// </summary>
    int m_Mode;

    /// <summary>
    /// Read only in mode 1, where true asks to approve the request and false asks to refuse it.
    /// </summary>
    bool m_is_accept;
    #endregion

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CUiGarageFriendDialog()
    {
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize(AGFriend in_data, LAYER layer = LAYER.USER_2)
    {
        // Registered here and removed again by remove_prefab in release_after.
        CUiManager.add_prefab(this);

        // レイヤーの設定
        this.set_layer(layer);

        this.m_Data = in_data;

        m_Layer = layer;

        // Background camera at depth 7, with touch turned off on it while the dialog is open;
        // release_after turns touch back on before it deletes this camera.
        m_HaikeiCamera = GL.AddCameraUiEx(" for Friend Dialog", m_Layer);
        m_HaikeiCamera.depth = 7;
        InputManager.SetTouchDisableEx(m_HaikeiCamera,true); // 画面タップを無効に

        // Worked depths: the background camera is 7, this camera 7 + 2 = 9, and create gives the
        // tank model 9 - 1 = 8, so the model draws between the two cameras.
        m_SpriteCamera = GL.AddCameraUiEx(" for Tank Status", m_Layer + 2);
        m_SpriteCamera.transform.position = new Vector3(0, 0, -1200);
        m_SpriteCamera.farClipPlane = 2000;
        m_SpriteCamera.depth = m_HaikeiCamera.depth + 2;

        // Reset here, so any set_mode_* call made before initialize is lost.
        m_Mode = 0;

        m_is_accept = true;
    }

    /// <summary>
    /// ロード
    /// </summary>
    public override void load()
    {
        //プレハブのロード
        CUiManager.load_file("friend_dialog" ,"textmesh");
    }

    /// <summary>
    /// 作成
    /// </summary>
    public override void create()
    {
		// Gray fade on the dialog's layer, ended by FadeManager.EndGray in release_after.
		FadeManager.PlayGray(1f, m_Layer);

        // 選択中の車
		valnetor.GDTank user_tank = new valnetor.GDTank(110);	// 車
        // Stays null when no preview character serial is set; the job UV, background UV, level
        // number, icon and name below are then left as the prefab has them.
        valnetor.GDChara user_chara = null;

        if (UserWork.CurrentPreviewrCharaSerial != 0)
        {
            user_chara = new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);// 人
        }

        // プレハブの作成
        this.menu_prefab = CUiManager.create_object("friend_dialog");       
	    this.set_pos_z(-100);               // 表示位置

        // UV設定
		this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];			//オブジェクト
		// Each name passed to FindObject must exist in the friend_dialog prefab; TANK_STATUS is
		// only moved to another layer later, in start_in_after.
		this.menu_object[(int)eOBJECT_ID.WINDOW]    = new GameObject2( menu_prefab.FindObject("bg_rtank_henkyaku_fresin") );
        this.menu_object[(int)eOBJECT_ID.JOB]       = new GameObject2( menu_prefab.FindObject("text_job") );
        this.menu_object[(int)eOBJECT_ID.BG]        = new GameObject2( menu_prefab.FindObject("BG_frend_fresagasu_chara") );
        this.menu_object[(int)eOBJECT_ID.TANK_STATUS] = new GameObject2(menu_prefab.FindObject("kuruma_status"));

        // The job row picks its UV from the character's Job on the second axis, and the background
        // picks its UV from Rarity on the first axis.
        if (user_chara != null)
        {
            // 仕事UVセット
            menu_object[(int)eOBJECT_ID.JOB].SetUV( 0f, user_chara.Job);
            // 背景UVセット
            menu_object[(int)eOBJECT_ID.BG].SetUV( user_chara.Rarity, 0f);           
        }
      
        // 表示物
        this.visible_object = new GameObject2[2];
		// visible_object reuses the JOB object built above, so the UV set on it just before
		// carries over.
		this.visible_object[0] = this.menu_object[(int)eOBJECT_ID.JOB];                 // 仕事UVセット済み
        this.visible_object[1] = new GameObject2(menu_prefab.FindObject("text_leveljob") );   

        // Text
        this.m_Text[(int)eTEXT_ID.TEXT_SYSTEM_MESSAGE] = menu_prefab.FindText("text_friend_sinsei_common");

        // 人レベル
        this.m_TexNum[(int)eNUM_ID.NUM_CHARA_LV] = TextureNum.Find( menu_prefab, "ren_fre_lv_num" );
        // ※Textureの操作を直接せずにSetNumを使うこと※
        if (user_chara != null)
        {
            this.m_TexNum[(int)eNUM_ID.NUM_CHARA_LV].SetNum(user_chara.Level, null);
        }

        // TextTop
		FindList.Text( menu_prefab, ref m_TextTopGlory,
			new FindList((int)eTEXT_TOP_ID.TEXT_TOP_USER_NAME, "rental_username"),
			new FindList((int)eTEXT_TOP_ID.TEXT_TOP_CLASS_LV, "rental_classlevel_num"),
			new FindList((int)eTEXT_TOP_ID.TEXT_TOP_LAST_LOGIN_NUM, "rental_lastlogin_num"),
			new FindList((int)eTEXT_TOP_ID.TEXT_TOP_G_NUM, "rental_allgetG_num"),
            new FindList((int)eTEXT_TOP_ID.TEXT_TOP_CHARA_NAME, "rental_charaname"),
            new FindList((int)eTEXT_TOP_ID.TEXT_TOP_KURUMA, "rental_kurumaname"),
            new FindList((int)eTEXT_TOP_ID.TEXT_TOP_SOUGOURYOKU, "rental_sougouryoku_num"),
            new FindList((int)eTEXT_TOP_ID.TEXT_TOP_SP_NUM, "rental_sp_num")
		);

        // フレンド情報数値
		m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_USER_NAME].SetText( m_Data.glory_history.user_name );
		m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_CLASS_LV].SetText( m_Data.glory_history.user_level );
        // last_login_time is turned into display text by UserWork.GetLastLoginTimeString rather
        // than shown raw.
        m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_LAST_LOGIN_NUM].SetText(
            UserWork.GetLastLoginTimeString(m_Data.glory_history.last_login_time));
        m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_G_NUM].SetText( m_Data.glory_history.gold );

        // 選択している借りてきた車の情報
        m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_KURUMA].SetText(user_tank.Name);
        // Tank name, SP and combat power all come from tank 110, the same id the 3D model loads
        // below, not from the friend data.
        m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_SOUGOURYOKU].SetText(UserWork.calcCombatPower(110));
        m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_SP_NUM].SetText(user_tank.SpMax());

        /*******************************************************
         * 人・アイコン表示
         *******************************************************/

        // 相手のアイコンのセット
        GameObject icon_comu = menu_prefab.FindObject("icon_frend_fresagasu_charabig");//アイコン

        // The friend's icon id is read as an item; its character's pic picks the large portrait
        // texture, and its RareLevel picks the frame and shadow UVs.
        GDCItemData item = new GDCItemData(m_Data.glory_history.user_icon); // 相手のGetAGFriend

        // D3 pads to three digits, so pic 7 gives "007" and the path ends in icon_charabig007; a
        // pic of 1000 or more keeps all its digits.
        string str1 = string.Format("{0:D3}", item.GetCHARACTER().pic);
        UT.SetTexture(icon_comu, CUiManager.create_texture("ui_tex/tex_icon_chara/icon_charabig" + str1));

        new GameObject2(menu_prefab.FindObject("icon_fresagasu_chara_bg")).SetUV(item.RareLevel, 0);// 枠
        new GameObject2(menu_prefab.FindObject("icon_fresagasu_chara_huti")).SetUV(item.RareLevel, 0);// プロフォイル影

        /*******************************************************
         * 自分のアイコンのセット
         *******************************************************/
        //現在のcharaを画面に表示する
        if (user_chara != null)
        {
            GameObject iconbig = menu_prefab.FindObject("icon_frend_fresagasu_chara");
            // The player's own previewed character uses the same path pattern, built from its
            // Picture value.
            string str = string.Format("{0:D3}", user_chara.Picture);
            UT.SetTexture(iconbig, CUiManager.create_texture("ui_tex/tex_icon_chara/icon_charabig" + str));
            m_TextTopGlory[(int)eTEXT_TOP_ID.TEXT_TOP_CHARA_NAME].SetText(user_chara.Name);
        }

        /*******************************************************
         * ユーザ３Ｄモデリング
         *******************************************************/
        //車
        m_Car = new CUiTank();
        // The model goes on layer m_Layer + 1, one depth step below the sprite camera.
        m_Car.initialize(m_Layer + 1, true, true, m_SpriteCamera.depth - 1);//あたり判定生成、 情報出力用生成
        m_Car.add_tank(110, 0, -170, 0, 2.2f);// 座標は仮
        m_Car.set_camera_rect(new Rect(
            637,
            334,
            330, 171));
        // Hidden until start_in_after shows it.
        m_Car.set_visible(false);

    }



    /// <summary>
    /// 検放
    /// </summary>
    public override void release()
    {
        // m_Car is only set in create, so a dialog released before create skips this step.
        if (this.m_Car != null)
        {
            this.m_Car.release();
        }

        base.release();
    }

    /// <summary>
    /// 開放
    /// </summary>
    public override void release_after()
    {
        // Order: unregister, free the prefab file and object, and restore touch on the background
        // camera while it still exists. Then delete both cameras and end the gray fade begun in
        // create.
        CUiManager.remove_prefab(this);
        CUiManager.release_file("friend_dialog");
        this.menu_prefab.Delete();

        InputManager.SetTouchDisableEx(m_HaikeiCamera, false);
        GL.DeleteCameraEx(m_HaikeiCamera);
        GL.DeleteCameraEx(m_SpriteCamera);

        FadeManager.EndGray();
    }

    /// <summary>
    /// 演出開始時の処理
    /// </summary>
    public override void start_in_after()
    {
        // A value outside 0 to 3 matches no case and leaves the message text as the prefab has it.
        switch (m_Mode)
        {
            case 0:
                MessageBend_RentalFriendRequest();
                break;
            case 1:
                MessageBend_FriendAnswer();
                break;
            case 2: // フレンド申請
                MessageBend_FriendRequest();
                break;
            case 3: // フレンド解除
                MessageBend_FriendRelease();
                break;
        }

        //車のセット
        m_Car.set_visible(true);

        //状態のレイヤーのセット
        this.menu_object[(int)eOBJECT_ID.TANK_STATUS].SetLayer(m_Layer + 2);
    }

    public override void update()
    {

    }

    /// <summary>
    /// フレンド登録を申請のためのMODEセット
    /// </summary>
    public void set_mode_rental_friend_request()
    {
        m_Mode = 0;
    }

    /// <summary>
    /// 申請回答モード
    /// </summary>
    /// <param name="is_accept"></param>
    public void set_mode_friend_answer(bool is_accept)
    {
        // Mode 1 is the only mode that reads the accept flag stored next.
        m_Mode = 1;
        this.m_is_accept = is_accept;
    }

    /// <summary>
    /// フレンド申請モードセット
    /// </summary>
    public void set_mode_friend_request()
    {
        this.m_Mode = 2;
    }

    /// <summary>
    /// フレンド解除モードセット
    /// </summary>
    public void set_mode_friend_release()
    {
        this.m_Mode = 3;
    }

    /// <summary>
    /// 貸金車両へのフレンド申請メッセージセット
    /// </summary>
    void MessageBend_RentalFriendRequest()
    {
        // The friend's name is wrapped in a red color rich-text tag; mode 2 builds the same text.
        string str = string.Format("<color=red>{0}</color>さんにフレンド申請を送りますか？", this.m_Data.glory_history.user_name);
        this.m_Text[(int)eTEXT_ID.TEXT_SYSTEM_MESSAGE].SetText(str);
    }

    /// <summary>
    /// フレンド申請の回答
    /// </summary>
    void MessageBend_FriendAnswer()
    {
        // The two ifs cover both true and false, so str is always replaced before SetText.
        string str = string.Empty;
        if (this.m_is_accept)
        {
            str = string.Format("<color=red>{0}</color>さんのフレンド申請を<color=red>承認</color>しますか？", this.m_Data.glory_history.user_name);
        }

        if (!this.m_is_accept)
        {
            str = string.Format("<color=red>{0}</color>さんのフレンド申請を<color=red>拒否</color>しますか？", this.m_Data.glory_history.user_name);
        }
        this.m_Text[(int)eTEXT_ID.TEXT_SYSTEM_MESSAGE].SetText(str);
    }

    /// <summary>
    /// フレンド申請メッセージセット
    /// </summary>
    void MessageBend_FriendRequest()
    {
        string str = string.Format("<color=red>{0}</color>さんにフレンド申請を送りますか？", this.m_Data.glory_history.user_name);
        this.m_Text[(int)eTEXT_ID.TEXT_SYSTEM_MESSAGE].SetText(str);
    }

    /// <summary>
    /// フレンド解除メッセージセット
    /// </summary>
    void MessageBend_FriendRelease()
    {
        // The name and the word for release are both colored red with rich-text tags.
        string str = string.Format("<color=red>{0}</color>さんのフレンド登録を<color=red>解除</color>しますか？", this.m_Data.glory_history.user_name);
        this.m_Text[(int)eTEXT_ID.TEXT_SYSTEM_MESSAGE].SetText(str);
    }
}
