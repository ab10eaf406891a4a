/// <summary>
/// Pairs a node name with a table index and fills tables by walking every active Transform under a
/// parent, the parent included. Each table-filling method matches node names against the list and
/// stores something at the entry's index: a wrapper, a GameObject, a TextureNum or a Text.
/// SetTexture instead applies one texture to every matching node. Callers must size tbl so that it
/// covers every m_idx in the list.
/// </summary>
class FindList {

	public int m_idx;
	public string m_name;

	public FindList(int idx, string name) {
		m_idx = idx;
		m_name = name;
	}

	/// <summary>
	/// Leaves m_idx at 0; SetTexture ignores the index.
	/// </summary>
	public FindList(string name) {
		m_idx = 0;
		m_name = name;
	}

	static public void Set(GameObject2 parent, ref GameObject2 [] tbl, params FindList [] list) {
		int max = list.Length;
		UnityEngine.Transform [] list_tra = parent.m_obj.GetComponentsInChildren<UnityEngine.Transform>();
		foreach (UnityEngine.Transform tra in list_tra) {
			string name = tra.gameObject.name;
			for (int i = 0 ; i < max ; ++i) {
				FindList fl = list[i];
				// A filled slot is skipped, so the first matching node in hierarchy order wins,
				// and entries already filled before the call are kept. Two entries that share a
				// name take successive nodes with that name.
				if (tbl[fl.m_idx] == null && fl.m_name == name) {
					tbl[fl.m_idx] = new GameObject2(tra.gameObject);
					break;
				}
			}
		}
	}

	static public void Set(GameObject2 parent, ref UnityEngine.GameObject [] tbl, params FindList [] list) {
		int max = list.Length;
		// Tracks progress per list entry rather than per table slot, so existing table contents
		// are overwritten and each entry takes the first matching node.
		bool [] f = new bool [max];
		UnityEngine.Transform [] list_tra = parent.m_obj.GetComponentsInChildren<UnityEngine.Transform>();
		foreach (UnityEngine.Transform tra in list_tra) {
			string name = tra.gameObject.name;
			for (int i = 0 ; i < max ; ++i) {
				FindList fl = list[i];
				if (f[i] == false && fl.m_name == name) {
					tbl[fl.m_idx] = tra.gameObject;
					f[i] = true;
					break;
				}
			}
		}
	}

	static public void SetTexture(GameObject2 parent, UnityEngine.Texture2D tex, params FindList [] list) {
		int max = list.Length;
		UnityEngine.Transform [] list_tra = parent.m_obj.GetComponentsInChildren<UnityEngine.Transform>();
		foreach (UnityEngine.Transform tra in list_tra) {
			string name = tra.gameObject.name;
			for (int i = 0 ; i < max ; ++i) {
				// Every node whose name appears in the list gets the texture, and no table is
				// involved.
				if (list[i].m_name == name) {
					UT.SetTexture(tra.gameObject, tex);
					break;
				}
			}
		}
	}

	static public void TextureNum(GameObject2 parent, ref TextureNum [] tbl, params FindList [] list) {
		int max = list.Length;
		UnityEngine.Transform [] list_tra = parent.m_obj.GetComponentsInChildren<UnityEngine.Transform>();
		foreach (UnityEngine.Transform tra in list_tra) {
			string name = tra.gameObject.name;
			for (int i = 0 ; i < max ; ++i) {
				FindList fl = list[i];
				if (tbl[fl.m_idx] == null && fl.m_name == name) {
					// If the lookup yields null, a later node with the same name can still fill
					// the slot.
					tbl[fl.m_idx] = new GameObject2(tra.gameObject).FindTextureNum();
					break;
				}
			}
		}
	}

	static public void Text(GameObject2 parent, ref Text [] tbl, params FindList [] list) {
		int max = list.Length;
		UnityEngine.Transform [] list_tra = parent.m_obj.GetComponentsInChildren<UnityEngine.Transform>();
		foreach (UnityEngine.Transform tra in list_tra) {
			string name = tra.gameObject.name;
			for (int i = 0 ; i < max ; ++i) {
				FindList fl = list[i];
				if (tbl[fl.m_idx] == null && fl.m_name == name) {
					// If FindText yields null, a later node with the same name can still fill the
					// slot.
					tbl[fl.m_idx] = new GameObject2(tra.gameObject).FindText();
					break;
				}
			}
		}
	}
}
