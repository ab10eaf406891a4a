/*
 * Drives the title screen as a per-frame state machine held in m_mode: update dispatches to one
 * handler per mode, and each handler or coroutine moves m_mode on. A first boot (AGAPI.IsFirst)
 * plays the opening, which ends on a tap or at frame 1240. On any other boot a white-out skip
 * leads straight to the title. From TITLE_WAIT, a tap starts the account-creation or login
 * coroutine, and the two buttons open the CUiTitleRepair or CUiTitleHikitugi child dialogs, which
 * update polls until they end. Each success path starts a fade and enters FADE_OUT, which sets the
 * base mode to END; IsClearCache then reports whether the repair path was taken.
 */
using System.Collections;
using UnityEngine;

public class CUiTitle : CUiPrefab
{
	/// <summary>
	/// モード
	/// </summary>
	private enum TITLE_MODE
	{
		INITIALIZE,
		OPENING,
		WHITE_OUT,
		TITLE,
		/// <summary>
		/// TITLE_WAIT is the threshold for the ID and version display in update, so every mode
		/// declared after it also shows that text.
		/// </summary>
		TITLE_WAIT,

		FADE_OUT,

		DIALOG_REPAIR,

		HIKITUGI_INPUT,

		/// <summary>
		/// FIRST_BOOT and LOGIN have no handler in update: while in them, the coroutine started
		/// from update_title_wait runs and sets the next mode itself.
		/// </summary>
		FIRST_BOOT,

		LOGIN,

		RELEASE
	}

	/// <summary>
	/// オブジェクト
	/// </summary>
	private enum eOBJECT_ID
	{
		/// <summary>
		/// Indexes into menu_object; create maps each value to a child object name, and MAX sizes
		/// the array.
		/// </summary>
		OPENING,
		PAR_SHOT,
		PAR_TITLE,
		TITLE,
		SKIP_OUT,
		SKIP_IN,

		BTN_REPAIR,
		BTN_HIKITUGI,

		WND_KIYAKU,
		TXT_KIYAKU,
		BTN_KIYAKU_MIRU,
		BTN_KIYAKU_ACCEPT,
		BTN_KIYAKU_CANCEL,


		WND_PUSH,
		TXT_PUSH,
		BTN_PUSH_OK,
		BTN_PUSH_NO,

		MAX
	}

	/// <summary>
	/// テキスト
	/// </summary>
	private enum eTEXT_ID
	{
		/// <summary>
		/// Indexes into m_text; create maps each value to a child text name, and MAX sizes the
		/// array. Of these, only the ID and version entries are shown, and only by update.
		/// </summary>
		TEXT_PUSH_01,
		TEXT_PUSH_02,
		TEXT_PUSH_03,
		TEXT_PUSH_04,

		TEXT_KIYAKU_01,
		TEXT_KIYAKU_02,
		TEXT_KIYAKU_03,

		TEXT_ID_01,
		TEXT_ID_NUM,

		TEXT_VER,
		TEXT_VER_NUM,

		MAX
	}

	/// <summary>
	/// ダイアログ
	/// </summary>
	CUiMessageWindow m_dialog;

	/// <summary>
	/// 引継ぎ
	/// </summary>
	private CUiTitleHikitugi m_hikitugi;

	/// <summary>
	/// 修復ダイアログ
	/// </summary>
	private CUiTitleRepair	m_repair;

	/// <summary>
	/// テキスト
	/// </summary>
	private Text[] m_text = new Text[(int)eTEXT_ID.MAX];

	/// <summary>
	/// Current step of the title flow; initialize resets it to INITIALIZE.
	/// </summary>
	private TITLE_MODE m_mode = TITLE_MODE.INITIALIZE;
	/// <summary>
	/// Counts update calls spent in OPENING; reaching 1240 ends the opening.
	/// </summary>
	private float	m_frame;
	/// <summary>
	/// Set once the opening sound effect has played, so that later frames do not repeat it.
	/// </summary>
	private bool	m_se_played;

	/// <summary>
	/// Set only when the repair dialog is confirmed; callers read it through IsClearCache.
	/// </summary>
	private bool	m_clear_cache;


	/// <summary>
	/// 初期化
	/// </summary>
	public override void initialize()
	{
		// Registers this prefab with CUiManager; release_after removes it again.
		CUiManager.add_prefab(this);

		this.m_mode = TITLE_MODE.INITIALIZE;
		m_frame = 0;
		m_clear_cache = false;
	}

	/// <summary>
	///　ロード
	/// </summary>
	public override void load()
	{
	}

	/// <summary>
	/// 生成
	/// </summary>
	public override void create()
	{
		// The opening prefab is loaded hidden, and the mode handlers make individual parts of it
		// visible.
		this.menu_prefab = new GameObject2("ui/FIX/textmesh/opening");
		this.menu_prefab.SetVisible(false);

		this.menu_object = new GameObject2[(int)eOBJECT_ID.MAX];

		// Fills menu_object by eOBJECT_ID index with the named children, so each entry here must
		// match its enum value.
		FindList.Set(this.menu_prefab, ref this.menu_object,
			new FindList[]
			{
				new FindList((int)eOBJECT_ID.OPENING,		"opening_04_ensyutu"),
				new FindList((int)eOBJECT_ID.PAR_SHOT,		"effect_particle_hougeki"),
				new FindList((int)eOBJECT_ID.PAR_TITLE,		"effect_particle_title_loop"),
				new FindList((int)eOBJECT_ID.TITLE,			"opening_05_title"),
				new FindList((int)eOBJECT_ID.SKIP_OUT,		"whiteout_for_skip"),
				new FindList((int)eOBJECT_ID.SKIP_IN,		"whitein_for_skip"),

				new FindList((int)eOBJECT_ID.BTN_REPAIR,	"btn_data02"),
				new FindList((int)eOBJECT_ID.BTN_HIKITUGI,	"btn_op_05_data"),

				new FindList((int)eOBJECT_ID.WND_KIYAKU,	"opening_06_kiyaku_window"),
				new FindList((int)eOBJECT_ID.TXT_KIYAKU,	"text_mozi_riyoukiyaku"),
				new FindList((int)eOBJECT_ID.BTN_KIYAKU_MIRU,	"btn_op_06_kiyaku"),
				new FindList((int)eOBJECT_ID.BTN_KIYAKU_ACCEPT,	"btn_op_06_doui"),
				new FindList((int)eOBJECT_ID.BTN_KIYAKU_CANCEL,	"btn_op_06_douisinai"),

				new FindList((int)eOBJECT_ID.WND_PUSH,		"opening_03_push_windw"),
				new FindList((int)eOBJECT_ID.TXT_PUSH,		"text_mozi_push"),
				new FindList((int)eOBJECT_ID.BTN_PUSH_OK,	"btn_op_03_ok"),
				new FindList((int)eOBJECT_ID.BTN_PUSH_NO,	"btn_op_03_kyokasinai"),
			}
		);

		FindList.Text(this.menu_prefab, ref this.m_text,
			new FindList[]
			{
				new FindList((int)eTEXT_ID.TEXT_PUSH_01,		"text_mozi_push_01"),
				new FindList((int)eTEXT_ID.TEXT_PUSH_02,		"text_mozi_push_02"),
				new FindList((int)eTEXT_ID.TEXT_PUSH_03,		"text_mozi_push_03"),
				new FindList((int)eTEXT_ID.TEXT_PUSH_04,		"text_mozi_push_04"),

				new FindList((int)eTEXT_ID.TEXT_KIYAKU_01,		"text_mozi_riyoukiyaku_01"),
				new FindList((int)eTEXT_ID.TEXT_KIYAKU_02,		"text_mozi_riyoukiyaku_02"),
				new FindList((int)eTEXT_ID.TEXT_KIYAKU_03,		"text_mozi_riyoukiyaku_03"),

				new FindList((int)eTEXT_ID.TEXT_ID_01,			"id02"),
				new FindList((int)eTEXT_ID.TEXT_ID_NUM,			"id_num"),

				new FindList((int)eTEXT_ID.TEXT_VER,			"version"),
				new FindList((int)eTEXT_ID.TEXT_VER_NUM,		"version_num"),
			}
		);

		// All text starts hidden; update shows the ID and version text once the mode reaches
		// TITLE_WAIT.
		for (int a = 0, length = this.m_text.Length; a < length; a++)
		{
			this.m_text[a].SetVisible(false);
		}
	}

	/// <summary>
	/// 解放
	/// </summary>
	public override void release_after()
	{
		CUiManager.remove_prefab(this);

		this.menu_prefab.Delete();
	}

	/// <summary>
	/// インO
	/// </summary>
	public override void start_in_before()
	{
		// Stops the animation of every looked-up object before the screen comes in, so the mode
		// handlers start each clip themselves.
		for (int a = 0, length = this.menu_object.Length; a < length; a++)
		{
			this.menu_object[a].StopAnim(false);
		}
	}

	/// <summary>
	/// インA
	/// </summary>
	public override void start_in_after()
	{
		// Hides all text again after the in-transition; update shows it again from TITLE_WAIT on.
		for (int a = 0, length = this.m_text.Length; a < length; a++)
		{
			this.m_text[a].SetVisible(false);
		}
	}

	/// <summary>
	/// 更新
	/// </summary>
	public override void update()
	{
		// One handler per mode; FIRST_BOOT, LOGIN and RELEASE have no case here.
		switch (this.m_mode)
		{
		case TITLE_MODE.INITIALIZE:
			update_initialize();
			break;

		case TITLE_MODE.OPENING:
			update_opening();
			break;

		case TITLE_MODE.WHITE_OUT:
			update_whiteout();
			break;

		case TITLE_MODE.TITLE:
			update_title();
			break;

		case TITLE_MODE.TITLE_WAIT:
			update_title_wait();
			break;

		case TITLE_MODE.FADE_OUT:
			update_fade_out();
			break;

		case TITLE_MODE.DIALOG_REPAIR:
			update_dialog_repair();
			break;

		case TITLE_MODE.HIKITUGI_INPUT:
			// The child dialog is updated from here each frame until it reports that it has ended.
			m_hikitugi.update();
			if (m_hikitugi.is_end())
			{
				// Cancel returns to the title; any other end means the takeover finished, so the
				// screen fades out.
				if (m_hikitugi.is_canceled())
				{
					this.m_mode = TITLE_MODE.TITLE_WAIT;
				}
				else
				{
					// The fade duration is 4 * (60 / 32) = 7.5, the same value used on every
					// fade-out path in this class.
					FadeManager.FadeOut(4f * (60f / 32f));
					this.m_mode = TITLE_MODE.FADE_OUT;
				}

				// ボタン操作再開
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetTouchEnabled(true);
				// The repair button is re-enabled only when a user ID exists, matching how it was
				// shown on the title.
				if (0 < UserWork.UserId)
				{
					this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(true);
				}

				// 破棄
				m_hikitugi.release();
				// The field is cleared so that the next button press creates a fresh
				// CUiTitleHikitugi.
				m_hikitugi = null;
			}
			break;
		}

		/// ユーザーID表示
		if ((int)TITLE_MODE.TITLE_WAIT <= (int)this.m_mode)
		{
			// Runs after the mode handler on every frame from TITLE_WAIT onward. Each visibility
			// or text change is applied only when it differs from what is shown, so repeated
			// frames change nothing. The user ID appears only when UserId is positive.
			if (0 < UserWork.UserId)
			{
				if (this.m_text[(int)eTEXT_ID.TEXT_ID_01].GetVisible() == false)
				{
					this.m_text[(int)eTEXT_ID.TEXT_ID_01].SetVisible(true);
				}
				if (this.m_text[(int)eTEXT_ID.TEXT_ID_NUM].GetVisible() == false)
				{
					this.m_text[(int)eTEXT_ID.TEXT_ID_NUM].SetVisible(true);
				}
				if (this.m_text[(int)eTEXT_ID.TEXT_ID_NUM].GetText() != UserWork.UserIdText)
				{
					this.m_text[(int)eTEXT_ID.TEXT_ID_NUM].SetText(UserWork.UserIdText);
				}
			}
			if (this.m_text[(int)eTEXT_ID.TEXT_VER].GetVisible() == false)
			{
				this.m_text[(int)eTEXT_ID.TEXT_VER].SetVisible(true);
			}
			if (this.m_text[(int)eTEXT_ID.TEXT_VER_NUM].GetVisible() == false)
			{
				this.m_text[(int)eTEXT_ID.TEXT_VER_NUM].SetVisible(true);
			}
			// The version number is refreshed from GL.SHORT_BUNDLE_VERSION whenever the shown text
			// differs.
			if (this.m_text[(int)eTEXT_ID.TEXT_VER_NUM].GetText() != GL.SHORT_BUNDLE_VERSION)
			{
				this.m_text[(int)eTEXT_ID.TEXT_VER_NUM].SetText(GL.SHORT_BUNDLE_VERSION);
			}
		}
	}


	/// <summary>
	/// 初期化
	/// </summary>
	private void update_initialize()
	{
		// A first boot plays the full opening with the shot particle; any other boot jumps
		// straight to the skip white-out.
		if (AGAPI.IsFirst())
		{
			this.menu_object[(int)eOBJECT_ID.OPENING].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.OPENING].SetAnimClip("Take 001");
			this.menu_object[(int)eOBJECT_ID.PAR_SHOT].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.PAR_SHOT].PlayParticle();

			this.m_mode = TITLE_MODE.OPENING;
			this.m_frame = 0;
		}
		else
		{
			this.menu_object[(int)eOBJECT_ID.SKIP_OUT].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.SKIP_OUT].SetAnimClip("Take 001");

			this.m_mode = TITLE_MODE.WHITE_OUT;
		}
	}


	/// <summary>
	/// OP中
	/// </summary>
	private void update_opening()
	{
		// The counter goes up once per update call, so the 1240 limit is measured in frames, not
		// seconds.
		++m_frame;

		// The sound effect keys off the opening animation's own time of 40.03, while the end of
		// the opening keys off the frame count.
		if (40.03f <= this.menu_object[(int)eOBJECT_ID.OPENING].GetAnimTime()
		&&	this.m_se_played == false)
		{
			this.m_se_played = true;
			SoundManager.RawPlaySE(SPKG_L.SE_041_gungekitei);
		}

		// At frame 1240 the title is shown directly, without the white-out used by the skip path;
		// the setup that follows matches update_whiteout.
		if (1240f <= m_frame)
		{
			this.menu_object[(int)eOBJECT_ID.TITLE].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.TITLE].SetAnimClip("Take 001");

			// The repair button is first hidden and made untouchable, then shown only when UserId
			// is positive.
			this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetVisible(false);
			this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(false);
			if (0 < UserWork.UserId)
			{
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetVisible(true);
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(true);
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetAnimClip("Take 001");
			}

			// The ID and version text are hidden here; update shows them again once TITLE_WAIT is
			// reached.
			this.m_text[(int)eTEXT_ID.TEXT_ID_01].SetVisible(false);
			this.m_text[(int)eTEXT_ID.TEXT_ID_NUM].SetVisible(false);
			this.m_text[(int)eTEXT_ID.TEXT_VER].SetVisible(false);
			this.m_text[(int)eTEXT_ID.TEXT_VER_NUM].SetVisible(false);

			// The hikitugi button is shown only on a first boot; on other boots it is hidden and
			// made untouchable.
			if (AGAPI.IsFirst())
			{
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetVisible(true);
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetAnimClip("Take 001");
			}
			else
			{
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetVisible(false);
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetTouchEnabled(false);
			}

			// 規約ダイアログ制御ボタン
			this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_MIRU].SetTouchEnabled(false);
			// The three kiyaku buttons stay untouchable until _init_account_wait has opened their
			// window.
			this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_ACCEPT].SetTouchEnabled(false);
			this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_CANCEL].SetTouchEnabled(false);

			// メッセージボタン無効
			this.menu_object[(int)eOBJECT_ID.BTN_PUSH_OK].SetTouchEnabled(false);
			this.menu_object[(int)eOBJECT_ID.BTN_PUSH_NO].SetTouchEnabled(false);

			this.m_mode = TITLE_MODE.TITLE;
		}
		else
		if (InputManager.IsRelease())
		{
			// A tap during the opening skips it through the same white-out used on later boots.
			this.menu_object[(int)eOBJECT_ID.SKIP_OUT].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.SKIP_OUT].SetAnimClip("Take 001");

			this.m_mode = TITLE_MODE.WHITE_OUT;
		}
	}

	/// <summary>
	/// スキップ中
	/// </summary>
	private void update_whiteout()
	{
		// Waits for the white-out clip to finish, then hides the opening and plays the white-in,
		// the looping title particle and the title.
		if (this.menu_object[(int)eOBJECT_ID.SKIP_OUT].IsAnimEnd())
		{
			this.menu_object[(int)eOBJECT_ID.OPENING].SetVisible(false);
			this.menu_object[(int)eOBJECT_ID.SKIP_OUT].SetVisible(false);

			this.menu_object[(int)eOBJECT_ID.SKIP_IN].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.SKIP_IN].SetAnimClip("Take 001");

			this.menu_object[(int)eOBJECT_ID.PAR_TITLE].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.PAR_TITLE].PlayParticle();

			this.menu_object[(int)eOBJECT_ID.TITLE].SetVisible(true);
			this.menu_object[(int)eOBJECT_ID.TITLE].SetAnimClip("Take 001");

			// From here, the button and text setup repeats the end-of-opening setup in
			// update_opening.
			this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetVisible(false);
			this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(false);
			if (0 < UserWork.UserId)
			{
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetVisible(true);
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(true);
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetAnimClip("Take 001");
			}

			this.m_text[(int)eTEXT_ID.TEXT_ID_01].SetVisible(false);
			this.m_text[(int)eTEXT_ID.TEXT_ID_NUM].SetVisible(false);
			this.m_text[(int)eTEXT_ID.TEXT_VER].SetVisible(false);
			this.m_text[(int)eTEXT_ID.TEXT_VER_NUM].SetVisible(false);

			if (AGAPI.IsFirst())
			{
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetVisible(true);
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetAnimClip("Take 001");
			}
			else
			{
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetVisible(false);
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetTouchEnabled(false);
			}

			// 規約ダイアログ制御ボタン
			this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_MIRU].SetTouchEnabled(false);
			this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_ACCEPT].SetTouchEnabled(false);
			this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_CANCEL].SetTouchEnabled(false);

			// メッセージボタン無効
			this.menu_object[(int)eOBJECT_ID.BTN_PUSH_OK].SetTouchEnabled(false);
			this.menu_object[(int)eOBJECT_ID.BTN_PUSH_NO].SetTouchEnabled(false);

			this.m_mode = TITLE_MODE.TITLE;
		}
	}

	/// <summary>
	/// TITLE表示中
	/// </summary>
	private void update_title()
	{
		// Once the title intro clip ends, clip "001" is set and the menu becomes usable.
		if (this.menu_object[(int)eOBJECT_ID.TITLE].IsAnimEnd())
		{
			this.menu_object[(int)eOBJECT_ID.TITLE].SetAnimClip("001");
			this.m_mode = TITLE_MODE.TITLE_WAIT;
		}
	}

	/// <summary>
	/// メニュー操作可能状態
	/// </summary>
	private void update_title_wait()
	{
		// Input is read on release. BTN_ID.NONE means a tap outside any button, and that tap
		// starts the game.
		if (InputManager.IsRelease())
		{
			var btn = (BTN_ID)InputManager.GetTouchBtnId();
			switch (btn)
			{
			case BTN_ID.NONE:	// TAP
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// The mode is set right after the coroutine starts; the coroutine later moves it
				// to FADE_OUT on success or back to TITLE_WAIT.
				if (AGAPI.IsFirst())
				{
					GL.StartCoroutine(_init_account_wait());
					this.m_mode = TITLE_MODE.FIRST_BOOT;
				}
				else
				{
					GL.StartCoroutine(_login_wait());
					this.m_mode = TITLE_MODE.LOGIN;
				}
				break;

			case BTN_ID.OPENING003:		// 修復
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				// A new repair dialog is created for each press; update_dialog_repair releases it.
				this.m_repair = new CUiTitleRepair();
				this.m_repair.initialize();

				this.m_mode = TITLE_MODE.DIALOG_REPAIR;
				break;

			case BTN_ID.OPENING007:
				// 引き継ぎ
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				// ボタン操作禁止
				this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetTouchEnabled(false);
				// Both buttons are blocked while the hikitugi dialog is open; the HIKITUGI_INPUT
				// case in update re-enables them.
				this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(false);

				// 開始
				this.m_hikitugi = new CUiTitleHikitugi();
				this.m_hikitugi.initialize();

				this.m_mode = TITLE_MODE.HIKITUGI_INPUT;
				break;

			default:
				// Any other button is only logged.
				UnityEngine.Debug.LogWarning(btn);
				break;
			}
		}
	}

	/// <summary>
	/// 新しくアカウント
	/// </summary>
	/// <returns></returns>
	private IEnumerator _init_account_wait()
	{
		// ボタン操作禁止
		this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetTouchEnabled(false);
		// Both title buttons are blocked for the whole kiyaku step; afterwards only the hikitugi
		// button is re-enabled.
		this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(false);

		// 利用規約
		this.menu_object[(int)eOBJECT_ID.WND_KIYAKU].SetVisible(true);
		this.menu_object[(int)eOBJECT_ID.WND_KIYAKU].SetAnimClip("001");

		// The kiyaku buttons are enabled only after the window's open clip "001" has finished.
		while (this.menu_object[(int)eOBJECT_ID.WND_KIYAKU].IsEndAnim() == false)
		{
			yield return null;
		}

		// 規約ダイアログボタン有効
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_MIRU].SetTouchEnabled(true);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_ACCEPT].SetTouchEnabled(true);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_CANCEL].SetTouchEnabled(true);

		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_MIRU].SetVisible(true);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_ACCEPT].SetVisible(true);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_CANCEL].SetVisible(true);
		this.menu_object[(int)eOBJECT_ID.TXT_KIYAKU].SetVisible(true);
		this.menu_object[(int)eOBJECT_ID.TXT_KIYAKU].SetPosZ(-1800);

		BTN_ID kiyaku_sel = BTN_ID.NONE;
		// Loops one frame at a time until OPENING004 or OPENING005 is chosen; OPENING004 proceeds,
		// and OPENING005 counts as a cancel below.
		while (kiyaku_sel == BTN_ID.NONE)
		{
			if (InputManager.IsRelease())
			{
				var btn = (BTN_ID)InputManager.GetTouchBtnId();
				switch (btn)
				{
				case BTN_ID.OPENING004:
				case BTN_ID.OPENING005:
					kiyaku_sel = btn;
					break;

				// OPENING006 opens the terms page at z -1750 and holds this loop until the page
				// ends; the kiyaku window stays open afterwards.
				case BTN_ID.OPENING006:
					{
						CUiHtmlPage wnd = new CUiHtmlPage();
						wnd.set_url("termsofuse/riyoukiyaku");
						wnd.initialize();
						wnd.set_z(-1750);

						// One frame passes before is_end is polled.
						yield return null;

						while (wnd.is_end() == false)
						{
							yield return null;
						}

						wnd.release();
						wnd = null;
					}
					break;
				}
			}

			yield return null;
		}

		// 規約ダイアログボタン無効
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_MIRU].SetTouchEnabled(false);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_ACCEPT].SetTouchEnabled(false);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_CANCEL].SetTouchEnabled(false);

		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_MIRU].SetVisible(false);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_ACCEPT].SetVisible(false);
		this.menu_object[(int)eOBJECT_ID.BTN_KIYAKU_CANCEL].SetVisible(false);
		this.menu_object[(int)eOBJECT_ID.TXT_KIYAKU].SetVisible(false);


		// Clip "003" closes the window, which is hidden only after that clip ends.
		this.menu_object[(int)eOBJECT_ID.WND_KIYAKU].SetAnimClip("003");

		while (this.menu_object[(int)eOBJECT_ID.WND_KIYAKU].IsEndAnim() == false)
		{
			yield return null;
		}

		this.menu_object[(int)eOBJECT_ID.WND_KIYAKU].SetVisible(false);

		// ボタン操作有効
		this.menu_object[(int)eOBJECT_ID.BTN_HIKITUGI].SetTouchEnabled(true);
		// The repair button stays untouchable here, even when a user ID exists.
		this.menu_object[(int)eOBJECT_ID.BTN_REPAIR].SetTouchEnabled(false);

		// Anything but OPENING004 returns to the title without making an API call.
		if (kiyaku_sel != BTN_ID.OPENING004)
		{
			// キャンセル
			this.m_mode = TITLE_MODE.TITLE_WAIT;
			yield break;
		}

		// 各種状態
		yield return GL.StartCoroutine(GameMain.Init());
		yield return GL.StartCoroutine(PushNotification.WaitForIdle());

		// 新規登録
		{
			// Account creation runs only after GameMain.Init and PushNotification.WaitForIdle
			// finish. A failure returns to TITLE_WAIT, so the next tap repeats the whole kiyaku
			// step.
			var ctx = AGAPI.CreateAccount("利用規約に同意");
			yield return GL.StartCoroutine(ctx.WaitForAPI());
			if (ctx.result != AGAPI.APIResult.Success)
			{
				this.m_mode = TITLE_MODE.TITLE_WAIT;
				yield break;
			}
		}

		// 招待コード入力
		if (UserWork.InviteCodeDone == false)
		{
			// Repeats the invite code prompt until a code is accepted or the dialog is closed with
			// a button other than GENE03. A rejected code brings the prompt back with an empty
			// field, because code is declared inside the loop.
			while (true)
			{
				CUiMessageWindow code_input = new CUiMessageWindow();
				code_input.initialize(9, 1, LAYER.DIALOG);
				code_input.set_text(
					"招待コードをお持ちであれば入力してください。\r\n" +
					"\r\n" +
					"※招待コードの入力はこちらでのみ可能です。"
				);
				string code = string.Empty;
				while (code_input.is_end() == false)
				{
					// When the window asks for the keyboard, touch is blocked and one frame
					// passes. UpdateKeyboard is then polled until it returns text, which is copied
					// into the window.
					if (code_input.is_keyboard())
					{
						InputManager.StartKeyboard(code, TouchScreenKeyboardType.ASCIICapable);
						InputManager.SetTouchDisable(true);

						yield return null;

						while (true)
						{
							var text = InputManager.UpdateKeyboard();
							if (text != null)
							{
								code = text;
								code_input.set_find_text(code);
								break;
							}

							yield return null;
						}

						InputManager.SetTouchDisable(false);
						InputManager.EndKeyboard();
					}

					yield return null;
				}

				var btn_id = (BTN_ID)code_input.get_press_button();
				code_input.release();
				code_input = null;

				// GENE03 submits the code; any other button skips the invite code.
				if (btn_id == BTN_ID.GENE03)
				{
					var ctx = AGAPI.Tutorial.InputInviteCode(code);
					yield return GL.StartCoroutine(ctx.WaitForAPI());
					if (ctx.result == AGAPI.APIResult.Success)
					{
						yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog("招待コードを受け付けました", BTN.CLOSE));
						break;
					}
				}
				else
				{
					break;
				}
			}
		}

		// フェードアウト
		FadeManager.FadeOut(4f * (60f / 32f));
		this.m_mode = TITLE_MODE.FADE_OUT;
	}

	/// <summary>
	/// ログイン
	/// </summary>
	/// <returns></returns>
	private IEnumerator _login_wait()
	{
		// GameMain.Init and PushNotification.WaitForIdle finish before the login call, in the same
		// order as on first boot.
		yield return GL.StartCoroutine(GameMain.Init());
		yield return GL.StartCoroutine(PushNotification.WaitForIdle());

		var ctx = AGAPI.Login();
		yield return GL.StartCoroutine(ctx.WaitForAPI());

		// Success fades out; any other result falls through to TITLE_WAIT, where a new tap
		// retries.
		if (ctx.result == AGAPI.APIResult.Success)
		{
			FadeManager.FadeOut(4f * (60f / 32f));
			this.m_mode = TITLE_MODE.FADE_OUT;

			yield break;
		}

		// ログイン失敗
		this.m_mode = TITLE_MODE.TITLE_WAIT;
	}

	/// <summary>
	/// フェードアウト中
	/// </summary>
	private void update_fade_out()
	{
		// Once the fade stops, the base class mode, which is separate from m_mode, is set to
		// MODE.END.
		if (FadeManager.IsPlay() == false)
		{
			this.mode = (int)MODE.END;
		}
	}

	/// <summary>
	/// 修復
	/// </summary>
	private void update_dialog_repair()
	{
		// Waits for the child dialog to end, then releases it in either case. Only a confirmed
		// repair sets m_clear_cache and fades out.
		if (this.m_repair.is_end())
		{
			if (this.m_repair.is_ok())
			{
				this.m_repair.release();
				this.m_repair = null;

				FadeManager.FadeOut(4f * (60f / 32f));
				this.m_clear_cache = true;
				this.m_mode = TITLE_MODE.FADE_OUT;
			}
			else
			if (this.m_repair.is_ok() == false)
			{
				this.m_repair.release();
				this.m_repair = null;

				this.m_mode = TITLE_MODE.TITLE_WAIT;
			}
		}
	}


	/// <summary>
	/// クリアーキャッシュ
	/// </summary>
	/// <returns></returns>
	public bool IsClearCache()
	{
		return this.m_clear_cache;
	}
}
