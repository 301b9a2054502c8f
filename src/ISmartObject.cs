/*
 * Base for grid occupants that react when a player head reaches their cell; UseMe's result tells
 * the player whether it may move there.
 */
using UnityEngine;

public abstract class ISmartObject : MonoBehaviour
{
    public abstract bool UseMe(Player thePlayer);
}
