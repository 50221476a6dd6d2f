/*
 * Turns the OnMouseUpAsButton message into a call of onClick with itself.
 */
using System;
using UnityEngine;

public class MButton : MonoBehaviour
{
    public Action<MButton> onClick;

    void OnMouseUpAsButton()
    {
        if (onClick != null)
            onClick(this);
    }
}
