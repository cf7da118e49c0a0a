/*
 * Base response whose int Error code many of the response types inherit.
 */
namespace Belnenor.Models
{
	public class ResponseBasic
	{
		public int Error { get; set; }
	}
}
