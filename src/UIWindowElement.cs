/*
 * Groups target windows with an action, Show by default, and whether others are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIWindowElement{
	public bool hideOthers = true;
	public UIWindow.Action action = UIWindow.Action.Show;
	public List<GameObject> windows = new List<GameObject>();
}
