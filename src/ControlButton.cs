/*
 * Drives a touchable object's animations from InputManager touch state each frame. Update
 * publishes this object and its ids as the touched button, then calls _Func with this object if it
 * is in the touch list, otherwise with the current touch object. _Func plays the keep clip while
 * held, returns to the wait clip on release, and toggles between the change clip and "Take 001" on
 * each touch.
 */
using UnityEngine;

public class ControlButton : MonoBehaviour {
	public int				m_id;
	public AnimationClip	m_wait;
	public AnimationClip	m_keep;
	public AnimationClip	m_change;
	
	private GameObject2 _go;
	
	/// <summary>
	/// Clips switch only on state transitions, not every frame, because these flags remember the
	/// current state.
	/// </summary>
	private bool m_keep_flag = false;
	private bool m_change_flag = false;
	
	public int 		m_sub_id = 0;
	public bool		m_disable = false;

	// Use this for initialization
	void Awake () {
		if( _go == null ){
			_go = new GameObject2( gameObject );
		}
		
		UT.AddTouchCollider( gameObject );
	}

	private void _Func( GameObject obj ){
		if( obj == gameObject && InputManager.IsKeep() ){

			if( !m_keep_flag ){
				m_keep_flag = true;

				if( m_keep != null ){
					_go.SetAnimClip( m_keep.name, false );
				}
			}
		}else{
			// Reached for any other object, or for a null one, so the wait clip is restored once
			// after release.
			if( m_keep_flag ){
				m_keep_flag = false;
				if( m_wait != null ){
					_go.SetAnimClip( m_wait.name, false );
				}
			}
		}
		
		
		if( obj == gameObject && InputManager.IsTouch() ){
			// The flag alternates each touch: odd touches play m_change and even ones play "Take
			// 001". It still flips when m_change is null.
			if( !m_change_flag ){
				m_change_flag = true;
				if( m_change != null ){
					_go.SetAnimClip( m_change.name, false );
				}
			}else{
				m_change_flag = false;
				if( m_change != null ){
					_go.SetAnimClip( "Take 001", false );
				}
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
		if( m_disable ){
			return;
		}
		
		GameObject touch_obj = InputManager.GetTouchObj();
		
		if( touch_obj == gameObject ){
			InputManager.SetTouchBtn( touch_obj );
			InputManager.SetTouchBtnId( m_id );
			InputManager.SetTouchBtnSubId( m_sub_id );
		}

		bool is_found = false;
		
		var list = InputManager.GetTouchObjList();
		for( int i = 0, size = list.Count; i < size; i++ ){
			if( list[i] == gameObject ){
				_Func( list[i] );
				is_found = true;
				break;
			}
		}
				
		// With no match in the list, _Func receives whatever single object is touched, which may
		// be null or another object.
		if( !is_found ){
			_Func( touch_obj );
		}
	}
}
