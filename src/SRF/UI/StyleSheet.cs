/*
 * Asset mapping string keys to Style entries, with an optional parent sheet to fall back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SRF.UI
{
    /// <summary>
    /// Contains Style definitions that can be reused throughout UI.
    /// </summary>
    [Serializable]
    public class StyleSheet : ScriptableObject
    {
        [SerializeField]
        public StyleSheet Parent;
        /// <summary>
        /// _keys and _styles are parallel lists: the key at index i names the style at index i, so
        /// both must keep the same length and order.
        /// </summary>
        [SerializeField] private List<string> _keys = new List<string>();
        [SerializeField] private List<Style> _styles = new List<Style>();

        /// <summary>
        /// A missing key is looked up in Parent, and that call searches its own parents too, so the
        /// whole chain is walked; the result is null if no sheet has the key. With searchParent
        /// false, only this sheet is checked. A duplicated key resolves to its first index.
        /// </summary>
        public Style GetStyle(string key, bool searchParent = true)
        {
            var i = _keys.IndexOf(key);
            if (i < 0)
            {
                if (searchParent && Parent != null)
                {
                    return Parent.GetStyle(key);
                }

                return null;
            }
            return _styles[i];
        }
    }
}
