/*
 * Fills the left panel of the car compare view for one car. initialize registers the panel with
 * CUiManager and keeps the car index, and the CUiPrefab overrides then load the files, build the
 * prefab and tear it down again. create shows the car's 1-based number, its name, its SP figures,
 * its combat power and a scroll list of its info bounded to the left part of the screen.
 */
using UnityEngine;

public class CUiGarageTeamSelectKurumaCompareL : CUiPrefab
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
	/// <summary>
	/// Sized by the MAX members, so each enum value indexes one slot.
	/// </summary>
	TextureNum[]	moveNameNum	= new TextureNum[(int)(eNUM_ID.MAX)];
	Text[]			moveText_l	= new Text[(int)(eTEXT_ID.MAX)];
	
	//プレハブ読み込み
	public void initialize(int pKurumaNo)
	{
		CUiManager.add_prefab(this);
		_kurumaNo = pKurumaNo;
	}
	//
	//==========================================
	//prefab読み込み
	public override void load()
	{
		//TABLE_ID 読み込み
		CUiManager.load_file("teamformation_kurumaL" ,"textmesh");
		CUiManager.load_file("list_cursor01");
		CUiManager.load_file("list_kuruma01_list");
	}
	//prefab作成
	public override void create()
	{
		menu_prefab = CUiManager.create_object("teamformation_kurumaL");		//生成

		//ゲームオブジェクトに動く命を
		menu_object = new GameObject2[1];
		menu_object[0] = new GameObject2(menu_prefab.FindObject("list_listarea"));

		valnetor.GDTank tmpGDTank = new valnetor.GDTank(_kurumaNo);
	
		moveNameNum[0] = TextureNum.Find(menu_prefab, "kurumaname_num");
		moveText_l[(int)(eTEXT_ID.TEXT_KURUMA)] = menu_prefab.FindText("teamF_kurumaname_L");
		moveText_l[(int)(eTEXT_ID.TEXT_GOUKEI_SP)] = menu_prefab.FindText("kurumapage_kihonSPnum");
		moveText_l[(int)(eTEXT_ID.TEXT_BONUS_SP)] = menu_prefab.FindText("kurumapage_kihonSPnum_ato");
		moveText_l[(int)(eTEXT_ID.TEXT_KIHON_SP)] = menu_prefab.FindText("kurumapage_kihonSPnum_mae");
		moveText_l[(int)(eTEXT_ID.TEXT_COMBAT_POWER)] = menu_prefab.FindText("kurumapage_ananokazunum");

	// Bonus SP is CalcSekisai minus CalcWeight, and base SP is SpMax minus that. Example: SpMax
	// 120, sekisai 80 and weight 50 give bonus 30 and base 90, with the total still shown as 120.
	int	kSpSub	=	( tmpGDTank.CalcSekisai() - tmpGDTank.CalcWeight() );
		
		
		// The shown number is the zero-based index plus one.
		moveNameNum[(int)eNUM_ID.NUM_TANK_NUMBER ].SetNum(_kurumaNo+1);

		moveText_l[(int)(eTEXT_ID.TEXT_KURUMA)].SetText(tmpGDTank.Name);

		moveText_l[(int)(eTEXT_ID.TEXT_GOUKEI_SP)].SetText(tmpGDTank.SpMax());
		moveText_l[(int)(eTEXT_ID.TEXT_KIHON_SP)].SetText(tmpGDTank.SpMax()-kSpSub);
		moveText_l[(int)(eTEXT_ID.TEXT_BONUS_SP)].SetText(kSpSub);
		moveText_l[(int)(eTEXT_ID.TEXT_COMBAT_POWER)].SetText(get_combat_power(_kurumaNo));

		//スクロールの作成
		scroll = new CUiScroll();
		scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO,menu_prefab,0,100,_kurumaNo);
		// Limits the scroll to the left rectangle; the right panel uses x from 579 to 1123.
		scroll.set_scroll_rest(17,138,561,482);
	}

	//==========================================
	//
	public override void release_after()
	{
		// Files are released and the prefab is deleted before the scroll it was built on.
		CUiManager.remove_prefab(this);

		//prefab消すよ
		CUiManager.release_file("teamformation_kurumaL");
		CUiManager.release_file("list_cursor01");
		CUiManager.release_file("list_kuruma01_list");

		//スクロール解放
		menu_prefab.Delete();																	//破棄
		scroll.release();
	}
	/// <summary>
	/// Sums CalcWeaponTotalPower over soubi[5] to soubi[9] and skips ids of zero or below. Example:
	/// only soubi[5] and soubi[7] are set, so the result is those two items' power.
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
