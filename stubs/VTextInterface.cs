/*
 * Stand-in for the VText 3D text plug-in's component: it keeps the text it is told to render.
 */
using UnityEngine;

public class VTextInterface : MonoBehaviour
{
    public string RenderText;
}
