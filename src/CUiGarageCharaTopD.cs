/*
 * Shows three action buttons beneath the character screen and enables or greys them out for the
 * current character. A serial id above zero enables all three at full colour, while zero or a
 * negative id disables touch and dims them to half brightness.
 */
using UnityEngine;

public class CUiGarageCharaTopD : CUiPrefab
{
	public CUiGarageCharaTopD()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab(this);
	}

	public override void load()
	{
		CUiManager.load_file("left_under01_charatop", null);
	}

	public override void create()
	{
		this.menu_prefab = CUiManager.create_object("left_under01_charatop");
		this.menu_object = new GameObject2[3];
		// Buttons are stored in menu_object in eOBJECT_ID order, at indices 0 to 2.
		FindList.Set(this.menu_prefab, ref this.menu_object, new FindList[]
		{
			new FindList(0, "btn_tokugihuka_s"),
			new FindList(1, "btn_tokugilvup_s"),
			new FindList(2, "btn_kyoukagousei_s")
		});
	}

	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		CUiManager.release_file("left_under01_charatop");
		// The prefab is deleted only if create has run.
		if (this.menu_prefab != null)
		{
			this.menu_prefab.Delete();
		}
	}

	public void set_chara_serial(int serial_id)
	{
		if (serial_id > 0)
		{
			this.menu_object[0].SetTouchEnabled(true);
			this.menu_object[1].SetTouchEnabled(true);
			this.menu_object[2].SetTouchEnabled(true);
			this.menu_object[0].SetColorRGB(new Color(1f, 1f, 1f, 1f));
			this.menu_object[1].SetColorRGB(new Color(1f, 1f, 1f, 1f));
			this.menu_object[2].SetColorRGB(new Color(1f, 1f, 1f, 1f));
		}
		else
		{
			this.menu_object[0].SetTouchEnabled(false);
			this.menu_object[1].SetTouchEnabled(false);
			this.menu_object[2].SetTouchEnabled(false);
			this.menu_object[0].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
			this.menu_object[1].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
			this.menu_object[2].SetColorRGB(new Color(0.5f, 0.5f, 0.5f, 1f));
		}
	}

	private enum eOBJECT_ID
	{
		BTN_TOKUGIHUKA,
		BTN_TOKUGIKYOU,
		BTN_GOUSEI,
		MAX
	}
}
