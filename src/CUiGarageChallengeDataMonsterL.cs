/*
 * Shows a 3D preview of one monster inside a camera viewport, with one extra model for each entry
 * in its komochi chain. When no monster is set, it shows a none text object instead. set_monster
 * clears the previous preview and its monster files, then starts draw_coroutine. The coroutine
 * queues the monster files, waits until file loading ends, and then builds the models. draw_count_
 * is shared by set_monster, release and the coroutine: each of the first two bumps it, and a
 * coroutine whose captured value no longer matches stops before creating anything. monster_id_
 * records whose files were loaded, so the next set_monster or release_after releases that same
 * chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CUiGarageChallengeDataMonsterL : CUiPrefab
{
	enum eOBJECT_ID :int
	{
		WINDOW = 0,
		NASI,

		MAX
	}


	CUiParts parts;

	List<GameObject2> equip_objs;

	/// <summary>
	/// -1 when no monster files are held; otherwise the id given to set_monster, whose Pic1 and
	/// komochi chain draw_coroutine loads.
	/// </summary>
	int monster_id_;

	/// <summary>
	/// Bumped whenever the preview is replaced or released, so a draw_coroutine still waiting for
	/// loads can tell that it no longer owns the pane.
	/// </summary>
	int draw_count_;

	/// <summary>
	/// False after set_monster received a negative id. start_in_after reads it to decide whether
	/// the none text shows, because set_monster only shows that text itself when is_normal() is
	/// true.
	/// </summary>
	bool monster_flag = true;

	public CUiGarageChallengeDataMonsterL()
	{
	}
	
	public override void initialize()
	{
		CUiManager.add_prefab(this);

		// -1 marks that no monster files are held, so release_after skips the chain release until
		// set_monster stores an id.
		monster_id_ = -1;
	}
	
	public override void load()
	{
		CUiManager.load_file("challenge_zukan_monster");
		CUiManager.load_file("list_cursor02");
		CUiManager.load_file("list_sokoitem_list","textmesh");
	}
	
	public override void create()
	{
		menu_prefab = CUiManager.create_object("challenge_zukan_monster");
		
		menu_object = new GameObject2[(int)eOBJECT_ID.MAX];
		
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2(menu_prefab.FindObject("bg_charengsenter_zukan_monsterwin"));
		
		menu_object[(int)eOBJECT_ID.NASI] = new GameObject2(menu_prefab.FindObject("text_item_none"));
		
		// Hidden at creation; set_monster or start_in_after reveals it when there is no monster.
		menu_object[(int)eOBJECT_ID.NASI].SetVisible(false);
	}
	
	public override void release()
	{
		// Invalidates any draw_coroutine still waiting on loads, so it cannot create parts after
		// this pane is torn down.
		draw_count_++;
		
		if(parts != null)
		{
			parts.release();
			
			parts = null;
		}
		
		if(equip_objs != null)
		{
			for(int i = 0, max = equip_objs.Count; max > i; i++)
			{
				if(equip_objs[i] != null)
				{
					equip_objs[i].Delete();
					
					equip_objs[i] = null;
				}
			}
			
			equip_objs = null;
		}
		
		base.release();
	}
	
	public override void release_after()
	{
		CUiManager.remove_prefab(this);
		
		CUiManager.release_file("challenge_zukan_monster");
		CUiManager.release_file("list_cursor02");
		CUiManager.release_file("list_sokoitem_list");

		// Walks the same chain draw_coroutine loaded, following each entry's komochi until it
		// reads 0 and releasing one monster file per link; e.g. A, whose komochi is B, whose
		// komochi is 0, releases A's and B's Pic1.
		if(monster_id_ >= 0)
		{
			GDCMonData monster_data = new GDCMonData(monster_id_);
			
			CUiManager.release_file_monster(monster_data.Pic1);
			
			int next_monster_id = monster_data.komochi;
			
			while(next_monster_id != 0)
			{
				GDCMonData next_monster_data = new GDCMonData(next_monster_id);
				
				CUiManager.release_file_monster(next_monster_data.Pic1);
				
				next_monster_id = next_monster_data.komochi;
			}
			
			monster_id_ = -1;
		}
		
		menu_prefab.Delete();
	}
	
	public override void start_in_after()
	{
		if(parts != null)
		{
			parts.set_visible(true);
			
			if(equip_objs != null)
			{
				for(int i = 0, max = equip_objs.Count; max > i; i++)
				{
					if(equip_objs[i] != null)
					{
						equip_objs[i].SetVisible(true);
					}
				}
			}
		}
		// Reapplies the none text from monster_flag, since a negative id set while not in the
		// normal state did not show it.
		if(monster_flag == true)
		{
			menu_object[(int)eOBJECT_ID.NASI].SetVisible(false);
		}
		else
		{
			menu_object[(int)eOBJECT_ID.NASI].SetVisible(true);
		}

	}
	
	public override void update()
	{
		
	}
	
	public void set_monster(int id)
	{
		// Bumped first, so a draw_coroutine started for the previous id stops at its check after
		// loading; e.g. it captured 3, this makes 4, and 3 != 4 ends it.
		draw_count_++;
		
		// Releases the previous monster's files before new ones are queued, using the chain that
		// was loaded for monster_id_.
		if(monster_id_ >= 0)
		{
			GDCMonData monster_data = new GDCMonData(monster_id_);
			
			CUiManager.release_file_monster(monster_data.Pic1);
			
			int next_monster_id = monster_data.komochi;
			
			while(next_monster_id != 0)
			{
				GDCMonData next_monster_data = new GDCMonData(next_monster_id);
				
				CUiManager.release_file_monster(next_monster_data.Pic1);
				
				next_monster_id = next_monster_data.komochi;
			}
			
			monster_id_ = -1;
		}
		
		if(parts != null)
		{
			parts.release();
			
			parts = null;
		}
		
		if(equip_objs != null)
		{
			for(int i = 0, max = equip_objs.Count; max > i; i++)
			{
				if(equip_objs[i] != null)
				{
					equip_objs[i].Delete();
					
					equip_objs[i] = null;
				}
			}
			
			equip_objs = null;
		}
		
		// A negative id leaves the pane empty and returns before monster_id_ is set, so it stays
		// -1 and no chain is released later.
		if(id < 0)
		{
			monster_flag = false;
			if(is_normal())
			{
				menu_object[(int)eOBJECT_ID.NASI].SetVisible(true);
			}
			return;
		}
		
		monster_flag = true;
		menu_object[(int)eOBJECT_ID.NASI].SetVisible(false);
		
		monster_id_ = id;
		
		// The preview is built inside the coroutine once loading has ended, so it may not exist
		// yet when set_monster returns.
		GL.StartCoroutine(draw_coroutine(id));
	}
	
	
	private System.Collections.IEnumerator draw_coroutine(int monster_id)
	{
		// Captured before any yield and compared after loading, to detect that set_monster or
		// release ran in the meantime.
		int draw_no = draw_count_;
		
		GDCMonData monster_data = new GDCMonData(monster_id);
		
		CUiManager.load_file_monster(monster_data.Pic1);
		
		int next_monster_id = monster_data.komochi;
		
		while(next_monster_id != 0)
		{
			GDCMonData next_monster_data = new GDCMonData(next_monster_id);
			
			CUiManager.load_file_monster(next_monster_data.Pic1);
			
			next_monster_id = next_monster_data.komochi;
		}
		
		// Waits until CUiManager reports that file loading has ended, checking once per frame.
		while(CUiManager.is_file_load_end() == false)
		{
			yield return 0;
		}
		
		if(draw_no != draw_count_)
		{
			yield break;
		}
		
		parts = new CUiParts();
		parts.initialize(LAYER.USER_1, true, true, 2);
		parts.set_camera_rect(new Rect(12, 142, 550, 360));
		
		GameObject2 object_ = parts.add_monster(monster_data.Pic1, 0, -6, 0, 1.0f);
		
		Vector3 middle = default(Vector3);
		Vector3 size = default(Vector3);
		
		object_.GetMeshBox("Hit1", ref middle, ref size);
		
		// Scales by the Hit1 box so that larger boxes get a smaller scale: with m the sum of the
		// box sides, the factor is 30 / m * m^(1/4), which is 30 * m^(-3/4). E.g. m = 16 gives 30
		// / 16 * 2 = 3.75. The same value is used on all three axes.
		float magnification = size.z + size.y + size.x;
		float magnification2 = (float)Math.Sqrt(magnification);
		size.x = (30.0f / magnification) * (float)Math.Sqrt(magnification2);
		size.y = size.x;
		size.z = size.x;

		object_.SetScl(size);
		string anim_name = "Take 001_copy";
		
		if(object_.IsAnimClip(anim_name) == false)
		{
			anim_name = "Take 001";
		}
		object_.SetAnimClip(anim_name, false);
		// These ids override the Y position of -6 given to add_monster. This runs before
		// parent_pos is read, so the chain models share the adjusted position.
		switch(monster_id)
		{
		case 224:
		case 294:
			object_.SetPosY(-16);
			break;
		case 314:
			object_.SetPosY(0);
			break;
		}

		next_monster_id = monster_data.komochi;
		Vector2 parent_pos = object_.GetPos();
		
		// Adds one model per komochi link, each at the main model's position and scale, turned 210
		// on Y and put on LAYER.USER_1. equip_objs is created only when the first model is added.
		while(next_monster_id != 0)
		{
			GDCMonData next_monster_data = new GDCMonData(next_monster_id);
			
			int model_no = next_monster_data.Pic1;
			GameObject2 next_object = new Enemy(model_no, Enemy.GetObj(model_no));
			
			if(next_object != null)
			{
				next_object.SetPos(parent_pos);
				next_object.SetScl(size);
				next_object.SetRotY(210);
				next_object.SetLayer(LAYER.USER_1);
				
				if(equip_objs == null)
				{
					equip_objs = new List<GameObject2>();
				}
				
				equip_objs.Add(next_object);
			}
			
			next_monster_id = next_monster_data.komochi;
		}
		
		// While this pane's entry animation is still running, everything stays hidden until
		// start_in_after shows it.
		if(is_anim_end() == false)
		{
			parts.set_visible(false);
			
			if(equip_objs != null)
			{
				for(int i = 0, max = equip_objs.Count; max > i; i++)
				{
					if(equip_objs[i] != null)
					{
						equip_objs[i].SetVisible(false);
					}
				}
			}
		}
	}
}
