/*
 * Queues UI resources by name and loads them across several update calls, with at most twelve
 * loads in flight. Each entry sits at the same index in two parallel lists: mFileList holds the
 * name, kind and progress state, and mPackFile holds the pack name or null. Loaded standalone
 * objects and textures are kept in mObjList. update goes from WAIT to LOADING while some entries
 * are uncounted, starts and polls their loads through GL.m_server, and counts each finished entry
 * in mCntLoaded. create_object and create_texture then hand out results by name, and GL.Loading is
 * switched on and off around each loading run.
 */
using UnityEngine;
using System.Collections.Generic;
using valnetor;


public class CUiLoader
{
    private class FileList
    {
        public string name;
        /// <summary>
        /// Type 2 is also used, by add_file_notui, for non-UI resources that are loaded by name
        /// alone.
        /// </summary>
        public int type;	// 0 = object, 1 = tex
        /// <summary>
        /// update also sets state 3 once a loaded entry has been counted, so that each entry is
        /// counted only once.
        /// </summary>
        public int state;	// 0=loading none, 1=loading,  2=loaded
        public FileList( string _name, int _type )
        {
            name = _name;
            type = _type;
            state = 0;
        }
    }

    private class ObjectList
    {
        public string name;
        public GameObject obj;
        public Texture2D tex;
        public ObjectList( string _name, GameObject _obj )
        {
            name = _name;
            obj = _obj;
        }
        public ObjectList( string _name, Texture2D _tex )
        {
            name = _name;
            tex = _tex;
        }
    }

    // 同時に読み込みを開始するファイル数の上限
    private const int UILOADER_SPLIT = 12;

    /// <summary>
    /// Number of entries that have reached state 3; is_load_end and the create methods compare
    /// against it.
    /// </summary>
    int				mCntLoaded;
    private enum MODE
    {
        WAIT,
        LOADING,
        ERROR,
    }	
    MODE 			mMode;
    /// <summary>
    /// Loads started but not yet counted; the value drops when an entry is counted or when an entry
    /// in state 1 is removed.
    /// </summary>
    int				mCntLoadFile;
    // 読み込みファイルの状態
    List<FileList> mFileList = new List<FileList>{};
    // 読み込みファイルの対象になるパックファイル名
    List<string> mPackFile = new List<string> {};
    // 読み込み済みのオブジェクトリスト
    List<ObjectList> mObjList = new List<ObjectList>{};

    public CUiLoader()
    {

    }

    /// <summary>
    /// CUiLoader初期化
    /// UiフレームワークでのCUiLoaderを扱う場合は必ず生成した後に初期化を行うこと
    /// </summary>
    public void initialize()
    {
        mFileList.Clear();
        mPackFile.Clear();
        mObjList.Clear();
        mCntLoaded    = 0;
        mMode = MODE.WAIT;
    }
    /// <summary>
    /// CUiLoader解放
    /// UiフレームワークでのCUiLoaderを扱う場合は明示的に開放を行うこと
    /// （initializeを読んで初期化しなおすだけで良い）
    /// </summary>
    public void release()
    {
        initialize();
    }
    /// <summary>
    /// 更新
    /// </summary>
    /// <remarks>
    /// リソース読み込み用
    /// UiLoaderインスタンスのupdate内で必ずコールすること
    ///	(特に、PrefabとPrefab,OperateBase,EventBaseの間に置く必要がある)
    /// </remarks>
    public void update()
    {
        switch( mMode )
        {
            case MODE.WAIT:
                // Entries added after a finished run start a new run here on the next update call.
                if( mCntLoaded < mFileList.Count )
                {
                    mMode = MODE.LOADING;
                    mCntLoadFile = 0;
                    GL.Loading( true );
                }
                break;
            case MODE.LOADING:
                {
                int max = mFileList.Count;
                for( int i=0;i<max;i++ )
                {
                    string name = mFileList[i].name;
                    string packName = mPackFile[i];

                    // A load starts only for an untouched entry while fewer than twelve are in
                    // flight; the others wait for a later update call.
                    if( mCntLoadFile < UILOADER_SPLIT && mFileList[i].state == 0 )
                    {

                        bool anotherLoading = false;
                        if( packName != null )
                        {
                            // An entry whose pack is already being loaded by another entry is held
                            // back, so each pack is requested only once at a time; entries with a
                            // null pack are never held back.
                            for( int j=0;j<max;j++ )
                            {
                                //pack名が同じ場合は読み込み状態で止めておく
                                if( mFileList[j].state == 1 )
                                {
                                    if( mPackFile[j] == packName ){
                                        anotherLoading = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if( anotherLoading ) continue;

                        mFileList[i].state = 1;
                        mCntLoadFile++;
                        // 読み込み処理
                        int type = mFileList[i].type;
                        if( type == 0 )
                        {
                            // オブジェクトのロード
                            if( packName == null )
                            {
                                Debug.LogWarning("読み込み開始 file : " + name );
                                // A standalone object is requested under the UI root and later
                                // polled with GetObjMulti on the same path.
                                GL.StartCoroutine( GL.m_server.LoadCacheObjNotInsMulti( CUiCacheLoader.root + name, null ) );
                            }
                            else if( packName == "textmesh" )
                            {
                                //GenericTextMeshにだけ対応（仮）
                                Debug.LogWarning("読み込み開始 pack : " + name + " (textmesh)" );
                                // Every "textmesh" entry readies the single root+"textmesh" pack;
                                // create_object later builds the text-mesh objects from it.
                                GL.StartCoroutine( GL.m_server.ReadyCacheMemory( CUiCacheLoader.root + packName ) );
                            }
                            else if( name != packName )
                            {
                                Debug.LogWarning("読み込み開始 file : " + name + " (pack)" );
                                // Here the name is an object inside root+packName, and polling
                                // below uses the bare name.
                                GL.StartCoroutine( GL.m_server.LoadCacheObjNotInsMulti( name, CUiCacheLoader.root + packName ) );
                            }
                            else
                            {
                                Debug.LogWarning("読み込み開始 pack : " + packName );
                                // When the name equals packName the whole pack is readied, and
                                // this path gets no root prefix.
                                GL.StartCoroutine( GL.m_server.ReadyCacheMemory( packName ) );
                            }
                        }
                        else if( type == 1 )
                        {
                            // テクスチャのロード
                            if( packName == null )
                            {
                                Debug.LogWarning("読み込み開始 file : " + name );
                                // A standalone texture passes its name as both arguments and is
                                // polled by that name.
                                GL.StartCoroutine( GL.m_server.LoadCacheTexWebpMulti( name, name ) );
                            }
                            else
                            {
                                Debug.LogWarning("読み込み開始 pack : " + packName );
                                GL.StartCoroutine( GL.m_server.ReadyCacheMemoryWebp( packName ) );
                            }
                        }
                        else
                        {
                            // 非UI用リソースのロード
                            Debug.LogWarning("読み込み開始 file : " + name );
                            // Non-UI resources ignore the pack name and are readied under the bare
                            // name.
                            GL.StartCoroutine( GL.m_server.ReadyCacheMemory( name ) );
                        }
                    }

                    // An entry started earlier in this same pass is polled at once, so an already
                    // cached result can finish within one update call.
                    if( mFileList[i].state == 1 )
                    {
                        int type = mFileList[i].type;
                        int state = 0;
                        if( type == 0 )
                        {
                            if( packName == null )
                            {
                                GameObject obj = GL.m_server.GetObjMulti( CUiCacheLoader.root + name, ref state );
                                if( obj != null){
                                    mFileList[i].state = 2;
                                    mObjList.Add( new ObjectList( name, obj ) );
                                }
                                else if( state > 0)
                                {
                                    // A positive state without an object still finishes the entry,
                                    // but nothing is stored, so create_object later returns null
                                    // for this name.
                                    mFileList[i].state = 2;
                                }
                            }
                            else if( packName == "textmesh" )
                            {
                                //GenericTextMeshにだけ対応（仮）
                                if( GL.m_server.IsCacheMemory( CUiCacheLoader.root + packName ) ) mFileList[i].state = 2;
                            }
                            else if( name != packName )
                            {
                                GameObject obj = GL.m_server.GetObjMulti( name, ref state );
                                if( obj != null){
                                    mFileList[i].state = 2;
                                    mObjList.Add( new ObjectList( name, obj ) );
                                }
                                else if( state > 0)
                                {
                                    mFileList[i].state = 2;
                                }
                            }
                            else
                            {
                                // Whole packs only need to be in the memory cache; no object is
                                // stored for them.
                                if( GL.m_server.IsCacheMemory( packName ) ) mFileList[i].state = 2;
                            }
                        }
                        else if( type == 1 )
                        {
                            if( packName == null )
                            {
                                Texture2D tex = GL.m_server.GetTexMulti( name, ref state );
                                if( tex != null){
                                    mFileList[i].state = 2;
                                    mObjList.Add( new ObjectList( name, tex ) );
                                }
                                else if( state > 0)
                                {
                                    mFileList[i].state = 2;
                                }
                            }
                            else
                            {
                                // Packed textures are only readied in the cache, so create_texture
                                // finds no stored texture for them.
                                if( GL.m_server.IsCacheMemoryWebp( packName ) ) mFileList[i].state = 2;
                            }
                        }
                        else
                        {
                            // 非UI用リソースのロード
                            if( GL.m_server.IsCacheMemory( name ) ) mFileList[i].state = 2;
                        }
                    }

                    if( mFileList[i].state == 2 )
                    {
                        // Counting moves the entry to state 3 and frees one of the twelve load
                        // slots.
                        mCntLoaded++;
                        mFileList[i].state = 3;
                        mCntLoadFile--;
                        if( mCntLoaded >= mFileList.Count){
                            mMode = MODE.WAIT;
                            GL.Loading( false );
                            // The loop stops once every entry is counted; until then, later
                            // entries are still handled in the same pass.
                            break;
                        }
                    }
                }

                }
                break;
            case MODE.ERROR:
                break ;
        }
    }
    /// <summary>
    /// 指定ファイルの検索
    /// </summary>
    /// <returns>
    /// ファイルが見つかった場合はインデックスを返す
    /// ファイルが見つからなかった場合は-1を返す。
    /// </returns>
    /// <param name="name">オブジェクトファイル名</param>
    private int search_file( string name )
    {
        int max = mFileList.Count;
        for( int i=0; i<max; i++ ){
            if( mFileList[i].name == name ) return i;
        }
        return -1;
    }
    /// <summary>
    /// オブジェクト取得
    /// </summary>
    /// <returns>
    /// 見つからない場合はnull
    /// 見つかった場合はGameObject2を返す
    /// </returns>
    /// <param name="name">生成するオブジェクトファイル名</param>
    public GameObject2	create_object( string name )
    {
        int index = search_file( name );

        if( index < 0 )
        {
            Debug.LogWarning("指定したファイルが見つかりません");
            Debug.LogWarning("作成しようとしたファイル名:" + name);
        }

        // Readiness is judged by position: with three entries and mCntLoaded at 2, the entry at
        // index 2 returns null until the count reaches 3.
        if( index < 0 || mCntLoaded <= index) return null;

        // TextMeshはCreateの方法がちがうので条件分岐
        if( GL.m_textmesh_list != null )
        {
            int txtMeshMax = GL.m_textmesh_list.Length;
            for( int i=0;i<txtMeshMax;i++ )
            {
                if( GL.m_textmesh_list[i] == name )
                {
                    return new GameObject2( GL.m_server.LoadCacheMemoryObj( name, CUiCacheLoader.root + "textmesh" ) );
                }
            }
        }

        int objMax = mObjList.Count;
        for( int i=0; i<objMax; i++ ){
            // The stored object serves as a template; each call returns a new instance of it.
            if( mObjList[i].name == name ) return new GameObject2( Object.Instantiate( mObjList[i].obj ) as GameObject );
        }
        return null;
    }
    /// <summary>
    /// ファイルの追加
    /// </summary>
    /// <returns>
    /// 指定したファイルがすでに存在している場合はfalseを返す。
    /// ファイルが存在していない場合はtrueを返す。
    /// </returns>
    /// <param name="name">追加するオブジェクトファイル名</param>
    /// <param name="packName">オブジェクトファイルの存在するPacファイル名（存在しない場合はnullを渡す）</param>
    public bool add_file( string name, string packName = null )
    {
        int index = search_file( name );
        // Names are unique across all kinds, so adding a name again, even with another pack,
        // returns false and changes nothing.
        if( 0 <= index ) return false;
        mFileList.Add( new FileList( name, 0 ) );
        // mPackFile must grow together with mFileList so that the two stay aligned by index.
        mPackFile.Add( packName );
        return true;
    }
    public void remove_file( string name )
    {
        int index = search_file( name );
        if( index < 0 ) return ;
        int removedState = mFileList[index].state;
        mFileList.RemoveAt( index );
        mPackFile.RemoveAt( index );
        int objMax = mObjList.Count;
        for( int i=0; i<objMax; i++ ){
            if( mObjList[i].name == name ){
                // Only the first stored object with this name is dropped; add_file keeps names
                // unique, so there is at most one.
                mObjList.RemoveAt( i );
                break;
            }
        }
        // mCntLoaded is decremented only if the removed entry had finished loading.
        if( removedState == 3 ) mCntLoaded--;
        else if( removedState == 1 ) mCntLoadFile--;
        // If this removal leaves every remaining entry counted during a run, the run ends here,
        // because update returns to WAIT only at the moment it counts an entry.
        if( mMode == MODE.LOADING && mCntLoaded >= mFileList.Count ){
            mMode = MODE.WAIT;
            GL.Loading( false );
        }
        // Unity's Resources.UnloadUnusedAssets lets assets that are no longer referenced, such as
        // the dropped template, be freed.
        Resources.UnloadUnusedAssets();
    }
    public void remove_file_all()
    {
        initialize();
    }
    public Texture2D	create_texture( string name )
    {
        int index = search_file( name );
        // This uses the same positional readiness test as create_object.
        if( index < 0 || mCntLoaded <= index){
            Debug.Log("CUiLoader create_texture 不正なインデックス:" + index);
            return null;
        }
        int objMax = mObjList.Count;
        for( int i=0; i<objMax; i++ ){
            // Only standalone textures are stored, so a texture loaded through a pack returns null
            // here.
            if( mObjList[i].name == name ) return mObjList[i].tex;
        }
        return null;
    }
    public void	add_file_tex( string name, string packName )
    {
        // With a null name the pack name becomes the entry name, so the entry takes the name ==
        // pack form.
        if( name == null ) name = packName;

        int index = search_file( name );
        // A duplicate name is ignored and nothing is returned, unlike add_file, which returns
        // false.
        if( 0 <= index ) return ;

        mFileList.Add( new FileList( name, 1 ) );
        mPackFile.Add( packName );
    }
    public bool add_file_notui( string name, string packName = null )
    {
        int index = search_file( name );
        if( 0 <= index ) return false;
        mFileList.Add( new FileList( name, 2 ) );
        mPackFile.Add( packName );
        return true;
    }
    public bool	is_load_end()
    {
        // An empty list counts as loaded; otherwise every entry must have been counted by update.
        if( mFileList.Count == mCntLoaded ) return true;
        return false;
    }

}
