/*
 * Static helpers that rework a Block's hierarchy in place: StripComponents destroys curved mesh,
 * plane and pipe components on the block and its children, and ReplaceBuildings swaps children of
 * the block's BG child for loaded prefabs that keep their local position, rotation and scale.
 */
namespace Runner.InGame.BlockedStages
{
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

/// <summary>
/// 固定ブロックステージベースの古いブロックからランタイムのブロックにデータを変換する。
/// </summary>
public class RuntimeBlockConverter
{
	static readonly Dictionary<string, string> s_convertTable = new Dictionary<string, string>{
		{ "bldg1", "bldg1" },
		{ "bldg2", "bldg2" },
		{ "bldg3", "bldg3" },
		{ "bldg4", "bldg4" },
		{ "bldg5", "bldg5" },
		{ "bldg6", "bldg6" },
	};

	public static Block ConvertBlock(Block block) { return ConvertBlock(block, new List<MeshFilter>()); }

	public static GameObject LoadBuilding(string name) { return BGUtil.LoadBuilding(name); }

	public static Block ConvertBlock(Block block, List<MeshFilter> ms)
	{
		return null;
	}

	static void StripComponents(Block block)
	{
		DeleteComponent(block, typeof(CurvedMesh));
		DeleteComponent(block, typeof(CurvedPlane));
		DeleteComponent(block, typeof(CurvedPipe));
	}

	static void DeleteComponent(Block block, Type t)
	{
		foreach (Component c in block.GetComponentsInChildren(t))
		{
			// DestroyImmediate removes the component at once rather than at frame end, and also
			// works in edit mode.
			UnityEngine.Object.DestroyImmediate(c);
		}
		if (block.GetComponent(t))
		{
			UnityEngine.Object.DestroyImmediate(block.GetComponent(t));
		}
	}

	static void ReplaceBuildings(Block block)
	{
		// 建物の置き換え
		Transform bg = block.transform.Find("BG");
		if (!bg) return;

		// Children are copied into a list first, because reparenting and destroying while
		// enumerating the transform would change what is being iterated.
		var items = new List<Transform>();
		foreach (Transform building in bg)
		{
			items.Add(building);
		}
		foreach (Transform building in items)
		{
			// First pass replaces any child for which a background block of the same name loads.
			var replacement = BGUtil.LoadBGBlock(building.name);
			if (replacement)
			{
				replacement.transform.parent = building.parent;
				replacement.transform.localPosition = building.localPosition;
				replacement.transform.localRotation = building.localRotation;
				replacement.transform.localScale = building.localScale;
				UnityEngine.Object.DestroyImmediate(building.gameObject);
			}
		}

		// Destroyed Unity objects compare as false, so this drops children replaced in the first
		// pass and leaves the rest for the old-building table.
		items = items.Where (x => x).ToList();

		foreach (Transform building in items)
		{
			if (BGUtil.oldBuildingConvertTable.ContainsKey(building.name)) {
				var replacement = LoadBuilding(BGUtil.oldBuildingConvertTable[building.name]);
				replacement.transform.parent = building.transform.parent;
				replacement.transform.localPosition = building.transform.localPosition;
				replacement.transform.localRotation = building.transform.localRotation;
				replacement.transform.localScale = building.transform.localScale;
				UnityEngine.Object.DestroyImmediate(building.gameObject);
			}
		}

		// Set after both passes, so newly loaded prefabs also end up on the BG layer.
		bg.gameObject.SetLayerRecursively(LayerMask.NameToLayer("BG"));
	}
}
}
