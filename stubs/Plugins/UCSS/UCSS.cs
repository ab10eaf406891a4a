// Stand-in for the UCSS remoting plug-in's entry point: services made with InitService, pending
// transactions, and the hand-over of replies. Replies arrive on other threads and are queued; the
// callbacks run on the game's thread, from UCSSPump's Update once a frame.
using System;
using System.Collections.Generic;

public static class UCSS
{
	static readonly Dictionary<string, AMFProtocol> services = new Dictionary<string, AMFProtocol> ();
	static readonly Dictionary<string, AMFRequest> pending = new Dictionary<string, AMFRequest> ();
	static readonly Queue<Action> callbacks = new Queue<Action> ();
	static int lastTransaction;

	public static void InitService (UCSSprotocols protocol, UCSSservices service, string url, Action onInited, Action<string, string> onError)
	{
		var amf = new AMFProtocol ();
		services [service.ToString ()] = amf;
		amf.Init (url, onInited, onError);
	}

	public static AMFProtocol GetInitedProtocol (string service)
	{
		return services [service];
	}

	/// <summary>Sends the request; its callback runs on the game's thread once the reply is in.</summary>
	public static string DoRequest (UCSSservices service, AMFRequest request)
	{
		UCSSPump.Ensure ();
		lock (pending) {
			request.transactionId = (++lastTransaction).ToString ();
			pending [request.transactionId] = request;
		}
		services [service.ToString ()].Send (request);
		return request.transactionId;
	}

	/// <summary>Drops a transaction: a reply still to come for it is thrown away.</summary>
	public static void RemoveTransaction (UCSSservices service, string transactionId)
	{
		lock (pending) {
			pending.Remove (transactionId);
		}
	}

	internal static void Post (Action callback)
	{
		lock (callbacks) {
			callbacks.Enqueue (callback);
		}
	}

	// Queues a reply's callback; it runs only if the transaction is still pending then.
	internal static void Deliver (AMFRequest request, Action callback)
	{
		Post (() => {
			bool live;
			lock (pending) {
				live = pending.ContainsKey (request.transactionId);
			}
			if (live) {
				callback ();
			}
		});
	}

	/// <summary>Runs the queued callbacks; called on the game's thread once a frame.</summary>
	internal static void RunCallbacks ()
	{
		while (true) {
			Action callback;
			lock (callbacks) {
				if (callbacks.Count == 0) {
					return;
				}
				callback = callbacks.Dequeue ();
			}
			callback ();
		}
	}
}
