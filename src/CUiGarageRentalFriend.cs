/*
 * Shows a friend window for one user and sends a friend request when its confirm button is
 * released. In NORMAL mode the buttons are polled, in WAIT_API the request coroutine runs, and in
 * DIALOG the result message window is awaited. Reaching RELEASE from any of these makes is_end
 * true, so the owner can call release.
 */
using System.Collections;
using static AGAPI;

public class CUiGarageRentalFriend
{
    private CUiGarageRentalFriendWindow friend_window;
    private CUiMessageWindow            message_window;
    private AGFriend                    user;
    private int                         mode;

    //--------------------------------------------------

    public void initialize( AGFriend user )
    {
        this.friend_window = new CUiGarageRentalFriendWindow();
        this.friend_window.initialize( user );
        this.user = user;
    }

    public void release()
    {
        if ( this.friend_window != null )
        {
            this.friend_window.release();
            this.friend_window = null;
        }

        if ( this.message_window != null )
        {
            this.message_window.release();
            this.message_window = null;
        }
    }

    public void update()
    {
        switch ( this.mode )
        {
        // WAIT_API and RELEASE do nothing per frame; mode starts at 0, which is NORMAL.
        case (int)MODE.NORMAL:  update_normal(); break;
        case (int)MODE.DIALOG:  update_dialog(); break;
        }
    }

    private void update_normal()
    {
        switch ( InputManager.GetTouchBtnId(false) )
        {
        case 0:
            break;

        case 495:
            if ( InputManager.IsRelease() )
            {
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
                // mode moves to WAIT_API once the coroutine has started, so button presses are
                // ignored while the request waits.
                GL.StartCoroutine( request_friend() );
                this.mode = (int)MODE.WAIT_API;
            }
            break;

        case 494:
            if ( InputManager.IsRelease() )
            {
                SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
                this.mode = (int)MODE.RELEASE;
            }
            break;
        }
    }

    private void update_dialog()
    {
        if ( this.message_window.is_end() )
        {
            this.message_window.release();
            this.message_window = null;
            this.mode = (int)MODE.RELEASE;
        }
    }

    private IEnumerator request_friend()
    {
		Context_ArrayT<AGFriend> context = Friend.Request( user.user_id );
		yield return GL.StartCoroutine( context.WaitForAPI() );
		// A failed request ends the flow at once, with no message.
		if ( context.result != AGAPI.APIResult.Success )
        {
            this.mode = (int)MODE.RELEASE;
            yield break;
        }

        this.message_window = new CUiMessageWindow();
        // The message window sits on LAYER.DIALOG; when it ends, update_dialog frees it and sets
        // RELEASE.
        this.message_window.initialize( 2, 1, LAYER.DIALOG );
        this.message_window.set_text( string.Format( "{0}さんへフレンド申請を送りました。", user.glory_history.user_name ) );
        this.mode = (int)MODE.DIALOG;
    }

    public bool is_end()
    {
        if ( this.mode == (int)MODE.RELEASE )
        {
            return true;
        }

        return false;
    }
    //--------------------------------------------------

    private enum MODE
    {
        NORMAL,
        DIALOG,
        WAIT_API,
        RELEASE,
    }
}
