/*
 * Shows the top panel of the limit-break screen with the player's count of item 13, the same item
 * whose stock CUiGarageCustomLimitD compares with the cost.
 */
using UnityEngine;

public class CUiGarageCustomLimitL1 : CUiPrefab
{
    // 初期化
    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }
    public override void load()
    {
		CUiManager.load_file("kuruma_kaizou_genkai_top", "textmesh");
	}  
	
	public override void create()
	{
        menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_top");
		// Read once during create, so the shown count stays fixed while the panel exists.
		int rare_m = UserWork.GetItemNum(13);


        //ゲームオブジェクト個々
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_tokugigousei_tokugisentaku"));
        
        
		//パラメータ
		Text txt = Text.Find(menu_prefab, "kuruma_metam_num");
		menu_info_R1_[(int)eTEXT_ID.TEXT_RAREM_NUM] = txt;

		menu_info_R1_[(int)eTEXT_ID.TEXT_RAREM_NUM].SetText(rare_m);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file("kuruma_kaizou_genkai_top");
		menu_prefab.Delete();
    }

	public override void update()
	{
	}
	
    //-------------------------------------------
    //内部用関数
    //-------------------------------------------
	enum eTEXT_ID
	{
		TEXT_RAREM_NUM,

		MAX,
	};

	enum eOBJECT_ID
	{
		WINDOW,

		MAX,
	};

	private Text[] menu_info_R1_ = new Text[(int)eTEXT_ID.MAX];
};
