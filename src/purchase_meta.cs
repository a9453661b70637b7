using UnityEngine;

/// <summary>
/// What a store button sells: how many items, for how many coins.
/// </summary>
public class purchase_meta : MonoBehaviour {
	public int number_of_items;
	public int price;
}
