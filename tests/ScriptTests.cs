using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the few objects it needs, as example/ does, and drives them through the
// stand-in's frames and SendMessage. The scripts share static state, so each test sets the
// statics it relies on.
public class ScriptTests
{
    // Inside every portal's activate button.
    static readonly (float, float) buttonPoint = (300, 220);

    public ScriptTests()
    {
        // xUnit builds a new instance for each test, so this runs before every one; NewScene also
        // restores the time scale that a pause test may leave at 0.
        PlayerLoop.NewScene();
        SceneManager.loaded = -1;
        // keysCollected, bones.b1, pn1.p_1 and the playerInfo counts are not reset here; the tests
        // that depend on them set them.
        portalcontroller.p2on = portalcontroller.p3on = portalcontroller.p4on = portalcontroller.p5on = portalcontroller.p6on = false;
    }

    static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    static Collider Tagged(string tag) => Add<Collider>(tag, tag);

    static string[] Drawn() => GUI.drawn.Select(d => d.image.name).ToArray();

    // A started portal with keys held and a collider tagged tag inside its trigger.
    static T Armed<T>(int keys, string tag = "Player") where T : MonoBehaviour, new()
    {
        // The object is named after the type, such as portal2, so Find reaches it by that name.
        var portal = Add<T>(typeof(T).Name);
        // T is only known to be a MonoBehaviour, so the three texture fields are set by name
        // through dynamic.
        dynamic textures = portal;
        textures.activatebtn = new Texture { name = "activate button" };
        textures.portalactivated = new Texture { name = "portal activated" };
        textures.findnextkey = new Texture { name = "find next key" };
        portalcontroller.keysCollected = keys;
        // This frame runs Start before the entry, so anything Start resets happens before the
        // collider arrives.
        PlayerLoop.Frame(0.25f);
        portal.gameObject.SendMessage("OnTriggerEnter", Tagged(tag));
        // This second frame lets OnGUI draw with the collider inside, so Drawn shows the button,
        // or nothing, on return.
        PlayerLoop.Frame(0.25f);
        return portal;
    }

    [Fact]
    public void LevelChanger_loads_level_nextLv_when_the_Player_enters()
    {
        var exit = Add<LevelChanger>("Exit");
        exit.nextLv = 2;
        // The message goes straight to the script between frames, after Start has run.
        PlayerLoop.Frame(0.25f);
        exit.gameObject.SendMessage("OnTriggerEnter", Tagged("Player"));
        Assert.Equal(2, SceneManager.loaded);
    }

    [Fact]
    public void SceneChanger_loads_scene_n()
    {
        // No frame runs, so Start is never called; the message reaches SceneChanger by reflection
        // with 3 as its one argument.
        Add<SceneChangerScript>("Menu").gameObject.SendMessage("SceneChanger", 3);
        Assert.Equal(3, SceneManager.loaded);
    }

    [Fact]
    public void PauseOn_shows_the_panel_and_stops_time_and_scripts_and_PauseOff_undoes_it()
    {
        var pause = Add<PausedScipts>("PauseMenu");
        pause.pausedPanel = new GameObject("PausePanel");
        pause.player = Add<taptomove>("Player", "Player").gameObject;
        pause.a = Add<falldown>("Falldown").gameObject;
        pause.p = Add<stop>("Stop").gameObject;
        bool[] Enabled() => new[] { pause.player.GetComponent<taptomove>().enabled, pause.a.GetComponent<falldown>().enabled, pause.p.GetComponent<stop>().enabled };

        pause.gameObject.SendMessage("PauseOn");
        // A frame after each message shows the state holding through Update and OnGUI; with
        // timeScale 0 game time does not advance.
        PlayerLoop.Frame(0.25f);
        Assert.True(pause.pausedPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { false, false, false }, Enabled());

        pause.gameObject.SendMessage("PauseOff");
        PlayerLoop.Frame(0.25f);
        Assert.False(pause.pausedPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new[] { true, true, true }, Enabled());
    }

    [Fact]
    public void The_Player_entering_the_bone_marks_b1_and_removes_the_bone_2_s_later()
    {
        bones.b1 = false;
        var bone = Add<bone_trigger1>("Bone").gameObject;
        PlayerLoop.Frame(0.25f);
        bone.SendMessage("OnTriggerEnter", Tagged("Player"));
        Assert.True(bones.b1);
        // Game time is now 0.25 + 1.75 = 2.0 s and the entry came at 0.25 s, so a 2 s wait is not
        // yet over; the next frame reaches 2.25 s.
        PlayerLoop.Frame(1.75f);
        Assert.Same(bone, GameObject.Find("Bone"));
        PlayerLoop.Frame(0.25f);
        Assert.Null(GameObject.Find("Bone"));
    }

    [Fact]
    public void playerInfo_reads_the_counts_at_Start_and_saves_them_every_frame()
    {
        // A fresh temp file; PlayerPrefs reloads whenever path changes, so values from earlier
        // tests do not carry over.
        PlayerPrefs.path = Path.GetTempFileName();
        File.WriteAllLines(PlayerPrefs.path, new[] { "bones=4", "meat=2" });
        playerInfo.bonesCollected = playerInfo.meatCollected = 0;
        Add<playerInfo>("PlayerInfo");
        PlayerLoop.Frame(0.25f);
        Assert.Equal((4, 2), (playerInfo.bonesCollected, playerInfo.meatCollected));

        playerInfo.bonesCollected = 5;
        PlayerLoop.Frame(0.25f);
        // No save is called by the test, so the one extra frame alone writes 5 to the file.
        Assert.Equal(new[] { "bones=5", "meat=2" }, File.ReadAllLines(PlayerPrefs.path));
    }

    [Fact]
    public void A_missing_prefs_key_reads_0()
    {
        // A random name in the temp folder names no file, so every key reads 0 and replaces the 7
        // set below.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        playerInfo.bonesCollected = playerInfo.meatCollected = 7;
        Add<playerInfo>("PlayerInfo");
        PlayerLoop.Frame(0.25f);
        Assert.Equal((0, 0), (playerInfo.bonesCollected, playerInfo.meatCollected));
    }

    // Exactly n keys and the Player inside: the button; a tap on it: activated, keys 0, the flag
    // set, then "portal activated", then "find next key", then nothing, and the button stays gone.
    static void Activates<T>(int n, Func<bool> flag) where T : MonoBehaviour, new()
    {
        // The five portals run inside one test with one constructor call, so the scene and time
        // are reset here; flags set by earlier portals stay true, and each call checks only its
        // own.
        PlayerLoop.NewScene();
        Armed<T>(n);
        Assert.Equal(new[] { "activate button" }, Drawn());
        Assert.False(flag());
        // buttonPoint falls inside the button that this frame's OnGUI draws; the tap comes at 0.75
        // s of game time.
        PlayerLoop.Frame(0.25f, buttonPoint);
        Assert.Equal(0, portalcontroller.keysCollected);
        Assert.True(flag());
        // Game time reaches 1.25 s here, 2.25 s after the next frame and 3.25 s after the last.
        PlayerLoop.Frame(0.5f);
        Assert.Equal(new[] { "portal activated" }, Drawn());
        PlayerLoop.Frame(1);
        Assert.Equal(new[] { "find next key" }, Drawn());
        portalcontroller.keysCollected = n;
        PlayerLoop.Frame(1);
        Assert.Empty(Drawn());
    }

    [Fact]
    public void Each_portal_activates_with_exactly_its_key_count_and_the_Player_inside()
    {
        Activates<portal2>(2, () => portalcontroller.p2on);
        Activates<portal3>(3, () => portalcontroller.p3on);
        Activates<portal4>(4, () => portalcontroller.p4on);
        Activates<portal5>(5, () => portalcontroller.p5on);
        Activates<portal6>(6, () => portalcontroller.p6on);
    }

    [Fact]
    public void A_collider_not_tagged_Player_changes_nothing()
    {
        bones.b1 = false;
        var exit = Add<LevelChanger>("Exit");
        exit.nextLv = 2;
        var bone = Add<bone_trigger1>("Bone").gameObject;
        // The 3 s frame below passes every delay the other tests wait for, so a late effect of the
        // Enemy entries would show too.
        Armed<portal2>(2, "Enemy");
        exit.gameObject.SendMessage("OnTriggerEnter", Tagged("Enemy"));
        bone.SendMessage("OnTriggerEnter", Tagged("Enemy"));
        PlayerLoop.Frame(3);
        Assert.Equal(-1, SceneManager.loaded);
        Assert.False(bones.b1);
        Assert.Same(bone, GameObject.Find("Bone"));
        Assert.Empty(Drawn());
    }

    [Fact]
    public void A_key_count_other_than_N_shows_no_button()
    {
        // Three keys for portal2 leave OnGUI drawing nothing, even with the Player inside.
        Armed<portal2>(3);
        Assert.Empty(Drawn());
    }

    [Fact]
    public void Leaving_the_trigger_hides_the_button()
    {
        var portal = Armed<portal2>(2);
        // A second collider tagged Player is sent, not the one that entered.
        portal.gameObject.SendMessage("OnTriggerExit", Tagged("Player"));
        PlayerLoop.Frame(0.25f);
        Assert.Empty(Drawn());
    }

    [Fact]
    public void A_tap_outside_the_button_does_nothing()
    {
        Armed<portal2>(2);
        // (10, 10) lies outside the button that buttonPoint (300, 220) hits.
        PlayerLoop.Frame(0.25f, (10, 10));
        Assert.Equal(2, portalcontroller.keysCollected);
        Assert.False(portalcontroller.p2on);
        Assert.Equal(new[] { "activate button" }, Drawn());
    }

    [Fact]
    public void portal3_clears_pn1_p_1_at_Start_and_sets_it_on_activation()
    {
        // Set true first, so that false after Armed shows Start cleared it.
        pn1.p_1 = true;
        Armed<portal3>(3);
        Assert.False(pn1.p_1);
        PlayerLoop.Frame(0.25f, buttonPoint);
        Assert.True(pn1.p_1);
    }
}
