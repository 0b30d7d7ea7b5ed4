using UnityEngine;
using System.Collections;

public class script_HSController : MonoBehaviour {

    // The high-score server's address; the name and score are added to it as a query.
    public string addScoreURL = "http://game.example/addscore.php?";

    public void dodajDane()
    {
        StartCoroutine("postScore");
    }

    IEnumerator postScore()
    {
        string postURL = addScoreURL + "name=" + WWW.EscapeURL(PlayerPrefs.GetString("name")) + "&score=" + PlayerPrefs.GetFloat("score");

        WWW scorePost = new WWW(postURL);
        yield return scorePost;

        if (scorePost.error != null)
            Debug.Log("There was an error posting the high score: " + scorePost.error);
    }
}
