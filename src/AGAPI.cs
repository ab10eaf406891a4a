/*
 * Wraps each server call in a Context object that sends an AMF request through UCSS, waits for its
 * callbacks and then applies one shared error policy. Each static RPC method builds a parameter
 * list, usually the session object from cmn_param followed by the call's own arguments. It then
 * creates a Context typed to the expected result and calls DoRequest with a handler that copies
 * the response into UserWork. Callers run the returned context's WaitForAPI coroutine, which waits
 * for Success, Error or Timeout to set the result, runs ProcessError to log in again, resend, show
 * a dialog or return to the title scene, and only then calls the handler. Static session_id from
 * the last login response and m_sequence from the last response are written into every session
 * object built afterwards. WaitForInitialize waits for the UCSS setup started by StartInitialize
 * before it fetches the app version and restores saved credentials.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class AGAPI
{
	/// <summary>
	/// Seconds a request may take before its timeout callback fires. DoRequest sets it on each
	/// request, and StartInitialize and OnAMFInited set it as the UCSS default.
	/// </summary>
	public const int DEFAULT_TIMEOUT_SEC = 15;

	/// <summary>
	/// Key passed to UserIO whenever the saved account is written or read, in both normal and
	/// rental mode.
	/// </summary>
	const string ACCOUNT_SAVE_KEY = "ACCOUNT_SAVE_KEY";

	/// <summary>
	/// Last non-zero sequence taken from a response by ReceiveCommonData. CreateSession copies it
	/// into each new session, so a request carries the value from the most recent accepted
	/// response.
	/// </summary>
	static int m_sequence;
	/// <summary>
	/// Count of requests in flight, shared by all contexts. DoRequest raises it only when it really
	/// sends; the Success, Error and Timeout callbacks lower it.
	/// </summary>
	public static int m_request_count { get; private set; }
	/// <summary>
	/// Parameter list whose ToString prints each item followed by ", ", writing null items as
	/// "null".
	/// </summary>
	class ParamList : List<object> 
	{
		public override string ToString ()
		{
			StringBuilder sb = new StringBuilder ();
			foreach (var item in this) {
				sb.Append (item ?? "null");
				sb.Append (", ");
			}
			return sb.ToString ();
		}
	}
	
	/// <summary>
	/// Outcome of one request attempt, held in Context.result. None means a callback is still
	/// awaited. Retry means ProcessError asked for a resend, and it remains the final value once
	/// resends run out.
	/// </summary>
	public enum APIResult
	{
		None = -1,
		Success,
		Timeout,
		ServerError,
		ErrorCode,
		DataParseError,
		SessionError,

		IOError,
		Retry,
	}

	/// <summary>
	/// Handling that Context.errorLevel picks for a finished request and that ProcessError switches
	/// on. SuccessNG has no case in that switch, so such a response ends with result ErrorCode, no
	/// dialog and no onSuccess call.
	/// </summary>
	public enum APIErrorLevel
	{
		SuccessOK,
		SuccessNG,
		AutoRetry,
		Message,
		MessageRetry,
		Back,
		Restart,
		Lock,
		Etc,
		NeedUpdate,
	}

	/// <summary>
	/// One server call together with its retry state. T is the type the response value must have.
	/// WaitForAPI may call DoRequest again on the same instance to resend, reusing the stored entry
	/// point, parameters and handler.
	/// </summary>
	public class Context<T> where T : class
	{
		/// <summary>
		/// Current AMF request. DoRequest replaces it on every send or resend.
		/// </summary>
		protected AMFRequest request;
		/// <summary>
		/// Parsed response. Set by Success or by the no-session shortcut in DoRequest, and not
		/// cleared when a request is resent.
		/// </summary>
		protected AGResult data;
		protected Action<T> onSuccess;
		/// <summary>
		/// Entry point and parameters kept so that WaitForAPI can resend the same call, and so that
		/// ProcessError can swap in a fresh session after logging in again.
		/// </summary>
		protected string m_entryPoint;
		protected IList<object> m_paramList;

		APIResult _result = APIResult.None;
		public APIResult result { 
			get { return _result; }
			protected set { _result = value; }
		}

		/// <summary>
		/// Classifies a finished call. For a parsed response it checks the code: 0 gives SuccessOK,
		/// 3004 gives NeedUpdate, and any other code is classified by its thousands digit.
		/// Transport and parse failures map directly to retry dialogs or a restart.
		/// </summary>
		public APIErrorLevel errorLevel {
			get {
				switch (result) {
				case APIResult.Success:
				case APIResult.ErrorCode:
					// Success or ErrorCode without stored data cannot be classified by code, so
					// the game is sent back to the title.
					if (data == null) {
						return APIErrorLevel.Restart;
					}
					if (data.code == 0) {
						return APIErrorLevel.SuccessOK;
					} else if (data.code == 3004) {
						return APIErrorLevel.NeedUpdate;
					}

					// Integer division truncates toward zero. Examples: 1011 gives 1 (AutoRetry),
					// 3006 gives 3 (Restart), 4100 gives 4 (Message). Codes from 1 to 999 and
					// negative codes above -1000 give 0 (SuccessNG). Codes in the 5000s or 8000s,
					// and codes of 10000 or more, fall to default and count as SuccessOK.
					switch (data.code / 1000) {
					case 0:
						return APIErrorLevel.SuccessNG;
					case 1:
						return APIErrorLevel.AutoRetry;
					case 2:
						return APIErrorLevel.Back;
					case 3:
						return APIErrorLevel.Restart;
					case 4:
						return APIErrorLevel.Message;
					case 6:
					case 7:
						return APIErrorLevel.Etc;
					case 9:
						return APIErrorLevel.Lock;
					default:
						return APIErrorLevel.SuccessOK;
					}
				case APIResult.ServerError:
					return APIErrorLevel.MessageRetry;
				case APIResult.Timeout:
					return APIErrorLevel.MessageRetry;
				case APIResult.DataParseError:
					return APIErrorLevel.Restart;
				case APIResult.SessionError:
					return APIErrorLevel.Restart;
				case APIResult.IOError:
					return APIErrorLevel.Restart;
				default:
					return APIErrorLevel.Restart;
				}
			}
		}
		/// <summary>
		/// Null unless the result is Success. Because the cast uses as, a stored value of another
		/// type also reads as null.
		/// </summary>
		public T value {
			get {
				if (result != APIResult.Success) {
					return null;
				}
				return data.value as T;
			}
		}

		/// <summary>
		/// Login attempts ProcessError may make when a response reports a lost session. A value
		/// above zero also enables the no-session shortcut in DoRequest. Calls that must work
		/// before any session exists set it to 0.
		/// </summary>
		int _retry = 3;
		public int retry {
			get { return _retry; }
			set { _retry = value; }
		}
		/// <summary>
		/// Resends left to WaitForAPI, lowered by one before each resend. At 0, MessageRetry shows
		/// only a close button and WaitForAPI stops with result Retry.
		/// </summary>
		int _retry2 = 5;
		public int retry2 {
			get { return _retry2; }
			set { _retry2 = value; }
		}

		/// <summary>
		/// Runs once per response, started by WaitForAPI. It first handles a lost session on a
		/// parsed response, then calls onSuccess if the result is still Success, and otherwise acts
		/// on errorLevel. Only a Retry result makes WaitForAPI send again; any other result left
		/// here ends the wait.
		/// </summary>
		protected IEnumerator ProcessError ()
		{
			if (result == APIResult.Success) {
				// Each pass spends one retry on a Login request and pumps that context's
				// WaitForAPI inside this coroutine, passing on each yielded item so the caller
				// waits for the login. With retry 3 and every login failing: three attempts,
				// one-second pauses after the first and second, then the SessionError check below.
				while (retry > 0 && data.IsSessionLost ()) {
					retry--;
					var ctx = Login ();
					var e = ctx.WaitForAPI();
					while (e.MoveNext()) {
						yield return e.Current;
					}
					if (ctx.result == APIResult.Success) {
						// Only index 0 is replaced, and only when it holds a session, because
						// lists not built by cmn_param carry other values there. Contexts with
						// retry 0 never enter this loop, so an empty list is never indexed here.
						if (m_paramList[0] is AGSession) {
							m_paramList[0] = AGAPI.CreateSession();
						}
						// Makes WaitForAPI resend the original call with the updated session.
						result = APIResult.Retry;
						yield break;
					} else if (retry > 0) {
						yield return new WaitForSeconds(1);
					}
				}
				// The session is still reported lost after all attempts. The call ends as
				// SessionError with no dialog, and WaitForAPI stops because the result is neither
				// None nor Retry.
				if (data.IsSessionLost()) {
					result = APIResult.SessionError;
					yield break;
				} else if (this.errorLevel != APIErrorLevel.SuccessOK) {
					result = APIResult.ErrorCode;
				}
			}
			// Handlers run here, inside the coroutine, not in the network callback. They run only
			// for a response that passed every check, and they may receive null when the response
			// value was null.
			if (result == APIResult.Success) {
				if (onSuccess != null) {
					onSuccess (value);
				}
				yield break;
			}

			switch (this.errorLevel) {
			// Pauses one second only if resends remain, then asks for a resend. With retry2 at 0,
			// WaitForAPI stops at once with result Retry.
			case APIErrorLevel.AutoRetry:
				if (retry2 > 0) {
					yield return new WaitForSeconds(1);
				}
				result = APIResult.Retry;
				yield break;
			// The button the user picks is not examined: the result becomes Retry either way. With
			// no resends left only a close button is offered, and WaitForAPI then ends with Retry.
			case APIErrorLevel.MessageRetry:
				{
					string choice_message = GetErrorMessage();
					BTN btn_type = BTN.OK_CANCEL;
					if (retry2 == 0) {
						btn_type = BTN.CLOSE;
					}
					yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(choice_message, btn_type));
					result = APIResult.Retry;
				}
				yield break;
			// No dialog is shown; the result stays ErrorCode and the caller can read code.
			case APIErrorLevel.Etc:
				yield break;
			// After the dialog the result stays as it was and control returns to the caller.
			case APIErrorLevel.Message:
			case APIErrorLevel.Back:
				yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(GetErrorMessage(), BTN.CLOSE));
				yield break;
			// After the dialog, code 3006 also sets the flag for a fresh JSON download. The title
			// scene is then loaded, and the endless loop keeps this coroutine, and so WaitForAPI,
			// from ever returning.
			case APIErrorLevel.Restart:
				yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(GetErrorMessage(), BTN.CLOSE));
				if (data != null && data.code == 3006) {
					GameMain.s_needJsonDownload = true;
				}
				UT.ChangeScene("Title");
				while (true) {
					yield return null;	// Don't back to caller.
				}
			// The dialog repeats without end, so play cannot continue past this call.
			case APIErrorLevel.Lock:
				while (true) {
					yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(GetErrorMessage(), BTN.CLOSE));
				}
			// Reached for code 3004. After each dialog the app's store page is opened, the title
			// scene is loaded, and the coroutine stays suspended as in Restart.
			case APIErrorLevel.NeedUpdate:
				while (true) {
					yield return GL.StartCoroutine(CUiMessageWindow.ShowDialog(GetErrorMessage(), BTN.CLOSE));
					UnityEngine.Application.OpenURL ("https://play.google.com/store/apps/details?id=jp.co.sollazo.valnetor");
					UT.ChangeScene("Title");
					while (true) {
						yield return null;	// Don't back to caller.
					}
				}
			}
		}

		/// <summary>
		/// Start this after DoRequest; the static RPC methods have already called it. The inner
		/// loop waits until a callback sets result, ProcessError runs, and a Retry resend sets
		/// result back to None, so the outer loop repeats. With retry2 5 and constant server
		/// errors: six attempts, then the wait ends with Retry. If result is not None when the wait
		/// begins, as after the no-session shortcut, the loop body never runs, and ProcessError and
		/// onSuccess are skipped.
		/// </summary>
		public IEnumerator WaitForAPI () {
			while (result == APIResult.None) {
				while (result == APIResult.None) {
					yield return null;
				}
				yield return GL.StartCoroutine(ProcessError());
				
				//retry
				if (result == APIResult.Retry) {
					if (retry2 == 0) {
						yield break;
					}
					retry2--;
					DoRequest(m_entryPoint, m_paramList, onSuccess);
				}
			}
		}

		protected static string ShowAMFObjectContent (object data, int depth = 0)
		{
			string str = string.Empty;
			return str;
		}
		/// <summary>
		/// A null response value counts as matching T, so a typed call can succeed with a null
		/// value and its handler then receives null.
		/// </summary>
		protected bool valueIsT (AGResult data)
		{
			if (data.value == null) {
				return true;
			}
			return data.value is T;
		}

		/// <summary>
		/// Callback for a delivered response. It only classifies and stores the response; handlers
		/// run later in ProcessError. A non-AGResult payload or a value of the wrong type becomes
		/// DataParseError, which leads to Restart. Common data is applied only for accepted
		/// responses, and the transaction is removed on every path.
		/// </summary>
		protected virtual void Success (object _data, string _transactionId)
		{
			m_request_count--;
			Debug.Log ("success " + _transactionId);
			if (!(_data is AGResult)) {
				ShowAMFObjectContent (_data);
				result = APIResult.DataParseError;
			} else if (!valueIsT(_data as AGResult)) {
				ShowAMFObjectContent (_data);
				result = APIResult.DataParseError;
			} else {
				data = _data as AGResult;
				result = APIResult.Success;
				AGAPI.ReceiveCommonData (data);
			}
			UCSS.RemoveTransaction (UCSSservices.amf, _transactionId);
		}

		/// <summary>
		/// Sets ServerError only while no result exists yet, so a Timeout recorded just before is
		/// kept. Both results map to MessageRetry.
		/// </summary>
		void Error (string _error, string _transactionId)
		{
			m_request_count--;
			if (result == APIResult.None) {
				result = APIResult.ServerError;
			}
			Debug.Log ("error: " + _error + "\r\ntid: " + _transactionId);
			UCSS.RemoveTransaction (UCSSservices.amf, _transactionId);
		}

		/// <summary>
		/// Records Timeout before delegating to Error, whose None check then leaves it in place.
		/// </summary>
		void Timeout (string _transactionId)
		{
			m_request_count--;
			result = APIResult.Timeout;
			Error ("Timeout", _transactionId);
		}

		/// <summary>
		/// Resets result to None so that WaitForAPI waits again, and keeps the entry point,
		/// parameters and handler for later resends. The previous data is not cleared.
		/// </summary>
		public void DoRequest (string ep, IList<object> paramList, Action<T> onSuccess = null)
		{
			m_entryPoint = ep;
			m_paramList = paramList;
			result = APIResult.None;
			this.request = new AMFRequest (ep, paramList);
			this.request.timeOut = DEFAULT_TIMEOUT_SEC;
			this.onSuccess = onSuccess;
			this.request.successCallback = Success;
			this.request.onError = Error;
			this.request.onTimeOut = Timeout;
			// With no session yet and retry above zero, nothing is sent. The context gets result
			// Success and a new AGResult with code 1011, which errorLevel maps to AutoRetry, and
			// m_request_count is unchanged. Calls with retry 0, such as Login, skip this branch
			// and reach the server.
			if (retry > 0 && string.IsNullOrEmpty(AGAPI.session_id)) {
				// Avoid login deadlock;
				result = APIResult.Success;
				data = new AGResult();
				data.code = 1011;
				return;
			}

			m_request_count++;
			UCSS.DoRequest (UCSSservices.amf, this.request);
		}

		/// <summary>
		/// Returns the server's message whenever a response was stored. Otherwise it picks fixed
		/// text by result and logs a warning, and an unlisted result appends the enum name.
		/// </summary>
		internal string GetErrorMessage() {
			if (data != null) {
				return data.error_message;
			}
			switch (result) {
			case APIResult.Success:
				return "成功";
			case APIResult.DataParseError:
				Debug.LogWarning("データパースエラー");
				return "通信エラーが発生しました。\r\n一度タイトル画面へ戻ります。";
			case APIResult.Timeout:
				Debug.LogWarning("通信がタイムアウトしました");
				return "通信エラーが発生しました。\r\nWi-Fi環境など、通信しやすい場所で再度お試しいただくか、\r\nお時間をおいてのプレイをお願い致します。";
			case APIResult.ServerError:
				Debug.LogWarning("サーバーでエラーが発生しました");
				return "通信エラーが発生しました。\r\nWi-Fi環境など、通信しやすい場所で再度お試しいただくか、\r\nお時間をおいてのプレイをお願い致します。";
			case APIResult.SessionError:
				Debug.LogWarning("セッションが不正です。\r\nタイトルに戻ってやり直してください。");
				return "通信エラーが発生しました。\r\n一度タイトル画面へ戻ります。";
			default:
				return "不明なエラーです: " + result;
			}
		}

		/// <summary>
		/// Reads the stored response, so it throws NullReferenceException until Success or the
		/// no-session shortcut has set data.
		/// </summary>
		public int code { get { return data.code; }}
	}

	/// <summary>
	/// Variant for calls whose value is an array. Elements are cast to T and stored as T[]. Because
	/// T is a reference type, T[] is also an object[], so the base class checks and value still
	/// work.
	/// </summary>
	public class Context_ArrayT<T> : Context<object[]> where T : class
	{
		/// <summary>
		/// Replaces the base type check, which would accept only object[]. A null value is
		/// accepted, a non-array value becomes DataParseError, and an array is converted element by
		/// element.
		/// </summary>
		protected override void Success (object _data, string _transactionId)
		{
			m_request_count--;
			Debug.Log ("success " + _transactionId);
			if (!(_data is AGResult)) {
				ShowAMFObjectContent (_data);
				result = APIResult.DataParseError;
			} else {
				var data = _data as AGResult;
				// A null value is accepted as success, and ProcessError later calls onSuccess with null.
				if (data.value == null) {
					this.data = data;
					result = APIResult.Success;
					AGAPI.ReceiveCommonData (this.data);
				} else if (!(data.value is object [])) {
					ShowAMFObjectContent (_data);
					result = APIResult.DataParseError;
				} else {
					// Each element is cast to T. An element of another type throws
					// InvalidCastException here, inside the network callback.
					data.value = Array.ConvertAll<object, T> (data.value as object[], o => (T)o);
					this.data = data;
					result = APIResult.Success;
					AGAPI.ReceiveCommonData (this.data);
				}
			}
			UCSS.RemoveTransaction (UCSSservices.amf, _transactionId);
		}
		/// <summary>
		/// Hides the base DoRequest. The stored handler is a wrapper that ignores its object[]
		/// argument and passes data.value as T[]. Resends made by WaitForAPI reuse this wrapper.
		/// </summary>
		public void DoRequest (string ep, IList<object> paramList, Action<T[]> onSuccess = null)
		{
			base.DoRequest (ep, paramList, o => {
				if (onSuccess != null) {
					onSuccess (data.value as T[]);
				}
			});
		}
	}

	/// <summary>
	/// Set only by OnAMFInited, when UCSS reports the AMF service ready.
	/// </summary>
	public static bool isInitialized { get; private set; }

	public static String SERVER_URL()
	{
		// AMF endpoint on the normal API host.
		return GL.URL_API() + "Amfphp/";
	}

	public static String SERVER_URL_R()
	{
		// AMF endpoint on the host that GL.URL_API_R returns; ChangeHostRev switches to it in
		// rental mode.
		return GL.URL_API_R() + "Amfphp/";
	}

	/// <summary>
	/// While null or empty, contexts with retry above zero take the no-session shortcut in
	/// DoRequest instead of sending.
	/// </summary>
	static string session_id = null;	// Set by OnLogin
	
	// RPCのパラメータ部から、session_idを含む'session'フィールドを生成する
	static AGSession CreateSession()
	{
		// Built anew for each call, so it holds the session_id, user and sequence current at build
		// time. A resend reuses this object unless a login in ProcessError replaces it.
		return new AGSession {
			session_id = session_id,
			user_game_id = UserWork.UserId,
			app_version = 3,
			data_version = UserWork.DataVersion,
			sequence = m_sequence,
		};
	}

	/// <summary>
	/// Index 0 is always the session; ProcessError relies on this when it swaps in a new session
	/// after logging in again.
	/// </summary>
	static List<object> cmn_param()
	{
		ParamList param = new ParamList();
		param.Add(CreateSession());		// session
		return param;
	}
	
	/*** Common Functions ***/

	internal static DateTime Obj2DateTime(object o) 
	{
		// Returns default(DateTime) for null, for types other than DateTime and string, and for
		// strings that DateTime.TryParse cannot read with the current culture.
		if (o == null) {
			return new DateTime();
		}
		if (o is DateTime) {
			return (DateTime)o;
		}
		if (o is string) {
			DateTime from;
			if (DateTime.TryParse (o as string, out from)) {
				return from;
			}
		}
		return new DateTime();
	}

	/// <summary>
	/// Does nothing once initialized. isInitialized is set later by OnAMFInited, not here, so a
	/// second call made before that callback starts UCSS setup again.
	/// </summary>
	public static void StartInitialize()
	{
		if (isInitialized) {
			return;
		}
		Crittercism.LeaveBreadcrumb("AGAPI.StartInitialize()");
		UCSSconfig.amfDefaultVersion = 3;
		UCSSconfig.requestDefaultTimeOut = DEFAULT_TIMEOUT_SEC;
		UCSS.InitService (UCSSprotocols.amf, UCSSservices.amf, SERVER_URL (),
		                  OnAMFInited,
		                  OnAMFError);
	}
	public static void ChangeHostRev()
	{
		Crittercism.LeaveBreadcrumb("AGAPI.ChangeHostRev()");
		// Re-initializes the existing AMF protocol on the rental-mode host. OnAMFInited runs again
		// on success.
		var proto = (AMFProtocol)UCSS.GetInitedProtocol (UCSSservices.amf.ToString());
		proto.Init (SERVER_URL_R (), OnAMFInited, OnAMFError);
	}

	/// <summary>
	/// Waits for UCSS setup, then fetches the app version. GetAppVersion uses retry 0, so it
	/// reaches the server without a session.
	/// </summary>
	public static IEnumerator WaitForInitialize ()
	{
		while (!isInitialized) {
			yield return null;
		}

		yield return GL.StartCoroutine(GetAppVersion().WaitForAPI());

		if (UserWork.rental_mode) {
			// Rental mode is switched to the rental host only after the version call has gone to
			// the normal host.
			ChangeHostRev();
		}

		// Only restores saved credentials into UserWork; no Login request is made here, despite
		// the flag's name.
		var ai = LoadAccount();
		bool login_succeed = (ai != null);

		if (login_succeed) {
			Crittercism.SetUsername(UserWork.UserId.ToString());
			UserWork.UserId = ai.user_id;
			UserWork.UserPassword = ai.user_pass;
			GL.SetPartyTrack();
		}
	}

	/// <summary>
	/// Picks the "account" or "account_r" file by rental mode. Any exception while loading counts
	/// as no saved account.
	/// </summary>
	static AccountInfo LoadAccount()
	{
		if (!UserWork.rental_mode) {
			try {
				return UserIO.LoadJson<AccountInfo>("account", ACCOUNT_SAVE_KEY);
			} catch(Exception) {
			}
		} else {
			try {
				return UserIO.LoadJson<AccountInfo>("account_r", ACCOUNT_SAVE_KEY);
			} catch(Exception) {
			}
		}
		return null;
	}

	class AccountInfo
	{
		public int user_id;
		public string user_pass;
	}

	public static bool IsFirst()
	{
		// True when no account file loads, including when loading fails.
		var ai = LoadAccount();
		return ai == null;
	}

	public static Context<object> GetAppVersion()
	{
		ParamList param = new ParamList ();
		var ctx = new Context<object>();
		// Sent with an empty list and retry 0, so neither the no-session shortcut nor the relogin
		// loop, which indexes the list, applies.
		ctx.retry = 0;
		ctx.DoRequest("Account.GetAppVersion", param, OnGetAppVersion);
		return ctx;
	}
	static void OnGetAppVersion(object result)
	{
		// Unboxes the value, so the server must return a boxed int; null or another numeric type
		// throws inside the onSuccess call.
		UserWork.server_version = (int)result;
	}

	public static Context<AGLogin> Login()
	{
		// A null stored password is sent as an empty string.
		return Login (UserWork.UserId, UserWork.UserPassword ?? string.Empty);
	}
	
	public static Context<AGLogin> Login(int user_id, string user_pass) 
	{
		// The session goes first even here, with whatever session_id is current, possibly none.
		List<object> param = cmn_param ();

		param.Add((object)user_id);		// user_id
		param.Add((object)user_pass);		// user_pass
		param.Add(ClientInfo());		// client_info

		Context<AGLogin> ctx = new Context<AGLogin>();
		// Retry 0 lets a login go out before any session exists and keeps a failed login from
		// starting another login.
		ctx.retry = 0;
		ctx.DoRequest("Account.Login", param, OnLogin);
		// The tracking event is sent when the request is issued, not when it succeeds.
		GL.SendPartyTrack (GL.PARTYTRACK_TYPE.LOGIN);
		return ctx;
	}
	static void OnLogin (AGLogin data)
	{
		// A call whose value is null stores nothing. Otherwise the new session_id is used by every
		// later CreateSession. SetName, SetIcon and SetGender also use this handler because they
		// too return AGLogin.
		if (data == null) {
			return;
		}
		session_id = data.session_id;

		UserWork.OnLogin(data);
	}

	static AGClientInfo ClientInfo(mm4.GameConfig config = null)
	{
		// Without a config the global mm4.g_config is used.
		if (config == null) {
			config = mm4.g_config;
		}
		var ret = new AGClientInfo();
		ret.device_model = SystemInfo.deviceModel;
		ret.operating_system = SystemInfo.operatingSystem;
		ret.push_key = string.Empty;
		// The push key is fetched only when push notices are enabled; otherwise an empty string is
		// sent.
		if (config.push_notice) {
			ret.push_key = PushNotification.GetPushKey();
		}
		ret.os_type = 2;	// 2: Android	3: iPhone	4: others

		return ret;
	}

	static AGCard AGCardFromKirifuda (int card_id, KIRIFUDA_T kirifuda)
	{
		// Builds the card sent to the server from a card number and its kirifuda row id and level.
		AGCard card = new AGCard {
			card_id = card_id,
			card_row = kirifuda.itemId,
			card_lv = kirifuda.lv,
		};
		return card;
	}

	public static Context<AGCreateAccont> CreateAccount(string inv_code)
	{
		List<object> param = cmn_param ();
		param.Add(inv_code);
		param.Add(ClientInfo());		// client_info

		Context<AGCreateAccont> ctx = new Context<AGCreateAccont>();
		// Retry 0, as for Login: the account is created before any session exists.
		ctx.retry = 0;
		ctx.DoRequest("Account.CreateAccount", param, OnCreateAccount);
		return ctx;
	}
	static void OnCreateAccount (AGCreateAccont data)
	{
		if (data == null) {
			return;
		}
		Crittercism.SetUsername(UserWork.UserId.ToString());
		Crittercism.LeaveBreadcrumb("AGAPI.CreateAccount()");
		// The new credentials are put in UserWork before the embedded login data is applied, and
		// are then saved to the account file for the current mode.
		UserWork.UserId = data.user_game_id;
		UserWork.UserPassword = data.user_password;
		GL.SetPartyTrack();

		var saveData = new AccountInfo();
		saveData.user_pass = data.user_password;
		saveData.user_id = data.user_game_id;

		// The local unlock and information files are deleted so that they do not carry over into
		// the new account.
		UserIO.DeleteFile("unlock");
		UserIO.DeleteFile("information");
		// Applies the login block returned with the new account, which stores its session_id for
		// later calls.
		OnLogin (data.login_data);

		if (!UserWork.rental_mode) {
			if (!UserIO.SaveJson("account", saveData, ACCOUNT_SAVE_KEY)) {
				// アカウント初期化が失敗した場合（もう遅かった・・・）
			}
		} else {
			if (!UserIO.SaveJson("account_r", saveData, ACCOUNT_SAVE_KEY)) {
				// アカウント初期化が失敗した場合（もう遅かった・・・）
			}
		}
		return;
	}

	public static Context<AGDummyAPI> DummyAPI (params object[] param)
	{
		List<object> paramList = cmn_param ();
		// The extra arguments travel nested as one list after the session, not as separate
		// parameters.
		ParamList list = new ParamList();
		list.AddRange(param);
		paramList.Add(list);		// param_list
		Context<AGDummyAPI> ctx = new Context<AGDummyAPI>();
		ctx.DoRequest("Debug.DummyAPI", paramList);
		return ctx;
	}

	static void OnAMFInited() {
		Debug.Log("OnAMFInited()");
		// WaitForInitialize's first loop waits on this flag. The timeout default is written again
		// after each successful setup.
		isInitialized = true;
		UCSSconfig.requestDefaultTimeOut = DEFAULT_TIMEOUT_SEC;
	}

	static void OnAMFError(string error, string transactionId) {
		// Only logs the failure. isInitialized stays false, so WaitForInitialize keeps waiting.
		Debug.Log(string.Format("OnAMFError(error: {0}, transactionId: {1})", error, transactionId));
	}

	// 汎用的に受け取る情報は、ここに書くとよさそう
	static void ReceiveCommonData (AGResult data)
	{
		// Called only from Success handlers, for accepted responses.
		if (data == null) {
			return;
		}
		// A sequence of 0 keeps the previous value, so later sessions still carry the last
		// non-zero one.
		if (data.sequence != 0) {
			m_sequence = data.sequence;
		}
		UserWork.SetServerTime (data.time);
	}

/*** RPC functions ***/

	// 25 AGQuestCheckParam QuestCheck.GetQuestCheckParam( string transfer_string )
	internal static Context<AGQuestCheckParam> GetQuestCheckParam(string transfer_string) {
		// Built without cmn_param, so the string sits at index 0 and ProcessError never swaps it
		// for a session.
		ParamList param = new ParamList();

		param.Add((object)transfer_string);		// transfer_string

		var ctx = new Context<AGQuestCheckParam>();
		ctx.DoRequest("QuestCheck.GetQuestCheckParam", param, OnGetQuestCheckParam);
		return ctx;
	}
	
	// 29 AGGarage UserWork.Garage()
	internal static Context<AGGarage> Garage() {
		List<object> param = cmn_param();

		var ctx = new Context<AGGarage>();
		ctx.DoRequest("UserWork.Garage", param, UserWork.OnGarage);
		return ctx;
	}
	
	// 47 mixed UserWork.ReceivePresent( int[] present_list_id )
	internal static Context<AGReceivePresent> ReceivePresent (int[] present_list_id) {
		List<object> param = cmn_param();

		param.Add(present_list_id);		// present_list_id

		var ctx = new Context<AGReceivePresent>();
		ctx.DoRequest("UserWork.ReceivePresent", param, OnReceivePresent);
		return ctx;
	}
	
	// 51 AGTeam[] UserWork.SetTeam( AGTeam team_data )
	internal static Context_ArrayT<AGTeam> SetTeam (int index, S_TEAM _team) {
		AGTeam team_data = AGTeamFromTeam (index, _team);

		List<object> param = cmn_param();
		// A missing name is numbered from the slot: index 0 gets 1, index 2 gets 3.
		if (string.IsNullOrEmpty(team_data.team_name)) {
			team_data.team_name = string.Format("チーム{0}", index + 1);
		}
		param.Add(team_data);		// team_data

		var ctx = new Context_ArrayT<AGTeam>();
		ctx.DoRequest("UserWork.SetTeam", param, OnSetTeam);
		return ctx;
	}
	
	// 56 AGSetFrame[] UserWork.SetTank( AGSetFrame set_frame )
	internal static Context_ArrayT<AGSetFrame> SetTank (int index, _STANK _data) {

		AGSetFrame set_frame = AGSetFrameFrom_STANK (index, _data);

		List<object> param = cmn_param();

		param.Add(set_frame);		// set_frame

		var ctx = new Context_ArrayT<AGSetFrame>();
		ctx.DoRequest("UserWork.SetTank", param, OnSetTank);
		return ctx;
	}
	
	// 46 AGFacilityUpgradeResult UserWork.FacilityUpgrade( int facilities_id )
	internal static Context<AGFacilityUpgradeResult> FacilityUpgrade (int facilities_id) {
		List<object> param = cmn_param();

		param.Add(facilities_id);		// facilities_id

		var ctx = new Context<AGFacilityUpgradeResult>();
		ctx.DoRequest("UserWork.FacilityUpgrade", param, OnFacilityUpgrade);
		return ctx;
	}
	
	// 61 AGFacilityUpgradeResult UserWork.FacilityUpgradePCoin( int facilities_id )
	internal static Context<AGFacilityUpgradeResult> FacilityUpgradePCoin (int facilities_id) {
		List<object> param = cmn_param();

		param.Add(facilities_id);		// facilities_id

		var ctx = new Context<AGFacilityUpgradeResult>();
		ctx.DoRequest("UserWork.FacilityUpgradePCoin", param, OnFacilityUpgradePCoin);
		return ctx;
	}
	
	// 69 AGParts[] UserWork.SetPartsLock( int parts_id, int lock_flag )
	internal static Context_ArrayT<AGParts> SetPartsLock (int parts_id, bool _lock) {
		List<object> param = cmn_param();

		param.Add((object)parts_id);		// parts_id
		// The server expects an integer flag: true is sent as 1, false as 0.
		param.Add((object)((_lock) ? 1 : 0));		// lock_flag

		var ctx = new Context_ArrayT<AGParts>();
		ctx.DoRequest("UserWork.SetPartsLock", param, OnSetPartsLock);
		return ctx;
	}
	
	// 68 AGUseTicketResult UserWork.UserTicket( int item_no, bool map_mode )
	internal static Context<AGUseTicketResult> UserTicket (int item_no, bool map_mode) {
		List<object> param = cmn_param();

		// Only the item number is sent. map_mode changes only how the response is applied locally.
		param.Add((object)item_no);		// item_no

		var ctx = new Context<AGUseTicketResult>();
		ctx.DoRequest("UserWork.UseTicket", param, data => {
			// Outside a map the server's item list replaces the local one. In map mode the count
			// of the first item with a matching id is lowered by one, never below zero, and the
			// local list is then republished with flag false.
			if (!map_mode) {
				UserWork.OnItemList(data.item_list);
			} else {
				for (int i = 0, n = UserWork.RawItemList.Count; i < n; i++) {
					AGItem item = UserWork.RawItemList[i];
					if (item.item_id == item_no) {
						if (item.count > 0) {
							item.count--;
						}
						break;
					}
				}
				UserWork.OnItemList(UserWork.RawItemList.ToArray(), false);
			}
			UserWork.OnTicket(data.ticket);
			return;
		});
		return ctx;
	}
	
	// 77 AGGloryHistory UserWork.GetGloryHistory()
	internal static Context<AGGloryHistory> GetGloryHistory () {
		List<object> param = cmn_param();

		var ctx = new Context<AGGloryHistory>();
		// No handler is passed; the caller reads the context's value after WaitForAPI.
		ctx.DoRequest("UserWork.GetGloryHistory", param);
		return ctx;
	}
	
	static AGTeam AGTeamFromTeam (int user_team_id, S_TEAM team)
	{
		// member and tank must each hold at least three entries, or an IndexOutOfRangeException is
		// thrown.
		AGTeam team_data = new AGTeam {
			user_team_id = user_team_id,
			set_character_1 = team.member [0],
			set_character_2 = team.member [1],
			set_character_3 = team.member [2],
			set_team_1 = team.tank [0],
			set_team_2 = team.tank [1],
			set_team_3 = team.tank [2],
			team_name = team.name,
		};
		return team_data;
	}
	
	static AGSetFrame AGSetFrameFrom_STANK (int user_set_id, _STANK data)
	{
		// soubi is not read in order. Index 0 is the chassis, 1 and 2 the c_unit pair, 3 and 4 the
		// engine pair, and 5 to 10 the six hole ids, so it needs at least 11 entries.
		AGSetFrame set_frame = new AGSetFrame {
			user_set_id = user_set_id,
			set_name = data.name,
			set_user_chassis = data.soubi [0],
			set_user_engine = data.soubi [3],
			set_user_engine_w = data.soubi [4],
			set_user_c_unit = data.soubi [1],
			set_user_c_unit_w = data.soubi [2],
			set_chassis_hole_id_1 = data.soubi [5],
			set_chassis_hole_id_2 = data.soubi [6],
			set_chassis_hole_id_3 = data.soubi [7],
			set_chassis_hole_id_4 = data.soubi [8],
			set_chassis_hole_id_5 = data.soubi [9],
			set_chassis_hole_id_6 = data.soubi [10],
		};
		return set_frame;
	}
	
	static AGUserAdministration AGUserAdministrationFromUserWork ()
	{
		// facilities_level index mapping: 0 fuel_plant, 1 lovemachine, 2 garage, 3 warehouse, 4
		// development_factory, 5 skill_dojo.
		AGUserAdministration admin = new AGUserAdministration {
			exp = UserWork.Exp,
			gold = UserWork.Gold,
			platinum_coin_free = UserWork.PCoinFree,
			platinum_coin = UserWork.PCoinRM,
			old_iron = UserWork.Tetukuzu,
			high_tech_scrap = UserWork.HiTeckScrap,
			lumber = UserWork.Lumber,
			garage = UserWork.facilities_level [2],
			warehouse = UserWork.facilities_level [3],
			fuel_plant = UserWork.facilities_level [0],
			lovemachine = UserWork.facilities_level [1],
			development_factory = UserWork.facilities_level [4],
			skill_dojo = UserWork.facilities_level [5],
		};
		return admin;
	}
	
	static void OnGetQuestCheckParam (AGQuestCheckParam p)
	{
		if (p == null) {
			return;
		}

		// Friends, presents, login bonuses, guerrilla bonuses and challenge hunts are reset to
		// empty arrays rather than taken from the response.
		UserWork.OnFriend (new AGFriend[]{});
		UserWork.OnTicket (p.ticket);
		UserWork.OnPresent (new AGPresent[]{});
		UserWork.OnInformation (p.information);
		UserWork.OnLoginBonus (new AGLoginBonus[]{});
		UserWork.OnGuerrillaBonus (new AGGuerrillaBonus[]{});
		UserWork.OnRentalReward (p.rental_reward);
		UserWork.OnChallengeHunt(new AGCHuntData[]{});

		UserWork.UserName = p.user_name;
		UserWork.UserIconRaw = p.user_icon;
		// The tutorial point is fixed at 999 for this data set regardless of the response.
		UserWork.TutorialPoint = 999;
		UserWork.InviteCode = p.invite_code;

		UserWork.OnUserAdmin (p.user_admin);
		UserWork.OnPartsList (p.parts_list);
		UserWork.OnSetFrame (p.set_frame);
		UserWork.OnTeam (p.team);
		
		UserWork.OnItemList(p.item_list, true);
		UserWork.OnCardList (p.user_card, true);
		UserWork.OnRentalInfoPub (p.rental_info);
		UserWork.OnRegisterInfoPub (p.register_info);
		UserWork.OnItemZukanPub (p.item_zukan);
		UserWork.SetServerVersion (p.app_version);
		UserWork.SetFirstCharaId (p.gender_item_id);
		UserWork.OnMapStart(p.map_start);
		
		UserWork.extra.user_level = p.user_level;
		GL.m_map.m_quest_id = p.map_id;
		UserWork.CurrentTeamId = p.team_id;
		UserWork.extra.request_data = p.request_data;

		DateTime datetime = DateTime.Now;
		datetime = datetime - datetime.TimeOfDay + TimeSpan.FromHours(12);
	}

	static void OnReceivePresent (AGReceivePresent result)
	{
		UserWork.OnItemList (result.item_list);
		UserWork.OnPartsList (result.parts_list);
		UserWork.OnPresent (result.present);
		UserWork.OnUserAdmin (result.user_admin);
		UserWork.OnCardList (result.user_card);
	}
	
	static void OnSetTeam (AGTeam[] team)
	{
		UserWork.OnTeam (team);
	}
	
	static void OnSetTank (AGSetFrame[] set_frame)
	{
		UserWork.OnSetFrame (set_frame);
	}
	
	static void OnFacilityUpgrade (AGFacilityUpgradeResult result)
	{
		// Same handling as OnFacilityUpgradePCoin: both refresh the admin values and the fuel from
		// the response.
		UserWork.OnUserAdmin (result.user_admin);
		UserWork.OnFuel (result.fuel);
	}
	
	static void OnFacilityUpgradePCoin (AGFacilityUpgradeResult result)
	{
		UserWork.OnUserAdmin (result.user_admin);
		UserWork.OnFuel (result.fuel);
	}
	
	static void OnSetPartsLock (AGParts[] result)
	{
		UserWork.OnPartsList (result);
	}

	internal static class Custom
	{

		// 41 AGCustomizeResult Custom.AddHole( int user_set_id, int hole_kind )
		internal static AGAPI.Context<AGCustomizeResult> AddHole (int user_set_id, int hole_kind)
		{
			// Every Custom call sends the session first, then its own arguments in the order of
			// the server signature noted above it.
			var ctx = new AGAPI.Context<AGCustomizeResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)user_set_id);		// user_set_id
			param.Add ((object)hole_kind);		// hole_kind
			ctx.DoRequest ("Custom.AddHole", param, OnCustomizeResult);
			return ctx;
		}

		// 53 AGCustomizeResult Custom.InitialHole( int user_set_id )
		internal static AGAPI.Context<AGCustomizeResult> InitialHole (int user_set_id)
		{
			var ctx = new AGAPI.Context<AGCustomizeResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)user_set_id);		// user_set_id
			ctx.DoRequest ("Custom.InitialHole", param, OnCustomizeResult);
			return ctx;
		}

		// 49 AGCustomizeResult Custom.Super( int user_set_id )
		internal static AGAPI.Context<AGCustomizeResult> Super (int user_set_id)
		{
			var ctx = new AGAPI.Context<AGCustomizeResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)user_set_id);		// user_set_id
			ctx.DoRequest ("Custom.Super", param, OnCustomizeResult);
			return ctx;
		}

		// 44 AGCustomizeResult Custom.DoubleEngine( int user_set_id )
		internal static AGAPI.Context<AGCustomizeResult> DoubleEngine (int user_set_id)
		{
			var ctx = new AGAPI.Context<AGCustomizeResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)user_set_id);		// user_set_id
			ctx.DoRequest ("Custom.DoubleEngine", param, OnCustomizeResult);
			return ctx;
		}

		// 60 AGCustomizeResult Custom.DoubleCUnit( int user_set_id )
		internal static AGAPI.Context<AGCustomizeResult> DoubleCUnit (int user_set_id)
		{
			var ctx = new AGAPI.Context<AGCustomizeResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)user_set_id);		// user_set_id
			ctx.DoRequest ("Custom.DoubleCUnit", param, OnCustomizeResult);
			return ctx;
		}

		// 57 AGMetallurgyResult Custom.Metallurgy( int[] list_user_parts_id )
		internal static AGAPI.Context<AGMetallurgyResult> Metallurgy (int[] list_user_parts_id)
		{
			var ctx = new AGAPI.Context<AGMetallurgyResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)list_user_parts_id);		// list_user_parts_id
			ctx.DoRequest ("Custom.Metallurgy", param, OnMetallurgy);
			return ctx;
		}
		
		/// <summary>
		/// Shared by the hole and engine modifications: a null value changes nothing; otherwise
		/// admin values, items and parts are refreshed from the response.
		/// </summary>
		static void OnCustomizeResult(AGCustomizeResult result)
		{
			if (result == null) { 
				return;
			}

			UserWork.OnUserAdmin (result.user_admin);
			UserWork.OnItemList(result.item_list);
			UserWork.OnPartsList (result.parts_list);
		}
		
		// 64 AGSynthesisResult Custom.PartsSynthesis( int user_parts_id_tar, int[] list_user_parts_id_src, int buy_flag )
		internal static AGAPI.Context<AGSynthesisResult> PartsSynthesis (int user_parts_id_tar, int[] list_user_parts_id_src, int buy_flag)
		{
			var ctx = new AGAPI.Context<AGSynthesisResult>();

			var param = AGAPI.cmn_param ();
			param.Add ((object)user_parts_id_tar);		// user_parts_id_tar
			param.Add ((object)list_user_parts_id_src);		// list_user_parts_id_src
			param.Add ((object)buy_flag);		// buy_flag
			ctx.DoRequest ("Custom.PartsSynthesis", param, OnPartsSynthesis);
			return ctx;
		}

		// 122 AGSynthesisResult Custom.CharaSkillLearn( int user_card_id_tar, int tension_count, int[] list_user_parts_id_src, int gold, int pCoin )
		internal static AGAPI.Context<AGSynthesisResult> CharaSkillLearn (int user_card_id_tar, int tension_count, int[] list_user_parts_id_src, int gold, int pCoin)
		{
			var ctx = new AGAPI.Context<AGSynthesisResult>();
			
			var param = AGAPI.cmn_param ();
			param.Add ((object)user_card_id_tar);		// user_card_id_tar
			param.Add ((object)tension_count);		// tension_count
			param.Add ((object)list_user_parts_id_src);		// list_user_parts_id_src
			param.Add ((object)gold);		// gold
			param.Add ((object)pCoin);		// pCoin
			ctx.DoRequest ("Custom.CharaSkillLearn", param, OnCharaSkillLearn);
			return ctx;
		}

		// 121 AGSynthesisResult Custom.CharaSkillUp( int user_card_id_tar, int defKind_id, int isSysop )
		internal static AGAPI.Context<AGSynthesisResult> CharaSkillUp (int user_card_id_tar, int defKind_id, int isSysop)
		{
			var ctx = new AGAPI.Context<AGSynthesisResult>();
			
			var param = AGAPI.cmn_param ();
			param.Add ((object)user_card_id_tar);		// user_card_id_tar
			param.Add ((object)defKind_id);		// defKind_id
			param.Add ((object)isSysop);		// isSysop
			ctx.DoRequest ("Custom.CharaSkillUp", param, OnCharaSkillUp);
			return ctx;
		}

		// 123 AGSynthesisResult Custom.CharaSynthesis( int user_card_id_tar, int[] list_user_card_id_src )
		internal static AGAPI.Context<AGSynthesisResult> CharaSynthesis (int user_card_id_tar, int[] list_user_card_id_src)
		{
			var ctx = new AGAPI.Context<AGSynthesisResult>();
			
			var param = AGAPI.cmn_param ();
			param.Add ((object)user_card_id_tar);		// user_card_id_tar
			param.Add ((object)list_user_card_id_src);		// list_user_card_id_src
			ctx.DoRequest ("Custom.CharaSynthesis", param, OnCharaSynthesis);
			return ctx;
		}

		// 124 AGSynthesisResult Custom.CharaTransmigration( int user_card_id_tar, int user_card_id_src )
		internal static AGAPI.Context<AGSynthesisResult> CharaTransmigration (int user_card_id_tar, int user_card_id_src)
		{
			var ctx = new AGAPI.Context<AGSynthesisResult>();
			
			var param = AGAPI.cmn_param ();
			param.Add ((object)user_card_id_tar);		// user_card_id_tar
			param.Add ((object)user_card_id_src);		// user_card_id_src
			ctx.DoRequest ("Custom.CharaTransmigration", param, OnCharaTransmigration);
			return ctx;
		}

		// 134 AGPaintShopResult Custom.PaintShop( AGPaintShopParam[] parts_list )
		internal static AGAPI.Context<AGPaintShopResult> PaintShop (AGPaintShopParam[] parts_list)
		{
			var ctx = new AGAPI.Context<AGPaintShopResult> ();
			var param = AGAPI.cmn_param ();
			param.Add ((object)parts_list);
			ctx.DoRequest ("Custom.PaintShop", param, OnPaintShop);
			return ctx;
		}

		static void OnMetallurgy (AGMetallurgyResult result)
		{
			if (result == null) { 
				return;
			}
			UserWork.OnUserAdmin (result.user_admin);
			UserWork.OnItemList(result.item_list);
			UserWork.OnPartsList (result.parts_list);
		}
		
		static void OnPartsSynthesis (AGSynthesisResult p)
		{
			// The synthesis and skill handlers below refresh only the admin values and the parts
			// list, and expect a non-null result.
			UserWork.OnUserAdmin (p.user_admin);
			UserWork.OnPartsList (p.parts_list);
		}

		static void OnCharaSkillLearn (AGSynthesisResult p)
		{
			UserWork.OnUserAdmin (p.user_admin);
			UserWork.OnPartsList (p.parts_list);
		}

		static void OnCharaSkillUp (AGSynthesisResult p)
		{
			UserWork.OnUserAdmin (p.user_admin);
			UserWork.OnPartsList (p.parts_list);
		}

		static void OnCharaSynthesis (AGSynthesisResult p)
		{
			UserWork.OnUserAdmin (p.user_admin);
			UserWork.OnPartsList (p.parts_list);
		}

		static void OnCharaTransmigration (AGSynthesisResult p)
		{
			UserWork.OnUserAdmin (p.user_admin);
			UserWork.OnPartsList (p.parts_list);
		}

		static void OnPaintShop (AGPaintShopResult result)
		{
			UserWork.OnPartsList (result.parts_list);
			UserWork.OnUserAdmin (result.user_admin);
		}

	}

	internal static class Map
	{
		// 43 AGMapQuest[] Map.GetList()
		internal static AGAPI.Context_ArrayT<AGMapQuest> GetList ()
		{
			List<object> param = AGAPI.cmn_param ();

			var ctx = new AGAPI.Context_ArrayT<AGMapQuest>();
			ctx.DoRequest("Map.GetList", param, OnGetList);
			return ctx;
		}
		
		// 37 AGMapStart Map.Start( double map_id, double difficulty )
		internal static AGAPI.Context<AGMapStart> Start (int map_id, int difficulty)
		{
			List<object> param = AGAPI.cmn_param ();

			param.Add((object)map_id);		// map_id
			param.Add((object)difficulty);		// difficulty

			var ctx = new AGAPI.Context<AGMapStart>();
			ctx.DoRequest("Map.Start", param, OnStart);
			return ctx;
		}
		
		// 75 AGMapResult Map.Result( AGMapHistory history )
		internal static AGAPI.Context<AGMapResult> Result (AGMapHistory history) {

			List<object> param = AGAPI.cmn_param();

			param.Add (history);				// history

			var ctx = new AGAPI.Context<AGMapResult>();
			// The lambda captures the history that was sent, so the result handler can pair the
			// response with it.
			ctx.DoRequest("Map.Result", param, data => {
				UserWork.OnMapResult(data, history);
				return;
			});
			return ctx;
		}
		
		// 94 AGUserAdministration Map.QuestContinue( AGContinueInfo cont_info )
		internal static AGAPI.Context<AGUserAdministration> QuestContinue (AGContinueInfo cont_info)
		{
			List<object> param = AGAPI.cmn_param();

			param.Add((object)cont_info);		// cont_info
		
			var ctx = new AGAPI.Context<AGUserAdministration>();
			ctx.DoRequest("Map.QuestContinue", param, OnQuestContinue);
			return ctx;
		}
		
		// 96 AGFuel Map.QuestContinueTurn( AGContinueInfo cont_info )
		internal static AGAPI.Context<AGFuel> QuestContinueTurn (AGContinueInfo cont_info)
		{
			List<object> param = AGAPI.cmn_param();

			param.Add((object)cont_info);		// cont_info

			var ctx = new AGAPI.Context<AGFuel>();
			ctx.DoRequest("Map.QuestContinueTurn", param, OnQuestContinueTurn);
			return ctx;
		}
		
		// 97 AGMapStart Map.CheckData()
		internal static AGAPI.Context<AGMapStart> CheckData() {
			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context<AGMapStart>();
			ctx.DoRequest("Map.CheckData", param, OnCheckData);
			return ctx;
		}
		
		static void OnGetList (AGMapQuest[] result)
		{
			UserWork.OnMapQuest (result);
		}
		
		static void OnStart (AGMapStart result)
		{
			UserWork.OnMapStart (result);
		}
		
		static void OnQuestContinue (AGUserAdministration result)
		{
			// Only the two coin balances are copied from the returned administration data.
			UserWork.PCoinFree = result.platinum_coin_free;
			UserWork.PCoinRM = result.platinum_coin;
		}
		
		static void OnQuestContinueTurn (AGFuel result)
		{
			UserWork.OnBattleFuel (result);
		}
		
		static void OnCheckData (AGMapStart result)
		{
			UserWork.OnMapStart (result);
		}
	}

	public static class InAppBilling
	{
		// 112 AGBuyCoinResult InAppBilling.BuyCoin_GooglePlay( String request )
		internal static AGAPI.Context<AGBuyCoinResult> BuyCoin (GooglePurchase gp)
		{
			var ctx = new AGAPI.Context<AGBuyCoinResult>();
			var request = new AGBuyCoin_GooglePlay();
			// The purchase's original JSON and its signature are forwarded unchanged inside one
			// request object.
			request.json_data = gp.originalJson;
			request.signature = gp.signature;

			List<object> param = AGAPI.cmn_param();
			param.Add(request);
			ctx.DoRequest("InAppBilling.BuyCoin_GooglePlay", param, OnBuyCoin_GooglePlay);
			return ctx;
		}
		
		// checkVersion = (商品契約に記載のバージョン) { 1 : 1.0.x, 2 : 1.1以降 }
		// AGIABItem InAppBilling.GetList( double checkVersion )

		internal static AGAPI.Context_ArrayT<AGIABItem> GetList ()
		{
			List<object> param = AGAPI.cmn_param();

			int type = 1;
			type = 2;
			param.Add(type);		// type

			var ctx = new AGAPI.Context_ArrayT<AGIABItem>();
			// No handler is passed; the caller reads the item array from the context's value.
			ctx.DoRequest("InAppBilling.GetList", param);
			return ctx;
		}
		
		static void OnBuyCoin_GooglePlay (AGBuyCoinResult p)
		{
			if (p == null) {
				return;
			}

			// Only the paid coin balance is updated from the response.
			UserWork.PCoinRM = p.platinum_coin;
		}

		internal static AGAPI.Context<AGIABLimitInfo> SetBirthDay(int year, int month)
		{
			List<object> param = AGAPI.cmn_param();
			param.Add(year);
			param.Add(month);
			var ctx = new AGAPI.Context<AGIABLimitInfo>();
			// Birth year and month are sent as two separate parameters; the returned limit info is
			// read by the caller from the context.
			ctx.DoRequest("InAppBilling.SetBirthDay", param);
			return ctx;
		}

		internal static AGAPI.Context<AGIABLimitInfo> GetLimitInfo()
		{
			List<object> param = AGAPI.cmn_param();
			var ctx = new AGAPI.Context<AGIABLimitInfo>();
			ctx.DoRequest("InAppBilling.GetLimitInfo", param);
			return ctx;
		}
	}

	internal static class Support
	{
		// 108 AGInformation Support.GetInformation()
		internal static AGAPI.Context<AGInformation> GetInformation() {

			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context<AGInformation>();
			ctx.DoRequest("Support.GetInformation", param, UserWork.OnInformation);
			return ctx;
		}

		// 120 AGLogin Support.SetName( string name )
		internal static AGAPI.Context<AGLogin> SetName (string name) {
			List<object> param = AGAPI.cmn_param();

			param.Add(name);		// name

			var ctx = new AGAPI.Context<AGLogin>();
			// Returns login data, so the shared login handler updates session_id and UserWork.
			ctx.DoRequest("Support.SetName", param, AGAPI.OnLogin);
			return ctx;
		}
		
		// 131 AGLogin Support.SetIcon( int user_icon )
		internal static AGAPI.Context<AGLogin> SetIcon (int user_icon) {
			List<object> param = AGAPI.cmn_param();

			param.Add(user_icon);		// user_icon

			var ctx = new AGAPI.Context<AGLogin>();
			ctx.DoRequest("Support.SetIcon", param, AGAPI.OnLogin);
			return ctx;
		}
		
		// 109 AGInheriting Support.GetInheriting()
		internal static AGAPI.Context<AGInheriting> GetInheriting() {
			List<object> param = AGAPI.cmn_param();
			var ctx = new AGAPI.Context<AGInheriting>();
			ctx.DoRequest("Support.GetInheriting", param);
			return ctx;
		}
		
		// 110 AGInheritingAccount Support.InheritingAccount( int user_id, string user_pass, AGClientInfo client_info )
		internal static AGAPI.Context<AGInheritingAccount> InheritingAccount (int user_id, string user_pass) {
			List<object> param = AGAPI.cmn_param();

			param.Add(user_id);		// user_id
			param.Add(user_pass);		// password
			param.Add(AGAPI.ClientInfo());		// client_info

			var ctx = new AGAPI.Context<AGInheritingAccount>();
			// Retry 0, as for Login: taking over an account must not trigger the no-session
			// shortcut or another login.
			ctx.retry = 0;
			ctx.DoRequest("Support.InheritingAccount", param, OnInheritingAccount);
			return ctx;
		}
		
		// 111 AGDummyAPI Support.InheritingUse()
		internal static AGAPI.Context<AGDummyAPI> InheritingUse () {
			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context<AGDummyAPI>();
			ctx.DoRequest("Support.InheritingUse", param);
			return ctx;
		}

		internal static AGAPI.Context<AGDummyAPI> SetOption(mm4.GameConfig config)
		{
			List<object> param = AGAPI.cmn_param ();
			param.Add(AGAPI.ClientInfo(config));
			var ctx = new AGAPI.Context<AGDummyAPI>();
			ctx.DoRequest("Support.SetOption", param);
			return ctx;
		}

		internal static AGAPI.Context<AGInformation> GetInformation(int offset)
		{
			List<object> param = AGAPI.cmn_param ();
			var ctx = new AGAPI.Context<AGInformation>();
			ctx.DoRequest("Support.GetInformation", param, UserWork.OnInformation);
			return ctx;
		}

		internal static AGAPI.Context<AGPresentCodeResult> PresentCodeInput (string pcode)
		{
			List<object> param = AGAPI.cmn_param();

			param.Add(pcode);

			var ctx = new AGAPI.Context<AGPresentCodeResult>();
			ctx.DoRequest("Support.PresentCodeInput", param, OnPresentCodeInput);
			return ctx;
		}

		internal static AGAPI.Context<AGInvite> GetInvite()
		{
			List<object> param = AGAPI.cmn_param();
			var ctx = new AGAPI.Context<AGInvite>();
			ctx.DoRequest("Support.GetInvite", param);
			return ctx;
		}

		static void OnInheritingAccount (AGInheritingAccount result)
		{
			Crittercism.SetUsername (UserWork.UserId.ToString());
			Crittercism.LeaveBreadcrumb ("AGAPI_Misc.AGInheritingAccount()");
			// The id arrives as a string; int.Parse throws FormatException if it is not a decimal
			// integer, inside the onSuccess call.
			UserWork.UserId = int.Parse (result.user_game_id);
			UserWork.UserPassword = result.user_password;
			GL.SetPartyTrack ();

			// Saves the credentials just written to UserWork into the account file for the current
			// mode; session_id is left unchanged.
			var saveData = new AGAPI.AccountInfo();
			saveData.user_pass = UserWork.UserPassword;
			saveData.user_id = UserWork.UserId;
			if (!UserWork.rental_mode) {
				if (!UserIO.SaveJson("account", saveData, ACCOUNT_SAVE_KEY)) {
					// アカウント初期化が失敗した場合（もう遅かった・・・）
				}
			} else {
				if (!UserIO.SaveJson("account_r", saveData, ACCOUNT_SAVE_KEY)) {
					// アカウント初期化が失敗した場合（もう遅かった・・・）
				}
			}
		}

		static void OnPresentCodeInput (AGPresentCodeResult result)
		{
			UserWork.OnPresent (result.present);
		}
	}

	internal static class TrumpCard
	{
		// 32 AGCardSynthesisResult TrumpCard.Synthesis( AGCard[] synthese_card )
		internal static AGAPI.Context<AGCardSynthesisResult> Synthesis (int[] synthese_card) {
			// Each card number is turned into a full card using the current kirifuda data from
			// UserWork.
			var cards = new AGCard[synthese_card.Length];
			for (int i = 0; i < synthese_card.Length; ++i) {
				cards[i] = AGAPI.AGCardFromKirifuda(synthese_card[i], UserWork.GetKirifuda (synthese_card[i]));
			}

			List<object> param = AGAPI.cmn_param();

			param.Add(cards);		// synthese_card

			var ctx = new AGAPI.Context<AGCardSynthesisResult>();
			ctx.DoRequest("TrumpCard.Synthesis", param, OnSynthesis);
			return ctx;
		}
		
		// 126 AGCard[] TrumpCard.Remove( AGCard card )
		internal static AGAPI.Context_ArrayT<AGCard> Remove (int card_no) {
			List<object> param = AGAPI.cmn_param();

			// The removed card is sent as a full card built from the current kirifuda data.
			param.Add(AGAPI.AGCardFromKirifuda(card_no, UserWork.GetKirifuda (card_no)));		// card

			var ctx = new AGAPI.Context_ArrayT<AGCard>();
			ctx.DoRequest("TrumpCard.Remove", param, OnRemove);
			return ctx;
		}
		
		static void OnSynthesis (AGCardSynthesisResult result)
		{
			UserWork.OnCardList (result.user_card);
		}
		
		static void OnRemove (AGCard[] result)
		{
			UserWork.OnCardList (result);
		}
	}

	internal static class Shop
	{
		// 39 AGShopItem[] Shop.GetList()
		internal static AGAPI.Context_ArrayT<AGShopItem> GetList() {

			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context_ArrayT<AGShopItem>();
			ctx.DoRequest("Shop.GetList", param, OnShopItemList);
			return ctx;
		}
		
		// 40 AGShopItemResult Shop.PurchaseItem( double item_id, double pay_gold )
		internal static AGAPI.Context<AGShopItemResult> PurchaseItem (int item_id, int pay_gold) {

			List<object> param = AGAPI.cmn_param();

			param.Add((object)item_id);		// item_id
			param.Add((object)pay_gold);		// pay_gold

			var ctx = new AGAPI.Context<AGShopItemResult>();
			ctx.DoRequest("Shop.PurchaseItem", param, OnPurchaseItem);
			return ctx;
		}
		
		// 59 AGShopPartsResult Shop.SellParts( int[] parts_list )
		internal static AGAPI.Context<AGShopPartsResult> SellParts (int[] parts_list) {

			List<object> param = AGAPI.cmn_param();

			param.Add(parts_list);		// parts_list

			var ctx = new AGAPI.Context<AGShopPartsResult>();
			ctx.DoRequest("Shop.SellParts", param, OnSellParts);
			return ctx;
		}
		
		// 42 AGShopItemResult Shop.SellItem( double item_id, double count )
		internal static AGAPI.Context<AGShopItemResult> SellItem (int item_id, int count) {

			List<object> param = AGAPI.cmn_param();

			param.Add((object)item_id);		// item_id
			param.Add((object)count);		// count

			var ctx = new AGAPI.Context<AGShopItemResult>();
			ctx.DoRequest("Shop.SellItem", param, OnSellItem);
			return ctx;
		}
		
		// 48 AGRefuelResult Shop.Refuel()
		internal static AGAPI.Context<AGRefuelResult> Refuel () {
			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context<AGRefuelResult>();
			ctx.DoRequest("Shop.Refuel", param, OnRefuel);
			return ctx;
		}
		
		static void OnShopItemList (AGShopItem[] shop_item_list)
		{
		}
		
		static void OnPurchaseItem (AGShopItemResult result)
		{
			if (result == null) {
				return;
			}
			UserWork.OnItemList (result.item_list);
			UserWork.OnUserAdmin (result.user_admin);
		}
		
		static void OnSellParts (AGShopPartsResult result)
		{
			if (result == null) {
				return;
			}
			UserWork.OnPartsList (result.parts_list);
			UserWork.OnUserAdmin (result.user_admin);
		}
		
		static void OnSellItem (AGShopItemResult result)
		{
			if (result == null) {
				return;
			}
			UserWork.OnItemList (result.item_list);
			UserWork.OnUserAdmin (result.user_admin);
		}
		
		static void OnRefuel (AGRefuelResult result)
		{
			if (result == null) {
				return;
			}
			UserWork.OnFuel (result.fuel);
			UserWork.OnUserAdmin (result.user_admin);
		}
	}

	internal static class Friend
	{

		// 100 AGFriend[] Friend.GetList()
		internal static AGAPI.Context_ArrayT<AGFriend> GetList() {
			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context_ArrayT<AGFriend>();
			// Request, Approval and Denial send the same way and hand the returned friend list to
			// UserWork.OnFriend.
			ctx.DoRequest("Friend.GetList", param, UserWork.OnFriend);
			return ctx;
		}

		// 73 AGFriend[] Friend.Request( int tar_user_id )
		internal static AGAPI.Context_ArrayT<AGFriend> Request (int tar_user_id) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)tar_user_id);		// tar_user_id

			var ctx = new AGAPI.Context_ArrayT<AGFriend>();
			ctx.DoRequest("Friend.Request", param, UserWork.OnFriend);
			return ctx;
		}
		
		// 74 AGFriend[] Friend.Approval( int tar_user_id )
		internal static AGAPI.Context_ArrayT<AGFriend> Approval (int tar_user_id) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)tar_user_id);		// tar_user_id

			var ctx = new AGAPI.Context_ArrayT<AGFriend>();
			ctx.DoRequest("Friend.Approval", param, UserWork.OnFriend);
			return ctx;
		}
		
		// 99 AGFriend[] Friend.Denial( int tar_user_id )
		internal static AGAPI.Context_ArrayT<AGFriend> Denial (int tar_user_id) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)tar_user_id);		// tar_user_id

			var ctx = new AGAPI.Context_ArrayT<AGFriend>();
			ctx.DoRequest("Friend.Denial", param, UserWork.OnFriend);
			return ctx;
		}

		// 103 AGFriend Friend.Search( int user_game_id )
		internal static AGAPI.Context<AGFriend> Search (int user_game_id) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)user_game_id);

			var ctx = new AGAPI.Context<AGFriend>();
			ctx.DoRequest("Friend.Search", param);
			return ctx;
		}
	}

	internal static class Rental
	{

		// 33 AGFriend[] Rental.Search( int map_id, int stage_rank, int page )
		internal static AGAPI.Context_ArrayT<AGFriend> Search (int map_id, int stage_rank, int page) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)map_id);				// map_id
			param.Add((object)stage_rank);			// stage_rank
			param.Add((object)page);				// page

			var ctx = new AGAPI.Context_ArrayT<AGFriend>();
			// map_id, stage_rank and page are sent in that order; the returned friends go to
			// UserWork.OnRentalSearch.
			ctx.DoRequest("Rental.Search", param, UserWork.OnRentalSearch);
			return ctx;
		}
		
		// 51 AGRentalDecideResult Rental.Decide( int rsv_type, int user_team_id )
		internal static AGAPI.Context<AGRentalDecideResult> Decide (int rsv_type, int user_team_id) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)rsv_type);				// rsv_type
			param.Add((object)user_team_id);				// user_team_id

			var ctx = new AGAPI.Context<AGRentalDecideResult>();
			ctx.DoRequest("Rental.Decide", param, UserWork.OnRentalDecide);
			return ctx;
		}
		
		// 59 various Rental.Release()
		internal static AGAPI.Context<object> Release () {
			List<object> param = AGAPI.cmn_param();

			var ctx = new AGAPI.Context<object>();
			// Typed as object, so any response value is accepted; the handler ignores it.
			ctx.DoRequest("Rental.Release", param, OnRentalRelease);
			return ctx;
		}

		internal static AGAPI.Context<AGAnotherRental> Register (int map_id, int difficulty, int rsv_type)
		{
			List<object> param = AGAPI.cmn_param();
			param.Add((object)map_id);
			param.Add((object)difficulty);
			param.Add((object)rsv_type);
			var ctx = new AGAPI.Context<AGAnotherRental>();
			ctx.DoRequest("Rental.Register", param, UserWork.OnRentalRegister);
			return ctx;
		}

		static void OnRentalRelease (object p)
		{
			UserWork.OnRentalRelease();
		}
	}

	internal static class Gacha
	{
		// 34 AGGachaList Gacha.GetList()
		internal static AGAPI.Context<AGGachaList> GetList() {
			List<object> param = AGAPI.cmn_param ();

			var ctx = new AGAPI.Context<AGGachaList>();
			ctx.DoRequest("Gacha.GetList", param, OnGetList);
			return ctx;
		}
		
		// 36 AGGachaResult Gacha.GachaFree( double charge_type, double times, double free_flag )
		internal static AGAPI.Context<AGGachaResult> GachaFree (int charge_type, int times, int free_flag) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)charge_type);		// charge_type
			param.Add((object)times);		// times
			param.Add((object)free_flag);		// free_flag

			var ctx = new AGAPI.Context<AGGachaResult>();
			// Snapshot taken before the request is sent. The result handler runs later in
			// ProcessError, so the copy holds the collection as it was before this draw.
			UserWork.OldItemZukan = UserWork.ItemZukan.ToList();
			ctx.DoRequest("Gacha.GachaFree", param, UserWork.OnGachaResult);
			return ctx;
		}
		
		// 35 AGGachaResult Gacha.GachaCharge( double gacha_type, double times, double charge_flag )
		internal static AGAPI.Context<AGGachaResult> GachaCharge (int gacha_type, int times, int charge_flag) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)gacha_type);		// gacha_type
			param.Add((object)times);		// times
			param.Add((object)charge_flag);		// charge_flag

			var ctx = new AGAPI.Context<AGGachaResult>();
			UserWork.OldItemZukan = UserWork.ItemZukan.ToList();
			ctx.DoRequest("Gacha.GachaCharge", param, UserWork.OnGachaResult);
			return ctx;
		}
		
		// 129 AGGachaResult Gacha.GachaSp( double gacha_id, double times, double free_flag )
		internal static AGAPI.Context<AGGachaResult> GachaSp (int gacha_id, int times, int free_flag) {
			List<object> param = AGAPI.cmn_param();

			param.Add((object)gacha_id);		// gacha_id
			param.Add((object)times);		// times
			param.Add((object)free_flag);		// free_flag

			var ctx = new AGAPI.Context<AGGachaResult>();
			UserWork.OldItemZukan = UserWork.ItemZukan.ToList();
			ctx.DoRequest("Gacha.GachaSp", param, UserWork.OnGachaResult);
			return ctx;
		}

		static void OnGetList (AGGachaList list) {
		}
	}

	internal static class CHunt
	{
		// 126 AGCHuntData[] CHunt.GetList( int tab_id = 1 )
		internal static AGAPI.Context_ArrayT<AGCHuntData> GetList(int tab_id = 1) {
			List<object> param = AGAPI.cmn_param ();
			param.Add(tab_id);
			var ctx = new AGAPI.Context_ArrayT<AGCHuntData>();
			ctx.DoRequest("CHunt.GetList", param, OnGetList);
			return ctx;
		}

		// 127 mixed CHunt.GetReward( int[] list_level )
		internal static AGAPI.Context<AGCHuntReward> GetReward(IEnumerable<int> listLevel) {
			List<object> param = AGAPI.cmn_param ();
			// Copied to an int[] so the request holds a fixed array, whatever enumerable was
			// passed.
			param.Add(listLevel.ToArray());
			var ctx = new AGAPI.Context<AGCHuntReward>();
			ctx.DoRequest("CHunt.GetReward", param, OnGetReward);
			return ctx;
		}

		static void OnGetList(AGCHuntData[] datas)
		{
			UserWork.OnChallengeHunt(datas);
		}
		static void OnGetReward(AGCHuntReward reward)
		{
			// Expects a non-null reward: the hunt list and the presents are both taken from it.
			UserWork.OnChallengeHunt(reward.hunt_data);
			UserWork.OnPresent(reward.present);
		}
	}

	internal static class Tutorial
	{
		internal static AGAPI.Context<AGDummyAPI> SetProgress(int tutorial_point)
		{
			List<object> param = AGAPI.cmn_param ();
			param.Add((object)tutorial_point);
			var ctx = new AGAPI.Context<AGDummyAPI>();
			ctx.DoRequest("Tutorial.SetProgress", param, res => {
				// The local point is set to the value sent, not read from the response, and only
				// after the call succeeds.
				UserWork.TutorialPoint = tutorial_point;
			});
			return ctx;
		}

		internal static AGAPI.Context<AGLogin> SetGender(int gender)
		{
			List<object> param = AGAPI.cmn_param ();
			param.Add((object)gender);
			var ctx = new AGAPI.Context<AGLogin>();
			ctx.DoRequest("Tutorial.SetGender", param, AGAPI.OnLogin);
			return ctx;
		}

		internal static AGAPI.Context_ArrayT<AGInviteCodeItem> InputInviteCode (string invcode)
		{
			List<object> param = AGAPI.cmn_param();
			
			param.Add(invcode);		// invcode
			
			var ctx = new AGAPI.Context_ArrayT<AGInviteCodeItem>(); 
			
			// No handler is passed; the invite items are read by the caller from the context's
			// value.
			ctx.DoRequest("Tutorial.InputInviteCode", param);
			
			return ctx;
		}

		internal static AGAPI.Context<AGGachaResult> Gacha ()
		{
			List<object> param = AGAPI.cmn_param ();
			var ctx = new AGAPI.Context<AGGachaResult>();
			UserWork.OldItemZukan = UserWork.ItemZukan.ToList();
			ctx.DoRequest("Tutorial.Gacha", param, UserWork.OnGachaResult);
			return ctx;
		}

		internal static AGAPI.Context_ArrayT<AGMapQuest> GetMapList ()
		{
			List<object> param = AGAPI.cmn_param();
			var ctx = new AGAPI.Context_ArrayT<AGMapQuest>(); 
			ctx.DoRequest("Tutorial.GetMapList", param, OnGetMapList);
			return ctx;
		}

		internal static AGAPI.Context<object> SetTankName(string tank_name)
		{
			List<object> param = AGAPI.cmn_param();
			param.Add((object)tank_name);
			var ctx = new AGAPI.Context<object>();
			// Typed as object, so any response value is accepted; no local state changes.
			ctx.DoRequest("Tutorial.SetTankName", param);
			return ctx;
		}

		internal static AGAPI.Context<AGMapStart> MapStart (int map_id, int difficulty)
		{
			List<object> param = AGAPI.cmn_param ();
			param.Add((object)map_id);
			param.Add((object)difficulty);
			var ctx = new AGAPI.Context<AGMapStart>();
			ctx.DoRequest("Tutorial.MapStart", param, OnMapStart);
			return ctx;
		}

		internal static AGAPI.Context<AGMapResult> MapResult (AGMapHistory history)
		{
			List<object> param = AGAPI.cmn_param ();
			param.Add(history);				// history
			var ctx = new AGAPI.Context<AGMapResult>();
			// As in Map.Result, the sent history is captured and passed on together with the
			// response.
			ctx.DoRequest("Tutorial.MapResult", param, data => {
				UserWork.OnMapResult(data, history);
				return;
			});
			return ctx;
		}

		internal static AGAPI.Context<object> GetProgress()
		{
			List<object> param = AGAPI.cmn_param();
			var ctx = new AGAPI.Context<object>();
			ctx.DoRequest ("Tutorial.GetProgress", param, data => {
				// Unboxes the value, so the server must return a boxed int; null or another type
				// throws inside the onSuccess call.
				int progress = (int)data;
				UserWork.TutorialPoint = progress;
			});
			return ctx;
		}

		static void OnGetMapList (AGMapQuest[] list)
		{
			UserWork.OnMapQuest (list);
		}
		
		static void OnMapStart (AGMapStart result)
		{
			UserWork.OnMapStart (result);
		}
	}
}
