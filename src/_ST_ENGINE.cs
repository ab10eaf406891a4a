 /// <summary>
 /// Engine record whose GetBonusName maps etype 1 to 15 to a fixed label and any other value,
 /// including 0, to an empty string. _ST_ITEM reads sekisai for CalcEnginePower and kaizo_max for
 /// CalcKaizoMax; the remaining fields are plain data.
 /// </summary>
 public class _ST_ENGINE
{
	public string GetBonusName()
	{
		switch (etype)
		{
			case 1: return "カーボーナス";
			case 2: return "戦車ボーナス";
			case 3: return "タイヤボーナス";
			case 4: return "バイクボーナス";
			case 5: return "シングルボーナス";
			case 6: return "無双タイプ";
			case 7: return "アシストボーナス";
			case 8: return "ツインボーナス";
			case 9: return "サブボーナス";
			case 10: return "ヘビーボーナス";
			case 11: return "バイオボーナス";
			case 12: return "シンクロボーナス";
			case 13: return "四神ボーナス";
			case 14: return "コングボーナス";
			case 15: return "破壊不能";
			default: return string.Empty;
		}
	}
  #region フィールド
  
  public byte    kaizo_max;  //改造可能回数
  public ushort  sekisai;    //エンジン積載能力 
  public byte    kaizo_f;    //エンジン改造フラグ
  public byte    etype;      //エンジンボーナス種別
  public byte    model;      //エンジンで描くエンジン番号 
  public ushort kaizo_gauge;
  #endregion
  //コンストラクタ-----------------------
  public _ST_ENGINE()
  {}
}
