/*
 * Checks that the sound script plays its clips through the main camera's AudioSource, and that it
 * skips a clip while another one is still playing.
 */
using UnityEngine;
using Xunit;

public class SoundTest : SceneTest {

    [Fact]
    public void SoundSetsItsClipOnTheMainCameraAndPlaysUnlessOneIsPlaying()
    {
        Load();
        script_soundControl sound = game.GetComponent<script_soundControl>();
        AudioSource source = Camera.main.GetComponent<AudioSource>();

        sound.playEat();
        sound.playSelect();
        Assert.Same(sound.selectSound, source.clip);
        Assert.Equal(1, Count("plays eatSound"));
        Assert.Equal(0, Count("plays selectSound"));

        // Half a second outlasts the 0.3 s blank clips, so the next clip plays.
        Scene.Wait(0.5f);
        sound.playMenuTap();
        sound.playUnlock();
        Assert.Equal(1, Count("plays menuTapSound"));
        Assert.Same(sound.unlockSound, source.clip);
    }
}
