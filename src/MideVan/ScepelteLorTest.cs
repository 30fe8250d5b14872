/*
 * Test component whose Test method schedules one local notification ten seconds ahead through the
 * Prime31Manager singleton.
 */
using UnityEngine;
using CalviVio;
using PelteLor;


namespace MideVan
{
	public class ScepelteLorTest : MonoBehaviour
	{
		public ScepelteLorTest() {}

		// Use this for initialization
		public void Start ()
		{
		}

		public void Test()
		{
			Prime31Manager.Instance.ScheduleLocalNotification(10, "体力回復", "体力が回復しました", "体力が回復した！");
		}
	}
}
