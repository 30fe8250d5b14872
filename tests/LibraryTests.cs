/*
 * Exercises library code that no game screen reaches: prefs conversions, the asset bundle list,
 * style sheet lookup, the DPI scaler, letter spacing, the Unselectable behaviour and the
 * development build date on the title. Tests that need the engine boot a small test scene or the
 * title, then build components by hand and step the engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CalviVio;
using Host;
using SRF.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The library parts no game screen starts: conversions, the asset list, style sheets and the
	/// scene-wired UI behaviours, and the build date on the title.
	/// </summary>
	public class LibraryTests
	{
		[Fact]
		public void PrefsUtilityConvertsBoolsAndStringArrays()
		{
			Assert.Equal(1, PrefsUtility.ConvertBoolToInt(true));
			Assert.Equal(0, PrefsUtility.ConvertBoolToInt(false));
			// Any nonzero int counts as true, -3 included.
			Assert.True(PrefsUtility.ConvertIntToBool(-3));
			Assert.False(PrefsUtility.ConvertIntToBool(0));
			// Every element is followed by '|', so an empty array gives an empty string.
			Assert.Equal("a|b|", PrefsUtility.ConvertStringArrayToSplitString(new[] { "a", "b" }));
			Assert.Equal("", PrefsUtility.ConvertStringArrayToSplitString(new string[0]));
			Assert.Equal(new[] { "a", "b" }, PrefsUtility.ConvertSplitStringToStringArray("a|b|"));
			// A round trip keeps an empty middle element.
			Assert.Equal(new[] { "a", "", "b" }, PrefsUtility.ConvertSplitStringToStringArray(PrefsUtility.ConvertStringArrayToSplitString(new[] { "a", "", "b" })));
			Assert.Empty(PrefsUtility.ConvertSplitStringToStringArray(null));
		}

		[Fact]
		public void StreamingAssetCopyWritesNoFileWhenTheReadFails()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScepelteLorTest");
				IEnumerator copy = LocalFileSystem.FileCopyStreamingAssetsToPersistentDataRoutine("missing.txt");
				// Drains the coroutine synchronously; each MoveNext runs it to its next yield.
				while (copy.MoveNext())
				{
				}
				Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "missing.txt")));
			}
		}

		[Fact]
		public void AssetListLoadsTheBundlesTheHostServes()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScepelteLorTest");
				AssetBundleList list = AssetBundleListUtility.Load();
				AssetBundleSetting dialog = list.GetAssetBundleSetting("prefabs/simpledialog");
				Assert.Equal("SimpleDialog", dialog.assetFiles.Single().assetFileName);
				Assert.True(list.ExistAssetBundle("sound/aacbgmhome"));
				// Each bundle carries its own hash, and an unknown name returns null.
				Assert.NotEqual(list.GetAssetBundleSetting("sound/aacbgmhome").hash, dialog.hash);
				Assert.Null(list.GetAssetBundleSetting("prefabs/none"));
			}
		}

		[Fact]
		public void StyleSheetFindsAStyleInItsParentOnlyWhenAskedTo()
		{
			Style button = new Style();
			Style panel = new Style();
			// The Panel sheet's parent holds Button.
			StyleSheet sheet = Sheet(Sheet(null, "Button", button), "Panel", panel);
			Assert.Same(panel, sheet.GetStyle("Panel", false));
			Assert.Same(button, sheet.GetStyle("Button"));
			// With false, only the sheet's own styles are searched.
			Assert.Null(sheet.GetStyle("Button", false));
			Assert.Null(sheet.GetStyle("Missing"));
		}

		private static StyleSheet Sheet(StyleSheet parent, string key, Style style)
		{
			StyleSheet sheet = ScriptableObject.CreateInstance<StyleSheet>();
			sheet.Parent = parent;
			// _keys and _styles are parallel private lists: a key and its style share an index.
			typeof(StyleSheet).GetField("_keys", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sheet, new List<string> { key });
			typeof(StyleSheet).GetField("_styles", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(sheet, new List<Style> { style });
			return sheet;
		}

		[Fact]
		public void RetinaScalerDoublesTheCanvasAbove250DpiOnly()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScepelteLorTest");
				// Exactly 250 dpi keeps the screen-size mode and factor 1; only above it switches.
				// A new canvas each time starts each case fresh.
				foreach (float dpi in new[] { 250f, 326f })
				{
					Screen.dpi = dpi;
					GameObject canvas = new GameObject("Canvas");
					CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
					scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
					canvas.AddComponent<SRRetinaScaler>();
					// One Step lets the scaler act.
					EngineRuntime.Step();
					Assert.Equal(dpi > 250f ? CanvasScaler.ScaleMode.ConstantPixelSize : CanvasScaler.ScaleMode.ScaleWithScreenSize, scaler.uiScaleMode);
					Assert.Equal(dpi > 250f ? 2f : 1f, scaler.scaleFactor);
				}
			}
		}

		[Fact]
		public void LetterSpacingSpreadsEachLineFromItsAlignmentAnchor()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScepelteLorTest");
				Text text = new GameObject("Text").AddComponent<Text>();
				text.text = "abc\nde";
				text.fontSize = 40;
				// 10 hundredths of the font size: 4 units a glyph.
				text.gameObject.AddComponent<LetterSpacing>().spacing = 10f;
				var cases = new[]
				{
					(TextAnchor.UpperLeft, new[] { 0f, 4f, 8f, 0f, 4f }),
					(TextAnchor.MiddleCenter, new[] { -4f, 0f, 4f, -2f, 2f }),
					(TextAnchor.LowerRight, new[] { -8f, -4f, 0f, -4f, 0f }),
				};
				foreach ((TextAnchor anchor, float[] glyphX) in cases)
				{
					text.alignment = anchor;
					// Six glyphs of six vertices: the five letters and the line break's.
					VertexHelper mesh = new VertexHelper();
					// 36 zero vertices, so every position read back is purely the spacing offset.
					mesh.AddUIVertexTriangleStream(Enumerable.Repeat(new UIVertex(), 36).ToList());
					text.GetComponent<LetterSpacing>().ModifyMesh(mesh);
					List<UIVertex> vertices = new List<UIVertex>();
					mesh.GetUIVertexStream(vertices);
					// Reads the last vertex of each glyph and skips glyph 3, the line break.
					// MiddleCenter centres each line: "abc" gives -4, 0, 4 and "de" gives -2, 2.
					Assert.Equal(glyphX, new[] { 0, 1, 2, 4, 5 }.Select(glyph => vertices[glyph * 6 + 5].position.x));
				}
			}
		}

		[Fact]
		public void UnselectableDropsItsSelectionUnlessAnotherWasSelectedSince()
		{
			using (TestGame game = new TestGame())
			{
				game.Boot("ScepelteLorTest");
				new GameObject("EventSystem").AddComponent<EventSystem>();
				GameObject button = new GameObject("Button");
				button.AddComponent<Unselectable>();
				GameObject other = new GameObject("Other");
				EngineRuntime.Step();

				EventSystem.current.SetSelectedGameObject(button);
				Assert.Same(button, EventSystem.current.currentSelectedGameObject);
				EngineRuntime.Step();
				// On the next Step the Unselectable drops its own selection.
				Assert.Null(EventSystem.current.currentSelectedGameObject);

				EventSystem.current.SetSelectedGameObject(button);
				// Another object was selected since, so that selection is kept.
				EventSystem.current.SetSelectedGameObject(other);
				EngineRuntime.Step();
				Assert.Same(other, EventSystem.current.currentSelectedGameObject);
			}
		}

		[Fact]
		public void TitleShowsTheBuildDateOfThePackStepInADevelopmentBuildOnly()
		{
			using (TestGame game = new TestGame())
			{
				try
				{
					// The finally resets the flag so the later boot runs as a release build.
					EngineRuntime.DevelopmentBuild = true;
					game.BootToTitle();
					string line = new GameHost().Show().Single(x => x.StartsWith("_buildDateText: "));
					// The stamp, parsed as yyyy/MM/dd HH:mm, must fall within the last five
					// minutes.
					DateTime stamped = DateTime.ParseExact(line.Substring("_buildDateText: ".Length), "yyyy/MM/dd HH:mm", CultureInfo.InvariantCulture);
					Assert.InRange(stamped, DateTime.Now.AddMinutes(-5), DateTime.Now);
				}
				finally
				{
					EngineRuntime.DevelopmentBuild = false;
				}
				game.BootToTitle();
				// Without a development build the line is absent.
				Assert.DoesNotContain(new GameHost().Show(), x => x.StartsWith("_buildDateText"));
			}
		}
	}
}
