/*
 * Provides a modal slider dialog for choosing a rental amount between a minimum and a maximum,
 * read back through money_num. initialize sets the start value, the range, layer USER_2, a
 * dedicated camera and a gray fade, and must come before create, which reads those values. The
 * slider's position is its animation time: start_in_after freezes the animation, and SetNum clamps
 * the amount and moves the slider to match. In update, dragging sets the amount along a curve,
 * while holding button 481 or 482 steps it down or up with growing increments.
 */
using System;
using UnityEngine;

public class CUiGarageRentalMoney : CUiPrefab
{
	#region メンバー変数
	private enum eOBJECT_ID : int
	{
		WINDOW = 0,
		SLIDER,
		MAX
	};
	
	private enum eNUM_ID : int
	{
		NUM_KINGAKU = 0,						//現在の金額
		MAX,
	}
	
	private enum eTEXT_ID : int
	{
		TEXT_MIN_NUM = 0,						//数字
		TEXT_MAX_NUM,							//数字
		
		MAX,
	}

	private Camera			cameraUI_		= null;
	private TextureNum[]	cTextureNum		= new TextureNum[( int )eNUM_ID.MAX];
	private Text[]			cTextNum		= new Text[( int )eTEXT_ID.MAX];
	/// <summary>
	/// Current amount, clamped to the range min_ to max_ each time it passes through SetNum.
	/// </summary>
	private int				config_			= 0;
	/// <summary>
	/// Set when a touch lands on the slider handle and cleared on release. Dragging therefore
	/// continues even if the finger leaves the handle.
	/// </summary>
	private	bool			isPush			= false;					//スライダー長押し
	/// <summary>
	/// Hold-to-repeat state for the arrow buttons. cool_time_ counts steps at the current size,
	/// cool_time2_ holds the seconds until the next step, and ctDirct_ is the signed step size.
	/// </summary>
	private int             cool_time_      = 0;
	private	float			cool_time2_		= 0.0f;
	private	int				ctDirct_		= 0;
	/// <summary>
	/// Kept so that a message set before create is applied when create finds text_announce.
	/// </summary>
	private string			sztext			= string.Empty;				//文章テキスト
	#endregion
	
	public int money_num {
		get {return config_;}
	}

	#region パブリックメソッド
	#region Destructor
	//---------------
	//				|
	//	デストラクタ|
	//				|
	//---------------
	#endregion
	
	#region initialize
	//-----------
	//			 |
	//	初期化	 |
	//			 |
	//-----------
	public void initialize( int start, int min, int max )
	{
		CUiManager.add_prefab( this );							// !!! 呼ばないと管理対象にならず、開始されない
		
		set_layer(LAYER.USER_2);

		//各種初期化
		config_ = start;
		min_	= min;
		max_	= max;
		
		cameraUI_ = GL.AddCameraUiEx( " for SearchMoney" ,LAYER.USER_2 );		//オリジナルのカメラ設置
		FadeManager.PlayGray(3f, LAYER.USER_2, 10.0f);
	}
	#endregion
	
	#region Load
	//-------------------
	//					|
	//	データのロード	|
	//					|
	//-------------------
	public override void load()
	{
		CUiManager.load_file("rental_amount_dialog" , "textmesh");
	}
	#endregion
	
	#region Create
	//-----------------
	//				   |
	//  オブジェクト生成|
	//				   |
	//-----------------
	public override void create()
	{
		//プレハブを生成
		menu_prefab = CUiManager.create_object("rental_amount_dialog");
		
		//各パーツを、プレハブから取得
		//==============================================
		//表示物
		menu_object = new GameObject2[( int )eOBJECT_ID.MAX];
		menu_object[(int)eOBJECT_ID.WINDOW] = new GameObject2( menu_prefab.FindObject( "win_rental_slide" ) );
		menu_object[(int)eOBJECT_ID.SLIDER] = new GameObject2( menu_prefab.FindObject( "slidebar_rental" ) );

		//数字
		cTextureNum[( int )eNUM_ID.NUM_KINGAKU ]		= TextureNum.Find( menu_prefab , "kingaku_num" );
		SetNum( config_ );
		
		//テキスト情報
		cTextNum[( int )eTEXT_ID.TEXT_MIN_NUM]			= Text.Find( menu_prefab , "bar_under_mae" );
		cTextNum[( int )eTEXT_ID.TEXT_MAX_NUM]			= Text.Find( menu_prefab , "bar_under_ato" );
		
		cTextNum[( int )eTEXT_ID.TEXT_MIN_NUM].SetText( min_ );
		cTextNum[( int )eTEXT_ID.TEXT_MAX_NUM].SetText( max_ );
		Text.Find( menu_prefab , "text_announce" ).SetText( sztext );

		visible_object = new GameObject2[1];
		visible_object[0]	= menu_object[(int)eOBJECT_ID.SLIDER];
	}
	#endregion
	
	#region Release_After
	//--------------------
	//					 |
	//	解放 ( 後			 )|
	//					 |
	//--------------------
	public override void release_after()
	{
		CUiManager.remove_prefab( this );
		CUiManager.release_file( "rental_amount_dialog" );
		menu_prefab.Delete();
		
		GL.DeleteCameraEx( cameraUI_ );
		
		FadeManager.EndGray();
	}
	#endregion
	
	#region Start in
	//------------------
	//				   |
	//　開始 ( 前 )		|
	//				   |
	//------------------
	public override void start_in_before()
	{
		//出し入れの前
		menu_object[(int)eOBJECT_ID.SLIDER].StopAnim( false );
	}
	#endregion
	
	#region Start in after
	//-------------------
	//					|
	//　開始 ( 後		 )|
	//					|
	//-------------------
	public override void start_in_after()
	{
		//アニメーションをさせないように動かす
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimClip( null , false );
		// With the animation frozen, SetSliderPosition moves the handle only by setting the
		// animation time.
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimTime( 0.0f );
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimSpeed( 0.0f );
		
		// Reapplied after freezing so the handle matches the current amount.
		SetNum( config_ );
		
	}
	#endregion
	
	#region Update
	//----------------
	//				 |
	//　更新		 |
	//				 |
	//----------------
	public override void update()
	{
		#region タッチ処理
		//---------------------
		//					  |
		//　スライダーの処理  |
		//					  |
		//---------------------
		
		//---------------------------
		//							|
		//	スライダー摘み			|
		//							|
		//---------------------------
		if( InputManager.IsTouch() )
		{		
			UnityEngine.GameObject touch_object = InputManager.GetTouchObj();						//オブジェクトを取る。
			if( touch_object != null ){
				// Only the handle's collider starts a drag.
				if( touch_object.name == "T_slidebar_rental" ){										
					SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);			
					isPush	= true;
				}
			}
		}


		if( InputManager.IsRelease(true) && isPush ){															//リリースさせる。
			isPush	= false;
		}
		
		if( isPush ){
			float pos_x = 0.0f , pos_y = 0.0f;
			InputManager.GetKeepPos( ref pos_x , ref pos_y , InputManager.POS_MODE.LU_TO_RD );
			
			float distance = 530f;										//移動量
			// Touch x is measured from the bar's left end and divided by its 530-unit length. For
			// example, x = 562.69 gives 265 / 530 = 0.5. Positions beyond the bar clamp to 0 or 1.
			pos_x -= 297.69232f;									//スライダー左端の位置
			float par = pos_x / distance;						//距離から、0.?のような0〜1という値を取る
			
			if( par < 0.0f ){par = 0.0f;}
			if( 1.0f < par  ){par = 1.0f;}
			SetSliderValue( par );																//タッチした位置の割合から金額を決める
			
		}
		
		#endregion
		
		#region ボタン
		switch( InputManager.GetTouchBtnId() )
		{
		case 0:		//リリース
			break;
		// 481 steps down and 482 steps up while held. On the touch frame the timing resets, so one
		// step happens at once and the next waits 0.5 s. After that a step comes every 0.125 s,
		// and every 19 steps the size grows tenfold until it reaches 1000 (1, 10, 100, 1000).
		case 481:
		case 482:
			if( InputManager.IsTouch() ) {SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);}
				if ( InputManager.IsTouch() ){
					cool_time2_	= 0;
					ctDirct_	= 1;
					if ( InputManager.GetTouchBtnId() == 481 ) {
						ctDirct_ = -1;
					}
					cool_time_ = 0;
				}
				cool_time2_		-=Time.deltaTime;
				
				// The loop catches up when a frame lasts longer than 0.125 s, so several steps can
				// land in one frame. config_ may leave the range inside the loop, but SetNum
				// clamps it afterwards.
				while ( cool_time2_ <= 0.0f ){
					config_ += ctDirct_;
					if ( ( ++cool_time_ ) >= 19 ){
						cool_time_		= 0;
						if ( System.Math.Abs( ctDirct_ ) < 1000 )			//1000を超えたら、加算値を変更しない。10、100、1000を加算対象にする。
							ctDirct_	*= 10;
					}
					
					cool_time2_	+= 0.125f;
					if( InputManager.IsTouch() )		//連打措置
						cool_time2_ = 0.5f ;
				}
				SetNum( config_ );		
			break;
		}
		#endregion
	}

	private void SetSliderValue( float par )							//スライダー
	{
		// The power curve gives fine control near the minimum. For example, par 0.5 gives about
		// 0.1, so with a range of 0 to 1000 the amount is 100.
		par = (float)System.Math.Pow( par , 3.321899890899658f);
		
		double num = ( max_ - min_ ) * par ;				//実際の値
		num = System.Math.Round( num );						//四捨五入。
		
		SetNum( min_ + ( int )num );
		
	}
	
	private void SetNum( int num )
	{
		// Clamps, stores and displays the amount, then returns before the slider math when min_
		// equals max_, which would otherwise divide by zero.
		if ( num < min_ ){	num	= min_;		}
		if ( max_ < num ){	num	= max_;		}
		config_	= num;
	
		cTextureNum[( int )eNUM_ID.NUM_KINGAKU].SetNum( num );
		
		if ( min_ == max_ ){										//上限と下限が同じな時は、ずらせない。
			return ;
		}
		
		int val_t = num - min_;										//最小値を０として扱う。
		int val_d = max_ - min_;
		float par = (float)val_t / (float)val_d;					//切り出し地点が最大値と最小値のどちらに近いか
		
		// 0.30103 × 3.3219 ≈ 1, so this curve undoes SetSliderValue's. An amount of 100 in 0 to
		// 1000 gives 0.1, and raising that to 0.30103 gives about 0.5, the middle of the bar.
		par = (float)System.Math.Pow( par , 0.30103254318237305f );
		
		SetSliderPosition( par );
	}

	private void SetSliderPosition( float par )							//スライダーを移動させる
	{
		float last_time = menu_object[(int)eOBJECT_ID.SLIDER].GetAnimLastTime();
		// The slider position is a fraction of the clip length, where par 0 is the clip's start
		// and 1 is its end.
		float time = last_time * par;
		menu_object[(int)eOBJECT_ID.SLIDER].SetAnimTime( time );
	}
	
	private	int		min_;
	private	int		max_;

	#endregion

	//---------------------
	//					  |
	//	メッセージを変更  |
	//					  |
	//---------------------
	public void set_message( string str )
	{
		sztext = str;
		
		if( menu_prefab != null ){
			Text.Find( menu_prefab , "text_announce" ).SetText( sztext );
		}
		
	}
	#endregion
	}
