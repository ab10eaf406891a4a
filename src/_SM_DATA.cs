/// <summary>
/// Holds one monster's static record as public fields with no behaviour. Most names match fields of
/// _SB_PARA, but several widths differ: exp and gold are uint here and ushort there, meicyu and
/// kaihi are byte here and ushort there, and komochi is ushort here against byte there. The arrays
/// zokusei, kodo and sibou keep fixed lengths of 8, 6 and 3, the same as in _SB_PARA.
/// </summary>
public class _SM_DATA
{
  public string name;         //名前 
  public ushort  pic1;        //画像１ 
  public byte    pic2;      //画像２ 
  public byte    toujyou_type;   //登場型式
  public byte    syubi_type; //首鰭型式
  public ushort  size;       //大きさ 
  public byte    lv; //レベル 
  public byte    syuzoku;    //属性 
  public uint    hp_max;     //ＨＰ最大値 
  public uint    hp_bar;     //ＨＰ折
  public ushort  kougeki;    //攻撃力 
  public ushort  syubi;      //首鰭翌? 
  public byte    meicyu;     //命中力 
  public byte    kaihi;      //回避力 
  public ushort  subayasa;   //素速さ 
  public byte    ido;        //移動値 
  public uint    exp;        //獲得経験値 
  public uint    gold;       //獲得$ 
  public byte    kira;       //キラ度 
  public sbyte    chinou;     //知能レベル 
  public byte    kodo_ptn;
  public byte    renzoku;
  public byte    fukusuu;  //複数出現?
  public byte    kyodaika;
  public byte    syucyu;
  public byte    kaifuku;
  public byte    syuuri;
  public byte    bunretu    /* 分裂 */;
  public byte    geigeki    /* 迎撃 */;
  public ushort komochi;     //00=おやと同じ,FF=なにも所持していない
  public byte    syoriNo;    //キャラパターン番号　ファランクス・コンガーではこの数値を見て別処理??
  public ushort  zukan;      //始めで、武器ほかを報告するかどうか
  public short[] zokusei = new short[8];  //攻撃属性有無・属性攻撃攻撃力    -1は、使わないのでゼロにする　マイナスの扱いがよくわからない
  public SM_KODO[] kodo = new SM_KODO[6];				//行動パターン
  public ushort[] sibou = new ushort[3];  //死亡演出 
}
