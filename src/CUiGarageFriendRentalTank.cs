/*ユーザー専用の一つのタンクを表示*/
using System.Collections;

/// <summary>
/// Drives one rental friend request. initialize loads textures and tank 110, update waits for them
/// and opens a CUiGarageFriendDialog, and a yes sends the request. is_end turns true once the flow
/// reaches RELEASE, which is also where a no, a return press or a failed request ends up.
/// </summary>
public class CUiGarageFriendRentalTank
{
	/// <summary>
	/// モード
	/// </summary>
	private enum eMODE
	{
		RENTAL = 0, // 借りてきた車を表示
        DIALOG,     // フレンド登録ダイアログ
        LOAD_TEXTURE,//画像ロード
        WAIT_API,   // API待
        RELEASE,		// 解除
	};

	private CUiGarageFriendDialog	m_Dialog;


	private CUiMessageWindow m_MessageWindow;		//ウィンドウ	
	
	/// <summary>
	/// Starts at LOAD_TEXTURE after initialize; RELEASE is final, since update does nothing in it.
	/// </summary>
	private int		m_Mode;				//モード

	#region // メソッド

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CUiGarageFriendRentalTank()
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public void initialize()
	{
        // 送られてきたデータをセット
        AGFriend f_data = UserWork.RentalInfo.friend;

        // UserWork.RentalInfo must be set here and still be the same at release, which rebuilds
        // these paths to free them.
        UserWork.SetPreview(f_data.another_rental);

        CUiManager.load_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial)); // キャラ画像の読み込み

        GDCItemData item = new GDCItemData(f_data.glory_history.user_icon);
        int chara_pic = item.GetCHARACTER().pic;
        // Same path rule as the dialog: pic 12 gives icon_charabig012.
        string path = "ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", chara_pic);

		CUiManager.load_file_tex(path );

        CUiManager.load_file_tank( 110 );

		this.m_Mode = (int)eMODE.LOAD_TEXTURE;
	}

	/// <summary>
	/// 解放
	/// </summary>
	public void release()
	{
        // Rebuilds the three resources loaded in initialize from the same inputs, so each load is
        // matched by a release.
        AGFriend f_data = UserWork.RentalInfo.friend;

        CUiManager.release_file_tex(UT.GetCharaBigPath(UserWork.CurrentPreviewrCharaSerial)); // キャラ画像の解放

        GDCItemData item = new GDCItemData(f_data.glory_history.user_icon);
        int chara_pic = item.GetCHARACTER().pic;
        string path = "ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", chara_pic);

        CUiManager.release_file_tex(path);
        CUiManager.release_file_tank(110);
		if( this.m_Dialog != null )
		{
			this.m_Dialog.release();
            this.m_Dialog = null;
		}
        if (this.m_MessageWindow != null)
        {
            this.m_MessageWindow.release();
            this.m_MessageWindow = null;
        }
	}

	/// <summary>
	/// 更新
	/// </summary>
	public void update()
	{
        switch (this.m_Mode)
        {
            case (int)eMODE.RENTAL:
                this.update_rental();
                break;
            
            case (int)eMODE.DIALOG:
                this.update_dialog();
                break;

            case (int)eMODE.LOAD_TEXTURE:
                this.update_load_textrue();
                break;
            
            case (int)eMODE.WAIT_API:
              // api待ち
                break;

            case (int)eMODE.RELEASE:
                break;
        }
	}

	/// <summary>
	/// 貸金車両モードの動作
	/// </summary>
	private void update_rental()
	{
		// m_Dialog exists here because RENTAL is entered only after update_load_textrue creates
		// it.
		this.m_Dialog.update();

		switch( InputManager.GetTouchBtnId())
		{
			case 0:
				break;

			// 495 (yes) sends a request for the friend's user_id and waits, while 494 (no) ends
			// the flow at once.
			case 495: // フレンド登録ダイアログ-はい
				if( InputManager.IsRelease() )
				{
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    AGFriend f_data = UserWork.RentalInfo.friend;
                    GL.StartCoroutine(Request_AGAPI(f_data.user_id));
                    this.m_Mode = (int)eMODE.WAIT_API;
                }
				break;
			case 494: // フレンド登録ダイアログ-いいえ
				if( InputManager.IsRelease() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
					this.m_Mode = (int)eMODE.RELEASE;
				}
				break;

		}

		// Checked after the buttons, so a return press sets RELEASE even in a frame where a button
		// was handled.
		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			this.m_Mode = (int)eMODE.RELEASE;
		}
	}

    /// <summary>
    /// Runs only after a successful request; the window it opens is watched by update_dialog, which
    /// ends the flow when the window closes.
    /// </summary>
    void send_request(int select)
    {
        SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
		this.m_MessageWindow = new CUiMessageWindow();
		this.m_MessageWindow.initialize(2, 1);
        this.m_MessageWindow.set_text(string.Format("{0}さんへフレンド申請を送りました。", CUiGarageFriend.get_friend_name(select)));
		this.m_Mode = (int)eMODE.DIALOG;
    }

	/// <summary>
	/// ダイアログモードの動作
	/// </summary>
	private void update_dialog()
	{
		if( this.m_MessageWindow.is_end() )
		{
			this.m_MessageWindow.release();
			this.m_MessageWindow = null;

			this.m_Mode = (int)eMODE.RELEASE;
		}
	}

    void update_load_textrue()
    {
        // The dialog is built only after the file loads end, because its create reads textures and
        // the tank that initialize queued.
        if (CUiManager.is_file_load_end())
        {/* ロード終了 */
            // 送られてきたデータをセット
            AGFriend f_data = UserWork.RentalInfo.friend;

            /*GRありフレンド登録画面の生成*/
            this.m_Dialog = new CUiGarageFriendDialog();
            this.m_Dialog.initialize(f_data);
            // Must come after initialize, which resets the dialog's mode to 0.
            this.m_Dialog.set_mode_rental_friend_request(); // 貸金車両へのフレンド登録メッセージへの切り替え
            this.m_Mode = (int)eMODE.RENTAL;

        }
    }

    /// <summary>
    /// AGAPIフレンド申請
    /// </summary>
    /// <returns></returns>
    IEnumerator Request_AGAPI(int friend_id)
    {
        var ctx = AGAPI.Friend.Request(friend_id);
        yield return GL.StartCoroutine(ctx.WaitForAPI());
        // A failure ends the flow without any message window.
        if (ctx.result != AGAPI.APIResult.Success)
        {
            // ゲームオーバーにはならないが一旦処理中断
            this.m_Mode = (int)eMODE.RELEASE;
            yield break;
        }

        this.send_request(friend_id);
    }

	/// <summary>
	/// 動作終了しているかどうか
	/// </summary>
	/// <returns></returns>
	public bool is_end()
	{
		if( this.m_Mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		
		return false;
	}
	#endregion
}
