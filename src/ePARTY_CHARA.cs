/// <summary>
/// パーティの人数 (S_TEAM.member)
/// </summary>
public enum ePARTY_CHARA
{
	PARTY_MAX = 4,
}
