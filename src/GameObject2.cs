/*
 * Wraps one Unity GameObject and caches its transform, Animation, ParticleSystem and
 * ControlAnimation so callers can move, rotate, scale, animate, show, hide, recolor and retexture
 * the object and its child hierarchy through null-guarded helpers. A constructor or Init must run
 * first. Init stores the object, resets the UV, color and visibility state, adds box colliders to
 * renderers whose names start with "T_", and swaps each material's shader for the same-named entry
 * in GL.m_shader_list. When the object or transform is missing, most setters do nothing and
 * getters return zero, identity or null. Hiding and showing go through SetVisible, which saves the
 * animation time and culling mode and records each child renderer's enabled flag in m_node_visible
 * so a later show can restore it. Color and alpha writes go to the "_Color" material property, and
 * the last value is mirrored in m_color, which AddColor and AddAlpha build on.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameObject2
{
	/// <summary>
	/// One saved renderer state, holding the renderer's name and its enabled flag. so_visible
	/// records it and SetVisible replays it when showing.
	/// </summary>
	public class NodeVisible
	{
		public string m_name;
		public bool   m_sw;
		
		public NodeVisible( string name, bool sw )
		{
			m_name = name;
			m_sw = sw;
		}
	}

	/// <summary>
	/// Null after Delete, or when a loading constructor got nothing back; in that case most methods
	/// below do nothing.
	/// </summary>
	public GameObject  m_obj		;
	public Transform   m_trans		;
	public Animation   m_anim		;
	public ParticleSystem m_particle;
	/// <summary>
	/// Set by StopAnim when there is no Animation but there is a ParticleSystem. IsAnimEndBase and
	/// IsLastFrameAnim then report the effect as ended, although the particle system itself is not
	/// stopped.
	/// </summary>
	public bool			  m_particle_stop;
	public AlwaysAnimation m_always_anim		;
	/// <summary>
	/// Fetched lazily by SetUV the first time it runs.
	/// </summary>
	public ControlUV   m_ctrl_uv	;
	/// <summary>
	/// Last UV multipliers applied by SetUV. Init starts it at (1,1), so a first SetUV(1,1) changes
	/// nothing.
	/// </summary>
	public Vector2     m_uv			;
	public ControlAnimation m_ctrl_anim;
	
	
	/// <summary>
	/// Clip time saved when hiding, and written back when showing again.
	/// </summary>
	public float       m_anim_time	;
	public bool        m_visible    ;

	
	/// <summary>
	/// Lets SetUV look up ControlUV only once instead of on every call.
	/// </summary>
	bool m_texture_loaded = false;
	
	/// <summary>
	/// Culling mode saved while the object is hidden, so that showing can put it back.
	/// </summary>
	public AnimationCullingType m_anim_cull_type;
	
	public Color m_color;
	
	/// <summary>
	/// Enabled flags per renderer name, captured by so_visible. This class only adds or updates
	/// entries.
	/// </summary>
	public List<NodeVisible> m_node_visible = new List<NodeVisible>();
	
	// ==================
	
	public GameObject2( string path )
	{
		GameObject obj_org = null;
		// Loads the asset and works on an instantiated copy. On failure it logs an error and
		// leaves every field at its default.
		obj_org = UT.Load<GameObject>( path, typeof(GameObject) );
		if( obj_org != null ){
			Init( (GameObject)GameObject.Instantiate( obj_org ));
		}else{
			Debug.LogError( path+"が読めなかった");
		}
	}
	
	public GameObject2( string file, string obj_name )
	{
		GameObject obj_org = null;
		
		// The cached object is passed to Init as returned, without Instantiate. A null result is
		// not logged and leaves the fields at their defaults.
		obj_org = GL.m_server.LoadCacheMemoryObj( file, obj_name );

		if( obj_org != null ){
			Init( obj_org );
		}
	}

	public GameObject2( GameObject o )
	{
		Init( o );
	}

	public GameObject2()
	{
		// Wraps a new empty GameObject, so the transform helpers work immediately.
		Init( new GameObject() );
	}
	
	public Transform trans{
		get{
			return m_trans;
		}
	}
	
	public void SetAlwaysAnimation()
	{
		// Goes through AddComponent below, which returns an existing component rather than adding
		// a second one.
		m_always_anim = AddComponent<AlwaysAnimation>();
	}
	
	public void Init( GameObject obj )
	{
		m_obj = obj;

		// State is reset before the new object is inspected, so calling Init again does not carry
		// old values over.
		m_always_anim = null;
		
		m_uv = new Vector2( 1.0f, 1.0f );
		m_color = Color.white;

		// Lets SetUV fetch ControlUV again whenever no ControlUV is cached.
		m_texture_loaded = false;		
		
		// Starts hidden. It becomes true only if at least one renderer in the hierarchy is
		// enabled.
		m_visible = false;

		if( m_obj != null ){
			m_trans = m_obj.transform;
			m_anim = m_obj.animation;
			m_particle = m_obj.particleSystem;
			m_ctrl_anim = m_obj.GetComponent<ControlAnimation>();

			// [add] 2013/08/30 タッチ検出用
			foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
			{
				// 判定用のフェイクオブジェクト名「T_」
				if( r.name.StartsWith("T_") )
				{
					// Renderers named with the "T_" prefix get a BoxCollider for touch detection,
					// unless they already have one. SetTouchEnabled later toggles these colliders.
					GameObject t = r.gameObject;  
					if( t.GetComponent<BoxCollider>() == null )
					{
						t.AddComponent<BoxCollider>();
					}
				}
				
				if( r.enabled )
				{
					m_visible = true;
				}
				
				// [add] 2013/09/07 毎回charaに流れるのでobject上でもシェーダー更新
				foreach( Material m in r.materials )
				{
					// Shaders with any hide flag set are left alone. Every other shader is
					// replaced by the global list's shader of the same name.
					if( m.shader.hideFlags == HideFlags.None )
					{
						Shader new_shader = null;
						string shader_name = m.shader.name;
						// Linear search by name in which the first match wins. When nothing
						// matches, a warning is logged and the shader is looked up again by name
						// with Shader.Find.
						for( int i=0, max=GL.m_shader_list.Count; i<max; i++ )
						{
							if( GL.m_shader_list[i].name == shader_name ){
								new_shader = GL.m_shader_list[i];
								break;
							}
						}
						if( new_shader == null ){
							Debug.LogWarning( "Not Shade List "+ shader_name );
							new_shader = Shader.Find( shader_name );
						}
						m.shader = new_shader;
					}
				}
			}
		}
	}
	
	// 子供の判定用コライダーの有効切り替え
	public void SetTouchEnabled(bool visible)
	{
		if( m_obj == null ){
			return;
		}
		// Only toggles colliders that already exist on "T_" renderers. It never adds one.
		foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
		{
			// 判定用のフェイクオブジェクト名「T_」
			if( r.name.StartsWith("T_") )
			{
				BoxCollider box = r.gameObject.GetComponent<BoxCollider>();;  
				if( box != null )
				{
					box.enabled = visible;
				}
			}
		}		
	}
	
	public GameObject TryFindObject( string name )
	{
		// Transform is used as the filter, so every object in the hierarchy qualifies and only the
		// name decides.
		return TryFindObject<Transform>( name );
	}

	public GameObject TryFindObject<T>( string name ) where T : Component
	{
		if( m_obj == null ){
			return null;
		}
		
		// Without its includeInactive flag, GetComponentsInChildren skips inactive objects. The
		// root itself is included, and the first name match wins.
		T[] objs = m_obj.GetComponentsInChildren<T>();
		foreach( T obj in objs )
		{
			if( obj.gameObject.name == name ){
				return obj.gameObject;
			}
		}		
		return null;
	}
	
	// 子供のメッシュの箱（中心と大きさ）。無ければそのまま
	public void GetMeshBox( string name, ref Vector3 center, ref Vector3 size )
	{
		// The box comes from the mesh's own bounds, in mesh space. The size is twice the extents,
		// so extents (0.5,1,0.25) give a size of (1,2,0.5). If nothing matches, the ref arguments
		// keep their incoming values.
		GameObject obj = TryFindObject<MeshFilter>( name );
		if( obj == null ){
			return;
		}
		Mesh mesh = obj.GetComponent<MeshFilter>().sharedMesh;
		if( mesh != null ){
			center	= mesh.bounds.center;
			size	= mesh.bounds.extents * 2f;
		}
	}

	// 子供のオブジェクト持ってくる
	public GameObject FindObject( string name )
	{
		return FindObject<Transform>( name );
	}
	
	// 子供のオブジェクト持ってくる
	public GameObject FindObject<T>( string name ) where T : Component
	{
		// Same lookup as TryFindObject, but it logs an error naming the child and the root. It
		// still returns null on a miss.
		GameObject obj = TryFindObject<T>( name );
		if( obj == null ){
			Debug.LogError(
				string.Format( "オブジェクトが見つかりません!!! {0}  root:{1}",
					name,
					m_obj != null ? m_obj.name : "m_obj = null" )  
				);
		}
		return obj;
	}
	
	// オブジェクトからテキスト持ってくる
	public Text FindText( string name )
	{
		Text c_text = null;
		
		GameObject obj = FindObject( name );
		if( obj != null )
		{
			// The found object is registered with the Text through AddGameObject2 before the Text
			// is returned. The result is null if the child or the component is missing.
			c_text = obj.GetComponent<Text>();
			
			if( c_text != null )
			{
				c_text.AddGameObject2( obj );
			}
		}
		
		return c_text;
	}
	
	public Text FindText()
	{
		Text c_text = null;
		if( m_obj != null )
		{
			// Same as the named overload, but it reads the Text on the wrapped root itself.
			c_text = m_obj.GetComponent<Text>();
			
			if( c_text != null )
			{
				c_text.AddGameObject2( m_obj );
			}
		}
		return c_text;
	}
	
	// オブジェクトから画像テキスト持ってくる
	public TextureNum FindTextureNum( string name )
	{
		TextureNum c_text = null;
		
		GameObject obj = FindObject( name );
		if( obj != null )
		{
			c_text = obj.GetComponent<TextureNum>();
			if( c_text != null )
			{
				c_text.AddGameObject2( obj );
			}
		}
		return c_text;
	}

	public TextureNum FindTextureNum()
	{
		TextureNum c_text = null;
		if( m_obj != null )
		{
			c_text = m_obj.GetComponent<TextureNum>();
			if( c_text != null )
			{
				c_text.AddGameObject2( m_obj );
			}
		}
		return c_text;
	}
	
	// 画像のUV切り替え
	public void SetUV( float u, float v )
	{
		if( m_obj != null ){

			// ControlUV is looked up once. If it is absent, the flag keeps later calls from
			// searching again.
			if( m_texture_loaded == false && m_ctrl_uv == null ){
				m_texture_loaded = true;
				m_ctrl_uv = m_obj.GetComponent<ControlUV>();
			}	
			
			if( m_ctrl_uv != null ){
				// Skips the work when the multipliers match the last call. For example, with m_u
				// 0.25 and m_v 0.5, SetUV(2,1) sends (0.5,-0.5) to UT.SetUV.
				if( m_uv.x != u || m_uv.y != v ){
					Vector2 uv = new Vector2( m_ctrl_uv.m_u * u, m_ctrl_uv.m_v * v );
					// V is negated before it is passed on.
					uv.y = -uv.y;
				
					UT.SetUV( m_obj, uv );
					m_uv.x = u;
					m_uv.y = v;
				}
			}
		}
	}
	
	// ======================================================
	
	// 動的にコンポーネント追加
	public T AddComponent<T>() where T : Component
	{
		if( m_obj == null ){
			return (T)null;
		}
		
		// Returns the existing component when there is one, so repeated calls never stack
		// duplicates.
		T comp = m_obj.GetComponent<T>();
		if( comp != null ){
			return comp;
		}
		return m_obj.AddComponent<T>();
	}
	
	// 動的にコンポーネント追加
	public ControlAnimation AddComponentControlAnimation()
	{
		if( m_obj == null ){
			return null;
		}
		
		// Uses the cached reference and adds a component only when none was cached.
		if( m_ctrl_anim == null ){		
			m_ctrl_anim = m_obj.AddComponent<ControlAnimation>();
		}
		
		return m_ctrl_anim;
	}	
	
	public T GetComponent<T>() where T : Component
	{
		if( m_obj != null ){
		
			return m_obj.GetComponent<T>();
		}
		return null;
	}	
	
	public void SetChild( GameObject2 child )
	{
		// The child must be non-null and already initialised. Assigning Transform.parent keeps the
		// child's world position.
		child.trans.parent = m_trans;
	}
	
	public GameObject GetParent()
	{
		if( m_trans != null ){
			// Returns the topmost root of the hierarchy, not the direct parent. For an object
			// without a parent, this is the object itself.
			return m_trans.root.gameObject;
		}
		return null;
	}
	
	// ======================================================
	
	//--------------
	// 位置
	//--------------
	public void SetPos( Vector3 vec )
	{
		if( m_trans != null ){
			m_trans.position = vec;
		}
	}

	public void SetLocalPos( Vector3 vec )
	{
		if( m_trans != null ){
			m_trans.localPosition = vec;
		}
	}

	/// <summary>
	/// Overwrites all three axes, which gives the same result as SetPos(Vector3).
	/// </summary>
	public void SetPos( float x, float y, float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.x = x;
			tmp.y = y;
			tmp.z = z;
			m_trans.position = tmp;
		}
	}
	public void SetLocalPos( float x, float y, float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localPosition;
			tmp.x = x;
			tmp.y = y;
			tmp.z = z;
			m_trans.localPosition = tmp;
		}
	}
	public void SetLocalPosX( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localPosition;
			tmp.x = x;
			m_trans.localPosition = tmp;
		}
	}	
	
	/// <summary>
	/// Sets x and y and keeps the current world z.
	/// </summary>
	public void SetPos( float x, float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.x = x;
			tmp.y = y;
			m_trans.position = tmp;
		}
	}
	public void SetPosX( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.x = x;
			m_trans.position = tmp;
		}
	}
	public void SetPosY( float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.y = y;
			m_trans.position = tmp;
		}
	}
	public void SetPosZ( float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.z = z;
			m_trans.position = tmp;
		}
	}
	
	public void AddPos( Vector3 vec )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp += vec;
			m_trans.position = tmp;
		}
	}

	/// <summary>
	/// Each axis goes through UT.Clamp with the matching component of vmax.
	/// </summary>
	public void AddPos( Vector3 vec, Vector3 vmax )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.x = UT.Clamp( tmp.x + vec.x, vmax.x );
			tmp.y = UT.Clamp( tmp.y + vec.y, vmax.y );
			tmp.z = UT.Clamp( tmp.z + vec.z, vmax.z );
			m_trans.position = tmp;
		}
	}
	
	public void AddPos( float x, float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.x += x;
			tmp.y += y;
			m_trans.position = tmp;
		}
	}
	public void AddPosX( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.x += x;
			m_trans.position = tmp;
		}
	}
	public void AddPosY( float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.y += y;
			m_trans.position = tmp;
		}
	}
	public void AddPosZ( float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.position;
			tmp.z += z;
			m_trans.position = tmp;
		}
	}
	
	public Vector3 GetPos()
	{
		if( m_trans != null ){
			return m_trans.position;
		}
		// With no transform, this is the same value as a real origin position.
		return Vector3.zero;
	}
	
	public Vector3 GetLocalPos()
	{
		if( m_trans != null ){
			return m_trans.localPosition;
		}
		return Vector3.zero;
	}	
	
	
	
	public float GetPosX()
	{
		if( m_trans != null ){
			return m_trans.position.x;
		}
		return 0.0f;
	}
	public float GetPosY()
	{
		if( m_trans != null ){
			return m_trans.position.y;
		}
		return 0.0f;
	}
	public float GetPosZ()
	{
		if( m_trans != null ){
			return m_trans.position.z;
		}
		return 0.0f;
	}
	
	//--------------
	// 向き
	//--------------
	public void SetRot( Quaternion rot )
	{
		if( m_trans != null ){
			m_trans.rotation = rot;
		}
	}
	public void SetRot( Vector3 vec )
	{
		if( m_trans != null ){
			m_trans.rotation = Quaternion.Euler( vec );
		}
	}
	public void SetRot( float x, float y, float z )
	{
		if( m_trans != null ){
			m_trans.rotation = Quaternion.Euler( x, y, z );
		}
	}
	public void SetRotX( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			// Euler angles read back from a quaternion are normalised to 0–360 and may be an
			// equivalent triple rather than the values originally set. Setting one axis can
			// therefore rewrite how the other two are expressed.
			tmp = m_trans.rotation.eulerAngles;
			tmp.x = x;
			m_trans.rotation = Quaternion.Euler( tmp );
		}
	}
	public void SetRotY( float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.rotation.eulerAngles;
			tmp.y = y;
			m_trans.rotation = Quaternion.Euler( tmp );
		}
	}	
	public void SetRotZ( float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.rotation.eulerAngles;
			tmp.z = z;
			m_trans.rotation = Quaternion.Euler( tmp );
		}
	}
	
	public void AddRotX( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.rotation.eulerAngles;
			// Adds to the read-back Euler angle, so the same normalisation applies as in SetRotX.
			tmp.x += x;
			m_trans.rotation = Quaternion.Euler( tmp );
		}
	}
	public void AddRotY( float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.rotation.eulerAngles;
			tmp.y += y;
			m_trans.rotation = Quaternion.Euler( tmp );
		}
	}	
	
	public Quaternion GetRot()
	{
		if( m_trans != null ){
			return m_trans.rotation;
		}
		return Quaternion.identity;
	}
	
	// ==========================
	//--------------
	// 大きさ
	//--------------
	
	public void SetScl( Vector3 vec )
	{
		if( m_trans != null ){
			m_trans.localScale = vec;
		}
	}

	public void SetScl( float x, float y, float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.x = x;
			tmp.y = y;
			tmp.z = z;
			m_trans.localScale = tmp;
		}
	}
	
	/// <summary>
	/// Uniform scale on all three axes.
	/// </summary>
	public void SetScl( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.x = x;
			tmp.y = x;
			tmp.z = x;
			m_trans.localScale = tmp;
		}
	}	
	
	/// <summary>
	/// Sets x and y and keeps z.
	/// </summary>
	public void SetScl( float x, float y )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.x = x;
			tmp.y = y;
			m_trans.localScale = tmp;
		}
	}
	public void SetSclX( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.x = x;
			m_trans.localScale = tmp;
		}
	}	
	public void SetSclZ( float z )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.z = z;
			m_trans.localScale = tmp;
		}
	}	

	public void AddScl( Vector3 vec )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp += vec;
			m_trans.localScale = tmp;
		}
	}

	public void AddScl( Vector3 vec, Vector3 vmax )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.x = UT.Clamp( tmp.x + vec.x, vmax.x );
			tmp.y = UT.Clamp( tmp.y + vec.y, vmax.y );
			tmp.z = UT.Clamp( tmp.z + vec.z, vmax.z );
			m_trans.localScale = tmp;
		}
	}
	public void AddSclX( float x, float xmax )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			tmp.x = UT.Clamp( tmp.x + x, xmax );
			m_trans.localScale = tmp;
		}
	}
	public void AddScl( float x )
	{
		if( m_trans != null ){
			Vector3 tmp;
			tmp = m_trans.localScale;
			// Adds the same amount to every axis, so (1,2,1) plus 0.5 gives (1.5,2.5,1.5).
			tmp.x += x;
			tmp.y += x;
			tmp.z += x;
			m_trans.localScale = tmp;
		}
	}
	
	public Vector3 GetScl()
	{
		if( m_trans != null ){
			return m_trans.localScale;
		}
		// Returns a zero vector, not one, when there is no transform.
		return Vector3.zero;
	}

	public float GetSclX()
	{
		if( m_trans != null ){
			return m_trans.localScale.x;
		}
		return 0.0f;
	}	

	//--------------
	// アニメーション
	//--------------
	public string GetAnimPlayName()
	{
		if( m_anim != null ){
			return UT.GetAnimPlayName( m_anim );
		}
		// Null when there is no Animation component.
		return null;
	}
	
	public void SetAnimClip( string clipname=null, bool obj_check=false )
	{
		if( m_anim != null ){
			if( clipname == null )
			{
				// With no name given, the Animation's default clip is used.
				clipname = m_anim.clip.name;
			}
			
			if( m_ctrl_anim != null )
			{	// レンダリング入れ替え
				// ControlAnimation resets its visibility before the clip changes.
				m_ctrl_anim.ResetVisibility();
			}
			
			// Plays only clips the Animation actually holds. The saved time is cleared, so a later
			// SetVisible(true) restores from time zero.
			if( UT.IsAnimClip( m_anim, clipname ) )
			{
				m_anim.Play( clipname );
			
				m_anim_time = 0.0f;
			}
		}
		
		// With obj_check set, every descendant that holds a clip of the same name plays it as
		// well. The root is skipped because it was handled above.
		if( m_obj != null && obj_check )
		{	// ボーンアニメの可能性があるのでチェック
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ))
			{
				GameObject o = t.gameObject;
				if( o != m_obj )
				{
					if( UT.IsAnimClip( o,  clipname ) )
					{
						o.animation.Play( clipname );
					}	
				}
			}
		}
	}
	
	public void AddAnimClip( string clipname=null, bool obj_check=false )
	{
		if( m_anim != null ){
			if( clipname == null )
			{
				clipname = m_anim.clip.name;
			}
			if( UT.IsAnimClip( m_anim, clipname ) )
			{
				// PlayQueued starts the clip after the current one finishes, instead of cutting
				// over to it.
				m_anim.PlayQueued( clipname );
			}
		}
		
		if( m_obj != null && obj_check )
		{	// ボーンアニメの可能性があるのでチェック
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ))
			{
				GameObject o = t.gameObject;
				if( o != m_obj )
				{
					if( UT.IsAnimClip( o,  clipname ) )
					{
						o.animation.PlayQueued( clipname );
					}	
				}
			}
		}		
	}	
	
	public bool IsAnimClip( string clipname )
	{
		return UT.IsAnimClip( m_anim, clipname );
	}
	
	public bool AnimIndexFind( int anim_no )
	{
		// Clip names are three-digit zero-padded numbers, so 7 looks up "007" and 123 looks up
		// "123".
		return UT.IsAnimClip( m_anim, string.Format( "{0:D3}", anim_no ) );
	}
	
	public void SetAnimCulling( bool cull )
	{
		if( m_anim != null ){
			if( cull ){
				// BasedOnRenderers stops animating while the renderers are not visible.
				// AlwaysAnimate keeps the clip running regardless.
				m_anim.cullingType = AnimationCullingType.BasedOnRenderers;
			}else{
				m_anim.cullingType = AnimationCullingType.AlwaysAnimate;
			}
		}
	}
	
	// アニメーションストップ
	public void StopAnim( bool obj_check=false )
	{
		if( m_anim != null ){
			// Stops every clip on the root. Children are stopped only when obj_check is set.
			m_anim.Stop();
			
			if( obj_check ){
				// 自作アニメーション用に子供に同アニメがあるかチェック
				foreach( Transform t in UT.GetCompChild<Transform>( m_obj ))
				{
					Animation anim = t.animation;
					if( anim != null ){
						anim.Stop();
					}
				}
			}
		}else if( m_particle != null ){
			// Particle-only objects just record the stop for the end checks.
			m_particle_stop = true;
		}
	}
	public void SetAnimPause( bool sw )
	{
		if( sw ){
			SetAnimSpeed( 0.0f );
		}else{
			SetAnimSpeed( 1.0f );
		}
	}
	public void SetAnimSpeed( float speed )
	{
		if( m_anim != null ){
			// Enumerating an Animation yields every AnimationState, so every clip gets the speed,
			// with 0 freezing and 1 as normal. The particle system is used only when there is no
			// Animation.
			foreach( AnimationState a in m_anim )
			{
				a.speed = speed;
			}
		}else if( m_particle != null ){
			m_particle.playbackSpeed = speed;
		}
	}

	public void SetAnimTime( float time )
	{
		AnimationState a = GetAnimState();
		if( a != null ){
			a.time = time;
		}
	}
	
	public void AddAnimTime( float add, float min, float max )
	{
		AnimationState a = GetAnimState();
		if( a != null ){
			// Clamps the advanced time. With time 1.8, add 0.5 and max 2, the time ends at 2.
			a.time = Mathf.Clamp( a.time+add, min, max );
		}
	}

	public void SetFrame( float frame )
	{
		// Treats 30 frames as one second, so frame 45 becomes 1.5 seconds.
		SetAnimTime( frame/30.0f );
	}
	public void SetAnimLastTime( float roll_back=0.0f, bool obj_check=false )
	{
		AnimationState a = GetAnimState();
		if( a != null ){
		
			// Places the time roll_back seconds before the end. A length of 2 with a roll_back of
			// 0.1 gives 1.9.
			a.time = a.length - roll_back;
		}
		
		if( obj_check ){
			// 自作アニメーション用に子供に同アニメがあるかチェック
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ))
			{
				Animation anim = t.animation;
				if( anim != null )
				{
					// Each child uses its own currently playing clip, which need not match the
					// root's clip.
					string name = UT.GetAnimPlayName( t.animation );
					
					a = null;
					if( name != null ){
						a = anim[ name ];
					}
					
					if( a != null )
					{
						a.time = a.length - roll_back;
					}				
				}
			}
		}
	}	

	public float GetAnimTime()
	{
		AnimationState a = GetAnimState();
		if( a != null ){
			return a.time;
		}
		return 0.0f;
	}
	
	public int GetFrame()
	{
		// Truncates toward zero. At 1.55 seconds, 46.5 frames becomes 46.
		return (int)(GetAnimTime()*30);
	}
	public float GetAnimLastTime()
	{
		AnimationState a = GetAnimState();
		if( a != null ){
			return a.length;
		}
		return 0.0f;
	}
	public int GetEndFrame()
	{
		return (int)(GetAnimLastTime()*30);
	}
	
	public AnimationState GetAnimState( string animname = null )
	{
		if( animname == null ){
			// Without a name, the currently playing clip is used. If nothing is playing, or there
			// is no Animation, the result is null.
			animname = GetAnimPlayName();
		}
		if( animname != null ){
			return m_anim[ animname ];
		}
		return null;
	}
	
	public int GetClipCount()
	{
		if( m_anim != null ){
			return m_anim.GetClipCount();
		}
		return 0;
	}
	
	public bool IsAnim()
	{
		if( m_anim != null ){
			return true;
		}
		return false;
	}
	
	public bool IsAnimEnd( string name )
	{
		if( m_anim != null ){
			// Without an Animation this returns false, so a missing component never reads as
			// ended.
			return false == m_anim.IsPlaying( name );
		}
		return false;
	}
	
	/// <summary>
	/// Returns true when the root's own animation or particle effect is over. It returns false when
	/// the root has neither.
	/// </summary>
	bool IsAnimEndBase()
	{
		if( m_anim != null )
		{ 
			AnimationState a = GetAnimState();
			if( a != null && a.wrapMode == WrapMode.Loop )
			{	// ループアニメは正規化タイムが1を超えたら終了扱い
				// A looping state never stops playing, so completing one cycle (normalizedTime
				// reaching 1) counts as the end.
				if( a.normalizedTime >= 1.0f )
				{
					return true;
				}
			}
			return false == m_anim.isPlaying;
		}else if( m_particle != null ){
			if( m_particle_stop )
			{
				return true;
			}
			// A stop requested through StopAnim wins over the particle system's real playing
			// state.
			return false == m_particle.isPlaying;
		}
		return false;
	}
	
	public virtual bool IsAnimEnd( bool child_check=false )
	{
		bool end = IsAnimEndBase();
		
		// Children are checked when the root has ended or has no Animation or ParticleSystem of
		// its own. A child holding one that is still playing stops the loop with false; one that
		// has ended sets true.
		if( m_obj != null && child_check && ( end == true || ( m_anim == null && m_particle == null ) ) ){
			// 自作アニメーション用に子供に同アニメがあるかチェック
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ))
			{
				Animation       anim = t.animation;
				ParticleSystem  part = t.particleSystem;
				// A child with neither component leaves end unchanged. When no child is animated,
				// the root's own result stands.
				if( anim != null )
				{
					if( anim.isPlaying ){
						end = false;
						break;
					}
					end = true;
				}else if( part != null ){
					if( part.isPlaying ){
						end = false;
						break;
					}
					end = true;
				}
			}
		}
		
		// 時間停止中は常時アニメの終了状態を使う
		if( m_always_anim && Time.timeScale==0.0f )
		{
			end = m_always_anim.m_end;
		}
		
		return end;
	}	

	public bool IsEndAnim()
	{
		// Shorthand for IsAnimEnd with children included.
		return IsAnimEnd(true);
	}
	
	// deltaTime分を引いても最終時間を超えていれば最終フレーム
	public bool IsLastFrameAnim()
	{
		if( m_anim != null )
		{
			AnimationState a = GetAnimState();
			if( a != null )
			{ 
				// For example, with a length of 2, time 2.02 and deltaTime 0.016, the difference
				// is 2.004 and the check is true. When no state is current, the object also counts
				// as on its last frame.
				if( a.time-Time.deltaTime >= a.length ){
					return true;
				}
			}else{
				return true;
			}
		}else if( m_particle != null ){
			if( m_particle_stop )
			{
				return true;
			}
			return false == m_particle.isPlaying;
		}
		return false;
	}

	
	//--------------
	// パーティクル
	//--------------
	public bool IsParticle()
	{
		if( m_particle != null ){
			return true;
		}
		return false;
	}
	
	public void PlayParticle()
	{
		if( m_particle != null )
		{
			// Clear removes live particles so the effect restarts from empty. Child systems are
			// played only when the root has its own ParticleSystem.
			m_particle.Clear();
			m_particle.Play();
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ))
			{
				GameObject o = t.gameObject;
				ParticleSystem part = o.particleSystem;
				
				if( part != null ){
					part.Play();
				}
			}
		}
	}
	
	public ParticleSystem GetParticleSystem()
	{
		return m_particle;
	}
	
	//--------------
	// 描画表示
	//--------------
	public void SetVisible( bool sw, bool once=false )
	{
		// Hiding saves the current clip time and showing writes it back. Without an Animation the
		// state is null and this step is skipped.
		AnimationState a = GetAnimState();

		if( null != a )
		{		
			if( sw )
			{ // 復活
				a.time = m_anim_time;
			}else{
				m_anim_time = a.time;
			}
		}

		// アニメーションは消す
		if( m_anim != null ){
			// While hidden, culling is forced to AlwaysAnimate so the clip keeps advancing with
			// its renderers off. Showing puts back the saved mode.
			if( sw == false ){
				m_anim_cull_type = m_anim.cullingType;
				m_anim.cullingType = AnimationCullingType.AlwaysAnimate;
			}else{
				m_anim.cullingType = m_anim_cull_type;
			}
		}
		
		// 描画ノード非表示
		if( once == false )
		{
			if( sw == false )
			{
				// The snapshot is taken only while visible, so hiding twice does not record the
				// all-disabled state.
				if( m_visible )
				{// 隠すときに現在ディスプレイのチェック
					so_visible();

					if( m_ctrl_anim != null )
					{	// レンダリング入れ替え
						m_ctrl_anim.SetVisibilityOld();
					}
				}
				if( m_obj != null ){
					foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
					{
						r.enabled = false;
					}
				}
			}else{
				// Renderers whose names are in the snapshot get their saved flag and all others
				// are left as they are. A child that was disabled before hiding therefore stays
				// disabled after showing. Without a snapshot, everything is enabled.
				int max = m_node_visible.Count;
				
				// 保持があれば戻す
				if( max != 0 )
				{
					if( m_visible )
					{// 隠すときに現在ディスプレイのチェック
						so_visible();
					}
					
					if( m_obj != null ){
						foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
						{
							string name = r.name;
							
							for( int i=0; i<max; i++ )
							{
								if( name == m_node_visible[i].m_name ){
									r.enabled = m_node_visible[i].m_sw;
								}
							}
						}
					}
				}else{
					if( m_obj != null ){
						foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
						{
							r.enabled = true;
						}
					}
				}
			}
		}else{
			if( m_obj != null ){
				foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
				{
					r.enabled = sw;
				}
			}
		}

		// The root particle renderer is set explicitly as well, after the hierarchy loop.
		if( m_particle != null && m_particle.renderer != null ){
			m_particle.renderer.enabled = sw;
		}
		
		if( m_ctrl_anim != null )
		{
			// Tells ControlAnimation whether rendering is currently switched off.
			m_ctrl_anim.m_visibility_off = !sw;
		}
		
		m_visible = sw;
	}
	
	public bool GetVisible()
	{
		return m_visible;
	}
	
	// ノード名で非表示
	public void SetVisible( bool sw, string name )
	{
		UT.SetRenderEnabled( m_obj, name, sw );
	}
	
	// 描画ノード非表示
	public void SetNodeVisible( string name, bool sw )
	{
		if( m_obj != null ){
			UT.SetObjRenderEnabled( m_obj, name, sw );
		}
	}


	// 現在の各ノードの表示状態を保持
	void so_visible()
	{
		if( m_obj == null ){
			return;
		}
		
		// max is read before the loop, so entries appended during this pass are not searched again
		// within the same pass.
		int max = m_node_visible.Count;
		
		foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
		{
			bool add = false;
		
			string name = r.name;
			bool sw = r.enabled;
			
			for( int i=0; i<max; i++ )
			{	
				if( m_node_visible[i].m_name == name ){
					m_node_visible[i].m_sw = sw;
					add = true;
					break;
				}
			}
			if( !add )
			{
				// A name not seen before gets a new entry. Known names are updated in place.
				m_node_visible.Add( new NodeVisible( name, sw ) );
			}
		}
	}

	//--------------
	// シェーダー
	//--------------
	public void SetShader( Shader shader )
	{
		if( m_obj != null && shader != null ){
			// Every material of every renderer in the hierarchy is given the shader. A null shader
			// is ignored.
			foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
			{
				foreach( Material m in r.materials )
				{
					m.shader = shader;
				}
			}
		}
	}

	//--------------
	// 色
	//--------------
	public void SetColor( Color tmp )
	{
		// Each channel is clamped to 0–1, so (1.2,-0.1,0.5,2) becomes (1,0,0.5,1). m_color is
		// updated even when there is no object.
		tmp.r = Mathf.Clamp( tmp.r, 0.0f, 1.0f );
		tmp.g = Mathf.Clamp( tmp.g, 0.0f, 1.0f );
		tmp.b = Mathf.Clamp( tmp.b, 0.0f, 1.0f );
		tmp.a = Mathf.Clamp( tmp.a, 0.0f, 1.0f );
		
		if( m_obj != null ){
			foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
			{
				foreach( Material m in r.materials )
				{
					m.SetColor( "_Color", tmp );
				}
			}
		}
		
		m_color = tmp;
	}
	
	public void SetColorRGB( Color tmp )
	{
		tmp.r = Mathf.Clamp( tmp.r, 0.0f, 1.0f );
		tmp.g = Mathf.Clamp( tmp.g, 0.0f, 1.0f );
		tmp.b = Mathf.Clamp( tmp.b, 0.0f, 1.0f );
		tmp.a = Mathf.Clamp( tmp.a, 0.0f, 1.0f );
		
		if( m_obj != null ){
			foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
			{
				foreach( Material m in r.materials )
				{
					// Only materials that have "_Color" are changed, and each keeps its own alpha.
					// m_color still takes the alpha passed in.
					if( m.HasProperty("_Color") )
					{
						Color c = m.GetColor("_Color");
						c.r = tmp.r;
						c.g = tmp.g;
						c.b = tmp.b;
						m.SetColor( "_Color", c );
					}
				}
			}
		}
		
		m_color = tmp;
	}
	
	public void AddColor( Color add )
	{
		// Builds on the stored color rather than on the materials. White plus an alpha of -0.3
		// sets alpha 0.7, and SetColor clamps the sum.
		SetColor( m_color + add );
	}
	
	public Color GetColor()
	{
		return m_color;
	}
	
	// 色変更
	public void SetColor( Color col, string name )
	{
		if( m_obj == null ){
			return;
		}
		
		foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
		{
			// Matches by renderer name and applies to every renderer with that name, without
			// clamping or updating m_color.
			if( r.name == name ){
				foreach( Material m in r.materials )
				{
					m.SetColor( "_Color", col );
				}
			}
		}
	}
	// マテリアル名
	public void SetColorMat( Color col, string name )
	{
		if( m_obj == null ){
			return;
		}
		
		foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
		{
			foreach( Material m in r.materials )
			{
				// Renderer.materials hands out per-renderer copies whose names end in "
				// (Instance)", so both spellings are accepted.
				if( m.name == name || m.name == name+" (Instance)" )
				{
					m.SetColor( "_Color", col );
				}
			}
		}
	}
	
	// 透明度変更
	public void SetAlpha( float alpha )
	{
		string name = "_Color";
		// Only alpha is written, and only on materials that have "_Color". m_color keeps its RGB.
		alpha = Mathf.Clamp( alpha, 0.0f, 1.0f );
		
		if( m_obj != null ){
			foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
			{
				foreach( Material m in r.materials )
				{
					if( m.HasProperty(name) )
					{
						Color c = m.GetColor(name);
						c.a = alpha;
						m.SetColor( name, c );
					}
				}
			}
		}
		
		m_color.a = alpha;
	}
	
	public float GetAlpha()
	{
		return m_color.a;
	}
	
	public void AddAlpha( float add )
	{
		// Goes through the clamp in SetAlpha, so 1.0 plus 0.2 stays at 1.
		SetAlpha( m_color.a + add );
	}	
	
	//--------------
	// レイヤー
	//--------------
	public void SetLayer( LAYER lay )
	{
		if( m_obj != null ){
			int main_l = (int)lay;
			m_obj.layer = main_l;
			
			// The root and every transform returned by UT.GetCompChild get the same layer.
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ) )
			{
				t.gameObject.layer = main_l;
			}
		}
	}
	
	public void SetLayer( int layer )
	{
		if( m_obj != null ){
			m_obj.layer = layer;
			
			foreach( Transform t in UT.GetCompChild<Transform>( m_obj ) )
			{
				t.gameObject.layer = layer;
			}
		}
	}

	public LAYER GetLayer()
	{
		if( m_obj != null ){
			// The raw layer number is cast to LAYER. NONE is returned when there is no object.
			return (LAYER)m_obj.layer;
		}
		return LAYER.NONE;
	}

	public Material[] GetMaterial( string name )
	{
		if( m_obj == null ){
			return null;
		}
		
		List<Material> mats = new List<Material>();
		foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
		{
			foreach( Material m in r.materials )
			{
				if( m.name == name || m.name == name+" (Instance)" )
				{
					mats.Add( m );
				}
			}
		}
		
		// No match returns null rather than an empty array.
		if( mats.Count == 0 ){
			return null;
		}
		return mats.ToArray();	
	}

	//--------------
	// テクスチャ
	//--------------
	// 読み込み済みのテクスチャに上書き
	public void SetTexture( Texture2D tex2d )
	{
		// Only the root renderer's material is touched. GL.m_tex_unload is raised only when the
		// texture actually changes.
		if( m_obj != null && m_obj.renderer.material.mainTexture != tex2d ){
			
			m_obj.renderer.material.mainTexture = tex2d;
			GL.m_tex_unload = true;
		}
	}
	public void SetTexture( Texture2D tex2d, string name )
	{
		if( m_obj == null ){
			return;
		}
		
		foreach( Renderer r in m_obj.GetComponentsInChildren<Renderer>() )
		{
			// Only the first renderer with a matching name is considered, and the method returns
			// right after it.
			if( r.name == name ){
				if( r.material.mainTexture != tex2d ){
					r.material.mainTexture = tex2d;
					GL.m_tex_unload = true;
				}
				return;
			}
		}
		return;
	}
	public void SetTextureMatAB( string file, string mat_name, string replace_name_dummy = null )
	{
		Material[] mats = GetMaterial( mat_name );
		if( mats != null ){
		
			// The texture is loaded once, assigned to every matching material, and the unload flag
			// is raised. Nothing is loaded when no material matches.
			Texture2D tex2d = GL.m_server.LoadCacheMemoryTex( file, replace_name_dummy );
			
			for( int i=0, max=mats.Length; i<max; i++ )
			{
				mats[i].mainTexture = tex2d;
			}
			
			GL.m_tex_unload = true;
		}
	}
	public Texture GetTexture()
	{
		if( m_obj != null ){
			return m_obj.renderer.material.mainTexture;
		}
		return null;
	}
	
	//--------------
	// フラッシュ色
	//--------------
	public void SetFlashColor( float r, float g, float b )
	{
		// Applies no color at all. It only logs a warning the first time, guarded by the mm4 flag.
		if( mm4.LogSetFlashColor == false ){	mm4.LogSetFlashColor = true;
			Debug.LogWarning("SetFlashColor() 無い");
		}
	}
	
	//--------------
	// 名前操作
	//--------------
	public void SetName( string name )
	{
		if( m_obj != null ){
			m_obj.name = name;
		}
	}
	
	public string GetName()
	{
		if( m_obj != null ){
			return m_obj.name;
		}
		return null;
	}
	
	public virtual void Delete()
	{
		if( m_obj != null )
		{
			// Destroy takes effect at the end of the frame. Clearing m_obj makes later calls
			// no-ops, while cached fields such as m_trans stay assigned.
			UnityEngine.Object.Destroy( m_obj );
			m_obj = null;
		}
	}
	
	//--------------
	// rotate
	//--------------
	public void SetRotAxis( Vector3 vec, int mode, float rot )
	{	// fire_ice座標（左手 マーカ座標(左手
	
		// Logs a warning once, guarded by the mm4 flag.
		if( mm4.LogSetRotAxis == false ){	mm4.LogSetRotAxis = true;
			Debug.LogWarning("Model::SetRotAxis()確認不足 : original_mtx関連無し。mode0以外未対応");
		}
		
		if( mode == 0 )
		{
			// Faces along vec, then turns 90 degrees about the local Y axis, because the
			// multiplication is applied on the right.
			Quaternion q = Quaternion.LookRotation( vec );
			q *= Quaternion.AngleAxis( 90.0f, new Vector3( 0.0f, 1.0f, 0.0f ) );
			
			SetRot( q );
		}else{
		
			Quaternion q = Quaternion.LookRotation( vec );
			q *= Quaternion.AngleAxis( 90.0f, new Vector3( 0.0f, 1.0f, 0.0f ) );
			
			SetRot( q );
		}
	}

	public Vector3 front()
	{
		// World-space forward of the wrapped transform.
		return trans.forward;
	}
	
	public Vector3 left()
	{
		// World-space left, obtained by negating right.
		return -trans.right;
	}
	
	public Vector3 up()
	{
		return trans.up;
	}


}
