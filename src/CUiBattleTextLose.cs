/*
 * Shows the battle-lost continue prompt on layer USER_1, with its own camera, a gray fade and an
 * owned backing strip. The OK button continues when enough platinum coins are held; otherwise it
 * opens the platinum shop on USER_2 through a coroutine. Both the OK-with-coins and decline paths
 * set the base mode to 9, and is_continue reports which one was taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUiBattleTextLose : CUiPrefab
{
	private enum eNUM_ID
	{
		NUM,
		PCOIN,
		NEN_BB,
		NEN_BS,
		MAX
	}

	private enum eOBJECT_ID
	{
		TEXT,
		LOSE_NUM,
		LOSE_MSG,
		LOSE_PER,
		MAX
	}

	private enum eTEXT_ID
	{
		TEXT_MSG,
		MAX
	}

	private Camera m_camera;

	private CUiBattleTextBack m_back;

	private int m_num;

	private bool m_is_continue;

	private Text[] m_texts = new Text[1];

	private TextureNum[] m_nums = new TextureNum[4];

	public void initialize(int num = 0, int sub_num = 0)
	{
		this.m_num = num;
		this.m_back = new CUiBattleTextBack();
		this.m_back.initialize();
		CUiManager.add_prefab(this);
		this.m_is_continue = false;
	}

	public override void load()
	{
		CUiManager.load_file("battle_text_exte");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("battle_text_exte");
		// The layer, the camera added below and the gray fade all use USER_1, and release_after
		// deletes that camera and ends the gray to match.
		this.set_layer(LAYER.USER_1);
		this.menu_object = new GameObject2[4];
		this.menu_object[0] = new GameObject2(this.menu_prefab.FindObject("text_exte"));
		this.menu_object[1] = new GameObject2(this.menu_prefab.FindObject("d_exte_index"));
		this.menu_object[2] = new GameObject2(this.menu_prefab.FindObject("exte_index"));
		this.menu_object[3] = new GameObject2(this.menu_prefab.FindObject("exte_percent"));
		this.menu_object[1].SetVisible(false, false);
		this.menu_object[2].SetVisible(false, false);
		this.menu_object[3].SetVisible(false, false);
		this.m_texts[0] = this.menu_prefab.FindText("btl_exte");
		this.m_texts[0].SetText("コンティニューして続けますか？\r\n全車SP満タン、ターン＋3、オマケにドロップ率2倍の\r\nサイコーの万全体制でリベンジできます。\r\n\r\n※プラチナコイン10消費します\r\n※何度リベンジしてもドロップ率は2倍を超えません。");
		this.m_texts[0].SetPosY2(-49f);
		FindList.TextureNum(this.menu_prefab, ref this.m_nums, new FindList[]
		{
			new FindList(0, "exte_number"),
			new FindList(1, "exte_pcoin_num"),
			new FindList(2, "exte_nenryo_bunbo_num"),
			new FindList(3, "exte_nenryo_bunshi_num")
		});
		// Slot 0 is zeroed here and hidden again in start_in_after. Slots 2 and 3 take the maximum
		// and current fuel from UserWork.
		this.m_nums[0].SetNum(0, null);
		this.m_nums[1].SetNum(UserWork.PCoinTotal, null);
		this.m_nums[2].SetNum(UserWork.GetFuelMax(-1), null);
		this.m_nums[3].SetNum(UserWork.GetFuel(), null);
		this.m_camera = GL.AddCameraUiEx(" for BattleTextLose", LAYER.USER_1);
		this.set_num(this.m_num);
		FadeManager.PlayGray(1f, LAYER.USER_1, 0f);
	}

	public override void release_after()
	{
		this.m_back.release();
		CUiManager.release_file("battle_text_exte");
		this.menu_prefab.Delete();
		CUiManager.remove_prefab(this);
		GL.DeleteCameraEx(this.m_camera);
		FadeManager.EndGray();
	}

	public override void start_in_after()
	{
		this.m_nums[0].SetVisible(false);
	}

	public override void update()
	{
		switch (InputManager.GetTouchBtnId(false))
		{
		case 593:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// This only checks the balance: with 10 or more coins the continue is accepted,
				// while with 9 the platinum shop opens instead.
				if (10 <= UserWork.PCoinTotal)
				{
					this.m_is_continue = true;
					this.mode = 9;
				}
				else
				{
					// The shop runs as a coroutine beside this prefab, and this prefab's mode is
					// not touched until the shop closes.
					GL.StartCoroutine(this.show_platina_shop());
				}
			}
			break;
		case 594:
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				this.m_is_continue = false;
				this.mode = 9;
			}
			break;
		}
	}

	private IEnumerator show_platina_shop()
	{
		// The loop body runs once and ends at the break. It hides this prompt, shows the
		// coin-short shop and a backing on USER_2, and drives the shop's update by hand each frame
		// until the shop ends.
		while (true)
		{
			this.set_visible(false);
			CUiGarageShopPlatina ui_platina = new CUiGarageShopPlatina();
			ui_platina.initialize_coin_short(LAYER.USER_2);
			CUiBack ui_back = new CUiBack();
			ui_back.initialize();
			ui_back.set_layer(LAYER.USER_2);
			while (!ui_platina.is_end())
			{
				ui_platina.update();
				yield return 0;
			}
			ui_platina.release();
			ui_back.release();
			// After the shop closes, the prompt reappears with mode 6 rather than continuing, so
			// OK must be pressed again and pass the coin check.
			this.set_visible(true);
			this.mode = 6;
			break;
		}
	}

	public void set_num(int num)
	{
	}

	public bool is_continue()
	{
		return this.m_is_continue;
	}
}
