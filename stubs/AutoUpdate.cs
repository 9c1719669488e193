// Stand-in for the maker's update client (NorbeTro.Utilities.AutoUpdate). Its update service
// can't be had here, so it always reports that no update is available.
using System;

namespace NorbeTro.Utilities
{
    public class AutoUpdate
    {
        /// <summary>Extra arguments for the updater: "" or "-s".</summary>
        public static string AppArgs { get; set; } = "";

        /// <summary>The folder the updater SMAutoUpdate.exe is started in.</summary>
        public static string APP_Path { get; set; } = AppDomain.CurrentDomain.BaseDirectory;

        public bool CheckUpdates()
        {
            return false;
        }
    }
}
