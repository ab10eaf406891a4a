using UnityEngine;

namespace valnetor {
	public class GDTank {
		/* userwork */
		public _STANK gd_tank;
		/* 装備 0:車体 1,2:Cユニット 3,4:エンジン 5～10:穴 */
		public _ST_ITEM[] soubi_parts = new _ST_ITEM[11];

		/// <summary>
		/// The empty part that stands in for a slot or serial with nothing in it.
		/// </summary>
		public static _ST_ITEM NullItem {
			get {
				return new _ST_ITEM();
			}
		}

		public GDTank(int no) : this(UserWork.GetTank(no)){
		}
		public GDTank(_STANK t){
			this.gd_tank = t;
			for (int i = 0; i < soubi_parts.Length; i++) {
				soubi_parts [i] = UserWork.GetParts(t.soubi [i]);
			}
		}

		public string Name {
			get {
				return gd_tank.name;
			}
		}

		public _ST_ITEM GetSoubi(int idx){
			return soubi_parts [idx];
		}

		/// <summary>
		/// The part in the slot, or null when the slot is empty.
		/// </summary>
		public _ST_ITEM GetParts(HardParts.HARD_PARTS_NO no){
			_ST_ITEM item = soubi_parts [(int)no];
			if (item.no == 0) {
				return null;
			}
			return item;
		}

		public int Model(){
			GDCItemData itemData = new GDCItemData (soubi_parts [0].no);
			if (!itemData.IsST_SYASI ()) {
				return 2;
			}
			return itemData.GetST_SYASI ().Model ();
		}

		public byte Color(){
			return soubi_parts [0].BodyColor;
		}

		/* 積載量 (エンジンと補正の合計) */
		public int CalcSekisai(){
			return DATA.sekisai_max_set_sub (this, 0);
		}

		/* 重量 (装備の合計) */
		public int CalcWeight(){
			return DATA.omosa_keisan_sub (gd_tank, 0);
		}

		public bool IsWeightOver(){
			return CalcWeight () > CalcSekisai ();
		}

		/// <summary>
		/// The chassis SP plus the load capacity left over after the parts: 1 ton spare gives 1 SP.
		/// A tank without a chassis has none.
		/// </summary>
		public int SpMax(){
			if (!new GDCItemData (soubi_parts [0].no).IsST_SYASI ()) {
				return 0;
			}
			return soubi_parts [0].CalcMaxSP () + CalcSekisai () - CalcWeight ();
		}

		/// <summary>
		/// The weight the tank's SP carries above the chassis SP (the spare capacity it has used).
		/// </summary>
		public int w_syam {
			get {
				return gd_tank.sp - soubi_parts [0].CalcMaxSP ();
			}
		}

		/// <summary>
		/// Hole data for weapon hole idx (slot 5 + idx). A hole the chassis does not have (ana id 0 or
		/// 1) is one that modification opens; its data depends on the weapon put in it, cannon,
		/// machine gun or SE.
		/// </summary>
		internal GDCTSyasiAnaData GetAnaData(int idx, ITEM_CATEGO catego){
			return new GDCTSyasiAnaData (GetAnaId (idx, catego));
		}

		/// <summary>
		/// The type of weapon hole idx for a weapon of the category; ST_ANA_NONE when there is no such
		/// hole.
		/// </summary>
		public ST_ANA_TYPE GetAnaType(int idx, ITEM_CATEGO catego){
			int ana = GetAnaId (idx, catego);
			if (ana <= 1) {
				return ST_ANA_TYPE.ST_ANA_NONE;
			}
			return DATA.getAnaType (ana);
		}

		private int GetAnaId(int idx, ITEM_CATEGO catego){
			GDCTSyasiData syasi = new GDCItemData (soubi_parts [0].no).GetST_SYASI ();
			int ana = 0;
			if (idx < syasi.Ana.Length) {
				ana = syasi.Ana [idx];
			}
			if (ana <= 1) {
				switch (catego) {
				case ITEM_CATEGO.CATEGO_T_TAIHOU:
					ana = syasi.Kihon ().AnaKaizo.Get (idx).kaizo [0];
					break;
				case ITEM_CATEGO.CATEGO_T_KIJUU:
					ana = syasi.Kihon ().AnaKaizo.Get (idx).kaizo [1];
					break;
				case ITEM_CATEGO.CATEGO_T_SE:
					ana = syasi.Kihon ().AnaKaizo.Get (idx).kaizo [2];
					break;
				}
			}
			return ana;
		}

		/* バイクに乗るレーサーか */
		public bool BikeRacerChk(){
			GDCItemData itemData = new GDCItemData (soubi_parts [0].no);
			if (!itemData.IsST_SYASI ()) {
				return false;
			}
			return itemData.GetST_SYASI ().Type () == ST_SYASI_TYPE.ST_BIKE_TYPE;
		}
	}
}
