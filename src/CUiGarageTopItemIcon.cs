/*
 * Lays out up to up_max bonus icons for three flags (exp, atk, skill), using
 * CUiGarageTopItemIconWindow instances at fixed positions. A setter that changes a flag calls
 * set_icons. set_icons hides every slot, then fills slots from index 0 in the order exp, atk,
 * skill, passing 0, 1 or 2 as the UV offset. Example: with atk and skill on, slot 0 gets UV 1,
 * slot 1 gets UV 2 and slot 2 stays hidden.
 */
using UnityEngine;

public class CUiGarageTopItemIcon {

    private enum eMODE
    {
        NORMAL,
        RELEASE,
    };

    float[] add_pos_x = new float[3] { 350.0f, 290.0f, 230.0f };
    float[] add_pos_y = new float[3] { 210.0f, 210.0f, 210.0f };
    private int up_max = 3;
    private CUiGarageTopItemIconWindow[] up_icons;
    int icon_count = 0;

    private bool exp_up;
    private bool atk_up;
    private bool skill_up;

    int mode = 0;

    /// <summary>
    /// Must run before any setter, since up_icons is created here; slot i is placed at
    /// add_pos_x[i], add_pos_y[i].
    /// </summary>
    public void initialize( int _up_max = 3 )
    {
        up_max = _up_max;
        this.up_icons = new CUiGarageTopItemIconWindow[ up_max ];
        for( int i = 0; i < this.up_max; i++ )
        {
            this.up_icons[i] = new CUiGarageTopItemIconWindow();
            this.up_icons[i].initialize();
            this.up_icons[i].set_layer( LAYER.USER_2 );
            this.up_icons[i].set_pos( add_pos_x[i], add_pos_y[i] );
        }
        this.initialize_icons();
        this.exp_up = false;
        this.atk_up = false;
        this.skill_up = false;
        mode = 0;
    }

    public void release()
    {
        for( int i = 0; i < this.up_max; i++ )
        {
            this.up_icons[i].release();
        }
    }

    public void update()
    {

    }

    private void set_icons()
    {
        this.initialize_icons();
        if( exp_up )
        {
            this.set_icon( 0 );
        }
        if( atk_up )
        {
            this.set_icon( 1 );
        }
        if( skill_up )
        {
            this.set_icon( 2 );
        }
    }

    private void initialize_icons()
    {
        for( int i = 0; i < this.up_max; i++ )
        {
            this.up_icons[i].set_uv( 0.0f );
            this.up_icons[i].set_visible( false );
            this.up_icons[i].set_touch( false );
        }
        this.icon_count = 0;
    }
    /// <summary>
    /// Fills the next free slot. Once icon_count reaches up_max, further effects are dropped: with
    /// up_max 2 and all three flags set, the skill icon is not shown.
    /// </summary>
    private void set_icon( float uv )
    {
        if ( this.up_max <= this.icon_count )
        {
            return;
        }
        int set = this.icon_count;
        this.up_icons[set].set_uv( uv );
        this.up_icons[set].set_visible( true );
        this.up_icons[set].set_touch( true );
        this.icon_count++;
    }

    /// <summary>
    /// Returns early when unchanged, so the layout is rebuilt only on a real change.
    /// </summary>
    public void set_exp_up(bool set) 
    {
        if (this.exp_up == set)
        {
            return;
        }
        this.exp_up = set;
        this.set_icons();
    }
    public void set_atk_up(bool set)
    {
        if (this.atk_up == set)
        {
            return;
        }
        this.atk_up = set;
        this.set_icons();
    }
    public void set_skill_up(bool set)
    {
        if (this.skill_up == set)
        {
            return;
        }
        this.skill_up = set;
        this.set_icons();
    }

    public bool is_exp_up()
    {
        return this.exp_up;
    }
    public bool is_atk_up()
    {
        return this.atk_up;
    }
    public bool is_skill_up()
    {
        return this.skill_up;
    }

    public bool is_end()
    {
        if (mode == 1)
        {
            return true;
        }
        return false;
    }

}
