/*
 * Shows the drop item list and a message window on one layer, and is polled by its owner. update
 * forwards to the box list until it reports is_open_end, then plays the NO sound and switches to
 * RELEASE, which is_end reports.
 */
using UnityEngine;

// 拠点マップでのドロップアイテムリストを表示する
public class CUiMapDropItem
{
	enum eMODE
    {
		NORMAL,
		RELEASE
	}

	CUiMapDropItemBoxList ui_item;

	CUiSystemMessageWindowLong		ui_msg;

	/// <summary>
	/// Stored as an int and compared against casts of eMODE.
	/// </summary>
	int mode;

	public void initialize( LAYER pLayer = LAYER.UI )
	{
		ui_item = new CUiMapDropItemBoxList();
		ui_item.initialize( pLayer , pLayer , false );

		ui_msg = new CUiSystemMessageWindowLong();
		ui_msg.initialize();
		ui_msg.set_layer( pLayer );
		ui_msg.set_text( "戦闘で入手した戦利品一覧です。これらはクエストクリア後に入手します。" );

		mode = (int)eMODE.NORMAL;
	}

	public void release()
	{
		ui_item.release();
		ui_msg.release();
	}
	
	public void update()
	{
		switch( mode )
		{
		case (int)eMODE.NORMAL:
			MainLoop_Normal();
			break;
		}
	}

	private void MainLoop_Normal()
	{
		ui_item.update();
		// Once RELEASE is set, update does nothing further; CUiMap.MainLoop_DropItem releases this
		// object after seeing is_end.
		if(ui_item.is_open_end())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			mode = (int)eMODE.RELEASE;
		}
	}

	public bool is_end()
	{
		if( mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		return false;
	}
}
