using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;
using elteTia.Properties;
using Gecko;

namespace elteTia
{
	internal static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new Form1());
		}
	}
}
