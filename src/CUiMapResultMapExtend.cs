/*
 * Shows the map-extension result: a result window, a skill-point panel and a star row share one
 * layer and one camera. The stars are created hidden, and update reveals them the first frame the
 * skill-point panel reports is_anim_end. Separately, update ends the screen when button id 23 is
 * released.
 */
using UnityEngine;

public class CUiMapResultMapExtend
{
	public void initialize(LAYER layer = LAYER.USER_1, int btn_id = 0)
	{
		this.m_window = new CUiMapResultWindow();
		this.m_window.initialize(btn_id);
		this.m_window.set_layer(layer);
		this.m_data = new CUiMapResultMapExtendData();
		this.m_data.initialize();
		this.m_data.set_layer(layer);
		this.m_star = new CUiMapResultMapExtendStar();
		this.m_star.initialize();
		this.m_star.set_layer(layer);
		this.m_star.set_visible(false);
		this.m_camera_2d = GL.AddCameraUiEx(" for MapResultMapExtend", layer);
	}

	public void release()
	{
		this.m_window.release();
		this.m_data.release();
		this.m_star.release();
		GL.DeleteCameraEx(this.m_camera_2d);
	}

	public void update()
	{
		// m_star_ready stops ready_visible from being requested again on later frames.
		if (!this.m_star_ready && this.m_data.is_anim_end())
		{
			this.m_star_ready = true;
			this.m_star.ready_visible();
		}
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

	private CUiMapResultMapExtendData m_data;

	private CUiMapResultMapExtendStar m_star;

	private Camera m_camera_2d;

	private int m_mode;

	private bool m_star_ready;
}
