/*
 * Runs the server programs from the aliased Servers assembly on background threads and talks to
 * them over real sockets. The API client is a coroutine that advances only with Engine.Step, so
 * waits use slow frames that sleep 10 ms each to let answers arrive.
 */
extern alias Servers;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The debug menu's reload and the API client, against the server stand-ins.
public class NetTests : GameTest
{
    /// <summary>
    /// Polls the port up to 100 times, 50 ms apart; if it never opens, the method returns anyway
    /// and the test fails later.
    /// </summary>
    static void StartServer(int port, params string[] args)
    {
        new Thread(() => Servers::Program.Main(args)) { IsBackground = true }.Start();
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", port).Dispose(); return; } catch (SocketException) { Thread.Sleep(50); }
        }
    }

    static HttpClientHelper Call(string api, Hashtable param)
    {
        var helper = new HttpClientHelper();
        // Started on ConnectionHelper's singleton, the coroutine moves only as frames are stepped;
        // callers poll isDone.
        ConnectionHelper.GetInstance().StartCoroutine(helper.Call(api, param));
        return helper;
    }

    [Fact]
    public void ApiClientCompletesFailsAndTimesOut()
    {
        StartServer(ApiPort, "api", ApiPort.ToString(), "1700000000");
        long now = TimeManager.unixTime;
        // The client clock is pushed 5000 s ahead; after login it is back within 5 s of the real
        // time.
        TimeManager.AdjustClientTime(new Hashtable { { "time", now + 5000 } });

        // The client's master time is older than the server's: getMaster runs before the call completes.
        var helper = Call("login", new Hashtable { { "score", 5 } });
        RunUntil(() => helper.isDone, 10, true);
        Assert.False(helper.isError);
        Assert.Equal("login", helper.response["api"]);
        Assert.Equal(5, ((Hashtable)helper.response["request"])["score"]);
        // The server echoes the api name and the request, which also carries the device token the
        // client added.
        Assert.Equal(DeviceHandler.device, ((Hashtable)helper.response["request"])["device"]);
        Assert.Equal("1700000000", FileManager.Read(FileName.MasterUpdatedSec));
        Assert.InRange(TimeManager.unixTime - now, -5, 5);

        helper = Call("login", new Hashtable { { "error", 500 } });
        RunUntil(() => helper.isDone, 10, true);
        Assert.True(helper.isError);
        Assert.Equal(500, HttpClient.GetStatusCode(helper.response));

        // The server answers after 3 s; the client gives up after 15 s of frames.
        helper = Call("login", new Hashtable { { "wait", 3 } });
        // Without slow frames the 1200 frames pass in much less than 3 s of real time, so the
        // frame-counted timeout fires first.
        RunUntil(() => helper.isDone, 20);
        Assert.True(helper.isError);
        Assert.Equal((int)APIErrorCode.Time_Out, HttpClient.GetStatusCode(helper.response));
    }

    [Fact]
    public void ServerTabReloadsParamsStagesAndMapParts()
    {
        string dir = Directory.CreateTempSubdirectory("debugserver").FullName;
        StartServer(3753, "debug", "3753", dir);
        File.WriteAllText(dir + "/param.json", "{\"baseSpeed\": 40}");
        File.WriteAllText(dir + "/stageparam.csv", File.ReadAllText(Root + "/StreamingAssets/stageparam.csv").Replace("Stage1", "Reloaded"));
        Directory.CreateDirectory(dir + "/map_parts");
        File.WriteAllText(dir + "/map_parts/map_parts1.json", "[[-1, 7, -1]]");
        File.WriteAllText(dir + "/map_parts/map_parts2.json", "[]");

        Load("Battle");
        Run(0.5f);
        DebugMenuBase.Wakeup();
        Engine.Step(1);
        foreach (string caption in new[] { "SERVER", "<X", "<X", "<X", "0", "0", "1", "Close" })
        {
            GUI.QueueClick(caption);
            Engine.Step(2);
        }
        // Up to 30 s of slow frames until both map parts are set; after that the served baseSpeed
        // and the renamed stage are in use.
        RunUntil(() => DebugMenu.debugMapPartsString.Count == 2, 30, true);
        Assert.Equal(40f, ParamManager.param.baseSpeed);
        Assert.Equal("Reloaded", Profile.playStageData.master.name);

        // The next battle lays the reloaded parts.
        Load("Battle");
        Run(0.1f);
        // The reloaded part 1 row [-1, 7, -1] yields trash and no obstacle.
        Assert.Equal(5, Object.FindObjectsOfType<Trash>().Length);
        Assert.Empty(Object.FindObjectsOfType<Obstacle>());
    }
}
