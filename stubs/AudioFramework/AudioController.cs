// Stand-in for the audio toolkit (namespace AudioFramework): every live AudioController adds its
// categories and items; playing an item gives an AudioObject, and the current music is kept.
// No sound is made (a device).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudioFramework
{
	public enum AudioPickSubItemMode
	{
		Disabled,
		Random,
		RandomNotSameTwice,
		Sequence,
		SequenceWithRandomStart,
		AllSimultaneously,
		TwoSimultaneously,
		StartLoopSequenceWithFirst,
		StartLoopSequenceWithRandom,
	}

	[Serializable]
	public class AudioItem
	{
		public enum LoopMode
		{
			DoNotLoop,
			LoopSubitem,
			LoopSequence,
			PlaySequenceAndLoopLast,
			IntroLoopOutroSequence,
		}

		public string Name;
		public LoopMode Loop;
		public AudioPickSubItemMode SubItemPickMode;
		public float Volume = 1f;
		public List<AudioClip> clips = new List<AudioClip>();
	}

	[Serializable]
	public class AudioCategory
	{
		public string Name;
		public float Volume = 1f;
		public List<AudioItem> AudioItems = new List<AudioItem>();
	}

	public class AudioObject
	{
		public AudioController controller;
		public string audioID;
		public float volume;
		public AudioItem audioItem;
		public AudioCategory category;
	}

	public class AudioController : MonoBehaviour
	{
		public List<AudioCategory> AudioCategories = new List<AudioCategory>();

		private static readonly List<AudioController> _controllers = new List<AudioController>();
		private static AudioObject _currentMusic;

		private void Awake()
		{
			_controllers.Add(this);
		}

		private void OnDestroy()
		{
			_controllers.Remove(this);
		}

		/// <summary>
		/// Music stops with the controller that played it.
		/// </summary>
		public static AudioObject GetCurrentMusic()
		{
			return _currentMusic != null && _currentMusic.controller != null ? _currentMusic : null;
		}

		public static AudioCategory GetCategory(string name)
		{
			foreach (AudioController controller in Live())
			{
				AudioCategory category = controller.AudioCategories.Find(x => x.Name == name);
				if (category != null)
				{
					return category;
				}
			}
			return null;
		}

		public static bool IsValidAudioID(string audioID)
		{
			return Play(audioID, false) != null;
		}

		public static AudioObject PlayMusic(string audioID, float volume = 1f)
		{
			AudioObject music = Play(audioID, true);
			if (music != null)
			{
				music.volume = volume;
				_currentMusic = music;
			}
			return music;
		}

		public static void StopMusic(float fadeOut = 0f)
		{
			// fadeOut is ignored in this stub: the music is dropped at once, whereas the toolkit
			// fades it out over that time.
			_currentMusic = null;
		}

		public static AudioObject Play(string audioID)
		{
			return Play(audioID, true);
		}

		public static AudioItem AddToCategory(AudioCategory category, AudioClip clip, string audioID)
		{
			AudioItem item = new AudioItem { Name = audioID };
			item.clips.Add(clip);
			category.AudioItems.Add(item);
			return item;
		}

		public void UnloadAllAudioClips()
		{
			AudioCategories.ForEach(c => c.AudioItems.ForEach(i => i.clips.Clear()));
		}

		private static List<AudioController> Live()
		{
			_controllers.RemoveAll(x => x == null);
			return _controllers;
		}

		private static AudioObject Play(string audioID, bool warn)
		{
			foreach (AudioController controller in Live())
			{
				foreach (AudioCategory category in controller.AudioCategories)
				{
					AudioItem item = category.AudioItems.Find(x => x.Name == audioID);
					if (item != null)
					{
						// Returns a description of the item to play; nothing is played or heard in
						// this stub.
						return new AudioObject { controller = controller, audioID = audioID, volume = item.Volume * category.Volume, audioItem = item, category = category };
					}
				}
			}
			if (warn)
			{
				Debug.LogWarning("Audio ID not found: " + audioID);
			}
			return null;
		}
	}
}
