/*
 * Draws an integer as a row of digit sprites, one TextureM per slot, each showing the cell of a
 * horizontal strip that starts at m_ofs_x + n * m_w for value n. Slot 0 holds the lowest digit.
 * Init creates the digit, separator and padding slots and lays them out through SetPos and
 * SetPitch. SetNum either retunes the existing slots' UVs or, when the digit count changes or a
 * padding string is given, deletes them and runs Init again on the same root. Update keeps the
 * number's alpha in line with a parent material when one is found.
 */
using UnityEngine;




// マルチテクスチャ
public class TextureNum : MonoBehaviour {

	const float SCR_W = 1136f;
	const float SCR_H = 640f;
	
	// オブジェクト
	public GameObject2 m_obj;

    // テクスチャ
    public TextureM[] m_tex;

    // テクスチャのパス
    public string m_path;

    /// <summary>
    /// Strip origin and cell size in texture pixels, shared by every slot's SetUV.
    /// </summary>
    public float m_ofs_x;
    public float m_ofs_y;
    public float m_w;
    public float m_h;

    // 数値と数値の間隔
    public float m_pitch;
    /// <summary>
    /// Strip texture size, taken from the last slot created.
    /// </summary>
    public float m_tex_w, m_tex_h;

    // 桁数
    public int m_keta;

    // テキスト位置
    public Vector3 m_scrPos = Vector3.zero;

    // 揃え方
    public int m_anchor;
    
    // 表示する数値
    public int m_num;

    /// <summary>
    /// Digit string whose characters fill slots above the number's own digits.
    /// </summary>
    public string m_padding;

    public string m_editor_create;

    // カンマを使用するかどうか
    public bool m_comma_use;

    // 親のMaterial
    UnityEngine.Material m_mat;
    /// <summary>
    /// Set after the first Update whether or not a parent material was found, so the lookup runs
    /// once.
    /// </summary>
    bool m_init;

    // カンマを使用するかどうか
    bool m_comma;
    
    // 表示中かどうかのフラグ
    bool m_visible;

	
    /// <summary>
    /// Passes _name as the texture path as well as the root object's name.
    /// </summary>
    public static TextureNum Create( string _name, int _num, float _ofs_x, float _ofs_y,
                        float _w, float _h, float _pitch, int _anchor = 0,
                        string _padding = null, string _split = null ) {

		GameObject gobj = new GameObject( _name );
		var texnum = gobj.AddComponent< TextureNum >();

		texnum.Init( gobj, _name, _num, _ofs_x, _ofs_y,
							_w, _h, _pitch, _anchor, _padding, _split );

		return texnum;
    }
    public static TextureNum Find( GameObject2 _gobj, string _path ) {
        TextureNum texnum = null;
        GameObject gobj = _gobj.FindObject( _path );
        if ( gobj != null ) {
            texnum = gobj.GetComponent< TextureNum >();
            if ( texnum != null ) {
                texnum.AddGameObject2( gobj );
            }
        }
        return texnum;
    }


	public void AddGameObject2( GameObject _gobj ) {
		if ( m_obj == null ) {
			m_obj = new GameObject2( _gobj );

            // Rebinds existing slots to child transforms in order, so child order must match slot
            // order; m_visible comes from the first slot.
            if ( m_tex != null ) {
                int i = 0;
                foreach ( Transform tra in _gobj.transform ) {
                    if ( i < m_tex.Length ) {
                        if ( m_tex[ i ] != null ) {
                            m_tex[ i ].AddGameObject2( tra.gameObject );
                        }
                    }
                    ++i;
                }
                if ( m_tex.Length > 0 ) {
                    if ( m_tex[ 0 ] != null ) {
                        m_visible = m_tex[ 0 ].GetVisible();
                    }
                }
            }
		}
	}


	public void Init( GameObject _gobj, string _path, int _num, float _ofs_x, float _ofs_y,
                        float _w, float _h, float _pitch, int _anchor = 0,
                        string _padding = null, string _split = null ) {
        if ( _gobj != null ) {
			AddGameObject2( _gobj );
        }

        m_padding = _padding;


        {
            // Counts decimal digits: 0 gives 1 and 12345 gives 5; -1 and -2 also give 1.
            m_keta = 1;
            int num = _num;
            while ( true ) {
                num /= 10;
                if ( num <= 0 ) {
                    break;
                }
                ++m_keta;
            }
        }
        // A separator slot is added only when m_comma_use is set, there is no padding string, and
        // there are more than three digits.
        if ( m_comma_use == true ) {
            if ( m_padding == null || ( m_padding != null && m_padding.Length == 0 ) ) {
                if ( m_keta > 3 ) {
                    m_comma = true;
                    ++m_keta;
                } else {
                    m_comma = false;
                }
            } else {
                m_comma = false;
            }
        } else {
            m_comma = false;
        }

		// The array is as long as the padding string when that exceeds the digit count.
		if ( m_padding != null && m_keta < m_padding.Length ) {
			m_tex = new TextureM[ m_padding.Length ];
		} else {
			m_tex = new TextureM[ m_keta ];
		}
        
        int tex_num = _num;
		for ( int i = 0; i < m_keta; ++i ) {
			if ( i >= m_tex.Length ) {
				break;
			}
			if ( _split == null ) {
				m_tex[ i ] = TextureM.Create( _path );
			} else {
				m_tex[ i ] = TextureM.Create( _path, _split + i.ToString() );
			}
            bool flag = false;
            int ofs = 0;
            // Slot 3 becomes the separator, showing cell 10 without consuming a digit: 12345 fills
            // slots 5, 4, 3, separator, 2, 1 and reads 12,345. -1 and -2 show cells 10 and 11.
            if ( ( i == 3 && m_comma == true ) ) {
                ofs = 10;
                flag = true;
            } else {
                if ( _num == -1 ) {
                    ofs = 10;
                } else if ( _num == -2 ) {
                    ofs = 11;
                } else {
                    ofs = tex_num % 10;
                }
            }
            // Only slots created without a split name get a per-renderer mesh copy.
            m_tex[ i ].SetUV( _ofs_x + _w * ofs, _ofs_y, _w, _h, _split == null && true );

            m_tex_w = m_tex[ i ].m_tex.width;
		    m_tex_h = m_tex[ i ].m_tex.height;

            if ( flag == false ) {
                tex_num /= 10;
            }
		}

        // 任意桁のみ埋め埋め
        if ( m_padding != null ) {
            // Extra slots read the padding string backwards from index length - 1 - digit count:
            // with "0000" and 42, slots 2 and 3 take characters 1 and 0, showing 0042. Each
            // character is parsed as a digit.
            if ( m_keta < m_padding.Length ) {
                int count = m_padding.Length - 1 - m_keta;
                for ( int i = m_keta, max = m_padding.Length; i < max; ++i ) {
                    if ( i >= m_tex.Length ) {
				        break;
			        }
			        if ( _split == null ) {
				        m_tex[ i ] = TextureM.Create( _path );
			        } else {
				        m_tex[ i ] = TextureM.Create( _path, _split + i.ToString() );
			        }

                    tex_num = int.Parse( m_padding.Substring( count, 1 ) );
                    m_tex[ i ].SetUV( _ofs_x + _w * ( tex_num % 10 ), _ofs_y, _w, _h, _split == null && true );
                    m_tex_w = m_tex[ i ].m_tex.width;
		            m_tex_h = m_tex[ i ].m_tex.height;

                    --count;
                }
            }
        }


        {
            m_path = _path;
            m_ofs_x = _ofs_x;
            m_ofs_y = _ofs_y;
            m_w = _w;
            m_h = _h;
            m_pitch = _pitch;
            m_anchor = _anchor;
            m_num = _num;
		    m_editor_create = _split;
        }

        { // 表示
            m_visible = true;
        }


        {
            // Parents every slot to the root at scale 1 before SetPitch lays them out.
            int max = m_tex.Length;
            for ( int i = 0; i < max; ++i ) {
                m_obj.SetChild( m_tex[ i ].m_obj );
                m_tex[ i ].SetScl( 1f );
            }
        }

        // Runs the root's world position through the screen conversion before layout.
        SetPos( m_obj.m_trans.position );
        SetPitch( m_pitch );
	}


	public void Update() {
        // On the first frame, if the parent has a renderer material, it is cached and the root is
        // bound. Later frames copy that material's alpha onto the number whenever it differs.
        if ( m_init == false ) {
            var tm = this.gameObject.transform.parent;
            if ( tm != null ) {
                var renderer = tm.gameObject.renderer;
                if ( renderer != null ) {
                    m_mat = renderer.material;
                    if ( m_mat != null ) {
                        AddGameObject2( this.gameObject );
                    }
                }
            }
            m_init = true;
        } else {
            if ( m_mat != null && m_obj != null ) {
                var a = m_mat.color.a;
                if ( m_obj.GetAlpha() != a ) {
                    m_obj.SetAlpha( a );
                }
            }
        }
    }


    /// <summary>
    /// Treats input as one cell's top-left in screen space: with 20x30 cells, (0, 0) becomes (-558,
    /// 305). m_scrPos keeps the input.
    /// </summary>
    public void SetPos( float _x, float _y, float _z ) {
        m_scrPos.Set( _x, _y, _z );

        _x = -( SCR_W * 0.5f ) + ( m_w * 0.5f ) + _x;
        _y = ( SCR_H * 0.5f ) - ( m_h * 0.5f ) - _y;

		m_obj.SetPos( _x, _y, _z );
	}
    public void SetPos( Vector3 _pos ) {
        SetPos( _pos.x, _pos.y, _pos.z );
	}
    /// <summary>
    /// Works in world space through SetPos2.
    /// </summary>
    public void AddPosY( float _y ) {
        var pos = GetPos();
        pos.y += _y;
        SetPos2( pos );
    }


    public void SetPos2( Vector3 _pos ) {
        m_obj.SetPos( _pos );
    }
    public Vector3 GetPos() {
        return m_obj.GetPos();
    }
   

	public void SetNum( int _num, string _padding = null ) {
        // Without a padding argument, an unchanged number is skipped.
        if ( _padding == null && m_num == _num ) {
            return;
        }

		{
			int keta = 1;
			int num = _num;
			while ( true ) {
				num /= 10;
				if ( num <= 0 ) {
					break;
				}
				++keta;
			}

		    // The separator rule uses the stored m_padding, not the argument.
		    if ( m_comma_use == true ) {
                if ( m_padding == null || ( m_padding != null && m_padding.Length == 0 ) ) {
				    if ( keta > 3 ) {
					    m_comma = true;
					    ++keta;
				    } else {
					    m_comma = false;
				    }
                } else {
                    m_comma = false;
                }
			} else {
				m_comma = false;
			}

            // 今の桁数と変わっていたら作り直し
            if ( _padding != null || m_keta != keta ) {
                // Position, layer and visibility are saved across the rebuild. Init gets a null
                // object so the existing root is kept, and the layer is restored only when there
                // is no padding argument.
                Vector3 pos = m_obj.m_trans.position;
                LAYER layer = m_obj.GetLayer();
                bool flag = m_visible;

                if ( m_tex != null ) {
                    for ( int i = 0, max = m_tex.Length; i < max; ++i ) {
                        if ( m_tex[ i ] != null ) {
                            m_tex[ i ].Delete();
                            m_tex[ i ] = null;
		                }
	                }
	                m_tex = null;
                }


                Init( null, m_path, _num, m_ofs_x, m_ofs_y, m_w, m_h, m_pitch, m_anchor, m_padding, _padding );

                SetPos2( pos );

                SetVisible( flag );

                if ( _padding == null ) {
                    SetLayer( layer );
                }
            } else {
                // Same digit count: only UVs change, and since _padding is null here, every SetUV
                // edits a per-renderer mesh copy.
                num = _num;

		        if ( m_tex != null ) {
			        for ( int i = 0; i < m_keta; ++i ) {
				        if ( i >= m_tex.Length ) {
					        break;
				        }
				        if ( m_tex[ i ] != null ) {
					        bool flag = false;
					        int ofs = 0;
					        if ( ( i == 3 && m_comma == true ) ) {
						        ofs = 10;
						        flag = true;
					        } else {
						        if ( _num == -1 ) {
							        ofs = 10;
						        } else if ( _num == -2 ) {
							        ofs = 11;
						        } else {
							        ofs = num % 10;
						        }
					        }
					        m_tex[ i ].SetUV( m_ofs_x + m_w * ofs, m_ofs_y, m_w, m_h, _padding == null && true );
					        if ( flag == false ) {
						        num /= 10;
					        }
				        }
			        }
                    // 任意桁のみ埋め埋め
                    if ( m_padding != null ) {
                        if ( m_keta < m_padding.Length ) {
                            int count = m_padding.Length - 1 - m_keta;
                            for ( int i = m_keta, max = m_padding.Length; i < max; ++i ) {
				                if ( i >= m_tex.Length ) {
					                break;
				                }
				                if ( m_tex[ i ] != null ) {
                                    num = int.Parse( m_padding.Substring( count, 1 ) );
                                    m_tex[ i ].SetUV( m_ofs_x + m_w * ( num % 10 ), m_ofs_y, m_w, m_h, _padding == null && true );

                                    --count;
                                }
                            }
                        }
                    }
		        }
            }
        }
        // Updated only after the display, so the early return compares with what is shown.
        m_num = _num;
	}
    public int GetNum() {
        return m_num;
    }


    public void SetVisible( bool _enable ) {
        int max = m_tex.Length;
        for ( int i = 0; i < max; ++i ) {
            m_tex[ i ].SetVisible( _enable );
        }
        // GetVisible reports this flag, not the slots' renderers.
        m_visible = _enable;
    }
    public bool GetVisible() {
        return m_visible;
    }


    public void SetColor( Color _col ) {
        int max = m_tex.Length;
        for ( int i = 0; i < max; ++i ) {
            m_tex[ i ].SetColor( _col );
        }
    }


	// 数値と数値の間隔
	public void SetPitch( float _pitch ) {
		// Anchor 0 puts the highest slot at x = 0 and steps right by the pitch. Anchor 1 puts slot
		// 0 one pitch left of the root and steps left. Anchor 2 starts at minus half a cell width
		// per slot, so three slots with m_w and pitch 20 sit at -30, -10 and 10 for slots 2, 1 and
		// 0. Other values move nothing.
		float x = 0f;

		m_pitch = _pitch;

		switch ( m_anchor ) {
		 case 0:
			{
				int max = m_tex.Length;
				for ( int i = max - 1; i >= 0; --i ) {
					m_tex[ i ].SetPos2( x, 0f, 0f );
					// SetLocalPos overrides the world position just set, so the offset is relative
					// to the root.
					m_tex[ i ].SetLocalPos( x, 0f, 0f );
					x += m_pitch;
				}
			}
		 	break;

		 case 1:
			{
				int max = m_tex.Length;
				for ( int i = 0; i < max; ++i ) {
					x -= m_pitch;
					m_tex[ i ].SetPos2( x, 0f, 0f );
					m_tex[ i ].SetLocalPos( x, 0f, 0f );
				}
			}
		 	break;

		 case 2:
		 	x = -( m_w * 0.5f ) * m_tex.Length;
			{
				int max = m_tex.Length;
				for ( int i = max - 1; i >= 0; --i ) {
					m_tex[ i ].SetPos2( x, 0f, 0f );
					m_tex[ i ].SetLocalPos( x, 0f, 0f );
					x += m_pitch;
				}
			}
		 	break;
		}
	}
    

    public void SetLayer( LAYER _layer ) {
		int max = m_tex.Length;
        for ( int i = 0; i < max; ++i ) {
            m_tex[ i ].SetLayer( _layer );
        }
    }
    public void SetShader( Shader _shader ) {
		int max = m_tex.Length;
        for ( int i = 0; i < max; ++i ) {
            m_tex[ i ].SetShader( _shader );
        }
    }


	public void Delete() {
		// Slots are deleted before the root.
		if ( m_tex != null ) {
			for ( int i = 0, max = m_tex.Length; i < max; ++i ) {
				if ( m_tex[ i ] != null ) {
					m_tex[ i ].Delete();
					m_tex[ i ] = null;
				}
			}
			m_tex = null;
		}
		if ( m_obj != null ) {
			m_obj.Delete();
			m_obj = null;
		}
	}
}
