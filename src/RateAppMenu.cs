/*
 * Opens the store page, calls RemoveRate, then closes its own menu.
 */
using UnityEngine;
public class RateAppMenu : MonoBehaviour 
{
	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.puzzlegame");
		ProfileManager.RemoveRate();
		GetComponentInParent<MenuManager>().CloseMenu(GetComponent<Menu>());
	}
}
