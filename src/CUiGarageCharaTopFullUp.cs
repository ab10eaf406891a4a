/*
 * Shows a character's full-size picture through its own UI camera, with panning, pinch zoom,
 * inertia and a 90-degree view turn. set_texture_chara_id or set_texture_chara_serial picks the
 * character and stores its picture path and rarity. update then runs an OPEN_MODE state machine.
 * PREP waits for button 134 or 493 to be released and opens, LOAD waits for files and then builds
 * and resets the objects, INANIM waits for the background animation and applies the picture,
 * NORMAL handles gestures and buttons, and ROTATE steps the turn over five frames. close returns
 * to PREP and drops the camera and picture texture, while objects built on the first open are kept
 * until release_after.
 */
using UnityEngine;

internal class CUiGarageCharaTopFullUp : CUiPrefab
{
	/// <summary>
	/// Turn length in frames; update_rotate steps with the literal 5, the same count.
	/// </summary>
	private const int ROTATE_FRAME = 5;

	private GameObject2 backButton;

	private string charaTexPath;

	private int rare;

	private Camera uiCamera;

	private int depth;

	private CUiGarageCharaTopFullUp.OPEN_MODE openMode;

	/// <summary>
	/// 0 is the upright view and 1 the turned view; rotate toggles between them.
	/// </summary>
	private int viewDir;

	/// <summary>
	/// x and y hold the position change and z the scale change that a turn must cover, split into
	/// five equal steps.
	/// </summary>
	private Vector3 rotateDelta;

	private bool isButtonVisible;

	/// <summary>
	/// True when the back-button file was already registered with the cache loader; it picks where
	/// the button is created from and skips releasing that file.
	/// </summary>
	private bool isBackCached;

	/// <summary>
	/// Objects are created only on the first completed load and are kept across later opens.
	/// </summary>
	private bool isFirstLoad;

	private int rotateCount;

	/// <summary>
	/// Slide offset seen on the previous frame, so each frame moves the picture only by the
	/// difference.
	/// </summary>
	private Vector2 prevSlideOffset;

	/// <summary>
	/// Last slide step, carried on after release and shrunk each frame.
	/// </summary>
	private Vector2 inertia;

	/// <summary>
	/// Five background textures, one per rarity index.
	/// </summary>
	private string[] bgTexPaths = new string[5];

	public CUiGarageCharaTopFullUp()
	{
	}

	/// <summary>
	/// The layer and depth are used when open creates the camera, and set_layer_and_depth can
	/// change them before that.
	/// </summary>
	public void initialize(LAYER layer = LAYER.USER_3, int camera_depth = 7)
	{
		CUiManager.add_prefab(this);
		this.m_layer = layer;
		this.depth = camera_depth;
		this.isFirstLoad = true;
		this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.PREP;
		this.viewDir = 0;
		this.isButtonVisible = true;
	}

	public override void load()
	{
	}

	public override void create()
	{
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("chara_fullUP");
		if (this.uiCamera != null)
		{
			GL.DeleteCameraEx(this.uiCamera);
			this.uiCamera = null;
		}
		if (this.menu_object != null)
		{
			foreach (GameObject2 gameObject in this.menu_object)
			{
				gameObject.Delete();
			}
		}
		if (this.backButton != null)
		{
			this.backButton.Delete();
		}
		// A back-button file that came from the cache is left for the cache to own.
		if (!this.isBackCached)
		{
			CUiManager.release_file("1pageback");
		}
		if (this.menu_prefab != null)
		{
			this.menu_prefab.Delete();
			// Background textures are released only when the prefab was created.
			foreach (string path in this.bgTexPaths)
			{
				CUiManager.release_file_tex(path);
			}
		}
	}

	public override void update()
	{
		switch (this.openMode)
		{
		case CUiGarageCharaTopFullUp.OPEN_MODE.PREP:
		{
			int touchBtnId = InputManager.GetTouchBtnId(false);
			// Only buttons 134 and 493 open the view, and only on release.
			if (touchBtnId != 134 && touchBtnId != 493)
			{
				break;
			}
			if (InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.open();
				break;
			}
			break;
		}
		case CUiGarageCharaTopFullUp.OPEN_MODE.LOAD:
			if (!CUiManager.is_file_load_end())
			{
				break;
			}
			// The first load builds the objects, and later opens reuse them and only reset their
			// pose and animations below.
			if (this.isFirstLoad)
			{
				this.create_objects();
				this.isFirstLoad = false;
			}
			this.menu_prefab.SetVisible(true, false);
			this.backButton.SetVisible(true, false);
			// The picture stays hidden until INANIM applies the texture.
			this.menu_object[0].SetVisible(false, false);
			this.menu_object[3].SetAnimClip("001", false);
			this.menu_object[3].AddAnimClip("002", false);
			this.menu_object[4].SetAnimClip("Take 001", false);
			this.menu_object[4].AddAnimClip("001", false);
			this.backButton.SetAnimClip("002", true);
			GameObject2 gameObject = new GameObject2(this.menu_object[4].FindObject("BG_item_get_obj"));
			// GetRareTexIdx is treated as 1-based here, so its result minus one indexes the five
			// loaded backgrounds.
			gameObject.SetTexture(CUiManager.create_texture(this.bgTexPaths[UT.GetRareTexIdx(this.rare) - 1]));
			this.menu_object[5].SetVisible(false, false);
			this.menu_object[6].SetVisible(false, false);
			// Rarity 2 or 3 shows the glow line, rarity 4 also shows the particle effect, and any
			// other value shows neither.
			switch (this.rare)
			{
			case 2:
			case 3:
				this.menu_object[5].SetVisible(true, false);
				break;
			case 4:
				this.menu_object[6].SetVisible(true, false);
				this.menu_object[5].SetVisible(true, false);
				break;
			}
			this.menu_object[6].GetParticleSystem().Clear();
			this.menu_object[6].SetPos(0f, -380f, -100f);
			this.menu_object[6].SetRot(0f, 180f, 180f);
			this.menu_object[3].SetPos(0f, 0f, 0f);
			this.menu_object[3].SetRot(0f, 0f, 0f);
			this.backButton.SetPos(0f, 0f, 0f);
			this.backButton.SetRot(0f, 0f, 0f);
			this.viewDir = 0;
			this.isButtonVisible = true;
			this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.INANIM;
			break;
		case CUiGarageCharaTopFullUp.OPEN_MODE.INANIM:
			if (this.menu_object[4].IsAnimEnd("001"))
			{
				Texture2D texture2D = CUiManager.create_texture(this.charaTexPath);
				this.menu_object[0].SetPos(0f, -210f, -20f);
				this.menu_object[0].SetRot(-90f, 90f, 270f);
				// Pictures up to 1024 wide go on the 1024 object and wider ones go on the 2048
				// object.
				if (texture2D.width <= 1024)
				{
					this.menu_object[1].SetVisible(false, false);
					this.menu_object[2].SetVisible(true, false);
					this.menu_object[2].SetTexture(texture2D);
				}
				else
				{
					this.menu_object[2].SetVisible(false, false);
					this.menu_object[1].SetVisible(true, false);
					this.menu_object[1].SetTexture(texture2D);
				}
				// Touch is enabled only now, so gestures are ignored during the opening animation.
				this.menu_prefab.SetTouchEnabled(true);
				this.backButton.SetTouchEnabled(true);
				this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.NORMAL;
			}
			break;
		case CUiGarageCharaTopFullUp.OPEN_MODE.NORMAL:
			this.update_normal();
			break;
		case CUiGarageCharaTopFullUp.OPEN_MODE.ROTATE:
			this.update_rotate();
			break;
		}
	}

	private void update_normal()
	{
		Vector3 pos = this.menu_object[0].GetPos();
		if (InputManager.IsPinch())
		{
			this.inertia.Set(0f, 0f);
			GameObject2 gameObject = this.menu_object[0];
			Vector3 scl = gameObject.GetScl();
			Vector2 a = new Vector2(pos.x, pos.y);
			// Vector from the picture's centre to the pinch point, used to keep that point fixed
			// while scaling.
			Vector2 vector = InputManager.GetPinchPos(InputManager.POS_MODE.C_TO_RU) - a;
			// num is the finger distance on the previous frame and num2 the current one, so num2 /
			// num is the zoom ratio.
			float num = InputManager.GetPinchDist() - InputManager.GetPinchDistDiff();
			float num2 = InputManager.GetPinchDist();
			scl *= num2 / num;
			// Scale is held between 0.5 and 2.5 by replacing num2 so the ratio lands exactly on
			// the limit: scale 2.4 with distances going from 100 to 120 would give 2.88, so num2
			// becomes 100 * 2.5 / 2.4 ≈ 104.2 and the scale becomes 2.5.
			if (scl.x < 0.5f)
			{
				num2 = num * 0.5f / gameObject.GetScl().x;
			}
			if (scl.x > 2.5f)
			{
				num2 = num * 2.5f / gameObject.GetScl().x;
			}
			scl = gameObject.GetScl() * num2 / num;
			// The offset grows by the same ratio, and moving the picture back by that growth keeps
			// the pinch point under the fingers.
			vector = vector * num2 / num - vector;
			pos.x -= vector.x;
			pos.y -= vector.y;
			gameObject.SetScl(scl);
			gameObject.SetPos(pos);
		}
		else if (InputManager.IsSlide())
		{
			Vector2 vector2 = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD) - this.prevSlideOffset;
			this.prevSlideOffset = InputManager.GetSlideOffset(InputManager.POS_MODE.LU_TO_RD);
			pos.x += vector2.x;
			// Slide y grows downward while the picture's y grows upward, hence the subtraction.
			pos.y -= vector2.y;
			this.menu_object[0].SetPos(pos);
			if (InputManager.IsRelease(true))
			{
				// The last frame's step becomes the inertia for the glide after release.
				this.inertia = vector2;
				this.prevSlideOffset.Set(0f, 0f);
			}
		}
		else if (InputManager.IsDoubleTap())
		{
			// A double tap resets the picture to the centre position of the current view and to
			// scale 1.
			if (this.viewDir == 0)
			{
				this.menu_object[0].SetPos(0f, -210f, -20f);
			}
			else
			{
				this.menu_object[0].SetPos(0f, 0f, -20f);
			}
			this.menu_object[0].SetScl(1f);
		}
		else if (InputManager.IsRelease(true))
		{
			int touchBtnId = InputManager.GetTouchBtnId(true);
			// 342 is the back button id set in create_objects and closes the view, 597 starts the
			// turn, and releasing anywhere else toggles the buttons.
			if (touchBtnId != 342)
			{
				if (touchBtnId != 597)
				{
					this.enable_button_switch();
				}
				else
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					this.rotate();
				}
			}
			else
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
				this.close();
			}
		}
		else if (!InputManager.IsKeep())
		{
			float num3 = this.inertia.magnitude;
			// Each frame the glide speed drops by 5 and is capped at 100, and it stops at 5 or
			// less: a step of 30 moves 25, 20, 15, 10, 5 and then stops.
			if (num3 > 5f)
			{
				num3 -= 5f;
				if (num3 > 100f)
				{
					num3 = 100f;
				}
				this.inertia = this.inertia.normalized * num3;
				pos.x += this.inertia.x;
				pos.y -= this.inertia.y;
				this.menu_object[0].SetPos(pos);
			}
		}
		else
		{
			// Holding without sliding or pinching cancels the glide.
			this.inertia.Set(0f, 0f);
		}
		// Runs after every branch, so neither gestures nor the glide can leave the picture outside
		// the clamp range.
		this.clamp_pos();
	}

	private void update_rotate()
	{
		int num;
		this.rotateCount = (num = this.rotateCount + 1);
		// Calls 1 to 5 step the turn, and the sixth call finishes it and places the buttons for
		// the new view.
		if (num > 5)
		{
			this.menu_object[6].GetParticleSystem().Play(true);
			switch (this.viewDir)
			{
			case 0:
				this.menu_object[3].SetPos(0f, 0f, 0f);
				this.menu_object[3].SetRot(0f, 0f, 0f);
				this.backButton.SetPos(0f, 0f, 0f);
				this.backButton.SetRot(0f, 0f, 0f);
				break;
			case 1:
				this.menu_object[3].SetPos(-247f, 250f, 0f);
				this.menu_object[3].SetRot(0f, 0f, 90f);
				this.backButton.SetPos(-249f, -248f, 0f);
				this.backButton.SetRot(0f, 0f, 90f);
				break;
			}
			this.menu_object[3].SetAnimClip("001", false);
			this.menu_object[3].AddAnimClip("002", false);
			this.backButton.SetAnimClip("001", true);
			this.backButton.AddAnimClip("002", true);
			this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.NORMAL;
			return;
		}
		GameObject2 gameObject = this.menu_object[0];
		// Each step adds a fifth of rotateDelta, so after five steps position and scale reach
		// their targets.
		gameObject.AddPosX(this.rotateDelta.x / 5f);
		gameObject.AddPosY(this.rotateDelta.y / 5f);
		gameObject.AddScl(this.rotateDelta.z / 5f);
		switch (this.viewDir)
		{
		case 0:
			// Five steps of 18 degrees make a 90-degree turn back to the initial pose.
			gameObject.AddRotX(18f);
			return;
		case 1:
		{
			// For the turned view, x goes -108, -126 and so on to -180 over counts 1 to 5.
			float x = -90f + -18f * (float)this.rotateCount;
			float y = 90f;
			float z = 270f;
			this.menu_object[0].SetRot(x, y, z);
			return;
		}
		default:
			return;
		}
	}

	public void set_texture_chara_id(int chara_id)
	{
		// The character cannot be changed while the picture is animating in, shown or turning.
		if (this.openMode > CUiGarageCharaTopFullUp.OPEN_MODE.LOAD && this.openMode < CUiGarageCharaTopFullUp.OPEN_MODE.END)
		{
			return;
		}
		if (chara_id < 0)
		{
			// A negative id parks the view in END, which update ignores; a later valid id moves it
			// back to PREP.
			this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.END;
			return;
		}
		if (this.openMode == CUiGarageCharaTopFullUp.OPEN_MODE.LOAD)
		{
			// During LOAD a new character is taken only after loading finishes.
			if (!CUiManager.is_file_load_end())
			{
				return;
			}
		}
		else
		{
			this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.PREP;
		}
		GDCItemData gdcitemData = new GDCItemData(chara_id);
		int pic = gdcitemData.GetCHARACTER().pic;
		this.rare = gdcitemData.RareLevel;
		this.charaTexPath = UT.GetChara2DPath(pic);
	}

	public void set_texture_chara_serial(int serial_id)
	{
		if (serial_id == -1)
		{
			this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.END;
			return;
		}
		_ST_ITEM parts = UserWork.GetParts(serial_id);
		this.set_texture_chara_id(parts.no);
	}

	private void open()
	{
		if (this.openMode != CUiGarageCharaTopFullUp.OPEN_MODE.PREP)
		{
			return;
		}
		this.mode = 6;
		// A separate camera at the stored layer and depth draws the view; touch handling for that
		// camera is switched and flicks are disabled until close restores both.
		this.uiCamera = GL.AddCameraUiEx(" for CharaFull", this.m_layer);
		this.uiCamera.depth = (float)this.depth;
		InputManager.SetTouchDisableEx(this.uiCamera, true);
		InputManager.FlickEnable(false);
		if (this.isFirstLoad)
		{
			this.load_files();
		}
		// The picture texture is loaded on each open and released by close.
		CUiManager.load_file_tex(this.charaTexPath);
		this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.LOAD;
	}

	private void rotate()
	{
		if (this.openMode != CUiGarageCharaTopFullUp.OPEN_MODE.NORMAL)
		{
			return;
		}
		this.viewDir++;
		// viewDir alternates 0, 1, 0 and so on.
		if (this.viewDir > 1)
		{
			this.viewDir = 0;
		}
		Vector3 pos = this.menu_object[0].GetPos();
		switch (this.viewDir)
		{
		case 0:
			// The upright view targets position (0, -210) at scale 1: from (100, -50) at scale 1.5
			// the delta is (-100, -160, -0.5), or (-20, -32, -0.1) per frame.
			this.rotateDelta.y = -210f - pos.y;
			this.rotateDelta.x = 0f - pos.x;
			this.rotateDelta.z = 1f - this.menu_object[0].GetSclX();
			// Rotation jumps to -180 here, and update_rotate adds 18 per frame to bring it back.
			this.menu_object[0].SetRot(-180f, 90f, 270f);
			this.menu_object[6].SetPos(0f, -380f, -100f);
			this.menu_object[6].SetRot(0f, 180f, 180f);
			break;
		case 1:
			// The turned view targets (0, 0) at scale 1.
			this.rotateDelta.y = 0f - pos.y;
			this.rotateDelta.x = 0f - pos.x;
			this.rotateDelta.z = 1f - this.menu_object[0].GetSclX();
			this.menu_object[0].SetRot(-90f, 90f, 270f);
			this.menu_object[6].SetPos(740f, 50f, -100f);
			this.menu_object[6].SetRot(0f, 180f, 90f);
			break;
		}
		// The particle effect is cleared and stopped during the turn and played again when the
		// turn ends.
		this.menu_object[6].GetParticleSystem().Clear();
		this.menu_object[6].GetParticleSystem().Stop();
		this.menu_object[3].SetAnimClip("004", false);
		this.menu_object[3].AddAnimClip("Take 001", false);
		this.backButton.SetAnimClip("004", true);
		this.backButton.AddAnimClip("Take 001", true);
		this.backButton.SetPos(0f, 0f, 0f);
		this.rotateCount = 0;
		this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.ROTATE;
	}

	public void enable_button_switch()
	{
		if (this.openMode != CUiGarageCharaTopFullUp.OPEN_MODE.NORMAL)
		{
			return;
		}
		this.isButtonVisible = !this.isButtonVisible;
		this.menu_object[3].SetVisible(this.isButtonVisible, false);
		this.menu_object[3].SetTouchEnabled(this.isButtonVisible);
		this.backButton.SetVisible(this.isButtonVisible, false);
		this.backButton.SetTouchEnabled(this.isButtonVisible);
	}

	public void close()
	{
		this.openMode = CUiGarageCharaTopFullUp.OPEN_MODE.PREP;
		this.menu_prefab.SetVisible(false, false);
		this.menu_prefab.SetTouchEnabled(false);
		this.backButton.SetVisible(false, false);
		this.backButton.SetTouchEnabled(false);
		CUiManager.release_file_tex(this.charaTexPath);
		InputManager.SetTouchDisableEx(this.uiCamera, false);
		InputManager.FlickEnable(true);
		if (this.uiCamera != null)
		{
			GL.DeleteCameraEx(this.uiCamera);
			this.uiCamera = null;
		}
	}

	public void set_layer_and_depth(LAYER layer, int camera_depth)
	{
		this.m_layer = layer;
		this.depth = camera_depth;
	}

	private void clamp_pos()
	{
		Vector3 pos = this.menu_object[0].GetPos();
		Vector3 scl = this.menu_object[0].GetScl();
		// On each axis the picture's centre stays within 400 units times its scale of the origin;
		// at scale 2, x stays between -800 and 800.
		if (pos.x < -400f * scl.x)
		{
			pos.x = -400f * scl.x;
		}
		if (pos.x > 400f * scl.x)
		{
			pos.x = 400f * scl.x;
		}
		if (pos.y < -400f * scl.y)
		{
			pos.y = -400f * scl.y;
		}
		if (pos.y > 400f * scl.y)
		{
			pos.y = 400f * scl.y;
		}
		this.menu_object[0].SetPos(pos);
	}

	private void load_files()
	{
		CUiManager.load_file("chara_fullUP", null);
		// The back-button file is loaded only if the cache loader has not already registered it.
		this.isBackCached = CUiCacheLoader.is_add_file("1pageback");
		if (!this.isBackCached)
		{
			CUiManager.load_file("1pageback", null);
		}
		for (int i = 0; i < 5; i++)
		{
			// Paths are built with indices 1 to 5.
			this.bgTexPaths[i] = "ui_tex/gacha/BG_item_get_0" + (i + 1);
			CUiManager.load_file_tex(this.bgTexPaths[i]);
		}
	}

	private void create_objects()
	{
		this.menu_prefab = CUiManager.create_object("chara_fullUP");
		this.menu_object = new GameObject2[7];
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "chara_full"),
			new FindList(1, "chara_full_2048"),
			new FindList(2, "chara_full_1024"),
			new FindList(3, "btn_kirikae"),
			new FindList(4, "BG_item_get"),
			new FindList(5, "gacha_bg_glowline"),
			new FindList(6, "effect_particle_gacha_hexagon_01")
		});
		// Layers are set only here on the first load, so a layer changed later through
		// set_layer_and_depth reaches only the camera.
		this.set_layer(this.m_layer);
		this.menu_prefab.SetVisible(false, false);
		this.menu_prefab.SetTouchEnabled(false);
		if (this.isBackCached)
		{
			this.backButton = CUiCacheLoader.create_object("1pageback", null);
		}
		else
		{
			this.backButton = CUiManager.create_object("1pageback");
		}
		this.backButton.SetLayer(this.m_layer);
		// The back button gets id 342 so that update_normal can recognise it.
		this.backButton.FindObject("btn_1pageback").GetComponent<ControlButton>().m_id = 342;
		this.rotateDelta = default(Vector3);
		this.menu_object[0].SetLayer(this.m_layer);
		this.menu_object[3].SetLayer(this.m_layer);
	}

	private enum OPEN_MODE
	{
		PREP,
		LOAD,
		INANIM,
		NORMAL,
		ROTATE,
		END
	}

	private enum eOBJECT_ID
	{
		CHARA_FULL,
		CHARA_FULL_2048,
		CHARA_FULL_1024,
		BTN_KIRIKAE,
		BG,
		EFFECT01,
		EFFECT02,
		MAX
	}
}
