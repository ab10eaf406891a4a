/*
 * Downloads and caches game resources from the resource server: asset bundles through Unity's WWW
 * cache, and WebP images as loose files or packed files. DownloadCache compares the locally saved
 * catalogs with the server catalogs and fetches changed entries. Bundles that are currently held
 * in memory are deferred to DownloadCacheAfter. Loader coroutines return results through shared
 * fields (m_obj, m_tex, m_bytes, m_text) that callers read with the Get methods after the
 * coroutine ends, so a later load overwrites an earlier one. The Multi loaders use fixed LOAD_MAX
 * slot arrays that GetObjMulti and GetTexMulti empty, and a timeout or non-404 error sends control
 * to Reset, which shows one dialog and returns to the Title scene.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebP;


/// <summary>
/// Holds all download state for one instance; every coroutine is started through GL.StartCoroutine
/// and shares the fields below.
/// </summary>
public class Server
{
	// sync max
	public const int LOAD_MAX = 12;


	private const int BUNDLE_SAVE_STEP = 0;

	// DL timeout
	private const float DL_TIME_OUT = 30.0f;
	

	// Android bundle URL (相対パスのみ)
	private const string BUNDLE_URL_ANDROID = "asset_bundle/android/";

	// WEBPパックファイル用
	public const string PACK_BASE = "pwebp";
	/// <summary>
	/// Extension of a packed WebP file; DownloadCache picks it for catalog entries with a non-zero
	/// m_crc and uses ".webp" otherwise.
	/// </summary>
	public const string PACK_WEBP = ".pwebp";

	// キャッシュ保存用キー
	private const string CACHE_KEY = "CACHE_KEY_PLACEHOLDER";

	// AssetBundleデータ格納用 Android only
	private List <AssetBundleData> m_ab_list = null;

	// WEBPパックデータ格納用
	private List <PackWebpData> m_pw_list = null;

	/// <summary>
	/// Result of LoadCacheObj or LoadCacheObjNotIns, read with GetObj once the coroutine has
	/// finished.
	/// </summary>
	private GameObject m_obj = null;
	/// <summary>
	/// Result of LoadCacheTex and LoadCacheTexWebp, and the value UpdateLoadQueue hands to each
	/// queued callback; the Multi texture loaders reset it to null.
	/// </summary>
	private Texture2D m_tex = null;
	/// <summary>
	/// Set by DownloadBytes; it is null after an error because the method clears it before the
	/// download starts.
	/// </summary>
	private byte[] m_bytes = null;
	/// <summary>
	/// Set by DownloadText; DownloadCache parses it right after each catalog fetch because the next
	/// fetch replaces it.
	/// </summary>
	private string m_text = null;
	/// <summary>
	/// Object slots: a slot is free when its entry here is null, and m_obj_multi_name holds the key
	/// that GetObjMulti matches.
	/// </summary>
	private GameObject[] m_obj_multi = new GameObject [LOAD_MAX];
	private string[] m_obj_multi_name = new string [LOAD_MAX];
	/// <summary>
	/// Wait value that GetObjMulti copies out through its ref parameter; the loaders in this class
	/// always store 0.
	/// </summary>
	private int[] m_obj_multi_wait = new int [LOAD_MAX];
	/// <summary>
	/// Texture slots, keyed by pack name rather than texture name, so GetTexMulti returns the
	/// lowest-index slot for a pack.
	/// </summary>
	private Texture2D[] m_tex_multi = new Texture2D [LOAD_MAX];
	private string[] m_tex_multi_pack = new string [LOAD_MAX];
	private int[] m_tex_multi_wait = new int [LOAD_MAX];

	private CatalogData m_catalog_data = null;

	/// <summary>
	/// Set by the first Reset so that later failures don't open a second dialog; only Clear sets it
	/// back to false.
	/// </summary>
	private bool m_error_dialog = false;

	/// <summary>
	/// Bundles with a newer server version that were loaded in memory during DownloadCache, kept
	/// for DownloadCacheAfter.
	/// </summary>
	private List <DownloadLeakage> m_leakage_list = null;

	/// <summary>
	/// The head item stays queued while it loads and until its callback returns, so a Count of 1
	/// after Enqueue means no runner is active.
	/// </summary>
	private Queue<LoadQueueItem> m_load_queue = new Queue<LoadQueueItem>();

	private string URL_RES()
	{
		return GL.URL_RES();
	}

	private string URL_BUNDLE_ANDROID()
	{
		// Absolute bundle base URL; DownloadText and DownloadBytes add URL_RES themselves and are
		// given the relative BUNDLE_URL_ANDROID instead.
		return URL_RES() + BUNDLE_URL_ANDROID;
	}

	private string EXT_BUNDLE()
	{
		return ".aab";
	}

	public GameObject GetObj()
	{
		return m_obj;
	}

	/// <summary>
	/// Takes the first filled slot whose name equals fname, empties it so that the waiting loader
	/// can end, and returns its wait value; on no match it returns null and leaves wait unchanged.
	/// </summary>
	public GameObject GetObjMulti(string fname, ref int wait)
	{
		GameObject obj = null;
		for(int i = 0, max = m_obj_multi.Length; i < max; i++){
			if(m_obj_multi[i] != null && m_obj_multi_name[i] == fname){
				obj = m_obj_multi[i];
				m_obj_multi[i] = null;
				m_obj_multi_name[i] = null;
				wait = m_obj_multi_wait[i];
				m_obj_multi_wait[i] = 0;
				break;
			}
		}
		return obj;
	}

	public Texture2D GetTex()
	{
		return m_tex;
	}

	/// <summary>
	/// Same hand-off as GetObjMulti, but matches on pack, so two textures from one pack come out in
	/// slot order.
	/// </summary>
	public Texture2D GetTexMulti(string pack, ref int wait)
	{
		Texture2D tex = null;
		for(int i = 0, max = m_tex_multi.Length; i < max; i++){
			if(m_tex_multi[i] != null && m_tex_multi_pack[i] == pack){
				tex = m_tex_multi[i];
				m_tex_multi[i] = null;
				m_tex_multi_pack[i] = null;
				wait = m_tex_multi_wait[i];
				m_tex_multi_wait[i] = 0;
				break;
			}
		}
		return tex;
	}

	public byte[] GetBytes()
	{
		return m_bytes;
	}

	public string GetText()
	{
		return m_text;
	}

	/// <summary>
	/// With b_name it loads the named GameObject from the bundle, otherwise the bundle's main
	/// asset; the as-cast yields null for a non-GameObject.
	/// </summary>
	private GameObject GetPrefab(AssetBundle ab, string name, bool b_name)
	{
		GameObject obj;
		if(b_name){
			obj = ab.Load(name, typeof(GameObject)) as GameObject;
			
		} else {
			obj = ab.mainAsset as GameObject;
		}
		return obj;
	}

	private Texture2D GetTexture2D(AssetBundle ab, string name, bool b_name)
	{
		Texture2D tex;
		if(b_name){
			tex = ab.Load(name, typeof(Texture2D)) as Texture2D;
		} else {
			tex = ab.mainAsset as Texture2D;
		}
		return tex;
	}

	/// <summary>
	/// The first caller sets the flag, waits for the dialog, changes scene and then yields forever,
	/// so the DownloadReader that started it never resumes; later callers park straight away.
	/// </summary>
	private IEnumerator Reset()
	{
		if(m_error_dialog){
			while(true){
				yield return null;
			}
		}
		m_error_dialog = true;

		yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog2("通信エラーが発生しました。\r\n一度タイトル画面へ戻ります。", BTN.CLOSE));
		UT.ChangeScene("Title", false);

		while(true){
			yield return null;
		} 
	}

	/// <summary>
	/// Unloads the in-memory bundles with false, so objects already made from them survive. It
	/// drops pack data, empties every slot and re-arms the error dialog; the two clears go through
	/// GL.m_server.
	/// </summary>
	public void Clear()
	{
		GL.m_server.ClearAssetBundle(false);
		GL.m_server.ClearPackWebp();
		for(int i = 0, max = m_obj_multi.Length; i < max; i++){
			m_obj_multi[i] = null;
			m_obj_multi_name[i] = null;
			m_obj_multi_wait[i] = 0;
		}
		for(int i = 0, max = m_tex_multi.Length; i < max; i++){
			m_tex_multi[i] = null;
			m_tex_multi_pack[i] = null;
			m_tex_multi_wait[i] = 0;
		}
		m_error_dialog = false;
	}

	public bool IsErrorDialog()
	{
		return m_error_dialog;
	}

	// WWW ダウンロードリーダー
	// Retry で止まってしまうケースは、他のリソースロードをしていないとなるので、
	// 他のリソースロードが来たら Retry を止める
	private IEnumerator DownloadReader(WWW www, string name = null, bool time_chk = true)
	{
		// A timeout check runs only when time_chk is true. The bulk loops in DownloadCache and
		// DownloadCacheAfter pass false, and the Title and Game scenes turn it off.
		bool is_timeout = false;
		// Uses real time, so Time.timeScale has no effect; a download started at 100.0 s times out
		// at 130.0 s.
		float timeout = Time.realtimeSinceStartup + DL_TIME_OUT;
		string scene;
		if(time_chk){
			scene = UT.GetSceneName();
			if(scene == "Title" || scene == "Game"){ // Title or Game では Retry しっぱなしの可能性があるので時間チェック OFF
				time_chk = false;
			}
		}
		while(!www.isDone){
			if(time_chk && Time.realtimeSinceStartup >= timeout){
				is_timeout = true;
				break;
			}
			yield return null;
		}

		if(is_timeout){
			// タイムアウト
			yield return GL.StartCoroutine(Reset());
		} else if(www.error != null){
			Debug.Log("DOWNLOAD ERROR [" + www.error + "] [" + name + "]");
			if(www.error.IndexOf("404") == 0){
				// リソースが存在していないパターンはダイアログを出さない
			} else {
				yield return GL.StartCoroutine(Reset());
			}
		} 
	}

	/// <summary>
	/// Only current and total_max move the bar: rate = current / (total_max - 1), clamped to 0..1.
	/// With 7 files, index 3 gives 3/6 = 0.5 and index 6 gives 1.0; a total of 0 or 1 leaves the
	/// bar as it is.
	/// </summary>
	private void DownloadProgress(int current, int total_max, string file_name, bool ver_up = false, bool hit = false)
	{
		if(Game.m_ui_download != null){
			if(total_max > 1){
				float download_rate = (float)current / (float)(total_max - 1);
				if(download_rate > 1.0f){
					download_rate = 1.0f;
				} else if(download_rate < 0.0f){
					download_rate = 0.0f;
				}
				Game.m_ui_download.set_download_rate(download_rate);
			}
		}
	}

	/// <summary>
	/// With both catalogs gone, the next DownloadCache takes its data == null paths: it downloads
	/// every bundle but only saves the WebP catalog.
	/// </summary>
	public void DeleteCatalog()
	{
		UserIO.DeleteFile("catalog");
		UserIO.DeleteFile("catalog_webp");
	}

	/// <summary>
	/// Deletes every file FL.GetFiles returns from the document path for the loose WebP extension
	/// and for PACK_BASE; files is reused and overwritten by the second call.
	/// </summary>
	public void DeleteWebp()
	{
		string[] files = null;

		// webp
		FL.GetFiles(ref files, UserIO.documentPath , 1, "webp");
		if(files != null){
			for(int i = 0, max = files.Length; i < max; i++){
				UserIO.DeleteFile(files[i]);
			}
		}

		// pack webp
		FL.GetFiles(ref files, UserIO.documentPath , 1, PACK_BASE);
		if(files != null){
			for(int i = 0, max = files.Length; i < max; i++){
				UserIO.DeleteFile(files[i]);
			}
		}
	}

	/// <summary>
	/// Prefix tests (IndexOf == 0) that keep tutorial-time downloads small; outside the tutorial
	/// nothing is skipped.
	/// </summary>
	public bool SkipFirst(string name)
	{
		if(Menu.IsTutorial()){
			if(name.IndexOf("enemy") == 0){
				return true;
			}
			if(name.IndexOf("chara/pc") == 0 && name.IndexOf("chara/pc/pc000") != 0 && name.IndexOf("chara/pc/pc009") != 0){ // 0:ソルジャ 9:女の子 これは跳ねる
				return true;
			}
			if(name.IndexOf("chara/tank") == 0 && name.IndexOf("chara/tank/tank25") != 0){ // 25:先生
				return true;
			}
			if(name.IndexOf("BGB") == 0){
				return true;
			}
			return false;
		} else {
			return false;
		}
	}

	// DL しなおすリソースを見つけて更新
	// UnityEngine.Caching は DownloadHandlerBuffer につかってみたが、
	// Application.platform == RuntimePlatform.WindowsPlayer 以外やエディタで動かず
	// UnityEngine.WWW 使用に切り替え、マルチスレッドにして WWW.LoadFromCacheOrDownload で復帰。
	public IEnumerator DownloadCache()
	{
		// LoadFromCacheOrDownload needs the cache system to be ready, so this waits one frame at a
		// time.
		while(!UnityEngine.Caching.ready){
			yield return null;
		}

		// A new list for each run; entries added below wait for DownloadCacheAfter.
		m_leakage_list = new List <DownloadLeakage>();

		// total_max is counted in a separate first pass so that the progress bar has its
		// denominator before any download starts.
		int total_max = 0;
		int total_cnt = 0;

		string ext = EXT_BUNDLE();

		// bundle

		// キャッシュ読み込み
		CatalogData[] data = UserIO.LoadJsonCache<CatalogData[]>("catalog", CACHE_KEY);

		// サーバーファイル取得
		yield return GL.StartCoroutine(DownloadText(BUNDLE_URL_ANDROID + "catalog"));
		// A failed catalog download leaves m_text null, so server_data stays null and all bundle
		// counting, downloading and catalog saving is skipped.
		CatalogData[] server_data = null;
		if(m_text != null){
			server_data = LitJson.JsonMapper.ToObject<CatalogData[]>(m_text);
		}

		// webp

		// キャッシュ読み込み
		CatalogData[] data2 = UserIO.LoadJsonCache<CatalogData[]>("catalog_webp", CACHE_KEY);
		
		// サーバーファイル取得
		yield return GL.StartCoroutine(DownloadText(BUNDLE_URL_ANDROID + "catalog_webp"));
		// This second fetch overwrote m_text, which is why the bundle catalog was parsed first.
		CatalogData[] server_data2 = null;
		if(m_text != null){
			server_data2 = LitJson.JsonMapper.ToObject<CatalogData[]>(m_text);
		}
		
		// 個数カウント
		if(data == null){
			if(server_data != null){ // 旧データがなく新データがある場合はすべてDL
				for(int i = 0, max = server_data.Length; i < max; i++){
					string file_name = server_data[i].m_fname;
					if(IsCacheMemory(file_name) || SkipFirst(file_name)){
						continue;
					}
					total_max++;
				}
			}
		} else {
			// With a saved catalog, only names found in both catalogs with a strictly higher
			// server m_ver are counted. A name missing from the saved catalog leaves ver_up false,
			// so it is neither counted nor downloaded below.
			if(server_data != null){
				for(int i = 0, max = server_data.Length; i < max; i++){
					CatalogData sd = server_data[i];
					string file_name = sd.m_fname;
					if(IsCacheMemory(file_name) || SkipFirst(file_name)){
						continue;
					}
					bool ver_up = false;
					for(int j = 0, max2 = data.Length; j < max2; j++){
						if(data[j].m_fname == file_name){
							// For example, server version 5 against saved version 4 counts, and 5
							// against 5 doesn't; the first match by name ends the search.
							if(sd.m_ver > data[j].m_ver){
								ver_up = true;
							}
							break;
						}
					}
					if(ver_up){
						total_max++;
					}
				}
			}
		}
		// WebP entries count only when both catalogs exist, the version went up and the file is
		// already stored locally, which is the same test the WebP download loop below uses.
		if(data2 != null && server_data2 != null){
			for(int i = 0, max = server_data2.Length; i < max; i++){
				CatalogData sd = server_data2[i];
				string file_name = sd.m_fname;
				bool ver_up = false;
				for(int j = 0, max2 = data2.Length; j < max2; j++){
					if(data2[j].m_fname == file_name){
						if(sd.m_ver > data2[j].m_ver){
							ver_up = true;
						}
						break;
					}
				}
				if(ver_up){
					string fn = file_name;
					if(sd.m_crc == 0){ // 1枚1ファイルデータ
						fn += ".webp";
					} else {
						fn += PACK_WEBP;
					}
					// Local WebP files are stored flat under their last path segment, so
					// "ui/icon01" with crc 0 checks "icon01.webp".
					string nm = Path.GetFileName(fn);
					if(UserIO.IsExists(nm)){
						total_max++;
					}
				}
			}
		}

		// bundle DL

		if(data == null){
			// Version 0 plus the catalog crc lets Unity verify the downloaded bundle; time_chk
			// false means a long bulk download never times out.
			if(server_data != null){ // 旧データがなく新データがある場合はすべてDL
				for(int i = 0, max = server_data.Length; i < max; i++){
					string file_name = server_data[i].m_fname;
					if(IsCacheMemory(file_name) || SkipFirst(file_name)){
						continue;
					}
					using(WWW www = WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + file_name + ext, 0, server_data[i].m_crc)){
						yield return GL.StartCoroutine(DownloadReader(www, null, false));
						www.Dispose();
					}

					// Post-increment makes the first file report index 0, which lines up with the
					// total_max - 1 divisor.
					DownloadProgress(total_cnt++, total_max, file_name, false, false);
				}
				// The catalog is saved only after the loop. A run stopped by Reset leaves the old
				// catalog, so the next run compares again.
				UserIO.SaveJsonCache<CatalogData[]>("catalog", server_data, CACHE_KEY);
			}
		} else {
			if(server_data != null){
				for(int i = 0, max = server_data.Length; i < max; i++){
					CatalogData sd = server_data[i];
					string file_name = sd.m_fname;
					// IsCacheMemory is checked later in this branch, so a newer bundle that is
					// held in memory is deferred instead of being skipped without a trace.
					if(SkipFirst(file_name)){
						continue;
					}
					bool hit = false;
					bool ver_up = false;
					for(int j = 0, max2 = data.Length; j < max2; j++){
						if(data[j].m_fname == file_name){
							if(sd.m_ver > data[j].m_ver){
								ver_up = true;
							}
							hit = true;
							break;
						}
					}
					// An in-memory bundle only records its URL and crc here; DownloadCacheAfter
					// calls Clear first to unload it and then downloads it.
					if(IsCacheMemory(file_name)){
						if(ver_up){
							// メモリにロードしている場合は txt だけ落として後でDLし直す
							m_leakage_list.Add(new DownloadLeakage(URL_BUNDLE_ANDROID() + file_name + ext, file_name, sd.m_crc));
						}
					} else {
						if(ver_up){ // どれか古くても全部見る
							using(WWW www = WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + file_name + ext, 0, sd.m_crc)){
								yield return GL.StartCoroutine(DownloadReader(www, null, false));
								www.Dispose();
							}

							DownloadProgress(total_cnt++, total_max, file_name, ver_up, hit);
						}
					}
				}
				UserIO.SaveJsonCache<CatalogData[]>("catalog", server_data, CACHE_KEY);
			}
		}

		// webp

		if(data2 == null){
			if(server_data2 != null){ // 旧データがなく新データがある場合はすべてDL
				// With no saved WebP catalog nothing is downloaded; saving the server catalog
				// gives later runs a baseline to compare against.
				UserIO.SaveJsonCache<CatalogData[]>("catalog_webp", server_data2, CACHE_KEY);
			}
		} else {
			if(server_data2 != null){
				for(int i = 0, max = server_data2.Length; i < max; i++){
					CatalogData sd = server_data2[i];
					string file_name = sd.m_fname;
					bool hit = false;
					bool ver_up = false;
					for(int j = 0, max2 = data2.Length; j < max2; j++){
						if(data2[j].m_fname == file_name){
							if(sd.m_ver > data2[j].m_ver){
								ver_up = true;
							}
							hit = true;
							break;
						}
					}
					if(ver_up){ // どれか古くても全部見る
						string fn = file_name;
						if(sd.m_crc == 0){ // 1枚1ファイルデータ
							fn += ".webp";
						} else {
							fn += PACK_WEBP;
						}
						string nm = Path.GetFileName(fn);
						// Only files the device already holds are refreshed; WebP files never
						// stored locally are left for the loaders to fetch on demand.
						if(UserIO.IsExists(nm)){
							byte[] load_data = null;
							// A plain WWW request, not the bundle cache; the bytes are saved under
							// the flat name nm with CACHE_KEY.
							using(WWW www = new WWW(URL_BUNDLE_ANDROID() + fn)){
								www.threadPriority = ThreadPriority.High; // 低だと動的生成が約2秒遅れる DL の割合で強化
								
								yield return GL.StartCoroutine(DownloadReader(www, null, false));
								// On an error nothing is saved, but progress still advances so the
								// bar reaches its end.
								if(www.error == null){
									load_data = www.bytes;
								}
								if(load_data != null){
									UserIO.SaveSimpleCache(nm, load_data, CACHE_KEY);
								}
								www.Dispose();
							}

							DownloadProgress(total_cnt++, total_max, file_name, ver_up, hit);
						}
					}
				}
				// Saved even when some files failed, so those files are not compared again on the
				// next run.
				UserIO.SaveJsonCache<CatalogData[]>("catalog_webp", server_data2, CACHE_KEY);
			}
		}

		// カタログから落ちたものはローカルから削除
		if(server_data2 != null){
			// Runs whenever the server WebP catalog was read, whether or not a saved one existed;
			// only loose WebP files are scanned, not pack files.
			string[] files = null;
			
			// webp
			FL.GetFiles(ref files, UserIO.documentPath , 1, "webp");
			if(files != null){
				int max2 = server_data2.Length;
				for(int i = 0, max = files.Length; i < max; i++){
					// Compares the name without its extension against the last path segment of
					// each catalog entry, so "icon01.webp" survives if the catalog lists
					// "ui/icon01".
					string webp_name = Path.GetFileNameWithoutExtension(files[i]);
					bool hit = false;
					for(int j = 0; j < max2; j++){
						CatalogData sd = server_data2[j];
						string file_name = sd.m_fname;
						if(Path.GetFileName(file_name) == webp_name){
							hit = true;
							break;
						}
					}
					if(!hit){
						Debug.Log("カタログに無いので削除 " + files[i]);
						UserIO.DeleteFile(files[i]);
					}
				}
			}
		}


		// タイトル画面に戻った時に固まらないように
		if(IsErrorDialog()){
			// If any error dialog is up, from this run or from another load, the coroutine parks
			// forever and never reaches the progress and completion steps.
			while(true){
				yield return 0;
			}
		}

		// ダウンロード100%
		if(Game.m_ui_download != null){
			yield return null;
			Game.m_ui_download.set_download_rate(1.0f);
			yield return null;
		}

		// DLデータ取得完了を送信（ページ遷移ごとに送信しない）
		GL.SendPartyTrack(GL.PARTYTRACK_TYPE.DATA_DL_COMP);
	}

	public IEnumerator DownloadCacheAfter()
	{
		// Does nothing unless DownloadCache recorded at least one deferred bundle.
		if(m_leakage_list != null){
			if(m_leakage_list.Count > 0){
				// Clear unloads every in-memory bundle and empties all slots. Nothing here loads
				// them back into memory, so callers must run ReadyCacheMemory again.
				Clear();
				
				while(!UnityEngine.Caching.ready){
					yield return null;
				}
				
				// Progress uses index i against the list count, which matches DownloadProgress's
				// (total - 1) divisor.
				for(int i = 0, max = m_leakage_list.Count; i < max; i++){
					DownloadLeakage dl = m_leakage_list[i];
					using(WWW www = WWW.LoadFromCacheOrDownload(dl.m_full_name, 0, dl.m_crc)){
						yield return GL.StartCoroutine(DownloadReader(www, null, false));
						www.Dispose();
					}

					DownloadProgress(i, max, dl.m_name, true, true);
				}
				m_leakage_list.Clear();
				m_leakage_list = null;
			}
		}
	}

	// Makes the bundle and webp pack lists that ClearAssetBundle and ClearPackWebp leave null.
	private void AssetBundleInit(bool unload_all_objects)
	{
		if(m_ab_list == null){
			m_ab_list = new List <AssetBundleData>();
		}
		if(m_pw_list == null){
			m_pw_list = new List <PackWebpData>();
		}
	}

	// Android bundle専用
	public IEnumerator LoadCacheObj(string name, string pack = null)
	{
		// The pack name selects the bundle file when given; otherwise the bundle is named after
		// name.
		string file_name = pack ?? name;

		// ダウンロード
		using(WWW www = WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + file_name + EXT_BUNDLE(), 0)){

			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));

			// 変換
			AssetBundle ab = www.assetBundle;

			// Instantiates the main asset inactive at the origin and then unloads the bundle with
			// false, so the new instance keeps its assets.
			if(ab!=null){
				m_obj = UnityEngine.Object.Instantiate(ab.mainAsset, Vector3.zero, Quaternion.identity) as GameObject;
				m_obj.SetActive(false);
				m_obj.transform.localPosition = Vector3.zero;
				// Removes the first AudioListener found in the copy's hierarchy.
				AudioListener al = m_obj.GetComponentInChildren<AudioListener>();
				if(al != null){
					UnityEngine.Object.Destroy(al);
				}
				ab.Unload(false); // 解放
			}

			www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
		}
	}

	// ロードから生成するまでの処理が重すぎるケースで並列化
	public IEnumerator LoadCacheObjNotIns(string name, string pack = null)
	{
		// Same bundle choice as LoadCacheObj, but the result is not instantiated.
		string file_name = pack ?? name;

		// ダウンロード
		using(WWW www = UnityEngine.WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + file_name + EXT_BUNDLE(), 0)){

			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));
			
			// 変換
			AssetBundle ab = www.assetBundle;
			
			if(ab!=null){
				// m_obj is the bundle's own asset rather than a copy, so setting it inactive and
				// zeroing its position also affects any later Instantiate of it.
				m_obj = ab.mainAsset as GameObject;
				// DestroyできないのでhideflagをDontSaveにして保持
				m_obj.hideFlags = HideFlags.DontSave;
				m_obj.SetActive(false);
				m_obj.transform.localPosition = Vector3.zero;
				ab.Unload(false); // 解放
			}

			www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
		}
	}

	/// <summary>
	/// Fire and forget: the caller can't tell when m_obj is ready and has to poll GetObj.
	/// </summary>
	public void LoadCacheObj2(string name, string pack = null)
	{
		GL.StartCoroutine(LoadCacheObj(name, pack));
	}

	/// <summary>
	/// Clears m_obj but returns its result through a slot, keyed by name, that GetObjMulti reads.
	/// </summary>
	public IEnumerator LoadCacheObjNotInsMulti(string name, string pack = null)
	{
		m_obj = null;

		// Checks once per frame until at least one slot is free, then tries the download once; the
		// break below ends the loop even if the bundle failed.
		while(true){
			// マルチスレッド用のプレハブロードスロットが空くまで待つ
			int cnt = 0;
			foreach(GameObject obj in m_obj_multi){
				if(obj == null){
					cnt++;
				}
			}
			if(cnt <= 0){
				yield return 0;
				continue;
			}

			// ダウンロード
			using(WWW www = UnityEngine.WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + (pack ?? name) + EXT_BUNDLE(), 0)){

			
				// 待ち
				yield return GL.StartCoroutine(DownloadReader(www, name));
				
				
				
				// 変換
				AssetBundle ab = www.assetBundle;
				
				if(ab!=null){
					GameObject obj = ab.mainAsset as GameObject;
					for(int i = 0, max = m_obj_multi.Length; i < max; i++){
						if(m_obj_multi[i] == null){
							m_obj_multi[i] = obj;
							m_obj_multi_name[i] = name;
							m_obj_multi_wait[i] = 0;
							break;
						}
					}
	
					ab.Unload(false); // 解放
				}
				www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
				break;
			}
		}

		// Ends only when every slot is empty, not just this one, so one unread slot holds up every
		// Multi loader.
		while(true){
			// スロットから取得されるまで番待ち
			int cnt = 0;
			foreach(GameObject obj in m_obj_multi){
				if(obj != null){
					cnt++;
				}
			}
			if(cnt > 0){
				yield return null;
			} else {
				break;
			}
		}
	}

	// Android bundle専用
	public IEnumerator LoadCacheTex(string name, string pack = null)
	{
		// The bundle file is always pack; name selects the asset inside it only when both are
		// given, otherwise the main asset is used.
		string file_name = pack;

		// ダウンロード
		using(WWW www = UnityEngine.WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + file_name + EXT_BUNDLE(), 0)){

			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));
			
			// 変換
			AssetBundle ab = www.assetBundle;
			
			if(ab!=null){
				m_tex = GetTexture2D(ab, name, pack != null && name != null);
				ab.Unload(false); // 解放
			}
			
			www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
		}
	}

	/// <summary>
	/// Fire and forget; the result shows up in m_tex for GetTex once the coroutine finishes.
	/// </summary>
	public void LoadCacheTex2(string fname, string pack = null)
	{
		GL.StartCoroutine(LoadCacheTex(fname, pack));
	}

	/// <summary>
	/// Processes items one at a time in order, and items added during a callback are picked up by
	/// the same loop.
	/// </summary>
	private IEnumerator UpdateLoadQueue()
	{
		while(m_load_queue.Count > 0){
			yield return GL.StartCoroutine(LoadCacheTexWebp(m_load_queue.Peek().path, m_load_queue.Peek().pack));
			// The callback gets m_tex, which is null when the download or decode failed.
			m_load_queue.Peek().onComplete(m_tex);
			m_load_queue.Dequeue();
		}
	}

	// 非同期でロードを走らせ、ロードが終わったタイミングで callback を呼ぶ
	// キューに入っているロードが終わってない場合は待ち続け、終わってから実行する
	public void LoadCacheTexQueue(string path, string pack, Action<Texture2D> onComplete)
	{
		// path is loaded as a loose WebP relative to the bundle URL; pack is stored with the item
		// and passed on to LoadCacheTexWebp.
		LoadQueueItem item = new LoadQueueItem();
		item.path = path;
		item.pack = pack;
		item.onComplete = onComplete;
		m_load_queue.Enqueue(item);
		
		// キューにまだ要素が残っている (他ページでキュー実行中) 場合は何もせず抜ける
		if (m_load_queue.Count != 1){
			return;
		}

		// 新たにキューが入った場合はキューがなくなるまで実行
		GL.StartCoroutine(UpdateLoadQueue());
	}

	/// <summary>
	/// True while an item is waiting or its load or callback is still running.
	/// </summary>
	public bool IsLoadCacheTexQueue()
	{
		if(m_load_queue.Count > 0){
			return true;
		}

		return false;
	}

	public IEnumerator LoadCacheTexMulti(string name, string pack = null)
	{
		// The result goes to a texture slot keyed by pack, not to m_tex.
		m_tex = null;

		while(true){
			// マルチスレッド用のTextureロードスロットが空くまで待つ
			int cnt = 0;
			foreach(Texture2D tex in m_tex_multi){
				if(tex == null){
					cnt++;
				}
			}
			if(cnt <= 0){
				yield return 0;
				continue;
			}

			// ダウンロード
			using(WWW www = UnityEngine.WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + pack + EXT_BUNDLE(), 0)){

			
				// 待ち
				yield return GL.StartCoroutine(DownloadReader(www, name));
				
				// 変換
				AssetBundle ab = www.assetBundle;
				
				if(ab!=null){
					// Picks the named texture when both name and pack are set, otherwise the main
					// asset.
					Texture2D tex = GetTexture2D(ab, name, pack != null && name != null);
					for(int i = 0, max = m_tex_multi.Length; i < max; i++){
						if(m_tex_multi[i] == null){
							m_tex_multi[i] = tex;
							m_tex_multi_pack[i] = pack;
							m_tex_multi_wait[i] = 0;
							break;
						}
					}
	
					ab.Unload(false); // 解放
				}
			
				www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
				break;
			}
		}

		while(true){
			// スロットから取得されるまで番待ち
			int cnt = 0;
			foreach(Texture2D tex_multi in m_tex_multi){
				if(tex_multi != null){
					cnt++;
				}
			}
			if(cnt > 0){
				yield return null;
			} else {
				break;
			}
		}
	}

	/// <summary>
	/// Keeps the bundle loaded in m_ab_list under name until UnloadCacheMemory or Clear. This makes
	/// IsCacheMemory true, which DownloadCache uses to defer updates of this bundle.
	/// </summary>
	public IEnumerator ReadyCacheMemory(string name)
	{
		AssetBundle ab;
		string file_name;

		// ダウンロード
		file_name = name;
		using(WWW www = UnityEngine.WWW.LoadFromCacheOrDownload(URL_BUNDLE_ANDROID() + file_name + EXT_BUNDLE(), 0)){

		
			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));
			
			// 変換
			ab = www.assetBundle;
			
			// A failed download adds nothing; a repeated call adds a second entry, and lookups
			// take the first one.
			if(ab!=null){
				AssetBundleData data = new AssetBundleData(ab, name);
				AssetBundleInit(false);
				m_ab_list.Add(data);
			}
			
			www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
		}
	}

	/// <summary>
	/// Keeps the raw pack bytes in memory under fname; each LoadCacheMemoryTexWebp call parses them
	/// again.
	/// </summary>
	public IEnumerator ReadyCacheMemoryWebp(string fname)
	{
		// ダウンロード
		using(WWW www = new WWW(URL_BUNDLE_ANDROID() + fname)){
			
			
			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www));
			
			// 変換
			byte[] data = www.bytes;
			
			if(data!=null && www.error == null){
				PackWebpData pd = new PackWebpData(fname, data);
				// m_pw_list must already exist. Nothing is stored when the download has an error.
				AssetBundleInit(false);
				m_pw_list.Add(pd); 
			}
			
			www.Dispose(); // これを呼ばないと負荷が高くて落ちていくので必須
		}
	}

	/// <summary>
	/// Entries whose AssetBundle is null don't count.
	/// </summary>
	public bool IsCacheMemory(string name)
	{
		if(m_ab_list != null){
			for(int i = 0, max = m_ab_list.Count; i < max; i++){
				AssetBundleData data = m_ab_list[i];
				if(data.m_ab != null && data.m_name == name){
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same test for pack data: a matching fname with non-null bytes.
	/// </summary>
	public bool IsCacheMemoryWebp(string fname)
	{
		if(m_pw_list != null){
			for(int i = 0, max = m_pw_list.Count; i < max; i++){
				PackWebpData pd = m_pw_list[i];
				if(pd.m_data != null && pd.m_fname == fname){
					return true;
				}
			}
		}
		return false;
	}

	// 上位互換として使用
	public GameObject LoadCacheMemoryObj(string name, string name_only = null)
	{
		// b_name is fixed before name_only is replaced. LoadCacheMemoryObj("hit", "fx") loads
		// asset "hit" from bundle "fx", while LoadCacheMemoryObj("fx") uses bundle "fx"'s main
		// asset.
		bool b_name = (name_only != null && true);
		if(name_only == null){
			name_only = name;
		}

		GameObject obj = null;
		if(m_ab_list != null){
			for(int i = 0, max = m_ab_list.Count; i < max; i++){
				AssetBundle ab = m_ab_list[i].m_ab;
				if(ab != null && m_ab_list[i].m_name == name_only){
					obj = GetPrefab(ab, name, b_name);
					if(obj != null){
						// Every call returns a new instance; the prefab stays owned by the loaded
						// bundle.
						obj = UnityEngine.Object.Instantiate(obj) as GameObject;
					}
					break;
				}
			}
		}
		return obj;
	}

	/// <summary>
	/// Same lookup as LoadCacheMemoryObj, but the texture asset itself is returned, not a copy.
	/// </summary>
	public Texture2D LoadCacheMemoryTex(string name, string name_only = null)
	{
		bool b_name = (name_only != null && true);
		if(name_only == null){
			name_only = name;
		}
		
		Texture2D tex = null;
		if(m_ab_list != null){
			for(int i = 0, max = m_ab_list.Count; i < max; i++){
				AssetBundle ab = m_ab_list[i].m_ab;
				if(ab != null && m_ab_list[i].m_name == name_only){
					tex = GetTexture2D(ab, name, b_name);
					break;
				}
			}
		}
		return tex;
	}

	/// <summary>
	/// fname picks the pack in memory and name the entry inside it; with fname omitted the two are
	/// the same.
	/// </summary>
	public Texture2D LoadCacheMemoryTexWebp(string name, string fname = null)
	{
		if(fname == null){
			fname = name;
		}
		
		Texture2D tex = null;
		if(m_pw_list != null){
			for(int i = 0, max = m_pw_list.Count; i < max; i++){
				if(m_pw_list[i].m_fname == fname){
					byte[] data = m_pw_list[i].m_data; // パック
					// Pack layout read through UT helpers that advance p: an entry count, then for
					// each entry a name string, a size int and that many bytes.
					int p = 0;
					int num = 0;
					UT.GetByteInt(data, ref p, ref num);
					for(int j = 0; j < num; j++){ // パック数
						string file_name;
						int size = 0;
						UT.GetByteStr(data, ref p, out file_name);
						UT.GetByteInt(data, ref p, ref size);
						byte[] data2 = new byte[size];
						for(int k = 0; k < size; k++){
							data2[k] = data[p++];
						}
						// Entries before the match are copied and discarded; the first entry whose
						// name matches is decoded and ends the search.
						if(file_name == name){
							WebP.Error error;
							// Each call decodes a new Texture2D, and a decode error gives null.
							tex = Texture2DExt.CreateTexture2DFromWebP(data2, false, false, out error);
							if(error != WebP.Error.Success){
								tex = null;
								Debug.LogError("Webp Load Error : " + error);
							}
							break;
						}
					}
					break;
				}
			}
		}
		return tex;
	}

	/// <summary>
	/// Removes the first entry with this name; passing true also unloads objects already loaded
	/// from the bundle.
	/// </summary>
	public void UnloadCacheMemory(string name, bool unload_all_objects = false)
	{
		if(m_ab_list != null){
			for(int i = 0, max = m_ab_list.Count; i < max; i++){
				if(m_ab_list[i].m_name == name){
					AssetBundle ab = m_ab_list[i].m_ab;
					if(ab != null){
						ab.Unload(unload_all_objects);
					}
					m_ab_list.RemoveAt(i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Sets the list to null after clearing it; AssetBundleInit makes a new one when the next
	/// bundle is stored.
	/// </summary>
	private void ClearAssetBundle(bool unload_all_objects)
	{
		if(m_ab_list != null){
			for(int i = 0, max = m_ab_list.Count; i < max; i++){
				AssetBundle ab = m_ab_list[i].m_ab;
				if(ab != null){
					ab.Unload(unload_all_objects);
				}
			}
			m_ab_list.Clear();
			m_ab_list = null;
		}
	}

	/// <summary>
	/// Removes only the first entry matching fname.
	/// </summary>
	public void UnloadCacheMemoryWebp(string fname)
	{
		if(m_pw_list != null){
			for(int i = 0, max = m_pw_list.Count; i < max; i++){
				if(m_pw_list[i].m_fname == fname){
					m_pw_list[i].m_data = null;
					m_pw_list.RemoveAt(i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Drops the pack bytes and sets the list to null, so IsCacheMemoryWebp is false for every name
	/// afterwards.
	/// </summary>
	private void ClearPackWebp()
	{
		if(m_pw_list != null){
			for(int i = 0, max = m_pw_list.Count; i < max; i++){
				m_pw_list[i].m_data = null;
			}
			m_pw_list.Clear();
			m_pw_list = null;
		}
	}

	public IEnumerator DownloadBytes(string name)
	{
		// Cleared first so GetBytes returns null after any error, a 404 included.
		m_bytes = null;
		
		// ダウンロード
		using(WWW www = new WWW(URL_RES() + name)){
			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));

			// 変換
			if(www.error == null){
				byte[] decryptedText = www.bytes;
				m_bytes = decryptedText;
			} else {
				Debug.Log ("DownloadBytes() WWW Error:"+www.error);
			}
			www.Dispose();
		}
	}

	public IEnumerator DownloadText(string name)
	{
		// Cleared first so that callers such as DownloadCache can test for null to detect failure.
		m_text = null;
		
		// ダウンロード
		using(WWW www = new WWW(URL_RES() + name)){
			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));

			// 変換
			if(www.error == null){
				m_text = www.text;
			} else {
				Debug.Log ("DownloadText() WWW Error:"+www.error);
			}
			www.Dispose();
		}
	}

	public IEnumerator LoadCacheTexWebp(string name, string pack = null)
	{
		string file_name = name;

		// The file is fetched over the network on every call and decoded into m_tex; it stays null
		// on a download or decode failure.
		m_tex = null;

		// ダウンロード
		using (WWW www = new WWW(URL_BUNDLE_ANDROID() + file_name)){
			
			// 待ち
			yield return GL.StartCoroutine(DownloadReader(www, name));

			// 変換
			if(www.error == null){
				byte[] decryptedText = www.bytes;

				WebP.Error error;
				m_tex = Texture2DExt.CreateTexture2DFromWebP(decryptedText, false, false, out error);
				if(error != WebP.Error.Success){
					m_tex = null;
					Debug.LogError("Error : " + error);
				}
			} else {
				Debug.Log ("LoadCacheTexWebp() WWW Error:"+www.error);
			}
			www.Dispose();
		}
	}

	// ★グローバルで使用中
	public IEnumerator LoadCacheTexWebpMulti(string name, string pack = null)
	{
		// Same fetch and decode as LoadCacheTexWebp, but the texture goes to a slot keyed by pack
		// for GetTexMulti.
		string file_name = name;

		m_tex = null;

		while(true){
			// マルチスレッド用のTextureロードスロットが空くまで待つ
			int cnt = 0;
			foreach(Texture2D tex in m_tex_multi){
				if(tex == null){
					cnt++;
				}
			}
			if(cnt <= 0){
				yield return 0;
				continue;
			}
			
			// ダウンロード
			using (WWW www = new WWW(URL_BUNDLE_ANDROID() + file_name)){
				
				// 待ち
				yield return GL.StartCoroutine(DownloadReader(www, name));
				
				// 変換
				if(www.error == null){
					byte[] decryptedText = www.bytes;
					
					Texture2D tex;
					WebP.Error error;
					tex = Texture2DExt.CreateTexture2DFromWebP(decryptedText, false, false, out error);
					if(error != WebP.Error.Success){
						tex = null;
						Debug.LogError("Error : " + error);
					}
					// A failed decode stores null, which leaves the slot free, so there is nothing
					// for GetTexMulti to find.
					for(int i = 0, max = m_tex_multi.Length; i < max; i++){
						if(m_tex_multi[i] == null){
							m_tex_multi[i] = tex;
							m_tex_multi_pack[i] = pack;
							m_tex_multi_wait[i] = 0;
							break;
						}
					}
				} else {
					Debug.Log ("LoadCacheTexWebp() WWW Error:"+www.error);
				}
				www.Dispose();
				break;
			}
		}
		
		while(true){
			// スロットから取得されるまで番待ち
			int cnt = 0;
			foreach(Texture2D tex_multi in m_tex_multi){
				if(tex_multi != null){
					cnt++;
				}
			}
			if(cnt > 0){
				yield return null;
			} else {
				break;
			}
		}
	}

	/// <summary>
	/// Pairs a loaded AssetBundle with the name it is looked up by in m_ab_list.
	/// </summary>
	private class AssetBundleData
	{
		public AssetBundle m_ab;
		public string m_name;
		
		public AssetBundleData(AssetBundle ab, string name)
		{
			m_ab = ab;
			m_name = name;
		}
	}

	// パックキャッシュデータの管理
	public class PackWebpData
	{
		/// <summary>
		/// Name used as the lookup key in m_pw_list; ReadyCacheMemoryWebp stores the fname it
		/// downloaded.
		/// </summary>
		public string m_fname;
		/// <summary>
		/// Length taken when the object is built; it is not updated when m_data is later set to
		/// null.
		/// </summary>
		public int m_size;
		public byte[] m_data;

		public PackWebpData(string fname, byte[] data)
		{
			m_fname = fname;
			m_size = data.Length;
			m_data = data;
		}
	}

	// 再DLリストデータの管理
	private class DownloadLeakage
	{
		/// <summary>
		/// Absolute bundle URL, the catalog name used for progress, and the crc that
		/// DownloadCacheAfter checks the download against.
		/// </summary>
		public string m_full_name;
		public string m_name;
		public uint m_crc;
		
		public DownloadLeakage(string full_name, string name, uint crc)
		{
			m_full_name = full_name;
			m_name = name;
			m_crc = crc;
		}
	}

	private class LoadQueueItem
	{
		/// <summary>
		/// Relative path of a loose WebP file, the pack name and the callback that receives the
		/// loaded texture or null.
		/// </summary>
		public string path;
		public string pack;
		public Action<Texture2D> onComplete;
	}
}
