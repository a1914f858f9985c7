/*
 * Empty Manager subclass, giving Menu one scene-wide instance through Manager's lookup.
 */
using UnityEngine;

public class Menu : Manager<Menu> {	
	
}
