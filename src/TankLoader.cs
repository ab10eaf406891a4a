/*
 * Configures a tank's model from saved equipment. FromSTANK loads the Tank for the chassis model
 * in equipment slot 0 and passes that model on as the character id. FromPreviewTank then fills
 * weapon slots 0–5 from equipment slots 5–10, slots 6–11 from chassis hole modifications, and
 * slots 12–14 from character-specific extra parts. Finally it sets the body color and, optionally,
 * the scale.
 */
using UnityEngine;

public class TankLoader : mm4
{
	/// <summary>
	/// Model and hole of an extra part; an entry whose model is zero is skipped when slots 12–14
	/// are filled.
	/// </summary>
	private struct TUIKA_PARTS
	{
		internal int model;

		internal int ana;

		internal void set(int m, int a)
		{
			model = m;
			ana = a;
		}
	}

	/// <summary>
	/// Maps a category to a fixed number: KIJUU kinds give 17, SE kinds 33, TAIHOU kinds 13, and
	/// any other category 0.
	/// </summary>
	private static int getKaisen(GDCItemData item)
	{
		switch (item.ItemType)
		{
		case ITEM_CATEGO.CATEGO_T_KIJUU:
		case ITEM_CATEGO.CATEGO_T_K_KIJUU:
			return 17;
		case ITEM_CATEGO.CATEGO_T_SE:
		case ITEM_CATEGO.CATEGO_T_K_SE:
			return 33;
		case ITEM_CATEGO.CATEGO_T_TAIHOU:
		case ITEM_CATEGO.CATEGO_T_K_TAIHOU:
			return 13;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Gives the weapon model for an item id, or 0 for id 0 or for an item that is not ST_HEIKI.
	/// </summary>
	private static int getBukiModel(int bid)
	{
		if (bid == 0)
		{
			return 0;
		}
		GDCItemData gDCItemData = new GDCItemData(bid);
		if (!gDCItemData.IsST_HEIKI())
		{
			return 0;
		}
		int model = gDCItemData.GetST_HEIKI().model;
		if (model == 0)
		{
			return 0;
		}
		return model;
	}

	/// <summary>
	/// Returns true when itemId is in either table. Given a tank, kaisen becomes body color + 1,
	/// and for the second table chassis model 12 or 28 adds 20, 22 adds 40 and 29 adds 60, so body
	/// color 2 on model 22 gives 43. Unlisted ids leave kaisen unchanged.
	/// </summary>
	private static bool isKayou(int itemId, PreviewTank tank, ref int kaisen)
	{
		ushort[] bodyColorModels = new ushort[18]
		{
			43, 45, 88, 95, 101, 102, 167, 168, 169, 170,
			171, 172, 176, 195, 199, 292, 299, 300
		};
		ushort[] offsetColorModels = new ushort[5] { 60, 61, 238, 239, 231 };
		for (int i = 0; i < bodyColorModels.Length; i++)
		{
			if (bodyColorModels[i] == itemId)
			{
				if (tank != null)
				{
					kaisen = tank.soubi[0].BodyColor + 1;
				}
				return true;
			}
		}
		for (int j = 0; j < offsetColorModels.Length; j++)
		{
			if (offsetColorModels[j] != itemId)
			{
				continue;
			}
			if (tank != null)
			{
				int color = tank.soubi[0].BodyColor + 1;
				switch (new GDCItemData(tank.soubi[0].no).GetST_SYASI().Model())
				{
				case 12:
					color += 20;
					break;
				case 28:
					color += 20;
					break;
				case 22:
					color += 40;
					break;
				case 29:
					color += 60;
					break;
				}
				kaisen = color;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true if the data of any chassis hole has Pos equal to wt. Hole i pairs with
	/// equipment slot 5 + i.
	/// </summary>
	private static bool CheckArmor(PreviewTank prev, int wt)
	{
		GDCItemData gDCItemData = new GDCItemData(prev.soubi[0].no);
		if (!gDCItemData.IsST_SYASI())
		{
			return false;
		}
		GDCTSyasiData gDCTSyasiData = gDCItemData.GetST_SYASI();
		for (int i = 0; i < gDCTSyasiData.Ana.Length; i++)
		{
			int anaId = gDCTSyasiData.Ana[i];
			// A hole id of 1 or less that holds a weapon is swapped for the base data's
			// modification of that hole: kaizo[0] for TAIHOU kinds, kaizo[1] for KIJUU and
			// kaizo[2] for SE.
			if (anaId <= 1)
			{
				GDCItemData gDCItemData2 = new GDCItemData(prev.soubi[5 + i].no);
				if (gDCItemData2.IsST_HEIKI())
				{
					_ST_ANA_KAIZO_ANA ana = new GDCTSyasiKihonData(gDCTSyasiData.KihonId).AnaKaizo.Get(i);
					switch (gDCItemData2.ItemType)
					{
					case ITEM_CATEGO.CATEGO_T_TAIHOU:
					case ITEM_CATEGO.CATEGO_T_K_TAIHOU:
						anaId = ana.kaizo[0];
						break;
					case ITEM_CATEGO.CATEGO_T_KIJUU:
					case ITEM_CATEGO.CATEGO_T_K_KIJUU:
						anaId = ana.kaizo[1];
						break;
					case ITEM_CATEGO.CATEGO_T_SE:
					case ITEM_CATEGO.CATEGO_T_K_SE:
						anaId = ana.kaizo[2];
						break;
					}
				}
			}
			if (new GDCTSyasiAnaData(anaId).Pos == wt)
			{
				return true;
			}
		}
		return false;
	}

	public static Tank FromSTANK(_STANK tdata)
	{
		valnetor.GDTank gDTank = new valnetor.GDTank(tdata);
		GDCItemData gDCItemData = new GDCItemData(gDTank.GetSoubi(0).no);
		GDCTSyasiData gDCTSyasiData = gDCItemData.GetST_SYASI();
		int model = gDCTSyasiData.Model();
		GameObject obj = Tank.GetObj(model);
		if (obj == null)
		{
			// A failed load is only logged; the Tank is still built.
			Debug.LogError(model + "のクルマモデルの読み込みに失敗");
		}
		Tank tank = new Tank(model, obj);
		FromSTANK(tank.Control, tdata, model);
		return tank;
	}

	public static void FromSTANK(ControlTank tank, _STANK stank, int character, bool set_scale = true)
	{
		FromPreviewTank(tank, PreviewTank.FromSTANK(stank), character, set_scale);
	}

	public static void FromPreviewTank(ControlTank gctank, PreviewTank prev, int character, bool set_scale = true)
	{
		int bodyColor = prev.GetSoubi(0).BodyColor;
		int defaultColor = bodyColor + 1;
		// Empty equipment entries are skipped, so those weapon slots are not set here.
		for (int i = 0; i < 6; i++)
		{
			_ST_ITEM soubi = prev.GetSoubi(5 + i);
			if (soubi.no == 0)
			{
				continue;
			}
			int bukiModel = getBukiModel(soubi.no);
			int ana = prev.GetAnaData(i, soubi.no).Pos;
			int color = prev.GetSoubi(5 + i).HeikiColor;
			// HeikiColor is kept unless isKayou lists the model.
			isKayou(bukiModel, prev, ref color);
			Debug.Log($"武器追加 {prev.name} {new GDCItemData(soubi.no).Name()} ana:{ana} model:{bukiModel} col:{color}");
			gctank.SetTankWeapon(bukiModel, i, ana, color);
		}
		// Entries default to no part; the hole loop below may clear or replace them.
		TankLoader.TUIKA_PARTS[] parts = new TankLoader.TUIKA_PARTS[3];
		switch (character)
		{
		case 4:
			parts[0].set(101, 17);
			if (bodyColor == 0)
			{
				parts[1].set(87, 5);
				if (CheckArmor(prev, 5) || CheckArmor(prev, 9) || CheckArmor(prev, 10))
				{
					parts[1].set(0, 0);
				}
			}
			break;
		case 7:
			if (!CheckArmor(prev, 14))
			{
				parts[0].set(43, 11);
			}
			parts[1].set(45, 13);
			break;
		case 21:
			if (bodyColor == 3)
			{
				parts[0].set(91, 3);
			}
			else
			{
				parts[0].set(90, 3);
			}
			if (CheckArmor(prev, 3))
			{
				parts[0].set(0, 0);
			}
			break;
		case 17:
			if (bodyColor == 4)
			{
				parts[0].set(103, 15);
			}
			break;
		case 11:
			parts[0].set(95, 17);
			if (CheckArmor(prev, 17))
			{
				parts[0].set(0, 0);
			}
			break;
		case 26:
			if (CheckArmor(prev, 15) || CheckArmor(prev, 16) || CheckArmor(prev, 17) || CheckArmor(prev, 18))
			{
				parts[0].set(F_VANISH_BOYS, 23);
			}
			break;
		case 27:
			if (CheckArmor(prev, 20))
			{
				parts[0].set(297, 22);
				parts[1].set(298, 23);
			}
			else if (CheckArmor(prev, 17) || CheckArmor(prev, 18) || CheckArmor(prev, 19))
			{
				parts[0].set(297, 22);
			}
			break;
		}
		// Each hole with a nonzero Type contributes its modification model and hole. This runs
		// after the switch above, so it can cancel extra parts placed on the same hole.
		for (int j = 0; j < 6; j++)
		{
			int ana = 0;
			int model = 0;
			GDCTSyasiAnaData anaData = prev.GetAnaData(j, prev.GetSoubi(5 + j).no);
			if (anaData.Type != 0)
			{
				GDCTSyasiKaizouData gDCTSyasiKaizouData = new GDCTSyasiKaizouData(anaData.Type);
				model = gDCTSyasiKaizouData.Model;
				ana = gDCTSyasiKaizouData.Ana;
			}
			switch (character)
			{
			case 2:
				if (model != 0 && 10 <= ana && ana <= 18)
				{
					parts[0].set(243, 3);
				}
				break;
			case 4:
				// Model 102 becomes extra part 0 and is zeroed here, so this slot gets -1.
				if (model == 102)
				{
					parts[0].set(102, 17);
					parts[1].set(0, 0);
					model = 0;
				}
				if (ana == 15)
				{
					parts[1].set(0, 0);
				}
				break;
			case 7:
				if (ana == parts[0].ana)
				{
					parts[0].set(0, 0);
				}
				break;
			case 21:
				if (ana == parts[0].ana)
				{
					parts[0].set(0, 0);
				}
				if (ana == 14)
				{
					parts[0].set(0, 0);
				}
				break;
			}
			// Slots without a model are still set, using model -1.
			if (model == 0)
			{
				gctank.SetTankWeapon(-1, j + 6, ana, defaultColor);
				continue;
			}
			int color = defaultColor;
			isKayou(model, prev, ref color);
			dprintf("砲台ロード:ana:%d model:%d color:%d\n", ana, model, color);
			gctank.SetTankWeapon(model, j + 6, ana, color);
		}
		// Extra parts use the default body color.
		for (int k = 0; k < parts.Length; k++)
		{
			int slot = k + 12;
			if (parts[k].model != 0)
			{
				dprintf("追加パーツ:ana:%d model:%d\n", parts[k].ana, parts[k].model);
				gctank.SetTankWeapon(parts[k].model, slot, parts[k].ana, defaultColor);
			}
		}
		gctank.SetColor(bodyColor);
		if (set_scale)
		{
			// BattleScale is a percentage, so 150 gives scale 1.5.
			CharaModelDefine charaModelDefine = CharaModelDefine.FromId(character + BtEffectID_EFH);
			gctank.SetScl((float)charaModelDefine.BattleScale / 100f);
		}
	}
}
