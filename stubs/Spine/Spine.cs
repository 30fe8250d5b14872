// Stand-in for the Spine runtime (namespaces Spine, Spine.Unity): the types the game's Spine
// fragments and resource managers name. No drawing (a renderer).
using System.Collections.Generic;
using System.Linq;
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
		public ExposedList<Animation> animations = new ExposedList<Animation>();

		public ExposedList<Animation> Animations
		{
			get { return animations; }
		}
	}

	/// <summary>
	/// A named animation: its length and its timelines (only event timelines are kept here).
	/// </summary>
	public class Animation
	{
		public string name;
		public float duration;
		public ExposedList<Timeline> timelines = new ExposedList<Timeline>();

		public string Name
		{
			get { return name; }
		}

		public ExposedList<Timeline> Timelines
		{
			get { return timelines; }
		}
	}

	public class EventTimeline : Timeline
	{
		public Event[] Events = new Event[0];

		public void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha)
		{
			foreach (Event e in Events)
			{
				if (lastTime < e.Time && e.Time <= time)
				{
					events.Add(e);
				}
			}
		}
	}

	public class AnimationStateData
	{
		public SkeletonData SkeletonData;
	}

	/// <summary>
	/// An animation playing on a track: its time since it started, and the time it ends at (its length).
	/// </summary>
	public class TrackEntry
	{
		public Animation animation;
		public bool loop;
		public float delay;
		public float time;
		public float endTime;
	}

	public class Skeleton
	{
		public SkeletonData Data;
	}

	/// <summary>
	/// Tracks of animations: set one now, queue one after the current, and advance them with time.
	/// </summary>
	public class AnimationState
	{
		public AnimationStateData Data;
		private readonly Dictionary<int, TrackEntry> current = new Dictionary<int, TrackEntry>();
		private readonly Dictionary<int, Queue<TrackEntry>> queued = new Dictionary<int, Queue<TrackEntry>>();

		public AnimationState(AnimationStateData data)
		{
			Data = data;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = NewEntry(animationName, loop, 0f);
			current[trackIndex] = entry;
			Queue(trackIndex).Clear();
			return entry;
		}

		/// <summary>
		/// Queues after the last entry of the track: delay is the last entry's time to start at;
		/// 0 or less starts it when the last entry ends (plus delay).
		/// </summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = 0 < Queue(trackIndex).Count ? Queue(trackIndex).Last() : GetCurrent(trackIndex);
			if (delay <= 0f)
			{
				delay = last != null ? delay + last.endTime : 0f;
			}
			TrackEntry entry = NewEntry(animationName, loop, delay);
			if (last == null)
			{
				current[trackIndex] = entry;
			}
			else
			{
				Queue(trackIndex).Enqueue(entry);
			}
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			return current.TryGetValue(trackIndex, out entry) ? entry : null;
		}

		public void Update(float delta)
		{
			foreach (int track in new List<int>(current.Keys))
			{
				TrackEntry entry = current[track];
				entry.time += delta;
				Queue<TrackEntry> next = Queue(track);
				if (0 < next.Count && next.Peek().delay <= entry.time)
				{
					TrackEntry following = next.Dequeue();
					following.time = entry.time - following.delay;
					current[track] = following;
				}
			}
		}

		private Queue<TrackEntry> Queue(int trackIndex)
		{
			Queue<TrackEntry> queue;
			if (!queued.TryGetValue(trackIndex, out queue))
			{
				queue = queued[trackIndex] = new Queue<TrackEntry>();
			}
			return queue;
		}

		private TrackEntry NewEntry(string animationName, bool loop, float delay)
		{
			Animation animation = Data.SkeletonData.animations.Find(x => x.name == animationName) ?? new Animation { name = animationName };
			return new TrackEntry { animation = animation, loop = loop, delay = delay, endTime = animation.duration };
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonDataAsset : ScriptableObject
	{
		/// <summary>
		/// The skeleton the asset holds; a blank one named after the asset until the host gives one.
		/// </summary>
		public SkeletonData skeletonData;

		/// <summary>
		/// The animations a blank skeleton gets (the host's table, as Animator.DefaultStateLengths).
		/// </summary>
		public static List<Animation> DefaultAnimations = new List<Animation>();

		public SkeletonData GetSkeletonData()
		{
			if (skeletonData == null)
			{
				skeletonData = new SkeletonData { name = name };
				skeletonData.animations.AddRange(DefaultAnimations);
			}
			return skeletonData;
		}
	}

	/// <summary>
	/// A skeleton in the world: Initialize starts it from skeletonDataAsset; its state advances each frame.
	/// </summary>
	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public float timeScale = 1f;
		public AnimationState state;
		/// <summary>
		/// The animation started on track 0 at Initialize (none if empty), looped if loop.
		/// </summary>
		[SerializeField] string _animationName;
		public bool loop;

		public void Initialize(bool overwrite)
		{
			if (state == null || overwrite)
			{
				SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : new SkeletonData();
				state = new AnimationState(new AnimationStateData { SkeletonData = data });
				if (!string.IsNullOrEmpty(_animationName))
				{
					state.SetAnimation(0, _animationName, loop);
				}
			}
		}

		private void Update()
		{
			if (state != null)
			{
				state.Update(Time.deltaTime * timeScale);
			}
		}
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
				Skeleton = new Skeleton { Data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData() : new SkeletonData() };
			}
		}
	}
}
