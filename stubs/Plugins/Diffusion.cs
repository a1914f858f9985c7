// Stand-in for the Diffusion sharing plug-in: only the component type that SocialManager holds.
using UnityEngine;

public class Diffusion : MonoBehaviour
{
}
