using Xunit;

/// <summary>
/// The battle's rules as BattleMMS drives them through mm4: damage and kill, a miss, a status
/// change, turn order, the win/lose checks and the turn-over index.
/// </summary>
public class BattleRulesTests
{
	private static SB_ATK Setup()
	{
		mm4.btl_para = new SB_PARA[23];
		for (int i = 0; i < 23; i++) mm4.btl_para[i] = new SB_PARA();
		SB_PARA pc = mm4.btl_para[0];
		pc.id = 1; pc.seizon = 1; pc.type = 0; pc.grp = 0; pc.chinou = -1; pc.hp = pc.hp_max = 50; pc.subayasa = 200;
		SB_PARA mon = mm4.btl_para[13];
		mon.id = 14; mon.seizon = 1; mon.type = 3; mon.grp = 1; mon.chinou = -1; mon.hp = mon.hp_max = 100;
		mon.exp = 7; mon.gold = 9; mon.subayasa = 10;
		for (int i = 0; i < mon.zokusei.Length; i++) mon.zokusei[i] = 100;
		mm4.btl_flg = 0; mm4.btl_exp_total = 0; mm4.btl_gold_total = 0;
		// A battle is fought from a map, which keeps its kills and drops; the monster is the table's row 0.
		GL.m_map ??= new GL.MapData();
		DATA.MON_DATA ??= new[] { new _SM_DATA() };
		mm4.atk_idx = 0; mm4.trg_idx = 13; mm4.atk_zokusei = 0;
		return new SB_ATK();
	}

	[Fact]
	public void DamageThenKillEndsTheBattleWon()
	{
		SB_ATK atk = Setup();
		mm4.atk_dmg = 30;
		mm4.HP_genzan(atk, 0, 1, 0);
		Assert.Equal(70u, mm4.btl_para[13].hp);
		Assert.Equal(30, atk.data1);
		mm4.btl_win_check();
		Assert.Equal(0, mm4.btl_flg);
		mm4.atk_dmg = 80;                      // more than is left: 70 is dealt and the enemy falls
		mm4.HP_genzan(atk, 0, 1, 0);
		Assert.Equal(70, atk.data1);
		Assert.Equal((short)DMG_KEKKA.DMG_KEKKA_SIBOU, atk.data3);
		Assert.Equal(0, mm4.btl_para[13].seizon);
		Assert.Equal(7u, mm4.btl_exp_total);
		Assert.Equal(9u, mm4.btl_gold_total);
		mm4.btl_win_check();
		Assert.Equal(mm4.BTL_WIN, mm4.btl_flg);
	}

	[Fact]
	public void MissLeavesHpAndMarksTheMiss()
	{
		SB_ATK atk = Setup();
		mm4.btl_para[0].miss_ritu = 100;
		mm4.atk_dmg = 30;
		mm4.HP_genzan(atk, 1, 0, 0);
		Assert.Equal(2, atk.data2);
		Assert.Equal(100u, mm4.btl_para[13].hp);
		Assert.Equal(-1, mm4.btl_para[13].dmg_f);
	}

	[Fact]
	public void SleepStopsTheTargetAndIsCured()
	{
		SB_ATK atk = Setup();
		mm4.btl_para[13].act = 1;
		mm4.jyoutai_henka(atk, mm4.J_NERU_NO, 100, 1);
		Assert.Equal(mm4.J_NERU_FLG, mm4.btl_para[13].jyotai & mm4.J_NERU_FLG);
		Assert.Equal(-2, mm4.btl_para[13].act);
		mm4.jyotai_cler(atk, mm4.J_NERU_NO, 100, 0);
		Assert.Equal(0u, mm4.btl_para[13].jyotai);
		Assert.Equal(1, atk.data1);
	}

	[Fact]
	public void FasterUnitActsFirst()
	{
		Setup();
		// speed 200 rolls 100..200, speed 10 rolls 5..10, so the party member leads the order
		typeof(mm4).GetMethod("SetTurnOrder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
		Assert.Equal(0, mm4.turn_order[0]);
		Assert.Equal(13, mm4.turn_order[1]);
		Assert.Equal(-1, mm4.turn_order[2]);
	}

	[Fact]
	public void TurnOverIndexIsTheShareOfLiveEnemyHpTaken()
	{
		Setup();
		// At the turn limit BattleMMS hands this index to start_turn_over: 50 of 100 HP left is 50,
		// and a fallen enemy's HP does not count.
		mm4.btl_para[13].hp = 50;
		SB_PARA dead = mm4.btl_para[14];
		dead.id = 15; dead.seizon = 0; dead.grp = 1; dead.hp_max = 100;
		mm4.gekihasisu_check();
		Assert.Equal(50, mm4.gekiha_flg);
	}

	[Fact]
	public void PartyDownLosesTheBattle()
	{
		Setup();
		mm4.btl_para[0].jyotai |= mm4.J_SINI_FLG;
		mm4.btl_lose_check();
		Assert.Equal(mm4.BTL_LOSE, mm4.btl_flg);
	}

	[Fact]
	public void AHitOnATankWithTenPartsPicksOneOfThem()
	{
		Setup();
		// A tank with both C-units, both engines and five weapons: ten fitted parts to weigh.
		DATA.ITEM_DATA ??= new[] { new _SITEM() };
		var parts = (System.Collections.Generic.Dictionary<int, _ST_ITEM>)typeof(UserWork).GetField("partsTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		_STANK tank = new _STANK();
		for (int i = 0; i < 10; i++) { parts[900 + i] = new _ST_ITEM { no = 1 }; tank.soubi[i] = 900 + i; }
		UserWork.CreatePreviewTank(tank, 1);
		mm4.btl_para[13].type = 1; mm4.btl_para[13].no = 1;
		Assert.InRange(mm4.hidan_kayso_check(0), 0, 9);
	}

	[Fact]
	public void AnAllyRangeSkipsTheRememberedAttackerOfTheOtherSide()
	{
		Setup();
		// The monster hit the hunter last, so it is his remembered target; a heal or aid (ranges 43, 45) takes allies only.
		mm4.btl_para[0].next_trg = 13;
		SB_PARA ally = mm4.btl_para[1];
		ally.id = 2; ally.seizon = 1; ally.type = 0; ally.grp = 0;
		foreach (int range in new[] { 43, 45 })
		{
			BattleAi.CollectTargets(0, range);
			Assert.Contains(mm4.trg_list[0], new[] { 0, 1 });
		}
	}
}
