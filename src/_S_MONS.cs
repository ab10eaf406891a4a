/// <summary>
/// サブ戦闘用モンス情報
/// </summary>
public class _S_MONS
{
    public ushort no;				//モンスター固有ID
    public byte hikisu;			//モンスターの引数
    public byte zokusei;		//モンスターの属性
    public byte cnt;				//敵出現制限回数(0)、次に使用する敵敵行動番号(1)

    /// <summary>
    /// The constructor leaves all four fields at zero.
    /// </summary>
    public _S_MONS()
    {
    }
}
