// Stand-in for Unity Test Tools' IntegrationTest: Pass and Fail record the running integration
// test's outcome in Result (stand-in only) and log it.
using UnityEngine;

public static class IntegrationTest
{
	public static bool? Result;

	public static void Pass()
	{
		Result = true;
		Debug.Log("Integration test passed");
	}

	public static void Fail()
	{
		Result = false;
		Debug.Log("Integration test failed");
	}
}
