// Plain stand-ins for the store (GoogleIAB) and the sign-in and sharing services (Twitter and
// Facebook): nothing is reached; each call is written on standard output.
using System;
using System.Collections.Generic;

/// <summary>The store answers every purchase unpaid; only the tests' own call can make it pay.</summary>
public static class GoogleIAB
{
	public static int tempCoins;
	public static string tempSKU;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	internal static bool paysForTests;

	public static void init(string publicKey) => Console.WriteLine("Store: set up");
	public static void queryInventory(string[] skus) => Console.WriteLine("Store: inventory asked for " + skus.Length + " products");

	public static void purchaseProduct(string sku)
	{
		Console.WriteLine("Store: purchase of " + sku + (paysForTests ? " paid" : " unpaid"));
		if (paysForTests) purchaseSucceededEvent?.Invoke(sku);
		else purchaseFailedEvent?.Invoke("unpaid");
	}
}

/// <summary>The user's answer to the next sign-in dialog: it is accepted unless the host says that the user declines.</summary>
public static class SignIn
{
	public static bool declineNext;

	internal static bool Accepted()
	{
		bool accepted = !declineNext;
		declineNext = false;
		Console.WriteLine(accepted ? "Sign-in: accepted" : "Sign-in: declined");
		return accepted;
	}
}

public static class TwitterManager
{
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;

	internal static void Login()
	{
		if (SignIn.Accepted())
		{
			TwitterCombo.loggedIn = true;
			loginSucceededEvent?.Invoke("player");
		}
		else loginFailedEvent?.Invoke("declined");
	}
}

public static class TwitterCombo
{
	internal static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret) => Console.WriteLine("Twitter: set up");
	public static bool isLoggedIn() => loggedIn;
	public static void showLoginDialog() => TwitterManager.Login();
	public static void postStatusUpdate(string status, byte[] image) => Console.WriteLine("Twitter: posted \"" + status + "\" with a " + image.Length + "-byte image");
}

public static class FacebookManager
{
	/// <summary>The end of a sign-in: true when the user signed in.</summary>
	public static event Action<bool> loginCompletedEvent;

	internal static void Login()
	{
		FacebookCombo.sessionValid = SignIn.Accepted();
		loginCompletedEvent?.Invoke(FacebookCombo.sessionValid);
	}
}

public static class FacebookCombo
{
	internal static bool sessionValid;

	public static void init() => Console.WriteLine("Facebook: set up");
	public static bool isSessionValid() => sessionValid;
	public static void loginWithReadPermissions(string[] permissions) => FacebookManager.Login();
	public static void showDialog(string dialogType, Dictionary<string, string> options) => Console.WriteLine("Facebook: " + dialogType + " dialog sent: " + options["message"]);
}

public class Facebook
{
	public static readonly Facebook instance = new Facebook();

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Console.WriteLine("Facebook: posted \"" + message + "\" with a " + image.Length + "-byte image");
		completionHandler(null, "posted");
	}
}
