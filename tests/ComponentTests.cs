/*
 * Builds single components and the tank scripts by hand, or loads the Battle scene, then steps the
 * engine and checks what they changed. Time moves only through GameTest's helpers: Run turns
 * seconds into frames at 60 per second, so each timing below is a frame count. Private inspector
 * fields are filled with GameTest.Set before the first frame.
 */
using System;
using System.Linq;
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using Xunit;

// The small components and the tank scripts, each run as a scene would run it.
public class ComponentTests : GameTest
{
    [Fact]
    public void FpsScriptShowsTheFrameRate()
    {
        var go = new GameObject("Fps");
        var text = go.AddComponent<GUIText>();
        go.AddComponent<FpsScript>();
        Run(1.1f);
        // Run(1.1f) is 66 frames, so over a second has passed; the label is "FPS:" and a whole
        // number, allowed one either side of 60.
        Assert.InRange(int.Parse(text.text.Replace("FPS:", "")), 59, 61);
    }

    [Fact]
    public void SubCameraCopiesTheMainProjection()
    {
        var main = new GameObject("Main").AddComponent<Camera>();
        var sub = new GameObject("Sub").AddComponent<Camera>();
        var go = new GameObject("SubCamera");
        var copier = go.AddComponent<SubCamera>();
        Set(copier, "_main_camera", main);
        Set(copier, "_sub_camera", sub);
        main.fieldOfView = 30f;
        main.farClipPlane = 500f;
        // The main camera's values change before any frame runs; six frames later the sub camera
        // must show them.
        Run(0.1f);
        Assert.Equal(30f, sub.fieldOfView);
        Assert.Equal(500f, sub.farClipPlane);
    }

    [Fact]
    public void MakeLineFromMeshTurnsTrianglesIntoLines()
    {
        var go = new GameObject("Mesh");
        var mesh = new Mesh { triangles = new[] { 0, 1, 2, 2, 1, 3 } };
        go.AddComponent<MeshFilter>().mesh = mesh;
        go.AddComponent<MeshRenderer>();
        var maker = go.AddComponent<MakeLineFromMesh>();
        Engine.Step(1);
        Assert.Equal(MeshTopology.Lines, mesh.GetTopology(0));
        // Each triangle becomes its three edges: (0,1,2) gives 0-1, 1-2, 2-0 and (2,1,3) gives
        // 2-1, 1-3, 3-2, so six indices become twelve.
        Assert.Equal(new[] { 0, 1, 1, 2, 2, 0, 2, 1, 1, 3, 3, 2 }, mesh.GetIndices(0));
        var block = new MaterialPropertyBlock();
        // The colour is read back from the renderer's property block under "_Color".
        maker.SetLineColor(Color.white);
        go.GetComponent<Renderer>().GetPropertyBlock(block);
        Assert.Equal(Color.white, block.GetColor("_Color"));

        // A skinned renderer turns its own copy into lines; the shared mesh asset keeps its triangles.
        var skinned = new GameObject("Skinned").AddComponent<SkinnedMeshRenderer>();
        skinned.sharedMesh = new Mesh { triangles = new[] { 0, 1, 2 } };
        var shared = skinned.sharedMesh;
        skinned.gameObject.AddComponent<MakeLineFromMesh>();
        Engine.Step(1);
        Assert.Equal(MeshTopology.Lines, skinned.sharedMesh.GetTopology(0));
        Assert.Equal(MeshTopology.Triangles, shared.GetTopology(0));
    }

    [Fact]
    public void MapPrefabTestAddsABuildingEveryFiveSeconds()
    {
        var go = new GameObject("Map");
        Set(go.AddComponent<MapPrefabTest>(), "_prefab_list", new[] { Resources.Load<GameObject>("Effects/TrailItem") });
        // The first step places a building at height 0; each Run(5.1f) of 306 frames crosses
        // another five-second mark, giving children at y 0, 5 and 10.
        Engine.Step(1);
        Run(5.1f);
        Run(5.1f);
        Assert.Equal(new[] { 0f, 5f, 10f }, go.transform.Cast<Transform>().Select(t => t.position.y));
        Assert.True(go.transform.GetChild(2).gameObject.isStatic);
    }

    [Fact]
    public void StartBannerRisesWaitsAndHides()
    {
        Load("Battle");
        var banner = GameObject.Find("GameBanner").GetComponent<GameBanner>();
        banner.Init(GameBanner.BannerType.Start);
        var start = GameObject.Find("StartBanner");
        // Run(0.6f) is 36 frames during which the banner stays at -368; 72 frames later it has
        // risen, and 24 after that it is inactive.
        Run(0.6f);
        Assert.Equal(-368f, start.transform.localPosition.y);
        Run(1.2f);
        Assert.True(start.transform.localPosition.y > -368f);
        Run(0.4f);
        Assert.False(start.activeSelf);

        banner.Init(GameBanner.BannerType.Goal);
        Run(0.6f);
        Assert.Equal(-128f, GameObject.Find("GoalBanner").transform.localPosition.y);
        Assert.NotNull(GameObject.Find("GoalOverlay"));
    }

    [Fact]
    public void DebugParamLabelsShowVacuumPowerAndHpEachSecond()
    {
        BaseManager();
        var view = DebugParamLabelView.Create(new GameObject("Parent").transform);
        Assert.Equal("バキュームパワー:100", Find<UILabel>("VacuumPower").text);
        Profile.playerData._hp = 7;
        Run(0.5f);
        // Hp was set to 7 but the label shows 0 after 30 frames and 7 after 66, so it refreshes
        // about once a second.
        Assert.Equal("HPの所持数:0", Find<UILabel>("GetHp").text);
        Run(0.6f);
        Assert.Equal("HPの所持数:7", Find<UILabel>("GetHp").text);
    }

    [Fact]
    public void LoadStreamingAssetsFileHandsOverALocalFile()
    {
        string local = null;
        // No frame runs before the check, so for a local path the callback has fired before
        // LoadStart returns.
        LoadStreamingAssetsFile.LoadStart("params/param.json", text => local = text);
        Assert.Contains("upgradePrice2", local);
    }

    [Fact]
    public void CheckColliderForwardsHits()
    {
        var a = new GameObject("A");
        a.AddComponent<BoxCollider>().isTrigger = true;
        var check = CheckCollider.AddScript(a);
        Collider got = null;
        check.OnTriggerEnterCallBack = c => got = c;
        var b = new GameObject("B");
        b.AddComponent<BoxCollider>();
        b.AddComponent<Rigidbody>();
        b.transform.position = new Vector3(0.5f, 0, 0);
        // At x 0.5 the two boxes overlap; with the Rigidbody on B, one step raises A's trigger
        // enter with B's collider.
        Engine.Step(1);
        Assert.Same(b.GetComponent<BoxCollider>(), got);
    }

    [Fact]
    public void TankRunsTranslatesItsTrailsAndFires()
    {
        Engine.RegisterPrefab("Tests/Projectile", () =>
        {
            var shell = new GameObject("Projectile").AddComponent<TankProjectile>();
            shell.Speed = 10f;
            shell.Lifetime = 1f;
            return shell.gameObject;
        });
        var tank = new GameObject("Tank");
        var forward = tank.AddComponent<TankAlwaysForward>();
        forward.Speed = 0.1f;
        forward.TrailSpeed = 0.01f;
        forward.TrailMaterial = new Material();
        var trail = new GameObject("Trail");
        trail.transform.SetParent(tank.transform, false);
        var trailRenderer = trail.AddComponent<TrailRenderer_Base>();
        var translator = tank.AddComponent<TankTranslator>();
        translator.TranslateDistance = 2f;
        translator.TrailTranslationEnabled = true;
        tank.AddComponent<Animation>().clip = new AnimationClip { length = 0.5f };
        var weapon = tank.AddComponent<TankWeaponController>();
        weapon.ProjectilePrefab = Resources.Load<GameObject>("Tests/Projectile").GetComponent<TankProjectile>();
        weapon.Nozzle = tank.transform;

        // Speed and TrailSpeed act per frame: 60 frames give 0.1 × 60 = 6 units forward and 0.01 ×
        // 60 = 0.6 of texture offset.
        Run(1);
        Assert.Equal(6f, tank.transform.position.z, 3);
        Assert.Equal(0.6f, forward.TrailMaterial.mainTextureOffset.x, 3);

        Input.PressKey(KeyCode.A);
        Engine.Step(1);
        Assert.Equal(2f, tank.transform.position.x);
        Assert.All(trailRenderer.points, p => Assert.Equal(2f, p.x));

        // Two presses one frame apart must yield only one shell.
        Input.PressKey(KeyCode.Space);
        Engine.Step(1);
        Input.PressKey(KeyCode.Space);
        Engine.Step(1);
        var shells = UnityEngine.Object.FindObjectsOfType<TankProjectile>();
        Assert.Single(shells);
        float z = shells[0].transform.position.z;
        // The shell moves per second: 30 frames at speed 10 add 5 units, and once past its 1 s
        // lifetime it is gone.
        Run(0.5f);
        Assert.Equal(z + 5f, shells[0].transform.position.z, 1);
        Run(0.6f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<TankProjectile>());
    }
}
