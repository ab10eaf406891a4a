/// <summary>
/// Pairs one animation id with four model ids and four matching off flags, all arrays sized four.
/// </summary>
public class BT_ATTACK {
	public int anim_id;
	public int[] model_id;
	public bool[] off;

	public BT_ATTACK(){
		model_id = new int[4];
		off = new bool[4];
	}
}
