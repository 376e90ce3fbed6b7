/*
 * Lists three button kinds; NotDefined comes first, so it is the enum's zero default.
 */
using UnityEngine;

public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next
}
