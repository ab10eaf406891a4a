/*
 * A battle model for a tank or bike. Create reads the model data, and the constructor attaches a
 * ControlTank, loads the parts, chooses the bike or tank type and sets the hit sizes; Create then
 * registers the model with BattleScene. Damage smoke is up to four effects placed around the
 * model. SmokeSet matches their count to the damage flags, and EfMountUpdate re-places them from
 * the model's position and y rotation.
 */
using valnetor;
using UnityEngine;

internal class BattleTank : BattleChara
{
	public BattleTank(int tank_no, int model_no, string prefab_name)
		: base(prefab_name, true, false, false)
	{
		this.m_tank_smoke = new BattleEffect[4];
		this.m_tank_smoke_param = new Vector2[4];
		this.tankModelId = model_no;
		this.tank_control = base.GetModel().AddComponent<ControlTank>();
		this.tank_control.Init(base.GetModel(), model_no);
		TankLoader.FromSTANK(this.tank_control, DATA.TANK_T[tank_no], this.tankModelId, true);
		this.m_smoke_no = 0;
		this.m_tank_no = tank_no;
		this.type = BattleChara.TYPE.TYPE_TANK;
		base.SetAnim(0, AnimMode.ANIM_MODE_LOOP);
		// Becomes a bike when the first equipped part's chassis type is ST_BIKE_TYPE, and then the
		// node named after the model is hidden; for example model 7 hides "tank07_UB".
		if (new GDCItemData((int)new GDTank(tank_no).soubi_parts[0].no).GetST_SYASI().Type() == ST_SYASI_TYPE.ST_BIKE_TYPE)
		{
			this.type = BattleChara.TYPE.TYPE_BIKE;
			string name = string.Format("tank{0:D2}_UB", this.tankModelId);
			base.GetModel().SetNodeVisible(name, false);
		}
		else
		{
			this.type = BattleChara.TYPE.TYPE_TANK;
		}
		for (int i = 0; i < this.m_tank_smoke.Length; i++)
		{
			this.m_tank_smoke[i] = null;
		}
		this.tank_visible = true;
		base.AssignSize.y = 2f;
		base.AssignSize.x = (base.AssignSize.z = 2f);
		base.Hit1Pos = new Vector3(0f, 0f, 0f);
		// The hit radius is the length of Hit1Size. The XZ radius ignores y, giving the square
		// root of 9 plus DOLL_HEIGHT squared.
		base.Hit1Size = new Vector3(3f, 1f, DOLL_HEIGHT);
		base.Hit1Radius = base.Hit1Size.magnitude;
		base.Hit1RadiusSquare = base.Hit1Radius * base.Hit1Radius;
		base.toujyou_f = 1;
		Vector3 tmp = base.Hit1Size;
		tmp.y = 0f;
		base.Hit1RadiusXZ = tmp.magnitude;
		base.Hit1RadiusSquareXZ = base.Hit1RadiusXZ * base.Hit1RadiusXZ;
		Debug.Log("TANK ID: " + tank_no);
	}

	public static BattleTank Create(int tank_no)
	{
		int MODEL_NO = new GDTank(tank_no).Model();
		string PREFAB_NAME = Tank.GetFileName(MODEL_NO);
		BattleTank battleTank = new BattleTank(tank_no, MODEL_NO, PREFAB_NAME);
		battleTank.GetModel().SetAnimPause(true);
		battleTank.m_racerType = new GDTank(tank_no).BikeRacerChk();
		// Turns the model -π/2 radians about y before it is added to the scene.
		battleTank.SetRot(0f, -1.57079637f, 0f);
		BattleScene.AddTankModel(battleTank);
		return battleTank;
	}

	public int GetTankId()
	{
		return this.m_tank_no;
	}

	private Vector3 GetAttackNode(int chara_no, int myindex)
	{
		Debug.LogWarning("BattleTank::GetAttackNode() 未確認");
		Vector3 ret_pos = new Vector3(0f, 0.7f, 2f);
		Matrix4x4 TRS = Matrix4x4.TRS(ret_pos, base.GetModel().GetRot(), base.GetModel().GetScl());
		Vector3 ret_vec = TRS.GetColumn(3);
		return ret_vec;
	}

	public static string GetTankName(int tank_id)
	{
		if (tank_id == -1)
		{
			return "なし";
		}
		GDTank gdtank = new GDTank(tank_id);
		return gdtank.gd_tank.name;
	}

	/// <summary>
	/// Places a point in polar form around the model: data.x is the distance and data.y is an angle
	/// in radians added to Rot.y. For example, distance 0.6 at a total angle of 0 lands 0.6 along
	/// +z from the model's position.
	/// </summary>
	public void EfMountPos(out Vector3 pos, Vector2 data)
	{
		pos.x = data.x * math.SinRad(base.Rot.y + data.y);
		pos.z = data.x * math.CosRad(base.Rot.y + data.y);
		pos.y = 0f;
		pos += base.GetModel().GetPos();
	}

	/// <summary>
	/// With force, the current count is kept and only the visibility is applied again. Otherwise
	/// the first matching flag in the order J_PTDMG_FLG4, 1024, 512, 256 gives 4, 3, 2 or 1 smokes,
	/// and no match gives 0. Growing creates only the new slots and shrinking removes from the top
	/// slot down, so the smokes already present keep their places.
	/// </summary>
	public void SmokeSet(int dmg, bool force = false)
	{
		int set_num = 0;
		if (force)
		{
			set_num = this.m_smoke_no;
		}
		else if (mm4.btst(dmg, J_PTDMG_FLG4))
		{
			set_num = 4;
		}
		else if (mm4.btst(dmg, 1024))
		{
			set_num = 3;
		}
		else if (mm4.btst(dmg, 512))
		{
			set_num = 2;
		}
		else if (mm4.btst(dmg, 256))
		{
			set_num = 1;
		}
		if (set_num > this.m_smoke_no)
		{
			for (int i = this.m_smoke_no; i < set_num; i++)
			{
				this.m_tank_smoke_param[i].x = 0.5f + mm4.randf(0.3f);
				// Slot i sits about i quarter turns around the tank with jitter of up to 0.4
				// radians; for example slot 2 lands near 3.14 radians.
				this.m_tank_smoke_param[i].y = (float)i * 3.14f * 0.5f + mm4.randf(-0.4f, 0.4f);
				Vector3 smoke_pos;
				this.EfMountPos(out smoke_pos, this.m_tank_smoke_param[i]);
				this.m_tank_smoke[i] = BattleScene.CreateEffect(mm4.EFS(24), smoke_pos, AnimMode.ANIM_MODE_DEFAULT, null, null);
			}
		}
		else if (set_num < this.m_smoke_no)
		{
			for (int j = this.m_smoke_no; j > set_num; j--)
			{
				if (this.m_tank_smoke[j - 1] != null)
				{
					BattleScene.RemoveEffectModel(this.m_tank_smoke[j - 1], true);
					this.m_tank_smoke[j - 1] = null;
				}
			}
		}
		this.SmokeVisible(base.GetModel().GetVisible());
		this.m_smoke_no = set_num;
	}

	/// <summary>
	/// Also resets the count, so the next SmokeSet builds the smokes again from zero.
	/// </summary>
	public void SmokeRemove()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.m_tank_smoke[i] != null)
			{
				BattleScene.RemoveEffectModel(this.m_tank_smoke[i], true);
				this.m_tank_smoke[i] = null;
			}
		}
		this.m_smoke_no = 0;
	}

	public void SmokeVisible(bool flg)
	{
		this.tank_visible = flg;
		this.EfMountUpdate();
	}

	/// <summary>
	/// Smoke is positioned only here and when it is created, so this must run after the tank moves
	/// or turns. While the tank is hidden, its smoke is moved to y -1000000.
	/// </summary>
	public void EfMountUpdate()
	{
		for (int i = 0; i < 4; i++)
		{
			if (this.m_tank_smoke[i] != null)
			{
				Vector3 pos;
				this.EfMountPos(out pos, this.m_tank_smoke_param[i]);
				if (!this.tank_visible)
				{
					pos.y = -1000000f;
				}
				this.m_tank_smoke[i].SetPos(pos);
			}
		}
	}

	public ControlTank tankControl
	{
		get
		{
			return this.tank_control;
		}
	}

	private ControlTank tank_control;

	private int m_tank_no;

	private int m_smoke_no;

	private bool tank_visible;

	private BattleEffect[] m_tank_smoke;

	private Vector2[] m_tank_smoke_param;

	public int tankModelId;
}
