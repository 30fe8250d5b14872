// TODO(home): shell for the whole-tree compile; the home area writes the real class from its callers.
using CalviVio;

namespace PRIVEREL
{
	public class NotificationSystem : Singleton<NotificationSystem>
	{
		public void SetAPNotification()
		{
		}
	}
}
