/*
 * Drives the first scene through Host and Play: each test starts the host, hands Play.Run text
 * commands such as call, set, click, point, wait and load, and reads objects back by path through
 * Play.Get, Play.Active and Host.Find. The tests cover settings that survive a reload through
 * PlayerPrefs, gem picking with its hover sound, and the camera's follow and zoom offsets.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoardSceneTests
{
    [Fact]
    public void SavedSettingsComeBackWhenTheSceneLoads()
    {
        // Clearing first makes the starting slider values of 1 come from defaults, not from values
        // a previous run saved.
        PlayerPrefs.DeleteAll();
        Host.Start();
        Assert.Equal((1f, 1f), (Play.Get<Slider>("SoundFX").value, Play.Get<Slider>("Music").value));
        Assert.True(Play.Active("MusicMute/Sound"));
        Play.Run("call Settings ChangeGraphicSettings 2", "set SoundFX value 0.4", "call Settings ChangeAudioFXSettings", "set Music value 0", "call Settings ChangeMusicSettings");
        Assert.Equal(0.4f, Play.Get<AudioSource>("Tester").volume);
        Assert.True(Play.Active("MusicMute/Muted"));
        Assert.False(Play.Active("MusicMute/Sound"));
        Play.Run("set Music value 0.3", "call Settings ChangeMusicSettings", "call Settings SaveSettings", "load 0");
        Assert.True(Play.Active("Settings/High/Check"));
        Assert.False(Play.Active("Settings/Low/Check"));
        Assert.Equal(0.4f, Play.Get<Slider>("SoundFX").value);
        Assert.Equal(0.3f, Play.Get<PonoSettings>("Settings").musicInGame[0].volume);
        Play.Run("call Settings CloseGame");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void APickedGemIsSelectedAndLocked()
    {
        Host.Start();
        Play.Run("click Gems/3", "click Gems/3");
        Assert.Equal(new[] { "Electric" }, Host.Find("Gems").transform.Cast<Transform>().Where(gem => gem.GetChild(1).gameObject.activeSelf).Select(gem => gem.name));
        Assert.Equal(new[] { "pressed" }, Play.Get<Animator>("Gems/3").Triggers);
        Play.Run("click Gems/1", "point Gems/2");
        Assert.Equal(new[] { "Water" }, Host.Find("Gems").transform.Cast<Transform>().Where(gem => gem.GetChild(1).gameObject.activeSelf).Select(gem => gem.name));
        AudioSource hover = Play.Get<AudioSource>("Gems/2");
        Assert.True(hover.isPlaying);
        Assert.InRange(hover.pitch, 0.97f, 1.03f);
        Play.Run("wait 0.2", "point PlayerPoint");
        Assert.Equal(0.8f, hover.pitch);
    }

    [Fact]
    public void TheCameraFollowsItsTargetsAndComesBackFromAZoom()
    {
        Host.Start();
        FocusLevelCamera focus = Play.Get<FocusLevelCamera>("Main Camera");
        Play.Run("call \"Main Camera\" Activate", "wait 2");
        // The centre includes the camera itself. With p for PlayerPoint and c for the camera, (p +
        // c) / 2 + offset = c holds when c = p + 2 * offset.
        Vector3 centre = (focus.PlayerPoint.transform.position + focus.transform.position) / 2;
        Assert.True(Vector3.Distance(centre + focus.offset, focus.transform.position) < 0.01f);
        Play.Run("call \"Main Camera\" ZoomOnHit");
        // Assert.Equal goes through Vector3.Equals, which allows a distance of 1e-5.
        Assert.Equal(new Vector3(1, 13.5f, -7.5f), focus.offset);
        Play.Run("wait 0.2");
        Assert.Equal(new Vector3(1, 14, -8), focus.offset);
    }
}
