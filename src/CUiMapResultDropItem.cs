/*
 * Runs the drop-item box list on its own camera through a small mode machine. update drives the
 * list every frame and waits for its open animation to finish. It then waits for button id 23 to
 * be released, after which is_end is true.
 */
using UnityEngine;

public class CUiMapResultDropItem
{
	public void initialize()
	{
		LAYER item_layer = LAYER.USER_3;
		// Items go on USER_3, while the list's other layer and the camera share USER_4.
		LAYER layer = LAYER.USER_4;
		this.m_item_list = new CUiMapDropItemBoxList();
		this.m_item_list.initialize(item_layer, layer, true);
		this.m_camera_2d = GL.AddCameraUiEx(" for MapDropItem", layer);
		// Starting in mode 1 skips mode 0, so update begins by waiting for is_open_end.
		// set_box_open is not reached from update unless m_mode is set back to 0.
		this.m_mode = 1;
	}

	public void release()
	{
		this.m_item_list.release();
		GL.DeleteCameraEx(this.m_camera_2d);
	}

	public void update()
	{
		this.m_item_list.update();
		switch (this.m_mode)
		{
		case 0:
		{
			if (this.m_item_list.is_normal_mode())
			{
				this.m_item_list.set_box_open();
				this.m_mode = 1;
			}
			break;
		}
		case 1:
		{
			if (this.m_item_list.is_open_end())
			{
				this.m_mode = 2;
			}
			break;
		}
		case 2:
		{
			int touchBtnId = InputManager.GetTouchBtnId(false);
			if (touchBtnId != 0 && touchBtnId == 23 && InputManager.IsRelease(true))
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				this.m_mode = 3;
			}
			break;
		}
		}
	}

	public bool is_end()
	{
		return this.m_mode == 3;
	}

	private CUiMapDropItemBoxList m_item_list;

	private Camera m_camera_2d;

	private int m_mode;

	private enum eMODE
	{
		NORMAL,
		OPEN,
		WAIT,
		RELEASE
	}
}
