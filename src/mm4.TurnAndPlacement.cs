/*
 * Spawns monsters into the battle and runs the per-turn upkeep around them. IsSpanMonster creates
 * monsters, links any child type, and gives each one an entrance motion. It finds free spots with
 * IsSpanMonsterAreaA, which reads monster sizes from a cache that IsSpanMonsterInit must set up
 * first. The other methods start and end turns, check whether actors are idle, scale characters
 * from their HP, build attacks from btl_para records, and drive camera and sound. They all share
 * the static bt_work.act and btl_para tables and bt_area_param.
 */
using valnetor;
using System.Collections;
using UnityEngine;

public partial class mm4
{
	/// <summary>
	/// Places up to size monsters of type gno and returns how many it found room for. When fix is
	/// 255 on entry, spots are only counted and nothing is created. Otherwise each monster is
	/// created, and fix receives the index of the first one created.
	/// </summary>
	public static byte IsSpanMonster(ushort gno, byte size, byte tflg, ref byte fix, SB_ATK atk = null, int attacker = -1, MD_HAITI[] pos = null, bool survival = false)
	{
		Vector3 a;
		a.x = Vector3.zero.x;
		a.y = Vector3.zero.y;
		a.z = Vector3.zero.z;

		byte b = fix;
		int num = 0;
		// num2 picks ene_area[0] or [1]. It also picks the side: for group B (num2 1), random x
		// offsets and entrance offsets are mirrored.
		int num2 = ((is_group_B(tflg)) ? 1 : 0);
		int num3 = 0;
		int num4 = size;

		// Stops early when bt_btl_para_mons_id returns -1 or when no spot is found, so the count
		// can be below size.
		for (int i = size; i > 0; i--)
		{
			int mons_idx = bt_btl_para_mons_id();
			if (mons_idx == -1)
			{
				break;
			}

			int num5;
			if (atk != null)
			{
				// atk.data4 chooses the entrance style handled by the switch below. With no atk
				// the style is -1.
				num5 = atk.data4;
			}
			else
			{
				num5 = -1;
			}

			int num6 = num5;
			byte b2 = tflg;
			// Style 6 takes its group from the acting record at Btl_Act_Syori_idx. Flag bit 64
			// gives tflg 0 and area 0; otherwise tflg is 3 and the area is 1.
			if (num6 == 6)
			{
				SB_PARA sB_PARA;
				if (num6 == -1)
				{
					sB_PARA = bt_work.act[bt_work.Btl_Act_Syori_idx2].para;
				}
				else
				{
					sB_PARA = bt_work.act[bt_work.Btl_Act_Syori_idx].para;
				}

				if (btst(sB_PARA.flag, 64u))
				{
					b2 = 0;
					num2 = 0;
				}
				else
				{
					b2 = 3;
					num2 = 1;
				}
			}

			bool flag = false;
			// The spot comes from the first source that applies: survival puts it at the origin, a
			// pos array gives a grid spot, and otherwise a random search is run.
			if (survival)
			{
				flag = true;
				a.x = Vector3.zero.x;
				a.y = Vector3.zero.y;
				a.z = Vector3.zero.z;
			}
			else if (pos != null)
			{
				flag = true;
				// Each pos entry is in grid units scaled by NEAR_CLIP_DEFAULT and offset from area
				// 0's origin, whatever the group. num3 uses one entry per monster, so pos needs at
				// least size entries. For example, pos[0].x of 2 gives x = 2*NEAR_CLIP_DEFAULT +
				// ene_area[0].pos_x.
				a.x = (float)pos[num3].x * NEAR_CLIP_DEFAULT;
				a.z = (float)pos[num3].y * NEAR_CLIP_DEFAULT;
				a.y = 0f;
				a.x += mm4.bt_area_param.ene_area[0].pos_x;
				a.z += mm4.bt_area_param.ene_area[0].pos_z;
				num3++;
			}
			else
			{
				// num6 is passed as the retry count, so the style value also sets how many extra
				// random draws are made.
				flag = IsSpanMonsterAreaA(gno, b2, ref a, NULL_Vector3, num6, NULL_Vector3, false);
				if (flag)
				{
					GDCMonData gDCMonData = new GDCMonData(gno);
					// A monster with a child type needs at least two empty records among btl_para
					// 13 to 22. Otherwise the spot is refused and the loop ends.
					if (gDCMonData.komochi != 0)
					{
						int num7 = 0;
						for (int j = 13; j < 23; j++)
						{
							if (btl_para[j].id == 0)
							{
								num7++;
							}
						}

						if (num7 < 2)
						{
							flag = false;
						}
					}
				}
			}

			if (!flag)
			{
				break;
			}

			if (fix != byte.MaxValue)
			{
				// Unless spots were given, the style is 5, or the style is 3 with an acting record
				// of syori_no 42, a new spot is searched. The search makes 16 single-spot tries,
				// then 4 more that may stack the monster on another one. If all fail, it keeps the
				// first spot (pos2).
				if (pos == null && num6 != 5 && (num6 != 3 || bt_work.act[mm4.bt_work.Btl_Act_Syori_idx].para.syori_no != 42))
				{
					Vector3 pos2 = a;
					bool flag2 = false;
					for (int k = 0; k < 16; k++)
					{
						float num8;
						if (num2 != 0)
						{
							num8 = -1f;
						}
						else
						{
							num8 = 1f;
						}

						Vector3 pos3;
						float num9 = num8;
						// x is mirrored for group B, so that area extends toward -x; z is never
						// mirrored.
						pos3.x = bt_area_param.ene_area[num2].pos_x + unity_randf(bt_area_param.ene_area[num2].area_x) * num9;
						pos3.y = a.y;
						pos3.z = bt_area_param.ene_area[num2].pos_z + unity_randf(bt_area_param.ene_area[num2].area_z);
						Vector3 keep_pos = pos3;
						if (IsSpanMonsterAreaA(gno, b2, ref pos3, keep_pos, 0, NULL_Vector3, false))
						{
							a = pos3;
							flag2 = true;
							break;
						}
					}

					if (!flag2)
					{
						for (int l = 0; l < 4; l++)
						{
							float num10;
							if (num2 != 0)
							{
								num10 = -1f;
							}
							else
							{
								num10 = 1f;
							}

							Vector3 pos4;
							float num11 = num10;
							pos4.x = bt_area_param.ene_area[num2].pos_x + unity_randf(bt_area_param.ene_area[num2].area_x) * num11;
							pos4.y = a.y;
							pos4.z = bt_area_param.ene_area[num2].pos_z + unity_randf(bt_area_param.ene_area[num2].area_z);
							Vector3 keep_pos2 = pos4;
							if (IsSpanMonsterAreaA(gno, b2, ref pos4, keep_pos2, 0, NULL_Vector3, true))
							{
								a = pos4;
								flag2 = true;
								break;
							}
						}
					}

					if (!flag2)
					{
						a = pos2;
					}
				}

				bt_mons_create(mons_idx, gno, b2, a);
				// a is read back from the created record so that the entrance offsets start from
				// the spot actually stored.
				a = bt_work.act[mons_idx].pos;
				// In every style, pos is the final spot and pos2 is the start. The character is
				// placed at pos2 and then moves over move_frame 0 to move_frame_end.
				switch (num6)
				{
					case 1:
						{
							GDCMonData gDCMonData4 = new GDCMonData(gno);
							BTL_TOUJOUANIM bTL_TOUJOUANIM = bt_toujouanim(gDCMonData4.Toujyou_type);
							// Style 1 only moves when the entrance animation's mot1 equals mot2;
							// otherwise the monster is left where it was created.
							if (bTL_TOUJOUANIM.mot1 != bTL_TOUJOUANIM.mot2)
							{
								break;
							}

							bset(ref bt_work.act[mons_idx].para.flag, 8448u);
							bt_work.act[mons_idx].para.move_frame = 0;
							bt_work.act[mons_idx].para.move_frame_end = 10;
							bt_work.act[mons_idx].pos = a;
							if (num2 != 0)
							{
								// The start is 15 units outward on x. For example, a group A spot
								// at x 40 starts at 25, and a group B spot starts at 55.
								a.x += 15f;
							}
							else
							{
								a.x -= 15f;
							}

							bt_work.act[mons_idx].pos2 = a;
							bt_work.act[mons_idx].chara.SetPos(a);
							break;
						}
					case 6:
						{
							bset(ref bt_work.act[mons_idx].para.flag, 8448u);
							bt_work.act[mons_idx].para.move_frame = 0;
							bt_work.act[mons_idx].para.move_frame_end = 10;
							bt_work.act[mons_idx].pos = a;
							if (num2 != 0)
							{
								a.x += 15f;
							}
							else
							{
								a.x -= 15f;
							}

							bt_work.act[mons_idx].pos2 = a;
							bt_work.act[mons_idx].chara.SetPos(a);
							break;
						}
					case 2:
						// Style 2 does not move: start and end are the same spot, and the
						// character grows from scale 0 over 8 frames.
						bset(ref bt_work.act[mons_idx].para.flag, 24832u);
						bt_work.act[mons_idx].para.move_frame = 0;
						bt_work.act[mons_idx].para.move_frame_end = 8;
						bt_work.act[mons_idx].pos = a;
						bt_work.act[mons_idx].pos2 = a;
						bt_work.act[mons_idx].chara.SetPos(a);
						bt_work.act[mons_idx].chara.SetScale(0f, 0f, 0f);
						break;
					case -1:
					case 3:
						{
							SB_PARA sB_PARA3;
							BattleChara chara;
							// The source character is the attacker (or Btl_Act_Syori_idx2 when
							// attacker is -1) for style -1, and the acting record for style 3.
							if (num6 == -1)
							{
								int num15;
								if (attacker == -1)
								{
									num15 = bt_work.Btl_Act_Syori_idx2;
								}
								else
								{
									num15 = attacker;
								}

								int num16 = num15;
								chara = bt_work.act[num16].chara;
								sB_PARA3 = bt_work.act[num16].para;
							}
							else
							{
								chara = bt_work.act[bt_work.Btl_Act_Syori_idx].chara;
								sB_PARA3 = bt_work.act[bt_work.Btl_Act_Syori_idx].para;
							}

							bset(ref bt_work.act[mons_idx].para.flag, 41216u);
							// When the source has syori_no 42 and the new monster does not, a new
							// spot is searched on a ring around a. There are 32 tries, each 0.3925
							// rad past the last (12.56 rad in all), from a random start angle and
							// at a random radius up to 8.
							if (sB_PARA3.syori_no == 42 && bt_work.act[mons_idx].para.syori_no != 42)
							{
								int j = 0;
								float num17 = unity_randf(25.12f);
								Vector3 pos6;
								SB_PARA sB_PARA4 = bt_work.act[mons_idx].para;
								bool b3 = false;
								switch (bt_work.act[mons_idx].para.syubi_type)
								{
									case 1:
									case 2:
									case 18:
										b3 = true;
										// syubi_type 1, 2 and 18 put the final spot at height 5;
										// all others stay at 0.
										pos6.y = 5f;
										break;
									default:
										pos6.y = 0f;
										break;
								}

								bt_work.act[mons_idx].move3_size = 0f - (4f + unity_randf(3f));
								sB_PARA4.seizon = 0;
								int seizon = sB_PARA3.seizon;
								// The seizon of both records is cleared during the ring search.
								// Afterwards the new monster is set to 1, and the source gets its
								// saved value back.
								sB_PARA3.seizon = 0;
								while (j < 32)
								{
									float num18 = unity_randf(8f);
									float rad = num17 + (float)j * 0.3925f;
									pos6.x = a.x + math.CosRad(rad) * num18;
									pos6.z = a.z + math.SinRad(rad) * num18;
									Vector3 keep_pos3 = pos6;
									if (IsSpanMonsterAreaA(sB_PARA4.no, tflg, ref pos6, keep_pos3, 0, NULL_Vector3, false))
									{
										a = pos6;
										break;
									}

									j++;
								}

								sB_PARA4.seizon = 1;
								sB_PARA3.seizon = (byte)seizon;
								bt_work.act[mons_idx].para.move_frame = 0;
								bt_work.act[mons_idx].para.move_frame_end = 45;
								if (b3)
								{
									a.y = 5f;
								}
								else
								{
									a.y = 0f;
								}

								bt_work.act[mons_idx].pos = a;
								// The move starts 4 units above the source model and takes 45
								// frames; move3_size is negative, between -7 and -4.
								a = chara.GetModel().GetPos();
								if (b3)
								{
									a.y += 4f;
								}
								else
								{
									a.y += 4f;
								}

								bt_work.act[mons_idx].pos2 = a;
								bt_work.act[mons_idx].chara.SetPos(a);
							}
							else
							{
								// Otherwise the monster grows from scale 0 out of the source over
								// 15 frames, with move3_size between 3 and 6.
								bt_work.act[mons_idx].move3_size = 3f + unity_randf(3f);
								bset(ref bt_work.act[mons_idx].para.flag, 16384u);
								bt_work.act[mons_idx].chara.SetScale(0f, 0f, 0f);
								bt_work.act[mons_idx].para.move_frame = 0;
								bt_work.act[mons_idx].para.move_frame_end = 15;
								bt_work.act[mons_idx].pos = a;
								if (sB_PARA3.no == 263)
								{
									// For source no 263, the start is column 3 of Attack1Mtx,
									// which is the matrix translation, and move3_size is between 2
									// and 4.
									a = chara.Attack1Mtx.GetColumn(3);
									bt_work.act[mons_idx].move3_size = 2f + unity_randf(2f);
								}
								else
								{
									a = chara.GetModel().GetPos();
								}

								bt_work.act[mons_idx].pos2 = a;
								bt_work.act[mons_idx].chara.SetPos(a);
							}

							break;
						}
					case 4:
						// Style 4 drops from 10 units above over 10 frames. Style 5 does the same
						// over 20 frames and also sets kyori to 2.
						bset(ref bt_work.act[mons_idx].para.flag, 8448u);
						bt_work.act[mons_idx].para.move_frame = 0;
						bt_work.act[mons_idx].para.move_frame_end = 10;
						bt_work.act[mons_idx].pos = a;
						a.y += 10f;
						bt_work.act[mons_idx].pos2 = a;
						bt_work.act[mons_idx].chara.SetPos(a);
						break;
					case 5:
						bset(ref bt_work.act[mons_idx].para.flag, 8448u);
						bt_work.act[mons_idx].para.kyori = 2;
						bt_work.act[mons_idx].para.move_frame = 0;
						bt_work.act[mons_idx].para.move_frame_end = 20;
						bt_work.act[mons_idx].pos = a;
						a.y += 10f;
						bt_work.act[mons_idx].pos2 = a;
						bt_work.act[mons_idx].chara.SetPos(a);
						break;
					default:
						break;
				}

				// b turns 255 after the first creation, so fix keeps the first created index.
				if (b != byte.MaxValue)
				{
					fix = (byte)mons_idx;
					b = byte.MaxValue;
				}
			}

			num++;
		}

		// A child type is spawned in the same count through a recursive call with survival true.
		// Each child starts at the origin and is then re-placed, unless pos was given.
		if (num != 0 && fix != byte.MaxValue)
		{
			int komochi = new GDCMonData(gno).komochi;
			if (komochi != 0)
			{
				dprintf("[CHILD CHK] MONSTER: %d CHILD: %d HIKISU: %d\n", gno, komochi, num4);
				byte fix2 = 0;
				if (mm4.IsSpanMonster((ushort)komochi, (byte)num4, 0, ref fix2, atk, -1, pos, survival: true) != 0)
				{
					dprintf("[CHILD OK] %d -> %d\n", fix, fix2);
					// The parent's komochi is set to the child's index. The child's oyamochi and
					// _oyamochi are set to the parent's index, and fix is used directly as a
					// btl_para index.
					btl_para[fix].komochi = fix2;
					SB_PARA sB_PARA2 = btl_para[fix2];
					byte b4;
					btl_para[fix2].oyamochi = (b4 = fix);
					sB_PARA2._oyamochi = b4;
				}
			}
		}

		return (byte)num;
	}

	public static void PLAY_SE_Special()
	{
		dprintf("ＳＥコール－重要チャイム\n");
		// Plays sound effect 78.
		SSND.PLAY_SE(78);
	}

	public static void PC_VOICE_CALL(byte no, byte action, bool delly = false, VOICE_TYPE mode_voice = VOICE_TYPE.VOICE_BTL, bool isOneTimeSE = false)
	{
		if (!mm4.LogPC_VOICE_CALL)
		{
			mm4.LogPC_VOICE_CALL = true;
			Debug.LogWarning("PC_VOICE_CALL() 未作成");
		}
	}

	public static void MONS_VOICE_CALL(ushort gno, byte mode)
	{
		if (!mm4.LogMonsSound)
		{
			mm4.LogMonsSound = true;
			Debug.LogWarning("MONS_VOICE_CALL() 未作成");
		}
	}

	/// <summary>
	/// Looks up the sound by the monster's Pic1 and motion number, and plays nothing when the
	/// lookup returns a null entry.
	/// </summary>
	public static void MONS_ANIME_SE_CALL(ushort gno, int mot)
	{
		int gdo = new GDCMonData(gno).Pic1;
		MonsAnimeSeData se = MonsAnimeSeData.GetSe(gdo, mot);
		if (se.IsNull())
		{
			return;
		}

		SSND.PLAY_SE((int)se.selabel);
	}

	/// <summary>
	/// Releases a living character: shows it, clears flg3, and plays one-shot animation 104. It
	/// then moves the character from its current model spot back to keep_pos over the animation's
	/// length, cast to a byte.
	/// </summary>
	public static void harituke_kaihou_syori(int idx)
	{
		SB_PARA sB_PARA = mm4.btl_para[idx];
		if (!para_sibou(sB_PARA))
		{
			// id is one-based, so the act entry is id - 1.
			BT_ACT bT_ACT = mm4.bt_work.act[sB_PARA.id - 1];
			bt_chara_visible(sB_PARA, true);
			sB_PARA.flg3 = 0;
			Vector3 pos = bT_ACT.chara.GetModel().GetPos();
			bT_ACT.chara.SetAnim(104, AnimMode.ANIM_MODE_ONETIME);
			bset(ref bT_ACT.para.flag, 1057024u);
			bT_ACT.para.move_frame = 0;
			bT_ACT.para.move_frame_end = (byte)bT_ACT.chara.GetModel().GetEndFrame();
			bT_ACT.pos2 = pos;
			bT_ACT.pos = bT_ACT.keep_pos;
		}
	}

	private static SB_ATK CreateAtk()
	{
		return new SB_ATK();
	}

	public static IEnumerator WaitFrame()
	{
		// A nested coroutine: WaitFrame waits for BattleRenderUpdate, which waits for one
		// bt_update run on GL.
		yield return GL.StartCoroutine(BattleRenderUpdate());
	}

	public static IEnumerator BattleRenderUpdate()
	{
		yield return GL.StartCoroutine(bt_update());
	}

	public static void Btl_Menu_Set(bool steal)
	{
		// The steal path stops m_btl_go and switches the camera to BEntry; the other path only
		// resets the camera actor group.
		if (steal)
		{
			BattleMMS.m_btl_go = false;
			Debug.LogWarning("##Btl_Menu_Set");
			bt_cam_pop(null);
			CameraBindLockSet();
			BattleScene.CameraChange((int)ECAM.BEntry);
		}
		else
		{
			bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_RESET, false);
		}
	}

	public static void Btl_Menu_Main(int cam_change)
	{
		bt_work.turn = false;
		// Ends the turn state and clears cutinDBG on the first 13 act entries.
		for (int i = 0; i < 13; i++)
		{
			bt_work.act[i].para.cutinDBG = 0;
		}
	}

	/// <summary>
	/// Linear search by para.id. It returns null for ids of 0 or below, and when no entry matches.
	/// </summary>
	public static SB_PARA bt_find_para(int acter)
	{
		if (acter > 0)
		{
			for (int i = 0; i < mm4.bt_work.act.Length; i++)
			{
				if (mm4.bt_work.act[i].para.id == acter)
				{
					return mm4.bt_work.act[i].para;
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Builds an attack from record no, fills its range through bt_rhani_fill, and starts it
	/// through SetSB_ATK. It then resets next_trg to -1.
	/// </summary>
	public static void anime_set(int no, int syori_no = 0, int rush = 0)
	{
		SB_ATK sB_ATK = CreateAtk();
		SB_PARA sB_PARA = btl_para[no];
		Debug.Log(no + ":アニメーションセット: banm" + sB_PARA.sub_act2);
		sB_ATK.act_zokusei = sB_PARA.act_zokusei;
		sB_ATK.sub_act1 = (ushort)sB_PARA.sub_act1;
		sB_ATK.sub_act2 = sB_PARA.sub_act2;
		sB_ATK.atk_no = sB_PARA.atk_no;
		sB_ATK.id = sB_PARA.id;
		sB_ATK.trg = sB_PARA.trg_id;
		sB_ATK.hani = (EMC_HANI)sB_PARA.atk_hani;
		sB_ATK.rhani = sB_PARA.trg_hani;
		sB_ATK.cnt = sB_PARA.atk_cnt;
		sB_ATK.speed = sB_PARA.atk_speed;
		sB_ATK.kaisin = sB_PARA.kaisin0;
		sB_ATK.atk_data0 = sB_PARA.atk_data0;
		sB_ATK.item_id = sB_PARA.item_id;
		sB_ATK.noriori_f = sB_PARA.noriori_f;
		sB_ATK.cutin = sB_PARA.cutin;
		sB_ATK.lv_d = sB_PARA.lv_d;
		sB_ATK.voice = sB_PARA.voice;
		sB_ATK.pid = sB_PARA.pid;
		sB_ATK.kodo = (byte)sB_PARA.act;
		sB_ATK.rush = (byte)rush;
		Debug.Log("攻撃範囲:" + sB_ATK.hani);
		sB_ATK.rhani = (byte)bt_rhani_fill(sB_ATK.hani, sB_ATK.rhani);
		byte b = BTL_ATK_DATA[sB_ATK.atk_no].tama_type;
		// For shot types 1 and 10 to 13, flg1 bit 2 switches the type to 6 and bit 0x80 to 9. When
		// both bits are set, 9 wins because it is checked last.
		switch (b)
		{
			case 10:
			case 11:
			case 12:
			case 13:
			case 1:
				if ((btl_para[no].flg1 & 2) != 0)
				{
					b = 6;
				}

				if ((btl_para[no].flg1 & 0x80) != 0)
				{
					b = 9;
				}

				break;
		}

		sB_ATK.tama_type = b;
		SetSB_ATK(sB_ATK, syori_no);
		btl_para[no].next_trg = -1;
	}

	public static void SetSB_ATK(SB_ATK p, int syori_no)
	{
		// The acting record is found again by the attack's id, not by the index that anime_set
		// read.
		SB_PARA sB_PARA = bt_find_para(p.id);
		atk_start(sB_PARA, p);
	}

	public static void msg_man_set(int no)
	{
		GDChara gDChara = new GDChara(no);
		// Stores the character name in temp slot 13 in both places.
		SetTempValue(13, gDChara.Name);
		btTempValue[13] = gDChara.Name;
	}

	public static void BattleTurnStart()
	{
		bt_cam_menu(false, true);
		bt_work.turn = true;
		// Only the four party slots are checked. Living members with a player assigned return to
		// their idle animation.
		for (int i = 0; i < 4; i++)
		{
			if (DATA.in_player[i].no >= 0)
			{
				SB_PARA sB_PARA = btl_para[i];
				if (btl_para[i].seizon != 0)
				{
					BattleChara c = bt_BattleChara(sB_PARA);
					c.SetIdleAnim(AnimMode.ANIM_MODE_DEFAULT);
				}
			}
		}
	}

	/// <summary>
	/// Advances the turn count. It then clears the per-turn attack and over-kill fields on every
	/// used act entry and tidies up the dead ones.
	/// </summary>
	public static void BattleTurnEnd()
	{
		bt_work.turn_cnt++;
		bt_cam_turn_end();
		for (int i = 0; i < bt_work.act.Length; i++)
		{
			if (bt_work.act[i].para.id == 0)
			{
				continue;
			}

			SB_PARA sB_PARA = bt_work.act[i].para;
			bclr(ref sB_PARA.flag2, 69u);
			sB_PARA.over_kill_time = 0;
			sB_PARA.atk_tsk_g = 0;
			sB_PARA.atk_tsk = 0;
			if (sB_PARA.seizon != 0)
			{
				continue;
			}

			// Dead records of type 2 are removed before the chara check below, so they skip the
			// later steps only if the removal changes that chara's type.
			if (bt_SBpara_type(sB_PARA) == 2)
			{
				bt_chara_remove(sB_PARA);
			}

			if (bt_work.act[i].chara == null || bt_work.act[i].chara.type != BattleChara.TYPE.TYPE_NONE)
			{
				continue;
			}

			// For a dead character whose chara has type TYPE_NONE and whose flag bit 16777216 is
			// set, the bit is cleared and noriori is set by vehicle kind (1 for a bike, 2
			// otherwise). It then hides this character, clears bit 128 on both records, shows the
			// vehicle, and plays the transform effect on it.
			if (btst(sB_PARA.flag, 16777216u))
			{
				bclr(ref sB_PARA.flag, 16777216u);
				int tank_i = sB_PARA.tank_i;
				SB_PARA sB_PARA2 = sB_PARA;
				byte noriori;
				if (bt_work.act[tank_i].chara.type == BattleChara.TYPE.TYPE_BIKE)
				{
					noriori = 1;
				}
				else
				{
					noriori = 2;
				}

				sB_PARA2.noriori = noriori;
				bt_chara_visible(sB_PARA, false);
				bclr(ref sB_PARA.flag, 128u);
				bclr(ref btl_para[tank_i].flag, 128u);
				bt_chara_visible(btl_para[tank_i], true);
				bt_work.act[i].chara.mot = -1;
				bt_hensin_eff(bt_work.act[tank_i].chara);
			}

			bt_paty_stay_set(sB_PARA, true, false);
		}

		// The unmanned-vehicle pass below runs only when btl_flg is 0.
		if (btl_flg != 0)
		{
			return;
		}

		// Slots 9..12 hold vehicles. A vehicle with soubi_parts[0].DummyByte under 100 and no living player
		// aboard is marked 128 and given a short move from keep_pos+5 x back to keep_pos.
		for (int j = 9; j < 13; j++)
		{
			SB_PARA sB_PARA3 = bt_work.act[j].para;
			if (sB_PARA3.id == 0 || btst(sB_PARA3.flag, 128u))
			{
				continue;
			}

			GDTank gDTank = new GDTank(sB_PARA3.no);
			if (gDTank.soubi_parts[0].DummyByte < 100)
			{
				int num = 0;
				for (int k = 0; k < 4; k++)
				{
					if (DATA.in_player[k].no >= 0 && btl_para[k].tank_i == j && btl_para[k].noriori != 0)
					{
						num++;
						break;
					}
				}

				if (num == 0)
				{
					Debug.LogWarning("誰も乗っていない放置車:" + j);
					bset(ref sB_PARA3.flag, 128u);
					BT_ACT bT_ACT = bt_work.act[sB_PARA3.id - 1];
					bset(ref sB_PARA3.flag, 139520u);
					sB_PARA3.move_start_wait = 6;
					sB_PARA3.move_frame = 0;
					Vector3 keep_pos = bT_ACT.keep_pos;
					bT_ACT.pos2 = bT_ACT.keep_pos;
					bT_ACT.draw_pos = bT_ACT.pos2;
					keep_pos.x += 5f;
					bT_ACT.pos = keep_pos;
					sB_PARA3.move_frame_end = 10;
				}
			}
		}
	}

	/// <summary>
	/// acter and target are one-based. A character facing itself goes back to def_rot. Otherwise
	/// its yaw is Atan2Rad of the x and z offsets to the target.
	/// </summary>
	public static void Rotate_set(int acter, int target, int flag)
	{
		BT_ACT bT_ACT = bt_work.act[acter - 1];
		BT_ACT bT_ACT2 = bt_work.act[target - 1];
		if (bT_ACT.chara != null && bT_ACT2.chara != null)
		{
			if (acter == 0 || acter == target)
			{
				bt_chara_rot(bT_ACT.para, bT_ACT.para.def_rot);
			}
			else
			{
				Vector3 pos = bT_ACT.chara.GetModel().GetPos();
				Vector3 pos2 = bT_ACT2.chara.GetModel().GetPos();
				Vector3 vector2 = pos2 - pos;
				bt_chara_rot(bT_ACT.para, math.Atan2Rad(vector2.x, vector2.z));
			}
		}
	}

	public static void Pc_motion_set(int p, int mot)
	{
		// Only records of type 0 get the idle motion.
		byte type = btl_para[p].type;
		if (type == 0)
		{
			BattleChara battleChara = bt_BattleChara(btl_para[p]);
			battleChara.SetIdleAnimNo(mot);
		}
	}

	public static int KyodaikaVal(int no)
	{
		// Scale as a truncated percent: scl 1.25 gives 125.
		return (int)(btl_para[no].scl * 100f);
	}

	/// <summary>
	/// The multiplier for fixed size modes: 4 gives 0.25, 6 gives 2, 7 gives 0.5, 8 gives 1.2, and
	/// any other value gives 1. For example, mode 6 with f 1.5 returns 3.
	/// </summary>
	public static float KyodaikaSet(int flg, float f)
	{
		float num = 1f;
		switch (flg)
		{
			case 4:
				num = 0.25f;
				break;
			case 6:
				num = 2f;
				break;
			case 7:
				num = 0.5f;
				break;
			case 8:
				num = 1.2f;
				break;
		}

		return num * f;
	}

	/// <summary>
	/// Applies the kyodaika mode of record idx to its character every time it is called. When the
	/// bit 134217728 pop is running, it also advances that pop by one step.
	/// </summary>
	public static void KyodaikaUpdate(int idx)
	{
		SB_PARA sB_PARA = btl_para[idx];
		byte b = sB_PARA.kyodaika;
		float size = sB_PARA.size;
		float num = size;
		bool flag = false;
		BattleChara battleChara = bt_work.act[idx].chara;
		if (battleChara == null)
		{
			return;
		}

		switch (b)
		{
			case 0:
				break;
			case 3:
				{
					// Mode 3 shows hp*18/hp_max nodes as low bits. For example, hp 50 of 100 gives
					// 9 bits, mask 511. NodeVisiUpdate only runs when the mask changes.
					uint num3 = btl_para[idx].hp * 18 / btl_para[idx].hp_max;
					uint num4 = 0u;
					battleChara.node_visi_c = 11;
					for (int k = 0; k < (long)(ulong)num3; k++)
					{
						bset(ref num4, 1 << k);
					}

					if (num4 != battleChara.node_visi)
					{
						battleChara.node_visi = num4;
						battleChara.NodeVisiUpdate();
					}

					break;
				}
			case 5:
				{
					if (battleChara.mot < btl_para[idx].kabe_max)
					{
						// Mode 5 picks a damage stage while mot is below kabe_max. For example,
						// with kabe_max 3 and hp 30 of 100, the stage is 4 - 120/100 = 3, clamped
						// to 0..3.
						int num2 = (int)(btl_para[idx].kabe_max + 1 - (long)(ulong)btl_para[idx].hp * (btl_para[idx].kabe_max + 1) / (long)(ulong)btl_para[idx].hp_max);
						num2 = EZ_CLAMP(num2, 0, (int)btl_para[idx].kabe_max);
						if (battleChara.mot != num2)
						{
							battleChara.SetIdleAnimNo(num2);
							battleChara.SetAnimNo(num2, AnimMode.ANIM_MODE_DEFAULT);
						}
					}

					break;
				}
			default:
				if (b >= 4)
				{
					num = KyodaikaSet(b, size);
				}
				else
				{
					if (battleChara.type != BattleChara.TYPE.TYPE_ENEMY)
					{
						return;
					}

					// Modes 1 and 2 only affect TYPE_ENEMY and scale with HP. For example, hp 50
					// of 100 with size 1 gives 0.75. Mode 2 never goes below 1, and both are
					// capped at 2.
					num = ((float)btl_para[idx].hp / (float)btl_para[idx].hp_max + 1f) / 2f * size;
					if (b == 2 && num < 1f)
					{
						num = 1f;
					}

					if (num > 2f)
					{
						num = 2f;
					}
				}

				flag = true;
				break;
		}

		if (btst(sB_PARA.flag, 134217728u))
		{
			// The pop curve runs for 10 steps, one per call. Each step blends scl with
			// scale_st/100 and multiplies the scale. The bit is cleared once scale_cnt reaches 10.
			float[] array = new float[10] { 0.1f, 0.2f, 0.5f, 0.9f, 1.2f, 1.3f, 1.35f, 1.3f, 1.2f, 1f };
			int scale_cnt = sB_PARA.scale_cnt;
			float num5 = sB_PARA.scale_st / 100f;
			float scl = sB_PARA.scl;
			float num6 = scl * array[scale_cnt] + ZERO_CLAMP(num5 * (1f - array[scale_cnt]));
			num *= num6;
			flag = true;
			byte scale_cnt2;
			sB_PARA.scale_cnt = (scale_cnt2 = (byte)(sB_PARA.scale_cnt + 1));
			if (scale_cnt2 >= array.Length)
			{
				bclr(ref sB_PARA.flag, 134217728u);
			}
		}
		else if (flag)
		{
			// Without a pop, any scale from the modes above is multiplied by scl.
			num *= sB_PARA.scl;
		}

		if (flag)
		{
			battleChara.SetScale(num, num, num);
		}
	}

	/// <summary>
	/// Must run before IsSpanMonsterSize, which reads and writes these arrays.
	/// </summary>
	public static void IsSpanMonsterInit()
	{
		s_intWork25 = 0;
		s_intWork26 = 0;
		// Cache of 16 size entries. s_intWork26 is the next slot to overwrite (ring) and s_intWork25 the count of
		// filled slots.
		s_vectorWork = new Vector3[16];
		s_intTable = new int[16];
	}

	/// <summary>
	/// Whether monster gno (size size, or its own size when NULL_Vector3) fits at pos in the enemy
	/// area of group group. keep_pos, when given, is tried first. With num above 0 up to num more
	/// random spots in the area are tried, and pos gets the one that fits. max_height_auto lets the
	/// monster stand on top of one in the way.
	/// </summary>
	public static bool IsSpanMonsterAreaA(int gno, int group, ref Vector3 pos, Vector3 keep_pos, int num, Vector3 size, bool max_height_auto)
	{
		// NULL_Vector3 means "use the monster's own size", read from the cache.
		Vector3 sz = size;
		if (sz == NULL_Vector3)
		{
			IsSpanMonsterSize(gno, ref sz);
		}
		if (keep_pos != NULL_Vector3)
		{
			pos = keep_pos;
		}
		// pos.y is never drawn here, so the height the caller gave is kept unless stacking raises
		// it.
		BATTLE_AREA_ENEMY area = bt_area_param.ene_area[is_group_B(group) ? 1 : 0];
		// Without a kept spot every try, the first too, draws a spot in the group's area.
		for (int i = 0; i <= num; i++)
		{
			if (i > 0 || keep_pos == NULL_Vector3)
			{
				pos.x = area.pos_x + unity_randf(area.area_x);
				pos.z = area.pos_z + unity_randf(area.area_z);
			}
			MONS_ENT_RET ret = new MONS_ENT_RET(INIT_VAL);
			// A result of 1 means the spot fits. A result of 0 with ret.yp below INIT_VAL means it
			// fits on top of something yp higher, which is accepted only with max_height_auto.
			int fit = MonsterEntryPosiCheck(ref ret, pos, sz, (byte)group, gno);
			if (fit == 1)
			{
				return true;
			}
			if (fit == 0 && max_height_auto && ret.yp < INIT_VAL)
			{
				pos.y += ret.yp;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the size of monster tflg, using the cache first. On a miss, it creates a temporary
	/// enemy, stores AssignSize with x and z swapped, and then removes that enemy.
	/// </summary>
	public static void IsSpanMonsterSize(int tflg, ref Vector3 af)
	{
		for (int i = 0; i < s_intWork25; i++)
		{
			if (tflg == s_intTable[i])
			{
				af = s_vectorWork[i];
				return;
			}
		}

		BattleEnemy battleEnemy = BattleScene.CreateEnemy(tflg);
		s_intTable[s_intWork26] = tflg;
		s_vectorWork[s_intWork26] = new Vector3(battleEnemy.AssignSize.z, battleEnemy.AssignSize.y, battleEnemy.AssignSize.x);
		af = s_vectorWork[s_intWork26];
		battleEnemy.Remove();
		// The ring overwrites the oldest slot. A 17th distinct monster replaces slot 0, and the
		// filled count stays at 16.
		s_intWork26 = (s_intWork26 + 1) % s_vectorWork.Length;
		s_intWork25 = EZ_CLAMP(s_intWork25 + 1, 0, s_vectorWork.Length);
	}

	/// <summary>
	/// acter is one-based. Returns true when the slot is empty or its actor has finished acting.
	/// Each waiting case logs an error once idelCheckCnt passes 600.
	/// </summary>
	public static bool IsIdleBTLM(byte acter, bool stay_end = false)
	{
		SB_PARA sB_PARA = btl_para[acter - 1];
		bool result = false;
		BattleChara chara = bt_work.act[acter - 1].chara;
		if (sB_PARA.id == 0)
		{
			result = true;
		}
		else if (sB_PARA.atk_tsk < sB_PARA.atk_tsk_g)
		{
			if (bt_work.idelCheckCnt > 600)
			{
				Debug.LogError("こうどう まつ");
			}
		}
		else if (btst(sB_PARA.flag2, 128u) && !btst(sB_PARA.jyotai, 64u))
		{
			if (bt_work.idelCheckCnt > 600)
			{
				Debug.LogError("ギミック むかん しぼう?");
			}
		}
		else if (btst(sB_PARA.flag, 256u))
		{
			if (bt_work.idelCheckCnt > 600)
			{
				Debug.LogError("カーソル まつ");
			}
		}
		else if (chara != null && chara.toujyou_f == 0)
		{
			if (bt_work.idelCheckCnt > 600)
			{
				Debug.LogError("とうじょうあにめ まち");
			}
		}
		else
		{
			bool flag = false;
			// With stay_end and flag2 bit 1024, the only idle state is proc 2 with act_smp at or
			// below 0; any other state returns false at once.
			if (stay_end && btst(sB_PARA.flag2, 1024u))
			{
				if (sB_PARA.proc == 2 && sB_PARA.act_smp <= 0)
				{
					return true;
				}
			}
			else if ((sB_PARA.die_frame == 0 && para_sibou(sB_PARA)) || btst(sB_PARA.flag2, 1u) || (sB_PARA.proc == 2 && sB_PARA.act_smp <= 0))
			{
				flag = true;
			}

			if (!flag)
			{
				return result;
			}

			if (btst(sB_PARA.flag2, 1u))
			{
				result = true;
			}
			else if (isKuruma(sB_PARA))
			{
				GDTank gDTank = new GDTank(sB_PARA.no);
				// A vehicle whose DummyByte is under 100 and whose proc is not 2 still counts as
				// busy.
				if (gDTank.soubi_parts[0].DummyByte < 100 && sB_PARA.proc != 2)
				{
					if (bt_work.idelCheckCnt > 600)
					{
						Debug.LogError("くるま じょうたい まち");
					}
				}
				else
				{
					result = true;
				}

				if (gDTank.soubi_parts[0].DummyByte >= 100 && sB_PARA.proc != 2 && !para_sibou(sB_PARA))
				{
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
					Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
				}
			}
			else if (chara != null && chara.mot_mode == AnimMode.ANIM_MODE_ONETIME)
			{
				// A one-shot animation counts as done at its last frame, at frame 0, or once it
				// has ended.
				if (chara.GetModel().IsLastFrameAnim() || chara.GetModel().GetFrame() == 0f)
				{
					result = true;
				}
				else if (chara.GetModel().IsEndAnim())
				{
					result = true;
				}
				else if (bt_work.idelCheckCnt > 600)
				{
					Debug.LogError("てんか まち");
				}
			}
			else
			{
				result = true;
			}
		}

		return result;
	}

	public static bool CheckMinimumCameraTime()
	{
		int num = 0;
		if (bt_work != null)
		{
			// Returns true only when at least 60 frames separate the camera change from the
			// current update. Without bt_work the gap is 0, so it returns false.
			num = Mathf.Abs(bt_work.cam_change_frame - bt_work.update_frame);
		}

		if (num < 60)
		{
			return false;
		}

		return true;
	}

	public static bool IsIdleBTLMAll()
	{
		// Never idle while an escape (nigeru) is in progress; otherwise idle only when bt_action()
		// returns 2.
		if (bt_work.nigeru != 0)
		{
			Debug.Log("..nigeru");
			return false;
		}

		return bt_action() == 2 && true;
	}

	public static bool IsMotionIdleBTLMAll()
	{
		return IsIdleBTLMAll();
	}

	/// <summary>
	/// Turns a one-based id into a btl_para index. For example, 14 gives 13. It returns -1 for id 0
	/// or for a record that is not alive.
	/// </summary>
	public static int Get_btl_para(int no)
	{
		if (no == 0)
		{
			return -1;
		}

		int num = no - 1;
		if (btl_para[num].seizon == 0)
		{
			return -1;
		}

		return num;
	}

	public static void Camera_Para_Set(ECAM index, int att, int order = 0)
	{
		bt_cam_event((int)index, att, order);
	}

	public static int MonsHaichi_Check()
	{
		int num = 0;
		int result = 0;
		// Living enemies in btl_para 13 to 22 set bit 2 when their flag bit 64 is set, and bit 1
		// otherwise.
		for (int i = 13; i < 23; i++)
		{
			SB_PARA sB_PARA = btl_para[i];
			if (sB_PARA.id != 0 && sB_PARA.seizon != 0 && !para_sibou(sB_PARA))
			{
				if (btst(sB_PARA.flag, 64u))
				{
					num |= 2;
				}
				else
				{
					num |= 1;
				}
			}
		}

		// Only flag-64 enemies gives 1, both kinds gives 2, and none or only the others gives 0.
		switch (num)
		{
			case 3:
				result = 2;
				break;
			case 2:
				result = 1;
				break;
		}

		Debug.Log("現状のモンスター配置をチェックする関数 " + result);
		return result;
	}

	public static bool OnpaCheckVib(SB_ATK atk)
	{
		// Returns true for zokusei 4, for sub_act2 433, or for any of the listed tm sound labels.
		if (BTL_ATK_DATA[atk.atk_no].zokusei == 4)
		{
			return true;
		}

		if (atk.sub_act2 == 433)
		{
			return true;
		}

		switch (btlanm[atk.sub_act2].tm)
		{
			case BanimMmSE.CUTIN_BIKE_HORN:
			case BanimMmSE.CUTIN_CAR_WIPER_L:
			case BanimMmSE.CUTIN_CAR_WIPER_R:
			case BanimMmSE.CUTIN_CAR_HAND_WIPER:
			case BanimMmSE.CUTIN_BIKE_HORN_MONS:
			case BanimMmSE.NOISE_B_024:
			case BanimMmSE.NOISE_B_025:
			case BanimMmSE.NOISE_B_026:
			case BanimMmSE.NOISE_B_027:
			case BanimMmSE.BANIM_BMH_01:
			case BanimMmSE.BANIM_BMH_02:
			case BanimMmSE.BANIM_BMH_06:
			case BanimMmSE.BANIM_BASI_7:
			case BanimMmSE.BANIM_BCUT_AKA:
			case BanimMmSE.NOISE_AMI_G:
			case BanimMmSE.NOISE_AMI_R:
			case BanimMmSE.NOISE_AMI_M:
				return true;
			default:
				return false;
		}
	}

	public static void BattleCameraBegin()
	{
		int num = 30;
		bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_MONS, true);
		bt_cam_actor_group(BT_CAM_GROUP.BT_CAM_GROUP_PC, true);
		bt_work.turn = true;
		// The camera is stepped 30 times in this one call, or 300 times for the z-shift and eye
		// modes. Only after that is main set and turn cleared.
		switch ((BT_CAM_TYPE)bt_cam_mode())
		{
			case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_PC:
			case BT_CAM_TYPE.BT_CAM_TYPE_ZSHIFT_ENE:
			case BT_CAM_TYPE.BT_CAM_TYPE_EYE:
				num = 300;
				break;
		}

		for (int i = 0; i < num; i++)
		{
			bt_cam_update(true);
		}

		bt_work.main = true;
		bt_work.turn = false;
	}

	public static bool BattleMainTaiki()
	{
		bool result = false;
		// True only when main_taiki_flg is exactly 1.
		if (main_taiki_flg == 1)
		{
			result = true;
		}

		return result;
	}

	public static bool BattlePauseCheck()
	{
		if (bt_work.cut_in)
		{
			// When a cut-in has finished, it is ended and cut_in and timeScale are reset. While
			// m_cutin_mode is 0 the method returns false even during a cut-in; otherwise it
			// returns the possibly cleared cut_in.
			if (!IsCutin(true))
			{
				EndCutin();
				bt_work.cut_in = false;
				Time.timeScale = 1f;
			}

			if (BattleMMS.m_cutin_mode == 0)
			{
				return false;
			}
		}

		return bt_work.cut_in;
	}
}
