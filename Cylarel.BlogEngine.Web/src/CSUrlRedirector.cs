namespace Cylarel.BlogEngine.Web
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Globalization;
	using System.Text.RegularExpressions;
	using System.Web;
	using global::BlogEngine.Core;

	/// <summary>
	/// Redirects .csurls to their correct corresponding URLs.
	/// </summary>
	public class CSUrlRedirector : IHttpModule
	{
		#region Constants and Fields

		/// <summary>
		/// Tracer for the class.
		/// </summary>
		private static readonly TraceSource Tracer = new TraceSource(typeof(CSUrlRedirector).Name);

		/// <summary>
		/// The page original url.
		/// </summary>
		private static readonly Regex CSPageFormat = new Regex("/pages/(?<PageTitle>.+)\\.aspx", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The post original url.
		/// </summary>
		private static readonly Regex CSPostFormat = new Regex("/archive/(?<PostYear>[0-9][0-9][0-9][0-9])/(?<PostMonth>[0-1][0-9])/(?<PostDay>[0-3][0-9])/(?<PostTitle>.+)\\.aspx",
			RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The atom original url.
		/// </summary>
		private static readonly Regex CSSyndicationAtomFormat = new Regex("/atom.aspx", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The RSS original url.
		/// </summary>
		private static readonly Regex CSSyndicationRssFormat = new Regex("/rss.aspx", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The Tag post list original url.
		/// </summary>
		private static readonly Regex CSTagPostListFormat = new Regex("(/archive)*/tags/(?<TagList>.+)/default\\.aspx", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The Tag feed original url.
		/// </summary>
		private static readonly Regex CSTagSyndicationFormat = new Regex("\\?Tags=(?<TagList>.+)&AndTags=1", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The day original url.
		/// </summary>
		private static readonly Regex CSYearMonthDayPostListFormat = new Regex("/archive/(?<PostYear>[0-9][0-9][0-9][0-9])/(?<PostMonth>[0-1][0-9])/(?<PostDay>[0-3][0-9])(?=\\.aspx)",
			RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// The year/month original url.
		/// </summary>
		private static readonly Regex CSYearMonthPostListFormat = new Regex("/archive/(?<PostYear>[0-9][0-9][0-9][0-9])/(?<PostMonth>[0-1][0-9])(?=\\.aspx)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		/// <summary>
		/// Any illegal sequence of characters in a url.
		/// </summary>
		private static readonly Regex IllegalCharacters = new Regex("(_[0-9A-Z]{4,}_|[^_A-Za-z0-9])+", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);

		#endregion

		#region Public Methods

		/// <summary>
		/// Disposes of any resources used by the module.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Initializes the specified application.
		/// </summary>
		/// <param name="context">The application context.</param>
		public void Init(HttpApplication context)
		{
			context.BeginRequest += new EventHandler(BeginRequestHandler);
		}

		#endregion

		/// <summary>
		/// Handles the begin request event.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private static void BeginRequestHandler(object sender, EventArgs e)
		{
			try
			{
				HttpContext context = ((HttpApplication)sender).Context;

				string originalUrl = context.Request.RawUrl.ToUpperInvariant();
				CSUrlFormat originalUrlFormat = GetUrlFormat(originalUrl);

				string newUrl = GetNewUrl(originalUrl, originalUrlFormat);

				Tracer.TraceInformation("BeginRequestHandler: Original Url - {0}, Detected Format - {1}, New Url - {2}", originalUrl, originalUrlFormat, newUrl);

				if (!String.IsNullOrEmpty(newUrl))
				{
					context.Response.Redirect(newUrl);
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
				// Rethrow the ThreadAbort exception without tracing it so the HTTP 302 mechanism is not broken
				throw;
			}
			catch (Exception ex)
			{
				Tracer.TraceInformation(ex.ToString());

				throw;
			}
		}

		/// <summary>
		/// Calculates the BE month post list Url.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <returns>The new url.</returns>
		private static string CalculateMonthPostListUrl(string url)
		{
			Match monthPostListMatch = CSYearMonthPostListFormat.Match(url);

			// .csurl:  /Archive/2007/03.aspx
			// new url: /2007/03/default.aspx

			string postYear = monthPostListMatch.Groups["PostYear"].Value;
			string postMonth = monthPostListMatch.Groups["PostMonth"].Value;

			return Utils.RelativeWebRoot + postYear + "/" + postMonth + "/default" + BlogSettings.Instance.FileExtension;
		}

		/// <summary>
		/// Calculates the BE page url.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <returns>The new url.</returns>
		private static string CalculatePageUrl(string url)
		{
			Match match = CSPageFormat.Match(url);

			string csPageTitle = StripIllegalCharacters(match.Groups["PageTitle"].Value);

			Page page = Page.Pages.Find(delegate(Page p)
			{
				string pageTitle = StripIllegalCharacters(p.Slug);

				if (csPageTitle.Equals(pageTitle, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				pageTitle = StripIllegalCharacters(p.Title);

				return csPageTitle.Equals(pageTitle, StringComparison.OrdinalIgnoreCase);
			});

			if (page != null)
			{
				return page.RelativeLink;
			}

			return String.Empty;
		}

		/// <summary>
		/// Calculates the BE post url.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <returns>The new url.</returns>
		private static string CalculatePostUrl(string url)
		{
			DateTime postDate = ExtractPostDate(url);
			Match match = CSPostFormat.Match(url);

			string csPostTitle = StripIllegalCharacters(match.Groups["PostTitle"].Value);

			Post post = Post.Posts.Find(delegate(Post p)
			{
				if (p.DateCreated.Year != postDate.Year)
				{
					return false;
				}

				if (p.DateCreated.Month != postDate.Month)
				{
					return false;
				}

				if (p.DateCreated.Day != postDate.Day)
				{
					return false;
				}

				string postTitle = StripIllegalCharacters(p.Slug);

				if (csPostTitle.Equals(postTitle, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				postTitle = StripIllegalCharacters(p.Title);

				return csPostTitle.Equals(postTitle, StringComparison.OrdinalIgnoreCase);
			});

			if (post != null)
			{
				return post.RelativeLink;
			}

			return String.Empty;
		}

		/// <summary>
		/// Calculates the BE syndication url.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <param name="syndicationType">Type of the syndication.</param>
		/// <returns>The new url.</returns>
		private static string CalculateSyndicationUrl(string url, string syndicationType)
		{
			string newUrl = Utils.RelativeWebRoot + "syndication.axd?format=" + syndicationType;

			string[] tags = ParseTagsFromUrl(url, CSTagSyndicationFormat);

			if (tags != null && tags.Length > 0)
			{
				Category category = FindFirstCategoryMatch(tags);

				if (category != null)
				{
					return newUrl + "&category=" + category.Id;
				}
			}

			return newUrl;
		}

		/// <summary>
		/// Calculates the BE tag post list URL.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <returns>The new url.</returns>
		private static string CalculateTagPostListUrl(string url)
		{
			string[] tags = ParseTagsFromUrl(url, CSTagPostListFormat);

			Category category = FindFirstCategoryMatch(tags);

			if (category != null)
			{
				return Utils.RelativeWebRoot + "category/" + Utils.RemoveIllegalCharacters(category.Title) + BlogSettings.Instance.FileExtension;
			}

			string tag = FindFirstTagMatch(tags);

			if (!String.IsNullOrEmpty(tag))
			{
				return Utils.RelativeWebRoot + "?tag=/" + HttpUtility.UrlEncode(tag);
			}

			return String.Empty;
		}

		/// <summary>
		/// Extracts the post date from the post url.
		/// </summary>
		/// <param name="url">The post url.</param>
		/// <returns>The post date.</returns>
		private static DateTime ExtractPostDate(string url)
		{
			Match match = CSPostFormat.Match(url);

			if (match.Success)
			{
				int year = Int32.Parse(match.Groups["PostYear"].Value, CultureInfo.InvariantCulture);
				int month = Int32.Parse(match.Groups["PostMonth"].Value, CultureInfo.InvariantCulture);
				int day = Int32.Parse(match.Groups["PostDay"].Value, CultureInfo.InvariantCulture);

				// A date that the calendar lacks, such as month 13, finds no post.
				if (year > 0 && month > 0 && month <= 12 && day > 0 && day <= DateTime.DaysInMonth(year, month))
				{
					return new DateTime(year, month, day);
				}
			}

			return DateTime.MinValue;
		}

		/// <summary>
		/// Finds the first category match from a list of tags.
		/// </summary>
		/// <param name="csTags">The cs tags.</param>
		/// <returns>The category match, if any; <c>null</c> otherwise.</returns>
		private static Category FindFirstCategoryMatch(string[] csTags)
		{
			for (int categoryIndex = 0; categoryIndex < Category.Categories.Count; categoryIndex++)
			{
				Category category = Category.Categories[categoryIndex];

				for (int tagIndex = 0; tagIndex < csTags.Length; tagIndex++)
				{
					string csTag = csTags[tagIndex];

					if (category.Title.Equals(csTag, StringComparison.OrdinalIgnoreCase))
					{
						return category;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Finds the first tag match from a list of tags.
		/// </summary>
		/// <param name="csTags">The cs tags.</param>
		/// <returns>The tag match, if any; an empty string otherwise.</returns>
		private static string FindFirstTagMatch(string[] csTags)
		{
			List<string> postTags = GetExistingPostTags();

			for (int postTagIndex = 0; postTagIndex < postTags.Count; postTagIndex++)
			{
				string postTag = postTags[postTagIndex];

				for (int csTagIndex = 0; csTagIndex < csTags.Length; csTagIndex++)
				{
					string csTag = csTags[csTagIndex];

					if (postTag.Equals(csTag, StringComparison.OrdinalIgnoreCase))
					{
						return postTag;
					}
				}
			}

			return String.Empty;
		}

		/// <summary>
		/// Gets the BE day post list url.
		/// </summary>
		/// <param name="url">The original url.</param>
		/// <returns>The new url.</returns>
		private static string GetDayPostListUrl(string url)
		{
			Match match = CSYearMonthDayPostListFormat.Match(url);

			// .csurl:  /Archive/2006/01/25.aspx
			// new url: /2006/01/25/default.aspx

			string postYear = match.Groups["PostYear"].Value;
			string postMonth = match.Groups["PostMonth"].Value;
			string postDay = match.Groups["PostDay"].Value;

			return Utils.RelativeWebRoot + postYear + "/" + postMonth + "/" + postDay + "/default" + BlogSettings.Instance.FileExtension;
		}

		/// <summary>
		/// Gets the existing post tags list.
		/// </summary>
		/// <returns>The existing post tags.</returns>
		private static List<string> GetExistingPostTags()
		{
			List<string> tags = new List<string>();

			for (int postIndex = 0; postIndex < Post.Posts.Count; postIndex++)
			{
				Post post = Post.Posts[postIndex];

				if (!post.IsVisible)
				{
					continue;
				}

				for (int tagIndex = 0; tagIndex < post.Tags.Count; tagIndex++)
				{
					string tag = post.Tags[tagIndex];

					if (!tags.Contains(tag))
					{
						tags.Add(tag);
					}
				}
			}

			return tags;
		}

		/// <summary>
		/// Gets the new Url for the provided original Url and format.
		/// </summary>
		/// <param name="url">The original Url.</param>
		/// <param name="urlFormat">The original Url format.</param>
		/// <returns>The new url.</returns>
		private static string GetNewUrl(string url, CSUrlFormat urlFormat)
		{
			switch (urlFormat)
			{
				case CSUrlFormat.Unknown:
					return String.Empty;

				case CSUrlFormat.Post:
					return CalculatePostUrl(url);

				case CSUrlFormat.Page:
					return CalculatePageUrl(url);

				case CSUrlFormat.MonthPostList:
					return CalculateMonthPostListUrl(url);

				case CSUrlFormat.DayPostList:
					return GetDayPostListUrl(url);

				case CSUrlFormat.TagPostList:
					return CalculateTagPostListUrl(url);

				case CSUrlFormat.Rss:
					return CalculateSyndicationUrl(url, "rss");

				case CSUrlFormat.Atom:
					return CalculateSyndicationUrl(url, "atom");

				default:
					throw new ArgumentOutOfRangeException("urlFormat");
			}
		}

		/// <summary>
		/// Tries to get the original CS Url format.
		/// </summary>
		/// <param name="url">The original Url.</param>
		/// <returns>The original Url format if it was successfully identified; <see cref="CSUrlFormat.Unknown"/> otherwise.</returns>
		private static CSUrlFormat GetUrlFormat(string url)
		{
			if (String.IsNullOrEmpty(url))
			{
				return CSUrlFormat.Unknown;
			}

			if (CSYearMonthDayPostListFormat.IsMatch(url))
			{
				return CSUrlFormat.DayPostList;
			}

			if (CSYearMonthPostListFormat.IsMatch(url))
			{
				return CSUrlFormat.MonthPostList;
			}

			if (CSTagPostListFormat.IsMatch(url))
			{
				return CSUrlFormat.TagPostList;
			}

			if (CSPostFormat.IsMatch(url))
			{
				return CSUrlFormat.Post;
			}

			if (CSPageFormat.IsMatch(url))
			{
				return CSUrlFormat.Page;
			}

			if (CSSyndicationRssFormat.IsMatch(url))
			{
				return CSUrlFormat.Rss;
			}

			if (CSSyndicationAtomFormat.IsMatch(url))
			{
				return CSUrlFormat.Atom;
			}

			return CSUrlFormat.Unknown;
		}

		/// <summary>
		/// Parses the tags from url.
		/// </summary>
		/// <param name="url">The url.</param>
		/// <param name="formatExpression">The format expression.</param>
		/// <returns>The tags from url.</returns>
		private static string[] ParseTagsFromUrl(string url, Regex formatExpression)
		{
			Match match = formatExpression.Match(url);

			string tagList = match.Groups["TagList"].Value;

			string[] csTags = tagList.Split('/');

			for (int tagIndex = 0; tagIndex < csTags.Length; tagIndex++)
			{
				csTags[tagIndex] = HttpUtility.UrlDecode(csTags[tagIndex]);
			}

			return csTags;
		}

		/// <summary>
		/// Strips any illegal url characters from the text.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns>The stripped text.</returns>
		private static string StripIllegalCharacters(string text)
		{
			if (String.IsNullOrEmpty(text))
			{
				return text;
			}

			string formatted = IllegalCharacters.Replace(text, " ");

			return formatted.Trim().ToLowerInvariant();
		}
	}
}
