/*
 * Shapes the feed's JSON for Json.NET: RootObject holds a status and a posts list, and each Post
 * carries its text fields, category titles and the medium_large thumbnail URL.
 */
using System.Collections.Generic;
namespace VelsaRex.Core
{
	public class Post
	{
		public string slug { get; set; }
		public string url { get; set; }
		public string title { get; set; }
		public string content { get; set; }
		public string date { get; set; }
		public List<Category> categories { get; set; }
		public ThumbnailImages thumbnail_images { get; set; }
	}

	public class Category
	{
		public string title { get; set; }
	}

	public class ThumbnailImages
	{
		public MediumLarge medium_large { get; set; }
	}

	public class MediumLarge
	{
		public string url { get; set; }
	}

	public class RootObject
	{
		public string status { get; set; }
		public List<Post> posts { get; set; }
	}
}
