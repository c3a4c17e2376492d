/*
 * Declares a banner web view whose load, update and close methods each take a URL.
 */
namespace Melteria.WebView
{
	public interface IBannerWebView
	{
		void LoadUrl (string url);

		void UpdateContent (string url);

		void Close (string url);
	}
}
