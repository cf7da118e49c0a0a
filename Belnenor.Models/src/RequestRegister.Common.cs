/*
 * Registration request with an application id, email, name, user type and the HashedPassword
 * string.
 */
using System;

namespace Belnenor.Models
{
	public class RequestRegister
	{
		public string ApplicationId { get; set; }
		public string Email { get; set; }
		public string HashedPassword { get; set; }
		public string Name { get; set; }
		public EUserType UserType { get; set; }
	}
}
