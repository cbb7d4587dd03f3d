/*
 * Shared colour constants: opaque white as the default tint and opaque mid-grey.
 */
using UnityEngine;

namespace Game
{
    public class ColorConst
    {
        public static readonly Color DefaultColor = new Color(1f, 1f, 1f, 1f);
        public static readonly Color GreyColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    }
}
