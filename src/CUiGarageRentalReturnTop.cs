/*
 * Builds and drives the rental-return screen for a garage tank. load pulls in the
 * "rental_henkyaku" file, and create instantiates it, maps named children into menu_object and
 * m_text, then branches on UserWork.RentalInfo. With a rental, create fills in the character, tank
 * and owner details and sets up a hidden 3D tank view plus a camera. Without one, it hides the
 * rental panel and greys out and disables both buttons. start_in_after repeats that branch and is
 * where the tank view is first shown, update refreshes the remaining-time counters each frame, and
 * release then release_after tear down the tank view, the prefab, its file and the camera.
 */
using System;
using UnityEngine;
using valnetor;

// ************************************************************

// レンタル返却画面 top

public class CUiGarageRentalReturnTop : CUiPrefab
{
    /// <summary>
    /// Indexes into menu_object. MAX sizes the array, so a new entry goes before it and needs a
    /// matching FindList entry in create.
    /// </summary>
    enum eOBJECT_ID
    {
        WINDOW,
        RENTAL_ON,		// レンタル中
        RENTAL_OFF,		// レンタル可能
		TANK_STATUS,

		BTN_HENKYAKU,
		BTN_KAKUNIN,

		JOB,

        MAX
    };

	enum eNUM_ID
	{
		NUM_LV,

		MAX
	};

    /// <summary>
    /// Indexes into m_text. FindList.Text places each label by the id it is given, and MAX sizes
    /// the array.
    /// </summary>
    enum eTEXT_ID
    {
        TEXT_CHARA_NAME,
		TEXT_KURUMA,
        TEXT_USER_NAME,
		TEXT_SOUGOU_NUM,
        TEXT_SP_NUM,
		TEXT_RENTARU_NUM,
        TEXT_NOKORI_S,
		TEXT_NOKORI_M,
		TEXT_NOKORI_H,

		MAX,
    };

    // --------------------------------------------------
    private Camera			m_camera;
    /// <summary>
    /// Tank preview, created only in the rental branch of create. It stays null without a rental,
    /// which release checks.
    /// </summary>
    private CUiTank			m_ui_tank;
    private TextureNum[]	m_texture_num = new TextureNum[(int)eNUM_ID.MAX];		// NumTexture情報

    private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

    //==================================================

    public CUiGarageRentalReturnTop() : base()
    {
    }

    // --------------------------------------------------
    public override void initialize()
    {
        // Aplicationで使用するPrefabとして登録
        CUiManager.add_prefab(this);
    }

    // --------------------------------------------------
    public override void load()
    {
		CUiManager.load_file("rental_henkyaku","textmesh");

		initialize_dataconv();
    }

    // --------------------------------------------------
    public override void create()
    {
        menu_prefab = CUiManager.create_object("rental_henkyaku");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        FindList.Set(menu_prefab, ref menu_object, new FindList[]
        {
            new FindList((int)eOBJECT_ID.WINDOW,"win_rtank_henkyaku01"),
            new FindList((int)eOBJECT_ID.RENTAL_ON,"kariteru"),
            new FindList((int)eOBJECT_ID.RENTAL_OFF,"karitenai"),
			new FindList((int)eOBJECT_ID.TANK_STATUS, "kuruma_status"),

			new FindList((int)eOBJECT_ID.BTN_HENKYAKU, "btn_rtank_henkyaku_thenkyaku"),
			new FindList((int)eOBJECT_ID.BTN_KAKUNIN, "btn_rtank_henkyaku_kakunin"),

			new FindList((int)eOBJECT_ID.JOB, "text_job"),
		});

		// The level is drawn with a number texture rather than a Text label, so it has its own
		// array.
		m_texture_num[(int)eNUM_ID.NUM_LV] = TextureNum.Find(menu_prefab, "ren_fre_lv_num");

        FindList.Text(menu_prefab, ref m_text, new FindList[]
        {
            new FindList((int)eTEXT_ID.TEXT_CHARA_NAME,		"rental_charaname"),
			new FindList((int)eTEXT_ID.TEXT_KURUMA,			"rental_kurumaname"),
            new FindList((int)eTEXT_ID.TEXT_USER_NAME,		"rental_user_name"),
			new FindList((int)eTEXT_ID.TEXT_SOUGOU_NUM,		"rental_sougouryoku_num"),
            new FindList((int)eTEXT_ID.TEXT_SP_NUM,			"rental_sp_num"),
			new FindList((int)eTEXT_ID.TEXT_RENTARU_NUM,	"rental_rentalG_num"),
			new FindList((int)eTEXT_ID.TEXT_NOKORI_S,		"rental_nokori_num_s"),
			new FindList((int)eTEXT_ID.TEXT_NOKORI_M,		"rental_nokori_num_m"),
			new FindList((int)eTEXT_ID.TEXT_NOKORI_H,		"rental_nokori_num_h"),
		});
		
		visible_object = new GameObject2[4];

		visible_object[0] = menu_object[(int)eOBJECT_ID.JOB];
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_leveljob"));
		visible_object[2] = new GameObject2(menu_prefab.FindObject("text_rentalryoukin"));
		visible_object[3] = new GameObject2(menu_prefab.FindObject("text_nokorizikan"));

		// The two branches are mirror images: with a rental the "not renting" panel is hidden, and
		// without one the "renting" panel is hidden and both buttons are made inert.
		if(UserWork.RentalInfo != null)
		{
			menu_object[(int)eOBJECT_ID.RENTAL_OFF].SetVisible(false);

			AGFriend friend = UserWork.RentalInfo.friend;
			GDChara chara	= new GDChara(UserWork.RentalCharaSerial);
			GDTank tank		= new GDTank(100);

			m_texture_num[(int)eNUM_ID.NUM_LV].SetNum(chara.Level);
			m_text[(int)eTEXT_ID.TEXT_CHARA_NAME].SetText(chara.Name);
			m_text[(int)eTEXT_ID.TEXT_KURUMA].SetText(tank.Name);

			m_text[(int)eTEXT_ID.TEXT_USER_NAME].SetText(friend.glory_history.user_name);
			m_text[(int)eTEXT_ID.TEXT_SOUGOU_NUM].SetText(tank_status(110));
			m_text[(int)eTEXT_ID.TEXT_SP_NUM].SetText(tank.SpMax());
			m_text[(int)eTEXT_ID.TEXT_RENTARU_NUM].SetText(friend.another_rental.gold);
			// Visible
			menu_object[(int)eOBJECT_ID.JOB].SetUV(0.0f, chara.Job);

			GameObject bg_obj = menu_prefab.FindObject("icon_chara_henkyaku");
			// Only the portrait lookup is null-checked. If the object is absent, the portrait
			// keeps whatever texture the prefab already has.
			if (bg_obj != null)
			{
				UT.SetTexture(bg_obj, CUiManager.create_texture(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial)));
			}
			GameObject obj = menu_prefab.FindObject("BG_icon_chara_henkyaku");
			GameObject2 obj2 = new GameObject2(obj);
			obj2.SetUV((float)chara.Rarity, 0.0f);
			//残り時間
			PlayRemaning();

			// 初期化
			m_ui_tank = new CUiTank();
			// The tank is built hidden here and made visible only in start_in_after.
			m_ui_tank.initialize(LAYER.USER_2, true, false, 0.0f);			// レイヤー設定

			// 戦車追加
			m_ui_tank.add_tank(110, 0.0f, -170.0f, 0.0f, 2.2f);
			m_ui_tank.set_camera_rect(new Rect(68.0f, 334.0f, 332.0f, 171.0f));
			m_ui_tank.set_visible(false);

			// 3D用カメラ設定変更
			m_camera = GL.AddCameraUiEx(" for Tank Status", LAYER.USER_3);
			m_camera.transform.position = new Vector3(0.0f, 0.0f, -1200.0f);
			// With the camera at z -1200 and a far clip of 2000, it sees out to z 800.
			m_camera.farClipPlane = 2000.0f;
		}
		else
		{
			menu_object[(int)eOBJECT_ID.RENTAL_ON].SetVisible(false);

			// A half-brightness grey tint marks the buttons as unavailable, alongside turning
			// touch off below.
			menu_object[(int)eOBJECT_ID.BTN_HENKYAKU].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_KAKUNIN].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));

			menu_object[(int)eOBJECT_ID.BTN_HENKYAKU].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_KAKUNIN].SetTouchEnabled(false);
		}
    }

    // --------------------------------------------------
    public override void create_after()
    {
		// 戦車を最手前に表示
		menu_object[(int)eOBJECT_ID.TANK_STATUS].SetLayer(LAYER.USER_3);
    }

    // --------------------------------------------------
    public override void release()
    {
		// 解放
		if (m_ui_tank != null)
		{
			m_ui_tank.release();
		}

        // The tank view is released before the base class teardown runs.
        base.release();
    }

    // --------------------------------------------------
    public override void release_after()
    {
        // Applicationで使用するPrefabから登録解除
        CUiManager.remove_prefab(this);

		// 読み込んだリソースの解放
		CUiManager.release_file("rental_henkyaku");

		// 生成したオブジェクトの削除
		menu_prefab.Delete();

		// Paired with initialize_dataconv from load; both bodies are empty.
		release_dataconv();

		// 解放
		if(m_camera != null)
		{
			// The camera is deleted only if create made one.
			GL.DeleteCameraEx(m_camera);
		}
	}

	// --------------------------------------------------
	public override void start_in_after()
	{
		// Rental state is read again here rather than remembered from create.
		AGRentalInfo obj = UserWork.RentalInfo;

		if (obj != null)
		{
			menu_object[(int)eOBJECT_ID.RENTAL_OFF].SetVisible(false);

			// m_ui_tank exists only if RentalInfo was non-null when create ran; this branch relies
			// on that.
			m_ui_tank.set_visible(true);
		}
		else
		{
			menu_object[(int)eOBJECT_ID.RENTAL_ON].SetVisible(false);

			menu_object[(int)eOBJECT_ID.BTN_HENKYAKU].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
			menu_object[(int)eOBJECT_ID.BTN_KAKUNIN].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));

			menu_object[(int)eOBJECT_ID.BTN_HENKYAKU].SetTouchEnabled(false);
			menu_object[(int)eOBJECT_ID.BTN_KAKUNIN].SetTouchEnabled(false);
		}
	}

    // --------------------------------------------------
    public override void update()
    {
		// Called every frame so the countdown follows the game clock.
		PlayRemaning();
	}

	// --------------------------------------------------
	private void PlayRemaning()
	{
		// 何もなければ帰る
		if (menu_prefab == null)
		{
			// Returns early when create has not yet set menu_prefab, so no text objects are
			// touched.
			return;
		}

		if (UserWork.RentalInfo != null)
		{
			// Remaining time is the expiry minus the game clock, which turns negative once the
			// rental has expired.
			TimeSpan zanzan = UserWork.RentalInfo.expire - UserWork.GetGameTime();

			// Each component is clamped at 0 and zero-padded to two digits. For example, 1h 5m 9s
			// left gives "01", "05", "09", and an expired rental gives "00" for all three. Hours
			// is the TimeSpan hours component (0–23), so whole days are not part of the shown
			// value.
			m_text[(int)eTEXT_ID.TEXT_NOKORI_S].SetText(string.Format("{0:D2}",
				zanzan.Seconds <= 0 ? 0 : zanzan.Seconds));

			m_text[(int)eTEXT_ID.TEXT_NOKORI_M].SetText(string.Format("{0:D2}",
				zanzan.Minutes <= 0 ? 0 : zanzan.Minutes));

			m_text[(int)eTEXT_ID.TEXT_NOKORI_H].SetText(string.Format("{0:D2}",
				zanzan.Hours <= 0 ? 0 : zanzan.Hours));
		}
	}

	// --------------------------------------------------
	private int tank_status(int serial)
	{
		// Sums the weapon power over equipment slots 5 to 9 of the given tank. It returns 0 when
		// all of those slots are empty.
		int total = 0;

		GDTank conv_data = new GDTank(serial);

		//XMLconvertでなぜか不具合がでるのでハードコートで持つ
		for (int i = 0; i < 5; i++)
		{
			int parts_serial = conv_data.gd_tank.soubi[5 + i];

			// A serial of 0 or below marks an empty slot and adds nothing to the total.
			if (parts_serial > 0)
			{
				_ST_ITEM item = UserWork.GetParts(parts_serial);

				total += item.CalcWeaponTotalPower();
			}
		}

		return total;
	}

	// --------------------------------------------------
	private void initialize_dataconv()
	{
	}

	// --------------------------------------------------
	private void release_dataconv()
	{
	}
}
