/*
 * Runs HomePage against a local Python feed server that FeedServer starts once for the whole test
 * class, and also points the static HomePage.FeedUrl at it. Tests that point FeedUrl at a missing
 * path put it back in finally, because every test in the class shares the fixture and the URL.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VelsaRex.Core;
using Xunit;

namespace VelsaRex.Core.Tests
{
	/// <summary>
	/// Starts stubs/feed_server.py on a free port and points HomePage.FeedUrl at it.
	/// </summary>
	public class FeedServer : IDisposable
	{
		public readonly string Url;
		readonly Process server;

		public FeedServer()
		{
			var script = Path.Combine(AppContext.BaseDirectory, "../../../../stubs/feed_server.py");
			server = Process.Start(new ProcessStartInfo("python3") { ArgumentList = { script, "0" }, RedirectStandardOutput = true });
			// The port is the last space-separated word of the server's first output line.
			var port = server.StandardOutput.ReadLine().Split(' ')[^1];
			Url = HomePage.FeedUrl = "http://127.0.0.1:" + port + "/";
		}

		public void Dispose()
		{
			server.Kill();
		}
	}

	public class HomePageTests : IClassFixture<FeedServer>
	{
		readonly FeedServer feed;

		public HomePageTests(FeedServer feed)
		{
			this.feed = feed;
		}

		[Fact]
		public void HomePageLoadsFirstTenPosts()
		{
			var home = new HomePage();
			Assert.Null(home.errorLoading);
			Assert.Equal(10, home.p.Count);
			Assert.Equal("Ligue 1", home.p[0].categories[0].title);
			Assert.Equal("https://football-news.example/post-1.jpg", home.p[0].thumbnail_images.medium_large.url);
			Assert.Equal("post-10", home.p[9].slug);
			Assert.StartsWith("{\"status\": \"ok\"", home.mResponse);
		}

		[Fact]
		public void HomePageFailureKeepsMessage()
		{
			HomePage.FeedUrl = feed.Url + "missing/";
			try
			{
				var home = new HomePage();
				Assert.Null(home.p);
				Assert.Null(home.mResponse);
				Assert.Contains("404", home.errorLoading);
			}
			finally
			{
				HomePage.FeedUrl = feed.Url;
			}
		}

		[Fact]
		public void WorkPostNeedsPostsAndJson()
		{
			Assert.Null(HomePage.WorkPost("{\"status\": \"ok\"}"));
			// Text that is not JSON raises a JsonException instead of returning null.
			Assert.ThrowsAny<JsonException>(() => HomePage.WorkPost("<html>"));
		}

		[Fact]
		public async Task PagingMovesOnlyAfterGoodDownloads()
		{
			var first = HomePage.WorkPost(await HomePage.GetFirstPosts());
			Assert.Equal(15, first.Count);
			Assert.Equal("post-1", first[0].slug);
			HomePage.FeedUrl = feed.Url + "missing/";
			try
			{
				Assert.Null(await HomePage.BBLP());
				Assert.Null(HomePage.GetTempPostsAsync());
			}
			finally
			{
				HomePage.FeedUrl = feed.Url;
			}
			// The failed downloads above did not move paging forward: after the first 15 posts,
			// the next good BBLP still starts at post-16, and GetTempPostsAsync then returns
			// post-21 through post-30.
			Assert.Equal("post-16", HomePage.WorkPost(await HomePage.BBLP())[0].slug);
			var next = HomePage.GetTempPostsAsync();
			Assert.Equal("post-21", next[0].slug);
			Assert.Equal("post-30", next[9].slug);
		}
	}
}
