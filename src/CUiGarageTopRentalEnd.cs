
/// <summary>
/// Plays the end-of-rental sequence and then frees the rental assets that no other current-team
/// entry still uses. initialize requests the friend's icon texture, the rented character's big
/// picture and tank slot 100, and sets mode TEX_LOAD. update waits for CUiManager to report loading
/// done, then shows a rental-ended message in NORMAL mode. When that window closes, a
/// CUiGarageRentalFriend panel runs if UserWork.RentalInfo is set; otherwise mode goes straight to
/// RELEASE, the only state in which is_end returns true. release derives the friend picture, the
/// rental character picture and the rental tank's chassis model. It then scans team members above 0
/// other than the rental serial, and tank slots of 0 or more other than 100. Each of the three
/// assets is released only if no scanned entry shares it. For example, if a regular member has the
/// same picture as the rented character, m_chara_pat stays loaded. The tank scan stops at the first
/// matching model.
/// </summary>
public class CUiGarageTopRentalEnd
{
	private CUiGarageRentalFriend m_rental_friend;

	private enum eMODE
	{
		TEX_LOAD,
		NORMAL,
		FRIEND,
		RELEASE,
	};

	private CUiMessageWindow m_message;
	private string m_character_pat;	//!< パス.
	private string m_chara_pat;			//!< パス.
	private eMODE m_mode;

	public CUiGarageTopRentalEnd(){
		
	}

	//! 初期化.
	public void initialize()
	{
		m_character_pat = UT.GetCharaBigPath2( new GDCItemData( UserWork.RentalInfo.friend.glory_history.user_icon ).GetCHARACTER().pic );
		m_chara_pat = UT.GetCharaBigPath( UserWork.RentalCharaSerial );
		CUiManager.load_file_tex( m_character_pat );
		CUiManager.load_file_tex( m_chara_pat );
		CUiManager.load_file_tank( 100 );
		m_mode = eMODE.TEX_LOAD;
	}

	//! UIの開放.
	public void release()
	{
		// キャラ画像、クルマ画像が更新されてるかどうか
		int friend_character_pic = 0;
		int rental_character_pic = 0;
		_ST_ITEM rental_tank_item = UserWork.GetParts( UserWork.GetTank( 100 ).soubi[ 0 ] );
		int rental_model_id = 0;

		// キャラ画像取得
		if( UserWork.RentalInfo != null )
		{
			GDCItemData item_data = new GDCItemData( UserWork.RentalInfo.friend.glory_history.user_icon );
			if( item_data != null && item_data.IsCHARA() )
			{
				friend_character_pic = item_data.GetCHARACTER().pic;
			}
		}
		if( UserWork.RentalCharaSerial != 0 )
		{
			rental_character_pic = new valnetor.GDChara( UserWork.RentalCharaSerial ).Picture;
		}
		if( rental_tank_item != null )
		{
			rental_model_id = new GDCItemData( (int)rental_tank_item.no ).GetST_SYASI().Model();
		}

		bool character_pic_release = true;
		bool character_pic_rental_release = true;
		bool tank_release = true;

		// 全員調べる．格納場所にあるキャラとサブキャラ
		foreach( int a_no in UserWork.CurrentTeam.member )
		{
			if( a_no == UserWork.RentalCharaSerial )
			{
				continue;
			}
			if( 0 < a_no )
			{
				int a_pic = new valnetor.GDChara( a_no ).Picture;
				if( friend_character_pic == a_pic )
				{
					character_pic_release = false;
				}
				if( rental_character_pic == a_pic )
				{
					character_pic_rental_release = false;
				}
			}
		}

		// 全員調べる．格納場所にあるクルマ
		foreach( sbyte a_no in UserWork.CurrentTeam.tank )
		{
			if( a_no == 100 )
			{
				continue;
			}
			if( 0 <= a_no )
			{
				int a_no2 = UserWork.GetParts( UserWork.GetTank( a_no ).soubi[ 0 ] ).no;
				GDCItemData item_data = new GDCItemData( a_no2 );
				if( item_data != null && item_data.IsST_SYASI() )
				{
					a_no2 = item_data.GetST_SYASI().Model();
					if( a_no2 == rental_model_id )
					{
						tank_release = false;
						break;
					}
				}
			}
		}

		if( character_pic_release )
		{
			CUiManager.release_file_tex( m_character_pat );
		}
		if( character_pic_rental_release )
		{
			CUiManager.release_file_tex( m_chara_pat );
		}
		if( tank_release )
		{
			CUiManager.release_file_tank_direct( rental_model_id );
		}
	}

	//! UIの更新
	public void update()
	{
		switch( m_mode )
		{
		case eMODE.TEX_LOAD:	update_tex_load();	break;
		case eMODE.NORMAL:		update_normal();	break;
		case eMODE.FRIEND:		update_friend();	break;
		}
	}
	private void update_tex_load()
	{
		if( CUiManager.is_file_load_end() )
		{
			m_message = new CUiMessageWindow();
			m_message.initialize( 2, 1, LAYER.DIALOG );
			m_message.set_text( "レンタル時間が終了しました" );
			m_mode = eMODE.NORMAL;
		}
	}
	private void update_normal()
	{
		if( m_message.is_end() )
		{
			m_message.release();
			m_message = null;
			if( UserWork.RentalInfo != null )
			{
				m_rental_friend = new CUiGarageRentalFriend();
				m_rental_friend.initialize( UserWork.RentalInfo.friend );
				m_mode = eMODE.FRIEND;
			}
			else
			{
				m_mode = eMODE.RELEASE;
			}
		}
	}

	private void update_friend()
	{
		m_rental_friend.update();
		if( m_rental_friend.is_end() )
		{
			m_rental_friend.release();
			m_rental_friend = null;
			m_mode = eMODE.RELEASE;
		}
	}
    
    /// <summary>
    /// 終了してるかどうか.
    /// </summary>
    /// <returns></returns>
    public bool is_end()
    {
        // アンロード完了しているかどうか
        if( m_mode == eMODE.RELEASE )
        {
           return true;	//トップレベルに戻る
        }
        return( false );
    }
}
