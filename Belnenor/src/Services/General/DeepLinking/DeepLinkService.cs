/*
 * Offers a deep link to each registered consumer until one claims it. The claiming consumer is
 * remembered, so callers can fetch it by its concrete type with GetConsumer and clear it with
 * SetConsumed.
 */
using System.Collections.Generic;

using Belnenor.Services.General.DeepLinking.Consumers;

namespace Belnenor.Services.General.DeepLinking
{
	public class DeepLinkService : IDeepLinkService
	{
		private ISet<IDeepLinkConsumer> existingConsumers;
		private IDeepLinkConsumer consumer;

		public DeepLinkService()
		{
			this.existingConsumers = new HashSet<IDeepLinkConsumer>() {
				new UserProjectDeepLinkConsumer(),
				new ProjectDeepLinkConsumer(),
			};
		}

		public void Handle(string deepLink)
		{
			foreach (IDeepLinkConsumer item in this.existingConsumers)
			{
				// If no consumer matches, the consumer from an earlier link stays pending.
				if (item.Handle(deepLink))
				{
					this.consumer = item;
					break;
				}
			}
		}

		public void SetConsumed()
		{
			this.consumer = null;
		}

		public T GetConsumer<T>() where T : IDeepLinkConsumer
		{
			// Gives default(T), which is null for these classes, when nothing is pending or the
			// pending consumer is of another type.
			if (this.consumer is T)
				return (T)this.consumer;

			return default(T);
		}
	}
}
