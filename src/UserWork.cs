/*
 * Holds the signed-in player's state in static fields and answers game queries from it. Incoming
 * AG records enter through the On handlers (OnLogin, OnGarage, OnMapResult and others), which turn
 * them into lookup tables: partsTable by part serial, tankTable by tank number, teams, itemList
 * and the card table. Queries such as GetParts, GetTank, GetFuel and OmakaseTank read those
 * tables. Serials at or above SERIAL_RENTAL_START are resolved from the rental or preview loadout
 * instead of owned parts. Initialize must run before login-bonus and notice handling, and
 * OnPartsList must come before OnSetFrame, which reads and edits partsTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using valnetor;

public static class UserWork
{
	/// <summary>
	/// Returns the item numbers of every itemList entry in ascending order. Counts are dropped, and
	/// OnItemList has already removed entries whose count was zero.
	/// </summary>
	public static IEnumerable<int> GetItemList()
	{
		List<int> list = new List<int>();
		foreach(_SM_ITEM current in UserWork.itemList)
		{
			list.Add((int)current.no);
		}
		// Subtraction is enough as a comparer here because the numbers were narrowed to ushort and
		// cannot overflow an int.
		list.Sort((int x, int y) => x - y);
		return list;
	}
	/// <summary>
	/// Filters GetItemList to items whose usage condition (jyoken) is BATTLE, MAP_BATTLE or ALL,
	/// keeping the ascending order.
	/// </summary>
	public static IEnumerable<int> GetBattleItemList()
	{
		List<int> list = new List<int>();
		foreach(int current in UserWork.GetItemList())
		{
			GDCItemData gDCItemData = new GDCItemData(current);
			_SM_DOUGU sM_DOUGU = gDCItemData.GetSM_DOUGU();
			// A number without a tool record cannot be classified, so it is left out of the
			// result.
			if(sM_DOUGU == null)
			{
				continue;
			}
			switch((_ITEM_JYOKEN)sM_DOUGU.jyoken)
			{
			case _ITEM_JYOKEN.BATTLE:
			case _ITEM_JYOKEN.MAP_BATTLE:
			case _ITEM_JYOKEN.ALL:
				list.Add(current);
				break;
			}
		}
		return list;
	}
	/// <summary>
	/// Uses the same filter as GetBattleItemList but also accepts MAP and GARAGE_MAP, so every
	/// battle-usable item also appears in this list.
	/// </summary>
	public static IEnumerable<int> GetMapItemList()
	{
		List<int> list = new List<int>();
		foreach(int current in UserWork.GetItemList())
		{
			GDCItemData gDCItemData = new GDCItemData(current);
			_SM_DOUGU sM_DOUGU = gDCItemData.GetSM_DOUGU();
			if(sM_DOUGU == null)
			{
				continue;
			}
			switch((_ITEM_JYOKEN)sM_DOUGU.jyoken)
			{
			case _ITEM_JYOKEN.MAP:
			case _ITEM_JYOKEN.BATTLE:
			case _ITEM_JYOKEN.MAP_BATTLE:
			case _ITEM_JYOKEN.ALL:
			case _ITEM_JYOKEN.GARAGE_MAP:
				list.Add(current);
				break;
			}
		}
		return list;
	}



	/// <summary>
	/// Part serials fall into three ranges that GetParts resolves differently. Below
	/// SERIAL_RENTAL_START they are owned parts in partsTable. From there up to
	/// SERIAL_PREVIEW_START they index the rental loadout's parts_list. From SERIAL_PREVIEW_START
	/// up they index the preview loadout. The rental range therefore holds 16 entries.
	/// </summary>
	public const int SERIAL_RENTAL_START = 0x7fffff00;//借りパーツ通し番号
	public const int SERIAL_PREVIEW_START = 0x7fffff10;//プレビュー通し番号

	/// <summary>
	/// Day offsets for the two reminder notifications that OnLogin schedules at noon.
	/// </summary>
	private const int PUSH_REMIND_SHORT_DAYS = 7;
	private const int PUSH_REMIND_LONG_DAYS = 30;



	/// <summary>
	/// -1 means no login reply has been applied yet. IsOldServer and IsNewServer throw while it
	/// holds.
	/// </summary>
	public static int server_version = -1;
	internal static AGPresent[] Presents
	{
		get
		{
			return UserWork.presents;
		}
		private set
		{
			UserWork.presents = value;
		}
	}
	public static int NaviImageId
	{
		get
		{
			return UserWork.naviImageId;
		}
		private set
		{
			UserWork.naviImageId = value;
		}
	}
	internal static AGFriend[] Friends
	{
		get
		{
			return UserWork.friends;
		}
		private set
		{
			UserWork.friends = value;
		}
	}
	public static AGRentalInfo RentalInfo
	{
		get
		{
			return UserWork.rentalInfo;
		}
		private set
		{
			UserWork.rentalInfo = value;
		}
	}



	public static int[] GachaGetParts
	{
		get
		{
			return UserWork.gachaGetParts;
		}
		private set
		{
			UserWork.gachaGetParts = value;
		}
	}

	private static int naviImageId;
		

	/// <summary>
	/// Friends found by the last rental search. Only a non-null OnRentalSearch reply replaces it.
	/// </summary>
	private static AGFriend[] rentalSearchFriends;
	/// <summary>
	/// Rental currently in use. While it is null, GetParts resolves rental-range serials to
	/// NullItem.
	/// </summary>
	private static AGRentalInfo rentalInfo = null;
	private static AGAnotherRental registerInfo = null;
	/// <summary>
	/// Platinum-coin upgrade counts. Each warehouse step adds 10 to GetWarehouseMax and each garage
	/// step adds 1 to GetGarageMax.
	/// </summary>
	private static int warehousePcoin = 0;
	private static int garagePcoin = 0;
	private static int newPartsSerial;
	private static AGPresent[] presents;
	private static AGMapQuest[] mapQuests;
	private static AGUserAdministration userAdmin;
	private static List<AGParts> rawPartsList;
	private static List<AGItem> rawItemList;
	private static AGCard[] cards;
	private static AGInformation information;
	/// <summary>
	/// Pending login bonus batches. The queue is null until Initialize, so OnLoginBonus and
	/// PopLoginBonus need Initialize to have run first.
	/// </summary>
	private static Queue<AGLoginBonus[]> loginBonusQueue;
	private static AGFriend[] friends;
	private static AGGuerrillaBonus[] guerrillaBonuses;
	private static AGRentalReward rentalReward;
	private static AGCHuntData[] challengeHunts;
	private static int[] gachaGetParts;
	/// <summary>
	/// Item id taken from gender_item_id at login. UserIcon falls back to it when the first member
	/// of team 0 is not a character.
	/// </summary>
	private static int firstCharaId = 0;
	/// <summary>
	/// Five cards indexed by card_id. Empty slots have itemId 0.
	/// </summary>
	private static KIRIFUDA_T[] kirifudaTable = UserWork.CreateKirifudaTable();
	/// <summary>
	/// Tank loadouts keyed by tank number. Garage tanks from OnSetFrame use their set ids, 100
	/// holds the rental tank and 110 the preview tank. OnSetFrame keeps every key of 100 or more
	/// when it rebuilds the rest.
	/// </summary>
	private static Dictionary<int, _STANK> tankTable = new Dictionary<int, _STANK>();
	/// <summary>
	/// Active team. It stays -1 until the first OnUserAdmin copies active_team_id; later admin
	/// replies leave it alone.
	/// </summary>
	public static int CurrentTeamId = -1;
	/// <summary>
	/// Five teams. GetTeam folds any out-of-range id to team 0.
	/// </summary>
	private static S_TEAM[] teams = UserWork.CreateTeams();
	/// <summary>
	/// Team checked by the one-argument IsCharaBelongToTeam and IsTankBelongToTeam. -1 checks every
	/// team.
	/// </summary>
	public static int TeamSearchId = -1;
	/// <summary>
	/// Maps a notice id to its still-new flag. Ids missing from the table count as new.
	/// </summary>
	private static Dictionary<int, bool> informationNewTable = new Dictionary<int, bool>();
	/// <summary>
	/// Facility levels indexed by the integer value of FACILITY_TYPE. OnUserAdmin fills them as
	/// fuel plant 0, love machine 1, garage 2, warehouse 3, development factory 4 and skill dojo 5,
	/// so the enum values must follow that order.
	/// </summary>
	public static int[] facilities_level = UT.CreateArray<int>(6, 0);
	/// <summary>
	/// Bit flags read by the IsUnlock methods, using bits 1, 2, 4, 8 and 16. OnPartsList can also
	/// set bit 1.
	/// </summary>
	private static int unlockFlag = 0;
	public static int TutorialPoint = 0;
	public static string InviteCode = "empty";
	public static int DataVersion = 0;
	public static bool rental_map_clear_request = false;
	/// <summary>
	/// Rental mode talks to the alternate host and keeps no account file.
	/// </summary>
	public static bool rental_mode = false;
	/// <summary>
	/// While the game server is in maintenance, the API and resources come from the alternate hosts.
	/// </summary>
	public static bool m_api_gamemaintenance = false;
	public static bool InviteCodeDone = false;
	public static bool IsAppleJudge = false;
	public static List<AGTicket> Tickets = new List<AGTicket>();
	/// <summary>
	/// Fuel count as of fuelStartTime. GetFuel adds one point for every full
	/// FUEL_REGENE_INTERVAL_SEC since that time, up to GetFuelMax.
	/// </summary>
	private static int fuel = 0;
	private static DateTime fuelStartTime = new DateTime(0L);
	public static string UserName = "ユーザ名";
	public static int UserId = 0;
	public static string UserPassword = null;
	public static int UserIconRaw = -1;
	public static int Tetukuzu = 0;
	public static int HiTeckScrap = 0;
	public static int Lumber = 0;
	public static int Gold = 0;
	public static int PCoinRM = 0;
	public static int PCoinFree = 0;
	/// <summary>
	/// Server time minus local time, set by SetServerTime. GetGameTime adds it to DateTime.Now.
	/// </summary>
	private static TimeSpan serverTimeOffset = new TimeSpan(0L);
	/// <summary>
	/// Owned parts keyed by serial. OnPartsList fills it with possessed parts only, and the
	/// PartsSorter comparisons look serials up here.
	/// </summary>
	private static Dictionary<int, _ST_ITEM> partsTable = new Dictionary<int, _ST_ITEM>();
	/// <summary>
	/// Item number and count pairs. Entries with a zero count are never added.
	/// </summary>
	private static List<_SM_ITEM> itemList = new List<_SM_ITEM>();
	/// <summary>
	/// Loadout shown by SetPreview. Its parts answer serials from SERIAL_PREVIEW_START up.
	/// </summary>
	private static AGAnotherRental previewInfo = null;
	/// <summary>
	/// Character serials of the preview and rental loadouts, remapped into their ranges by
	/// ApplyAnotherRental. Each is 0 when its loadout is absent.
	/// </summary>
	public static int CurrentPreviewrCharaSerial = 0;
	public static int RentalCharaSerial = 0;
	/// <summary>
	/// Maps a monster zukan number to its defeat count. OnMapResult caps each count at
	/// int.MaxValue.
	/// </summary>
	public static SortedList<int, int> MonsterZukan = new SortedList<int, int>();
	public static ZukanData ItemZukan = new ZukanData();
	public static List<int> OldItemZukan;
	public static uint Exp = 0u;
	public static int Lv = 1;
	public static QuestCheckExtra extra = new QuestCheckExtra();
	internal static AGMapQuest[] MapQuests
	{
		get
		{
			return UserWork.mapQuests;
		}
		private set
		{
			UserWork.mapQuests = value;
		}
	}
	internal static AGUserAdministration UserAdmin
	{
		get
		{
			return UserWork.userAdmin;
		}
		private set
		{
			UserWork.userAdmin = value;
		}
	}
	internal static List<AGParts> RawPartsList
	{
		get
		{
			return UserWork.rawPartsList;
		}
		private set
		{
			UserWork.rawPartsList = value;
		}
	}
	internal static List<AGItem> RawItemList
	{
		get
		{
			return UserWork.rawItemList;
		}
		private set
		{
			UserWork.rawItemList = value;
		}
	}
	internal static AGCard[] Cards
	{
		get
		{
			return UserWork.cards;
		}
		private set
		{
			UserWork.cards = value;
		}
	}
	internal static AGInformation Information
	{
		get
		{
			return UserWork.information;
		}
		private set
		{
			UserWork.information = value;
		}
	}
	internal static Queue<AGLoginBonus[]> LoginBonusQueue
	{
		get
		{
			return UserWork.loginBonusQueue;
		}
		private set
		{
			UserWork.loginBonusQueue = value;
		}
	}
	private static AGGuerrillaBonus[] GuerrillaBonuses
	{
		get
		{
			return UserWork.guerrillaBonuses;
		}
		set
		{
			UserWork.guerrillaBonuses = value;
		}
	}
	public static AGRentalReward RentalReward
	{
		get
		{
			return UserWork.rentalReward;
		}
		private set
		{
			UserWork.rentalReward = value;
		}
	}
	public static AGCHuntData[] ChallengeHunts
	{
		get
		{
			return UserWork.challengeHunts;
		}
		private set
		{
			UserWork.challengeHunts = value;
		}
	}
	public static AGAnotherRental RegisterInfo
	{
		get
		{
			return UserWork.registerInfo;
		}
		private set
		{
			UserWork.registerInfo = value;
		}
	}
	public static AGFriend[] RentalSearchFriends
	{
		get
		{
			return UserWork.rentalSearchFriends;
		}
		private set
		{
			UserWork.rentalSearchFriends = value;
		}
	}
	/// <summary>
	/// Public entry points for pushed updates. They route through the private setters, so the
	/// rental tank rebuild in SetRentalInfo also runs for them.
	/// </summary>
	public static void OnRentalInfoPub(AGRentalInfo info)
	{
		UserWork.SetRentalInfo(info);
	}
	public static void OnRegisterInfoPub(AGAnotherRental info)
	{
		UserWork.SetRegisterInfo(info);
	}
	public static void OnItemZukanPub(int[] zukan)
	{
		UserWork.SetItemZukan(zukan);
	}
	public static void OnMonsterZukanPub(int[] monsterIds, int[] counts)
	{
		UserWork.SetMonsterZukan(monsterIds, counts);
	}
	/// <summary>
	/// These return the stored count and its base time unchanged, without the regeneration that
	/// GetFuel adds.
	/// </summary>
	public static int GetFuelD()
	{
		return UserWork.fuel;
	}
	public static DateTime GetFuelStartTimeD()
	{
		return UserWork.fuelStartTime;
	}
	public static int PCoinTotal
	{
		get
		{
			return UserWork.PCoinRM + UserWork.PCoinFree;
		}
	}
	public static void SetServerVersion(int version)
	{
		UserWork.server_version = version;
	}
	public static void SetFirstCharaId(int itemId)
	{
		UserWork.firstCharaId = itemId;
	}
	/// <summary>
	/// Pads the id to nine digits with group separators. UserId 12345 gives "000,012,345" under a
	/// culture that groups digits with commas.
	/// </summary>
	public static string UserIdText
	{
		get
		{
			return string.Format("{0:#,000000000}", UserWork.UserId);
		}
	}
	/// <summary>
	/// Undoes that formatting and accepts full-width input. ASCII and ideographic spaces and ASCII,
	/// full-width and ideographic commas are removed, and full-width digits become ASCII. For
	/// example, " １２,345" parses to 12345. Anything else that is not an integer returns false, as
	/// int.TryParse does.
	/// </summary>
	public static bool ParseUserId(string text, out int userId)
	{
		text = text.Replace(" ", string.Empty);
		text = text.Replace("\u3000", string.Empty);
		text = text.Replace(",", string.Empty);
		text = text.Replace("，", string.Empty);
		text = text.Replace("、", string.Empty);
		text = text.Replace("１", "1");
		text = text.Replace("２", "2");
		text = text.Replace("３", "3");
		text = text.Replace("４", "4");
		text = text.Replace("５", "5");
		text = text.Replace("６", "6");
		text = text.Replace("７", "7");
		text = text.Replace("８", "8");
		text = text.Replace("９", "9");
		text = text.Replace("０", "0");
		return int.TryParse(text, out userId);
	}
	/// <summary>
	/// Picks an icon item id in this order: the explicit UserIconRaw unless it is -1; the item
	/// number of team 0's first member if that item is a character; the first character id from
	/// login; the lowest id from 1 to 1588 that is a character; and finally 1.
	/// </summary>
	public static int UserIcon
	{
		get
		{
			if(UserWork.UserIconRaw != -1)
			{
				return UserWork.UserIconRaw;
			}
			// GetParts returns NullItem for serials it cannot find, so an empty or unknown member
			// goes through the same IsCHARA test.
			GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(UserWork.GetTeam(0).member[0]).no);
			if(gDCItemData.IsCHARA())
			{
				return UserWork.GetParts(UserWork.GetTeam(0).member[0]).no;
			}
			gDCItemData = new GDCItemData(UserWork.firstCharaId);
			if(gDCItemData.IsCHARA())
			{
				return UserWork.firstCharaId;
			}
			Debug.LogError("ユーザアイコンが取得できなかった！");
			for(int i = 1; i < 1589; i++)
			{
				GDCItemData gDCItemData2 = new GDCItemData(i);
				if(gDCItemData2.IsCHARA())
				{
					return i;
				}
			}
			return 1;
		}
	}
	/// <summary>
	/// Servers below version 3 count as old and servers above 3 as new, so version 3 is neither.
	/// The throwing forms need a login first, while IsOldServerIfLoggedIn answers false before
	/// login.
	/// </summary>
	public static bool IsOldServer
	{
		get
		{
			if(UserWork.server_version == -1)
			{
				throw new InvalidOperationException("ログインしてから呼び出してください");
			}
			return UserWork.server_version < 3;
		}
	}
	public static bool IsOldServerIfLoggedIn
	{
		get
		{
			return UserWork.server_version != -1 && UserWork.server_version < 3;
		}
	}
	public static bool IsNewServer
	{
		get
		{
			if(UserWork.server_version == -1)
			{
				throw new InvalidOperationException("ログインしてから呼び出してください");
			}
			return UserWork.server_version > 3;
		}
	}
	/// <summary>
	/// Bit 1 and bit 16 need no level. Bits 2, 4 and 8 also need player level 20, 21 and 22. For
	/// example, unlockFlag 6 at level 20 passes IsUnlockAnaKaizou but not IsUnlockWEngine, which
	/// needs level 21.
	/// </summary>
	public static bool IsUnlockGenkaiToppa()
	{
		return (UserWork.unlockFlag & 1) != 0;
	}
	public static bool IsUnlockAnaKaizou()
	{
		return (UserWork.unlockFlag & 2) != 0 && UserWork.Lv >= 20;
	}
	public static bool IsUnlockWEngine()
	{
		return (UserWork.unlockFlag & 4) != 0 && UserWork.Lv >= 21;
	}
	public static bool IsUnlockWCUnit()
	{
		return (UserWork.unlockFlag & 8) != 0 && UserWork.Lv >= 22;
	}
	public static bool IsUnlockPaintBlack()
	{
		return (UserWork.unlockFlag & 16) != 0;
	}
	/// <summary>
	/// Finds the best rate among held tickets of one effect kind. Only tool items count, and each
	/// ticket's effect record is looked up through its kouka index. The largest data1 wins rather
	/// than a sum: two matching tickets with 20 and 50 give 50, and no match gives 0.
	/// </summary>
	private static int GetTicketRate(_ITEM_KOUKA kouka)
	{
		int num = 0;
		foreach(AGTicket current in UserWork.Tickets)
		{
			GDCItemData gDCItemData = new GDCItemData(current.item_id);
			if(!gDCItemData.IsSM_DOUGU())
			{
				continue;
			}
			_SM_ITEM_KOUKA sM_ITEM_KOUKA = DATA.ITEM_KOUKA[(int)gDCItemData.GetSM_DOUGU().kouka];
			if((int)sM_ITEM_KOUKA.kouka != (int)kouka)
			{
				continue;
			}
			if(sM_ITEM_KOUKA.data1 > num)
			{
				num = (int)sM_ITEM_KOUKA.data1;
			}
		}
		return num;
	}
	public static int GetExpUpTicketRate()
	{
		return UserWork.GetTicketRate(_ITEM_KOUKA.EXP_UP_TICKET);
	}
	public static int GetAttackUpTicketRate()
	{
		return UserWork.GetTicketRate(_ITEM_KOUKA.ATK_UP_TICKET);
	}
	public static int GetSkillUpTicketRate()
	{
		return UserWork.GetTicketRate(_ITEM_KOUKA.SKILL_UP_TICKET);
	}
	public static int WarehousePcoin
	{
		get
		{
			return UserWork.warehousePcoin;
		}
		private set
		{
			UserWork.warehousePcoin = value;
		}
	}
	public static int GaragePcoin
	{
		get
		{
			return UserWork.garagePcoin;
		}
		private set
		{
			UserWork.garagePcoin = value;
		}
	}
	/// <summary>
	/// Computes current fuel without changing stored state. Whole intervals since fuelStartTime are
	/// added only while the stored count is below the maximum, then the result is capped. For
	/// example, fuel 10, max 50 and 720 s elapsed give 10 + 720 / 300 = 12. A stored count already
	/// above the maximum is returned unchanged.
	/// </summary>
	public static int GetFuel()
	{
		int num = UserWork.fuel;
		int num2 = (int)(UserWork.GetGameTime() - UserWork.fuelStartTime).TotalSeconds;
		// A game time earlier than fuelStartTime would give negative elapsed time, which counts as
		// none.
		if(num2 < 0)
		{
			num2 = 0;
		}
		int fuelMax = UserWork.GetFuelMax(-1);
		if(num < fuelMax)
		{
			num += num2 / UserWork.FUEL_REGENE_INTERVAL_SEC;
			if(num > fuelMax)
			{
				num = fuelMax;
			}
		}
		return num;
	}
	/// <summary>
	/// Takes the level's base capacity from USER_LEVEL and adds the fuel plant's bonus at its
	/// current level. -1 selects the player's level.
	/// </summary>
	public static int GetFuelMax(int lv = -1)
	{
		if(lv == -1)
		{
			lv = UserWork.Lv;
		}
		int num = DATA.USER_LEVEL[lv].max_fuel;
		num += UserWork.GetFacilityData(FACILITY_TYPE.FUEL_PLANT).effect_point;
		return num;
	}
	/// <summary>
	/// Seconds until fuel is full: the missing points times the interval, minus time already
	/// elapsed. For example, max 50, stored 40 and 700 s elapsed give 10 × 300 − 700 = 2300. A
	/// result below zero is reported as 0.
	/// </summary>
	public static int GetFuelMaxSecnods()
	{
		int num = UserWork.GetFuelMax(-1) - UserWork.fuel;
		int num2 = num * UserWork.FUEL_REGENE_INTERVAL_SEC;
		num2 -= (int)(UserWork.GetGameTime() - UserWork.fuelStartTime).TotalSeconds;
		if(num2 < 0)
		{
			num2 = 0;
		}
		return num2;
	}
	/// <summary>
	/// Seconds until the next point. In the example above this is 2300 % 300 = 200, and it is 0
	/// when fuel is full.
	/// </summary>
	public static int GetFuelNextSecnods()
	{
		return UserWork.GetFuelMaxSecnods() % UserWork.FUEL_REGENE_INTERVAL_SEC;
	}
	/// <summary>
	/// Spends fuel when GetFuel covers the cost; otherwise returns false with state unchanged. At
	/// the maximum the clock restarts now, because no partial progress builds up while regeneration
	/// is stopped.
	/// </summary>
	public static bool QueryFuelUse(int useFuel)
	{
		int currentFuel = UserWork.GetFuel();
		if(currentFuel < useFuel)
		{
			return false;
		}
		int fuelMax = UserWork.GetFuelMax(-1);
		if(currentFuel == fuelMax)
		{
			UserWork.fuel = fuelMax - useFuel;
			UserWork.fuelStartTime = UserWork.GetGameTime();
		}
		else
		{
			// Below the maximum, fuelStartTime only moves forward by the whole points that were
			// regenerated, so that partial progress toward the next point is kept. The regenerated
			// amount that GetFuel added is folded into fuel here.
			UserWork.fuelStartTime = UserWork.fuelStartTime.AddSeconds((double)((currentFuel - UserWork.fuel) * UserWork.FUEL_REGENE_INTERVAL_SEC));
			// For example, with stored 10, start 12:00:00, now 12:12:30 and a cost of 5, GetFuel
			// gives 12. The start moves 600 s to 12:10:00, fuel becomes 7, and the 150 s toward
			// the next point are kept.
			UserWork.fuel = currentFuel - useFuel;
		}
		return true;
	}
	/// <summary>
	/// Scales the quest fuel cost by the first active guerrilla bonus of type FUEL for this map
	/// quest: cost × data1 / 100, truncated. Cost 10 with data1 50 gives 5, and 15 with 50 gives 7.
	/// </summary>
	public static int GetFuelQuestUse(int questId)
	{
		int use_fuel = DATA.QUEST_DATA[questId].use_fuel;
		GUERRILLA_BONUS[] array = UserWork.GuerrillaBonusCheck(questId, new GUERRILLA_TYPE[]
		{
			GUERRILLA_TYPE.FUEL
		});
		if(array.Length > 0)
		{
			float num = (float)use_fuel;
			num *= array[0].data1 / 100f;
			return (int)num;
		}
		return use_fuel;
	}
	public static int GetFriendMax(int lv = -1)
	{
		if(lv == -1)
		{
			lv = UserWork.Lv;
		}
		return DATA.USER_LEVEL[lv].max_friend;
	}
	public static int SeibiShisetuKouka()
	{
		int num = 0;
		num += UserWork.GetFacilityData(FACILITY_TYPE.FACTORY).effect_point;
		return num;
	}
	public static int LoveMachineKouka()
	{
		int num = 0;
		num += UserWork.GetFacilityData(FACILITY_TYPE.LOVE_MACHINE).effect_point;
		return num;
	}
	public static int GetGymKouka()
	{
		int num = 0;
		num += UserWork.GetFacilityData(FACILITY_TYPE.GYM).effect_point;
		return num;
	}
	/// <summary>
	/// Garage size is 4 base, plus one per garage upgrade, plus the parking facility bonus. Three
	/// upgrades and a bonus of 2 give 9. GetTankList and every tank scan depend on this value.
	/// </summary>
	public static int GetGarageMax()
	{
		return 4 + UserWork.GaragePcoin * 1 + UserWork.GetFacilityData(FACILITY_TYPE.PARKING).effect_point;
	}
	/// <summary>
	/// Warehouse size is 200, plus 10 per upgrade, plus the warehouse facility bonus. Two upgrades
	/// and a bonus of 50 give 270.
	/// </summary>
	public static int GetWarehouseMax()
	{
		return 200 + UserWork.WarehousePcoin * 10 + UserWork.GetFacilityData(FACILITY_TYPE.WAREHOUSE).effect_point;
	}
	public static int NewPartsSerial
	{
		get
		{
			return UserWork.newPartsSerial;
		}
		private set
		{
			UserWork.newPartsSerial = value;
		}
	}
	/// <summary>
	/// Before any SetServerTime call the offset is zero, so this is plain local time.
	/// </summary>
	public static DateTime GetGameTime()
	{
		DateTime now = DateTime.Now;
		return now + UserWork.serverTimeOffset;
	}
	/// <summary>
	/// Chooses the label at the first threshold reached: under a minute, under an hour (whole
	/// minutes), under a day (whole hours), under 30 days (whole days), or else the 30-days-plus
	/// label. A login 90 minutes ago gives 1 with the hour suffix.
	/// </summary>
	public static string GetLastLoginTimeString(DateTime time)
	{
		TimeSpan gameTime = UserWork.GetGameTime() - time;
		if(gameTime.TotalMinutes < 1.0)
		{
			return "1分以内";
		}
		if(gameTime.TotalHours < 1.0)
		{
			return (int)gameTime.TotalMinutes + "分前";
		}
		if(gameTime.TotalDays < 1.0)
		{
			return (int)gameTime.TotalHours + "時間前";
		}
		if(gameTime.TotalDays < 30.0)
		{
			return (int)gameTime.TotalDays + "日前";
		}
		return "30日以上前";
	}
	/// <summary>
	/// If the server reports 10:00:05 while the local clock reads 10:00:00, GetGameTime then runs 5
	/// s ahead of DateTime.Now.
	/// </summary>
	public static void SetServerTime(DateTime serverTime)
	{
		UserWork.serverTimeOffset = serverTime - DateTime.Now;
	}
	public static _FACILITIES_EXTEND GetFacilityData(FACILITY_TYPE type)
	{
		return UserWork.GetFacilityData(type, UserWork.facilities_level[(int)type]);
	}
	/// <summary>
	/// Searches FACILITIES_EXTEND linearly for the entry with this type and level. A missing pair
	/// is logged and answered with the table's first entry, so callers still get an effect_point.
	/// </summary>
	public static _FACILITIES_EXTEND GetFacilityData(FACILITY_TYPE type, int lv)
	{
		_FACILITIES_EXTEND _FACILITIES_EXTEND = Array.Find<_FACILITIES_EXTEND>(DATA.FACILITIES_EXTEND, (_FACILITIES_EXTEND d) => (int)d.name == (int)type && (int)d.lv == lv);
		if(_FACILITIES_EXTEND == null)
		{
			Debug.LogError(string.Format("施設のデータが見つかりません。type:{0} lv:{1}", type, lv));
			_FACILITIES_EXTEND = DATA.FACILITIES_EXTEND[0];
		}
		return _FACILITIES_EXTEND;
	}
	/// <summary>
	/// Resolves a serial through the three ranges described at SERIAL_RENTAL_START. For example,
	/// SERIAL_RENTAL_START + 3 converts the rental friend's parts_list[3] again on each call.
	/// Unknown owned serials, and rental or preview serials while no loadout is set, return
	/// GDTank.NullItem rather than null.
	/// </summary>
	public static _ST_ITEM GetParts(int serial)
	{
		_ST_ITEM _ST_ITEM = null;
		if(serial < UserWork.SERIAL_RENTAL_START)
		{
			UserWork.partsTable.TryGetValue(serial, out _ST_ITEM);
		}
		else if(serial < UserWork.SERIAL_PREVIEW_START)
		{
			if(UserWork.RentalInfo != null)
			{
				int num = serial - UserWork.SERIAL_RENTAL_START;
				_ST_ITEM = UserWork.conv(UserWork.RentalInfo.friend.another_rental.parts_list[num]);
			}
		}
		else if(UserWork.previewInfo != null)
		{
			int num2 = serial - UserWork.SERIAL_PREVIEW_START;
			_ST_ITEM = UserWork.conv(UserWork.previewInfo.parts_list[num2]);
		}
		if(_ST_ITEM == null)
		{
			_ST_ITEM = GDTank.NullItem;
		}
		return _ST_ITEM;
	}
	/// <summary>
	/// Returns the part followed by its direct children, meaning owned parts whose parent_serial
	/// equals this serial. Grandchildren are not gathered, and children come in dictionary
	/// enumeration order. Returns null when the serial is not owned, which includes rental and
	/// preview serials.
	/// </summary>
	public static _ST_ITEM[] GetPartsWithChild(int serial)
	{
		_ST_ITEM _ST_ITEM = null;
		UserWork.partsTable.TryGetValue(serial, out _ST_ITEM);
		if(_ST_ITEM == null)
		{
			return null;
		}
		List<_ST_ITEM> list = new List<_ST_ITEM>();
		list.Add(_ST_ITEM);
		foreach(_ST_ITEM current in UserWork.partsTable.Values)
		{
			if((long)((ulong)current.parent_serial) == serial)
			{
				list.Add(current);
			}
		}
		return list.ToArray();
	}
	/// <summary>
	/// Makes the same selection as GetPartsWithChild but returns serials. The given serial comes
	/// first, and OmakaseTank relies on that when it treats index 0 as the chassis.
	/// </summary>
	public static int[] GetPartsWithChildSerial(int serial)
	{
		_ST_ITEM _ST_ITEM = null;
		UserWork.partsTable.TryGetValue(serial, out _ST_ITEM);
		if(_ST_ITEM == null)
		{
			return null;
		}
		List<int> list = new List<int>();
		list.Add(serial);
		foreach(KeyValuePair<int, _ST_ITEM> current in UserWork.partsTable)
		{
			if((long)((ulong)current.Value.parent_serial) == serial)
			{
				list.Add(current.Key);
			}
		}
		return list.ToArray();
	}

	/// <summary>
	/// Returns serials of top-level owned parts (parent_serial 0) whose category is in categories,
	/// ordered by the config. With the default parts-tab config, the key is Newest reversed, so
	/// higher serials come first. Items that tie on every key are ordered by ascending item number.
	/// </summary>
	public static List<int> GetPartsList(UserWork.SortConfig cfg, IList<ITEM_CATEGO> categories)
	{
		List<int> list = new List<int>();
		foreach(KeyValuePair<int, _ST_ITEM> current in UserWork.partsTable)
		{
			if(current.Value.parent_serial == 0u)
			{
				GDCItemData gDCItemData = new GDCItemData((int)current.Value.no);
				if(!categories.Contains(gDCItemData.ItemType))
				{
					continue;
				}
				list.Add(current.Key);
			}
		}
		list.Sort(delegate(int x, int y)
		{
			int num = 0;
			// Three keys are tried in turn, and the first non-zero result decides. The loop reads
			// three slots whatever the config's length, so a SortConfig built with a smaller count
			// cannot be passed here.
			for(int f = 0; f < 3; f++)
			{
				if(cfg.SortFunc[f] != null)
				{
					num = cfg.SortFunc[f](x, y);
				}
				// A null key leaves num at 0, and negating 0 changes nothing, so an empty slot
				// passes on to the next key.
				if(cfg.Reverse[f])
				{
					num = -num;
				}
				if(num != 0)
				{
					break;
				}
			}
			if(num == 0)
			{
				num = UserWork.PartsSorter.ItemId(x, y);
			}
			return num;
		});
		return list;
	}
	/// <summary>
	/// Returns indices into Friends for entries with status 1, sorted by the same three-key chain.
	/// Ties fall back to FRI_Regist, which is index order. The FRI_ comparisons receive these
	/// indices, not friend objects.
	/// </summary>
	public static List<int> GetFriendList(UserWork.SortConfig cfg)
	{
		List<int> list = new List<int>();
		for(int i = 0, length = UserWork.Friends.Length; i < length; i++)
		{
			if(UserWork.Friends[i].status == 1)
			{
				list.Add(i);
			}
		}
		list.Sort(delegate(int x, int y)
		{
			int num = 0;
			for(int j = 0; j < 3; j++)
			{
				if(cfg.SortFunc[j] != null)
				{
					num = cfg.SortFunc[j](x, y);
				}
				if(cfg.Reverse[j])
				{
					num = -num;
				}
				if(num != 0)
				{
					break;
				}
			}
			if(num == 0)
			{
				num = UserWork.PartsSorter.FRI_Regist(x, y);
			}
			return num;
		});
		return list;
	}
	/// <summary>
	/// Counts what GetPartsList would return for these categories, without sorting.
	/// </summary>
	public static int GetPartsNum(IList<ITEM_CATEGO> categories)
	{
		List<int> list = new List<int>();
		foreach(KeyValuePair<int, _ST_ITEM> current in UserWork.partsTable)
		{
			if(current.Value.parent_serial == 0u)
			{
				GDCItemData gDCItemData = new GDCItemData((int)current.Value.no);
				if(!categories.Contains(gDCItemData.ItemType))
				{
					continue;
				}
				list.Add(current.Key);
			}
		}
		return list.Count;
	}
	/// <summary>
	/// Returns the count of the first itemList entry with this number, or 0 when there is none.
	/// </summary>
	public static int GetItemNum(int itemId)
	{
		_SM_ITEM _SM_ITEM = UserWork.itemList.Find((_SM_ITEM c) => (int)c.no == itemId);
		if(_SM_ITEM == null)
		{
			return 0;
		}
		return (int)_SM_ITEM.kazu;
	}
	private static KIRIFUDA_T[] CreateKirifudaTable()
	{
		int num = 5;
		return UT.CreateArray<KIRIFUDA_T>(num, (int i) => new KIRIFUDA_T());
	}
	public static KIRIFUDA_T GetKirifuda(int index)
	{
		return UserWork.kirifudaTable[index];
	}
	/// <summary>
	/// The index counts only filled cards, those whose itemId is not 0. With itemIds 0, 7, 0, 9, 0,
	/// index 1 returns the entry at position 3 and index 2 returns null.
	/// </summary>
	public static KIRIFUDA_T GetKirifuda2(int index)
	{
		int count = 0;
		for(int i = 0, length = UserWork.kirifudaTable.Length; i < length; i++)
		{
			if(UserWork.kirifudaTable[i].itemId != 0)
			{
				if(count == index)
				{
					return UserWork.kirifudaTable[i];
				}
				count++;
			}
		}
		return null;
	}
	public static int GetKirifudaNum()
	{
		int count = 0;
		for(int i = 0, length = UserWork.kirifudaTable.Length; i < length; i++)
		{
			if(UserWork.kirifudaTable[i].itemId != 0)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// True when the serial sits in any slot of a garage tank that has a chassis. For tank numbers
	/// above 100 it also checks that tank. Garage tanks are read through GDTank and the extra tank
	/// through GetTank. Tank 100 itself is not covered by the second check, because the test is
	/// strictly greater.
	/// </summary>
	public static bool QueryPartsEqip(int serial, int tankNo = -1)
	{
		foreach(int current in UserWork.GetTankList())
		{
			GDTank gDTank = new GDTank(current);
			if(gDTank.soubi_parts[0].no != 0)
			{
				int[] soubi = gDTank.gd_tank.soubi;
				for(int i = 0; i < soubi.Length; i++)
				{
					int num = soubi[i];
					if(serial == num)
					{
						return true;
					}
				}
			}
		}
		if(tankNo > 100)
		{
			_STANK tank = UserWork.GetTank(tankNo);
			if(tank.soubi[0] == 0)
			{
				return false;
			}
			int[] soubi = tank.soubi;
			for(int i = 0; i < soubi.Length; i++)
			{
				int num2 = soubi[i];
				if(serial == num2)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Returns tank numbers 0 to GetGarageMax() − 1, so raising garage capacity widens every scan
	/// that uses this list.
	/// </summary>
	public static IEnumerable<int> GetTankList()
	{
		int garageMax = UserWork.GetGarageMax();
		return UT.CreateArray<int>(garageMax, (int i) => i);
	}
	/// <summary>
	/// Returns the stored tank passed through UT.Clone. For an unknown number it returns a new
	/// empty tank with the placeholder name, which is not added to tankTable.
	/// </summary>
	public static _STANK GetTank(int tankNo)
	{
		_STANK _STANK = null;
		if(UserWork.tankTable.TryGetValue(tankNo, out _STANK))
		{
			return UT.Clone<_STANK>(_STANK);
		}
		_STANK = new _STANK();
		_STANK.name = "未登録";
		return _STANK;
	}
	public static IEnumerable<int> GetTeamList()
	{
		int count = 5;
		return UT.CreateArray<int>(count, (int i) => i);
	}
	/// <summary>
	/// Out-of-range ids, including the -1 that CurrentTeamId holds before login, read team 0.
	/// </summary>
	public static S_TEAM GetTeam(int teamId)
	{
		if(teamId < 0)
		{
			teamId = 0;
		}
		if(teamId >= UserWork.teams.Length)
		{
			teamId = 0;
		}
		return UT.Clone<S_TEAM>(UserWork.teams[teamId]);
	}
	/// <summary>
	/// -1 selects CurrentTeamId. Members equal to -1 are empty slots and are not counted.
	/// </summary>
	public static int GetMemberNum(int teamId = -1)
	{
		if(teamId == -1)
		{
			teamId = UserWork.CurrentTeamId;
		}
		int num = 0;
		S_TEAM team = UserWork.teams[teamId];
		for(int i = 0, length = team.member.Length; i < length; i++)
		{
			if(team.member[i] != -1)
			{
				num++;
			}
		}
		return num;
	}
	public static bool IsCharaBelongToTeam(int chara)
	{
		bool flag = UserWork.IsCharaBelongToTeam(chara, UserWork.TeamSearchId);
		// Logs the character, the search team and the result on every call.
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			chara, 
			", ", 
			UserWork.TeamSearchId, 
			", ", 
			flag
		}));
		return flag;
	}
	/// <summary>
	/// Non-positive character serials never match. Team -1 recurses over every team from
	/// GetTeamList and stops at the first hit.
	/// </summary>
	public static bool IsCharaBelongToTeam(int chara, int teamId)
	{
		if(chara <= 0)
		{
			return false;
		}
		if(teamId == -1)
		{
			foreach(int current in UserWork.GetTeamList())
			{
				bool flag = UserWork.IsCharaBelongToTeam(chara, current);
				if(flag)
				{
					return true;
				}
			}
		}
		else
		{
			S_TEAM team = UserWork.GetTeam(teamId);
			int[] member = team.member;
			for(int i = 0; i < member.Length; i++)
			{
				int num = member[i];
				if(num == chara)
				{
					return true;
				}
			}
		}
		return false;
	}
	public static bool IsTankBelongToTeam(int tankNo)
	{
		bool flag = UserWork.IsTankBelongToTeam(tankNo, UserWork.TeamSearchId);
		UnityEngine.Debug.Log(string.Concat(new object[]
		{
			tankNo, 
			", ", 
			UserWork.TeamSearchId, 
			", ", 
			flag
		}));
		return flag;
	}
	/// <summary>
	/// Works like the character form but over the team's tank numbers. Negative numbers never
	/// match, since -1 marks an empty tank slot.
	/// </summary>
	public static bool IsTankBelongToTeam(int tankNo, int teamId)
	{
		if(tankNo < 0)
		{
			return false;
		}
		if(teamId == -1)
		{
			foreach(int current in UserWork.GetTeamList())
			{
				bool flag = UserWork.IsTankBelongToTeam(tankNo, current);
				if(flag)
				{
					return true;
				}
			}
		}
		else
		{
			S_TEAM team = UserWork.GetTeam(teamId);
			sbyte[] tank = team.tank;
			for(int i = 0; i < tank.Length; i++)
			{
				sbyte b = tank[i];
				if((int)b == tankNo)
				{
					return true;
				}
			}
		}
		return false;
	}
	private static S_TEAM[] CreateTeams()
	{
		int count = 5;
		return UT.CreateArray<S_TEAM>(count, (int i) => new S_TEAM());
	}
	/// <summary>
	/// Reads the team selected by CurrentTeamId through GetTeam, so -1 yields team 0.
	/// </summary>
	public static S_TEAM CurrentTeam
	{
		get
		{
			return UserWork.GetTeam(UserWork.CurrentTeamId);
		}
	}
	/// <summary>
	/// Adds or removes the rental tank, number 100, in the current team. Enabling with a rental
	/// present adds it, but only if it is not already there. Enabling without a rental, or
	/// disabling, clears the first slot holding tank 100 together with its member.
	/// </summary>
	public static void SetRentalTank(bool enable)
	{
		if(enable)
		{
			if(UserWork.RentalInfo != null)
			{
				bool flag = false;
				// Reads go through CurrentTeam, but writes index teams by CurrentTeamId, so the
				// stored team is what changes.
				sbyte[] tank = UserWork.CurrentTeam.tank;
				for(int i = 0; i < tank.Length; i++)
				{
					int num = tank[i];
					if(num == 100)
					{
						flag = true;
						break;
					}
				}
				if(!flag)
				{
					// Scans down from the last slot for an empty slot whose predecessor is filled.
					// Members a, b, -1 stop at slot 2, and a, -1, -1 stop at slot 1. A full team
					// reaches 0 and gets no rental. Slot 0 is never used, so the rental never
					// leads the team.
					int num2 = UserWork.CurrentTeam.member.Length - 1;
					while(num2 > 0 && (UserWork.CurrentTeam.member[num2] >= 0 || UserWork.CurrentTeam.member[num2 - 1] < 0))
					{
						num2--;
					}
					if(num2 > 0)
					{
						UserWork.teams[UserWork.CurrentTeamId].member[num2] = UserWork.RentalCharaSerial;
						UserWork.teams[UserWork.CurrentTeamId].tank[num2] = 100;
					}
				}
			}
			else
			{
				sbyte[] tank = UserWork.CurrentTeam.tank;
				for(int i = 0; i < tank.Length; i++)
				{
					int num = tank[i];
					if(num == 100)
					{
						UserWork.teams[UserWork.CurrentTeamId].tank[i] = -1;
						UserWork.teams[UserWork.CurrentTeamId].member[i] = -1;
						break;
					}
				}
			}
		}
		else
		{
			sbyte[] tank = UserWork.CurrentTeam.tank;
			for(int i = 0; i < tank.Length; i++)
			{
				int num = tank[i];
				if(num == 100)
				{
					UserWork.teams[UserWork.CurrentTeamId].tank[i] = -1;
					UserWork.teams[UserWork.CurrentTeamId].member[i] = -1;
					break;
				}
			}
		}
	}
	/// <summary>
	/// Drops the front batch. An empty queue is left as it is.
	/// </summary>
	internal static void PopLoginBonus()
	{
		if(UserWork.LoginBonusQueue.Count > 0)
		{
			UserWork.LoginBonusQueue.Dequeue();
		}
	}
	/// <summary>
	/// True for unknown ids; otherwise returns the stored flag.
	/// </summary>
	internal static bool CheckInformationIsNew(int id)
	{
		return !UserWork.informationNewTable.ContainsKey(id) || UserWork.informationNewTable[id];
	}
	/// <summary>
	/// Only known ids are marked read; unknown ids stay new. Pass save as false to clear several
	/// flags before one SaveInformationNewtbl call.
	/// </summary>
	internal static void ClearInformationIsNewFlag(int id, bool save = true)
	{
		if(UserWork.informationNewTable.ContainsKey(id))
		{
			UserWork.informationNewTable[id] = false;
			if(save)
			{
				UserWork.SaveInformationNewtbl();
			}
		}
	}
	internal static void LoadInformationNewtbl()
	{
		// Kept by the notice's id as text: LitJson reads no KeyValuePair back (every pair came back as 0, false).
		Dictionary<string, bool> list = null;
		// A failed read is logged and treated as no saved data, so every notice counts as new
		// until it is marked.
		try
		{
			list = UserIO.LoadJsonCache<Dictionary<string, bool>>("information", "YOUR_CACHE_KEY");
		}
		catch(Exception ex)
		{
			UnityEngine.Debug.LogError(ex.ToString());
		}
		if(list == null)
		{
			list = new Dictionary<string, bool>();
		}
		UserWork.informationNewTable = new Dictionary<int, bool>();
		foreach(KeyValuePair<string, bool> current in list)
		{
			// int.Parse throws on a key that is not a number. The keys are written by
			// SaveInformationNewtbl from int.ToString.
			UserWork.informationNewTable.Add(int.Parse(current.Key), current.Value);
		}
	}
	/// <summary>
	/// Writes the table with keys as decimal text, so LoadInformationNewtbl can parse them back.
	/// </summary>
	internal static void SaveInformationNewtbl()
	{
		Dictionary<string, bool> list = new Dictionary<string, bool>();
		foreach(KeyValuePair<int, bool> current in UserWork.informationNewTable)
		{
			list.Add(current.Key.ToString(), current.Value);
		}
		UserIO.SaveJsonCache<Dictionary<string, bool>>("information", list, "YOUR_CACHE_KEY", null);
	}
	/// <summary>
	/// Returns the active bonuses of the given types. questId -1 scans the global list and requires
	/// start ≤ now ≤ finish. Any other id scans only that map quest's guerrilla_data and requires
	/// just that finish is after now. A null source gives an empty array. Results are
	/// DATA.GUERRILLA_BONUS records looked up by id or bonus_id.
	/// </summary>
	internal static GUERRILLA_BONUS[] GuerrillaBonusCheck(int questId, params GUERRILLA_TYPE[] types)
	{
		List<GUERRILLA_BONUS> list = new List<GUERRILLA_BONUS>();
		DateTime gameTime = UserWork.GetGameTime();
		if(questId == -1)
		{
			if(UserWork.GuerrillaBonuses == null)
			{
				return new GUERRILLA_BONUS[0];
			}
			AGGuerrillaBonus[] array = UserWork.GuerrillaBonuses;
			for(int i = 0; i < array.Length; i++)
			{
				AGGuerrillaBonus aGGuerrillaBonus = array[i];
				bool flag = false;
				GUERRILLA_TYPE[] array2 = types;
				for(int j = 0; j < array2.Length; j++)
				{
					GUERRILLA_TYPE gUERRILLA_TYPE = array2[j];
					if((int)DATA.GUERRILLA_BONUS[aGGuerrillaBonus.id].type == (int)gUERRILLA_TYPE)
					{
						flag = true;
						break;
					}
				}
				if(!flag)
				{
					continue;
				}
				if(aGGuerrillaBonus.start_time > gameTime)
				{
					continue;
				}
				if(aGGuerrillaBonus.finish_time < gameTime)
				{
					continue;
				}
				list.Add(DATA.GUERRILLA_BONUS[aGGuerrillaBonus.id]);
			}
		}
		else
		{
			if(UserWork.MapQuests == null)
			{
				return new GUERRILLA_BONUS[0];
			}
			AGMapQuest[] array3 = UserWork.MapQuests;
			for(int k = 0; k < array3.Length; k++)
			{
				AGMapQuest aGMapQuest = array3[k];
				if(aGMapQuest.id == questId && aGMapQuest.guerrilla_data != null)
				{
					AGMapGuerrilla[] guerrilla_data = aGMapQuest.guerrilla_data;
					for(int l = 0; l < guerrilla_data.Length; l++)
					{
						AGMapGuerrilla aGMapGuerrilla = guerrilla_data[l];
						bool flag2 = false;
						GUERRILLA_TYPE[] array4 = types;
						for(int m = 0; m < array4.Length; m++)
						{
							GUERRILLA_TYPE gUERRILLA_TYPE = array4[m];
							if((int)DATA.GUERRILLA_BONUS[aGMapGuerrilla.bonus_id].type == (int)gUERRILLA_TYPE)
							{
								flag2 = true;
								break;
							}
						}
						if(!flag2)
						{
							continue;
						}
						if(aGMapGuerrilla.finish_time > gameTime)
						{
							list.Add(DATA.GUERRILLA_BONUS[aGMapGuerrilla.bonus_id]);
						}
					}
				}
			}
		}
		return list.ToArray();
	}
	/// <summary>
	/// Counts map quests whose QUEST_DATA category matches. Returns 0 before any OnMapQuest.
	/// </summary>
	public static int GetMapQuestNum(QUEST_CATEGO category)
	{
		int num = 0;
		if(UserWork.MapQuests != null)
		{
			for(int i = 0, length = UserWork.MapQuests.Length; i < length; i++)
			{
				QUEST_DATA qUEST_DATA = DATA.QUEST_DATA[UserWork.MapQuests[i].id];
				if((int)qUEST_DATA.category == (int)category)
				{
					num++;
				}
			}
		}
		return num;
	}
	public static AGMapQuest GetMapQuest(int questId)
	{
		if(UserWork.MapQuests != null)
		{
			for(int i = 0, length = UserWork.MapQuests.Length; i < length; i++)
			{
				AGMapQuest aGMapQuest = UserWork.MapQuests[i];
				if(questId == aGMapQuest.id)
				{
					return aGMapQuest;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns the quest's progress value, or 0 when the quest is not listed.
	/// </summary>
	public static int GetMapSkillPoint(int questId)
	{
		if(UserWork.MapQuests != null)
		{
			for(int i = 0, length = UserWork.MapQuests.Length; i < length; i++)
			{
				AGMapQuest aGMapQuest = UserWork.MapQuests[i];
				if(questId == aGMapQuest.id)
				{
					return aGMapQuest.progress;
				}
			}
		}
		return 0;
	}
	/// <summary>
	/// Returns the point table of the first QUEST_SKILL_LEVEL entry for the quest, or null.
	/// </summary>
	public static byte[] GetQuestSkillTbl(int questId)
	{
		for(int i = 0, length = DATA.QUEST_SKILL_LEVEL.Length; i < length; i++)
		{
			QUEST_SKILL_LEVEL qUEST_SKILL_LEVEL = DATA.QUEST_SKILL_LEVEL[i];
			if(questId == qUEST_SKILL_LEVEL.quest_id)
			{
				return qUEST_SKILL_LEVEL.point;
			}
		}
		return null;
	}
	/// <summary>
	/// Stores the loadout for GetParts and rebuilds tank 110 with preview-range serials. A null
	/// loadout clears tank 110 and sets the preview character serial to 0.
	/// </summary>
	public static void SetPreview(AGAnotherRental info)
	{
		UserWork.previewInfo = info;
		UserWork.ApplyAnotherRental(UserWork.previewInfo, UserWork.SERIAL_PREVIEW_START, 110, ref UserWork.CurrentPreviewrCharaSerial);
	}


	
	/// <summary>
	/// Rebuilds tank 100 with rental-range serials. RentalInfo should already hold the same
	/// loadout, because GetParts reads rental parts through RentalInfo.
	/// </summary>
	public static void SetRental(AGAnotherRental info)
	{
		UserWork.ApplyAnotherRental(info, UserWork.SERIAL_RENTAL_START, 100, ref UserWork.RentalCharaSerial);
	}
	/// <summary>
	/// Replaces tank tankNo with one built from the loadout's set frame. Each serial is rewritten
	/// into the given range by its position in parts_list, so GetParts can find the borrowed parts.
	/// With base SERIAL_RENTAL_START, a chassis stored as the third entry becomes
	/// SERIAL_RENTAL_START + 2.
	/// </summary>
	private static void ApplyAnotherRental(AGAnotherRental setInfo, int serialBase, int tankNo, ref int charaSerial)
	{
		if(UserWork.tankTable.ContainsKey(tankNo))
		{
			UserWork.tankTable.Remove(tankNo);
		}
		charaSerial = 0;
		if(setInfo == null)
		{
			return;
		}
		// Non-positive serials pass through unchanged. Serials that are not in parts_list become
		// 0, an empty slot.
		Func<int, int> func = delegate(int serial)
		{
			if(serial <= 0)
			{
				return serial;
			}
			int num = Array.FindIndex<AGParts>(setInfo.parts_list, (AGParts p) => (int)p.user_item_serial == serial);
			if(num < 0)
			{
				return 0;
			}
			return serialBase + num;
		};
		charaSerial = func(setInfo.set_chara_serial);
		AGSetFrame set_frame = setInfo.set_frame;
		_STANK _STANK = new _STANK();
		_STANK.name = set_frame.set_name;
		_STANK.soubi[0] = func(set_frame.set_user_chassis);
		_STANK.soubi[1] = func(set_frame.set_user_c_unit);
		_STANK.soubi[2] = func(set_frame.set_user_c_unit_w);
		_STANK.soubi[3] = func(set_frame.set_user_engine);
		_STANK.soubi[4] = func(set_frame.set_user_engine_w);
		_STANK.soubi[5] = func(set_frame.set_chassis_hole_id_1);
		_STANK.soubi[6] = func(set_frame.set_chassis_hole_id_2);
		_STANK.soubi[7] = func(set_frame.set_chassis_hole_id_3);
		_STANK.soubi[8] = func(set_frame.set_chassis_hole_id_4);
		_STANK.soubi[9] = func(set_frame.set_chassis_hole_id_5);
		_STANK.soubi[10] = func(set_frame.set_chassis_hole_id_6);
		// SP is set to the maximum that GDTank computes for the finished loadout.
		_STANK.sp = (ushort)new GDTank(_STANK).SpMax();
		UserWork.tankTable.Add(tankNo, _STANK);
	}
	/// <summary>
	/// Replaces any tank stored under tankNo. Numbers of 100 or more survive OnSetFrame.
	/// </summary>
	public static void CreatePreviewTank(_STANK tank, int tankNo)
	{
		if(UserWork.tankTable.ContainsKey(tankNo))
		{
			UserWork.tankTable.Remove(tankNo);
		}
		UserWork.tankTable.Add(tankNo, tank);
	}
	/// <summary>
	/// Copies the frame's serials as they are, unlike ApplyAnotherRental. They resolve through
	/// GetParts only if they are owned serials or fall inside a loadout range.
	/// </summary>
	public static void CreatePreviewTank(AGSetFrame frame, int tankNo)
	{
		_STANK _STANK = new _STANK();
		_STANK.name = frame.set_name;
		_STANK.soubi[0] = frame.set_user_chassis;
		_STANK.soubi[1] = frame.set_user_c_unit;
		_STANK.soubi[2] = frame.set_user_c_unit_w;
		_STANK.soubi[3] = frame.set_user_engine;
		_STANK.soubi[4] = frame.set_user_engine_w;
		_STANK.soubi[5] = frame.set_chassis_hole_id_1;
		_STANK.soubi[6] = frame.set_chassis_hole_id_2;
		_STANK.soubi[7] = frame.set_chassis_hole_id_3;
		_STANK.soubi[8] = frame.set_chassis_hole_id_4;
		_STANK.soubi[9] = frame.set_chassis_hole_id_5;
		_STANK.soubi[10] = frame.set_chassis_hole_id_6;
		_STANK.sp = (ushort)new GDTank(_STANK).SpMax();
		UserWork.CreatePreviewTank(_STANK, tankNo);
	}
	/// <summary>
	/// Expects CLASS_NAME in ascending lv order. It takes the last entry whose lv is at most the
	/// level and stops at the first higher one. With entries at 1, 10 and 20, level 15 gets the
	/// entry at 10. A level below the first entry keeps the default name.
	/// </summary>
	public static string GetClassName(int lv = -1)
	{
		string text = "見習いハンター";
		if(lv == -1)
		{
			lv = UserWork.Lv;
		}
		for(int i = 0, length = DATA.CLASS_NAME.Length; i < length; i++)
		{
			if(lv >= (int)DATA.CLASS_NAME[i].lv)
			{
				text = DATA.CLASS_NAME[i].toorina;
			}
			else
			{
				break;
			}
		}
		return text;
	}
	/// <summary>
	/// Sets empty notices, presents, friends and login bonus queue, then loads saved read flags.
	/// Must run before OnGarage, whose OnLoginBonus adds to the queue created here.
	/// </summary>
	internal static void Initialize()
	{
		UserWork.Information = new AGInformation();
		UserWork.Information.event_list = new AGInformationDetail[0];
		UserWork.Information.info_list = new AGInformationDetail[0];
		UserWork.Presents = new AGPresent[0];
		UserWork.Friends = new AGFriend[0];
		UserWork.LoginBonusQueue = new Queue<AGLoginBonus[]>();
		UserWork.LoadInformationNewtbl();
	}


	/// <summary>
	/// Sums CalcWeaponTotalPower over equipment slots 5 to 9, the first five hole slots. Slot 10
	/// and empty holes (0) add nothing.
	/// </summary>
	public static int calcCombatPower(int tankNo)
	{
		int num = 0;
		GDTank gDTank = new GDTank(tankNo);
		for(int i = 0; i < 5; i++)
		{
			int num2 = gDTank.gd_tank.soubi[5 + i];
			if(num2 > 0)
			{
				_ST_ITEM _ST_ITEM = UserWork.GetParts(num2);
				num += _ST_ITEM.CalcWeaponTotalPower();
			}
		}
		return num;
	}
	
	/// <summary>
	/// Sums calcCombatPower over the current team's tanks, skipping -1 slots. The rental tank 100
	/// counts like any other.
	/// </summary>
	public static int calcTeamCombatPower()
	{
		int num = 0;
		sbyte[] tank = UserWork.CurrentTeam.tank;
		for(int i = 0, length = tank.Length; i < length; i++)
		{
			if(0 <= tank[i])
			{
				num += UserWork.calcCombatPower(tank[i]);
			}
		}
		return num;
	}
	
	/// <summary>
	/// Seconds needed to regenerate one fuel point.
	/// </summary>
	public const int FUEL_REGENE_INTERVAL_SEC = 300;
	public const int MAX_GARAGE_INITIAL = 4;
	public const int MAX_GARAGE_PLATINUM_ADD = 1;
	public const int MAX_GARAGE_PLATINUM_UPGRADE_COUNT = 21;
	public const int MAX_WAREHOUSE_INITIAL = 200;
	public const int MAX_WAREHOUSE_PLATINUM_ADD = 10;
	public const int MAX_WAREHOUSE_PLATINUM_UPGRADE_COUNT = 25;
	public const int SERIAL_EXTRA_STEP = 16;

	/// <summary>
	/// Builds an automatic loadout for baseTankNo. Parts the base tank already has in place stay,
	/// and the rest are chosen from parts not mounted on other garage tanks. The order is chassis,
	/// engines, c-units, fixed weapons, then other weapons. It returns early with a partial tank
	/// when no chassis, engine or first c-unit is found. The result is not stored.
	/// </summary>
	internal static _STANK OmakaseTank(int baseTankNo)
	{
		_STANK baseTank = UserWork.GetTank(baseTankNo);
		// The working copy keeps all its slots. The filters below skip the base tank by number, so
		// the base's own parts are not seen as belonging to a different tank.
		_STANK ret = new _STANK();
		ret.name = baseTank.name;
		int[] selectSyasiSet = null;
		// Gathers candidates for a set of categories. Members of the chosen chassis set come
		// first, because their parent_serial keeps GetPartsList from listing them. Next come
		// top-level owned parts not found in any slot of another garage tank. The base tank's own
		// parts stay eligible.
		Func<IList<ITEM_CATEGO>, IEnumerable<int>> availabilityPartsList = delegate(IList<ITEM_CATEGO> categories)
		{
			List<int> list = new List<int>();
			if(selectSyasiSet != null)
			{
				int[] array = selectSyasiSet;
				for(int i = 0; i < array.Length; i++)
				{
					int serial = array[i];
					GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(serial).no);
					if(categories.Contains(gDCItemData.ItemType))
					{
						list.Add(serial);
					}
				}
			}
			foreach(int current in UserWork.GetPartsList(new UserWork.SortConfig(), categories))
			{
				bool used = false;
				foreach(int current2 in UserWork.GetTankList())
				{
					if(current2 != baseTankNo)
					{
						_STANK tank = UserWork.GetTank(current2);
						int[] soubi = tank.soubi;
						for(int j = 0; j < soubi.Length; j++)
						{
							int equipped = soubi[j];
							if(equipped == current)
							{
								used = true;
								break;
							}
						}
						if(used)
						{
							break;
						}
					}
				}
				if(!used)
				{
					list.Add(current);
				}
			}
			return list;
		};
		// When the base tank has no chassis, the best-scoring free chassis is picked and its
		// attached set comes with it.
		if(baseTank.soubi[0] == 0)
		{
			IEnumerable<int> syasiList = availabilityPartsList(new ITEM_CATEGO[]
			{
				ITEM_CATEGO.CATEGO_T_SYASI
			});
			float num = -9999f;
			Func<_ST_ITEM, float> evalSyasi = delegate(_ST_ITEM item)
			{
				float score = 0f;
				// Chassis score. SP and the field scaled by 255 are normalised to roughly 0 to 1,
				// each extra slot flag adds 0.2, and every point of Weight costs 0.01.
				score += item.CalcMaxSP() / 9999f;
				score += item.Syubi / 255f;
				score += item.CUnitFlag * 0.2f;
				score += item.EngineFlag * 0.2f;
				score -= item.Weight * 0.01f;
				return score;
			};
			// For example, SP 4999, Syubi 51, both slot flags 1 and Weight 10 score about 0.5 +
			// 0.2 + 0.2 + 0.2 − 0.1 = 1.0. The start value of −9999 is below any ordinary score,
			// so the first chassis is taken unless a later one scores higher.
			foreach(int current in syasiList)
			{
				int[] partsWithChildSerial = UserWork.GetPartsWithChildSerial(current);
				_ST_ITEM parts = UserWork.GetParts(partsWithChildSerial[0]);
				float num2 = evalSyasi(parts);
				if(num2 > num)
				{
					num = num2;
					ret.soubi[0] = current;
					selectSyasiSet = partsWithChildSerial;
				}
			}
			// With no free chassis, the tank is returned holding only its name.
			if(ret.soubi[0] == 0)
			{
				return ret;
			}
			GDTank gDTank = new GDTank(ret);
			int childIndex = 1;
			// Set members after the chassis are read in order. Engines and c-units fill the first
			// slot, then the second, and the first member of any other category ends the walk. A
			// set of chassis, engine, c-unit, gun ends with childIndex 3.
			for(; childIndex < selectSyasiSet.Length; childIndex++)
			{
				ITEM_CATEGO category = new GDCItemData((int)UserWork.GetParts(selectSyasiSet[childIndex]).no).ItemType;
				if(category == ITEM_CATEGO.CATEGO_T_ENGINE)
				{
					if(ret.soubi[3] == 0)
					{
						ret.soubi[3] = selectSyasiSet[childIndex];
					}
					else
					{
						ret.soubi[4] = selectSyasiSet[childIndex];
					}
				}
				else if(category == ITEM_CATEGO.CATEGO_T_CUNIT)
				{
					if(ret.soubi[1] == 0)
					{
						ret.soubi[1] = selectSyasiSet[childIndex];
					}
					else
					{
						ret.soubi[2] = selectSyasiSet[childIndex];
					}
				}
				else
				{
					break;
				}
			}
			// If any engine or c-unit came with the set, the remaining members are offered to
			// holes by position. Member j after the walk goes to hole j when that hole accepts its
			// type. The loadout is then returned without choosing engines, c-units or weapons.
			if(childIndex != 1)
			{
				for(int j = 0; j < selectSyasiSet.Length - childIndex; j++)
				{
					int num3 = selectSyasiSet[j + childIndex];
					GDCItemData gDCItemData = new GDCItemData((int)UserWork.GetParts(num3).no);
					UnityEngine.Debug.Log(string.Concat(j, gDCItemData.Name()));
					ST_ANA_TYPE aNA_TYPE = gDTank.GetAnaType(j, gDCItemData.ItemType);
					if(aNA_TYPE != default(ST_ANA_TYPE))
					{
						ret.soubi[5 + j] = selectSyasiSet[j + childIndex];
					}
				}
				return ret;
			}
		}
		else
		{
			ret.soubi[0] = baseTank.soubi[0];
		}
		// flag means the chassis has a second engine slot. Each engine pair is scored with
		// sekisai_max_set_sub on a trial tank holding only the chassis and engines, and a pair
		// must score above 0 to be chosen.
		bool flag = UserWork.GetParts(ret.soubi[0]).EngineFlag != 0;
		IEnumerable<int> engineList = availabilityPartsList(new ITEM_CATEGO[]
		{
			ITEM_CATEGO.CATEGO_T_ENGINE
		});
		Func<int, int, int> func = delegate(int engine1, int engine2)
		{
			_STANK work = new _STANK();
			work.soubi[0] = ret.soubi[0];
			work.soubi[3] = engine1;
			work.soubi[4] = engine2;
			return DATA.sekisai_max_set_sub(new GDTank(work), 0, 1);
		};
		// With both engine slots open, every ordered pair of different free engines is tried, so
		// the cost is quadratic in the candidates. Pairs whose second engine has etype 6 are
		// skipped.
		if(flag && baseTank.soubi[3] == 0 && baseTank.soubi[4] == 0)
		{
			int num4 = 0;
			foreach(int current2 in engineList)
			{
				foreach(int current3 in engineList)
				{
					if(current2 != current3)
					{
						GDCItemData gDCItemData2 = new GDCItemData((int)UserWork.GetParts(current3).no);
						if(gDCItemData2.GetST_ENGINE().etype != 6)
						{
							int num5 = func(current2, current3);
							if(num5 > num4)
							{
								num4 = num5;
								ret.soubi[3] = current2;
								ret.soubi[4] = current3;
							}
						}
					}
				}
			}
		}
		else if(baseTank.soubi[3] == 0)
		{
			// With the first slot open, the second keeps the base engine on a two-slot chassis
			// (otherwise it stays 0), and the best first engine is chosen against it.
			if(flag)
			{
				ret.soubi[4] = baseTank.soubi[4];
			}
			int num6 = 0;
			foreach(int current4 in engineList)
			{
				int num7 = func(current4, ret.soubi[4]);
				if(num7 > num6)
				{
					num6 = num7;
					ret.soubi[3] = current4;
				}
			}
		}
		else if(flag && baseTank.soubi[4] == 0)
		{
			// With only the second slot open, the base's first engine is kept and the best partner
			// is chosen, again excluding etype 6.
			ret.soubi[3] = baseTank.soubi[3];
			int num8 = 0;
			foreach(int current5 in engineList)
			{
				GDCItemData gDCItemData3 = new GDCItemData((int)UserWork.GetParts(current5).no);
				if(gDCItemData3.GetST_ENGINE().etype != 6)
				{
					int num9 = func(ret.soubi[3], current5);
					if(num9 > num8)
					{
						num8 = num9;
						ret.soubi[4] = current5;
					}
				}
			}
		}
		else
		{
			// When both slots are filled, or the chassis takes only one engine, the base's engines
			// are copied. The second is copied only if the chassis has that slot.
			ret.soubi[3] = baseTank.soubi[3];
			if(flag)
			{
				ret.soubi[4] = baseTank.soubi[4];
			}
		}
		// Without an engine the tank stops here.
		if(ret.soubi[3] == 0)
		{
			return ret;
		}
		// flag2 means the chassis has a second c-unit slot.
		bool flag2 = UserWork.GetParts(ret.soubi[0]).CUnitFlag != 0;
		IEnumerable<int> cunitList = availabilityPartsList(new ITEM_CATEGO[]
		{
			ITEM_CATEGO.CATEGO_T_CUNIT
		});
		// A c-unit scores its two stats divided by 99, minus 0.01 per weight point. Stats 33 and
		// 66 with weight 20 give 0.33 + 0.67 − 0.2 = 0.8.
		Func<_ST_ITEM, float> evalCUnit = delegate(_ST_ITEM item)
		{
			float score = 0f;
			score += item.CalcCUnitMeicyu() / 99f;
			score += item.CalcCUnitKaihi() / 99f;
			score -= item.Weight * 0.01f;
			return score;
		};
		if(baseTank.soubi[1] == 0)
		{
			float num10 = -9999f;
			foreach(int current6 in cunitList)
			{
				// On a two-slot chassis, the unit the base already holds in the second slot is
				// excluded here so it is not placed twice.
				if(!flag2 || current6 != baseTank.soubi[2])
				{
					_ST_ITEM parts2 = UserWork.GetParts(current6);
					float num11 = evalCUnit(parts2);
					if(num11 > num10)
					{
						num10 = num11;
						ret.soubi[1] = current6;
					}
				}
			}
		}
		else
		{
			ret.soubi[1] = baseTank.soubi[1];
		}
		if(flag2)
		{
			if(baseTank.soubi[2] == 0)
			{
				float num12 = -9999f;
				foreach(int current7 in cunitList)
				{
					// The second slot skips the unit just chosen for the first.
					if(current7 != ret.soubi[1])
					{
						_ST_ITEM parts3 = UserWork.GetParts(current7);
						float num13 = evalCUnit(parts3);
						if(num13 > num12)
						{
							num12 = num13;
							ret.soubi[2] = current7;
						}
					}
				}
			}
			else
			{
				ret.soubi[2] = baseTank.soubi[2];
			}
		}
		// Without a first c-unit the tank stops here, with its engines chosen.
		if(ret.soubi[1] == 0)
		{
			return ret;
		}
		// When the chassis came from the base tank, its set is loaded now for the fixed-weapon
		// search.
		if(selectSyasiSet == null)
		{
			selectSyasiSet = UserWork.GetPartsWithChildSerial(ret.soubi[0]);
		}
		// This index is shared across calls of ana, so each fixed-weapon search resumes at the
		// last match. Holes are visited in ascending order, so fixed weapons are matched in set
		// order. A hole whose item number is not found further on logs a warning and stays empty.
		int koteiIdx = 0;
		Func<GDTank, int, bool> ana = delegate(GDTank tank, int hole)
		{
			int itemNo = tank.GetAnaData(hole, default(ITEM_CATEGO)).Kotei;
			while(koteiIdx < selectSyasiSet.Length)
			{
				if((int)UserWork.GetParts(selectSyasiSet[koteiIdx]).no == itemNo)
				{
					tank.gd_tank.soubi[5 + hole] = selectSyasiSet[koteiIdx];
					return true;
				}
				koteiIdx++;
			}
			UnityEngine.Debug.LogWarning("固定武器のデータが無い？");
			return false;
		};
		// The hole count comes from the chassis's para3[0], and hole n maps to equipment slot 5 +
		// n.
		int num14 = UserWork.GetParts(ret.soubi[0]).para3[0];
		for(int arr = 0; arr < num14; arr++)
		{
			// Only holes the base leaves empty are considered. Holes whose type is the default
			// value are skipped, and fixed holes get their attached weapon.
			if(baseTank.soubi[5 + arr] == 0)
			{
				GDTank atk = new GDTank(ret);
				if(atk.GetAnaType(arr, ITEM_CATEGO.CATEGO_INVALID) == default(ST_ANA_TYPE))
				{
					continue;
				}
				if(atk.GetAnaType(arr, ITEM_CATEGO.CATEGO_INVALID) == ST_ANA_TYPE.ST_KOTEI)
				{
					ana(atk, arr);
				}
			}
		}
		int num15 = UserWork.GetParts(ret.soubi[0]).para3[0];
		for(int buf = 0; buf < num15; buf++)
		{
			// For each hole the base leaves empty, candidates are the free parts of every weapon
			// category the hole accepts. A hole that accepts none gets an empty list and keeps
			// what it already holds.
			if(baseTank.soubi[5 + buf] == 0)
			{
				GDTank cam = new GDTank(ret);
				List<ITEM_CATEGO> list = new List<ITEM_CATEGO>();
				if(cam.GetAnaType(buf, ITEM_CATEGO.CATEGO_T_TAIHOU) == ST_ANA_TYPE.ST_ANA_TAIHO)
				{
					list.Add(ITEM_CATEGO.CATEGO_T_TAIHOU);
				}
				if(cam.GetAnaType(buf, ITEM_CATEGO.CATEGO_T_KIJUU) == ST_ANA_TYPE.ST_ANA_KIJYU)
				{
					list.Add(ITEM_CATEGO.CATEGO_T_KIJUU);
				}
				if(cam.GetAnaType(buf, ITEM_CATEGO.CATEGO_T_SE) == ST_ANA_TYPE.ST_ANA_SE)
				{
					list.Add(ITEM_CATEGO.CATEGO_T_SE);
				}
				IEnumerable<int> weaponList = availabilityPartsList(list);
				// Weight allowance for this hole, computed from the loadout built so far. Heavier
				// weapons are passed over.
				int num16 = DATA.omosa_keisan_sub(ret, 2);
				int num17 = 0;
				foreach(int current8 in weaponList)
				{
					bool flag3 = false;
					for(int eff = 0; eff < num15; eff++)
					{
						// A weapon already placed in an earlier hole of ret, or kept by the base
						// in a later hole, is skipped so it is not mounted twice.
						if((eff < buf && ret.soubi[5 + eff] == current8) || (eff > buf && baseTank.soubi[5 + eff] == current8))
						{
							flag3 = true;
							break;
						}
					}
					if(!flag3)
					{
						_ST_ITEM efg = UserWork.GetParts(current8);
						if((int)efg.Weight <= num16)
						{
							int num18 = efg.CalcWeaponTotalPower();
							// The highest total power wins and must exceed 0, so a hole stays
							// empty when nothing scores.
							if(num18 > num17)
							{
								num17 = num18;
								ret.soubi[5 + buf] = current8;
							}
						}
					}
				}
			}
			else
			{
				// Filled base holes are kept as they are.
				ret.soubi[5 + buf] = baseTank.soubi[5 + buf];
			}
		}
		return ret;
	}

	/// <summary>
	/// Applies a login reply. Name, icon, tutorial point, invite code, server version, first
	/// character id and unlock flags are always taken. Inventory, loadouts, teams, items, cards,
	/// rental and zukan are refreshed only outside the Map and Battle scenes; in those scenes the
	/// data already held is kept. Two reminder notifications are then scheduled.
	/// </summary>
	internal static void OnLogin(AGLogin login)
	{
		string sceneName = UT.GetSceneName();
		bool flag = false;
		if(sceneName == "Map" || sceneName == "Battle")
		{
			flag = true;
		}
		UserWork.UserName = login.user_name;
		UserWork.UserIconRaw = login.user_icon;
		UserWork.TutorialPoint = login.tutorial_point;
		UserWork.InviteCode = login.invite_code;
		if(!flag)
		{
			// OnUserAdmin sets the garage upgrades that GetTankList reads, and OnPartsList must
			// fill partsTable before OnSetFrame reads and edits it.
			UserWork.OnUserAdmin(login.user_admin, true);
			UserWork.OnPartsList(login.parts_list, true);
			UserWork.OnSetFrame(login.set_frame);
			UserWork.OnTeam(login.team);
			UserWork.OnItemList(login.item_list, true);
			UserWork.OnCardList(login.user_card, true);
			UserWork.SetRentalInfo(login.rental_info);
			UserWork.SetRegisterInfo(login.register_info);
			UserWork.SetItemZukan(login.item_zukan);
			UserWork.SetMonsterZukan(login.monster_zukan, login.monster_count);
		}
		UserWork.server_version = login.app_version;
		UserWork.firstCharaId = login.gender_item_id;
		UserWork.unlockFlag = login.unlock_flag;
		DateTime d = DateTime.Now;
		// Moves to noon of the local date. A login at 21:40 gives today 12:00, so the reminders
		// fall at noon 7 and 30 days later.
		d = d - d.TimeOfDay + TimeSpan.FromHours(12.0);
		PushNotification.PushLocal("キャティ「たまには出撃してみませんか？」", d + TimeSpan.FromDays(UserWork.PUSH_REMIND_SHORT_DAYS));
		PushNotification.PushLocal("キャティ「町の皆様が、あなた様の出撃を心待ちにしていますよ。」", d + TimeSpan.FromDays(UserWork.PUSH_REMIND_LONG_DAYS));
	}
	/// <summary>
	/// Applies the garage reply field by field, and a null reply changes nothing. Initialize must
	/// have created the login bonus queue.
	/// </summary>
	internal static void OnGarage(AGGarage garage)
	{
		if(garage == null)
		{
			return;
		}
		UserWork.OnFriend(garage.friend);
		UserWork.OnFuel(garage.fuel);
		UserWork.OnTicket(garage.ticket);
		UserWork.OnPresent(garage.present);
		UserWork.OnInformation(garage.information);
		UserWork.OnLoginBonus(garage.login_bonus);
		UserWork.OnGuerrillaBonus(garage.guerrilla_bonus);
		UserWork.OnRentalReward(garage.rental_reward);
		UserWork.OnChallengeHunt(garage.challenge_hunt);
		UserWork.NaviImageId = garage.navi_image_id;
	}
	/// <summary>
	/// Replaces the item zukan with the given ids. Null keeps the current one.
	/// </summary>
	private static void SetItemZukan(int[] zukan)
	{
		if(zukan == null)
		{
			return;
		}
		UserWork.ItemZukan.Clear();
		UserWork.ItemZukan.AddRange(zukan);
	}
	/// <summary>
	/// Rebuilds monster counts from parallel arrays. counts must be at least as long as monsterIds,
	/// and the ids must be distinct, because SortedList.Add throws on a duplicate key.
	/// </summary>
	private static void SetMonsterZukan(int[] monsterIds, int[] counts)
	{
		if(monsterIds == null)
		{
			return;
		}
		UserWork.MonsterZukan.Clear();
		for(int i = 0; i < monsterIds.Length; i++)
		{
			UserWork.MonsterZukan.Add(monsterIds[i], counts[i]);
		}
	}
	private static void SetRegisterInfo(AGAnotherRental info)
	{
		UserWork.RegisterInfo = info;
	}
	/// <summary>
	/// A null rental clears tank 100 and the rental character serial. Otherwise the friend's
	/// loadout is rebuilt into tank 100.
	/// </summary>
	private static void SetRentalInfo(AGRentalInfo info)
	{
		UserWork.RentalInfo = info;
		if(info == null)
		{
			UserWork.SetRental(null);
		}
		else
		{
			UserWork.SetRental(UserWork.RentalInfo.friend.another_rental);
		}
	}

	/// <summary>
	/// Copies the admin record into the public fields. With keep false, UserAdmin is left as it
	/// was.
	/// </summary>
	internal static void OnUserAdmin(AGUserAdministration admin, bool keep = true)
	{
		if(admin == null)
		{
			return;
		}
		UserWork.Exp = admin.exp;
		// The level search starts at 1 and climbs while the next level's threshold is reached.
		// With thresholds 100 for level 2 and 250 for level 3, 180 exp gives Lv 2. The last table
		// row is the cap.
		int num = 1;
		while(num < DATA.USER_LEVEL.Length - 1 && (long)DATA.USER_LEVEL[num + 1].exp <= (long)((ulong)admin.exp))
		{
			num++;
		}
		UserWork.Lv = num;
		UserWork.Gold = admin.gold;
		UserWork.PCoinFree = (int)admin.platinum_coin_free;
		UserWork.PCoinRM = (int)admin.platinum_coin;
		UserWork.Tetukuzu = admin.old_iron;
		UserWork.HiTeckScrap = (int)admin.high_tech_scrap;
		UserWork.Lumber = admin.lumber;
		UserWork.facilities_level[2] = admin.garage;
		UserWork.facilities_level[3] = admin.warehouse;
		UserWork.facilities_level[0] = admin.fuel_plant;
		UserWork.facilities_level[1] = admin.lovemachine;
		UserWork.facilities_level[4] = admin.development_factory;
		UserWork.facilities_level[5] = admin.skill_dojo;
		UserWork.WarehousePcoin = (int)admin.warehouse_pcoin;
		UserWork.GaragePcoin = (int)admin.garage_pcoin;
		UserWork.NewPartsSerial = (int)admin.new_parts_serial;
		// Only the first admin reply sets the active team; later replies leave a changed
		// CurrentTeamId as it is.
		if(UserWork.CurrentTeamId == -1)
		{
			UserWork.CurrentTeamId = (int)admin.active_team_id;
		}
		if(keep)
		{
			UserWork.UserAdmin = admin;
		}
	}
	/// <summary>
	/// Replaces partsTable with possessed parts (possess_flag bit 1) and adds each item number to
	/// the item zukan. Duplicate serials make Dictionary.Add throw.
	/// </summary>
	internal static void OnPartsList(AGParts[] partsList, bool keep = true)
	{
		if(partsList == null)
		{
			return;
		}
		UserWork.partsTable.Clear();
		AGParts[] array = partsList;
		for(int i = 0; i < array.Length; i++)
		{
			AGParts aGParts = array[i];
			if((aGParts.possess_flag & 1) != 0)
			{
				UserWork.partsTable.Add((int)aGParts.user_item_serial, UserWork.conv(aGParts));
				UserWork.ItemZukan.Add((int)aGParts.item_no);
			}
		}
		// Sets unlock bit 1 once any possessed part has a non-zero current kaizo value that
		// reaches its maximum.
		if(!UserWork.IsUnlockGenkaiToppa())
		{
			AGParts[] array2 = partsList;
			for(int j = 0; j < array2.Length; j++)
			{
				AGParts aGParts2 = array2[j];
				if((aGParts2.possess_flag & 1) != 0)
				{
					_ST_ITEM _ST_ITEM = UserWork.conv(aGParts2);
					int num = _ST_ITEM.CalcKaizoNow();
					if(num != 0)
					{
						int num2 = _ST_ITEM.CalcKaizoMax();
						if(num >= num2)
						{
							UserWork.unlockFlag |= 1;
							break;
						}
					}
				}
			}
		}
		if(keep)
		{
			UserWork.RawPartsList = new List<AGParts>(partsList);
		}
	}
	/// <summary>
	/// Copies fields from the wire record into a game item. Each call makes a new _ST_ITEM.
	/// </summary>
	internal static _ST_ITEM conv(AGParts parts)
	{
		_ST_ITEM item = new _ST_ITEM();
		item.serial = (uint)parts.user_item_serial;
		item.possess_flag = parts.possess_flag;
		item.parent_serial = parts.parent_item_serial;
		item.no = (ushort)parts.item_no;
		item.kaizo_lv = parts.item_kaizo_lv;
		item.super = parts.item_super;
		item.lv = parts.item_lv;
		item.exp = parts.item_exp;
		item.para1[0] = parts.item_para_1_0;
		item.para1[1] = parts.item_para_1_1;
		item.para1[2] = parts.item_para_1_2;
		item.para1[3] = parts.item_para_1_3;
		item.para1[4] = parts.item_para_1_4;
		item.para2[0] = parts.item_para_2_0;
		item.para2[1] = parts.item_para_2_1;
		item.para2[2] = parts.item_para_2_2;
		item.para3[0] = parts.item_para_3_0;
		item.para3[1] = parts.item_para_3_1;
		item.para3[2] = parts.item_para_3_2;
		return item;
	}
	/// <summary>
	/// Rebuilds the garage tanks from set frames and keeps every tank numbered 100 or more. Then,
	/// for each garage tank with a chassis, attached parts that are not fixed weapons get
	/// parent_serial 0 and become top-level. GetPartsList then lists them, and
	/// GetPartsWithChildSerial no longer returns them under the chassis.
	/// </summary>
	internal static void OnSetFrame(AGSetFrame[] frames)
	{
		if(frames == null)
		{
			return;
		}
		Dictionary<int, _STANK> dictionary = new Dictionary<int, _STANK>();
		foreach(KeyValuePair<int, _STANK> current in UserWork.tankTable)
		{
			if(current.Key >= 100)
			{
				dictionary.Add(current.Key, current.Value);
			}
		}
		UserWork.tankTable = dictionary;
		AGSetFrame[] array = frames;



		for(int i = 0; i < array.Length; i++)
		{
			AGSetFrame aGSetFrame = array[i];
			_STANK _STANK = new _STANK();
			_STANK.name = aGSetFrame.set_name;
			_STANK.soubi[0] = aGSetFrame.set_user_chassis;
			_STANK.soubi[1] = aGSetFrame.set_user_c_unit;
			_STANK.soubi[2] = aGSetFrame.set_user_c_unit_w;
			_STANK.soubi[3] = aGSetFrame.set_user_engine;
			_STANK.soubi[4] = aGSetFrame.set_user_engine_w;
			_STANK.soubi[5] = aGSetFrame.set_chassis_hole_id_1;
			_STANK.soubi[6] = aGSetFrame.set_chassis_hole_id_2;
			_STANK.soubi[7] = aGSetFrame.set_chassis_hole_id_3;
			_STANK.soubi[8] = aGSetFrame.set_chassis_hole_id_4;
			_STANK.soubi[9] = aGSetFrame.set_chassis_hole_id_5;
			_STANK.soubi[10] = aGSetFrame.set_chassis_hole_id_6;
			_STANK.sp = (ushort)new GDTank(_STANK).SpMax();
			// A duplicate user_set_id, or a set id of 100 or more that was already kept, makes Add
			// throw.
			UserWork.tankTable.Add(aGSetFrame.user_set_id, _STANK);
		}
		// Runs after the new frames are added and covers garage tank numbers only.
		foreach(int current in UserWork.GetTankList())
		{
			_STANK tank = UserWork.GetTank(current);
			if(tank.soubi[0] != 0)
			{
				int[] partsWithChildSerial = UserWork.GetPartsWithChildSerial(tank.soubi[0]);
				for(int j = 0; j < partsWithChildSerial.Length; j++)
				{
					int num = partsWithChildSerial[j];
					// Serials in the rental and preview ranges are skipped.
					if(num < UserWork.SERIAL_RENTAL_START)
					{
						_ST_ITEM _ST_ITEM = UserWork.GetParts(num);
						if((long)_ST_ITEM.parent_serial != 0L)
						{
							GDCItemData gDCItemData = new GDCItemData((int)_ST_ITEM.no);
							if(!gDCItemData.IsKoteiBuki())
							{
								_ST_ITEM.parent_serial = 0u;
								UserWork.partsTable[num] = _ST_ITEM;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds five empty teams and fills each from its record. Ids of 5 or more land in team 0
	/// and overwrite it. Only the first three tank and member slots are set per team.
	/// </summary>
	internal static void OnTeam(AGTeam[] teamList)
	{
		if(teamList == null)
		{
			return;
		}
		int num2 = 5;
		UserWork.teams = UserWork.CreateTeams();

		
		AGTeam[] array3 = teamList;
		
		for(int k = 0; k < array3.Length; k++)
		{
			AGTeam aGTeam = array3[k];
			int user_team_id2 = aGTeam.user_team_id;
			if(user_team_id2 >= num2)
			{
				user_team_id2 = 0;
			}
			UserWork.teams[user_team_id2] = new S_TEAM();
			UserWork.teams[user_team_id2].name = aGTeam.team_name;
			UserWork.teams[user_team_id2].tank[0] = (sbyte)aGTeam.set_team_1;
			UserWork.teams[user_team_id2].tank[1] = (sbyte)aGTeam.set_team_2;
			UserWork.teams[user_team_id2].tank[2] = (sbyte)aGTeam.set_team_3;
			UserWork.teams[user_team_id2].member[0] = aGTeam.set_character_1;
			UserWork.teams[user_team_id2].member[1] = aGTeam.set_character_2;
			UserWork.teams[user_team_id2].member[2] = aGTeam.set_character_3;
		}
	}
	/// <summary>
	/// Keeps items with a non-zero count. Id and count are narrowed to ushort.
	/// </summary>
	internal static void OnItemList(AGItem[] items, bool keep = true)
	{
		if(items == null)
		{
			return;
		}
		UserWork.itemList.Clear();
		for(int i = 0; i < items.Length; i++)
		{
			AGItem aGItem = items[i];
			if(aGItem.count != 0)
			{
				UserWork.itemList.Add(new _SM_ITEM
				{
					no = (ushort)aGItem.item_id,
					kazu = (ushort)aGItem.count
				});
			}
		}
		if(keep)
		{
			UserWork.RawItemList = new List<AGItem>(items);
		}
	}
	/// <summary>
	/// Rebuilds the card table. Cards whose id falls beyond the table are ignored.
	/// </summary>
	internal static void OnCardList(AGCard[] cardList, bool keep = true)
	{
		if(cardList == null)
		{
			return;
		}
		UserWork.kirifudaTable = UserWork.CreateKirifudaTable();
		for(int i = 0; i < cardList.Length; i++)
		{
			AGCard aGCard = cardList[i];
			int card_id = aGCard.card_id;
			if(card_id < UserWork.kirifudaTable.Length)
			{
				UserWork.kirifudaTable[card_id].itemId = aGCard.card_row;
				UserWork.kirifudaTable[card_id].lv = aGCard.card_lv;
			}
		}
		if(keep)
		{
			UserWork.Cards = cardList;
		}
	}
	/// <summary>
	/// Sets stored fuel and its base time. It then schedules the refill notification
	/// GetFuelMaxSecnods from now, or cancels it when fuel is already full.
	/// </summary>
	internal static void OnFuel(AGFuel fuelData)
	{
		if(fuelData == null)
		{
			return;
		}
		UserWork.fuelStartTime = fuelData.fuel_start_time;
		UserWork.fuel = (int)fuelData.fuel;
		int fuelMaxSecnods = UserWork.GetFuelMaxSecnods();
		if(fuelMaxSecnods > 0)
		{
			PushNotification.PushLocal("キャティ「燃料の回復が完了しました。出撃準備をお願いします」", TimeSpan.FromSeconds((double)fuelMaxSecnods));
		}
		else
		{
			PushNotification.CancelLocal("キャティ「燃料の回復が完了しました。出撃準備をお願いします」");
		}
	}
	/// <summary>
	/// Only the count changes. fuelStartTime stays, so regeneration keeps counting from the earlier
	/// base time.
	/// </summary>
	internal static void OnBattleFuel(AGFuel fuelData)
	{
		UserWork.fuel = (int)fuelData.fuel;
	}
	/// <summary>
	/// Replaces the ticket list. Null keeps the old one.
	/// </summary>
	internal static void OnTicket(AGTicket[] tickets)
	{
		if(tickets == null)
		{
			return;
		}
		UserWork.Tickets.Clear();
		UserWork.Tickets.AddRange(tickets);
	}
	/// <summary>
	/// Null is stored as an empty array.
	/// </summary>
	internal static void OnPresent(AGPresent[] presentList)
	{	
		if(presentList == null)
		{
			presentList = new AGPresent[0];
		}
		UserWork.Presents = presentList;
	}
	/// <summary>
	/// Null keeps the previous quests.
	/// </summary>
	internal static void OnMapQuest(AGMapQuest[] quests)
	{
		if(quests == null)
		{
			return;
		}
		UserWork.MapQuests = quests;
	}
	/// <summary>
	/// Clears the map API first, so a null reply leaves no map data behind. Otherwise it updates
	/// fuel and fills the map state with m_init set to false.
	/// </summary>
	internal static void OnMapStart(AGMapStart start)
	{
		GL.m_map.m_api = null;
		if(start == null)
		{
			return;
		}
		UserWork.OnFuel(start.fuel);
		GL.m_map.m_api = start.map_detail;
		GL.m_map.m_init = false;
		GL.m_map.m_quest_id = start.quest_id;
		GL.m_map.m_quest = start.map_quest;
	}
	/// <summary>
	/// Refreshes admin, parts, items and cards, then adds each defeat in history to the monster
	/// zukan under the monster's zukan number. Zukan number 0 is skipped. history must be non-null
	/// whenever result is.
	/// </summary>
	internal static void OnMapResult(AGMapResult result, AGMapHistory history)
	{
		if(result == null)
		{
			return;
		}
		UserWork.OnUserAdmin(result.user_admin, true);
		UserWork.OnPartsList(result.parts_list, true);
		UserWork.OnItemList(result.item_list, true);
		UserWork.OnCardList(result.user_card, true);
		AGEnemyDestroy[] enemy_destroy = history.quest_log.enemy_destroy;
		for(int i = 0; i < enemy_destroy.Length; i++)
		{
			AGEnemyDestroy aGEnemyDestroy = enemy_destroy[i];
			int num = aGEnemyDestroy.monster_id;
			num = new GDCMonData(num).Zukan;
			if(num != 0)
			{
				if(UserWork.MonsterZukan.Keys.Contains(num))
				{
					// The sum is computed in uint and then capped, so 2147483600 + 100 =
					// 2147483700 becomes 2147483647.
					uint num2 = (uint)((int)UserWork.MonsterZukan[num]);
					num2 += (uint)aGEnemyDestroy.destroy_count;
					if(num2 > 2147483647u)
					{
						num2 = 2147483647u;
					}
					UserWork.MonsterZukan[num] = (int)num2;
				}
				else
				{
					UserWork.MonsterZukan.Add(num, aGEnemyDestroy.destroy_count);
				}
			}
		}
	}
	/// <summary>
	/// Fills missing lists with empty arrays, then rebuilds the read flags. Every listed id starts
	/// as new, a false flag is kept only for ids still listed, and ids no longer listed are
	/// dropped. An id that appears twice in either or both lists makes Dictionary.Add throw. The
	/// table is not saved here.
	/// </summary>
	internal static void OnInformation(AGInformation info)
	{
		if(info == null)
		{
			return;
		}
		if(info.event_list == null)
		{
			info.event_list = new AGInformationDetail[0];
		}
		if(info.info_list == null)
		{
			info.info_list = new AGInformationDetail[0];
		}
		UserWork.Information = info;
		Dictionary<int, bool> dictionary = new Dictionary<int, bool>();
		AGInformationDetail[] event_list = info.event_list;
		for(int i = 0; i < event_list.Length; i++)
		{
			AGInformationDetail aGInformationDetail = event_list[i];
			dictionary.Add(aGInformationDetail.id, true);
		}
		AGInformationDetail[] info_list = info.info_list;
		for(int j = 0; j < info_list.Length; j++)
		{
			AGInformationDetail aGInformationDetail2 = info_list[j];
			dictionary.Add(aGInformationDetail2.id, true);
		}
		foreach(KeyValuePair<int, bool> current in UserWork.informationNewTable)
		{
			if(!current.Value && dictionary.ContainsKey(current.Key))
			{
				dictionary[current.Key] = current.Value;
			}
		}
		UserWork.informationNewTable = dictionary;
	}
	/// <summary>
	/// Null is stored as an empty array, so Friends is never left null here.
	/// </summary>
	internal static void OnFriend(AGFriend[] friendList)
	{
		if(friendList == null)
		{
			friendList = new AGFriend[0];
		}
		UserWork.Friends = friendList;
	}
	/// <summary>
	/// Stored as given, including null. GuerrillaBonusCheck treats null as no bonuses.
	/// </summary>
	internal static void OnGuerrillaBonus(AGGuerrillaBonus[] bonuses)
	{
		UserWork.GuerrillaBonuses = bonuses;
	}
	internal static void OnRentalReward(AGRentalReward reward)
	{
		UserWork.RentalReward = reward;
	}
	internal static void OnChallengeHunt(AGCHuntData[] hunts)
	{
		if(hunts == null)
		{
			hunts = new AGCHuntData[0];
		}
		UserWork.ChallengeHunts = hunts;
	}
	/// <summary>
	/// ChallengeHunts must have been set by OnChallengeHunt first.
	/// </summary>
	internal static void ClearCHuntNewFlag()
	{
		for(int i = 0; i < UserWork.ChallengeHunts.Length; i++)
		{
			UserWork.ChallengeHunts[i].is_new = 0;
		}
	}
	internal static void OnRentalSearch(AGFriend[] friendList)
	{
		if(friendList == null)
		{
			return;
		}
		UserWork.RentalSearchFriends = friendList;
	}
	/// <summary>
	/// Updates admin first, then rebuilds the rental through SetRentalInfo.
	/// </summary>
	internal static void OnRentalDecide(AGRentalDecideResult result)
	{
		if(result == null)
		{
			return;
		}
		UserWork.OnUserAdmin(result.user_admin, true);
		UserWork.SetRentalInfo(result.info);
	}
	/// <summary>
	/// Clears only RentalInfo. Tank 100 and RentalCharaSerial stay, while GetParts now answers
	/// rental-range serials with NullItem.
	/// </summary>
	internal static void OnRentalRelease()
	{
		UserWork.RentalInfo = null;
	}
	internal static void OnRentalRegister(AGAnotherRental info)
	{
		if(info == null)
		{
			return;
		}
		UserWork.RegisterInfo = info;
	}
	/// <summary>
	/// Keeps the drawn part ids, then refreshes admin, parts and items.
	/// </summary>
	internal static void OnGachaResult(AGGachaResult result)
	{
		if(result == null)
		{
			return;
		}
		UserWork.GachaGetParts = result.get_parts;
		UserWork.OnUserAdmin(result.user_admin, true);
		UserWork.OnPartsList(result.parts_list, true);
		UserWork.OnItemList(result.item_list, true);
	}
	/// <summary>
	/// Empty batches are not queued.
	/// </summary>
	internal static void OnLoginBonus(AGLoginBonus[] bonuses)
	{
		if(bonuses == null)
		{
			return;
		}
		if(bonuses.Length != 0)
		{
			UserWork.LoginBonusQueue.Enqueue(bonuses);
		}
	}
	/// <summary>
	/// Sort setup for a list screen: up to three comparison keys with reverse flags per instance,
	/// plus per-tab defaults in static arrays. Building with a tab copies that tab's defaults.
	/// SetSortFunc writes an instance back as the tab's new default, and get_current_sort_text
	/// labels the tab's first key.
	/// </summary>
	public class SortConfig
	{
		private static Comparison<int>[] TAB_PARTS_DATA;
		private static Comparison<int>[] TAB_CHASSIS_DATA;
		private static Comparison<int>[] TAB_CUNIT_DATA;
		private static Comparison<int>[] TAB_ENGINE_DATA;
		private static Comparison<int>[] TAB_WEAPON_DATA;
		private static Comparison<int>[] TAB_CHARA_DATA;
		private static Comparison<int>[] TAB_FRI_DATA;
		private static bool[] TAB_PARTS_REVERSE;
		private static bool[] TAB_CHASSIS_REVERSE;
		private static bool[] TAB_CUNIT_REVERSE;
		private static bool[] TAB_ENGINE_REVERSE;
		private static bool[] TAB_WEAPON_REVERSE;
		private static bool[] TAB_CHARA_REVERSE;
		private static bool[] TAB_FRI_REVERSE;
		/// <summary>
		/// Every tab starts with one reversed key, Newest (FRI_Regist for friends), and two empty
		/// slots.
		/// </summary>
		static SortConfig()
		{
			UserWork.SortConfig.TAB_PARTS_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_CHASSIS_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_CUNIT_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_ENGINE_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_WEAPON_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_CHARA_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_FRI_DATA = new Comparison<int>[3];
			UserWork.SortConfig.TAB_PARTS_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_CHASSIS_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_CUNIT_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_ENGINE_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_WEAPON_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_CHARA_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_FRI_REVERSE = new bool[3];
			UserWork.SortConfig.TAB_PARTS_DATA[0] = new Comparison<int>(PartsSorter.Newest);
			UserWork.SortConfig.TAB_CHASSIS_DATA[0] = new Comparison<int>(PartsSorter.Newest);
			UserWork.SortConfig.TAB_CUNIT_DATA[0] = new Comparison<int>(PartsSorter.Newest);
			UserWork.SortConfig.TAB_ENGINE_DATA[0] = new Comparison<int>(PartsSorter.Newest);
			UserWork.SortConfig.TAB_WEAPON_DATA[0] = new Comparison<int>(PartsSorter.Newest);
			UserWork.SortConfig.TAB_CHARA_DATA[0] = new Comparison<int>(PartsSorter.Newest);
			UserWork.SortConfig.TAB_FRI_DATA[0] = new Comparison<int>(PartsSorter.FRI_Regist);
			UserWork.SortConfig.TAB_PARTS_REVERSE[0] = true;
			UserWork.SortConfig.TAB_CHASSIS_REVERSE[0] = true;
			UserWork.SortConfig.TAB_CUNIT_REVERSE[0] = true;
			UserWork.SortConfig.TAB_ENGINE_REVERSE[0] = true;
			UserWork.SortConfig.TAB_WEAPON_REVERSE[0] = true;
			UserWork.SortConfig.TAB_CHARA_REVERSE[0] = true;
			UserWork.SortConfig.TAB_FRI_REVERSE[0] = true;
		}
		public SortConfig() : this(3)
		{
		}
		/// <summary>
		/// A config built this way has no keys, so GetPartsList falls straight to item-number
		/// order. A count below 3 cannot be used with GetPartsList, which reads three slots.
		/// </summary>
		public SortConfig(int count)
		{
			this.SortFunc = new Comparison<int>[count];
			this.Reverse = new bool[count];
		}
		public SortConfig(eTAB_ID tabId) : this(3, tabId)
		{
		}
		/// <summary>
		/// count must be at least 3, because CopyTo needs room for the tab's three entries. A tab
		/// not listed leaves the arrays empty.
		/// </summary>
		public SortConfig(int count, eTAB_ID tabId)
		{
			this.SortFunc = new Comparison<int>[count];
			this.Reverse = new bool[count];
			UserWork.SortConfig.LoadTabSetting(ref this.SortFunc, ref this.Reverse, tabId);
		}
		private static void LoadTabSetting(ref Comparison<int>[] sortFunc, ref bool[] reverse, eTAB_ID tabId)
		{
			switch(tabId)
			{
			case eTAB_ID.TAB_PARTS:
				UserWork.SortConfig.TAB_PARTS_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_PARTS_REVERSE.CopyTo(reverse, 0);
				break;
			case eTAB_ID.TAB_CHASSIS:
				UserWork.SortConfig.TAB_CHASSIS_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_CHASSIS_REVERSE.CopyTo(reverse, 0);
				break;
			case eTAB_ID.TAB_CUNIT:
				UserWork.SortConfig.TAB_CUNIT_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_CUNIT_REVERSE.CopyTo(reverse, 0);
				break;
			case eTAB_ID.TAB_ENGINE:
				UserWork.SortConfig.TAB_ENGINE_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_ENGINE_REVERSE.CopyTo(reverse, 0);
				break;
			case eTAB_ID.TAB_HEIKI:
			case eTAB_ID.TAB_TAIHOU:
			case eTAB_ID.TAB_KIJUU:
			case eTAB_ID.TAB_SE:
				UserWork.SortConfig.TAB_WEAPON_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_WEAPON_REVERSE.CopyTo(reverse, 0);
				break;
			case eTAB_ID.TAB_CHARA:
			case eTAB_ID.TAB_HUN:
			case eTAB_ID.TAB_MEC:
			case eTAB_ID.TAB_SOL:
			case eTAB_ID.TAB_NUR:
			case eTAB_ID.TAB_WRE:
			case eTAB_ID.TAB_ART:
				UserWork.SortConfig.TAB_CHARA_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_CHARA_REVERSE.CopyTo(reverse, 0);
				break;
			case eTAB_ID.TAB_FRIEND:
				UserWork.SortConfig.TAB_FRI_DATA.CopyTo(sortFunc, 0);
				UserWork.SortConfig.TAB_FRI_REVERSE.CopyTo(reverse, 0);
				break;
			default:
				return;
			}
		}
		/// <summary>
		/// Stores config as the tab's default by copying into the static arrays. config's arrays
		/// may hold at most three entries. tabId must be one of the listed tabs, or the destination
		/// stays null and CopyTo throws.
		/// </summary>
		public static void SetSortFunc(eTAB_ID tabId, UserWork.SortConfig config)
		{
			Comparison<int>[] array = null;
			bool[] array2 = null;
			switch(tabId)
			{
			case eTAB_ID.TAB_PARTS:
				array = UserWork.SortConfig.TAB_PARTS_DATA;
				array2 = UserWork.SortConfig.TAB_PARTS_REVERSE;
				break;
			case eTAB_ID.TAB_CHASSIS:
				array = UserWork.SortConfig.TAB_CHASSIS_DATA;
				array2 = UserWork.SortConfig.TAB_CHASSIS_REVERSE;
				break;
			case eTAB_ID.TAB_CUNIT:
				array = UserWork.SortConfig.TAB_CUNIT_DATA;
				array2 = UserWork.SortConfig.TAB_CUNIT_REVERSE;
				break;
			case eTAB_ID.TAB_ENGINE:
				array = UserWork.SortConfig.TAB_ENGINE_DATA;
				array2 = UserWork.SortConfig.TAB_ENGINE_REVERSE;
				break;
			case eTAB_ID.TAB_HEIKI:
			case eTAB_ID.TAB_TAIHOU:
			case eTAB_ID.TAB_KIJUU:
			case eTAB_ID.TAB_SE:
				array = UserWork.SortConfig.TAB_WEAPON_DATA;
				array2 = UserWork.SortConfig.TAB_WEAPON_REVERSE;
				break;
			case eTAB_ID.TAB_CHARA:
			case eTAB_ID.TAB_HUN:
			case eTAB_ID.TAB_MEC:
			case eTAB_ID.TAB_SOL:
			case eTAB_ID.TAB_NUR:
			case eTAB_ID.TAB_WRE:
			case eTAB_ID.TAB_ART:
				array = UserWork.SortConfig.TAB_CHARA_DATA;
				array2 = UserWork.SortConfig.TAB_CHARA_REVERSE;
				break;
			case eTAB_ID.TAB_FRIEND:
				array = UserWork.SortConfig.TAB_FRI_DATA;
				array2 = UserWork.SortConfig.TAB_FRI_REVERSE;
				break;
			}
			config.SortFunc.CopyTo(array, 0);
			config.Reverse.CopyTo(array2, 0);
		}
		/// <summary>
		/// Builds the label from the first key's name plus a direction word. Delegate equality
		/// compares target and method, so a new delegate for the same static method matches.
		/// ZukanIndex returns without a direction word, and an unmatched key yields the direction
		/// word alone.
		/// </summary>
		public static string get_current_sort_text(eTAB_ID tabId)
		{
			UserWork.SortConfig sortConfig = new UserWork.SortConfig(tabId);
			string str = string.Empty;
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.Rarity))
			{
				str += "レアリティ";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.Newest))
			{
				str += "入手順";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.KaizoLv))
			{
				str += "合成レベル";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_Lv))
			{
				str += "Lv";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.Weight))
			{
				str += "重量";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.ZukanIndex))
			{
				str += "未設定";
				return str;
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.WEA_Total))
			{
				str += "戦闘力";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.SYA_Sp))
			{
				str += "基本SP";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.SYA_TokuseiLv) || sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CUN_TokuseiLv))
			{
				str += "特性Lv";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.SYA_AnaKazu))
			{
				str += "穴の数";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.WEA_Atk))
			{
				str += "攻撃力";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.SYA_Def))
			{
				str += "守備力";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.WEA_Rensya))
			{
				str += "連射速度";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.WEA_Kaisin))
			{
				str += "会心率";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.ENG_Power))
			{
				str += "積載量";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CUN_Atk))
			{
				str += "攻撃ボーナス";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CUN_Def))
			{
				str += "守備ボーナス";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_Attack))
			{
				str += "腕力";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_Agility))
			{
				str += "走力";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_Otoko))
			{
				str += "男らしさ";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_BattleLv))
			{
				str += "戦闘レベル";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_DriveLv))
			{
				str += "運転レベル";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.CHA_WeaponLv))
			{
				str += "武器レベル";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.FRI_Login))
			{
				str += "ログイン";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.FRI_Regist))
			{
				str += "登録日";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.FRI_Rank))
			{
				str += "ランク";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.FRI_Gold))
			{
				str += "総獲得賞金";
			}
			if(sortConfig.SortFunc[0] == new Comparison<int>(PartsSorter.FRI_Rental))
			{
				str += "レンタルキャラLv";
			}
			if(sortConfig.Reverse[0])
			{
				str += "高い順";
			}
			else
			{
				str += "低い順";
			}
			return str;
		}

		public Comparison<int>[] SortFunc;
		public bool[] Reverse;
	}
	/// <summary>
	/// Comparisons take part serials and look them up in partsTable, so serials not in the table,
	/// such as rental ones, make the lookup throw. CHA_ keys build GDChara from the serial, and
	/// FRI_ keys take indices into Friends. A positive result sorts x after y.
	/// </summary>
	public static class PartsSorter
	{
		public static int ZukanIndex(int x, int y)
		{
			return new GDCItemData((int)UserWork.partsTable[x].no).Id - new GDCItemData((int)UserWork.partsTable[y].no).Id;
		}
		public static int ItemId(int x, int y)
		{
			return UserWork.partsTable[x].no - UserWork.partsTable[y].no;
		}
		public static int Rarity(int x, int y)
		{
			return new GDCItemData((int)UserWork.partsTable[x].no).RareLevel - new GDCItemData((int)UserWork.partsTable[y].no).RareLevel;
		}
		/// <summary>
		/// Orders by serial alone. With the default reverse flag, higher serials come first.
		/// </summary>
		public static int Newest(int x, int y)
		{
			if(x < y)
			{
				return -1;
			}
			if(x > y)
			{
				return 1;
			}
			return 0;
		}
		public static int KaizoLv(int x, int y)
		{
			return UserWork.partsTable[x].CalcKaizoNow() - UserWork.partsTable[y].CalcKaizoNow();
		}
		public static int Weight(int x, int y)
		{
			return new GDCItemData((int)UserWork.partsTable[x].no).GetWeight() - new GDCItemData((int)UserWork.partsTable[y].no).GetWeight();
		}
		public static int SYA_Sp(int x, int y)
		{
			return UserWork.partsTable[x].CalcMaxSP() - UserWork.partsTable[y].CalcMaxSP();
		}
		public static int SYA_Def(int x, int y)
		{
			return UserWork.partsTable[x].Syubi - UserWork.partsTable[y].Syubi;
		}
		public static int SYA_TokuseiLv(int x, int y)
		{
			return UserWork.partsTable[x].para1[2] - UserWork.partsTable[y].para1[2];
		}
		public static int SYA_AnaKazu(int x, int y)
		{
			return UserWork.partsTable[x].para3[0] - UserWork.partsTable[y].para3[0];
		}
		public static int CUN_Atk(int x, int y)
		{
			return UserWork.partsTable[x].CalcCUnitMeicyu() - UserWork.partsTable[y].CalcCUnitMeicyu();
		}
		public static int CUN_Def(int x, int y)
		{
			return UserWork.partsTable[x].CalcCUnitKaihi() - UserWork.partsTable[y].CalcCUnitKaihi();
		}
		public static int CUN_TokuseiLv(int x, int y)
		{
			return UserWork.partsTable[x].CUnitTokuseiSougouLv() - UserWork.partsTable[y].CUnitTokuseiSougouLv();
		}
		public static int ENG_Power(int x, int y)
		{
			return UserWork.partsTable[x].CalcEnginePower() - UserWork.partsTable[y].CalcEnginePower();
		}
		public static int WEA_Total(int x, int y)
		{
			return UserWork.partsTable[x].CalcWeaponTotalPower() - UserWork.partsTable[y].CalcWeaponTotalPower();
		}
		public static int WEA_Atk(int x, int y)
		{
			return UserWork.partsTable[x].CalcWeaponAttack() - UserWork.partsTable[y].CalcWeaponAttack();
		}
		public static int WEA_Rensya(int x, int y)
		{
			return UserWork.partsTable[x].CalcRensya() - UserWork.partsTable[y].CalcRensya();
		}
		public static int WEA_Kaisin(int x, int y)
		{
			return UserWork.partsTable[x].CalcKaisin() - UserWork.partsTable[y].CalcKaisin();
		}
		public static int CHA_Lv(int x, int y)
		{
			return UserWork.partsTable[x].lv - UserWork.partsTable[y].lv;
		}
		public static int CHA_Attack(int x, int y)
		{
			return new GDChara(x).CalcAttack() - new GDChara(y).CalcAttack();
		}
		public static int CHA_Agility(int x, int y)
		{
			return new GDChara(x).CalcAgility() - new GDChara(y).CalcAgility();
		}
		public static int CHA_Otoko(int x, int y)
		{
			return new GDChara(x).Manliness - new GDChara(y).Manliness;
		}
		public static int CHA_BattleLv(int x, int y)
		{
			return new GDChara(x).CalcBattleLv() - new GDChara(y).CalcBattleLv();
		}
		public static int CHA_DriveLv(int x, int y)
		{
			return new GDChara(x).CalcDriveLv() - new GDChara(y).CalcDriveLv();
		}
		public static int CHA_WeaponLv(int x, int y)
		{
			return new GDChara(x).CalcWeaponLv() - new GDChara(y).CalcWeaponLv();
		}
		/// <summary>
		/// Difference of last login times in whole seconds.
		/// </summary>
		public static int FRI_Login(int x, int y)
		{
			return (int)(UserWork.Friends[x].glory_history.last_login_time - UserWork.Friends[y].glory_history.last_login_time).TotalSeconds;
		}
		/// <summary>
		/// Index order in Friends.
		/// </summary>
		public static int FRI_Regist(int x, int y)
		{
			return x - y;
		}
		public static int FRI_Rank(int x, int y)
		{
			return UserWork.Friends[x].glory_history.user_level - UserWork.Friends[y].glory_history.user_level;
		}
		public static int FRI_Gold(int x, int y)
		{
			return UserWork.Friends[x].glory_history.gold - UserWork.Friends[y].glory_history.gold;
		}
		/// <summary>
		/// Compares the level of each friend's rental character, found by matching set_chara_serial
		/// in that friend's parts_list. If several entries match, the last one is used.
		/// </summary>
		public static int FRI_Rental(int x, int y)
		{
			_ST_ITEM _ST_ITEM = null;
			_ST_ITEM _ST_ITEM2 = null;
			AGParts[] parts_list = UserWork.Friends[x].another_rental.parts_list;
			for(int i = 0; i < parts_list.Length; i++)
			{
				AGParts aGParts = parts_list[i];
				if((int)aGParts.user_item_serial == UserWork.Friends[x].another_rental.set_chara_serial)
				{
					_ST_ITEM = UserWork.conv(aGParts);
				}
			}
			AGParts[] parts_list2 = UserWork.Friends[y].another_rental.parts_list;
			for(int i = 0; i < parts_list2.Length; i++)
			{
				AGParts aGParts2 = parts_list2[i];
				if((int)aGParts2.user_item_serial == UserWork.Friends[y].another_rental.set_chara_serial)
				{
					_ST_ITEM2 = UserWork.conv(aGParts2);
				}
			}
			return (int)_ST_ITEM.lv - (int)_ST_ITEM2.lv;
		}
	}
}
