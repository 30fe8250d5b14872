using UnityEngine;
using CalviVio;
using AudioFramework;

namespace PRIVEREL
{
	/// <summary>
	/// サウンドマネージャ
	/// </summary>
	public partial class SoundManager :SingletonMonoBehaviour<SoundManager>
	{

		#region variable
		private bool isMuteBgm;
		private bool isMuteSe;
		private bool isMuteVoice;
        /// <summary>
        /// Volumes start at 1 until AwakeSingleton loads the saved values.
        /// </summary>
        private float bgmVolume = 1;
        private float seVolume = 1;
        private float voiceVolume = 1;

		#endregion
		#region Key
		/// <summary>
		/// These keys are not read by the volume loading shown, which uses the saved game data.
		/// </summary>
		public static readonly string BgmVolumeKey = "BgmVolume";
		public static readonly string SeVolumeKey = "SeVolume";
		#endregion

		/// <summary>
		/// Bgmがミュート中か？
		/// </summary>
		/// <value><c>true</c> if is mute; otherwise, <c>false</c>.</value>
		public static bool IsMuteBgm
		{
			get { return Instance.isMuteBgm; }
		}

		public static bool IsMuteSe
		{
			get { return Instance.isMuteSe; }
		}

		/// <summary>
		/// シングルトンを初期化
		/// </summary>
		private void AwakeSingleton()
		{
			// Survives scene loads so playback and loaded audio packs stay across scenes.
			DontDestroyOnLoad( gameObject );
			// Needs GameDataManager to be ready before this singleton wakes.
			var data = GameDataManager.Instance.GameData;
			bgmVolume = data.BGMvolume;
			seVolume = data.SEvolume;
		}

	

		/// <summary>
		/// AudioObjectをゲットする
		/// </summary>
		/// <returns>The current bgm audio object.</returns>
		public static AudioObject GetCurrentBgmAudioObject()
		{
			return AudioController.GetCurrentMusic();
		}

		public static string GetCurrentBgmId()
		{
			AudioObject bgm = AudioController.GetCurrentMusic();
			// With no music playing, an empty string is returned, which never matches a valid BGM
			// name.
			if ( bgm == null ) {
				return string.Empty;
			}
			return bgm.audioID;
		}

		/// <summary>
		/// システムSEカテゴリゲット
		/// </summary>
		/// <returns>The system se category.</returns>
		public static AudioCategory GetSystemSeCategory()
		{
			return AudioController.GetCategory( "SystemSE" );
		}

		/// <summary>
		/// BattleBgmカテゴリゲット
		/// </summary>
		/// <returns>The battle bgm category.</returns>
		public static AudioCategory GetBattleBgmCategory()
		{
			return AudioController.GetCategory( "BattleBGM" );
		}

		/// <summary>
		/// BattleSeカテゴリゲット
		/// </summary>
		/// <returns>The battle se category.</returns>
		public static AudioCategory GetBattleSeCategory()
		{
			return  AudioController.GetCategory( "BattleSE" );
		}

		/// <summary>
		/// Bgm ミュート
		/// </summary>
		/// <param name="mute">If set to <c>true</c> mute.</param>
		public static void SetMuteBgm( bool mute )
		{
			// Muting sets the stored volume to 0, and unmuting always resets it to 1, not to any
			// earlier level. Saved game data is not updated, and music already playing keeps its
			// volume.
			Instance.isMuteBgm = mute;
			float volume = 1 ;
			if ( mute ) {
				volume = 0 ;
			}
			Instance.bgmVolume = volume;
		}

		/// <summary>
		/// 効果音ミュート
		/// </summary>
		/// <param name="mute">If set to <c>true</c> mute.</param>
		public static void SetMuteSe( bool mute )
		{
			Instance.isMuteSe = mute;
			float volume = 1 ;
			if ( mute ) {
				volume = 0 ;
			}
			Instance.seVolume = volume;
		}

#region BGM

		/// <summary>
		/// BGM再生
		/// </summary>
		/// <param name="id">IDenum</param>
		/// <param name="restart">再生済みの場合、再生し直すか否か。デフォルト false</param>
		public static void PlayBgm( BgmId id , bool restart = false )
		{
			// Uses the stored BGM volume, so it plays silent while BGM is muted.
			PlayBgm( id , Instance.bgmVolume , restart );
		}

		/// <summary>
		/// BGM再生
		/// </summary>
		/// <param name="id">IDenum</param>
		/// <param name="volume">サウンドのボリュームサイズ[0 <= size <= 1]</param>
		/// <param name="restart">再生済みの場合、再生し直すか否か。デフォルト false</param>
		public static void PlayBgm( BgmId id , float volume , bool restart = false )
		{
			var bgmName = id.ToString();
            var currentBGM = GetCurrentBgmId();
            // The same track is not restarted unless restart is true, so returning to a scene
            // keeps the music going without a break.
            if (currentBGM != bgmName || restart)
            {
                var playingBgm = AudioController.PlayMusic(bgmName, volume);
                if (playingBgm != null)
                {
                    // Volume is set again on the returned object, and looping is set to cycle
                    // through subitems starting from the first.
                    playingBgm.volume = volume;
                    playingBgm.audioItem.Loop = AudioItem.LoopMode.LoopSubitem;
                    playingBgm.audioItem.SubItemPickMode = AudioPickSubItemMode.StartLoopSequenceWithFirst;
                }
            }
		}

		/// <summary>
		/// BGM再生
		/// </summary>
		/// <param name="bgmName">BGM名</param>
		/// <param name="volume">サウンドのボリュームサイズ[0 <= size <= 1]</param>
		/// <param name="restart">再生済みの場合、再生し直すか否か。デフォルト false</param>
		public static void PlayBgm( string bgmName , float volume = 1  , bool restart = false )
		{
			// Same as the BgmId overload, but takes a raw audio ID and defaults to full volume,
			// not the saved volume.
			var currentBGM = GetCurrentBgmId();
			if ( currentBGM != bgmName || restart ) {
				var playingBgm = AudioController.PlayMusic( bgmName , volume );
				if ( playingBgm != null ) {
					playingBgm.volume = volume;
					playingBgm.audioItem.Loop = AudioItem.LoopMode.LoopSubitem;
					playingBgm.audioItem.SubItemPickMode = AudioPickSubItemMode.StartLoopSequenceWithFirst;
                }
			}
		}

		/// <summary>
		/// BGM停止
		/// </summary>
		/// <param name="fadeOut">フェードアウト[sec] デフォルト 2</param>
		public static void StopBgm( float fadeOut = 2 )
		{
			AudioController.StopMusic( fadeOut );
		}

#endregion BGM

#region SE
		/// <summary>
		/// SE再生
		/// </summary>
		/// <param name="id">IDenum</param>
		public static void PlaySe( SeId id )
		{
			// Effects use the stored effect volume, so mute leaves them silent.
			PlaySe( id , Instance.seVolume );
		}

		/// <summary>
		/// SE再生
		/// </summary>
		/// <param name="id">IDenum</param>
		/// <param name="volume">サウンドのボリュームサイズ[0 <= size <= 1]</param>
		public static void PlaySe( SeId id , float volume )
		{
			var seName = id.ToString();
			// A null result from Play is skipped, so no volume is set.
			var playingSe = AudioController.Play( seName );
			if ( playingSe != null ) {
				playingSe.volume = volume;
			}
		}

		/// <summary>
		/// SE再生
		/// </summary>
		/// <param name="seName">SE名</param>
		/// <param name="volume">サウンドのボリュームサイズ[0 <= size <= 1]</param>
		public static void PlaySe( string seName , float volume )
		{
			var playingSe = AudioController.Play( seName );
			if ( playingSe != null ) {
				playingSe.volume = volume;
			}
		}
#endregion

#region VE
		/// <summary>
		/// ジングル再生
		/// </summary>
		/// <param name="id">IDenum</param>
		public static void PlayJingle( JingleId id )
		{
			// Jingles share the effect volume and mute; there is no separate jingle setting.
			PlayJingle( id, Instance.seVolume );
		}

		/// <summary>
		/// ジングル再生
		/// </summary>
		/// <param name="id">IDenum</param>
		/// <param name="volume">サウンドのボリュームサイズ[0 <= size <= 1]</param>
		public static void PlayJingle( JingleId id , float volume )
		{
			var jingleName = id.ToString();
			var playingJingle = AudioController.Play( jingleName );
			if ( playingJingle != null ) {
				playingJingle.volume = volume;
			}
		}

		/// <summary>
		/// ジングル再生
		/// </summary>
		/// <param name="jingleName">ジングル名</param>
		/// <param name="volume">サウンドのボリュームサイズ[0 <= size <= 1]</param>
		public static void PlayJingle( string jingleName , float volume )
		{
			var playingJingle = AudioController.Play( jingleName );
			if ( playingJingle != null ) {
				playingJingle.volume = volume;
			}
		}
#endregion VE



		/// <summary>
		/// BGMボリュームセット
		/// </summary>
		public static void SetVolumeBgm( float volume )
		{
			Instance.bgmVolume = volume;
			// Written to saved game data as well, so the new level is kept; the track already
			// playing changes at once.
			GameDataManager.Instance.GameData.BGMvolume = volume;

			var bgm = GetCurrentBgmAudioObject();
			if ( bgm != null ) {
				bgm.volume = volume;
			}
		}

		/// <summary>
		/// 効果音ボリュームセット
		/// </summary>
		public static void SetVolumeSe( float volume )
		{
			Instance.seVolume = volume;
			// Only effects started later use the new level.
			GameDataManager.Instance.GameData.SEvolume = volume;
		}

		/// <summary>
		/// BGMボリューム取得
		/// </summary>
		public static float GetVolumeBgm()
		{
			return Instance.bgmVolume ;
		}


		/// <summary>
		/// 効果音ボリューム取得
		/// </summary>
		public static float GetVolumeSe()
		{
			return Instance.seVolume ;
		}



		/// <summary>
		/// サウンドを追加
		/// </summary>
		public static AudioItem AddAudioClip( AudioCategory category , AudioClip clip, string id )
		{
			AudioItem audioItem = null;
			// An ID that is already valid is not added again, and a null category adds nothing.
			if ( category != null  && !AudioController.IsValidAudioID( id ) ) {
				AudioController.AddToCategory( category , clip , id );
			}
			// Always returns null; callers cannot rely on getting the new item back.
			return audioItem;
		}
	}
}
