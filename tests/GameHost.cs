// Boots the engine stand-in on the game's shipped Resources in a fresh data folder, as the example host does.
using System;
using System.IO;
using UnityEngine;

static class GameHost
{
    public static string Boot()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Engine.Boot(Path.Combine(AppContext.BaseDirectory, "Resources"), data);
        return data;
    }
}
