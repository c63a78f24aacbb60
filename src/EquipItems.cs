using UnityEngine;

/// <summary>
/// By adding one of these scripts to a game object, it will automatically generate the specified
/// items and equip them.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Ensure we have an equipment component
			var equipment = GetComponent<InvEquipment>();
			// An equipment component is added if there is none, so Equip always has a target.
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();

			// Random.Range with int bounds leaves out the maximum, so quality runs from 0 to 11.
			var maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				// Create an item
				var itemID = itemIDs[i];
				// IDs with no database entry are skipped without any error.
				var bi = InvDatabase.FindByID(itemID);

				if (bi != null)
				{
					// This will be the item we will equip
					var item = new InvGameItem(itemID, bi);
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

					// Item will be assigned a random level between its min and max level values
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Equip it
					equipment.Equip(item);
				}
			}
		}

		// The component removes itself after one pass. Items are equipped once, at Start.
		Destroy(this);
	}
}
