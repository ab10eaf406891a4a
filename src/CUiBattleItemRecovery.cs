/*
 * Shows the SP gain beside a tank during item use; create_after hides it, and CUiBattleItem shows
 * it, calls start_recovery with the tank slot and amount, then hides it when the animation ends.
 */
using UnityEngine;

public class CUiBattleItemRecovery : CUiPrefab
{
    private enum eOBJECT_NAME { EFFECT = 0, eOBJECT_NAME_MAX };
    private enum eNUM_NAME { NUM_RECOVERY = 0, eNUM_NAME_MAX };

    TextureNum[] m_nums = new TextureNum[(int)eNUM_NAME.eNUM_NAME_MAX];

    public CUiBattleItemRecovery()
    {
    }


    public override void initialize()
    {
        CUiManager.add_prefab( this );
    }
    
    public override void load()
    {
        CUiManager.load_file( "item_recovery", null );
    }
    
    public override void create()
    {
        menu_prefab = CUiManager.create_object( "item_recovery" );

        menu_object = new GameObject2[(int)eOBJECT_NAME.eOBJECT_NAME_MAX];
        FindList.Set( menu_prefab, ref menu_object, new FindList[] { new FindList( (int)eOBJECT_NAME.EFFECT, "dummy_recovery_num" ) } );

        m_nums[(int)eNUM_NAME.NUM_RECOVERY]      = menu_prefab.FindTextureNum( "recovery_num" );
    }
    
    public override void release_after()
    {
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "item_recovery" );
        
        if( menu_prefab != null )
        {
            menu_prefab.Delete();
            menu_prefab = null;
        }
    }
    
    public override void create_after()
    {
        set_visible( false );
        mode = 6;
    }
    
    public override void update()
    {
        // 回復はマスクしない
        if( Menu.m_tutorial_btn == Menu.TUTORIAL_BTN.MAP_TANK_RECOV )
        {
            // When the MAP_TANK_RECOV tutorial flag is set, it is consumed and the number is
            // brought forward to z -1500.
            Menu.m_tutorial_btn     = Menu.TUTORIAL_BTN.NONE;
            UT.SetPosZ( m_nums[(int)eNUM_NAME.NUM_RECOVERY].m_obj.m_obj, -1500.0f );
        }
    }
    
    /// <summary>
    /// set_y must be a tank slot from 0 to 3, choosing one of four fixed rows at x -270; the effect
    /// clip plays once per call.
    /// </summary>
    public void start_recovery( int set_y, int recovery_num )
    {
        float[] posY    = { 120.0f, 40.0f, -40.0f, -120.0f };

        set_pos( -270.0f, posY[set_y] );

        m_nums[(int)eNUM_NAME.NUM_RECOVERY].SetNum( recovery_num, null );
        menu_object[(int)eOBJECT_NAME.EFFECT].SetAnimClip( "Take 001", false );
    }
    
    public void set_recovery_num( int num )
    {
        
    }
}
