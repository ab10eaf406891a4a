/*
 * Shows a level-up result. initialize builds a result window plus either the normal panel
 * (is_special 0) or the special panel (is_special 1), all on one layer with a dedicated camera.
 * release tears down the same pair, chosen again by m_is_special. update waits for button id 23 to
 * be released, and then is_end returns true.
 */
using UnityEngine;

public class CUiMapResultLevelup
{
	public void initialize(LAYER layer, int is_special, int next_btn_id, int level)
	{
		this.m_is_special = is_special;
		// An is_special other than 0 or 1 creates only the camera, and release then deletes only
		// that camera.
		if (this.m_is_special == 0)
		{
			this.m_window = new CUiMapResultWindow();
			this.m_window.initialize(next_btn_id);
			this.m_window.set_layer(layer);
			this.m_levelup_normal = new CUiMapResultLevelupNormal();
			this.m_levelup_normal.initialize(level);
			this.m_levelup_normal.set_layer(layer);
		}
		if (this.m_is_special == 1)
		{
			this.m_window = new CUiMapResultWindow();
			this.m_window.initialize(next_btn_id);
			this.m_window.set_layer(layer);
			this.m_levelup_special = new CUiMapResultLevelupSpecial();
			this.m_levelup_special.initialize(level);
			this.m_levelup_special.set_layer(layer);
		}
		this.m_camera_2d = GL.AddCameraUiEx(" for MapResultLevelup", layer);
	}

	public void release()
	{
		if (this.m_is_special == 0)
		{
			this.m_window.release();
			this.m_levelup_normal.release();
		}
		if (this.m_is_special == 1)
		{
			this.m_window.release();
			this.m_levelup_special.release();
		}
		GL.DeleteCameraEx(this.m_camera_2d);
	}

	public void update()
	{
		int touchBtnId = InputManager.GetTouchBtnId(false);
		if (touchBtnId == 23 && InputManager.IsRelease(true))
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
			this.m_mode = 1;
		}
	}

	public bool is_end()
	{
		return this.m_mode == 1;
	}

	public void set_layer(LAYER layer)
	{
	}

	private CUiMapResultWindow m_window;

	private CUiMapResultLevelupNormal m_levelup_normal;

	private CUiMapResultLevelupSpecial m_levelup_special;

	private Camera m_camera_2d;

	private int m_is_special;

	private int m_mode;
}
