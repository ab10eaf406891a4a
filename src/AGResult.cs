using System;

/// <summary>
/// The server's answer to every request; value holds the entry point's reply.
/// </summary>
public class AGResult
{
    public int code;
    public string error_message;
    public int sequence;
    public DateTime time;
    public object value;

    public bool IsSessionLost()
    {
        return code == AGError.ERROR_SESSION;
    }
}
