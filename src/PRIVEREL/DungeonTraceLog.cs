/*
 * Per-chip record holding a map position and two open flags.
 */
using UnityEngine;

namespace PRIVEREL {
    public class DungeonTraceLog
    {
        public int chipX;
        public int chipY;
		public bool isEventOpen;
        public bool isMinimapOpen;
    }
}
