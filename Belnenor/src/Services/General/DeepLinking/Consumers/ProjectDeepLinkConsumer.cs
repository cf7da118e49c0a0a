using System;

namespace Belnenor.Services.General.DeepLinking.Consumers
{
	public class ProjectDeepLinkConsumer : IDeepLinkConsumer
	{
		private string projectToOpen;

		public string ProjectToOpen
		{
			get
			{ return this.projectToOpen; }
		}

		/// <summary>
		/// Matching is case-sensitive at the start of the link, and deepLink must not be null.
		/// Anything after the first "|" is discarded.
		/// </summary>
		public bool Handle(string deepLink)
		{
			string projectIdKey = "projectid=";
			if (deepLink.StartsWith(projectIdKey))
			{
				// deeplink e.g. projectid=53688872-0db2-4e77-bafd-5fcbd156881d|comment123
				// 53688872-0db2-4e77-bafd-5fcbd156881d = projectId
				// comment123 = defaultComment
				// we need to ignore the second value for now, because the project detail page is not implemented
				string[] matchedValues = deepLink.Remove(0, projectIdKey.Length).Split('|');
				// Split always returns at least one element, so index 0 is present, but it may be
				// an empty id.
				this.projectToOpen = matchedValues[0];

				return true;
			}

			return false;
		}
	}
}
