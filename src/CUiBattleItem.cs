/*
 * Runs the item-use screen as a per-frame state machine keyed on m_status. Status 0 picks a card,
 * 1 picks a target tank, 2 waits for a ticket API call, 3 waits on the recovery coroutine, 4 means
 * finished and 5 means backed out. A card flicked out in select mode goes either straight to
 * use_tickets (ticket category) or to a new CUiBattleItemTarget. A ten-frame delay then hides the
 * selector and switches state. In target mode use_tickets writes GL.m_map.m_tank_sp directly, so
 * the caller snapshots the SP array before and after, and update_recovery animates between the two
 * snapshots. Callers poll is_end and is_return and read the chosen item and tank through the
 * getters.
 */
using UnityEngine;
using System.Collections;

public class CUiBattleItem
{
    private enum eMODE
    {
        SELECT = 0,
        TARGET,
        TARGET_NON,
        USE_ITEM,
        RELEASE,
        RETURN,
    };
    
    private CUiBattleItemSelect             m_select;
    private CUiBattleItemTarget             m_target;
    private CUiBattleItemRecovery           m_recovery;
    private CUiBack                         m_back;
    private LAYER                           m_layer;
    private LAYER                           m_gimmick;
    private bool                            m_isMap;

    /// <summary>
    /// Index of the highlighted card within the selector (the touch sub-id), not an item id; -1
    /// until a card is tapped.
    /// </summary>
    private int                             m_selectItem;
    /// <summary>
    /// Item id of the card flicked out; -1 until a card is committed and again after backing out.
    /// </summary>
    private int                             m_selectCard;
    /// <summary>
    /// Whether the highlighted card may be flicked out; set from the item's jyoken, or forced true
    /// on the map.
    /// </summary>
    private bool                            m_isActive;

    /// <summary>
    /// Frames left before leaving select mode after a flick; when it reaches zero, m_nextType picks
    /// the next mode (0 goes to target, anything else to target_non).
    /// </summary>
    private int                             m_targetTime;
    private int                             m_targetIndex;
    /// <summary>
    /// Result of the ticket API coroutine; reset to None before each call so update_mode_target_non
    /// can tell when the call has finished.
    /// </summary>
    private AGAPI.APIResult                 m_apiResult;

    /// <summary>
    /// Interpolation factor from 0 to 1 for the SP animation in update_recovery, reset to 0 when
    /// the animation ends.
    /// </summary>
    private float                           m_recoveryPer;
    /// <summary>
    /// Per-tank SP captured just before and just after use_tickets; their difference is what
    /// update_recovery animates and displays.
    /// </summary>
    private int[]                           m_recoveryTankSp;
    private int[]                           m_updateTankSp;

    private int                             m_nextType;
    private int                             m_status;
    /// <summary>
    /// Four tank slots, matching target buttons 151 to 154 and the four rows in
    /// CUiBattleItemRecovery.start_recovery.
    /// </summary>
    private int                             m_tankMax    = 4;

    public CUiBattleItem(){}

    /// <summary>
    /// pause is passed to the selector, which uses it to choose the map item list or the battle
    /// item list; map controls the gray fade and forces cards active. The target panel is not built
    /// here, only when a non-ticket card is flicked out.
    /// </summary>
    public void initialize( LAYER layer, LAYER gimmick, bool pause, bool map )
    {
        m_layer     = layer;
        m_gimmick   = gimmick;
        m_isMap     = map;

        m_select = new CUiBattleItemSelect();
        m_select.initialize( m_layer, m_gimmick, pause );

        m_recovery = new CUiBattleItemRecovery();
        m_recovery.initialize();
        m_recovery.set_layer( m_gimmick );

        m_back = new CUiBack();
        m_back.initialize();
        m_back.set_layer( m_layer );

        m_selectItem    = -1;
        m_selectCard    = -1;
        m_isActive      = false;
        m_targetIndex   = -1;

        m_recoveryTankSp    = new int[ m_tankMax ];
        m_updateTankSp      = new int[ m_tankMax ];
        m_targetTime        = 0;

        // On the map the layer is grayed at once, and release undoes it with EndGray.
        if( m_isMap == true ) { FadeManager.PlayGray( 0.0f, m_layer ); }
        m_recoveryPer   = 0.0f;
        m_status        = 0;
    }

    /// <summary>
    /// Releases only the children still present; m_target is already null after a back press in
    /// target mode or once the item is used up.
    /// </summary>
    public void release()
    {
        if( m_select != null )
        {
            m_select.release();
            m_select = null;
        }

        if( m_target != null )
        {
            m_target.release();
            m_target = null;
        }

        if( m_recovery != null )
        {
            m_recovery.release();
            m_recovery = null;
        }

        if( m_back != null )
        {
            m_back.release();
            m_back = null;
        }

        if( m_isMap == true ) { FadeManager.EndGray(); }
        Menu.m_tutorial_break = true;
    }

    /// <summary>
    /// Status 3 does nothing here because update_recovery runs as a coroutine and sets the next
    /// status itself; statuses 4 and 5 are terminal and are read through is_end and is_return.
    /// </summary>
    public void update()
    {
        switch( m_status )
        {
        case 0: update_mode_select(); break;
        case 1: update_mode_target(); break;
        case 2: update_mode_target_non(); break;
        case 3: /* wait Routine */ break;
        }
    }

    private void update_mode_select()
    {
        m_select.update();

        // Button 144 is a card; its sub-id is the card index set in CUiBattleItemCard.create.
        int btnID = InputManager.GetTouchBtnId( false );
        switch( btnID )
        {
        case 0: break;
        case 144:
            if( InputManager.IsRelease( true ) == true )
            {
                m_selectItem = InputManager.GetTouchBtnSubId( true );

                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                GDCItemData iSelItem = new GDCItemData( m_select.get_item_id( m_selectItem ) );
                // jyoken 3 or 5 makes the card usable; when the item has no _SM_DOUGU entry,
                // m_isActive keeps its previous value.
                _SM_DOUGU sm_dougu = iSelItem.GetSM_DOUGU();
                if( sm_dougu != null )
                {
                    switch( sm_dougu.jyoken )
                    {
                    case 3:
                    case 5:
                        m_isActive = true;
                        break;
                    default: m_isActive = false; break;
                    }
                }

                if( m_isMap == true ) {
                    m_isActive = true;
                }

                m_select.set_cursor( m_selectItem, m_isActive );
                Menu.m_tutorial_arrow_ex = true;
            }
            break;
        }

        // A flick up commits only if it lands on the card already highlighted and that card is
        // active.
        if( InputManager.GetFlick() == InputManager.FLICK_INPUT.UP )
        {
            if( 
                ( InputManager.GetFlickBtnSubId() == m_selectItem ) &&
                ( m_isActive == true )
             )
            {
                m_select.card_out( m_selectItem );

                SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                m_selectCard = m_select.get_item_id( m_selectItem );

                // Tickets need no target tank, so use_tickets runs at once with target -1, and the
                // mode reached after the delay is target_non, which waits for the API result.
                if( new GDCItemData( m_selectCard ).ItemType == ITEM_CATEGO.CATEGO_TICKET )
                {
                    use_tickets( m_selectCard );

                    m_targetTime    = 10;
                    m_nextType      = 1;
                }
                else
                {
                    m_target = new CUiBattleItemTarget();
                    m_target.initialize( m_gimmick, m_selectCard );

                    m_targetTime    = 10;
                    m_nextType      = 0;
                }

                
            }
        }

        // The selector stays visible for ten update calls after the flick, then is hidden and made
        // untouchable before the mode switch.
        if( m_targetTime > 0 )
        {
            if( --m_targetTime <= 0 )
            {
                m_select.set_visible( false );
                m_select.set_enable_touch( false );

                if( m_nextType == 0 )
                {
                    m_status    = 1;
                }
                else
                {
                    m_status    = 2;
                }

                Menu.m_tutorial_break = true;
            }
        }

        // Back from select ends the screen with status 5 and clears the choice, so get_select_item
        // and get_select_chara return -1.
        if( m_back.is_press_return() == true )
        {
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );

            m_selectCard    = -1;
            m_targetIndex   = -1;
            m_status        = 5;
        }
    }

    /// <summary>
    /// Runs the ticket API and stores its result; update_mode_target_non polls m_apiResult until it
    /// is no longer None.
    /// </summary>
    private System.Collections.IEnumerator exc_use_tickets_api(int item_id)
    {
        var fn      = AGAPI.UserTicket( item_id, true );
        yield return GL.StartCoroutine( fn.WaitForAPI() );
        m_apiResult = fn.result;
    }

    /// <summary>
    /// Applies item_id to the tank at index target and returns true if it took effect. SP items act
    /// only on the slot equal to target, so with the default -1 only ticket kinds can succeed.
    /// Empty slots (-1) and tanks with 0 SP are skipped. Example for SP_KAIHUKU: sp 50, data1 30
    /// and SpMax 70 give 80, clamped to 70; a full tank plays the NG sound unless in the tutorial.
    /// </summary>
    private bool use_tickets(int item_id, int target = -1)
    {
        GDCItemData item        = new GDCItemData( item_id );
        _SM_ITEM_KOUKA tKouka   = DATA.ITEM_KOUKA[ (int)item.GetSM_DOUGU().kouka ];

        bool isUse = false;
        bool bWait = true;

        _ITEM_KOUKA kouka = (_ITEM_KOUKA)tKouka.kouka;
        switch( kouka )
        {
        case _ITEM_KOUKA.NOP:
            break;
        case _ITEM_KOUKA.BANNO:
        case _ITEM_KOUKA.BARRIER:
        case _ITEM_KOUKA.SP_KAIHUKU:
            if( GL.m_map.m_tank_sp == null ) break;
            for( int i = 0, num = GL.m_map.m_tank_sp.Length; i < num; ++i )
            {
                if( i != target ) continue;

                int tankId = UserWork.CurrentTeam.tank[ i ];
                if( tankId == -1 ) continue;

                int sp = GL.m_map.m_tank_sp[ i ];
                if( sp == 0 ) continue;

                switch( kouka )
                {
                // BANNO and BARRIER only mark the item used; SP is not changed here.
                case _ITEM_KOUKA.BANNO:
                case _ITEM_KOUKA.BARRIER:
                    isUse = true;
                    break;
                default:
                    int sp_max = ( new valnetor.GDTank(tankId) ).SpMax();
                    if( ( sp < sp_max ) || Menu.IsTutorial() )
                    {
                        sp += tKouka.data1;
                        if( sp > sp_max ) sp = sp_max;

                        GL.m_map.m_tank_sp[ i ] = sp;
                        isUse = true;
                    }
                    else
                    {
                        SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
                    }
                    break;
                }
            }
            break;
        case _ITEM_KOUKA.EXP_UP_TICKET:
        case _ITEM_KOUKA.ATK_UP_TICKET:
        case _ITEM_KOUKA.SKILL_UP_TICKET:
            // Ticket kinds start the API call and count as used without waiting; bWait false skips
            // Map.SubMapItem for them.
            m_apiResult = AGAPI.APIResult.None;
            GL.StartCoroutine( exc_use_tickets_api(item_id) );
            isUse = true;
            bWait = false;
            break;
        }

        if( isUse == true )
        {
            if( bWait ) Map.SubMapItem( item_id );
            return true;
        }

        return false;
    }

    private void update_mode_target()
    {
        m_target.update();

        int btnID = InputManager.GetTouchBtnId( false );
        switch( btnID )
        {
        case 0: break;
        case 151:
        case 152:
        case 153:
        case 154:
            if( InputManager.IsRelease( true ) == true )
            {
                // Buttons 151 to 154 map to tank slots 0 to 3.
                m_targetIndex = InputManager.GetTouchBtnId( false ) - 151;

                int item_id = m_target.get_item_id();

                // The before-snapshot must be taken ahead of use_tickets, because use_tickets
                // writes the new SP straight into GL.m_map.m_tank_sp.
                for( int i = 0; i < m_tankMax; ++i )
                {
                    m_recoveryTankSp[ i ] = GL.m_map.m_tank_sp[ i ];
                }

                if( use_tickets( item_id, m_targetIndex ) == true )
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

                    m_select.update_card_info();
                    m_target.update_item_info();

                    for( int i = 0; i < m_tankMax; ++i )
                    {
                        m_updateTankSp[ i ] = GL.m_map.m_tank_sp[ i ];
                    }

                    // Status 3 parks update until the coroutine sets status 1 or 4; a failed use
                    // leaves the target panel open for another tap.
                    m_status = 3;
                    GL.StartCoroutine( update_recovery() );
                }
                else
                {
                }
            }
            break;
        }

        // Back from target discards the target panel and returns to the selector, with the same
        // card shown again in its waiting animation.
        if( m_back.is_press_return() == true )
        {
            SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );

            m_target.release();
            m_target = null;

            m_select.set_visible( true );
            m_select.set_enable_touch( true );
            m_select.card_wait( m_selectItem );

            m_status = 0;
        }
    }

    private void update_mode_target_non()
    {
        if( m_apiResult != AGAPI.APIResult.None )
        {
            m_status = 4;
        }
    }

    /// <summary>
    /// Animates every tank's SP from the before-snapshot to the after-snapshot and shows the gain
    /// for the chosen tank. Each frame sets sp = before + (int)((after - before) * m_recoveryPer);
    /// with before 40, after 70 and a factor of 0.5, that gives 55. The factor grows by about 1/30
    /// per frame, so the animation lasts about 30 frames, but on the map the loop ends after its
    /// first pass.
    /// </summary>
    private System.Collections.IEnumerator update_recovery()
    {
        int idx         = m_targetIndex;
        int recovery    = m_updateTankSp[ idx ] - m_recoveryTankSp[ idx ];

        // 回復リカバリ起動
        m_recovery.set_visible( true );
        m_recovery.start_recovery( idx, recovery );

        while( true )
        {
            for( int i = 0; i < m_tankMax; ++i )
            {
                float diff = (m_updateTankSp[ i ] - m_recoveryTankSp[ i ]) * m_recoveryPer;
                GL.m_map.m_tank_sp[ i ] = m_recoveryTankSp[ i ] + (int)diff;
            }

            m_target.update_tank_info();

            if( 1.0f <= m_recoveryPer || m_isMap )
            {
                m_recoveryPer   = 0.0f;
                break;
            }
            else
            {
                m_recoveryPer += 0.0333333354f;	// 30FPS
            }

            yield return 0;
        }



        // The final values are written exactly, so truncation inside the loop leaves no error.
        m_recovery.set_visible( false );

        for( int i = 0; i < m_tankMax; ++i )
        {
            GL.m_map.m_tank_sp[ i ] = m_updateTankSp[ i ];
        }

        // The screen ends on the map or when the item runs out; otherwise it returns to target
        // mode for another use of the same item.
        int use_item_id = m_target.get_item_id();
        int item_count  = UserWork.GetItemNum( use_item_id );
        if( m_isMap || item_count == 0 )
        {
            m_target.release();
            m_target    = null;
            m_status    = 4;
        }else{
            m_target.update_tank_info();
            m_status    = 1;
        }
    }

    public CUiBattleItemSelect get_select()         { return m_select; }
    /// <summary>
    /// Returns the item id of the committed card, not its card index.
    /// </summary>
    public int                 get_select_item()    { return m_selectCard; }
    public int                 get_select_chara()   { return m_targetIndex; }

    public bool                is_end()             { if( m_status == 4 ) { return true; } return false; }
    public bool                is_return()          { if( m_status == 5 ) { return true; } return false; }
}
