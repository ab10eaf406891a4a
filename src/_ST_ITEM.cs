/*
 * 所有アイテムの操作用構造体
 */
using System;
using UnityEngine;

/// <summary>
/// 所有アイテム
/// </summary>
//プレイヤが所有しているアイテム・強化などで変動する値を格納する構造体
public class _ST_ITEM : System.ICloneable
{
    /// <summary>
    /// serial identifies the owned item and IsNew compares it with UserWork.NewPartsSerial; serial,
    /// possess_flag and parent_serial take no part in == and are not reset by Init.
    /// </summary>
    public uint serial;					//アイテム固有ID
	public int possess_flag;			//装備中などのフラッグ
    public uint parent_serial;          //装着対象(車体・ガン)
	//元データ参照用
    public ushort no;					//アイテム番号
	//動的に変化するデータ
    public byte kaizo_lv;					//改造レベル
    public byte super;                   //超改造
	public ushort lv;			//レベル
	public uint exp;			//経験値
	//各要素
	public ushort[] para1 = new ushort[5];		//パラメータ1
	/// <summary>
	/// para2 holds character skill ids; para3 holds per-type bytes: the initial hole count and the
	/// engine and unit flags for a chassis, the three initial levels for a unit, and skill levels
	/// for a character.
	/// </summary>
	public ushort[] para2 = new ushort[3];		//パラメータ2
	public byte[] para3 = new byte[3];			//パラメータ3

    public byte EngineFlag
    {
        get { return para3[1]; }
        set { para3[1] = value; }
    }

    public byte CUnitFlag
    {
        get { return para3[2]; }
        set { para3[2] = value; }
    }

    /// <summary>
    /// BodyColor and HeikiColor both read and write para1[3], so which meaning applies depends on
    /// the item's type; the getter truncates the stored ushort to a byte.
    /// </summary>
    public byte BodyColor
    {
        get { return (byte)para1[3]; }
        set { para1[3] = value; }
    }

    public ushort[] Ana
    {
        get
        {
            GDCItemData item = new GDCItemData(no);
            // Throws InvalidOperationException unless the item number names a chassis; the array
            // returned comes from the chassis data, not from this item.
            if (!item.IsST_SYASI())
                throw new InvalidOperationException();
            return item.GetST_SYASI().Ana;
        }
    }

    
    public ushort Syubi
    {
        get
        {
            GDCItemData itemData = new GDCItemData(no);
            if (!itemData.IsST_SYASI())
                throw new InvalidOperationException();

            int jyo = itemData.GetST_SYASI().Syubi;
            // Each para1[1] point adds 1 before the rarity adjustment, with integer division: base
            // 100, para1[1] 10 and hosei 120 give 100 + 10 × 120 / 100 = 112, capped at 255.
            int tasu = para1[1] * 1;
            int ret = jyo + tasu * DATA.getRareHosei(itemData.RareLevel) / 100;
            if (ret > 255)
                ret = 255;
            return (ushort)ret;
        }
    }

    public ushort CalcMaxSP()
    {
        GDCItemData itemData = new GDCItemData(no);
        if (!itemData.IsST_SYASI())
            throw new InvalidOperationException();

        int jyo = itemData.GetST_SYASI().SP;
        // Each para1[0] point adds 5 percent of the base, truncated: base 400 and para1[0] 3 give
        // 400 × 3 × 50 / 1000 = 60, and with hosei 100 the result is 460, capped at 9999.
        int tasu = jyo * para1[0] * 50 / 1000;
        int ret = jyo + tasu * DATA.getRareHosei(itemData.RareLevel) / 100;
        if (ret > 9999)
            ret = 9999;
        return (ushort)ret;
    }

    public int TokuiLv
    {
        get
        {
            int ret = 0;
            // Adds the count in para1[2] to the chassis tokui_initial_lv.
            ret = (new GDCItemData(no)).GetST_SYASI().Tokui_initial_lv;
            ret += para1[2];
            return ret;
        }
    }

	/// <summary>
    /// 元から空いてる穴の数
    /// </summary>
    /// <returns></returns>
	public int GetInitAnaKazu()
	{
		int ret = 0;
		ushort[] arr = Ana;
		// Counts the leading non-zero entries of Ana, stopping at the first 0: entries 3, 2, 0, 1,
		// 0 give 2. Throws through Ana if the item is no chassis.
		for (ret = 0; ret < arr.Length; ret++)
		{
			if (arr[ret] == 0)
				break;
		}
		return ret;
	}

    public int GetMaxAnaKazu()
    {
        int ret = GetInitAnaKazu();
        GDCItemData item = new GDCItemData(no);
        // Continues from the initial count up to 5, adding a hole for each index whose AnaKaizo
        // entry has a non-zero value in any of its first three kaizo columns, and stops at the
        // first all-zero entry.
        for (; ret < 5; ret++)
        {
            ushort[] anaKaizo = item.GetST_SYASI().Kihon().AnaKaizo.Get(ret).kaizo;
            if (anaKaizo[0] == 0 && anaKaizo[1] == 0 && anaKaizo[2] == 0)
                break;
        }
        return ret;
    }

    public byte HeikiColor
    {
        get { return (byte)para1[3]; }
        set { para1[3] = value; }
    }


    internal int CalcWeaponAttack()
	{
        GDCItemData itemData = new GDCItemData(no);
		if (!itemData.IsST_HEIKI())
			throw new System.InvalidOperationException();
		
		int jyo = itemData.GetST_HEIKI().kougeki;
		// Same scaling as CalcMaxSP: base 200 and para1[0] 4 give tasu 40, and with hosei 100 the
		// attack is 240, capped at 9999.
		int tasu = jyo*para1[0] *50/1000;
		int ret = jyo + tasu *DATA.getRareHosei(itemData.RareLevel)/100;
		if (ret > 9999)
			ret = 9999;
		return (ushort)ret;
	}

	internal int CalcRensya()
	{
        GDCItemData itemData = new GDCItemData(no);
		if (!itemData.IsST_HEIKI())
			throw new System.InvalidOperationException();
		
		int jyo = itemData.GetST_HEIKI().rensya;
		// Each para1[1] point adds 5 before the rarity adjustment: base 100, para1[1] 4 and hosei
		// 100 give 120. The result is capped at 900 and never falls below the base, which wins
		// even over the cap.
		int tasu = para1[1] * 5;
		int ret = (int)(jyo + tasu *DATA.getRareHosei(itemData.RareLevel)/100);
		if (ret > 900)
			ret = 900;
		if (ret < jyo)
			ret = (int)jyo;
		return (ushort)ret;
	}

	internal int CalcKaisin()
	{
        GDCItemData itemData = new GDCItemData(no);
		if (!itemData.IsST_HEIKI())
			throw new System.InvalidOperationException();
		
		int jyo = itemData.GetST_HEIKI().kaisin;
		// Each para1[2] point adds 1 before the rarity adjustment; the result is capped at 85 but
		// never falls below the base, which wins even over the cap.
		int tasu = para1[2] * 1;
        int ret = (int)(jyo + tasu * DATA.getRareHosei(itemData.RareLevel) / 100);
		if (ret > 85)
			ret = 85;
		if (ret < jyo)
			ret = (int)jyo;
		return (ushort)ret;
	}
	
	/// <summary>
	/// 評価値(総合攻撃力)
	/// </summary>
	/// <returns></returns>
	internal int CalcWeaponTotalPower()
	{
        GDCItemData itemData = new GDCItemData(no);
		if (!itemData.IsST_HEIKI())
			throw new System.InvalidOperationException();
		
		int koukaan = itemData.GetST_HEIKI().hani;
		float KOUKAAN_ADD = 1f;
		// Twelve all-target range codes raise the area factor from 1.0 to 1.2; every other range
		// keeps 1.0.
		switch ((EMC_HANI)koukaan)
		{
			case EMC_HANI.RNG_ENEMY_ALL:			// 敵全員 
			case EMC_HANI.RNG_ENEMY_ALL_R:			// 敵全員２回
			case EMC_HANI.RNG_ENEMY_ALL_O:			// 敵全員！
			case EMC_HANI.RNG_ENEMY_ALL2:			// 敵全員 
			case EMC_HANI.RNG_ENEMY_ALL3:			// 敵全員 
			case EMC_HANI.RNG_ENEMY_ALL4:			// 敵全員 
			case EMC_HANI.RNG_ENEMY_ALL_A:			// 敵全員
			case EMC_HANI.RNG_ALL:				// ○全体攻撃（味方・敵同時）
			case EMC_HANI.RNG_SIDE_ALL:				// ○全体攻撃（自分と同じ側）
			case EMC_HANI.RNG_JIBUN_IGAI:			// ○全体攻撃（自分以外）
			case EMC_HANI.RNG_ALL_SYANAI:			//   全体攻撃（自分と同じ側・車内）
			case EMC_HANI.RNG_ENEMY_ALL_M:			// 敵全員合体戦定数
				KOUKAAN_ADD = 1.2f;
				break;
		}

        // Attack is scaled by the critical rate and the area factor, then attack / 2.25 times the
        // fraction of rensya above 100 is added: attack 200, kaisin 10, an all-target range and
        // rensya 145 give 200 × 1.1 × 1.2 = 264 plus 200 / 2.25 × 0.45 = 40, so 304. A rensya
        // below 100 makes the second term negative.
        float totalPower = CalcWeaponAttack() * (1f + CalcKaisin() / 100f) * KOUKAAN_ADD;
        totalPower += CalcWeaponAttack() / 2.25f * (CalcRensya()/ 100f - 1f);
        return (int)totalPower;
	}

	internal ushort CalcEnginePower()
	{
        GDCItemData itemData = new GDCItemData(no);
		// A non-engine item logs a warning and yields 0 instead of throwing, unlike the other Calc
		// methods.
		if (!itemData.IsST_ENGINE())
		{
			Debug.LogWarning(string.Format("{0} is not ENGINE", itemData));
			return 0;
		}
		
		int jyo = itemData.GetST_ENGINE().sekisai;
		// Each para1[0] point adds 2.5 percent of the base, truncated: sekisai 1000 and para1[0] 4
		// give tasu 100, then 1100 with hosei 100.
		int tasu = jyo * para1[0] * 25 / 1000;
		int ret = jyo + tasu * DATA.getRareHosei(itemData.RareLevel) / 100;
		if (ret > 999999)
			ret = 999999;
		return (ushort)ret;
	}

	public int CalcCUnitMeicyu()
	{
        GDCItemData itemData = new GDCItemData(no);
        if (!itemData.IsST_CUNIT())
            throw new System.InvalidOperationException();

        int jyo = itemData.GetST_CUNIT().meicyu;
        // Each para1[0] point adds 1 before the rarity adjustment, and the result is capped at 99;
        // CalcCUnitKaihi does the same with para1[1].
        int tasu = para1[0] * 1;
        int ret = jyo + tasu * DATA.getRareHosei(itemData.RareLevel) / 100;
        if (ret > 99)
            ret = 99;
        return ret;
	}

	public int CalcCUnitKaihi()
	{
        GDCItemData itemData = new GDCItemData(no);
        if (!itemData.IsST_CUNIT())
            throw new System.InvalidOperationException();

        int jyo = itemData.GetST_CUNIT().kaihi;
        int tasu = para1[1]  * 1;
        int ret = jyo + tasu * DATA.getRareHosei(itemData.RareLevel) / 100;
        if (ret > 99)
            ret = 99;
        return ret;
	}

    public byte[] Para3 { get { return para3; } }

	public int CUnitTokuseiSougouLv()
	{
		int ret = 0;
        // Sums the unit's three initial levels and para1[2]: levels 1, 2 and 0 with para1[2] 3
        // give 6.
        _ST_CUNIT cunit = new GDCItemData(no).GetST_CUNIT();
		ret += cunit.tokui_initial_lv[0];
		ret += cunit.tokui_initial_lv[1];
		ret += cunit.tokui_initial_lv[2];
		ret += para1[2];
		return ret;
	}

    internal int CalcKaizoNow()
	{
        // Only weapons, engines, units and chassis carry these counts; their current total is
        // para1[0] + para1[1] + para1[2], and every other type reports 0.
        switch (new GDCItemData(no).GetStructType())
		{
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_HEIKI:
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_ENGINE:
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_CUNIT:
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_SYASI:
                return para1[0] + para1[1] + para1[2];
			default:
				return 0;
		}
	}

	internal int CalcKaizoMax()
	{
        GDCItemData itemData = new GDCItemData(no);
        switch (itemData.GetStructType())
		{
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_HEIKI:
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_ENGINE:
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_CUNIT:
			case ITEM_CATEGO_STRUCT_TYPE.CS_ST_SYASI:
				break;
			default:
				return 0;
		}
		
		int ret = 0;
        // Takes kaizo_max from whichever of the four struct types matches, then adds super, so a
        // base of 10 with super 3 gives 13, capped at 99.
        if (itemData.IsST_SYASI())
        {
            ret = itemData.GetST_SYASI().Kaizo_max;
        }
        if (itemData.IsST_CUNIT())
        {
            ret = itemData.GetST_CUNIT().kaizo_max;
        }
        if (itemData.IsST_ENGINE())
        {
            ret = itemData.GetST_ENGINE().kaizo_max;
        }
        if (itemData.IsST_HEIKI())
        {
            ret = itemData.GetST_HEIKI().kaizo_max;
        }
        ret += this.super;
		if (ret > 99)
			ret = 99;
		return (int)ret;
	}

    
	public int Weight
	{
        get { return new GDCItemData(no).GetWeight(); }
	}

    /// <summary>
    /// Weight and Rare each build a fresh GDCItemData from no on every access.
    /// </summary>
    public int Rare { get { return new GDCItemData(no).RareLevel; } }

    /// <summary>
    /// DummyByte and DummyInt always read 0 and ignore writes.
    /// </summary>
    public byte DummyByte
    {
        get { return 0; }
        set { }
    }
	
	public int DummyInt
    {
        get { return 0; }
        set { }
    }

    /// <summary>
    /// Tests bit 1, value 2, of possess_flag; other bits are ignored.
    /// </summary>
    public bool HasPossessFlag2 { get { return (possess_flag & 2) != 0; } }

    public static _ST_ITEM FromItemId(int itemNo)
    {
        _ST_ITEM item = new _ST_ITEM();
        // Init resets all data fields before the item number and the type-specific defaults are
        // set.
        item.Init();
        item.no = (ushort)itemNo;

        GDCItemData itemData = new GDCItemData(itemNo);
        if (itemData.IsST_HEIKI())
        {
            _ST_HEIKI stHeiki = itemData.GetST_HEIKI();
            item.HeikiColor = stHeiki.color;
            // Weapon colours above 7 are replaced by 1.
            if (item.HeikiColor > 7)
            {
                item.HeikiColor = 1;
            }
        }
        else if (itemData.IsST_SYASI())
        {
            GDCTSyasiData stKihonSyasi = itemData.GetST_SYASI();
            item.BodyColor = stKihonSyasi.Color;
            // para3[0] records how many holes the chassis starts with.
            item.para3[0] = (byte)item.GetInitAnaKazu();
            // A D_engine_f or D_cunit_f of 2 sets EngineFlag or CUnitFlag to 1; any other value
            // leaves the flag at 0.
            if (stKihonSyasi.D_engine_f == 2)
            {
                item.EngineFlag = 1;
            }
            if (stKihonSyasi.D_cunit_f == 2)
            {
                item.CUnitFlag = 1;
            }
        }
        else if (itemData.IsST_ENGINE())
        {
            //nop
        }
        else if (itemData.IsST_CUNIT())
        {
            _ST_CUNIT stCUnit = itemData.GetST_CUNIT();
            for (int i = 0; i < 3; i++)
            {
                // The unit's three initial levels go into para3, the same bytes EngineFlag and
                // CUnitFlag use for a chassis.
                item.para3[i] = stCUnit.tokui_initial_lv[i];
            }
        }
        else if (itemData.IsCHARA())
        {
            _CHARACTER_T chara = itemData.GetCHARACTER();
            // A character keeps its own item number in para1[0], starts at level 1, and stores
            // skill ids in para2 and skill levels in para3, which GetCharaSkillCommentary later
            // reads.
            item.para1[0] = (ushort)itemNo;      /* No     */
            item.lv = 1;              /* Lv. */
            for (int i = 0; i < 3; i++)
            {
                item.para2[i] = chara.skill[i].id;
                item.para3[i] = chara.skill[i].lv;
            }
            
        }
        else
        {
            // Any other item type throws, so only weapons, chassis, engines, units and characters
            // can be created this way.
            throw new InvalidOperationException(itemData.ItemType + "の初期化処理は未実装");
        }

        return item;
    }

    public bool IsNew()
    {
        // During the tutorial the item with serial 6 always counts as new.
        if (Menu.IsTutorial())
        {
            if (serial == 6)
            {
                return true;
            }
        }

        // Serial 0 never counts as new; otherwise an item is new when its serial is greater than
        // UserWork.NewPartsSerial.
        if (serial == 0)
            return false;
        return UserWork.NewPartsSerial < serial;
    }
	
	public bool IsEquipSyasi()
	{
        if (new GDCItemData(no).IsST_SYASI())
        {
            // Only the second entry of the returned id list is checked, and the chassis counts as
            // equipped when that part is a unit or an engine; non-chassis items always return
            // false.
            int[] equipIds = UserWork.GetPartsWithChildSerial((int)serial);
            if (equipIds.Length > 1)
            {
                GDCItemData childItemData = new GDCItemData(UserWork.GetParts(equipIds[1]).no);
                if (childItemData.IsST_CUNIT() || childItemData.IsST_ENGINE())
                {
                    return true;
                }
            }
        }
		return false;
	}

    public string Commentary
    {
        get
        {
            GDCItemData itemData = new GDCItemData(no);
            string commentary = itemData.Commentary;
            if (itemData.IsST_HEIKI())
            {
                // Weapons replace "$R" with rensya divided by 100 in the "f" format, so a rensya
                // of 145 shows as 1.45.
                commentary = commentary.Replace("$R", (CalcRensya() * 0.01f).ToString("f"));
            }
            return commentary;
        }
    }

    public string GetCharaSkillCommentary(int index)
    {
        if (!(new GDCItemData(no).IsCHARA()))
            return string.Empty;

        // index must be 0 to 2; the skill id from para2 selects the skill and the level from para3
        // fills its commentary.
        _SS_SKIL skill = DATA.SKIL_DATA[para2[index]];
        return skill.GetCommentary(para3[index]);
    }

    override public bool Equals(object obj)
    {
        // Logs on every call, then defers to the == operator after the reference check.
        Debug.Log("_ST_ITEM.Equals()");
        if (object.ReferenceEquals(this, obj))
            return true;
        return this == (obj as _ST_ITEM);
    }

    public static bool operator ==(_ST_ITEM a, _ST_ITEM b)
    {
        if (object.ReferenceEquals(a, b))
            return true;
        if (object.ReferenceEquals(a, null))
            return false;
        if (object.ReferenceEquals(b, null))
            return false;

        // Compares the item number, level, kaizo_lv, super, experience and the three para arrays;
        // serial, possess_flag and parent_serial are ignored, so two owned items with the same
        // values are equal.
        if (a.no != b.no)
            return false;
        if (a.lv != b.lv)
            return false;
        if (a.kaizo_lv != b.kaizo_lv)
            return false;
        if (a.super != b.super)
            return false;
        if (a.exp != b.exp)
            return false;

        for (int i = 0; i < a.para1.Length; ++i)
        {
            if (a.para1[i] != b.para1[i])
                return false;
        }

        for (int i = 0; i < a.para2.Length; ++i)
        {
            if (a.para2[i] != b.para2[i])
                return false;
        }

        for (int i = 0; i < a.para3.Length; ++i)
        {
            if (a.para3[i] != b.para3[i])
                return false;
        }
        return true;
    }

    public static bool operator !=(_ST_ITEM a, _ST_ITEM b)
    {
        return !(a == b);
    }

	#region ICloneable Members

	public object Clone()
	{
		// MemberwiseClone would leave para1, para2 and para3 shared with the source, so each is
		// replaced by the result of UT.Clone on it.
		_ST_ITEM newObj = (_ST_ITEM)this.MemberwiseClone();
		newObj.para1 = UT.Clone<ushort[]>(para1);
		newObj.para2 = UT.Clone<ushort[]>(para2);
		newObj.para3 = UT.Clone<byte[]>(para3);
		return newObj;
	}

	#endregion

    public void Init()
    {
        // Clears the data fields and allocates fresh arrays of 5, 3 and 3 entries; serial,
        // possess_flag and parent_serial keep their values.
        no = 0;
        kaizo_lv = 0;
        super = 0;
        lv = 0;
        exp = 0;
        para1 = new ushort[5];
        para2 = new ushort[3];
        para3 = new byte[3];
    }
}
