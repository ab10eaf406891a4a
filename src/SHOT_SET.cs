/// <summary>
/// Holds integer ids for program, effects, camera and related entries, a float hit_rand, a name and
/// two multi-effect flags. set overwrites every field from another instance, sharing its name
/// string, which is harmless because strings are immutable.
/// </summary>
public class SHOT_SET {
	public int prog;
	public int efm;
	public int efg;
	public int efg2;
	public int efg3;
	public int efh;
	public int time_arg;
	public float hit_rand;
	public int cam;
	public string name;
	// マルチショットなエフェクトが非エフェクトが、エフェクトを出す前に判断している。
	// 何シーンエフェクトが登録されているかで、マルチショットとの判断基準。
	// IsSimpleSceneでリソースを見て判定しても良いが、リソースをしっかり読み込むので、
	// エフェクトに情報を持たせる。
    public bool multi_shot_eff;
	public bool multi_hit_eff;
	public int pcm;
	public int banm;

    public void set( SHOT_SET a ){
        prog = a.prog;
        efm = a.efm;
        efg = a.efg;
		efg2 = a.efg2;
		efg3 = a.efg3;
		efh = a.efh;
		time_arg = a.time_arg;
		hit_rand = a.hit_rand;
		cam = a.cam;
		name = a.name;
		multi_shot_eff = a.multi_shot_eff;
		multi_hit_eff = a.multi_hit_eff;
		pcm = a.pcm;
		banm = a.banm;
	}
}
