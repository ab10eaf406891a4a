/*
 * Builds the "shop_nenryo" prefab with its window, its confirm button, a list button kept in
 * visible_object and three text fields. Its setters are called by CUiGarageShopFuel to show
 * current fuel, max fuel and the coin cost.
 */
using UnityEngine;

public class CUiGarageShopFuelMenu : CUiPrefab
{
    enum eOBJECT_ID
    {
        WINDOW,
        BTN_OK,
        MAX,
    }
    enum eTEXT_ID
    {
        TEXT_FUEL_NOW,
        TEXT_FUEL_MAX,
        TEXT_PCOIN_COST,
        MAX
    }
    /// <summary>
    /// Filled in create, so the setters below need create to have run first.
    /// </summary>
    Text[] m_text = new Text[(int)eTEXT_ID.MAX];

    public CUiGarageShopFuelMenu()
    {
    }
    //初期化
    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }
    //ロードリストに登録
    public override void load()
    {
        CUiManager.load_file("shop_nenryo", "textmesh");
    }
    //生成
    public override void create()
    {
        menu_prefab = CUiManager.create_object("shop_nenryo");
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("win_nenryo_upper"));
        menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2(menu_prefab.FindObject("btn_nenryo_decide"));

        visible_object = new GameObject2[1];
        visible_object[0] = new GameObject2(menu_prefab.FindObject("listbtn"));

        // テキスト
        m_text[(int)eTEXT_ID.TEXT_FUEL_NOW]         = Text.Find(menu_prefab, "text_charge_bunsi");
        m_text[(int)eTEXT_ID.TEXT_FUEL_MAX]         = Text.Find(menu_prefab, "text_charge_bunbo");
        m_text[(int)eTEXT_ID.TEXT_PCOIN_COST]       = Text.Find(menu_prefab, "num_nenryo_sheets");
    }
    //解放
    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("shop_nenryo");
        menu_prefab.Delete();
    }
    /// <summary>
    /// Stops the confirm button's animation before the entry begins.
    /// </summary>
    public override void start_in_before()
    {
        menu_object[(int)eOBJECT_ID.BTN_OK].StopAnim(false);
    }
    public override void update()
    {
    }
    public void SetCost(int _cost)
    {
        m_text[(int)eTEXT_ID.TEXT_PCOIN_COST].SetText(_cost);
    }
    public void SetCostColor(UnityEngine.Color _color)
    {
        m_text[(int)eTEXT_ID.TEXT_PCOIN_COST].SetColor(_color);
        // The title text takes the same color as the cost, so both turn red together.
        Text.Find(menu_prefab, "text_nenryo_title").SetColor(_color);
    }
    public void SetFuelNow(int _fuel)
    {
        // Only the shown value is capped at 999, so 1200 appears as 999; the max fuel text has no
        // cap.
        if (999 < _fuel)
        {
            _fuel = 999;
        }
        m_text[(int)eTEXT_ID.TEXT_FUEL_NOW].SetText(_fuel);
    }
    public void SetFuelMax(int _fuel)
    {
        m_text[(int)eTEXT_ID.TEXT_FUEL_MAX].SetText(_fuel);
    }
}
