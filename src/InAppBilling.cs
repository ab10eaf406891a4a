/*
 * Wraps in-app purchasing behind a static facade that holds one Google Play implementation
 * instance. The StartInitialize coroutine fetches the item list from the game server through
 * AGAPI, then asks Google Play for inventory and SKU details for those product ids, and only then
 * publishes the instance that every other call checks for. A purchase also runs as a coroutine:
 * StartBuy asks the store for the product, waits until a GoogleIABManager event handler changes a
 * shared state field, then reports the purchase to the game server. The caller reads the outcome
 * afterwards with GetBuyResult.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// アプリ課金のラッパークラス。
/// @note: スレッドセーフとはいえない。メインスレッドから呼ぶこと。
/// </summary>
internal static class InAppBilling
{
	/// <summary>
	/// 商品情報。
	/// GetItemInfo用の型定義。
	/// </summary>
	public class ItemInfo
	{
		/// <summary>アイテムの数量。</summary>
		public int		Value;


		/// <summary>価格。</summary>
		public int		Price;


		/// <summary>アイテムの識別子。</summary>
		public string	Identifier;


		/// <summary>アイテムのタイトル。</summary>
		public string	Title;


		/// <summary>アイテムの説明文。</summary>
		public string	Description;


		/// <summary>アイテムの値段。プラットフォームが用意した文字列。</summary>
		public string	PriceString;
	}




	/// <summary>商品購入の結果。</summary>
	public enum BuyResult
	{
		/// <summary>実行中。</summary>
		Running,


		/// <summary>成功。</summary>
		Successed,


		/// <summary>キャンセルされた。</summary>
		Canceled,


		/// <summary>エラー発生。</summary>
		Error
	}




	/// <summary>
	/// 非同期セットアップ処理。IEnumの実行が終わったら準備完了。
	/// @note: ゲームの実行中にかならず1回、このAPIを叩いておくこと。
	/// </summary>
	/// <exception cref="System.InvalidOperationException">リエントラント呼び出し時に送出。</exception>
	public static IEnumerator StartInitialize()
	{
		// This check is made before the wait and again after it. This first one rejects a call
		// made after initialization has already finished.
		if(s_instance != null)
			throw new System.InvalidOperationException("s_instance != null");

		IInAppBillingImpl	new_inst	= null;

		// The constructor subscribes handlers to GoogleIABManager events, so the instance must
		// later go through Terminate to unsubscribe them.
		new_inst	= new InAppBilling_GooglePlayImpl();

		// 初期化待ち。
		foreach(var it in new_inst.StartInitialize())
			yield return it;

		// リエントラントしてきた場合は例外。
		if(s_instance != null)
			throw new System.InvalidOperationException("StartInitializeが多重に呼ばれた？");

		// The instance is assigned even when the inner setup stopped early on a server error. That
		// error can only be seen through LastError.
		s_instance	= new_inst;
		yield return null;
	}




	/// <summary>
	/// 終了化。
	/// </summary>
	/// <exception cref="System.InvalidOperationException">未初期化時に送出。</exception>
	public static void Terminate()
	{
		// After Terminate, s_instance is null again, so StartInitialize may be run once more.
		if(!IsInitializeComplete)
			throw new System.InvalidOperationException("!IsInitializeComplete");

		s_instance.Terminate();
		s_instance = null;
	}




	/// <summary>
	/// 初期化完了状態。
	/// </summary>
	public static bool IsInitializeComplete
	{
		get
		{
			// Initialization counts as complete as soon as an instance has been published.
			if(s_instance == null)
				return false;
			else
				return true;
		}
	}




	/// <summary>
	/// 課金サービスがサポートされているか。
	/// </summary>
	/// <exception cref="System.InvalidOperationException">未初期化時に送出。</exception>
	public static bool IsBillingSupported
	{
		get
		{
			if(!IsInitializeComplete)
				throw new System.InvalidOperationException("!IsInitializeComplete");

			// IsInitialized reports whether billing is supported, and it throws while the support
			// check is still Checking.
			return s_instance.IsInitialized;
		}
	}




	/// <summary>
	/// 商品を購入する。IEnumがnullが返った後なら、非同期処理は完了している前提で。
	/// 成功したかどうかは事後にGetBuyResult()で取得う。
	/// </summary>
	/// <param name="itemId">商品を指定するための値。</param>
	/// <exception cref="System.InvalidOperationException">未初期化時に送出。</exception>
	public static IEnumerator StartBuy(int itemId)
	{
		if(!IsInitializeComplete)
			throw new System.InvalidOperationException("!IsInitializeComplete");

		// Each inner yield is passed on, so the caller's coroutine waits on the same frames and
		// sub-waits.
		foreach(var it in s_instance.StartBuy(itemId))
			yield return it;
	}




	/// <summary>
	/// アイテムの購入結果を返す。必ずStartBuy()が終了し、結果を返した後でなければならない。
	/// </summary>
	/// <exception cref="System.InvalidOperationException">未初期化時に送出。</exception>
	public static BuyResult GetBuyResult()
	{
		// Going through IsBillingSupported makes this throw when uninitialized, when the support
		// check is still pending, and when billing is unsupported.
		if(!IsBillingSupported)
			throw new System.InvalidOperationException("!IsBillingSupported");

		return s_instance.GetBuyResult();
	}




	/// <summary>
	/// サーバーから取得してきた商品情報を返す。
	/// </summary>
	/// <exception cref="System.InvalidOperationException">未初期化時に送出。</exception>
	public static ItemInfo[] GetItemInfo()
	{
		// The item data comes from the inventory query, which only runs after the server item list
		// has loaded.
		if(!IsBillingSupported)
			throw new System.InvalidOperationException("!IsBillingSupported");

		return s_instance.GetItemInfo();
	}




	/// <summary>
	/// Null means either never initialized or already terminated.
	/// </summary>
	private static	IInAppBillingImpl	s_instance	= null;



	// 最後のエラー。
	internal static IABError	LastError
	{
		get
		{
			// Returns null instead of throwing, so this can be read at any time, even before
			// initialization.
			if(s_instance == null)
				return null;
			else
				return s_instance.LastError;
		}
	}
}




/// <summary>
/// GooglePlayプラットフォーム用の実装。
/// </summary>
internal class InAppBilling_GooglePlayImpl : IInAppBillingImpl
{
	/// <summary>
	/// Set by the billingSupported and billingNotSupported event handlers. It stays Checking until
	/// one of them fires.
	/// </summary>
	private enum BillingSupportedType
	{
		Checking,
		Supported,
		NotSupported
	}
	private BillingSupportedType m_BillingSupported		= BillingSupportedType.Checking;


	/// <summary>
	/// queryInventory waits on this field while it is Running, and the inventory event handlers end
	/// that state.
	/// </summary>
	private enum QueryInventoryState
	{
		Nop,
		Running,
		Successed,
		Failed
	}
	private QueryInventoryState			m_QueryInventoryState		= QueryInventoryState.Nop;
	/// <summary>
	/// Purchases reported by the last inventory query. It is set to null when the query fails.
	/// </summary>
	private List<GooglePurchase>		m_PurchaseList				= null;


	/// <summary>
	/// Overall progress of the current purchase, which GetBuyResult maps to the public BuyResult.
	/// </summary>
	private enum BuyState
	{
		Nop,
		Requesting,
		Verifing,
		Consuming,
		Failure,
		Success,
		Canceled
	}
	/// <summary>
	/// Result of the store purchase request, written by the purchase event handlers.
	/// </summary>
	private enum PurchaseState
	{
		Nop,
		Running,
		Successed,
		Cancecled,
		Failed
	}
	private enum ConsumePurchaseState
	{
		Nop,
		Running,
		Successed,
		Failed
	}
	private enum VerifyPurchaseState
	{
		Nop,
		Running,
		SuccessOK,
		SuccessNG,
		Error
	}


	/// <summary>
	/// Stays Nop until the first StartBuy gets past its support check. GetBuyResult throws while it
	/// is Nop.
	/// </summary>
	private BuyState				m_BuyState		= BuyState.Nop;
	/// <summary>
	/// SKU details from the latest successful inventory query. GetItemInfo matches them to server
	/// items by product id.
	/// </summary>
	private List<GoogleSkuInfo>		m_ProdInfoList	= null;


	// 課金アイテムのメモ。
	AGIABItem[]	m_ArrayItem;


	// 内部的なエラー処理。
	private IABError				m_Error	= IABError.Success;


	private PurchaseState			m_PurchaseState		= PurchaseState.Nop;
	/// <summary>
	/// The purchase delivered by purchaseSucceededEvent. StartBuy reads it once the wait ends.
	/// </summary>
	private GooglePurchase			m_Purchase;


	private ConsumePurchaseState	m_ConsumePurchaseState		= ConsumePurchaseState.Nop;


	private VerifyPurchaseState		m_VerifyPurchaseState		= VerifyPurchaseState.Nop;




	/// <summary>
	/// コンストラクタ。
	/// </summary>
	public InAppBilling_GooglePlayImpl()
	{
		// 支払いフローが初期化に成功したとき送信されます。
		GoogleIABManager.billingSupportedEvent							+= billingSupportedEvent;


		// 支払いフローの初期化に失敗したとき送信されます。
		GoogleIABManager.billingNotSupportedEvent						+= billingNotSupportedEvent;


		// 処理時間を短縮するために、支払いサーバから
		// 購入状態をクエリする場合に送信されます。
		GoogleIABManager.queryInventorySucceededEvent					+= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent						+= queryInventoryFailedEvent;


		// 購入要求が成功した場合に送信され、
		// 購入データが確認待ちであることを通知されます。
		// purchaseSucceeden は購入データが確認待ちのため予約された後（たとえば
		// ペイロードが署名され、実行された後、あるいは購入データの署名が
		// 確認された後）に送信されます。
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent		+= purchaseCompleteAwaitingVerificationEvent;


		// 購入要求が成功した場合に送信されます。
		// 購入データを再確認するためにサーバーに送信し、
		// 購入データ（主に購入トークン）を使って購入要求が完了したことを
		// Google に通知する必要があります。
		// 正常な購入は無返答の場合、 Google
		// から3日後に自動的に返金されます（メール発送されます）。
		GoogleIABManager.purchaseSucceededEvent							+= purchaseSucceededEvent;


		// 購入要求の成功中に何らかのエラーが発生した場合に送信されます。
		// サーバがトークンで報告をとれなかった場合（たとえばコードが間違っていて
		// ゲームクラッシュがしたせいで購入が完了する前に、ユーザがゲームの外で
		// トランザクションを完了させてしまった場合）、これは署名検証の失敗が原因となって
		// 発生することもあります。
		// サーバ検証も必要です。サーバはトークンを通して報告をとり、
		// 電話で再認証してきます。
		GoogleIABManager.purchaseFailedEvent							+= purchaseFailedEvent;


		// 購入は正常に消費されました。
		// 状態はクリアされ、同じアイテムを再度購入することが可能です。
		GoogleIABManager.consumePurchaseSucceededEvent					+= consumePurchaseSucceededEvent;


		// このメソッドは消費要求が失敗した場合に送信されます。
		// リトライもしますが、エラーの場合はたとえば「消費」する購入商品が
		// 在庫にない場合や、購入し忘れた場合はコードがこのケースをハンドリングしなければ
		// なりません。
		GoogleIABManager.consumePurchaseFailedEvent						+= consumePurchaseFailedEvent;
	}




	/// <summary>
	/// 終了化。
	/// </summary>
	public void Terminate()
	{
		// 支払いフローが初期化に成功したとき送信されます。
		GoogleIABManager.billingSupportedEvent							-= billingSupportedEvent;


		// 支払いフローの初期化に失敗したとき送信されます。
		GoogleIABManager.billingNotSupportedEvent						-= billingNotSupportedEvent;


		// 処理時間を短縮するために、支払いサーバから
		// 購入状態をクエリする場合に送信されます。
		GoogleIABManager.queryInventorySucceededEvent					-= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent						-= queryInventoryFailedEvent;


		// 購入要求が成功した場合に送信され、
		// 購入データが確認待ちであることを通知されます。
		// purchaseSucceeden は購入データが確認待ちのため予約された後（たとえば
		// ペイロードが署名され、実行された後、あるいは購入データの署名が
		// 確認された後）に送信されます。
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent		-= purchaseCompleteAwaitingVerificationEvent;


		// 購入要求が成功した場合に送信されます。
		// 購入データを再確認するためにサーバーに送信し、
		// 購入データ（主に購入トークン）を使って購入要求が完了したことを
		// Google に通知する必要があります。
		// 正常な購入は無返答の場合、 Google
		// から3日後に自動的に返金されます（メール発送されます）。
		GoogleIABManager.purchaseSucceededEvent							-= purchaseSucceededEvent;


		// 購入要求の成功中に何らかのエラーが発生した場合に送信されます。
		// サーバがトークンで報告をとれなかった場合（たとえばコードが間違っていて
		// ゲームクラッシュがしたせいで購入が完了する前に、ユーザがゲームの外で
		// トランザクションを完了させてしまった場合）、これは署名検証の失敗が原因となって
		// 発生することもあります。
		// サーバ検証も必要です。サーバはトークンを通して報告をとり、
		// 電話で再認証してきます。
		GoogleIABManager.purchaseFailedEvent							-= purchaseFailedEvent;


		// 購入は正常に消費されました。
		// 状態はクリアされ、同じアイテムを再度購入することが可能です。
		GoogleIABManager.consumePurchaseSucceededEvent					-= consumePurchaseSucceededEvent;


		// このメソッドは消費要求が失敗した場合に送信されます。
		// リトライもしますが、エラーの場合はたとえば「消費」する購入商品が
		// 在庫にない場合や、購入し忘れた場合はコードがこのケースをハンドリングしなければ
		// なりません。
		GoogleIABManager.consumePurchaseFailedEvent						-= consumePurchaseFailedEvent;


		// The service binding is released only after every handler has been removed.
		GoogleIAB.unbindService();
	}



	/// <summary>
	/// 非同期セットアップ処理。IEnumの実行が終わったら準備完了。
    /// </summary>
	public IEnumerable StartInitialize()
    {
		// 課金に必要なアイテム情報をAPIから取得する。
		AGAPI.Context_ArrayT<AGIABItem>	context_array;
		{
			// The server item list supplies the product ids used by queryInventory and the
			// positions that StartBuy's itemId indexes.
			context_array	= AGAPI.InAppBilling.GetList();

			// 待機。
			yield return context_array.WaitForAPI();

			// On failure the inventory query is skipped and m_ArrayItem stays null.
			if(context_array.result != AGAPI.APIResult.Success)
			{
				// エラー時。
				Debug.LogWarning( "GetItemListに失敗した：" + context_array.GetErrorMessage() );
				// setError keeps this error only if it is more severe than the one already
				// recorded.
				setError( IABError.CanNotConnectGameServer );

				yield break;
			}

			// 取得したItemをメモっておく。
			m_ArrayItem	= (AGIABItem[])context_array.value;
		}


		// プロダクトリストをGooglePlayに問い合わせ、購入情報を取得する。
		foreach(var it in queryInventory())
			yield return it;

		yield break;
	}




	/// <summary>
	/// 商品を購入する。IEnumがnullが返った後なら、非同期処理は完了している前提で。
	/// 成功したかどうかは事後にGetBuyResult()で取得う。
	/// </summary>
	public IEnumerable StartBuy(int itemId)
	{
		// GooglePlayサーバがサポートしていない場合は購入できない。
		if( !IsInitialized )
		{
			// m_BuyState is left unchanged here, so GetBuyResult shows the previous purchase's
			// state, or throws if no purchase has run.
			yield break;
		}


		// GooglePlayサーバを通じて課金処理を行う。purchaseSucceededEventが購入完了を通知する。
		GooglePurchase	purchase;
		{
			// Only a purchase still waiting on the store is refused. A call made while an earlier
			// purchase is in Verifing is not blocked.
			if(m_BuyState == BuyState.Requesting)
				throw new System.InvalidOperationException();

			m_BuyState		= BuyState.Requesting;
			// These states are set before purchaseProduct is called, so a callback that fires
			// right away is not overwritten.
			m_PurchaseState	= PurchaseState.Running;

			// itemId is a position in the server item list, not a product id. A value outside that
			// list throws.
			var product_id	= m_ArrayItem[itemId].product_id;
			GoogleIAB.purchaseProduct( product_id );

			// Waits one frame at a time until purchaseSucceededEvent or purchaseFailedEvent
			// changes the state.
			while(m_PurchaseState == PurchaseState.Running)
				yield return null;

			// 課金がキャンセルされた。
			if( m_PurchaseState == PurchaseState.Cancecled )
			{
				m_BuyState	= BuyState.Canceled;
				yield break;
			}

			// 課金に失敗。
			else if( m_PurchaseState == PurchaseState.Failed )
			{
				// サーバー側のトランザクション取得に失敗したか？
				Debug.LogWarning( "Google側のトランザクションの取得に失敗した" );

				m_BuyState	= BuyState.Failure;
				yield break;
			}


			// This copy is taken only after the state has become Successed.
			purchase	= m_Purchase;
		}


		// サーバ側のvalidateを待つ。
		m_BuyState	= BuyState.Verifing;
		// The verify step runs against the game server, and its outcome is left in
		// m_VerifyPurchaseState.
		foreach( var it in verifyPurchase(purchase) )
			yield return it;

		// APIがエラーだった。
		if( m_VerifyPurchaseState == VerifyPurchaseState.Error )
		{
			Debug.LogWarning( "購入情報の検証に失敗した" );

			// @note: とにかく商品は使いますよ。
			// @note: 復元処理で課金を復活させたいですからね。
			m_BuyState	= BuyState.Success;

			yield break;
		}


		// SuccessOK and SuccessNG both end as Success. The difference in coins is recorded only in
		// m_VerifyPurchaseState.
		m_BuyState	= BuyState.Success;
	}




	/// <summary>
	/// アイテムの購入結果を返す。必ずStartBuy()が終了し、結果を返した後でなければならない。
	/// </summary>
	public InAppBilling.BuyResult GetBuyResult()
	{
		// Requesting, Verifing and Consuming all count as still running for the caller.
		switch(m_BuyState)
		{
			// Reached in the Nop state, that is, before any StartBuy has set a state.
			default:
				throw new System.InvalidOperationException();

			case BuyState.Requesting:
			case BuyState.Verifing:
			case BuyState.Consuming:
				return InAppBilling.BuyResult.Running;

			case BuyState.Failure:
				return InAppBilling.BuyResult.Error;

			case BuyState.Success:
				return InAppBilling.BuyResult.Successed;

			case BuyState.Canceled:
				return InAppBilling.BuyResult.Canceled;
		}
	}




	/// <summary>
	/// サーバーから取得してきた商品情報を返す。
	/// </summary>
	public InAppBilling.ItemInfo[] GetItemInfo()
	{
		// Results follow the order of the server item list. Items with no matching SKU from Google
		// Play are dropped.
		List<InAppBilling.ItemInfo>	result_list	= new List<InAppBilling.ItemInfo>();

		foreach( var item in m_ArrayItem)
		{
			int index	= m_ProdInfoList.FindIndex( x=>x.productId==item.product_id );
			if(index >= 0)
			{
				var info	= new InAppBilling.ItemInfo();
				info.Value			= item.amount;
				// Micros are divided by a million with integer truncation. For example, 120000000
				// gives 120, but 990000 gives 0.
				info.Price			= (int)(m_ProdInfoList[index].priceAmountMicros / 1000000);
				info.Title			= m_ProdInfoList[index].title;
				info.Identifier		= item.product_id;
				info.PriceString	= m_ProdInfoList[index].price;
				result_list.Add(info);
			}
		}

		return result_list.ToArray();
	}




	// より重いエラーだけを記録する。
	void	setError(IABError error)
	{
		// When the levels are equal, the error recorded first is kept.
		if(m_Error.Lv >= error.Lv)
			return;

		m_Error	= error;
	}




	// 内部的なエラー。
	public IABError LastError
	{
		get { return m_Error; }
	}




	// 課金サポートの確認が終わるまで待つ。
	IEnumerable	pollBillingSupported()
	{
		// Yields a frame each time while the support check is pending, and ends once either
		// support event has fired.
		while(m_BillingSupported == BillingSupportedType.Checking)
			yield return null;
	}




	/// <summary>
	/// 課金サービスがサポートされているか。
	/// </summary>
	/// <exception cref="System.InvalidOperationException">確認中に送出。</exception>
	public bool IsInitialized
	{
		get
		{
			// Throwing here, rather than returning false, keeps a pending support check from being
			// read as unsupported.
			if(m_BillingSupported == BillingSupportedType.Checking)
				throw new System.InvalidOperationException();

			return m_BillingSupported == BillingSupportedType.Supported;
		}
	}




	// プロダクトリストをGooglePlayに問い合わせ、購入情報を取得する。
	IEnumerable	queryInventory()
	{
		// Refuses to start a second query while one is waiting on its result event.
		if(m_QueryInventoryState == QueryInventoryState.Running)
			throw new System.InvalidOperationException();

		m_QueryInventoryState	= QueryInventoryState.Running;

		// 課金プロダクトリストを作る。
		List<string>	product_key_list	= new List<string>();
		{
			foreach( AGIABItem useItem in m_ArrayItem )
				product_key_list.Add( useItem.product_id );
		}

		// The product ids are sent as an array in the same order as m_ArrayItem.
		GoogleIAB.queryInventory( product_key_list.ToArray() );

		// A failed query also ends this wait. StartInitialize still completes, and the failure
		// only shows in m_QueryInventoryState.
		while(m_QueryInventoryState == QueryInventoryState.Running)
			yield return null;
	}




	/// <summary>
	/// Consumes by product id, then waits until the consume success or failure event ends the
	/// Running state.
	/// </summary>
	IEnumerable	consumePurchase(GooglePurchase purchase)
	{
		m_ConsumePurchaseState	= ConsumePurchaseState.Running;
		Debug.Log("consumePurchase() " + purchase.productId);
		GoogleIAB.consumeProduct( purchase.productId );

		while(m_ConsumePurchaseState == ConsumePurchaseState.Running)
			yield return null;
	}




	#region コールバック。
	void	billingSupportedEvent()
	{
		log("billingSupportedEvent");
		// Setting this ends the Checking state that IsInitialized and pollBillingSupported depend
		// on.
		m_BillingSupported = BillingSupportedType.Supported;
	}




	void	billingNotSupportedEvent(string error)
	{
		log("billingNotSupportedEvent: " + error);
		m_BillingSupported = BillingSupportedType.NotSupported;
	}




	void	queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// The lists are copied, so this instance keeps its own lists apart from those passed to
		// the event.
		m_ProdInfoList			= new List<GoogleSkuInfo>(skus);
		m_QueryInventoryState	= QueryInventoryState.Successed;
		m_PurchaseList			= new List<GooglePurchase>(purchases);
	}




	void	queryInventoryFailedEvent(string error)
	{
		log("queryInventoryFailedEvent: " + error);
		m_QueryInventoryState	= QueryInventoryState.Failed;
		// m_ProdInfoList keeps its previous value, which is still null if no query has ever
		// succeeded.
		m_PurchaseList			= null;
	}




	void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
	{
		// Only logs. The purchase wait keeps going until the success or failure event arrives.
		log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
	}
	void purchaseSucceededEvent(GooglePurchase purchase) {
		log("purchaseSucceededEvent: " + purchase);
		m_Purchase = purchase;
		m_PurchaseState	= PurchaseState.Successed;
	}




	void purchaseFailedEvent(string error, int response) {
		log("purchaseFailedEvent: " + error + ", response: " + response);
		// Every store failure ends up here as Failed. No handler shown here sets Cancecled.
		m_PurchaseState = PurchaseState.Failed;
	}
	void consumePurchaseSucceededEvent(GooglePurchase purchase) {
		log("consumePurchaseSucceededEvent: " + purchase);
		m_ConsumePurchaseState	= ConsumePurchaseState.Successed;
	}




	void consumePurchaseFailedEvent(string error) {
		log("consumePurchaseFailedEvent: " + error);
		m_ConsumePurchaseState	= ConsumePurchaseState.Failed;
	}
	#endregion




	// AGSに検証状態を通知。
	IEnumerable	verifyPurchase(GooglePurchase purchase)
	{
		// The coin count is saved before the server call so growth can be detected. For example,
		// 100 before and 220 returned gives SuccessOK, while 100 returned gives SuccessNG.
		int before_coins = UserWork.PCoinRM;
		var context = AGAPI.InAppBilling.BuyCoin(purchase);
		yield return GL.StartCoroutine( context.WaitForAPI() );

		if( context.result != AGAPI.APIResult.Success )
		{
			// A failed API call leaves the coin check undone and marks the whole verification as
			// Error.
			m_VerifyPurchaseState = VerifyPurchaseState.Error;
			yield break;
		}
		else
		{
			if( context.value.platinum_coin != before_coins )
				m_VerifyPurchaseState = VerifyPurchaseState.SuccessOK;
			else
				// プラチナコインが増加してないので、何かエラーがある。
				m_VerifyPurchaseState = VerifyPurchaseState.SuccessNG;
		}
	}




	/// <summary>
	/// The format is applied only when args are given, so braces in text such as purchase data are
	/// never parsed as placeholders.
	/// </summary>
	static void	log( string format, params object[] args)
	{
		var message	= format;
		if(args.Length > 0)
			message	= string.Format(format, args);
		Debug.Log(message);
	}




	/// <summary>
	/// Uses the same format rule as log, but writes at warning level.
	/// </summary>
	static void	warning( string format, params object[] args)
	{
		var message	= format;
		if(args.Length > 0)
			message	= string.Format(format, args);
		Debug.LogWarning(message);
	}
}
