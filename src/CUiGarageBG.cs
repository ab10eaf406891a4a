/*
 * Holds a garage background and a town background, loading and creating both together and showing
 * one at a time through set_garage and set_town. CUiGarageBGGarage queues its file in load, builds
 * it from the cache on the background layer in create and swaps its single window texture;
 * release_after gives the file back to the cache.
 */
using UnityEngine;
using valnetor;

public class CUiGarageBG {
	#region variable
	private CUiGarageBGGarage m_uiBGGarage;
	private CUiGarageBGTown m_uiBGTown;
	#endregion

	#region method
	public void initialize() {
		m_uiBGGarage = new CUiGarageBGGarage();
		m_uiBGGarage.initialize();
		m_uiBGGarage.load();
		m_uiBGTown = new CUiGarageBGTown();
		m_uiBGTown.initialize();
		m_uiBGTown.load();
	}

	public void release() {
		m_uiBGGarage.release();
		m_uiBGTown.release();
	}

	public bool is_load_end() {
		if(m_uiBGGarage.is_load_end() == false) {
			return false;
		}
		if(m_uiBGTown.is_load_end() == false) {
			return false;
		}
		return true;
	}

	public void create() {
		m_uiBGGarage.create();
		m_uiBGTown.create();
	}

	public void set_garage() {
		m_uiBGGarage.set_visible(true);
		m_uiBGTown.set_visible(false);
	}

	public void set_town() {
		m_uiBGGarage.set_visible(false);
		m_uiBGTown.set_visible(true);
	}

	public CUiGarageBGGarage get_garage_bg() {
		return m_uiBGGarage;
	}
	#endregion
}

public class CUiGarageBGGarage : CUiPrefab {
	#region variable
	private enum eOBJECT_ID {
		WINDOW,
		MAX,
	}
	#endregion

	#region method
	public override void initialize() {
	}

	public override void load() {
		CUiCacheLoader.add_file("BG_garage");
	}

	/// <summary>
	/// Reports whether the whole cache loader has finished, not just this file.
	/// </summary>
	public bool is_load_end() {
		return CUiCacheLoader.is_load_end();
	}

	public override void create() {
		CUiManager.add_prefab(this);
		menu_prefab = CUiCacheLoader.create_object("BG_garage", null);
		set_layer(LAYER.UI_BACKGROUND);
		// The array is sized by eOBJECT_ID.MAX, so an id added before MAX gets its own slot.
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("BGgarage"));
		mode = (int)MODE.WAIT;
	}

	public override void release_after() {
		CUiManager.remove_prefab(this);
		CUiCacheLoader.remove_file("BG_garage");
		menu_prefab.Delete();
	}

	public void set_bg(Texture2D tex) {
		menu_object[(int)eOBJECT_ID.WINDOW].SetTexture(tex);
	}

	public Texture2D get_bg() {
		return (Texture2D)menu_object[(int)eOBJECT_ID.WINDOW].GetTexture();
	}
	#endregion
}
