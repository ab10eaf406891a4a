// The server stand-in (stubs/GameServer) as the game reaches it: AGAPI's own calls, sent by the UCSS
// stand-in and answered from the player's state; one test per entry group, and the refusals the screens
// check themselves.
using System;
using System.Collections;
using System.Linq;
using Xunit;

/// <summary>
/// The server stand-in's entries as the game calls them (AGAPI through the UCSS stand-in), one a group:
/// each answers from the player's state and changes it as the client's handling implies.
/// </summary>
public class ServerTests : IDisposable
{
	readonly int id;
	readonly string password;

	public ServerTests()
	{
		AgapiTests.Setup();
		// As GameMain.Init and GL.Init ready what the replies fill.
		UserWork.Initialize();
		GL.m_map = new GL.MapData();
		id = UserWork.UserId;
		password = UserWork.UserPassword;
	}

	/// <summary>The other tests go on with the account they made.</summary>
	public void Dispose()
	{
		LogIn(id, password);
	}

	static void Run(IEnumerator routine)
	{
		AgapiTests.Run(routine);
	}

	/// <summary>The code of a reply that the screen checks itself: the reply, without the dialogs.</summary>
	static int Code<T>(AGAPI.Context<T> ctx) where T : class
	{
		Run(Until(() => ctx.result != AGAPI.APIResult.None));
		return ctx.code;
	}

	static IEnumerator Until(Func<bool> done)
	{
		while (!done()) {
			yield return null;
		}
	}

	/// <summary>A new account past the first tutorial steps: the first character in team 0.</summary>
	static int NewPlayer()
	{
		Run(AGAPI.CreateAccount("利用規約に同意").WaitForAPI());
		Run(AGAPI.Tutorial.SetGender(1).WaitForAPI());
		return UserWork.UserId;
	}

	static void LogIn(int id, string password)
	{
		UserWork.UserId = id;
		UserWork.UserPassword = password;
		Run(AGAPI.Login().WaitForAPI());
	}

	[Fact]
	public void Resources_MasterDataLoadsFromTheServersTarBall()
	{
		DATA.QUEST_DATA = null;
		Run(DATA.StartInitialize());
		Assert.Equal(1, UserWork.DataVersion);
		Assert.Equal("1001", DATA.QUEST_DATA[1].map_id);
		Assert.Equal(38, (int)DATA.ITEM_DATA[26]._catego);
	}

	[Fact]
	public void Resources_EveryChassisHasItsWeaponHoles()
	{
		// The equip list's rule (CUiScroll): a weapon goes in hole i when GetAnaType gives its kind.
		var kinds = new[] { ITEM_CATEGO.CATEGO_T_TAIHOU, ITEM_CATEGO.CATEGO_T_KIJUU, ITEM_CATEGO.CATEGO_T_SE };
		var found = new System.Collections.Generic.HashSet<valnetor.ST_ANA_TYPE>();
		for (int no = 0; no < DATA.ITEM_DATA.Length; no++) {
			if ((ITEM_CATEGO)DATA.ITEM_DATA[no]._catego != ITEM_CATEGO.CATEGO_T_SYASI) {
				continue;
			}
			var tank = new valnetor.GDTank(new _STANK());
			tank.geu[0] = new _ST_ITEM { no = (ushort)no };
			for (int i = 0; i < 5; i++) {
				foreach (ITEM_CATEGO kind in kinds) {
					found.Add(tank.GetAnaType(i, kind));
					Assert.InRange(tank.GetAnaData(i, kind).Type, 0, DATA.ST_KAIZOU_DATA.Length - 1);
				}
			}
		}
		Assert.Superset(found, new System.Collections.Generic.HashSet<valnetor.ST_ANA_TYPE> {
			valnetor.ST_ANA_TYPE.ST_ANA_TAIHO, valnetor.ST_ANA_TYPE.ST_ANA_KIJYU, valnetor.ST_ANA_TYPE.ST_ANA_SE });
	}

	[Fact]
	public void Account_CreatedAccountLogsInAndSeesItsGarage()
	{
		int created = NewPlayer();
		string pass = UserWork.UserPassword;
		UserWork.UserPassword = "wrong";
		Assert.Equal(AGError.ERROR_DATA_TAKEOVER, Code(AGAPI.Login()));
		LogIn(created, pass);
		var garage = AGAPI.Garage();
		Run(garage.WaitForAPI());
		Assert.Equal(AGAPI.APIResult.Success, garage.result);
		Assert.Equal(UserWork.GetFuelMax(), UserWork.GetFuel());
		Assert.Single(UserWork.Presents);
	}

	[Fact]
	public void UserWork_ReceivedPresentIsGiven()
	{
		NewPlayer();
		Run(AGAPI.Garage().WaitForAPI());
		int gold = UserWork.Gold;
		Run(AGAPI.ReceivePresent(new[] { UserWork.Presents[0].id }).WaitForAPI());
		Assert.Equal(gold + 500, UserWork.Gold);
		Assert.Empty(UserWork.Presents);
	}

	[Fact]
	public void Tutorial_GenderGivesTheFirstCharacter()
	{
		NewPlayer();
		int serial = UserWork.GetTeam(0).member[0];
		Assert.Equal(26, UserWork.GetParts(serial).no);
	}

	[Fact]
	public void Shop_PurchaseTakesThePrice()
	{
		NewPlayer();
		int gold = UserWork.Gold, capsules = UserWork.GetItemNum(3);
		Run(AGAPI.Shop.PurchaseItem(3, 2).WaitForAPI());
		Assert.Equal(gold - 200, UserWork.Gold);
		Assert.Equal(capsules + 2, UserWork.GetItemNum(3));
	}

	[Fact]
	public void Shop_PurchaseRefusedWithTooLittleGold()
	{
		NewPlayer();
		int gold = UserWork.Gold;
		Assert.Equal(AGError.ERROR_MATERIAL_SHORTAGE, Code(AGAPI.Shop.PurchaseItem(14, 100)));
		Assert.Equal(gold, UserWork.Gold);
	}

	[Fact]
	public void Map_StartTakesFuelAndResultPaysTheClear()
	{
		NewPlayer();
		int fuel = UserWork.GetFuel();
		Run(AGAPI.Map.Start(1, 0).WaitForAPI());
		Assert.Equal(fuel - DATA.QUEST_DATA[1].use_fuel, UserWork.GetFuel());
		Assert.Equal(9, GL.m_map.m_api.mass_info.Length);
		int gold = UserWork.Gold;
		var history = new AGMapHistory { quest_id = 1, exit_type = 1, parts_list = UserWork.RawPartsList.ToArray(), item_list = UserWork.RawItemList.ToArray(), user_card = new AGCard[0],
			quest_log = new AGQuestLog { enemy_destroy = new[] { new AGEnemyDestroy { monster_id = 1, destroy_count = 2 } } } };
		Run(AGAPI.Map.Result(history).WaitForAPI());
		Assert.Equal(gold + DATA.QUEST_DATA[1].get_gold + 2 * (int)DATA.MON_DATA[1].gold, UserWork.Gold);
		Run(AGAPI.Map.GetList().WaitForAPI());
		Assert.Equal(1, UserWork.MapQuests.Single(q => q.id == 1).progress);
	}

	[Fact]
	public void Map_StartRefusedWithoutFuel()
	{
		NewPlayer();
		for (int i = 0; i < 4; i++) {
			Run(AGAPI.Map.Start(1, 0).WaitForAPI());
		}
		Assert.Equal(AGError.ERROR_FUEL_SHORTAGE, Code(AGAPI.Map.Start(1, 0)));
	}

	[Fact]
	public void Gacha_GoldDrawGivesAPartFromThePool()
	{
		NewPlayer();
		Run(AGAPI.Gacha.GetList().WaitForAPI());
		int gold = UserWork.Gold;
		Run(AGAPI.Gacha.GachaFree(1, 0, 2).WaitForAPI());
		Assert.Equal(gold - 1000, UserWork.Gold);
		Assert.Contains(UserWork.GetParts(UserWork.GachaGetParts[0]).no, new[] { 19, 21, 22 });
	}

	[Fact]
	public void Custom_PaintTakesGold()
	{
		NewPlayer();
		int gold = UserWork.Gold, chassis = UserWork.GetTank(0).soubi[0];
		Run(AGAPI.Custom.PaintShop(new[] { new AGPaintShopParam { item_serial = chassis, color = 3 } }).WaitForAPI());
		Assert.Equal(gold - 50, UserWork.Gold);
		Assert.Equal(3, UserWork.GetParts(chassis).BodyColor);
	}

	[Fact]
	public void Custom_HoleTakesGoldAndMetamite()
	{
		NewPlayer();
		int chassis = UserWork.GetTank(0).soubi[0], gold = UserWork.Gold, holes = UserWork.GetParts(chassis).para3[0];
		Run(AGAPI.Custom.AddHole(chassis, 1).WaitForAPI());
		Assert.Equal(holes + 1, UserWork.GetParts(chassis).para3[0]);
		Assert.Equal(gold - (holes + 1) * 10000, UserWork.Gold);
		Assert.Equal(10 - (holes + 1), UserWork.GetItemNum(14));
		Assert.Equal(AGError.ERROR_MATERIAL_SHORTAGE, Code(AGAPI.Custom.AddHole(chassis, 2)));
	}

	[Fact]
	public void TrumpCard_RemovedCardLeavesItsSlot()
	{
		NewPlayer();
		Assert.Equal(11, UserWork.GetKirifuda(0).itemId);
		Run(AGAPI.TrumpCard.Remove(0).WaitForAPI());
		Assert.Equal(0, UserWork.GetKirifuda(0).itemId);
	}

	[Fact]
	public void Support_NameIsSetAndAnEmptyOneRefused()
	{
		NewPlayer();
		Run(AGAPI.Support.SetName("モッさん").WaitForAPI());
		Assert.Equal("モッさん", UserWork.UserName);
		Assert.Equal(AGError.ERROR_WORD_EMPTY, Code(AGAPI.Support.SetName("")));
	}

	[Fact]
	public void Friend_RequestThenApproval()
	{
		int a = NewPlayer();
		string pa = UserWork.UserPassword;
		int b = NewPlayer();
		Run(AGAPI.Friend.Request(a).WaitForAPI());
		Assert.Equal(2, UserWork.Friends.Single().status);
		LogIn(a, pa);
		Run(AGAPI.Friend.GetList().WaitForAPI());
		Assert.Equal(AGFriend.AG_FRIEND_STATUS.REQUEST, UserWork.Friends.Single(f => f.user_id == b).status);
		Run(AGAPI.Friend.Approval(b).WaitForAPI());
		Assert.Equal(1, UserWork.Friends.Single().status);
	}

	[Fact]
	public void Rental_BorrowingPaysTheOwner()
	{
		int a = NewPlayer();
		string pa = UserWork.UserPassword;
		Run(AGAPI.Rental.Register(0, UserWork.GetTeam(0).member[0], 100).WaitForAPI());
		NewPlayer();
		int gold = UserWork.Gold;
		Run(AGAPI.Rental.Decide(a, 1).WaitForAPI());
		Assert.Equal(gold - 100, UserWork.Gold);
		LogIn(a, pa);
		Run(AGAPI.Garage().WaitForAPI());
		Assert.Equal(100, UserWork.RentalReward.gold);
	}

	[Fact]
	public void InAppBilling_OnlyAPaidPurchaseGivesCoins()
	{
		NewPlayer();
		Run(AGAPI.InAppBilling.SetBirthDay(DateTime.Today.Year - 30, 1).WaitForAPI());
		var unpaid = new GooglePurchase { productId = "coin_10", originalJson = "{\"orderId\":\"1\",\"productId\":\"coin_10\",\"purchaseState\":1}" };
		Assert.NotEqual(0, Code(AGAPI.InAppBilling.BuyCoin(unpaid)));
		Assert.Equal(0, UserWork.PCoinRM);
		var paid = new GooglePurchase { productId = "coin_10", originalJson = "{\"orderId\":\"2\",\"productId\":\"coin_10\",\"purchaseState\":0}" };
		Run(AGAPI.InAppBilling.BuyCoin(paid).WaitForAPI());
		Assert.Equal(10, UserWork.PCoinRM);
	}

	[Fact]
	public void CHunt_RewardOnceTheHuntIsReached()
	{
		NewPlayer();
		Run(AGAPI.CHunt.GetList(1).WaitForAPI());
		Assert.NotEqual(0, Code(AGAPI.CHunt.GetReward(new[] { 1 })));
	}
}
