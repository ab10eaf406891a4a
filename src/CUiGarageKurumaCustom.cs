/*
 * Runs the garage part synthesis screen as a per-frame state machine: update() reads the cost
 * bonus, then calls the handler for the mode stored in m_notChangeMode. Each screen mode owns
 * panels that a setSelectCase_ method builds and a matching releaseCase_ method frees, so handlers
 * release the current panels before building the next ones. The player picks a base part from a
 * tank's equipment or from the warehouse list, fills up to five material slots in m_setParts, and
 * confirms. Confirmation may pass through rarity, chassis and trait dialogs before the Execute
 * coroutine calls the synthesis API, plays the effect and shows the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using itemTable = GDCItemData;

/// <summary>
/// The public surface is initialize, update, the is_ queries and release. is_end turns true once
/// return is pressed in NORMAL mode, and release then frees whatever panels remain.
/// </summary>
public class CUiGarageKurumaCustom
{
	// 変数
	private CUiGarageKurumaCustomL1			m_CUiGarageKurumaCustomL1;
	/// <summary>
	/// Built by setSelectCase_NORMAL instead of L1 once m_isCustomParts is true, and shows the base
	/// part given by m_setSelectId.
	/// </summary>
	private CUiGarageKurumaCustomL2			m_CUiGarageKurumaCustomL2;
	/// <summary>
	/// Material slot panel of NORMAL mode, initialized from m_setSelectId and m_setParts; slot taps
	/// clear its icons through off_parts and all_off_parts.
	/// </summary>
	private CUiGarageKurumaCustomR			m_CUiGarageKurumaCustomR;
	/// <summary>
	/// Cost and confirm panel of NORMAL mode; changeCaseTo_NORMAL refreshes its cost on every call
	/// and enables confirm only when the scaled cost is positive and affordable.
	/// </summary>
	private CUiGarageKurumaCustomD			m_CUiGarageKurumaCustomD;
	private CUiGarageKurumaCustomSelectL	m_CUiGarageKurumaCustomSelectL;		// 選択画面左パーツ情報
	private CUiGarageKurumaCustomSelectL2	m_CUiGarageKurumaCustomSelectL2;	// 選択クルマ左
	private CUiGarageKurumaCustomSelectRB	m_CUiGarageKurumaCustomSelectRB;	// 選択画面右(シングル)
	private CUiGarageWareHousePartsListR	m_CUiGarageWareHousePartsListR;		// 選択画面右(そのまま流用)
	/// <summary>
	/// Cost panel shared by SELECT_BP, SELECT_S and SELECT_M; each of those modes creates its own
	/// instance and frees it on exit.
	/// </summary>
	private CUiGarageKurumaCustomSelectD	m_CUiGarageKurumaCustomSelectD;
	private CUiGarageKurumaCustomSelectD2	m_CUiGarageKurumaCustomSelectD2;	// 選択クルマ
	/// <summary>
	/// Built by both base part screens, SELECT_BT and SELECT_BP, and freed when either one closes.
	/// </summary>
	private CUiGarageKurumaEquipInfo		m_CUiGarageKurumaEquipInfo;			// 情報

	private CUiGarageKurumaCustomL2			m_CUiGarageKurumaCustomL2_g;		// 選択画面全てクルマ左
	private CUiGarageKurumaEquipR2			m_CUiGarageKurumaEquipR2_g;			// 選択画面全てクルマ右(そのまま流用)
	private CUiGarageKurumaCustomSelectRM	m_CUiGarageKurumaCustomSelectRM_g;	// 選択クルマ(複数)
	/// <summary>
	/// Five-slot strip in SELECT_S and SELECT_M; updateCase_NORMAL_g copies m_setParts into it and
	/// its cursor marks m_tagNumber.
	/// </summary>
	private CUiGarageSelectPartsList		m_CUiGarageSelectPartsList;			// 選択クルマ重ねる用

	private CUiCharaGouseiTypeA				m_CUiCharaGouseiTypeA;				// 合成
	private CUiGarageKurumaCustomResult		m_CUiGarageKurumaCustomResult;		// 合成結果

	/// <summary>
	/// One dialog shared by every DIALOG_ mode; the handler that reads its result releases it and
	/// sets the field back to null.
	/// </summary>
	private CUiMessageWindow				m_CUiMessageWindow;

	private bool				m_isCustomParts;				// 合成元パーツ選択済みか
	private bool				m_isKurumaMode;					// クルマから選択か
	private int					m_tankNumber;					// クルマ番号
	/// <summary>
	/// Five material serial ids, -1 for an empty slot; the index is the slot number on screen.
	/// </summary>
	private int[]				m_setParts;						// 選択パーツ
	/// <summary>
	/// Snapshot of m_setParts taken when a selection screen is confirmed; backing out of SELECT_S
	/// or SELECT_M copies it back into m_setParts.
	/// </summary>
	private int[]				m_setPartsBefore;				// 選択済みパーツ
	/// <summary>
	/// Built by kaisetu_Execute from the filled slots and sent to the synthesis API, so its length
	/// equals the number of materials.
	/// </summary>
	private int[]				m_setPartsArray;				// 終了時に渡す合成パーツ
	/// <summary>
	/// Trait indexes (0 to 2) offered in the DIALOG_03 choice; the dialog's three buttons pick
	/// entries 0, 1 and 2 in order.
	/// </summary>
	private int[]				m_tokuseiList;					// 選択候補の特性
	private int					m_setTokusei;					// 特性番号
	/// <summary>
	/// Slot count used by every slot loop and both slot arrays; it must match the five slot button
	/// ids handled in NORMAL, SELECT_S and SELECT_M.
	/// </summary>
	private int					m_setSelectTag			= 5;	// 選択パーツ(MAX)
	/// <summary>
	/// Serial id of the base part, -1 while none is chosen.
	/// </summary>
	private int					m_setSelectId;					// 合成元パーツ
	/// <summary>
	/// Last list row shown in detail; setting it to -1 makes the next selection count as new.
	/// </summary>
	private int					m_listSelectId			= -1;	// リストで選択した番号
	/// <summary>
	/// Values 0 to 2 of the base part's para1, read before and after the API call; GOUSEI compares
	/// them pairwise to mark which results leveled up.
	/// </summary>
	private int[]				m_before_parmaeter		= new int[3];
	private int[]				m_after_parmaeter		= new int[3];
	/// <summary>
	/// Cost committed when a selection screen was last confirmed; restored into m_goldNow when the
	/// player backs out.
	/// </summary>
	private int					m_goldBefore;
	/// <summary>
	/// Cleared whenever slots change, so updateCase_NORMAL_g copies the slots into
	/// m_CUiGarageSelectPartsList again on its next call.
	/// </summary>
	private bool				m_isMaterialSet;				// 素材リスト反映済みか
	private bool				m_isInfoOpen;					// 情報表示中か
	/// <summary>
	/// Tank flicking in SELECT_BT; turned off while the info panel shows an equipped part.
	/// </summary>
	private bool				m_isFlickEnable;				// クルマ切り替え可能か
	/// <summary>
	/// Set by kaisetu_Execute when any material passes IsEquipSyasi, and cleared when its
	/// confirmation dialog opens.
	/// </summary>
	private bool				m_isSyasiWarning;				// シャシー確認が必要か
	/// <summary>
	/// Slot being edited; NORMAL's slot buttons and buttons 172 to 176 set it, and
	/// setSelectTagNumber sets it to -1 when all slots are full.
	/// </summary>
	private int					m_tagNumber;
	/// <summary>
	/// Unscaled cost, m_goldAdd per filled slot; handlers apply m_goldV only when showing it.
	/// </summary>
	private int					m_goldNow;
	/// <summary>
	/// Cost percentage from the bonus, 100 when none is active; e.g. m_goldNow 300 with m_goldV 80
	/// shows 240.
	/// </summary>
	private int					m_goldV;						// 費用倍率
	/// <summary>
	/// Cost per material at the base part's current CalcKaizoNow level, read from
	/// DATA.CUSTOMIZE_GAUGE when a base part is chosen or the result screen continues.
	/// </summary>
	private int					m_goldAdd;
	/// <summary>
	/// Current eMODE value stored as an int; update dispatches on it.
	/// </summary>
	private int					m_notChangeMode;				// 現在のモード
	/// <summary>
	/// Category of the base part set by the material screens: 0 weapons, 1 chassis, 2 engine, 3
	/// CUNIT; the list panels and get_sort_tab_id read it.
	/// </summary>
	private int					m_statusMode;
	/// <summary>
	/// Mode that DIALOG_06 and SORT return to, saved just before entering them.
	/// </summary>
	private int					m_nowId;						// 戻り先のモード
	private CUiGarageSort		m_CUiGarageSort;

	/// <summary>
	/// WAIT_API and RELEASE have no handler in update: while Execute waits for the API nothing
	/// reacts to input, and RELEASE only makes is_end return true.
	/// </summary>
	private enum eMODE 
	{
		NORMAL,
		SELECT_BT,
		SELECT_BP,
		SELECT_S,
		SELECT_M,
		DIALOG_01,
		DIALOG_03,
		DIALOG_04,
		DIALOG_05,
		DIALOG_06,
		DIALOG_07,
		DIALOG_08,
		GOUSEI,
		RESULT,
		SORT,
		WAIT_API,
		RELEASE,
	}

	// 関数
	public CUiGarageKurumaCustom()
	{

	}

	/// <summary>
	/// Resets slots and cost and enters NORMAL. mode true sends the base part pick through a tank's
	/// equipment (SELECT_BT), false through the warehouse list (SELECT_BP); shortcut_id goes to
	/// get_next_tank_number to pick the starting tank.
	/// </summary>
	public void initialize( bool mode , int shortcut_id = 0 )
	{
		m_isCustomParts = false;
		m_setParts = new int[m_setSelectTag];
		m_setPartsBefore = new int[m_setSelectTag];
		for ( int i = 0; i < m_setSelectTag; i++ ) 
		{
			m_setParts[ i ] = -1;
			m_setPartsBefore[ i ] = -1;
		}
		m_setTokusei = 0;
		m_tagNumber	= 0;
		m_tankNumber = CUiGarageCustomKurumaSelect.get_next_tank_number( shortcut_id );
		m_setSelectId = -1;

		m_isKurumaMode = mode;

		m_goldAdd = 0;
		m_goldNow = 0;
		m_goldBefore = 0;

		CUiGarage.set_system_message( "クルマ画面の『合成モード』では、クルマのパーツを合成できます。合成元となるパーツに、素材パーツを合成し、パーツを強化できます。素材パーツは失われます。" );
		m_notChangeMode = (int)eMODE.NORMAL;

		// m_isCustomParts is false here, so NORMAL starts with the L1 panel.
		setSelectCase_NORMAL();
	}

	/// <summary>
	/// Frees every panel and the dialog, testing each for null, so it works from any mode,
	/// including ones that left some panels unbuilt.
	/// </summary>
	public void release()
	{
		if ( m_CUiGarageKurumaCustomL1 != null )
		{
			m_CUiGarageKurumaCustomL1.release();
			m_CUiGarageKurumaCustomL1 = null;
		}
		if ( m_CUiGarageKurumaCustomL2 != null )
		{
			m_CUiGarageKurumaCustomL2.release();
			m_CUiGarageKurumaCustomL2 = null;
		}
		if ( m_CUiGarageKurumaCustomR != null )
		{
			m_CUiGarageKurumaCustomR.release();
			m_CUiGarageKurumaCustomR = null;
		}
		if ( m_CUiGarageKurumaCustomD != null )
		{
			m_CUiGarageKurumaCustomD.release();
			m_CUiGarageKurumaCustomD = null;
		}

		if ( m_CUiGarageKurumaCustomSelectL != null )
		{
			m_CUiGarageKurumaCustomSelectL.release();
			m_CUiGarageKurumaCustomSelectL = null;
		}
		if ( m_CUiGarageKurumaCustomSelectL2 != null )
		{
			m_CUiGarageKurumaCustomSelectL2.release();
			m_CUiGarageKurumaCustomSelectL2 = null;
		}
		if ( m_CUiGarageKurumaCustomSelectRB != null )
		{
			m_CUiGarageKurumaCustomSelectRB.release();
			m_CUiGarageKurumaCustomSelectRB = null;
		}
		if ( m_CUiGarageWareHousePartsListR != null )
		{
			m_CUiGarageWareHousePartsListR.release();
			m_CUiGarageWareHousePartsListR = null;
		}
		if ( m_CUiGarageKurumaCustomSelectD != null )
		{
			m_CUiGarageKurumaCustomSelectD.release();
			m_CUiGarageKurumaCustomSelectD = null;
		}
		if ( m_CUiGarageKurumaCustomSelectD2 != null )
		{
			m_CUiGarageKurumaCustomSelectD2.release();
			m_CUiGarageKurumaCustomSelectD2 = null;
		}

		if ( m_CUiGarageKurumaCustomL2_g != null )
		{
			m_CUiGarageKurumaCustomL2_g.release();
			m_CUiGarageKurumaCustomL2_g = null;
		}
		if ( m_CUiGarageKurumaEquipR2_g != null )
		{
			m_CUiGarageKurumaEquipR2_g.release();
			m_CUiGarageKurumaEquipR2_g = null;
		}
		if ( m_CUiGarageKurumaCustomSelectRM_g != null )
		{
			m_CUiGarageKurumaCustomSelectRM_g.release();
			m_CUiGarageKurumaCustomSelectRM_g = null;
		}
		if ( m_CUiGarageSelectPartsList != null )
		{
			m_CUiGarageSelectPartsList.release();
			m_CUiGarageSelectPartsList = null;
		}
		if ( m_CUiGarageKurumaEquipInfo != null )
		{
			m_CUiGarageKurumaEquipInfo.release();
			m_CUiGarageKurumaEquipInfo = null;
		}
		if ( m_CUiCharaGouseiTypeA != null )
		{
			m_CUiCharaGouseiTypeA.release();
			m_CUiCharaGouseiTypeA = null;
		}
		if ( m_CUiGarageKurumaCustomResult != null )
		{
			m_CUiGarageKurumaCustomResult.release();
			m_CUiGarageKurumaCustomResult = null;
		}
		if ( m_CUiGarageSort != null )
		{
			m_CUiGarageSort.release();
			m_CUiGarageSort = null;
		}
		if ( m_CUiMessageWindow != null )
		{
			m_CUiMessageWindow.release();
			m_CUiMessageWindow = null;
		}
	}

	/// <summary>
	/// Each call refreshes m_goldV and then runs one step of the current mode's handler.
	/// </summary>
	public void update()
	{
		// The first active bonus of this type supplies data1 as a cost percentage; with none, 100
		// leaves costs unchanged. It runs before dispatch, so every handler that scales cost sees
		// the current value.
		GUERRILLA_BONUS[] gbc = UserWork.GuerrillaBonusCheck( -1 , new GUERRILLA_TYPE[]{ GUERRILLA_TYPE.TANK_SYNTHESIZE_COST } );
		int synthesize_cost_bonus = 100;
		if ( gbc.Length != 0 )
			synthesize_cost_bonus = gbc[ 0 ].data1;
		m_goldV	= synthesize_cost_bonus;

		// A handler may change m_notChangeMode; the new mode's handler runs on the next call.
		switch ( m_notChangeMode ) 
		{
		case (int)eMODE.NORMAL:			changeCaseTo_NORMAL();			break;
		case (int)eMODE.SELECT_BT:		changeCaseTo_SELECT_BT();		break;
		case (int)eMODE.SELECT_BP:		changeCaseTo_SELECT_BP();		break;
		case (int)eMODE.SELECT_S:		changeCaseTo_SELECT_S();		break;
		case (int)eMODE.SELECT_M:		changeCaseTo_SELECT_M();		break;
		case (int)eMODE.SORT:			changeCaseTo_SORT();			break;
		case (int)eMODE.DIALOG_01:		changeCaseTo_DIALOG_01();		break;
		case (int)eMODE.DIALOG_03:		changeCaseTo_DIALOG_03();		break;
		case (int)eMODE.DIALOG_04:		changeCaseTo_DIALOG_04();		break;
		case (int)eMODE.DIALOG_05:		changeCaseTo_DIALOG_05();		break;
		case (int)eMODE.DIALOG_06:		changeCaseTo_DIALOG_06();		break;
		case (int)eMODE.DIALOG_07:		changeCaseTo_DIALOG_07();		break;
		case (int)eMODE.DIALOG_08:		changeCaseTo_DIALOG_08();		break;
		case (int)eMODE.GOUSEI:			changeCaseTo_GOUSEI();			break;
		case (int)eMODE.RESULT:			changeCaseTo_RESULT();			break;
		}
	}

	/// <summary>
	/// Refreshes the shown cost and confirm state on every call, then handles base part pick, slot
	/// taps, clear-all, material pick, confirm and return.
	/// </summary>
	private void changeCaseTo_NORMAL()
	{
		int input_id = InputManager.GetTouchBtnId();
		// Integer cost scaled by the bonus percentage, with fractions dropped; m_goldNow 250 and
		// m_goldV 50 give 125.
		int goldT	= ( m_goldNow * m_goldV ) / 100;
		m_CUiGarageKurumaCustomD.set_hiyou_num( goldT );
		// Confirm stays off with no materials (cost 0) or when gold is short, e.g. 1200 needed
		// with 1000 held.
		if ( goldT > UserWork.Gold || goldT == 0 )
		{
			m_CUiGarageKurumaCustomD.set_enable_kaizou_ok( false );
		}
		else
		{
			m_CUiGarageKurumaCustomD.set_enable_kaizou_ok( true );
		}

		switch ( input_id ) 
		{
		case 0:
			break;

		case 275:
			break;

		// 合成元選択
		case 267:
		case 91:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );

				// In tank mode an m_tankNumber of -1 leaves no tank to pick from, so a notice
				// opens and DIALOG_05 returns to NORMAL afterwards.
				if( m_isKurumaMode && m_tankNumber == -1 )
				{
					m_CUiMessageWindow = new CUiMessageWindow();
					m_CUiMessageWindow.initialize( 2, 1 , LAYER.DIALOG );
					m_CUiMessageWindow.set_text( "現在、すべてのクルマが未登録であるため、\r\n改造が行えません。\r\nクルマ画面にて、１台以上のクルマを登録してから\r\n項目を選択してください。" );
					m_notChangeMode = (int)eMODE.DIALOG_05;
					return;
				}

				// パーツ選択へ
				releaseCase_NORMAL();
				if( m_isKurumaMode )
					setSelectCase_SELECT_BT();
				else
					setSelectCase_SELECT_BP();
				Menu.m_tutorial_break = true;
			}
			break;

		// 素材スロット
		case 188:
		case 189:
		case 190:
		case 191:
		case 192:
		case 425:
		case 426:
		case 427:
		case 428:
		case 429:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				// Two sets of button ids map onto the same slots: 188 or 425 to slot 0, through
				// 192 or 429 to slot 4.
				if( input_id == 188 || input_id == 425 ) m_tagNumber = 0;
				if( input_id == 189 || input_id == 426 ) m_tagNumber = 1;
				if( input_id == 190 || input_id == 427 ) m_tagNumber = 2;
				if( input_id == 191 || input_id == 428 ) m_tagNumber = 3;
				if( input_id == 192 || input_id == 429 ) m_tagNumber = 4;
				// A filled slot is emptied in place: its cost comes off, the snapshot and
				// m_goldBefore are updated so a later back-out does not restore it, and clear-all
				// stays enabled only while another slot is filled. An empty slot opens SELECT_S
				// for that slot.
				if ( 0 <= m_setParts[ m_tagNumber ] )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
					m_goldNow -= m_goldAdd;
					m_goldBefore = m_goldNow;
					m_CUiGarageKurumaCustomD.set_hiyou_num( m_goldNow );
					m_setParts[ m_tagNumber ] = -1;
					m_setPartsBefore[ m_tagNumber ] = -1;
					m_CUiGarageKurumaCustomR.off_parts( m_tagNumber );

					m_CUiGarageKurumaCustomR.set_enable_all_off( false );
					foreach( var parts in m_setParts )
					{
						if( 0 <= parts )
						{
							m_CUiGarageKurumaCustomR.set_enable_all_off( true );
							break;
						}
					}

					m_isMaterialSet = false;
				}
				else
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
					releaseCase_NORMAL();
					setSelectCase_SELECT_S();
				}
			}
			break;

		// 全解除
		case 266:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				// Clears both the working and the snapshot slots and zeroes both cost totals, so a
				// later back-out cannot restore anything.
				for ( int i = 0; i < m_setSelectTag; i++ ) 
				{
					m_setParts[ i ] = -1;
					m_setPartsBefore[ i ] = -1;
				}
				m_CUiGarageKurumaCustomR.all_off_parts();
				m_CUiGarageKurumaCustomD.set_enable_kaizou_ok( false );
				m_goldNow = 0;
				m_goldBefore = 0;
				m_CUiGarageKurumaCustomD.set_hiyou_num( m_goldNow );
			}
			break;

		// 素材選択
		case 268:
			if( InputManager.IsRelease() )
			{
				// SELECT_M starts its cursor at the first empty slot, or hides it when all five
				// are full.
				m_tagNumber = setSelectTagNumber();
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				releaseCase_NORMAL();
				setSelectCase_SELECT_M();
			}
			break;

		// 合成実行
		case 274:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				//合成元パーツ
				_ST_ITEM parts = UserWork.GetParts( m_setSelectId );
				itemTable item = new itemTable( (int)parts.no );

				//合成元パーツの種類が車両の時
				if( item.IsST_CUNIT() )
				{
					int[] idx = new int[3];
					int cnt = 0;
					for( int i = 0; i < 3; i++ )
					{
						// E.g. tokui {4,0,7} with Para3 {2,5,10}: slot 0 counts, slot 1 has no
						// tokui and slot 2 is at 10, so cnt is 1 and m_setTokusei becomes 0.
						if( 0 != item.GetST_CUNIT().tokui[i] && 0 != parts.Para3[i] && 10 != parts.Para3[i] )
						{
							idx[cnt++] = i;
						}
					}

					//上昇できる特性が１つの場合は選択を行わない
					if( 1 == cnt )
					{
						m_setTokusei = idx[0];
					}
					//特性が複数存在する場合は選択させる
					if( 1 < cnt )
					{
						// With two or three candidates the dialog lists each with its Para3 level
						// and that level plus one, and DIALOG_03 resumes through kaisetu_Execute
						// after a pick. With none, m_setTokusei keeps its current value.
						m_CUiMessageWindow = new CUiMessageWindow();
						m_CUiMessageWindow.initialize( 11, 1, LAYER.DIALOG );
						m_CUiMessageWindow.set_text( "レベルアップ時にＬｖを上昇させる\r\n特性を選択してください。" );

						m_tokuseiList = new int[cnt];
						for( int i = 0; i < cnt; i++ )
						{
							m_tokuseiList[i] = idx[i];
						}

						for( int i = 0; i < cnt; i++ )
						{
							int now_lv = parts.Para3[ m_tokuseiList[i] ];
							int next_num = now_lv +1;

							string tokusei_name = DATA.GetTokuiName( item.GetST_CUNIT().tokui[ m_tokuseiList[i] ] );
							m_CUiMessageWindow.set_cunit_custom( i, now_lv, next_num, tokusei_name );
						}

						m_notChangeMode = (int)eMODE.DIALOG_03;
						return;
					}
				}

				// Reached for non-CUNIT parts and for CUNIT parts with zero or one candidate
				// trait.
				kaisetu_Execute();
			}
			break;
		}

		// Return in NORMAL ends the screen: RELEASE has no handler and makes is_end true, and the
		// panels stay until release() is called.
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_notChangeMode = (int)eMODE.RELEASE;
		}
	}

	/// <summary>
	/// Picks the base part from a tank's equipment. Each call refreshes the info panels when the
	/// list selection changes, handles a list press (which ends the mode), then the info buttons
	/// and tank flicks.
	/// </summary>
	private void changeCaseTo_SELECT_BT()
	{
		// The selection is compared with m_listSelectId so the panels are rebuilt only when it
		// changes; resetting m_listSelectId to -1 forces a rebuild.
		if ( m_CUiGarageKurumaCustomSelectRB.get_select_id() >= 0  && m_listSelectId != m_CUiGarageKurumaCustomSelectRB.get_select_id() )
		{
			m_listSelectId = m_CUiGarageKurumaCustomSelectRB.get_select_id();
			int select_id = m_listSelectId;
			int parts_type = m_CUiGarageKurumaCustomSelectRB.get_select_parts( select_id );
			int parts_serial_id = UserWork.GetTank( m_tankNumber ).soubi[ parts_type ];
			m_CUiGarageKurumaEquipInfo.set_parts_info_serial( parts_serial_id );
			m_CUiGarageKurumaCustomSelectL2.set_kani_setumei( parts_serial_id );
			m_CUiGarageKurumaCustomSelectL2.set_status_type_equip( parts_type , parts_serial_id );
			// While info is open, flicking to another tank is allowed only if the selected
			// equipment slot is empty (serial 0).
			if ( m_isInfoOpen )
			{
				if ( parts_serial_id == 0 )
				{
					m_isFlickEnable = true;
					m_CUiGarageKurumaCustomSelectL2.set_is_touch( true );
					m_CUiGarageKurumaCustomSelectL2.set_arrow_touch_enabled( true );
				}
				else
				{
					m_isFlickEnable = false;
					m_CUiGarageKurumaCustomSelectL2.set_is_touch( false );
					m_CUiGarageKurumaCustomSelectL2.set_arrow_touch_enabled( false );
				}
			}
		}

		// List presses arrive as 1000 plus the row index, e.g. 1003 for row 3; the row button's
		// m_sub_id gives the index into the tank's soubi array.
		if ( 1000 <= m_CUiGarageKurumaCustomSelectRB.get_scroll_press_button() ) 
		{
			int tag_number = m_CUiGarageKurumaCustomSelectRB.get_scroll_press_button() - 1000;
			GameObject2 obj = m_CUiGarageKurumaCustomSelectRB.get_scroll().get_list_object( tag_number );
			int select_id = obj.FindObject( "btn_list_main" ).GetComponent<ControlButton>().m_sub_id;
			valnetor.GDTank tank = new valnetor.GDTank( m_tankNumber );
			int param = tank.gd_tank.soubi[ select_id ];
			// Serial 0 means that equipment slot holds nothing.
			if ( param == 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "装備がありません" );
				m_notChangeMode = (int)eMODE.DIALOG_04;
				return;
			}
			_ST_ITEM setParam = UserWork.GetParts( param );
			// A CalcKaizoMax of 0 marks a part that cannot be synthesized, and CalcKaizoNow at or
			// above the max means no levels are left; both show a notice and return here through
			// DIALOG_04.
			if ( setParam.CalcKaizoMax() == 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "このパーツは選択できません" );
				m_notChangeMode = (int)eMODE.DIALOG_04;
				return;
			}
			if ( setParam.CalcKaizoNow() >= setParam.CalcKaizoMax() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "合成Lvが限界ですので合成できません。" );
				m_notChangeMode = (int)eMODE.DIALOG_04;
				return;
			}
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			m_setSelectId = param;
			// Cost per material comes from the base part's current level; the slots and cost are
			// cleared because any earlier materials were chosen for a different base part.
			m_goldAdd = DATA.CUSTOMIZE_GAUGE[ (int)UserWork.GetParts( param ).CalcKaizoNow() ].gold;
			m_isCustomParts = true;
			for ( int i = 0; i < m_setSelectTag; i++ ) 
			{
				m_setParts[ i ] = -1;
				m_setPartsBefore[ i ] = -1;
			}
			m_goldNow = 0;
			m_goldBefore = 0;
			releaseCase_SELECT_BT();
			m_listSelectId = -1;
			setSelectCase_NORMAL();
			return;
		}

		// Collects a tank change from either the arrow buttons or a swipe; NONE means stay on the
		// current tank.
		InputManager.FLICK_INPUT flick = InputManager.FLICK_INPUT.NONE;

		int input_id = InputManager.GetTouchBtnId();
		switch ( input_id ) 
		{
		case 0:
			break;

		case 240:	// 情報ボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				int select_id = m_listSelectId;
				// Opening info disables flicking when the selected slot is equipped, the same rule
				// applied when the selection changes.
				int parts_type = m_CUiGarageKurumaCustomSelectRB.get_select_parts( select_id );
				int parts_serial_id = UserWork.GetTank( m_tankNumber ).soubi[ parts_type ];
				m_CUiGarageKurumaEquipInfo.info_visible( true );
				m_CUiGarageKurumaCustomSelectL2.set_enable_btn_on( false );
				if ( parts_serial_id != 0 )
				{
					m_isFlickEnable = false;
					m_CUiGarageKurumaCustomSelectL2.set_is_touch( false );
					m_CUiGarageKurumaCustomSelectL2.set_arrow_touch_enabled( false );
				}
				m_isInfoOpen = true;
			}
			break;

		case 321:	// 情報ボタン
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaEquipInfo.info_visible( false );
				m_CUiGarageKurumaCustomSelectL2.set_enable_btn_on( true );
				m_CUiGarageKurumaCustomSelectL2.set_is_touch( true );
				m_CUiGarageKurumaCustomSelectL2.set_arrow_touch_enabled( true );
				m_isFlickEnable = true;
				m_isInfoOpen = false;
			}
			break;

		case 320:	// 詳細ボタン
			if( InputManager.IsRelease(true) )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaEquipInfo.kaisetu_viible_switch();
			}
			break;

		// The arrow buttons map 239 to RIGHT and 238 to LEFT, the same values a swipe gives.
		case 239:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
				flick = InputManager.FLICK_INPUT.RIGHT;
			}
			break;

		case 238:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.CURSOR );
				flick = InputManager.FLICK_INPUT.LEFT;
			}
			break;
		}

		if ( m_isFlickEnable ) 
		{
			// A swipe counts only when no arrow was pressed, the full tank view is closed, and the
			// slide started inside TANK_VIEW_RECT.
			if ( flick == InputManager.FLICK_INPUT.NONE && !m_CUiGarageKurumaCustomSelectL2.is_full_tank_open() ) 
			{
				InputManager.FLICK_INPUT f = InputManager.GetFlick();
				if ( f == InputManager.FLICK_INPUT.LEFT || f == InputManager.FLICK_INPUT.RIGHT ) 
				{
					if ( CUiGarageKurumaCustomSelectL2.TANK_VIEW_RECT.Contains( InputManager.GetSlideStartPos( InputManager.POS_MODE.LU_TO_RD ) ) ) 
					{
						SoundManager.RawPlaySE( SPKG_L.CRI_KEY_00000000000000000224 );
						flick = f;
					}
				}
			}

			if ( flick != InputManager.FLICK_INPUT.NONE ) 
			{
				m_listSelectId = -1;
				// RIGHT steps back through get_prev_tank_number from m_tankNumber - 1 and LEFT
				// forward through get_next_tank_number from m_tankNumber + 1; then the list, the
				// tank view (direction 2 for right, 1 for left) and the status panel are rebuilt
				// for the new tank.
				if ( flick == InputManager.FLICK_INPUT.RIGHT ) 
				{
					m_tankNumber = CUiGarageCustomKurumaSelect.get_prev_tank_number( m_tankNumber - 1 );
				} 
				else 
				{
					m_tankNumber = CUiGarageCustomKurumaSelect.get_next_tank_number( m_tankNumber + 1 );
				}
				m_CUiGarageKurumaCustomSelectRB.change_scroll( m_tankNumber );
				m_CUiGarageKurumaCustomSelectL2.set_tank( m_tankNumber, ( flick == InputManager.FLICK_INPUT.RIGHT ? 2 : 1 ) );
				m_CUiGarageKurumaCustomSelectD2.set_kuruma_status( m_tankNumber );
			}
		}

		// Return leaves the base part and slots as they were before this screen opened.
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_listSelectId = -1;
			releaseCase_SELECT_BT();
			setSelectCase_NORMAL();
			return;
		}
	}

	/// <summary>
	/// Picks the base part from the warehouse list. It works like SELECT_BT without tanks, and its
	/// notice dialogs return here through m_nowId and DIALOG_06.
	/// </summary>
	private void changeCaseTo_SELECT_BP()
	{
		int select_id = m_CUiGarageWareHousePartsListR.get_select_id();
		// Any selected row is previewed on the left and in the info panel, with the cost display
		// set to 0.
		if ( select_id >= 0 )
		{
			int serial_id = m_CUiGarageWareHousePartsListR.get_select_serial_id();
			m_CUiGarageKurumaCustomSelectL.set_parts( serial_id );
			m_CUiGarageKurumaCustomSelectD.set_hiyou( 0 );
			m_CUiGarageKurumaEquipInfo.set_parts_info_serial( serial_id );
		}
		if ( 1000 <= m_CUiGarageWareHousePartsListR.get_scroll_press_button() ) 
		{
			int tag_number = m_CUiGarageWareHousePartsListR.get_scroll_press_button() - 1000;
			m_setSelectId = m_CUiGarageWareHousePartsListR.get_select_serial_id( tag_number );
			// A negative serial marks a row that cannot be chosen.
			if ( m_setSelectId < 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "この項目は選択できません。" );
				m_nowId = m_notChangeMode;
				m_notChangeMode = (int)eMODE.DIALOG_06;
				return;
			}
			_ST_ITEM param = UserWork.GetParts( m_setSelectId );
			if ( param.CalcKaizoMax() == 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1 , LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "このパーツは選択できません" );
				m_nowId = m_notChangeMode;
				m_setSelectId = -1;
				m_notChangeMode = (int)eMODE.DIALOG_06;
				return;
			}
			if ( param.CalcKaizoNow() >= param.CalcKaizoMax() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1 , LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "合成Lvが限界ですので合成できません。" );
				m_nowId = m_notChangeMode;
				m_setSelectId = -1;
				m_notChangeMode = (int)eMODE.DIALOG_06;
				return;
			}
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
			// Same setup as a base part chosen from a tank: per-level cost, cleared cost totals
			// and empty slots.
			m_goldAdd = DATA.CUSTOMIZE_GAUGE[ (int)UserWork.GetParts( m_setSelectId ).CalcKaizoNow() ].gold;
			m_goldNow = 0;
			m_goldBefore = 0;
			m_isCustomParts = true;
			for ( int i = 0; i < m_setSelectTag; i++ ) 
			{
				m_setParts[ i ] = -1;
				m_setPartsBefore[ i ] = -1;
			}
			releaseCase_SELECT_BP();
			setSelectCase_NORMAL();
			return;
		}

		int input_id = InputManager.GetTouchBtnId();
		switch ( input_id ) 
		{
		case 0:
			break;

		case 328:	// 情報ボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaEquipInfo.info_visible( true );
				m_CUiGarageKurumaCustomSelectL.set_enable_btn_on( false );
			}
			break;

		case 321:	// 情報ボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaEquipInfo.info_visible( false );
				m_CUiGarageKurumaCustomSelectL.set_enable_btn_on( true );
			}
			break;

		case 320:	// 詳細ボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaEquipInfo.kaisetu_viible_switch();
			}
			break;

		// The list is untouchable while the sort dialog is up; SORT re-enables it and returns to
		// the mode saved in m_nowId.
		case 52:	// ソートボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageWareHousePartsListR.set_enable_touch( false );
				m_CUiGarageSort = new CUiGarageSort();
				m_CUiGarageSort.initialize( get_sort_tab_id() , LAYER.USER_6 );
				m_nowId = m_notChangeMode;
				m_notChangeMode = (int)eMODE.SORT;
			}
			break;
		}
		
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			releaseCase_SELECT_BP();
			setSelectCase_NORMAL();
			return;
		}
	}

	/// <summary>
	/// Fills slot m_tagNumber from a single-select list. The cost shown is scaled on each call; a
	/// list press either removes a material already in a slot (isCallDialog_08) or, if
	/// isCallDialog_05 allows it, puts the material in the current slot.
	/// </summary>
	private void changeCaseTo_SELECT_S()
	{
		updateCase_NORMAL_g();
		int goldT	= ( m_goldNow * m_goldV ) / 100;
		m_CUiGarageKurumaCustomSelectD.set_hiyou( goldT );

		// The left preview follows the list selection only after the panel's animation has
		// finished.
		if ( m_CUiGarageKurumaCustomL2_g.is_anim_end() ) 
		{
			int select_id = m_CUiGarageKurumaEquipR2_g.get_select_id();
			if ( select_id >= 0 ) 
			{
				m_listSelectId = select_id;
				m_CUiGarageKurumaCustomL2_g.set_parts( m_CUiGarageKurumaEquipR2_g.get_select_serial_id() );
			}
		}

		if ( 1000 <= m_CUiGarageKurumaEquipR2_g.get_scroll_press_button() )
		{
			//装備選択でボタンを押したIDを取得する
			int selectId = m_CUiGarageKurumaEquipR2_g.get_scroll_press_button() - 1000;
			//押された候補の装備のシリアルIDを取得
			int serial_id = m_CUiGarageKurumaEquipR2_g.get_select_serial_id( selectId );
			if ( serial_id < 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "この項目は選択できません。" );
				m_nowId = m_notChangeMode;
				m_notChangeMode = (int)eMODE.DIALOG_06;
				return;
			}

			// Pressing a material already in some slot removes it from that slot instead, and its
			// cost is taken back here.
			if( isCallDialog_08( serial_id ) )
			{
				m_goldNow -= m_goldAdd;
				return;
			}
			
			//素材として使えるか
			if( isCallDialog_05( serial_id ) )
			{
				SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);

				//すでに入っている装備ならコストを引く
				if ( m_setParts[ m_tagNumber ] > 0 ) m_goldNow -= m_goldAdd;

				// The slot's icon is cleared before the new one is set.
				m_CUiGarageKurumaEquipR2_g.set_select_item_icon( m_tagNumber, -1 );
				m_CUiGarageKurumaEquipR2_g.set_select_item_icon( m_tagNumber, serial_id );
				m_setParts[ m_tagNumber ] = serial_id;
				//合成コストを付ける
				m_goldNow += m_goldAdd;
				m_isMaterialSet = false;
			}
			else
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
			}
		}

		int input_id = InputManager.GetTouchBtnId();
		switch ( input_id ) 
		{
		case 0:
			break;

		case 75:	// 決定
			if( InputManager.IsRelease() )
			{
				// Confirming copies the slots and cost into the snapshot that later back-outs
				// restore.
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				releaseCase_SELECT_S();
				setSelectCase_NORMAL();
				for ( int i = 0; i < m_setSelectTag; i++ ) 
				{
					m_setPartsBefore[ i ] = m_setParts[ i ];
				}
				m_goldBefore = m_goldNow;
			}
			break;

		case 334:	// 他クルマ
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				// Buttons 334 and 335 switch change_enable_tokusei on and off in the left panel.
				m_CUiGarageKurumaCustomL2_g.change_enable_tokusei( true );
			}
			break;

		case 335:	// 他クルマ
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaCustomL2_g.change_enable_tokusei( false );
			}
			break;

		case 52:	// ソートボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaEquipR2_g.set_enable_touch( false );
				m_CUiGarageSort = new CUiGarageSort();
				m_CUiGarageSort.initialize( get_sort_tab_id() , LAYER.USER_6 );
				m_nowId = m_notChangeMode;
				m_notChangeMode = (int)eMODE.SORT;
			}
			break;

		case 172:
		case 173:
		case 174:
		case 175:
		case 176:
			if( InputManager.IsRelease() )
			{
				// Buttons 172 to 176 move the edited slot to 0 to 4; the next accepted material
				// goes there.
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				if( input_id == 172 ) m_tagNumber = 0;
				if( input_id == 173 ) m_tagNumber = 1;
				if( input_id == 174 ) m_tagNumber = 2;
				if( input_id == 175 ) m_tagNumber = 3;
				if( input_id == 176 ) m_tagNumber = 4;
				m_CUiGarageSelectPartsList.set_pos_cursor( m_tagNumber );
			}
			break;
		}
		
		if( CUiGarage.is_press_return() )
		{
			// Back-out restores the slots and cost from the last confirmation, undoing every
			// change made on this screen.
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			for ( int i = 0; i < m_setSelectTag; i++ ) 
			{
				m_setParts[ i ] = m_setPartsBefore[ i ];
			}
			m_goldNow = m_goldBefore;
			releaseCase_SELECT_S();
			setSelectCase_NORMAL();
		}
	}

	/// <summary>
	/// Multi-select variant: each accepted material goes into m_tagNumber, and the cursor then
	/// jumps to the first empty slot, hiding when all five are full.
	/// </summary>
	private void changeCaseTo_SELECT_M()
	{
		updateCase_NORMAL_g();
		int goldT	= ( m_goldNow * m_goldV ) / 100;
		m_CUiGarageKurumaCustomSelectD.set_hiyou( goldT );
		
		if ( m_CUiGarageKurumaCustomSelectRM_g.is_anim_end() ) 
		{
			int select_id = m_CUiGarageKurumaCustomSelectRM_g.get_select_id();
			if ( select_id >= 0 ) 
			{
				m_CUiGarageKurumaCustomL2_g.set_parts( m_CUiGarageKurumaCustomSelectRM_g.get_select_serial_id() );
			}
		}

		if ( 1000 <= m_CUiGarageKurumaCustomSelectRM_g.get_scroll_press_button() )
		{
			int tag_number = m_CUiGarageKurumaCustomSelectRM_g.get_scroll_press_button() - 1000;
			int serial_id = m_CUiGarageKurumaCustomSelectRM_g.get_select_serial_id( tag_number );
			if ( serial_id < 0 )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
				m_CUiMessageWindow = new CUiMessageWindow();
				m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
				m_CUiMessageWindow.set_text( "この項目は選択できません。" );
				m_nowId = m_notChangeMode;
				m_notChangeMode = (int)eMODE.DIALOG_06;
				return;
			}
			// After a removal, clear-all stays enabled only while some slot is still filled.
			if( isCallDialog_08( serial_id ) )
			{
				m_goldNow -= m_goldAdd;
				bool select_enable = false;
				for( int i = 0, imax = m_setParts.Length; i < imax; i ++ )
				{
					if( m_setParts[ i ] >= 0 )
					{
						select_enable = true;
						break;
					}
				}
                m_CUiGarageKurumaCustomSelectRM_g.set_enable_all_off( select_enable );
			}
			else if( isCallDialog_05( serial_id ) )
			{
                // A negative m_tagNumber means every slot is full, so the material is refused.
                if( m_tagNumber >= 0 )
                {
                    SoundManager.PlayMenuSE(SoundManager.MENU_SE.OK);
                    if (m_setParts[m_tagNumber] > 0) m_goldNow -= m_goldAdd;
                    m_setParts[m_tagNumber] = serial_id;
                    m_CUiGarageKurumaCustomSelectRM_g.set_select_item_icon(m_tagNumber, -1);
                    m_CUiGarageKurumaCustomSelectRM_g.set_select_item_icon(m_tagNumber, serial_id);
                    m_CUiGarageKurumaCustomSelectRM_g.set_enable_all_off(true);
                    m_isMaterialSet = false;
                    m_goldNow += m_goldAdd;
                }
                else
                {
                    SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
                }
			}
			else
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
			}
			// Runs after every press, so a removal moves the cursor back to the freed slot when it
			// is the first empty one.
			m_tagNumber = setSelectTagNumber();
			if ( m_tagNumber != -1 ) 
			{
				m_CUiGarageSelectPartsList.set_visible_cursor( true );
				m_CUiGarageSelectPartsList.set_pos_cursor( m_tagNumber );
            }
			else 
			{
				m_CUiGarageSelectPartsList.set_visible_cursor( false );
			}
		}

		int input_id = InputManager.GetTouchBtnId();
		switch ( input_id ) 
		{
		case 0:
			break;

		case 117:	// 全解除
			if( InputManager.IsRelease() )
			{
				// Clears only the working slots; m_setPartsBefore and m_goldBefore are kept, so a
				// back-out still restores them.
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				for ( int i = 0; i < m_setSelectTag; i++ ) 
				{
					m_setParts[ i ] = -1;
					m_CUiGarageKurumaCustomSelectRM_g.set_select_item_icon( i, -1 );
				}
				m_CUiGarageKurumaCustomSelectRM_g.set_enable_all_off( false );
				m_isMaterialSet = false;
				m_tagNumber = 0;
				m_goldNow = 0;
				m_CUiGarageSelectPartsList.set_visible_cursor( true );
				m_CUiGarageSelectPartsList.set_pos_cursor( m_tagNumber );
			}
			break;

		case 120:	// 決定
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				releaseCase_SELECT_M();
				setSelectCase_NORMAL();
				for ( int i = 0; i < m_setSelectTag; i++ ) 
				{
					m_setPartsBefore[ i ] = m_setParts[ i ];
				}
				m_goldBefore = m_goldNow;
			}
			break;

		case 334:	// 他クルマ
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaCustomL2_g.change_enable_tokusei( true );
			}
			break;

		case 335:	// 他クルマ
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaCustomL2_g.change_enable_tokusei( false );
			}
			break;

		case 52:	// ソートボタン
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaCustomSelectRM_g.set_enable_touch( false );
				m_CUiGarageSort = new CUiGarageSort();
				m_CUiGarageSort.initialize( get_sort_tab_id() , LAYER.USER_6 );
				m_nowId = m_notChangeMode;
				m_notChangeMode = (int)eMODE.SORT;
			}
			break;

		case 172:
		case 173:
		case 174:
		case 175:
		case 176:
			if( InputManager.IsRelease() )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				if( input_id == 172 ) m_tagNumber = 0;
				if( input_id == 173 ) m_tagNumber = 1;
				if( input_id == 174 ) m_tagNumber = 2;
				if( input_id == 175 ) m_tagNumber = 3;
				if( input_id == 176 ) m_tagNumber = 4;
				m_CUiGarageSelectPartsList.set_visible_cursor( true );
				m_CUiGarageSelectPartsList.set_pos_cursor( m_tagNumber );
			}
			break;
		}
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			for ( int i = 0; i < m_setSelectTag; i++ ) 
			{
				m_setParts[ i ] = m_setPartsBefore[ i ];
			}
			m_goldNow = m_goldBefore;
			releaseCase_SELECT_M();
			setSelectCase_NORMAL();
		}
	}

	/// <summary>
	/// Runs the sort dialog until it ends, applies the chosen kind and order if one was decided,
	/// then re-enables touch. The live list is the first non-null of the warehouse list, the
	/// SELECT_S list and the SELECT_M list.
	/// </summary>
	private void changeCaseTo_SORT()
	{
		m_CUiGarageSort.update();
		if ( m_CUiGarageSort.is_end() ) 
		{
			if ( m_CUiGarageSort.is_decided ) 
			{
				if ( m_CUiGarageWareHousePartsListR != null )
				{
					m_CUiGarageWareHousePartsListR.sort_scroll_list( m_CUiGarageSort.get_sort_kind() , m_CUiGarageSort.get_sort_order() );
				}
				else if ( m_CUiGarageKurumaEquipR2_g != null )
				{
					m_CUiGarageKurumaEquipR2_g.sort_scroll_list( m_CUiGarageSort.get_sort_kind() , m_CUiGarageSort.get_sort_order() );
				}
				else
				{
					m_CUiGarageKurumaCustomSelectRM_g.sort_scroll_list( m_CUiGarageSort.get_sort_kind() , m_CUiGarageSort.get_sort_order() );
				}
			}
			m_CUiGarageSort.release();
			m_CUiGarageSort = null;

			if ( m_CUiGarageWareHousePartsListR != null )
			{
				m_CUiGarageWareHousePartsListR.set_enable_touch( true );
			}
			else if ( m_CUiGarageKurumaEquipR2_g != null )
			{
				m_CUiGarageKurumaEquipR2_g.set_enable_touch( true );
			}
			else
			{
				m_CUiGarageKurumaCustomSelectRM_g.set_enable_touch( true );
			}
			// Returns to the mode saved when the sort dialog opened.
			m_notChangeMode = m_nowId;
		}
	}

	/// <summary>
	/// Rarity confirmation: 63 continues and 62 cancels. Continuing opens the chassis confirmation
	/// first when kaisetu_Execute left m_isSyasiWarning set.
	/// </summary>
	private void changeCaseTo_DIALOG_01()
	{
		if ( m_CUiMessageWindow.is_end() ) 
		{
			// 改造実行
			if ( m_CUiMessageWindow.get_press_button() == 63 ) 
			{
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				if ( m_isSyasiWarning ) 
				{
					m_isSyasiWarning = false;
					m_CUiMessageWindow = new CUiMessageWindow();
					m_CUiMessageWindow.initialize( 0, 1 , LAYER.DIALOG );
					m_CUiMessageWindow.set_text( "複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>" );
					m_notChangeMode = (int)eMODE.DIALOG_08;
					return;
				}
				// WAIT_API has no handler, so the screen stays idle until Execute sets the next
				// mode.
				GL.StartCoroutine( Execute() );
				m_notChangeMode = (int)eMODE.WAIT_API;
				return;
			}

			// 改造中止
			if ( m_CUiMessageWindow.get_press_button() == 62 ) 
			{
				// Canceling returns to NORMAL with the slots unchanged.
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				m_CUiGarageKurumaCustomL2.set_enable_touch( true );
				m_CUiGarageKurumaCustomR.set_enable_touch( true );
                m_CUiGarageKurumaCustomD.set_enable_touch( true );

				m_notChangeMode = (int)eMODE.NORMAL;
				return;
			}
		}
	}

	// 特性選択
	private void changeCaseTo_DIALOG_03()
	{
		// Buttons 330, 331 and 603 pick trait candidates 0, 1 and 2, then continue down the same
		// confirmation path as a single candidate; 62 cancels to NORMAL.
		if ( m_CUiMessageWindow.is_end() ) 
		{
			if ( m_CUiMessageWindow.get_press_button() == 330 ) 
			{
				m_setTokusei = m_tokuseiList[ 0 ];
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				kaisetu_Execute();
				return;
			}
			if ( m_CUiMessageWindow.get_press_button() == 331 ) 
			{
				m_setTokusei = m_tokuseiList[ 1 ];
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				kaisetu_Execute();
				return;
			}
			if ( m_CUiMessageWindow.get_press_button() == 603 ) 
			{
				m_setTokusei = m_tokuseiList[ 2 ];
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				kaisetu_Execute();
				return;
			}
			if ( m_CUiMessageWindow.get_press_button() == 62 ) 
			{
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				m_notChangeMode = (int)eMODE.NORMAL;
				return;
			}
		}
	}

	/// <summary>
	/// Notice raised from SELECT_BT; it returns there however the dialog was closed.
	/// </summary>
	private void changeCaseTo_DIALOG_04()
	{
		if ( m_CUiMessageWindow.is_end() ) 
		{
			m_CUiMessageWindow.release();
			m_CUiMessageWindow = null;
			m_notChangeMode = (int)eMODE.SELECT_BT;
		}
	}

	/// <summary>
	/// Notice raised from NORMAL; it returns to NORMAL.
	/// </summary>
	private void changeCaseTo_DIALOG_05()
	{
		if ( m_CUiMessageWindow.is_end() ) 
		{
			m_CUiMessageWindow.release();
			m_CUiMessageWindow = null;
			m_notChangeMode = (int)eMODE.NORMAL;
		}
	}

	/// <summary>
	/// Notice raised from a selection list; it returns to the mode in m_nowId.
	/// </summary>
	private void changeCaseTo_DIALOG_06()
	{
		if ( m_CUiMessageWindow.is_end() ) 
		{
			m_CUiMessageWindow.release();
			m_CUiMessageWindow = null;
			m_notChangeMode = m_nowId;
		}
	}

	/// <summary>
	/// Shown when continue is refused at max level; it ends the base part like the end button does:
	/// the result is freed, the slots and base part are cleared, and NORMAL is rebuilt with L1.
	/// </summary>
	private void changeCaseTo_DIALOG_07()
	{
		if ( m_CUiMessageWindow.is_end() ) 
		{
			m_CUiMessageWindow.release();
			m_CUiMessageWindow = null;
			m_CUiGarageKurumaCustomResult.release();
			m_CUiGarageKurumaCustomResult = null;
			m_isCustomParts = false;

			for ( int i = 0; i < m_setSelectTag; i++ )
			{
				m_setParts[i] = -1;
				m_setPartsBefore[i] = -1;
			}
			m_setSelectId = -1;
			setSelectCase_NORMAL();
			CUiGarage.set_system_message( "クルマ画面の『合成モード』では、クルマのパーツを合成できます。合成元となるパーツに、素材パーツを合成し、パーツを強化できます。素材パーツは失われます。" );
		}
	}

	/// <summary>
	/// Chassis confirmation: 63 starts the synthesis, and 62 returns to NORMAL with touch turned
	/// back on.
	/// </summary>
	private void changeCaseTo_DIALOG_08()
	{
		if ( m_CUiMessageWindow.is_end() ) 
		{
			// 改造実行
			if ( m_CUiMessageWindow.get_press_button() == 63 ) 
			{
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				GL.StartCoroutine( Execute() );
				m_notChangeMode = (int)eMODE.WAIT_API;
				return;
			}
			
			// 改造中止
			if ( m_CUiMessageWindow.get_press_button() == 62 ) 
			{
				m_CUiMessageWindow.release();
				m_CUiMessageWindow = null;
				m_CUiGarageKurumaCustomL2.set_enable_touch( true );
				m_CUiGarageKurumaCustomR.set_enable_touch( true );
                m_CUiGarageKurumaCustomD.set_enable_touch( true );
				m_notChangeMode = (int)eMODE.NORMAL;
				return;
			}
		}
	}

	// 合成演出
	private void changeCaseTo_GOUSEI()
	{
		// When the effect ends, the result screen is built for the base part, and each para1 value
		// that changed is marked as leveled up; before {3,5,2} and after {4,5,2} mark only 0.
		if ( m_CUiCharaGouseiTypeA.is_end() ) 
		{
			m_CUiCharaGouseiTypeA.release();
			m_CUiCharaGouseiTypeA = null;
			m_CUiGarageKurumaCustomResult = new CUiGarageKurumaCustomResult();
			m_CUiGarageKurumaCustomResult.initialize( m_setSelectId );
			if ( m_before_parmaeter[ 0 ] != m_after_parmaeter[ 0 ] )
			{
				m_CUiGarageKurumaCustomResult.set_level_up( 0 );
			}
			if ( m_before_parmaeter[ 1 ] != m_after_parmaeter[ 1 ] )
			{
				m_CUiGarageKurumaCustomResult.set_level_up( 1 );
			}
			if ( m_before_parmaeter[ 2 ] != m_after_parmaeter[ 2 ] )
			{
				m_CUiGarageKurumaCustomResult.set_level_up( 2 );
			}
			// Restores the user status and system message that Execute hid or reset.
			CUiGarage.get_user_status().set_visible( true );
			CUiGarage.get_user_status().set_visible_text_all( true );
			CUiGarage.set_system_message( "パーツの合成が完了しました。同じパーツを再度続けて合成を行う場合は『継続』のボタンを、合成元のパーツを変更する場合は『終了』のボタンをタップしてください。" );
			m_notChangeMode = (int)eMODE.RESULT;
		}
	}

	/// <summary>
	/// Result screen: 280 continues with the same base part, while 281 or return ends it.
	/// </summary>
	private void changeCaseTo_RESULT()
	{
		m_CUiGarageKurumaCustomResult.update();
		switch ( InputManager.GetTouchBtnId() ) 
		{
		case 0:
			break;

		case 280:	// 継続
			if( InputManager.IsRelease() )
			{
				m_goldNow = 0;
				m_goldBefore = 0;

				// Continue is refused at max level, and the DIALOG_07 notice then ends the base
				// part instead.
				_ST_ITEM parts_param = UserWork.GetParts( m_setSelectId );
				if( parts_param.CalcKaizoNow() >= parts_param.CalcKaizoMax() )
				{
					SoundManager.PlayMenuSE( SoundManager.MENU_SE.NG );
					m_CUiMessageWindow = new CUiMessageWindow();
					m_CUiMessageWindow.initialize( 2, 1, LAYER.DIALOG );
					m_CUiMessageWindow.set_text( "合成Lvが限界ですので合成できません。" );
					m_notChangeMode = (int)eMODE.DIALOG_07;
					return;
				}

				SoundManager.PlayMenuSE( SoundManager.MENU_SE.OK );
				m_CUiGarageKurumaCustomResult.release();
				m_CUiGarageKurumaCustomResult = null;
				m_isCustomParts = true;
				for ( int i = 0; i < m_setSelectTag; i++ ) 
				{
					m_setParts[ i ] = -1;
					m_setPartsBefore[ i ] = -1;
				}
				m_setTokusei = 0;
				// The base part's level has changed, so the cost per material is looked up again.
				m_goldAdd = DATA.CUSTOMIZE_GAUGE[ (int)UserWork.GetParts( m_setSelectId ).CalcKaizoNow() ].gold;
				setSelectCase_NORMAL();
				CUiGarage.set_system_message( "クルマ画面の『合成モード』では、クルマのパーツを合成できます。合成元となるパーツに、素材パーツを合成し、パーツを強化できます。素材パーツは失われます。" );
			}
			break;
			
		case 281:	// 終了
			if( InputManager.IsRelease() )
			{
				// Clears everything, so the next NORMAL shows L1 and needs a new base part.
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				m_CUiGarageKurumaCustomResult.release();
				m_CUiGarageKurumaCustomResult = null;
				m_isCustomParts = false;
				for ( int i = 0; i < m_setSelectTag; i++ ) 
				{
					m_setParts[ i ] = -1;
					m_setPartsBefore[ i ] = -1;
				}
				m_setSelectId = -1;
				m_goldNow = 0;
				m_goldBefore = 0;
				setSelectCase_NORMAL();
				CUiGarage.set_system_message( "クルマ画面の『合成モード』では、クルマのパーツを合成できます。合成元となるパーツに、素材パーツを合成し、パーツを強化できます。素材パーツは失われます。" );
			}
			break;
		}
		if( CUiGarage.is_press_return() )
		{
			SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
			m_CUiGarageKurumaCustomResult.release();
			m_CUiGarageKurumaCustomResult = null;
			m_isCustomParts = false;
			for ( int i = 0; i < m_setSelectTag; i++ ) 
			{
				m_setParts[ i ] = -1;
				m_setPartsBefore[ i ] = -1;
			}
			m_setSelectId = -1;
			m_goldNow = 0;
			m_goldBefore = 0;
			setSelectCase_NORMAL();
			CUiGarage.set_system_message( "クルマ画面の『合成モード』では、クルマのパーツを合成できます。合成元となるパーツに、素材パーツを合成し、パーツを強化できます。素材パーツは失われます。" );
		}
	}

	// 合成の確認と実行
	private void kaisetu_Execute()
	{
		// Checks the filled slots, builds m_setPartsArray and picks the first step: the rarity
		// dialog (DIALOG_01) if any material has RareLevel 1 or more, else the chassis dialog
		// (DIALOG_08) if any material is a chassis, else the API call at once.
		bool selectParts = false;
		int[] tmpParts = new int[m_setSelectTag];
		for( int i = 0; i < m_setSelectTag; i++ )
		{
			tmpParts[i] = -1;
		}

		int cnt = 0;
		// すべての素材パーツのレアリティを確認する
		foreach ( int id in m_setParts ) 
		{
			if ( id >= 0 ) 
			{
				_ST_ITEM param = UserWork.GetParts( id );
				//ぷちレア以上の場合フラグを立てる
				itemTable item = new itemTable( (int)param.no );
				if ( item.RareLevel >= 1 )
				{
					// A rare material is stored at its position among the filled slots, so
					// tmpParts can hold -1 gaps; only entries above 0 become dialog icons.
					tmpParts[cnt] = id;
					selectParts = true;
				}

				//素材の中にシャシーがある場合は確認する
				if( param.IsEquipSyasi() )
				{
					m_isSyasiWarning = true;
				}
				cnt ++;
			}
		}

		//送信する素材データ
		m_setPartsArray = new int[cnt];
		cnt = 0;
		for( int i = 0; i < m_setSelectTag; i++ )
		{
			if( 0 < m_setParts[i] )
			{
				m_setPartsArray[cnt] = m_setParts[i];
				cnt ++;
			}
		}

		// ぷちレア以上のパーツを合成しようとした場合ダイアログを呼び出す
		if( selectParts )
		{
			m_CUiMessageWindow = new CUiMessageWindow();
			m_CUiMessageWindow.initialize( 0, 1 , LAYER.DIALOG );
			m_CUiMessageWindow.set_text( "ぷちレア以上のパーツが含まれています。\r\n本当によろしいですか？" );
			// One icon is added per rare material, with the path chosen by its item type.
			foreach ( int j in tmpParts )
			{
				if( j > 0 )
				{
					_ST_ITEM mparam = UserWork.GetParts( j );
					itemTable itemt = new itemTable( (int)mparam.no );
					if ( itemt.IsST_SYASI() ) 
					{
						m_CUiMessageWindow.add_icon( UT.GetSyasiPath( mparam.no ) , itemt.RareLevel , false );
					}
					if ( itemt.IsST_CUNIT() ) 
					{
						m_CUiMessageWindow.add_icon( UT.GetCUnitPath( mparam.no ) , itemt.RareLevel , false );
					}
					if ( itemt.IsST_ENGINE() ) 
					{
						m_CUiMessageWindow.add_icon( UT.GetEnginePath( mparam.no ) , itemt.RareLevel , false );
					}
					if ( itemt.IsST_HEIKI() ) 
					{
						m_CUiMessageWindow.add_icon( UT.GetPartsPath( mparam.no ) , itemt.RareLevel , false );
					}
				}
			}
			m_notChangeMode = (int)eMODE.DIALOG_01;
		}
		else if( m_isSyasiWarning )
		{
			// Without rare materials the chassis dialog opens directly, and the flag is cleared
			// here because DIALOG_08 does not read it.
			m_isSyasiWarning = false;
			m_CUiMessageWindow = new CUiMessageWindow();
			m_CUiMessageWindow.initialize( 0, 1 , LAYER.DIALOG );
			m_CUiMessageWindow.set_text( "複数のパーツを含んだシャシーが選択されています。\r\nこのまま実行してよろしいですか？\r\n\r\n<color=red>※パーツは「何でも倉庫」へ送られます。</color>" );
			m_notChangeMode = (int)eMODE.DIALOG_08;
		}
		else
		{
			GL.StartCoroutine( Execute() );
			m_notChangeMode = (int)eMODE.WAIT_API;
		}
	}

	/// <summary>
	/// Coroutine that sends the synthesis request, waits for it, and on success frees the NORMAL
	/// panels and starts the effect in GOUSEI.
	/// </summary>
	private System.Collections.IEnumerator Execute()
	{
		Debug.Log("特性番号:" + m_setTokusei);
		_ST_ITEM before_a = UserWork.GetParts(m_setSelectId);
		m_before_parmaeter[0] = before_a.para1[0];
		m_before_parmaeter[1] = before_a.para1[1];
		m_before_parmaeter[2] = before_a.para1[2];
		
		// Texture paths and rarities for the base part and each material are read before the
		// request, which the system message says uses up the materials.
		string tex_main = get_parts_from_SerialID( m_setSelectId );
		int main_rare = UserWork.GetParts( m_setSelectId ).Rare;
		string[] tex_material = new string[m_setPartsArray.Length];
		int[] material_rare = new int[m_setPartsArray.Length];
		for ( int i = 0, imax = m_setPartsArray.Length; i < imax; i ++ ) 
		{
			tex_material[ i ] = get_parts_from_SerialID( m_setPartsArray[ i ] );
			material_rare[ i ] = UserWork.GetParts( m_setPartsArray[ i ] ).Rare;
		}

		AGAPI.Context<AGSynthesisResult> ctx = AGAPI.Custom.PartsSynthesis( m_setSelectId, m_setPartsArray, m_setTokusei );
		yield return GL.StartCoroutine( ctx.WaitForAPI() );

		// On an error code the NORMAL panels are still built, so touch is turned back on and the
		// mode returns to NORMAL with the slots intact.
		if ( ctx.code != 0 ) 
		{
			m_CUiGarageKurumaCustomL2.set_enable_touch( true );
			m_CUiGarageKurumaCustomR.set_enable_touch( true );
            m_CUiGarageKurumaCustomD.set_enable_touch( true );
			m_notChangeMode = (int)eMODE.NORMAL;
			yield break;
		}

		releaseCase_NORMAL();

		CUiGarage.get_user_status().set_visible( false );
		CUiGarage.reset_system_message();// システムメッセージを初期化
		m_CUiCharaGouseiTypeA = new CUiCharaGouseiTypeA();
		m_CUiCharaGouseiTypeA.initialize( ctx.value.effect_type );
		m_CUiCharaGouseiTypeA.set_main_texture( tex_main , main_rare );
		m_CUiCharaGouseiTypeA.set_material_texture( tex_material , material_rare );

		// Read after the call so GOUSEI can compare them with the values saved before it.
		_ST_ITEM after_a = UserWork.GetParts(m_setSelectId);
		m_after_parmaeter[0] = after_a.para1[0];
		m_after_parmaeter[1] = after_a.para1[1];
		m_after_parmaeter[2] = after_a.para1[2];
		
		m_notChangeMode = (int)eMODE.GOUSEI;
	}

	// 選択シーンから基本シーンに戻る画面
	private void setSelectCase_NORMAL()
	{
		// Builds NORMAL: L1 when no base part is chosen, or L2 showing m_setSelectId when one is,
		// then the slot panel and the cost panel. The cost starts unscaled until
		// changeCaseTo_NORMAL rescales it on its next call.
		if ( !m_isCustomParts ) 
		{
			m_CUiGarageKurumaCustomL1 = new CUiGarageKurumaCustomL1();
			m_CUiGarageKurumaCustomL1.initialize();
		}
		if ( m_isCustomParts ) 
		{
			m_CUiGarageKurumaCustomL2 = new CUiGarageKurumaCustomL2();
			m_CUiGarageKurumaCustomL2.initialize();
			m_CUiGarageKurumaCustomL2.init_set_parts( m_setSelectId );
			m_CUiGarageKurumaCustomL2.init_visible_type( 1 );
		}

		m_CUiGarageKurumaCustomR = new CUiGarageKurumaCustomR();
		m_CUiGarageKurumaCustomR.initialize( m_setSelectId , m_setParts );

        m_CUiGarageKurumaCustomD = new CUiGarageKurumaCustomD();
        m_CUiGarageKurumaCustomD.initialize();
		m_CUiGarageKurumaCustomD.set_hiyou_num( m_goldNow );
		// Confirm starts enabled if any slot holds a serial above 0.
		foreach ( int id in m_setParts )
		{
			if ( id > 0 ) 
			{
				m_CUiGarageKurumaCustomD.init_enable_kaizou_ok( true );
				break;
			}
		}

		m_notChangeMode = (int)eMODE.NORMAL;
	}

	// 逆用
	private void releaseCase_NORMAL(){
		// Must run while the NORMAL panels exist and before m_isCustomParts changes, because that
		// flag selects whether the L1 or the L2 panel is freed.
		if ( !m_isCustomParts ) 
		{
			m_CUiGarageKurumaCustomL1.release();
			m_CUiGarageKurumaCustomL1 = null;
		}
		if ( m_isCustomParts ) 
		{
			m_CUiGarageKurumaCustomL2.release();
			m_CUiGarageKurumaCustomL2 = null;
		}
		m_CUiGarageKurumaCustomR.release();
		m_CUiGarageKurumaCustomR = null;
		m_CUiGarageKurumaCustomD.release();
		m_CUiGarageKurumaCustomD = null;
	}


	/// <summary>
	/// Builds the tank equipment screen for m_tankNumber, using direction 0 for the first tank
	/// view, with info closed and flicking on.
	/// </summary>
	private void setSelectCase_SELECT_BT()
	{
		m_CUiGarageKurumaCustomSelectL2 = new CUiGarageKurumaCustomSelectL2();
		m_CUiGarageKurumaCustomSelectL2.initialize();
		m_CUiGarageKurumaCustomSelectL2.set_tank( m_tankNumber, 0 );

		m_CUiGarageKurumaCustomSelectRB = new CUiGarageKurumaCustomSelectRB();
		m_CUiGarageKurumaCustomSelectRB.initialize( m_tankNumber , true );
		
		m_CUiGarageKurumaCustomSelectD2 = new CUiGarageKurumaCustomSelectD2();
		m_CUiGarageKurumaCustomSelectD2.initialize();
		m_CUiGarageKurumaCustomSelectD2.set_kuruma_status( m_tankNumber );

		m_CUiGarageKurumaEquipInfo = new CUiGarageKurumaEquipInfo();
		m_CUiGarageKurumaEquipInfo.initialize( LAYER.USER_2 );

		m_isInfoOpen = false;
		m_isFlickEnable = true;
		m_listSelectId = -1;
		m_notChangeMode = (int)eMODE.SELECT_BT;
	}

	// 逆用
	private void releaseCase_SELECT_BT()
	{
		m_CUiGarageKurumaCustomSelectL2.release();
		m_CUiGarageKurumaCustomSelectL2 = null;
		m_CUiGarageKurumaCustomSelectRB.release();
		m_CUiGarageKurumaCustomSelectRB = null;
		m_CUiGarageKurumaCustomSelectD2.release();
		m_CUiGarageKurumaCustomSelectD2 = null;
		m_CUiGarageKurumaEquipInfo.release();
		m_CUiGarageKurumaEquipInfo = null;
	}

	private void setSelectCase_SELECT_BP()
	{
		m_CUiGarageKurumaCustomSelectL = new CUiGarageKurumaCustomSelectL();
		m_CUiGarageKurumaCustomSelectL.initialize();
		// The left panel starts with the first entry of the parts list.
		m_CUiGarageKurumaCustomSelectL.set_parts( CUiScroll.get_parts_list( eTAB_ID.TAB_PARTS )[ 0 ] );
		
		m_CUiGarageWareHousePartsListR = new CUiGarageWareHousePartsListR();
		m_CUiGarageWareHousePartsListR.initialize( true );
		
		m_CUiGarageKurumaCustomSelectD = new CUiGarageKurumaCustomSelectD();
		m_CUiGarageKurumaCustomSelectD.initialize();

		m_CUiGarageKurumaEquipInfo = new CUiGarageKurumaEquipInfo();
		m_CUiGarageKurumaEquipInfo.initialize_warehouse( LAYER.USER_2 );

		m_listSelectId = -1;
		m_notChangeMode = (int)eMODE.SELECT_BP;
	}
	
	// 逆用
	private void releaseCase_SELECT_BP()
	{
		m_CUiGarageKurumaCustomSelectL.release();
		m_CUiGarageKurumaCustomSelectL = null;
		m_CUiGarageWareHousePartsListR.release();
		m_CUiGarageWareHousePartsListR = null;
		m_CUiGarageKurumaCustomSelectD.release();
		m_CUiGarageKurumaCustomSelectD = null;
		m_CUiGarageKurumaEquipInfo.release();
		m_CUiGarageKurumaEquipInfo = null;
	}

	private void setSelectCase_SELECT_S()
	{
		// Chooses the list category from the base part (chassis 1, CUNIT 3, engine 2, anything
		// else 0 on the weapon list) and previews the first entry of that category. With no base
		// part, m_statusMode stays 0 and the preview gets -1.
		m_statusMode = 0;
		int select_id = -1;
		if ( m_setSelectId >= 0 ) 
		{
			_ST_ITEM[] param = UserWork.GetPartsWithChild( m_setSelectId );
			itemTable item = new itemTable( (int)param[ 0 ].no );
			UserWork.SortConfig config = new UserWork.SortConfig();
			config.SortFunc[ 0 ] = UserWork.PartsSorter.Rarity;
			// シャシー
			if ( item.IsST_SYASI() ) 
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_CHASSIS )[ 0 ];
				m_statusMode = 1;
			}
			// 車両
			else if ( item.IsST_CUNIT() ) 
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_CUNIT )[ 0 ];
				m_statusMode = 3;
			}
			// エンジン
			else if ( item.IsST_ENGINE() )
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_ENGINE )[ 0 ];
				m_statusMode = 2;
			}
			// 兵器
			else
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_HEIKI )[ 0 ];
			}
		}

		m_CUiGarageKurumaCustomL2_g = new CUiGarageKurumaCustomL2();
		m_CUiGarageKurumaCustomL2_g.initialize();
		m_CUiGarageKurumaCustomL2_g.init_set_parts( select_id );
		m_CUiGarageKurumaCustomL2_g.init_visible_type( 2 );

		m_CUiGarageKurumaEquipR2_g = new CUiGarageKurumaEquipR2();
		m_CUiGarageKurumaEquipR2_g.initialize( true );
		m_CUiGarageKurumaEquipR2_g.set_type( m_statusMode );
		m_CUiGarageKurumaEquipR2_g.set_btn_type( 1 );
		// The list is told which serials already sit in slots and which one is the base part.
		m_CUiGarageKurumaEquipR2_g.set_init_select_item( m_setParts );
		m_CUiGarageKurumaEquipR2_g.set_base_parts_serial_id( m_setSelectId );

		m_CUiGarageKurumaCustomSelectD = new CUiGarageKurumaCustomSelectD();
		m_CUiGarageKurumaCustomSelectD.initialize();
		m_CUiGarageKurumaCustomSelectD.set_hiyou( m_goldNow );

		m_CUiGarageSelectPartsList = new CUiGarageSelectPartsList();
		m_CUiGarageSelectPartsList.initialize( false , false);
		// The cursor starts on the slot chosen in NORMAL.
		m_CUiGarageSelectPartsList.set_pos_cursor( m_tagNumber );

		m_isMaterialSet = false;
		m_listSelectId = -1;
		m_notChangeMode = (int)eMODE.SELECT_S;
	}

	/// <summary>
	/// Frees the four SELECT_S panels; SORT and isCallDialog_08 rely on m_CUiGarageKurumaEquipR2_g
	/// being null to tell SELECT_M apart.
	/// </summary>
	private void releaseCase_SELECT_S()
	{
        m_CUiGarageKurumaCustomL2_g.release();
        m_CUiGarageKurumaCustomL2_g = null;
        m_CUiGarageKurumaEquipR2_g.release();
        m_CUiGarageKurumaEquipR2_g = null;
		m_CUiGarageKurumaCustomSelectD.release();
        m_CUiGarageKurumaCustomSelectD = null;
		m_CUiGarageSelectPartsList.release();
		m_CUiGarageSelectPartsList = null;
	}

	/// <summary>
	/// Same category choice as setSelectCase_SELECT_S, but it builds the multi-select list and
	/// hides the cursor when m_tagNumber is -1.
	/// </summary>
	private void setSelectCase_SELECT_M()
	{
		m_statusMode = 0;
		int select_id = -1;
		if ( m_setSelectId >= 0 ) 
		{
			_ST_ITEM[] param = UserWork.GetPartsWithChild( m_setSelectId );
			itemTable item = new itemTable( (int)param[ 0 ].no );
			UserWork.SortConfig config = new UserWork.SortConfig();
			config.SortFunc[ 0 ] = UserWork.PartsSorter.Rarity;
			// シャシー
			if ( item.IsST_SYASI() ) 
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_CHASSIS )[ 0 ];
				m_statusMode = 1;
			}
			// 車両
			else if ( item.IsST_CUNIT() ) 
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_CUNIT )[ 0 ];
				m_statusMode = 3;
			}
			// エンジン
			else if ( item.IsST_ENGINE() ) 
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_ENGINE )[ 0 ];
				m_statusMode = 2;
			}
			// 兵器
			else
			{
				select_id = CUiScroll.get_parts_list( eTAB_ID.TAB_HEIKI )[ 0 ];
			}
		}
		
		m_CUiGarageKurumaCustomL2_g = new CUiGarageKurumaCustomL2();
		m_CUiGarageKurumaCustomL2_g.initialize();
		m_CUiGarageKurumaCustomL2_g.init_set_parts( select_id );
		m_CUiGarageKurumaCustomL2_g.init_visible_type( 2 );

		m_CUiGarageKurumaCustomSelectRM_g = new CUiGarageKurumaCustomSelectRM();
		m_CUiGarageKurumaCustomSelectRM_g.initialize();
		m_CUiGarageKurumaCustomSelectRM_g.set_type( m_statusMode );
		m_CUiGarageKurumaCustomSelectRM_g.set_init_select_item( m_setParts );
		m_CUiGarageKurumaCustomSelectRM_g.set_base_parts_serial_id( m_setSelectId );

		m_CUiGarageKurumaCustomSelectD = new CUiGarageKurumaCustomSelectD();
		m_CUiGarageKurumaCustomSelectD.initialize();
		m_CUiGarageKurumaCustomSelectD.set_hiyou( m_goldNow );

		m_CUiGarageSelectPartsList = new CUiGarageSelectPartsList();
		m_CUiGarageSelectPartsList.initialize( false , false);
		if ( m_tagNumber != -1 ) 
		{
			m_CUiGarageSelectPartsList.set_pos_cursor( m_tagNumber );
		}
		else 
		{
			m_CUiGarageSelectPartsList.set_visible_cursor( false );
		}

		m_isMaterialSet = false;
		m_listSelectId = -1;
		m_notChangeMode = (int)eMODE.SELECT_M;
	}

	private void releaseCase_SELECT_M()
	{
        m_CUiGarageKurumaCustomL2_g.release();
        m_CUiGarageKurumaCustomL2_g = null;
        m_CUiGarageKurumaCustomSelectRM_g.release();
        m_CUiGarageKurumaCustomSelectRM_g = null;
		m_CUiGarageKurumaCustomSelectD.release();
        m_CUiGarageKurumaCustomSelectD = null;
		m_CUiGarageSelectPartsList.release();
		m_CUiGarageSelectPartsList = null;
	}

	private void updateCase_NORMAL_g()
	{
		// Waits until the slot strip reports is_create, then writes every slot once; slots holding
		// 0 or less show as empty.
		if ( !m_isMaterialSet && m_CUiGarageSelectPartsList != null && m_CUiGarageSelectPartsList.is_create() ) 
		{
			for ( int i = 0; i < m_setSelectTag; i++ )
			{
				if ( m_setParts[ i ] > 0 ) 
				{
					m_CUiGarageSelectPartsList.set_material_parts( i, m_setParts[ i ] );
				}
				else
				{
					m_CUiGarageSelectPartsList.set_material_parts( i, -1 );
				}
			}
            m_isMaterialSet = true;
        }
    }

	/// <summary>
	/// Returns the first slot holding -1, or -1 when all are filled; e.g. {12, 30, -1, 41, -1}
	/// gives 2.
	/// </summary>
	private int setSelectTagNumber()
	{
		for ( int i = 0; i < m_setSelectTag; i++ )
		{
			if ( m_setParts[i] == -1 ){
				return i;
			}
		}
		return -1;
	}

	// ソート用タブのIDをゲットする関数
	private int get_sort_tab_id()
	{
		// Maps the warehouse tab to a sort id: chassis 1, CUNIT 2, engine 3, the three weapon tabs
		// 4, others 0. In the material screens m_statusMode maps to the same ids, e.g. engine (2)
		// to 3 and weapons (0) to 4.
		if( m_CUiGarageWareHousePartsListR != null )
		{
			eTAB_ID tab_id = m_CUiGarageWareHousePartsListR.getTab();
			if( tab_id == eTAB_ID.TAB_CHASSIS ) return 1;
			else if( tab_id == eTAB_ID.TAB_CUNIT ) return 2;
			else if( tab_id == eTAB_ID.TAB_ENGINE ) return 3;
			else if( tab_id == eTAB_ID.TAB_TAIHOU || tab_id == eTAB_ID.TAB_KIJUU || tab_id == eTAB_ID.TAB_SE ) return 4;
			else return 0;
		}
		else
		{
			if( m_statusMode == 1 ) return 1;
			if( m_statusMode == 2 ) return 3;
			if( m_statusMode == 3 ) return 2;
			return 4;
		}
	}

	// 選択済みの素材なら外す
	private bool isCallDialog_08( int idx )
	{
		// Searches the slots for idx. If found, it clears that slot and its list icon, drops it
		// from the snapshot, and takes m_goldAdd off m_goldBefore if it was committed; the caller
		// takes it off m_goldNow. With m_goldAdd 100, removing a committed material lowers both
		// totals by 100.
		for( int i = 0, imax = m_setParts.Length; i < imax; i++ )
		{
			if( m_setParts[ i ] == idx )
			{
				SoundManager.PlayMenuSE( SoundManager.MENU_SE.NO );
				if( m_CUiGarageKurumaEquipR2_g != null )
				{
					m_CUiGarageKurumaEquipR2_g.set_select_item_icon( i, -1 );
				}
				else
				{
					m_CUiGarageKurumaCustomSelectRM_g.set_select_item_icon( i, -1 );
				}
				m_setParts[ i ] = -1;
				if( m_setPartsBefore[ i ] >= 0 ) m_goldBefore -= m_goldAdd;
				m_setPartsBefore[ i ] = -1;
				m_isMaterialSet = false;
				return true;
			}
		}
		return false;
	}

	// 素材として選択できるか
	private bool isCallDialog_05( int idx )
	{
		// A material is refused when its first GetPartsWithChild entry has HasPossessFlag2, when
		// it is the base part itself, or when QueryPartsEqip reports it as equipped.
		bool result = true;
		
		// 合成にわたせない
		_ST_ITEM[] param = UserWork.GetPartsWithChild( idx );
		if( param[ 0 ].HasPossessFlag2 )
		{
			result = false;
		}
		// 自分自身が選ばれている
		else if( idx == m_setSelectId )
		{
			result = false;
		}
		// 別のクルマが装備している
		else if( UserWork.QueryPartsEqip( idx ) )
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Picks the image path by item type, checking chassis, CUNIT and engine in turn and using the
	/// parts path for everything else.
	/// </summary>
	private string get_parts_from_SerialID( int serial_id )
	{
		_ST_ITEM param = UserWork.GetParts( serial_id );
		itemTable item = new itemTable( (int)param.no );
		if ( item.IsST_SYASI() )
		{
			return UT.GetSyasiPath( param.no );
		}
		if ( item.IsST_CUNIT() )
		{
			return UT.GetCUnitPath( param.no );
		}
		if ( item.IsST_ENGINE() )
		{
			return UT.GetEnginePath( param.no );
		}
		return UT.GetPartsPath( param.no );
	}

	/// <summary>
	/// True while the synthesis effect plays.
	/// </summary>
	public bool is_gousei()
	{
		return ( m_notChangeMode == (int)eMODE.GOUSEI );
	}

	/// <summary>
	/// True while the result screen is up.
	/// </summary>
	public bool is_gousei_end()
	{
		return ( m_notChangeMode == (int)eMODE.RESULT );
	}

	/// <summary>
	/// True once return in NORMAL has set the RELEASE mode.
	/// </summary>
	public bool is_end()
	{
		if ( m_notChangeMode == (int)eMODE.RELEASE ) 
		{
			return true;
		}
		return false;
	}
}
