/*
 * Holds integer u and v values; the class defines no behaviour.
 */
using UnityEngine;

public class ControlUV : MonoBehaviour {
	public int m_u;
	public int m_v;
	

}
