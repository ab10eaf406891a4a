/*
 * Shows the cost panel of the double C unit conversion: a need of 5 of item 14 and 50000 gold,
 * each drawn in red when the player has less, plus a run button. The button's enabled state is
 * stored by init_run_enable and applied in create and again in start_in_after, so the owner can
 * set it before the prefab exists.
 */
using UnityEngine;



public class CUiGarageCustomDoubleCuD : CUiPrefab
{
    enum eOBJECT_ID
    {
        WINDOW,
        BTN_OK,

        MAX
    };

    enum eTEXT_ID
    {
        TEXT_METAM_NUM,
        TEXT_HIYOU_NUM,

        MAX
    };

    private bool m_run_enable;
    private Text[] m_text = new Text[(int)eTEXT_ID.MAX];



    public override void initialize()
    {
        // Run starts disabled; only an init_run_enable(true) from the owner turns it on.
        m_run_enable = false;
        CUiManager.add_prefab(this);
    }

    public override void load()
    {
        CUiManager.load_file("left_under02_d_unit", "textmesh");
    }

    public override void create()
    {
        menu_prefab = CUiManager.create_object("left_under02_d_unit");

        //オブジェクト
        //-------------------------------
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(
            menu_prefab.FindObject("bg_left_top_under02"));

        menu_object[(int)eOBJECT_ID.BTN_OK] = new GameObject2(
            menu_prefab.FindObject("btn_unit_run"));


        //テキスト
        //-------------------------------
        m_text[(int)eTEXT_ID.TEXT_METAM_NUM] = Text.Find(menu_prefab, "kuruma_metam_num");
        m_text[(int)eTEXT_ID.TEXT_HIYOU_NUM] = Text.Find(menu_prefab, "kuruma_hiyou_num");

        // Red markup marks a shortfall; for example, holding 4 of item 14 shows a red 5.
        if (UserWork.GetItemNum(14) < 5)
        {
            m_text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText("<color=\"red\">5</color>");
        }
        else
        {
            m_text[(int)eTEXT_ID.TEXT_METAM_NUM].SetText("5");
        }
        if (UserWork.Gold < 50000)
        {
            m_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText("<color=\"red\">50000</color>");
        }
        else
        {
            m_text[(int)eTEXT_ID.TEXT_HIYOU_NUM].SetText("50000");
        }

        set_btn_run_enable(m_run_enable);
    }



    public override void release_after()
    {
        CUiManager.remove_prefab(this);
        CUiManager.release_file("left_under02_d_unit");

        menu_prefab.Delete();
    }

    public override void start_in_after()
    {
        set_btn_run_enable(m_run_enable);
    }

    public override void update()
    {
    }


    //-----------------------
    public void set_btn_run_enable(bool e)
    {
        // Before create there are no objects to change; the stored flag is applied later.
        if (menu_prefab == null)
            return;

        // Disabled means no touch response and a grey tint at half brightness; enabled restores
        // full white.
        if (e)
        {
            menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(true);
            menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new Color(1.0f, 1.0f, 1.0f, 1.0f));
        }
        else
        {
            menu_object[(int)eOBJECT_ID.BTN_OK].SetTouchEnabled(false);
            menu_object[(int)eOBJECT_ID.BTN_OK].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1.0f));
        }
    }

    public void init_run_enable(bool ten)
    {
        // Stores only; nothing on screen changes until create or start_in_after runs.
        m_run_enable = ten;
    }
}
