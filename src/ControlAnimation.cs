/*
 * Turns child renderers named with B_/BS_, Y_/YS_ or X_/XS_ prefixes toward the camera each frame,
 * and switches child renderers on or off from "name:flag" strings. Start scans the renderers once
 * to cache billboard entries and, unless SetVisibilityOld already ran, a snapshot of each
 * renderer's enabled flag. Visibility updates that snapshot only while a clip whose name starts
 * with "Take" is playing, and ResetVisibility writes the snapshot back.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControlAnimation : MonoBehaviour
{
	// Parameter:
	public int m_attack_enabled;
	public bool m_attack_hold;

	public bool m_visibility_off;
	public bool m_visibility_off_debug;


	// Private Values:
	Transform m_camera_t;

	List<BillBoard> m_billboards;

	List<VisibilityOld> m_visibility_old;
	int m_billboard_count;

	// Method:
	void AddBillBoard(Renderer rend, BillBoard.TYPE type) 
	{
		GameObject obj = rend.gameObject;

		m_billboards.Add(new BillBoard(obj, type));
		// The result includes the object's own transform, so a length of 2 or more means it has
		// children; its renderer is then hidden while its transform still rotates.
		if(obj.GetComponentsInChildren<Transform>().Length >= 2) // Parent/Child
			rend.enabled = false;
	}

	void Start () {

		bool init = false;
		// A snapshot made earlier by SetVisibilityOld is kept rather than rebuilt.
		if(m_visibility_old != null)
			init = true;
		m_camera_t = GL.m_camera.transform;
		m_billboards = new List<BillBoard>();
		if(!init)
			m_visibility_old = new List<VisibilityOld>();

		foreach(Renderer rend in gameObject.GetComponentsInChildren<Renderer>()) {
			string name = rend.name;

			if(name.StartsWith("B_") || name.StartsWith("BS_"))
				AddBillBoard(rend, BillBoard.TYPE.XYZ);
			else if(name.StartsWith("Y_") || name.StartsWith("YS_"))
				AddBillBoard(rend, BillBoard.TYPE.Y);
			else if(name.StartsWith("X_") || name.StartsWith("XS_"))
				AddBillBoard(rend, BillBoard.TYPE.X);

			if(!init)
				m_visibility_old.Add(new VisibilityOld(name, rend.enabled));
		}
		// Update loops only up to this cached count.
		m_billboard_count  = m_billboards.Count;
		m_attack_enabled = 0;
		m_attack_hold = false;
		m_visibility_off = false;
		m_visibility_off_debug = false;
	}

	void Update () {
		Vector3 hcam_p = m_camera_t.position;

		for(int i = 0; i < m_billboard_count; i++) {
			BillBoard b = m_billboards[i];
			Transform obj_t = b.m_obj_t;
			Vector3 diff_pos = hcam_p - obj_t.position;

			// Skips the rotation when the offset from object to camera is unchanged since the last
			// rotation.
			if(b.m_diff_pos == diff_pos)
				continue;

			b.m_diff_pos = diff_pos;

			Vector3 rot;
			Vector3 rot_orig = obj_t.rotation.eulerAngles;

			obj_t.rotation = Quaternion.LookRotation(diff_pos);
			rot = obj_t.rotation.eulerAngles;
			switch(b.m_type) {
				case BillBoard.TYPE.XYZ:
					// XYZ pitches the look rotation back by 90 degrees.
					rot.x -= 90;
					break;
				case BillBoard.TYPE.Y:
					// Y keeps the original pitch and clears roll, so only yaw follows the camera.
					rot.x = rot_orig.x;
					rot.z = 0;
					break;
				case BillBoard.TYPE.X:
					// X applies the same pitch as XYZ but zeroes yaw and roll.
					rot.x -= 90;
					rot.y = 0;
					rot.z = 0;
					break;
			}
			obj_t.rotation = Quaternion.Euler(rot);
		}

	}

	public void Visibility(string name_str) 
	{
		// For "Attack01:0", name is "Attack01" and visibility is false; any text after the colon
		// other than "0" means visible.
		string name = name_str.Substring(0, name_str.IndexOf(":"));
		bool visibility = (! (name_str.Substring(name_str.IndexOf(":") + 1) == "0")) || false;
		int count_old = m_visibility_old.Count;
		string clip_name = UT.GetAnimPlayName(gameObject.animation);
		bool bottom_of_clip = false;

		if(clip_name != null && clip_name.IndexOf("Take") == 0) // Top of Animation .. misttake of export.
			bottom_of_clip = true;

		foreach(Renderer rend in gameObject.GetComponentsInChildren<Renderer>()) {
			string rend_name = rend.name;

			if(rend_name == name) {

				if(rend_name.IndexOf("Attack") == 0) {
					m_attack_hold = visibility;
					m_attack_enabled = visibility ? 1 : 0;
					// The debug tint, red when shown and white when hidden, applies only when
					// visibility switching is off.
					if(m_visibility_off && m_visibility_off_debug) {
						Color c;

						if(visibility)
							c = Color.red;
						else
							c = Color.white;
						foreach(Material mat in rend.materials)
							mat.SetColor("_Color", c);
					}
				}

				if(! m_visibility_off) {
					// The snapshot records the new state only during a "Take" clip, so
					// ResetVisibility restores to that state.
					if(m_visibility_old != null && bottom_of_clip == true) {
						for(int i = 0; i < count_old; i++) {
							VisibilityOld oldStat = m_visibility_old[i];
							if(rend_name == oldStat.m_name)
								oldStat.SavedEnabled = visibility;
						}
					}
					rend.enabled = visibility;
				}
			}
		}
	}

	public void ResetVisibility()
	{
		if(m_visibility_old != null) {
			foreach(Renderer rend in gameObject.GetComponentsInChildren<Renderer>()) {
				// Renderers are matched by name, so renderers that share a name all receive the
				// same saved state.
				for(int i = 0, max = m_visibility_old.Count; i < max; i++) {
					VisibilityOld oldStat = m_visibility_old[i];

					if(rend.name == oldStat.m_name)
						rend.enabled = oldStat.SavedEnabled;
				}
			}
		}
	}

	public void SetVisibilityOld() 
	{
		// Builds the snapshot only when none exists.
		if(m_visibility_old == null) {
			m_visibility_old = new List<VisibilityOld>();
			foreach(Renderer rend in gameObject.GetComponentsInChildren<Renderer>()) {
				m_visibility_old.Add(new VisibilityOld(rend.name, rend.enabled));
			}
		}
	}


	private class BillBoard {

		public Transform m_obj_t;
		public TYPE m_type;
		public Vector3 m_diff_pos;

		public BillBoard(GameObject obj, TYPE type) {
			m_obj_t = obj.transform;
			m_type = type;
			m_diff_pos = Vector3.zero;
		}
		public enum TYPE {
			XYZ,
			Y,
			X
		}
	}
	private class VisibilityOld {
		public string m_name;
		public bool SavedEnabled;
		public VisibilityOld(string name, bool sw) {
			m_name = name;
			SavedEnabled = sw;
		}
	}
}
