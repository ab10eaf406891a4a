/*
 * Wraps a Unity TextMesh so text is placed in top-left screen coordinates on a 1136x640 layout,
 * with optional per-character colours and an optional shadow copy. Create builds a new object and
 * runs Init, while Find and TryFind adopt an existing Text through AddGameObject2 instead. SetText
 * is the one place m_str reaches the mesh, and the colour and alpha setters call it to rebuild.
 * Text and visibility changes are mirrored onto the shadow.
 */
using System.Text;
using UnityEngine;




// テキストクラス
public class Text : MonoBehaviour {

	const float SCR_W = 1136f;
	const float SCR_H = 640f;

	/// <summary>
	/// Size of the per-character colour table; in split mode the text is indexed into it by
	/// character position.
	/// </summary>
	const int COLOR_MAX = 128;

    // 1行の文字バイト数
    public const int MSG_SIZE = 62;


    // 3Dテキスト関連
	public GameObject2 m_obj;
	public TextMesh m_text_mesh;
	/// <summary>
	/// When true, SetText2 tags each character with its m_color entry; whole-text colour and alpha
	/// calls clear it, and per-index calls set it.
	/// </summary>
	public bool m_split;
	public Color32[] m_color;
	public string m_str;


    // テキスト位置
    public Vector3 m_pos = Vector3.zero;

    // α値
    public float m_alpha = 1f;

    // 影があるか
    public bool m_shadow;

    // 影のテキストクラス
    public Text m_text_shadow;

    // テキストスタイル
    public Style m_style;


	// テキスト生成スタイル
	public struct Style {
		public float m_x, m_y, m_z;
		public Color m_color;
		public int m_font_size;
		public TextAnchor m_anchor;
		public TextAlignment m_align;
		public float m_line_space;
		public string m_font_name;

		/// <summary>
		/// In VITA mode x and y are mirrored about the screen centre before SetPos converts them
		/// again: x = 100, y = 50 is stored as 468, 270 and ends at world (-100, 50).
		/// </summary>
		public Style (float _x, float _y,
			float _z, Color _color,
			int _font_size = 62, float _line_space = 1f,
			string _font_name = null,
			Mode _mode = Mode.UNITY,
			TextAnchor _anchor = TextAnchor.UpperLeft,
			TextAlignment _align = TextAlignment.Left
		) {
			m_x = _x;
			m_y = _y;
			m_z = _z;

            switch ( _mode ) {
                case Mode.VITA:
				    m_x = -_x + ( SCR_W * 0.5f );
				    m_y = -_y + ( SCR_H * 0.5f );
				    break;
			}
			m_color = _color;
			m_font_size = _font_size;
			m_anchor = _anchor;
			m_align = _align;
			m_line_space = _line_space;
			m_font_name = _font_name;

		}

		public enum Mode {
			UNITY,
			VITA,
		}
	}


	public static Text Create( string _str, Style _style ) {
		GameObject gobj = new GameObject( "Text" );
		var text = gobj.AddComponent< Text >();
        text.Init( gobj, _str, _style );
        return text;
    }


    /// <summary>
    /// Returns null when the object or its Text is missing; otherwise binds it so m_str, the shadow
    /// and m_pos are filled. TryFind differs only in using TryFindObject.
    /// </summary>
    public static Text Find( GameObject2 _gobj, string _path ) {
        Text text = null;
        GameObject gobj = _gobj.FindObject( _path );
        if ( gobj != null ) {
            text = gobj.GetComponent< Text >();
            if ( text != null ) {
                text.AddGameObject2( gobj );
            }
        }
        return text;
    }
    public static Text TryFind( GameObject2 _gobj, string _path ) {
        Text text = null;
        GameObject gobj = _gobj.TryFindObject( _path );
        if ( gobj != null ) {
            text = gobj.GetComponent< Text >();
            if ( text != null ) {
                text.AddGameObject2( gobj );
            }
        }
        return text;
    }
	
	
	/// <summary>
	/// Binds once; later calls are ignored while m_obj is set.
	/// </summary>
	public void AddGameObject2( GameObject _gobj ) {
		if ( m_obj == null ) {
			m_obj = new GameObject2( _gobj );


            var tm = m_obj.GetComponent<TextMesh>();
            if ( tm != null ) {
                    m_str = tm.text;
            }

            // 影があるかチェックして入れる
            if ( m_text_shadow == null ) {
                // Finds a shadow by the name SetShadow gives it: this object's name plus
                // "_shadow".
                m_text_shadow = Text.TryFind( m_obj, m_obj.GetName() + "_shadow" );
            }
            m_pos = m_obj.GetPos();
		}
	}


	/// <summary>
	/// Order matters: the wrapper must exist before the TextMesh is added, and m_text_mesh must be
	/// set before SetText writes to it.
	/// </summary>
	public void Init( GameObject _gobj, string _str, Style _style ) {
		AddGameObject2( _gobj );

		var text = m_obj.AddComponent<TextMesh>();
		if ( _style.m_font_name != null ) {
			text.font = UT.Load<Font>( "font/" + _style.m_font_name );
        } else {
            if ( GL.m_base_font == null ) {
                GL.m_base_font = UT.Load<Font>( "font/FOT-NewRodinProN-DB" );
            }
            text.font = GL.m_base_font;
        }
		text.renderer.material = text.font.material;

		{
			// All slots start at the style colour, so entering split mode later leaves untouched
			// characters unchanged.
			m_color = new Color32[ COLOR_MAX ];
			for ( int i = 0; i < COLOR_MAX; ++i ) {
				m_color[ i ] = _style.m_color;
			}
			m_split = false;
		}

        text.fontSize = _style.m_font_size;
		// Fixed scale that GetSize depends on: fontSize * 0.4, e.g. 24.8 for the default 62.
		text.characterSize = 4f;
        text.lineSpacing = _style.m_line_space;
        text.anchor = _style.m_anchor;
        text.alignment = _style.m_align;
		text.color = _style.m_color;

        {
            m_text_mesh = text;
        }

        SetText( _str );

        SetPos( _style.m_x, _style.m_y, _style.m_z );
        
        {
            m_style = _style;
        }

        {
            m_obj.SetLayer( LAYER.UI );
        }
	}


    /// <summary>
    /// Null goes straight to the mesh. In split mode each character is wrapped in a tag built from
    /// m_color at its index in rrggbbaa hex, so opaque red 'A' becomes
    /// &lt;color=#ff0000ff&gt;A&lt;/color&gt;; this Text's flag and colours are used even when
    /// writing the shadow's mesh.
    /// </summary>
    private void SetText2( string _str, TextMesh _tm ) {
        if ( _tm == null ) {
            return;
        }
        if ( _str == null ) {
                _tm.text = _str;
                return;
        }

        if ( m_split != true ) {
            _tm.text = _str;
        } else {
            var sb = new System.Text.StringBuilder();
            for ( int i = 0, max = _str.Length; i < max; ++i ) {
                    sb.Append( "<color=#" );
                    sb.Append( m_color[ i ].r.ToString( "x2" ) );
                    sb.Append( m_color[ i ].g.ToString( "x2" ) );
                    sb.Append( m_color[ i ].b.ToString( "x2" ) );
                    sb.Append( m_color[ i ].a.ToString( "x2" ) );
                    sb.Append( ">" );
                    sb.Append( _str[ i ] );
                    sb.Append( "</color>" );
            }
            _tm.text = sb.ToString();
        }
    }


    public void SetText( string _str ) {
        m_str = _str;
        SetText2( _str, m_text_mesh );

        if ( m_text_shadow != null ) {
            SetText2( _str, m_text_shadow.m_text_mesh );
        }
    }
    public void SetText( int _num ) {
		SetText( _num.ToString() );
    }


    // _idx: 分割アルファ
    public void SetAlpha( float _a, int _idx = -1 ) {
        // With no index, alpha is clamped to 0..1, applied to the whole object, and split mode
        // ends. With an index, only that character's alpha byte changes, unclamped, so 0.5 gives
        // 127. The text is rebuilt either way.
        if ( _idx == -1 ) {
            m_split = false;
            _a = Mathf.Clamp( _a, 0f, 1f );
            m_alpha = _a;
            m_obj.SetAlpha( m_alpha );
        } else {
            m_split = true;
            m_color[ _idx ].a = (byte)( _a * 255f );
        }

        SetText( m_str );
    }
    public void AddAlpha( float _a ) {
		SetAlpha( m_alpha + _a );
    }


    // _idx: 分割カラー
    public void SetColor( Color32 _col, int _idx = -1 ) {
        // Filling every slot keeps the table in step with the mesh colour, so a later per-index
        // change alters only that character.
        if ( _idx == -1 ) {
            m_split = false;
            for ( int i = 0; i < COLOR_MAX; ++i ) {
                m_color[ i ] = _col;
            }
            m_text_mesh.color = _col;
        } else {
            m_split = true;
            m_color[ _idx ] = _col;
        }

        SetText( m_str );
    }
    public Color GetColor() {
        // In split mode the first character's colour stands for the whole text.
        if ( m_split == false ) {
            return m_text_mesh.color;
        } else {
            return m_color[ 0 ];
        }
    }


    // Vita座標系によるセット
	public void SetPos( float _x, float _y, float _z, bool _b = false ) {
        m_pos.x = _x;
		m_pos.y = _y;
		m_pos.z = _z;
		if ( _b == false ) {
            _x = -( SCR_W * 0.5f ) + _x;
            _y = ( SCR_H * 0.5f ) - _y;
		} else {
			var half = GetSize() * 0.5f;
			float len = half * GetLength();
			float size = half;
			_x = -( SCR_W * 0.5f ) - len + _x;
			_y = ( SCR_H * 0.5f ) + size - _y;
		}
		m_obj.SetPos( _x, _y, _z );
	}
	public void SetPos( Vector3 _pos ) {
		SetPos( _pos.x, _pos.y, _pos.z );
	}
    public void SetPosX( float _x ) {
		SetPos( _x, m_pos.y, m_pos.z );
	}
    public void SetPosY( float _y ) {
		SetPos( m_pos.x, _y, m_pos.z );
	}
    public void SetPosZ( float _z ) {
		SetPos( m_pos.x, m_pos.y, _z );
    }
    public void AddPosX( float _x ) {
		SetPos( m_pos.x + _x, m_pos.y, m_pos.z );
    }


    // Unity座標系によるセット
    public void SetPos2( Vector3 _pos ) {
        // No conversion, so afterwards GetPos returns world values, not screen ones.
        m_pos.x = _pos.x;
        m_pos.y = _pos.y;
        m_pos.z = _pos.z;
        m_obj.SetPos( m_pos );
    }
    public void SetPos2( float _x, float _y, float _z ) {
        m_pos.x = _x;
        m_pos.y = _y;
        m_pos.z = _z;
        m_obj.SetPos( m_pos );
    }
    public void SetPos2( float _x, float _y ) {
        m_pos.x = _x;
        m_pos.y = _y;
        m_obj.SetPos( m_pos );
    }
    public void SetPosX2( float _x ) {
        m_pos.x = _x;
        m_obj.SetPos( m_pos );
    }
    public void SetPosY2( float _y ) {
        m_pos.y = _y;
        m_obj.SetPos( m_pos );
    }
    public void SetPosZ2( float _z ) {
        m_pos.z = _z;
        m_obj.SetPos( m_pos );
    }
    public Vector3 GetPos() {
		return m_pos;
	}
    public float GetPosX() {
		return m_pos.x;
	}
    public float GetPosY() {
		return m_pos.y;
	}
    public float GetPosZ() {
		return m_pos.z;
	}


    // Unity座標系による取得
    public float GetPos2X() {
        return m_obj.GetPosX();
    }
    public float GetPos2Y() {
        return m_obj.GetPosY();
    }
    public float GetPos2Z() {
        return m_obj.GetPosZ();
    }


 	public void SetFontSize( int _fsize ) {
		m_text_mesh.fontSize = _fsize;
	}
	public int GetFontSize() {
		return m_text_mesh.fontSize;
	}


	public void SetLineSpacing( float _lsize ) {
		m_text_mesh.lineSpacing = _lsize;
	}
	public float GetLineSpacing() {
		return m_text_mesh.lineSpacing;
	}
	// 1文字の大きさ。半角と全角の縦横比は違いますよ、という。
	public float GetSize() {
		return m_text_mesh.fontSize * ( m_text_mesh.characterSize * 0.1f );
	}
	public string GetText() {
		if ( m_str != null ) {
			return m_str;
		} else {
			return null;
		}
	}
	public int GetLength() {
		if ( m_str != null ) {
			return m_str.Length;
		} else {
			return 0;
		}
	}
    public void SetVisible( bool _enable ) {
        // Toggles main and shadow together; GetVisible reads only the main renderer.
        if ( m_text_mesh != null ) {
            m_text_mesh.renderer.enabled = _enable;
        }
        if ( m_text_shadow != null ) {
            m_text_shadow.m_text_mesh.renderer.enabled = _enable;
        }
    }
    public bool GetVisible() {
        return m_text_mesh.renderer.enabled;
    }
    public void SetLayer( LAYER _layer ) {
        m_obj.SetLayer( _layer );
    }

    public void SetShadow( bool _b ) {
        // The shadow is made once from m_style, parented to this object, offset locally by (1, -1,
        // 1) after SetPos, coloured black, and given this mesh's current size, spacing and anchor.
        if ( _b == true ) {
              if ( m_text_shadow == null ) {
                AddGameObject2( gameObject );
                m_str = m_text_mesh.text;
                m_text_shadow = Text.Create( m_str, m_style );
                m_obj.SetChild( m_text_shadow.m_obj );
                m_text_shadow.SetPos( Vector3.zero );
                m_text_shadow.m_obj.SetLocalPos( new Vector3( 1f, -1f, 1f ) );
                // This name lets AddGameObject2 find the shadow again when the object is adopted.
                m_text_shadow.m_obj.SetName( m_obj.GetName() + "_shadow" );
                m_text_shadow.SetColor( Color.black );
                var tm_shadow = m_text_shadow.m_text_mesh;
                tm_shadow.fontSize = m_text_mesh.fontSize;
                tm_shadow.characterSize = m_text_mesh.characterSize;
                tm_shadow.lineSpacing = m_text_mesh.lineSpacing;
                tm_shadow.anchor = m_text_mesh.anchor;
                tm_shadow.alignment = m_text_mesh.alignment;
            }
        } else {
            if ( m_text_shadow != null ) {
                m_text_shadow.Delete();
                m_text_shadow = null;
            }
        }
    }
	
	
	public void Delete() {
		if ( m_obj != null ) {
			m_obj.Delete();
			m_obj = null;
		}
	}
}
