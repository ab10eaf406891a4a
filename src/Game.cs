/*
 * Runs game startup as one Start coroutine. It sets up the camera, waits for GameMain.Init, then
 * builds the download screen and garage background once the UI manager and cache loader report
 * done. It fades in, runs GL.m_server.DownloadCache at 60 fps with screen sleep off, fades out and
 * frees the screens. It then asks AGAPI whether a map is in progress, loads the saved map, and
 * changes to the Menu or Map scene. release is shared with _OnDestroy, so the screens are freed on
 * either path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Game : GlobalMonoBehaviour {
	public static CUiDownload		m_ui_download;
	public CUiGarageBGGarage		ui_garage;

	// awake から順番に初期化を走らせるので、ファイル展開/DL-API を Init を待って開始する、などが
	// 自由にできるように、シーン構成も含めて変更

	private IEnumerator Start () {
		Crittercism.LeaveBreadcrumb("Game.Start()");
		// カメラ情報を作る
		// PreloadScene にあった初期化処理
		camera.orthographic			= true;
		// Half the view height is 320 units, so the camera shows 640 units vertically.
		camera.orthographicSize		= 320.0f;
		camera.transform.position	= new Vector3( 0.0f, 0.0f, -2000.0f );
		
		// 内部初期化は、この初期化処理終了後でないとカメラが無効の為できない
		camera.nearClipPlane = 0.01f;
		camera.farClipPlane = 10000.0f;
		camera.depth = -1;							// 0 なら、ポップアップが出た時、そちらが優先される
		// Only objects on layer 22 are drawn by this camera.
		camera.cullingMask = 1 << 22;

        Crittercism.LeaveBreadcrumb("just after Partytrack init in Game scene");

		yield return StartCoroutine( GameMain.Init () );

		m_ui_download = new CUiDownload();
		m_ui_download.initialize();

		while( !CUiManager.is_create_end() ) {
			yield return 0;
		}
		ui_garage = new CUiGarageBGGarage();
		ui_garage.initialize();
		ui_garage.load();
		// create must wait until the cache loader has finished what load requested.
		while( !CUiCacheLoader.is_load_end() ) {
			yield return 0;
		}
		ui_garage.create();

		// 強制フェード明け？
		if( FadeManager.GetFadeOut() != 0 ) {	// フェードアウト中(フェードアウト状態)であれば
			FadeManager.FadeIn(7.5f);

			while( FadeManager.IsPlay() ) { yield return 0; }	// フェードアウト演出待ち
		}

		// 高速化は、ダウンロードの時のみ
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		yield return StartCoroutine( GL.m_server.DownloadCache() );

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.targetFrameRate = 30;

		FadeManager.FadeOut(7.5f);

		while( FadeManager.IsPlay() ) { yield return 0; }	// フェードアウト演出待ち

		// ダウンロード画面とガレージを解放
		release();

		// 別スレッドの展開中のファイルを取り込む。全ファイル取り込むまで、見守る
		yield return StartCoroutine( GL.m_server.DownloadCacheAfter() );

		//--------------------------------------------------------------
		// 個別マップを進行中かチェック
		bool map_check = false;
		int map_quest_id = -1;
		AGAPI.Context<AGMapStart> ctx = AGAPI.Map.CheckData();
		yield return StartCoroutine( ctx.WaitForAPI() );
		if( ctx.result == AGAPI.APIResult.Success &&
			GL.m_map.m_api != null ) {					// 中身につめられているか
			map_check = true;
			map_quest_id = GL.m_map.m_quest_id;	
		}
		// マップ情報を待避する
		GL.MapData temp_map = GL.m_map;

		// 初回ロード
		GL.LoadMap();

		// 初回時
		if( GL.m_map.m_init == false ) {
			// 個別マップチェックがなければ
			if( map_check == false ) {
				// ホームへ
				UT.ChangeScene( "Menu" );
			}
			else {
				// マップリストを取得する
				yield return StartCoroutine( AGAPI.Map.GetList().WaitForAPI() );	// Mapの外部リストの取得を待つ

				// 待避しておいた情報に書き換える
				GL.m_map = temp_map;

				// マップシーンへ
				UT.ChangeScene( "Map" );
			}
		}
		else {
			// 個別マップチェックがなければ(初期化はされている)
			if( map_check == false ) {
				// 個別マップ進行なしで、前回のデータがあるのでセーブを更新。起動/ダウンロード後描画から始まる
				GL.SaveMap( false );

				// ホームへ
				UT.ChangeScene( "Menu" );
			}
			else {
				// マップリストを取得する
				yield return StartCoroutine( AGAPI.Map.GetList().WaitForAPI() );	// Mapの外部リストの取得を待つ
				// map_check is already true in this branch. The saved map is replaced only when
				// the checked quest differs from the loaded one; otherwise the loaded map's stock
				// is pushed into UserWork.
				if( map_check && map_quest_id != -1 && map_quest_id != GL.m_map.m_quest_id ) {	// クエスト固有の進行データで、かつ進行中のマップではないかつ、チェック時点もからではない 
					// 待避しておいた情報に書き換える
					GL.m_map = temp_map;		// 初回時初期化ができてから行わないといけない
				}
				else {
					UserWork.OnUserAdmin( GL.m_map.m_map_user_admin, true );
					UserWork.OnFuel( GL.m_map.m_map_fuel );
					UserWork.OnPartsList( GL.m_map.m_map_parts.ToArray(), true );
					UserWork.OnItemList( GL.m_map.m_map_item.ToArray(), true );
					UserWork.OnCardList( GL.m_map.m_map_card, true );
				}

				// マップシーンへ
				UT.ChangeScene( "Map" );
			}
		}
		// Keeps the coroutine alive after the scene change has been requested.
		while( true ) {
			yield return 0;
		}
	}

	public override void _OnDestroy () {
		// Restores the sleep and frame-rate settings in case the object is destroyed during the
		// download phase.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
		Application.targetFrameRate = 30;
		release();
	}

	private void release() {
		// Each member is nulled after release, so calling this from both Start and _OnDestroy
		// releases each screen at most once.
		if( m_ui_download != null ) {
			m_ui_download.release();
			m_ui_download = null;
		}
		if( ui_garage != null ) {
			ui_garage.release();
			ui_garage = null;
		}
	}
}
