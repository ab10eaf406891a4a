// Stand-in for the clipboard native plug-in: keeps the last text exported.
public static class ClipBoard
{
	public static string text;

	public static void ExportString (string str)
	{
		text = str;
	}
}
