using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Talratix.SecsToTool.ComponentModel;
using Talratix.SecsToTool.Editor.Controller;

namespace Talratix.SecsToTool.Editor
{
	/// <summary>
	/// The model builder's start: the wizard over Steps 3 to 7 on the model file given.
	/// </summary>
	public class Program
	{
		[STAThread]
		public static void Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: Talratix.SecsToTool.Editor.exe MODEL-FILE");
				return;
			}
			System.Windows.Forms.Application.Run(CreateWizard(args[0]));
		}

		/// <summary>
		/// Reads the model when the file exists, or takes a new one when it does not.
		/// </summary>
		public static Wizard CreateWizard(string fileName)
		{
			GenericController controller = new GenericController(new Navigator());
			controller.FileName = fileName;
			controller.EquipmentModel = File.Exists(fileName) ? controller.GetEquipmentModel() : new Equipment();
			return new Wizard(controller, new WindowsFormView[] { new RemoteCommand(), new Variable(), new Report(), new Event(), new Alarm() });
		}
	}
}
