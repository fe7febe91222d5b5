namespace elteTia.Properties
{
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{

		private static global::System.Resources.ResourceManager resourceMan;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new global::System.Resources.ResourceManager("elteTia.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static global::System.Drawing.Bitmap menuBg
		{
			get
			{
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("menuBg")));
			}
		}

		internal static global::System.Drawing.Bitmap menuBg_h
		{
			get
			{
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("menuBg_h")));
			}
		}

		internal static global::System.Drawing.Bitmap spinner_large_mac_white
		{
			get
			{
				return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("spinner_large_mac_white")));
			}
		}
	}
}
