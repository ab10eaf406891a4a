/*
 * Wraps rows of the item, vehicle-body and monster tables held in DATA in accessor objects.
 * GDCItemData keeps one _SITEM and an id, and every typed getter first asks its matching Is*
 * check, which goes through GetStructType and DATA.ToStructType; only when the kind matches does
 * it index that kind's own table with item.index. GetST_SYASI hands back a GDCTSyasiData, from
 * which Kihon and AnaKaizo lead on through further index-only wrappers that re-read DATA on each
 * property access. GDCMonData scales a monster's stats by its effective level (a battle-wide
 * wanted level when its id is listed, else its base level), and CharaModelDefine wraps a model
 * number for scale and animation lookups.
 */
using System;
using valnetor;

/// <summary>
/// アイテムデータ
/// </summary>
class GDCItemData : mm4
{
	/// <summary>
	/// アイテム構造体データ
	/// </summary>
	public _SITEM item;

    /// <summary>
    /// アイテムID
    /// </summary>
    private int m_item_id;

	/// <summary>
	/// 初期化
	/// </summary>
	public GDCItemData()
	{
        // item stays null here; GetStructType tests for null, so the Is* checks and typed getters
        // report nothing, whereas members that read item fields directly need an item.
        m_item_id = 0;
	}

	/// <summary>
	/// 汎用インスタンス
	/// </summary>
	/// <param name="data"></param>
	public GDCItemData(_SITEM data)
	{
		SetData(data);
	}

	/// <summary>
	/// アイテムのインスタンス (ItemDataLoader用)
	/// </summary>
	public GDCItemData(int item_id)
	{
        SetData(item_id);
	}

	/// <summary>
	/// 指定データのアイテムの作成
	/// </summary>
	/// <param name="_item"></param>
	private void SetData(_SITEM _item)
	{
		item = _item;
		// A row passed in directly gets id -1, which no ITEM_DATA index produces; a null row gets
		// 0.
		m_item_id = (null != _item)?-1:0;//デフォでNONEアイテム
	}

	/// <summary>
	/// 指定IDのアイテムの作成
	/// </summary>
	/// <param name="item_id"></param>
	private void SetData(int item_id)
	{
	    //①20000以上なら、CATEGO_MAX の位置からの相対番号として扱う
        if (item_id >= 20000)
        {
            int i;
            // Finds the first row whose category is CATEGO_MAX. If there is none, i ends at
            // ITEM_DATA.Length and the clamp below pulls the result back inside the table.
            for(i = 0;i < DATA.ITEM_DATA.Length;i++)
            {
                if (DATA.ITEM_DATA[i].item_catego == ITEM_CATEGO.CATEGO_MAX)
                    break;
            }
            // Example: with the CATEGO_MAX row at index 500, an id of 20003 becomes 503.
            item_id = i + (item_id - 20000);
        }

        //②アイテムテーブルの範囲を超えた場合は最後のアイテムにする
        if (item_id >= DATA.ITEM_DATA.Length)
        {
            // Only the upper bound is limited: with 800 rows, an id of 950 becomes 799.
            item_id = DATA.ITEM_DATA.Length - 1;
        }

        // The adjusted index is what gets stored, so GetItemId reports 503 for an input of 20003,
        // not the number originally passed.
        m_item_id = item_id;
		item = DATA.ITEM_DATA[m_item_id];
	}

	/// <summary>
	/// アイテムID (ItemDataLoderから取得する時の番号)
	/// </summary>
	/// <returns></returns>
	public int GetItemId()
	{
        return m_item_id;
	}

	/// <summary>
	/// 値段
	/// </summary>
	public int GetUrine()
	{
        return (int)item.nedan;
	}

	/// <summary>
	/// 捨てられるアイテムか (値段が1より大きい)
	/// </summary>
	public bool IsSutereru()
	{
        // Items priced 0 or 1 count as not discardable.
        return item.nedan > 1;
	}

	/// <summary>
	/// 構造体の種類
	/// </summary>
	public ITEM_CATEGO_STRUCT_TYPE GetStructType()
	{
		if (item == null)
			return ITEM_CATEGO_STRUCT_TYPE.CS_NONE;

		// All the Is* checks below, and so every typed getter, rely on this mapping, so which
		// table an item reads from is decided only by DATA.ToStructType.
		return DATA.ToStructType(item.item_catego);
	}

	/// <summary>
	/// SMBUKIのデータを取得
	/// </summary>
	public _SM_BUKI GetSM_BUKI()
	{
		if (IsSM_BUKI() == false) return null;
		// item.index is a row number in the category's own table, not a position in ITEM_DATA.
		return DATA.SM_BUKI[item.index];
	}

	/// <summary>
	/// SMDOUGUのデータを取得
	/// </summary>
	public _SM_DOUGU GetSM_DOUGU()
	{
		if (IsSM_DOUGU() == false) return null;
		return DATA.SM_DOUGU[item.index];
	}

	/// <summary>
	/// STHEIKIを取得
	/// </summary>
	public _ST_HEIKI GetST_HEIKI()
	{
		if (IsST_HEIKI() == false) return null;
		
		// Among items that map to CS_ST_HEIKI, these three categories each select their own table;
		// any other category with that mapping falls through to ST_KOTEI.
		if (item.item_catego == ITEM_CATEGO.CATEGO_T_TAIHOU) 
            return DATA.ST_TAIHO[item.index];
        else if (item.item_catego == ITEM_CATEGO.CATEGO_T_SE) 
            return DATA.ST_SE[item.index];
        else if (item.item_catego == ITEM_CATEGO.CATEGO_T_KIJUU) 
            return DATA.ST_MG[item.index];

        return DATA.ST_KOTEI[item.index];
	}

	/// <summary>
	/// STENGINEデータを取得
	/// </summary>
	public _ST_ENGINE GetST_ENGINE()
	{
		if (IsST_ENGINE() == false) return null;
		return DATA.ST_ENGINE[item.index];
	}

	/// <summary>
	/// STCUNITデータを取得
	/// </summary>
	public _ST_CUNIT GetST_CUNIT()
	{
		if (IsST_CUNIT() == false) return null;
		return DATA.ST_CUNIT[item.index];
	}
	/// <summary>
	/// STSYASIデータの取得
	/// </summary>
	/// <returns></returns>
	public GDCTSyasiData GetST_SYASI()
	{
		if (IsST_SYASI() == false) return null;
		// Unlike the other getters, this returns a new wrapper holding only the index; the
		// ST_SYASI row is read when its properties are used.
		return new GDCTSyasiData(item.index);
	}

	/// <summary>
	/// CHARADATAデータを取得
	/// </summary>
	public _CHARACTER_T GetCHARACTER()
	{
		if (IsCHARA() == false) return null;
		return DATA.CHARA_DATA[item.index];
	}

	/// <summary>
	/// CATEGO_SMBUKIか
	/// </summary>
	public bool IsSM_BUKI()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_SM_BUKI;
	}

	/// <summary>
	/// CATEGO_SMBOUGUか
	/// </summary>
	public bool IsSM_BOUGU()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_SM_BOUGU;
	}

	/// <summary>
	/// CATEGO_SMDOUGUなら
	/// </summary>
	public bool IsSM_DOUGU()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_SM_DOUGU;
	}

	/// <summary>
	/// CATEGO_STHEIKIか
	/// </summary>
	public bool IsST_HEIKI()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_ST_HEIKI;
	}

	/// <summary>
	/// CATEGO_STENGINEか
	/// </summary>
	public bool IsST_ENGINE()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_ST_ENGINE;
	}

	/// <summary>
	/// CATEGO_STCUNITか
	/// </summary>
	public bool IsST_CUNIT()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_ST_CUNIT;
	}

	/// <summary>
	/// CATEGO_STSYASIか
	/// </summary>
	public bool IsST_SYASI()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_ST_SYASI;
	}

	/// <summary>
	/// CATEGO_STDOUGUか
	/// </summary>
	public bool IsST_DOUGU()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_ST_DOUGU;
	}

	/// <summary>
	/// CATEGO_CHARAか
	/// </summary>
	public bool IsCHARA()
	{
		return GetStructType() == ITEM_CATEGO_STRUCT_TYPE.CS_CHARA;
	}

	/// <summary>
	/// パーツかどうか
	/// </summary>
	/// <returns></returns>
    public bool IsParts()
    {
        // Linear scan of DATA.FILTER_PARTS. Unlike the Is* checks it reads item directly rather
        // than going through GetStructType.
        foreach(var e in DATA.FILTER_PARTS)
        {
            if( e == item.item_catego )return true;
        }
        return false;
    }

    public bool IsKirifuda()
    {
        return item.item_catego == ITEM_CATEGO.CATEGO_KIRIFUDA;
    }

	/// <summary>
	/// 重さを取る
	/// </summary>
	public int GetWeight()
	{
        return item.ton;
	}

    public override string ToString()
    {
        // Gives id, name and category separated by colons; rows passed in directly show -1 as the
        // id.
        return string.Format("{0}:{1}:{2}", m_item_id, item._name, item.item_catego);
    }

    public string Name()
    {
        return item.Name();
    }
    
    /// <summary>
    /// カード名前取得
    /// </summary>
    /// <returns></returns>
    public string CardDispName()
    {
        // Turns each stored backslash-n pair into a line feed; Commentary below does the same but
        // inserts Environment.NewLine instead.
        return item._name.Replace("\\n", "\n");
    }

    #region 汎用常置API（COMMON)
    /// <summary>
    /// 分類情報
    /// </summary>
    public ITEM_CATEGO ItemType
    {
        get { return item.item_catego; }
    }

    /// <summary>
    /// 値段
    /// </summary>
    public uint Urine
    {
        get { return item.nedan; }
    }

	/// <summary>
	/// レア度
	/// </summary>
	public byte RareLevel
    {
	    get { return item.rare; }
    }

    #endregion


    /// <summary>
    /// 固定武器のカテゴリかどうか
    /// </summary>
    /// <returns></returns>
    internal bool IsKoteiBuki()
    {
        // Only the three K_ categories count; any other category is reported false.
        if (ItemType == ITEM_CATEGO.CATEGO_T_K_TAIHOU ||
            ItemType == ITEM_CATEGO.CATEGO_T_K_KIJUU  ||
            ItemType == ITEM_CATEGO.CATEGO_T_K_SE)
        {
            return true;
        }
        return false;
    }


#region 紙芝居特有API
    /// <summary>
    /// レア名称
    /// </summary>
    /// <remarks>紙芝居特有</remarks>
    public string RareName()
    {
        // Levels 1 to 4 have their own names; 0 and any value above 4 read as normal.
        switch (item.rare)
        {
            case 1: return "ぷちレア";
            case 2: return "レア";
            case 3: return "超レア";
            case 4: return "神レア";
            default:
                return "ノーマル";
        }
    }

    /// <summary>
    /// 説明文 コメント
    /// </summary>
    public string Commentary
    {
        get
        {
            // A null commentary yields an empty string, so callers never receive null here.
            string data = item.commentary == null ? string.Empty : item.commentary;
            data = data.Replace("\\n", System.Environment.NewLine);   // unityの改行に対応させる

            return data;
        }
    }

    /// <summary>
    /// カテゴリとインデックスを合わせた一意なID
    /// </summary>
    public int Id
    {
        get
        {
            // The category sits in the top 8 bits and the index is added below it: category 3 with
            // index 17 gives 3 << 24 + 17 = 50331665. The byte cast drops any category bits above
            // 8, and indexes stay distinct only while they are below 2^24.
            int data = (((byte)item.item_catego) << 24);
            data += item.index;

            return data;
        }
    }

    #endregion

}

/// <summary>
/// 車体改造データ
/// </summary>
class GDCTSyasiKaizouData : mm4
{
	//コンストラクタ
	public GDCTSyasiKaizouData() { m_index = int.MaxValue; }
	//指定インデックスのデータ
	public GDCTSyasiKaizouData(int index) { SetData(index); }

    private void SetData(int index)
	{
		// Only the index is kept; the ST_KAIZOU_DATA row is looked up when a property is read.
		m_index = index;
	}
	
    //ST_KAIZOU_DATA
    protected ST_KAIZOU_DATA m_kaizoData{ get { return DATA.ST_KAIZOU_DATA[m_index]; } }
    /// <summary>
    /// Each property re-reads DATA.ST_KAIZOU_DATA[m_index], so later changes to the table show
    /// through, and a bad index only surfaces on the first property read.
    /// </summary>
    public ST_ANA_TYPE AnaType { get { return (ST_ANA_TYPE)m_kaizoData.anatype; } }
    public ushort Kaizo_hi { get { return m_kaizoData.kaizo_hi; } }
    public ushort Up_ton { get { return m_kaizoData.up_ton; } }
    public ushort Model { get { return m_kaizoData.model; } }
    public byte Ana { get { return m_kaizoData.ana; } }
    private int m_index;
}

class GDCTSyasiData : mm4
{
    /// <summary>
    /// Stores the ST_SYASI row number only; every property below indexes DATA.ST_SYASI again.
    /// </summary>
    public GDCTSyasiData(ushort ST_SYASI_index) { m_index_st_syasi = ST_SYASI_index; }

    //ST_SYASI
    protected _ST_SYASI m_syaisiData { get { return DATA.ST_SYASI[m_index_st_syasi]; } }
    //改造限界
    public byte Kaizo_max { get { return m_syaisiData.kaizo_max; } }
    //改造穴
    public ushort[] Ana { get { return m_syaisiData.ana; } }
    //基本ID
    public byte KihonId { get { return m_syaisiData.kihon; } }
    //搭載エンジンフラグ
    public byte D_engine_f { get { return m_syaisiData.d_engine_f; } }
    //搭載装甲フラグ
    public byte D_cunit_f { get { return m_syaisiData.d_cunit_f; } }
    //特殊能力ID
    public byte TokuiID { get { return m_syaisiData._tokui; } }
    //特殊能力の詳細
    public _SS_SKIL TokuiInfo { get { return DATA.SKIL_DATA[m_syaisiData._tokui]; } }
    //特殊能力初期Lv
    public byte Tokui_initial_lv { get { return m_syaisiData.tokui_initial_lv; } }
    //SP
    public ushort SP { get { return m_syaisiData.sp; } }
    //守備
    public ushort Syubi { get { return m_syaisiData.syubi; } }
    //色
    public byte Color { get { return m_syaisiData.color; } }

    /// <summary>
    /// Each call builds a new wrapper from the kihon byte; Model and Type each make their own, and
    /// both read ST_KIHON_SYASI at that same index.
    /// </summary>
    public GDCTSyasiKihonData Kihon()
    {
        return new GDCTSyasiKihonData(KihonId);
    }

    internal byte Model()
    {
        return this.Kihon().Model;
    }

    internal ST_SYASI_TYPE Type()
    {
        return this.Kihon().Type;
    }

    private GDCTSyasiAnaData get_syasiana_data(int index)
    {
        // index is a position within this body's ana array, and the value stored there selects the
        // ST_ANA_DATA row.
        return new GDCTSyasiAnaData(m_syaisiData.ana[index]);
    }

    //メンバ
    private ushort m_index_st_syasi;
}

class GDCTSyasiKihonData
{
    public GDCTSyasiKihonData(byte index) { m_index = index; }

    //車体の種類
    public ST_SYASI_TYPE Type { 
		get { 
			// The raw type byte is cast straight to ST_SYASI_TYPE, with no check that it names a
			// defined member.
			return (ST_SYASI_TYPE)this.Type_index;	
		} 
	}

    //ST_KIHON_SYASI
    protected _ST_KIHON_SYASI m_KihonData { get { return DATA.ST_KIHON_SYASI[m_index]; } }
    //重量
    public ushort Ton { get { return m_KihonData.ton; } }
    //タイプ
    public byte Type_index { get { return m_KihonData.type; } }
    //モデル
    public byte Model { get { return m_KihonData.model; } }
    //穴改造データ
    public GDCTSyasiAnaKaizoData AnaKaizo
    {
        get
        {
            // ana_kaizo is passed on as a block number for GDCTSyasiAnaKaizoData.
            return new GDCTSyasiAnaKaizoData(m_KihonData.ana_kaizo);
        }
    }

    //Member
    private byte m_index;
}

class GDCTSyasiAnaData
{
    public GDCTSyasiAnaData(int index) { m_index = index; }
    //ST_ANA_DATA
    protected ST_ANA_DATA m_anaData{ get { return DATA.ST_ANA_DATA[m_index]; } }
    //固定値
    public ushort Kotei { get { return m_anaData.kotei; } }
    //上昇値
    public ushort Up_ver { get { return m_anaData.vup; } }
    //位置
    public byte Pos { get { return m_anaData.ichi; } }
    //上昇のタイプ
    public byte Type { get { return m_anaData.type; } }
    //必要なLv
    public byte Kaizo_lv { get { return m_anaData.kaizo_lv; } }
    //Member
    private int m_index;
}

class GDCTSyasiAnaKaizoData
{
    public GDCTSyasiAnaKaizoData(int index) { m_index = index; }
    /// <summary>
    /// ANA_KAIZO holds six entries per block, so block 2 at lv 3 reads entry 2*6+3 = 15; an lv of 0
    /// to 5 stays inside its own block.
    /// </summary>
    public _ST_ANA_KAIZO_ANA Get(int lv) { return (DATA.ANA_KAIZO[m_index * 6 + lv]); }
    private int m_index;
}

/// <summary>
/// モンスターデータ
/// </summary>
class GDCMonData : mm4
{
	//コンストラクタ
	public GDCMonData() { m_mon_id = -2; }
	//汎用のモンスター
	public GDCMonData(_SM_DATA data) { SetData(data); }
	//指定モンスターのモンスター
	public GDCMonData(int index) { SetData(index); }

   //汎用のモンスター
    private void SetData(_SM_DATA _mon)
	{
		m_monster = _mon;
        // A supplied row gets -1 and a null row -2, the same as the default constructor, keeping
        // both apart from real MON_DATA indexes.
        m_mon_id = (null != _mon) ? -1 : -2;
	}

	// 指定モンスターのモンスター
	private void SetData(int mon_id)
	{
        m_mon_id = mon_id;
		// The index doubles as the id that GetWantedLv compares with the wanted list.
		m_monster = DATA.MON_DATA[m_mon_id];
	}

	/// <summary>
	/// Scales a stat by effective level over base level, multiplying before dividing so integer
	/// division loses less: 30 at base lv 10 and Lv 25 gives 30*25/10 = 75. Results above the
	/// type's maximum are capped, and when Lv equals the base level the stat comes back unchanged.
	/// </summary>
	private byte GetBaiTu(byte target)
	{
        int ret = (int)target;
        ret *= Lv;
        ret /= m_monster.lv;

		if (ret > byte.MaxValue)	ret = byte.MaxValue;
		return (byte)ret;
	}
	private ushort GetBaiTu(ushort target)
	{
        int ret = (int)target;
        ret *= Lv;
        ret /= m_monster.lv;

		if (ret > ushort.MaxValue)	ret = ushort.MaxValue;
		return (ushort)ret;
	}
	private uint GetBaiTu(uint target)
	{
        // long holds the product, since any uint times a byte level fits in it before the
        // division.
        long ret = (long)target;
        ret *= Lv;
        ret /= m_monster.lv;

		if (ret > uint.MaxValue)	ret = uint.MaxValue;
		return (uint)ret;
	}

	//モンスターIDを取得
	private int Get_MonId()
	{
		return m_mon_id;
	}

	public _SM_DATA Src { get { return m_monster; } }

	//モンスター名を取得
	public string Name()
	{
		return m_monster.name;
	}

    public string MonName
    {
        get { return m_monster.name; }
    }

	//Pic1
	public ushort Pic1
	{
		get
		{
			return m_monster.pic1;
		}
	}

	//HP
	public uint HP
	{
		get
		{
			return GetBaiTu(m_monster.hp_max);
		}
	}
	//MP
	public uint MP
	{
		get
		{
			return GetBaiTu(m_monster.hp_bar);
		}
	}
	//攻撃力
	public ushort Kougeki
	{
		get
		{
			return GetBaiTu(m_monster.kougeki);
		}
	}
	//守備力
	public ushort Def
	{
		get
		{
            ushort ret = GetBaiTu(m_monster.syubi);
            // The scaled defence is capped at the base value, so a higher level never raises it
            // while a lower one still cuts it: syubi 100 at base lv 20 and Lv 10 gives 50.
            return ret <= m_monster.syubi ? ret : m_monster.syubi;
		}
	}
	//素早さ
	public ushort Subayasa
	{
		get
		{
			return GetBaiTu(m_monster.subayasa);
		}
	}
	//EXP
	public uint Exp
	{
		get
		{
			return GetBaiTu(m_monster.exp);
		}
	}
	//GOLD
	public uint Gold
	{
		get
		{
			return GetBaiTu(m_monster.gold);
		}
	}
	//子持ち
	public ushort komochi
	{
		get
		{
			return m_monster.komochi;
		}
	}
	//図鑑番号
	public ushort Zukan
	{
		get
		{
			return m_monster.zukan;
		}
	}
	//大きさ
	public ushort Size
	{
		get
		{
			return m_monster.size;
		}
	}
	//Pic2
	public byte Pic2
	{
		get
		{
			
			return m_monster.pic2;
		}
	}
	//登場タイプ
	public byte Toujyou_type
	{
		get
		{
			return m_monster.toujyou_type;
		}
	}
	//守備タイプ
	public byte Syubi_type
	{
		get
		{
			return m_monster.syubi_type;
		}
	}
	//Lv
	public byte Lv
	{
		get
		{
            int testLv = GetWantedLv();
            // -1 from GetWantedLv means no override applies, so the table's own level is used.
            if (testLv < 0) return m_monster.lv;
            return (byte)testLv;
		}
	}

    private int GetWantedLv()
    {
        // Returns -1 when no wanted level is set, when the id list is null, or when this monster's
        // id is not in the list; otherwise the wanted level cut to a byte.
        if (BattleMMS.m_wanted_lv == 0 || BattleMMS.m_wanted_id == null) return -1;

        foreach (var e in BattleMMS.m_wanted_id)
        { 
            if (m_mon_id == e) return (byte)(BattleMMS.m_wanted_lv);
        }

        return -1;
    }

	//種族
	public byte Syuzoku
	{
		get
		{
			return m_monster.syuzoku;
		}
	}
	//命中率
	public byte Meicyu
	{
		get
		{
			return GetBaiTu(m_monster.meicyu);
		}
	}
	//回避率
	public byte Kaihi
	{
		get
		{
			return GetBaiTu(m_monster.kaihi);
		}
	}
	//移動速度
	public byte Ido
	{
		get
		{
			return m_monster.ido;
		}
	}
	//キラ
	public byte Kira
	{
		get
		{
			return (byte)m_monster.kira;
		}
	}
	//知能
	public sbyte Chinou
	{
		get 
		{ 
			return m_monster.chinou; 
		}
	}
	//行動パターン
	public byte Kodo_ptn
	{
		get 
		{ 
			return m_monster.kodo_ptn; 
		}
	}
	//連続攻撃回数
	public byte Renzoku
	{
		get
		{
			return m_monster.renzoku;
		}
	}
	//複数攻撃
	public byte Fukusuu
	{
		get
		{
            // Reads GetWantedLv, not Lv, so a monster with no override gets -1 and falls into the
            // first band with no bonus.
            int level = GetWantedLv();
            byte ret = m_monster.fukusuu;

            if (level < 25)
            {
                //何もしない
            }
            else if (level < 36)
            {
                // Bands add one per step: 25-35 adds 1, 36-45 adds 2, and so on, up to 6 from 76
                // upward. Base 2 at level 50 gives 5.
                ret = (byte)(ret + 1);
            }
            else if (level < 46)
            {
                ret = (byte)(ret + 2);
            }
            else if (level < 56)
            {
                ret = (byte)(ret + 3);
            }
            else if (level < 66)
            {
                ret = (byte)(ret + 4);
            }
            else if (level < 76)
            {
                ret = (byte)(ret + 5);
            }
            else
            {
                ret = (byte)(ret + 6);
            }

            // The total is capped at 6, so base 2 at level 70 gives 6, not 7.
            if (ret > 6)
            {
                ret = 6;
            }
            
            return ret;
		}
	}
	//巨大化率
	public byte Kyodaika
	{
		get
		{
			return m_monster.kyodaika;
		}
	}
	//集中
	public byte Syucyu
	{
		get
		{
			return m_monster.syucyu;
		}
	}
	//回復
	public byte Kaifuku
	{
		get
		{
			return m_monster.kaifuku;
		}
	}
	//修理
	public byte Syuuri
	{
		get { return m_monster.syuuri; }
	}
	//分裂
	public byte Bunretu
	{
		get { return m_monster.bunretu; }
	}
	//迎撃
	public byte Geigeki
	{
		get { return m_monster.geigeki; }
	}
	//処理番号
	public byte SyoriNo
	{
		get { return m_monster.syoriNo; }
	}
	//属性
	public short[] Zokusei
	{
		get { return m_monster.zokusei; }
	}
	//行動データ
	public SM_KODO[] Kodo
	{
		get { return m_monster.kodo; }
	}
	//死亡
	public ushort[] Sibou
	{
		get { return m_monster.sibou; }
	}

    //モンスターID
	private int m_mon_id;

    private _SM_DATA m_monster;
}

/// <summary>
/// キャラクター(分かりにくいのでキャラモデル番号として扱う)
/// </summary>
class CharaModelDefine
{
	/// <summary>
	/// The private constructor means instances come only from FromId.
	/// </summary>
	private CharaModelDefine () {}
	public static CharaModelDefine FromId (int type) 
	{
		CharaModelDefine obj = new CharaModelDefine ();
		obj.Initialize (type);
		return obj;
	}

	private void Initialize (int type) 
	{
		m_characterType = type;
	}

    /// <summary>
    /// キャラモデルの種類を取得。
    /// </summary>
	public int ModelType { get { return m_characterType; } }

    /// <summary>
    /// 戦闘で使われる、モデルサイズ種類を取得。
    /// </summary>
	public byte BattleScale { get { return (byte)DATA.GetCharaScale (ModelType).battlescale; } }

    /// <summary>
    /// type で指定した、アニメーション番号を取得。
    /// </summary>
    /// <param name="type">CABTLの値、もしくはシーンでのキャラの状態を示す値</param>
    public ushort GetAnim(int type)
    {
        var model = DATA.GetCharaModel(m_characterType, type);
        // A type with no model entry yields animation 0 rather than null.
        if (model == null) return 0;

        return model.motion_no;
    }

    /// <summary>
    /// type で指定した、アニメーション番号を取得。
    /// </summary>
    /// <param name="type">CABTLの値、もしくはシーンでのキャラの状態を示す値</param>
    public ushort GetAnim(CA type) { return GetAnim((int)(short)type); }

	private int m_characterType;
}
