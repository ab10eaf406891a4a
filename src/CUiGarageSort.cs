/*
 * Runs a three-level sort dialog for one garage tab. It owns a window prefab, a list prefab and a
 * camera, and disables touch on the front camera until release. initialize fills the list with the
 * sort kinds allowed for the tab and loads the saved choices from UserWork.SortConfig. update then
 * steps a small state machine through m_Count until it reaches 5 on decide or cancel. The caller
 * polls is_end and is_decided, reads the kinds and orders, and then calls release.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CUiGarageSort
{
	/// <summary>
	/// The entries are the tab indices that initialize checks as 0 to 6.
	/// </summary>
	public enum SORT_TYPE
	{
		ALL = 0,
		CHASSIS,	// 足
		CUNIT,		// 足
		ENGINE,		// 心臓
		WEAPON,		// 武器
		CHARA,		// キャラ
		FRIEND,		// ゲスト
	}
	
	/// <summary>
	/// These numbers are the indices into the label arrays of the list and window classes, and the
	/// values Parse returns. NOT (27) means the level is set to no sort, and NONE (28) means it has
	/// not been chosen yet.
	/// </summary>
	public enum SORT_KIND
	{
		//UserWork_Enums.cs
		RARE = 0,			// レアリティ
		GET = 1,			// 入手順
		CUSTOM_LV = 2,		// 合成レベル

		WEIGHT = 3,			// 重量
		TOTAL_POW = 4,		// 戦闘力

		SP = 5,				// 基本SP
		TOKU_LV = 6,		// 特性
		WEAPON_NUM = 7,		// 穴の数

		ATK = 8,			// 攻撃力
		DEF = 9,			// 守備力
		RPD_SPD = 10,		// 連射速度
		CRITICAL = 11,		// 会心率

		CAPA = 12,			// 積載量

		ATK_BNS = 13,		// 攻撃ボーナス
		DEF_BNS = 14,		// 守備ボーナス
        //ここまでUserWork.cs

		CHARA_LV = 15,      // キャラレベル
		POWER = 16,			// 腕力
		SPEED = 17,			// 足回り
		OTOKO = 18,			// 男らしさ
		BTL_LV = 19,		// 戦闘レベル
		DRV_LV = 20,		// 運転レベル
		WPN_LV = 21,		// 武器レベル
		
		LOGIN = 22,			// ログイン
		REGIST = 23,		// 登録日
		RANK = 24,			// ランク
		PRIZE = 25,			// 総獲得賞金

		RENTAL_LV = 26,		// レンタルキャラLv
		
		NOT = 27,			// 登録なし
		NONE = 28,			// 指定無し
	}
	
	private enum eMODE
	{
		CREATE_WAIT = 0,	// 作成中
		SELECT_ITEM,		// アイテム選択中
		SELECT_01,			// 第１項目選択中
		SELECT_02,			// 第２項目選択中
		SELECT_03,			// 第３項目選択中
		RELEASE,			// 終了
	};
	
	/// <summary>
	/// For each of the three levels: greyed and not pressable, pressable but empty, or holding a
	/// chosen kind.
	/// </summary>
	private enum STATE
	{
		NOT_SELECT_DISABLE = 0,
		NOT_SELECT_ENABLE,
		SELECT,
	};
	
	//ウィンドウ
	private CUiGarageSortWindow m_pWindowUi;
	//リスト
	private CUiGarageSortList m_pListUi;
	//カメラ
	private UnityEngine.Camera m_pCamera;
	//タブ
	private int m_Tab;
	//選択情報
	private STATE[] m_SelectState;
	//ソート種類
	private int[] m_SortKind;
	//正順か逆順か
	private bool[] m_SortReverse;
	//ソート間に表示があるか
	private bool[] m_SortDobon;
	//設問ナンバー
	private int m_Count;
	//終了しましたか？
	private bool m_end;

	/// <summary>
	/// For each tab, the sort kinds offered in the list, in row order. A row index in the list maps
	/// to a kind through these arrays.
	/// </summary>
	int[] LISTKIND_ALL = new int[] { 0, 1, 2, 3, 27 };
	int[] LISTKIND_CHASSIS = new int[] { 0, 1, 2, 5, 9, 6, 7, 3, 27 };
	int[] LISTKIND_CUNIT = new int[] { 0, 1, 2, 13, 14, 6, 3, 27 };
	int[] LISTKIND_ENGINE = new int[] { 0, 1, 2, 12, 3, 27 };
	int[] LISTKIND_WEAPON = new int[] { 0, 1, 2, 4, 8, 10, 11, 3, 27 };
	int[] LISTKIND_CHARA = new int[] { 0, 1, 15, 16, 17, 18, 19, 20, 21, 27 };
	int[] LISTKIND_FRIEND = new int[] { 22, 23, 24, 25, 26 };

	//Parameter
	private int MAX = 3;
	
	public CUiGarageSort() {}
	
	public bool is_decided
	{
		get {return m_end;}
	}
		
	/// <summary>
	/// The front camera's touch is disabled here and turned back on only in release, so every
	/// initialize needs a matching release.
	/// </summary>
	public void initialize(int Tab = 0, LAYER pExLayer = LAYER.UI)
	{
		UnityEngine.Camera pEx = GL.m_camera_f.GetComponent<UnityEngine.Camera>();
		InputManager.SetTouchDisableEx( pEx, true );
	
		//ウィンドウ
		m_pWindowUi = new CUiGarageSortWindow();
		m_pWindowUi.initialize();
		m_pWindowUi.set_layer(pExLayer);
		//リスト
		m_pListUi = new CUiGarageSortList();
		m_pListUi.initialize();
		m_pListUi.set_layer(pExLayer);
		//カメラ
		m_pCamera = GL.AddCameraUiEx(" for Sort", pExLayer);
		//タブ
		m_Tab = Tab;
		//選択情報
		m_SelectState = new STATE[MAX];
		// At the start only the top level can be chosen, and each later level opens once the one
		// above it is chosen.
		m_SelectState[0] = STATE.NOT_SELECT_ENABLE;
		m_SelectState[1] = STATE.NOT_SELECT_DISABLE;
		m_SelectState[2] = STATE.NOT_SELECT_DISABLE;
		//ソート種類
		m_SortKind = new int[MAX];
		// 28 marks a level as not chosen. init_visible in the window treats exactly this value as
		// empty.
		m_SortKind[0] = 28;
		m_SortKind[1] = 28;
		m_SortKind[2] = 28;
		m_SortReverse = new bool[MAX];
		m_SortReverse[0] = true;
		m_SortReverse[1] = true;
		m_SortReverse[2] = true;
		m_SortDobon = new bool[MAX];
		m_SortDobon[0] = true;
		m_SortDobon[1] = true;
		m_SortDobon[2] = true;
		//設問ナンバー
		m_Count = 0;
		// Stays null unless Tab is between 0 and 6. The loop below reads it with no check.
		UserWork.SortConfig config = null;
		
		//リストデータ
		if (m_Tab == 0)
		{
			for (int i = 0; i < LISTKIND_ALL.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_ALL[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_PARTS);
		}
		if (m_Tab == 1)
		{
			for (int i = 0; i < LISTKIND_CHASSIS.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_CHASSIS[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_CHASSIS);
		}
		if (m_Tab == 2)
		{
			for (int i = 0; i < LISTKIND_CUNIT.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_CUNIT[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_CUNIT);
		}
		if (m_Tab == 3)
		{
			for (int i = 0; i < LISTKIND_ENGINE.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_ENGINE[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_ENGINE);
		}
		if (m_Tab == 4)
		{
			for (int i = 0; i < LISTKIND_WEAPON.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_WEAPON[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_HEIKI);
		}
		if (m_Tab == 5)
		{
			for (int i = 0; i < LISTKIND_CHARA.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_CHARA[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_CHARA);
		}
		if (m_Tab == 6)
		{
			for (int i = 0; i < LISTKIND_FRIEND.Length; i++)
			{
				m_pListUi.add_sort_list(LISTKIND_FRIEND[i]);
			}
			
			config = new UserWork.SortConfig(eTAB_ID.TAB_FRIEND);
		}
		
		// Copies the saved sort for each level, and opens the level after the last saved one.
		// Example: saved functions {Rarity, null, null} give kinds {0, 28, 28} and states {SELECT,
		// NOT_SELECT_ENABLE, NOT_SELECT_DISABLE}.
		for(int i = 0, max = m_SortKind.Length; i < max; i++)
		{
			if(config.SortFunc[i] != null)
			{
				m_SortKind [i]		= Parse(config.SortFunc[i]);
				m_SortReverse[i]	= config.Reverse[i];
				m_SelectState[i]	= STATE.SELECT;
			}
			else
			{
				if(i > 0 && m_SelectState[i - 1] == STATE.SELECT)
				{
					m_SelectState[i] = STATE.NOT_SELECT_ENABLE;
				}
			}
		}
		
		// The window stores copies of these values, so later changes here do not alter its initial
		// display.
		m_pWindowUi.set_init_sort(m_SortKind, m_SortReverse);
	}
	
	
	public void release()
	{
		//解放
		this.m_pWindowUi.release();
		this.m_pListUi.release();
		//カメラも消す
		GL.DeleteCameraEx(this.m_pCamera);
		UnityEngine.Camera pEx = GL.m_camera_f.GetComponent<UnityEngine.Camera>();
		InputManager.SetTouchDisableEx( pEx, false );
	}

	public void update()
	{
		// m_Count is the mode. 0 waits for the window to finish opening, 1 waits for a level
		// button, 2 to 4 wait for a list pick for the top, middle or bottom level, and 5 means
		// finished. At 5 no case matches, so update does nothing.
		switch(m_Count)
		{
		case 0:
			if(this.m_pWindowUi.is_normal())
			{
				this.set_button_state();
				m_Count = 1;
			}
			break;
		
		case 1:
			// Buttons 530 to 532 open the list for one level, and InitLoop5 then reads the order
			// and exit buttons on the same frame.
			this.initLoop1();
			break;
		
		case 2:
			this.initLoop2();
			break;
		
		case 3:
			this.initLoop3();
			break;
		
		case 4:
			this.initLoop4();
			break;
		}
	}
	
	private void initLoop1()
	{
		if (InputManager.IsRelease(true))
		{
			int id = InputManager.GetTouchBtnId(false);
			
			if (id != 0)
			{
				switch (id)
				{
				case 530: // 上段選択ボタン
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_pListUi.set_enable(true);
					m_Count = 2;
					break;
				
				case 531: // 中段選択ボタン
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_pListUi.set_enable(true);
					m_Count = 3;
					break;
				
				case 532: // 下段選択ボタン
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_pListUi.set_enable(true);
					m_Count = 4;
					break;
				}
			}
		}
		
		// Runs in every mode from 1 to 4, so order, decide, cancel and reset work even while the
		// list is open.
		InitLoop5();
	}

	private void initLoop2()
	{
		// The list reports a pressed row as 1000 plus its index. Subtracting 1000 gives the row,
		// which maps to a kind. Example: on the chassis tab, row 3 gives 1003, then index 3, then
		// LISTKIND_CHASSIS[3] = 5.
		if(1000 <= m_pListUi.get_scroll_press_button())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_pListUi.set_enable(false);
			m_SortKind[0] = m_pListUi.get_press_button_sort_kind(m_pListUi.get_scroll_press_button() - 1000);
			m_SelectState[0] = STATE.SELECT;
			// Choosing a level opens the next level only if it was still greyed, so a level that
			// was already chosen keeps its state.
			if(m_SelectState[1] == STATE.NOT_SELECT_DISABLE)
			{
				m_SelectState[1] = STATE.NOT_SELECT_ENABLE;
			}
			this.set_button_state();
			this.m_Count = 1;
		}
		
		InitLoop5();
	}

	private void initLoop3()
	{
		if(1000 <= m_pListUi.get_scroll_press_button())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_pListUi.set_enable(false);
			m_SortKind[1] = m_pListUi.get_press_button_sort_kind(m_pListUi.get_scroll_press_button() - 1000);
			m_SelectState[1] = STATE.SELECT;
			if(m_SelectState[2] == STATE.NOT_SELECT_DISABLE)
			{
				m_SelectState[2] = STATE.NOT_SELECT_ENABLE;
			}
			this.set_button_state();
			this.m_Count = 1;
		}
		
		InitLoop5();
	}

	private void initLoop4()
	{
		if(1000 <= m_pListUi.get_scroll_press_button())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			m_pListUi.set_enable(false);
			// The bottom level has no level after it to open.
			m_SortKind[2] = m_pListUi.get_press_button_sort_kind(m_pListUi.get_scroll_press_button() - 1000);
			m_SelectState[2] = STATE.SELECT;
			this.set_button_state();
			this.m_Count = 1;
		}
		
		InitLoop5();
	}
	
	/// <summary>
	/// Handles the high/low buttons 524 to 529 for each level, plus decide (535), cancel (533) and
	/// reset (534). Decide and cancel both set m_Count to 5. Only m_end tells them apart, and it is
	/// true only on decide.
	/// </summary>
	private void InitLoop5()
	{
		if (InputManager.IsRelease(true))
		{
			int id = InputManager.GetTouchBtnId(false);

			if (id != 0)
			{
				switch (id)
				{
				case 524: // 上段_高い順
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_SortReverse[0] = true;
					this.set_button_state();
	            	break;
				
				case 527: // 上段_低い順
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_SortReverse[0] = false;
					this.set_button_state();
	            	break;
				
				case 525: // 中段_高い順
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_SortReverse[1] = true;
					this.set_button_state();
	            	break;
				
				case 528: // 中段_低い順
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_SortReverse[1] = false;
					this.set_button_state();
	            	break;
				
				case 526: // 下段_高い順
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_SortReverse[2] = true;
					this.set_button_state();
	            	break;
				
				case 529: // 下段_低い順
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_SortReverse[2] = false;
					this.set_button_state();
	            	break;
				
				case 535: // 決定
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_end = true;
					m_Count = 5;
	            	break;
	
	            case 533: // キャンセル
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
					m_end = false;
					m_Count = 5;
	            	break;
	
				case 534: //表示もとにもどす
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					m_pListUi.set_enable(false);
					// Reset returns every level to its state right after initialize, without the
					// saved config, and goes back to mode 1.
					m_SelectState[0] = STATE.NOT_SELECT_ENABLE;
					m_SelectState[1] = STATE.NOT_SELECT_DISABLE;
					m_SelectState[2] = STATE.NOT_SELECT_DISABLE;
					m_SortKind[0] = 28;
					m_SortKind[1] = 28;
					m_SortKind[2] = 28;
					m_SortReverse[0] = true;
					m_SortReverse[1] = true;
					m_SortReverse[2] = true;
					this.set_button_state();
					this.m_Count = 1;
	            	break;
				}
			}
		}
	}
	
	/// <summary>
	/// Sends each level's state to the window. A chosen level of kind 27 gets dobon false, which
	/// blanks its order text and turns off both order buttons.
	/// </summary>
	private void set_button_state()
	{
		for(int i = 0; i < MAX; i++)
		{
			//見送り
			if(m_SelectState[i] == STATE.NOT_SELECT_DISABLE)
			{
				this.m_pWindowUi.set_sort_button(i, false, false, true);
			}
			//見送り
			if(m_SelectState[i] == STATE.NOT_SELECT_ENABLE)
			{
				this.m_pWindowUi.set_sort_button(i, false, true, true);
			}
			//選択
			if(m_SelectState[i] == STATE.SELECT)
			{
				if(m_SortKind[i] == 27)
				{
					m_SortDobon[i] = false;
				}
				else
				{
					m_SortDobon[i] = true;
				}
					
				this.m_pWindowUi.set_sort_button(i, true, m_SortReverse[i], m_SortDobon[i]);
				this.m_pWindowUi.set_text_sort_kind(i, m_SortKind[i]);
				this.m_pWindowUi.set_text_sort_order(i, m_SortReverse[i], m_SortDobon[i]);
			}
		}
	}
	
	/// <summary>
	/// The array getters return the live arrays, so callers see later changes, and anything they
	/// write changes this dialog.
	/// </summary>
	public int get_sort_kind(int No)
	{
		return m_SortKind[No];
	}
	
	public int[] get_sort_kind()
	{
		return m_SortKind;
	}
	
	public bool get_sort_order(int No)
	{
		return m_SortReverse[No];
	}
	
	public bool[] get_sort_order()
	{
		return m_SortReverse;
	}
	
	public bool is_end()
	{
		if(m_Count == 5)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Maps a saved comparer back to its sort kind by delegate equality. The chassis and unit trait
	/// comparers both give 6. A comparer that is not in the table makes the Dictionary indexer
	/// throw KeyNotFoundException. The table is rebuilt on every call.
	/// </summary>
	private Int32 Parse(Comparison<int> func)
	{
		Dictionary<Comparison<int>, Int32> table = new Dictionary<Comparison<int>, Int32>();

		table[UserWork.PartsSorter.Rarity]        = 0;
		table[UserWork.PartsSorter.Newest]        = 1;
		table[UserWork.PartsSorter.KaizoLv]       = 2;
		table[UserWork.PartsSorter.Weight]        = 3;
		table[UserWork.PartsSorter.WEA_Total]     = 4;
		table[UserWork.PartsSorter.SYA_Sp]        = 5;
		table[UserWork.PartsSorter.SYA_TokuseiLv] = 6;
		table[UserWork.PartsSorter.CUN_TokuseiLv] = 6;
		table[UserWork.PartsSorter.SYA_AnaKazu]   = 7;
		table[UserWork.PartsSorter.WEA_Atk]       = 8;
		table[UserWork.PartsSorter.SYA_Def]       = 9;
		table[UserWork.PartsSorter.WEA_Rensya]    = 10;
		table[UserWork.PartsSorter.WEA_Kaisin]    = 11;
		table[UserWork.PartsSorter.ENG_Power]     = 12;
		table[UserWork.PartsSorter.CUN_Atk]       = 13;
		table[UserWork.PartsSorter.CUN_Def]       = 14;
		table[UserWork.PartsSorter.CHA_Lv]        = 15;
		table[UserWork.PartsSorter.CHA_Attack]    = 16;
		table[UserWork.PartsSorter.CHA_Agility]   = 17;
		table[UserWork.PartsSorter.CHA_Otoko]     = 18;
		table[UserWork.PartsSorter.CHA_BattleLv]  = 19;
		table[UserWork.PartsSorter.CHA_DriveLv]   = 20;
		table[UserWork.PartsSorter.CHA_WeaponLv]  = 21;
		table[UserWork.PartsSorter.FRI_Login]     = 22;
		table[UserWork.PartsSorter.FRI_Regist]    = 23;
		table[UserWork.PartsSorter.FRI_Rank]      = 24;
		table[UserWork.PartsSorter.FRI_Gold]      = 25;
		table[UserWork.PartsSorter.FRI_Rental]    = 26;
		table[UserWork.PartsSorter.ZukanIndex]    = 27;

		return table[func];
	}
}
