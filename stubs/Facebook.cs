// Stand-in for the Facebook SDK (FB, FBResult, FacebookDelegate): no Facebook here. Login signs in
// at once, unless a test's own call makes the player cancel; Feed answers with the post it was given.
using System;
using System.Collections.Generic;

public delegate void FacebookDelegate(FBResult result);

public class FBResult {
    public string Text;
}

public static class FB {
    public static bool IsLoggedIn;
    // Only a test's own call sets this: the player cancels the login.
    public static bool cancelLogin;

    public static void Login(string scope, FacebookDelegate callback)
    {
        Console.WriteLine("FB login asked for " + scope);
        IsLoggedIn = !cancelLogin;
        callback(new FBResult { Text = IsLoggedIn ? "logged in" : "cancelled" });
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        callback(new FBResult { Text = "FB feed posted: " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link });
    }
}
