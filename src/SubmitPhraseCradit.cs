/*
 * Serializable three-member choice: heckYes, noThanks and none.
 */
using UnityEngine;

[System.Serializable]
public enum SubmitPhraseCradit 

{
   heckYes,
   noThanks,
   none,
}
