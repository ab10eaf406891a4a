/// <summary>
/// プレビュー用TANK
/// </summary>
public class PreviewTank
{
    public string name;
    public byte jyotai;
    public ushort sp;
    /// <summary>
    /// Eleven equipment slots, which the constructor fills with blank items so GetSoubi normally
    /// finds no null.
    /// </summary>
    public _ST_ITEM[] soubi = new _ST_ITEM[11];

    public PreviewTank()
    {
        name = "未登録";
        for (int i = 0; i < soubi.Length; i++)
        {
            soubi[i] = new _ST_ITEM();
        }
    }

    public static PreviewTank FromTankID(int tankId)
    {
        // Resolves the tank through UserWork.GetTank; a null result yields the default preview.
        return FromSTANK(UserWork.GetTank(tankId));
    }

    public static PreviewTank FromSTANK(_STANK tank)
    {
        PreviewTank preview = new PreviewTank();
        // A missing tank keeps the constructor defaults: eleven blank items and the placeholder
        // name.
        if (tank == null)
            return preview;

        for (int i = 0; i < 11; i++)
        {
            // A part id of 0 marks an empty slot and gets a blank item; otherwise the part fetched
            // from UserWork is passed through UT.Clone before being stored.
            if (tank.soubi[i] == 0)
                preview.soubi[i] = new _ST_ITEM();
            else
                preview.soubi[i] = UT.Clone<_ST_ITEM>(UserWork.GetParts(tank.soubi[i]));
        }
        preview.name = tank.name;
        preview.jyotai = tank.jyotai;
        preview.sp = tank.sp;
        return preview;
    }

    internal _ST_ITEM GetSoubi(int index)
    {
        _ST_ITEM item = soubi[index];
        // A null slot yields a fresh blank item, which is not stored back into soubi.
        if (item == null)
            item = new _ST_ITEM();
        return item;
    }

    internal GDCTSyasiAnaData GetAnaData(int anaIndex, ushort itemNo)
    {
        GDCItemData itemData = new GDCItemData(itemNo);
        // Slot 0 is treated as the chassis; its Ana getter throws InvalidOperationException if
        // that slot holds no chassis item. An anaIndex past the end of Ana leaves ana at 0.
        _ST_ITEM syasi = GetSoubi(0);
        int ana = 0;
        if (anaIndex < syasi.Ana.Length)
            ana = syasi.Ana[anaIndex];

        // For a weapon in a hole whose value is 0 or 1, the value is replaced by the chassis kihon
        // AnaKaizo entry for anaIndex, column chosen by weapon kind: 0 for CATEGO_T_TAIHOU and any
        // unlisted kind, 1 for CATEGO_T_KIJUU, 2 for CATEGO_T_SE.
        if (itemData.IsST_HEIKI() && ana <= 1)
        {
            int kaizoIndex = 0;
            if (itemData.ItemType == ITEM_CATEGO.CATEGO_T_TAIHOU)
                kaizoIndex = 0;
            else if (itemData.ItemType == ITEM_CATEGO.CATEGO_T_KIJUU)
                kaizoIndex = 1;
            else if (itemData.ItemType == ITEM_CATEGO.CATEGO_T_SE)
                kaizoIndex = 2;

            GDCItemData syasiData = new GDCItemData(syasi.no);
            ana = syasiData.GetST_SYASI().Kihon().AnaKaizo.Get(anaIndex).kaizo[kaizoIndex];
        }
        return new GDCTSyasiAnaData(ana);
    }

    internal int Model()
    {
        GDCItemData itemData = new GDCItemData(GetSoubi(0).no);
        // Returns 2 whenever slot 0 holds no chassis, as in a blank preview.
        if (!itemData.IsST_SYASI())
            return 2;
        return itemData.GetST_SYASI().Model();
    }
}
