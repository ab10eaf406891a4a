/*
 * Tool record whose kouka field indexes DATA.ITEM_KOUKA, as KIRIFUDA_T reads it.
 */
using System;

 public class _SM_DOUGU
{
  public byte    icon;     		//アイコン
  public byte    jyoken;   		//使用条件？

  [Obsolete]
  public byte ObsoleteValue{get{return 0;}}
  public ushort kouka;					//効果
}
