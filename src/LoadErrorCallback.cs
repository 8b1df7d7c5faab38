/*
 * Delegate type receiving an error message when a load fails.
 */
using UnityEngine;
using FairyGUI;
public delegate void LoadErrorCallback(string error);
