/*
 * Stores an optional first command-line argument in Globals.Path, then runs Form10 on an STA
 * thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace Texteditor
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 0) Globals.Path = args[0];		//Bitmap beim Start öffnen
			Application.Run(new Form10());
		}
	}
}
