// core.requests: a window's request list goes to the server and each reply reaches
// Event_NetMessage; refused replies show the error; LoadHelper runs its queue.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreRequestTests : GameTest
{
    /// <summary>
    /// Builds the API URL from m and a, plus the cookie. Url("shop", "buy") is the request answered
    /// by Reply("amf/shop.buy").
    /// </summary>
    private static string Url(string m, string a)
    {
        return PVZ_networkManager.ServerPath + "/pvz/index.php/amf/api?m=" + m + "&a=" + a + "&pvz_ios_cookie=" + PVZ_networkManager.PVZ_Cookie;
    }

    [Fact]
    public void RepliesReachTheWindowThatAskedAndRefusalsShowTheError()
    {
        Reply("amf/shop.buy", "ok");
        // A reply with response 0 counts as refused, and its data text is what the error box
        // shows.
        Reply("amf/shop.list", "<reply><response>0</response><data>Not enough gold</data></reply>");
        Run("open RecordingWindow", "wait 0.1");
        RecordingWindow window = Window<RecordingWindow>("RecordingWindow");

        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(window, "buy", 1, Url("shop", "buy")));
        // This node names no window, yet the assert below expects its reply in the same window's
        // list.
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(null, "list", 2, Url("shop", "list")));
        // The group is taken before beginNetNodeList, so its state can be read after the list has
        // run.
        PVZ_netGroup_ctrl group = PVZ_networkManager.netGroup;
        PVZ_networkManager.beginNetNodeList();
        Run("wait 0.5");

        // Replies arrive in list order, each tagged with its id, state and outcome.
        Assert.Equal(new[] { "1 loadingOver ok", "2 loadingOver refused" }, window.replies);
        Assert.Equal(net_state.AllOver, group.state);
        Assert.Contains("errorLabel label=\"Not enough gold\"", Run("show PVZ_messagebox_lineError"));
    }

    [Fact]
    public void MissingReplyIsAnErrorAndAClosedWindowGetsNothing()
    {
        Run("open RecordingWindow", "wait 0.1");
        RecordingWindow window = Window<RecordingWindow>("RecordingWindow");
        PVZ_networkManager.CleanNetNodeList();
        // No Reply is registered for shop.none, so the server answers 404. The node ends hasError,
        // and the 404 shows in the error line.
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(window, "none", 3, Url("shop", "none")));
        PVZ_networkManager.beginNetNodeList();
        Run("wait 0.5");
        Assert.Equal(new[] { "3 hasError refused" }, window.replies);
        Assert.Contains("404", Window<PVZ_messagebox_errorLine>("PVZ_messagebox_lineError").errorLabel.text);

        Reply("amf/shop.buy", "ok");
        PVZ_networkManager.CleanNetNodeList();
        PVZ_networkManager.addNetNodeToList(PVZ_networkManager.createNetNode(window, "buy", 1, Url("shop", "buy")));
        PVZ_networkManager.beginNetNodeList();
        // The window is hidden before any frame runs, so the buy reply finds it closed and adds
        // nothing.
        window.hideWindow();
        Run("wait 0.5");
        Assert.Single(window.replies);
    }

    [Fact]
    public void LoadHelperRunsItsQueueThenFinishesTheGroupOnce()
    {
        Reply("amf/a.one", "1");
        Reply("amf/a.two", "2");
        List<string> calls = new List<string>();
        List<PVZ_netNode_ctrl> nodes = new List<PVZ_netNode_ctrl>
        {
            PVZ_networkManager.createNetNode(null, "one", 1, Url("a", "one")),
            PVZ_networkManager.createNetNode(null, "two", 2, Url("a", "two")),
        };
        // The callbacks are per-node done, per-node error and group finished. Right after the
        // start, at most half the queue is done.
        LoadHelper helper = new LoadHelper(nodes, n => calls.Add("done " + n.netNode.text), n => calls.Add("error " + n.ID), () => calls.Add("group"));
        helper.StartLoadingRequestGroup();
        Assert.InRange(helper.RequestFinishPercent(), 0f, 0.5f);
        Run("wait 0.5");
        // The group callback is recorded after the first node's done and before the second's.
        Assert.Equal(new[] { "done 1", "group", "done 2" }, calls);
        Assert.Equal(1f, helper.RequestFinishPercent());

        // A failed request lets the next one start.
        calls.Clear();
        PVZ_netNode_ctrl missing = PVZ_networkManager.createNetNode(null, "three", 3, Url("a", "three"));
        // The first node has no reply and fails. Its error callback runs, and the second node
        // still starts and finishes.
        new LoadHelper(new List<PVZ_netNode_ctrl> { missing, PVZ_networkManager.createNetNode(null, "one", 1, Url("a", "one")) }, n => calls.Add("done"), n => calls.Add("error " + n.ID), () => calls.Add("group")).StartLoadingRequestGroup();
        Run("wait 0.5");
        Assert.Equal(new[] { "error 3", "group", "done" }, calls);
        Assert.Equal(net_state.hasError, missing.state);

        // Two at a time: the group finishes once, with the last request to finish.
        calls.Clear();
        nodes = new List<PVZ_netNode_ctrl>();
        for (int i = 1; i <= 3; i++) nodes.Add(PVZ_networkManager.createNetNode(null, "one", i, Url("a", "one")));
        helper = new LoadHelper(nodes, n => calls.Add("done"), null, () => calls.Add("group"));
        // With up to two requests at once, three nodes give two dones, then the group callback,
        // then the last done.
        helper.MaxLoadCountSameTime = 2;
        helper.StartLoadingRequestGroup();
        Run("wait 0.5");
        Assert.Equal(new[] { "done", "done", "group", "done" }, calls);
    }
}
