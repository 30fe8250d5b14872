/*
 * Reads, writes, copies and deletes files under Unity's persistent data, streaming assets and
 * project data folders, turning a relative path into an absolute one for each folder. Saves go
 * through Write, which either passes the text and the class's fixed key to EncryptUtility or
 * writes it plainly through FileSystemUtility. LoadFromPersistentDataPath chooses the matching
 * route by the same flag. Files can also be copied into persistent data from a Resources text
 * asset or from streaming assets, and a persistent file's CRC32 can be computed.
 */
using System.IO;
using System.Collections;
using UnityEngine;

namespace CalviVio
{
	public class LocalFileSystem
	{
		/// <summary>
		/// Shared by Write and LoadFromPersistentDataPath, so a file saved encrypted reads back
		/// only with the same key and with the flag set.
		/// </summary>
		static readonly string encryptKey = "ENCRYPT_KEY_PLACEHOLDER";

		public static void Write (string absolutePath, string planeText, bool encrypted = false)
		{
			if (encrypted)
			{
				EncryptUtility.EncryptAndSave(absolutePath, planeText, encryptKey);
			}
			else
			{
				FileSystemUtility.Write(absolutePath, planeText);
			}
		}

		public static void FileCopyResourcesToPersistentDataRoutine(string relativePath)
		{
			TextAsset textAsset = Resources.Load<TextAsset>(relativePath);
			// No folder is created here, so a relativePath whose subfolders do not exist in
			// persistent data makes WriteAllBytes throw; a missing Resources asset leaves
			// textAsset null.
			string absolutePath = Path.Combine(Application.persistentDataPath, relativePath);
			Debug.Log("<color=#90ee90>LocalFileSystem.FileCopyResourcesToPersistentDataRoutine : " + relativePath + "</color>");
			File.WriteAllBytes(absolutePath, textAsset.bytes);
		}

		public static IEnumerator FileCopyStreamingAssetsToPersistentDataRoutine(string relativePath)
		{
			string filepathStreamingAssets = Path.Combine	(Application.streamingAssetsPath, relativePath);
			string filepathPaersistentDataPath = Path.Combine(Application.persistentDataPath, relativePath);

			Debug.Log("<color=#90ee90>LocalFileSystem.LoadFromStreamingAssetsPath : " + filepathStreamingAssets + "</color>");

			// WWW is used because streaming assets can sit inside a packed build on some
			// platforms, where plain File reads cannot reach them.
			WWW www = new WWW(filepathStreamingAssets);
			// Yielding the WWW suspends the coroutine until the read completes.
			yield return www;

			// A failed read (a missing file, a path Unity cannot open) writes nothing.
			if (string.IsNullOrEmpty(www.error))
			{
				File.WriteAllBytes(filepathPaersistentDataPath, www.bytes);
			}
			// Disposed whether or not the read succeeded.
			www.Dispose();

			yield return 0;
		}

		public static void SaveToAssetDatabase(string relativePath, string planeText, bool encrypted = false)
		{
			// In the editor, Application.dataPath is the project's Assets folder, so relativePath
			// is taken relative to Assets.
			string absolutePath = Application.dataPath + "/" + relativePath;
			Debug.Log("<color=#90ee90>LocalFileSystem.SaveToAssetDatabase -> " + absolutePath + "</color>");
			LocalFileSystem.Write(absolutePath, planeText, encrypted);
		}

		public static void SaveToStreamingAssetsPath(string relativePath, string planeText, bool encrypted = false)
		{
			string absolutePath = Application.streamingAssetsPath + "/" + relativePath;
			Debug.Log("<color=#ff00ff>LocalFileSystem.SaveToStreamingAssetsPath -> " + absolutePath + "</color>");
			LocalFileSystem.Write(absolutePath, planeText, encrypted);
		}

		public static string LoadFromPersistentDataPath (string relativePath, bool encrypted = false)
		{
			string plainText = string.Empty;
			string absolutePath = Application.persistentDataPath + "/" + relativePath;
			Debug.Log("<color=#90ee90>LocalFileSystem.LoadFromPersistentDataPath : " + absolutePath + "</color>");

			if (encrypted)
			{
				// Uses the same fixed key as Write, so only files saved with encrypted set decrypt
				// correctly here.
				plainText = EncryptUtility.DecryptAndLoad(absolutePath, encryptKey);
			}
			else
			{
				plainText = FileSystemUtility.Read(absolutePath);
			}

			return plainText;
		}

		public static void SaveToPersistentDataPath (string relativePath, string planeText, bool encrypted = false)
		{
			string absolutePath = Application.persistentDataPath + "/" + relativePath;
			Debug.Log("Json : " + planeText);
			Debug.Log("<color=#ff00ff>LocalFileSystem.SaveToPersistentDataPath -> " + absolutePath + "</color>");
			LocalFileSystem.Write(absolutePath, planeText, encrypted);
		}

		public static void Delete (string path)
		{
			string absolutePath = Application.persistentDataPath + "/" + path;
			Debug.Log("LocalFileSystem.Delete : " + absolutePath);

			// A missing file is skipped without error.
			if (File.Exists(absolutePath))
			{
				File.Delete(absolutePath);
				Debug.Log("File Exists. Delete File...");
			}
		}

		public static uint GetCRC32FromPersistentDataPath(string relativePath)
		{
			// Stays 0 when the file does not exist, and a caller cannot tell that case from a file
			// whose checksum is 0.
			uint value = 0;

			string absolutePath = Application.persistentDataPath + "/" + relativePath;
			if (File.Exists(absolutePath))
			{
				byte[] bytes = File.ReadAllBytes(absolutePath);
				CRC32 crc32 = new CRC32();
				value = crc32.Calc(bytes);
			}

			return value;
		}
	}
} // namespace
