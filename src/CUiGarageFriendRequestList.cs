/*
 * Prefab for the scrolling request list. load queues the list's files and an icon for each friend
 * with REQUEST status. create builds the window object and a CUiScroll over the prefab.
 * release_after frees files, icons, prefab and scroll. re_create_scroll rebuilds the scroll with
 * the same settings so it is made again after the friend data changes.
 */
using UnityEngine;

public class CUiGarageFriendRequestList : CUiPrefab
{
    private enum eOBJECT_ID
    {
        WINDOW,             // 申請書背景

        MAX,
    }

    public override void    initialize()
    {
        // 登録
        CUiManager.add_prefab( this );
    }

    public override void    load()
    {
        CUiManager.load_file( "friend_shinsei" );
        CUiManager.load_file( "list_cursor02" );
        CUiManager.load_file( "friend_shinsei_list" );

        // Loaded and released as a pair with the other list files.
        CUiManager.load_file( "dummy" );

        _request_texture();
    }

    public override void    create()
    {
        menu_prefab = CUiManager.create_object( "friend_shinsei" );
        menu_object = new GameObject2[1];

        menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject("list_listarea") );

        scroll = new CUiScroll();
        // These scroll settings must stay identical to the ones in re_create_scroll, or a rebuilt
        // list would differ from the first one.
        scroll.initialize( eSCROLL_ID.SCROLL_FRIEND_SHINSEI, menu_prefab, 0, 140, -1);
        scroll.set_scroll_rest( 11, 134, 1125, 628 );
    }

    public override void    release_after()
    {
        CUiManager.remove_prefab(this);

        CUiManager.release_file( "friend_shinsei" );
        CUiManager.release_file( "list_cursor02" );
        CUiManager.release_file( "friend_shinsei_list" );

        CUiManager.release_file( "dummy" );

        // Uses the same REQUEST filter as load, so it releases only icons that load queued, as
        // long as the friend data has not changed in between.
        _release_texture();

        menu_prefab.Delete();

        scroll.release();
    }

    public override void    update()
    {
    }

    // スクロールの作り直し
    public void     re_create_scroll()
    {
        // The old scroll is released before a new one is built on the same prefab.
        if( scroll != null ){
            scroll.release();
            scroll = null;
        }

        scroll = new CUiScroll();
        scroll.initialize( eSCROLL_ID.SCROLL_FRIEND_SHINSEI, menu_prefab, 0, 140, -1);
        scroll.set_scroll_rest( 11, 134, 1125, 628 );
    }

    // アイコンテクスチャリクエスト
    private void    _request_texture()
    {
        // Icon name is the character pic padded to three digits, so pic 12 gives
        // "icon_friend_chara012".
        foreach( AGFriend friend in UserWork.Friends ){
            if(friend.status == AGFriend.AG_FRIEND_STATUS.REQUEST){
                GDCItemData item = new GDCItemData(friend.glory_history.user_icon);
                int charano = item.GetCHARACTER().pic;
                string charaname = charano.ToString("D3");
                CUiManager.load_file_tex( "ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + charaname );
            }
        }
    }

    private void    _release_texture()
    {
        foreach( AGFriend friend in UserWork.Friends ){
            if(friend.status == AGFriend.AG_FRIEND_STATUS.REQUEST){
                GDCItemData item = new GDCItemData(friend.glory_history.user_icon);
                int charano = item.GetCHARACTER().pic;
                string charaname = charano.ToString("D3");
                CUiManager.release_file_tex( "ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + charaname );
            }
        }
    }
}
