using System;
using System.IO;
using System.Linq;
using Xunit;

public class TutorialTests : IClassFixture<StartFixture>
{
	readonly StartFixture f;

	public TutorialTests(StartFixture fixture) { f = fixture; }

	static bool Touchable(string name)
	{
		UnityEngine.GameObject go = UnityEngine.GameObject.Find(name);
		return go != null && go.GetComponent<UnityEngine.Collider>().enabled;
	}

	/// <summary>A value of the player's server file, null while the server is writing it.</summary>
	string Saved(Func<LitJson.JsonData, LitJson.JsonData> value)
	{
		try {
			return value(f.State()).ToString();
		} catch (Exception) {
			return null;
		}
	}

	int Point() { return int.Parse(Saved(p => p["tutorial_point"]) ?? "-1"); }

	/// <summary>Taps the button every 30 frames until the screen shows part (`show` is read only then).</summary>
	bool TapUntilShown(string part, string button, int max = 12000)
	{
		for (int i = 0; i < max; i += 30)
		{
			f.Host.TapObject(button);
			f.Until(() => false, 30);
			if (f.Shows(part))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>Types a name into the open name dialog and closes it.</summary>
	void Name(string name)
	{
		Assert.True(f.TapUntil(() => Touchable("T_textarea")));
		f.Host.TapObject("T_textarea");
		f.Until(() => false, 30);
		f.Host.Text(name);
		f.Until(() => false, 30);
		f.Host.TapObject("T_btn_close");
		f.Until(() => false, 30);
	}

	[Fact]
	public void J07NewPlayerGoesThroughTheTutorial()
	{
		File.Delete(f.AccountFile);
		f.NewAccount();
		Assert.True(f.Until(() => f.Host.Scene == "Menu"));
		Assert.True(f.Until(() => f.Shows("名前入力")));
		// An empty name is refused: the dialog comes back and the server file keeps no name.
		Name("");
		f.Until(() => false, 100);
		Assert.True(f.Shows("名前入力") && !f.Shows("tank01(Clone)"));
		Assert.Equal(0, Point());
		Name("テスト");
		Assert.True(f.Until(() => f.Shows("tank01(Clone)") && f.Shows("名前入力")));
		Assert.True(f.Until(() => Point() == 2 && Saved(p => p["user_name"]) == "テスト", 100));
		Name("タンク");
		Assert.True(f.TapUntil(() => Touchable("T_btn_dialog_ok"), "T_btn_charaselct_ok"));
		Assert.True(f.TapUntil(() => !f.Shows("tutorial_charaselct"), "T_btn_dialog_ok"));
		Assert.True(f.Until(() => Point() == 4));
		Assert.Equal("タンク", Saved(p => p["set_frame"][0]["set_name"]));
		// The garage comes up in its tutorial layout and leads through the sortie, one button at a time: the sortie
		// button, the team check, the story quests, the tutorial's quest and its start window.
		Assert.True(f.Until(() => f.Shows("T_btn_syutsugeki") && Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.NONE));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_tmslct_go"), "T_btn_syutsugeki"));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_syutsuselect_story"), "T_btn_tmslct_go"));
		Assert.True(f.TapUntil(() => f.Shows("btn_list_main"), "T_btn_syutsuselect_story"));
		Assert.True(f.Shows(DATA.QUEST_DATA[0].quest_name));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_quewin_OK"), "btn_list_main"));
		// The quest 0-1 starts: the map of the tutorial's quest.
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_quewin_OK"));
		Assert.Equal(0, GL.m_map.m_quest_id);
		Assert.Equal(5, Point());
		Assert.Equal("0", Saved(p => p["map_start"]["quest_id"]));
		int n = 0;
		// Quest 0-1's map: the tutorial points at the next square; the tank moves there and the tutorial points on at the
		// encounter; its battle: the tutorial points at the fight button.
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(689, 311); return GL.m_tutorial_proc == GL.TUTORIAL_PROC.BTL_START_1; }));
		Assert.Equal("Battle", f.Host.Scene);
		f.Until(() => false, 2);
		Assert.True(TapUntilShown("T_btn_btlrs_next", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		// Back on the map the tutorial points at the goal; the map's clear shows the quest's exp.
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(689, 311); return f.TextOf("num_maprs_pt") != null; }));
		Assert.Equal(DATA.QUEST_DATA[0].get_exp.ToString(), f.TextOf("num_maprs_pt"));
		// The results lead back to the garage, the tutorial one step on (6: quest 0-1 cleared).
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.TapObject(f.Shows("T_btn_maprs_next") ? "T_btn_maprs_next" : f.Shows("T_btn_maprs_garage") ? "T_btn_maprs_garage" : "T_btn_close"); return f.Host.Scene == "Menu"; }));
		Assert.True(f.Until(() => Point() == 6));
		int gold = int.Parse(Saved(s => s["user_admin"]["gold"])), parts = f.State()["parts_list"].Count;
		// The garage menu's gacha, the next banner (the gold gacha's), which the tutorial then points at.
		Assert.True(f.TapUntil(() => f.Shows("T_btn_gacha_top_right"), "T_btn_gmenu_gacha"));
		Assert.True(f.TapUntil(() => Menu.m_tutorial_obj != null && Menu.m_tutorial_obj.Exists(o => o.name == "gacha_top01"), "T_btn_gacha_top_right"));
		n = 0;
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(568, 320); return f.Shows("T_btn_coin_draw01"); }));
		Assert.True(f.Until(() => Point() == 7));
		// One draw of 1000 gold, the tutorial's own: the server is not asked (the client takes the gold for the show).
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1time_draw_o"), "T_btn_coin_draw01"));
		Assert.Equal(gold.ToString(), f.TextOf("num_gacha_ticket"));
		Assert.Equal("1000", f.TextOf("num_gacha_coin_gold01"));
		Assert.True(f.TapUntil(() => !f.Shows("T_btn_1time_draw_o"), "T_btn_1time_draw_o"));
		Assert.Equal(gold - 1000, UserWork.Gold);
		Assert.Equal(gold.ToString(), Saved(s => s["user_admin"]["gold"]));
		Assert.Equal(parts, f.State()["parts_list"].Count);
		// The show, the list of what was got; then the menu's warehouse and its parts list (point 8), the menu's vehicles.
		Assert.True(f.Until(() => f.Shows("gacha_ensyutu")));
		int m = 0;
		string[] show = { "T_BG_gacha_ensyutu", "T_btn_gacha_tugi", "T_btn_uketotte_syuuryou" };
		Assert.True(f.Until(() => { if (++m % 30 == 0) f.Host.TapObject(show[m / 30 % 3]); return !f.Shows("gacha_ensyutu"); }));
		Assert.True(TapPointed(() => f.Shows("T_btn_sokotop_parts"), "T_btn_menu", "T_btn_menu_soko"));
		Assert.True(TapPointed(() => Point() == 8, "T_btn_sokotop_parts"));
		Assert.True(TapPointed(() => f.Shows("T_btn_kuruma_soubitab"), "T_btn_menu", "T_btn_menu_kuruma"));
		// The vehicles' list: the tutorial asks for its down mark four times (to the fifth row), then that row and the one it
		// points at next (9).
		Assert.True(f.Until(() => Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.SCROLL_HOLE_2));
		for (int i = 0; i < 4; i++)
		{
			f.Host.TapObject("btn_list_down");
			f.Until(() => false, 40);
		}
		Assert.True(f.Until(() => { if (++n % 40 == 0) f.Host.Tap(851, 336); return Point() == 9; }, 3000));
		// The next sortie: back, the sortie button, the team, the story quests: the tutorial's list has quest 0-2 second.
		Assert.True(TapPointed(() => Row(6) != null, "T_btn_1pageback", "T_btn_syutsugeki", "T_btn_tmslct_go", "T_btn_syutsuselect_story"));
		Assert.True(f.Until(() => { if (++n % 30 == 0) Tap(Row(6)); return f.Shows("T_btn_quewin_OK"); }));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_quewin_OK"));
		Assert.Equal(6, GL.m_map.m_quest_id);
		Assert.Equal(10, Point());
		Assert.Equal("6", Saved(p => p["map_start"]["quest_id"]));
		// Quest 0-2's map: the next squares, the encounter and its battle, then two squares on the map's menu and its
		// items: the tutorial points at the menu, the items, the recovery capsule's card (a flick up uses it), the vehicle,
		// then the menu button again.
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(689, 311); return GL.m_tutorial_proc == GL.TUTORIAL_PROC.BTL_END_2; }));
		Assert.True(TapUntilShown("T_btn_btlrs_next", "T_btn_battlego"), string.Join("\n", f.Host.Errors));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_btlrs_next"));
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(689, 311); return Menu.m_tutorial_btn != Menu.TUTORIAL_BTN.NONE; }));
		Assert.True(Play(() => Allowed() != null && Allowed().name == "T_btn_tn_menu" && Allowed().layer == (int)LAYER.USER_2 && GL.m_map.m_select == 4), string.Join("\n", f.Host.Errors));
		// With the menu open again the tutorial lifts its button above it (USER_2): that button closes the menu, and the
		// tutorial sends the player on to the next battle.
		Assert.Equal(DATA.QUEST_DATA[6].quest_name, f.TextOf("mapareaname"));
		Assert.True(Play(() => GL.m_tutorial_proc == GL.TUTORIAL_PROC.BTL_CMD_2a));
		Assert.False(f.Shows("mapareaname"));
		// The next battle, the goal, the results: back in the garage quest 0-2 is cleared (11).
		Assert.True(Play(() => Point() == 11, "T_btn_battlego", "T_btn_btlrs_next", "T_btn_maprs_next", "T_btn_maprs_garage", "T_btn_close"));
		Assert.Equal("1", Saved(p => p["quest_progress"]["6"]));
		// The garage: the info corner's button, the presents (quest 0-2's reward, DATA.QUEST_DATA[1]'s), taken; the menu's
		// town (12).
		Assert.True(Play(() => Point() == 12), string.Join("\n", f.Host.Errors));
		// The town's shop: the two purchases the tutorial points at (13); then the sortie to quest 0-3, the list's third row
		// (14).
		Assert.True(Play(() => Point() == 13, "T_btn_dialog_ok"), string.Join("\n", f.Host.Errors));
		Assert.True(Play(() => Row(7) != null));
		Assert.True(f.Until(() => { if (++n % 30 == 0) Tap(Row(7)); return f.Shows("T_btn_quewin_OK"); }));
		Assert.True(f.TapUntil(() => f.Host.Scene == "Map", "T_btn_quewin_OK"));
		Assert.Equal(14, Point());
		Assert.Equal("7", Saved(p => p["map_start"]["quest_id"]));
		// Quest 0-3's map: on square 1 the cards, square 2 finds a second card (a card square) for the fusion lesson, then the
		// battles and the goal: back in the garage quest 0-3 is cleared (15).
		Assert.True(Play(() => Point() == 15, "T_btn_btlrs_next", "T_btn_battlego", "T_btn_maprs_next", "T_btn_maprs_garage", "T_btn_close"), string.Join("\n", f.Host.Errors));
		Assert.Equal("1", Saved(p => p["quest_progress"]["7"]));
		// The tutorial gacha (step 4): the garage menu's gacha, the platinum banner, its ticket, one draw: the tutorial's own
		// (Tutorial.Gacha, one part, no ticket); the show and the list of what was got end the tutorial (999).
		int owned = f.State()["parts_list"].Count;
		Assert.True(f.TapUntil(() => f.Shows("gacha_top01"), "T_btn_gmenu_gacha"));
		Assert.True(f.Until(() => { if (++n % 30 == 0) f.Host.Tap(568, 320); return f.Shows("T_btn_ticket_draw01"); }));
		Assert.True(f.TapUntil(() => f.Shows("T_btn_1time_draw_b"), "T_btn_ticket_draw01"));
		Assert.True(f.TapUntil(() => f.Shows("gacha_ensyutu"), "T_btn_1time_draw_b"));
		m = 0;
		Assert.True(f.Until(() => { if (++m % 30 == 0) f.Host.TapObject(show[m / 30 % 3]); return Point() == 999; }), f.Log());
		Assert.Equal(owned + 1, f.State()["parts_list"].Count);
		Assert.Equal("1", Saved(p => p["tutorial_gacha"]));
		// Back to the garage top, as README step 5 shows it, for a player who never touched the server file.
		Assert.True(f.TapUntil(() => f.TextOf("coin_g") != null, "T_btn_1pageback"));
		Assert.Equal("テスト", f.TextOf("username"));
	}

	/// <summary>Taps, every 30 frames, whichever of the buttons the tutorial points at (it lights it up) until cond holds.</summary>
	bool TapPointed(Func<bool> cond, params string[] buttons)
	{
		int n = 0;
		return f.Until(() =>
		{
			if (++n % 30 == 0 && Menu.m_tutorial_obj != null)
			{
				foreach (UnityEngine.GameObject o in Menu.m_tutorial_obj)
				{
					UnityEngine.Transform b = o == null ? null : Array.Find(o.GetComponentsInChildren<UnityEngine.Transform>(), c => Array.IndexOf(buttons, c.name) >= 0);
					if (b != null)
					{
						Tap(b.gameObject);
						break;
					}
				}
			}
			return cond();
		});
	}

	/// <summary>Taps the object (the nth of its name, as `show` lists copies such as a list's rows).</summary>
	void Tap(UnityEngine.GameObject go, float dy = 0)
	{
		UnityEngine.Object[] all = UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject));
		f.Host.SlideObject(go.name, 0, dy, UnityEngine.GameObject.Find(go.name) == go ? 0 : Array.FindAll(all, a => a.name == go.name).ToList().IndexOf(go));
	}

	/// <summary>The part the tutorial lets the player touch (the one it points at), or null.</summary>
	static UnityEngine.GameObject Allowed()
	{
		System.Collections.Generic.List<UnityEngine.GameObject> marked = (System.Collections.Generic.List<UnityEngine.GameObject>)typeof(InputManager).GetField("m_chk_obj", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		UnityEngine.GameObject go = marked.Count == 0 ? null : marked[marked.Count - 1];
		UnityEngine.Collider c = go == null ? null : go.GetComponentInChildren<UnityEngine.Collider>();
		return c == null ? null : c.gameObject;
	}

	/// <summary>Taps, every 30 frames, the part the tutorial lets the player touch or lights up, else the first shown of the buttons,
	/// else the map's next square, until cond holds.</summary>
	bool Play(Func<bool> cond, params string[] buttons)
	{
		int n = 0;
		return f.Until(() =>
		{
			if (++n % 30 == 0)
			{
				UnityEngine.GameObject go = Allowed();
				UnityEngine.GameObject lit = Menu.m_tutorial_obj == null ? null : Menu.m_tutorial_obj.FindLast(o => o != null && o.GetComponentInChildren<UnityEngine.Collider>() != null);
				go = go ?? (lit == null ? null : lit.GetComponentInChildren<UnityEngine.Collider>().gameObject);
				if (go != null)
				{
					// A card is chosen with a tap and used with a flick up.
					Tap(go, go.name == "kirihuda" && n % 60 == 0 ? 200 : 0);
				}
				else if (buttons.Length > 0)
				{
					string b = Array.Find(buttons, t => UnityEngine.GameObject.Find(t) != null);
					if (b != null)
					{
						f.Host.TapObject(b);
					}
					else
					{
						f.Host.Tap(689, 311);
					}
				}
			}
			return cond();
		}, 20000);
	}

	/// <summary>The story list's row of the quest.</summary>
	static UnityEngine.GameObject Row(int quest)
	{
		UnityEngine.Object row = Array.Find(UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.GameObject)), o => o.name == "list_quest_list(Clone)" && Array.Exists(((UnityEngine.GameObject)o).GetComponentsInChildren<UnityEngine.TextMesh>(), t => t.text == DATA.QUEST_DATA[quest].quest_name));
		return row == null ? null : ((UnityEngine.GameObject)row).transform.Find("btn_list_main").gameObject;
	}
}
