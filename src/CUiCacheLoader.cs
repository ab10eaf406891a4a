/*
 * Keeps a static list of UI file names under the "ui/FIX/" root and mirrors it in the server's
 * memory cache. add_file records a name and starts a coroutine that readies root+name, is_load_end
 * polls the cache for each recorded name, and remove_file unloads one entry. create_object and
 * create_tex read data that is already cached, and the object call wraps its result in a
 * GameObject2. The list is static, so every instance shares it, and initialize, release and
 * change_scene_delete only empty it.
 */
using UnityEngine;
using System.Collections.Generic;

using valnetor;

public class CUiCacheLoader
{
    public const string root = "ui/FIX/";
    public CUiCacheLoader(){}

    // PrefabではLabelを生成したときにエラーが出る為,pac_resourceからの読み込みに変更

    private static List<string> mFileList = new List<string> {};

    public void initialize()
    {
        mFileList.Clear();
    }

    public void release()
    {
        initialize();
    }

    /// <summary>
    /// 登録ファイルリストへの追加
    /// </summary>
    /// <param name="path">ファイル名</param>
    public static void add_file( string path )
    {
        mFileList.Add( path );
        // The name is listed before its load finishes, so is_load_end reports false until the
        // coroutine has cached root+path; adding the same path twice stores it twice.
        GL.StartCoroutine( GL.m_server.ReadyCacheMemory(root+path) );
    }

    /// <summary>
    /// 指定ファイルだけ消す
    /// </summary>
    /// <param name="name">ファイル名</param>
    public static void remove_file( string name )
    {
        int index = mFileList.IndexOf( name );
        // Names that were never added are ignored and the cache is left alone; when a name was
        // added twice, only its first entry is removed.
        if (index < 0) return;

        GL.m_server.UnloadCacheMemory( root+name, false );

        mFileList.RemoveAt( index );
    }

    public static bool is_load_end()
    {
        int max = mFileList.Count;
        for( int i=0;i<max;i++ )
        {
            // An empty list counts as fully loaded and returns true.
            if( !GL.m_server.IsCacheMemory( root+mFileList[i]) ) return false;
        }
        return true;
    }
    /// <summary>
    /// オブジェクト取得
    /// </summary>
    /// <returns>null: 取得失敗（見つからない場合も含む）</returns>
    /// <param name="name">オブジェクト名</param>
    public static GameObject2 create_object( string name, string pack=null )
    {
        // Without a pack the name is itself the cached path under root; with a pack the name is
        // looked up inside root+pack, so only the pack gets the prefix.
        if (pack == null)
        {
            return new GameObject2( GL.m_server.LoadCacheMemoryObj( root+name, null ) );
        }
        else if(pack != null)
        {
            return new GameObject2( GL.m_server.LoadCacheMemoryObj( name, root+pack ) );
        }
        else
        {
            return null;
        }
    }

    public static Texture2D	create_tex( string name )
    {
        return GL.m_server.LoadCacheMemoryTex( root+name, null );
    }

    public static bool is_add_file( string path )
    {
        int max = mFileList.Count;
        for( int i=0;i<max;i++ )
        {
            if( mFileList[i] == path ) return true;
        }
        return false;
    }
    /// <summary>
    /// シーンが変更された場合に遷移先で再生成しないものを消す
    /// </summary>
    public static void change_scene_delete()
    {
        // メモリリークの可能性を考えてすべて消去
        mFileList.Clear();
    }
}
