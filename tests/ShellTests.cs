using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Gecko;
using elteTia;
using Xunit;

// Drives a shown Form1 as a person or the page would: the page through the Gecko stand-in's PageInput,
// the menu through its items, every dialog through its buttons.
public class ShellTests : IDisposable
{
	private readonly string dir = Application.StartupPath;
	private readonly string log = Path.GetTempFileName();
	private readonly StringWriter output = new StringWriter();
	private readonly Form1 form;
	private HttpListener server;
	private string userAgent;
	/// <summary>
	/// Written by the server thread and read by the tests. DownloadsUpdate counts requests to prove
	/// that a second dwUpdate fetched nothing.
	/// </summary>
	private int requests;

	public ShellTests()
	{
		// File.Delete ignores a missing file, so this only clears whatever an earlier test left
		// behind.
		foreach (string file in new[] { "alsd.conf", "update.upd" })
		{
			File.Delete(Path.Combine(dir, file));
		}
		if (Directory.Exists(dir + "/profile"))
		{
			Directory.Delete(dir + "/profile", true);
		}
		Environment.SetEnvironmentVariable("STUBS_LOG", log);
		// This must come before the form is built, because Starts looks for the start page url
		// that the form navigates to while it starts.
		Console.SetOut(output);
		form = new Form1();
		form.Show();
	}

	public void Dispose()
	{
		form.Dispose();
		// Download is a static event, so the handlers a disposed form added would stay and fire in
		// later tests. Reflection reaches the event's backing field, which has the same name, to
		// clear it.
		typeof(LauncherDialog).GetField("Download", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		server?.Close();
		File.Delete(log);
	}

	private T Field<T>(string name)
	{
		return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	private void Page(string line)
	{
		Field<GeckoWebBrowser>("wbr").PageInput(line);
	}

	private void Click(string item)
	{
		// Items[...] looks the item up by its Name, not its text.
		Field<ContextMenuStrip>("menu").Items[item].PerformClick();
	}

	// Runs act while a timer answers the modal dialog it shows; returns the dialog's message, or null where none showed.
	private string Answer(Action act, DialogResult result, string savePath = null)
	{
		string message = null;
		// A Windows Forms timer ticks on the UI thread, so it still runs inside the nested message
		// loop of a modal dialog that act opens.
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
			if (dialog == null)
			{
				return;
			}
			timer.Stop();
			// Message boxes hold their text in a private msgbox_text field. Other dialogs fall
			// back to their title.
			FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			message = text != null ? (string)text.GetValue(dialog) : dialog.Text;
			if (savePath == null)
			{
				// Setting DialogResult closes a modal form and makes ShowDialog return that value.
				dialog.DialogResult = result;
				return;
			}
			// A save dialog is found through its file name box, which is prefilled with u.bin, the
			// last segment of the Serve url, as the stub passes it for Filename.
			dialog.Controls.OfType<ComboBox>().First(c => c.Text == "u.bin").Text = savePath;
			dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
		};
		timer.Start();
		// act runs synchronously. If no dialog opens, message stays null and disposing the timer
		// stops it.
		act();
		timer.Dispose();
		return message;
	}

	private static void Until(Func<bool> done)
	{
		// Pumps messages for at most 200 × 50 ms, about 10 s, then asserts one last time.
		for (int i = 0; i < 200 && !done(); i++)
		{
			Application.DoEvents();
			Thread.Sleep(50);
		}
		Assert.True(done());
	}

	// Serves body at a url on 127.0.0.1, noting each request and its user agent.
	private string Serve(string body)
	{
		// Port 0 lets the system pick a free port. Stopping this listener at once frees that port
		// for HttpListener.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		new Thread(() =>
		{
			// Closing the server in Dispose makes GetContext throw, which ends this thread.
			while (server.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = server.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				requests++;
				userAgent = context.Request.UserAgent;
				byte[] data = Encoding.UTF8.GetBytes(body);
				context.Response.ContentLength64 = data.Length;
				context.Response.OutputStream.Write(data, 0, data.Length);
				context.Response.Close();
			}
		}) { IsBackground = true }.Start();
		// Every path gets the same body. The u.bin ending becomes the downloaded file's name.
		return url + "u.bin";
	}

	[Fact]
	public void Starts()
	{
		Assert.True(Directory.Exists(dir + "/profile"));
		Assert.StartsWith("Mozilla/5.0", GeckoPreferences.User["general.useragent.override"].ToString());
		Assert.Contains("file://" + dir + "/files/startpage.html", output.ToString());
	}

	[Fact]
	public void PageOpensOSMenu()
	{
		Page("title EXT_CMD=osmenu");
		Assert.True(Field<ContextMenuStrip>("menu").Visible);
	}

	[Fact]
	public void MenuItems()
	{
		Click("regolaVolumeToolStripMenuItem");
		// The log must hold exactly this one command line.
		Until(() => File.ReadAllText(log) == "sndvol32 /T\n");
		Click("impostazioniToolStripMenuItem");
		Click("guidaInLineaToolStripMenuItem");
		Assert.Contains("javascript:settings();\njavascript:help();", output.ToString());
		Assert.Equal("LORREVEX Embedded OS version 1.0 Beta", Answer(() => Click("aboutToolStripMenuItem"), DialogResult.OK));
		output.GetStringBuilder().Clear();
		Answer(() => Click("ricaricaToolStripMenuItem"), DialogResult.Yes);
		Assert.Contains("/files/startpage.html", output.ToString());
	}

	[Fact]
	public void RestartAndShutDown()
	{
		Assert.Equal("Riavviare il sistema?", Answer(() => Click("riavviaToolStripMenuItem"), DialogResult.No));
		Assert.Equal("Procedere con l'arresto del sistema?", Answer(() => Page("title EXT_CMD=shutdown"), DialogResult.No));
		Answer(() => Click("spegniToolStripMenuItem"), DialogResult.Yes);
		Until(() => File.ReadAllText(log) == "shutdown /s /t 00\n");
	}

	[Fact]
	public void ClosesOnlyWhenAllowed()
	{
		// Close is refused until the page sends closeUI.
		form.Close();
		Assert.True(form.Visible);
		Page("title EXT_CMD=closeUI");
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void SavedLogin()
	{
		string file = Path.Combine(dir, "alsd.conf");
		Page("title EXT_CMD=saveLoginData,mario,segreto");
		Assert.Equal("mario\r\nsegreto\r\n", File.ReadAllText(file));
		Page("title EXT_CMD=doAutoLogin");
		Assert.Contains("javascript:doAutoLogin('mario','segreto');", output.ToString());
		Page("title EXT_CMD=saveLoginData,//CLEAR//");
		Assert.False(File.Exists(file));
		output.GetStringBuilder().Clear();
		Page("title EXT_CMD=doAutoLogin");
		Assert.Equal("", output.ToString());
		Page("title EXT_CMD=saveLoginData,mario,segreto");
		// On a page from another site, doAutoLogin must send nothing.
		Field<GeckoWebBrowser>("wbr").Navigate(Serve("<title>Altro sito</title>"));
		Page("title EXT_CMD=doAutoLogin");
		Assert.DoesNotContain("javascript:doAutoLogin(", output.ToString());
	}

	[Fact]
	public void ProcessStart()
	{
		string file = Path.Combine(dir, "started");
		File.Delete(file);
		Page("title EXT_CMD=processStart,touch," + file);
		Until(() => File.Exists(file));
		Assert.Equal("processStart : Valori nulli!", Answer(() => Page("title EXT_CMD=processStart"), DialogResult.OK));
		File.Delete(file);
		Field<GeckoWebBrowser>("wbr").Navigate(Serve("<title>Altro sito</title>"));
		Page("title EXT_CMD=processStart,touch," + file);
		// The test waits a fixed time, since it checks that the file never appears.
		Thread.Sleep(1000);
		Assert.False(File.Exists(file));
	}

	[Fact]
	public void FullScreen()
	{
		PictureBox button = Field<PictureBox>("OSMenuBtn");
		Page("title EXT_CMD=fullscreen,on");
		Assert.False(button.Visible);
		Page("title EXT_CMD=fullscreen,off");
		Assert.True(button.Visible);
	}

	[Fact]
	public void UnknownCommand()
	{
		Assert.Contains("\"nosuch\" non è supportato", Answer(() => Page("title EXT_CMD=nosuch"), DialogResult.OK));
		Assert.Null(Answer(() => Page("title Benvenuto"), DialogResult.OK));
	}

	[Fact]
	public void DownloadsUpdate()
	{
		string url = Serve("aggiornamento");
		Page("title EXT_CMD=dwUpdate," + url);
		Until(() => output.ToString().Contains("javascript:hideDownloadIcon();"));
		Assert.Contains("javascript:showDownloadIcon();\njavascript:setDownloadIconTitle('Download aggiornamenti in corso... 100% completato');", output.ToString());
		Until(() => File.Exists(Path.Combine(dir, "update.upd")) && File.ReadAllText(Path.Combine(dir, "update.upd")) == "aggiornamento");
		output.GetStringBuilder().Clear();
		Page("title EXT_CMD=dwUpdate," + url);
		// Only the first dwUpdate reached the server. With update.upd already present, the second
		// one neither downloads nor writes anything.
		Assert.Equal(1, requests);
		Assert.Equal("", output.ToString());
	}

	[Fact]
	public void DownloadsFile()
	{
		string url = Serve("contenuto");
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
		Answer(() => Page("download " + url), DialogResult.OK, path);
		Until(() => output.ToString().Contains("javascript:hideDownloadIcon();"));
		Assert.Equal("contenuto", File.ReadAllText(path));
		// The download must use the overridden user agent.
		Assert.Equal(GeckoPreferences.User["general.useragent.override"], userAgent);
		Assert.Contains("Download del file \"" + path + "\" completato con successo!", output.ToString());
		File.Delete(path);
	}

	[Fact]
	public void PopUpWindows()
	{
		Page("open http://127.0.0.1/x?q='a'");
		Page("open chrome://x");
		Assert.Equal("javascript:popUpWindowCall('http://127.0.0.1/x?q=\\'a\\'');\nwindow chrome://x\n", output.ToString().Substring(output.ToString().IndexOf("javascript:popUp")));
	}
}
