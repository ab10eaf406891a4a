/*
 * Holds camera placement values: position, target, their movement vectors, a wait count, z-shift
 * and field-of-view numbers, and a wide-angle pair; set overwrites every one of them from another
 * instance.
 */
using UnityEngine;

public class BT_CAM_ACTOR {
    public Vector3 pos;
	public Vector3 tgt;
	public Vector3 pos_mv;
	public Vector3 tgt_mv;
	public Vector3 move_pos;
	
	public int wait;
	public Vector3 actor_pos;
	public Vector3 zshift_vec;
	public float zshift_back;
	public float FovDefault;
	public float FovMove;
	
	public int wide_change;	// プレイヤーと重なった時に広角化するのに使用
	public bool wide_chage_on;	// プレイヤーと重なった時に広角化する

    /// <summary>
    /// Vector3 is a struct, so each assignment copies the value, and later changes to a do not
    /// reach this instance.
    /// </summary>
    public void set( BT_CAM_ACTOR a ){
		pos = a.pos;
		tgt = a.tgt;
		pos_mv = a.pos_mv;
		tgt_mv = a.tgt_mv;
		move_pos = a.move_pos;
		wait = a.wait;
		actor_pos = a.actor_pos;
		zshift_vec = a.zshift_vec;
		zshift_back = a.zshift_back;
		FovDefault = a.FovDefault;
		FovMove = a.FovMove;
		wide_change = a.wide_change;
		wide_chage_on = a.wide_chage_on;
	}
}
