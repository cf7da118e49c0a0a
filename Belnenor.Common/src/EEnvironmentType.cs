/*
 * Identifies the platform; values start at 1, so the default zero matches neither member.
 */
namespace Belnenor.Common
{
	public enum EEnvironmentType
	{
		iOS = 1,
		Android = 2
	}
}
