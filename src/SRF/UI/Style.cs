/*
 * Serializable set of a sprite and four state colors, each color white by default, with helpers to
 * duplicate one style or overwrite it from another.
 */
using System;
using UnityEngine;

namespace SRF.UI
{
    /// <summary>
    /// Style for a component
    /// </summary>
    [Serializable]
    public class Style
    {
        public Sprite Image;
        public Color ActiveColor = Color.white;
        public Color DisabledColor = Color.white;
        public Color HoverColor = Color.white;
        public Color NormalColor = Color.white;

        /// <summary>
        /// Shallow copy: the new Style shares the same Sprite reference, while the Color structs
        /// are copied by value.
        /// </summary>
        public Style Copy()
        {
            var style = new Style();
            style.CopyFrom(this);
            return style;
        }

        public void CopyFrom(Style style)
        {
            Image = style.Image;
            NormalColor = style.NormalColor;
            HoverColor = style.HoverColor;
            ActiveColor = style.ActiveColor;
            DisabledColor = style.DisabledColor;
        }
    }
}
