/*
 * Static helper that loads one shared icon texture pack and rotates guerrilla bonus labels on list
 * items. initialize clears the per-slot state and starts a coroutine that calls update each frame.
 * update queues the pack once, then moves from WAIT to LOAD to NORMAL when the loader finishes,
 * and is_ready reports NORMAL. set_texture is called repeatedly per slot index and cycles through
 * the given bonus types every 30 calls, showing only types active for the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUiGuerrillaManager
{
	enum MODE
	{
		WAIT = 0,
		LOAD,
		NORMAL,
	}

    static IEnumerator m_Coroutine;    
	static CUiLoader m_loader;
	static int m_mode;

	/// <summary>
	/// Slot indices passed to set_texture must be below this; m_array keeps each slot's shown type
	/// index and m_timer its call counter.
	/// </summary>
	static int ENTRY_MAX = 100;
	static int[] m_array = new int[ENTRY_MAX];
	static int[] m_timer = new int[ENTRY_MAX];

	//--------------------------------------------------------------------
	static public IEnumerator Start()
	{
		while (true)
		{
			update();
			// Yields once per frame, so update runs every frame until release stops the coroutine.
			yield return 0;
		}
	}
	
	public static void initialize()
	{
		m_loader = new CUiLoader();
		m_loader.initialize();

		m_mode = (int)MODE.WAIT;

		for (int i = 0; i < ENTRY_MAX; ++i) {
			m_array[i] = 0;
			m_timer[i] = 0;
		}
		
		m_Coroutine = Start();
        GL.StartCoroutine(m_Coroutine);
	}

	public static void release()
	{
		m_loader.release();

        GL.StopCoroutine(m_Coroutine);
	}
	
	public static void update()
	{
		m_loader.update();
	
		// MODE : WAIT
		if (m_mode == (int)MODE.WAIT) {
			// ロード開始
			m_loader.add_file_tex(null, "ui_tex/tex_text_statusevent");

			// Leaving WAIT straight away ensures the pack is queued only once.
			m_mode = (int)MODE.LOAD;
		}
        else
        // MODE : LOAD
        if (m_mode == (int)MODE.LOAD)
        {
            // ロード終了
            if (m_loader.is_load_end() ) {
                m_mode = (int)MODE.NORMAL;
            }
        }
        else
        // MODE : NORMAL
        if (m_mode == (int)MODE.NORMAL)
        {
        }
	}

	// テクスチャの作成
	public static Texture2D create_texture(GUERRILLA_TYPE type) {
		GUERRILLA_BONUS data = null;
		foreach (GUERRILLA_BONUS p in DATA.GUERRILLA_BONUS) {
			if (p.type == (int)type) {
				data = p;
				break;
			}
		}
		
		// Loads the icon named by the first matching GUERRILLA_BONUS entry from the pack queued in
		// update.
		return GL.m_server.LoadCacheMemoryTexWebp(data.icon_string, "ui_tex/tex_text_statusevent");
	}


	// ゲリラ発生チェック
	public static bool is_guerrilla_event(int db_car_id) {
		// Checks each type from 0 to 18 one at a time and returns true on the first active one.
		for (int i = 0; i < 19; i++) {
			if (UserWork.GuerrillaBonusCheck(db_car_id, new GUERRILLA_TYPE[] { (GUERRILLA_TYPE)i } ).Length > 0) {
				return true;
			}
		}
		return false;
	}
	
	public static bool is_guerrilla_event(int db_car_id, GUERRILLA_TYPE type) {

		if (UserWork.GuerrillaBonusCheck(db_car_id, new GUERRILLA_TYPE[] { type } ).Length > 0) {
			return true;
		}
		return false;
	}
	
	// テクスチャの更新
	public static void set_texture(int index, GameObject2 object2, GUERRILLA_TYPE[] array, int db_car_id = -1) {
		bool guerrilla_visible = object2.GetVisible();

		// 表示制御
		if (is_guerrilla_event(db_car_id)) {
			
			// 表示中のゲリラの種別を取得する
			int type_index = (m_timer[index] / 30) % array.Length;

			// The type index is (m_timer / 30) % array.Length, so a timer of 65 with three types
			// gives 2 % 3 = 2. Work is done only when the label is hidden or the index has moved
			// on.
			if (guerrilla_visible == false || m_array[index] != type_index) {

				// 表示中のゲリラ以外のものが表示されている場合
				if (is_guerrilla_event(db_car_id, array[type_index]) == false) {
					// タイマカウントを増やし、次回の表示に期待する
					m_timer[index] += 30;
					// An inactive type jumps the timer by 30 so the next call tries the following
					// type.
					return;
				}

				// ゲリラ種別切り替え
				if (is_ready()) {
					// Switches only once the pack is loaded; until then the label is left as is
					// and retried on later calls.
					m_array[index] = type_index;
					
					Texture2D texture2d = create_texture(array[type_index]);
					if (texture2d != null) {
						UT.SetTexture(object2.FindObject("text"), texture2d);
					}

					object2.SetVisible(true);
				}
			}

			// ゲリラのテクスチャを切り替えるサイクルを数える
			m_timer[index] ++;
		}

		// ゲリラ発生なし
		if (is_guerrilla_event(db_car_id) == false && guerrilla_visible == true) {

			// Clearing both counters makes the next event start again at the first type.
			object2.SetVisible(false);
			m_array[index] = 0;
			m_timer[index] = 0;
		}
	}


	// テクスチャの更新
	public static void set_texture_disable(int index, GameObject2 object2) {
		// Hides the label and clears the slot only if it was showing.
		bool guerrilla_visible = object2.GetVisible();

		if (guerrilla_visible == true) {

			object2.SetVisible(false);
			m_array[index] = 0;
			m_timer[index] = 0;
		}
	}	
	
	//--------------------------------------------------------------------

	// 初期化終了したかどうか
	public static bool is_ready() {
		// True only after the loader has reported that loading is finished.
		if (m_mode == (int)MODE.NORMAL) {
			return true;
		}
		return false;
	}

}
