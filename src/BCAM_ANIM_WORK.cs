/*
 * Holds the state of one animation run: three object references, positions, rotations, movement
 * and scratch vectors, frame counters and a flag, with set copying every field from another
 * instance.
 */
using UnityEngine;

public class BCAM_ANIM_WORK
{
	public BT_EFF	eff;
	public BT_ACT	user;
	public BT_ACT	tgt;
	public Vector3	user_pos;
	public Vector3	tgt_pos;
	public Vector3	mv;
	public Vector3	work;
	public Vector3	work2;
	public float	user_rot;
	public float	tgt_rot;
	public int		last_frame;
	public int		proc;
	public int		frame;
	public float	rot;
	public bool		hit_init;

	/// <summary>
	/// The eff, user and tgt references are copied, so both instances share those objects
	/// afterwards, while the Vector3 fields are structs and are copied by value.
	/// </summary>
	public void set(BCAM_ANIM_WORK a)
	{
		this.eff		= a.eff		;
		this.user		= a.user	;
		this.tgt		= a.tgt		;
		this.user_pos	= a.user_pos;
		this.tgt_pos	= a.tgt_pos	;
		this.mv			= a.mv		;
		this.work		= a.work	;
		this.work2		= a.work2	;
		this.user_rot	= a.user_rot;
		this.tgt_rot	= a.tgt_rot	;
		this.last_frame	= a.last_frame;
		this.proc		= a.proc	;
		this.frame		= a.frame	;
		this.rot		= a.rot		;
		this.hit_init	= a.hit_init;
	}
}
