using System.Drawing;
using System.Windows.Forms;

namespace Texteditor
{
	public static class Globals
	{
		public static string Path = "";		//Pfad der Bitmap (vom Aufrufer gesetzt, nach Speichern als Icon zurückgegeben)
		public static string File = "";		//Dateiname der Bitmap
		public static int Reso;		//Auflösung in Pixeln
		public static int ToReso;		//Zoomfaktor
		public static Color[,] Field = new Color[49, 49];		//Bildmatrix, Index 1 bis Reso (höchstens 48)
		public static bool Raster;		//Raster an/aus
		public static string Workmode;		//"Punkt", "Linie" oder "Rechteck"
		public static DialogResult Result;		//Als Icon verwenden?
		public static int X1;		//Startpunkt von Linie und Rechteck
		public static int Y1;
	}
}
