/*
 * Each frame, moves a scale vector toward target x and y values, then passes it to the material's
 * "_Scaling" property before rendering.
 */
using UnityEngine;

public class ControlShuriken : MonoBehaviour {
	public float m_scl_x;
	public float m_scl_x_frame;
	public float m_scl_y;
	public float m_scl_y_frame;

	private Vector3 m_scl = Vector3.one;

	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if( m_scl.x != m_scl_x && m_scl_x_frame > 0.0f ){
			// The step is target divided by frames, not the remaining distance. For example,
			// target 2 over 4 frames gives 1, then 1.5, then 2, where it stops.
			float add = m_scl_x / m_scl_x_frame;
			
			m_scl.x += add;
			
			if( add > 0.0f ){
				if( m_scl.x > m_scl_x ){
					m_scl.x = m_scl_x;
				}
			}else{
				if( m_scl.x < m_scl_x ){
					m_scl.x = m_scl_x;
				}
			}
		}
		
		if( m_scl.y != m_scl_y && m_scl_y_frame > 0.0f ){
			float add = m_scl_y / m_scl_y_frame;
			
			m_scl.y += add;
			
			if( add > 0.0f ){
				if( m_scl.y > m_scl_y ){
					m_scl.y = m_scl_y;
				}
			}else{
				if( m_scl.y < m_scl_y ){
					m_scl.y = m_scl_y;
				}
			}
		}
	}
	
	public void OnWillRenderObject() {
		Material material = gameObject.renderer.material;
		
		// Materials without this property are left untouched.
		if( material != null && material.HasProperty( "_Scaling" ) ){
			material.SetVector( "_Scaling", m_scl );
		}
	}
}
