// Stand-in for Android Goodies' permission check: a permission is granted unless the host revokes it.
using System.Collections.Generic;

namespace DeadMosquito.AndroidGoodies
{
	public static class AGPermissions
	{
		public static readonly HashSet<string> revoked = new HashSet<string>();
		public static bool IsPermissionGranted(string permission) { return !revoked.Contains(permission); }
	}
}
