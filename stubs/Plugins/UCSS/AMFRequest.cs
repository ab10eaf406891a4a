// Stand-in for the UCSS remoting plug-in's AMFRequest: one call of a server entry point with its
// arguments, and the callbacks its reply goes to.
using System;
using System.Collections.Generic;

public class AMFRequest
{
	public string entry;
	public IList<object> args;
	public string transactionId;
	/// <summary>Seconds to wait for the reply before onTimeOut.</summary>
	public int timeOut = UCSSconfig.requestDefaultTimeOut;
	public Action<object, string> successCallback;
	public Action<string, string> onError;
	public Action<string> onTimeOut;

	public AMFRequest (string entry, IList<object> args)
	{
		this.entry = entry;
		this.args = args;
	}
}
