// Stand-in for NGUI's example inventory types (InvEquipment, InvDatabase, InvGameItem,
// InvBaseItem), used by the NGUI sample components only.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public int id16;
	public int minItemLevel = 1, maxItemLevel = 50;
	public string name;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Magical, Legendary, _LastDoNotUse }
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	readonly int m_id;
	readonly InvBaseItem m_base;
	public InvGameItem(int id, InvBaseItem bi) { m_id = id; m_base = bi; }
	public InvBaseItem baseItem { get { return m_base; } }
}

public class InvDatabase : MonoBehaviour
{
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }
	public static InvBaseItem FindByID(int id32)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == (id32 >> 16))
				foreach (InvBaseItem item in db.items) if (item.id16 == (id32 & 0xFFFF)) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly List<InvGameItem> m_items = new List<InvGameItem>();
	/// <summary>
	/// Appends the item and always returns null, unlike NGUI's Equip, which fills the item's slot
	/// and returns the item it replaced.
	/// </summary>
	public InvGameItem Equip(InvGameItem item) { m_items.Add(item); return null; }
}
