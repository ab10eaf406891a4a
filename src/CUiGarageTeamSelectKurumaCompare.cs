/*
 * Builds the side-by-side car compare view: its own UI camera on LAYER.USER_2, a background
 * window, and left and right stat panels for the two car ids from the caller. The camera is
 * created and passed to SetTouchDisableEx first, and release undoes that before freeing the three
 * panels. set_visible and set_enable_touch fan out to all three panels, so the owner treats the
 * view as one unit while a dialog is shown.
 */
using UnityEngine;

public class CUiGarageTeamSelectKurumaCompare
{
	UnityEngine.Camera assetCamera;
	CUiGarageTeamSelectKurumaCompareW			m_compareW;
	CUiGarageTeamSelectKurumaCompareL			m_compareL;
	CUiGarageTeamSelectKurumaCompareR			m_compareR;
	
	//------------------------------------------------------------------------------
	public void initialize(int left_tank_id,int right_tank_id)
	{
		// The camera must exist before the panels, which are all put on the same LAYER.USER_2.
		assetCamera = GL.AddCameraUiEx(" for KurumaCompare",LAYER.USER_2);
		InputManager.SetTouchDisableEx(assetCamera, true);
		m_compareW = new CUiGarageTeamSelectKurumaCompareW();
		m_compareW.initialize();
		m_compareW.set_layer(LAYER.USER_2);
		
		m_compareL = new CUiGarageTeamSelectKurumaCompareL();
		m_compareL.initialize(left_tank_id);
		m_compareL.set_layer(LAYER.USER_2);
		// Scroll buttons are turned off on both sides.
		m_compareL.set_enable_scroll_button(false);
		
		m_compareR = new CUiGarageTeamSelectKurumaCompareR();
		m_compareR.initialize(right_tank_id);
		m_compareR.set_layer(LAYER.USER_2);
		m_compareR.set_enable_scroll_button(false);

	}
	//------------------------------------------------------------------------------
	public void release()
	{
		InputManager.SetTouchDisableEx(assetCamera, false);
		GL.DeleteCameraEx(assetCamera);
		m_compareW.release();
		m_compareL.release();
		m_compareR.release();
	}
	public void update()
	{
	}
	public void set_visible(bool is_visible)
	{
		m_compareW.set_visible(is_visible);
		m_compareL.set_visible(is_visible);
		m_compareR.set_visible(is_visible);
	}
	public void set_enable_touch(bool is_enable)
	{
		m_compareW.set_enable_touch(is_enable);
		m_compareL.set_enable_touch(is_enable);
		m_compareR.set_enable_touch(is_enable);
	}

}
