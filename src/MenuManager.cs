using UnityEngine;

/// <summary>
/// Shows one menu at a time; menus shown on top open over the current one.
/// </summary>
public class MenuManager : MonoBehaviour {

	public Menu currentMenu;

	public void ShowMenu(Menu menu) {
		if (currentMenu != null && currentMenu != menu)
			currentMenu.IsOpen = false;
		currentMenu = menu;
		menu.IsOpen = true;
	}

	public void ShowMenuOnTop(Menu menu) {
		menu.IsOpen = true;
	}

	public void TempShowMenu(Menu menu) {
		ShowMenuOnTop(menu);
	}

	public void CloseMenu(Menu menu) {
		menu.IsOpen = false;
		if (currentMenu == menu)
			currentMenu = null;
	}
}
