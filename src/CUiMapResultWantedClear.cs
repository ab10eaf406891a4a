/*
 * Shows the wanted-clear panel for the current map quest on its own camera, passing success as
 * true. update waits for button id 83 to be released, then is_end returns true so the caller can
 * release the panel and camera.
 */
using UnityEngine;

public class CUiMapResultWantedClear
{
	public void initialize(LAYER layer = LAYER.USER_1)
	{
		this.m_data = new CUiMapResultWantedClearData();
		this.m_data.initialize(GL.m_map.m_quest, true);
		this.m_data.set_layer(layer);
		this.m_camera_2d = GL.AddCameraUiEx(" for MapResultWantedClear", layer);
	}

	public void release()
	{
		this.m_data.release();
		GL.DeleteCameraEx(this.m_camera_2d);
	}

	public void update()
	{
		int touchBtnId = InputManager.GetTouchBtnId(false);
		if (touchBtnId == 83 && InputManager.IsRelease(true))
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

	private CUiMapResultWantedClearData m_data;

	private Camera m_camera_2d;

	private int m_mode;
}
