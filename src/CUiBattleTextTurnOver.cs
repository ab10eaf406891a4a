/*
 * Shows the out-of-turns continue prompt, built like the battle-lost prompt with layer USER_1, its
 * own camera, a gray fade and an owned backing strip. Continuing costs fuel: the OK button
 * compares the current quest's continue_fuel with UserWork.GetFuelD(). When fuel is short, a
 * dialog and fuel-shop coroutine runs, and it can still end in a continue. is_continue and
 * is_refuel report the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUiBattleTextTurnOver : CUiPrefab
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
		OVER_NUM,
		OVER_MSG,
		OVER_PER,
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

	private int m_fuel;

	private bool m_is_continue;

	private bool m_is_refuel;

	/// <summary>
	/// Chooses which of the two message texts create shows.
	/// </summary>
	private bool m_fail_quest;

	private Text[] m_texts = new Text[1];

	private TextureNum[] m_nums = new TextureNum[4];

	public void initialize(int num = 0, int fuel = 0, bool fail_quest = false)
	{
		this.m_num = num;
		this.m_fuel = fuel;
		this.m_back = new CUiBattleTextBack();
		this.m_back.initialize();
		CUiManager.add_prefab(this);
		this.m_is_continue = false;
		this.m_is_refuel = false;
		this.m_fail_quest = fail_quest;
	}

	public override void load()
	{
		CUiManager.load_file("battle_text_over");
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("battle_text_over");
		this.set_layer(LAYER.USER_1);
		this.menu_object = new GameObject2[4];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "text_over"),
			new FindList(1, "d_over_index"),
			new FindList(2, "over_index"),
			new FindList(3, "over_percent")
		});
		this.menu_object[1].SetVisible(false, false);
		this.menu_object[2].SetVisible(false, false);
		this.menu_object[3].SetVisible(false, false);
		this.m_texts[0] = this.menu_prefab.FindText("turnover");
		Text turnover_text = this.m_texts[0];
		string text;
		if (!this.m_fail_quest)
		{
			text = "燃料を{0}消費して戦闘を続けますか？\r\n3ターン追加に、なんとドロップ率2倍のオマケ付き！\r\n※続けない場合は、戦闘中に得た報酬を\r\n捨てて逃げ出しマップに戻ります。\r\n※何度戦闘を続けてもドロップ率は2倍を超えません。";
		}
		else
		{
			text = "燃料を{0}消費して戦闘を続けますか？\r\n3ターン追加に、なんとドロップ率2倍のオマケ付き！\r\n※続けない場合は、クエスト失敗となり\r\nクエスト中に得た報酬全てを捨ててガレージに戻ります。\r\n※何度戦闘を続けてもドロップ率は2倍を超えません。";
		}
		// The {0} placeholder is filled with m_fuel from initialize, so initialize(…, 5) shows 5.
		turnover_text.SetText(string.Format(text, this.m_fuel));
		this.m_texts[0].SetPosY2(-60f);
		this.m_texts[0].SetLineSpacing(0.8f);
		FindList.TextureNum(this.menu_prefab, ref this.m_nums, new FindList[]
		{
			new FindList(0, "over_number"),
			new FindList(1, "over_pcoin_num"),
			new FindList(2, "over_nenryo_bunbo_num"),
			new FindList(3, "over_nenryo_bunshi_num"),
		});
		// The coin count is capped at 9999999 and the fuel at 999 before display, so 12345678
		// coins shows as 9999999.
		int num = UserWork.PCoinTotal;
		if (9999999 < num)
		{
			num = 9999999;
		}
		int num2 = UserWork.GetFuelD();
		if (999 < num2)
		{
			num2 = 999;
		}
		this.m_nums[0].SetNum(0, null);
		this.m_nums[1].SetNum(num, null);
		this.m_nums[2].SetNum(UserWork.GetFuelMax(-1), null);
		this.m_nums[3].SetNum(num2, null);
		this.m_camera = GL.AddCameraUiEx(" for BattleTextTurnOver", LAYER.USER_1);
		this.set_num(this.m_num);
		FadeManager.PlayGray(1f, LAYER.USER_1, 0f);
	}

	public override void release_after()
	{
		this.m_back.release();
		CUiManager.release_file("battle_text_over");
		// These null checks, together with nulling the fields, skip prefab and camera deletion
		// when those were never made or were already cleared by an earlier call.
		if (this.menu_prefab != null)
		{
			this.menu_prefab.Delete();
			this.menu_prefab = null;
		}
		CUiManager.remove_prefab(this);
		if (this.m_camera != null)
		{
			GL.DeleteCameraEx(this.m_camera);
			this.m_camera = null;
		}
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
				// The cost comes from the quest data of the map's current quest. With a cost of 3
				// and fuel of 2, the shortage flow starts and the mode becomes 11 while it runs.
				if (DATA.QUEST_DATA[GL.m_map.m_quest_id].continue_fuel <= UserWork.GetFuelD())
				{
					this.m_is_continue = true;
					this.mode = 9;
				}
				else
				{
					GL.StartCoroutine(this.show_fuel_shortage());
					this.mode = 11;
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

	private IEnumerator show_fuel_shortage()
	{
		while (true)
		{
			// The loop shows the dialog again until GENE03 or GENE02 is the last pressed button.
			yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog("燃料不足です\r\n回復しますか？", BTN.OK_CANCEL));
			if (CUiMessageWindow.last_press_button == BTN_ID.GENE03)
			{
				// Hides this prompt while the fuel shop, set to battle mode, and a backing run on
				// USER_2. The shop's update is driven from here each frame.
				this.set_visible(false);
				CUiGarageShopFuel ui_shop_fuel = new CUiGarageShopFuel();
				ui_shop_fuel.initialize_short(LAYER.USER_2);
				ui_shop_fuel.set_battle_mode();
				CUiBack cub = new CUiBack();
				cub.initialize();
				cub.set_layer(LAYER.USER_2);
				while (!ui_shop_fuel.is_end())
				{
					ui_shop_fuel.update();
					yield return 0;
				}
				bool refueled = ui_shop_fuel.is_refueled();
				ui_shop_fuel.release();
				cub.release();
				this.set_visible(true);
				// A refuel counts as continuing at once, and m_is_refuel lets the owner tell this
				// path apart. Without a refuel, mode 6 brings the prompt back.
				if (refueled)
				{
					this.m_is_continue = true;
					this.m_is_refuel = true;
					this.mode = 9;
					break;
				}
				this.mode = 6;
				break;
			}
			else if (CUiMessageWindow.last_press_button == BTN_ID.GENE02)
			{
				this.mode = 6;
				break;
			}
		}
	}

	public void set_num(int num)
	{
	}

	public bool is_continue()
	{
		return this.m_is_continue;
	}

	public bool is_refuel()
	{
		return this.m_is_refuel;
	}
}
