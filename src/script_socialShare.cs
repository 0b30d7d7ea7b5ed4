/*
 * Shares the last saved round score, read from the "score" PlayerPrefs key, either by opening a
 * built tweet-intent URL or through FB.Feed. postToFb posts only when FB.IsLoggedIn is true;
 * otherwise it goes through loginToFb, whose AuthCallback calls postToFb again only if
 * FB.IsLoggedIn is then true.
 */
using UnityEngine;

public class script_socialShare : MonoBehaviour {


    public string shareLink;
    public float shareScore;

    public string Address = "http://twitter.com/intent/tweet";


    // Use this for initialization
    void Start () {

        // The same store link is added to every shared message.
        shareLink = "https://play.google.com/store/apps/details?id=pl.gardatra.dotseater";

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void shareOnTwitter()
    {
        shareScore = PlayerPrefs.GetFloat("score");

        Application.OpenURL(Address +
            "?text=" + WWW.EscapeURL("I scored " + shareScore.ToString() + " points in #DotsEater ! Can you beat my score? " + shareLink) +
            "&url=" + WWW.EscapeURL("\t") +
            "&related=" + WWW.EscapeURL("\t") +
            "&lang=" + WWW.EscapeURL("en"));
    }



    public void postToFb()
    {
        shareScore = PlayerPrefs.GetFloat("score");

        if (FB.IsLoggedIn)
        {

            // The caption reads bestScore from PlayerPrefs, so it shows the saved best rather than
            // shareScore; LogCallback only logs the response text.
            FB.Feed(toId: "",
                link: shareLink,
                linkName: "I scored " +  shareScore.ToString() + " at Dots Eater!",
                linkCaption: "My Best Score is : " + PlayerPrefs.GetFloat("bestScore"), 
                linkDescription: "Can you beat my Dots Eater score?",
                picture: "http://game.example/img/icon.png", 
                mediaSource: "", 
                actionName: "",
                actionLink: "",
                reference: "",
                properties: null,
                callback: LogCallback);
        }
        else
        {
            Debug.Log("login required from postToFB");
            loginToFb();
        }
    }

    void LogCallback(FBResult response)
    {
        Debug.Log(response.Text);
    }

    /// <summary>
    /// When FB.IsLoggedIn is false here, the post is dropped and only logged, so no further login
    /// attempt follows.
    /// </summary>
    void AuthCallback(FBResult result)
    {
        if (FB.IsLoggedIn)
        {
            postToFb();
            Debug.Log("logged in");
        }
        else
        {
            Debug.Log("login canceled");
        }
    }

    public void loginToFb()
    {
        FB.Login("email", AuthCallback);
    }
}
