/*
 * Groups camera system state: mode flags, frame counters, saved zero-initialised positions, event
 * camera and target indices, three nested camera objects and a smoothing setting. The constructor
 * does nothing, so the field initializers are what create the nested objects that set relies on.
 */
using UnityEngine;

public class BT_CAM_SYS {

	public bool menu;
	public bool pause;
	public int base_frame;
	public uint flag;
	public int TargetGroup;
	
    public Vector3 cam_start_pos = Vector3.zero;
	public Vector3 prev_actor_pos = Vector3.zero;
	public Vector3 init_work = Vector3.zero;
	public Vector3 mons_center_bak = Vector3.zero;
	public bool event_on;
	public int eve_cam;
	public int _eve_cam;
	public int eve_trg;
	public int _eve_trg;
	public int smooth_frame;
	
	public BT_CAM menu_cam = new BT_CAM ();
	public BT_CAM sp_cam = new BT_CAM ();
	public CamOptionParam cam_opt = new CamOptionParam ();
	
	public CameraSetting smooth_cam = new CameraSetting ();
	public int smooth_n;

	public bool ghost;

	public BT_CAM_SYS(){
	}

	/// <summary>
	/// Nested objects are filled through their own set calls, not reassigned, so this instance
	/// keeps its own object references and never takes over a's. Every other field is copied
	/// directly.
	/// </summary>
	public void set( BT_CAM_SYS a ){
		menu_cam.set ( a.menu_cam );
		sp_cam.set ( a.sp_cam );
		cam_opt.set ( a.cam_opt );

		menu = a.menu;
		pause = a.pause;
		base_frame = a.base_frame;
		flag = a.flag;
		TargetGroup = a.TargetGroup;
		cam_start_pos = a.cam_start_pos;
		prev_actor_pos = a.prev_actor_pos;
		init_work = a.init_work;
		mons_center_bak = a.mons_center_bak;
		event_on = a.event_on;
		eve_cam = a.eve_cam;
		_eve_cam = a._eve_cam;
		eve_trg = a.eve_trg;
		_eve_trg = a._eve_trg;
		smooth_frame = a.smooth_frame;
		smooth_cam.set( a.smooth_cam );
		smooth_n = a.smooth_n;
		ghost = a.ghost;
	}
}
