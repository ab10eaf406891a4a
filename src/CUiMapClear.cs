/*
 * Builds and plays the map clear effect. initialize registers the prefab and picks the team
 * leader's 2D character texture. create fills the 1024 or 2048 character slot, finds a nested tank
 * marker and adds a hidden CUiTank. map_clear shows everything, and is_end_map_clear must then be
 * polled each frame, because it both moves the tank onto the marker and reports when the prefab
 * animation ends.
 */
using UnityEngine;
using valnetor;

public class CUiMapClear : CUiPrefab
{
	/// <summary>
	/// Indices into menu_object; MAX sizes the array.
	/// </summary>
	private enum eOBJECT_ID
	{
		CHARA,
		TANK,
		ICON,
		MAX
	}

	// タンクオブジェクト ここからオブジェクト作ってカタパルトに乗せる
	private CUiTank			ui_tank;
	/// <summary>
	/// Set by create_after and returned by start_in_end.
	/// </summary>
	private bool			create_end;
	// プレイヤーの2Dキャラのパス
	private string			chara_path;

	public CUiMapClear()
	{
	}

	public override void initialize()
	{
		CUiManager.add_prefab( this );
		// Uses the first member of the current team; load and release_after use the same path for
		// the texture file.
		chara_path = UT.GetChara2DPath(new GDChara(UserWork.CurrentTeam.member[0]).Picture);
		create_end = false;
	}

	public override void load()
	{
		CUiManager.load_file( "map_clear" );
		CUiManager.load_file_tex( chara_path );
	}

	public override void create()
	{
		menu_prefab = CUiManager.create_object( "map_clear" );
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		FindList.Set(menu_prefab , ref menu_object
			, new FindList((int)eOBJECT_ID.CHARA	, "map_clear_chara")
			, new FindList((int)eOBJECT_ID.TANK	, "map_clear_tank")
			, new FindList((int)eOBJECT_ID.ICON	, "map_clear"));
		// 背景に隠す
		menu_object[2].SetPosZ(-100);
		// キャラクターのテクスチャを作成するよ
		Texture2D chara_tex = CUiManager.create_texture( chara_path );
		// Width picks the slot: 1024 or less fills the 1024 object, and anything wider, such as
		// 2048, fills the 2048 one. The unused slot is hidden.
		if( chara_tex.width <= 1024 )
		{
			// 1024しかない時
			UT.SetTexture(menu_object[0].FindObject("map_clear_chara_1024") , chara_tex);
			UT.SetVisible(menu_object[0].FindObject("map_clear_chara_2048") , false);
		}
		else
		{
			// 2048の時
			UT.SetVisible(menu_object[0].FindObject("map_clear_chara_1024") , false);
			UT.SetTexture(menu_object[0].FindObject("map_clear_chara_2048") , chara_tex);
		}
		// カタパルトのタンクの掃除をするよ　よく分からないので親して同じ名前のタンクを探す
		GameObject target = menu_object[(int)eOBJECT_ID.TANK].m_obj;
		// GetComponentsInChildren includes the target itself, hence the target != center test. The
		// first nested map_clear_tank found replaces the TANK entry and is hidden, acting only as
		// a position source for is_end_map_clear.
		foreach(Transform f in target.GetComponentsInChildren<Transform>())
		{
			GameObject center = f.gameObject;
			if(center.name == "map_clear_tank" && target != center)
			{
				menu_object[(int)eOBJECT_ID.TANK] = new GameObject2(center);
				menu_object[(int)eOBJECT_ID.TANK].SetVisible(false);
				break;
			}
		}
		// タンク
		ui_tank = new CUiTank();	
		ui_tank.initialize( LAYER.USER_1 , false , true );
		// Adds the current team's first tank as index 0, the index that set_pos and hit_off use
		// later; it stays hidden until map_clear.
		ui_tank.add_tank((int)UserWork.CurrentTeam.tank[0] , 0.0f , 0.0f , 0.0f , 1.5f);
		menu_prefab.SetVisible(false);
		ui_tank.set_visible(false);
	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "map_clear" );
		CUiManager.release_file_tex( chara_path );
		ui_tank.release();
		menu_prefab.Delete();
	}

	public override void create_after()
	{
		create_end = true;
	}

	public override void start_in_after(){}

	public override void update(){}

	// クリア演出開始
	public void map_clear()
	{
		menu_prefab.SetVisible(true);
		ui_tank.set_visible(true);
	}

	// クリア演出が終わったか アニメーションが終了した時点で切り上げ
	public bool is_end_map_clear()
	{
		GameObject2 object2 = menu_object[(int)eOBJECT_ID.TANK];
		if(object2 != null)
		{
			// タンクオブジェクトと同じ位置に移動させるよ
			Vector3 vec = object2.GetPos();
			// The marker's x and z are followed, but y is pinned at -300.
			vec.y = -300;
			ui_tank.set_pos(0, vec);
		}
		return menu_prefab.IsAnimEnd();
	}

	// スキップ
	public void skip_map_clear()
	{
		ui_tank.set_visible(false);
		ui_tank.hit_off(0);
		menu_prefab.StopAnim();
		menu_prefab.SetAnimLastTime(0.1f);
	}

	// スタートインの処理が終わったか
	public bool start_in_end()
	{
		return create_end;
	}

	// タンクのレイヤー変更
	public void set_tank_layer(LAYER pLayer)
	{
		ui_tank.set_layer(pLayer);
	}
}
