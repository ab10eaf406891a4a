/// <summary>
/// Shows a message window that breaks the player's platinum coins down into purchased, free and
/// total counts, then waits for it to close; update() polls the window, releases it once it ends,
/// and is_end() reports true from then on.
/// </summary>
public class CUiGaragePlatinaCoin
{
	private enum eMODE
	{
		DIALOG = 0,
		RELEASE,
	}

	// 生成ダイアログ.
	private CUiMessageWindow gg_dialog = null;
	private int gg_mode;

	public void initialize()
	{
		gg_dialog = new CUiMessageWindow();
		gg_dialog.initialize( 2, 1, LAYER.DIALOG );
		// Each count is passed through UT.itos_zen with 7, then placed into the fixed template.
		gg_dialog.set_text( string.Format( "プラチナコインの内訳表示\r\n\r\n購入分プラチナコイン　　　：　　{0}枚\r\n無料入手分プラチナコイン　：　　{1}枚\r\n合計所持プラチナコイン　　：　　{2}枚\r\n<color=red>※無料入手分プラチナコインから消費されます</color>", UT.itos_zen( UserWork.PCoinRM, 7 ),UT.itos_zen( UserWork.PCoinFree, 7 ),UT.itos_zen( UserWork.PCoinTotal, 7 ) ) );
		gg_mode = 0;
	}
	
	public void release()
	{
		if ( gg_dialog != null )
		{
			gg_dialog.release();
			gg_dialog = null;
		}
	}
	
	public void update()
	{
		switch ( gg_mode )
		{
		case (int)eMODE.DIALOG:
			update_dialog();
			break;
		}
	}

	private void update_dialog()
	{
		if ( gg_dialog.is_end() )
		{
			gg_dialog.release();
			gg_dialog = null;
			gg_mode = (int)eMODE.RELEASE;
			return;
		}
	}
	
	public bool is_end()
	{
		if ( gg_mode == (int)eMODE.RELEASE )
		{
			return true;
		}
		
		return false;
	}
}
