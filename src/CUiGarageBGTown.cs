/// <summary>
/// Shows the town-map background as a UI prefab. load queues the BG_townmap file with the cache
/// loader, and once is_load_end reports done, create registers the prefab, builds it on the
/// background layer and looks up its single window object. release_after undoes the registration,
/// the file and the instance.
/// </summary>
public class CUiGarageBGTown : CUiPrefab
{
	/* --------------------------
	 *	Variable
	 * --------------------------*/
	private enum eOBJECT_ID
	{
		WINDOW=0,

		MAX
	};
	
	public CUiGarageBGTown()
	{

	}

	public override void initialize()
	{

	}
	
	public override void load()
	{
		CUiCacheLoader.add_file( "BG_townmap" );
	}

	public bool is_load_end()
	{
		return CUiCacheLoader.is_load_end();
	}
	
	public override void create()
	{
		CUiManager.add_prefab( this );
		
		menu_prefab = CUiCacheLoader.create_object( "BG_townmap" );
		set_layer( LAYER.UI_BACKGROUND );

		menu_object = new GameObject2[ (int)eOBJECT_ID.MAX ];
		
		menu_object[ (int)eOBJECT_ID.WINDOW ]	= new GameObject2( menu_prefab.FindObject( "BGtownmap" ) );

		mode = 6;

	}

	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiCacheLoader.remove_file( "BG_townmap" );
		
		menu_prefab.Delete();
	}
}
