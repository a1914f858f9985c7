/*
 * Adds no data or behaviour; the class only provides an attachable component type.
 */
using UnityEngine;

public class UIThemeGameObject : MonoBehaviour {

}
