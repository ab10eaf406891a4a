/// <summary>
/// モンスターSEデータ。
/// </summary>
public class MonsAnimeSeData
{

    /// <summary>
    /// Every miss returns this same shared instance, so changing it would affect every later miss.
    /// </summary>
    private static MonsAnimeSeData m_null = new MonsAnimeSeData();


    public ushort modelNo = 0;

    /// <summary>
    /// モデルが行うアニメーション番号。モデル内部で指定している番号ではなく、DATA.GetModelAnimeNo()で取得出来る値。
    /// </summary>
    public ushort animNo = 0;

    public ConstValuePaser<int> selabel;

    /// <summary>
    /// modelNo 0 marks the empty result, so a table entry with modelNo 0 cannot be told apart from
    /// a miss.
    /// </summary>
    public bool IsNull() { return (modelNo == 0); }

    /// <summary>
    /// 指定したモデルの指定したアニメーション時に、再生するSEデータを検索して取得。
    /// </summary>
    /// <param name="modelNo">m_pModel[ i ].model_no で取得する値。</param>
    /// <param name="animeNo">DATA.GetModelAnimeNo() で取得する値。</param>
    /// <returns></returns>
    public static MonsAnimeSeData GetSe(int modelNo, int animeNo)
    {
        // Linear scan in which the first matching entry wins if a model and animation pair appears
        // twice.
        for (int i = 0; i < mm4.MONS_ANIM_SE_DATA.Length; ++i)
        {
            MonsAnimeSeData se = mm4.MONS_ANIM_SE_DATA[i];

            if (se.modelNo == modelNo && se.animNo == animeNo)
            {
                return se;
            }
        }

        return m_null;
    }
}
