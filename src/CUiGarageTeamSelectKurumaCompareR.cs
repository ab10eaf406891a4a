/*
 * Fills the right panel of the car compare view, mirroring the left panel. initialize registers
 * the panel and stores the car index, and the CUiPrefab overrides load the prefab files, build the
 * prefab and release it again. create writes the car's 1-based number, its name, its total, base
 * and bonus SP and its combat power, then builds a scroll list of the car's info bounded to the
 * right part of the screen.
 */
using UnityEngine;




public class CUiGarageTeamSelectKurumaCompareR : CUiPrefab
{
	//ID設定

	enum eOBJECT_ID
	{
		WINDOW,
		MAX,
	}

	enum eTEXT_ID
	{
		TEXT_KURUMA,			//番号・単数
        TEXT_GOUKEI_SP,
        TEXT_KIHON_SP,
        TEXT_BONUS_SP,
        TEXT_COMBAT_POWER,		//戦闘力

		MAX,
	}


	enum eNUM_ID
	{
		NUM_TANK_NUMBER,

		MAX,
	}

	int			_kurumaNo;
	TextureNum[]	moveNameNum	= new TextureNum[(int)(eNUM_ID.MAX)];
	Text[]			moveText_r	= new Text[(int)(eTEXT_ID.MAX)];

	
	//プレハブ読み込み
	public void initialize(int pKurumaNo)
	{
		CUiManager.add_prefab(this);
		_kurumaNo = pKurumaNo;
	}
	//
	//==========================================
	//外部Prefab読み込みの記述
	public override void load()
	{
		//TABLE_ID 読み込み
		CUiManager.load_file("teamformation_kurumaR");
		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list");
	}
	//外部Prefabの生成・破棄の記述
	public override void create()
	{
		menu_prefab = CUiManager.create_object("teamformation_kurumaR");		//生成

		//ゲームオブジェクトに動く命を
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));


		valnetor.GDTank dGDTank = new valnetor.GDTank(_kurumaNo);

		moveNameNum[0] = TextureNum.Find(menu_prefab, "kurumaname_num");
		moveText_r[(int)(eTEXT_ID.TEXT_KURUMA)] = menu_prefab.FindText("teamF_kurumaname_R");
		moveText_r[(int)(eTEXT_ID.TEXT_GOUKEI_SP)] = menu_prefab.FindText("kurumapage_kihonSPnum_02");
		moveText_r[(int)(eTEXT_ID.TEXT_KIHON_SP)] = menu_prefab.FindText("kurumapage_kihonSPnum_02_mae");
		moveText_r[(int)(eTEXT_ID.TEXT_BONUS_SP)] = menu_prefab.FindText("kurumapage_kihonSPnum_02_ato");
		moveText_r[(int)(eTEXT_ID.TEXT_COMBAT_POWER)] = menu_prefab.FindText("kurumapage_ananokazunum_02");
	// Bonus SP is carrying capacity minus weight, and base SP is SpMax minus it. Example: SpMax
	// 100, sekisai 70 and weight 40 give bonus 30 and base 70.
	int	kSpSub	=	( dGDTank.CalcSekisai() - dGDTank.CalcWeight() );

		moveNameNum[(int)(eNUM_ID.NUM_TANK_NUMBER)].SetNum(_kurumaNo+1);
		moveText_r[(int)(eTEXT_ID.TEXT_KURUMA)].SetText(dGDTank.Name);

		moveText_r[(int)(eTEXT_ID.TEXT_GOUKEI_SP)].SetText(dGDTank.SpMax());
		moveText_r[(int)(eTEXT_ID.TEXT_KIHON_SP)].SetText(dGDTank.SpMax()-kSpSub);
		moveText_r[(int)(eTEXT_ID.TEXT_BONUS_SP)].SetText(kSpSub);
		moveText_r[(int)(eTEXT_ID.TEXT_COMBAT_POWER)].SetText(get_combat_power(_kurumaNo));

		scroll = new CUiScroll();
		// Built like the left panel, except that the third argument is 1 and the rectangle starts
		// at x 579.
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO,menu_prefab,1,100,_kurumaNo);
		scroll.set_scroll_rest(579,138,1123,482);

	}

	//==========================================
	//
	public override void release_after()
	{
		// Unregisters and releases the files, then deletes the prefab before the scroll.
		CUiManager.remove_prefab(this);
		//prefab消すよ
		CUiManager.release_file("teamformation_kurumaR");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");

		//スクロール解放
		menu_prefab.Delete();																	//破棄
		scroll.release();
	}
	/// <summary>
	/// Adds the weapon power of each item in soubi[5] through soubi[9] whose id is greater than
	/// zero; empty slots add nothing.
	/// </summary>
	int get_combat_power(int kurumNum)
	{
		int ret_power = 0;
		valnetor.GDTank dGDTank = new valnetor.GDTank(kurumNum);
		for ( int i = 0 ; i < 5 ; i ++)
		{
			int	equipId	=	dGDTank.gd_tank.soubi[i+5];
			if ( equipId > 0 )
			{
	_ST_ITEM pItem	=	UserWork.GetParts(equipId);
				ret_power += pItem.CalcWeaponTotalPower();
			}
		}
		return ret_power;
	}
}
