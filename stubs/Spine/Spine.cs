// Stand-in for the Spine runtime (namespaces Spine, Spine.Unity): the types the game's Spine
// fragments and resource managers name. No drawing (a renderer).
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class ExposedList<T> : List<T>
	{
	}

	public class EventData
	{
		public string name;
	}

	public class Event
	{
		public EventData Data;
		public float Time;
	}

	public class AtlasPage
	{
		public string name;
	}

	public class SkeletonData
	{
		public string name;
	}

	public class Skeleton
	{
		public SkeletonData Data;
	}

	public class AnimationState
	{
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
	}

	/// <summary>
	/// A skeleton shown in the UI: Initialize starts it from skeletonDataAsset.
	/// </summary>
	public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		public string startingAnimation;
		public bool startingLoop;

		public Skeleton Skeleton { get; private set; }

		public void Initialize(bool overwrite)
		{
			if (Skeleton == null || overwrite)
			{
				Skeleton = new Skeleton { Data = new SkeletonData { name = skeletonDataAsset != null ? skeletonDataAsset.name : null } };
			}
		}
	}
}
