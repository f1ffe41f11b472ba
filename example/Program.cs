// The host's part: what Unity's player would do. It starts the engine stand-in on the first scene, runs frames,
// and reads commands from standard input, one a line (see README.md). Of the game it knows only the first scene's
// name and the mobile server's address in the `system` table, read through the game's own table loader.
using System;
using System.IO;
using System.Text;
using UnityEngine;

static class Host
{
    const string FirstScene = "init";

    static int Main(string[] args)
    {
        string save = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
        if (string.IsNullOrEmpty(save))
            save = Path.Combine(Path.GetTempPath(), "puzzle-game-data");
        Directory.CreateDirectory(save);
        Engine.Boot(Path.Combine(AppContext.BaseDirectory, "Resources"), save);
        StandIns.MobileServer mobile = StartMobileServer(Path.Combine(save, "mobileserver.txt"));
        try
        {
            Application.LoadLevel(FirstScene);
            Engine.Run(1f);
            string line;
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                int space = line.IndexOf(' ');
                string cmd = space < 0 ? line : line.Substring(0, space);
                string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
                if (!Run(cmd, arg))
                    break;
            }
        }
        finally
        {
            if (mobile != null)
                mobile.Dispose();
        }
        return 0;
    }

    // The mobile server stand-in, beside the program, on the address that the game's `system` table names (its
    // last row's mobileserver column, read through the game's own table loader), keeping its players in file. When
    // that address is taken (a stand-in already runs there, e.g. a test's), the game talks to that one.
    static StandIns.MobileServer StartMobileServer(string file)
    {
        string url = "";
        string[] rows = GH_Application.LoadTXTFile(GH_URL.ConfigFilePath, "system").Split("\r\n".ToCharArray());
        for (int i = 4; i < rows.Length; i++)
        {
            string[] cells = rows[i].Split('\t');
            if (cells.Length > 7)
                url = cells[7];
        }
        if (!url.StartsWith("http://"))
            return null;
        try
        {
            return StandIns.MobileServer.Start(url, file);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("mobile server stand-in not started on " + url + ": " + e.Message);
            return null;
        }
    }

    static bool Run(string cmd, string arg)
    {
        switch (cmd)
        {
            case "wait":
                Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                return true;
            case "click":
            case "hover":
            {
                GameObject go = Engine.FindObject(arg);
                if (go == null) { Console.WriteLine("no object " + arg); return true; }
                tk2dUIItem item = go.GetComponent<tk2dUIItem>();
                if (item == null) { Console.WriteLine("nothing to " + cmd + " on " + arg); return true; }
                // As Unity's input, a click does not hit an inactive object or a disabled collider.
                if (cmd == "click" && (!go.activeInHierarchy || (go.collider != null && !go.collider.enabled)))
                {
                    Console.WriteLine("cannot click " + arg + ": " + (go.activeInHierarchy ? "its collider is disabled" : "it is inactive"));
                    return true;
                }
                if (cmd == "click") { Input.ClickMouse(0); item.SimulateClick(); } else item.SimulateHoverOver();
                Engine.Step();
                return true;
            }
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                Engine.Step();
                return true;
            case "mouse":
            {
                string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Input.SetMousePosition(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture),
                    float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture));
                Engine.Step();
                return true;
            }
            case "show":
            {
                GameObject go = Engine.FindObject(arg);
                if (go == null) Console.WriteLine("no object " + arg);
                else Show(go.transform, 0);
                return true;
            }
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command " + cmd);
                return true;
        }
    }

    static void Show(Transform t, int depth)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(' ', depth * 2).Append(t.gameObject.name);
        if (!t.gameObject.activeSelf) sb.Append(" (hidden)");
        tk2dTextMesh tm = t.GetComponent<tk2dTextMesh>();
        if (tm != null) sb.Append(" \"").Append(tm.text).Append('"');
        EasyFontTextMesh ef = t.GetComponent<EasyFontTextMesh>();
        if (ef != null) sb.Append(" \"").Append(ef.Text).Append('"');
        tk2dBaseSprite sp = t.GetComponent<tk2dBaseSprite>();
        if (sp != null && sp.CurrentSprite != null) sb.Append(" [").Append(sp.CurrentSprite.name).Append(']');
        Console.WriteLine(sb.ToString());
        if (!t.gameObject.activeSelf) return;
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1);
    }
}
