using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sample script showing how to create and equip a random item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Retrieve the list of the first database's items
		List<InvBaseItem> items = InvDatabase.list[0].items;

		// Make sure we actually have something before continuing
		if (items.Count == 0) return;

		var maxQuality = 12;

		// Randomly choose a base item
		var index = Random.Range(0, items.Count);
		var bi = items[index];

		// This will be the item we will equip
		var item = new InvGameItem(index, bi);
		// Quality runs from 0 to 11, since the maximum is left out.
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

		// Item will be assigned a random level between its min and max level values
		item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		// Equip it
		equipment.Equip(item);
	}
}
