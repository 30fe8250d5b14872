using CalviVio;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class SingletonTests
	{
		private class Counted : SingletonMonoBehaviour<Counted>
		{
			public int awakeCount;

			private void AwakeSingleton()
			{
				awakeCount++;
			}
		}

		[Fact]
		public void AwakeSingletonRunsOnceASecondCopyGoesAndADestroyedOneIsForgotten()
		{
			using (TestGame game = new TestGame())
			{
				game.BootToLogo();
				Counted first = new GameObject("first").AddComponent<Counted>();
				Counted second = new GameObject("second").AddComponent<Counted>();
				EngineRuntime.Step();

				Assert.Same(first, Counted.Instance);
				Assert.Equal(1, first.awakeCount);
				Assert.True(second == null);

				Object.Destroy(first.gameObject);
				EngineRuntime.Step();
				Counted made = Counted.Instance;
				Assert.NotSame(first, made);
				Assert.Equal(1, made.awakeCount);
			}
		}
	}
}
