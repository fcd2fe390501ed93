/*
 * Plays one scripted session from the main menu through level 0 and back to the menu, then checks
 * the printed log and the saved coin total.
 */
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void MenuToLevelAndBack()
    {
        string printed = Do(@"wait 4
            type nameInput Alex
            click MainMenu SetName
            click OnOffManager SetActive CarSelect
            click CarSelect SelectCar
            click LevelSelect LevelMode
            click LevelSelect LoadLevel 0
            wait 3.2
            click GameStateManager OkButton
            enter levels[0] player[0](Clone)
            wait 1
            click GameStateManager MainMenuButton
            wait 2.1");
        Assert.Contains("scene: MainLevel", printed);
        // EndsWith requires the menu scene to be the last thing printed, after the MainLevel load
        // seen earlier.
        Assert.EndsWith("scene: CanvasScene", printed);
        Assert.DoesNotContain("exception", printed);
        Assert.Equal(100, Pref("Coins"));
    }
}
