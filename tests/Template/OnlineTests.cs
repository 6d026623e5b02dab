/*
 * Runs the online mode against the real RoomServer on loopback, or against a scripted HttpListener
 * that replays queued answers. The constructor takes a free loopback port by opening a TcpListener
 * on port 0 and stopping it, so the server or listener can bind that port afterwards. Script
 * starts the listener and a background Answer thread on first use. After that it only queues
 * answers, which Answer sends one per request in order, counting the requests. Until runs frames
 * in real time, because the network replies arrive on other threads. Dispose closes the listener
 * and resets the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

using Xunit;

using UnityEngine;

using FictionEngine.Game;
using FictionEngine.Template.Classic;

/// <summary>
/// T10: two players take turns in a room of the room server stand-in on loopback; then the room's
/// history, the save retries and the error popup.
/// </summary>
public class OnlineTests : IDisposable
{
    private readonly int m_port;
    private HttpListener m_script;
    private Queue<KeyValuePair<int, string>> m_answers;
    private int m_requests;

    public OnlineTests()
    {
        // Port 0 lets the system pick a free port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);

        free.Start();
        m_port = ((IPEndPoint)free.LocalEndpoint).Port;
        // Stopped at once so the port is free for the server or the script listener.
        free.Stop();
        Host.Reset();
    }

    public void Dispose()
    {
        if (m_script != null)
        {
            // Closing the listener makes the blocked GetContext throw, which ends the Answer
            // thread through its empty catch.
            m_script.Close();
        }
        Host.Reset();
    }

    [Fact]
    public void TwoPlayersTakeTurnsInARoomAndAThirdRunResumesIt()
    {
        RoomServer.RoomServer server = new RoomServer.RoomServer(m_port);

        try
        {
            Start("ann");
            Until(() => Choices().Count > 0);
            Assert.Equal(new[] { "I'm ready.", "Not yet." }, Choices());
            Host.Click(DemoScene.Choices().Where(b => b.name != "Checkpoint").ToList()[0]);
            Assert.Contains("Waiting Validation", DemoScene.Feedbacks());
            Until(() => DemoScene.Feedbacks().Contains("Other Player Turn"));
            // While it is the other player's turn, no choices show.
            Assert.Empty(Choices());

            // Start resets the host, so each player runs in a fresh scene and only the room server
            // carries state between them.
            Start("bob");
            Until(() => Choices().Count > 0);
            Assert.Contains("> I'm ready.", Flow());
            Assert.Equal(new[] { "Jo: I'll take the helm.", "Jo: I'm staying ashore." }, Choices());
            Host.Click(DemoScene.Choices().Where(b => b.name != "Checkpoint").ToList()[1]);
            Until(() => DemoScene.Feedbacks().Contains("Other Player Turn"));

            Start("ann");
            Until(() => Choices().Count > 0);
            // The resumed game replays the whole room history, with both players' choices.
            Assert.Equal(new[] { "Mara: The storm is coming. Are you ready?", "Night falls over the harbour.", "> I'm ready.", "Mara: Then Jo decides who steers.", "Jo: I'm staying ashore.", "Mara: Lights on or off?" }, Flow());
            Assert.Equal(new[] { "On.", "Off." }, Choices());
            // The other player's name comes from the room.
            Assert.Equal("bob", PlayerSettings.instance.Get("Name2"));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void TheHistorySkipsEmptyPartsAndNullIsNoHistory()
    {
        // History parts are separated by '-' and empty parts are skipped: "3--0-2-" gives 3, 0, 2.
        Script(200, "{\"player\":\"1\",\"seed\":\"7\",\"name1\":\"ann\",\"name2\":\"bob\",\"history\":\"3--0-2-\"}");
        // The string "null" as history means an empty path.
        Script(200, "{\"player\":\"0\",\"seed\":\"7\",\"name1\":\"ann\",\"name2\":\"\",\"history\":\"null\"}");

        GameData room = null;
        GameData empty = null;
        OnlineDataManager manager = new OnlineDataManager(0, "story");

        manager.Load(data => room = data);
        Until(() => room != null);
        Assert.Equal(new[] { 3, 0, 2 }, room.path);
        // player and seed arrive as strings and are read as ints.
        Assert.Equal(new object[] { 1, 7, "ann", "bob" }, new object[] { room.player, room.seed, room.additionalFields["Name1"], room.additionalFields["Name2"] });

        // The same manager loads the room again.
        manager.Load(data => empty = data);
        Until(() => empty != null);
        Assert.Empty(empty.path);
        Assert.Equal("", empty.additionalFields["Name2"]);
    }

    [Fact]
    public void ASaveIsTriedFiveTimesThenItsLastErrorIsGiven()
    {
        // Nine failures, "down 0" to "down 8", then one success.
        for (int i = 0; i < 9; i++)
        {
            Script(500, "down " + i);
        }
        Script(200, "");

        OnlineDataManager manager = new OnlineDataManager(0, "story");
        List<string> errors = new List<string>();

        manager.Save(4, errors.Add);
        Until(() => errors.Count == 1);
        // The first save makes five attempts, requests 0 to 4, and reports the last body, "down
        // 4".
        Assert.Equal(new[] { "down 4" }, errors);
        Assert.Equal(5, m_requests);

        manager.Save(4, errors.Add);
        Until(() => errors.Count == 2);
        // The second save fails on requests 5 to 8 and succeeds on the tenth, so its reported
        // error is empty.
        Assert.True(string.IsNullOrEmpty(errors[1]));
        Assert.Equal(10, m_requests);
    }

    [Fact]
    public void ARoomThatCannotBeLoadedShowsTheErrorInThePopup()
    {
        // One 403 answer; its body becomes the popup text.
        Script(403, "The room is full.");
        Start("cid");
        Until(() => DemoScene.PopupText() != null);

        Assert.Equal("The room is full.", DemoScene.PopupText());
        // No story text appears when the room cannot be loaded.
        Assert.Empty(Flow());
    }

    #region Helpers

    /// <summary>Starts the example's scene online, as the menu sets it, for this player of room "r".</summary>
    private void Start(string name)
    {
        Host.Reset();
        // These settings are what the menu would set before the online scene starts.
        PlayerSettings.instance.Add("Online", true);
        PlayerSettings.instance.Add("Server", "http://127.0.0.1:" + m_port + "/");
        PlayerSettings.instance.Add("Room", "r");
        PlayerSettings.instance.Add("Name", name);
        DemoScene.Build(TestPaths.resources);
    }

    /// <summary>Runs frames in real time until the condition holds, for 10 s at most.</summary>
    private static void Until(Func<bool> done)
    {
        // 1000 rounds of a frame and a 10 ms sleep come to about 10 s.
        for (int i = 0; i < 1000 && !done(); i++)
        {
            Host.Frame();
            Thread.Sleep(10);
        }
        // Thirty more frames let the scene finish reacting after the condition holds.
        Host.Frames(30);
    }

    private static List<string> Flow()
    {
        // Flattens the message chunks into one list of lines.
        return DemoScene.Messages().SelectMany(chunk => chunk).ToList();
    }

    /// <summary>The story's choices, without the checkpoint button that shows until the game starts.</summary>
    private static List<string> Choices()
    {
        return DemoScene.Choices().Where(b => b.name != "Checkpoint").Select(b => b.GetComponentInChildren<UnityEngine.UI.Text>().text).ToList();
    }

    /// <summary>Queues a server answer (status and body) for the next request.</summary>
    private void Script(int status, string body)
    {
        if (m_script == null)
        {
            m_script = new HttpListener();
            // Uses the same base address that Start puts in the Server setting.
            m_script.Prefixes.Add("http://127.0.0.1:" + m_port + "/");
            m_script.Start();
            PlayerSettings.instance.Add("Server", "http://127.0.0.1:" + m_port + "/");
            m_answers = new Queue<KeyValuePair<int, string>>();
            // A background thread does not keep the test process alive.
            new Thread(Answer) { IsBackground = true }.Start();
        }
        m_answers.Enqueue(new KeyValuePair<int, string>(status, body));
    }

    private void Answer()
    {
        try
        {
            while (true)
            {
                HttpListenerContext context = m_script.GetContext();
                // Answers are taken in the order Script queued them, one per request.
                KeyValuePair<int, string> answer = m_answers.Dequeue();
                byte[] bytes = Encoding.UTF8.GetBytes(answer.Value);

                // Counted before the reply is written, so the count already includes this request
                // when the client gets the answer.
                m_requests++;
                context.Response.StatusCode = answer.Key;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
        catch (Exception)
        {
        }
    }

    #endregion
}
