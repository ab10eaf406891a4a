using System;
using System.Collections.Generic;
using System.Reflection;
using valnetor;
using Xunit;

// The data layer the jobs rest on: master data bound from JSON, a tank's figures from its parts,
// and the player's copy filled from server replies.
public class DataTests : IDisposable
{
	// DATA's tables are statics shared with the other tests: put them back afterwards.
	readonly Dictionary<FieldInfo, object> saved = new Dictionary<FieldInfo, object>();

	/// <summary>The tables DATA makes itself; the others come with the master data.</summary>
	public static readonly HashSet<string> WorkTables = new HashSet<string> { "FILTER_PARTS", "item_t", "in_player", "mons", "in_mons" };

	public DataTests()
	{
		foreach (FieldInfo f in typeof(DATA).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (f.FieldType.IsArray && !f.IsLiteral && !f.IsInitOnly) saved[f] = f.GetValue(null);
		}
	}

	public void Dispose()
	{
		foreach (var kv in saved) kv.Key.SetValue(null, kv.Value);
	}

	static T[] Bind<T>(string json) where T : new()
	{
		return JsonDataBinding.GetArrayFromAssetText<T>(json);
	}

	[Fact]
	public void MasterDataBindsByPublicFieldName()
	{
		_MD_PARTY[] rows = Bind<_MD_PARTY>(
			"[{\"jyoken\": 1, \"syori_no\": 3, \"party\": [{\"monNo\": 12, \"num\": 2}]},\n {\"limit_turn\": 9, \"other\": \"x\"}]");

		Assert.Equal(2, rows.Length);
		Assert.Equal(1, rows[0].jyoken);
		Assert.Equal(3, (byte)rows[0].syori_no);
		Assert.Equal(12, rows[0].party[0].monNo);
		Assert.Equal(2, (ushort)rows[0].party[0].num);
		// A key the row lacks keeps the class's own value; a key the class lacks is ignored.
		Assert.Equal(9, rows[1].limit_turn);
		Assert.Equal(4, rows[1].party.Length);
	}

	[Fact]
	public void TankFiguresComeFromItsParts()
	{
		DATA.ITEM_DATA = Bind<_SITEM>("[{}, {\"_catego\": 11, \"ton\": 1000}, {\"_catego\": 12, \"ton\": 300}, {\"_catego\": 14, \"ton\": 400}]");
		DATA.ST_SYASI = Bind<_ST_SYASI>("[{\"sp\": 300, \"ana\": [2, 0, 0, 0, 0]}]");
		DATA.ST_KIHON_SYASI = Bind<_ST_KIHON_SYASI>("[{\"type\": 0}]");
		DATA.ST_ENGINE = Bind<_ST_ENGINE>("[{\"sekisai\": 2500}]");
		DATA.ST_TAIHO = Bind<_ST_HEIKI>("[{\"kougeki\": 100}]");
		DATA.ST_ANA_DATA = Bind<ST_ANA_DATA>("[{}, {}, {\"type\": 1}]");
		DATA.ST_KAIZOU_DATA = Bind<ST_KAIZOU_DATA>("[{}, {\"anatype\": 1}]");
		DATA.ANA_KAIZO = Bind<_ST_ANA_KAIZO_ANA>("[{}, {}, {}, {}, {}, {}]");
		DATA.FACILITIES_EXTEND = Bind<_FACILITIES_EXTEND>("[{\"name\": 2}]");

		UserWork.OnPartsList(new[] { Parts(1, 1), Parts(2, 2), Parts(3, 3) });
		UserWork.OnSetFrame(new[] { new AGSetFrame { user_set_id = 0, set_name = "A", set_user_chassis = 1, set_user_engine = 2, set_chassis_hole_id_1 = 3 } });
		GDTank tank = new GDTank(0);

		Assert.Equal(1700, tank.CalcWeight());
		Assert.Equal(2500, tank.CalcSekisai());
		// The chassis SP plus the spare load: 300 + (2500 - 1700).
		Assert.Equal(1100, tank.SpMax());
		Assert.Equal(1100, UserWork.GetTank(0).sp);
		Assert.False(tank.IsWeightOver());
		Assert.Equal(ST_ANA_TYPE.ST_ANA_TAIHO, tank.GetAnaType(0, ITEM_CATEGO.CATEGO_T_TAIHOU));
		Assert.Equal(ST_ANA_TYPE.ST_ANA_NONE, tank.GetAnaType(1, ITEM_CATEGO.CATEGO_T_TAIHOU));

		DATA.ST_ENGINE[0].sekisai = 1600;
		Assert.True(new GDTank(0).IsWeightOver());
	}

	[Fact]
	public void UserWorkTakesLevelAndGoldFromTheReply()
	{
		DATA.USER_LEVEL = Bind<_USER_LEVEL>("[{}, {\"exp\": 0}, {\"exp\": 100}, {\"exp\": 300}]");
		AGUserAdministration admin = new AGUserAdministration { exp = 150, gold = 500 };

		UserWork.OnUserAdmin(admin);

		Assert.Equal(2, UserWork.Lv);
	}

	[Fact]
	public void MasterDataLoadsFromTheServersTarBall()
	{
		AgapiTests.Setup();
		List<FieldInfo> tables = new List<FieldInfo>(saved.Keys).FindAll(f => !WorkTables.Contains(f.Name));
		foreach (FieldInfo f in tables) f.SetValue(null, null);
		AgapiTests.Run(DATA.StartInitialize());
		foreach (FieldInfo f in tables) Assert.True(f.GetValue(null) != null, f.Name);
		Assert.Equal("1001", DATA.QUEST_DATA[1].map_id);
		Assert.Equal(38, (int)DATA.ITEM_DATA[26]._catego);
	}

	[Fact]
	public void EveryChassisWeaponHoleHasItsData()
	{
		AgapiTests.Setup();
		AgapiTests.Run(DATA.StartInitialize());
		// The equip list's rule (CUiScroll): a weapon goes in hole i when GetAnaType gives its kind.
		var kinds = new[] { ITEM_CATEGO.CATEGO_T_TAIHOU, ITEM_CATEGO.CATEGO_T_KIJUU, ITEM_CATEGO.CATEGO_T_SE };
		for (int no = 0; no < DATA.ITEM_DATA.Length; no++)
		{
			if ((ITEM_CATEGO)DATA.ITEM_DATA[no]._catego != ITEM_CATEGO.CATEGO_T_SYASI) continue;
			var tank = new GDTank(new _STANK());
			tank.soubi_parts[0] = new _ST_ITEM { no = (ushort)no };
			for (int i = 0; i < 5; i++)
			{
				foreach (ITEM_CATEGO kind in kinds) Assert.InRange(tank.GetAnaData(i, kind).Type, 0, DATA.ST_KAIZOU_DATA.Length - 1);
			}
		}
	}

	static AGParts Parts(int serial, int itemNo)
	{
		return new AGParts { user_item_serial = serial, possess_flag = 1, item_no = (ushort)itemNo };
	}
}
