/*
 * Covers standalone helpers: audio switches and name mapping, atlas sprites, the explain dialog's
 * rows, mesh merging, file requests, delayed actions and dragging. The audio, atlas, dialog and
 * request tests read their effects from the log or screen text after Restart. The mesh, delay and
 * drag tests build their objects directly and drive them with ticks or pointer events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ClockStone;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class SmallPartsTests : GameTest
{
    static AudioManager Audio => CSingleton<AudioManager>.Instance;

    // Audio volumes follow the saved switches; Play maps names through MusicInfo; ChangeBGM, StopMusic, StopSound, BtClick.
    [Fact]
    public void AudioFollowsSwitches()
    {
        // With the saved music switch off, music volume is 0 after restart while sound stays at
        // 100.
        CenterManager.centerData.openBg = false;
        CenterManager.SavePlayData();
        Restart();
        Assert.Equal((0f, 100f), (AudioController.GetCategory("music").Volume, AudioController.GetCategory("sound").Volume));
        Assert.Contains("AudioController.Play pay_success", Logged(() => Audio.Play(Const.Pay_Success)));
        Assert.Contains("AudioController.Play Ring_1", Logged(() => Audio.Play("Ring_1")));
        Assert.Contains("AudioController.Play tap", Logged(Audio.BtClick));
        // Changing to the track named by Const.Background_Music logs nothing, while another name
        // starts PlayMusic.
        Assert.Equal("", Logged(() => Audio.ChangeBGM(Const.Background_Music)));
        Assert.Contains("AudioController.PlayMusic other", Logged(() => Audio.ChangeBGM("other")));
        Assert.Contains("AudioController.Stop Ring_1", Logged(() => Audio.StopSound("Ring_1")));
        AudioController.GetCategory("music").Volume = 100;
        // StopMusic drops the music category back to 0 even after it was set to 100.
        Audio.StopMusic();
        Assert.Equal(0, AudioController.GetCategory("music").Volume);
        // With sound effects off, a button click plays nothing.
        SettingsCtro.settingsData.SoundEffect = false;
        Assert.Equal("", Logged(Audio.BtClick));
    }

    // Atlases load once; GetSprite gives the sprite or logs a missing atlas.
    [Fact]
    public void AtlasSprites()
    {
        Restart();
        var atlas = CSingleton<AtlasManager>.Instance;
        atlas.Init();
        Assert.Equal("veg_1", atlas.GetSprite(AtlasType.Veg, "veg_1").name);
        Sprite s = null;
        // A manager that never ran Init has no atlas, so it logs the missing atlas and returns
        // null.
        Assert.Contains("[Error] 没有找到这个精灵图集:Veg", Logged(() => s = new AtlasManager().GetSprite(AtlasType.Veg, "veg_1")));
        Assert.Null(s);
    }

    // The explain dialog shows one row per line, cloning and hiding rows; the sure button closes it.
    [Fact]
    public void ExplainDialogRows()
    {
        Restart();
        UIManager.Instance.Show<ExplainUI>();
        Engine.Tick(0.05f);
        var ui = Page<ExplainUI>();
        ui.EnterPanelUpdate(new List<string> { "一", "二", "三" });
        Assert.Contains("Content/row: \"一\"\nCanvas/ExplainUI/Content/row: \"二\"\nCanvas/ExplainUI/Content/row: \"三\"", Screen);
        // Given fewer lines than rows, only one row stays visible, holding 四.
        ui.EnterPanelUpdate(new List<string> { "四" });
        Assert.Single(Screen.Split('\n'), l => l.Contains("Content/row"));
        Assert.Contains("Content/row: \"四\"", Screen);
        Tap("ExplainUI/btnSure");
        Assert.False(ui.gameObject.activeSelf);
    }

    // GarnozoMergeMesh puts one mesh holding its own and every child mesh, in its own space, on its object.
    [Fact]
    public void MergeMeshOnStart()
    {
        var root = new GameObject("farm");
        // The offsets (root 1000, row 100, parts 0 and 10) show which space the merged vertices
        // use.
        root.transform.localPosition = new Vector3(1000, 0, 0);
        root.AddComponent<MeshFilter>().sharedMesh = Triangle();
        var row = new GameObject("row");
        row.transform.SetParent(root.transform);
        row.transform.localPosition = new Vector3(100, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            var c = new GameObject("part" + i);
            c.transform.SetParent(row.transform);
            c.transform.localPosition = new Vector3(10 * i, 0, 0);
            c.AddComponent<MeshFilter>().sharedMesh = Triangle();
        }
        root.AddComponent<GarnozoMergeMesh>();
        Engine.Tick(0.05f);
        var m = root.GetComponent<MeshFilter>().sharedMesh;
        // Three triangles give nine vertices in root space: vertex 1 is the root's own (1,0,0) at
        // x 1, with no 1000 added, and vertex 7 is the second part's (1,0,0) at 100 + 10 + 1 =
        // 111. Indices run 0 to 8, so each triangle is shifted by the vertices before it.
        Assert.Equal(9, m.vertices.Length);
        Assert.Equal(1, m.vertices[1].x);
        Assert.Equal(111, m.vertices[7].x);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 }, m.triangles);
    }

    static Mesh Triangle() => new Mesh { vertices = new[] { Vector3.zero, new Vector3(1, 0, 0), new Vector3(0, 1, 0) }, triangles = new[] { 0, 1, 2 } };

    // GetWWW answers (body, true) or (error, false); the same url can be asked again.
    [Fact]
    public void WebRequestAnswers()
    {
        Restart();
        var file = Path.Combine(saveDir, "a.txt");
        File.WriteAllText(file, "你好");
        (string, bool)? got = null;
        void Ask(string url)
        {
            got = null;
            MUniRxWWWRequest.Instance.GetWWW(url, (t, ok) => got = (t, ok));
            // Polls up to 100 ticks of 0.05 s, five seconds in all, until the callback sets got.
            for (int i = 0; i < 100 && got == null; i++) Engine.Tick(0.05f);
        }
        Ask("file://" + file);
        Assert.Equal(("你好", true), got);
        Ask("file://" + file);
        Assert.Equal(("你好", true), got);
        // A missing file answers false with a non-empty error text.
        Ask("file://" + file + ".none");
        Assert.False(got.Value.Item2);
        Assert.NotEmpty(got.Value.Item1);
    }

    // DelayTime runs the action after t seconds.
    [Fact]
    public void DelayTimeRunsLater()
    {
        bool done = false;
        UniRxExtension.DelayTime(2, () => done = true);
        // 1.9 s falls before the two-second delay; 0.2 s more passes it.
        Engine.Tick(1.9f);
        Assert.False(done);
        Engine.Tick(0.2f);
        Assert.True(done);
    }

    // UGUIDrag moves its element with the pointer, keeping the grip offset.
    [Fact]
    public void DragKeepsGrip()
    {
        var drag = new GameObject("card").AddComponent<UGUIDrag>();
        drag.transform.position = new Vector3(100, 50, 0);
        // The grip offset is object minus pointer, (10, 10) here: dragging to (120, 40) puts the
        // card at (130, 50), and end drag moves it once more, to (135, 70).
        drag.OnBeginDrag(new PointerEventData { position = new Vector2(90, 40) });
        Assert.Equal(new Vector3(100, 50, 0), drag.transform.position);
        drag.OnDrag(new PointerEventData { position = new Vector2(120, 40) });
        Assert.Equal(new Vector3(130, 50, 0), drag.transform.position);
        drag.OnEndDrag(new PointerEventData { position = new Vector2(125, 60) });
        Assert.Equal(new Vector3(135, 70, 0), drag.transform.position);
    }
}
