/*
 * Drives the parts catalogue screen as a plain controller rather than a prefab. It owns the left
 * detail pane, the right list pane and a CUiGarageKurumaEquipInfo panel on LAYER.USER_2, and
 * update polls them each frame. When the right list reports a new selection, the index is mapped
 * through the UserWork.ItemZukan list to an item id, which is sent to the left pane and the info
 * panel. Buttons open and close the info panel or call kaisetu_viible_switch. A return press moves
 * mode to 1, which is_end reports to the caller.
 */
using System.Collections.Generic;
using System.Linq;

public class CUiGarageChallengeDataParts
{
	private enum eMODE
	{
		NORMAL = 0,
		RELEASE,
	}

	CUiGarageChallengeDataPartsL challengePartsL;
	CUiGarageChallengeDataPartsR challengePartsR;

	CUiGarageKurumaEquipInfo kurumaEquip;

	private int mode;
	/// <summary>
	/// Last handled selection: an index into the list, or -100. It starts at -1, so the first real
	/// selection differs from it.
	/// </summary>
	private int battleLog =-1;

	public CUiGarageChallengeDataParts()
	{
	}
	
	public void initialize()
	{
		challengePartsL = new CUiGarageChallengeDataPartsL();
		challengePartsL.initialize();

		challengePartsR = new CUiGarageChallengeDataPartsR();
		challengePartsR.initialize();
		challengePartsR.set_enable_scroll_button(false);

		kurumaEquip = new CUiGarageKurumaEquipInfo();
		kurumaEquip.initialize_warehouse(LAYER.USER_2);
		
		mode = 0;
	}
	
	public void release()
	{
		if(challengePartsL != null)
		{
			challengePartsL.release();
			
			challengePartsL = null;
		}
		
		if(challengePartsR != null)
		{
			challengePartsR.release();
			
			challengePartsR = null;
		}
		
		if(kurumaEquip != null)
		{
			kurumaEquip.release();
			
			kurumaEquip = null;
		}
	}
	
	public void update()
	{
		switch(mode)
		{
			case (int)eMODE.NORMAL:
				Normal();
				break;
		}
	}
	
	private void Normal()
	{
		ZukanData zukan = UserWork.ItemZukan;
		List<int> zukanList = zukan.ToList();
		int select_id = challengePartsR.get_select_id();
		
		//選択しているIDと、前のIDが違うなら
		if(select_id != -1 && battleLog != select_id)
		{
			// Stored before the branch, so the same selection is not redrawn on later frames while
			// the list keeps reporting it.
			battleLog = select_id;
			
			//ダイアログを閉じるため-1
			if(select_id == -100)
			{
				// Clears the left pane: no model, info item 0 and placeholder status text.
				challengePartsL.draw_parts(-1);
				kurumaEquip.set_parts_info_item_id(0);
				challengePartsL.set_status_under(-1);
			}
			else
			{
				// select_id is a position in the ItemZukan list, not an item id; e.g. select_id 2
				// shows zukanList[2].
				challengePartsL.draw_parts(zukanList[select_id]);
				kurumaEquip.set_parts_info_item_id(zukanList[select_id]);
				challengePartsL.set_status_under(zukanList[select_id]);
			}
		}
		
		switch(InputManager.GetTouchBtnId())
		{
			case (int)BTN_ID.KURUMA03:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
				
					kurumaEquip.info_visible(true);
					// Disables the left pane's info button while the panel is open; KURUMA29
					// re-enables it.
					challengePartsL.set_enable_btn_on(false);
					// Uses the stored index of the last selection. Before any selection, or after the
					// -100 close case, it shows no part, as that case does.
					kurumaEquip.set_parts_info_item_id(battleLog >= 0 ? zukanList[battleLog] : 0);
				}
				break;
			}
			
			case (int)BTN_ID.KURUMA29:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					kurumaEquip.info_visible(false);
					challengePartsL.set_enable_btn_on(true);
				}
				break;
			}
			
			case (int)BTN_ID.KURUMA28:
			{
				if(InputManager.IsRelease())
				{
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
					kurumaEquip.kaisetu_viible_switch();
				}
				break;
			}
			
		}
		if(CUiGarage.is_press_return() == true)
		{
			SoundManager.PlayMenuSE(SoundManager.MENU_SE.NO);
			
			// Mode 1 is eMODE.RELEASE: update no longer runs Normal, and is_end returns true.
			this.mode = 1;
		}
	}
	
	public bool is_end()
	{
		if(this.mode == 1)
		{
			return true;
		}
		
		return false;
	}
}
