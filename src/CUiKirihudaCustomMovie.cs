/*
 * Plays a one-off card-merge animation on its own layer and camera. initialize records the card
 * count and per-card levels, derives the pack name and a capped level total, and registers with
 * CUiManager, which then calls load, create, create_after, update and release_after. create builds
 * the shared effect prefab and the count-specific card prefab, gives every card slot the same card
 * texture and its own level, and shows the total. update times two sound effects from a call
 * counter and ends the mode when the effect animation finishes.
 */
using UnityEngine;
using valnetor;

public class CUiKirihudaCustomMovie : CUiPrefab
{
    private enum eOBJECT_ID
    {
        CARD,
        WINDOW,
        TEXT,
        EFFECT,
        PARTICLE_01,
        PARTICLE_02,

        MAX,
    }

    GameObject2 m_card;
    UnityEngine.Camera m_camera;

    private int			m_cardNum;
    private int[]		m_lvList;
    private int			m_lvTotal;
    private string		m_cardPackName;
    private string		path4;

    private int	m_cnt;

    public CUiKirihudaCustomMovie ()
    {
    }


    /// <summary>
    /// 初期化
    /// </summary>
    public void initialize( int cardId, int[] lvList )
    {
        m_cardNum     = lvList.Length;
        m_lvList      = lvList;
        m_lvTotal     = calcLvTotal();
        // Three levels give the pack "map_kirihuda_gousei_3card"; load, create and release_after
        // all use the pack by this name.
        m_cardPackName = "map_kirihuda_gousei_"+m_cardNum+"card";
        path4 = UT.GetCardBigPath4( cardId );

        CUiManager.add_prefab( this );

        set_layer( LAYER.USER_3 );

        // The camera is created for LAYER.USER_3, the same layer given to the prefab here and to
        // the card object in create.
        m_camera = GL.AddCameraUiEx(" for KirihudaCustomMovie",LAYER.USER_3) ;

        m_cnt = 0;
    }


    public override void	load ()
    {		
        CUiManager.load_file( "map_kirihuda_gousei_effect" );
        CUiManager.load_file( m_cardPackName );
    }
    public override void	create ()
    {
        menu_prefab	= CUiManager.create_object( "map_kirihuda_gousei_effect" );
        menu_prefab.SetVisible( false, false );

        // Six slots match eOBJECT_ID.MAX; the CARD slot is not filled by this search and is set
        // below from the card prefab.
        menu_object = new GameObject2[6];
        FindList.Set( menu_prefab, ref menu_object,
        new FindList[]{
            new FindList((int)eOBJECT_ID.WINDOW,			"window_kirihuda_gousei"),
            new FindList((int)eOBJECT_ID.TEXT,				"kirihuda_gousei_kakimozi"),
            new FindList((int)eOBJECT_ID.EFFECT,			"effect_kirihuda_gousei"),
            new FindList((int)eOBJECT_ID.PARTICLE_01,		"particle_kirihuda_gousei_01"),
            new FindList((int)eOBJECT_ID.PARTICLE_02,		"particle_kirihuda_gousei_02_set"),
        });


        menu_object[(int)eOBJECT_ID.WINDOW].SetVisible(false, false);
        menu_object[(int)eOBJECT_ID.WINDOW].SetAnimClip("Take 001", false);

        menu_object[(int)eOBJECT_ID.TEXT].SetVisible(true, false);
        menu_object[(int)eOBJECT_ID.TEXT].SetAnimClip("Take 001", false);


        menu_object[(int)eOBJECT_ID.EFFECT].SetVisible(true, false);
        menu_object[(int)eOBJECT_ID.EFFECT].SetAnimClip("Take 001", false);

        menu_object[(int)eOBJECT_ID.PARTICLE_01].SetVisible(true, false);
        menu_object[(int)eOBJECT_ID.PARTICLE_01].PlayParticle();

        menu_object[(int)eOBJECT_ID.PARTICLE_02].SetVisible(true, false);
        menu_object[(int)eOBJECT_ID.PARTICLE_02].PlayParticle();



        m_card = CUiManager.create_object( m_cardPackName );
        m_card.SetVisible( false, false );
        m_card.SetLayer(LAYER.USER_3);

        // With three cards this looks up "kirihuda_gousei_3card" inside the card prefab.
        menu_object[(int)eOBJECT_ID.CARD] = new GameObject2(m_card.FindObject("kirihuda_gousei_" + m_cardNum.ToString() + "card")) ;
        menu_object[(int)eOBJECT_ID.CARD].SetVisible(true, false);
        menu_object[ (int)eOBJECT_ID.CARD ].SetAnimClip("Take 001", false);


        // One texture, from path4 in the "ui_tex/tex_card" pack, is used for every card slot and
        // for the merged card.
        Texture2D tex = CUiManager.create_texture_pack( path4, "ui_tex/tex_card" );

        for( int i = 0; i < m_cardNum; i++ )
        {
            // Child names are 1-based: with three cards and i = 0, the texture goes to
            // "kirihuda01_obj" and the level to "3card_kirihuda01_lv".
            UT.SetTexture(m_card.FindObject( "kirihuda0"+(i+1)+"_obj" ),tex);

            TextureNum num = m_card.FindTextureNum( m_cardNum+"card_kirihuda0"+(i+1)+"_lv" );
            num.SetNum( m_lvList[i] );
        }

        // The merged card, for example "3card_obj", gets the same texture, and its level shows the
        // capped total from calcLvTotal.
        UT.SetTexture(m_card.FindObject( m_cardNum+"card_obj" ),tex);

        TextureNum sumLv = m_card.FindTextureNum( m_cardNum+"card_gousei_lv" );
        sumLv.SetNum( m_lvTotal );
    }

    public override void	create_after (){
        set_mode((int)MODE.NORMAL);
    }
    public override void	release_after (){

        CUiManager.remove_prefab(this);
        CUiManager.release_file( "map_kirihuda_gousei_effect" );
        CUiManager.release_file( m_cardPackName );
        menu_prefab.Delete();

        m_card.Delete();

        GL.DeleteCameraEx(m_camera) ;

    }
    public override void 	update (){

        // m_cnt starts at 0 and is checked before it is incremented, so the first sound plays on
        // the 41st update call and the second on the 71st.
        if ( m_cnt == 40 )
        {
            SoundManager.RawPlaySE(SPKG_L.WEEK_30_LV21);
        }

        if ( m_cnt == 70 )
        {
            SoundManager.RawPlaySE(SPKG_L.NORMAL_HAIKYO);
        }

        m_cnt++;


        // Only the EFFECT animation decides when the movie ends; the card and text animations are
        // not checked.
        if( menu_object[(int)eOBJECT_ID.EFFECT].IsAnimEnd() )
        {
            mode = (int)MODE.END;
        }

    }

    private int calcLvTotal()
    {
        int total = 0;
        for( int i = 0; i < m_lvList.Length; i++ )
        {
            total += m_lvList[i];
        }
        // The total shown is capped at 9: levels {4, 3, 5} sum to 12 and return 9, while {2, 3}
        // return 5.
        if( 9 < total ) total = 9;

        return total;
    }
}
