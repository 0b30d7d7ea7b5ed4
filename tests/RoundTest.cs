using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RoundTest : SceneTest {

    script_scoreControl Score { get { return game.GetComponent<script_scoreControl>(); } }

    [Fact]
    public void FirstStartSetsUpPrefsAndSavesADefaultName()
    {
        Load();
        Assert.Matches("^Ball[0-9]{6}$", PlayerPrefs.GetString("name"));
        Assert.Equal(PlayerPrefs.GetString("name"), Score.NameInputField.text);
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Equal("Eat Em All", Score.youScoredTxt.text);
        Assert.Equal("0", Score.bestScoreTxt.text);
        Assert.Equal("x1", Score.multiplierTxt.text);
        Assert.False(Score.NameInputPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void StartingMultiplierIsTheSelectedDotsPlusBaseElseOne()
    {
        PlayerPrefs.SetFloat("multiplier", 1f);
        PlayerPrefs.SetFloat("baseMultiplier", 0.5f);
        PlayerPrefs.SetInt("selectedDot", 2);
        Load();
        // dotsConfig[2] is 2f, so with a base of 0.5 the multiplier must be 2.5, and it must
        // overwrite the saved 1.
        Assert.Equal(Score.dotChooser.dotsConfig[2] + 0.5f, Score.multiplayer);
        Assert.Equal(Score.multiplayer, PlayerPrefs.GetFloat("multiplier"));

        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("multiplier", 3f);
        Load();
        // With no base or dot saved, the saved 3 is not used and the multiplier is 1.
        Assert.Equal(1f, Score.multiplayer);
    }

    [Fact]
    public void ScoreGrowsEachTickAndEatingRaisesTheMultiplierButNotWhileShakingOrFrozen()
    {
        Load();
        // 4.75 s is 285 frames, and the score must have reached 0.06 by then.
        Scene.Wait(4.75f);
        Assert.Equal(0.02f + 0.04f, Score.score, 4);
        Score.addMultiplayer();
        Assert.Equal("x1.03", Score.multiplayerTxt.text);
        Assert.Equal(1, Count("plays eatSound"));

        Camera.main.GetComponent<script_CameraFollow>().isShaking = true;
        Scene.Wait(1f);
        Camera.main.GetComponent<script_CameraFollow>().isShaking = false;
        Time.timeScale = 0f;
        Scene.Wait(1f);
        // A second of shaking and a second at timeScale 0 must add nothing, so the score stays at
        // 0.06.
        Assert.Equal(0.06f, Score.score, 4);
    }

    [Fact]
    public void EndOfRoundSavesANewBestThatTheNextStartsSummaryPaysOutOnce()
    {
        PlayerPrefs.SetFloat("bestScore", 5f);
        Load();
        Score.score = 12.6f;
        Score.useRestart();
        Assert.Equal(1, Count("Handheld vibrates"));
        // 12.6 beats the saved best of 5, so it becomes the new best, and 2 is stored under
        // "multiplayer".
        Assert.Equal(2f, PlayerPrefs.GetFloat("multiplayer"));
        Assert.Equal(12.6f, PlayerPrefs.GetFloat("bestScore"));
        Assert.Equal("12.6", Score.bestScoreTxt.text);

        Load();
        // The next start pays out the round: 12.6 gives 13 coins, and a later round of 4 brings
        // the total to 17.
        Assert.Equal(13, PlayerPrefs.GetInt("coins"));
        Assert.Equal("New High Score!\n12.6", Score.youScoredTxt.text);
        Assert.Equal("Total Coins: 13", Score.coinsTxt.text);
        Assert.True(Score.NameInputPanel.activeSelf);
        // The name panel holds time at 0 until saveName sets timeScale back to 1.
        Assert.Equal(0f, Time.timeScale);
        Score.NameInputField.text = "Tester";
        Score.saveName();
        Assert.Equal("Tester", PlayerPrefs.GetString("name"));
        Assert.False(Score.NameInputPanel.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Score.score = 4f;
        Score.useRestart();
        Load();
        Assert.StartsWith("Your Score: \n4", Score.youScoredTxt.text);
        Assert.Equal("Total Coins: 17", Score.coinsTxt.text);

        // A start after the summary has been shown pays nothing again and shows the title text.
        Load();
        Assert.Equal("Eat Em All", Score.youScoredTxt.text);
        Assert.Equal(17, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void AdWaitIsStoredThenEveryThirdStartTriesAnAdAndRestartsTheCount()
    {
        Load();
        // 20.5 s is 1230 frames, long enough for the ad wait to be stored.
        Scene.Wait(20.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("ad20sCheck"));

        Advertisement.adLoaded = false;
        // With no ad loaded, four starts must give one failed try and leave the count at 1. With
        // an ad loaded, the first ad must show on the third of the next starts.
        for (int start = 0; start < 4; start++)
            Load();
        Assert.Equal(1, Count("can't show ad"));
        Assert.Equal(1, PlayerPrefs.GetInt("adCount"));

        Advertisement.adLoaded = true;
        Load();
        Load();
        Assert.Equal(0, Count("shows an ad"));
        Load();
        Assert.Equal(1, Count("shows an ad"));
    }

    [Fact]
    public void SavedRoundOverTwoPointNineReachesTheHighScoreServer()
    {
        PlayerPrefs.SetString("name", "Poster");
        PlayerPrefs.SetFloat("score", 2.95f);
        Load();
        Scene.Wait(0.1f);
        Load();
        Scene.Wait(0.1f);
        // Exactly one row for the saved round must reach the server across the two starts.
        Assert.Single(server.table, row => row == "Poster 2.95");
    }

    [Fact]
    public void NoPostAtTwoPointNineAndAnUnreachableServerIsLoggedAndPlayGoesOn()
    {
        PlayerPrefs.SetString("name", "Quiet");
        PlayerPrefs.SetFloat("score", 2.9f);
        Load();
        Scene.Wait(0.1f);
        Assert.DoesNotContain(server.table, row => row.StartsWith("Quiet"));

        Score.score = 2.95f;
        Score.useRestart();
        // Nothing is expected to listen on port 1, so WWW records the failure as its error and
        // postScore logs it, while the round must still score.
        Load("http://127.0.0.1:1/");
        Scene.Wait(4.75f);
        Assert.Equal(1, Count("There was an error posting the high score"));
        Assert.True(Score.score > 0f);
    }
}
