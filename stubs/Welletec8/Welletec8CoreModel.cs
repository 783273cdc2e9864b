// Stand-in for the publisher's SDK core: the privacy consent and the store review request.
using System;

public static class Welletec8CoreModel
{
    // Consent is already given, so no privacy dialog shows.
    public static bool ShowPrivacy()
    {
        return false;
    }

    public static void ShowReview(int type, bool force)
    {
        Console.WriteLine("Review request (" + type + ", " + force + ")");
    }
}
