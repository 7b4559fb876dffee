// The start: does the engine's part. Builds the two scenes, loads the menu, and reads one command a
// line: NAME [NUMBER] taps a button, slide SLIDER VALUE, move H V, wait SECONDS. After each line it
// prints what the line changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--online") Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    else if (args[i] == "--installed") Host.InstalledPackages.Add(args[++i]);
}
var last = new Dictionary<string, string>();
Scenes.Built = () => last = Snapshot();
Scenes.Register();
Host.LoadScene(0);
Step(1);
string line;
while (!Host.Quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    int frames = 1;
    if (words[0] == "wait") frames = (int)Math.Round(float.Parse(words[1]) * 30);
    else if (words[0] == "move")
    {
        Host.SetAxis("Horizontal", float.Parse(words[1]));
        Host.SetAxis("Vertical", float.Parse(words[2]));
    }
    else if (words[0] == "slide" && Scenes.Sliders.TryGetValue(words[1], out var slide)) slide(float.Parse(words[2]));
    else Tap(words);
    Step(frames);
}

// Calls the public method of that name on the first of the scene's scripts that has it.
static void Tap(string[] words)
{
    foreach (var script in Host.Scripts)
    {
        var method = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (method == null) continue;
        method.Invoke(script, method.GetParameters().Select(p => Convert.ChangeType(words.ElementAtOrDefault(1) ?? "0", p.ParameterType)).ToArray());
        return;
    }
    Console.WriteLine("nothing in this scene answers " + string.Join(" ", words));
}

void Step(int frames)
{
    for (int i = 0; i < frames; i++) Host.Frame(1f / 30);
    var now = Snapshot();
    foreach (var entry in now.Where(e => !last.TryGetValue(e.Key, out var before) || before != e.Value)) Console.WriteLine(entry.Value);
    last = now;
}

static Dictionary<string, string> Snapshot()
{
    var state = new Dictionary<string, string>();
    foreach (var o in Host.Objects)
    {
        state[o.name] = o.name + (o.activeInHierarchy ? " shown" : " hidden");
        state[o.name + " at"] = $"{o.name} at {o.transform.position} heading {o.transform.eulerAngles.y:0.##}";
        if (o.GetComponent<Text>() is Text text) state[o.name + " text"] = $"{o.name} text \"{text.text}\"";
        if (o.GetComponent<Button>() is Button button) state[o.name + " button"] = o.name + (button.interactable ? " interactable" : " not interactable");
        if (o.GetComponent<Slider>() is Slider slider) state[o.name + " slider"] = $"{o.name} value {slider.value:0.###}";
    }
    foreach (var pref in Host.Prefs) state["PlayerPrefs " + pref.Key] = $"PlayerPrefs {pref.Key} = {pref.Value}";
    return state;
}
