// Builds the game's two scenes in code, as their scene files hold them: every object that a script's
// public fields name is made under the field's name and wired in. Art is left blank.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static MenuScript Menu;
    public static GameScript Game;
    public static Action Built = delegate { };
    // The sliders' value-changed events, by slider name, as the scene wires them.
    public static Dictionary<string, Action<float>> Sliders;

    // The build's scene list: 0 is the menu, 1 the gameplay.
    public static void Register()
    {
        Host.AddScene(0, () => { BuildMenu(); Built(); });
        Host.AddScene(1, () => { BuildGame(); Built(); });
    }

    static void BuildMenu()
    {
        Menu = new GameObject("Menu").AddComponent<MenuScript>();
        Menu.gameObject.AddComponent<ShowInterstitialScript>();
        Wire(Menu, new Dictionary<string, object> { ["ParkingId"] = "com.example.parking", ["Guns"] = 3, ["LockedImg"] = 14, ["LevelsBtns"] = 15 });
        foreach (var button in Menu.LevelsBtns) button.AddComponent<Button>();
        Menu.SettingsPanel.AddComponent<Animator>();
        Menu.GraphicsPanel.AddComponent<Animator>();
        HidePanels(null);
        Sliders = new Dictionary<string, Action<float>>
        {
            ["musicSlider"] = value => { Menu.musicSlider.value = value; Menu.musicControl(); },
            ["soundsSlider"] = value => { Menu.soundsSlider.value = value; Menu.SoundsControl(value); },
        };
    }

    static void BuildGame()
    {
        Game = new GameObject("GameScript").AddComponent<GameScript>();
        var player = new GameObject("Player");
        player.AddComponent<FPSController>();
        player.AddComponent<FPSInputControllerMobile>();
        var given = new Dictionary<string, object> { ["Player"] = player, ["gameScript"] = Game, ["Levels"] = 15, ["Guns"] = 3 };
        Wire(Game, given);
        Wire(player.AddComponent<GunHanddle>(), given);
        foreach (var level in Game.Levels) level.SetActive(false);
        var minimap = new GameObject("MinimapCamera");
        minimap.transform.position = new Vector3(0, 100, 0);
        minimap.AddComponent<Minimap>().Player = player.transform;
        HidePanels("InfoPanel");
        Sliders = new Dictionary<string, Action<float>>();
    }

    static void HidePanels(string shown)
    {
        foreach (var panel in Host.Objects.Where(o => o.name.EndsWith("Panel") && o.name != shown)) panel.SetActive(false);
    }

    // A field takes the object given under its name, an array the number of items given (none if
    // not), and anything else a new object; a script of the game's own is wired in turn.
    static void Wire(MonoBehaviour script, Dictionary<string, object> given)
    {
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if (field.GetValue(script) != null) continue;
            given.TryGetValue(field.Name, out var value);
            var type = field.FieldType.GetElementType();
            if (type != null)
            {
                var items = Array.CreateInstance(type, value is int length ? length : 0);
                for (int i = 0; i < items.Length; i++) items.SetValue(Make(type, $"{field.Name}[{i}]", given), i);
                value = items;
            }
            field.SetValue(script, value ?? Make(field.FieldType, field.Name, given));
        }
    }

    static object Make(Type type, string name, Dictionary<string, object> given)
    {
        if (type == typeof(AudioClip)) return new AudioClip { name = name };
        var gameObject = new GameObject(name);
        if (type == typeof(GameObject)) return gameObject;
        var component = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(gameObject, null);
        if (type.Namespace == null) Wire((MonoBehaviour)component, given);
        return component;
    }
}
