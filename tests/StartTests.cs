/*
 * Launches the game with a saved hint count and mute flag, then checks that the menu opens with
 * its panels, the leaf, the sound-off icon, the loaded hints and the menu music.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensTheMenu()
    {
        using (TestGame game = TestGame.Start(prefs: new object[] { "HintNum", 7, "GameIsMute", "true" }))
        {
            Assert.True(game.Active("Canvas/MenuPanel"));
            Assert.True(game.Active("Canvas/ButtonPanel"));
            Assert.True(game.Active("Canvas/Leaf"));
            Assert.True(game.Active("Canvas/ButtonPanel/SourceButton/Menu_SourceOff"));
            // The 7 seeded as the HintNum pref before launch should reach GameData.
            Assert.Equal(7, GameData.HintNum);
            Assert.Equal("MenuBgm", MusicBase.music.audioSource.clip.name);
        }
    }
}
