/*
 * Shows one large item card as a CUiPrefab. initialize records the card index and item id and
 * registers with CUiManager. create builds the prefab and tags its window and button with the
 * index as their touch sub-id. update slides the card horizontally toward a target x set by the
 * owning selector. The image, count and name come from update_card_info, which the selector calls
 * again after an item is used.
 */
using System;
using UnityEngine;

public class CUiBattleItemCard : CUiPrefab
{
    private enum eOBJECT_NAME { WINDOW = 0, BTN, ARROW_N, ARROW_T, CHECK, eOBJECT_NAME_MAX };
    private enum eNUM_NAME { NUM_COUNT = 0, eNUM_NAME_MAX };

    private int     m_index;
    private int     m_item_id;
    private bool    m_visibleBtn;
    private bool    m_check;
    /// <summary>
    /// Card image path, resolved once from the item id in initialize.
    /// </summary>
    private string  m_cardPath;
    
    
    /// <summary>
    /// Horizontal position the card moves toward; set_target_pos changes it and update moves m_posx
    /// toward it.
    /// </summary>
    private float   m_target_x;
    
    TextureNum[] m_nums = new TextureNum[(int)eNUM_NAME.eNUM_NAME_MAX];
    
    public CUiBattleItemCard()
    {
    }
    
    /// <summary>
    /// index becomes the touch sub-id of the card's window and button; visBtn false hides the
    /// button in create.
    /// </summary>
    public void initialize( int index = 1, int item_id = 0, bool visBtn = false )
    {
        m_cardPath  = UT.GetCardBigPath4( item_id );
        
        CUiManager.add_prefab( this );
        m_index         = index;
        m_item_id       = item_id;
        m_visibleBtn    = visBtn;
        m_check         = false;
        m_target_x = 0.0f;
    }
    
    public override void load()
    {
        CUiManager.load_file( "card_bigx5", null );
    }
    
    public override void create()
    {
        menu_prefab = CUiManager.create_object( "card_bigx5" );
        
        menu_object = new GameObject2[(int)eOBJECT_NAME.eOBJECT_NAME_MAX];
        FindList.Set( menu_prefab, ref menu_object, new FindList[] {
            new FindList( (int)eOBJECT_NAME.WINDOW, "kirihuda" ), 
            new FindList( (int)eOBJECT_NAME.BTN, "btn_kirihuda_gousei" ),
            new FindList( (int)eOBJECT_NAME.ARROW_N, "arrow_center" ),
            new FindList( (int)eOBJECT_NAME.ARROW_T, "arrow_cardtutorial" ),
            new FindList( (int)eOBJECT_NAME.CHECK, "5kirihuda_gousei03_check01" )
          } );
        menu_object[(int)eOBJECT_NAME.ARROW_N].SetVisible( false );
        menu_object[(int)eOBJECT_NAME.ARROW_T].SetVisible( false );
        
        m_nums[(int)eNUM_NAME.NUM_COUNT]       = menu_prefab.FindTextureNum( "kirihuda03_level" );
        
        update_card_info();
        
        ControlButton control   = menu_object[(int)eOBJECT_NAME.WINDOW].GetComponent<ControlButton>();
        ControlButton btn       = menu_object[(int)eOBJECT_NAME.BTN].GetComponent<ControlButton>();
        // The sub-id tells touch handlers which card was pressed; CUiBattleItem reads it back as
        // the card index.
        control.m_sub_id        = m_index;
        btn.m_sub_id            = m_index;
        
        // Without the button, the window alone is shifted to y 3.
        if( !m_visibleBtn ) 
        {
            menu_object[(int)eOBJECT_NAME.BTN].SetVisible( false );
            menu_object[(int)eOBJECT_NAME.WINDOW].SetPosY( 3.0f );
        }
        
        menu_object[(int)eOBJECT_NAME.CHECK].SetVisible( false );
    }
    
    public override void release_after()
    {
        CUiManager.release_file( "card_bigx5" );
        
        if( menu_prefab != null )
        {
            menu_prefab.Delete();
            menu_prefab = null;
        }
        
        CUiManager.remove_prefab( this );
    }
    
    public override void start_in_before()
    {
        menu_object[(int)eOBJECT_NAME.ARROW_N].SetVisible( false );
        menu_object[(int)eOBJECT_NAME.ARROW_T].SetVisible( false );
    }
    public override void end_out_before() 
    {
        menu_object[(int)eOBJECT_NAME.ARROW_N].SetVisible( false );
        menu_object[(int)eOBJECT_NAME.ARROW_T].SetVisible( false );
    }

    
    public override void update()
    {
        // Only the first card whose update sees MAP_TILEPACK handles it, because handling it
        // clears the flag.
        if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_TILEPACK )
        {
            Menu.m_tutorial_btn     = Menu.TUTORIAL_BTN.NONE;
            InputManager.SetTouchObjChk( menu_object[(int)eOBJECT_NAME.WINDOW].m_obj );
        }

        // Moves 38 units per frame toward m_target_x and snaps once closer than 38. Example: going
        // from 100 toward 0, the card steps to 62, then 24, which is within range, so it snaps to
        // 0.
        float check_x = m_posx;
        float target_x = m_target_x;
        float move_range = 38.0f;
        
        if( check_x <= target_x - move_range )
        {
            check_x = check_x + move_range;
        }
        
        if( target_x + move_range <= check_x )
        {
            check_x = check_x - move_range;
        }
        
        float diff = Math.Abs( check_x - target_x );
        if( diff < move_range )
        {
            check_x = target_x;
        }
        
        m_posx = check_x;
        
        update_pos();
    }
    
    /// <summary>
    /// Reloads the image, held count and display name; both card image objects get the same
    /// texture.
    /// </summary>
    public void update_card_info()
    {
        Texture2D tex = CUiManager.create_texture_pack( m_cardPath, "ui_tex/tex_card" );
        UT.SetTexture( menu_prefab.FindObject( "kirihuda_obj" ), 
                       tex );
        
        UT.SetTexture( menu_prefab.FindObject( "kirihuda_obj_g" ), 
                        tex );
        
        m_nums[(int)eNUM_NAME.NUM_COUNT].SetNum( UserWork.GetItemNum( m_item_id ), null );
        
        menu_prefab.FindText( "itemname" ).SetText( new GDCItemData( m_item_id ).CardDispName() );
    }
    
    /// <summary>
    /// Toggles the check mark on each call.
    /// </summary>
    public void set_check()
    {
        if( !m_check )
        {
            menu_object[(int)eOBJECT_NAME.CHECK].SetVisible( true );
            m_check = true;
        }else if( m_check )
        {
            menu_object[(int)eOBJECT_NAME.CHECK].SetVisible( false );
            m_check = false;
        }
    }
    
    public bool is_check()
    {
        return m_check;
    }
    
    public void set_visible_arrow( bool vis )
    {
        menu_object[(int)eOBJECT_NAME.ARROW_N].SetVisible( vis );
        // The tutorial arrow shows only during the tutorial while UserWork.TutorialPoint is below
        // 11.
        if( Menu.IsTutorial() && ( UserWork.TutorialPoint < 11 ) )
        {
            menu_object[(int)eOBJECT_NAME.ARROW_T].SetVisible( vis );
            menu_object[(int)eOBJECT_NAME.ARROW_T].SetAnimClip( "Take 001", false );
        }
    }
    
    public void card_wait() { menu_prefab.SetAnimClip( "002", true ); }
    public void card_select() { menu_prefab.SetAnimClip( "003", true ); }
    public void card_out() { menu_prefab.SetAnimClip( "004", true ); }
    
    public int get_item_id()            { return m_item_id; }
    public void set_target_pos( float x ) { m_target_x = x; }
}
