/*
 * Builds the rental return confirmation dialog. It shows a gray fade, the friend's profile,
 * character and icon, the rented tank's name, power and SP, and a live countdown to rental expiry,
 * plus a tank preview through its own camera. initialize creates two cameras and sets the layer
 * that create uses. create must run before start_in_after and update read the objects. release
 * frees the tank before the base release, and release_after deletes the prefab, both cameras and
 * the fade.
 */
using UnityEngine;

public class CUiGarageRentalReturnCheck : CUiPrefab
{
	private enum eOBJECT_ID
	{
		WINDOW,
		CHARA_BG,
		JOB,
		TANK_STATUS,
		MAX
	}

	private enum eNUM_ID
	{
		NUM_CHARA_LV,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_USER_NAME,
		TEXT_CLASS_LV,
		TEXT_LAST_LOGIN_NUM,
		TEXT_G_NUM,
		TEXT_CHARA_NAME,
		TEXT_KURUMA,
		TEXT_SOUGOURYOKU,
		TEXT_SP_NUM,
		TEXT_RENTAL_G_NUM,
		TEXT_NOKORI_NUM_S,
		TEXT_NOKORI_NUM_M,
		TEXT_NOKORI_NUM_H,
		MAX
	}

	private Camera m_camera;

	private Camera m_tank_camera;

	private CUiTank m_tank;

	private TextureNum[] m_tukai_num = new TextureNum[1];

	private Text[] m_tukai_text = new Text[12];

	/// <summary>
	/// The dialog uses a_layer, the tank model a_layer + 1, and the tank camera and status window
	/// a_layer + 2.
	/// </summary>
	public void initialize(LAYER a_layer = LAYER.USER_3)
	{
		m_layer = a_layer;
		CUiManager.add_prefab(this);
		set_layer(m_layer);
		m_camera = GL.AddCameraUiEx(" for RentalReturnCheck", m_layer);
		// The flag set here on the dialog camera is cleared in release_after before the camera is
		// deleted.
		InputManager.SetTouchDisableEx(m_camera, a_is: true);
		m_tank_camera = GL.AddCameraUiEx(" for Tank Status", a_layer + 2);
		m_tank_camera.transform.position = new Vector3(0f, 0f, -1200f);
		m_tank_camera.farClipPlane = 2000f;
	}

	public override void load()
	{
		CUiManager.load_file("rental_hencheck_dialog");
	}

	public override void create()
	{
		FadeManager.PlayGray(1f, m_layer);
		menu_prefab = CUiManager.create_object("rental_hencheck_dialog");
		Text.Find(menu_prefab, "rental_window_title01").SetText("<color=red>このレンタルタンクを返却しますか？</color>");
		set_pos_z(-100f);
		menu_object = new GameObject2[4];
		FindList.Set(menu_prefab, ref menu_object, new FindList[4]
		{
			new FindList(0, "bg_rtank_henkyaku_fresin"),
			new FindList(1, "BG_henkyaku_charaicon"),
			new FindList(2, "text_job"),
			new FindList(3, "kuruma_status")
		});
		visible_object = new GameObject2[4];
		visible_object[0] = menu_object[2];
		visible_object[1] = new GameObject2(menu_prefab.FindObject("text_leveljob"));
		visible_object[2] = new GameObject2(menu_prefab.FindObject("text_rentalryoukin"));
		visible_object[3] = new GameObject2(menu_prefab.FindObject("text_nokorizikan"));
		m_tukai_num[0] = TextureNum.Find(menu_prefab, "ren_fre_lv_num");
		// 234 remains only when there is no preview character; otherwise the character's level
		// replaces it.
		m_tukai_num[0].SetNum(234);
		m_tukai_text[0] = Text.Find(menu_prefab, "rental_username");
		m_tukai_text[1] = Text.Find(menu_prefab, "rental_classlevel_num");
		m_tukai_text[2] = Text.Find(menu_prefab, "rental_lastlogin_num");
		m_tukai_text[3] = Text.Find(menu_prefab, "rental_allgetG_num");
		m_tukai_text[4] = Text.Find(menu_prefab, "rental_charaname");
		m_tukai_text[5] = Text.Find(menu_prefab, "rental_kurumaname");
		m_tukai_text[6] = Text.Find(menu_prefab, "rental_sougouryoku_num");
		m_tukai_text[7] = Text.Find(menu_prefab, "rental_sp_num");
		m_tukai_text[8] = Text.Find(menu_prefab, "rental_rentalG_num");
		m_tukai_text[9] = Text.Find(menu_prefab, "rental_nokori_num_s");
		m_tukai_text[10] = Text.Find(menu_prefab, "rental_nokori_num_m");
		m_tukai_text[11] = Text.Find(menu_prefab, "rental_nokori_num_h");
		AGRentalInfo rental_info = UserWork.RentalInfo;
		AGFriend friend = rental_info.friend;
		UserWork.SetPreview(friend.another_rental);
		valnetor.GDTank tank = new valnetor.GDTank(110);
		valnetor.GDChara chara = null;
		// With serial 0 no character is built, so the name, level, rarity, job and character icon
		// are left as loaded.
		if (UserWork.CurrentPreviewrCharaSerial != 0)
		{
			chara = new valnetor.GDChara(UserWork.CurrentPreviewrCharaSerial);
		}
		if (chara != null)
		{
			m_tukai_text[4].SetText(chara.Name);
			m_tukai_num[0].SetNum(chara.Level);
			// Rarity sets the first UV coordinate of the icon background, and job sets the second
			// UV coordinate of the job text.
			menu_object[1].SetUV(chara.Rarity, 0f);
			menu_object[2].SetUV(0f, chara.Job);
			GameObject chara_icon = menu_prefab.FindObject("icon_rtank_henkyaku01_chara");
			if (chara_icon != null)
			{
				UT.SetTexture(chara_icon, CUiManager.create_texture(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial)));
			}
		}
		m_tukai_text[0].SetText(friend.glory_history.user_name);
		m_tukai_text[1].SetText(friend.glory_history.user_level);
		m_tukai_text[3].SetText(friend.glory_history.gold);
		m_tukai_text[5].SetText(tank.Name);
		m_tukai_text[6].SetText(calc_weapon_power(110));
		m_tukai_text[7].SetText(tank.SpMax());
		m_tukai_text[8].SetText(friend.another_rental.gold);
		GDCItemData item_data = new GDCItemData(friend.glory_history.user_icon);
		GameObject big_icon = menu_prefab.FindObject("icon_rtank_henkyaku_charabig");
		if (big_icon != null)
		{
			int pic = item_data.GetCHARACTER().pic;
			string arg = string.Format("{0:D3}", pic);
			// Same zero-padded path that CUiGarageRentalReturn.load_character_file loads.
			UT.SetTexture(big_icon, CUiManager.create_texture("ui_tex/tex_icon_chara/icon_charabig" + arg));
		}
		GameObject icon_bg = menu_prefab.FindObject("icon_henkyaku_chara_bg");
		if (icon_bg != null)
		{
			new GameObject2(icon_bg).SetUV(item_data.RareLevel, 0f);
		}
		GameObject icon_frame = menu_prefab.FindObject("icon_henkyaku_chara_huti");
		if (icon_frame != null)
		{
			new GameObject2(icon_frame).SetUV(item_data.RareLevel, 0f);
		}
		m_tank = new CUiTank();
		m_tank.initialize(m_layer + 1, true, true, m_tank_camera.depth - 1f);
		m_tank.add_tank(110, 0f, -170f, 0f, 2.2f);
		m_tank.set_camera_rect(new Rect(549f, 334f, 329f, 171f));
		// The tank stays hidden until start_in_after shows it and moves the status window to the
		// tank camera's layer.
		m_tank.set_visible(false);
		// Filled once here so the countdown shows before the first update.
		upate_text();
	}

	public override void release()
	{
		if (m_tank != null)
		{
			m_tank.release();
		}
		base.release();
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("rental_hencheck_dialog");
		menu_prefab.Delete();
		InputManager.SetTouchDisableEx(m_camera, a_is: false);
		GL.DeleteCameraEx(m_camera);
		GL.DeleteCameraEx(m_tank_camera);
		FadeManager.EndGray();
	}

	public override void start_in_after()
	{
		m_tank.set_visible(true);
		menu_object[3].SetLayer(m_layer + 2);
	}

	public override void update()
	{
		upate_text();
	}

	private int calc_weapon_power(int tank_id)
	{
		// Sums the weapon total power of the parts in equipment slots 5 through 9 of the tank,
		// skipping serials of 0 or below; for example, serials 12, 0, 30 add the power of parts 12
		// and 30.
		int power = 0;
		valnetor.GDTank tank = new valnetor.GDTank(tank_id);
		for (int i = 0; i < 5; i++)
		{
			int serial = tank.gd_tank.soubi[5 + i];
			if (serial > 0)
			{
				_ST_ITEM parts = UserWork.GetParts(serial);
				power += parts.CalcWeaponTotalPower();
			}
		}
		return power;
	}

	private void upate_text()
	{
		// Does nothing before create or when rental info is absent.
		if (!(menu_prefab == null) && UserWork.RentalInfo != null)
		{
			// Remaining time is expiry minus game time. Seconds, minutes and hours are each
			// clamped at 0 and shown as two digits: 1 h 5 min 9 s gives 09, 05, 01, and an expired
			// rental gives 00, 00, 00. Whole days are dropped, so 25 hours shows hours as 01.
			System.TimeSpan ret = UserWork.RentalInfo.expire - UserWork.GetGameTime();
			m_tukai_text[9].SetText(((ret.Seconds > 0) ? ret.Seconds : 0).ToString("D2"));
			m_tukai_text[10].SetText(((ret.Minutes > 0) ? ret.Minutes : 0).ToString("D2"));
			m_tukai_text[11].SetText(((ret.Hours > 0) ? ret.Hours : 0).ToString("D2"));
		}
	}
}
