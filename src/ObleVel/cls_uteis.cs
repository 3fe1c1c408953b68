using System;

namespace ObleVel.Modelos
{
    public class cls_uteis
    {
        /// <summary>
        /// Name of this device; on this platform, the machine name.
        /// </summary>
        public static string GetOemInfo()
        {
            return Environment.MachineName;
        }
    }
}
