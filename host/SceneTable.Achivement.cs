using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PRIVEREL;

namespace Host
{
	public static partial class SceneTable
	{
		static partial void InstallAchivement()
		{
			Scenes["Achivement"] = () => Scene(Root<SceneAchivementInit>("SceneAchivementInit"));
			Scenes["AchivementMain"] = AchivementMain;
		}

		/// <summary>
		/// The list with its template row: clones go under the template's parent; the row's button
		/// panel carries the Image the row recolours, and its claim button is wired to OnTapEvent as
		/// the editor would (a persistent call, re-pointed to each clone by Instantiate).
		/// </summary>
		private static void AchivementMain()
		{
			GameObject list = Root<AchivementEmployList>("AchivementEmployList");
			GameObject content = Child(list, "EmployList");
			GameObject row = Child(content, "DummyContent");
			AchivementEmploy employ = row.AddComponent<AchivementEmploy>();
			employ.AchivementButtonPanel = Child(row, "AchivementButtonPanel");
			employ.AchivementButtonPanel.AddComponent<Image>();
			employ.AchivementEmployButton = Child(row, "AchivementEmployButton").AddComponent<Button>();
			object onClick = typeof(Button).GetField("m_OnClick", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(employ.AchivementEmployButton);
			((List<Delegate>)typeof(UnityEventBase).GetField("m_Persistent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(onClick)).Add((UnityAction)employ.OnTapEvent);
			Set(list.GetComponent<AchivementEmployList>(), "EmployList", content);
			Set(list.GetComponent<AchivementEmployList>(), "DummyContent", employ);
			Scene(Root<SceneAchivement>("SceneAchivement"), list);
		}
	}
}
