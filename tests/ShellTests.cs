using System;
using System.IO;
using System.Windows.Forms;
using Gecko;
using elteTia;
using Xunit;

public class ShellTests
{
	[Fact]
	public void Starts()
	{
		string profile = Application.StartupPath + "/profile";
		if (Directory.Exists(profile))
		{
			Directory.Delete(profile, true);
		}
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		using (Form1 form = new Form1())
		{
			form.Show();
			Assert.True(Directory.Exists(profile));
			Assert.StartsWith("Mozilla/5.0", GeckoPreferences.User["general.useragent.override"].ToString());
			Assert.Contains("file://" + Application.StartupPath + "/files/startpage.html", output.ToString());
		}
	}
}
