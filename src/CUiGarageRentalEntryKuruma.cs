/*
 * Runs a car selector made of a left selector and a right scroll list. The current index moves
 * with two touch buttons or with a horizontal flick over the tank view. Each move asks
 * select_l.set_kuruma for the final index and scrolls select_r to it. Input is handled only while
 * mode is 0, and is_end reports completion when mode is 1.
 */
using System;

public class CUiGarageRentalEntryKuruma
{
	private CUiGarageCustomKurumaSelectL	select_l;
	private CUiGarageCustomKurumaSelectR	select_r;

    private int kuruma_no;
    private int mode;

    //--------------------------------------------------
    public int current_kuruma
    {
        get
        {
            return this.kuruma_no;
        }
    }

    public void initialize()
    {
        this.select_l = new CUiGarageCustomKurumaSelectL();
        this.select_l.initialize( false );
        this.select_l.set_init_kaizou_state_visible( false );
        this.select_r = new CUiGarageCustomKurumaSelectR();
        this.select_r.initialize();

        this.kuruma_no = 0;
        this.mode = 0;
    }

    public void release()
    {
        if ( this.select_l != null )
        {
            this.select_l.release();
            this.select_l = null;
        }

        if ( this.select_r != null )
        {
            this.select_r.release();
            this.select_r = null;
        }
    }

    public void update()
    {
        int index = this.mode;
        // Only mode 0 handles input; any other mode does nothing each frame.
        if ( index != 0 )
        {
        }
        else
        {
            update_normal();
        }
    }

    private void update_normal()
    {  
        switch ( InputManager.GetTouchBtnId(false) )
        {
            case 0:
                break;

            // Button 239 acts on release and steps back, passing 2 as the direction. The index
            // set_kuruma returns replaces the local one, so select_l decides the final value.
            case 239:
                if ( InputManager.IsRelease() )
                {
                    --this.kuruma_no;
                    this.kuruma_no = this.select_l.set_kuruma( this.kuruma_no, 2 );
                    this.select_r.change_scroll( this.kuruma_no );                    
                }
                break;

            // Button 238 is the forward counterpart, passing 1 as the direction.
            case 238:
                if ( InputManager.IsRelease() )
                {
                    ++this.kuruma_no;
                    this.kuruma_no = this.select_l.set_kuruma( this.kuruma_no, 1 );
                    this.select_r.change_scroll( this.kuruma_no );                    
                }
                break;  

            default:
                break;
        }

        InputManager.FLICK_INPUT flick = InputManager.FLICK_INPUT.NONE;
        // A flick counts only when the slide began inside TANK_VIEW_RECT; otherwise flick stays
        // NONE.
        if ( CUiGarageCustomKurumaSelectL.TANK_VIEW_RECT.Contains( InputManager.GetSlideStartPos( InputManager.POS_MODE.LU_TO_RD ) ) )
        {
            flick = InputManager.GetFlick();
        }

        if ( flick == InputManager.FLICK_INPUT.RIGHT )
        {  
			SoundManager.RawPlaySE(SPKG_L.SYASYU_KETTEI);
            --this.kuruma_no;
            this.kuruma_no = this.select_l.set_kuruma( this.kuruma_no, 2 );
            this.select_r.change_scroll( this.kuruma_no );
        }

        if ( flick == InputManager.FLICK_INPUT.LEFT )
        {  
			SoundManager.RawPlaySE(SPKG_L.SYASYU_KETTEI);
            // A left swipe increments the index and a right swipe decrements it, each passing
            // its direction argument to set_kuruma.
            ++this.kuruma_no;
            this.kuruma_no = this.select_l.set_kuruma( this.kuruma_no, 1 );
            this.select_r.change_scroll( this.kuruma_no );
        }
    }

    public bool is_end()
    {
        //終了待ち
        if(mode == 1)
        {
            return true;
        }
        return false;
    }

    //--------------------------------------------------

    private enum eMODE
    {
        NORMAL,
        RELEASE,
    }
}
