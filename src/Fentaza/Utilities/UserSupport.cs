using UnityEngine;

namespace Fentaza.Utilities
{
	/// <summary>
	/// Contact with the developers: a support e-mail, written by the mail program the device opens.
	/// </summary>
	public static class UserSupport
	{
		public static string supportAddress = "support@localhost";

		public static void SendSupportEmail()
		{
			Application.OpenURL("mailto:" + supportAddress + "?subject=Support&body=Version%20" + Application.version);
		}
	}
}
