/*
 * Request naming a peer user id to replace, plus an integer ReplaceNumber.
 */
namespace Belnenor.Models
{
	public class RequestReplacePeer
	{
		public string ReplacePeerUserId { get; set; }
		public int ReplaceNumber { get; set; }
	}
}
