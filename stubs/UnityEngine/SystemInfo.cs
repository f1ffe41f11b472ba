// Stand-in for UnityEngine.SystemInfo (outside code, not in the repository).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string sDeviceId;

        // Stable for the machine: a SHA-1 hex of /etc/machine-id, or of the host name where that file is missing.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (sDeviceId == null)
                {
                    string source = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                    sDeviceId = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(source))).ToLowerInvariant();
                }
                return sDeviceId;
            }
        }
    }
}
