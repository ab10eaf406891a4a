/*
 * Builds the row of item cards and the info window, and manages both. initialize reads either the
 * map item list or the battle item list and creates one CUiBattleItemCard per item. With five or
 * fewer items, each card gets a fixed x from m_targetPos. With six or more, m_jump enables
 * scrolling: the arrow buttons shift m_index, and update re-aims every card so card m_index sits
 * at x -380 and later cards follow every 190. Cards are placed at y 2000, the height the window's
 * card camera looks at, and slide to their target x on their own.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CUiBattleItemSelect
{
    private enum eMODE { NORMAL = 0, RELEASE, };
    
    /// <summary>
    /// Number of cards; it also selects the row of m_targetPos used in the non-scrolling layout.
    /// </summary>
    private int                             m_num;
    private CUiBattleItemSelectWindow       m_window;
    private CUiBattleItemCard[]             m_cards;
    
    private bool                            m_map;
    /// <summary>
    /// True when there are six or more cards, which turns on arrow scrolling.
    /// </summary>
    private bool                            m_jump;
    
    /// <summary>
    /// Scroll offset: the index of the card in the leftmost slot, from 0 to m_num - 5.
    /// </summary>
    private int                             m_index;
    
    private int                             m_mode = (int)eMODE.NORMAL;
    
    /// <summary>
    /// Row n holds each slot's x when there are n cards; for example, 3 cards sit at -280, 0 and
    /// 280, and 1 card at 0. Row 6 is never read, because six or more cards scroll instead.
    /// </summary>
    private float[ , ] m_targetPos = new float[ , ] 
    { 
        { 0.0f, 0.0f,    0.0f,   0.0f,   0.0f }, 
        { 0.0f, 0.0f,    0.0f,   0.0f,   0.0f },
        { -200, 200,     0.0f,   0.0f,   0.0f },
        { -280, 0.0f,    280,    0.0f,   0.0f },
        { -360, -120,    120,    360.0f, 0.0f },
        { -380, -190,    0.0f,   190,    380.0f },
        { 0.0f, 0.0f,    0.0f,   0.0f,   0.0f }
    };
    
    public CUiBattleItemSelect()
    {
    }

    public void initialize( LAYER subLayer, LAYER mainLayer, bool pause )
    {
        // pause picks the list: true reads the map items, false the battle items.
        m_map       = pause;
        m_jump      = false;

        if( m_map == true )
        {
            IEnumerable<int> enum_item  = UserWork.GetMapItemList();
            m_num   = enum_item.Count();

            if( 6 <= m_num )
            {
                m_jump  = true;
            }

            m_window    = new CUiBattleItemSelectWindow();
            m_window.initialize( m_jump, subLayer, mainLayer );
            m_window.set_layer( subLayer );
            
            m_cards = new CUiBattleItemCard[ m_num ];
            int cnt = 0;
            foreach( int item_id in enum_item )
            {
                // The scrolling layout spaces cards 190 apart from -380; cnt is also the card's
                // index and touch sub-id.
                float posX  = -380.0f + 190.0f * cnt;

                if( m_jump == false ) { posX = m_targetPos[ m_num, cnt ]; }
                
                m_cards[ cnt ] = new CUiBattleItemCard();
                m_cards[ cnt ].initialize( cnt, item_id );
                m_cards[ cnt ].set_pos( posX, 2000.0f );
                m_cards[ cnt ].set_target_pos( posX );
                m_cards[ cnt ].set_layer( mainLayer );
                ++cnt;
            }
        }

        if( m_map == false )
        {
            IEnumerable<int> enum_item  = UserWork.GetBattleItemList();
            m_num   = enum_item.Count();
            
            if( 6 <= m_num )
            {
                m_jump  = true;
            }
            
            m_window    = new CUiBattleItemSelectWindow();
            m_window.initialize( m_jump, subLayer, mainLayer );
            m_window.set_layer( subLayer );

            m_cards = new CUiBattleItemCard[ m_num ];
            int cnt = 0;
            foreach( int item_id in enum_item )
            {
                float posX  = -380.0f + 190.0f * cnt;
                
                if( m_jump == false ) { posX = m_targetPos[ m_num, cnt ]; }
                
                m_cards[ cnt ] = new CUiBattleItemCard();
                m_cards[ cnt ].initialize( cnt, item_id );
                m_cards[ cnt ].set_pos( posX, 2000.0f );
                m_cards[ cnt ].set_target_pos( posX );
                m_cards[ cnt ].set_layer( mainLayer );
                ++cnt;
            }
        }


        m_index = 0;
        m_mode  = (int)eMODE.NORMAL;
    }
    
    public void release()
    {
        m_window.release();
        
        for( int i = 0; i < m_num; ++i )
        {
            m_cards[ i ].release();
        }
    }

    public void update()
    {
        switch( m_mode )
        {
        case (int)eMODE.NORMAL: update_mode_normal(); break;
        }
    }
    
    /// <summary>
    /// Buttons 149 and 150 are the left and right arrows; they act only in scrolling mode, and the
    /// arrow at whichever end is reached is hidden.
    /// </summary>
    private void update_mode_normal()
    {
        int btnID = InputManager.GetTouchBtnId( false );
        switch( btnID )
        {
        case 0: break;
        case 149: // 左
            if( InputManager.IsRelease( true ) == true )
            {
                if( m_jump == true )
                {
                    if( 0 < m_index ) { --m_index; }
                    
                    if( m_index == 0 )
                    {
                        m_window.set_visible_arrow( false, true );
                    }else{
                        m_window.set_visible_arrow( true, true );
                    }
                }
            }
            break;
        case 150: // 右
            if( InputManager.IsRelease( true ) == true )
            {
                if( m_jump == true )
                {
                    // Scrolling stops at m_num - 5 so the last card ends in the fifth slot.
                    // Example: 7 cards allow m_index 0 to 2, and at 2, card 6 targets -380 + 190*4
                    // = 380.
                    if( m_index < ( m_num - 5 ) ) { ++m_index; }
                    
                    if( m_index == ( m_num - 5 ) )
                    {
                        m_window.set_visible_arrow( true, false );
                    }else{
                        m_window.set_visible_arrow( true, true );
                    }
                }
            }
            break;
        }
        
        // Every frame re-aims all cards; card i goes to -380 + 190*(i - m_index), so cards before
        // the offset get x values left of -380.
        if( m_jump == true )
        {
            for( int i = 0; i < m_num; ++i )
            {
                float posX  = -380.0f + 190.0f * ( i - m_index );
                m_cards[ i ].set_target_pos( posX );
            }
        }
    }

    public void set_layer( LAYER c, LAYER g )
    {
        m_window.set_layer( c );
        
        for( int i = 0; i < m_num; ++i )
        {
            m_cards[ i ].set_layer( g );
        }
    }

    public void set_visible( bool vis )
    {
        m_window.set_visible( vis );
        
        for( int i = 0; i < m_num; ++i )
        {
            m_cards[ i ].set_visible( vis );
        }
    }

    public void set_enable_touch( bool vis )
    {
        m_window.set_enable_touch( vis );

        for( int i = 0; i < m_num; ++i )
        {
            m_cards[ i ].set_enable_touch( vis );
        }
    }
    
    /// <summary>
    /// Resets all cards to waiting with arrows hidden, then highlights the chosen one and shows its
    /// item in the window; vis controls only that card's arrow.
    /// </summary>
    public void set_cursor( int result, bool vis )
    {
        for( int i = 0; i < m_num; ++i )
        {
            m_cards[ i ].set_visible_arrow( false );
            m_cards[ i ].card_wait();
        }

        int item_id = m_cards[ result ].get_item_id();
        m_window.set_cursor( item_id );

        m_cards[ result ].set_visible_arrow( vis );
        m_cards[ result ].card_select();
    }

    /// <summary>
    /// The window shows the card at the scroll offset m_index, not the highlighted card; every card
    /// then reloads its count.
    /// </summary>
    public void update_card_info()
    {
        int item_id = m_cards[ m_index ].get_item_id();
        m_window.set_cursor( item_id );

        for( int i = 0; i < m_num; ++i )
        {
            m_cards[ i ].update_card_info();
        }
    }
    
    public int get_item_id( int index )
    {
        return m_cards[ index ].get_item_id();
    }

    public void card_out( int index ) { m_cards[ index ].card_out(); }
    public void card_wait( int index ) { m_cards[ index ].card_wait(); }
    
    public bool is_end()                { if( m_mode == (int)eMODE.RELEASE ) { return true; } return false; }
}
