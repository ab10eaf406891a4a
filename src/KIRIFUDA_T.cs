/// <summary>
/// 切り札
/// </summary>
public class KIRIFUDA_T
{
    public int itemId;
    public int lv;

    public KIRIFUDA_T()
    {
    }

    /// <summary>
    /// Builds a new GDCItemData from itemId on every access, so Name, BtlKouka, the Calc methods
    /// and Commentary each do their own lookup.
    /// </summary>
    internal GDCItemData ItemData
    {
        get { return new GDCItemData(itemId); }
    }

    public string Name
    {
        get { return ItemData.Name(); }
    }

    public int BtlKouka
    {
        get
        {
            // The dougu record's kouka value indexes DATA.ITEM_KOUKA; CalcData1 and CalcData2 read
            // the same entry.
            _SM_ITEM_KOUKA kouka = DATA.ITEM_KOUKA[ItemData.GetSM_DOUGU().kouka];
            return kouka.btl_kouka;
        }
    }

    public int CalcData1()
    {
        _SM_ITEM_KOUKA kouka = DATA.ITEM_KOUKA[ItemData.GetSM_DOUGU().kouka];
        int ret = kouka.data1;
        // Level 1 yields the base value and each level above adds add1, so data1 10, add1 5 and lv
        // 3 give 10 + 5 × 2 = 20. A lv of 0 subtracts one step from the base.
        ret += kouka.add1 * (lv - 1);
        return ret;
    }

    public int CalcData2()
    {
        _SM_ITEM_KOUKA kouka = DATA.ITEM_KOUKA[ItemData.GetSM_DOUGU().kouka];
        int ret = kouka.data2;
        ret += kouka.add2 * (lv - 1);
        return ret;
    }

    public string Commentary
    {
        // Every "$N" in the item's commentary becomes the level-scaled CalcData1 value.
        get { return ItemData.Commentary.Replace("$N", CalcData1().ToString()); }
    }
}
