using UnityEngine;

// A loot bag left in the world for the player to check.
public class LootItem : MonoBehaviour
{
	public CraftingIngredient[] whatToLoot;
}
