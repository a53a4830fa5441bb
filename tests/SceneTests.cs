/*
 * Tests the Main scene's moving parts. One test plays the game process through GameRun and reads
 * the raised-time label, the clock and PlayerPrefs. The others build Unity objects in-process and
 * drive them with EngineLoop.RunFrame: the Gradient's vertex colours, the walking cats and the
 * map's people. Each in-process test destroys what it made in finally and runs one more frame so
 * the destruction takes effect. The tests share the "Rules" collection because engine state is
 * shared.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Main scene's moving parts: the raised-time label and the clock through the game, the
/// walking cats and the gradient in-process (positions and vertex colours are not on the screen).
/// </summary>
[Collection("Rules")]
public class SceneTests
{
    const string Main = "Canvas/UI_MainGameView";

    [Fact]
    public void RaisedTimeRollsOverToAYearAndClockCounts()
    {
        var run = new GameRun();
        Directory.CreateDirectory(run.DataDir);
        // PlayerPrefs are written before the first start, so the raised time begins at month 12
        // while the save is still new.
        File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.json"), "{\"Month\":12}");
        var commands = new List<string> { "click UserAgreement_Panel(Clone)/YBtn" };
        commands.AddRange(Enumerable.Repeat("click " + Main + "/btn_Hire", 10));
        commands.AddRange(new[] { "show " + Main + "/TimeManager", "show " + Main + "/GetTime", "wait 2", "show " + Main + "/GetTime" });
        // Dragging slot 0 onto slot 1 merges the cats to a new level, which moves the raised time
        // on.
        commands.AddRange(new[] { "drag " + Main + "/GridContent/#0 " + Main + "/GridContent/#1", "wait 0.5", "show " + Main + "/TimeManager" });
        string screen = run.Play(commands.ToArray());

        // 第12个月之后合成出新等级：进到1年1月，存进 PlayerPrefs
        string[] raised = screen.Split('\n').Where(l => l.StartsWith(Main + "/TimeManager/Text: ")).Select(l => l.Substring(l.IndexOf(": ") + 2).TrimEnd('\r')).ToArray();
        Assert.Equal(new[] { "猫咪已养成12月", "猫咪已养成1年1月" }, raised);
        Assert.Equal(1, (int)run.Prefs["Month"]);
        Assert.Equal(1, (int)run.Prefs["Year"]);

        // 时钟：hh:mm:ss，两秒后多两秒左右
        int[] seconds = Regex.Matches(screen, Main + @"/GetTime: (\d\d):(\d\d):(\d\d)\r?\n")
            .Select(m => int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 + int.Parse(m.Groups[3].Value)).ToArray();
        Assert.Equal(2, seconds.Length);
        // Both clock readings are seconds of the day. A gap of 2 or 3 allows for timing around
        // "wait 2".
        Assert.InRange(seconds[1] - seconds[0], 2, 3);
    }

    [Fact]
    public void GradientColoursVerticesFromBottomToTop()
    {
        var go = new GameObject("Text");
        Gradient gradient = go.AddComponent<Gradient>();
        gradient.topColor = new Color32(255, 0, 0, 255);
        gradient.bottonColor = new Color32(0, 0, 255, 255);
        var vh = new VertexHelper();
        // The vertices have y = 0, 50, −50 and 25, so the top is 50 and the bottom −50.
        foreach (float y in new[] { 0f, 50f, -50f, 25f })
        {
            vh.AddVert(new UIVertex { position = new Vector3(y * 2, y, 0) });
        }
        try
        {
            gradient.ModifyMesh(vh);
            var colours = new List<Color32>();
            for (int i = 0; i < 4; i++)
            {
                UIVertex v = new UIVertex();
                vh.PopulateUIVertex(ref v, i);
                colours.Add(v.color);
            }
            // 中间一半一半，顶部全红，底部全蓝，四分之三处多红
            Assert.Equal(new[] { 127, 255, 0, 191 }, colours.Select(c => (int)c.r));
            Assert.Equal(new[] { 127, 0, 255, 63 }, colours.Select(c => (int)c.b));

            // 物体未激活时不改
            go.SetActive(false);
            var untouched = new VertexHelper();
            untouched.AddVert(new UIVertex { position = new Vector3(0, 10, 0) });
            untouched.AddVert(new UIVertex { position = new Vector3(0, -10, 0) });
            gradient.ModifyMesh(untouched);
            UIVertex first = new UIVertex();
            untouched.PopulateUIVertex(ref first, 0);
            // The vertices keep their default colour, so red plus blue stays 0.
            Assert.Equal(0, first.color.r + first.color.b);
        }
        finally
        {
            Object.Destroy(go);
            EngineLoop.RunFrame();
        }
    }

    [Fact]
    public void WalkerLoopsWhileItsSlotWorksAndReturnsWhenItStops()
    {
        // 与 UI_MainGameView 相同的摆放：View/CatWalk/TextScript，旁边 View/GridContent 里是格子
        var view = new GameObject("View");
        var script = new GameObject("TextScript");
        script.transform.SetParent(new GameObject("CatWalk").transform);
        script.transform.parent.SetParent(view.transform);
        var walk = script.AddComponent<TextScript>();
        walk.CatPos = Child(script, "CatPos", Vector3.zero).transform;
        walk.MovePos = Child(script, "MovePos", Vector3.zero).transform;
        Child(walk.MovePos.gameObject, "Pos1", new Vector3(4, 0, 0));
        Child(walk.MovePos.gameObject, "Pos2", new Vector3(4, -2, 0));
        GameObject template = Child(Child(script, "Template", Vector3.zero), "CatObj", Vector3.zero);
        // The template's parent is inactive, so the template is never shown itself and only its
        // copies walk.
        template.transform.parent.gameObject.SetActive(false);
        template.AddComponent<Image>();
        template.AddComponent<TextMove>();
        walk.CatObj = template;
        GameObject content = Child(view, "GridContent", Vector3.zero);
        GameObject slot = Child(content, "Grid", Vector3.zero);
        Sprite sprite = Resources.Load<Sprite>("Sprites/cat07");
        Child(slot, "Cat", Vector3.zero).AddComponent<Image>().sprite = sprite;
        // The "Working" child marks the slot as working; the test turns it off later to stop the
        // walker.
        GameObject working = Child(slot, "Working", Vector3.zero);
        try
        {
            var xs = new List<float>();
            Transform walker = null;
            // This runs 60 frames about 16 ms apart. Each frame the walker must stay within the
            // box between CatPos (0,0), Pos1 (4,0) and Pos2 (4,−2).
            for (int i = 0; i < 60; i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(16);
                walker = walk.CatPos.GetChild(0);
                xs.Add(walker.position.x);
                Assert.True(walker.position.y <= 0 && walker.position.y >= -2 && walker.position.x >= 0 && walker.position.x <= 4);
            }
            // 一个格子一只，图片取自格子的猫；走到第一个点，再回到起点重走
            Assert.Equal(1, walk.CatPos.childCount);
            Assert.Same(sprite, walker.GetComponent<Image>().sprite);
            int far = xs.FindIndex(x => x > 3.9f);
            Assert.True(far >= 0, "never reached Pos1");
            // After the first frame past x = 3.9 (at Pos1), some later x below 0.5 shows the
            // walker went back towards the start.
            Assert.Contains(xs.Skip(far), x => x < 0.5f);

            // 格子停工：回到起点停住
            working.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                EngineLoop.RunFrame();
                Thread.Sleep(16);
            }
            // Five frames after the slot stops working, the walker sits exactly at CatPos.
            Assert.Equal(Vector3.zero, walker.position);

            // 新格子：再多一只
            Child(Child(content, "Grid", Vector3.zero), "Cat", Vector3.zero).AddComponent<Image>();
            EngineLoop.RunFrame();
            Assert.Equal(2, walk.CatPos.childCount);
        }
        finally
        {
            Object.Destroy(view);
            EngineLoop.RunFrame();
        }
    }

    [Fact]
    public void PeopleOfACelebrationWalkFromMapPointToMapPoint()
    {
        // 地图界面的预制体：16 个地图点和 CreateActors；来的人先走向点 9，到了再走向相邻的点
        GameObject map = Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/UI_MapView"));
        try
        {
            // One frame runs first, so the prefab's start-up code has run before PeopleComing.
            EngineLoop.RunFrame();
            map.GetComponentInChildren<CreateActors>().PeopleComing();
            Transform person = map.GetComponent<UIMapView>().Create_Point.GetChild(0);
            var positions = new List<Vector3>();
            for (int i = 0; i < 30; i++)
            {
                EngineLoop.RunFrame();
                positions.Add(person.position);
            }
            // Thirty different positions show the person moved on every frame.
            Assert.Equal(30, positions.Distinct().Count());
        }
        finally
        {
            Object.Destroy(map);
            // The UIManager singleton is destroyed too, so no scene root is left for later Rules
            // tests.
            Object.Destroy(UIManager.Instance.gameObject);
            EngineLoop.RunFrame();
        }
    }

    static GameObject Child(GameObject parent, string name, Vector3 local)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        // The parent is set first, so the position is taken relative to the parent.
        go.transform.localPosition = local;
        return go;
    }
}
