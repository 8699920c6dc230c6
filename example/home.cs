/*
 * Points HomePage at the feed given as first argument, prints the loaded posts or the error, then
 * a GetTempPostsAsync batch.
 */
#:project ../src/VelsaRex.Core.csproj
using VelsaRex.Core;

HomePage.FeedUrl = args[0];
var home = new HomePage();
if (home.p == null)
	Console.WriteLine("Error: " + home.errorLoading);
else
	foreach (var post in home.p)
		Console.WriteLine(post.date + "  " + post.title);
foreach (var post in HomePage.GetTempPostsAsync() ?? new List<Post>())
	Console.WriteLine(post.date + "  " + post.title);
