/*
 * Four team colors; without explicit values they number zero to three.
 */
using UnityEngine;

public enum TeamColor
{
    orange,
    green,
    blue,
    red
}
