/*
 * Shows the limit-break cost for one part and gates the upgrade button on it. After initialize the
 * owner sets the part with set_parts. create then compares the cost with the player's item stock
 * and gold, colours any unaffordable figure red, and records in massage_flag_ whether both are
 * covered. The button is enabled or greyed from that flag in create and again in start_in_after.
 */
using UnityEngine;

public class CUiGarageCustomLimitD : CUiPrefab
{
    // 初期化
    public override void initialize()
    {
        CUiManager.add_prefab(this);

		// -1 means no part, which leaves both costs as --- and the button disabled.
		select_his_id = -1;
		massage_flag_ = false;
    }
    public override void load()
    {
		CUiManager.load_file("left_under02_genkai", "textmesh");
	}  
	
	public override void create()
	{
        menu_prefab = CUiManager.create_object("left_under02_genkai");

        //ゲームオブジェクト個々
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		//フレーム
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_left_top_under02"));
		//加護ボタン
		menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2(menu_prefab.FindObject("btn_kaizou_genkaitoppa"));
        
        
		//パラメータ
		Text txt = Text.Find(menu_prefab, "kuruma_metam_num");
		menu_info_R1_[(int)eTEXT_ID.TEXT_RAREM_NUM] = txt;
		txt = Text.Find(menu_prefab,"kuruma_hiyou_num");
		menu_info_R1_[(int)eTEXT_ID.TEXT_HIYOU_NUM] = txt;

		menu_info_R1_[(int)eTEXT_ID.TEXT_RAREM_NUM].SetText("---");
		menu_info_R1_[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText("---");

		// Costs are filled only if set_parts gave a positive id before create ran; a later
		// set_parts call does not redraw an existing panel.
		if(select_his_id > 0)
		{
			//選択内容を表示する
			_ST_ITEM parts = UserWork.GetParts(select_his_id);
			int rarem = UserWork.GetItemNum(13);
			int g = UserWork.Gold;					//モネェ

			//必要数
			int need_rarem = (parts.CalcKaizoMax() / 10);
			// The item cost is a tenth of CalcKaizoMax rounded down by integer division: a max of
			// 95 needs 9, and a max of 9 needs 0. Gold is a fixed 3000.
			int need_g = 3000;

			// Starts true and is cleared by whichever cost is short, so the button is enabled only
			// when both are covered.
			massage_flag_ = true;

			if(rarem >= need_rarem)
			{
				menu_info_R1_[(int)eTEXT_ID.TEXT_RAREM_NUM].SetText(need_rarem);
			}
			else
			{
				menu_info_R1_[(int)eTEXT_ID.TEXT_RAREM_NUM].SetText("<color=\"red\">"+need_rarem+"</color>");
				massage_flag_ = false;
			}
			if(g >= need_g)
			{
				menu_info_R1_[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText(need_g);
			}
			else
			{
				menu_info_R1_[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText("<color=\"red\">"+need_g+"</color>");
				massage_flag_ = false;
			}
		}

		set_enable_btn_ok(massage_flag_);
	}

	public override void start_in_after()
	{
		set_enable_btn_ok(massage_flag_);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file("left_under02_genkai");
		menu_prefab.Delete();
    }

	public override void update()
	{
	}


	public void set_parts(int id)
	{
		select_his_id = id;
	}

	public void set_enable_btn_ok(bool flg)
	{
		// Before create the button object does not exist, so this returns early; start_in_after
		// applies the flag again afterwards.
		if(menu_prefab == null)
		{
			return;
		}		

		if(flg == true)
		{
			// Enabled shows the button at full colour and accepts touches; disabled halves its RGB
			// and ignores touches.
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new Color(1, 1, 1, 1));
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(true);
		}
		else
		{
			menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1));
			menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(false);
		}
	}
	
    //-------------------------------------------
    //内部用関数
    //-------------------------------------------
	enum eTEXT_ID
	{
		TEXT_RAREM_NUM,
		TEXT_HIYOU_NUM,

		MAX,
	};

	enum eOBJECT_ID
	{
		WINDOW,
		BTN_OK,

		MAX,
	};
	
    
	private int select_his_id = -1;
	private bool massage_flag_ = false;
	private Text[] menu_info_R1_ = new Text[(int)eTEXT_ID.MAX];
};
