// Stand-in for the Steam client's C# API (Steamworks): a platform service, not rebuilt. Init signs nobody
// in; the player's name is this machine's user name. Achievements are kept in memory for the run and need
// the client to be initialized.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamClient
    {
        internal static readonly Dictionary<string, bool> achievements = new Dictionary<string, bool>();

        public static bool IsValid { get; private set; }

        public static string Name => Environment.UserName;

        public static void Init(uint appid, bool asyncCallbacks = true)
        {
            IsValid = true;
        }

        // Every call of this stand-in is answered at once, so no callback is ever left to run.
        public static void RunCallbacks()
        {
        }

        public static void Shutdown()
        {
            IsValid = false;
        }

        internal static void Require()
        {
            if (!IsValid)
            {
                throw new InvalidOperationException("Steam is not initialized");
            }
        }
    }
}

namespace Steamworks.Data
{
    public struct Achievement
    {
        private readonly string identifier;

        public Achievement(string name)
        {
            identifier = name;
        }

        public bool State
        {
            get
            {
                SteamClient.Require();
                return SteamClient.achievements.TryGetValue(identifier, out bool achieved) && achieved;
            }
        }

        public bool Trigger(bool apply = true)
        {
            SteamClient.Require();
            SteamClient.achievements[identifier] = true;
            return true;
        }

        public bool Clear()
        {
            SteamClient.Require();
            SteamClient.achievements[identifier] = false;
            return true;
        }
    }
}
