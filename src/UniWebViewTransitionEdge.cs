/*
 * Transition edges; None is value zero and so the default.
 */
using UnityEngine;

public enum UniWebViewTransitionEdge {
    None,
    Top,
    Left,
    Bottom,
    Right
}
