using UnityEngine;
using Xunit;

public class ShareTest : SceneTest {

    script_socialShare Share { get { return game.GetComponent<script_socialShare>(); } }

    [Fact]
    public void TweetAddressCarriesTheSavedScoreAndTheStoreLinkEscaped()
    {
        PlayerPrefs.SetFloat("score", 12.5f);
        Load();
        Share.shareOnTwitter();
        // Uri.EscapeDataString turns spaces into %20 and ':' and '/' into %3A and %2F, as the
        // escaped store link shows.
        Assert.Equal(1, Count("Application opens http://twitter.com/intent/tweet?text=I%20scored%2012.5%20points"));
        Assert.Equal(1, Count("https%3A%2F%2Fplay.google.com%2Fstore%2Fapps%2Fdetails%3Fid%3D"));
    }

    [Fact]
    public void FacebookPostLogsInThenPostsTheScoreAndTheBestScoreOnce()
    {
        PlayerPrefs.SetFloat("score", 12.5f);
        PlayerPrefs.SetFloat("bestScore", 20.25f);
        Load();
        Share.postToFb();
        Assert.Equal(1, Count("FB login asked"));
        Assert.Equal(1, Count("FB feed posted: I scored 12.5 at"));
        Assert.Equal(1, Count("My Best Score is : 20.25"));
    }

    [Fact]
    public void CancelledFacebookLoginPostsNothingAndAsksNoMore()
    {
        FB.cancelLogin = true;
        Load();
        Share.postToFb();
        Assert.Equal(1, Count("FB login asked"));
        Assert.Equal(0, Count("FB feed posted"));
    }
}
