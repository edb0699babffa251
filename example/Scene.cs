// The host's part: builds a script's scene as Unity would load it, and carries out one typed command.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Used by set and by the method fallback in Do, so private and static members are reachable as
    /// well as public ones.
    /// </summary>
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// Matched by exact type, so a field of any other component type gets no object.
    /// </summary>
    static readonly Type[] sceneTypes = { typeof(GameObject), typeof(RectTransform), typeof(Button), typeof(AudioSource) };

    // The script's GameObject; a GameObject for each public field that holds a scene object, with a
    // Text (and an Image for a Button); sprites for each Sprite[]; then what the script looks up.
    public static MonoBehaviour Build(string scriptName)
    {
        // The script must be a class in the assembly named Assembly-CSharp; Program checks the
        // name against its list first.
        var type = Type.GetType(scriptName + ", Assembly-CSharp");
        var script = (MonoBehaviour)new GameObject(scriptName).AddComponent(type);
        // DeclaredOnly keeps inherited public fields out: Component.gameObject is itself a public
        // GameObject field, and without it the loop would replace the script's own GameObject with
        // a new one.
        foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Otherwise a Sprite[] field gets four sprites named after the field and index, such
            // as FlagsArcade[2].
            if (Array.IndexOf(sceneTypes, field.FieldType) >= 0)
            {
                // Each held object gets a Text, so Describe and the tests can read text from any
                // of them, and a Button also gets the Image its image property looks up; a
                // GameObject field takes the object itself, any other type a new component of that
                // type.
                var held = new GameObject(field.Name);
                held.AddComponent<Text>();
                if (field.FieldType == typeof(Button))
                    held.AddComponent<Image>();
                field.SetValue(script, field.FieldType == typeof(GameObject) ? held : held.AddComponent(field.FieldType));
            }
            else if (field.FieldType == typeof(Sprite[]))
                field.SetValue(script, Enumerable.Range(0, 4).Select(i => new Sprite { name = $"{field.Name}[{i}]" }).ToArray());
        }
        // Runs after the field loop, because MainMenu's sphere is one of the GameObjects that loop
        // creates.
        switch (script)
        {
            case BlinkingImage _:
                script.gameObject.AddComponent<Image>();
                break;
            case ScorerTimeHUD _:
                script.gameObject.AddComponent<GUIText>();
                new GameObject("InGameState").AddComponent<InGameState_Script>();
                break;
            case MainMenu menu:
                menu.sphere.AddComponent<Sphere>();
                break;
        }
        return script;
    }

    public static void Do(MonoBehaviour script, string line)
    {
        // At most three words, so the third keeps its inner spaces: "pref name Real Madrid" stores
        // "Real Madrid". A blank line gives no words and FirstOrDefault gives null, which does
        // nothing.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                // Seconds become 0.02 s frames, rounded half to even: wait 0.5 runs 25 frames, and
                // wait 0.01 runs none because 0.5 rounds to 0.
                for (var frames = Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / 0.02); frames > 0; frames--)
                    Host.Frame(0.02f);
                break;
            case "pref":
                // A third word that parses as an int is stored as an int, anything else as a
                // string; "pref SoundOn 0" makes an int that GetInt reads back.
                if (int.TryParse(words[2], out var number))
                    PlayerPrefs.SetInt(words[1], number);
                else
                    PlayerPrefs.SetString(words[1], words[2]);
                break;
            case "set":
                // The type is found by its simple name in any loaded assembly, first match, so no
                // namespace is written: "Advertisement.ready" works. A word with no dot looks for
                // an empty type name, matches nothing and throws.
                var dot = words[1].LastIndexOf('.');
                var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(t => t.Name == words[1].Substring(0, Math.Max(dot, 0)));
                var field = type?.GetField(words[1].Substring(dot + 1), Members) ?? throw new ArgumentException("no such field");
                // Enums parse by member name, other values through Convert with the invariant
                // culture, so "true" fills a bool and "2699.9" a float.
                var value = field.FieldType.IsEnum ? Enum.Parse(field.FieldType, words[2])
                    : Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture);
                // An instance field goes to the first component of that type on an active
                // GameObject; a static field needs no object.
                field.SetValue(field.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type), value);
                break;
            case "show":
                // Every GameObject created, inactive ones too, in creation order.
                foreach (var shown in Host.Objects)
                    Console.WriteLine(Describe(shown));
                break;
            default:
                // Any other first word names a method of the script, private ones included, called
                // with no arguments; DoNotWrapExceptions lets the script's own exception reach the
                // caller instead of a TargetInvocationException.
                var method = script.GetType().GetMethod(words[0], Members) ?? throw new ArgumentException("no such command or method");
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
                break;
        }
    }

    static string Describe(GameObject shown)
    {
        var line = $"{shown.name} {(shown.activeSelf ? "active" : "inactive")}";
        // A Text whose text is still null falls back to a GUIText's, and with neither the text
        // part is left out; a line reads like TimerObj active text "12:34" at (0, 0).
        if ((shown.GetComponent<Text>()?.text ?? shown.GetComponent<GUIText>()?.text) is string text)
            line += $" text \"{text}\"";
        if (shown.GetComponent<Image>() is Image image)
            line += $" sprite {image.sprite?.name ?? "none"} alpha {image.color.a}";
        if (shown.GetComponent<RectTransform>() is RectTransform rect)
            line += $" at ({rect.anchoredPosition3D.x}, {rect.anchoredPosition3D.y})";
        return line;
    }
}
