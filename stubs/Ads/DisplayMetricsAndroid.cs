// Stands in for DisplayMetricsAndroid (the Audience Network helper reading the device's display metrics):
// fixed metrics of a 640x1136 screen at density 2.
public static class DisplayMetricsAndroid
{
	public static float Density
	{
		get { return 2f; }
	}

	public static int DensityDPI
	{
		get { return 320; }
	}

	public static int WidthPixels
	{
		get { return 640; }
	}

	public static int HeightPixels
	{
		get { return 1136; }
	}

	public static float ScaledDensity
	{
		get { return 2f; }
	}

	public static float XDPI
	{
		get { return 320f; }
	}

	public static float YDPI
	{
		get { return 320f; }
	}
}
