/// <summary>
/// dev_release lets the banner calls through to the ad wrappers.
/// </summary>
public class read_date {
	public static bool dev_release = true;
}
