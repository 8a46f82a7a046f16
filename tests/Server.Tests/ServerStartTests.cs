/*
 * Starts one shared server for the "Server" test collection and checks it from outside. The
 * fixture picks free loopback ports and launches the Python master-server process. It sends
 * default web requests to that process through the proxy setting, then runs MainForm on an STA
 * thread and waits until the form is shown. The tests rely on state the fixture sets in Globals,
 * such as IOPath and gameServerPort, and on static server state. Dispose closes the form on its
 * own thread, joins the UI and server threads, then kills the master process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Lidgren.Network;
using Xunit;

/// <summary>
/// Starts the server once, the way the program does: MainForm runs on a thread of its own under
/// Application.Run, and constructing it initializes every manager and starts GALLAVOServer. The
/// data files are copied beside the test assembly; IOPath points there, since the runner may load
/// the assemblies from a shadow copy. The master-server stand-in runs beside it, reached through
/// the proxy setting as in a real run.
/// </summary>
public class ServerFixture : IDisposable
{
    public MainForm mainForm;
    public int masterServerPort;
    private Process masterServer;
    private Thread uiThread;

    public ServerFixture()
    {
        // Trailing separators are trimmed so IOPath never ends in one; for example, "bin/" becomes
        // "bin".
        Globals.IOPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        // Binding to port 0 lets the OS choose a free UDP port. The socket is closed at once so
        // the server can bind that port itself.
        using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
        {
            Globals.gameServerPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }
        // The same trick finds a TCP port for the master process. The listener is stopped before
        // the process starts so the process can bind the port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        masterServerPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // The script path is quoted so spaces survive, and the port is the script's only argument.
        masterServer = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Globals.IOPath, "master_server.py") + "\" " + masterServerPort) { UseShellExecute = false, RedirectStandardError = true });
        // Reading stderr asynchronously and discarding it keeps the pipe drained, so the child
        // never blocks on a full buffer.
        masterServer.ErrorDataReceived += (s, e) => { };
        masterServer.BeginErrorReadLine();
        // Polls until a TCP connect succeeds, meaning the process is listening. TestClient.WaitFor
        // fails the fixture after five seconds.
        TestClient.WaitFor(() =>
        {
            try { using (new TcpClient("127.0.0.1", masterServerPort)) { return true; } }
            catch (SocketException) { return false; }
        });
        // Every WebRequest that has no proxy of its own now goes to the master process's port.
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + masterServerPort);

        // Set from Shown, which fires after construction has started the server and the form has
        // appeared.
        ManualResetEvent started = new ManualResetEvent(false);
        uiThread = new Thread(() =>
        {
            mainForm = new MainForm();
            mainForm.Shown += (s, e) => started.Set();
            Application.Run(mainForm);
        });
        // Windows Forms needs a single-threaded apartment for its window and message loop.
        uiThread.SetApartmentState(ApartmentState.STA);
        uiThread.Start();
        // If the window is not shown within 20 seconds, construction fails, and so does every test
        // in the collection.
        Assert.True(started.WaitOne(20000), "window not shown");
    }

    /// <summary>
    /// Runs f on the window's thread, as its controls' handlers run.
    /// </summary>
    public T OnForm<T>(Func<T> f)
    {
        // Invoke blocks until f has run on the UI thread and returns its result as object.
        return (T)mainForm.Invoke(f);
    }

    public void OnForm(Action a)
    {
        mainForm.Invoke(a);
    }

    public void Dispose()
    {
        // Closing the main form ends Application.Run, which lets uiThread finish. The joins are
        // bounded so that a hung thread cannot stall disposal.
        OnForm(() => mainForm.Close());
        uiThread.Join(10000);
        GALLAVOServer.serverThread.Join(10000);
        masterServer.Kill();
    }
}

/// <summary>
/// Tests marked with this collection name share one ServerFixture instance.
/// </summary>
[CollectionDefinition("Server")]
public class ServerCollection : ICollectionFixture<ServerFixture>
{
}

[Collection("Server")]
public class ServerStartTests
{
    private static void WaitFor(Func<bool> step)
    {
        TestClient.WaitFor(step);
    }

    [Fact]
    public void StartedServerAnswersDiscoveryAndAcceptsAConnection()
    {
        Assert.True(GALLAVOServer.serverThread.IsAlive);

        NetClient client = new NetClient(new NetConfiguration(Globals.appId));
        client.Start();
        NetBuffer buffer = client.CreateBuffer();
        NetMessageType type;
        try
        {
            client.DiscoverLocalServers(Globals.gameServerPort);
            // type is set on every read. Once ServerDiscovered arrives, the buffer holds the
            // server's endpoint.
            WaitFor(() => client.ReadMessage(buffer, out type) && type == NetMessageType.ServerDiscovered);
            IPEndPoint server = buffer.ReadIPEndPoint();
            Assert.Equal(Globals.gameServerPort, server.Port);

            NetBuffer hail = client.CreateBuffer();
            hail.Write("test client");
            client.Connect(server, hail.ToArray());
            // Waits for a StatusChanged message that arrives while the status is Connected.
            WaitFor(() => client.ReadMessage(buffer, out type) && type == NetMessageType.StatusChanged && client.Status == NetConnectionStatus.Connected);
        }
        finally
        {
            // Runs even when an assertion fails, so the client socket does not outlive the test.
            client.Shutdown("test done");
        }
    }

    [Fact]
    public void ReserveListSurvivesAReload()
    {
        ReserveList.AddPlayerToReserveList("Reserved Pilot");
        // Reloading means the check tests what was kept, not just what is in memory. The
        // differently capitalised lookup expects names to match without regard to case.
        ReserveList.Initialize();
        Assert.True(ReserveList.PlayerIsOnReserveList("RESERVED pilot"));

        ReserveList.RemovePlayerFromReserveList("Reserved Pilot");
        ReserveList.Initialize();
        Assert.False(ReserveList.PlayerIsOnReserveList("reserved pilot"));
    }

    private static void AssertCountsMatchActiveEntries(Zone zone)
    {
        Assert.Equal(Array.FindAll(zone.alienList, a => a.active).Length, zone.currentAlienCount);
        Assert.Equal(Array.FindAll(zone.pirateList, p => p.active).Length, zone.currentPirateCount);
        Assert.Equal(Array.FindAll(zone.alienStationList, s => s.active).Length, zone.currentAlienStationCount);
        Assert.Equal(Array.FindAll(zone.pirateStationList, s => s.active).Length, zone.currentPirateStationCount);
        Assert.Equal(Array.FindAll(zone.geonoidList, g => g.active).Length, zone.currentGeonoidCount);
    }

    [Fact]
    public void ZoneCountsEqualActiveEntriesAfterSpawningAndKills()
    {
        Zone zone = new Zone(0, "Test Zone", 10, 20, 10, 5, 50);
        zone.SpawnEnemies();
        AssertCountsMatchActiveEntries(zone);
        Assert.Equal(100, zone.currentAlienCount);
        Assert.Equal(50, zone.currentPirateCount);
        Assert.Equal(50, zone.currentGeonoidCount);

        // Values travel as ranged integers, so they must lie in the ranges the client reads.
        foreach (EnemyShip a in zone.alienList)
        {
            Assert.InRange(a.archetype, 0, Zone.maxAlienArchetype);
            Assert.InRange(a.orbitalDistance, Zone.minOrbitalDistance, Zone.maxOrbitalDistance);
            Assert.InRange(a.level, 10, 20);
            Assert.InRange(a.px, GALLAVOServer.zoneMin, GALLAVOServer.zoneMax);
        }

        // A second destroy of the same slot must not count twice: 100 becomes 99, not 98.
        zone.DestroyAlien(3);
        zone.DestroyAlien(3);
        zone.DestroyPirate(49);
        zone.DestroyAlienStation(0);
        zone.DestroyPirateStation(4);
        zone.DestroyGeonoid(7);
        AssertCountsMatchActiveEntries(zone);
        Assert.Equal(99, zone.currentAlienCount);

        // Respawning refills the zone: aliens back to 100 and alien stations back to 10.
        zone.SpawnEnemies();
        AssertCountsMatchActiveEntries(zone);
        Assert.Equal(100, zone.currentAlienCount);
        Assert.Equal(10, zone.currentAlienStationCount);
    }
}
