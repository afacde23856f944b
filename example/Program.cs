// Does the Unity player's part on the stand-in in stubs/. It builds the scene in code,
// reads one event a line from standard input, runs a frame after each and prints what a player
// would see then.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each frame adds 0.0625 s of game time, scaled by Time.timeScale; the wait event divides by it to
// count frames.
const float frame = 1 / 16f;

// The object joins the scene in the GameObject constructor, so Find reaches it by name at once.
T Add<T>(string name, string tag = "Untagged") where T : Component, new() => new GameObject(name) { tag = tag }.AddComponent<T>();

var player = Add<taptomove>("Player", "Player").gameObject;
// The Player needs a collider so that ColliderTagged can hand triggers the Player's own collider,
// found by the object's name.
player.AddComponent<Collider>();
var falling = Add<falldown>("Falldown").gameObject;
var stopper = Add<stop>("Stop").gameObject;
var panel = new GameObject("PausePanel");
// The pause menu gets the panel and the three objects whose scripts a pause switches off; Show
// prints those same three enabled flags.
var pause = Add<PausedScipts>("PauseMenu");
pause.pausedPanel = panel;
pause.player = player;
pause.a = falling;
pause.p = stopper;
Add<playerInfo>("PlayerInfo");
Add<SceneChangerScript>("Menu");
Add<LevelChanger>("Exit").nextLv = 2;
Add<bone_trigger1>("Bone");
// dynamic lets one loop set the same three texture fields on five portal types; the texture names
// are what Show prints for each drawn image.
foreach (var portal in new dynamic[] { Add<portal2>("Portal2"), Add<portal3>("Portal3"), Add<portal4>("Portal4"), Add<portal5>("Portal5"), Add<portal6>("Portal6") })
{
    portal.activatebtn = new Texture { name = "activate button" };
    portal.portalactivated = new Texture { name = "portal activated" };
    portal.findnextkey = new Texture { name = "find next key" };
}

// A collider tagged tag: the Player's own, or a new object's for any other tag.
Collider ColliderTagged(string tag) =>
    GameObject.Find(tag)?.GetComponent<Collider>() ?? Add<Collider>(tag, tag);

// GUI.drawn holds only what the last frame's OnGUI drew, since each frame clears it first.
string Show() => string.Join(" | ",
    "gui: " + string.Join(", ", GUI.drawn.Select(d => $"{d.image.name} at {d.position}")),
    $"time scale {Time.timeScale}",
    "pause panel " + (panel.activeSelf ? "shown" : "hidden"),
    $"enabled: taptomove {player.GetComponent<taptomove>().enabled}, falldown {falling.GetComponent<falldown>().enabled}, stop {stopper.GetComponent<stop>().enabled}",
    $"keys {portalcontroller.keysCollected}",
    $"p2on..p6on {portalcontroller.p2on} {portalcontroller.p3on} {portalcontroller.p4on} {portalcontroller.p5on} {portalcontroller.p6on}, pn1.p_1 {pn1.p_1}",
    $"bones.b1 {bones.b1}, bone " + (GameObject.Find("Bone") != null ? "in scene" : "gone"),
    $"bones {playerInfo.bonesCollected}, meat {playerInfo.meatCollected}",
    $"scene loaded {SceneManager.loaded}");

// This first frame runs Start on every script, so the start line already shows what Start changed.
PlayerLoop.Frame(frame);
Console.WriteLine("start -> " + Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A name with no object leaves target null, so enter, exit and press fall to default and are
    // skipped.
    var target = word.Length > 1 ? GameObject.Find(word[1]) : null;
    (float x, float y)? tap = null;
    switch (word.FirstOrDefault())
    {
        case "enter" or "exit" when target != null:
            // The third word is the collider's tag, Player by default; for example "enter Bone
            // Enemy" sends a new collider tagged Enemy.
            target.SendMessage(word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", ColliderTagged(word.Length > 2 ? word[2] : "Player"));
            break;
        case "tap":
            // The tap is only stored here; GUI.Button sees it in the frame run after the switch.
            tap = (float.Parse(word[1]), float.Parse(word[2]));
            break;
        case "press" when target != null:
            // For example "press Menu SceneChanger 3" calls SceneChanger(3) on each enabled script
            // of Menu; with no fourth word the argument is null.
            target.SendMessage(word[2], word.Length > 3 ? int.Parse(word[3]) : null);
            break;
        // The key and bone pickups are not in this code; these stand for what they would count.
        case "keys":
            portalcontroller.keysCollected = int.Parse(word[1]);
            break;
        case "collect":
            playerInfo.bonesCollected = int.Parse(word[1]);
            playerInfo.meatCollected = int.Parse(word[2]);
            break;
        case "wait":
            // The frame after the switch is the last one of the span, so this runs one fewer:
            // "wait 1" gives round(16) = 16, 15 here plus 1 below.
            for (var i = 1; i < Math.Round(float.Parse(word[1]) / frame); i++) PlayerLoop.Frame(frame);
            break;
        default:
            Console.WriteLine("skipped, unknown event or object: " + line);
            // continue skips the frame and the printout, so an unknown line changes nothing.
            continue;
    }
    PlayerLoop.Frame(frame, tap);
    Console.WriteLine(line + " -> " + Show());
}
