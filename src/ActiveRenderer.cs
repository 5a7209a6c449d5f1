/*
 * Holds a single public flag, isActive, as a component on a GameObject.
 */
using UnityEngine;

public class ActiveRenderer : MonoBehaviour
{
    public bool isActive;
}
