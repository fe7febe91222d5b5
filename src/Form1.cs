/*
 * Hosts a Gecko browser as a borderless, maximized shell whose local HTML pages drive the host: a
 * page sets its title to "EXT_CMD=name,arg1,arg2", and wbr_DocumentTitleChanged splits that on
 * commas and runs the matching action. The host answers by navigating to javascript: URLs that
 * call page functions such as setDownloadIconTitle, hideDownloadIcon or doAutoLogin. Xpcom, the
 * user agent and the profile folder are set up before InitializeComponent creates the browser.
 * CAN_CLOSE gates FormClosing, and only a shutdown, restart or closeUI path sets it, after which
 * the browser is disposed and Xpcom shut down.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Net;
using System.IO;
using System.Threading;
using elteTia.Properties;
using Gecko;

namespace elteTia
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// While false, Form1_FormClosing cancels every close attempt, so the window cannot be
		/// closed by ordinary means.
		/// </summary>
		private bool CAN_CLOSE = false;

		public void shutdown(bool silent = false)
		{
			bool doShutDown = false;
			if (silent)
			{
				doShutDown = true;
			}
			else
			{
				DialogResult confirm = MessageBox.Show("Procedere con l'arresto del sistema?", "LORREVEX Embedded OS", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (confirm == DialogResult.Yes)
				{ 
					doShutDown = true;
				}
			}

			if (doShutDown)
			{
				// Set before starting shutdown.exe so that the close Windows triggers while
				// powering off is not cancelled by Form1_FormClosing.
				CAN_CLOSE = true;
				Process.Start("shutdown", "/s /t 00");
			}
		}

		/// <summary>
		/// Blocks a second update download; set in downloadUpdates and cleared at 100% progress or
		/// on a download error.
		/// </summary>
		bool dwUpdatesInProgress = false;
		private void dwUpdatesClient_DownloadProgressChanged(Object sender, System.Net.DownloadProgressChangedEventArgs e)
		{
			string pg = "Download aggiornamenti in corso... " + e.ProgressPercentage + "% completato";
			// At 42% the page receives setDownloadIconTitle('Download aggiornamenti in corso...
			// 42% completato').
			this.wbr.Navigate("javascript:setDownloadIconTitle('" + pg + "');");

			if (e.ProgressPercentage >= 100)
			{
				dwUpdatesInProgress = false;
				this.wbr.Navigate("javascript:hideDownloadIcon();");
			}
		}

		private void dwUpdatesClient_DownloadFileCompleted(Object sender, System.ComponentModel.AsyncCompletedEventArgs e)
		{
			// Only failures are handled: the partial update.upd is deleted so the File.Exists
			// check in downloadUpdates does not block a later retry. A successful download leaves
			// the file in place.
			if (e.Error != null)
			{
				dwUpdatesInProgress = false;
				File.Delete(Application.StartupPath + @"\update.upd");
				this.wbr.Navigate("javascript:hideDownloadIcon();");
			}
		}

		private void downloadUpdates(string updateUri)
		{
			// An existing update.upd counts as an update already fetched, so nothing is downloaded
			// again until that file is removed.
			if ((dwUpdatesInProgress == false) && (File.Exists(Application.StartupPath + @"\update.upd") == false))
			{
				dwUpdatesInProgress = true;

				this.wbr.Navigate("javascript:showDownloadIcon();");
				WebClient dwUpdatesClient = new WebClient();
				dwUpdatesClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(dwUpdatesClient_DownloadProgressChanged);
				dwUpdatesClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(dwUpdatesClient_DownloadFileCompleted);
				dwUpdatesClient.DownloadFileAsync(new Uri(updateUri), Application.StartupPath + @"\update.upd");
			}
		}

		// Rende un testo sicuro tra '...' in un url javascript:
		private static string jsString(string text)
		{
			return text.Replace("%", "%25").Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>
		/// Save path of the latest user download, shared with the progress handler; starting a
		/// second download before the first ends changes the name both report.
		/// </summary>
		private string temp_dwFilename = "";
		private void dwClient_DownloadProgressChanged(Object sender, System.Net.DownloadProgressChangedEventArgs e)
		{
			string pg = "Download del file \"" + jsString(temp_dwFilename) + "\" - " + e.ProgressPercentage + "% completato!";
			this.wbr.Navigate("javascript:setDownloadIconTitle('" + pg + "');");

			if(e.ProgressPercentage >= 100) 
			{
				pg = "Download del file \"" + jsString(temp_dwFilename)  + "\" completato con successo!";
				this.wbr.Navigate("javascript:setDownloadIconTitle('" + pg + "');");

				// 500 × 10 ms keeps the "completed" title visible for about five seconds, with
				// DoEvents pumping messages so the UI still responds, before the icon is hidden.
				for (int i = 0; i < 500; i++)
				{
					Thread.Sleep(10);
					Application.DoEvents();
				}

				this.wbr.Navigate("javascript:hideDownloadIcon();");
			}
		}

		/// <summary>
		/// The user picks a target in a save dialog, then WebClient fetches e.Url itself instead of
		/// the browser.
		/// </summary>
		private void LauncherDialog_Download(object sender, LauncherDialogEvent e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Title = "File download - lorrevexOSembedded";
			sfd.CheckPathExists = true;
			sfd.FileName = e.Filename;
			sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			sfd.OverwritePrompt = true;
			DialogResult confirmSave = sfd.ShowDialog();
			if (confirmSave == DialogResult.OK)
			{
				string assetPath = sfd.FileName;
				string assetUri = e.Url;

				temp_dwFilename = assetPath;

				WebClient dwClient = new WebClient();
				// Sends the current document's cookies and the same overridden user agent, so the
				// server sees a request matching the browser session.
				dwClient.Headers.Add(HttpRequestHeader.Cookie, wbr.Document.Cookie);
				dwClient.Headers.Add(HttpRequestHeader.UserAgent, GeckoPreferences.User["general.useragent.override"].ToString());
				dwClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(dwClient_DownloadProgressChanged);
				dwClient.DownloadFileAsync(new Uri(assetUri), assetPath);
			}
		}

		#region Variabili globali

		/// <summary>
		/// Text file with the user name on its first line and the password on its second, written
		/// by saveLoginData and read by doAutoLogin.
		/// </summary>
		private string autoLoginDb = (Application.StartupPath + "\\" + @"alsd.conf");

		#endregion

		public Form1()
		{
			// Initialize Gecko / Firefox
			Xpcom.Initialize(Application.StartupPath + "\\lib\\");
			
			string userAgent = "Mozilla/5.0 (Windows NT 5.1; rv:29.0) Gecko/20100101 Firefox/29.0 LorrevexOSEmbedded/1.0";
			// LauncherDialog_Download reads this preference back to send the same user agent with
			// WebClient requests.
			GeckoPreferences.User["general.useragent.override"] = userAgent;

			// Create profile directory
			if (!Directory.Exists(Application.StartupPath + "\\profile\\"))
			{
				Directory.CreateDirectory(Application.StartupPath + "\\profile\\");
			}
			Xpcom.ProfileDirectory = Application.StartupPath + "\\profile\\";

			// Form initialize
			InitializeComponent();

			// Specific settings
			wbr.NoDefaultContextMenu = true;

			// Event handlers
			LauncherDialog.Download += LauncherDialog_Download;
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			int screenW = Screen.PrimaryScreen.Bounds.Width;
			// Below 900 pixels wide a warning is shown and desk.cpl is opened, but loading carries
			// on either way.
			if (screenW < 900)
			{
				// Bassa risoluzione, _necessario_ almeno 1024x768
				MessageBox.Show("La risoluzione del monitor è troppo bassa!\r\n" +
					"Settarla almeno a 1024x768.\r\nPremere OK e modificarla...", "Low screen resolution - lorrevexOS", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Process.Start("control", "desk.cpl,Settings,@Settings");
			}

			// creo l'istanza di spinWin ed inserisco lo spinner, poi lo rendo invisibile e non modificabile
			spinWin = new Form();
			PictureBox pbSpinner = new PictureBox();
			pbSpinner.Image = Resources.spinner_large_mac_white;
			pbSpinner.Parent = spinWin;
			pbSpinner.SizeMode = PictureBoxSizeMode.CenterImage;
			pbSpinner.Dock = DockStyle.Fill;

			spinWin.AllowTransparency = true;
			// Using the form's own background colour as the transparency key leaves only the
			// spinner image visible.
			spinWin.TransparencyKey = spinWin.BackColor;
			spinWin.TopMost = true;
			spinWin.FormBorderStyle = FormBorderStyle.None;
			spinWin.StartPosition = FormStartPosition.Manual;

			// Location is relative to the parent form.
			spinWin.Top = this.Top + (this.Height - spinWin.Height) / 2;
			// With the form 1024 wide at Left 0 and the default 300-wide form, Left = 0 + (1024 -
			// 300) / 2 = 362.
			spinWin.Left = this.Left + (this.Width - spinWin.Width) / 2;

			OSMenuBtn.Image = Resources.menuBg;

			this.wbr.Navigate("file://" + Application.StartupPath.Replace('\\', '/') + "/files/startpage.html");
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (CAN_CLOSE)
			{
				wbr.Dispose();
				Xpcom.Shutdown();
			}
			else
			{
				e.Cancel = true;
			}
		}

		private void wbr_ProgressChanged(object sender, GeckoProgressEventArgs e)
		{
			// The wait cursor stays on until progress reaches its maximum, which also undoes the
			// cursor set in wbr_Navigating.
			if (e.CurrentProgress < e.MaximumProgress)
			{
				this.UseWaitCursor = true;
				wbr.UseWaitCursor = true;
			}
			else
			{
				this.UseWaitCursor = false;
				wbr.UseWaitCursor = false;
			}
		}

		private void wbr_Navigating(object sender, Gecko.Events.GeckoNavigatingEventArgs e)
		{
			this.UseWaitCursor = true;
			wbr.UseWaitCursor = true;
		}

		private void OSMenuBtn_Click(object sender, EventArgs e)
		{
			this.menu.Show(OSMenuBtn, OSMenuBtn.Left, OSMenuBtn.Top - OSMenuBtn.Height);
			// Moves the menu so its bottom edge meets the top of the bottom-anchored button; with
			// Top 455 and a menu height of 180, menu.Top becomes 275.
			menu.Top = OSMenuBtn.Top - menu.Height;
		}

		private void spegniToolStripMenuItem_Click(object sender, EventArgs e)
		{
			shutdown();
		}

		private void riavviaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult confirm = MessageBox.Show("Riavviare il sistema?", "LORREVEX Embedded OS", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (confirm == DialogResult.Yes)
			{
				CAN_CLOSE = true;
				// Same pattern as shutdown, but "/r" restarts instead of powering off.
				Process.Start("shutdown", "/r /t 00");
			}
		}

		private void regolaVolumeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Process.Start("sndvol32", "/T");
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			MessageBox.Show("LORREVEX Embedded OS version 1.0 Beta", "LORREVEX Embedded OS", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		private void ricaricaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DialogResult confirm = MessageBox.Show("I dati non salvati andranno persi: continuare?", "LORREVEX Embedded OS", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (confirm == DialogResult.Yes)
			{
				wbr.Reload();
			}
		}

		private void wbr_DocumentTitleChanged(object sender, EventArgs e)
		{
			string dts = wbr.DocumentTitle;
			// comandi solo dalle pagine locali della shell, non da un sito aperto
			if (dts.IndexOf("EXT_CMD=") > -1 && wbr.Url.IsFile)
			{
				// "EXT_CMD=processStart,notepad.exe,a.txt" gives ecmds
				// ["processStart","notepad.exe","a.txt"]; arguments therefore cannot contain
				// commas, and every occurrence of the marker is removed, not only a leading one.
				string dtsDecoded = dts.Replace("EXT_CMD=", "");
				string[] ecmds = dtsDecoded.Split(',');
				string cmd = ecmds[0];

				if (cmd == "shutdown")
				{
					shutdown();
				}
				else if (cmd == "dwUpdate")
				{
					// This branch and several below read ecmds[1] or ecmds[2] without a length
					// check, so a title missing those parts throws IndexOutOfRangeException.
					string uri = ecmds[1];
					downloadUpdates(uri);
				}
				else if (cmd == "saveLoginData")
				{
					if (File.Exists(autoLoginDb)) {
						File.Delete(autoLoginDb);
					}

					// The old file is already gone, so "//CLEAR//" as the user name leaves no file
					// and doAutoLogin then does nothing.
					if (ecmds[1] != "//CLEAR//")
					{
						string lusr = ecmds[1];
						string lpwd = ecmds[2];

						File.WriteAllText(autoLoginDb, lusr + "\r\n" + lpwd + "\r\n");
					}
				}
				else if (cmd == "doAutoLogin")
				{
					if (File.Exists(autoLoginDb))
					{
						string[] loginDBData = File.ReadAllLines(autoLoginDb);
						string usrName = loginDBData[0];
						string usrPass = loginDBData[1];

						// Both values go through jsString so quotes, backslashes or percent signs
						// in them do not break the javascript: URL.
						this.wbr.Navigate("javascript:doAutoLogin('" + jsString(usrName) + "','" + jsString(usrPass) + "');");
					}
				}
				else if (cmd == "processStart")
				{
					if(ecmds.Length > 1 && ecmds[1] != null)
					{
						string etArgs = "";
						if (ecmds.Length > 2 && ecmds[2] != null)
							etArgs = ecmds[2];

						Process.Start(ecmds[1], etArgs);
					} else
						MessageBox.Show("processStart : Valori nulli!", "Errore comando esterno - processStart", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (cmd == "osmenu") {
					// Reuses the click handler; it ignores sender and e, so nulls are accepted.
					OSMenuBtn_Click(null, null);
				}
				else if (cmd == "fullscreen")
				{
					// Any value other than "on" shows the menu button again.
					if (ecmds[1] == "on")
					{
						OSMenuBtn.Visible = false;
					}
					else 
					{
						OSMenuBtn.Visible = true;
					}
				}
				else if (cmd == "closeUI")
				{
					// Closes only this window without shutting Windows down; FormClosing then
					// disposes the browser and shuts down Xpcom.
					CAN_CLOSE = true;
					this.Close();
				}
				else
				{
					MessageBox.Show("Il comando \"" + ecmds[0] + "\" non è supportato.\nVerifica che il tuo sistema sia aggiornato.", "Comando esterno non riconosciuto", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void wbr_CreateWindow2(object sender, GeckoCreateWindow2EventArgs e)
		{
			string euri = e.Uri.ToString();
			if (euri.Contains("chrome://") == false)
			{
				this.wbr.Navigate("javascript:popUpWindowCall('" + jsString(euri) + "');");

				e.Cancel = true;
			}
		}

		private void OSMenuBtn_MouseLeave(object sender, EventArgs e)
		{
			OSMenuBtn.Image = Resources.menuBg;
		}

		private void OSMenuBtn_MouseMove(object sender, MouseEventArgs e)
		{
			// Hover image; MouseLeave restores the normal one.
			OSMenuBtn.Image = Resources.menuBg_h;
		}

		private void impostazioniToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// This item and the help item call functions defined by the loaded page, so they work
			// only on pages that define settings() and help().
			this.wbr.Navigate("javascript:settings();");
		}

		private void guidaInLineaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.wbr.Navigate("javascript:help();");
		}
	}
}
