/*
 * Delegate type receiving the loaded FairyGUI NTexture when loading completes.
 */
using UnityEngine;
using FairyGUI;

public delegate void LoadCompleteCallback(NTexture texture);
