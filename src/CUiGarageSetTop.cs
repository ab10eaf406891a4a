/*
 * Builds the settings top menu, mapping its twelve buttons from the option_top prefab by object
 * name through FindList. When UserWork.IsAppleJudge is set, set_apple_judge_mode moves the buttons
 * into another layout and pushes three of them far to the right. It runs after create, after each
 * entry transition and whenever touch is toggled, so that layout is reapplied each time. update
 * has no per-frame work here.
 */
using UnityEngine;

public class CUiGarageSetTop : CUiPrefab
{
	/// <summary>
	/// The order matches the FindList entries in create and the menu_object indices used by
	/// set_apple_judge_mode.
	/// </summary>
	private enum eOBJECT_ID
	{
		OPTION = 0,		// 0:オプション設定
		USER_ICON,		// 1:ユーザーアイコン変更
		USER_NAME,		// 2:ユーザー名変更
		PRESENT_CODE,	// 3:プレゼントコード入力画面
		USE_POLICY,		// 4:サービス規約
		DATA_CONVERT,	// 5:データ引き継ぎ
		HELP,			// 6:ヘルプ
		OFFICIAL_SITE,	// 7:公式サイト
		PLATINA_COIN,	// 8:プラチナコインボタン
		FRIEND,			// 9:フレンド申請ください
		COPY_RIGHT,		// 10:著作権
		INQUIRY,		// 11:ホームページからのお問い合わせ
		
		MAX,
	}
	
	
//--------------------------------------------------------------------------------
	public override void initialize()
	{
		CUiManager.add_prefab( this );
	}
//--------------------------------------------------------------------------------
	public override void load()
	{
		CUiManager.load_file( "option_top" );
	}
//--------------------------------------------------------------------------------
	public override void create()
	{
		menu_prefab = CUiManager.create_object( "option_top" );
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set( menu_prefab, ref menu_object, new FindList[]{
			new FindList((int)eOBJECT_ID.OPTION,			"btn_settei_op"),
			new FindList((int)eOBJECT_ID.USER_ICON,		"btn_settei_usericon"),
			new FindList((int)eOBJECT_ID.USER_NAME,		"btn_settei_namehen"),
			new FindList((int)eOBJECT_ID.PRESENT_CODE,	"btn_settei_present"),
			new FindList((int)eOBJECT_ID.USE_POLICY,		"btn_settei_kiyaku"),
			new FindList((int)eOBJECT_ID.DATA_CONVERT,	"btn_settei_hikitugi"),
			new FindList((int)eOBJECT_ID.HELP,			"btn_settei_help"),
			new FindList((int)eOBJECT_ID.OFFICIAL_SITE,	"btn_settei_site"),
			new FindList((int)eOBJECT_ID.PLATINA_COIN,	"btn_settei_platina"),
			new FindList((int)eOBJECT_ID.FRIEND,			"btn_settei_friend"),
			new FindList((int)eOBJECT_ID.COPY_RIGHT,		"btn_settei_copyright"),
			new FindList((int)eOBJECT_ID.INQUIRY,		"btn_settei_toiawase"),
			
		});
		set_apple_judge_mode();
	}

	public override void start_in_after()
	{
		set_apple_judge_mode();
	}
	
	public override void release_after() 
	{
		CUiManager.remove_prefab( this );
		// Undoes initialize and load: unregisters, frees option_top and deletes the prefab.
		CUiManager.release_file( "option_top" );
		menu_prefab.Delete();
	}
	
	public override void update()
	{
		
	}
	
	public override void set_enable_touch( bool is_enable )
	{
		// Toggles touch on the prefab and, if present, on the scroll, then re-runs the judge
		// layout.
		if ( menu_prefab != null )
		{
			menu_prefab.SetTouchEnabled( is_enable );
		}
		if ( scroll != null )
		{
			scroll.set_enable_touch_all( is_enable );
			scroll.set_touch( is_enable );
		}

		set_apple_judge_mode();

	}

	//リストに入れていない場合は、CUiの方で管理が必要です。
	public void set_apple_judge_mode()
	{
		// With the flag false nothing is moved, so positions stay as they last were; with it true,
		// present code, official site and friend go to x 1200 while the rest take fixed offsets.
		if(UserWork.IsAppleJudge)
		{
			menu_object[(int)eOBJECT_ID.OPTION].SetPos( -43f , 0, 0);			// オプション
			menu_object[(int)eOBJECT_ID.USER_ICON].SetPos( -43f, -22, 0);		// ユーザーアイコン変更
			menu_object[(int)eOBJECT_ID.DATA_CONVERT].SetPos( -43f, 225, 0);	// 引き継ぎ画面
			menu_object[(int)eOBJECT_ID.USE_POLICY].SetPos( -43f, 24, 0 );			// アカウント紐づけ
			menu_object[(int)eOBJECT_ID.HELP].SetPos( -43f, 0, 0);				// ヘルプ
			menu_object[(int)eOBJECT_ID.USER_NAME].SetPos( 437f, 68, 0);		// ユーザーネーム変更

			menu_object[(int)eOBJECT_ID.PLATINA_COIN].SetPos( -43f, -45, 0);	// プラチナコイン
			menu_object[(int)eOBJECT_ID.COPY_RIGHT].SetPos( -43f, 24, 0 );			// 著作権
			menu_object[(int)eOBJECT_ID.INQUIRY].SetPos( -283f, 0, 0);			// お問い合わせ
			menu_object[(int)eOBJECT_ID.PRESENT_CODE].SetPos( 1200f, 0, 0);			// プレゼント メニューから非表示
			menu_object[(int)eOBJECT_ID.OFFICIAL_SITE].SetPos( 1200f, 0, 0);	// 公式サイト
			menu_object[(int)eOBJECT_ID.FRIEND].SetPos( 1200f, 0, 0);		// フレンド誘導
		}
	}
	
}
