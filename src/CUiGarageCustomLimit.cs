/*
 * Runs the garage's limit-break upgrade screen as a mode-based state machine. The owner ticks it
 * through update() and polls it with is_end(). The top view (L1, R1 and D panels) leads to a part
 * selection list. From there it goes to a part data view, built from an L3 panel, one of four
 * part-type panels chosen by item category, and new R1/D panels. Pressing the upgrade button there
 * starts the CallAPI coroutine, which holds the machine in WAIT_API until the server replies, then
 * plays the synthesis animation and shows a result panel before the top view returns. Each Create*
 * helper builds its view's panels and sets mode_ to the mode that drives them, and its Release*
 * partner frees the same panels.
 */
using UnityEngine;
using System.Collections;

public class CUiGarageCustomLimit
{
	//------------------------------------------------------
	//パブリック関数
	//------------------------------------------------------

	//初期化
	public void initialize()
	{
		CreateTop();

		select_kuruma_id_ = 0;

		//システムメッセージ
		CUiGarage.set_system_message("合成Lvが最大のパーツに対して、合成Lvの最大値を上昇させる改造です。");

		//初期モード
		mode_ = (int)eMODE.TOP;
	}

	//解放
	public void release()
	{
		//トップボタン
		if (top_menu_L_01_ != null)
		{
			// Each panel is released and its field nulled only when present, because which panels
			// exist depends on the view the screen is in when release() is called.
			top_menu_L_01_.release();
			top_menu_L_01_ = null;
		}
		if (top_menu_R_01_ != null)
		{
			top_menu_R_01_.release();
			top_menu_R_01_ = null;
		}
		if (top_menu_D_ != null)
		{
			top_menu_D_.release();
			top_menu_D_ = null;
		}

		//車体選択
		if (select_kuruma_ != null)
		{
			select_kuruma_.release();
			select_kuruma_ = null;
		}

		//L_KURUMA
		if(kuruma_menu_L_03_ != null)
		{
			kuruma_menu_L_03_.release();
			kuruma_menu_L_03_ = null;
		}
		if(kuruma_menu_L_03_Chassis_ != null)
		{
			kuruma_menu_L_03_Chassis_.release();
			kuruma_menu_L_03_Chassis_ = null;
		}
		if(kuruma_menu_L_03_Weapon_ != null)
		{
			kuruma_menu_L_03_Weapon_.release();
			kuruma_menu_L_03_Weapon_ = null;
		}
		if(kuruma_menu_L_03_Engine_ != null)
		{
			kuruma_menu_L_03_Engine_.release();
			kuruma_menu_L_03_Engine_ = null;
		}
		if(kuruma_menu_L_03_Unit_ != null)
		{
			kuruma_menu_L_03_Unit_.release();
			kuruma_menu_L_03_Unit_ = null;
		}

		if (result_ != null)
		{
			result_.release();
			result_ = null;
		}
	}

	//更新
	public void update()
	{
		// Dispatches one frame to the current mode's handler. WAIT_API does nothing because the
		// CallAPI coroutine sets the next mode itself. RELEASE has no case, so once it is reached
		// update() has no further effect.
		switch (mode_)
		{
			case (int)eMODE.TOP:
				UpdateTop();
				break;

			case (int)eMODE.SELECT_PARTS:
				UpdateSelectParts();
				break;

			case (int)eMODE.PARTS_DATA:
				UpdatePartsData();
				break;

			case (int)eMODE.FADE_OUT:
				UpdateFadeOut();
				break;

			case (int)eMODE.FADE_IN:
				UpdateFadeIn();
				break;

			case (int)eMODE.GOUSEI:
				UpdateGousei();
				break;

			case (int)eMODE.RESULT:
				UpdateResult();
				break;

			case (int)eMODE.DIALOG_01:
				UpdateDialog01();
				break;

			case (int)eMODE.DIALOG_02:
				UpdateDialog02();
				break;

			case (int)eMODE.WAIT_API:
				break;
		}
	}


    //-------------------------------------------
    //内部用関数
    //-------------------------------------------
	enum eMODE
	{
		/// <summary>
		/// mode_ stores these as ints, so the member order fixes their values; the field's initial
		/// -1 matches no member until initialize runs.
		/// </summary>
		TOP,
		SELECT_PARTS,
		PARTS_DATA,
		FADE_OUT,
		FADE_IN,
		GOUSEI,
		RESULT,
		DIALOG_01,
		DIALOG_02,
		WAIT_API,
        RELEASE,
	};

	//----------------------------------------
	//トップメニューモード
	//----------------------------------------
	void UpdateTop()
	{
		// The id from InputManager.GetTouchBtnId is matched against button ids, and the action
		// fires only when IsRelease(true) is also true. Case 474 swaps the top panels for the part
		// selection list.
		switch (InputManager.GetTouchBtnId(false))
		{
			//「戻る」ボタン
			case 474:
				if (InputManager.IsRelease(true) == true)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					ReleaseTop();
					CreateSelectKuruma();
				}
				break;
 		}

		// The garage-wide return input ends the screen: RELEASE makes is_end() true while the top
		// panels stay alive for release() to free.
		if (CUiGarage.is_press_return())
		{
			//戻る押したとき
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			mode_ = (int)eMODE.RELEASE;
		}
	}

	//----------------------------------------
	//素材選択
	//----------------------------------------
	void UpdateSelectParts()
	{
		// The list is updated first, so get_select_parts_serial reflects this frame's choice. A
		// serial of 0 or less leaves the OK button state untouched.
		select_kuruma_.update();
		int parts = select_kuruma_.get_select_parts_serial();
		if (parts > 0)
		{
			//ボタンの状態が変わったら表示を更新
			if (parts != select_kuruma_id_)
			{
				// OK is enabled only when the three para1 levels sum to at least a positive
				// CalcKaizoMax. Example: para1 {30,30,30} with max 90 gives 90 >= 90, enabled;
				// with max 95 it stays disabled. select_kuruma_id_ remembers the serial so this
				// runs once per change, and CreateSelectKuruma sets it to -1 so the first
				// selection is always checked.
				_ST_ITEM item = UserWork.GetParts(parts);
				int para_total = item.para1[0] + item.para1[1] + item.para1[2];
				if (para_total >= item.CalcKaizoMax() && item.CalcKaizoMax() > 0)
				{
					select_kuruma_.set_enable_btn_ok(true);
				}
				else
				{
					select_kuruma_.set_enable_btn_ok(false);
				}

				select_kuruma_id_ = parts;
			}
		}
		switch (InputManager.GetTouchBtnId(false))
		{
			//「改造」ボタン
			case 68:
				if (InputManager.IsRelease(true) == true)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// On release of the upgrade button the part is looked up with this frame's
					// serial and the vehicle number is saved for the later panels. The summed
					// level picks the path: 94 or less goes straight to the data view, 95 to 98
					// asks for confirmation in DIALOG_01, and 99 shows a refusal in DIALOG_02. A
					// total above 99 matches no branch and leaves the mode unchanged.
					_ST_ITEM item = UserWork.GetParts(parts);
					select_kuruma_number_ = this.select_kuruma_.get_select_tank_number();
					int para_total = item.para1[0] + item.para1[1] + item.para1[2];
					if (para_total <= 94)
					{
						SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
						// From here select_kuruma_id_last_ names the chosen part, and
						// CreateKurumaParts, CallAPI and the result panel all read it. It must be
						// set before CreateKurumaParts runs.
						select_kuruma_id_last_ = select_kuruma_id_;
						ReleaseSelectKuruma();
              			CreateKurumaParts();
						return;
                    }
					else if (95 <= para_total && para_total <= 98)
					{
						// The dialog replaces the mode but keeps the selection panel alive, so
						// closing it returns to SELECT_PARTS without rebuilding the list.
						message_window02_ = new CUiMessageWindow();
						message_window02_.initialize(0, 1, LAYER.DIALOG);
						message_window02_.set_text("合成レベルの最大値は「９９」です。\r\n限界突破改造によって余った上昇値は、\r\n切り捨てられますがよろしいですか？");
						mode_ = (int)eMODE.DIALOG_01;
						return;
					}
					else if (para_total == 99)
					{
						message_window02_ = new CUiMessageWindow();
						message_window02_.initialize(2, 1, LAYER.DIALOG);
						message_window02_.set_text("選択されたパーツは\r\n合成レベルが最大値に達しているため、\r\n限界突破改造を行えません。");
						mode_ = (int)eMODE.DIALOG_02;
						return;
					}
				}
				break;
 		}

		if (CUiGarage.is_press_return())
		{
			//戻る押したとき
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			// Return goes back to the data view of the previously chosen part when
			// select_kuruma_id_last_ is positive, otherwise to the top view.
			ReleaseSelectKuruma();
			if(select_kuruma_id_last_ > 0)
			{
				CreateKurumaParts();
			}
			else
			{
				CreateTop();
			}
			return;
		}
	}

	//----------------------------------------
	//パーツデータモード
	//----------------------------------------
	void UpdatePartsData()
	{
		// Case 91 reopens the list without clearing select_kuruma_id_last_, so a return from that
		// list rebuilds this view for the same part. It acts on touch without checking IsRelease.
		switch (InputManager.GetTouchBtnId(false))
		{
			//パーツ選択
			case 91:
				ReleaseKurumaParts();
				CreateSelectKuruma();
				break;

			//「加護」ボタン
			case 501:
				if (InputManager.IsRelease(true) == true)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					// The request runs as a coroutine on GL. WAIT_API suspends input handling
					// until CallAPI sets PARTS_DATA on failure or GOUSEI on success.
					GL.StartCoroutine(CallAPI());
					mode_ = (int)eMODE.WAIT_API;
				}
				break;
 		}

		if (CUiGarage.is_press_return())
		{
			//戻る押したとき
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			ReleaseKurumaParts();
			CreateSelectKuruma();
			// Cleared so that the list's own return goes to the top view rather than back to this
			// part.
			select_kuruma_id_last_ = -1;
			return;
		}
	}

	//
	//サーバと通信処理
	//
	private IEnumerator CallAPI()
	{
    	// 撮影テクスチャ取得
		string main_tex = get_parts_path(select_kuruma_id_last_);
		// The texture path and rarity for the animation are read from the part before the request
		// is sent.
		int rare = UserWork.GetParts(select_kuruma_id_last_).Rare;

		// 通信中
		AGAPI.Context<AGCustomizeResult> ctx = AGAPI.Custom.Super(select_kuruma_id_last_);
		// update() does nothing for this screen while mode_ is WAIT_API, so only this coroutine
		// moves the screen on.
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		//通信エラー
		if(ctx.result != AGAPI.APIResult.Success)
		{
			// On any result other than Success the data view, still alive, takes input again and
			// the button can be pressed once more; no message is shown here.
			mode_ = (int)eMODE.PARTS_DATA;
			yield break;
		}

		CUiGarage.reset_system_message();

		SoundManager.PlayMenuSE(SoundManager.MENU_SE.GENKAI_TOPPA);
		// kuruma_gousei_ owns the animation panel until UpdateGousei sees it finish and releases
		// it.
		kuruma_gousei_ = new CUiCharaGouseiTypeB();
		kuruma_gousei_.initialize((int)CUiCharaGouseiTypeB.eTYPE.KURUMA);
		kuruma_gousei_.set_main_texture(main_tex , rare);
		
		kuruma_gousei_.set_kekka_mozi("「限界突破改造」に成功しました！");

		mode_ = (int)eMODE.GOUSEI;
	}
	
	//-----------------
	//トップメニュー
	//-----------------
	void CreateTop()
	{
		// R1 gets -1 as its part and D gets no part, so D shows --- for both costs and keeps its
		// button disabled.
		top_menu_L_01_ = new CUiGarageCustomLimitL1();
		top_menu_L_01_.initialize();
		top_menu_R_01_ = new CUiGarageCustomLimitR1();
		top_menu_R_01_.initialize();
		top_menu_R_01_.set_select_parts(-1);
		top_menu_D_ = new CUiGarageCustomLimitD();
		top_menu_D_.initialize();

		mode_ = (int)eMODE.TOP;
	}
	void ReleaseTop()
	{
		// Requires all three top panels as left by CreateTop.
		top_menu_L_01_.release();
		top_menu_L_01_ = null;
		top_menu_R_01_.release();
		top_menu_R_01_ = null;
		top_menu_D_.release();
		top_menu_D_ = null;
	}

	//-----------------
	//パ－ツ選択
	//-----------------
	void CreateSelectKuruma()
	{
		select_kuruma_ = new CUiGarageCustomKurumaSelect();
		// The list opens on the vehicle saved at the last upgrade press, which is 0 (the int
		// default) before any press. Its OK button starts disabled until UpdateSelectParts checks
		// a selection.
		select_kuruma_.set_kuruma(select_kuruma_number_);
		select_kuruma_.initialize(false);
		select_kuruma_.set_enable_btn_ok(false);


		select_kuruma_id_ = -1;

		mode_ = (int)eMODE.SELECT_PARTS;
	}
	void ReleaseSelectKuruma()
	{
		CUiGarageCustomKurumaSelect tmp = select_kuruma_;
		select_kuruma_ = null;
		tmp.release();
	}
	
	//-----------------
	//パ－ツデータ表示
	//-----------------
	void CreateKurumaParts()
	{
		// Builds the data view for select_kuruma_id_last_, which must already hold the chosen
		// part.
		kuruma_menu_L_03_ = new CUiGarageCustomLimitL3();
		kuruma_menu_L_03_.initialize();
		kuruma_menu_L_03_.set_tank_number(select_kuruma_number_);

		//パーツの種類によって表示を変える
		_ST_ITEM item = UserWork.GetParts(select_kuruma_id_last_);
		// The category tests run in the order chassis, C-unit, engine, with weapon as the fallback
		// for anything else, so exactly one part-type panel is created. get_parts_path uses the
		// same order, so the animation texture matches the panel.
		GDCItemData cdata = new GDCItemData((int)item.no);
		if(cdata.IsST_SYASI() == true)
		{
			kuruma_menu_L_03_Chassis_ = new CUiGarageCustomLimitLChassis();
			kuruma_menu_L_03_Chassis_.initialize();
			kuruma_menu_L_03_Chassis_.set_parts(select_kuruma_id_last_);
		}
		else if(cdata.IsST_CUNIT() == true)
		{
			kuruma_menu_L_03_Unit_ = new CUiGarageCustomLimitLUnit();
			kuruma_menu_L_03_Unit_.initialize();
			kuruma_menu_L_03_Unit_.set_parts(select_kuruma_id_last_);
		}
		else if(cdata.IsST_ENGINE() == true)
		{
			kuruma_menu_L_03_Engine_ = new CUiGarageCustomLimitLEngine();
			kuruma_menu_L_03_Engine_.initialize();
			kuruma_menu_L_03_Engine_.set_parts(select_kuruma_id_last_);
		}
		else
		{
			kuruma_menu_L_03_Weapon_ = new CUiGarageCustomLimitLWeapon();
			kuruma_menu_L_03_Weapon_.initialize();
			kuruma_menu_L_03_Weapon_.set_parts(select_kuruma_id_last_);
		}

		// New R1 and D panels take the place of the top ones. D receives the part so it can show
		// the cost and gate the upgrade button.
		top_menu_R_01_ = new CUiGarageCustomLimitR1();
		top_menu_R_01_.initialize();
		top_menu_R_01_.set_select_parts(select_kuruma_id_last_);

		top_menu_D_ = new CUiGarageCustomLimitD();
		top_menu_D_.initialize();
		top_menu_D_.set_parts(select_kuruma_id_last_);

		mode_ = (int)eMODE.PARTS_DATA;
	}
	void ReleaseKurumaParts()
	{
		// Expects the L3, R1 and D panels from CreateKurumaParts. Only the one part-type panel
		// that was created is non-null, hence the checks.
		kuruma_menu_L_03_.release();
		kuruma_menu_L_03_ = null;
		if(kuruma_menu_L_03_Chassis_ != null)
		{
			kuruma_menu_L_03_Chassis_.release();
			kuruma_menu_L_03_Chassis_ = null;
		}
		if(kuruma_menu_L_03_Unit_ != null)
		{
			kuruma_menu_L_03_Unit_.release();
			kuruma_menu_L_03_Unit_ = null;
		}
		if(kuruma_menu_L_03_Engine_ != null)
		{
			kuruma_menu_L_03_Engine_.release();
			kuruma_menu_L_03_Engine_ = null;
		}
		if(kuruma_menu_L_03_Weapon_ != null)
		{
			kuruma_menu_L_03_Weapon_.release();
			kuruma_menu_L_03_Weapon_ = null;
		}

		top_menu_R_01_.release();
		top_menu_R_01_ = null;
		top_menu_D_.release();
		top_menu_D_ = null;
	}

	string get_parts_path(int parts_id)
	{
		// Chooses the path helper with the same category test order as CreateKurumaParts.
		_ST_ITEM item = UserWork.GetParts(parts_id);
		GDCItemData cdata = new GDCItemData((int)item.no);
		if(cdata.IsST_SYASI() == true)
		{
			return UT.GetSyasiPath(item.no);
		}
		else if(cdata.IsST_CUNIT() == true)
		{
			return UT.GetCUnitPath(item.no);
		}
		else if(cdata.IsST_ENGINE() == true)
		{
			return UT.GetEnginePath(item.no);
		}
		else
		{
			return UT.GetPartsPath(item.no);
		}
	}

	//
	//改造終わりチェック
	//
	public bool is_end()
	{
		// True only after the return input in the top view has set RELEASE.
		if(mode_ == (int)eMODE.RELEASE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Waits for FadeManager to finish, then builds a result panel with no part set and calls
	/// FadeIn(7.5f). FADE_IN then hands over to RESULT once that fade ends.
	/// </summary>
	void UpdateFadeOut()
	{
		//フェードアウト終わり。
		if (FadeManager.IsPlay() == false)
		{
			result_ = new CUiGarageCustomLimitResult();
			result_.initialize();
			FadeManager.FadeIn(7.5f);
			mode_ = (int)eMODE.FADE_IN;
		}
	}
	
	void UpdateFadeIn()
	{
		if (FadeManager.IsPlay() == false)
		{
			mode_ = (int)eMODE.RESULT;
		}
	}

	void UpdateGousei()
	{
		// When the animation ends this restores the system message that CallAPI cleared, frees the
		// animation and shows the result for the upgraded part. The data view panels stay alive
		// until the result is closed.
		if (kuruma_gousei_.is_end() == true)
		{
			//システムメッセージ
			CUiGarage.set_system_message("合成Lvが最大のパーツに対して、合成Lvの最大値を上昇させる改造です。");

			kuruma_gousei_.release();
			kuruma_gousei_ = null;

			//加護したパーツの確認
			result_ = new CUiGarageCustomLimitResult();
			result_.initialize();
			result_.set_parts(select_kuruma_id_last_);

			mode_ = (int)eMODE.RESULT;
		}
	}
	
	//結果
	void UpdateResult()
	{
		switch (InputManager.GetTouchBtnId(false))
		{
			// Closing frees the result together with the data view panels and rebuilds the top
			// view. select_kuruma_id_last_ is kept, so a return from the next selection list
			// reopens this part's data view.
			case 449:
				if (InputManager.IsRelease(true) == true)
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.CLOSE);
					result_.release();
					result_ = null;
					ReleaseKurumaParts();
					CreateTop();
				}
				break;
 		}
				
	}

	//Dialog_01
	void UpdateDialog01()
	{
		if (message_window02_.is_end())
		{
			// GENE03 goes on to the data view with the part currently selected in the list, and
			// GENE02 closes back to the still-open list. Any other button leaves the window and
			// mode as they are.
			if(message_window02_.get_press_button() == (int)BTN_ID.GENE03)
			{
				message_window02_.release();
				message_window02_ = null;
				select_kuruma_id_last_ = select_kuruma_id_;
				ReleaseSelectKuruma();
				CreateKurumaParts();
			}
			else if(message_window02_.get_press_button() == (int)BTN_ID.GENE02)
			{
				message_window02_.release();
				message_window02_ = null;
				mode_ = (int)eMODE.SELECT_PARTS;
			}
		}
	}
	void UpdateDialog02()
	{
		// The refusal dialog closes on any button and returns to the list.
		if (message_window02_.is_end())
		{
			message_window02_.release();
			message_window02_ = null;
			mode_ = (int)eMODE.SELECT_PARTS;
		}
	}
	/// <summary>
	/// Each panel field is non-null only while its view is shown; release() frees whichever remain.
	/// </summary>
	private CUiGarageCustomLimitL1 top_menu_L_01_ = null;
	private CUiGarageCustomLimitR1 top_menu_R_01_ = null;
	private CUiGarageCustomLimitD top_menu_D_ = null;
	private CUiGarageCustomKurumaSelect select_kuruma_ = null;
	private CUiGarageCustomLimitL3 kuruma_menu_L_03_ = null;
	private CUiGarageCustomLimitLChassis kuruma_menu_L_03_Chassis_ = null;
	private CUiGarageCustomLimitLWeapon kuruma_menu_L_03_Weapon_ = null;
	private CUiGarageCustomLimitLEngine kuruma_menu_L_03_Engine_ = null;
	private CUiGarageCustomLimitLUnit kuruma_menu_L_03_Unit_ = null;
	private CUiCharaGouseiTypeB kuruma_gousei_ = null;
	private CUiGarageCustomLimitResult result_ = null;
	private CUiMessageWindow message_window02_ = null;

	private int select_kuruma_id_last_;			//直前に選んだパーツの加護待機状態
	private int select_kuruma_id_ = -1;			//ここでは改造待機状態
	private int select_kuruma_number_;			//車体番号
	private int mode_ = -1;						//モード制御
}
