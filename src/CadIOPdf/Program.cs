/*
 * Entry point that registers the Syncfusion license, then runs each tool whose trigger switch is
 * present, in the order merge, 3D PDF, cutlist. Several tools can run in one call, and any
 * exception is shown in a message box.
 */
using CommandLine.Utility;
using Syncfusion.Licensing;
using System;
using System.Windows.Forms;

namespace CadIOPdf
{
    class Program
    {
		public static void RegisterSyncfusionLicense()
		{
			Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY-1");
			Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense("YOUR-SYNCFUSION-LICENSE-KEY-2");
			string err;
			// The validation message written to err is not read.
			SyncfusionLicenseProvider.ValidateLicense(Platform.ASPNET, out err);
		}

		static void Main(string[] args)
		{
			try
			{
				RegisterSyncfusionLicense();
				var arg = new Arguments(args);
				if (arg["PdfsMergeFilePaths"] != null)
                {
					PdfsMerge p = new PdfsMerge(args);
					p.Run();
				}
				if (arg["Pdf3dGeneratorU3dFilePath"] != null)
				{
					Pdf3dGenerator p = new Pdf3dGenerator(args);
					p.Run();
				}
				if (arg["Cutlist2Excel"] != null)
				{
					Cutlist2Excel p = new Cutlist2Excel(args);
					p.Run();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
