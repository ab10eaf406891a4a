/*
 * On Start, runs a coroutine that initialises the API, then user data, then game data, and
 * afterwards logs the player's parts, items, kirifuda slots, tanks and current team. m_state
 * follows the phase: INIT while AGAPI initialises, DOWNLOAD while DATA loads, and IDLE once
 * logging is done.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using static AGAPI;
using valnetor;
using UnityEngine;

using Exception = System.Exception;

public partial class XxTest : GlobalMonoBehaviour
{
    enum State
    {
        INIT,
        DOWNLOAD,
        IDLE,
    }

    private State m_state;
    private Tank tank;

    void Start()
    {
        StartCoroutine(init());
    }

    // GameMain.Init の手順で API とゲームデータを用意してから試す
    IEnumerator init()
    {
        m_state = State.INIT;
        AGAPI.StartInitialize();
        // UserWork.Initialize waits until the AGAPI initialisation coroutine has finished.
        yield return StartCoroutine(AGAPI.WaitForInitialize());
        UserWork.Initialize();

        m_state = State.DOWNLOAD;
        // The logging runs only after the DATA initialisation coroutine completes.
        yield return StartCoroutine(DATA.StartInitialize());

        TestUserWork();
        TestUserWork2();
        m_state = State.IDLE;
    }

    void TestUserWork()
    {
        UserWork.SortConfig config = new UserWork.SortConfig();

        // レア度
        config.SortFunc[0] = UserWork.PartsSorter.Rarity;
        // 新しさ
        config.SortFunc[1] = UserWork.PartsSorter.Newest;
        // Key 0 sorts by rarity and key 1 by newest, with key 1 reversed.
        config.Reverse[1] = true;

        // Only parts in these three categories are listed, and each serial is resolved to its item
        // number to get the name and rarity.
        List<int> pl = UserWork.GetPartsList(config, new ITEM_CATEGO[]
        {
            ITEM_CATEGO.CATEGO_CHARA,
            ITEM_CATEGO.CATEGO_T_SYASI,
            ITEM_CATEGO.CATEGO_T_ENGINE
        });
        foreach (int serial in pl)
        {
            _ST_ITEM res = UserWork.GetParts(serial);
            GDCItemData item = new GDCItemData((int)res.no);
            Debug.Log(string.Format("{0} rare:{1} serial:{2}", item.Name(), item.RareLevel, serial));
        }

        IEnumerable<int> il = UserWork.GetItemList();
        foreach (int no in il)
        {
            GDCItemData item = new GDCItemData(no);
            Debug.Log(string.Format("{0} rare:{1} num:{2}", item.Name(), item.RareLevel, UserWork.GetItemNum(no)));
        }

        // Five kirifuda slots are checked, and a slot whose itemId is 0 is skipped.
        for (int i = 0; i < 5; ++i)
        {
            KIRIFUDA_T krfd = UserWork.GetKirifuda(i);
            if (krfd.itemId == 0)
                continue;
            Debug.Log(string.Format("{0} kouka:{1} data1:{2} data2:{3}",
                krfd.Name, krfd.Commentary, krfd.CalcData1(), krfd.CalcData2()));
        }

        IEnumerable<int> tl = UserWork.GetTankList();
        foreach (int no in tl)
        {
            GDTank tank = new GDTank(no);
            Debug.Log(string.Format("{0} sya:{1} cunit:{2} engine:{3}",
                tank.Name, 
                new GDCItemData((int)tank.GetSoubi((int)eSOUBI.SYASI).no).Name(), 
                new GDCItemData((int)tank.GetSoubi((int)eSOUBI.CUNIT).no).Name(), 
                new GDCItemData((int)tank.GetSoubi((int)eSOUBI.ENGINE).no).Name()));
        }
    }

    void TestUserWork2()
    {
        // For each party position, a member below 0 or a tank of -1 is skipped. A member logs
        // name, title and weapons; a tank logs name, model, sp against SpMax and fitted parts.
        for (int chara = 0; chara < (int)ePARTY_CHARA.PARTY_MAX; ++chara)
        {
            if (UserWork.CurrentTeam.member[chara] >= 0)
            {
                GDChara ch = new GDChara(UserWork.CurrentTeam.member[chara]);
                Debug.Log(ch.Name);
                Debug.Log(ch.Title);
                foreach (ushort no in ch.Weapon)
                {
                    Debug.Log("  " + new GDCItemData(no));
                }
            }

            if (UserWork.CurrentTeam.tank[chara] != -1)
            {
                GDTank ta = new GDTank(UserWork.CurrentTeam.tank[chara]);
                Debug.Log(ta.Name);
                Debug.Log(ta.Model());
                Debug.Log(string.Format("sp:{0}/{1}", ta.gd_tank.sp, ta.SpMax()));
                foreach (_ST_ITEM item in ta.soubi_parts)
                {
                    Debug.Log("  " + new GDCItemData((int)item.no));
                }
            }
        }
    }

    void Update()
    {
    }
}
