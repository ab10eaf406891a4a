/*
 * Plays background music on two AudioSource channels with cross-fades, and plays sound effects
 * through the Binding.cktl sequence calls. PlayBGM(label) skips tracks already listed in
 * m_playList. The private PlayBGM(string) then marks the occupied channel for fade-out and the
 * free one for fade-in, and starts the clip there through PlaySub1. Each frame, Update moves the
 * fade volumes, stops a channel that has faded out, jumps looping tracks from loop end back to
 * loop start, and applies volumes when m_change is set. All state is static, so every caller
 * shares the same channels, and _Awake must run before any sound call.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager> {
  /// <summary>
  /// One row of the SND_DEF table read from JSON in _Awake. PlaySE uses original as the SPKG_L name
  /// and logs comment.
  /// </summary>
  internal class SND_DEF_T {
    public string original;
    public string hoge;
    public string label;
    public string comment;
  } //SND_DEF_T

  /// <summary>
  /// Sizes every per-channel BGM array; two channels let one track fade out while the next fades
  /// in.
  /// </summary>
  private const int SE_POLYPHONY_LIMIT = 2;

  static private SND_DEF_T[] m_snd_def = null;

  public enum BGM_LABEL {
    NONE         = -1,
    TITLE = 0,
    GARAGE,
    MAP_1,
    MAP_2,
    MAP_3,
    MAP_WANTED,
    MAP_GUERRILLA,
    MAP_DANGEROUS,
    BATTLE_STRONG,
    BATTLE_BOSS,
    BATTLE_WANTED,
    WIN,
    WIN_LOOP,
    WANTED_WIN,
    LEVEL_UP,
    LOSE,
    QUEST_CLEAR,

  } //BGM_LABEL

  public enum MENU_SE {
    OK = 0,
    NO,
    CLOSE,
    CURSOR,
    TATAKAU,
    EQUIP,
    FRIEND_START,
    FRIEND_FINISH,
    FRIEND_END,
    GATHA_ONE,
    GATHA_RENZOKU,
    GATHA_FINISH,
    BUY,
    SELL,
    HUYASU,
    HERASU,
    GOUSEI,
    KIRIHUDA_GOUSEI,
    TOKUGI_LV_UP,
    DOUBLE_C_ZIKKOU,
    DOUBLE_ENGINE_ZIKKOU,
    GENKAI_TOPPA,
    REAM_TYUUSYUTU,
    ANA_KAIZOU,
    HAKI,
    SUBETE_HAZUSU,
    MATOMETE_ADD,
    KEIZOKU,
    MONEY,
    REGISTER,
    HENKYAKU,
    PLAY_JUNBI,
    QUEST_STORY,
	QUEST_TANSAKU,
    QUEST_WANTED,
    QUEST_GUERRILLA,
    QUEST_DANGEROUS,
    QUEST_DEPARTURES,
    WANTED_TOUBATU,
    DATA_HIKITUGI,
    NENRYOU_REPAIR,
    CHARA_HAZUSU,
    CAHRA_HENKOU,
    KURUMA_HAZUSU,
    KURUMA_HENKOU,
    MENU_DEPARITURES,

    NONE,   //!< no sound
    NG   ,  //!< no

  } //MENU_SE

  //! SND_DEF の行番号 (PlaySE)
  public enum SND {
  } //SND
  class BGM_LIST {
    public BGM_LABEL	m_label;	//!< ラベル
    public string	m_fname ;	//!< ファイル名
    public Vector2	m_loop_point;	//!< ループポイント (X:ループスタート,Y:ループエンド(-1なら最後まで)
    public BGM_LIST(BGM_LABEL label, string fname, Vector2 loop_point) {
      m_label = label;
      m_fname = fname;
      m_loop_point = loop_point;

    } //BGM_LIST
  } //BGM_LIST
 

  /// <summary>
  /// A loop end of -1 turns off the loop jump in Update, so the clip follows AudioSource.loop
  /// alone.
  /// </summary>
  static private Vector2 LOOP_NONE = new Vector2(0, -1);

  /// <summary>
  /// Looked up by label in PlayBGM and by file name in PlaySub1. Loop points are in seconds; for
  /// example, TITLE jumps from 59.560 back to 9.788.
  /// </summary>
  static private BGM_LIST[] m_bgmList = new BGM_LIST[] {
    //!< BGM
    new BGM_LIST(BGM_LABEL.TITLE,             "SND_BGM_01_opening",       new Vector2(9.788f, 59.560f)),
    new BGM_LIST(BGM_LABEL.GARAGE,            "SND_BGM_02_garage",        new Vector2(1.911f, 59.376f)),
    new BGM_LIST(BGM_LABEL.MAP_1,             "SND_BGM_03_map01",         new Vector2(6.335f, 71.421f)),
    new BGM_LIST(BGM_LABEL.MAP_2,             "SND_BGM_04_map02",         new Vector2(2.182f, 54.546f)),
    new BGM_LIST(BGM_LABEL.MAP_3,             "SND_BGM_05_map03",         new Vector2(13.736f, 95.998f)),
    new BGM_LIST(BGM_LABEL.MAP_WANTED,        "SND_BGM_06_wantedmap",     new Vector2(3.230f, 37.516f)),
    new BGM_LIST(BGM_LABEL.MAP_GUERRILLA,     "SND_BGM_07_guerrillamap",  new Vector2(0.550f, 79.610f)),
    new BGM_LIST(BGM_LABEL.MAP_DANGEROUS,     "SND_BGM_08_dangerousmap",  new Vector2(1.330f, 109.33f)),
    new BGM_LIST(BGM_LABEL.BATTLE_STRONG,     "SND_BGM_09_enemy",         new Vector2(0.696f, 54.889f)),
    new BGM_LIST(BGM_LABEL.BATTLE_BOSS,       "SND_BGM_10_boss",          new Vector2(2.350f, 67.910f)),
    new BGM_LIST(BGM_LABEL.BATTLE_WANTED,     "SND_BGM_11_wanted",        new Vector2(10.885f,78.085f)),
    new BGM_LIST(BGM_LABEL.WIN,               "SND_BGM_12_win1",          LOOP_NONE), 
    new BGM_LIST(BGM_LABEL.WIN_LOOP,          "SND_BGM_13_win2",          new Vector2(1.166f, 38.465f)),
    new BGM_LIST(BGM_LABEL.WANTED_WIN,        "SND_BGM_14_wantedwin",     LOOP_NONE), 
    new BGM_LIST(BGM_LABEL.LEVEL_UP,          "SND_BGM_15_levelup",       LOOP_NONE), 
    new BGM_LIST(BGM_LABEL.LOSE,              "SND_BGM_16_zenmetsu",      new Vector2(0.000f, 32.003f)),
    new BGM_LIST(BGM_LABEL.QUEST_CLEAR,       "SND_BGM_13_questclear",     LOOP_NONE), 
  }; //BGM_LIST

  static private AudioSource[]	m_asrc   = new AudioSource[SE_POLYPHONY_LIMIT];
  static private float		m_bgmVolume = 1.0f;		//!< BGMの音量
  static private float[]	m_fadeVolume = new float[SE_POLYPHONY_LIMIT];	//!< フェード用の音量
  static private Vector2[]	m_loopPoint = new Vector2[SE_POLYPHONY_LIMIT];
  static private BGM_LABEL[]	m_playList = new BGM_LABEL[SE_POLYPHONY_LIMIT];	//!< 再生中のリスト
  /// <summary>
  /// Set when a fade or the BGM volume changes; Update writes channel volumes only on those frames.
  /// </summary>
  static private bool		m_change = false;		//!< 変更の必要性

  static private int		m_fadeCh = -1;		//!< フェードアウト中
  static private int		m_fadeinCh = -1;	//!< フェードイン中
  /// <summary>
  /// Channel of the latest PlayBGM(label) start, read by GetPlayBGM; -1 when there is none.
  /// </summary>
  static private int		m_firstCh = -1;
  static private float      m_volume = 1.0f;    //!< SEの音量


  public override void _Awake() {
    // The table is static and is loaded only once; later awakenings only reset the channels.
    if (m_snd_def == null) {
      string text = UT.Load<TextAsset>("xls/data/SND_DEF").text;
      JsonDataBindingImpl<SND_DEF_T> mgr = new JsonDataBindingImpl<SND_DEF_T>(text);
      m_snd_def = mgr.Data;
    }

    // BGMの確保
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      AudioSource a = m_asrc[i];
      // Sources are created disabled and are enabled by PlaySub1 once a clip loads.
      if (a == null) {
        a = gameObject.AddComponent<AudioSource>();
        a.enabled = false;
        m_asrc[i] = a;

      }
      m_fadeVolume[i] = 1.0f;
      m_loopPoint[i] = LOOP_NONE;
      m_playList[i] = BGM_LABEL.NONE;
      m_firstCh = -1;
    }

    Binding.cktlInit(6422528, 16, "outputSpkg_mm", false);
    Binding.cktlLoadGroup(41);

    Binding.cktlLoadGroup(43);

  } //_Awake

  //! 更新
  void Update() {

    //! BGMチャンネルのフェード処理
    if (m_fadeCh != -1) {
      int i = m_fadeCh;
      // フェードアウト中
      m_fadeVolume[i] -= 0.05f;
      if (m_fadeVolume[i] <= 0) {
        m_fadeVolume[i] = 0.0f;
        m_playList[i] = BGM_LABEL.NONE;
        StopBGM(i);
        m_fadeCh = -1;
      }
      m_change = true;
    }
    if (m_fadeinCh != -1) {
      int i = m_fadeinCh;
      // フェードイン中
      m_fadeVolume[i] += 0.1f;
      if (m_fadeVolume[i] >= 1.0f) {
        m_fadeVolume[i] = 1.0f;
        m_fadeinCh = -1;
      }
      m_change = true;
    }

    //! 変更を反映
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      AudioSource a = m_asrc[i];
      if (a != null) {
        // ループ再生
        if (a.loop) {
          float loop_end = m_loopPoint[i].y;
          // Example MAP_1: once the play time reaches 71.421 s, it is set back to 6.335 s.
          if (loop_end != -1) {
            if (a.time >= loop_end) {
              a.time = m_loopPoint[i].x;
            }
          }
        }
        if (m_change) {
          // The final volume is half of BGM volume times fade volume, for example 0.8 × 0.5 × 0.5
          // = 0.2.
          a.volume = m_bgmVolume * m_fadeVolume[i] * 0.5f;
        }
      }
    }
    m_change = false;
  } //Update()

  //! 再生
  static private int PlaySub1(int ch, string name, bool bLoop = true, float time = 0) {
    string path = "sound/bgm/" + name;
    int ret = -1;
    // ch -1 means the first channel with no clip. The loop stops at the first empty candidate even
    // if the clip fails to load, and the method then returns -1.
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      if (i == ch || ch == -1) {
        AudioSource a = m_asrc[i];
        if (a != null) {
          // 再生
          if (a.clip == null) {
            AudioClip clip = UT.Load<AudioClip>(path);
            if (clip != null) {
              a.enabled = true;
              a.loop = bLoop;
              a.clip = clip;
              a.Play();
              // The start time is set after Play. Fade is reset to 1 here, and the caller lowers
              // it for a fade-in.
              a.time = time;
              m_fadeVolume[i] = 1.0f;
              m_loopPoint[i] = LOOP_NONE;
              // Loop points come from the entry with the same file name; unknown names keep
              // LOOP_NONE.
              for (int j = 0, j_max = m_bgmList.Length; j < j_max; j++) {
                if (m_bgmList[j].m_fname == name) {
                  m_loopPoint[i] = m_bgmList[j].m_loop_point;
                  break;
                }
              }
              m_change = true;
              ret = i;
            }
            break;
          }
        }
      }
    }
    return ret;
  }

  //! 再生
  static public void PlayBGM(string name, bool bLoop = true) {
    PlayBGM(name, bLoop, 0);
  }

  //! 再生
  static public bool PlayBGM(BGM_LABEL label, bool bLoop = true, float time = 0) {
    for (int i = 0, cou = m_bgmList.Length; i < cou; i++) {
      if (m_bgmList[i].m_label == label) {
        {
          bool bFind = false;
          // A label already playing on either channel is not restarted, and the call returns
          // false.
          for (int j = 0, j_max = m_playList.Length; j < j_max; j++) {
            if (m_playList[j] == label) {
              bFind = true;
              break;
            }
          }
          // まだ鳴らしていないのなら鳴らす
          if (!bFind) {
            int ch = PlayBGM(m_bgmList[i].m_fname, bLoop, time);
            if (ch != -1) {
              m_playList[ch] = label;
              m_firstCh = ch;
              return true;
            }
          }
          break;
        }
      }
    }
    return false;
  } //PlayBGM()

  //! 再生
  //  @return チャンネル
  static private int PlayBGM(string name, bool bLoop = true, float time = 0) {
    int ch = -1;
    // A channel still fading out is stopped at once so a channel is free for the new track.
    if (m_fadeCh != -1) {
      m_fadeVolume[m_fadeCh] = 0.0f;
      StopBGM(m_fadeCh);
      m_fadeCh = -1;
    }
    // The last occupied channel becomes the fade-out channel, and the last empty one becomes the
    // fade-in channel.
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      AudioSource a = m_asrc[i];

      if (a != null) {
        // 再生中
        if (a.clip != null) {
          m_fadeCh = i;
        } else {
          m_fadeinCh = i;
        }
      }
    }
    // When nothing is playing, the track starts on the first free channel at full volume from time
    // 0, and time is ignored.
    if (m_fadeCh == -1) {
      m_fadeinCh = -1;
      ch = PlaySub1(-1, name, bLoop, 0);
    } else {
      if (m_fadeinCh != -1) {
        // フェードイン
        ch = PlaySub1(m_fadeinCh, name, bLoop, time);
        m_fadeVolume[m_fadeinCh] = 0;
      }
    }
    return ch;
  } //PlayBGM()


  //! 終了判定
  //  @param[in] ch  チャンネル(-1:全チャンネル)
  //  @retval true:再生中 false:停止
  static public bool IsPlayBGM(int ch = -1) {
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      if (i == ch || ch == -1) {
        AudioSource a = m_asrc[i];
        if (a != null) {
          if (a.clip != null) {
            if (a.isPlaying) {
              return true;
            }
          }
        }
      }
    }
    return false;
  } //IsPlayBGM()


  //! 停止
  //  @param[in] ch  チャンネル(-1:全チャンネル)
  static public void StopBGM(int ch = -1) {
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      if (i == ch || ch == -1) {
        AudioSource a = m_asrc[i];
        if (a != null) {
          // 再生中
          if (a.clip != null) {
            a.Stop();
            a.clip = null;

          }
        }
        // Labels and m_firstCh are cleared even for channels that had no clip.
        m_playList[i] = BGM_LABEL.NONE;
        if (i == m_firstCh) {
          m_firstCh = -1;
        }
      }
    }
  } //StopBGM()
  //! 再生中のBGMを取得
  //  @retval BGM_LABEL ラベル
  static public BGM_LABEL GetPlayBGM() {
    if (m_firstCh != -1) {
      return m_playList[m_firstCh];
    }
    return BGM_LABEL.NONE;
  }

  //! ポーズ
  //  @param[in] ch   チャンネル(-1:全チャンネル)
  //  @param[in] flag ポーズ
  static public void PauseBGM(int ch, bool flag) {
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      if (i == ch || ch == -1) {
        AudioSource a = m_asrc[i];
        if (a != null) {
          // 再生中
          if (a.clip != null) {
            if (flag) {
              if (a.isPlaying) {
                a.Pause();
              }
            } else {
              if (!a.isPlaying) {
                a.Play();
              }
            }
          }
        }
      }
    }
  } //PauseBGM()

  //! ボリューム設定
  //  @param[in] volume ボリューム
  static public void SetVolumeBGM(float volume) {
    m_bgmVolume = volume;
    m_change = true;
  } //SetVolumeBGM()
  static public float GetVolumeBGM() {
    return m_bgmVolume;
  } //GetVolumeBGM

  //! 再生位置取得
  //  @param[in] ch  チャンネル(-1:全チャンネル)
  //  @retval float  再生位置
  static public float GetTimeBGM(int ch = -1) {
    // With ch -1, returns the time of the lowest-numbered channel holding a clip, or 0 if there is
    // none.
    for (int i = 0, cou = m_asrc.Length; i < cou; i++) {
      if (i == ch || ch == -1) {
        AudioSource a = m_asrc[i];
        if (a != null) {
          if (a.clip != null) {
            return a.time;
          }
        }
      }
    }
    return 0;
  } //GetTimeBGM()

  static public int RawPlaySE(SPKG_L se_id) {
    int ret_val = -1;
    // A volume of 0 or less plays nothing and returns -1. Otherwise the volume is scaled from 127:
    // 0.5 gives (int)63.5 = 63.
    if (m_volume > 0) {
      ret_val = Binding.cktlStartSequence((int)se_id, 127, 0);
      if (ret_val != -1) {
        Binding.cktlChangeVolume(ret_val, (int)(127 * m_volume));
      }
    }

    Debug.Log("RawPlaySE: " + ret_val);
    return ret_val;
  }//RawPlaySE()

  static public int PlaySE(SoundManager.SND se_id) {
    return PlaySE((int)se_id);
  }

  static public int PlaySE(int se_id) {
    // se_id is a row index into SND_DEF. D_SND_NONE rows play nothing, and any other original must
    // be an SPKG_L member name or Enum.Parse throws.
    SND_DEF_T def = m_snd_def[se_id];
    Debug.Log(def.comment);

    if (def.original == "D_SND_NONE") {
      return -1;
    }

    SPKG_L spkg = (SPKG_L)System.Enum.Parse(typeof(SPKG_L), def.original);
    return RawPlaySE(spkg);
  } //PlaySE()


  static public int PlayMenuSE(MENU_SE se_id) {
    SPKG_L spkg = (SPKG_L)0;
    // Only NO and NG have their own sounds; every other value, NONE included, plays the OK sound.
    switch (se_id) {
    case MENU_SE.OK:
    default:
      spkg = SPKG_L.SND_SE_OK;
      break;
    case MENU_SE.NO:
      spkg = SPKG_L.SND_SE_NO;
      break;
    case MENU_SE.NG:
      spkg = SPKG_L.SND_SE_NG;
      break;
    }
    if (spkg != 0) {
      return RawPlaySE(spkg);
    }
    return -1;
  }//PlayMenuSE()
  //! SEの停止
  //  @param[in] sequenceNumber -1の場合は、全て停止。他は指定シーケンスの停止
  static public void StopSE(int sequenceNumber = -1) {
    if (sequenceNumber == -1) {
      Binding.cktlStopAllSequence();
    } else {
      Binding.cktlStopSequence(sequenceNumber, 0);
    }
  } //StopSE()
  //! SEの中断
  //  @param[in] sequenceNumber シーケンスナンバー
  static public void PauseSE(int sequenceNumber, bool status) {
    Binding.cktlPauseSequence(sequenceNumber);
  } //PauseSE()

  //! SEの音量設定
  //  @param[in] volume 音量
  static public void SetVolumeSE(float volume) {
    // Only read by RawPlaySE, so it affects effects started later, not those already playing.
    m_volume = volume;
  } //SetVolumeSE()

  //! SEの音量取得
  //  @retval 音量
  static public float GetVolumeSE() {
    return m_volume;
  } //GetVolumeSE()

  //! プレイヤー情報の取得(ベンチ用)
  public static int GetPlayerInfo(int kind) {
    return Binding.cktlGetPlayerInfo(kind, 2);
  } //GetPlayerInfo

} //SoundManager
