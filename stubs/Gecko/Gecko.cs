// Stand-in for the GeckoFx browser engine: no rendering and no script engine, only the members
// that elteTia calls. Navigate writes each url on standard output and loads file: and http:
// documents for their <title>; what a page's script or a click would do comes in through
// PageInput, one line at a time, from standard input or from a test.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Gecko
{
	public static class Xpcom
	{
		public static string ProfileDirectory { get; set; }

		/// <summary>
		/// Does nothing in this stub, whereas GeckoFx's Xpcom.Initialize loads and starts the Gecko
		/// runtime from binDirectory. Shutdown below is likewise empty.
		/// </summary>
		public static void Initialize(string binDirectory)
		{
		}

		public static void Shutdown()
		{
		}
	}

	public class GeckoPreferences
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static GeckoPreferences User { get; } = new GeckoPreferences();

		public object this[string name]
		{
			get { return values.ContainsKey(name) ? values[name] : null; }
			set { values[name] = value; }
		}
	}

	public class GeckoDocument
	{
		/// <summary>
		/// Always empty in this stub, whereas GeckoFx returns the cookies of the loaded document.
		/// </summary>
		public string Cookie { get { return ""; } }
	}

	public class GeckoProgressEventArgs : EventArgs
	{
		public long CurrentProgress { get; set; }
		public long MaximumProgress { get; set; }
	}

	public class GeckoCreateWindow2EventArgs : CancelEventArgs
	{
		public string Uri { get; set; }
	}

	public class LauncherDialogEvent : EventArgs
	{
		public string Filename { get; set; }
		public string Url { get; set; }
	}

	public static class LauncherDialog
	{
		public static event EventHandler<LauncherDialogEvent> Download;

		internal static void OnDownload(object sender, LauncherDialogEvent e)
		{
			Download?.Invoke(sender, e);
		}
	}

	public class GeckoWebBrowser : Control
	{
		private string url;
		private Thread pageReader;

		public bool UseHttpActivityObserver { get; set; }
		public bool NoDefaultContextMenu { get; set; }
		public string DocumentTitle { get; private set; } = "";
		public Uri Url { get { return new Uri(url ?? "about:blank"); } }
		public GeckoDocument Document { get; } = new GeckoDocument();

		public event EventHandler<Events.GeckoNavigatingEventArgs> Navigating;
		public event EventHandler<GeckoProgressEventArgs> ProgressChanged;
		public event EventHandler<GeckoCreateWindow2EventArgs> CreateWindow2;
		public event EventHandler DocumentTitleChanged;

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (pageReader == null)
			{
				pageReader = new Thread(() =>
				{
					string line;
					while ((line = Console.In.ReadLine()) != null)
					{
						string input = line;
						BeginInvoke((MethodInvoker)(() => PageInput(input)));
					}
				}) { IsBackground = true };
				pageReader.Start();
			}
		}

		public void Navigate(string url)
		{
			Console.WriteLine(url);
			if (url.StartsWith("javascript:"))
			{
				return;
			}
			this.url = url;
			Navigating?.Invoke(this, new Events.GeckoNavigatingEventArgs());
			string html;
			try
			{
				using (WebClient client = new WebClient())
				{
					html = client.DownloadString(url);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("error " + url + " " + ex.Message);
				return;
			}
			ProgressChanged?.Invoke(this, new GeckoProgressEventArgs { CurrentProgress = html.Length, MaximumProgress = html.Length });
			SetTitle(Regex.Match(html, "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value);
		}

		public void Reload()
		{
			Navigate(url);
		}

		/// <summary>Carries out what the page would do: "title TEXT", "open URI" or "download URL".</summary>
		public void PageInput(string line)
		{
			int space = line.IndexOf(' ');
			string verb = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1);
			if (verb == "title")
			{
				SetTitle(arg);
			}
			else if (verb == "open")
			{
				GeckoCreateWindow2EventArgs e = new GeckoCreateWindow2EventArgs { Uri = arg };
				CreateWindow2?.Invoke(this, e);
				if (!e.Cancel)
				{
					Console.WriteLine("window " + arg);
				}
			}
			else if (verb == "download")
			{
				LauncherDialog.OnDownload(this, new LauncherDialogEvent { Url = arg, Filename = Path.GetFileName(new Uri(arg).AbsolutePath) });
			}
		}

		private void SetTitle(string title)
		{
			DocumentTitle = title;
			DocumentTitleChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}

namespace Gecko.Events
{
	public class GeckoNavigatingEventArgs : EventArgs
	{
	}
}
