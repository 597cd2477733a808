/*
 * Holds inspector-set arrays of weapon names, button images and texts, magazine counts and prices,
 * plus a money value; Open looks up the WeaponController on the FPSController object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{

	public string[] weaponName;
	public Image[] btnImg;
	public Text[] btnTxt;
	public Text[] btnTxt2;
	
	public int[] mags;
	public int[] price;

	public int money;

	
	public void Open()
	{
		WeaponController w = GameObject.Find("FPSController").GetComponent<WeaponController>();
	}
	
	public void GetShopPrefs()
	{
	}
	
	public void Buy(int id)
	{
	}
	
	private void UpdateBtn(int id)
	{
	}
}
