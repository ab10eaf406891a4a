/// <summary>
/// Reply of the entry points that answer nothing but the result code.
/// </summary>
public class AGDummyAPI
{
}
