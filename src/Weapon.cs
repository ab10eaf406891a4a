/// <summary>
/// Loads a numbered weapon model, with 12 becoming chara/weapon/w0012 before UT.SFN, or wraps an
/// existing object. It then passes the nodes Attack1 to Attack9 to UT.SetRenderEnabled with false.
/// </summary>
public class Weapon : GameObject2 {

	public Weapon(int weapon_no) : base(UT.SFN("chara/weapon/w" + string.Format("{0:D4}", weapon_no))) {
		BodyInit();
	}

	public Weapon(UnityEngine.GameObject obj) : base(obj) {
		BodyInit();
	}

	void BodyInit() {
		string [] u = {
			"Attack1",
			"Attack2",
			"Attack3",
			"Attack4",
			"Attack5",
			"Attack6",
			"Attack7",
			"Attack8",
			"Attack9",
		};
		UT.SetRenderEnabled(m_obj, u, false);
	}

    public override void Delete() {
        base.Delete();
    }
}
