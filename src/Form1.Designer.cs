using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace elteTia
{
	partial class Form1
	{
		/// <summary>
		/// Variabile di progettazione necessaria.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		/// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.wbr = new Gecko.GeckoWebBrowser();
			this.menu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.regolaVolumeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.impostazioniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.guidaInLineaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ricaricaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.riavviaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.spegniToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.OSMenuBtn = new System.Windows.Forms.PictureBox();
			this.menu.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.OSMenuBtn)).BeginInit();
			this.SuspendLayout();
			// 
			// wbr
			// 
			this.wbr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wbr.Location = new System.Drawing.Point(0, 0);
			this.wbr.Name = "wbr";
			this.wbr.Size = new System.Drawing.Size(640, 480);
			this.wbr.TabIndex = 0;
			this.wbr.UseHttpActivityObserver = false;
			this.wbr.Navigating += new System.EventHandler<Gecko.Events.GeckoNavigatingEventArgs>(this.wbr_Navigating);
			this.wbr.ProgressChanged += new System.EventHandler<Gecko.GeckoProgressEventArgs>(this.wbr_ProgressChanged);
			this.wbr.CreateWindow2 += new System.EventHandler<Gecko.GeckoCreateWindow2EventArgs>(this.wbr_CreateWindow2);
			this.wbr.DocumentTitleChanged += new System.EventHandler(this.wbr_DocumentTitleChanged);
			// 
			// menu
			// 
			this.menu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("menu.BackgroundImage")));
			this.menu.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.menu.DropShadowEnabled = false;
			this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.regolaVolumeToolStripMenuItem,
            this.impostazioniToolStripMenuItem,
            this.guidaInLineaToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.ricaricaToolStripMenuItem,
            this.riavviaToolStripMenuItem,
            this.spegniToolStripMenuItem});
			this.menu.MinimumSize = new System.Drawing.Size(0, 125);
			this.menu.Name = "menu";
			this.menu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.menu.ShowCheckMargin = true;
			this.menu.Size = new System.Drawing.Size(178, 180);
			// 
			// regolaVolumeToolStripMenuItem
			// 
			this.regolaVolumeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("regolaVolumeToolStripMenuItem.Image")));
			this.regolaVolumeToolStripMenuItem.Name = "regolaVolumeToolStripMenuItem";
			this.regolaVolumeToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.regolaVolumeToolStripMenuItem.Text = "Regola volume";
			this.regolaVolumeToolStripMenuItem.Click += new System.EventHandler(this.regolaVolumeToolStripMenuItem_Click);
			// 
			// impostazioniToolStripMenuItem
			// 
			this.impostazioniToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("impostazioniToolStripMenuItem.Image")));
			this.impostazioniToolStripMenuItem.Name = "impostazioniToolStripMenuItem";
			this.impostazioniToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.impostazioniToolStripMenuItem.Text = "Impostazioni";
			this.impostazioniToolStripMenuItem.Click += new System.EventHandler(this.impostazioniToolStripMenuItem_Click);
			// 
			// guidaInLineaToolStripMenuItem
			// 
			this.guidaInLineaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("guidaInLineaToolStripMenuItem.Image")));
			this.guidaInLineaToolStripMenuItem.Name = "guidaInLineaToolStripMenuItem";
			this.guidaInLineaToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.guidaInLineaToolStripMenuItem.Text = "Guida in linea";
			this.guidaInLineaToolStripMenuItem.Click += new System.EventHandler(this.guidaInLineaToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.aboutToolStripMenuItem.Text = "About lorrevexOS";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// ricaricaToolStripMenuItem
			// 
			this.ricaricaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ricaricaToolStripMenuItem.Image")));
			this.ricaricaToolStripMenuItem.Name = "ricaricaToolStripMenuItem";
			this.ricaricaToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.ricaricaToolStripMenuItem.Text = "Reset shell";
			this.ricaricaToolStripMenuItem.Click += new System.EventHandler(this.ricaricaToolStripMenuItem_Click);
			// 
			// riavviaToolStripMenuItem
			// 
			this.riavviaToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("riavviaToolStripMenuItem.Image")));
			this.riavviaToolStripMenuItem.Name = "riavviaToolStripMenuItem";
			this.riavviaToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.riavviaToolStripMenuItem.Text = "Riavvia";
			this.riavviaToolStripMenuItem.Click += new System.EventHandler(this.riavviaToolStripMenuItem_Click);
			// 
			// spegniToolStripMenuItem
			// 
			this.spegniToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("spegniToolStripMenuItem.Image")));
			this.spegniToolStripMenuItem.Name = "spegniToolStripMenuItem";
			this.spegniToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
			this.spegniToolStripMenuItem.Text = "Spegni";
			this.spegniToolStripMenuItem.Click += new System.EventHandler(this.spegniToolStripMenuItem_Click);
			// 
			// OSMenuBtn
			// 
			this.OSMenuBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.OSMenuBtn.Location = new System.Drawing.Point(0, 455);
			this.OSMenuBtn.Name = "OSMenuBtn";
			this.OSMenuBtn.Size = new System.Drawing.Size(85, 25);
			this.OSMenuBtn.TabIndex = 4;
			this.OSMenuBtn.TabStop = false;
			this.OSMenuBtn.Click += new System.EventHandler(this.OSMenuBtn_Click);
			this.OSMenuBtn.MouseLeave += new System.EventHandler(this.OSMenuBtn_MouseLeave);
			this.OSMenuBtn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OSMenuBtn_MouseMove);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.Controls.Add(this.OSMenuBtn);
			this.Controls.Add(this.wbr);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "LORREVEX Embedded OS";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.menu.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.OSMenuBtn)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Gecko.GeckoWebBrowser wbr;
		private ContextMenuStrip menu;
		private ToolStripMenuItem spegniToolStripMenuItem;
		private ToolStripMenuItem regolaVolumeToolStripMenuItem;
		private ToolStripMenuItem riavviaToolStripMenuItem;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripMenuItem ricaricaToolStripMenuItem;
		private PictureBox OSMenuBtn;
		private ToolStripMenuItem impostazioniToolStripMenuItem;
		private Form spinWin;
		private ToolStripMenuItem guidaInLineaToolStripMenuItem;
	}
}
