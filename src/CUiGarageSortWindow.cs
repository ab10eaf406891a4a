/*
 * Draws the three-level sort dialog and shows what CUiGarageSort has chosen. Each level has a
 * before-choice panel, an after-choice panel, a list-open button and high/low order buttons.
 * Elements are looked up as a group base plus level number, so each group of three must stay in
 * order in eOBJECT_ID. set_init_sort stores the starting kinds, init_visible lays out the panels
 * from them, and set_sort_button and the text setters refresh one level at a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUiGarageSortWindow : CUiPrefab
{
    private enum eOBJECT_ID
    {
        WINDOW,				//ウィンドウ背景
        BF_01,
        BF_02,
        BF_03,
        AF_01,
        AF_02,
        AF_03,
        BTN_AF_01,
        BTN_AF_02,
        BTN_AF_03,
        BTN_HI_01,
        BTN_HI_02,
        BTN_HI_03,
        BTN_LO_01,
        BTN_LO_02,
        BTN_LO_03,
        MAX
    }

    /// <summary>
    /// Holds labels for kinds 0 to 27 only. set_text_sort_kind is called only for chosen levels,
    /// whose kinds come from the list or from Parse.
    /// </summary>
    private string[] m_ListKind = new string[28]
    {
        "レアリティ",
		"入手順",
		"合成レベル",
		"重量",
		"戦闘力",
		"基本SP",
		"特性Lv",
		"穴の数",
		"攻撃力",
		"守備力",
		"連射速度",
		"会心率",
		"積載量",
		"攻撃ボーナス",
		"守備ボーナス",
        
        "Lv",
		"腕力",
		"走力",
		"男らしさ",
		"戦闘レベル",
		"運転レベル",
		"武器レベル",
		
		"ログイン",
		"登録日",
		"ランク",
		"総獲得賞金",
		
		"レンタルキャラLv",
		
		"未設定"
	};

    /// <summary>
    /// Private copies of the starting kinds and orders, used only by init_visible.
    /// </summary>
    private int[] m_SortKind;
    private bool[] m_SortBust;

    public CUiGarageSortWindow()
    {
    }

    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }

    public override void load()
    {
        CUiManager.load_file("sort_dialog", "textmesh");
    }

    public override void create()
    {
        this.menu_prefab = CUiManager.create_object("sort_dialog");

        // 16 entries, matching eOBJECT_ID.MAX, with each slot filled by its enum index.
        this.menu_object = new GameObject2[16];
        FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
        {
            //ウィンドウ背景初期設定
			new FindList((int)eOBJECT_ID.WINDOW, "window_sort_dialog"),
            new FindList((int)eOBJECT_ID.BF_01, "jyodan_slct_mae"),
            new FindList((int)eOBJECT_ID.BF_02, "tyudan_slct_mae"),
            new FindList((int)eOBJECT_ID.BF_03, "gedan_slct_mae"),
            new FindList((int)eOBJECT_ID.AF_01, "jyodan_slct_ato"),
            new FindList((int)eOBJECT_ID.AF_02, "tyudan_slct_ato"),
            new FindList((int)eOBJECT_ID.AF_03, "gedan_slct_ato"),
            new FindList((int)eOBJECT_ID.BTN_AF_01, "list_sort_01"),
            new FindList((int)eOBJECT_ID.BTN_AF_02, "list_sort_02"),
            new FindList((int)eOBJECT_ID.BTN_AF_03, "list_sort_03"),
            new FindList((int)eOBJECT_ID.BTN_HI_01, "btn_sort_high01"),
            new FindList((int)eOBJECT_ID.BTN_HI_02, "btn_sort_high02"),
            new FindList((int)eOBJECT_ID.BTN_HI_03, "btn_sort_high03"),
            new FindList((int)eOBJECT_ID.BTN_LO_01, "btn_sort_low01"),
            new FindList((int)eOBJECT_ID.BTN_LO_02, "btn_sort_low02"),
            new FindList((int)eOBJECT_ID.BTN_LO_03, "btn_sort_low03")
        });

        //可視
        this.visible_object = new GameObject2[3];
        this.visible_object[0] = new GameObject2(this.menu_prefab.FindObject("list_sort_01"));
        this.visible_object[1] = new GameObject2(this.menu_prefab.FindObject("list_sort_02"));
        this.visible_object[2] = new GameObject2(this.menu_prefab.FindObject("list_sort_03"));

        // If set_init_sort has not run yet, m_SortKind is null and nothing changes. start_in_after
        // applies the layout again.
        this.init_visible();
    }

    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("sort_dialog");

        menu_prefab.Delete();
    }

    /// <summary>
    /// カメラ登録・演出開始
    /// </summary>
    public override void start_in_after()
    {
        this.init_visible();

        // Plays the first clip on the three list-open buttons without looping.
        this.menu_object[(int)eOBJECT_ID.BTN_AF_01].SetAnimClip("Take 001", false);
        this.menu_object[(int)eOBJECT_ID.BTN_AF_02].SetAnimClip("Take 001", false);
        this.menu_object[(int)eOBJECT_ID.BTN_AF_03].SetAnimClip("Take 001", false);
    }

    /// <summary>
    /// hanten false shows the before panel, and joudan then only sets whether it is lit and
    /// touchable. hanten true shows the after panel, and joudan picks the order: high gets U 0 and
    /// low gets U 2 for true, and the reverse for false.
    /// </summary>
    public void set_sort_button(int No, bool hanten, bool joudan, bool dobon)
    {
        //反転していなくて、上向き
        if (hanten == false)
        {
            this.menu_object[(int)eOBJECT_ID.BF_01 + No].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.BF_01 + No].SetTouchEnabled(true);
            this.menu_object[(int)eOBJECT_ID.AF_01 + No].SetVisible(false, false);
            this.menu_object[(int)eOBJECT_ID.AF_01 + No].SetTouchEnabled(false);
            set_button_color(((int)eOBJECT_ID.BF_01 + No), joudan);
        }
        //反転していて、下向き
        if (hanten == true)
        {
            this.menu_object[(int)eOBJECT_ID.BF_01 + No].SetVisible(false, false);
            this.menu_object[(int)eOBJECT_ID.BF_01 + No].SetTouchEnabled(false);
            this.menu_object[(int)eOBJECT_ID.AF_01 + No].SetVisible(true, false);
            this.menu_object[(int)eOBJECT_ID.AF_01 + No].SetTouchEnabled(true);

            if (joudan == true)
            {
                this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + No].SetUV(0.0f, 0.0f);
                this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + No].SetUV(2.0f, 0.0f);
				this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + No].SetTouchEnabled(true);
				this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + No].SetTouchEnabled(true);
            }

            if (joudan == false)
            {
                this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + No].SetUV(2.0f, 0.0f);
                this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + No].SetUV(0.0f, 0.0f);
				this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + No].SetTouchEnabled(true);
				this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + No].SetTouchEnabled(true);
            }

            // Checked after joudan so it overrides it: both order buttons get U 1 and lose touch,
            // as for kind 27.
            if (dobon == false)
            {
                this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + No].SetUV(1.0f, 0.0f);
                this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + No].SetUV(1.0f, 0.0f);
				this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + No].SetTouchEnabled(false);
				this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + No].SetTouchEnabled(false);
            }
        }
    }

    /// <summary>
    /// true gives full colour and touch; false gives half brightness and no touch.
    /// </summary>
    private void set_button_color(int No, bool state)
    {
        if (state == true)
        {
            this.menu_object[No].SetColorRGB(new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f));
            this.menu_object[No].SetTouchEnabled(true);
        }

        if (state == false)
        {
            this.menu_object[No].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f));
            this.menu_object[No].SetTouchEnabled(false);
        }
    }

    /// <summary>
    /// No selects the level from 0 to 2, and Kind indexes m_ListKind.
    /// </summary>
    public void set_text_sort_kind(int No, int Kind)
    {
        string[] keys = new string[]
        {
            "text_sort01_type",
            "text_sort02_type",
            "text_sort03_type"
        };

        this.menu_prefab.FindText(keys[No]).SetText(m_ListKind[Kind]);
    }

    /// <summary>
    /// The dobon check runs last, so an empty order text wins over the high/low text.
    /// </summary>
    public void set_text_sort_order(int No, bool state, bool dobon)
    {
        string[] key = new string[]
        {
            "text_sort01_order",
            "text_sort02_order",
            "text_sort03_order"
        };

        if (state == true)
        {
            this.menu_prefab.FindText(key[No]).SetText("高い順");
        }
        if (state == false)
        {
            this.menu_prefab.FindText(key[No]).SetText("低い順");
        }
        if (dobon == false)
        {
            this.menu_prefab.FindText(key[No]).SetText(string.Empty);
        }
    }

    /// <summary>
    /// Copies instead of keeping references, so later changes in CUiGarageSort do not alter this
    /// starting layout.
    /// </summary>
    public void set_init_sort(int[] SortKind, bool[] SortBust)
    {
        m_SortKind = new int[SortKind.Length];
        m_SortBust = new bool[SortBust.Length];

        SortKind.CopyTo(m_SortKind, 0);
        SortBust.CopyTo(m_SortBust, 0);
    }

    /// <summary>
    /// A level whose kind is not 28 shows its after panel, hides the list-open button and sets both
    /// order buttons to U 2. A level at 28 shows its before panel dimmed to half brightness.
    /// </summary>
    public void init_visible()
    {
        if (m_SortKind != null)
        {
            for (int i = 0, icount = m_SortKind.Length; i < icount; i++)
            {
                if (this.m_SortKind[i] != 28)
                {
                    this.menu_object[(int)eOBJECT_ID.BF_01 + i].SetVisible(false, false);
                    this.menu_object[(int)eOBJECT_ID.AF_01 + i].SetVisible(true, false);
                    this.menu_object[(int)eOBJECT_ID.BTN_AF_01 + i].SetVisible(false, false);
                    this.menu_object[(int)eOBJECT_ID.BTN_HI_01 + i].SetUV(2.0f, 0.0f);
                    this.menu_object[(int)eOBJECT_ID.BTN_LO_01 + i].SetUV(2.0f, 0.0f);
                }
                else
                {
                    this.menu_object[(int)eOBJECT_ID.BF_01 + i].SetVisible(true, false);
                    this.menu_object[(int)eOBJECT_ID.AF_01 + i].SetVisible(false, false);

                    this.menu_object[(int)eOBJECT_ID.BF_01 + i].SetColorRGB(new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1.0f));
                }
            }
        }
    }
}
