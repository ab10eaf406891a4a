/*
 * Keeps a list of distinct ints, checked with linear Contains calls, and sorts it lazily. Add
 * marks the list unsorted, and both enumerators sort once before handing out the list's own
 * enumerator.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds unique item ids. Sorting is deferred until enumeration and orders ids by the Id value of
/// GDCItemData.
/// </summary>
public class ZukanData : IEnumerable, IEnumerable<int>
{
	private List<int> items = new List<int>();
	private bool needsSort = false;
	
	public ZukanData() {
	}

	IEnumerator IEnumerable.GetEnumerator() {
		if (needsSort) {
			items.Sort((int x, int y)=>{ 
				return new GDCItemData(x).Id.CompareTo(new GDCItemData(y).Id);
			});
			
			needsSort = false;
		}
		
		return items.GetEnumerator();
	}
	
	public void Clear() {
		items.Clear();
	}
	
	public void AddRange(IEnumerable<int> data) {
		foreach(int a in data) {
			Add(a);
		}
	}
	
	/// <summary>
	/// Returns true when the id was already present and nothing changed, and false when it was
	/// added.
	/// </summary>
	public bool Add(int id) {
		if (items.Contains(id)) {
			return true;
		}
		
		items.Add(id);
		needsSort = true;
		
		return false;
	}

	public bool Test(int a) {
		return items.Contains(a);
	}
	
	public ZukanData Clone() {
		// AddRange flags the copy for sorting, so it sorts on its first enumeration.
		ZukanData zdat = new ZukanData();
		zdat.Clear();
		zdat.AddRange(items);
		return zdat;
	}
	
	#region IEnumerable<int> の実装
	
	public IEnumerator<int> GetEnumerator()
	{
		if (needsSort) {
			items.Sort((int x, int y)=>{
				return new GDCItemData(x).Id.CompareTo(new GDCItemData(y).Id);
			});
			
			needsSort = false;
		}
		
		return items.GetEnumerator();
	}
	
	#endregion

}
