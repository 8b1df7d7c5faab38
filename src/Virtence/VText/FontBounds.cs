/*
 * Serializable min and max X and Y extents, stored as four floats.
 */
using System;

namespace Virtence.VText
{
    [Serializable]
    public struct FontBounds
    {
        public float minX;
        public float maxX;
        public float minY;
        public float maxY;
    }
}
