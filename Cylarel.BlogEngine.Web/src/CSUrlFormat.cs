namespace Cylarel.BlogEngine.Web
{
	/// <summary>
	/// The csurl formats.
	/// </summary>
	public enum CSUrlFormat
	{
		/// <summary>
		/// Unknown format.
		/// </summary>
		Unknown,

		/// <summary>
		/// Individual post.
		/// </summary>
		Post,

		/// <summary>
		/// Individual page.
		/// </summary>
		Page,

		/// <summary>
		/// List of all posts for a particular month.
		/// </summary>
		MonthPostList,

		/// <summary>
		/// List of all posts for a particular day.
		/// </summary>
		DayPostList,

		/// <summary>
		/// List of all posts for a particular tag.
		/// </summary>
		TagPostList,

		/// <summary>
		/// RSS feed
		/// </summary>
		Rss,

		/// <summary>
		/// Atom feed.
		/// </summary>
		Atom,
	}
}
