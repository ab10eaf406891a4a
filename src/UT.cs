/*
 * Shared static helpers. They build resource paths ending in zero-padded numbers, some looking the
 * number up first through GDCItemData or valnetor.GDChara, and wrap Resources loading. Others
 * toggle renderers, colliders, layers and UVs by walking a GameObject's children, letterbox
 * cameras to a 1136x640 layout, and change scene after clearing UI, cache, camera, input and
 * server state. The rest cover distance, clamp and wrap math, byte readers that advance a shared
 * position, screen capture and array factories.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

//汎用関数
public static class UT
{
	//ライブラリパス
	public static string LibraryPath { get { return UserIO.documentPath; } }
	//クリスタルライブラリパス
	public static string CrystalLibraryPath { get { return LibraryPath + "Assets/"; } }

	//2D　キャラクターパス取得用（フル2体目画像）
	public static string GetChara2DPath( int col_idx )
	{
		// D3 pads to at least three digits, e.g. 7 gives chara_full007; larger numbers are not
		// cut.
		return "ui_tex/chara2D/chara_full" + string.Format("{0:D3}", col_idx);
	}

	//カットイン画像のパス取得用
	public static string GetCharaCutinPath( int idx )
	{
		return "ui_tex/chara_cutin/cutin_skill_" + string.Format("{0:D2}", idx);
	}

	//大きいカード取得用
	public static string GetCardBigPath( int data_id )
	{
		// The data id is first resolved to its icon number, so this equals GetCardBigPath2 of that
		// icon.
		return "ui_tex/tex_card/card_big" + string.Format("{0:D3}", new GDCItemData( data_id ).GetSM_DOUGU().icon);
	}
	//data_idからカードバス取得用（使う方はこっち）
	public static string GetCardBigPath2( int icon_id )
	{
		return "ui_tex/tex_card/card_big" + string.Format("{0:D3}", icon_id);
	}
	//prefab用（id直接指定）
	public static string GetCardBigPath3( int model_id )
	{
		// Returns a bare name with no folder, for lookups inside prefabs.
		return "card_big" + string.Format("{0:D3}", model_id);
	}
	//prefab用（data_id）
	public static string GetCardBigPath4( int data_id )
	{
		return "card_big" + string.Format("{0:D3}", new GDCItemData(data_id).GetSM_DOUGU().icon);
	}

	//小さいカード取得用
	public static string GetCardSmallPath( int data_id )
	{
		return "ui_tex/tex_card/card_small" + string.Format("{0:D3}", new GDCItemData( data_id ).GetSM_DOUGU().icon);
	}
	//data_idからカードバス取得用（使う方はこっち）
	public static string GetCardSmallPath2( int icon_id )
	{
		return "ui_tex/tex_card/card_small" + string.Format("{0:D3}", icon_id);
	}
	//prefab用（data_id）
	public static string GetCardSmallPath4( int data_id )
	{
		return "card_small" + string.Format("{0:D3}", new GDCItemData(data_id).GetSM_DOUGU().icon);
	}

	//車体取得用
	public static string GetSyasiPath( int data_id )
	{
		// Chassis icons pad to two digits, e.g. model 3 gives icon_chassis03.
		return "ui_tex/tex_icon_chassis/icon_chassis" + string.Format("{0:D2}", new GDCItemData(data_id).GetST_SYASI().Model());
	}
	//model_inからカード取得用
	public static string GetSyasiPath2( int model_id )
	{
		return "ui_tex/tex_icon_chassis/icon_chassis" + string.Format("{0:D2}", model_id);
	}

	//武器取得用
	public static string GetCUnitPath( int data_id )
	{
		// Four-digit padding, e.g. model 12 gives icon_cunit0012.
		return "ui_tex/tex_icon_cunit/icon_cunit" + string.Format("{0:D4}", new GDCItemData(data_id).GetST_CUNIT().model);
	}
	public static string GetCUnitPath2( int model_id )
	{
		return "ui_tex/tex_icon_cunit/icon_cunit" + string.Format("{0:D4}", model_id);
	}

	//エンジン取得用
	public static string GetEnginePath( int data_id )
	{
		return "ui_tex/tex_icon_engine/icon_engine" + string.Format("{0:D4}", new GDCItemData(data_id).GetST_ENGINE().model);
	}
	public static string GetEnginePath2( int model_id )
	{
		return "ui_tex/tex_icon_engine/icon_engine" + string.Format("{0:D4}", model_id);
	}

	//パーツ取得用
	public static string GetPartsPath( int data_id )
	{
		return "ui_tex/tex_icon_parts/icon_parts" + string.Format("{0:D4}", new GDCItemData(data_id).GetST_HEIKI().model);
	}
	public static string GetPartsPath2( int model_id )
	{
		return "ui_tex/tex_icon_parts/icon_parts" + string.Format("{0:D4}", model_id);
	}

	//キャラアイコン用
	public static string GetCharaBigPath( int character_id )
	{
		return "ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", new valnetor.GDChara( character_id ).Picture );
	}
	public static string GetCharaBigPath2( int model_id )
	{
		return "ui_tex/tex_icon_chara/icon_charabig" + string.Format("{0:D3}", model_id);
	}
	//prefab用（id直指定）
	public static string GetCharaBigPath3( int model_id )
	{
		return "icon_charabig" + string.Format("{0:D3}", model_id);
	}

	//キャラリスト画像取得用
	public static string GetCharaListPath( int data_id )
	{
		return "ui_tex/tex_icon_chara_alpha_s/icon_charalist" + string.Format("{0:D3}", new valnetor.GDChara( data_id ).Picture );
	}
	//data_idからカードバス取得用（使う方はこっち）
	public static string GetCharaListPath2( int model_id )
	{
		return "ui_tex/tex_icon_chara_alpha_s/icon_charalist" + string.Format("{0:D3}", model_id);
	}

	//マップ背景絵画像取得用
	public static string GetMapBgPath( int idx )
	{
		return "ui_tex/map_bg/bg" + string.Format("{0:D2}", idx);
	}

	//機甲兵フレンド通知アイコン
	public static string GetFriendCharaPath( int chara_id )
	{
		return "ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + string.Format("{0:D3}", new valnetor.GDChara(chara_id).Picture);
	}
	public static string GetFriendCharaPath2( int model_id )
	{
		return "ui_tex/tex_icon_chara_alpha_l/icon_friend_chara" + string.Format("{0:D3}",model_id);
	}

	public static string GetItemPath( int data_id )
	{
		return "ui_tex/tex_icon_item/icon_item" + string.Format("{0:D3}", new GDCItemData(data_id).GetSM_DOUGU().icon);
	}
	public static string GetItemPath2(int model_id )
	{
		return "ui_tex/tex_icon_item/icon_item" + string.Format("{0:D3}",model_id );
	}
	public static float DEG_RAD( float iDeg ) { return ( iDeg * Mathf.Deg2Rad ); }
	public static float RAD_DEG( float iRad ) { return (float)( iRad * 180.0 / Math.PI ); }

	// 2014.1.17 型制限警告対応
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	public static T Load<T>( string path, Type type = null ) where T : class
	{
		// With no type, T itself is the load filter. Otherwise the given type filters, and the
		// result is cast to T, which gives null when the asset is not a T.
		if ( type == null )
		{
			return Resources.Load( path, typeof(T) ) as T;
		}
		return Resources.Load( path, type ) as T;
	}
	public static Texture2D LoadTexture(string path )
	{
		return Resources.Load( path, typeof(Texture2D) ) as Texture2D;
	}

	public static string SFN( string str )
	{
		// Appends the last path segment to the path, e.g. "a/b" becomes "a/b/b".
		return str + "/" + Path.GetFileName( str );
	}

	//更新で使う際はこっち使う（処理落ちしても各フレーム処理が変わらない）
	//スピードをはかるのでdeltaTimeを使用しています。
	//目安で３０ｆｐｓとしてある。
	public static float f( float num )
	{
		// Scales a per-frame amount tuned for 30 fps by the real frame time. At 60 fps deltaTime
		// is about 0.0167, so f(2) gives about 1, keeping the rate per second the same.
		return num * (Time.deltaTime * 30.0f);
	}
	
	public static Vector3 f( Vector3 num )
	{
		return num * (Time.deltaTime * 30.0f);
	}

	//GameObjectのレンダラーを触る
	public static void SetRenderEnabled( GameObject obj, string name, bool flg )
	{
		// Only the first renderer with that name is changed.
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		foreach( Renderer render in renderers )
		{
			if( render.name == name )
			{
				render.enabled = flg;
				break;	// IDは固有なので一つ見つかったら終わり。
			}
		}
	}
	//指定したレンダラーだけを表示・非表示
	public static void SetRenderEnabled( GameObject obj, string[] names, bool flg )
	{
		int count = names.Length;									//配列数
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();	//obj内のレンダラーを取って
		// Unlike the single-name version, every matching renderer is changed.
		foreach( Renderer render in renderers )
		{
			string name = render.name;							//レンダラー内の名前を取って
			for( int i=0; i<count; i++ )
			{
				if( name == names[i] )							//名前を調べて
				{
					render.enabled = flg;
				}
			}
		}
	}

	//プレハブ内の特定のレンダラーを非表示にする
	public static void SetObjRenderEnabled( GameObject prefab_obj, string obj_name, bool flg )
	{
		// Stops at the first object with the name, but changes every renderer in it and below it.
		Transform[] trans = prefab_obj.GetComponentsInChildren<Transform>();
		foreach( Transform tran in trans )
		{
			GameObject obj = tran.gameObject;
			if( obj.name == obj_name )
			{
				Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
				foreach( Renderer render in renderers )
				{
					render.enabled = flg;
				}
				break;	// IDは固有なので一つ見つかったら終わり。
			}
		}
	}
	//プレハブ内の特定のレンダラーを表示・非表示
	public static void SetObjRenderEnabled( GameObject prefab_obj, string[] obj_names, bool flg )
	{
		int count = obj_names.Length;							//配列数
		Transform[] trans = prefab_obj.GetComponentsInChildren<Transform>();
		foreach( Transform tran in trans )
		{
			GameObject obj = tran.gameObject;					//obj内のレンダラーを取って
			string name = obj.name;							//レンダラー内の名前を取って
			for( int i=0; i<count; i++ )
			{
				if( name == obj_names[i] )						//名前を調べて
				{
					foreach( Renderer render in obj.GetComponentsInChildren<Renderer>() )
					{
						render.enabled = flg;
					}
				}
			}
		}
	}
	
	public static void SetCameraAspect( Camera cam ) { cam.rect = _CalcAspectRect( 1136.0f, 640.0f ); }
	
	/// <summary>
	/// Fits the layout ratio inside the screen as a normalized viewport. Layout 640/1136 is about
	/// 0.563. On a 1024x768 screen the ratio 0.75 is larger, so the height becomes 0.563/0.75,
	/// about 0.751, centered with y about 0.125 (bars above and below). A screen ratio under 0.563
	/// gives bars at the sides instead.
	/// </summary>
	private static Rect _CalcAspectRect( float layout_w, float layout_h )
	{
		Rect r;
		float s_ratio = layout_h / layout_w;										//画面　
		float d_ratio = (float)Screen.height / (float)Screen.width;					//デバイス
		
		if( s_ratio > d_ratio)
		{
			float w = d_ratio / s_ratio;
			r = new Rect( ( 1.0f - w ) * 0.5f, 0.0f, w, 1.0f);
		} else
		{
			float h = s_ratio / d_ratio;
			r = new Rect( 0.0f, ( 1.0f - h ) * 0.5f, 1.0f, h);
		}
		return r;
	}
	
	//シーン切り替え
	public static void ChangeScene( string scene_name ,  bool chache_delete = false )
	{
		// UI prefabs, cache, camera and input are dropped before UnloadUnusedAssets, so their
		// assets can count as unused; the level load comes last.
		CUiManager.change_scene_delete();
		CUiCacheLoader.change_scene_delete();
		GL.DeleteCameraEx(null);
		InputManager.Clear();

		GL.m_tex_unload = false;
		GL.m_tex_unload_cnt = 0;
		GL.m_server.Clear();

		Resources.UnloadUnusedAssets();

		if( chache_delete )
		{
			GL.ClearCache();
		}
		
		Application.LoadLevel(scene_name);
	}
	
	//現在のシーン名取得
	public static string GetSceneName()
	{
		return Application.loadedLevelName;
	}

	//文字列探索
	public static string GetSearchStr( string s, string start_tag, string end_tag )
	{
		// Returns the text between the first start_tag and the next end_tag after it, or null if
		// either is missing. E.g. "a<b>c</b>" with "<b>" and "</b>": start 1+3=4, end found at 5,
		// length 1, giving "c".
		int start_idx = s.IndexOf( start_tag );
		if( start_idx >= 0 )
		{
			start_idx += start_tag.Length;
			int end_idx = s.IndexOf( end_tag, start_idx ) - start_idx;
			if( end_idx >= 0 ) return s.Substring( start_idx, end_idx );
		}
		return null;
	}
	
	//距離計算
	public static float CalcDistance( Vector3 v1, Vector3 v2 )
	{
		float x = (v2.x-v1.x);
		float y = (v2.y-v1.y);
		float z = (v2.z-v1.z);
		return (float)Math.Sqrt( x*x + y*y + z*z );
	}
	
	//距離計算( XZ平面 )
	public static float CalcDistanceXZ( Vector3 v1, Vector3 v2 )
	{
		// Ignores height, measuring on the ground plane only.
		float x = (v2.x-v1.x);
		float z = (v2.z-v1.z);
		return (float)Math.Sqrt( x*x + z*z );
	}
	
	//距離計算
	public static float CalcDistance2( float v1_x, float v1_y, float v2_x, float v2_y )
	{
		float x = ( v2_x - v1_x );
		float y = ( v2_y - v1_y );
		return (float)Math.Sqrt( x*x + y*y );
	}
	
	//アセットバンドルパス指定
	public static string GetAssetBundlePath( string iStr )
	{
		// Builds a jar URL into the archive at Application.dataPath, e.g. "ui" becomes that path
		// plus "!/assets/ui.aab".
		iStr = "jar:file://" + Application.dataPath + "!/assets/" + iStr + ".aab";
		return iStr;
	}
	
	//アニメクリップチェック
	public static bool IsAnimClip( GameObject obj, string iStr )
	{
		Animation aAnim = obj.animation;
		if( aAnim != null )		//アニメーションを持ってれば
		{
			foreach( AnimationState aState in aAnim )		//アニメーションの中から
			{
				if( aState.name == iStr ) return true;	//一致してればtrue
			}
		}
		return false;
	}
	
	//アニメクリップチェック
	public static bool IsAnimClip( Animation iAnim, string iStr )
	{
		if( iAnim != null )
		{
			foreach( AnimationState aState in iAnim )		//アニメーションの中から
			{
				if( aState.name == iStr ) return true;	//一致してればtrue
			}
		}
		return false;
	}
	
	//テクスチャのUVを変更
	public static void SetUV( GameObject obj, Vector2 pos )
	{
		// pos is in pixels and is divided by each texture's size to give a normalized offset, e.g.
		// 64,0 on a 256-wide texture gives 0.25. Every material with a main texture is shifted.
		string value = "_MainTex";
		foreach( Renderer render in obj.GetComponentsInChildren<Renderer>() )
		{
			foreach( Material mat in render.materials )
			{
				if( mat.HasProperty(value) ) 
				{
					Texture tex = mat.GetTexture(value);
					if( tex != null ) {
						Vector2 _pos = pos;
						_pos.x /= tex.width;
						_pos.y /= tex.height;
						mat.SetTextureOffset(value, _pos);
					}
				}
			}
		}
	}
	
	//表示非表示切り替え
	public static void SetVisible( GameObject obj, bool mode )
	{
		foreach( Renderer render in obj.GetComponentsInChildren<Renderer>() )
		{
			render.enabled = mode;
		}
	}
	
	//テクスチャセット
	public static void SetTexture( GameObject obj, Texture2D texture )
	{
		obj.renderer.material.mainTexture = texture;
		// Flags that a texture was swapped; ChangeScene resets this flag and its counter.
		GL.m_tex_unload = true;		//テクスチャ変えたときにGC呼ぶ用
	}

	//レイヤー変更
	public static void SetLayer (GameObject obj, LAYER lay)
	{
		int l = (int)lay;
		//自分のレイヤー変更
		obj.layer = l;
		//自分の子孫オブジェクトのレイヤーを変更
		foreach (Transform t in obj.GetCompChild<Transform>()) {
			t.gameObject.layer = l;
		}
	}

	//Z座標を変えて重なる順番を変える
	public static void SetPosZ ( GameObject obj, float pos_z )
	{
		Vector3 pos = obj.transform.position;
		pos.z = pos_z;
		obj.transform.position = pos;
	}

	//タッチが入るかどうか
	public static void SetTouchEnabled( GameObject obj, bool flg )
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		foreach( Renderer render in renderers )
		{
			// Only renderers named with the "T_" prefix are touch targets; those without a
			// BoxCollider are skipped.
			if( render.name.StartsWith("T_") )
			{
				BoxCollider coll = render.gameObject.GetComponent<BoxCollider>();
				if( coll != null ) coll.enabled = flg;
			}
		}
	}
	
	//x方向の大きさ変更
	public static void SetSclX( GameObject obj, float num )
	{
		if( obj.transform != null ) {
			Vector3 scale = obj.transform.localScale;
			scale.x = num;
			obj.transform.localScale = scale;
		}
	}

	//指定した範囲で値を制限する
	public static float Clamp( float inNum, float inMinMax )
	{
		// One bound acts as a maximum or a minimum by its sign: positive caps from above, zero or
		// negative caps from below. E.g. Clamp(5,3)=3, Clamp(-5,-3)=-3, Clamp(1,-3)=1.
		if( inMinMax <= 0 ) {													//inMinMaxが0以下なら
			if( inNum < inMinMax ) inNum = inMinMax;							//inMinMax以下ならinMinMaxを代入する
		} else {																//0より大きいなら
			if( inNum > inMinMax ) inNum = inMinMax;							//inMinMax(max)以上なら（maxの値の)inMinMax引数を代入する
		}
		return inNum;
	}
	
	internal static int Repeat( int inNum, int inMin, int inMax )
	{
		// Wraps into [inMin, inMax) by whole periods, e.g. Repeat(-1,0,4)=3 and Repeat(9,0,4)=1.
		// The loops end only when inMax is above inMin.
		int aSize = inMax - inMin;
		while( inNum < inMin ) {
			inNum += aSize;
		}
		while( inNum >= inMax ) {
			inNum -= aSize;
		}
		return inNum;
	}
	
	internal static float Repeat( float inNum, float inMin, float inMax )
	{
		float aSize = inMax - inMin;
		while( inNum < inMin ) {
			inNum += aSize;
		}
		while( inNum >= inMax ) {
			inNum -= aSize;
		}
		return inNum;
	}
	
	public static void GetByteStr( byte[] byte_array, ref int pos, out string value )
	{
		// Reads a zero-terminated UTF-8 string at pos and leaves pos just past the terminator. The
		// buffer holds the zero byte, but count leaves it out of decoding. E.g. bytes 41 42 00 at
		// pos 0 give "AB" and pos 3.
		int start_pos = pos;
		byte[] byte_str;
		while( true )
		{
			if( byte_array[pos++] == 0 ) break;
		}
		byte_str = new byte[ pos - start_pos ];
		int count = 0;
		pos = start_pos;
		while( true )
		{
			byte_str[count] = byte_array[pos++];
			if( byte_str[count] == 0 ) break;
			count++;
		}
		value = System.Text.Encoding.UTF8.GetString( byte_str, 0, count );
	}
	
	public static void GetByteInt( byte[] byte_array, ref int pos, ref int value )
	{
		// Four bytes from pos are read by BitConverter in the platform's byte order; pos then
		// moves by 4.
		byte[] int_value = new byte[4];
		for( int i=0; i<4; i++ ) { int_value[i] = byte_array[pos+i]; }
		value = BitConverter.ToInt32( int_value, 0 );
		pos += 4;
	}
	
	public static void GetByteShort( byte[] byte_array, ref int pos, ref Int16 value )
	{
		byte[] short_value = new byte[2];
		for( int i=0; i<2; i++ ) { short_value[i] = byte_array[pos+i]; }
		value = BitConverter.ToInt16( short_value, 0 );
		pos += 2;
	}
	
	public static void GetByteUShort( byte[] byte_array, ref int pos, ref UInt16 value )
	{
		byte[] short_value = new byte[2];
		for( int i=0; i<2; i++ ) { short_value[i] = byte_array[pos+i]; }
		value = BitConverter.ToUInt16( short_value, 0 );
		pos += 2;
	}
	
	public static void GetByte( byte[] byte_array, ref int pos, ref byte value )
	{
		value = byte_array[pos];
		pos++;
	}
	
	//タッチ判定を付ける
	public static void AddTouchCollider( GameObject obj )
	{
		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		foreach( Renderer render in renderers )
		{
			if( render.name.StartsWith("T_") )
			{
				GameObject touch_obj = render.gameObject;
				// The check keeps repeated calls from stacking colliders.
				if( touch_obj.GetComponent<BoxCollider>() == null )
				{
					touch_obj.AddComponent<BoxCollider>();
				}
			}
		}
	}

	//スクリーンキャプチャーの処理
	public static Texture2D Capture(int _x = 0, int _y = 0)
	{
		// ReadPixels copies from the active render target. With _x and _y both zero the full
		// capture is returned; otherwise it is resampled into an _x by _y texture.
		int screenX = Screen.width;
		int screenY = Screen.height;
		Texture2D snap = new Texture2D(screenX + 1, screenY, TextureFormat.RGB24, false);
		snap.ReadPixels(new Rect(0, 0, screenX, screenY), 0, 0, false);

		//切り出しサイズ指定
		if (_x == 0 && _y == 0) {
			snap.filterMode = FilterMode.Point;
			snap.Apply();
		} else {
			float liner = _x;
			float col = _y;
			Texture2D snap2 = new Texture2D((int)liner, (int)col, TextureFormat.RGB24, false);

			// Both factors reduce to 1/liner and 1/col, the UV step per output pixel; for _x=100
			// each column advances 0.01 across the capture.
			float span_X = 1.0f / snap.width * ((float)snap.width / liner);
			float span_Y = 1.0f / snap.height * ((float)snap.height / col);

			Color[] c = snap2.GetPixels(0);
			for (int i = 0, e = c.Length; i < e; i++)
			{
				float x_pos = (float)i;
				// Index i maps to column i % liner and row floor(i / liner), sampled bilinearly at
				// those UVs.
				c[i] = snap.GetPixelBilinear(span_X * ((float)(x_pos % liner)), span_Y * ((float)Mathf.Floor(x_pos / liner)));
			}
			snap2.SetPixels(c, 0);
			snap2.filterMode = FilterMode.Point;
			snap2.Apply();
			snap = snap2;
		}
		return snap;
	}

	//アニメーション中の名前を取得
	//アニメーションが重なってたら、再生率が一番大きい名前を返す
	//なかったらnull
	public static string GetAnimPlayName( Animation iAnim )
	{
		string iName = null;
		if( iAnim != null ) {
			// Starting below zero lets the first enabled state win; a later state must have a
			// strictly larger weight, so ties keep the earlier name.
			float aWeight = -1;
			foreach( AnimationState aState in iAnim ) {
				if( aState.enabled ) {							//再生中なら
					if( aState.weight > aWeight ) {				//これまでの再生率より大きければ
						iName = aState.name;					//名前を取って再生率を取る
						aWeight = aState.weight;
					}
				}
			}
		}
		return iName;
	}
	

	//子オブジェクトのコンポーネント取得
	//---自分自身を除いた子以下のオブジェクトのコンポーネントを返す関数
	public static T[] GetCompChild<T>( this GameObject obj ) where T : Component {
		var list = new System.Collections.Generic.List<T>();
		foreach (T t in obj.GetComponentsInChildren<T>())
		{
			if (obj != t.gameObject)
				list.Add(t);
		}
		return list.ToArray();
	}

	// 2014.1.17 型制限警告対応
	/*/////////////////////////
	//配列生成用 ここから
	/*/////////////////////////
	[System.Reflection.ObfuscationAttribute(Exclude = true)]
	private static T ctorCaller<T>( int i ) where T : new() { T value = default(T); return value != null ? value : new T(); }
	
	/// <summary>
	/// Each slot gets its value from ctorCaller: for value types default(T) is not null and is used
	/// as is, for reference types a new T is built per slot.
	/// </summary>
	public static T[] CreateArray<T>( int inCount ) where T : new() { return CreateArray<T>( inCount, ctorCaller<T> ); }
	
	public static T[] CreateArray<T>( int inCount, T inInitialValue )
	{
		// The lambda returns the same value for every slot, so with a reference type all slots
		// share one object.
		T inInitialValueTmp = inInitialValue;
		return CreateArray<T>( inCount, (int iIdx) => inInitialValueTmp );
	}
	
	public static T[] CreateArray<T>( int inCount, Func<int,T> inFactory )
	{
		T[] aArry = new T[inCount];
		for( int i=0; i<inCount; i++ )
			aArry[i] = inFactory(i);
		return aArry;
	}
	/*/////////////////////////
	//配列生成用 ここまで
	/*/////////////////////////
	
	//クローンを作成
	public static T Clone<T>( T iOriginal ) where T : ICloneable
	{
		return (T)iOriginal.Clone();
	}

	//数値を指定した桁数の全角文字列に変換
	public static string itos_zen( int num, int digit )
	{
		string[] table = { " 0123456789", "\u3000０１２３４５６７８９" };
		// Right-aligns num in digit characters, then swaps the ASCII space and digits for
		// full-width forms, e.g. (42,4) gives two full-width spaces then ４２. A minus sign is not
		// in the table and stays half-width.
		string str = string.Format( "{0," + digit + "}", num );
		for( int i=0; i<table[0].Length; i++ )
		{
			str = str.Replace( table[0][i], table[1][i] );
		}
		return str;
	}

	//レアリティからテクスチャ番号を取得
	public static int GetRareTexIdx( int rare )
	{
		// Rarity 0 maps to texture 1 and rarity 1 to texture 5; any other value is used unchanged.
		switch( rare )
		{
		case 0:		return 1;
		case 1:		return 5;
		default:	return rare;
		}
	}
}
