/*
 * Shows a left panel with a 3D model of the chosen tank, or a selection prompt when none is
 * chosen. A tank_num of -1 means no tank. set_tank_number stores the number and, once the prefab
 * exists, rebuilds the model at once. load preloads chassis model files for tank_num and for the
 * tank in the user's registered frame, and release_after frees the files load chose, so the number
 * set before load decides both.
 */
using valnetor;
using UnityEngine;

/// <summary>
/// Desc: レンタル　戦車型番登録 画面左
/// </summary>
public class CUiGarageRentalEntryTopL : CUiPrefab
{
	int				tank_num;
	CUiTank			tank			= null	;
	int				tank_model;
	int				d_tank_model;

	//--------------------------------------------------
	public override void initialize()
    {
        CUiManager.add_prefab( this );
		tank_num = -1;
    }

    public override void load()
    {
        CUiManager.load_file( "rental_toroku", "textmesh" );
		if(tank_num >= 0)
		{
			// The model id comes from the chassis item in soubi_parts[0].
			tank_model = new GDCItemData( (int)new GDTank( tank_num ).soubi_parts[ 0 ].no ).GetST_SYASI().Model();
			// The frame's tank adds a second model only when its first equipment slot holds a
			// part; otherwise d_tank_model -1 skips both its load and its release.
			if( UserWork.GetTank( UserWork.RegisterInfo.set_frame.user_set_id ).soubi[0] > 0)
			{
				d_tank_model = new GDCItemData( (int)new GDTank( UserWork.RegisterInfo.set_frame.user_set_id ).soubi_parts[ 0 ].no ).GetST_SYASI().Model();
			}else{
				d_tank_model = -1;
			}
			CUiManager.load_file_tank_direct(tank_model);
			if(d_tank_model >= 0)
			{
				CUiManager.load_file_tank_direct(d_tank_model);
			}
		}
    }

    public override void create()
    {
        menu_prefab             = CUiManager.create_object( "rental_toroku" );
		menu_object				= new GameObject2[ (int)eOBJECT_ID.MAX ];
		menu_object[ (int)eOBJECT_ID.WINDOW ]		= new GameObject2( menu_prefab.FindObject("bg_tokugigousei_tokugisentaku"));	
		menu_object[ (int)eOBJECT_ID.SELECT_BF ]	= new GameObject2( menu_prefab.FindObject("text_slct_mae"));

		// With a tank already chosen, the selection prompt is hidden.
		if(tank_num >= 0)
		{
			menu_object[ (int)eOBJECT_ID.SELECT_BF ].SetVisible( false, false );
		}
    }

	//--------------------------------------------------
	protected override void update_layer_after()
	{
		if ( menu_prefab != null )
		{
			// Forces this background onto UI_BACKGROUND after each layer update.
			GameObject2 bg = new GameObject2( menu_prefab.FindObject("bg_tokugigousei_tokugisentaku_ui"));
			bg.SetLayer( LAYER.UI_BACKGROUND );
		}
	}

    public override void start_in_after()
    {
		if(tank_num >= 0)
		{
			menu_object[ (int)eOBJECT_ID.SELECT_BF ].SetVisible( false, false );

			// Builds the model only after the intro, with the same position, scale and camera rect
			// that set_tank_number uses.
			tank			= new CUiTank();
			tank.initialize( LAYER.USER_1, true, true , 0.0f);
			tank.add_tank( tank_num, 0.0f, -160.0f, 0, 1.8f );
			tank.set_camera_rect( 12.0f, 138.0f, 550.0f, 365.0f );
			tank.hit_off(0);
		}
    }


    public override void release()
    {
        if ( tank != null )
        {
            tank.release();
            tank = null;
        }

        base.release();
    }

    public override void release_after()
    {
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "rental_toroku" );

        if ( menu_prefab != null )
        {
            menu_prefab.Delete();
        }

		if(tank_num >= 0)
		{
			CUiManager.release_file_tank_direct(tank_model);
			if(d_tank_model >= 0)
			{
				CUiManager.release_file_tank_direct(d_tank_model);
			}
		}
    }
    public override void update()
    {
        if  ( tank != null )
        {
            tank.update();
        }
    }

	public void set_tank_number( int in_tank_num )
	{
		tank_num	=	in_tank_num;
		// Before create, only the number is stored, and start_in_after builds the model later.
		if( menu_prefab == null )
			return;

		if(tank != null)
			tank.release();

		Debug.Log("タンク番号"+tank_num);
		tank			= new CUiTank();
		tank.initialize( LAYER.USER_1, true, true , 0.0f);
		tank.add_tank( tank_num, 0.0f, -160.0f, 0, 1.8f );
		tank.set_camera_rect( 12.0f, 138.0f, 550.0f, 365.0f );
		tank.hit_off(0);
	}
	public void init_kuruma()
	{
		// Releases the tank file by its number, then resets to no tank and shows the prompt again.
		CUiManager.release_file_tank(tank_num);
		tank_num = -1;
		menu_object[ (int)eOBJECT_ID.SELECT_BF ].SetVisible( true, false );
		if(tank != null)
		{
			tank.release();
			tank = null;
		}
	}
    //--------------------------------------------------

    private enum eOBJECT_ID
    {
        WINDOW = 0,
        SELECT_BF,

        MAX,
    }
}
