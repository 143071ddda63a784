// Stand-in for NGUI's NGUITools: the volume that its sounds play at.
public static class NGUITools {
	public static float soundVolume = 1;
}
