// Stand-in for AndroidMessage, the native Android dialog: prints its title and message.
using System;

public class AndroidMessage {

	public static void Create (string title, string message) => Console.WriteLine ("dialog: " + title + ": " + message);
}
