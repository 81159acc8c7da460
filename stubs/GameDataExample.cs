// Stand-in for the in-app store, not a billing service: the boost is never bought here. Only a
// test's own call may set it.
public static class GameDataExample {
	public static bool IsBoostPurchased;
}
