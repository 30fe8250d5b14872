using System.Linq;
using System.Text;
using UnityEngine;
using CalviVio;
using MideVan;
using Newtonsoft.Json;
using PRIVEREL;
using VelreTor;

namespace Host
{
	/// <summary>
	/// The sample and test scenes that nothing in the game loads (started with --scene NAME), with
	/// their inspector values, and the asset list the pack step writes.
	/// </summary>
	public static partial class SceneTable
	{
		static partial void InstallSamples()
		{
			Scenes["LocalFileSystemSampleScene"] = () => Scene(Root<LocalFileSystemSampleScene>("LocalFileSystemSampleScene"));
			// The dialog the test opens is in the scene, as boot would have made it.
			Scenes["SceneDialogTest"] = () => Scene(Root<SceneDialogTest>("SceneDialogTest"), Object.Instantiate(SimpleDialogPrefab()));
			Scenes["DungeonGeneratorSampleScene"] = () =>
			{
				GameObject sample = Root<DungeonGeneratorSampleScene>("DungeonGeneratorSampleScene");
				DungeonGeneratorSampleScene generator = sample.GetComponent<DungeonGeneratorSampleScene>();
				Set(generator, "_jobId", Job.Adventurer);
				Set(generator, "_areaId", 1);
				Set(generator, "_dungeonId", 1);
				Set(generator, "_dungeonmapId", 1);
				Set(generator, "_difficulty", Difficulty.Normal);
				Scene(new[] { sample }.Concat(DungeonMapRoots()).ToArray());
			};
			Scenes["SceneEditDungeoResultMainUI"] = () =>
			{
				GameObject test = Root<SceneEditDungeoResultMainUI>("SceneEditDungeoResultMainUI");
				SceneEditDungeoResultMainUI values = test.GetComponent<SceneEditDungeoResultMainUI>();
				values.totalPlayerExperienceTo = 100;
				values.totalJobExperienceTo = 1;
				values.coinCountTo = 350;
				values.medalCountTo = 3;
				GameObject main = DungeonResultMainPanelRoot();
				Scene(test, main);
				CountUp(main);
			};
			// The ad SDK's objects, which the ad managers look up.
			Scenes["ScevelreTorAdTest"] = () => Scene(Root<ScevelreTorAdTest>("ScevelreTorAdTest"), Root<AdfurikunAdUtility>("AdfurikunAdUtility"));
			Scenes["ScevelreTorMovieRewardTest"] = () => Scene(Root<ScevelreTorMovieRewardTest>("ScevelreTorMovieRewardTest"), Root<AdfurikunMovieRewardUtility>("AdfurikunMovieRewardUtility"));
			Scenes["ScemideVanTest"] = () => Scene(Root<ScemideVanTest>("ScemideVanTest"));
			Scenes["ScepelteLorTest"] = () => Scene(Root<ScepelteLorTest>("ScepelteLorTest"));
		}

		/// <summary>
		/// The bundles the host serves (the Prefabs keys, "bundle/asset"), in the JSON form
		/// AssetBundleListUtility.Load reads; hash and CRC are taken over the bundle's asset names,
		/// the content the host serves for it.
		/// </summary>
		public static string AssetList()
		{
			AssetBundleList list = new AssetBundleList();
			foreach (IGrouping<string, string> bundle in Prefabs.Keys.GroupBy(x => x.Substring(0, x.LastIndexOf('/'))))
			{
				string content = string.Join("\n", bundle);
				list.assetBundleSettings[bundle.Key] = new AssetBundleSetting
				{
					assetBundleName = bundle.Key,
					hash = Hash128.Compute(content),
					crc = new CRC32().Calc(Encoding.UTF8.GetBytes(content)),
					assetFiles = bundle.Select(x => new AssetFileSetting { assetFileName = x.Substring(bundle.Key.Length + 1), resourcePath = x }).ToList(),
				};
			}
			return JsonConvert.SerializeObject(list, Formatting.Indented);
		}
	}
}
