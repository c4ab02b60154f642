// The host's part (what Unity does on a device): starts the engine stand-in with an AppLoader in the scene,
// steps frames, and turns typed commands into the clicks, taps and waits of a player. It adds no game rule.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using HedgehogTeam.EasyTouch;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fixed step of 1/30 s handed to every EngineLoop.Step; Pass loops on this step, so "wait 1" runs
/// about 30 engine frames.
/// </summary>
static class Program
{
    const float Frame = 1f / 30f;

    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // AppLoader is put into the scene before any frame runs, and Pass(1f) then steps about a
        // second of frames so startup finishes before the first command is read.
        new GameObject("AppLoader").AddComponent<AppLoader>();
        Pass(1f);
        Console.WriteLine("ready: click P.m_Field[i] | toggle P.m_Field on|off | type P.m_Field text | tap x y | wait s | show | quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most three words so the text of "type" keeps its spaces: "type
            // P.m_Input hello world" gives "type", "P.m_Input" and "hello world".
            var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                // A command with too few words throws here, and the catch below prints it as
                // "failed: …". wait, show and unknown commands continue, so they skip the 0.2 s of
                // frames that follows the other commands.
                switch (words[0])
                {
                    case "click": Click(Find<Button>(words[1])); break;
                    // Any third word other than "on" turns the toggle off.
                    case "toggle": Find<Toggle>(words[1]).isOn = words[2] == "on"; break;
                    // "type" with no text clears the field.
                    case "type": Find<InputField>(words[1]).text = words.Length > 2 ? words[2] : ""; break;
                    case "tap": Tap(int.Parse(words[1]), int.Parse(words[2])); break;
                    case "wait": Pass(float.Parse(words[1])); continue;
                    case "show": Show(); continue;
                    case "quit": Quit(); return;
                    default: Console.WriteLine("unknown command"); continue;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("failed: " + e.Message);
            }
            // Gives listeners of the click, tap or edit about 0.2 s of frames to act, also after a
            // failed command.
            Pass(0.2f);
        }
        // When input ends, the same focus-loss and quit messages go out as for "quit".
        Quit();
    }

    static void Pass(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame)
        {
            // A little real time a frame lets the server's answers arrive as they would while playing.
            System.Threading.Thread.Sleep(5);
            EngineLoop.Step(Frame);
        }
    }

    static void Click(Button button)
    {
        // Refuses buttons a player could not press (not interactable, or on an inactive object);
        // otherwise onClick is invoked directly, with no pointer events.
        if (!button.interactable || !button.gameObject.activeInHierarchy)
            throw new Exception("the button does not respond");
        button.onClick.Invoke();
    }

    static void Quit()
    {
        // Every object gets OnApplicationFocus(false) first, then OnApplicationQuit.
        EngineLoop.SendMessageToAll("OnApplicationFocus", false);
        EngineLoop.SendMessageToAll("OnApplicationQuit");
    }

    static MonoBehaviour[] Live()
    {
        // Only components on active objects, so a panel that AbstractPanel.Close has deactivated
        // cannot be found or shown.
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.gameObject.activeInHierarchy).ToArray();
    }

    /// <summary>Follows "Panel.m_Field[2].m_Child" from the open panel of that class.</summary>
    static T Find<T>(string path) where T : Component
    {
        var parts = path.Split('.');
        // The first segment must be the exact class name of a live component, and the first match
        // wins. Each later segment is a field, and "[i]" indexes that field's value as an IList,
        // as in "P.m_Items[2].m_Btn".
        object current = Live().FirstOrDefault(m => m.GetType().Name == parts[0]) ?? throw new Exception(parts[0] + " is not open");
        foreach (var part in parts.Skip(1))
        {
            var name = part.Split('[')[0];
            var field = FieldOf(current.GetType(), name) ?? throw new Exception("no field " + name);
            current = field.GetValue(current);
            if (part.Contains('['))
                current = ((IList)current)[int.Parse(part.Split('[', ']')[1])];
        }
        // If the value is not already a T, GetComponent<T> runs on it (through its transform for a
        // GameObject); any other kind of value throws, and Main prints that as a failure.
        return current as T ?? (current as Component ?? ((GameObject)current).transform).GetComponent<T>();
    }

    static FieldInfo FieldOf(Type type, string name)
    {
        // Walks up the base types because GetField does not return private fields that a base
        // class declares.
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
                return field;
        }
        return null;
    }

    static object Cell(MonoBehaviour m, string name)
    {
        return FieldOf(m.GetType(), name)?.GetValue(m);
    }

    static MonoBehaviour[] Tiles()
    {
        // A tile is any live component with an int field posX, a non-null itemType and a
        // Collider2D.
        return Live().Where(m => Cell(m, "posX") is int && Cell(m, "itemType") != null && m.GetComponent<Collider2D>() != null).ToArray();
    }

    static void Tap(int x, int y)
    {
        var tile = Tiles().FirstOrDefault(m => (int)Cell(m, "posX") == x && (int)Cell(m, "posY") == y) ?? throw new Exception("no tile there");
        // The tile's world position goes through the main camera to a screen point, where
        // EasyTouch taps as a finger would.
        EasyTouch.Tap(Camera.main.WorldToScreenPoint(tile.transform.position));
    }

    static System.Collections.Generic.IEnumerable<(string name, string text)> Texts(MonoBehaviour owner)
    {
        // Stops at MonoBehaviour, and DeclaredOnly lists each field once at the type that declares
        // it.
        for (var type = owner.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // A Text field, or each element of a Text array or list as m_Field[i].
                var value = field.GetValue(owner);
                // A single Text field is wrapped in a one-element array, so it is named without an
                // index; only a real list (texts == value) gets the m_Field[i] names.
                var texts = value as System.Collections.Generic.IList<Text> ?? new[] { value as Text };
                for (int i = 0; i < texts.Count; i++)
                    if (texts[i] != null && texts[i].gameObject.activeInHierarchy && !string.IsNullOrEmpty(texts[i].text))
                        yield return (texts == value ? field.Name + "[" + i + "]" : field.Name, texts[i].text);
            }
    }

    static void Show()
    {
        foreach (var panel in Live().OfType<Ixberex.AbstractPanel>())
        {
            Console.WriteLine("[" + panel.GetType().Name + "]");
            foreach (var (name, text) in Texts(panel))
                Console.WriteLine("  " + name + ": " + text);
            // The rows and items of the panel (list cells, task rows), a line each.
            foreach (var item in panel.GetComponentsInChildren<MonoBehaviour>())
                if (!(item is Ixberex.AbstractPanel) && item.GetType().Assembly != typeof(Text).Assembly && Texts(item).Any())
                    Console.WriteLine("    " + item.GetType().Name + ": " + string.Join(" | ", Texts(item).Select(t => t.text)));
        }
        var tiles = Tiles();
        if (tiles.Length == 0)
            return;
        // Board size comes from the largest coordinates: a largest posX of 7 gives 8 columns.
        int w = tiles.Max(m => (int)Cell(m, "posX")) + 1, h = tiles.Max(m => (int)Cell(m, "posY")) + 1;
        Console.WriteLine("[board] x across, y up; lower case: something to tap lies on the tile");
        // Rows are printed from the top, y = h - 1 down to 0, so y grows upward on screen.
        for (int y = h - 1; y >= 0; y--)
        {
            var row = new char[w];
            for (int x = 0; x < w; x++)
            {
                var tile = tiles.FirstOrDefault(m => (int)Cell(m, "posX") == x && (int)Cell(m, "posY") == y);
                // A tile shows the first character of its itemType's text; an empty cell shows
                // '.'.
                row[x] = tile == null ? '.' : Cell(tile, "itemType").ToString()[0];
                // Something tappable lying on the tile (a bonus) shows the letter in lower case.
                if (tile != null && tile.GetComponentsInChildren<Collider2D>().Length > 1)
                    row[x] = char.ToLower(row[x]);
            }
            // The row number is padded to two characters so the rows line up.
            Console.WriteLine(y.ToString().PadLeft(2) + " " + new string(row));
        }
    }
}
