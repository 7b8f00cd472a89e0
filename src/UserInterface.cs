/*
 * Keeps a stack of panels in which only the top one is meant to show. setPanelEnabled empties the
 * stack, setBasePanel pushes a panel and shows it, goToPanel hides the top and pushes, and
 * backToPanel hides and pops the top, then shows the panel below. changeScreen hides every screen,
 * opens the title screen on the panel chosen by defaultScreen, shows the requested screen, and
 * then runs both callbacks in order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserInterface : CustomUnitySingleton<UserInterface>
{
	/// <summary>
	/// Indexed by ScreenName.
	/// </summary>
	public GameObject[] screens;
	/// <summary>
	/// The main menu and the garage, indexed by DataManager.defaultScreen.
	/// </summary>
	public GameObject[] titlePanels;
	public GameObject storePanel;
	public AudioListener audioListener;
	List<GameObject> panels = new List<GameObject>();

	GameObject topPanel
	{
		// An empty stack throws here, so goToPanel needs a base panel pushed first and backToPanel
		// needs at least two panels.
		get { return panels[panels.Count - 1]; }
	}

	public void setPanelEnabled()
	{
		panels.Clear();
	}

	public void setBasePanel(GameObject panel)
	{
		panels.Add(panel);
		panel.SetActive(true);
	}

	public void goToPanel(GameObject panel)
	{
		topPanel.SetActive(false);
		setBasePanel(panel);
	}

	public void backToPanel()
	{
		topPanel.SetActive(false);
		panels.RemoveAt(panels.Count - 1);
		topPanel.SetActive(true);
	}

	public bool isPanelActive(GameObject panel)
	{
		return topPanel == panel;
	}

	public void changeScreen(ScreenName screen, Action onStart, Action onComplete)
	{
		foreach (var item in screens)
			item.SetActive(false);
		if (screen == ScreenName.Titlescreen)
		{
			Utils.SetActive(titlePanels, true, DataManager.Instance.defaultScreen);
			// defaultScreen applies to one visit only; the next visit to the title screen opens
			// the main menu.
			DataManager.Instance.defaultScreen = 0;
		}
		screens[(int)screen].SetActive(true);
		if (onStart != null)
			onStart();
		if (onComplete != null)
			onComplete();
	}
}
