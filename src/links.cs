/// <summary>
/// The addresses the menu opens. These are placeholders: the real store and site addresses are
/// not part of these files.
/// </summary>
public static class links {
	public static string rate_us_link = "https://example.com/placeholder/rate-us";
	public static string more_games_link = "https://example.com/placeholder/more-games";
	public static string more_games_link1 = "https://example.com/placeholder/more-games-banner";
	public static string privacy_link = "https://example.com/placeholder/privacy";
}
