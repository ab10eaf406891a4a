/*
 * Shows the vehicle number and name at the head of the part data view. set_tank_number may be
 * called before or after create: it stores the number and draws at once only if the prefab exists,
 * while create draws a number stored before it. A negative number is never drawn.
 */
using UnityEngine;

public class CUiGarageCustomLimitL3 : CUiPrefab
{
    // 初期化
    public override void initialize()
    {
        CUiManager.add_prefab(this);
		tank_number_ = -1;		//車体番号は取れないときあるのでー１で初期化
    }
    public override void load()
    {
		CUiManager.load_file("kuruma_kaizou_genkai_run_L", "textmesh");
	}  
	
	public override void create()
	{
        menu_prefab = CUiManager.create_object("kuruma_kaizou_genkai_run_L");

		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("win_engine_L"));
	    
		//数字
		num_tank_[(int)eNUM_ID.NUM_KURUMA_NUM] = TextureNum.Find(menu_prefab, "kurumaname_num");
		//文字
		n_tank_[(int)eTEXT_ID.TEXT_KURUMA] = Text.Find(menu_prefab, "kuruma_kurumaname");

		//車体データが決定されていたら、表示
		if(tank_number_ >= 0)
		{
			set_data(tank_number_);
		}
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab( this);
		CUiManager.release_file("kuruma_kaizou_genkai_run_L");
		menu_prefab.Delete();

		if(n_tank_ != null)
		{
			for(int i = 0, l = num_tank_.Length; i < l; i++)
			{
				num_tank_[i].Delete();
			}
			num_tank_ = null;
		}

		if(n_tank_ != null)
		{
			for(int i = 0, l = n_tank_.Length; i < l; i++)
			{
				n_tank_[i].Delete();
			}
			n_tank_ = null;
		}
    }

	public override void update()
	{
	}
	
    //-------------------------------------------
    //内部用関数
    //-------------------------------------------
	public void set_tank_number(int tank_number)
	{
		tank_number_ = tank_number;
		if(menu_prefab != null)
		{
			set_data(tank_number_);
		}
	}

	private void set_data(int tank_number)
	{
		valnetor.GDTank cdata = new valnetor.GDTank(tank_number);

		// The stored number is zero-based and shown one higher, so vehicle 0 appears as 1; the
		// name comes from the GDTank built for that number.
		num_tank_[(int)eNUM_ID.NUM_KURUMA_NUM].SetNum(tank_number+1);
		n_tank_[(int)eTEXT_ID.TEXT_KURUMA].SetText(cdata.Name);
	}

	enum eOBJECT_ID
	{
		WINDOW,

		MAX,
	};
	enum eNUM_ID
	{
		NUM_KURUMA_NUM,

		MAX,
	};
	enum eTEXT_ID
	{
		TEXT_KURUMA,

		MAX,
	};

	private int tank_number_;
	private TextureNum[] num_tank_ = new TextureNum[(int)eNUM_ID.MAX];
	private Text[] n_tank_ = new Text[(int)eTEXT_ID.MAX];
};
