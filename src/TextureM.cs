/*
 * Shows a texture on a quad mesh sized in pixels, positioned in top-left screen coordinates on a
 * 1136x640 layout. Both Create overloads end in the texture Init, which builds the material, the
 * mesh and the initial position. SetUV later reshapes the quad to show a single pixel rectangle of
 * the texture.
 */
using UnityEngine;




// テクスチャクラス
public class TextureM : MonoBehaviour {

	const float SCR_W = 1136f;
	const float SCR_H = 640f;

    // オブジェクト
    public GameObject2 m_obj;

    // テクスチャ
    public Texture2D m_tex;


	public static TextureM Create( string _path, string _split = null ) {
		GameObject gobj = new GameObject( _path );
		var tex = gobj.AddComponent< TextureM >();
		tex.Init( gobj, _path, _split );
		return tex;
	}
    public static TextureM Create( string _name, Texture2D _tex ) {
        GameObject gobj = new GameObject( _name );
        var tex = gobj.AddComponent< TextureM >();
        tex.Init( gobj, _tex );
        return tex;
    }


	public void AddGameObject2( GameObject _gobj ) {
		if ( m_obj == null ) {
			m_obj = new GameObject2( _gobj );
		}
	}


	/// <summary>
	/// Builds a quad centred on the origin at the texture's pixel size: 128x64 gives corners at
	/// ±64, ±32, with UVs covering the whole image.
	/// </summary>
	public void Init( GameObject _gobj, Texture2D _tex, string _split = null ) {
		AddGameObject2( _gobj );
        var mr = _gobj.AddComponent<MeshRenderer>();
        var mf = _gobj.AddComponent<MeshFilter>();


        Material mtl = null;
		mtl = new Material( Shader.Find( "Custom/Texture" ) );
		mtl.mainTexture = _tex;
        GL.m_tex_unload = true;
		mr.material = mtl;

        Mesh mesh = null;
		var w = _tex.width * 0.5f;
		var h = _tex.height * 0.5f;
        mesh = new Mesh();
       	mesh.vertices = new Vector3[] {
			new Vector3( -w, h, 0f ),
			new Vector3( w, h, 0f ),
			new Vector3( w, -h, 0f ),
			new Vector3( -w, -h, 0f ),
		};
        mesh.triangles = new int[] {
			0, 1, 2,
			2, 3, 0,
		};
        mesh.uv = new Vector2[] {
			new Vector2( 0f, 1f ),
			new Vector2( 1f, 1f ),
			new Vector2( 1f, 0f ),
			new Vector2( 0f, 0f ),
		};
    	mf.sharedMesh = mesh;
    	mf.sharedMesh.name = "TextureM";
    

        {
            m_tex = _tex;
        }
        
        // Runs the current world position through the screen conversion.
        SetPos( m_obj.m_trans.position );


        { // レイヤー設定
				m_obj.SetLayer( LAYER.UI );
		}
	}

	public void Init( GameObject _gobj, string _path, string _split = null ) {
		Texture2D tex = null;
		// Two paths use textures held in GL fields when those are set; anything else, or an unset
		// field, goes through UT.LoadTexture.
		if ( _path == "ui/ui_number" ) {
			tex = GL.m_base_num;
		} else if ( _path == "ui/ui_number_battle" ) {
			tex = GL.m_base_btl_num;
		}
		if ( tex == null ) {
			tex = UT.LoadTexture( _path );
		}
		Init( _gobj, tex, _split );
	}


    /// <summary>
    /// By default x and y are the texture's top-left corner: a 128x64 texture at (0, 0) is centred
    /// at (-504, 288), its corner on the screen's top-left. With _b they are the centre.
    /// </summary>
    public void SetPos( float _x, float _y, float _z, bool _b = false ) {
        if ( _b == false ) {
            _x = -( SCR_W * 0.5f ) + ( m_tex.width * 0.5f ) + _x;
            _y = ( SCR_H * 0.5f ) - ( m_tex.height * 0.5f ) - _y;
        } else {
            _x = -( SCR_W * 0.5f ) + _x;
            _y = ( SCR_H * 0.5f ) - _y;
        }
		m_obj.SetPos( _x, _y, _z );
	}
    public void SetPos( Vector3 _pos, bool _b = false ) {
        SetPos( _pos.x, _pos.y, _pos.z, _b );
	}
    /// <summary>
    /// GetPos returns world coordinates, and they are set back directly as world coordinates.
    /// </summary>
    public void AddPosY( float _y ) {
        var pos = GetPos();
        pos.y += _y;
        SetPos2( pos.x, pos.y, pos.z );
    }


    /// <summary>
    /// Raw world position, no screen conversion.
    /// </summary>
    public void SetPos2( float _x, float _y, float _z ) {
        m_obj.SetPos( _x, _y, _z );
    }
    public void SetPos2( Vector3 _pos ) {
        m_obj.SetPos( _pos );
    }
    public void SetLocalPos( float _x, float _y, float _z ) {
        m_obj.SetLocalPos( _x, _y, _z );
    }


    public Vector3 GetPos() {
        return m_obj.GetPos();
    }
    /// <summary>
    /// Inclusive box test in world space using the full texture size; scale and SetUV resizing are
    /// not considered.
    /// </summary>
    public bool IsHit( float _x, float _y ) {
        var pos = m_obj.GetPos();
        var w = m_tex.width * 0.5f;
        var h = m_tex.height * 0.5f;
        if ( ( pos.x - w <= _x && pos.x + w >= _x ) &&
             ( pos.y - h <= _y && pos.y + h >= _y ) ) {
            return true;
        }
        return false;
    }
    

	public void SetScl( float _xs, float _ys ) {
		m_obj.SetScl( _xs, _ys );
	}
	public void SetScl( float _s ) {
		m_obj.SetScl( _s );
	}
    /// <summary>
    /// Adds the same amount to all three axes.
    /// </summary>
    public void AddScl( float _s ) {
        var scl = m_obj.GetScl();
        scl.x += _s;
        scl.y += _s;
        scl.z += _s;
        m_obj.SetScl( scl );
    }
    public float GetSclX() {
        return m_obj.GetSclX();
    }


    public void SetColor( Color _col ) {
        m_obj.SetColor( _col );
    }
    public Color GetColor() {
        return m_obj.GetColor();
    }


    public void SetAlpha( float _alpha ) {
        m_obj.SetAlpha( _alpha );
    }
    public void AddAlpha( float _alpha ) {
        m_obj.AddAlpha( _alpha );
    }


    public void SetVisible( bool _enable ) {
        m_obj.SetVisible( _enable, false );
    }
    public bool GetVisible() {
        return m_obj.GetVisible();
    }


    public T AddComponent<T>() where T : Component {
        return m_obj.AddComponent<T>();
    }
    public void SetLayer( LAYER _layer ) {
        m_obj.SetLayer( _layer );
    }
    public void SetShader( Shader _shader ) {
        m_obj.SetShader( _shader );
    }


    // 真ん中から．．．
	public void SetUV( float _ox, float _oy, float _w,
						float _h, bool _instance = true ) {
		// Resizes the quad to _w by _h about its centre and maps it to the pixel rectangle with
		// top-left (_ox, _oy), measured down from the texture's top. For 256x64, (32, 0, 16, 32)
		// gives u 0.125 to 0.1875 and v 0.5 to 1. _instance edits the per-renderer copy from
		// mf.mesh; otherwise the shared mesh is edited.
		MeshFilter mf = m_obj.GetComponent<MeshFilter>();
		Mesh mesh;
		if ( _instance == true ) {
			mesh = mf.mesh;
		} else {
			mesh = mf.sharedMesh;
		}
		var tex = m_tex;

		{
			float tw = tex.width;
			float th = tex.height;
			{
				float w = _w * 0.5f;
				float h = _h * 0.5f;
				mesh.vertices = new Vector3[] {
					new Vector3( -w, h, 0f ),
					new Vector3( w, h, 0f ),
					new Vector3( w, -h, 0f ),
					new Vector3( -w, -h, 0f ),
				};
			}
			{
				float x = _ox / tw;
				// Flips to bottom-up UV space: the rectangle's lower edge is 1 minus (top offset
				// plus height).
				float y = 1f - ( _h / th + _oy / th );
				float w = _w / tw;
				float h = _h / th;
				mesh.uv = new Vector2[] {
					new Vector2( x, y + h ),
					new Vector2( x + w, y + h ),
					new Vector2( x + w, y ),
					new Vector2( x, y ),
				};
			}
		}

		mf.mesh = mesh;
	}


	/// <summary>
	/// Drops the texture reference without unloading it.
	/// </summary>
	public void Delete() {
		if ( m_obj != null ) {
			m_obj.Delete();
			m_obj = null;
		}
        m_tex = null;
	}
}
