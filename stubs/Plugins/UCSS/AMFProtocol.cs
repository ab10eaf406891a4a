// Stand-in for the UCSS remoting plug-in's AMF protocol: instead of AMF to the URL's host, it posts
// each request as JSON (UcssCodec) to the server stand-in at GAME_SERVER (default
// http://127.0.0.1:8400), keeping the URL's path and query as a hosts file would.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class AMFProtocol
{
	static readonly HttpClient http = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

	public string url;

	public void Init (string url, Action onInited, Action<string, string> onError)
	{
		this.url = url;
		UCSSPump.Ensure ();
		UCSS.Post (onInited);
	}

	internal void Send (AMFRequest request)
	{
		string server = Environment.GetEnvironmentVariable ("GAME_SERVER");
		if (string.IsNullOrEmpty (server)) {
			server = "http://127.0.0.1:8400";
		}
		Uri uri;
		string path = Uri.TryCreate (url, UriKind.Absolute, out uri) ? uri.PathAndQuery : url;
		string body = UcssCodec.Encode (new Dictionary<string, object> { { "entry", request.entry }, { "args", request.args } });
		Task.Run (async () => {
			using (var cts = new CancellationTokenSource (TimeSpan.FromSeconds (request.timeOut))) {
				try {
					var content = new StringContent (body, Encoding.UTF8, "application/json");
					HttpResponseMessage response = await http.PostAsync (server.TrimEnd ('/') + path, content, cts.Token);
					string reply = await response.Content.ReadAsStringAsync (cts.Token);
					if (!response.IsSuccessStatusCode) {
						UCSS.Deliver (request, () => request.onError ("HTTP " + (int)response.StatusCode, request.transactionId));
						return;
					}
					object data = UcssCodec.Decode (reply);
					UCSS.Deliver (request, () => request.successCallback (data, request.transactionId));
				} catch (OperationCanceledException) when (cts.IsCancellationRequested) {
					UCSS.Deliver (request, () => request.onTimeOut (request.transactionId));
				} catch (Exception e) {
					UCSS.Deliver (request, () => request.onError (e.Message, request.transactionId));
				}
			}
		});
	}
}
