// Stand-in for the HUD asset: the HUD shows while this behaviour is enabled.
using UnityEngine;

public class bl_HudManager : MonoBehaviour
{
}
