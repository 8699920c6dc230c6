// Stand-in for the ModernHttpClient package, whose handler sends through the phone's own HTTP
// stack; this one sends through .NET's HttpClientHandler.
using System.Net.Http;

namespace ModernHttpClient
{
	public class NativeMessageHandler : HttpClientHandler
	{
	}
}
