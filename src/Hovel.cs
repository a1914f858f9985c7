/*
 * Empty Manager subclass, giving Hovel one scene-wide instance through Manager's lookup.
 */
using UnityEngine;

public class Hovel : Manager<Hovel> {

}
