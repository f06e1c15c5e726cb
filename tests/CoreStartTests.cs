// core.start, core.options-sound and core.debug-answers: the game starts with its settings,
// language texts and the player's data; the options window saves the settings; the audio object
// plays; DebugToolManager answers from its files while its flag is on.
using System.IO;
using UnityEngine;
using Xunit;

public class CoreStartTests : GameTest
{
    [Fact]
    public void GameStartsWithThePlayersDataAndTexts()
    {
        // 0.2 s lets the start load the settings, the texts and the player's data.
        Run("wait 0.2");
        Assert.Equal("Ann", game_manager.Player.NickName);
        Assert.Equal(12, game_manager.Player.grade);
        // The arguments fill the text's placeholders in order. A key with no text comes back as
        // the key itself.
        Assert.Equal("Spend 30 to buy 3 Seeds?", PVZ_XML_manager.getLanguageByName("@CrossServerShop02", "30", "3", "Seeds", null, null));
        Assert.Equal("@missing", PVZ_XML_manager.getLanguageByName("@missing"));
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void OptionsAcceptSavesTheSettingsForTheNextStart()
    {
        Run("open RecordingWindow", "wait 0.1", "click RecordingWindow/ButtonOption", "wait 0.5");
        // Volume and mute are changed while the options window is open, and the accept button then
        // saves them.
        audio_ctrl.changeVolume(0.4f);
        audio_ctrl.changeSoundMute(true);
        Run("click NGUI_windowOption/buttonAccept");

        Engine.Reset();
        // Volume and mute are set back to the defaults before the new start, so the asserts pass
        // only if the saved settings were loaded.
        audio_ctrl.changeVolume(1f);
        audio_ctrl.changeSoundMute(false);
        new Interpreter(Screen).Start("http://127.0.0.1:" + Server.Port, null);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.True(audio_ctrl.soundMute);
        Assert.True(audio_ctrl.bgm.mute);
    }

    [Fact]
    public void AudioObjectPlaysMusicAndSounds()
    {
        // One frame is enough for the music to start under the audio manager's object.
        Engine.Frame();
        Assert.True(audio_ctrl.bgm.isPlaying);
        Assert.Equal("bgm_music", audio_ctrl.bgm.clip.name);
        Assert.Same(game_manager.audioManager.transform, audio_ctrl.bgm.transform.parent);

        audio_ctrl.CreateBackMusic("battle");
        Assert.Equal("battle", audio_ctrl.bgm.clip.name);
        // A sound adds a child to the audio manager, and one frame later it is gone again.
        game_manager.audioManager.GetComponent<audio_ctrl>().addSound("click");
        Assert.Equal(2, game_manager.audioManager.transform.childCount);
        Engine.Frame();
        Assert.Equal(1, game_manager.audioManager.transform.childCount);
    }

    [Fact]
    public void DebugToolsAnswerWhileTheirFlagIsOn()
    {
        Run("wait 0.2");
        DebugToolManager tools = DebugToolManager.debugToolManager;
        tools.userDataTemplate = "{\"NickName\":\"Debug\"}";
        // Init takes in the template set just before it. With isDebugLogin on, CreatePlayer
        // answers from that template instead of the server.
        tools.Init();
        tools.isDebugLogin = true;
        PVZ_playerProfile_ctrl.CreatePlayer(null);
        Run("wait 0.2");
        Assert.Equal("Debug", game_manager.Player.NickName);
        Assert.True(tools.isDebugTask);

        tools.isDebugLogin = false;
        // With the login flag off, the user URL gets no debug answer, but the task URL still maps
        // to a file.
        Assert.Null(tools.DebugURL("http://x/pvz/index.php/default/user?a=1", null));
        string file = tools.DebugURL("http://x/pvz/index.php/amf/api?m=task", null).url.Substring("file://".Length);
        Assert.True(File.Exists(file));
        // Quitting removes that answer file.
        Player.Quit();
        Assert.False(File.Exists(file));
    }
}
