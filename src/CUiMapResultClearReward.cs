/*
 * Shows a clear-reward result screen made of a shared result window and a panel holding the given
 * item name. Both sit on one layer with their own 2D UI camera. update polls touch input until
 * button id 23 is released, after which is_end reports true and the caller should call release.
 */
using UnityEngine;

public class CUiMapResultClearReward
{
	public void initialize(LAYER layer, int btn_id, string item_name)
	{
		this.m_window = new CUiMapResultWindow();
		this.m_window.initialize(btn_id);
		this.m_window.set_layer(layer);
		this.m_reward = new CUiMapResultClearRewardData();
		this.m_reward.initialize(item_name);
		this.m_reward.set_layer(layer);
		this.m_camera_2d = GL.AddCameraUiEx(" for MapResultClearReward", layer);
	}

	public void release()
	{
		this.m_window.release();
		this.m_reward.release();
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

	private CUiMapResultClearRewardData m_reward;

	private Camera m_camera_2d;

	private int m_mode;
}
