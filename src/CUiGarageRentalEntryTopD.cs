/// <summary>
/// Loads the left_under07_rental_toroku file with the textmesh option, creates its prefab and keeps
/// the background as the single menu_object entry. The registration with CUiManager made in
/// initialize is undone in release_after, which also frees the file and deletes the prefab if one
/// exists.
/// </summary>
public class CUiGarageRentalEntryTopD : CUiPrefab
{
    enum eOBJECT_ID
    {
        WINDOW = 0,

        MAX,
    }

    public override void initialize()
    {
        CUiManager.add_prefab( this );
    }

    public override void load()
    {
        CUiManager.load_file( "left_under07_rental_toroku", "textmesh" );
    }

    public override void create()
    {
        menu_prefab = CUiManager.create_object( "left_under07_rental_toroku" );
        menu_object = new GameObject2[ 1 ];
        menu_object[ (int)eOBJECT_ID.WINDOW ] = new GameObject2( menu_prefab.FindObject( "bg_left_top_under07" ) );
    }

    public override void release_after()
    {
        CUiManager.remove_prefab( this );
        CUiManager.release_file( "left_under07_rental_toroku" );

        if ( menu_prefab != null )
        {
            menu_prefab.Delete();
        }
    }

    public override void update()
    {
    }
}
