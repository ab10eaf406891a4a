/*
 * Shows the right-hand equipment list for a friend's tank. It loads three prefab files, creates
 * the list prefab and a tank-info scroll over a fixed screen area, and reports which row is
 * selected and which equipment slot that row stands for. re_create_scroll swaps in a new scroll
 * with the same settings. release_after frees the files, the prefab and the scroll.
 */
using UnityEngine;
using valnetor;

public class CUiGarageFriendCheckTankR : CUiPrefab
{
    //オブジェクト.
    private enum eOBJECT_ID
    {
        WINDOW = 0,  //枠.
        MAX,
    };

    //コンストラクタ.
    public CUiGarageFriendCheckTankR()
    {
    }

    //初期化.
    public override void initialize()
    {
        CUiManager.add_prefab(this);
    }

    //ロード.
    public override void load()
    {
        CUiManager.load_file("list_friendtank_area");
        CUiManager.load_file("list_cursor01");
        CUiManager.load_file("list_kuruma01_list");

        
    }

    //生成.
    public override void create()
    {
        menu_prefab = CUiManager.create_object("list_friendtank_area");
        menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("list_listarea"));


        scroll = new CUiScroll();
        scroll.initialize(eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100 , 110);
        scroll.set_scroll_rest(578 , 174 , 1124 , 582);    //スクロールエリアをセット.
    }

    //生成後.
    public override void release_after()
    {
        CUiManager.remove_prefab(this);

        CUiManager.release_file("list_friendtank_area");
        CUiManager.release_file("list_cursor01");
        CUiManager.release_file("list_kuruma01_list");

        //プレハブ削除.
        menu_prefab.Delete();
        scroll.release();
    }

    //更新.
    public override void update()
    {
        
    }


    //再生成.
    public void re_create_scroll(){
        scroll.release();

        scroll = new CUiScroll();
        // Same id, offsets and area as in create, so the rebuilt list lines up with the first one.
        scroll.initialize( eSCROLL_ID.SCROLL_TANK_INFO, menu_prefab, 0, 100, 110);
        scroll.set_scroll_rest(578 , 174 , 1124 , 582);    //スクロールエリアをセット.
    }



    //============================================================.
    //get.
    //============================================================.
    //押されたボタン情報の取得.
    public int get_select_parts( int index )
    {
        GameObject2 obj = get_scroll().get_list_object( index );
        // The row's btn_list_main button carries the slot number in m_sub_id;
        // CUiGarageFriendCheckTank uses it as the index into the tank's soubi array.
        int parts = obj.FindObject( "btn_list_main" ).GetComponent<ControlButton>().m_sub_id;
        return parts;
    }

    //選択した項目IDの取得.
    public int get_select_id()
    {
        // Returns -1 before create, since there is no scroll yet.
        if (is_create() == true) {
            return scroll.get_select_id();
        }
        return -1;
    }

}//class CUiGarageFriendCheckTankR.
