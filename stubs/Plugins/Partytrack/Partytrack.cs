// Stand-in for the Partytrack ad/install tracking plug-in: keeps what it is given and sends nothing.
using System.Collections.Generic;

public static class Partytrack
{
	public const string ClientID = "client_id";

	public static int appId;
	public static string appKey;
	public static readonly Dictionary<string, string> configure = new Dictionary<string, string> ();
	public static readonly List<int> events = new List<int> ();
	public static readonly List<string> payments = new List<string> ();

	public static void start (int id, string key)
	{
		appId = id;
		appKey = key;
	}

	public static void setConfigure (string name, string value)
	{
		configure [name] = value;
	}

	public static void sendEvent (int eventId)
	{
		events.Add (eventId);
	}

	public static void sendPayment (string itemName, int itemNum, string currency, double price)
	{
		payments.Add (itemName + " x" + itemNum + " " + price + " " + currency);
	}
}
