/*
 * Shows the result card for one item drawn from the garage gacha. A public entry point resolves
 * the item and starts set_info_parts as a coroutine. That coroutine lazily loads a shared
 * background and one of five layouts (character, chassis, C unit, engine or weapon), sets
 * rarity-dependent effects and flash textures, and starts a category coroutine that fills texts
 * and gauges. Each category coroutine keeps its texts and numbers hidden until a panel's clip
 * "001" ends, then plays "002" and reveals them. Created objects are cached in fields for reuse;
 * out_info hides them, rerease releases their files, and initialize must run first to set the
 * layer and flash paths.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ガレージガチャ用の抽選結果表示クラス.
/// </summary>
internal class UiGarageGachaResultPartsInfo
{
	/// <summary>
	/// Character layout, created on the first character result and reused by later ones; hidden by
	/// out_info and deleted by rerease.
	/// </summary>
	private GameObject2 m_anim_chara;

	/// <summary>
	/// Layout used when the item data reports IsST_SYASI, loaded from
	/// gacha_ensyutu_kekka02_chassis.
	/// </summary>
	private GameObject2 m_anim_chassis;

	/// <summary>
	/// Layout used when the item data reports IsST_CUNIT, loaded from gacha_ensyutu_kekka02_unit.
	/// </summary>
	private GameObject2 m_anim_unit;

	/// <summary>
	/// Holds the layout loaded from gacha_ensyutu_kekka02_engine, used when the item data reports
	/// IsST_ENGINE.
	/// </summary>
	private GameObject2 m_anim_parts;

	/// <summary>
	/// Layout loaded from gacha_ensyutu_kekka02_tweapon, used when the item data reports
	/// IsST_HEIKI.
	/// </summary>
	private GameObject2 m_anim_weapon;

	/// <summary>
	/// Shared "1pageback" background, created once at Z -100; it becomes visible and touchable only
	/// for calls with is_result true.
	/// </summary>
	private GameObject2 m_bg_end;

	/// <summary>
	/// Handle of the category coroutine started by the latest set_info_parts run; each run
	/// overwrites it and out_info stops it.
	/// </summary>
	private Coroutine m_coroutine;

	/// <summary>
	/// Records whether the background came from CUiCacheLoader rather than being loaded through
	/// CUiManager.
	/// </summary>
	private bool m_is_1pageback;

	/// <summary>
	/// Layer applied to every object this class creates.
	/// </summary>
	private LAYER m_layer;

	/// <summary>
	/// Five flash texture paths indexed by rarity texture index minus one, so index 1 uses element
	/// 0.
	/// </summary>
	private string[] m_list_ef08_flash03_b = new string[5];

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public UiGarageGachaResultPartsInfo()
	{
	}

	/// <summary>
	/// Must run before any set_info call, because loading uses m_layer and the effect setup reads
	/// the paths built here.
	/// </summary>
	public void initialize(LAYER layer)
	{
		m_layer = layer;
		int num = 0;
		while (num < 5)
		{
			// num 0 gives "ui_tex/gacha/ef08_flash03_b_01" and num 4 gives
			// "ui_tex/gacha/ef08_flash03_b_05".
			m_list_ef08_flash03_b[num] = "ui_tex/gacha/ef08_flash03_b_0" + (num + 1);
			num++;
		}
	}

	/// <summary>
	/// Releases the five layout files and the background file, deletes whichever layouts were
	/// created, then releases all five flash textures whether or not each was loaded.
	/// </summary>
	public void rerease()
	{
		CUiManager.release_file("gacha_ensyutu_kekka01");
		CUiManager.release_file("gacha_ensyutu_kekka02_chassis");
		CUiManager.release_file("gacha_ensyutu_kekka02_engine");
		CUiManager.release_file("gacha_ensyutu_kekka02_tweapon");
		CUiManager.release_file("gacha_ensyutu_kekka02_unit");
		CUiManager.release_file("1pageback");
		if (m_anim_chara != null)
		{
			m_anim_chara.Delete();
		}
		if (m_anim_chassis != null)
		{
			m_anim_chassis.Delete();
		}
		if (m_anim_unit != null)
		{
			m_anim_unit.Delete();
		}
		if (m_anim_parts != null)
		{
			m_anim_parts.Delete();
		}
		if (m_anim_weapon != null)
		{
			m_anim_weapon.Delete();
		}
		for (int i = 0; i < 5; i++)
		{
			CUiManager.release_file_tex(m_list_ef08_flash03_b[i]);
		}
	}

	/// <summary>
	/// Looks up the owned part by serial number and runs set_info_parts on GL; a null item makes
	/// that coroutine end without loading anything.
	/// </summary>
	public void set_info_serial_number(int ser, bool is_result = false)
	{
		GL.StartCoroutine(set_info_parts(UserWork.GetParts(ser), is_result));
	}

	/// <summary>
	/// Same as set_info_serial_number, but builds the item from an item id through
	/// _ST_ITEM.FromItemId.
	/// </summary>
	public void set_info_item_number(int item_num, bool is_result = false)
	{
		GL.StartCoroutine(set_info_parts(_ST_ITEM.FromItemId(item_num), is_result));
	}

	/// <summary>
	/// 対象のパーツのロード→生成.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	private IEnumerator set_info_parts(_ST_ITEM s_item, bool is_result)
	{
		// Nothing is loaded, shown or started for a missing item.
		if (s_item == null)
		{
			yield break;
		}
		// The background is built once: a copy from the cache loader is used when it holds the
		// file, otherwise the file is loaded through CUiManager and polled each frame.
		if (m_bg_end == null)
		{
			m_is_1pageback = CUiCacheLoader.is_add_file("1pageback");
			if (m_is_1pageback)
			{
				m_bg_end = CUiCacheLoader.create_object("1pageback");
			}
			else
			{
				CUiManager.load_file("1pageback");
				// Yields a frame after issuing the load so the first is_file_load_end check runs
				// on the next frame.
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
				m_bg_end = CUiManager.create_object("1pageback");
			}
			// The background starts hidden and untouchable; only the is_result branch below shows
			// it.
			m_bg_end.SetLayer(m_layer);
			m_bg_end.SetVisible(false);
			m_bg_end.SetTouchEnabled(false);
			m_bg_end.SetPosZ(-100f);
		}
		GameObject2 game_object = null;
		// The rarity texture index picks the flash texture (index minus one) and which of the four
		// effects play further down.
		int rareTexIdx = UT.GetRareTexIdx(s_item.Rare);
		// The category checks run in order and exclude each other; if none matches, game_object
		// stays null and no layout, effect or category coroutine runs, though the background can
		// still appear.
		GDCItemData item_data = new GDCItemData((int)s_item.no);
		if (item_data.IsCHARA())
		{
			if (m_anim_chara == null)
			{
				CUiManager.load_file("gacha_ensyutu_kekka01");
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
				m_anim_chara = CUiManager.create_object("gacha_ensyutu_kekka01");
				m_anim_chara.SetLayer(m_layer);
				m_anim_chara.SetVisible(false);
				m_anim_chara.SetTouchEnabled(false);
			}
			// Restarts the layout's "001" clip before the category coroutine, which then waits on
			// a panel inside the layout.
			game_object = m_anim_chara;
			game_object.SetAnimClip("001", true);
			// The category coroutine runs independently; this coroutine moves on to effect setup
			// without waiting for it.
			m_coroutine = GL.StartCoroutine(set_info_chara(s_item, is_result));
		}
		else if (item_data.IsST_SYASI())
		{
			if (m_anim_chassis == null)
			{
				CUiManager.load_file("gacha_ensyutu_kekka02_chassis");
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
				m_anim_chassis = CUiManager.create_object("gacha_ensyutu_kekka02_chassis");
				m_anim_chassis.SetLayer(m_layer);
				m_anim_chassis.SetVisible(false);
				m_anim_chassis.SetTouchEnabled(false);
			}
			game_object = m_anim_chassis;
			game_object.SetAnimClip("001", true);
			m_coroutine = GL.StartCoroutine(set_info_chassis(s_item, is_result));
		}
		else if (item_data.IsST_CUNIT())
		{
			if (m_anim_unit == null)
			{
				CUiManager.load_file("gacha_ensyutu_kekka02_unit");
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
				m_anim_unit = CUiManager.create_object("gacha_ensyutu_kekka02_unit");
				m_anim_unit.SetLayer(m_layer);
				m_anim_unit.SetVisible(false);
				m_anim_unit.SetTouchEnabled(false);
			}
			game_object = m_anim_unit;
			game_object.SetAnimClip("001", true);
			m_coroutine = GL.StartCoroutine(set_info_unit(s_item, is_result));
		}
		else if (item_data.IsST_ENGINE())
		{
			if (m_anim_parts == null)
			{
				CUiManager.load_file("gacha_ensyutu_kekka02_engine");
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
				m_anim_parts = CUiManager.create_object("gacha_ensyutu_kekka02_engine");
				m_anim_parts.SetLayer(m_layer);
				m_anim_parts.SetVisible(false);
				m_anim_parts.SetTouchEnabled(false);
			}
			game_object = m_anim_parts;
			game_object.SetAnimClip("001", true);
			m_coroutine = GL.StartCoroutine(set_info_engine(s_item, is_result));
		}
		else if (item_data.IsST_HEIKI())
		{
			if (m_anim_weapon == null)
			{
				CUiManager.load_file("gacha_ensyutu_kekka02_tweapon");
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
				m_anim_weapon = CUiManager.create_object("gacha_ensyutu_kekka02_tweapon");
				m_anim_weapon.SetLayer(m_layer);
				m_anim_weapon.SetVisible(false);
				m_anim_weapon.SetTouchEnabled(false);
			}
			game_object = m_anim_weapon;
			game_object.SetAnimClip("001", true);
			m_coroutine = GL.StartCoroutine(set_info_weapon(s_item, is_result));
		}
		// For a final result the background plays "001", queues "002" and takes touches.
		if (is_result)
		{
			m_bg_end.SetAnimClip("001", true);
			m_bg_end.AddAnimClip("002", true);
			m_bg_end.SetVisible(true);
			m_bg_end.SetTouchEnabled(true);
		}
		if (game_object != null)
		{
			game_object.SetTouchEnabled(true);
			GameObject go = null;
			// Slots 0 to 3 receive the glow line, the particle effect and the two housya effects
			// found by name under the layout.
			GameObject[] array = new GameObject[4];
			FindList.Set(game_object, ref array, new FindList[4]
			{
				new FindList(0, "gacha_bg_glowline"),
				new FindList(1, "effect_particle_gacha_kekka02"),
				new FindList(2, "ef08_housya_02"),
				new FindList(3, "ef08_housya_03")
			});
			// Fetches the flash texture, loading and waiting only when create_texture returns
			// null; rareTexIdx 3 uses element 2, the path ending in "_03".
			if (CUiManager.create_texture(m_list_ef08_flash03_b[rareTexIdx - 1]) == null)
			{
				CUiManager.load_file_tex(m_list_ef08_flash03_b[rareTexIdx - 1]);
				yield return 0;
				while (!CUiManager.is_file_load_end())
				{
					yield return 0;
				}
			}
			Texture2D tex = CUiManager.create_texture(m_list_ef08_flash03_b[rareTexIdx - 1]);
			// count keeps the search moving forward: each child is compared only with names from
			// count to 44, so after "ef08_flash03_b005" gets the texture, later children are
			// matched from 006 on. Names are "ef08_flash03_b0" plus two digits, so i 7 gives
			// "ef08_flash03_b007" and i 12 gives "ef08_flash03_b012".
			int count = 1;
			Transform[] componentsInChildren = array[2].GetComponentsInChildren<Transform>();
			foreach (Transform child in componentsInChildren)
			{
				GameObject gameObject = child.gameObject;
				for (int i = count; i <= 44; i++)
				{
					if (gameObject.name == "ef08_flash03_b0" + string.Format("{0:D2}", i))
					{
						UT.SetTexture(gameObject, tex);
						count = i + 1;
						break;
					}
				}
			}
			// The second housya effect gets the same texture, with the forward search starting
			// again at 1.
			count = 1;
			componentsInChildren = array[3].GetComponentsInChildren<Transform>();
			foreach (Transform child2 in componentsInChildren)
			{
				GameObject gameObject2 = child2.gameObject;
				for (int j = count; j <= 44; j++)
				{
					if (gameObject2.name == "ef08_flash03_b0" + string.Format("{0:D2}", j))
					{
						UT.SetTexture(gameObject2, tex);
						count = j + 1;
						break;
					}
				}
			}
			go = array[0];
			if (go != null)
			{
				GameObject2 gameObject3 = new GameObject2(go);
				// Effects by rarity index: glow line for 2 to 4, particle only for 4, housya_02
				// clip "002" only for 2, housya_03 clip "002" for 3 and 4. Index 3 therefore shows
				// the glow line and housya_03; index 1 hides all four.
				switch (rareTexIdx)
				{
				case 2:
				case 3:
				case 4:
					gameObject3.SetAnimClip("Take 001");
					gameObject3.SetVisible(true);
					break;
				default:
					gameObject3.SetVisible(false);
					break;
				}
			}
			go = array[1];
			if (go != null)
			{
				GameObject2 gameObject4 = new GameObject2(go);
				if (rareTexIdx == 4)
				{
					gameObject4.PlayParticle();
					gameObject4.SetVisible(true);
				}
				else
				{
					gameObject4.SetVisible(false);
				}
			}
			go = array[2];
			if (go != null)
			{
				GameObject2 gameObject5 = new GameObject2(go);
				switch (rareTexIdx)
				{
				case 2:
					gameObject5.SetAnimClip("002");
					gameObject5.SetVisible(true);
					break;
				default:
					gameObject5.SetVisible(false);
					break;
				}
			}
			go = array[3];
			if (go != null)
			{
				GameObject2 gameObject6 = new GameObject2(go);
				switch (rareTexIdx)
				{
				case 3:
				case 4:
					gameObject6.SetAnimClip("002");
					gameObject6.SetVisible(true);
					break;
				default:
					gameObject6.SetVisible(false);
					break;
				}
			}
		}
		// During the tutorial, the next buttons of every layout created so far are registered with
		// the input manager, not only the one just shown.
		if (Menu.IsTutorial())
		{
			m_outstream_btn_tutoral_key_t_chesk();
		}
	}

	/// <summary>
	/// Hides and disables touch on every created layout and on the background, then stops the
	/// latest category coroutine; the background must already exist, so set_info_parts has to have
	/// run.
	/// </summary>
	public void out_info()
	{
		if (m_anim_chara != null)
		{
			m_anim_chara.SetTouchEnabled(false);
			m_anim_chara.SetVisible(false);
		}
		if (m_anim_chassis != null)
		{
			m_anim_chassis.SetTouchEnabled(false);
			m_anim_chassis.SetVisible(false);
		}
		if (m_anim_unit != null)
		{
			m_anim_unit.SetTouchEnabled(false);
			m_anim_unit.SetVisible(false);
		}
		if (m_anim_parts != null)
		{
			m_anim_parts.SetTouchEnabled(false);
			m_anim_parts.SetVisible(false);
		}
		if (m_anim_weapon != null)
		{
			m_anim_weapon.SetTouchEnabled(false);
			m_anim_weapon.SetVisible(false);
		}
		m_bg_end.SetVisible(false);
		m_bg_end.SetTouchEnabled(false);
		GL.StopCoroutine(m_coroutine);
	}

	/// <summary>
	/// 対象のキャラの情報の生成.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	private IEnumerator set_info_chara(_ST_ITEM s_item, bool is_result)
	{
		// Slots 0 to 2 are the picture and frames, 3 to 5 the skill buttons, 6 to 8 the skill
		// level frames, 11 the panel whose clip gates the reveal, 12 the experience bar, 13 the
		// next button and 14 to 16 the tutorial skill buttons.
		GameObject2[] list_anim = new GameObject2[17];
		FindList.Set(m_anim_chara, ref list_anim, new FindList[17]
		{
			new FindList(0, "waku_chara_ui"),
			new FindList(1, "waku_bg"),
			new FindList(2, "waku_fuchi"),
			new FindList(3, "btn_shop_skill01"),
			new FindList(4, "btn_shop_skill02"),
			new FindList(5, "btn_shop_skill03"),
			new FindList(6, "text_skilllevel_right01"),
			new FindList(7, "text_skilllevel_right02"),
			new FindList(8, "text_skilllevel_right03"),
			new FindList(9, "key-r_big"),
			new FindList(10, "chara"),
			new FindList(11, "bg_shop_right_chara"),
			new FindList(12, "expber_02"),
			new FindList(13, "btn_gacha_tugi"),
			new FindList(14, "T_btn_skill_01"),
			new FindList(15, "T_btn_skill_02"),
			new FindList(16, "T_btn_skill_03")
		});
		TextureNum[] list_num = new TextureNum[3];
		FindList.TextureNum(m_anim_chara, ref list_num, new FindList[3]
		{
			new FindList(0, "charapage_skillLv01"),
			new FindList(1, "charapage_skillLv02"),
			new FindList(2, "charapage_skillLv03")
		});
		Text[] list_text = new Text[15];
		FindList.Text(m_anim_chara, ref list_text, new FindList[15]
		{
			new FindList(0, "charapage_katagaki"),
			new FindList(1, "charapage_name"),
			new FindList(2, "charapage_jobname"),
			new FindList(3, "charapage_Lvnum"),
			new FindList(4, "charapage_rarty"),
			new FindList(5, "charapage_Expnum"),
			new FindList(6, "charapage_wannum"),
			new FindList(7, "charapage_sounum"),
			new FindList(8, "charapage_otokonum"),
			new FindList(9, "charapage_sennum"),
			new FindList(10, "charapage_unnum"),
			new FindList(11, "charapage_bukinum"),
			new FindList(12, "charapage_skillname01"),
			new FindList(13, "charapage_skillname02"),
			new FindList(14, "charapage_skillname03")
		});
		// The three tutorial skill buttons are collapsed to zero width on this card.
		list_anim[14].SetSclX(0f);
		list_anim[15].SetSclX(0f);
		list_anim[16].SetSclX(0f);
		m_anim_chara.SetVisible(true);
		if (is_result)
		{
			// The result view hides the next button.
			list_anim[13].SetVisible(false);
		}
		valnetor.GDChara c_ch = new valnetor.GDChara(s_item);
		list_text[0].SetText(c_ch.Title + c_ch.Name);
		// The name line is cleared because title and name are combined into the first text.
		list_text[1].SetText(string.Empty);
		list_text[2].SetText(c_ch.JobName());
		list_text[3].SetText((int)c_ch.Level);
		list_text[4].SetText(c_ch.RareName());
		list_text[5].SetText(c_ch.CalcCumulativeExp().ToString());
		float scl_x = 0f;
		// At level 99 or above the bar stays empty; below it, the bar is experience over the
		// CHARACTER_EXP entry at the current level, so 30 of 120 gives 0.25.
		if (c_ch.Level < 99)
		{
			scl_x = 1f * (float)c_ch.Experience / (float)DATA.CHARACTER_EXP[c_ch.Level].exp;
		}
		list_anim[12].SetSclX(scl_x);
		list_text[6].SetText((int)c_ch.CalcAttack());
		list_text[7].SetText((int)c_ch.CalcAgility());
		list_text[8].SetText((int)c_ch.Manliness);
		list_text[9].SetText((int)c_ch.CalcBattleLv());
		list_text[10].SetText((int)c_ch.CalcDriveLv());
		list_text[11].SetText((int)c_ch.CalcWeaponLv());
		_CHARACTER_T.Skill[] s_skl = c_ch.Skills;
		// Slot i uses name text 12+i, button 3+i, level frame 6+i and number i. An empty skill (id
		// 0) clears the name, hides the level and uses button row 4. Level 10 or more hides the
		// number and uses frame row 1; below 10 the number is shown on frame row 0.
		for (int i = 0; i < 3; i++)
		{
			list_text[12 + i].SetText(DATA.SKIL_DATA[s_skl[i].id].name);
			list_anim[6 + i].SetVisible(true);
			list_anim[3 + i].SetUV(0f, s_skl[i].GetSkillType());
			if (s_skl[i].id != 0)
			{
				if (s_skl[i].lv >= 10)
				{
					list_num[0 + i].SetVisible(false);
					list_anim[6 + i].SetUV(0f, 1f);
				}
				else
				{
					list_num[0 + i].SetVisible(true);
					list_num[0 + i].SetNum(s_skl[i].lv);
					list_anim[6 + i].SetUV(0f, 0f);
				}
			}
			else
			{
				list_num[0 + i].SetVisible(false);
				list_anim[6 + i].SetVisible(false);
				list_text[12 + i].SetText(string.Empty);
				list_anim[3 + i].SetUV(0f, 4f);
			}
		}
		// The big character picture is created from its path; both frame layers take their UV
		// column from Rarity.
		list_anim[0].SetTexture(CUiManager.create_texture(UT.GetCharaBigPath2(c_ch.Picture)));
		list_anim[1].SetUV(c_ch.Rarity, 0f);
		list_anim[2].SetUV(c_ch.Rarity, 0f);
		list_anim[9].SetUV(0f, 1f);
		// Hides every Text and TextureNum in the layout, including those just filled, until the
		// panel's "001" clip ends.
		set_visible_text_all(m_anim_chara, false);
		while (!list_anim[11].IsAnimEnd("001"))
		{
			yield return 0;
		}
		list_anim[11].SetAnimClip("002", true);
		set_visible_text_all(m_anim_chara, true);
		// The reveal turns every number on, so this pass hides them again for empty slots and for
		// skills at level 10 or more.
		for (int j = 0; j < 3; j++)
		{
			if (s_skl[j].id != 0)
			{
				if (s_skl[j].lv >= 10)
				{
					list_num[0 + j].SetVisible(false);
				}
				else
				{
					list_num[0 + j].SetVisible(true);
				}
			}
			else
			{
				list_num[0 + j].SetVisible(false);
			}
		}
	}

	[System.Diagnostics.DebuggerHidden]
	private IEnumerator set_info_chassis(_ST_ITEM s_item, bool is_result)
	{
		// Slot 4 is the window whose "001" clip gates the reveal, 5 to 7 are the three customize
		// bars, 8 is the next button and 9 to 10 are the tutorial buttons.
		GameObject2[] list_anim = new GameObject2[11];
		FindList.Set(m_anim_chassis, ref list_anim, new FindList[11]
		{
			new FindList(0, "btn_shop_skill01"),
			new FindList(1, "btn_shop_skill02"),
			new FindList(2, "text_skilllevel_right01"),
			new FindList(3, "text_kuruma_skillbonus02"),
			new FindList(4, "window_shop_gacyadialog01_big"),
			new FindList(5, "kaizouber_engine_dialog01"),
			new FindList(6, "kaizouber_engine_dialog02"),
			new FindList(7, "kaizouber_engine_dialog03"),
			new FindList(8, "btn_gacha_tugi"),
			new FindList(9, "T_btn_skill_01"),
			new FindList(10, "T_btn_skill_02")
		});
		TextureNum[] list_num = new TextureNum[1];
		FindList.TextureNum(m_anim_chassis, ref list_num, new FindList[1]
		{
			new FindList(0, "kuruma_skillLv01")
		});
		Text[] list_text = new Text[16];
		FindList.Text(m_anim_chassis, ref list_text, new FindList[16]
		{
			new FindList(0, "kuruma_partsname"),
			new FindList(1, "kuruma_rarity"),
			new FindList(2, "kuruma_kaizoulv_bunshi"),
			new FindList(3, "kuruma_kaizoulv_bunbo"),
			new FindList(4, "kuruma_star"),
			new FindList(5, "kuruma_star_num"),
			new FindList(6, "kuruma_kihonSP_num"),
			new FindList(7, "kuruma_syubi_num"),
			new FindList(8, "kuruma_tokuseilv_num"),
			new FindList(9, "kuruma_ana_num"),
			new FindList(10, "kuruma_omosa_num"),
			new FindList(11, "kuruma_kaizou01_num"),
			new FindList(12, "kuruma_kaizou02_num"),
			new FindList(13, "kuruma_kaizou03_num"),
			new FindList(14, "kuruma_skillname01"),
			new FindList(15, "kuruma_rev_skillname02")
		});
		list_anim[9].SetSclX(0f);
		list_anim[10].SetSclX(0f);
		m_anim_chassis.SetVisible(true);
		if (is_result)
		{
			list_anim[8].SetVisible(false);
		}
		GDCItemData gDCItemData = new GDCItemData((int)s_item.no);
		list_text[0].SetText(gDCItemData.Name());
		list_text[1].SetText(gDCItemData.RareName());
		// No customize maximum shows "-" over "-"; otherwise the card shows 0 over CalcKaizoMax.
		if (s_item.CalcKaizoMax() == 0)
		{
			list_text[2].SetText("-");
			list_text[3].SetText("-");
		}
		else
		{
			list_text[2].SetText(0);
			list_text[3].SetText(s_item.CalcKaizoMax());
		}
		// With super 0 both the star label and its number are cleared; otherwise only the number
		// is written and the label keeps its layout text.
		if (s_item.super == 0)
		{
			list_text[4].SetText(string.Empty);
			list_text[5].SetText(string.Empty);
		}
		else
		{
			list_text[5].SetText(s_item.super);
		}
		list_text[6].SetText((int)s_item.CalcMaxSP());
		list_text[7].SetText((int)s_item.CalcCUnitKaihi());
		if (s_item.TokuiLv == 0)
		{
			list_text[8].SetText("-");
		}
		else
		{
			list_text[8].SetText(s_item.TokuiLv);
		}
		list_text[9].SetText((int)s_item.para3[0]);
		// Weight is held in hundredths and shown with two decimals plus "t", so 1250 becomes
		// "12.50t".
		list_text[10].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		// Each gauge is para2[k] over the CUSTOMIZE_GAUGE exp at para1[k], times 100 and
		// truncated; 45 of 200 gives 22 and a bar scale of 0.22.
		int num = (int)(1f * s_item.para2[0] / DATA.CUSTOMIZE_GAUGE[s_item.para1[0]].exp * 100f);
		int num2 = (int)(1f * s_item.para2[1] / DATA.CUSTOMIZE_GAUGE[s_item.para1[1]].exp * 100f);
		int num3 = (int)(1f * s_item.para2[2] / DATA.CUSTOMIZE_GAUGE[s_item.para1[2]].exp * 100f);
		list_text[11].SetText(num);
		list_text[12].SetText(num2);
		// With special level 0 the third gauge shows "-", but its bar is still scaled from num3
		// below.
		if (s_item.TokuiLv == 0)
		{
			list_text[13].SetText("-");
		}
		else
		{
			list_text[13].SetText(num3);
		}
		list_anim[5].SetSclX((float)num * 0.01f);
		list_anim[6].SetSclX((float)num2 * 0.01f);
		list_anim[7].SetSclX((float)num3 * 0.01f);
		// The special comes from the chassis master's TokuiID; level 0 or 10 hides the number and
		// uses frame row 1, levels in between show it on row 0.
		if (gDCItemData.GetST_SYASI().TokuiID != 0)
		{
			list_anim[0].SetUV(0f, 0f);
			list_text[14].SetText(DATA.GetTokuiName(gDCItemData.GetST_SYASI().TokuiID));
			list_anim[2].SetVisible(true);
			if (s_item.TokuiLv == 0 || s_item.TokuiLv == 10)
			{
				list_num[0].SetVisible(false);
				list_anim[2].SetUV(0f, 1f);
			}
			else
			{
				list_num[0].SetVisible(true);
				list_num[0].SetNum(s_item.TokuiLv);
				list_anim[2].SetUV(0f, 0f);
			}
		}
		else
		{
			list_anim[0].SetUV(0f, 4f);
			list_text[14].SetText(string.Empty);
			list_num[0].SetVisible(false);
			list_anim[2].SetVisible(false);
		}
		// CUnitFlag is tested before EngineFlag, so a chassis with both flags shows the double C
		// unit label.
		if (s_item.CUnitFlag != 0)
		{
			list_text[15].SetText("ダブルCユニット");
			list_anim[1].SetSclX(1f);
			list_anim[3].SetSclX(1f);
			list_anim[1].SetUV(0f, 3f);
		}
		else if (s_item.EngineFlag != 0)
		{
			list_text[15].SetText("ダブルエンジン");
			list_anim[1].SetSclX(1f);
			list_anim[3].SetSclX(1f);
			list_anim[1].SetUV(0f, 3f);
		}
		else
		{
			list_text[15].SetText(string.Empty);
			list_anim[1].SetSclX(0f);
			list_anim[3].SetSclX(0f);
			list_anim[1].SetUV(0f, 5f);
		}
		list_anim[3].SetUV(0f, 1f);
		set_visible_text_all(m_anim_chassis, false);
		// Yields before the first check, so at least one frame passes before the window's "001" is
		// tested.
		while (true)
		{
			yield return 0;
			if (list_anim[4].IsAnimEnd("001"))
			{
				list_anim[4].SetAnimClip("002", true);
				break;
			}
		}
		set_visible_text_all(m_anim_chassis, true);
		// Repeats the number rule after the reveal so hidden levels stay hidden.
		if (gDCItemData.GetST_SYASI().TokuiID != 0)
		{
			if (s_item.TokuiLv == 0 || s_item.TokuiLv == 10)
			{
				list_num[0].SetVisible(false);
			}
			else
			{
				list_num[0].SetVisible(true);
			}
		}
		else
		{
			list_num[0].SetVisible(false);
		}
	}

	[System.Diagnostics.DebuggerHidden]
	private IEnumerator set_info_unit(_ST_ITEM s_item, bool is_result)
	{
		// Slots 0 to 2 are special buttons, 3 to 5 their level frames, 6 and 7 the two windows
		// gating the reveal, 8 to 10 the customize bars and 11 the next button.
		GameObject2[] list_anim = new GameObject2[15];
		FindList.Set(m_anim_unit, ref list_anim, new FindList[15]
		{
			new FindList(0, "btn_shop_skill01"),
			new FindList(1, "btn_shop_skill02"),
			new FindList(2, "btn_shop_skill03"),
			new FindList(3, "text_skilllevel_right01"),
			new FindList(4, "text_skilllevel_right02"),
			new FindList(5, "text_skilllevel_right03"),
			new FindList(6, "window_shop_gacyadialog01_big"),
			new FindList(7, "window_shop_gacyadialog02_big"),
			new FindList(8, "kaizouber_engine_dialog01"),
			new FindList(9, "kaizouber_engine_dialog02"),
			new FindList(10, "kaizouber_engine_dialog03"),
			new FindList(11, "btn_gacha_tugi"),
			new FindList(12, "T_btn_skill_01"),
			new FindList(13, "T_btn_skill_02"),
			new FindList(14, "T_btn_skill_03")
		});
		TextureNum[] list_num = new TextureNum[3];
		FindList.TextureNum(m_anim_unit, ref list_num, new FindList[3]
		{
			new FindList(0, "kuruma_skillLv01"),
			new FindList(1, "kuruma_skillLv02"),
			new FindList(2, "kuruma_skillLv03")
		});
		Text[] list_text = new Text[18];
		FindList.Text(m_anim_unit, ref list_text, new FindList[18]
		{
			new FindList(0, "kuruma_partsname"),
			new FindList(1, "kuruma_rarity"),
			new FindList(2, "kuruma_kaizoulv_bunshi"),
			new FindList(3, "kuruma_kaizoulv_bunbo"),
			new FindList(4, "kuruma_star"),
			new FindList(5, "kuruma_star_num"),
			new FindList(6, "kuruma_kougeki_num"),
			new FindList(7, "kuruma_syubi_num"),
			new FindList(8, "kuruma_tokuseilv_num"),
			new FindList(9, "kuruma_omosa_num"),
			new FindList(10, "kuruma_kaizou01_num"),
			new FindList(11, "kuruma_kaizou02_num"),
			new FindList(12, "kuruma_kaizou03_num"),
			new FindList(13, "kuruma_skillname01"),
			new FindList(14, "kuruma_skillname02"),
			new FindList(15, "kuruma_skillname03"),
			new FindList(16, "text_kaisetsu"),
			new FindList(17, "kuruma_type")
		});
		list_anim[12].SetSclX(0f);
		list_anim[13].SetSclX(0f);
		list_anim[14].SetSclX(0f);
		// The type label is fixed text for this layout.
		list_text[17].SetText("Cユニット");
		m_anim_unit.SetVisible(true);
		if (is_result)
		{
			list_anim[11].SetVisible(false);
		}
		GDCItemData gDCItemData = new GDCItemData((int)s_item.no);
		list_text[0].SetText(gDCItemData.Name());
		list_text[1].SetText(gDCItemData.RareName());
		if (s_item.CalcKaizoMax() == 0)
		{
			list_text[2].SetText("-");
			list_text[3].SetText("-");
		}
		else
		{
			list_text[2].SetText(0);
			list_text[3].SetText(s_item.CalcKaizoMax());
		}
		if (s_item.super == 0)
		{
			list_text[4].SetText(string.Empty);
			list_text[5].SetText(string.Empty);
		}
		else
		{
			list_text[5].SetText(s_item.super);
		}
		list_text[6].SetText(s_item.CalcCUnitMeicyu());
		list_text[7].SetText(s_item.CalcCUnitKaihi());
		// An overall special level of 0 shows "-" both here and for the third gauge value.
		if (s_item.CUnitTokuseiSougouLv() == 0)
		{
			list_text[8].SetText("-");
		}
		else
		{
			list_text[8].SetText(s_item.CUnitTokuseiSougouLv());
		}
		list_text[9].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		// Same gauge formula as the chassis card: percent of the CUSTOMIZE_GAUGE exp, truncated,
		// with bar scale percent times 0.01.
		int num = (int)(1f * s_item.para2[0] / DATA.CUSTOMIZE_GAUGE[s_item.para1[0]].exp * 100f);
		int num2 = (int)(1f * s_item.para2[1] / DATA.CUSTOMIZE_GAUGE[s_item.para1[1]].exp * 100f);
		int num3 = (int)(1f * s_item.para2[2] / DATA.CUSTOMIZE_GAUGE[s_item.para1[2]].exp * 100f);
		list_text[10].SetText(num);
		list_text[11].SetText(num2);
		if (s_item.CUnitTokuseiSougouLv() == 0)
		{
			list_text[12].SetText("-");
		}
		else
		{
			list_text[12].SetText(num3);
		}
		list_anim[8].SetSclX((float)num * 0.01f);
		list_anim[9].SetSclX((float)num2 * 0.01f);
		list_anim[10].SetSclX((float)num3 * 0.01f);
		// Specials come from the C unit master's tokui[i] and levels from Para3[i]; a level of 0
		// or 10 hides the number, levels 1 to 9 show it, and an empty special uses button row 4.
		for (int i = 0; i < 3; i++)
		{
			if (gDCItemData.GetST_CUNIT().tokui[i] != 0)
			{
				list_anim[0 + i].SetUV(0f, 0f);
				list_text[13 + i].SetText(DATA.GetTokuiName(gDCItemData.GetST_CUNIT().tokui[i]));
				list_anim[3 + i].SetVisible(true);
				if (s_item.Para3[i] == 0 || s_item.Para3[i] == 10)
				{
					list_num[0 + i].SetVisible(false);
					list_anim[3 + i].SetUV(0f, 1f);
				}
				else
				{
					list_num[0 + i].SetVisible(true);
					list_anim[3 + i].SetUV(0f, 0f);
					list_num[0 + i].SetNum(s_item.Para3[i]);
				}
			}
			else
			{
				list_anim[0 + i].SetUV(0f, 4f);
				list_text[13 + i].SetText(string.Empty);
				list_num[0 + i].SetVisible(false);
				list_anim[3 + i].SetVisible(false);
			}
		}
		list_text[16].SetText(s_item.Commentary);
		set_visible_text_all(m_anim_unit, false);
		while (true)
		{
			yield return 0;
			// Waits until both windows have finished "001" before switching both to "002".
			if (list_anim[6].IsAnimEnd("001") && list_anim[7].IsAnimEnd("001"))
			{
				list_anim[6].SetAnimClip("002", true);
				list_anim[7].SetAnimClip("002", true);
				break;
			}
		}
		set_visible_text_all(m_anim_unit, true);
		// Re-applies the per-slot number rule because the reveal turned every number on.
		for (int j = 0; j < 3; j++)
		{
			if (gDCItemData.GetST_CUNIT().tokui[j] != 0)
			{
				if (s_item.Para3[j] == 0 || s_item.Para3[j] == 10)
				{
					list_num[0 + j].SetVisible(false);
				}
				else
				{
					list_num[0 + j].SetVisible(true);
				}
			}
			else
			{
				list_num[0 + j].SetVisible(false);
			}
		}
	}

	[System.Diagnostics.DebuggerHidden]
	private IEnumerator set_info_engine(_ST_ITEM s_item, bool is_result)
	{
		// Slot 0 is the bonus button, 1 and 2 the windows gating the reveal, 3 the single
		// customize bar, 4 the next button and 5 the tutorial button.
		GameObject2[] list_anim = new GameObject2[6];
		FindList.Set(m_anim_parts, ref list_anim, new FindList[6]
		{
			new FindList(0, "btn_shop_skill01"),
			new FindList(1, "window_shop_gacyadialog01"),
			new FindList(2, "window_shop_gacyadialog02"),
			new FindList(3, "kaizouber_engine_dialog01"),
			new FindList(4, "btn_gacha_tugi"),
			new FindList(5, "T_btn_skill_01")
		});
		Text[] list_text = new Text[11];
		FindList.Text(m_anim_parts, ref list_text, new FindList[11]
		{
			new FindList(0, "kuruma_partsname"),
			new FindList(1, "kuruma_rarity"),
			new FindList(2, "kuruma_kaizoulv_bunshi"),
			new FindList(3, "kuruma_kaizoulv_bunbo"),
			new FindList(4, "kuruma_star"),
			new FindList(5, "kuruma_star_num"),
			new FindList(6, "kuruma_sekisai_num"),
			new FindList(7, "kuruma_omosa_num"),
			new FindList(8, "kuruma_kougeki_kaizou_num"),
			new FindList(9, "kuruma_rev_skillname01"),
			new FindList(10, "text_kaisetsu")
		});
		list_anim[5].SetSclX(0f);
		m_anim_parts.SetVisible(true);
		if (is_result)
		{
			list_anim[4].SetVisible(false);
		}
		GDCItemData gDCItemData = new GDCItemData((int)s_item.no);
		list_text[0].SetText(gDCItemData.Name());
		list_text[1].SetText(gDCItemData.RareName());
		// The engine card shows 0 over the engine master's kaizo_max, whatever CalcKaizoMax
		// returns.
		if (s_item.CalcKaizoMax() == 0)
		{
			list_text[2].SetText(0);
			list_text[3].SetText((int)gDCItemData.GetST_ENGINE().kaizo_max);
		}
		else
		{
			list_text[2].SetText(0);
			list_text[3].SetText((int)gDCItemData.GetST_ENGINE().kaizo_max);
		}
		if (s_item.super == 0)
		{
			list_text[4].SetText(string.Empty);
			list_text[5].SetText(string.Empty);
		}
		else
		{
			list_text[5].SetText(s_item.super);
		}
		// Engine power is held in hundredths and shown with two decimals, so 350 becomes "3.50".
		list_text[6].SetText((s_item.CalcEnginePower() * 0.01f).ToString("f"));
		list_text[7].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		int num = (int)(1f * s_item.para2[0] / DATA.CUSTOMIZE_GAUGE[s_item.para1[0]].exp * 100f);
		list_text[8].SetText(num);
		list_anim[3].SetSclX((float)num * 0.01f);
		list_text[9].SetText(gDCItemData.GetST_ENGINE().GetBonusName());
		list_text[10].SetText(s_item.Commentary);
		// A nonzero engine type puts the bonus button on row 3, otherwise row 5.
		if (gDCItemData.GetST_ENGINE().etype != 0)
		{
			list_anim[0].SetUV(0f, 3f);
		}
		else
		{
			list_anim[0].SetUV(0f, 5f);
		}
		set_visible_text_all(m_anim_parts, false);
		while (true)
		{
			yield return 0;
			if (list_anim[1].IsAnimEnd("001") && list_anim[2].IsAnimEnd("001"))
			{
				list_anim[1].SetAnimClip("002", true);
				list_anim[2].SetAnimClip("002", true);
				break;
			}
		}
		set_visible_text_all(m_anim_parts, true);
	}

	[System.Diagnostics.DebuggerHidden]
	private IEnumerator set_info_weapon(_ST_ITEM s_item, bool is_result)
	{
		// Slot 2 is the status icon, 3 and 4 the windows gating the reveal, 5 to 7 the customize
		// bars, 8 the next button and 9 the tutorial button.
		GameObject2[] list_anim = new GameObject2[10];
		FindList.Set(m_anim_weapon, ref list_anim, new FindList[10]
		{
			new FindList(0, "btn_shop_skill01"),
			new FindList(1, "text_kuruma_skillbonus01"),
			new FindList(2, "parts_status_icon_pro"),
			new FindList(3, "window_shop_gacyadialog01_big"),
			new FindList(4, "window_shop_gacyadialog02_big"),
			new FindList(5, "kaizouber_engine_dialog01"),
			new FindList(6, "kaizouber_engine_dialog02"),
			new FindList(7, "kaizouber_engine_dialog03"),
			new FindList(8, "btn_gacha_tugi"),
			new FindList(9, "T_btn_skill_01")
		});
		Text[] list_text = new Text[18];
		FindList.Text(m_anim_weapon, ref list_text, new FindList[18]
		{
			new FindList(0, "kuruma_partsname"),
			new FindList(1, "kuruma_type"),
			new FindList(2, "kuruma_rarity"),
			new FindList(3, "kuruma_kaizoulv_bunshi"),
			new FindList(4, "kuruma_kaizoulv_bunbo"),
			new FindList(5, "kuruma_star"),
			new FindList(6, "kuruma_star_num"),
			new FindList(7, "kuruma_hanni_type"),
			new FindList(8, "kuruma_sougou_num"),
			new FindList(9, "kuruma_kougeki_num"),
			new FindList(10, "kuruma_rennsha_num"),
			new FindList(11, "kuruma_kaishinn_num"),
			new FindList(12, "kuruma_omosa_num"),
			new FindList(13, "kuruma_kougeki_kaizou_num"),
			new FindList(14, "kuruma_rennsha_kaizou_num"),
			new FindList(15, "kuruma_kaishinn_kaizou_num"),
			new FindList(16, "kuruma_rev_skillname01"),
			new FindList(17, "text_kaisetsu")
		});
		list_anim[9].SetSclX(0f);
		m_anim_weapon.SetVisible(true);
		if (is_result)
		{
			list_anim[8].SetVisible(false);
		}
		GDCItemData gDCItemData = new GDCItemData((int)s_item.no);
		list_text[0].SetText(gDCItemData.Name());
		// Six categories map to three labels, with the K_ variants sharing the plain ones; any
		// other category leaves the type text as the layout has it.
		ITEM_CATEGO catego = gDCItemData.item.item_catego;
		if (catego == ITEM_CATEGO.CATEGO_T_TAIHOU)
		{
			list_text[1].SetText("大砲");
		}
		if (catego == ITEM_CATEGO.CATEGO_T_KIJUU)
		{
			list_text[1].SetText("機銃");
		}
		if (catego == ITEM_CATEGO.CATEGO_T_SE)
		{
			list_text[1].SetText("S-E");
		}
		if (catego == ITEM_CATEGO.CATEGO_T_K_TAIHOU)
		{
			list_text[1].SetText("大砲");
		}
		if (catego == ITEM_CATEGO.CATEGO_T_K_KIJUU)
		{
			list_text[1].SetText("機銃");
		}
		if (catego == ITEM_CATEGO.CATEGO_T_K_SE)
		{
			list_text[1].SetText("S-E");
		}
		list_text[2].SetText(gDCItemData.RareName());
		// When a maximum exists it is read from the weapon master's kaizo_max, not from
		// CalcKaizoMax.
		if (s_item.CalcKaizoMax() == 0)
		{
			list_text[3].SetText("-");
			list_text[4].SetText("-");
		}
		else
		{
			list_text[3].SetText(0);
			list_text[4].SetText((int)gDCItemData.GetST_HEIKI().kaizo_max);
		}
		if (s_item.super == 0)
		{
			list_text[5].SetText(string.Empty);
			list_text[6].SetText(string.Empty);
		}
		else
		{
			list_text[6].SetText(s_item.super);
		}
		list_text[7].SetText(gDCItemData.GetST_HEIKI().GetHaniName());
		list_text[8].SetText(s_item.CalcWeaponTotalPower());
		list_text[9].SetText(s_item.CalcWeaponAttack());
		// Rate of fire is held in hundredths and shown with two decimals.
		list_text[10].SetText((s_item.CalcRensya() * 0.01f).ToString("f"));
		list_text[11].SetText(s_item.CalcKaisin().ToString());
		list_text[12].SetText((gDCItemData.GetWeight() * 0.01f).ToString("f") + "t");
		int num = (int)(1f * s_item.para2[0] / DATA.CUSTOMIZE_GAUGE[s_item.para1[0]].exp * 100f);
		int num2 = (int)(1f * s_item.para2[1] / DATA.CUSTOMIZE_GAUGE[s_item.para1[1]].exp * 100f);
		int num3 = (int)(1f * s_item.para2[2] / DATA.CUSTOMIZE_GAUGE[s_item.para1[2]].exp * 100f);
		list_text[13].SetText(num);
		list_text[14].SetText(num2);
		list_text[15].SetText(num3);
		list_anim[5].SetSclX((float)num * 0.01f);
		list_anim[6].SetSclX((float)num2 * 0.01f);
		list_anim[7].SetSclX((float)num3 * 0.01f);
		// The special name is looked up in BTL_ATK_DATA by the weapon master's tokusei.
		list_text[16].SetText(DATA.BTL_ATK_DATA[(int)gDCItemData.GetST_HEIKI().tokusei].name);
		list_text[17].SetText(s_item.Commentary);
		list_anim[0].SetUV(0f, 3f);
		list_anim[1].SetUV(0f, 2f);
		// The status icon takes its UV from GetIconPath and stays hidden until the windows finish,
		// then appears with the texts.
		list_anim[2].SetUV(gDCItemData.GetST_HEIKI().GetIconPath(), 0f);
		list_anim[2].SetVisible(false);
		set_visible_text_all(m_anim_weapon, false);
		while (true)
		{
			yield return 0;
			if (list_anim[3].IsAnimEnd("001") && list_anim[4].IsAnimEnd("001"))
			{
				list_anim[3].SetAnimClip("002", true);
				list_anim[4].SetAnimClip("002", true);
				break;
			}
		}
		list_anim[2].SetVisible(true);
		set_visible_text_all(m_anim_weapon, true);
	}

	/// <summary>
	/// Walks obj's object and its descendants and sets the visibility of every object that carries
	/// a TextureNum or a Text; an object with both is set twice to the same value.
	/// </summary>
	public void set_visible_text_all(GameObject2 obj, bool is_visible)
	{
		Transform[] componentsInChildren = obj.m_obj.GetComponentsInChildren<Transform>();
		foreach (Transform transform in componentsInChildren)
		{
			TextureNum component = transform.GetComponent<TextureNum>();
			if (component != null)
			{
				UT.SetVisible(transform.gameObject, is_visible);
			}
			Text component2 = transform.GetComponent<Text>();
			if (component2 != null)
			{
				UT.SetVisible(transform.gameObject, is_visible);
			}
		}
	}

	/// <summary>
	/// チュートリアル用のタッチ状態更新.
	/// </summary>
	private void m_outstream_btn_tutoral_key_t_chesk()
	{
		// Each created layout's "btn_gacha_tugi" is passed to InputManager.SetTouchObjChk, in a
		// fixed order from character to weapon.
		if (m_anim_chara != null)
		{
			InputManager.SetTouchObjChk(m_anim_chara.FindObject("btn_gacha_tugi"));
		}
		if (m_anim_chassis != null)
		{
			InputManager.SetTouchObjChk(m_anim_chassis.FindObject("btn_gacha_tugi"));
		}
		if (m_anim_unit != null)
		{
			InputManager.SetTouchObjChk(m_anim_unit.FindObject("btn_gacha_tugi"));
		}
		if (m_anim_parts != null)
		{
			InputManager.SetTouchObjChk(m_anim_parts.FindObject("btn_gacha_tugi"));
		}
		if (m_anim_weapon != null)
		{
			InputManager.SetTouchObjChk(m_anim_weapon.FindObject("btn_gacha_tugi"));
		}
	}
}
