/*
 * Password reset request for an email within an application.
 */
using System;

namespace Belnenor.Models
{
	public class RequestResetPassword
	{
		public string ApplicationId { get; set; }
		public string Email { get; set; }
	}
}
