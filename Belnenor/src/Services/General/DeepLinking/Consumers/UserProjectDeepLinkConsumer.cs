/*
 * Recognises deep links that start with "userprojectid=" and keeps the id and an optional default
 * comment for callers to read later.
 */
using System;

using Belnenor.Common;
using Belnenor.Core.Data;

namespace Belnenor.Services.General.DeepLinking.Consumers
{
	public class UserProjectDeepLinkConsumer : IDeepLinkConsumer
	{
		private string userProjectToOpen;
		private string userProjectDefaultComment;

		public string UserProjectToOpen
		{
			get
			{ return this.userProjectToOpen; }
		}

		public string UserProjectDefaultComment
		{
			get
			{ return this.userProjectDefaultComment; }
		}

		public bool Handle(string deepLink)
		{
			string userProjectIdKey = "userprojectid=";
			// The prefix match is case-sensitive. When it fails, the values stored from an earlier
			// link stay unchanged.
			if (deepLink.StartsWith(userProjectIdKey))
			{
				// deeplink e.g. userprojectid=53688872-0db2-4e77-bafd-5fcbd156881d|comment123
				// 53688872-0db2-4e77-bafd-5fcbd156881d = userProjectId
				// comment123 = defaultComment
				string[] matchedValues = deepLink.Remove(0, userProjectIdKey.Length).Split('|');
				this.userProjectToOpen = matchedValues[0];
				// Resetting here stops a previous link's comment from carrying over when this link
				// has no '|' part.
				this.userProjectDefaultComment = string.Empty;

				if (matchedValues.Length > 1)
				{
					this.userProjectDefaultComment = matchedValues[1];
				}

				return true;
			}

			return false;
		}
	}
}
