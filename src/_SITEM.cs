//プレイヤがデフォルトで所有しているアイテムの情報を格納する構造体
 public class _SITEM
{
  public string   _name;					// 名前 
  public byte	_catego;				// カテゴリー 
  public ushort	ton;					// 積載量
  public uint		nedan;					// 値段 
  public byte	rare;					// レア度 
  public ushort	index;					// 行数 
  public string commentary;

  //コンストラクタ--------------------
  public _SITEM()
  {
  }
  
  //--------------------------------------------------------
  public string Name()
  {
    // Removes each literal backslash-n pair, the two characters rather than a newline, from the
    // stored name; a null _name would throw.
    return _name.Replace("\\n", string.Empty);
  }

  /// <summary>
  /// Exposes the raw category byte as the ITEM_CATEGO enum by a plain cast.
  /// </summary>
  public ITEM_CATEGO item_catego { get { return (ITEM_CATEGO)_catego; } }
}
