/*
 * Turns a dungeon's Tiled JSON map into scene objects. Load walks the chip, gimmick and value
 * layers cell by cell in row-major order, copies a scene template for each non-empty cell, and
 * stores the copies in flat arrays indexed like the layers. The lookups map (x, y) back to that
 * same index, so they answer for the map most recently loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalviVio;
using Newtonsoft.Json;

namespace PRIVEREL
{
	/// <summary>
	/// Loads the Tiled map of a dungeon (Resources "DungeonMap/map_{fieldmapId:000}") and builds
	/// its chips and gimmicks under the scrolling root (chip (x, y) at (x * 640, -y * 640)) and
	/// its minimap cells under the minimap root. The character root is not scrolled.
	/// </summary>
	public class DungeonLoader : SingletonMonoBehaviour<DungeonLoader>
	{
		/// <summary>
		/// Chips and gimmicks both use this step, so a gimmick sits exactly on its chip; minimap
		/// cells use _minimapSize instead.
		/// </summary>
		public const float ChipSize = 640f;

		[SerializeField] private Transform _rootTransform;
		[SerializeField] private Transform _rootTransformCharacter;
		[SerializeField] private Transform _rootTransformMinimap;
		[SerializeField] private Vector3 _minimapSize = new Vector3(32f, 32f, 0f);

		// Inactive templates in the scene, copied per chip.
		[SerializeField] private DungeonChip _chipTemplate;
		[SerializeField] private DungeonGimmick _gimmickTemplate;
		[SerializeField] private DungeonMinimapChip _minimapChipTemplate;

		private TiledMapProjectData _projectData;
		/// <summary>
		/// Load sizes this to width * height; a cell with no corridor stays null, and so does its
		/// minimap entry.
		/// </summary>
		private DungeonChip[] _chips = new DungeonChip[0];
		private DungeonMinimapChip[] _minimapChips = new DungeonMinimapChip[0];
		private List<DungeonGimmick> _gimmickObjects = new List<DungeonGimmick>();

		public Transform rootTransform { get { return _rootTransform; } }
		public Transform rootTransformCharacter { get { return _rootTransformCharacter; } }
		public Transform rootTransformMinimap { get { return _rootTransformMinimap; } }
		public Vector3 minimapSize { get { return _minimapSize; } }
		public TiledMapProjectData projectData { get { return _projectData; } }
		public List<DungeonGimmick> gimmickObjects { get { return _gimmickObjects; } }

		public IEnumerator Load(int areaId, int dungeonId, Difficulty difficulty, int fieldmapId, Action<TiledMapProjectData> onLoaded)
		{
			TextAsset textAsset = Resources.Load<TextAsset>(string.Format("DungeonMap/map_{0:000}", fieldmapId));
			_projectData = JsonConvert.DeserializeObject<TiledMapProjectData>(textAsset.text);
			TiledMapLayerData chipLayer = _projectData.GetTiledMapLayerData("chip");
			TiledMapLayerData gimmickLayer = _projectData.GetTiledMapLayerData("gimmick");
			TiledMapLayerData valueLayer = _projectData.GetTiledMapLayerData("value");

			int width = _projectData.width;
			_chips = new DungeonChip[width * _projectData.height];
			_minimapChips = new DungeonMinimapChip[_chips.Length];
			_gimmickObjects.Clear();
			// Cell i is x = i % width, y = i / width; with width 10, i = 23 gives (3, 2).
			for (int i = 0; i < _chips.Length; i++)
			{
				int x = i % width;
				int y = i / width;
				var chipId = (DungeonChipId)chipLayer.data[i];
				if (chipId == DungeonChipId.None)
				{
					continue;
				}
				_chips[i] = Create(_chipTemplate, _rootTransform, x * ChipSize, y * ChipSize);
				_chips[i].chipId = chipId;
				_chips[i].chipX = x;
				_chips[i].chipY = y;
				_minimapChips[i] = Create(_minimapChipTemplate, _rootTransformMinimap, x * _minimapSize.x, y * _minimapSize.y);

				var gimmickId = (DungeonChipId)gimmickLayer.data[i];
				// Only ids strictly between the two offsets become gimmicks; any other
				// gimmick-layer value is passed over.
				if (gimmickId > DungeonChipId.GimmickOffset && gimmickId < DungeonChipId.TmpOffset)
				{
					// Without a value layer every value is 0. Otherwise it is the tile minus
					// EventValueOffset, clamped at 0, so a tile below the offset also gives 0.
					int value = valueLayer == null ? 0 : System.Math.Max(0, valueLayer.data[i] - (int)DungeonChipId.EventValueOffset);
					var gimmick = Create(_gimmickTemplate, _rootTransform, x * ChipSize, y * ChipSize);
					gimmick.Setup(gimmickId, x, y, value);
					_gimmickObjects.Add(gimmick);
				}
			}
			// onLoaded runs one frame after the objects are built.
			yield return null;
			onLoaded(_projectData);
		}

		private T Create<T>(T template, Transform parent, float x, float y) where T : Component
		{
			// Each copy is switched on because the templates are inactive. SetParent with false
			// keeps local values, then y is negated so map rows run downward: chip (2, 3) lands at
			// (1280, -1920).
			T copy = Instantiate(template);
			copy.gameObject.SetActive(true);
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = new Vector3(x, -y, 0f);
			return copy;
		}

		private int Index(int x, int y)
		{
			// Row-major like the layers, so any coordinate off the map gives -1, which the lookups
			// turn into null.
			return (x < 0 || y < 0 || x >= _projectData.width || y >= _projectData.height) ? -1 : y * _projectData.width + x;
		}

		/// <summary>
		/// The corridor chip at (x, y), or null outside the map or on an empty chip.
		/// </summary>
		public DungeonChip GetDungeonChip(int x, int y)
		{
			int i = Index(x, y);
			return i < 0 ? null : _chips[i];
		}

		public DungeonMinimapChip GetDungeonMinimapChip(int x, int y)
		{
			int i = Index(x, y);
			return i < 0 ? null : _minimapChips[i];
		}

		/// <summary>
		/// The gimmick at (x, y), or null when there is none.
		/// </summary>
		public DungeonGimmick GetDungeonGimmick(int x, int y)
		{
			// A linear search that returns the first gimmick stored with these coordinates.
			return _gimmickObjects.Find(g => g.chipX == x && g.chipY == y);
		}
	}
}
