// Stand-in for the UCSS remoting plug-in's protocol and service names.
public enum UCSSprotocols
{
	amf,
}

public enum UCSSservices
{
	amf,
}
