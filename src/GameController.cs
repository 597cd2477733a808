using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's hub: holds the player, its data, the win and lose screens and the story targets,
/// and hands loot to the backpack and the loot journal.
/// </summary>
public class GameController : MonoBehaviour
{
	private static GameController _instance;
	public static GameController Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<GameController>();
			return _instance;
		}
	}

	public PlayerController playerController;
	public PlayerData playerData;

	public GameObject ScreenWin;
	public GameObject ScreenLose;
	public GameObject joystick; // on-screen joystick

	public Transform[] historyTransforms;
	public int historyTransformIndex;
	public Transform raptorTransform;

	public LootJournal lootJournal;

	public void HideJOY ()
	{
		joystick.SetActive(false);
	}

	public void LootTheItem (ItemType type, int count)
	{
		Dictionary<ItemType, int> items = InventoryBackpack.Instance.itemsDictionary;
		int held;
		items.TryGetValue(type, out held);
		items[type] = held + count;

		lootJournal.AddText(type + " x" + count, true);
	}
}
