// Stand-in for the Android device: the billing SDK com.aldenia.PaymentSdkV2.PaymentJoy (not rebuilt, only
// stood in for). It answers unpaid: getResult gives PAYMENT_FAILED (2) for a charge point that doCharge
// started and PAYMENT_NORESULT (-1) for one never started. Only a test's own call to SetAnswerForTest
// gives another answer.
using System.Collections.Generic;
using UnityEngine;

namespace com.aldenia.PaymentSdkV2
{
	public static class PaymentJoy
	{
		const int Failed = 2, NoResult = -1;
		static readonly List<int> charges = new List<int>();
		static int answer = Failed;

		// Charge points in the order doCharge started them.
		public static IReadOnlyList<int> Charges { get { return charges; } }

		// Test-only: the code getResult gives from now on for started charge points (1 paid, 2 failed, ...).
		public static void SetAnswerForTest(int code) { answer = code; }
		// Test-only: forgets the charges and answers unpaid again.
		public static void ResetForTest() { charges.Clear(); answer = Failed; }

		public static void onCreate(AndroidJavaObject activity) { }

		public static void doCharge(int chargeIndex)
		{
			charges.Add(chargeIndex);
			Debug.Log("PaymentJoy: charge point " + chargeIndex + " started");
		}

		public static int getResult(int chargeIndex) { return charges.Contains(chargeIndex) ? answer : NoResult; }

		public static void exitGame(AndroidJavaObject activity) { Application.Quit(); }

		public static bool haveMoreGame() { return false; }

		public static void startMoreGame(AndroidJavaObject activity) { Debug.Log("PaymentJoy: more games page"); }

		public static bool isMusicon() { return true; }

		public static string getuuid(AndroidJavaObject activity) { return "864000000000001"; }

		// Inserted unquoted into JSON by the game, so it is digits only.
		public static string getpubkey(AndroidJavaObject activity) { return "1000001"; }

		public static string getgameid() { return "1001"; }
	}
}
