/*
 * Runs the screen that lists incoming friend requests as a state machine in m_mode, which the
 * owner drives by calling update every frame and checking is_end. From the list, a tap opens one
 * of three things: a friend's challenge record, a view of that friend's rental tank and character,
 * or a yes/no dialog that approves or denies the request. Only one of the list, the record view
 * and the tank view is alive at a time; the answer dialog sits on top of the list or the tank
 * view, whose touch is turned off while it is open. An answer starts a coroutine that calls the
 * friend API and then refreshes the friend list while update stays idle in WAIT_API. A result
 * message follows, then the list is rebuilt, or, when no requests remain, a final message ends the
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CUiGarageFriendRequest
{
    /// <summary>
    /// Modes are stored as int in m_mode. LIST is 0, which is also the value m_dialog_next uses to
    /// mean "go back to the list". WAIT_API and RELEASE have no case in update, so nothing runs in
    /// them until a coroutine or the owner changes state.
    /// </summary>
    private enum eMODE
    {
        LIST,               // リスト表示中
        RECORD,             // チャレンジ戦績を見てます

        RENTAL_TANK,        // アバター選択
        ANSWER_OK,          // 申請承認
        ANSWER_NG,          // 申請拒否
        DIALOG,

        DIALOG_02,

        LOAD_TEXTURE,
        WAIT_API,
        RELEASE,            // 解放
    }
    
    // 一覧
    private CUiGarageFriendRequestList      m_list;

    // ランキング
    private CUiGarageChallengeRecord        m_record;

    // アバター
    private CUiGarageFriendRequestTank      m_tank;

    // フレンドダイアログ
    private CUiGarageFriendDialog           m_dialog;

    // message
    private CUiMessageWindow                m_message_window;

    /// <summary>
    /// Count of entries in UserWork.Friends with REQUEST status. It is counted in initialize and
    /// again after every answer, and it is handed to the tank view as its selection maximum.
    /// </summary>
    private int                             m_friend_cnt;
    
    /// <summary>
    /// Index into UserWork.Friends, not a user id.
    /// </summary>
    private int                             m_id;

    /// <summary>
    /// Name of the friend being denied, read before the Denial call starts and shown later by
    /// _message_required.
    /// </summary>
    private string                          m_friend_name;
    /// <summary>
    /// Mode to go back to when the answer dialog closes: 0 for the list or RENTAL_TANK for the tank
    /// view. _message_check_no assigns it straight to m_mode, and _mode_message_next uses it to
    /// decide what to rebuild.
    /// </summary>
    private int                             m_dialog_next;

    private int                             m_mode;

    // -----------------------

    public CUiGarageFriendRequest()
    {
    }

    /// <summary>
    /// Builds the list, counts pending requests and queues their textures, then enters LOAD_TEXTURE
    /// so the list is not handled until CUiManager reports that every queued file has loaded.
    /// </summary>
    public void    initialize()
    {
        // 一覧生成
        m_list = new CUiGarageFriendRequestList();
        m_list.initialize();

        m_friend_cnt = 0;
        for( int i = 0 ; i < UserWork.Friends.Length ; i++ ){
            if( UserWork.Friends[i].status == AGFriend.AG_FRIEND_STATUS.REQUEST ){
                m_friend_cnt++;
            }
        }
        // Must run before LOAD_TEXTURE starts polling, otherwise the wait could end before these
        // loads are queued.
        _request_texture();

        CUiGarage.set_system_message( "届いているフレンド申請の一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。" );

        m_mode = (int)eMODE.LOAD_TEXTURE;
    }

    public void    release()
    {
        // Textures go first. Each sub-view is then checked for null because, depending on the mode
        // at exit, only some of them still exist.
        _release_texture();

        if( m_list != null ){
            m_list.release();
            m_list = null;
        }

        if( m_record != null ){
            m_record.release();
            m_record = null;
        }

        if( m_tank != null ){
            m_tank.release();
            m_tank = null;
        }

        if( m_dialog != null ){
            m_dialog.release();
            m_dialog = null;
        }

        if( m_message_window != null ){
            m_message_window.release();
            m_message_window = null;
        }

        CUiGarage.reset_system_message();
    }

    /// <summary>
    /// Runs at most one handler per frame for the current mode.
    /// </summary>
    public void    update() {
        switch( m_mode ){
            case (int)eMODE.LIST:
                _mode_list();
                break;
                
            case (int)eMODE.RECORD:
                _mode_record();
                break;
                
            case (int)eMODE.RENTAL_TANK:
                _mode_rental_tank();
                break;
                
            case (int)eMODE.ANSWER_OK:
                _mode_dialog_check();
                break;
                
            case (int)eMODE.ANSWER_NG:
                _mode_dialog_check_ng();
                break;
                
            case (int)eMODE.DIALOG:
                _mode_message_next();
                break;
                
            case (int)eMODE.DIALOG_02:
                _mode_message_next_02();
                break;
                
            case (int)eMODE.LOAD_TEXTURE:
                _mode_load_texture();
                break;

            default:
                break;
        }
    }

    private void    _mode_list()
    {
        // Button ids come in blocks of 1000, and the offset inside a block is an index into
        // UserWork.Friends. For example, 3002 opens the approval dialog for Friends[2], and 4002
        // opens the record view for the same entry.
        int command = m_list.get_scroll_press_button();

        if( 4000 <= command && command < 5000 ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

            // The list is destroyed rather than hidden and is rebuilt from scratch in _mode_record
            // when the record view ends.
            m_list.release();
            m_list = null;

            m_record = new CUiGarageChallengeRecord();
            // For example, command 4001 passes index 1.
            m_record.initialize( command - 4000 );

            CUiGarage.reset_system_message();

            m_mode = (int)eMODE.RECORD;
            return;
        }

        // 貸りてるアバター
        if( 2000 <= command && command < 3000 ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

            // The tank view replaces the list. The list is recreated when the user returns or
            // after an answer made from the tank view.
            m_list.release();
            m_list = null;

            m_id = command - 2000;

            // 使うキューマを設定
            if( UserWork.Friends[m_id].another_rental != null ){
                UserWork.SetPreview( UserWork.Friends[m_id].another_rental );
            }
            m_tank = new CUiGarageFriendRequestTank();
            // m_friend_cnt lets the tank view bound its selection to the number of pending
            // requests.
            m_tank.initialize( m_id, m_friend_cnt );
            
            m_mode = (int)eMODE.RENTAL_TANK;
            return;
        }

        // フレンド申請
        if( 1000 <= command && command < 2000 ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

            // The list stays alive under the dialog with touch turned off. Touch is turned back on
            // in _message_check_no or _mode_message_next.
            m_list.set_enable_touch( false );

            m_id = command - 1000;

            // 使うキューマを設定
            if( UserWork.Friends[m_id].another_rental != null ){
                UserWork.SetPreview( UserWork.Friends[m_id].another_rental );
            }

            m_dialog = new CUiGarageFriendDialog();
            m_dialog.initialize( UserWork.Friends[m_id], LAYER.USER_7 );
            // false pairs this dialog with ANSWER_NG, whose YES button calls the Denial API.
            m_dialog.set_mode_friend_answer( false );

            // 0 sends the user back to the list when the dialog closes.
            m_dialog_next = 0;

            m_mode = (int)eMODE.ANSWER_NG;
            return;
        }

        if( 3000 <= command && command < 4000 ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

            m_id = command - 3000;

            UserWork.SetPreview( UserWork.Friends[m_id].another_rental );

            m_list.set_enable_touch( false );

            m_dialog = new CUiGarageFriendDialog();
            m_dialog.initialize( UserWork.Friends[m_id], LAYER.USER_7 );
            // true pairs this dialog with ANSWER_OK, whose YES button calls the Approval API.
            m_dialog.set_mode_friend_answer( true );

            m_dialog_next = 0;

            m_mode = (int)eMODE.ANSWER_OK;
            return;
        }

        if( CUiGarage.is_press_return() ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );    // 決定SE

            // RELEASE makes is_end return true. No sub-view is released here; release() does that.
            m_mode = (int)eMODE.RELEASE;
        }
    }

    private void    _mode_record()
    {
        m_record.update();
        // When the record view reports its end, it is dropped and the list and system message are
        // rebuilt, since the list was destroyed on entry.
        if( m_record.is_end() ){
            m_record.release();
            m_record = null;

            m_list = new CUiGarageFriendRequestList();
            m_list.initialize();

            CUiGarage.set_system_message( "届いているフレンド申請の一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。" );

            m_mode = (int)eMODE.LIST;
        }
    }

    private void    _mode_rental_tank()
    {
        m_tank.update();

        // m_tank.m_sel_id is read rather than the entry index because flicking inside the tank
        // view can move to another requesting friend. The consent button opens the dialog in the
        // ANSWER_NG state and the cancel button opens it in ANSWER_OK.
        switch( InputManager.GetTouchBtnId( false ) ){
        case 0:
            break;

        case GlobalDefine.LABEL_ID.RENTAL_CHECK_CONSENT:
            if( InputManager.IsRelease( true ) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );    // 決定SE

                m_id = m_tank.m_sel_id;

                // 使うキューマを設定
                if( UserWork.Friends[m_id].another_rental != null ){
                    UserWork.SetPreview( UserWork.Friends[m_id].another_rental );
                }

                m_tank.set_enable_touch( false );

                m_dialog = new CUiGarageFriendDialog();
                m_dialog.initialize( UserWork.Friends[m_id], LAYER.USER_7 );
                m_dialog.set_mode_friend_answer( false );

                // A No answer returns to the tank view instead of the list.
                m_dialog_next = (int)eMODE.RENTAL_TANK;

                m_mode = (int)eMODE.ANSWER_NG;
            }
            break;

        case GlobalDefine.LABEL_ID.RENTAL_CHECK_CANCEL:
            if( InputManager.IsRelease( true ) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );    // 決定SE

                m_id = m_tank.m_sel_id;

                // 使うキューマを設定
                if( UserWork.Friends[m_id].another_rental != null ){
                    UserWork.SetPreview( UserWork.Friends[m_id].another_rental );
                }

                m_tank.set_enable_touch( false );

                m_dialog = new CUiGarageFriendDialog();
                m_dialog.initialize( UserWork.Friends[m_id], LAYER.USER_7 );
                m_dialog.set_mode_friend_answer( true );

                m_dialog_next = (int)eMODE.RENTAL_TANK;

                m_mode = (int)eMODE.ANSWER_OK;
            }
            break;
        }

        // The return button discards the tank view and rebuilds the list.
        if( CUiGarage.is_press_return() ){
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );    // 決定SE

            m_tank.release();
            m_tank = null;

            CUiGarage.set_system_message( "届いているフレンド申請の一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。" );

            // 一覧生成
            m_list = new CUiGarageFriendRequestList();
            m_list.initialize();

            m_mode = (int)eMODE.LIST;
        }
    }

    // 許可ダイヤログ
    private void    _mode_dialog_check()
    {
        m_dialog.update();

        switch( InputManager.GetTouchBtnId( false ) ){
        case 0:
            break;

        // yes
        case GlobalDefine.LABEL_ID.RELATION_YES:
            if( InputManager.IsRelease( true ) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );    // 決定SE

                // user_id is the server-side id sent to the API. m_id is only the array index.
                int friend_id = UserWork.Friends[m_id].user_id;

                // WAIT_API is set before the coroutine starts, so the following frames run no
                // handler and a second tap cannot start another request.
                m_mode = (int)eMODE.WAIT_API;

                GL.StartCoroutine( _request_accept(friend_id) );
            }
            break;

        // no
        case GlobalDefine.LABEL_ID.RELATION_NO:
            if( InputManager.IsRelease( true ) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );    // 決定SE

                _message_check_no();
            }
            break;
        }
    }

    // 拒否ダイヤログ
    private void    _mode_dialog_check_ng()
    {
        m_dialog.update();

        switch( InputManager.GetTouchBtnId( false ) ){
        case 0:
            break;

        // yes
        case GlobalDefine.LABEL_ID.RELATION_YES:
            if( InputManager.IsRelease( true ) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );    // 決定SE

                int friend_id = UserWork.Friends[m_id].user_id;

                // Stored before Denial runs. The message shown after it uses this stored name.
                m_friend_name = CUiGarageFriend.get_friend_name( friend_id );

                m_mode = (int)eMODE.WAIT_API;

                GL.StartCoroutine( _request_required(friend_id) );
            }
            break;

        // no
        case GlobalDefine.LABEL_ID.RELATION_NO:
            if( InputManager.IsRelease( true ) ){
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );    // 決定SE

                _message_check_no();
            }
            break;
        }
    }

    /// <summary>
    /// Entered after _request_refresh finishes. It waits until the result message is closed; the
    /// window is null after a failed API call, so it continues at once. It then restores the list,
    /// or replaces the tank view with a new list, and recounts pending requests.
    /// </summary>
    void _mode_message_next()
    {
        if( m_message_window == null || m_message_window.is_end() ){
            if( m_message_window != null ){
                m_message_window.release();
                m_message_window = null;
            }

            // The list was kept with touch off. Touch is restored and the scroll is rebuilt so it
            // is made again for the refreshed friend data.
            if( m_dialog_next == 0 ){
                m_list.set_enable_touch( true );
                m_list.re_create_scroll();
            }

            // An answer given from the tank view always ends on the list, not back in the tank
            // view.
            if( m_dialog_next == (int)eMODE.RENTAL_TANK ){
                m_tank.release();
                m_tank = null;

                CUiGarage.set_system_message( "届いているフレンド申請の一覧を表示しています。ユーザーのキャラアイコンをタップすると、そのユーザーの戦績を表示します。" );

                // 一覧生成
                m_list = new CUiGarageFriendRequestList();
                m_list.initialize();
            }

            m_friend_cnt = 0;
            for( int i = 0 ; i < UserWork.Friends.Length ; i++ ){
                if( UserWork.Friends[i].status == AGFriend.AG_FRIEND_STATUS.REQUEST ){
                    m_friend_cnt++;
                }
            }

            // When no requests remain, a notice is shown and DIALOG_02 then ends the whole screen.
            if( m_friend_cnt == 0 ){
                m_message_window = new CUiMessageWindow();
                m_message_window.initialize( 2, 1, LAYER.DIALOG );
                m_message_window.set_text( "現在、フレンド申請は届いていません。" );

                m_mode = (int)eMODE.DIALOG_02;
                return;
            }

            m_mode = (int)eMODE.LIST;
        }
    }

    /// <summary>
    /// Waits for the "no requests" notice to close, then moves to RELEASE.
    /// </summary>
    void _mode_message_next_02()
    {
        if( m_message_window == null || m_message_window.is_end() ){
            if( m_message_window != null ){
                m_message_window.release();
                m_message_window = null;
            }

            m_mode = (int)eMODE.RELEASE;
        }
    }

    /// <summary>
    /// LIST is entered only when CUiManager reports that all queued files have loaded.
    /// </summary>
    void _mode_load_texture()
    {
        if( CUiManager.is_file_load_end() ){
            m_mode = (int)eMODE.LIST;
        }
    }

    /// <summary>
    /// For each requesting friend, queues up to three loads: the big character image when the
    /// preview serial is positive, the icon, and the tank model when the item is a chassis.
    /// SetPreview is called for each friend first, so CurrentPreviewrCharaSerial belongs to that
    /// friend. The icon name is the pic number padded to three digits, so pic 7 gives
    /// ".../icon_charabig007".
    /// </summary>
    private void    _request_texture()
    {
        foreach( AGFriend friend in UserWork.Friends ){
            if(friend.status == AGFriend.AG_FRIEND_STATUS.REQUEST){
                UserWork.SetPreview( friend.another_rental );

                if(UserWork.CurrentPreviewrCharaSerial > 0){
                    CUiManager.load_file_tex( UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial) );
                }

                // icon
                string icon_name = new GDCItemData(friend.glory_history.user_icon).GetCHARACTER().pic.
                                                                                    ToString("D3");
                CUiManager.load_file_tex( "ui_tex/tex_icon_chara/icon_charabig" + icon_name );

                if( friend.another_rental!=null ){
                    // 機体
                    GDCItemData zairyo = new GDCItemData((int)UserWork.GetParts(UserWork.GetTank(110).soubi[0]).no);
                    // When the item is not a chassis, the tank model load is skipped.
                    if( !zairyo.IsST_SYASI() )
                        continue;

                    CUiManager.load_file_tank_direct( zairyo.GetST_SYASI().Model() );
                }
            }
        }
    }

    /// <summary>
    /// Releases the big image, icon and tank model paths for each requesting friend, calling
    /// SetPreview for each friend as the load does.
    /// </summary>
    private void    _release_texture()
    {
        foreach( AGFriend friend in UserWork.Friends ){
            if(friend.status == AGFriend.AG_FRIEND_STATUS.REQUEST){
                UserWork.SetPreview( friend.another_rental );

                if(UserWork.CurrentPreviewrCharaSerial > 0){
                    CUiManager.release_file_tex( UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial) );
                }

                // icon
                string icon_name = new GDCItemData(friend.glory_history.user_icon).GetCHARACTER().pic.
                                                                                    ToString("D3");
                CUiManager.release_file_tex( "ui_tex/tex_icon_chara/icon_charabig" + icon_name );

                if( friend.another_rental!=null ){
                    // 機体
                    GDCItemData zairyo = new GDCItemData((int)friend.another_rental.parts_list[0].item_no);
                    if( !zairyo.IsST_SYASI() )
                        continue;

                    CUiManager.release_file_tank_direct( zairyo.GetST_SYASI().Model() );
                }
            }
        }
    }

    /// <summary>
    /// On success, the dialog is replaced by a result message and the friend list is refreshed. The
    /// mode becomes DIALOG only after the refresh finishes, so the message is on screen while it
    /// runs.
    /// </summary>
    private void    _message_request( int friend_id )
    {
        m_dialog.release();
        m_dialog = null;

        m_message_window = new CUiMessageWindow();
        m_message_window.initialize( 2, 1, LAYER.DIALOG );
        m_message_window.set_text( string.Format("{0}さんからのフレンド申請を\r\n承認しました。",CUiGarageFriend.get_friend_name(friend_id)) );

        m_mode = (int)eMODE.WAIT_API;

        GL.StartCoroutine( _request_refresh() );
    }

    /// <summary>
    /// Waits for the Approval call. On failure no message is shown: the dialog is closed and the
    /// refresh still runs, so _mode_message_next then finds no window and continues at once.
    /// </summary>
    private IEnumerator _request_accept( int friend_id )
    {
        // 「フレンド申請を承認する」API
        var ctx = AGAPI.Friend.Approval( friend_id );
        yield return GL.StartCoroutine( ctx.WaitForAPI() );

        if( ctx.result != AGAPI.APIResult.Success ){
            m_dialog.release();
            m_dialog = null;

            m_mode = (int)eMODE.WAIT_API;

            GL.StartCoroutine( _request_refresh() );
            // 失敗しても継続
        }
        else{
            _message_request( friend_id );
        }
    }

    /// <summary>
    /// Same flow as _request_accept but with the Denial call, and success leads to
    /// _message_required.
    /// </summary>
    private IEnumerator _request_required( int friend_id )
    {
        // 「フレンド申請を拒否する」API
        var ctx = AGAPI.Friend.Denial( friend_id );
        yield return GL.StartCoroutine( ctx.WaitForAPI() );

        if( ctx.result != AGAPI.APIResult.Success ){
            m_dialog.release();
            m_dialog = null;

            m_mode = (int)eMODE.WAIT_API;

            GL.StartCoroutine( _request_refresh() );
            // 失敗しても継続
        }
        else{
            _message_required( friend_id );
        }
    }

    /// <summary>
    /// Uses m_friend_name, stored before the Denial call, rather than looking the name up again.
    /// </summary>
    private void    _message_required( int friend_id )
    {
        m_dialog.release();
        m_dialog = null;

        m_message_window = new CUiMessageWindow();
        m_message_window.initialize( 2, 1, LAYER.DIALOG );
        m_message_window.set_text( string.Format("{0}さんからのフレンド申請を\r\n拒否しました。",m_friend_name) );

        m_mode = (int)eMODE.WAIT_API;

        GL.StartCoroutine( _request_refresh() );
    }

    /// <summary>
    /// Handles a No answer: no API call is made. The dialog is closed, touch comes back on the view
    /// that opened it, and m_dialog_next (0 = LIST, or RENTAL_TANK) becomes the mode.
    /// </summary>
    private void     _message_check_no()
    {
        m_dialog.release();
        m_dialog = null;

        if(m_dialog_next == 0){
            m_list.set_enable_touch( true );
        }

        if(m_dialog_next == (int)eMODE.RENTAL_TANK){
            m_tank.set_enable_touch( true );
        }

        m_mode = m_dialog_next;
    }

    /// <summary>
    /// The GetList result is not checked, and the mode moves to DIALOG whatever the outcome.
    /// </summary>
    private IEnumerator     _request_refresh()
    {
        var ctx = AGAPI.Friend.GetList();
        yield return GL.StartCoroutine( ctx.WaitForAPI() );

        // 終了
        m_mode = (int)eMODE.DIALOG;
    }

    // 終了チェック
    public bool is_end()
    {
        // True only after the screen has chosen to close, through the return button or the "no
        // requests" notice.
        if( m_mode == (int)eMODE.RELEASE ){
            return true;
        }

        return false;
    }
}
