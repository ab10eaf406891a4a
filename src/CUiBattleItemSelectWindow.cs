/*
 * Draws the frame around the card row, the info panel for the highlighted item and the left and
 * right scroll arrows. create adds two UI cameras, one for the window layer and one for the card
 * layer. The card camera is cropped and placed at y 2000, where CUiBattleItemSelect puts its
 * cards. The preview card, count and texts stay hidden until set_cursor fills them, and
 * release_after deletes both cameras.
 */
using UnityEngine;


public class CUiBattleItemSelectWindow : CUiPrefab
{
    private enum eOBJECT_NAME { WINDOW = 0, CARD, LEFT, RIGHT, eOBJECT_NAME_MAX };
    private enum eNUM_NAME { NUM_CARD = 0, eNUM_NAME_MAX };
    private enum eTEXT_NAME { TEXT_NAME = 0, TEXT_MSG, eOBJECT_NAME_MAX };
    
    private Camera                          m_subCamera;
    private Camera                          m_mainCamera;
    private LAYER                           m_subLayer;
    private LAYER                           m_mainLayer;
    /// <summary>
    /// True in scrolling mode; arrows appear only then, starting with left hidden and right shown,
    /// since the scroll offset starts at 0.
    /// </summary>
    private bool                            m_visArrow;
    
    TextureNum[] m_nums = new TextureNum[(int)eNUM_NAME.eNUM_NAME_MAX];
    Text[]  m_texts = new Text[(int)eTEXT_NAME.eOBJECT_NAME_MAX];
    
    
    public CUiBattleItemSelectWindow()
    {
    }
    
    public void initialize( bool vis, LAYER subL, LAYER mainL )
    {
        CUiManager.add_prefab( this );
        m_subLayer          = subL;
        m_mainLayer         = mainL;
        m_visArrow          = vis;
    }
    
    public override void load()
    {
        CUiManager.load_file( "map_cardx5", null );
    }
    
    public override void create()
    {
        // The cameras exist from create until release_after, which deletes them.
        m_subCamera     = GL.AddCameraUiEx( " for ItemWindow", m_subLayer );
        m_mainCamera    = GL.AddCameraUiEx( " for ItemCard", m_mainLayer );

        // カメラ設定
        int   cutX  = 80;
        int   cutW  = 1050;
        int   cutY  = 0;
        int   cutH  = 640;
        
        // The card camera's viewport is the screen rectangle given by cutX, cutY, cutW and cutH,
        // converted to a normalized rect and then aspect-corrected, with an orthographic size
        // computed from the same rectangle.
        Rect nRect  = CUiManager.get_normal_rect( cutX, cutY, cutW, cutH );
        Rect aRect  = CUiManager.get_aspect_rect( nRect );
        m_mainCamera.rect   = aRect;
        m_mainCamera.orthographicSize = CUiManager.get_ortho_size( cutX, cutY, cutW, cutH );
        // Placed at y 2000 to frame the cards, which CUiBattleItemSelect places at that height.
        m_mainCamera.transform.position = new Vector3( 0.0f, 2000.0f, -2000.0f );
        
        // カメラ設定終了
        
        menu_prefab = CUiManager.create_object( "map_cardx5" );
        menu_object = new GameObject2[(int)eOBJECT_NAME.eOBJECT_NAME_MAX];
        FindList.Set( menu_prefab, ref menu_object, new FindList[] {
            new FindList( (int)eOBJECT_NAME.WINDOW,     "window_5kirihuda" ), 
            new FindList( (int)eOBJECT_NAME.CARD,       "5kirihuda05_small" ),
            new FindList( (int)eOBJECT_NAME.LEFT,       "arrow_left" ),
            new FindList( (int)eOBJECT_NAME.RIGHT,      "arrow_right" ),
          } );
        menu_object[(int)eOBJECT_NAME.CARD].SetVisible( false );
        menu_object[(int)eOBJECT_NAME.LEFT].SetVisible( false );
        menu_object[(int)eOBJECT_NAME.RIGHT].SetVisible( false );

        m_nums[(int)eNUM_NAME.NUM_CARD]             = menu_prefab.FindTextureNum( "kirihuda_small_level" );
        m_nums[(int)eNUM_NAME.NUM_CARD].SetVisible( false );
        
        FindList.Text( menu_prefab, ref m_texts, new FindList[] {         
            new FindList( (int)eTEXT_NAME.TEXT_NAME, "5kirihuda_text_ue01" ),
            new FindList( (int)eTEXT_NAME.TEXT_MSG,  "5kirihuda_text_ue02" ) 
        });
        m_texts[(int)eTEXT_NAME.TEXT_NAME].SetVisible( false );
        m_texts[(int)eTEXT_NAME.TEXT_MSG].SetVisible( false );
    }
    
    public override void release_after()
    {
        GL.DeleteCameraEx( m_subCamera );
        GL.DeleteCameraEx( m_mainCamera );
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "map_cardx5" );
        
        menu_prefab.Delete();
    }
    
    public override void start_in_before()
    {
        if( m_visArrow == true )
        {
            set_visible_arrow( false, true );
        }
    }
    
    /// <summary>
    /// After the intro, the arrows are reset and the count and texts hidden again until set_cursor
    /// fills them.
    /// </summary>
    public override void start_in_after()
    {
        if( m_visArrow == true )
        {
            set_visible_arrow( false, true );
        }

        m_nums[(int)eNUM_NAME.NUM_CARD].SetVisible( false );
        m_texts[(int)eTEXT_NAME.TEXT_NAME].SetVisible( false );
        m_texts[(int)eTEXT_NAME.TEXT_MSG].SetVisible( false );
    }
    
    public override void update() 
    {
        
    }
    
    private Texture2D getTexture( string path )
    {
        return CUiManager.create_texture_pack( path, "ui_tex/tex_card" );
    }
    
    /// <summary>
    /// Shows the item's small icon, held count, name and commentary; the commentary is prefixed
    /// with a line break.
    /// </summary>
    public void set_cursor( int id )
    {
        GDCItemData iItem   = new GDCItemData( id );
        string      sPath   = UT.GetCardBigPath3( iItem.GetSM_DOUGU().icon );
        menu_object[(int)eOBJECT_NAME.CARD].SetTexture( getTexture( sPath ) );
        menu_object[(int)eOBJECT_NAME.CARD].SetVisible( true );

        m_nums[(int)eNUM_NAME.NUM_CARD].SetVisible( true );
        m_nums[(int)eNUM_NAME.NUM_CARD].SetNum( UserWork.GetItemNum( id ), null );


        m_texts[(int)eTEXT_NAME.TEXT_NAME].SetVisible( true );
        
        m_texts[(int)eTEXT_NAME.TEXT_NAME].SetText( iItem.Name() );
        m_texts[(int)eTEXT_NAME.TEXT_MSG].SetVisible( true );
        m_texts[(int)eTEXT_NAME.TEXT_MSG].SetText( "\n" + iItem.Commentary );
    }

    public void set_visible_arrow( bool left, bool right )
    {
        // Does nothing before create, when the arrow objects do not exist yet; touch is enabled
        // only on arrows that are shown.
        if( menu_prefab != null )
        {
            menu_object[(int)eOBJECT_NAME.LEFT].SetVisible( left );
            menu_object[(int)eOBJECT_NAME.LEFT].SetTouchEnabled( left );

            menu_object[(int)eOBJECT_NAME.RIGHT].SetVisible( right );
            menu_object[(int)eOBJECT_NAME.RIGHT].SetTouchEnabled( right );
        }
    }
}
