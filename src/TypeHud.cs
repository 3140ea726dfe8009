/*
 * Two directions, increasing or decreasing, for a HUD value.
 */
using UnityEngine;

public enum TypeHud
{
    Increasing,
    Decreasing,
}
