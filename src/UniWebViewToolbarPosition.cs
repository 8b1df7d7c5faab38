/*
 * Two toolbar placements; Top is value zero and so the default.
 */
using UnityEngine;

public enum UniWebViewToolbarPosition {
    Top,
    Bottom
}
