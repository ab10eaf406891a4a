 /// <summary>
 /// Weapon record that turns its stored codes into display values. GetHaniName maps hani to a fixed
 /// label, GetIconPath maps tokusei through DATA.BTL_ATK_DATA to an icon byte, and the Anime
 /// property wraps the three-entry _anime array for read access. _ST_ITEM reads kougeki, rensya,
 /// kaisin, hani, color and kaizo_max for its attack and upgrade calculations.
 /// </summary>
 public class _ST_HEIKI
{
		public string GetHaniName()
		{
			
			// Codes 1 to 54 and 60 have labels; any other value, such as 0 or 55, falls to the
			// default and gets the same label as 60. Several codes share one label, for example 11
			// and 14, or 33, 34, 35 and 39.
			switch (hani)
			{
			 case 1: return "敵２回";
			 case 2: return "敵３回";
			 case 3: return "敵４回";
			 case 4: return "敵８回";
			 case 5: return "敵１２回";
			 case 6: return "２連射";
			 case 7:  return "３連射";
			 case 8:  return "４連射"; 
			 case 9:  return "５連射";
			 case 10: return "６連射";
			 case 11: return "扇範囲小";
			 case 12: return "扇範囲大";
			 case 13:  return "扇範囲可変";
			 case 14:  return "扇範囲小";
			 case 15:  return "扇範囲大";
			 case 16: return "扇範囲３連射";
			 case 17: return "円範囲小";
			 case 18: return "円範囲大";
			 case 19: return "円範囲可変";
			 case 20: return "円範囲特大";
			 case 21: return "円範囲特大２回";
			 case 22: return "円範囲内３体";
			 case 23: return "円範囲内４体";
			 case 24: return "円範囲内５体";
			 case 25: return "円範囲内６体";
			 case 26: return "円範囲内７体";
			 case 27: return "円範囲内８体";
			 case 28: return "円範囲内１０体";
			 case 29:return "貫通小";
			 case 30:return "貫通大";
			 case 31:return "貫通可変";
			 case 32:return "貫通２回";
			 case 33:return "敵全体";
			 case 34:return "敵全体";
			 case 35: return "敵全体";
			 case 36: return "敵全体２回";
			 case 37: return "敵全体３回";
			 case 38: return "敵全体４回";
			 case 39: return "敵全体";
			 case 40: return "迎撃";
			 case 41: return "クルマ本体";
			 case 42: return "敵・味方全員";
			 case 43: return "味方１体";
			 case 44: return "味方１体（自）";
			 case 45: return "味方１体（他）";
			 case 46: return "味方全員";
			 case 47: return "自分以外";
			 case 48: return "自分以外で１体";
			 case 49: return "隣接する者";
			 case 50: return "敵全体（車内）";
			 case 51: return "敵全体ランダム";
			 case 52: return "車内（自）";
			 case 53: return "反射ビーム用";
			 case 54:return "味方全員[システム用]";
			 case 60: return "敵１体";
			 default: return "敵１体";
			}
		}

  #region フィールド
  public byte    kaizo_max;   //改造可能最大回数
  public ushort  kougeki;     //火器攻撃力
  public ushort  rensya;      //火器連射力
  public ushort  kaisin;      //火器会心撃率
  public byte    kankaku;     //火器感覚値
  public ushort[] _anime = new ushort[3];
  public byte    tokusei;     //火器特性
  public byte    hani;        //火器攻撃範囲
  public byte    housin;      //砲身型式 
  public ushort  model;       //火器で描く砲身番号
  public byte    color;       //火器で描く砲身カラー 
  public byte    paint_ok;    //火器色テーブル使用可
  public ushort[] kaizo_gauge = new ushort[3];
  #endregion

  //コンストラクタ--------------------------------------
  public _ST_HEIKI()
  {
  }
  //---------------------------------------------------  
  public Wrapper Anime { get { return new Wrapper(this); } }

  public class Wrapper
  {
    _ST_HEIKI rn;
    public Wrapper(_ST_HEIKI src)
    {
      rn = src;
    }

    /// <summary>
    /// Comparing a Wrapper with an int always gives false for == and true for !=, whatever the
    /// stored value; these operators and the conversion below are marked Obsolete.
    /// </summary>
    [System.Obsolete]
    public static bool operator ==(Wrapper wrapper, int value)
    {
      return false;
    }

    [System.Obsolete]
    public static bool operator !=(Wrapper wrapper, int value)
    {
      return true;
    }

    /// <summary>
    /// Converts to the first animation entry, _anime[0].
    /// </summary>
    [System.Obsolete]
    public static implicit operator ushort(Wrapper wrapper)
    {
      return wrapper.rn._anime[0];
    }
    
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
    /// <summary>
    /// Reads _anime at idx at the time of the call; an idx outside 0 to 2 throws
    /// IndexOutOfRangeException.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Item")]
    public ushort this[int idx]
    {
      get { return rn._anime[idx]; }
    }
  }

  public byte GetIconPath()
  {
    // The attack data's zokusei indexes this nine-entry table, so it must be 0 to 8 or the lookup
    // throws IndexOutOfRangeException; tokusei must likewise be a valid index into
    // DATA.BTL_ATK_DATA.
    byte[] arr = new byte[] { 07, 04, 11, 08, 09, 10 , 05, 06, 03 };
    byte zokusei = DATA.BTL_ATK_DATA[tokusei].zokusei;
    return arr[zokusei];
  }
}
