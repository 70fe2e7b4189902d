/*
 * Drives Form10 through its real user interface for xunit tests. Start sets Globals.Path and shows
 * the form. Run performs an action while a WinForms timer finds each modal dialog and feeds it the
 * next queued answer. Other helpers find menu items, toolbar buttons, labels and the preview
 * control by text or name. The mouse helpers turn 1-based cells into preview pixels using
 * Globals.ToReso and raise the form's protected event methods through reflection. Because Globals
 * is shared static state, tests run one after another, and each test instance gets its own temp
 * folder, which is deleted on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Texteditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]	//Globals ist statisch

namespace Texteditor.Tests
{
	//Bedient Form10 wie ein Benutzer: Menüs, Werkzeugleiste, Zeichenfläche und die Dialoge
	public abstract class Bedienung : IDisposable
	{
		protected Form10 Form;
		/// <summary>
		/// A new GUID per instance keeps files from different tests apart.
		/// </summary>
		protected readonly string Ordner = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bd-" + Guid.NewGuid().ToString("N"));

		protected Bedienung()
		{
			Directory.CreateDirectory(Ordner);
		}
		public void Dispose()
		{
			if (Form != null) Form.Dispose();
			// The recursive delete removes the images made by Bild and every file a test saved.
			Directory.Delete(Ordner, true);
		}

		//Start wie Program.Main: der erste Parameter landet in Globals.Path
		protected List<string> Start(string path, params Action<Form>[] antworten)
		{
			Globals.Path = path;
			Form = new Form10();
			// Show is called inside Run, so dialogs that pop up while the form loads, such as the
			// error box for an unusable start file, are answered too.
			return Run(() => Form.Show(), antworten);
		}

		//Führt die Aktion aus und beantwortet die modalen Dialoge der Reihe nach; liefert ihre Titel
		protected static List<string> Run(Action aktion, params Action<Form>[] antworten)
		{
			var offen = new Queue<Action<Form>>(antworten);
			var titel = new List<string>();
			Form letzter = null;
			int warten = 0;
			// The action blocks inside ShowDialog, so these ticks are delivered by the modal
			// dialog's own message loop on the UI thread.
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
				// letzter keeps a dialog from being answered twice. warten counts ticks only while
				// a new dialog is open, so the answer comes about 500 ms (5 × 100 ms) after it
				// appears.
				if (dialog == null || dialog == letzter || ++warten < 5) return;	//Dialog erst fertig aufbauen lassen
				warten = 0;
				letzter = dialog;
				titel.Add(dialog.Text);
				try
				{
					// An unexpected dialog or a failing answer does not hang the test: the message
					// is added to the titles and the dialog is closed.
					if (offen.Count == 0) throw new InvalidOperationException("unerwartet");
					offen.Dequeue()(dialog);
				}
				catch (Exception ex)
				{
					titel.Add(ex.Message);
					dialog.Close();
				}
			};
			timer.Start();
			try
			{
				aktion();
			}
			finally
			{
				// Disposing in finally stops the ticks even when the action throws.
				timer.Dispose();
			}
			// Any answer left in the queue means an expected dialog never appeared.
			Assert.Empty(offen);
			return titel;
		}

		//Antworten auf Dialoge
		protected static Action<Form> Press(string text)
		{
			// First throws when no button has exactly this text, and Run's catch records that
			// message.
			return d => d.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
		}
		protected static Action<Form> Datei(string path)
		{
			return d =>
			{
				// This types the path into the editable combo box and clicks the button labelled
				// Open or Save, so it needs dialogs with these English button texts.
				d.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
				d.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
			};
		}
		protected static Action<Form> Farbe(Color farbe)	//Grundfarbe im Farbdialog anklicken
		{
			return d =>
			{
				// The swatch is found by its internal type name and its InternalColor property.
				// Comparing ARGB values lets named and unnamed colors match.
				Control feld = Alle(d).First(c => c.GetType().Name == "SmallColorControl" && ((Color)c.GetType().GetProperty("InternalColor").GetValue(c)).ToArgb() == farbe.ToArgb());
				// The swatch is selected by raising its protected OnClick, and the choice is then
				// confirmed with OK.
				Ereignis(feld, "OnClick", EventArgs.Empty);
				Press("OK")(d);
			};
		}
		static IEnumerable<Control> Alle(Control c)
		{
			// Depth-first: each control is followed by all of its descendants.
			return c.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Alle(k)));
		}
		static void Ereignis(Control c, string methode, EventArgs e)
		{
			// The lookup also matches the exact runtime type of e, so a MouseEventArgs selects
			// OnMouseDown(MouseEventArgs) and the like.
			typeof(Control).GetMethod(methode, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
		}

		//Bedienelemente des Fensters
		protected ToolStripItem Menu(params string[] pfad)
		{
			ToolStripItem item = Form.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == pfad[0]);
			// Each further text steps into the drop-down of the item found before; a non-menu item
			// on the way fails the cast.
			foreach (string text in pfad.Skip(1)) item = ((ToolStripMenuItem)item).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text);
			return item;
		}
		protected ToolStripItem Tool(string name)
		{
			return ((ToolStrip)Form.Controls["ToolBar"]).Items[name];
		}
		protected string Label(int nr)
		{
			// The search is recursive because the labels can sit inside nested containers; [0]
			// throws if the label is missing.
			return Form.Controls.Find("InfoLabel" + nr, true)[0].Text;
		}
		protected Control Preview
		{
			get { return Form.Controls["Preview"]; }
		}

		//Maus auf der Zeichenfläche, Zellen wie im Programm ab 1 gezählt
		protected void Maus(string ereignis, MouseButtons taste, int x, int y)
		{
			// Cell x maps to pixel (x-1)*ToReso+1. For example, cell 3 at zoom 12 gives 25, one
			// pixel inside the cell's left edge.
			Ereignis(Preview, "On" + ereignis, new MouseEventArgs(taste, 1, (x - 1) * Globals.ToReso + 1, (y - 1) * Globals.ToReso + 1, 0));
		}
		protected void Klick(int x, int y, MouseButtons taste = MouseButtons.Left)
		{
			Maus("MouseDown", taste, x, y);
			Maus("MouseClick", taste, x, y);
			Maus("MouseUp", taste, x, y);
		}
		protected void Ziehen(int x1, int y1, int x2, int y2)
		{
			Maus("MouseDown", MouseButtons.Left, x1, y1);
			Maus("MouseMove", MouseButtons.Left, x2, y2);
			Maus("MouseUp", MouseButtons.Left, x2, y2);
		}

		//Farbe der Zelle auf dem Bildschirm, nachdem das Fenster gezeichnet ist
		protected Color Bildschirm(int x, int y)
		{
			// Messages are pumped for about one second (20 × 50 ms) so the form has painted before
			// the screen is read.
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			using (var bm = new Bitmap(1, 1))
			{
				// This samples 6 pixels into the cell (cell 2 at zoom 12 gives 18). It reads the
				// real screen, so a window covering the form changes the result.
				using (Graphics g = Graphics.FromImage(bm)) g.CopyFromScreen(Preview.PointToScreen(new Point((x - 1) * Globals.ToReso + 6, (y - 1) * Globals.ToReso + 6)), Point.Empty, new Size(1, 1));
				return bm.GetPixel(0, 0);
			}
		}

		//Bildinhalt
		protected static bool Ist(int x, int y, Color farbe)
		{
			// ARGB is compared because Color equality also compares names.
			return Globals.Field[x, y].ToArgb() == farbe.ToArgb();
		}
		protected static int Anzahl(Color farbe)
		{
			int n = 0;
			// Only cells 1 to Reso are counted; index 0 and cells beyond the current size are
			// ignored.
			for (int i = 1; i <= Globals.Reso; i++)
				for (int v = 1; v <= Globals.Reso; v++)
					if (Ist(i, v, farbe)) n++;
			return n;
		}
		protected string Bild(string name, int breite, int hoehe, Color farbe, ImageFormat format = null)	//einfarbiges Bild, Pixel (2,3) rot
		{
			string path = System.IO.Path.Combine(Ordner, name);
			using (var bm = new Bitmap(breite, hoehe))
			{
				using (Graphics g = Graphics.FromImage(bm)) g.Clear(farbe);
				// SetPixel is zero-based, so this is cell (2,3) in the 1-based Field.
				bm.SetPixel(1, 2, Color.Red);
				bm.Save(path, format ?? ImageFormat.Bmp);
			}
			return path;
		}
	}
}
