using System.Collections.Generic;
using UnityEngine;

public class InventoryBackpack : MonoBehaviour
{
	private static InventoryBackpack _instance;
	public static InventoryBackpack Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<InventoryBackpack>();
			return _instance;
		}
	}

	// How many of each item type the player holds.
	public Dictionary<ItemType, int> itemsDictionary = new Dictionary<ItemType, int>();
}
