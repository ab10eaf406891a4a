/*
 * Runs the facility-extension menu as a state machine over eMODE, advanced by the caller's
 * per-frame update calls until is_end reports RELEASE. In TOP the player picks one of six
 * facilities from CUiGarageExtendList; a second tap, or the extend button, opens the
 * CUiGarageExtendMaterial screen, whose buttons open a confirm dialog for a material upgrade or a
 * platinum-coin upgrade. A yes answer starts an AGAPI coroutine and parks the machine in WAIT_API;
 * the coroutine itself moves it to a level-up animation state, or back to MATERIAL on failure, and
 * when the animation ends the material screen is refreshed. Apart from sText, which lives from
 * initialize to release, each sub-screen is created when its state is entered and released and
 * nulled on the way out, with release freeing whatever is still alive.
 */
using UnityEngine;
using valnetor;
using System.Collections;

//================================================================
//概要
//	戦車格納庫/施設拡張
//================================================================
public class CUiGarageExtend
{

	//================================================================
	//概要
	//	制御状態
	//================================================================
	private enum eMODE{
		TOP,			//最上位
		MATERIAL,		//施設拡張/素材選択
		LVUP_M,			//施設拡張/素材
		LVUP_P,			//施設拡張/プラチナ
		DIALOG_01,		//確認ダイアログ/01
		DIALOG_02,		//確認ダイアログ/02
		/// <summary>
		/// Only an upgrade coroutine leaves this state, by writing mMode when its API call returns,
		/// so mode changes can happen outside update.
		/// </summary>
		WAIT_API,		//API通信中
		/// <summary>
		/// Terminal: is_end returns true here and update has no case for it.
		/// </summary>
		RELEASE,		//格納庫へ戻る
		/// <summary>
		/// Entered when there are too few platinum coins; update returns to MATERIAL once the
		/// coin-short screen ends.
		/// </summary>
		COIN_SHORT,		//プラチナコイン足りない
	}

	//================================================================
	//概要
	//	施設拡張：リスト
	//================================================================
	private CUiGarageExtendList		sList = null;

	//================================================================
	//概要
	//	施設拡張：リスト（右側のテキスト）
	//================================================================
	private CUiGarageExtendText		sText = null;

	//================================================================
	//概要
	//	メニューで選ぶ素材「燃料管理センター」など
	//================================================================
	private CUiGarageExtendMaterial sMaterial = null;

	//================================================================
	//概要
	//	素材を消費してレベルを上げるクラス
	//================================================================
	private CUiGarageExtendLvupMaterial sLvupMaterial = null;

	//================================================================
	//概要
	//	プラチナコインを消費してレベルを上げるクラス
	//================================================================
	private CUiGarageExtendLvupPlatina sLvupPlatina = null;

	//================================================================
	//概要
	//	確認ダイアログ
	//================================================================
	private CUiMessageWindow sUiWindow = null;

	//プラチナコインが足りないダイアログ
	private CUiGarageShopPlatina coin_short = null;

	//================================================================
	//概要
	//	施設拡張：施設：種類
	//
	//備考
	//	0:燃料管理センター，1:愛情製造機，2:駐車場，3:素材管理倉庫，4:工場，5:ジム
	//================================================================
	private int					m_max_fact;

	//================================================================
	//概要
	//	各施設のレベル
	//================================================================
	private int[]				m_max_lev;

	//================================================================
	//概要
	//	制御状態
	//================================================================
	private int					mMode;

	//================================================================
	//概要
	//	初期化
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	public void initialize()
	{
		// m_max_fact holds the selected facility's position, 0–5 in the order of the _fact table
		// below, starting at 0; taps in MODE_TOP change it.
		m_max_fact = 0;
		m_max_lev = new int[6];

		FACILITY_TYPE[] _fact = new FACILITY_TYPE[] {
			FACILITY_TYPE.FUEL_PLANT,		//燃料管理センター
			FACILITY_TYPE.LOVE_MACHINE,		//愛情製造機
			FACILITY_TYPE.PARKING,			//駐車所
			FACILITY_TYPE.WAREHOUSE,		//素材管理倉庫
			FACILITY_TYPE.FACTORY,			//工場
			FACILITY_TYPE.GYM,				//ジム
		};

		// For each facility, f counts levels upward from 0 until it reaches one whose tetukuzu +
		// scrap + mokuzai is 0. For example, nonzero costs at levels 0, 1 and 2 and a zero at
		// level 3 give m_max_lev[i] = 3. The loop relies on GetFacilityData eventually returning a
		// zero-cost entry.
		for(int i=0; i<m_max_lev.Length; i++){
			int f = 0;
			while(true)
			{
				_FACILITIES_EXTEND fdata = UserWork.GetFacilityData( _fact[i] , f );
				int n = (int)(fdata.tetukuzu + fdata.scrap + fdata.mokuzai);
				if(n == 0)	{ break; }
				f ++;
			}
			m_max_lev[ i ] = f;
		}

		//リストを作成
		{
			sList = new CUiGarageExtendList();
			// The list is built from the level counts just computed, and those counts are also
			// passed to every later material screen.
			sList.initialize( m_max_lev );
		}

		//文字を作成
		{
			sText = new CUiGarageExtendText();
			sText.initialize( );
		}

		//制御
		mMode			= (int)eMODE.TOP;
	}

	//================================================================
	//概要
	//	解放
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	public void release()
	{
		//リストを削除
		{
			// Every member is checked for null, so release can run from any mode with whatever
			// sub-screens exist at that point.
			if(sList != null)	{
				sList.release ();
				sList = null;
			}
		}

		//文字を削除
		{
			if(sText != null)	{
				sText.release();
				sText = null;
			}
		}

		//素材を削除
		{
			if(sMaterial != null)	{
				sMaterial.release();
				sMaterial = null;
			}
		}

		//レベルアップ/素材を削除
		{
			if(sLvupMaterial != null)	{
				sLvupMaterial.release();
				sLvupMaterial = null;
			}
		}

		//レベルアップ/プラチナを削除
		{
			if(sLvupPlatina != null)	{
				sLvupPlatina.release();
				sLvupPlatina = null;
			}
		}

		//ダイアログを削除
		{
			if(sUiWindow != null)	{
				sUiWindow.release();
				sUiWindow = null;
			}
		}

		//プラチナコインが足りないダイアログ
		if(coin_short != null){
			coin_short.release();
			coin_short = null;
		}

	}

	//================================================================
	//概要
	//	毎フレームの処理
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	public void update()
	{

		// WAIT_API does nothing here; the running coroutine changes mMode when the API call
		// finishes.
		switch(mMode)
		{
			//メニュー最上位
			case (int)eMODE.TOP:
				MODE_TOP();
			break;

			//素材画面（燃料管理センターなど）
			case (int)eMODE.MATERIAL:
				MODE_MATERIAL();
			break;

			//レベルアップ：素材
			case (int)eMODE.LVUP_M:
				MODE_LVUP_M();
			break;

			//レベルアップ：プラチナ
			case (int)eMODE.LVUP_P:
				MODE_LVUP_P();
			break;

			//確認ダイアログ（素材）
			case (int)eMODE.DIALOG_01:
				MODE_DIALOG_01();
			break;

			//確認ダイアログ（プラチナ）
			case (int)eMODE.DIALOG_02:
				MODE_DIALOG_02();
			break;

			//APIレスポンス待ち
			case (int)eMODE.WAIT_API:
				break;

			case (int)eMODE.COIN_SHORT:
				coin_short.update();
				// Text and material were hidden when this screen opened; they are shown again only
				// when it ends, and control returns to MATERIAL.
				if(coin_short.is_end()){
					coin_short.release();
					coin_short = null;
					sText.set_visible(true);
					sMaterial.set_visible(true);
					mMode = (int)eMODE.MATERIAL;
				}
				break;
		}
	}

	//================================================================
	//概要
	//	制御：TOP
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void MODE_TOP()
	{
		sText.update();

		// Each facility button works in two taps. A release on a facility other than the selected
		// one moves the list cursor, swaps the description and selects it; a release on the
		// facility already selected opens its material screen through Dialog01. For example, with
		// the fuel plant selected, tapping GARAGE11 selects the love machine, and tapping it again
		// opens its materials.
		switch(InputManager.GetTouchBtnId(false))
		{
			//-----------------------------------
			//何もなし
			//-----------------------------------
			case 0:
				break;

			//-----------------------------------
			//燃料管理センター
			//-----------------------------------
			case (int)BTN_ID.GARAGE10:
				// The returns in these branches skip the cancel check at the end, so a handled tap
				// cannot also leave the menu in the same frame.
				if(InputManager.IsRelease() && (m_max_fact != 0))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
					sList.set_cursor_pos(0);

					//燃料管理センターの説明文に変更
					sText.set_text_fuel();
					m_max_fact = 0;
					// Every change of selection sets Menu.m_tutorial_break.
					Menu.m_tutorial_break = true;
					return;
				}
				else
				if(InputManager.IsRelease() && (m_max_fact == 0))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;
				
			//-----------------------------------
			//愛情製造機
			//-----------------------------------
			case (int)BTN_ID.GARAGE11:
				if(InputManager.IsRelease() && (m_max_fact != 1))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
					sList.set_cursor_pos(1);
					
					//愛情製造機の説明文に変更
					sText.set_text_love();
					m_max_fact = 1;
					Menu.m_tutorial_break = true;
					return;
				}
				else
				if(InputManager.IsRelease() && (m_max_fact == 1))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;
				
			//-----------------------------------
			//駐車場
			//-----------------------------------
			case (int)BTN_ID.GARAGE12:
				if(InputManager.IsRelease() && (m_max_fact != 2))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
					sList.set_cursor_pos(2);
					
					//駐車場の説明文に変更
					sText.set_text_parking();
					m_max_fact = 2;
					Menu.m_tutorial_break = true;
					return;
				}
				else
				if(InputManager.IsRelease() && (m_max_fact == 2))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;
				
			//-----------------------------------
			//素材管理倉庫
			//-----------------------------------
			case (int)BTN_ID.GARAGE13:
				if(InputManager.IsRelease() && (m_max_fact != 3))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
					sList.set_cursor_pos(3);
					
					//素材管理倉庫の説明文に変更
					sText.set_text_ware_house();
					m_max_fact = 3;
					Menu.m_tutorial_break = true;
					return;
				}
				else
				if(InputManager.IsRelease() && (m_max_fact == 3))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;
				
			//-----------------------------------
			//工場
			//-----------------------------------
			case (int)BTN_ID.GARAGE14:
				if(InputManager.IsRelease() && (m_max_fact != 4))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
					sList.set_cursor_pos(4);
					
					//工場の説明文に変更
					sText.set_text_repair();
					m_max_fact = 4;
					Menu.m_tutorial_break = true;
					return;
				}
				else
				if(InputManager.IsRelease() && (m_max_fact == 4))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;
				
			//-----------------------------------
			//ジム
			//-----------------------------------
			case (int)BTN_ID.GARAGE15:
				if(InputManager.IsRelease() && (m_max_fact != 5))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CURSOR);
					sList.set_cursor_pos(5);
					
					//ジムの説明文に変更
					sText.set_text_skill();
					m_max_fact = 5;
					Menu.m_tutorial_break = true;
					return;
				}
				else
				if(InputManager.IsRelease() && (m_max_fact == 5))
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;

			//-----------------------------------
			//拡張ボタン
			//-----------------------------------
			case (int)BTN_ID.GARAGE23:
				// Opens the material screen for the facility already selected, with no second tap
				// needed.
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					Dialog01();
					return;
				}
				break;

		}
		
		//キャンセルはTOPに戻る
		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// Setting RELEASE makes is_end true; sList stays alive until the owner calls release.
			mMode = (int)eMODE.RELEASE;
		}
	}

	//================================================================
	//概要
	//	制御：素材確認
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void MODE_MATERIAL()
	{
		//文字
		sText.update ();

		//素材
		sMaterial.update();

		switch(InputManager.GetTouchBtnId(false))
		{
			//-----------------------------------
			//何もなし
			//-----------------------------------
			case 0:
				break;

			//-----------------------------------
			//「強化する」ボタン
			//-----------------------------------
			case (int)BTN_ID.GARAGE19:
			// GARAGE19 and GARAGE21 both lead to the same material confirm dialog.
			case (int)BTN_ID.GARAGE21:
				if(InputManager.IsRelease()){
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					sUiWindow = new CUiMessageWindow();
					sUiWindow.initialize (0,1,LAYER.DIALOG);
					sUiWindow.set_text( "素材とゴールドを消費して、施設の拡張を行います。");
					mMode = (int)eMODE.DIALOG_01;
				}
				break;

			//-----------------------------------
			//「プラチナコインで強化する」ボタン
			//-----------------------------------
			case (int)BTN_ID.GARAGE20:
				// Fewer than 10 platinum coins opens the coin-short screen instead of a dialog, so
				// 9 coins lead to COIN_SHORT and 10 to DIALOG_02.
				if (InputManager.IsRelease ()) {
					//プラチナコインが足りないとき
					if (UserWork.PCoinTotal < 10) {
						SoundManager.PlayMenuSE (SoundManager.MENU_SE.NG);
						coin_short = new CUiGarageShopPlatina ();
						coin_short.initialize_coin_short (LAYER.UI);
						sText.set_visible (false);
						sMaterial.set_visible (false);
						mMode = (int)eMODE.COIN_SHORT;
					}
					//プラチナコインがあるとき→レベルアップ処理
					else {
						SoundManager.PlayMenuSE (SoundManager.MENU_SE.OK);
						sUiWindow = new CUiMessageWindow ();
						sUiWindow.initialize (0, 1, LAYER.DIALOG);
						sUiWindow.set_text ("プラチナコインのみを消費して、施設の拡張を行います。\r\n<color=red>※施設レベルは上昇しません</color>");
						mMode = (int)eMODE.DIALOG_02;
					}
				}
			break;
		}

		//キャンセルはTOPに戻る
		if(CUiGarage.is_press_return())
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// Going back to TOP frees the material screen and rebuilds the list that Dialog01
			// released, with the cursor on the facility still held in m_max_fact.
			sMaterial.release ();
			sMaterial = null;


			sList = new CUiGarageExtendList();
			sList.initialize( m_max_lev );
			sList.set_cursor_pos( m_max_fact );
			mMode = (int)eMODE.TOP;
		}
	}

	//================================================================
	//概要
	//	素材でレベルアップ処理
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void MODE_LVUP_M()
	{
		// Waits for the level-up screen to finish, then refreshes the held-material text and the
		// facility's description and material panel. Facilities 2 and 3 use set_material_coin_ok,
		// while 0, 1, 4 and 5 use set_material_coin_ng.
		if(sLvupMaterial.is_end())
		{
			sLvupMaterial.release();
			sLvupMaterial = null;

			//文字
			sText.set_syozi_material();

			if (m_max_fact == 0) {
				sText.set_text_fuel ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			} else if (m_max_fact == 1) {
				sText.set_text_love ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			} else if (m_max_fact == 2) {
				sText.set_text_parking ();
				sMaterial.set_material_coin_ok (m_max_fact, m_max_lev);
			} else if (m_max_fact == 3) {			
				sText.set_text_ware_house ();
				sMaterial.set_material_coin_ok (m_max_fact, m_max_lev);
			} else if (m_max_fact == 4) {
				sText.set_text_repair ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			} else if (m_max_fact == 5) {
				sText.set_text_skill ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			}

			mMode = (int)eMODE.MATERIAL;
		}
	}

	//================================================================
	//概要
	//	プラチナでレベルアップ処理
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void MODE_LVUP_P()
	{
		// Does the same refresh as MODE_LVUP_M, except that set_syozi_material is not called after
		// a platinum-coin upgrade.
		if(sLvupPlatina.is_end())
		{
			sLvupPlatina.release();
			sLvupPlatina = null;

			if (m_max_fact == 0) {
				sText.set_text_fuel ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			} else if (m_max_fact == 1) {
				sText.set_text_love ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			} else if (m_max_fact == 2) {
				sText.set_text_parking ();
				sMaterial.set_material_coin_ok (m_max_fact, m_max_lev);
			} else if (m_max_fact == 3) {			
				sText.set_text_ware_house ();
				sMaterial.set_material_coin_ok (m_max_fact, m_max_lev);
			} else if (m_max_fact == 4) {
				sText.set_text_repair ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			} else if (m_max_fact == 5) {
				sText.set_text_skill ();
				sMaterial.set_material_coin_ng (m_max_fact, m_max_lev);
			}
			mMode = (int)eMODE.MATERIAL;
		}
	}

	//================================================================
	//概要
	//	ダイアログ
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void MODE_DIALOG_01()
	{
		//はい
		if(sUiWindow.is_end())
		{
			// The yes branch frees the dialog, starts the material upgrade and parks in WAIT_API,
			// while the no branch returns to MATERIAL. If the window ends with any other id, the
			// mode stays and this check repeats every frame.
			if(sUiWindow.get_press_button() == 63)
			{
				sUiWindow.release();
				sUiWindow = null;

				// The coroutine runs on GL, so it keeps going across frames while update sits idle
				// in WAIT_API.
				GL.StartCoroutine(api_fact_lv_up());
				mMode = (int)eMODE.WAIT_API;
				return;
			}

			//いいえ
			if(sUiWindow.get_press_button() == 62)
			{
				sUiWindow.release();
				sUiWindow = null;
				mMode = (int)eMODE.MATERIAL;
				return;
			}
		}
	}

	//================================================================
	//概要
	//	ダイアログ
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void MODE_DIALOG_02()
	{
		//はい
		if(sUiWindow.is_end())
		{
			// Follows the same flow as MODE_DIALOG_01 but starts the platinum-coin upgrade.
			if(sUiWindow.get_press_button() == 63)
			{
				sUiWindow.release();
				sUiWindow = null;

				GL.StartCoroutine( api_fact_lv_up_p() );
				mMode = (int)eMODE.WAIT_API;
				return;
			}
			
			//いいえ
			if(sUiWindow.get_press_button() == 62)
			{
				sUiWindow.release();
				sUiWindow = null;
				mMode = (int)eMODE.MATERIAL;
				return;
			}
		}
	}

	/// <summary>
	/// Maps m_max_fact to a FACILITY_TYPE, calls FacilityUpgrade and waits for it. On failure it
	/// logs and returns to MATERIAL; on success it reads the facility data again and starts
	/// CUiGarageExtendLvupMaterial with the current lv and the level count, then switches to
	/// LVUP_M. Any m_max_fact outside 0–5 keeps the FUEL_PLANT default.
	/// </summary>
	IEnumerator api_fact_lv_up()
	{
		FACILITY_TYPE fact_id = FACILITY_TYPE.FUEL_PLANT;
		if(m_max_fact == 0){			
			fact_id = FACILITY_TYPE.FUEL_PLANT;
		}if(m_max_fact == 1){			
			fact_id = FACILITY_TYPE.LOVE_MACHINE;
		}if(m_max_fact == 2){			
			fact_id = FACILITY_TYPE.PARKING;
		}if(m_max_fact == 3){			
			fact_id = FACILITY_TYPE.WAREHOUSE;
		}if(m_max_fact == 4){			
			fact_id = FACILITY_TYPE.FACTORY;
		}if(m_max_fact == 5){			
			fact_id = FACILITY_TYPE.GYM;
		}

		var ctx = AGAPI.FacilityUpgrade( (int)fact_id );
		yield return GL.StartCoroutine( ctx.WaitForAPI() );
		if( ctx.result != AGAPI.APIResult.Success )
		{
			Debug.Log("施設のレベルアップ失敗");
			mMode = (int)eMODE.MATERIAL;
			yield break;
		}

		//----------------------------------

		_FACILITIES_EXTEND fact = UserWork.GetFacilityData( fact_id );

		//素材を消費してレベルアップ
		sLvupMaterial = new CUiGarageExtendLvupMaterial();
		// m_max_lev was filled in _fact order, so indexing it by (int)fact_id relies on each
		// FACILITY_TYPE value equaling its position in that table.
		sLvupMaterial.initialize( fact.lv, m_max_lev[ (int)fact_id ] );
		mMode = (int)eMODE.LVUP_M;
	}

	/// <summary>
	/// Uses the same mapping and failure path as api_fact_lv_up, but calls FacilityUpgradePCoin and
	/// shows CUiGarageExtendLvupPlatina, which takes no level data.
	/// </summary>
	IEnumerator api_fact_lv_up_p()
	{
		FACILITY_TYPE fact_id = FACILITY_TYPE.FUEL_PLANT;
		if(m_max_fact == 0){			
			fact_id = FACILITY_TYPE.FUEL_PLANT;
		}if(m_max_fact == 1){			
			fact_id = FACILITY_TYPE.LOVE_MACHINE;
		}if(m_max_fact == 2){			
			fact_id = FACILITY_TYPE.PARKING;
		}if(m_max_fact == 3){			
			fact_id = FACILITY_TYPE.WAREHOUSE;
		}if(m_max_fact == 4){			
			fact_id = FACILITY_TYPE.FACTORY;
		}if(m_max_fact == 5){			
			fact_id = FACILITY_TYPE.GYM;
		}

		var ctx = AGAPI.FacilityUpgradePCoin( (int)fact_id );
		yield return GL.StartCoroutine( ctx.WaitForAPI() );
		if( ctx.result != AGAPI.APIResult.Success )
		{
			Debug.Log("施設のレベルアップ失敗");
			mMode = (int)eMODE.MATERIAL;
			yield break;
		}

		//----------------------------------

		//プラチナコインを消費してレベルアップ
		sLvupPlatina = new CUiGarageExtendLvupPlatina();
		sLvupPlatina.initialize();
		mMode = (int)eMODE.LVUP_P;
	}

	//================================================================
	//概要
	//	素材画面表示
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	private void Dialog01()
	{
		//リストを削除
		sList.release();
		// Nulling the list lets release skip it; the cancel path in MODE_MATERIAL builds a new one
		// when returning to TOP.
		sList = null;

		//素材画面
		sMaterial = new CUiGarageExtendMaterial();
		// The material screen is built for the facility held in m_max_fact, together with the
		// level counts from initialize.
		sMaterial.initialize( m_max_fact, m_max_lev );

		mMode = (int)eMODE.MATERIAL;
	}


	//================================================================
	//概要
	//	終了判定
	//================================================================
	//
	//引数
	//	(なし)
	//
	//戻り値
	//	(なし)
	//
	//================================================================
	public bool is_end()
	{
		// True only in RELEASE, which only the cancel check in MODE_TOP sets.
		if(mMode == (int)eMODE.RELEASE)	{ return true; }
		return false;
	}




}
