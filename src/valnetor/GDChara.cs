/*
 * GDChara wraps one character record from the user's inventory and derives display and stat values
 * from it. Fixed data such as name, job, sex and base parameters comes from looking up the
 * record's no in GDCItemData and the DATA tables on every access; nothing is cached. Only the
 * level and experience come from the record itself. AddExp is the one method that changes the
 * record. Each Calc method that takes no arguments applies its level-taking overload to the
 * current Level.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace valnetor {
	public class GDChara {
		/* userwork */
		_ST_ITEM chara_record;

		/// <summary>
		/// Throws KeyNotFoundException when no record exists for the number or its no is 0, and
		/// also when the item has no character data, so a successful instance always refers to a
		/// character.
		/// </summary>
		public GDChara(int no){
			chara_record = UserWork.GetParts(no);
			if (chara_record == null || chara_record.no == 0) {
				throw new KeyNotFoundException(no.ToString());
			}
			if (CharacterData == null) {
				throw new KeyNotFoundException(string.Format("{0} is not Chara", no));
			}
		}
		/// <summary>
		/// Wraps the given record with none of the checks the numeric constructor makes.
		/// </summary>
		public GDChara(_ST_ITEM st){
			this.chara_record = st;
		}

		public _CHARACTER_T CharacterData {
			get {
				// Builds a new GDCItemData on each call, so Name, Weapon, Job and the other
				// properties each repeat the lookup.
				return new GDCItemData(chara_record.no).GetCHARACTER ();
			}
		}
		public _SITEM ItemInfo {
			get {
				return new GDCItemData (chara_record.no).item;
			}
		}

		public ushort Level {
			get {
				return chara_record.lv;
			}
		}
		public string Name {
			get {
				return this.CharacterData.name;
			}
		}
		public ushort[] Weapon {
			get {
				return this.CharacterData.weapon;
			}
		}
		public string Title {
			get {
				return this.CharacterData.toorina;
			}
		}

		public byte Rarity {
			get {
				return ItemInfo.rare;
			}
		}
		public byte Job {
			get {
				return this.CharacterData.job;
			}
		}
		public byte Sex {
			get {
				return this.CharacterData.sex;
			}
		}

		public short Manliness {
			get {
				return this.CalcOotoko ();
			}
		}

		public ushort Picture {
			get {
				return this.CharacterData.pic;
			}
		}
		public ushort ModelID {
			get {
				return this.CharacterData.model;
			}
		}

		public ushort[] CutinImages {
			get {
				return this.CharacterData.cutin;
			}
		}

		/* UserWork */
		public uint Experience {
			get {
				return chara_record.exp;
			}
		}

		/* 基礎パラメータ */
		private _CHARACTER_BASE_PARA BaseParams {
			get {
				return DATA.CHARA_BASE_DATA[this.CharacterData.baseparam];
			}
		}


		/// <summary>
		/// Adds the table amount for every level below the current one, then the progress inside
		/// the current level. For example, at Level 2 the result is CHARACTER_EXP[0] +
		/// CHARACTER_EXP[1] + Experience.
		/// </summary>
		public uint CalcCumulativeExp(){
			uint ret = 0;
			for (int i = 0; i < this.Level; i++) {
				ret += DATA.CHARACTER_EXP [i].exp;
			}
			ret += this.Experience;
			return ret;
		}
		public uint CalcNextExp(){
			/* レベルマックスは計算しない */
			if (this.Level == 99) {
				return 0;
			}

			/* 前回経験値を考慮 */
			uint orig = DATA.CHARACTER_EXP [this.Level].exp;
			// CHARACTER_EXP[Level] is the amount needed to leave the current level, so the
			// remainder is that amount minus the experience already held at this level.
			return orig - this.Experience;
		}

		/* レベルに応じた攻撃力を計算する */
		public ushort CalcAttack(ushort argLv){
			_CHARACTER_BASE_PARA cb = this.BaseParams;
			int levelDelta = argLv - 1;
			ushort ret, avg;

			/* 初期値 */
			ret = cb.first_strength;

			/* 平均値から増分を計算 */
			avg = cb.average_strength;
			// The average is a gain in hundredths per level, and integer division truncates it.
			// For example, first 50, average 250 and level 5 give 50 + 250*4/100 = 60. At level 1
			// the result is the first value alone.
			ret += (ushort) ((avg * levelDelta) / 100);

			/* 計算結果の返却 */
			return ret;
		}


		public ushort CalcAttack(){
			return CalcAttack (this.Level);
		}

		/*
		 * レベルに応じた防御率を計算する
		 */
		public ushort CalcAgility(ushort argLv){
			_CHARACTER_BASE_PARA cb = this.BaseParams;
			int levelDelta = argLv - 1;
			ushort ret, avg;

			/* 初期値 */
			ret = cb.first_agility;

			/* 平均値から増分を計算 */
			avg = cb.average_agility;
			ret += (ushort) ((avg * levelDelta) / 100);

			/* 計算結果の返却 */
			return ret;
		}
		public ushort CalcAgility(){
			return CalcAgility (this.Level);
		}
		/* 駆動技Lvの計算 */
		public ushort CalcDriveLv(ushort lv){
			_CHARACTER_BASE_PARA cb = this.BaseParams;
			int levelDelta = lv - 1;
			// Skill levels start at 1 and grow by the average in hundredths per level, as in
			// CalcAttack.
			ushort ret = 1;

			/* 増分 */
			ret += (ushort) ((cb.average_drive_lv * levelDelta) / 100);

			/* 計算結果の返却 */
			return ret;

		}
		public ushort CalcDriveLv(){
			return CalcDriveLv (this.Level);
		}
		/* 格闘技Lvの計算 */
		public ushort CalcBattleLv(ushort lv){
			_CHARACTER_BASE_PARA cb = this.BaseParams;
			int levelDelta = lv - 1;
			ushort ret = 1;

			/* 増分 */
			ret += (ushort) ((cb.average_battle_lv * levelDelta) / 100);

			/* 計算結果の返却 */
			return ret;
		}
		public ushort CalcBattleLv(){
			return CalcBattleLv (this.Level);
		}

		/* 射撃技Lvの計算 */
		public ushort CalcWeaponLv(ushort lv){
			_CHARACTER_BASE_PARA cb = this.BaseParams;
			int levelDelta = lv - 1;
			ushort ret = 1;

			/* 増分 */
			ret += (ushort) ((cb.average_weapon_lv * levelDelta) / 100);

			/* 計算結果の返却 */
			return ret;
		}
		public ushort CalcWeaponLv(){
			return CalcWeaponLv (this.Level);
		}

		public short CalcOotoko(ushort lv){
			int delta = lv - 1;
			short base_ootoko = this.CharacterData.otoko;
			// Sex 0 adds lv-1 and any other value subtracts it. For example, otoko 10 at level 5
			// gives 14 or 6.
			if(this.CharacterData.sex == 0){
				base_ootoko = (short)(base_ootoko + (short)delta);
			}else{
				base_ootoko = (short)(base_ootoko - (short)delta);
			}

			return base_ootoko;
		}

		public short CalcOotoko(){
			return this.CalcOotoko(this.Level);
		}

		/* スキル */
		public _CHARACTER_T.Skill[] Skills {
			get {
				// Builds a fresh array from the first three entries of para2 (ids) and para3
				// (levels). Editing the returned skills does not change the record.
				_CHARACTER_T.Skill[] sk = new _CHARACTER_T.Skill[3];
				for (int i = 0; i < 3; i++) {
					sk [i] = new _CHARACTER_T.Skill ();
					sk [i].id = this.chara_record.para2 [i];
					sk [i].lv = this.chara_record.para3 [i];
				}
				return sk;
			}
		}

		public string JobName(){

			// Job values other than 1 to 7, including 0, fall through to the last name.
			switch (this.Job) {
			case 1:
				return "メカニック";
			case 2:
				return "ソルジャー";
			case 3:
				return "ナース";
			case 4:
				return "レスラー";
			case 5:
				return "アーチスト";
			case 6:
				return "ライダー";
			case 7:
				return "舞闘家";
			}

			return "ハンター";
		}

		public string RareName(){
			return new GDCItemData (chara_record.no).RareName ();
		}
		public bool AddExp(int exp){
			/* Lv99なら無視 */
			if (chara_record.lv >= 99) {
				return false;
			}

			bool ret = false;
			int tablelen = DATA.CHARACTER_EXP.Length;
			/* 経験値を与えた */
			chara_record.exp += (uint)exp;

			/* レベルを繰り上げよう */
			while(chara_record.lv < tablelen && chara_record.exp > DATA.CHARACTER_EXP[chara_record.lv].exp){
				ret = true;
				chara_record.exp -= DATA.CHARACTER_EXP [chara_record.lv].exp;
				++chara_record.lv;
			}

			return ret;
		}
		internal void Dump(){
			StringBuilder sb = new StringBuilder ();
			sb.Append ("itemNo=");
			sb.Append (this.chara_record.no);
			sb.AppendLine ();
			sb.Append ("name=");
			sb.Append (this.Name);
			sb.AppendLine ();
			sb.AppendFormat ("lv={0} (exp={1})", this.Level, this.Experience);
			sb.AppendLine ();
			sb.AppendFormat ("job={0}", this.JobName ());
			sb.AppendLine ();
			sb.AppendLine ("skill=");
			for (int i = 0; i < 3; i++) {
				// Looks up each skill's name in SKIL_DATA by its id.
				sb.AppendFormat ("  {0}:{1}:{2}:{3}", i, this.Skills [i].id, DATA.SKIL_DATA[this.Skills [i].id].name, this.Skills [i].lv);
				sb.AppendLine ();
			}

			// Writes the summary to the Unity console.
			Debug.Log (sb.ToString ());
		}
	}
}
