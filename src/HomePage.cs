/*
 * Fetches pages of recent posts from the JSON feed at FeedUrl and turns them into Post lists. The
 * constructor loads page 1 into instance fields. The static methods share compteur as the next
 * page number: GetFirstPosts resets it to 2, and mGetTempPostsAsync and BBLP advance it after each
 * successful fetch.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System;
using ModernHttpClient;
using System.Net.Http;

namespace VelsaRex.Core
{
	public class HomePage
	{
		public List<Post> p;
        public string errorLoading;
		public string mResponse;
		/// <summary>
		/// Address of the news site whose JSON feed all the fetches read.
		/// </summary>
		public static string FeedUrl = "https://football-news.example/";

        public HomePage()
		{
			// The constructor blocks until page 1 has been fetched and parsed; on failure the
			// object is still built, with errorLoading set.
			LoadFirstPage();
        }
        void LoadFirstPage()
        {
            try
            {
                var rootobjet = new RootObject();
                // Task.Run plus .Result waits synchronously, so a failure arrives wrapped in an
                // AggregateException, which GetBaseException unwraps for the message.
                var json = Task.Run(async () => await GetPostsAsync()).Result;
				rootobjet = JsonConvert.DeserializeObject<RootObject>(json);
				p = rootobjet.posts;
                this.mResponse = json;
            }
            catch (Exception error)
            {
                this.errorLoading = error.GetBaseException().Message;
				// After any failure both p and mResponse are null, so callers must check p before
				// use.
				p = null;
				this.mResponse = null;
            }
        }
        public async Task<string> GetPostsAsync()
        {
			using (var client = new HttpClient(new NativeMessageHandler()))
			{
			var mContent = await client.GetStringAsync(FeedUrl + "?json=get_recent_posts&count=10&page=1")
				.ConfigureAwait(continueOnCapturedContext: false);
        	return mContent;
			}
        }
		/// <summary>
		/// Page number for the next paged fetch; it starts at 2 because page 1 comes from
		/// LoadFirstPage or GetFirstPosts.
		/// </summary>
		static int compteur = 2;
		public static List<Post> GetTempPostsAsync()
		{
			try
			{
				var rootobjet = new RootObject();
				var json = Task.Run(async () => await mGetTempPostsAsync()).Result;
				rootobjet = JsonConvert.DeserializeObject<RootObject>(json);
				return rootobjet.posts;
			}
			catch (Exception)
			{
				return null;
			}
		}
		static async Task<string> mGetTempPostsAsync()
		{
			using (var client = new HttpClient(new NativeMessageHandler()))
			{
				var mContent = await client.GetStringAsync(FeedUrl + "?json=get_recent_posts&count=10&page=" + compteur)
				.ConfigureAwait(continueOnCapturedContext: false);
				// GetStringAsync throws on a non-success status, so a failed download skips this
				// increment and the same page is requested next time.
				compteur++;
				return mContent;
			}
		}

		/// <summary>
		/// A single client shared by BBLP and GetFirstPosts, unlike the per-call clients above that
		/// are disposed after each request.
		/// </summary>
		static HttpClient Client = new HttpClient(new NativeMessageHandler());
		public async static Task<string> BBLP()
		{
			HttpResponseMessage response = await Client.SendAsync(
				new HttpRequestMessage(HttpMethod.Get, new Uri(
						FeedUrl + "?json=get_recent_posts&count=15&page=" + compteur))
			);
			// A non-success status returns null and leaves compteur unchanged.
			if (response.IsSuccessStatusCode)
			{
				compteur++;
				return await response.Content.ReadAsStringAsync();
			}
			return null;
		}

		public async static Task<string> GetFirstPosts()
		{
			HttpResponseMessage response = await Client.SendAsync(
				new HttpRequestMessage(HttpMethod.Get, new Uri(
							FeedUrl + "?json=get_recent_posts&count=15&page=1"))
			);
			if (response.IsSuccessStatusCode)
			{
				// Starts the shared page counter over: the next page to fetch is 2.
				compteur = 2;
				return await response.Content.ReadAsStringAsync();
			}
			return null;
		}

		/// <summary>
		/// Parses a response string, such as one from BBLP or GetFirstPosts, into its posts list.
		/// </summary>
		public static List<Post> WorkPost(string articles)
		{
			var job = JsonConvert.DeserializeObject<RootObject>(articles);
			return job.posts;
		}
		public static List<Post>newList;
    }
}
