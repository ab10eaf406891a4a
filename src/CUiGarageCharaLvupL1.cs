/// <summary>
/// Empty CUiPrefab subclass with no members of its own.
/// </summary>
public class CUiGarageCharaLvupL1 : CUiPrefab
{
}
