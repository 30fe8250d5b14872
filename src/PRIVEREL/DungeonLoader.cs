// TODO(quest): shell for the whole-tree compile; the quest area writes the real class from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviVio;

namespace PRIVEREL
{
	public class DungeonLoader : SingletonMonoBehaviour<DungeonLoader>
	{
		public Transform rootTransform;
		public Transform rootTransformCharacter;
		public Transform rootTransformMinimap;
		public Vector3 minimapSize;
		public TiledMapProjectData projectData;
		public List<DungeonGimmick> gimmickObjects = new List<DungeonGimmick>();

		public IEnumerator Load(int areaId, int dungeonId, Difficulty difficulty, int fieldmapId, Action<TiledMapProjectData> onLoaded)
		{
			yield break;
		}

		public DungeonChip GetDungeonChip(int x, int y)
		{
			return null;
		}

		public DungeonMinimapChip GetDungeonMinimapChip(int x, int y)
		{
			return null;
		}

		public DungeonGimmick GetDungeonGimmick(int x, int y)
		{
			return null;
		}
	}
}
