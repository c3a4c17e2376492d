/*
 * Declares a web view with setup, teardown, layout, visibility and URL loading.
 */
namespace Melteria.WebView
{
	public interface IWebViewImpl
	{
		void Init ();

		void DeInit ();

		void SetMargins (int left, int top, int right, int bottom);

		/// <summary>
		/// Takes an origin and a size, whereas SetMargins takes four edge offsets.
		/// </summary>
		void SetFrame (int x, int y, int width, int height);

		void SetVisibility (bool v);

		void LoadURL (string url);
	}
}
