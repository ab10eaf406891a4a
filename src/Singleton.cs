/*
 * Generic base that keeps one live MonoBehaviour of type T. GetInstance returns the cached
 * instance; failing that, one found in the scene; failing that, one added to a new GameObject with
 * the given name. Awake registers the first instance, runs _Awake and marks its object to survive
 * scene loads, while any later duplicate is destroyed at once. OnDestroy runs _OnDestroy and
 * clears the registration only for the registered instance.
 */
using UnityEngine;

//クラスをシングルトンにするクラス
public class Singleton<T>	: MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Static fields of a generic class are separate for each T, so each derived type holds its own
	/// instance.
	/// </summary>
	static GameObject m_obj;			//静的インスタンス保存用GameObject
	static T m_instance;				//静的インスタンス保存用
//	クラスにSingleton<T>を継承させてStaticインスタンスTを保地
//	自クラスの名前を戻り値でStaticインスタンスT型を返す関数
//	GetInstance
//	どこからでもGetInstanceを呼べば自クラスのnewされた実態を取得可能
//	実態自体はGetInstanceが呼ばれたタイミングの最初の１回でのみ生成され
//	それ以降、先にnewされている実体を返すようになっている
//	呼びだされたシーンのDontDestroyで破壊を防ぐ
//	メイン側で
//	public static T GetInstance() はstaticメンバーなので
//	クラスのインスタンスを生成しなくても、
//	読み込んでいるクラス名でアクセスすればいい
//	クラス名.GetInstnce();
//	で使える
	
	/////////////////////////////////////////
	//ランタイムGameObject生成
	/////////////////////////////////////////
	public GameObject ManagerObject
	{
		set { m_obj = value; }
		get { return m_obj; }
	}

	public static T GetInstance(string iManagerName)
	{
		if( m_instance != null )		//すでにだれかが生成してたら
		{
			return m_instance;			//帰す
		}
		m_instance = (T)FindObjectOfType(typeof(T));
		// Unity's boolean test on objects is also false for destroyed objects, so a destroyed
		// instance is replaced too.
		if( !m_instance )			//だれも生成してなかったら
		{
			GameObject aObj = new GameObject(iManagerName);
			m_obj = aObj;
			// AddComponent runs Awake on the new component, which registers it before this
			// assignment repeats the same value.
			m_instance = aObj.AddComponent<T>();
		}
		return m_instance;
	}
	
	/////////////////////////////////////////
	//起動時
	/////////////////////////////////////////
	void Awake ()
	{
		// The second test lets an instance that GetInstance already found and stored pass its own
		// Awake instead of destroying itself.
		if( m_instance == null || m_instance == this as T )	//誰も生成して無かったら（または自分が登録済み）
		{
			m_instance = this as T;	//自分が生成したので書き込んで
            _Awake();
			DontDestroyOnLoad (transform.gameObject);
		} else {					//生成されていたら抹殺
			DestroyImmediate (gameObject);
		}
	}
	
	/////////////////////////////////////////
	//破壊
	/////////////////////////////////////////
	void OnDestroy()
	{
		if ( m_instance == this as T ) {
            _OnDestroy();
			Destroy (transform.gameObject);
			m_instance = null;
		}        
	}	
	public virtual void _Awake()
	{
	}
	public virtual void _OnDestroy()
	{
	}
}
