/*
 * Prefab for the character window in the tank view: it registers itself with CUiManager, loads the
 * "rental_chara03" file, builds one window object from it and undoes all three on release.
 */
using UnityEngine;

public class CUiGarageFriendRequestCharaW : CUiPrefab
{
    private enum eOBJECT_ID
    {
        WINDOW, // キャラクター

        MAX,
    }
    public override void    initialize()
    {
        // 登録
        CUiManager.add_prefab( this );
    }

    public override void    load()
    {
        // Loaded under "rental_chara03", and release_after releases "rental_chara03".
        CUiManager.load_file( "rental_chara03" );
    }

    public override void    create()
    {
        menu_prefab = CUiManager.create_object( "rental_chara03" );
        // Holds one object, indexed by eOBJECT_ID.WINDOW.
        menu_object = new GameObject2[1];

        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("win_rental_char_tab01") );
    }

    public override void    release_after()
    {
        // Unregisters first, then frees the file and deletes the built prefab.
        CUiManager.remove_prefab(this);

        CUiManager.release_file( "rental_chara03" );

        menu_prefab.Delete();
    }

    public override void    update()
    {
    }
}
