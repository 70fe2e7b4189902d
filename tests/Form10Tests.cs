/*
 * Tests Form10 end to end through the Bedienung helpers. Each test starts the form with or without
 * a start file, operates menus, toolbar, mouse and dialogs, and then checks Globals.Field, Reso,
 * ToReso, Path and the info labels. The dialog titles returned by Run show which dialogs appeared
 * and in what order. Actions not wrapped in Run must not open a modal dialog, since nothing would
 * answer it. A start without a file gives 22×22 cells at zoom 12, and the preview width is cells ×
 * zoom + 2.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Texteditor.Tests
{
	public class Form10Tests : Bedienung
	{
		[Fact]
		public void StartOhneDatei()
		{
			// An empty title list means no dialog appears when the program starts without a file.
			Assert.Empty(Start(""));
			Assert.Equal("Bitmap Designer 1.1 Beta", Form.Text);
			Assert.Equal(22, Globals.Reso);
			Assert.Equal(12, Globals.ToReso);
			Assert.Equal(22 * 22, Anzahl(Color.White));
			Assert.Equal("Bildgröße: 22x22", Label(1));
			Assert.Equal("Speicherort: Nicht gespeichert", Label(2));
			Assert.Equal("Als Icon: Nein", Label(3));
			Assert.Equal("Quelle: Keine Quelle", Label(4));
		}

		[Fact]
		public void StartMitBitmap()
		{
			string path = Bild("start.bmp", 16, 16, Color.Blue);
			Assert.Empty(Start(path));
			Assert.Equal(16, Globals.Reso);
			Assert.True(Ist(2, 3, Color.Red));
			Assert.True(Ist(16, 16, Color.Blue));
			Assert.Equal("Bildgröße: 16x16", Label(1));
			Assert.Equal("Quelle: " + path, Label(4));
			// 16 cells × zoom 12 + 2 = 194 pixels.
			Assert.Equal(16 * 12 + 2, Preview.Width);
			// This reads the real screen, so the test needs a visible desktop.
			Assert.Equal(Color.Red.ToArgb(), Bildschirm(2, 3).ToArgb());	//die Fläche zeigt das Bild
		}

		[Theory]
		[InlineData(true, "OK")]		//zu groß: Fehlerbox
		[InlineData(false, "Cancel")]	//nicht lesbar: Wiederholen-Box abgebrochen
		public void StartMitUnbrauchbarerBitmapGehtMitLeeremBildWeiter(bool lesbar, string taste)
		{
			// 64×64 is larger than the 48-cell maximum. The unreadable case writes plain text into
			// a .bmp file.
			string path = lesbar ? Bild("gross.bmp", 64, 64, Color.Blue) : System.IO.Path.Combine(Ordner, "kaputt.bmp");
			if (!lesbar) File.WriteAllText(path, "keine Bitmap");
			// Both cases show exactly one dialog titled Fehler. OK closes the error box, and
			// Cancel ends the retry box.
			Assert.Equal(new[] { "Fehler" }, Start(path, Press(taste)));
			// An unusable file resets Path to empty, and the program continues with the default
			// image.
			Assert.Equal("", Globals.Path);
			Assert.Equal(22, Globals.Reso);
			Assert.Equal("Bildgröße: 22x22", Label(1));
			// Run with no answers closes any dialog that appears, so the test cannot block. At
			// zoom 16, cell 22 lies at pixel 21×16+1 = 337, which checks that the last cell of the
			// fallback image can be drawn.
			Run(() => Menu("Ansicht", "Zoom", "+ (in)").PerformClick());
			Klick(22, 22);
			Assert.True(Ist(22, 22, Color.Black));
		}

		[Fact]
		public void Neu()
		{
			Start("");
			// A black pixel is drawn first, so the count of 256 white cells proves that Neu clears
			// the old content.
			Klick(1, 1);
			Menu("Datei", "Neu", "16x16 (Klein)").PerformClick();
			Assert.Equal(16, Globals.Reso);
			Assert.Equal(16 * 16, Anzahl(Color.White));
			Assert.Equal("Bildgröße: 16x16", Label(1));
			Assert.Equal(16 * 12 + 2, Preview.Width);
			Menu("Datei", "Neu", "48x48 (Sehr Groß)").PerformClick();
			// 48 is the largest size; Field is 49×49 with index 0 unused.
			Assert.Equal(48 * 48, Anzahl(Color.White));
		}

		[Fact]
		public void Oeffnen()
		{
			string path = Bild("offen.bmp", 32, 32, Color.Blue);
			Start("");
			Assert.Equal(new[] { "Bitmap öffnen" }, Run(() => Menu("Datei", "Öffnen...").PerformClick(), Datei(path)));
			Assert.Equal(32, Globals.Reso);
			Assert.True(Ist(2, 3, Color.Red));
			// 1024 cells minus the one red pixel.
			Assert.Equal(32 * 32 - 1, Anzahl(Color.Blue));
			Assert.Equal("Bildgröße: 32x32", Label(1));
			Assert.Equal("Quelle: " + path, Label(4));
		}

		[Theory]
		[InlineData(20, 16)]	//nicht quadratisch
		[InlineData(64, 64)]	//zu groß
		public void OeffnenLehntFalschesFormatAbUndBehaeltDasBild(int breite, int hoehe)
		{
			string path = Bild("falsch.bmp", breite, hoehe, Color.Blue);
			Start("");
			Klick(5, 5);
			// After the file dialog comes an error box. The old 22×22 image, its black pixel and
			// the source label must stay unchanged.
			Assert.Equal(new[] { "Bitmap öffnen", "Fehler" }, Run(() => Menu("Datei", "Öffnen...").PerformClick(), Datei(path), Press("OK")));
			Assert.Equal(22, Globals.Reso);
			Assert.True(Ist(5, 5, Color.Black));
			Assert.Equal("Quelle: Keine Quelle", Label(4));
			Run(() => Tool("ToolZoomIn").PerformClick());
			Klick(22, 22);
			Assert.True(Ist(22, 22, Color.Black));
		}

		[Fact]
		public void Importieren()
		{
			// An 8×8 PNG is imported while the size stays 22, so the image is scaled and no cell
			// stays white.
			string path = Bild("bild.png", 8, 8, Color.Blue, ImageFormat.Png);
			Start("");
			Assert.Equal(new[] { "Bitmap öffnen" }, Run(() => Menu("Datei", "Importieren...").PerformClick(), Datei(path)));
			Assert.Equal(22, Globals.Reso);
			Assert.True(Ist(11, 11, Color.Blue));	//auf 22x22 skaliert
			Assert.Equal(0, Anzahl(Color.White));
			Assert.Equal("Quelle: " + path, Label(4));
		}

		[Fact]
		public void SpeichernAlsIcon()
		{
			string path = System.IO.Path.Combine(Ordner, "icon.bmp");
			Start("");
			Klick(3, 4);
			// The file dialog is followed by the question Frage. Yes means use as icon, which sets
			// Result, Path and File as checked below.
			Assert.Equal(new[] { "Bitmap speichern", "Frage" }, Run(() => Menu("Datei", "Speichern...").PerformClick(), Datei(path), Press("Yes")));
			using (var bm = new Bitmap(path))
			{
				Assert.Equal(22, bm.Width);
				// GetPixel is zero-based, so (2,3) is the clicked cell (3,4), and its neighbour
				// (3,3) stays white.
				Assert.Equal(Color.Black.ToArgb(), bm.GetPixel(2, 3).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bm.GetPixel(3, 3).ToArgb());
			}
			Assert.Equal(path, Globals.Path);
			Assert.Equal("icon.bmp", Globals.File);
			Assert.Equal(DialogResult.Yes, Globals.Result);
			Assert.Equal("Speicherort: " + path, Label(2));
			Assert.Equal("Als Icon: Ja", Label(3));
		}

		[Fact]
		public void BeendenOhneAenderungSchliesstSofort()
		{
			Start("");
			// A blank image closes without the Hinweis prompt.
			Assert.Empty(Run(() => Menu("Datei", "Beenden").PerformClick()));	//leeres Bild
			Assert.True(Form.IsDisposed);
			Start("");
			Klick(3, 4);
			string path = System.IO.Path.Combine(Ordner, "gespeichert.bmp");
			// Saving clears the changed state, so the next Beenden asks nothing.
			Run(() => Menu("Datei", "Speichern...").PerformClick(), Datei(path), Press("Yes"));
			Assert.Empty(Run(() => Menu("Datei", "Beenden").PerformClick()));	//unverändert seit dem Speichern
			Assert.True(Form.IsDisposed);
		}

		[Theory]
		[InlineData("Yes")]
		[InlineData("No")]
		[InlineData("Cancel")]
		public void BeendenNachAenderungFragt(string antwort)
		{
			string path = System.IO.Path.Combine(Ordner, "frage.bmp");
			Start(Bild("start.bmp", 16, 16, Color.White));
			Klick(5, 5);
			// Yes closes the form without saving. No goes through the file dialog and the icon
			// question, saves the file and leaves the form open. Cancel neither saves nor closes.
			var titel = antwort == "No"
				? Run(() => Menu("Datei", "Beenden").PerformClick(), Press(antwort), Datei(path), Press("No"))
				: Run(() => Menu("Datei", "Beenden").PerformClick(), Press(antwort));
			Assert.Equal("Hinweis", titel[0]);
			Assert.Equal(antwort == "Yes", Form.IsDisposed);
			Assert.Equal(antwort == "No", File.Exists(path));
		}

		[Fact]
		public void FarbeWaehlen()
		{
			Start("");
			// The menu item sets the primary color box.
			Run(() => Menu("Bearbeiten", "Farbe...").PerformClick(), Farbe(Color.Red));
			Assert.Equal(Color.Red.ToArgb(), Tool("ToolColorBox").BackColor.ToArgb());
			Run(() => Tool("ToolColorBox2").PerformClick(), Farbe(Color.Blue));
			Assert.Equal(Color.Blue.ToArgb(), Tool("ToolColorBox2").BackColor.ToArgb());
			// Clicking a color box changes only that box, so the second one stays blue.
			Run(() => Tool("ToolColorBox").PerformClick(), Farbe(Color.Yellow));
			Assert.Equal(Color.Yellow.ToArgb(), Tool("ToolColorBox").BackColor.ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), Tool("ToolColorBox2").BackColor.ToArgb());
			Klick(2, 2);
			// Drawing uses the primary color.
			Assert.True(Ist(2, 2, Color.Yellow));
		}

		[Fact]
		public void FarbenVertauschen()
		{
			Start("");
			Tool("ToolSwapColor").PerformClick();
			// Swapping exchanges the default black and white, and swapping again through the menu
			// restores black.
			Assert.Equal(Color.White, Tool("ToolColorBox").BackColor);
			Assert.Equal(Color.Black, Tool("ToolColorBox2").BackColor);
			Menu("Bearbeiten", "Farben vertauschen").PerformClick();
			Assert.Equal(Color.Black, Tool("ToolColorBox").BackColor);
		}

		[Fact]
		public void PixelZeichnen()
		{
			Start("");
			Klick(3, 5);
			Assert.True(Ist(3, 5, Color.Black));
			// A MouseMove with the left button held draws on the cell under the pointer without a
			// MouseDown there.
			Maus("MouseMove", MouseButtons.Left, 10, 1);	//Ziehen mit linker Taste
			Assert.True(Ist(10, 1, Color.Black));
			Maus("MouseMove", MouseButtons.None, 7, 7);	//ohne Taste wird nicht gezeichnet
			// Only (3,5) and (10,1) are black.
			Assert.Equal(2, Anzahl(Color.Black));
		}

		[Theory]
		[InlineData(2, 2, 6, 6)]	//links nach rechts
		[InlineData(6, 2, 2, 6)]	//rechts nach links
		[InlineData(4, 7, 4, 2)]	//senkrecht
		[InlineData(2, 2, 4, 7)]	//steil: ohne Lücken
		public void LinieZeichnen(int x1, int y1, int x2, int y2)
		{
			Start("");
			Menu("Bearbeiten", "Linie").PerformClick();
			Assert.Equal(CheckState.Checked, ((ToolStripButton)Tool("ToolLinie")).CheckState);
			Ziehen(x1, y1, x2, y2);
			// n is the larger of |dx| and |dy|, and step k is rounded as a decimal. For example,
			// (2,2) to (4,7) gives n=5, and k=2 lands on x=2+round(0.8)=3, y=2+2=4, so the line
			// has no gaps.
			int n = System.Math.Max(System.Math.Abs(x2 - x1), System.Math.Abs(y2 - y1));
			for (int k = 0; k <= n; k++) Assert.True(Ist(x1 + (int)System.Math.Round((decimal)k * (x2 - x1) / n), y1 + (int)System.Math.Round((decimal)k * (y2 - y1) / n), Color.Black));
			// Exactly n+1 black cells means the line has no extra pixels.
			Assert.Equal(n + 1, Anzahl(Color.Black));
			// Clicking the active Linie button switches back to point mode.
			Tool("ToolLinie").PerformClick();	//wieder Punkt
			Ziehen(10, 10, 12, 12);
			// The drag adds only one cell, so point mode does not join the start and end.
			Assert.Equal(n + 2, Anzahl(Color.Black));
		}

		[Theory]
		[InlineData(2, 2, 6, 5)]
		[InlineData(6, 5, 2, 2)]	//von rechts unten nach links oben
		public void RechteckZeichnen(int x1, int y1, int x2, int y2)
		{
			Start("");
			Menu("Bearbeiten", "Rechteck").PerformClick();
			Assert.Equal(CheckState.Checked, ((ToolStripButton)Tool("ToolRechteck")).CheckState);
			Ziehen(x1, y1, x2, y2);
			// Both drag directions must give the same outline, with corners (2,2) and (6,5).
			for (int x = 2; x <= 6; x++) Assert.True(Ist(x, 2, Color.Black) && Ist(x, 5, Color.Black));
			for (int y = 2; y <= 5; y++) Assert.True(Ist(2, y, Color.Black) && Ist(6, y, Color.Black));
			// The outline of 5×4 cells has 2×5 + 2×2 = 14 cells, and the inside stays white.
			Assert.Equal(14, Anzahl(Color.Black));
			Tool("ToolRechteck").PerformClick();
			// Clicking the active Rechteck button returns to "Punkt".
			Assert.Equal("Punkt", Globals.Workmode);
		}

		[Fact]
		public void RechtsklickNimmtFarbe()
		{
			Start(Bild("farbe.bmp", 16, 16, Color.Blue));
			// A right-click copies the cell's color into the primary box; (2,3) is the red pixel
			// from Bild.
			Klick(2, 3, MouseButtons.Right);
			Assert.Equal(Color.Red.ToArgb(), Tool("ToolColorBox").BackColor.ToArgb());
			Klick(5, 5, MouseButtons.Right);
			Assert.Equal(Color.Blue.ToArgb(), Tool("ToolColorBox").BackColor.ToArgb());
		}

		[Fact]
		public void Rahmen()
		{
			Start("");
			Run(() => Menu("Bearbeiten", "Rahmen hinzufügen...").PerformClick(), Farbe(Color.Red));
			for (int i = 1; i <= 22; i++) Assert.True(Ist(i, 1, Color.Red) && Ist(i, 22, Color.Red) && Ist(1, i, Color.Red) && Ist(22, i, Color.Red));
			// The 22-cell border has 4×22 cells minus 4 shared corners, which is 84 = 4×21.
			Assert.Equal(4 * 21, Anzahl(Color.Red));
		}

		[Fact]
		public void RasterAnAus()
		{
			Start("");
			// The check compares against whatever the start value is, without assuming it.
			bool vorher = Globals.Raster;
			Menu("Ansicht", "Raster an/aus").PerformClick();
			Assert.NotEqual(vorher, Globals.Raster);
			Tool("ToolRaster").PerformClick();
			Assert.Equal(vorher, Globals.Raster);
			// The toolbar check state follows Raster.
			Assert.Equal(vorher ? CheckState.Checked : CheckState.Unchecked, ((ToolStripButton)Tool("ToolRaster")).CheckState);
		}

		[Fact]
		public void Zoom()
		{
			Start("");
			// Zoom rises in steps of 4 from 12: 16, 20, 24, 28, 32, and the sixth click stays at
			// 32.
			for (int i = 0; i < 6; i++) Menu("Ansicht", "Zoom", "+ (in)").PerformClick();
			Assert.Equal(32, Globals.ToReso);	//höchstens 32
			// 22 × 32 + 2 = 706.
			Assert.Equal(22 * 32 + 2, Preview.Width);
			Tool("ToolZoomOut").PerformClick();
			Assert.Equal(28, Globals.ToReso);
			// "Standart" is the exact menu text, and it resets zoom to 12.
			Menu("Ansicht", "Zoom", "Standart").PerformClick();
			Assert.Equal(12, Globals.ToReso);
			Menu("Ansicht", "Zoom", "- (out)").PerformClick();
			Assert.Equal(12, Globals.ToReso);	//mindestens 12
			Tool("ToolZoomIn").PerformClick();
			Assert.Equal(16, Globals.ToReso);
		}

		[Fact]
		public void Ueber()
		{
			Start("");
			// The about box must be the only dialog; OK closes it.
			Assert.Equal(new[] { "Über Bitmap Designer 1.1 Beta" }, Run(() => Menu("Hilfe", "Über Bitmap Designer 1...").PerformClick(), Press("OK")));
		}
	}
}
