/*
 * Left and right snap directions, plus a member named NULL.
 */
using UnityEngine;
public enum SnapDirection { LEFT, RIGHT, NULL };
