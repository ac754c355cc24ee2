// Stand-in for the blog program (BlogEngine.Core): its settings, posts, pages and categories, as far as the URL
// redirect module of part 002 reads them. The blog's content comes from the site's App_Data/blog.xml, read at
// first use; links are made from the slugs and the settings.
namespace BlogEngine.Core
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Xml;

	/// <summary>
	/// Helpers of the blog.
	/// </summary>
	public static class Utils
	{
		private static readonly Regex IllegalCharacters = new Regex("[^A-Za-z0-9-]");

		/// <summary>
		/// Gets the virtual path of the blog's root, ending in a slash.
		/// </summary>
		public static string RelativeWebRoot
		{
			get { return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath); }
		}

		/// <summary>
		/// Turns a title into the part of a URL that names it: spaces become dashes, other characters that are not
		/// letters, digits or dashes are dropped.
		/// </summary>
		public static string RemoveIllegalCharacters(string text)
		{
			return IllegalCharacters.Replace(text.Trim().Replace(' ', '-'), string.Empty);
		}
	}

	/// <summary>
	/// The blog's settings.
	/// </summary>
	public sealed class BlogSettings
	{
		private static BlogSettings instance;

		private BlogSettings()
		{
		}

		public static BlogSettings Instance
		{
			get
			{
				if (instance == null)
				{
					BlogSettings settings = new BlogSettings();
					settings.FileExtension = BlogData.Document.DocumentElement.GetAttribute("fileExtension");
					instance = settings;
				}

				return instance;
			}
		}

		/// <summary>
		/// Gets the extension of the blog's page addresses, such as ".aspx".
		/// </summary>
		public string FileExtension { get; private set; }
	}

	/// <summary>
	/// A post of the blog.
	/// </summary>
	public class Post
	{
		private static List<Post> posts;

		public static List<Post> Posts
		{
			get
			{
				if (posts == null)
				{
					posts = BlogData.Read<Post>("/blog/post", delegate(XmlElement element)
					{
						Post post = new Post();
						post.Title = element.GetAttribute("title");
						post.Slug = element.GetAttribute("slug");
						post.DateCreated = DateTime.Parse(element.GetAttribute("created"), CultureInfo.InvariantCulture);
						post.IsVisible = element.GetAttribute("published") != "false";
						post.Tags = new List<string>();
						foreach (XmlElement tag in element.SelectNodes("tag"))
						{
							post.Tags.Add(tag.InnerText);
						}

						return post;
					});
				}

				return posts;
			}
		}

		public string Title { get; set; }

		public string Slug { get; set; }

		public DateTime DateCreated { get; set; }

		public bool IsVisible { get; set; }

		public List<string> Tags { get; set; }

		public string RelativeLink
		{
			get { return Utils.RelativeWebRoot + "post/" + this.Slug + BlogSettings.Instance.FileExtension; }
		}
	}

	/// <summary>
	/// A page of the blog.
	/// </summary>
	public class Page
	{
		private static List<Page> pages;

		public static List<Page> Pages
		{
			get
			{
				if (pages == null)
				{
					pages = BlogData.Read<Page>("/blog/page", delegate(XmlElement element)
					{
						Page page = new Page();
						page.Title = element.GetAttribute("title");
						page.Slug = element.GetAttribute("slug");
						return page;
					});
				}

				return pages;
			}
		}

		public string Title { get; set; }

		public string Slug { get; set; }

		public string RelativeLink
		{
			get { return Utils.RelativeWebRoot + "page/" + this.Slug + BlogSettings.Instance.FileExtension; }
		}
	}

	/// <summary>
	/// A category of the blog's posts.
	/// </summary>
	public class Category
	{
		private static List<Category> categories;

		public static List<Category> Categories
		{
			get
			{
				if (categories == null)
				{
					categories = BlogData.Read<Category>("/blog/category", delegate(XmlElement element)
					{
						Category category = new Category();
						category.Id = new Guid(element.GetAttribute("id"));
						category.Title = element.GetAttribute("title");
						return category;
					});
				}

				return categories;
			}
		}

		public Guid Id { get; set; }

		public string Title { get; set; }
	}

	/// <summary>
	/// The blog's data file, App_Data/blog.xml of the site.
	/// </summary>
	internal static class BlogData
	{
		private static XmlDocument document;

		public static XmlDocument Document
		{
			get
			{
				if (document == null)
				{
					XmlDocument loaded = new XmlDocument();
					loaded.Load(Path.Combine(Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data"), "blog.xml"));
					document = loaded;
				}

				return document;
			}
		}

		/// <summary>
		/// Reads each element that the path selects into an item.
		/// </summary>
		public static List<T> Read<T>(string xpath, Converter<XmlElement, T> read)
		{
			List<T> items = new List<T>();
			foreach (XmlElement element in Document.SelectNodes(xpath))
			{
				items.Add(read(element));
			}

			return items;
		}
	}
}
