/*
 * Move behaviour for falling items. It uses the configured drop start speed and raises an
 * item_drop game notification after each finished move.
 */
namespace Match3
{
	using Common;

	public class ItemDropBehaviour : ItemMoveBehaviour
	{
		public ItemDropBehaviour(ICommonLevelConfig commonConfig, INotificationsManager<M3GameNotifications> notificationManager)
		{
			_commonConfig = commonConfig;
			_notificationManager = notificationManager;
		}

		public override void MoveFinish(IItem item, int indexSlot)
		{
			// The base call raises ItemMoveDone before the drop notification is sent.
			base.MoveFinish(item, indexSlot);
			_notificationManager.RaiseEvent(M3GameNotifications.item_drop);
		}

		public override float Speed => _commonConfig.DropItemStartSpeed;

		private readonly ICommonLevelConfig _commonConfig;

		private readonly INotificationsManager<M3GameNotifications> _notificationManager;
	}
}
