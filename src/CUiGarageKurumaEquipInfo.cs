/*
 * Coordinates four part-detail windows (chassis, C-unit, engine, weapon) that share one UI camera
 * and, per screen variant, one position. An initialize variant must run first. It creates the
 * windows and the camera and starts in chassis mode; the variants then set positions or hide the
 * off button. set_parts_info_serial and set_parts_info_item_id classify a part, pass it to the
 * matching window and switch m_nowShowMode. info_visible shows or hides the window of the current
 * mode, and release frees the windows and the camera.
 */
using u16 = System.UInt16;
using u32 = System.UInt32;
using u8 = System.Byte;
using s32 = System.Int32;
using f32 = System.Single;
using BOOL = System.Boolean;
using NullReferenceException = System.NullReferenceException;
using System;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Schema;
using System.Xml.Serialization;

//-----------------------------------
//	車庫画面、図鑑で使用するCユニット・エンジン修正ボタンを管理する
//-----------------------------------
public class CUiGarageKurumaEquipInfo
{
	private enum eMODE{
		NONE = 0,
		SYASI,
		UNIT,
		ENGINE,
		WEAPON,
	};

	CUiGarageKurumaEquipInfoSyasi vSmallWindowSyasi = null;
	CUiGarageKurumaEquipInfoUnit vSmallWindowUnit = null;
	CUiGarageKurumaEquipInfoEngine vSmallWindowEngin = null;
	CUiGarageKurumaEquipInfoWeapon vSmallWindowWeapon = null;
	UnityEngine.Camera m_camera = null;
	BOOL m_visible = false;
	BOOL m_kaisetuPanel = false;
	/// <summary>
	/// Holds the part's item id (its no), not its serial; 0 means no part, and info_visible checks
	/// it to blank the current window.
	/// </summary>
	int m_partsInfoSerial = 0;
	/// <summary>
	/// Selects the window that info_visible, the erase helpers and the commentary toggle act on; it
	/// starts at SYASI and changes only when a part of a recognised category is set.
	/// </summary>
	int m_nowShowMode = (int)eMODE.NONE;

public	 void initialize( LAYER layer = LAYER.USER_2)
	{
		vSmallWindowSyasi = new CUiGarageKurumaEquipInfoSyasi();
		vSmallWindowSyasi.initialize( layer );
		
		vSmallWindowUnit = new CUiGarageKurumaEquipInfoUnit();
		vSmallWindowUnit.initialize( layer );
		
		vSmallWindowEngin = new CUiGarageKurumaEquipInfoEngine();
		vSmallWindowEngin.initialize( layer );
		
		vSmallWindowWeapon = new CUiGarageKurumaEquipInfoWeapon();
		vSmallWindowWeapon.initialize( layer );
    	// One UI camera on the given layer serves all four windows; release deletes it.
    	m_camera = GL.AddCameraUiEx(" for EquipInfo", layer );
		m_visible = false;
		m_kaisetuPanel = false;
		m_partsInfoSerial = 0;
		m_nowShowMode = (int)eMODE.SYASI;
	}
	//	格納庫変更画面用の表示位置を決定する
	public void initialize_warehouse( LAYER layer = LAYER.USER_2)
	{
		initialize( layer );
		// All four windows get the same coordinates, so switching category keeps the panel in
		// place.
		vSmallWindowSyasi.set_pos( -1.0f , 35.0f);
		vSmallWindowUnit.set_pos( -1.0f , 35.0f);
		vSmallWindowEngin.set_pos( -1.0f , 35.0f);
		vSmallWindowWeapon.set_pos( -1.0f , 35.0f);
	}
	
	//	穴の改造画面用の表示位置を決定する
	public void initialize_hole_customize( LAYER layer = LAYER.USER_2)
	{
		this.initialize( layer );
		vSmallWindowSyasi.set_pos( -1.0f , -11.0f);
		vSmallWindowUnit.set_pos( -1.0f , -11.0f);
		vSmallWindowEngin.set_pos( -1.0f , -11.0f);
		vSmallWindowWeapon.set_pos( -1.0f , -11.0f);
	}
	
	//	レアメタル回収画面用の表示位置を決定する
	public void initialize_raremetal( LAYER layer = LAYER.USER_2)
	{
		this.initialize( layer );
		vSmallWindowSyasi.set_pos( 2.0f , 32.0f);
		vSmallWindowUnit.set_pos( 2.0f , 32.0f);
		vSmallWindowEngin.set_pos( 2.0f , 32.0f);
		vSmallWindowWeapon.set_pos( 2.0f , 32.0f);
	}
	
	//	スカウト画面用の表示位置を決定する
	public void initialize_wanted( LAYER layer = LAYER.USER_2)
	{
		this.initialize( layer );
		// Hides the gauge off button in every window; no position is set in this variant.
		vSmallWindowSyasi.set_visible_off_btn( false );
		vSmallWindowUnit.set_visible_off_btn( false );
		vSmallWindowEngin.set_visible_off_btn( false );
		vSmallWindowWeapon.set_visible_off_btn( false );
	}

	//	消滅
	public void	release()
	{
		// Each window is released and nulled only if present, so a repeated release skips them;
		// the camera is deleted on every call.
		if(vSmallWindowSyasi != null){
			vSmallWindowSyasi.release();
		vSmallWindowSyasi = null;
		}
		if(vSmallWindowUnit != null){
			vSmallWindowUnit.release();
		vSmallWindowUnit = null;
		}
		if(vSmallWindowEngin != null){
			vSmallWindowEngin.release();
		vSmallWindowEngin = null;
		}
		if(vSmallWindowWeapon != null){
			vSmallWindowWeapon.release();
		vSmallWindowWeapon = null;
		}
		GL.DeleteCameraEx (m_camera);
	}

	//	パーツのシリアルから該当のパーツ情報を表示する
	public void set_parts_info_serial(int serial)
	{
		int id = 0;
		// Serial 0 skips the UserWork.GetParts lookup and counts as no part; otherwise the part's
		// item id is read by serial.
		if ( serial != 0 ){
			 id = UserWork.GetParts( serial ).no;
		}
		m_partsInfoSerial = id;
		
		// With no part, the window of the current mode is blanked and the mode is kept, so a later
		// info_visible still targets that window.
		if( id == 0 ){
			if( m_nowShowMode == (int)eMODE.SYASI ){
				eraseSyasi();
			}else if( m_nowShowMode == (int)eMODE.UNIT ){
				eraseUnit();
			}else if( m_nowShowMode == (int)eMODE.ENGINE ){
				eraseEngine();
			}else if( m_nowShowMode == (int)eMODE.WEAPON ){
				eraseWeapon();
			}
			return;
		}
		GDCItemData tmp = new GDCItemData( id );
		
		// Categories are tested in the order chassis, weapon, C-unit, engine; a part matching none
		// leaves both the windows and the mode unchanged.
		if( tmp.IsST_SYASI() ){
			vSmallWindowSyasi.set_status_serial(serial);
			
			// While the panel is showing, the old window is hidden before the mode changes and the
			// new one is shown after it; an engine followed by a weapon hides the engine window
			// and shows the weapon window. While hidden, only the mode is recorded for the next
			// info_visible(true).
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.SYASI;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.SYASI;
			}
		}else if( tmp.IsST_HEIKI() ){
			vSmallWindowWeapon.set_status_serial(serial);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.WEAPON;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.WEAPON;
			}
		}else if( tmp.IsST_CUNIT() ){
			vSmallWindowUnit.set_status_serial(serial);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.UNIT;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.UNIT;
			}
		}else if( tmp.IsST_ENGINE() ){
			vSmallWindowEngin.set_status_serial(serial);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.ENGINE;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.ENGINE;
			}
		}
	}
	//	IDから該当のパーツ情報を表示する
	public void set_parts_info_item_id(int id){

		// Same flow as set_parts_info_serial, but the id is used directly with no UserWork lookup,
		// and the windows receive the id.
		m_partsInfoSerial = id;
	
		if( id == 0 ){
			if( m_nowShowMode == (int)eMODE.SYASI ){
				eraseSyasi();
			}else if( m_nowShowMode == (int)eMODE.UNIT ){
				eraseUnit();
			}else if( m_nowShowMode == (int)eMODE.ENGINE ){
				eraseEngine();
			}else if( m_nowShowMode == (int)eMODE.WEAPON ){
				eraseWeapon();
			}
			return;
		}
		GDCItemData tmp = new GDCItemData( id );
		
		if( tmp.IsST_SYASI() ){
			vSmallWindowSyasi.set_status_item_id(id);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.SYASI;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.SYASI;
			}
		}else if( tmp.IsST_HEIKI() ){
			vSmallWindowWeapon.set_status_item_id(id);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.WEAPON;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.WEAPON;
			}
		}else if( tmp.IsST_CUNIT() ){
			vSmallWindowUnit.set_status_item_id(id);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.UNIT;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.UNIT;
			}
		}else if( tmp.IsST_ENGINE() ){
			vSmallWindowEngin.set_status_item_id(id);
			
			if( m_visible ){
				info_visible( false );
				m_nowShowMode = (int)eMODE.ENGINE;
				info_visible( true ); 
			}else{
				m_nowShowMode = (int)eMODE.ENGINE;
			}
		}
	}

	//	表示状態切り替え　BOOL false 非表示　true 表示
	public void info_visible( BOOL flag )
	{
		if( m_nowShowMode == (int)eMODE.SYASI )
		{
			ModeSyasi( flag );
		}else if( m_nowShowMode == (int)eMODE.UNIT )
		{
			ModeUnit( flag );
		}else if( m_nowShowMode == (int)eMODE.ENGINE )
		{
			ModeEngine( flag );
		}else if( m_nowShowMode == (int)eMODE.WEAPON )
		{
			ModeWeapon( flag );
		}
		
		// m_visible is updated before the empty-part check so the erase helpers see the new state:
		// info_visible(true) with no part shows the window, then hides it again and, because
		// m_visible is now true, shows only its off button.
		m_visible = flag;
		
		if( m_partsInfoSerial == 0 ){
			if( m_nowShowMode == (int)eMODE.SYASI ){
				eraseSyasi();
			}else if( m_nowShowMode == (int)eMODE.UNIT ){
				eraseUnit();
			}else if( m_nowShowMode == (int)eMODE.ENGINE ){
				eraseEngine();
			}else if( m_nowShowMode == (int)eMODE.WEAPON ){
				eraseWeapon();
			}
			return;
		}
		
	}
	
	//	反転ボタン用　解説表示の切り替え
	public void kaisetu_viible_switch(){
		// The flag survives mode changes because ModeUnit, ModeEngine and ModeWeapon reapply it
		// whenever they show their window; the chassis window class has no commentary setter and
		// is left alone.
		m_kaisetuPanel = !m_kaisetuPanel;
		if( m_nowShowMode == (int)eMODE.UNIT ){
			vSmallWindowUnit.set_kaisetu_visible( m_kaisetuPanel );
		}else if( m_nowShowMode == (int)eMODE.ENGINE ){
			vSmallWindowEngin.set_kaisetu_visible( m_kaisetuPanel );
		}else if( m_nowShowMode == (int)eMODE.WEAPON ){
			vSmallWindowWeapon.set_kaisetu_visible( m_kaisetuPanel );
		}
	}
	
	void ModeSyasi( BOOL flag ){
		if(flag == true){
			vSmallWindowSyasi.set_visible(true);
		}else{
			vSmallWindowSyasi.set_visible(false);
		}
		vSmallWindowSyasi.set_enable_touch(flag);
	}
	
	/// <summary>
	/// Touch follows the visibility flag, and the commentary panel is only updated when showing.
	/// </summary>
	void ModeUnit( BOOL flag){
		if(flag == true){
			vSmallWindowUnit.set_visible(true);
			if( m_kaisetuPanel == true){
				vSmallWindowUnit.set_kaisetu_visible( true );
			}else{
				vSmallWindowUnit.set_kaisetu_visible(false);
			}
		}else{
			vSmallWindowUnit.set_visible(false);
		}
		vSmallWindowUnit.set_enable_touch(flag);
	}
	
	void ModeEngine( BOOL flag ){
	
		if(flag == true){
			vSmallWindowEngin.set_visible(true);
			if( m_kaisetuPanel == true){
				vSmallWindowEngin.set_kaisetu_visible( true );
			}else{
				vSmallWindowEngin.set_kaisetu_visible(false);
			}
		}else{
			vSmallWindowEngin.set_visible(false);
		}
		vSmallWindowEngin.set_enable_touch(flag);
	}
	void ModeWeapon( BOOL flag ){
	
		if(flag == true){
			vSmallWindowWeapon.set_visible(true);
			if( m_kaisetuPanel == true){
				vSmallWindowWeapon.set_kaisetu_visible( true );
			}else{
				vSmallWindowWeapon.set_kaisetu_visible(false);
			}
		}else{
			vSmallWindowWeapon.set_visible(false);
		}
		vSmallWindowWeapon.set_enable_touch(flag);
	}
	
	/// <summary>
	/// Hides the chassis window and disables its touch; while m_visible is true, its off button is
	/// shown and made touchable again.
	/// </summary>
	void eraseSyasi(){
		vSmallWindowSyasi.set_visible(false);
		vSmallWindowSyasi.set_enable_touch(false);
		
		if( m_visible ){
			vSmallWindowSyasi.draw__enable_off_btn();
		}
	}
	void eraseUnit(){
		vSmallWindowUnit.set_visible(false);
		vSmallWindowUnit.set_enable_touch(false);
		
		if( m_visible ){
			vSmallWindowUnit.draw__enable_off_btn();
		}
	}
	void eraseEngine(){
		vSmallWindowEngin.set_visible(false);
		vSmallWindowEngin.set_enable_touch(false);
		
		if( m_visible ){
			vSmallWindowEngin.draw__enable_off_btn();
		}
	}
	void eraseWeapon(){
		vSmallWindowWeapon.set_visible(false);
		vSmallWindowWeapon.set_enable_touch(false);
		
		if( m_visible ){
			vSmallWindowWeapon.draw__enable_off_btn();
		}
	}
	
	public BOOL is_info_visible( ){
		// Returns false until all four windows are created; after that it returns true if any of
		// them is visible, not only the window of the current mode.
		if( this.is_create() == false )	return false;
		return ( vSmallWindowWeapon.get_visible() || vSmallWindowSyasi.get_visible() || vSmallWindowEngin.get_visible()  || vSmallWindowUnit.get_visible() );
	}
	internal BOOL is_create(){
		// initialize must have run, since the four windows are read without null checks.
		return ( vSmallWindowEngin.is_create() && vSmallWindowSyasi.is_create() && vSmallWindowUnit.is_create() && vSmallWindowWeapon.is_create()  );
	}
};
