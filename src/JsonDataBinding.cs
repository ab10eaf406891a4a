/// <summary>
/// アセットのテキスト (JSON の配列) からマスターデータを読む
/// </summary>
public static class JsonDataBinding
{
	public static T[] GetArrayFromAssetText<T>(string text) where T : new()
	{
		return new JsonDataBindingImpl<T>(text).Data;
	}
}
