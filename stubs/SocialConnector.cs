// Stand-in for SocialConnector, the native share sheet: opens nothing; writes the text it would share.
using System;

public class SocialConnector
{
	public static void Share(string text) => Console.WriteLine("SocialConnector.Share: " + text);
}
