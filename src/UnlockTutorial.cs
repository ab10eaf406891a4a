/*
 * Keeps one progress byte per tutorial kind and uses it to run the garage unlock tutorials. Check
 * marks kinds as pending (0 to 1), based on the quest just cleared or on the player's garage
 * state. IsPlay reports whether any kind is pending. Play consumes pending kinds one at a time (1
 * to 2), saves, and runs their scripts through the given Menu. The array is loaded in the
 * constructor and written back only by Save, and Play finds work only for GARAGE_IN and only where
 * some byte is already 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each index of m_unlock is a TYPE value holding 0 (not unlocked), 1 (unlocked, tutorial pending)
/// or 2 (tutorial played); only SetOpen and PlayAfterClose change a value, and both move it forward
/// only.
/// </summary>
public class UnlockTutorial
{
	//-------------------------------------------------------------------------------------------
	//   定数、列挙
	//-------------------------------------------------------------------------------------------
	public enum SCENE
	{
		MAP_CLEAR = 0,	// 出撃後のマップクリアから
		GARAGE_IN,		// ガレージ画面のシーン開始から
	};

	private enum STATE
	{
		NONE,		// なし
		PLAY,		// 再生中
		END,		// 終了
	};

	/// <summary>
	/// UNLOCK (0) to W_C_UNIT (16) index m_unlock and MAX (17) is its length, so a new kind goes
	/// before MAX; NONE (-1) only initialises locals and is never used as an index.
	/// </summary>
	public enum TYPE
	{
		NONE = -1,

		UNLOCK,			// アンロック
		MAP_CLEAR,		// マップクリア
		C_CENTER,		// センタ試験場
		WANTED,			// 賞金稼ぎ
		R_TANK01,		// レンタカー
		ENGINE,			// エンジン
		KAIZO01,		// 改造屋
		KAKUCYO01,		// 拡張屋
		CHASSIS,		// シャーシ
		C_UNIT,			// 完成品
		WAKU01,			// 枠１
		PARTS01,		// パーツ１
		TEAM01,			// チーム１
		REA_METAL,		// レアメタル
		ANA_KAIZO01,	// 穴改造屋
		W_ENGINE,		// 経験値エンジン
		W_C_UNIT,		// 経験値完成品

		MAX,
	};


	//-------------------------------------------------------------------------------------------
	//   プライベート変数
	//-------------------------------------------------------------------------------------------
	private	byte[]				m_unlock;

	//-------------------------------------------------------------------------------------------
	public UnlockTutorial ()
	{
		// Any exception from the load leaves m_unlock null, so unreadable save data falls through
		// to a fresh all-zero array below.
		try		// 不正データは初期化
		{
			m_unlock = UserIO.LoadSimple ("unlock", "SAVE_KEY_PLACEHOLDER");
		}
		catch (System.Exception) {}

		// No data gives 17 zero bytes; a shorter array is padded by Array.Resize, e.g. 14 loaded
		// bytes become 17 with indexes 14 to 16 reading 0. A longer array is kept as it is.
		if (m_unlock == null)
		{
			m_unlock = new byte[(int)TYPE.MAX];
		}
		else if (m_unlock.Length < (int)TYPE.MAX)
		{
			// 旧データは不足分を 0 で追加
			System.Array.Resize (ref m_unlock, (int)TYPE.MAX);
		}
	}

	//-------------------------------------------------------------------------------------------
	public void Save ()
	{
		// Writes the whole array under the same name the constructor reads, so the next
		// construction sees these values.
		UserIO.SaveSimple ("unlock", m_unlock, "SAVE_KEY_PLACEHOLDER");
	}

	//-------------------------------------------------------------------------------------------
	private void SetOpen (TYPE type)
	{
		// Only moves 0 to 1; a pending (1) or played (2) kind is left alone, so repeated Check
		// calls never re-arm a tutorial.
		if (m_unlock[(int)type] == 0)
		{
			m_unlock[(int)type] = 1;
		}
	}

	//-------------------------------------------------------------------------------------------
	private bool PlayAfterClose (TYPE type)
	{
		// Returns true and marks the kind played only when it is pending, so each kind is handed
		// to Play once.
		if (m_unlock[(int)type] == 1)
		{
			m_unlock[(int)type] = 2;
			return true;
		}

		return false;
	}

	//-------------------------------------------------------------------------------------------
	public void Check (SCENE scene)
	{
		// Only marks kinds as pending and runs no tutorial; any scene other than the two cases
		// does nothing.
		switch (scene)
		{
		case SCENE.MAP_CLEAR:
		{
			// The quest comes from the map's current quest id, so this must run while GL.m_map
			// still holds the quest just cleared.
			QUEST_DATA quest = DATA.QUEST_DATA[GL.m_map.m_quest_id];

			switch (quest.area_id)
			{
			case 1:	// 最初
			{
				switch (quest.sub_id)
				{
				case 1:
					SetOpen (TYPE.UNLOCK);		// アンロック
					break;
				case 2:	// 残留物
					break;
				case 4:
					break;
				case 5:	// 霧を抜けて
					SetOpen (TYPE.ENGINE);		// エンジン
					break;
				};

				break;
			}

			case 2:	// エリア２
			{
				switch (quest.sub_id)
				{
				case 1:	// ルドア前
					break;
				case 5:	// ルーモンの根城
					break;
				};

				break;
			}

			case 3:	// エリア３
			{
				switch (quest.sub_id)
				{
				case 5:	// 隠し部屋への入り口
					SetOpen (TYPE.CHASSIS);		// シャーシ
					break;
				}

				break;
			}

			case 4:	// エリア４
			{
				switch (quest.sub_id)
				{
				case 5:	// エリア4の対決
					SetOpen (TYPE.C_UNIT);		// 完成品
					break;
				}

				break;
			}
			}

			// ボスだったら
			if (quest.category == 2)
			{
				// Runs after the area switch regardless of its result, so one clear can mark two
				// kinds, e.g. area 1 sub 5 with category 2 marks ENGINE and MAP_CLEAR.
				SetOpen (TYPE.MAP_CLEAR);		// マップクリア
			}

			break;
		}
		case SCENE.GARAGE_IN:
		{
			// The checks form one priority chain. A kind is tested only when every earlier kind is
			// already non-zero or its condition fails. Each successful SetOpen ends the chain, by
			// else or by break. So one call opens at most one kind, and the rest wait for later
			// garage entries.
			TYPE type = TYPE.NONE;

			// センタ試験場
			type = TYPE.C_CENTER;
			if ((m_unlock[(int)type] == 0) && (Menu.IsEnableChallenge()))
			{
				SetOpen (type);
			}
			else
			{
				// 賞金稼ぎ
				type = TYPE.WANTED;
				if ((m_unlock[(int)type] == 0) && (Menu.IsEnableWanted()))
				{
					SetOpen (type);
				}
				else
				{
					// レンタカー
					type = TYPE.R_TANK01;
					if ((m_unlock[(int)type] == 0) && (Menu.IsEnableRental()))
					{
						SetOpen (type);
					}
					else
					{
						// 改造屋
						type = TYPE.KAIZO01;
						// Gated on the player level rather than a Menu query: Lv 9 passes, Lv 8
						// falls through to the next check.
						if ((m_unlock[(int)type] == 0) && (9 <= UserWork.Lv))
						{
							SetOpen (type);
						}
						else
						{
							// 拡張屋
							type = TYPE.KAKUCYO01;
							if ((m_unlock[(int)type] == 0) && (Menu.IsEnableExtend()))
							{
								SetOpen (type);
							}
							else
							{
								// 枠
								type = TYPE.WAKU01;
								if (m_unlock[(int)type] == 0)
								{
									// Needs two or more owned CATEGO_T_SYASI items and a zero
									// first soubi entry on tank 1; the break leaves the whole
									// GARAGE_IN case, skipping every later check.
									List<int> list = UserWork.GetPartsList (new UserWork.SortConfig(), new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_SYASI });
									if ((2 <= list.Count) && (UserWork.GetTank (1).soubi[0] == 0))
									{
										SetOpen (type);
										break;
									}
								}

								// パーツ
								type = TYPE.PARTS01;
								if (m_unlock[(int)type] == 0)
								{
									List<int> list = UserWork.GetPartsList (new UserWork.SortConfig(),
										new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_T_ENGINE, ITEM_CATEGO.CATEGO_T_CUNIT, ITEM_CATEGO.CATEGO_T_TAIHOU, ITEM_CATEGO.CATEGO_T_KIJUU, ITEM_CATEGO.CATEGO_T_SE });
									// Ten or more owned items across the five listed categories,
									// e.g. 6 engines plus 4 C units, qualifies.
									if (10 <= list.Count)
									{
										SetOpen (type);
										break;
									}
								}

								// チーム
								type = TYPE.TEAM01;
								if (m_unlock[(int)type] == 0)
								{
									List<int> list = UserWork.GetPartsList (new UserWork.SortConfig(), new ITEM_CATEGO[] { ITEM_CATEGO.CATEGO_CHARA });
									// Two or more CATEGO_CHARA items open TEAM01.
									if (2 <= list.Count)
									{
										SetOpen (type);
										break;
									}
								}

								// レアメタル
								type = TYPE.REA_METAL;
								// The last four kinds go back to the else chain, each gated on its
								// own UserWork unlock query.
								if ((m_unlock[(int)type] == 0) && (UserWork.IsUnlockGenkaiToppa()))
								{
									SetOpen (type);
								}
								else
								{
									// 穴改造屋
									type = TYPE.ANA_KAIZO01;
									if ((m_unlock[(int)type] == 0) && (UserWork.IsUnlockAnaKaizou()))
									{
										SetOpen (type);
									}
									else
									{
										// 経験値エンジン
										type = TYPE.W_ENGINE;
										if ((m_unlock[(int)type] == 0) && (UserWork.IsUnlockWEngine()))
										{
											SetOpen (type);
										}
										else
										{
											// 経験値完成品
											type = TYPE.W_C_UNIT;
											if ((m_unlock[(int)type] == 0) && (UserWork.IsUnlockWCUnit()))
											{
												SetOpen (type);
											}
										}
									}
								}
							}
						}
					}
				}
			}

			break;
		}
		};
	}

	//-------------------------------------------------------------------------------------------
	public bool IsPlay (SCENE scene)
	{
		switch (scene)
		{
		case SCENE.GARAGE_IN:
		{
			// Every kind from UNLOCK to W_C_UNIT is listed, so the result is true when any byte is
			// 1. Unlike PlayAfterClose, nothing is changed. GARAGE_IN with nothing pending, or any
			// other scene, returns false.
			TYPE[] chk = new TYPE[]
			{
				TYPE.UNLOCK, TYPE.MAP_CLEAR, TYPE.C_CENTER, TYPE.WANTED, TYPE.R_TANK01,
				TYPE.ENGINE, TYPE.KAIZO01, TYPE.KAKUCYO01, TYPE.CHASSIS, TYPE.C_UNIT,
				TYPE.WAKU01, TYPE.PARTS01, TYPE.TEAM01, TYPE.REA_METAL, TYPE.ANA_KAIZO01,
				TYPE.W_ENGINE, TYPE.W_C_UNIT,
			};

			for (int i = 0, max = chk.Length; i < max; i++)
			{
				if (m_unlock[(int)chk[i]] == 1)
				{
					return true;
				}
			}

			break;
		}
		};

		return false;
	}

	//-------------------------------------------------------------------------------------------
	private class PLAY_LIST
	{
		public TYPE m_type;
		public string m_scp_name;

		public PLAY_LIST (TYPE type, string name)
		{
			m_type = type;
			m_scp_name = name;
		}
	};

	//-------------------------------------------------------------------------------------------
	public IEnumerator Play (SCENE scene, Menu cm)
	{
		// Stays raised across every tutorial played in this call and is lowered only once the
		// search finds nothing more.
		Menu.m_unlock_tutorial = true;

		// 再探索
		while (true)
		{
			// 未プレイがあれば再生する
			var scp_name = (string)null;
			TYPE type = TYPE.NONE;

			// パターンの検索
			switch (scene)
			{
			case SCENE.GARAGE_IN:
			{
				// Order here is play priority: each pass of the outer loop plays the first pending
				// kind in this list and then searches again, so several pending kinds play back to
				// back in this order.
				PLAY_LIST[] list = new PLAY_LIST[]
				{
					new PLAY_LIST (TYPE.UNLOCK,		"u01unrock"),				// アンロック
					new PLAY_LIST (TYPE.MAP_CLEAR,	"u01map_clear"),			// マップクリア
					new PLAY_LIST (TYPE.C_CENTER,	"u01c_center"),				// センタ試験場
					new PLAY_LIST (TYPE.WANTED,		"u01wanted"),				// 賞金稼ぎ
					new PLAY_LIST (TYPE.R_TANK01,	"u01r_tank01"),				// レンタカー

					new PLAY_LIST (TYPE.ENGINE,		"u02engine"),				// エンジン
					new PLAY_LIST (TYPE.KAIZO01,	"u02kaizo01"),				// 改造屋
					new PLAY_LIST (TYPE.KAKUCYO01,	"u02kakucyo01"),			// 拡張屋
					new PLAY_LIST (TYPE.CHASSIS,	"u02chassis"),				// シャーシ
					new PLAY_LIST (TYPE.C_UNIT,		"u02c_unit"),				// 完成品

					new PLAY_LIST (TYPE.WAKU01,		"u02waku01"),				// 枠１
					new PLAY_LIST (TYPE.PARTS01,	"u02parts01"),				// パーツ１
					new PLAY_LIST (TYPE.TEAM01,		"u02team01"),				// チーム１
					new PLAY_LIST (TYPE.REA_METAL,	"u02rea_metal"),			// レアメタル
					new PLAY_LIST (TYPE.ANA_KAIZO01,"u02ana_kaizo01"),			// 穴改造屋
					new PLAY_LIST (TYPE.W_ENGINE,	"u02w_engine"),				// 経験値エンジン
					new PLAY_LIST (TYPE.W_C_UNIT,	"u02w_c_unit"),				// 経験値完成品
				};

				for (int i = 0, max = list.Length; i < max; i++)
				{
					var chk = list[i];
					// Stops at the first true, so only one kind is consumed per pass; later
					// pending kinds keep their 1 for the next pass.
					if (PlayAfterClose (chk.m_type))
					{
						scp_name = chk.m_scp_name;
						type = chk.m_type;
						break;
					}
				}

				break;
			}
			};

			// ナニモナケレバソノママ戻ル…
			if (scp_name == null)
			{
				// Also the exit for any scene other than GARAGE_IN, since nothing sets scp_name
				// there.
				break;
			}

			// OUTが終わるまで待つ
			while (true)
			{
				// Yields one frame at a time while CUiManager.is_end_out(null) returns true, so
				// the tutorial starts only once it returns false.
				if (!CUiManager.is_end_out (null))
				{
					break;
				}

				yield return 0;
			}

			// Saving here stores the 2 set by PlayAfterClose before the script runs, so a tutorial
			// cut short is not offered again after a later load.
			Save ();

			// Touch on USER_9 and USER_10 and flicking stay off for the whole tutorial and are
			// turned back on after the switch, once per pass.
			InputManager.SetTouchDisableEx (new LAYER[] {LAYER.USER_9, LAYER.USER_10}, true);
			InputManager.FlickEnable (false);

			// The list holds only a suffix, e.g. "u01unrock" becomes "scptutorial_u01unrock"; the
			// follow-up scripts below are given full names.
			scp_name = "scptutorial_" + scp_name;

			switch (type)
			{
				// レンタカー
				case TYPE.R_TANK01:
				{
					// Guided cases share one pattern: the opening script, the shared arrow,
					// UpdateGarage steps that drive the named buttons in order, then follow-up
					// scripts; here GARAGE_TEAM leads to u01r_tank02.
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// 初回のみ
					if (cm.m_tutorial_arrow == null)
					{
						// The arrow is created the first time any case needs it and then kept,
						// hidden, on cm; GetObj is called only after the LoadCacheObj coroutine
						// has finished.
						yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

						cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
						cm.m_tutorial_arrow.SetVisible (false);
					}

					// ガレージで演出
					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_TEAM));

					scp_name = "scptutorial_u01r_tank02";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));
					break;
				}

				// 改造屋
				case TYPE.KAIZO01:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// 初回のみ
					if (cm.m_tutorial_arrow == null)
					{
						yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

						cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
						cm.m_tutorial_arrow.SetVisible (false);
					}

					// ガレージで演出
					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_TOWN));
					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.TOWN_KAIZO));

					scp_name = "scptutorial_u02kaizo02";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));
					break;
				}

				// 拡張屋
				case TYPE.KAKUCYO01:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// 初回のみ
					if (cm.m_tutorial_arrow == null)
					{
						yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

						cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
						cm.m_tutorial_arrow.SetVisible (false);
					}

					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_TOWN));
					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.TOWN_FACILITY));

					scp_name = "scptutorial_u02kakucyo02";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					Menu.TUTORIAL_BTN[] btn_list = new Menu.TUTORIAL_BTN[]
					{
						Menu.TUTORIAL_BTN.FACILITY_L,
						Menu.TUTORIAL_BTN.FACILITY_P,
						Menu.TUTORIAL_BTN.FACILITY_W,
						Menu.TUTORIAL_BTN.FACILITY_A,
						Menu.TUTORIAL_BTN.FACILITY_S,
					};

					// A one-second pause comes before the first facility button and after each of
					// the five, about six seconds in all.
					yield return new WaitForSeconds (1.0f);

					// 短期ぶん開く
					for (int i = 0, max = btn_list.Length; i < max; i++)
					{
						yield return GL.StartCoroutine (cm.UpdateGarage (btn_list[i]));
						yield return new WaitForSeconds (1.0f);
					}

					scp_name = "scptutorial_u02kakucyo03";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));
					break;
				}

				// 枠１
				case TYPE.WAKU01:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					CUiGarageKurumaEquip.init_select_tank ();

					// 初回のみ
					if (cm.m_tutorial_arrow == null)
					{
						yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

						cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
						cm.m_tutorial_arrow.SetVisible (false);
					}

					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_KURUMA));
					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.KURUMA_SELECT));

					scp_name = "scptutorial_u02waku02";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.LIST_CHASSIS));

					scp_name = "scptutorial_u02waku03";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// 解除まで待つ
					Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.SCROLL;
					// After SCROLL is set, the loop polls each frame until Menu.m_tutorial_btn is
					// set back to NONE elsewhere, calling m_garage.update() every frame meanwhile.
					while (true)
					{
						if (Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.NONE)
						{
							// パーツが揃ってるアニメ
							Menu.m_tutorial_btn = Menu.TUTORIAL_BTN.LIST_EQ_CHASSIS;
							yield return GL.StartCoroutine (cm.UpdateGarage ());

							// 解除説明
							scp_name = "scptutorial_u02waku04";
							yield return GL.StartCoroutine (cm.CallScript (scp_name));

							break;
						}

						// アイテム装備後に1回そのまま戻って最新状態に
						cm.m_garage.update();
						yield return 0;
					}

					break;
				}

				// パーツ
				case TYPE.PARTS01:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// The first script value is read after the opening script has run; when it is
					// 2, only that script plays and the guided steps are skipped.
					if (GL.m_map.m_scp_val[0] != 2)
					{
						// 初回のみ
						if (cm.m_tutorial_arrow == null)
						{
							yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

							cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
							cm.m_tutorial_arrow.SetVisible (false);
						}

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_SOUKO));
						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.SOUKO_PARTS));

						scp_name = "scptutorial_u02parts02";
						yield return GL.StartCoroutine (cm.CallScript (scp_name));

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.PARTS_BUY_GOU));

						scp_name = "scptutorial_u02parts03";
						yield return GL.StartCoroutine (cm.CallScript (scp_name));

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.PARTS_GOU_SEL));

						scp_name = "scptutorial_u02parts04";
						yield return GL.StartCoroutine (cm.CallScript (scp_name));
					}
					break;
				}

				// チーム
				case TYPE.TEAM01:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					if (cm.m_tutorial_arrow == null)
					{
						yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

						cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
						cm.m_tutorial_arrow.SetVisible (false);
					}

					yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_TEAM));

					scp_name = "scptutorial_u02team02";
					yield return GL.StartCoroutine (cm.CallScript (scp_name));
					break;
				}

				// 穴改造屋
				case TYPE.ANA_KAIZO01:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// Same skip test as PARTS01.
					if (GL.m_map.m_scp_val[0] != 2)
					{
						// 値が初期状態の時は初回扱い
						if (cm.m_tutorial_arrow == null)
						{
							yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

							cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
							cm.m_tutorial_arrow.SetVisible (false);
						}

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_TOWN));
						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.TOWN_KAIZO));

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.KAIZO_ANA));

						scp_name = "scptutorial_u02ana_kaizo02";
						yield return GL.StartCoroutine (cm.CallScript (scp_name));
					}
					break;
				}

				// エンジン
				case TYPE.ENGINE:
				{
					yield return GL.StartCoroutine (cm.CallScript (scp_name));

					// The skip value here is 1, not 2 as in PARTS01 and ANA_KAIZO01.
					if (GL.m_map.m_scp_val[0] != 1)
					{
						// 初回のみ
						if (cm.m_tutorial_arrow == null)
						{
							yield return GL.StartCoroutine (GL.m_server.LoadCacheObj ("ui/FIX/tutorial"));

							cm.m_tutorial_arrow = new GameObject2 (GL.m_server.GetObj ());
							cm.m_tutorial_arrow.SetVisible (false);
						}

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.GARAGE_SOUKO));
						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.SOUKO_PARTS));

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.PARTS_TAB_ENG));

						scp_name = "scptutorial_u02engine02";
						yield return GL.StartCoroutine (cm.CallScript (scp_name));

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.PARTS_BACK));

						yield return GL.StartCoroutine (cm.UpdateGarage (Menu.TUTORIAL_BTN.SOUKO_BACK));

						scp_name = "scptutorial_u02engine03";
						yield return GL.StartCoroutine (cm.CallScript (scp_name));
					}
					break;
				}

				// 上記以外
				default:
				{
					// UNLOCK, MAP_CLEAR, C_CENTER, WANTED, CHASSIS, C_UNIT, REA_METAL, W_ENGINE
					// and W_C_UNIT have no case of their own and play just their single script.
					yield return GL.StartCoroutine (cm.CallScript (scp_name));
					break;
				}
			};

			// Input is restored before the next search, so it is back on between back-to-back
			// tutorials.
			InputManager.SetTouchDisableEx (new LAYER[] {LAYER.USER_9, LAYER.USER_10}, false);
			InputManager.FlickEnable (true);
		}

		// Reached only through the break taken when no kind is pending.
		Menu.m_unlock_tutorial = false;
	}

}
