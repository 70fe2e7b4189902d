/*
 * A pixel editor for square bitmaps of up to 48 pixels per side. The picture lives in the shared
 * Globals.Field colour matrix, indexed from 1 to Globals.Reso on both axes, and nearly every
 * handler reads or writes it. DrawField paints that matrix into Preview at Globals.ToReso screen
 * pixels per cell, and into BitmapBox at one pixel per cell. In line and rectangle mode, mouse
 * down stores a start cell in Globals.X1/Y1 and mouse up draws the shape; in point mode, mouse
 * move paints cells directly. Open, Import and FormLoad fill the matrix from files, and Save
 * writes it back as a .bmp and can hand the path back through Globals.Path, Globals.File and
 * Globals.Result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Security;

namespace Texteditor
{
	/// <summary>
	/// The form has no control box, so the Beenden menu item (Quit) is the exit offered inside this
	/// form.
	/// </summary>
	public class Form10 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MenuStrip MenuBar;
		private System.Windows.Forms.ToolStripMenuItem MenuDatei;
		private System.Windows.Forms.ToolStripMenuItem MenuNeu;
		private System.Windows.Forms.ToolStripMenuItem MenuSpeichern;
		private System.Windows.Forms.ToolStripMenuItem MenuBeenden;
		private System.Windows.Forms.ToolStripMenuItem MenuBearbeiten;
		private System.Windows.Forms.ToolStripMenuItem MenuFarbe;
		private System.Windows.Forms.ToolStripMenuItem MenuAnsicht;
		private System.Windows.Forms.ToolStripMenuItem MenuRaster;
		private System.Windows.Forms.ToolStrip ToolBar;
		private System.Windows.Forms.ToolStripButton ToolRaster;
		private System.Windows.Forms.ToolStripButton ToolColorBox;
		private System.Windows.Forms.PictureBox Preview;
		private System.Windows.Forms.ColorDialog ColorDialog;
		private System.Windows.Forms.SaveFileDialog SaveDialog;
		private System.Windows.Forms.ToolStripMenuItem MenuNeu22;
		private System.Windows.Forms.ToolStripMenuItem MenuNeu32;
		private System.Windows.Forms.ToolStripButton ToolZoomIn;
		private System.Windows.Forms.ToolStripButton ToolZoomOut;
		private System.Windows.Forms.ToolStripMenuItem MenuZoom;
		private System.Windows.Forms.ToolStripMenuItem MenuZoomIn;
		private System.Windows.Forms.ToolStripMenuItem MenuZoomReset;
		private System.Windows.Forms.ToolStripMenuItem MenuZoomOut;
		private System.Windows.Forms.ToolStripButton ToolLinie;
		private System.Windows.Forms.ToolStripMenuItem MenuLinie;
		private System.Windows.Forms.ToolStripMenuItem MenuNeu16;
		private System.Windows.Forms.ToolStripMenuItem MenuNeu48;
		private System.Windows.Forms.ToolStripMenuItem MenuHilfe;
		private System.Windows.Forms.ToolStripMenuItem MenuÜber;
		private System.Windows.Forms.ToolStripSeparator MenuTrenner;
		private System.Windows.Forms.ToolStripMenuItem MenuRahmen;
		private System.Windows.Forms.ToolStripMenuItem MenuOpen;
		private System.Windows.Forms.OpenFileDialog OpenDialog;
		private System.Windows.Forms.ToolStripMenuItem MenuImport;
		private System.Windows.Forms.ToolStripButton ToolRechteck;
		private System.Windows.Forms.ToolStripMenuItem MenuRechteck;
		private System.Windows.Forms.ToolStripButton ToolColorBox2;
		private System.Windows.Forms.ToolStripButton ToolSwapColor;
		private System.Windows.Forms.ToolStripMenuItem MenuSwapColor;
		private System.Windows.Forms.GroupBox GroupInfo;
		private System.Windows.Forms.Label InfoLabel1;
		private System.Windows.Forms.PictureBox BitmapBox;
		private System.Windows.Forms.Label InfoLabel2;
		private System.Windows.Forms.Label InfoLabel3;
		private System.Windows.Forms.Label InfoLabel4;
		/// <summary>
		/// Never assigned in InitializeComponent, so the null check in Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public Form10()
		{
			InitializeComponent();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Several items share one handler (Neu, Zoom, PickColor, SwapColor, LinieModus,
		/// RechteckModus), and those handlers branch on the sender's identity, so the fields
		/// created here must stay the ones that are wired. Preview's MouseUp goes to DrawPixel.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form10));
			this.MenuBar = new System.Windows.Forms.MenuStrip();
			this.MenuDatei = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuNeu = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuNeu16 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuNeu22 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuNeu32 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuNeu48 = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuImport = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuSpeichern = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuBeenden = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuBearbeiten = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuFarbe = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuSwapColor = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuLinie = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuRechteck = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuTrenner = new System.Windows.Forms.ToolStripSeparator();
			this.MenuRahmen = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuAnsicht = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuRaster = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuZoomReset = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuHilfe = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuÜber = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolBar = new System.Windows.Forms.ToolStrip();
			this.ToolColorBox = new System.Windows.Forms.ToolStripButton();
			this.ToolSwapColor = new System.Windows.Forms.ToolStripButton();
			this.ToolColorBox2 = new System.Windows.Forms.ToolStripButton();
			this.ToolLinie = new System.Windows.Forms.ToolStripButton();
			this.ToolRechteck = new System.Windows.Forms.ToolStripButton();
			this.ToolRaster = new System.Windows.Forms.ToolStripButton();
			this.ToolZoomIn = new System.Windows.Forms.ToolStripButton();
			this.ToolZoomOut = new System.Windows.Forms.ToolStripButton();
			this.Preview = new System.Windows.Forms.PictureBox();
			this.ColorDialog = new System.Windows.Forms.ColorDialog();
			this.SaveDialog = new System.Windows.Forms.SaveFileDialog();
			this.OpenDialog = new System.Windows.Forms.OpenFileDialog();
			this.GroupInfo = new System.Windows.Forms.GroupBox();
			this.InfoLabel4 = new System.Windows.Forms.Label();
			this.InfoLabel3 = new System.Windows.Forms.Label();
			this.InfoLabel2 = new System.Windows.Forms.Label();
			this.BitmapBox = new System.Windows.Forms.PictureBox();
			this.InfoLabel1 = new System.Windows.Forms.Label();
			this.MenuBar.SuspendLayout();
			this.ToolBar.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Preview)).BeginInit();
			this.GroupInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.BitmapBox)).BeginInit();
			this.SuspendLayout();
			// 
			// MenuBar
			// 
			this.MenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuDatei,
			this.MenuBearbeiten,
			this.MenuAnsicht,
			this.MenuHilfe});
			this.MenuBar.Location = new System.Drawing.Point(0, 0);
			this.MenuBar.Name = "MenuBar";
			this.MenuBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.MenuBar.Size = new System.Drawing.Size(281, 24);
			this.MenuBar.TabIndex = 0;
			this.MenuBar.Text = "menuStrip1";
			// 
			// MenuDatei
			// 
			this.MenuDatei.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuNeu,
			this.MenuOpen,
			this.MenuImport,
			this.MenuSpeichern,
			this.MenuBeenden});
			this.MenuDatei.Name = "MenuDatei";
			this.MenuDatei.Size = new System.Drawing.Size(44, 20);
			this.MenuDatei.Text = "Datei";
			// 
			// MenuNeu
			// 
			this.MenuNeu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuNeu16,
			this.MenuNeu22,
			this.MenuNeu32,
			this.MenuNeu48});
			this.MenuNeu.Name = "MenuNeu";
			this.MenuNeu.ShortcutKeyDisplayString = "";
			this.MenuNeu.ShowShortcutKeys = false;
			this.MenuNeu.Size = new System.Drawing.Size(192, 22);
			this.MenuNeu.Text = "Neu";
			// 
			// MenuNeu16
			// 
			this.MenuNeu16.Name = "MenuNeu16";
			this.MenuNeu16.ShowShortcutKeys = false;
			this.MenuNeu16.Size = new System.Drawing.Size(156, 22);
			this.MenuNeu16.Text = "16x16 (Klein)";
			this.MenuNeu16.Click += new System.EventHandler(this.Neu);
			// 
			// MenuNeu22
			// 
			this.MenuNeu22.Name = "MenuNeu22";
			this.MenuNeu22.ShowShortcutKeys = false;
			this.MenuNeu22.Size = new System.Drawing.Size(156, 22);
			this.MenuNeu22.Text = "22x22 (Standart)";
			this.MenuNeu22.Click += new System.EventHandler(this.Neu);
			// 
			// MenuNeu32
			// 
			this.MenuNeu32.Name = "MenuNeu32";
			this.MenuNeu32.ShowShortcutKeys = false;
			this.MenuNeu32.Size = new System.Drawing.Size(156, 22);
			this.MenuNeu32.Text = "32x32 (Groß)";
			this.MenuNeu32.Click += new System.EventHandler(this.Neu);
			// 
			// MenuNeu48
			// 
			this.MenuNeu48.Name = "MenuNeu48";
			this.MenuNeu48.ShowShortcutKeys = false;
			this.MenuNeu48.Size = new System.Drawing.Size(156, 22);
			this.MenuNeu48.Text = "48x48 (Sehr Groß)";
			this.MenuNeu48.Click += new System.EventHandler(this.Neu);
			// 
			// MenuOpen
			// 
			this.MenuOpen.Image = ((System.Drawing.Image)(resources.GetObject("MenuOpen.Image")));
			this.MenuOpen.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuOpen.Name = "MenuOpen";
			this.MenuOpen.ShortcutKeyDisplayString = "";
			this.MenuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.MenuOpen.Size = new System.Drawing.Size(192, 22);
			this.MenuOpen.Text = "Öffnen...";
			this.MenuOpen.Click += new System.EventHandler(this.Open);
			// 
			// MenuImport
			// 
			this.MenuImport.Name = "MenuImport";
			this.MenuImport.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
			this.MenuImport.Size = new System.Drawing.Size(192, 22);
			this.MenuImport.Text = "Importieren...";
			this.MenuImport.ToolTipText = "Wandelt ein Bild in ein Icon um";
			this.MenuImport.Click += new System.EventHandler(this.Import);
			// 
			// MenuSpeichern
			// 
			this.MenuSpeichern.Image = ((System.Drawing.Image)(resources.GetObject("MenuSpeichern.Image")));
			this.MenuSpeichern.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuSpeichern.Name = "MenuSpeichern";
			this.MenuSpeichern.ShortcutKeyDisplayString = "";
			this.MenuSpeichern.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.MenuSpeichern.Size = new System.Drawing.Size(192, 22);
			this.MenuSpeichern.Text = "Speichern...";
			this.MenuSpeichern.Click += new System.EventHandler(this.Save);
			// 
			// MenuBeenden
			// 
			this.MenuBeenden.Name = "MenuBeenden";
			this.MenuBeenden.ShortcutKeyDisplayString = "";
			this.MenuBeenden.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
			this.MenuBeenden.Size = new System.Drawing.Size(192, 22);
			this.MenuBeenden.Text = "Beenden";
			this.MenuBeenden.Click += new System.EventHandler(this.Quit);
			// 
			// MenuBearbeiten
			// 
			this.MenuBearbeiten.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuFarbe,
			this.MenuSwapColor,
			this.MenuLinie,
			this.MenuRechteck,
			this.MenuTrenner,
			this.MenuRahmen});
			this.MenuBearbeiten.Name = "MenuBearbeiten";
			this.MenuBearbeiten.Size = new System.Drawing.Size(71, 20);
			this.MenuBearbeiten.Text = "Bearbeiten";
			// 
			// MenuFarbe
			// 
			this.MenuFarbe.BackColor = System.Drawing.SystemColors.Control;
			this.MenuFarbe.Name = "MenuFarbe";
			this.MenuFarbe.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.MenuFarbe.Size = new System.Drawing.Size(190, 30);
			this.MenuFarbe.Text = "Farbe...";
			this.MenuFarbe.ToolTipText = "Farbe wählen";
			this.MenuFarbe.Click += new System.EventHandler(this.PickColor);
			// 
			// MenuSwapColor
			// 
			this.MenuSwapColor.Name = "MenuSwapColor";
			this.MenuSwapColor.Size = new System.Drawing.Size(190, 30);
			this.MenuSwapColor.Text = "Farben vertauschen";
			this.MenuSwapColor.ToolTipText = "Vertausche Primärfarbe und Sekundärfarbe";
			this.MenuSwapColor.Click += new System.EventHandler(this.SwapColor);
			// 
			// MenuLinie
			// 
			this.MenuLinie.Image = ((System.Drawing.Image)(resources.GetObject("MenuLinie.Image")));
			this.MenuLinie.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.MenuLinie.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuLinie.Name = "MenuLinie";
			this.MenuLinie.ShowShortcutKeys = false;
			this.MenuLinie.Size = new System.Drawing.Size(190, 30);
			this.MenuLinie.Text = "Linie";
			this.MenuLinie.ToolTipText = "Zeichenmodus Linie an/aus";
			this.MenuLinie.Click += new System.EventHandler(this.LinieModus);
			// 
			// MenuRechteck
			// 
			this.MenuRechteck.Image = ((System.Drawing.Image)(resources.GetObject("MenuRechteck.Image")));
			this.MenuRechteck.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.MenuRechteck.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuRechteck.Name = "MenuRechteck";
			this.MenuRechteck.Size = new System.Drawing.Size(190, 30);
			this.MenuRechteck.Text = "Rechteck";
			this.MenuRechteck.ToolTipText = "Zeichenmodus Rechteck an/aus";
			this.MenuRechteck.Click += new System.EventHandler(this.RechteckModus);
			// 
			// MenuTrenner
			// 
			this.MenuTrenner.Name = "MenuTrenner";
			this.MenuTrenner.Size = new System.Drawing.Size(187, 6);
			// 
			// MenuRahmen
			// 
			this.MenuRahmen.Name = "MenuRahmen";
			this.MenuRahmen.ShowShortcutKeys = false;
			this.MenuRahmen.Size = new System.Drawing.Size(190, 30);
			this.MenuRahmen.Text = "Rahmen hinzufügen...";
			this.MenuRahmen.ToolTipText = "Zeichnet eine Umrandung um das Bild";
			this.MenuRahmen.Click += new System.EventHandler(this.Rahmen);
			// 
			// MenuAnsicht
			// 
			this.MenuAnsicht.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuRaster,
			this.MenuZoom});
			this.MenuAnsicht.Name = "MenuAnsicht";
			this.MenuAnsicht.Size = new System.Drawing.Size(54, 20);
			this.MenuAnsicht.Text = "Ansicht";
			// 
			// MenuRaster
			// 
			this.MenuRaster.Image = ((System.Drawing.Image)(resources.GetObject("MenuRaster.Image")));
			this.MenuRaster.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuRaster.Name = "MenuRaster";
			this.MenuRaster.ShortcutKeyDisplayString = "";
			this.MenuRaster.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.MenuRaster.Size = new System.Drawing.Size(195, 22);
			this.MenuRaster.Text = "Raster an/aus";
			this.MenuRaster.ToolTipText = "Raster anzeigen/ausblenden";
			this.MenuRaster.Click += new System.EventHandler(this.RasterAnAus);
			// 
			// MenuZoom
			// 
			this.MenuZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuZoomIn,
			this.MenuZoomReset,
			this.MenuZoomOut});
			this.MenuZoom.Name = "MenuZoom";
			this.MenuZoom.ShowShortcutKeys = false;
			this.MenuZoom.Size = new System.Drawing.Size(195, 22);
			this.MenuZoom.Text = "Zoom";
			// 
			// MenuZoomIn
			// 
			this.MenuZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("MenuZoomIn.Image")));
			this.MenuZoomIn.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuZoomIn.Name = "MenuZoomIn";
			this.MenuZoomIn.ShowShortcutKeys = false;
			this.MenuZoomIn.Size = new System.Drawing.Size(109, 22);
			this.MenuZoomIn.Text = "+ (in)";
			this.MenuZoomIn.Click += new System.EventHandler(this.Zoom);
			// 
			// MenuZoomReset
			// 
			this.MenuZoomReset.Name = "MenuZoomReset";
			this.MenuZoomReset.ShowShortcutKeys = false;
			this.MenuZoomReset.Size = new System.Drawing.Size(109, 22);
			this.MenuZoomReset.Text = "Standart";
			this.MenuZoomReset.Click += new System.EventHandler(this.Zoom);
			// 
			// MenuZoomOut
			// 
			this.MenuZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("MenuZoomOut.Image")));
			this.MenuZoomOut.ImageTransparentColor = System.Drawing.Color.White;
			this.MenuZoomOut.Name = "MenuZoomOut";
			this.MenuZoomOut.ShowShortcutKeys = false;
			this.MenuZoomOut.Size = new System.Drawing.Size(109, 22);
			this.MenuZoomOut.Text = "- (out)";
			this.MenuZoomOut.Click += new System.EventHandler(this.Zoom);
			// 
			// MenuHilfe
			// 
			this.MenuHilfe.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuÜber});
			this.MenuHilfe.Name = "MenuHilfe";
			this.MenuHilfe.Size = new System.Drawing.Size(40, 20);
			this.MenuHilfe.Text = "Hilfe";
			// 
			// MenuÜber
			// 
			this.MenuÜber.Name = "MenuÜber";
			this.MenuÜber.ShowShortcutKeys = false;
			this.MenuÜber.Size = new System.Drawing.Size(191, 22);
			this.MenuÜber.Text = "Über Bitmap Designer 1...";
			this.MenuÜber.Click += new System.EventHandler(this.HilfeProgramm);
			// 
			// ToolBar
			// 
			this.ToolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolColorBox,
			this.ToolSwapColor,
			this.ToolColorBox2,
			this.ToolLinie,
			this.ToolRechteck,
			this.ToolRaster,
			this.ToolZoomIn,
			this.ToolZoomOut});
			this.ToolBar.Location = new System.Drawing.Point(0, 24);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.ToolBar.Size = new System.Drawing.Size(281, 31);
			this.ToolBar.TabIndex = 1;
			// 
			// ToolColorBox
			// 
			this.ToolColorBox.AutoSize = false;
			this.ToolColorBox.BackColor = System.Drawing.Color.Black;
			this.ToolColorBox.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.ToolColorBox.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolColorBox.Name = "ToolColorBox";
			this.ToolColorBox.Size = new System.Drawing.Size(28, 28);
			this.ToolColorBox.Text = "FarbeBox";
			this.ToolColorBox.ToolTipText = "Vorschau der Primärfarbe";
			this.ToolColorBox.Click += new System.EventHandler(this.PickColor);
			// 
			// ToolSwapColor
			// 
			this.ToolSwapColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ToolSwapColor.Image = ((System.Drawing.Image)(resources.GetObject("ToolSwapColor.Image")));
			this.ToolSwapColor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolSwapColor.Name = "ToolSwapColor";
			this.ToolSwapColor.Size = new System.Drawing.Size(31, 28);
			this.ToolSwapColor.Text = "<->";
			this.ToolSwapColor.ToolTipText = "Vertausche Primärfarbe und Sekundärfarbe";
			this.ToolSwapColor.Click += new System.EventHandler(this.SwapColor);
			// 
			// ToolColorBox2
			// 
			this.ToolColorBox2.AutoSize = false;
			this.ToolColorBox2.BackColor = System.Drawing.Color.White;
			this.ToolColorBox2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.ToolColorBox2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ToolColorBox2.Name = "ToolColorBox2";
			this.ToolColorBox2.Size = new System.Drawing.Size(28, 28);
			this.ToolColorBox2.Text = "FarbeBox2";
			this.ToolColorBox2.ToolTipText = "Vorschau der Sekundärfarbe";
			this.ToolColorBox2.Click += new System.EventHandler(this.PickColor);
			// 
			// ToolLinie
			// 
			this.ToolLinie.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolLinie.Image = ((System.Drawing.Image)(resources.GetObject("ToolLinie.Image")));
			this.ToolLinie.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolLinie.ImageTransparentColor = System.Drawing.Color.White;
			this.ToolLinie.Name = "ToolLinie";
			this.ToolLinie.Size = new System.Drawing.Size(28, 28);
			this.ToolLinie.Text = "Linie";
			this.ToolLinie.ToolTipText = "Zeichenmodus Linie an/aus";
			this.ToolLinie.Click += new System.EventHandler(this.LinieModus);
			// 
			// ToolRechteck
			// 
			this.ToolRechteck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolRechteck.Image = ((System.Drawing.Image)(resources.GetObject("ToolRechteck.Image")));
			this.ToolRechteck.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolRechteck.ImageTransparentColor = System.Drawing.Color.White;
			this.ToolRechteck.Name = "ToolRechteck";
			this.ToolRechteck.Size = new System.Drawing.Size(28, 28);
			this.ToolRechteck.Text = "Rechteck";
			this.ToolRechteck.ToolTipText = "Zeichenmodus Rechteck an/aus";
			this.ToolRechteck.Click += new System.EventHandler(this.RechteckModus);
			// 
			// ToolRaster
			// 
			this.ToolRaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolRaster.Image = ((System.Drawing.Image)(resources.GetObject("ToolRaster.Image")));
			this.ToolRaster.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolRaster.ImageTransparentColor = System.Drawing.Color.White;
			this.ToolRaster.Name = "ToolRaster";
			this.ToolRaster.Size = new System.Drawing.Size(28, 28);
			this.ToolRaster.Text = "Raster";
			this.ToolRaster.ToolTipText = "Raster anzeigen/ausblenden";
			this.ToolRaster.Click += new System.EventHandler(this.RasterAnAus);
			// 
			// ToolZoomIn
			// 
			this.ToolZoomIn.AutoToolTip = false;
			this.ToolZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("ToolZoomIn.Image")));
			this.ToolZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolZoomIn.ImageTransparentColor = System.Drawing.Color.White;
			this.ToolZoomIn.Name = "ToolZoomIn";
			this.ToolZoomIn.Size = new System.Drawing.Size(28, 28);
			this.ToolZoomIn.Text = "Zoom +";
			this.ToolZoomIn.Click += new System.EventHandler(this.Zoom);
			// 
			// ToolZoomOut
			// 
			this.ToolZoomOut.AutoToolTip = false;
			this.ToolZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("ToolZoomOut.Image")));
			this.ToolZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.ToolZoomOut.ImageTransparentColor = System.Drawing.Color.White;
			this.ToolZoomOut.Name = "ToolZoomOut";
			this.ToolZoomOut.Size = new System.Drawing.Size(28, 28);
			this.ToolZoomOut.Text = "Zoom -";
			this.ToolZoomOut.Click += new System.EventHandler(this.Zoom);
			// 
			// Preview
			// 
			this.Preview.BackColor = System.Drawing.Color.White;
			this.Preview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Preview.Cursor = System.Windows.Forms.Cursors.Cross;
			this.Preview.Location = new System.Drawing.Point(8, 56);
			this.Preview.Name = "Preview";
			this.Preview.Size = new System.Drawing.Size(266, 266);
			this.Preview.TabIndex = 2;
			this.Preview.TabStop = false;
			this.Preview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PreviewMouseMove);
			this.Preview.MouseClick += new System.Windows.Forms.MouseEventHandler(this.PreviewMouseClick);
			this.Preview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PreviewMouseDown);
			this.Preview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrawPixel);
			this.Preview.Paint += new System.Windows.Forms.PaintEventHandler(this.PreviewPaint);
			// 
			// SaveDialog
			// 
			this.SaveDialog.Filter = "Bitmaps *.bmp|*.bmp";
			this.SaveDialog.InitialDirectory = "C:\\";
			this.SaveDialog.Title = "Bitmap speichern";
			// 
			// OpenDialog
			// 
			this.OpenDialog.Filter = "Bitmaps *.bmp|*.bmp";
			this.OpenDialog.InitialDirectory = "C:\\";
			this.OpenDialog.Title = "Bitmap öffnen";
			// 
			// GroupInfo
			// 
			this.GroupInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.GroupInfo.Controls.Add(this.InfoLabel4);
			this.GroupInfo.Controls.Add(this.InfoLabel3);
			this.GroupInfo.Controls.Add(this.InfoLabel2);
			this.GroupInfo.Controls.Add(this.BitmapBox);
			this.GroupInfo.Controls.Add(this.InfoLabel1);
			this.GroupInfo.Location = new System.Drawing.Point(8, 328);
			this.GroupInfo.Name = "GroupInfo";
			this.GroupInfo.Size = new System.Drawing.Size(264, 88);
			this.GroupInfo.TabIndex = 3;
			this.GroupInfo.TabStop = false;
			this.GroupInfo.Text = "Bildinformationen";
			// 
			// InfoLabel4
			// 
			this.InfoLabel4.AutoSize = true;
			this.InfoLabel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.InfoLabel4.Location = new System.Drawing.Point(64, 64);
			this.InfoLabel4.Name = "InfoLabel4";
			this.InfoLabel4.Size = new System.Drawing.Size(89, 15);
			this.InfoLabel4.TabIndex = 4;
			this.InfoLabel4.Text = "Bildinformationen";
			// 
			// InfoLabel3
			// 
			this.InfoLabel3.AutoSize = true;
			this.InfoLabel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.InfoLabel3.Location = new System.Drawing.Point(64, 48);
			this.InfoLabel3.Name = "InfoLabel3";
			this.InfoLabel3.Size = new System.Drawing.Size(89, 15);
			this.InfoLabel3.TabIndex = 3;
			this.InfoLabel3.Text = "Bildinformationen";
			// 
			// InfoLabel2
			// 
			this.InfoLabel2.AutoSize = true;
			this.InfoLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.InfoLabel2.Location = new System.Drawing.Point(64, 32);
			this.InfoLabel2.Name = "InfoLabel2";
			this.InfoLabel2.Size = new System.Drawing.Size(89, 15);
			this.InfoLabel2.TabIndex = 2;
			this.InfoLabel2.Text = "Bildinformationen";
			// 
			// BitmapBox
			// 
			this.BitmapBox.BackColor = System.Drawing.Color.White;
			this.BitmapBox.Location = new System.Drawing.Point(8, 16);
			this.BitmapBox.Name = "BitmapBox";
			this.BitmapBox.Size = new System.Drawing.Size(22, 22);
			this.BitmapBox.TabIndex = 0;
			this.BitmapBox.TabStop = false;
			// 
			// InfoLabel1
			// 
			this.InfoLabel1.AutoSize = true;
			this.InfoLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.InfoLabel1.Location = new System.Drawing.Point(64, 16);
			this.InfoLabel1.Name = "InfoLabel1";
			this.InfoLabel1.Size = new System.Drawing.Size(89, 15);
			this.InfoLabel1.TabIndex = 1;
			this.InfoLabel1.Text = "Bildinformationen";
			// 
			// Form10
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(281, 421);
			this.ControlBox = false;
			this.Controls.Add(this.GroupInfo);
			this.Controls.Add(this.Preview);
			this.Controls.Add(this.ToolBar);
			this.Controls.Add(this.MenuBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MainMenuStrip = this.MenuBar;
			this.Name = "Form10";
			this.ShowIcon = false;
			this.Text = "Bitmap Designer 1.1 Beta";
			this.Load += new System.EventHandler(this.FormLoad);
			this.MenuBar.ResumeLayout(false);
			this.MenuBar.PerformLayout();
			this.ToolBar.ResumeLayout(false);
			this.ToolBar.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.Preview)).EndInit();
			this.GroupInfo.ResumeLayout(false);
			this.GroupInfo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.BitmapBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Decides whether there are unsaved changes before closing. With no Globals.Path it counts
		/// any non-white cell as a change; otherwise it reloads that file and compares its size and
		/// each pixel. Yes closes, No runs Save and leaves the form open, Cancel only repaints.
		/// </summary>
		void Quit(object sender, EventArgs e)
		{
			try
			{
				bool Changed = false;
				if (Globals.Path == "")			//neu oder Bild geöffnet?
				{
					for (int i = 1; i <= Globals.Reso;i++ )
					{
						for (int v = 1; v <= Globals.Reso; v++)
						{
							if (Globals.Field[i, v].ToArgb() != Color.White.ToArgb()) Changed = true;
						}
					}
				}
				else
				{
					// The pixels are copied into a separate Bitmap so that the Image, which holds
					// the file open, can be disposed at once.
					Image Pic = Image.FromFile(Globals.Path, true);
					Bitmap BM = new Bitmap(Pic);
					Pic.Dispose();		//Datei wieder freigeben
					// Only the width is compared, because loaded files are required to be square.
					if (Globals.Reso != BM.Width) Changed = true;
					else
					{
						for (int i = 1; i <= Globals.Reso; i++)
						{
							for (int v = 1; v <= Globals.Reso; v++)
							{
								// Field is 1-based and the bitmap is 0-based, so cell (1,1) is
								// compared with pixel (0,0).
								if (Globals.Field[i, v].ToArgb() != BM.GetPixel(i-1, v-1).ToArgb()) Changed = true;
							}
						}
					}
					BM.Dispose();
				}
				if (Changed == true)
				{
					DialogResult Result = MessageBox.Show("Nicht gespeicherte Daten können verloren gehen.\n\nBeenden ohne Speichern?","Hinweis",MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning,MessageBoxDefaultButton.Button3);
					if (Result == DialogResult.Yes)
					{
						Close();
					}
					else if (Result == DialogResult.No)
					{
						Save(MenuBeenden, e);
					}
					else if (Result == DialogResult.Cancel)
					{
						Preview.Refresh();
						DrawField();
					}		
				}
				else Close();
			}
			catch (Exception ex)
			{
				// Retry calls Quit again, which repeats the whole comparison from the start.
				if (DialogResult.Retry == MessageBox.Show("Fehler beim Beenden\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)) Quit(sender, e);
			}
		}
		/// <summary>
		/// Toggles the grid. Switching it off clears Preview and repaints the cells through
		/// DrawField. Switching it on only draws lines over what is already shown. With Reso 22 and
		/// ToReso 12, the 21 lines lie at 12, 24 … 252 pixels on each axis.
		/// </summary>
		void RasterAnAus(object sender, EventArgs e)
		{
			Graphics GRF;
			if (Globals.Raster == true) //Raster ist an
			{
				ToolRaster.CheckState = CheckState.Unchecked;
				Globals.Raster = false;
				GRF = Preview.CreateGraphics();
				GRF.Clear(Color.White);
				GRF.Dispose();
				DrawField();
			}
			else	//Raster ist off
			{
				ToolRaster.CheckState = CheckState.Checked;
				Globals.Raster = true;
				GRF = Preview.CreateGraphics();
				for (int i = 1; i <= Globals.Reso - 1; i++) // Gitterlinien
				{
					GRF.DrawLine(Pens.Black, i * Globals.ToReso, 0, i * Globals.ToReso, Preview.Width);
					GRF.DrawLine(Pens.Black, 0, i * Globals.ToReso, Preview.Height, i * Globals.ToReso);
				}
				GRF.Dispose();
			}
		}
		/// <summary>
		/// The four size items share this handler, and the sender sets Reso. With Reso 22 and
		/// ToReso 12, Preview becomes 266 by 266 and the form 287 by 445.
		/// </summary>
		void Neu(object sender, EventArgs e)
		{
			if (sender == MenuNeu16) Globals.Reso = 16;
			else if (sender == MenuNeu22) Globals.Reso = 22;
			else if (sender == MenuNeu32) Globals.Reso = 32;
			else if (sender == MenuNeu48) Globals.Reso = 48;
			Globals.ToReso = 12; //Zoomfaktor 12
			Preview.Width = Globals.Reso * Globals.ToReso + 2; //Fenster neu dimensionieren
			Preview.Height = Globals.Reso * Globals.ToReso + 2;
			this.Width = Globals.Reso * Globals.ToReso + 23;
			this.Height = Globals.Reso * Globals.ToReso + 181;
			GroupInfo.Width = Preview.Width - 2;
			BitmapBox.Size = new Size(Globals.Reso,Globals.Reso);
			InfoLabel1.Text = "Bildgröße: " + Globals.Reso + "x" + Globals.Reso;
			InfoLabel2.Text = "Speicherort: Nicht gespeichert";		//Globalwars and Toolbox refresh
			InfoLabel3.Text = "Als Icon: Nein";
			InfoLabel4.Text = "Quelle: Keine Quelle";
			// Resets both colours, the drawing mode and the mode buttons to their start state.
			ToolColorBox.BackColor = Color.Black;
			ToolColorBox2.BackColor = Color.White;
			Globals.Raster = true;
			Globals.Workmode = "Punkt";
			Globals.Result = System.Windows.Forms.DialogResult.No;
			ToolLinie.CheckState = CheckState.Unchecked;
			ToolRechteck.CheckState = CheckState.Unchecked;
			// Only cells 1..Reso are cleared. Cells beyond that, left from a larger picture, are
			// never read while Reso is smaller.
			for (int i = 1; i <= Globals.Reso; i++) //Array aufrufen und löschen
			{
				for (int v = 1; v <= Globals.Reso; v++)
				{
					Globals.Field[i, v] = Color.White;
				}
			}
			// Since Globals.Raster was set to true just above, RasterAnAus takes its first branch:
			// it unchecks ToolRaster, sets Raster to false, clears Preview and repaints via
			// DrawField.
			RasterAnAus(sender, e); //Raster erscheinen lassen
		}
		/// <summary>
		/// With an empty Globals.Path the form starts a blank 22 by 22 picture; otherwise it loads
		/// the file at that path. A file that is rejected or fails to load sets the path to empty
		/// and re-enters this method, which leaves a blank picture.
		/// </summary>
		void FormLoad(object sender, EventArgs e)
		{
			if (Globals.Path == "")		//neues Bild?
			{
				Globals.Reso = 22;		//Standart-Auflösung
				Globals.ToReso = 12; //Zoomfaktor 12
				InfoLabel1.Text = "Bildgröße: " + Globals.Reso + "x" + Globals.Reso;
				InfoLabel2.Text = "Speicherort: Nicht gespeichert";
				InfoLabel3.Text = "Als Icon: Nein";
				InfoLabel4.Text = "Quelle: Keine Quelle";
				for (int i = 1; i <= Globals.Reso; i++) //Array löschen
				{
					for (int v = 1; v <= Globals.Reso; v++)
					{
						Globals.Field[i, v] = Color.White;
					}
				}
				Globals.Raster = true;
				Globals.Workmode = "Punkt";
				Globals.Path = "";
				Globals.File = "";
				Globals.Result = System.Windows.Forms.DialogResult.No;
				// The sender is ignored by RasterAnAus. As in Neu, Raster is true at this point,
				// so the call turns the grid off and repaints.
				RasterAnAus(MenuNeu, e); //Raster Zeichnen lassen
			}
			else //wenn nach dem Form-Load ein File vorhanden ist wird es geöffnet
			{
				try
				{
					Bitmap BM = new Bitmap(Globals.Path);
					// Any square size up to 48 passes, for example 20 by 20, not only the four
					// sizes offered by Neu.
					if ((BM.Width == BM.Height) && (BM.Width <= 48)) //ist die Auflösung quadratisch und nicht zu groß
					{
						Globals.Reso = BM.Width;
						Globals.ToReso = 12; //Zoomfaktor 12
						Preview.Width = Globals.Reso * Globals.ToReso + 2; //Fenster neu dimensionieren
						Preview.Height = Globals.Reso * Globals.ToReso + 2;
						this.Width = Globals.Reso * Globals.ToReso + 23; //Form dimensionieren
						this.Height = Globals.Reso * Globals.ToReso + 181;
						GroupInfo.Width = Preview.Width - 2;
						BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
						for (int i = 1; i <= BM.Width; i++) //Bitmap in Globals.Field einspeisen
						{
							for (int v = 1; v <= BM.Height; v++)
							{
								Globals.Field[i, v] = BM.GetPixel(i-1,v-1);
							}
						}
						InfoLabel1.Text = "Bildgröße: " + Globals.Reso + "x" + Globals.Reso;
						InfoLabel2.Text = "Speicherort: Nicht gespeichert";
						InfoLabel3.Text = "Als Icon: Nein";
						// The source label gets the file path, while the storage label still reads
						// as not saved.
						InfoLabel4.Text = "Quelle: " + Globals.Path;
						Globals.Raster = true;
						Globals.Workmode = "Punkt";
						RasterAnAus(MenuNeu, e);
					}
					else
					{
						MessageBox.Show("Das Format ist nicht quadratisch und/oder zu groß.\nBitte verwenden Sie nur Bitmaps in den Größen\n16x16 (Klein), 22x22 (Standart), 32x32 (Groß) und 48x48 (Sehr Groß).", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
						Globals.Path = "";		//weiter mit leerem Bild
						FormLoad(sender, e);
					}
					BM.Dispose();		//Datei wieder freigeben
				}
				catch (Exception ex)
				{
					Globals.Path = "";		//weiter mit leerem Bild
					FormLoad(sender, e);
					// The blank picture is set up before the prompt, so choosing Cancel leaves an
					// empty 22 by 22 canvas.
					if (DialogResult.Retry == MessageBox.Show("Fehler beim Öffnen\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)) Open(sender, e);
				}
			}		
		}
		/// <summary>
		/// Runs on mouse up. A screen position maps to a cell by integer division plus 1: with
		/// ToReso 12, x = 30 gives 30/12 + 1 = cell 3. Any exception, such as an index outside
		/// Field, is caught and ignored, and cells written before it stay changed.
		/// </summary>
		void DrawPixel(object sender, MouseEventArgs e)
		{
			try
			{
				if (Globals.Workmode == "Punkt")		//Pixel zeichnen
				{
					Globals.Field[e.X / Globals.ToReso + 1, e.Y / Globals.ToReso + 1] = ToolColorBox.BackColor;
					DrawField();
				}
				else if (Globals.Workmode == "Linie")	//Linie zeichnen
				{
					// When the horizontal distance is larger, the line steps along x, so each
					// column gets exactly one cell and the line has no gaps.
					if (Math.Abs((e.X / Globals.ToReso + 1)-Globals.X1) > Math.Abs((e.Y / Globals.ToReso + 1)-Globals.Y1)) //Gerade, flacher als 45 Grad
					{
						// dx cannot be zero here, because |dx| > |dy| >= 0. From (2,3) to (8,6): M
						// = 3/6 = 0.5 and B = 3 − 1 = 2. Then x = 5 gives 4.5, which Math.Round on
						// a decimal rounds to even, giving row 4.
						Decimal M = (Decimal)((e.Y / Globals.ToReso + 1)-(Globals.Y1))/ ((e.X / Globals.ToReso + 1)-Globals.X1);	//Vorbereitung des Algo
						Decimal B = Globals.Y1 - M * Globals.X1; //-m*x1+y
						// The bounds are ordered so that the loop runs left to right whatever the
						// drag direction.
						int sp1 = Globals.X1;
						int sp2 = e.X / Globals.ToReso + 1;  //von - bis
						if (e.X / Globals.ToReso + 1 < Globals.X1)
						{
							sp1 = e.X / Globals.ToReso + 1;
							sp2 = Globals.X1;
						}						
						for (int i = sp1; i <= sp2; i++) //Algo
						{
							Globals.Field[i, (int)Math.Round(M * i + B)] = ToolColorBox.BackColor;
						}
					}
					else //ab 45 Grad steil oder senkrecht (über y gerechnet)
					{
						int sp1 = Globals.Y1;
						int sp2 = e.Y / Globals.ToReso + 1;
						if (e.Y / Globals.ToReso + 1 < Globals.Y1)
						{
							sp1 = e.Y / Globals.ToReso + 1;
							sp2 = Globals.Y1;
						}
						// S is the x step per row. If start and end share a row, |dx| <= |dy| = 0,
						// so it is a single cell, and the divisor 1 avoids a division by zero.
						// From (4,2) to (6,8): S = 2/6, and row 5 gives 4 + round(1) = column 5.
						Decimal S = (Decimal)((e.X / Globals.ToReso + 1)-Globals.X1) / (sp2 == sp1 ? 1 : (e.Y / Globals.ToReso + 1)-Globals.Y1); //x pro y
						for (int i = sp1; i <= sp2; i++)
						{
							// x is measured from the start cell, so the result is the same
							// whichever end has the smaller row.
							Globals.Field[Globals.X1 + (int)Math.Round(S * (i - Globals.Y1)), i] = ToolColorBox.BackColor;
						}
					}
					DrawField();
				}
				else if (Globals.Workmode == "Rechteck")	//Rechteck zeichnen
				{
					// Draws the outline between the start cell and the release cell. The two rows
					// are drawn over the ordered x span, then the two columns over the ordered y
					// span, so corner cells are written twice.
					int sp1 = Globals.X1;
					int sp2 = e.X / Globals.ToReso + 1; //von - bis
					if (e.X / Globals.ToReso + 1 < Globals.X1)
					{
						sp1 = e.X / Globals.ToReso + 1;
						sp2 = Globals.X1;
					}
					for (int i = sp1; i <= sp2; i++) //Algo
					{
						Globals.Field[i, Globals.Y1] = ToolColorBox.BackColor;
						Globals.Field[i, e.Y / Globals.ToReso + 1] = ToolColorBox.BackColor;
					}
					sp1 = Globals.Y1;
					sp2 = e.Y / Globals.ToReso + 1; //von - bis
					if (e.Y / Globals.ToReso + 1 < Globals.Y1)
					{
						sp1 = e.Y / Globals.ToReso + 1;
						sp2 = Globals.Y1;
					}
					for (int i = sp1; i <= sp2; i++) //Algo
					{
						Globals.Field[Globals.X1, i] = ToolColorBox.BackColor;
						Globals.Field[e.X / Globals.ToReso + 1, i] = ToolColorBox.BackColor;
					}
					DrawField();
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// DrawField draws through CreateGraphics rather than e.Graphics. Posting it with
		/// BeginInvoke lets it run after this paint pass ends, so the control's own painting does
		/// not cover the cells.
		/// </summary>
		void PreviewPaint(object sender, PaintEventArgs e)
		{
			BeginInvoke(new MethodInvoker(DrawField));	//Bild nach dem Neuzeichnen der Fläche wieder auftragen
		}
		/// <summary>
		/// Clears Preview and fills every cell, then draws the grid last so that the lines lie over
		/// the cells. Cell (3,2) at ToReso 12 is a 12 by 12 square at (24,12). The Aqua start
		/// colour is replaced before the first fill. A new BitmapBox Graphics is created for each
		/// cell's single pixel.
		/// </summary>
		void DrawField()
		{
			Graphics GRF = Preview.CreateGraphics();
			SolidBrush SB = new SolidBrush(Color.Aqua);
			GRF.Clear(Color.White);
			for (int i = 1; i <= Globals.Reso; i++)
			{
				for (int v = 1; v <= Globals.Reso; v++)
				{
					SB.Color = Globals.Field[i, v];		//Bild wird in der Matrix gelesen und an entsprechender Stelle gezeichnet
					GRF.FillRectangle(SB, (i-1) * Globals.ToReso, (v-1) * Globals.ToReso, Globals.ToReso, Globals.ToReso);
					using (Graphics GRB = BitmapBox.CreateGraphics()) GRB.FillRectangle(SB, i-1, v-1, 1, 1);
				}
			}
			if (Globals.Raster == true)
			for (int i = 1; i <= Globals.Reso - 1; i++) // Gitterlinien
			{
				GRF.DrawLine(Pens.Black, i * Globals.ToReso, 0, i * Globals.ToReso, Preview.Width);
				GRF.DrawLine(Pens.Black, 0, i * Globals.ToReso, Preview.Height, i * Globals.ToReso);
			}
			GRF.Dispose();		
			SB.Dispose();
		}
		/// <summary>
		/// The dialog opens for all three senders. OK sets the primary colour for ToolColorBox and
		/// MenuFarbe, and the secondary colour for ToolColorBox2. Cancel changes nothing.
		/// </summary>
		void PickColor(object sender, EventArgs e)
		{
			DialogResult DR = ColorDialog.ShowDialog();
			if (DR == System.Windows.Forms.DialogResult.OK && sender == ToolColorBox) ToolColorBox.BackColor = ColorDialog.Color;
			else if (DR == System.Windows.Forms.DialogResult.OK && sender == ToolColorBox2) ToolColorBox2.BackColor = ColorDialog.Color; //Picker
			else if (DR == System.Windows.Forms.DialogResult.OK && sender == MenuFarbe) ToolColorBox.BackColor = ColorDialog.Color;
		}
		/// <summary>
		/// Copies the matrix pixel by pixel into a new Bitmap and saves it as BMP. Unless the user
		/// answers Yes to the icon question, Globals.Path ends empty, so a later Quit compares
		/// against blank white rather than against the saved file.
		/// </summary>
		void Save(object sender, EventArgs e)
		{
			if (DialogResult.OK == SaveDialog.ShowDialog()) 
			{
				try
				{
					Bitmap BM = new Bitmap(Globals.Reso, Globals.Reso);	//neue BM erstellen
					for (int i = 1; i <= Globals.Reso; i++)
					{
						for (int v = 1; v <= Globals.Reso; v++)
						{
							BM.SetPixel(i - 1, v - 1, Globals.Field[i, v]);		//Werte auslesen und an den entsprechenden Stellen in BM einsetzen
						}
					}
					BM.Save(SaveDialog.FileName,ImageFormat.Bmp);
					BM.Dispose();
					InfoLabel2.Text = ("Speicherort: " + SaveDialog.FileName);	//Speicherort an Label schreiben
					Globals.Path = "";
					Globals.File = "";
					if (DialogResult.Yes == MessageBox.Show("Möchten Sie ihre gespeicherte Bitmap als Icon verwenden?", "Frage", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
					{
						Globals.Path = SaveDialog.FileName;	//Path an Programm übergeben
						Globals.File = System.IO.Path.GetFileName(SaveDialog.FileName); //Filename an Programm übergeben
						Globals.Result = System.Windows.Forms.DialogResult.Yes; //FilePromt setzen
						InfoLabel3.Text = "Als Icon: Ja"; //Label Setzen
					}
				}
				catch (Exception ex)
				{
					// Retry opens the save dialog again through a recursive call.
					if (DialogResult.Retry == MessageBox.Show("Fehler beim Speichern\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)) Save(sender, e);
				}
			}		
		// Runs whether or not anything was saved, and also after a cancelled dialog.
		Preview.Refresh();
		DrawField();
		}
		/// <summary>
		/// ToReso moves in steps of 4 between 12 and 32. Zoom in needs 28 or less, and zoom out
		/// needs 16 or more, so at 12 zooming out does nothing. At Reso 48 and ToReso 32, Preview
		/// becomes 1538 pixels wide.
		/// </summary>
		void Zoom(object sender, EventArgs e)
	{
			if (sender == MenuZoomReset) Globals.ToReso = 12;
			if (sender == MenuZoomIn || sender==ToolZoomIn)
			{
				if (Globals.ToReso <= 28) Globals.ToReso = Globals.ToReso + 4;
			}
			if (sender == MenuZoomOut || sender == ToolZoomOut)
			{
				if (Globals.ToReso >= 16) Globals.ToReso = Globals.ToReso - 4;
			}
			Preview.Width = Globals.Reso * Globals.ToReso + 2; //Fenster neu dimensionieren
			Preview.Height = Globals.Reso * Globals.ToReso + 2;
			this.Width = Globals.Reso * Globals.ToReso + 23;
			this.Height = Globals.Reso * Globals.ToReso + 181;
			GroupInfo.Width = Preview.Width - 2;
			BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
			Preview.Refresh();
			DrawField();
		}
		/// <summary>
		/// Toggles between Linie and Punkt. Entering Linie unchecks the rectangle button, so at
		/// most one mode button shows as checked.
		/// </summary>
		void LinieModus(object sender, EventArgs e)
		{
			if (Globals.Workmode == "Linie")
			{
				Globals.Workmode = "Punkt";
				ToolLinie.CheckState = CheckState.Unchecked;
			}
			else
			{
				Globals.Workmode = "Linie";
				ToolLinie.CheckState = CheckState.Checked;
				ToolRechteck.CheckState = CheckState.Unchecked;
			}
		}
		/// <summary>
		/// Start cells are stored only in the shape modes; in Punkt, X1/Y1 keep their last values.
		/// </summary>
		void PreviewMouseDown(object sender, MouseEventArgs e)
	{
		if (Globals.Workmode == "Linie" || Globals.Workmode == "Rechteck")
		{
			Globals.X1 = e.X / Globals.ToReso + 1;
			Globals.Y1 = e.Y / Globals.ToReso + 1;
		}
	}
		/// <summary>
		/// Shows a fixed information box and changes no state.
		/// </summary>
		void HilfeProgramm(object sender, EventArgs e)
		{
			MessageBox.Show("Bitmap Designer 1.1 Beta\nBelnetor Tools - Kml Koverter Tool\n\nvalbevan 2009", "Über Bitmap Designer 1.1 Beta", MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
		/// <summary>
		/// Writes the chosen colour into rows 1 and Reso and columns 1 and Reso. The primary and
		/// secondary colours stay as they were.
		/// </summary>
		void Rahmen(object sender, EventArgs e)
		{
			if (DialogResult.OK == ColorDialog.ShowDialog())
			{
				for (int i = 1; i <= Globals.Reso; i++)
				{
					Globals.Field[i, 1] = ColorDialog.Color;
					Globals.Field[i, Globals.Reso] = ColorDialog.Color;
					Globals.Field[1, i] = ColorDialog.Color;
					Globals.Field[Globals.Reso, i] = ColorDialog.Color;
				}
			Preview.Refresh();
			DrawField();
			}
		}
		/// <summary>
		/// Loads a bitmap chosen in the dialog, with the same size rule as FormLoad. It resets the
		/// zoom but leaves Globals.Path, the drawing mode and the grid setting unchanged.
		/// </summary>
		void Open(object sender, EventArgs e)
		{
			if (OpenDialog.ShowDialog() == DialogResult.OK) //wenn ok geklickt wird
			{
				try
				{
					Bitmap BM = new Bitmap(OpenDialog.FileName); //Bild aus Filename erstellen
					if ((BM.Width == BM.Height) && (BM.Width <= 48)) //ist die Auflösung quadratisch und nicht zu groß
					{
						Globals.Reso = BM.Width; //Auflösung aus Bild auslesen
						Globals.ToReso = 12; //Zoomfaktor 12
						Preview.Width = Globals.Reso * Globals.ToReso + 2; //Fenster neu dimensionieren
						Preview.Height = Globals.Reso * Globals.ToReso + 2;
						this.Width = Globals.Reso * Globals.ToReso + 23;
						this.Height = Globals.Reso * Globals.ToReso + 181;
						GroupInfo.Width = Preview.Width - 2;
						BitmapBox.Size = new Size(Globals.Reso, Globals.Reso);
						for (int i = 1; i <= BM.Width; i++) //Bitmap in Globals.Field einspeisen
						{
							for (int v = 1; v <= BM.Height; v++)
							{
								Globals.Field[i, v] = BM.GetPixel(i-1,v-1);
							}
						}
						Preview.Refresh();
						DrawField();
						InfoLabel1.Text = "Bildgröße: " + Globals.Reso + "x" + Globals.Reso;
						InfoLabel2.Text = "Speicherort: Nicht gespeichert";
						InfoLabel3.Text = "Als Icon: Nein";
						InfoLabel4.Text = "Quelle: " + OpenDialog.FileName;
					}
					else
					{
						MessageBox.Show("Das Format ist nicht quadratisch und/oder zu groß.\nBitte verwenden Sie nur Bitmaps in den Größen\n16x16 (Klein), 22x22 (Standart), 32x32 (Groß) und 48x48 (Sehr Groß).", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					// Runs for both accepted and rejected sizes, so the file is released in both
					// cases.
					BM.Dispose();		//Datei wieder freigeben
				}
				catch (Exception ex)
				{
					if (DialogResult.Retry == MessageBox.Show("Fehler beim Öffnen\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)) Open(sender, e);
				}
			}
		}
		/// <summary>
		/// Accepts more image types and scales the image to the current Reso, so the canvas size
		/// never changes. Each cell takes the resized image's pixel at that position.
		/// </summary>
		void Import(object sender, EventArgs e)
		{
			OpenDialog.Filter = "Alle verwendbaren Bilddateien|*.bmp;*.jpg;*.gif;*.png;*.ico";
			if (OpenDialog.ShowDialog() == DialogResult.OK)
			{
				try
				{
					Image IMG = Image.FromFile(OpenDialog.FileName);
					Bitmap BM = new Bitmap(IMG,Globals.Reso,Globals.Reso);
					IMG.Dispose();		//Datei wieder freigeben
					for (int i = 1; i <= BM.Width; i++)
					{
						for (int v = 1; v <= BM.Height; v++)
						{
							Globals.Field[i, v] = BM.GetPixel(i-1, v-1);
						}
					}
					BM.Dispose();
					Preview.Refresh();
					DrawField();
					InfoLabel4.Text = "Quelle: " + OpenDialog.FileName;
				}
				catch (Exception ex)
				{
					if (DialogResult.Retry == MessageBox.Show("Fehler beim Importieren\n\n" + ex.Message, "Fehler", MessageBoxButtons.RetryCancel, MessageBoxIcon.Error)) Import(sender, e);
				}				
			}
			// Restores the bitmap-only filter after success, cancel or retry, so Open sees its
			// usual filter.
			OpenDialog.Filter = "Bitmaps *.bmp|*.bmp";
		}
		/// <summary>
		/// Mirrors LinieModus: it toggles between Rechteck and Punkt and unchecks the line button
		/// on entry.
		/// </summary>
		void RechteckModus(object sender, EventArgs e)
		{
			if (Globals.Workmode == "Rechteck")
			{
				Globals.Workmode = "Punkt";
				ToolRechteck.CheckState = CheckState.Unchecked;
			}
			else
			{
				Globals.Workmode = "Rechteck";
				ToolLinie.CheckState = CheckState.Unchecked;
				ToolRechteck.CheckState = CheckState.Checked;
			}
		}
		/// <summary>
		/// A right click copies the colour of the clicked cell into the primary colour.
		/// </summary>
		void PreviewMouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				ToolColorBox.BackColor = Globals.Field[e.X / Globals.ToReso + 1, e.Y / Globals.ToReso + 1];
			}
		}
		/// <summary>
		/// A temporary colour holds the primary colour while the two boxes trade colours.
		/// </summary>
		void SwapColor(object sender, EventArgs e)
		{
			Color Col = ToolColorBox.BackColor;
			ToolColorBox.BackColor = ToolColorBox2.BackColor;
			ToolColorBox2.BackColor = Col;
		}
		/// <summary>
		/// In point mode, with the left button held down, each move paints only the cell under the
		/// cursor into Field, Preview and BitmapBox, without a full redraw. Grid lines over those
		/// cells return when DrawField next runs, for example on mouse up via DrawPixel.
		/// </summary>
		void PreviewMouseMove(object sender,MouseEventArgs e)
		{
			if (Globals.Workmode == "Punkt" && e.Button == System.Windows.Forms.MouseButtons.Left)		//Pixel zeichnen
			{
				try
				{
					Globals.Field[e.X / Globals.ToReso + 1, e.Y / Globals.ToReso + 1] = ToolColorBox.BackColor;
					int X = e.X / Globals.ToReso + 1;
					int Y = e.Y / Globals.ToReso + 1;
					SolidBrush SB = new SolidBrush(ToolColorBox.BackColor);
					using (Graphics GRF = Preview.CreateGraphics()) GRF.FillRectangle(SB, (X - 1) * Globals.ToReso, (Y - 1) * Globals.ToReso, Globals.ToReso, Globals.ToReso);
					using (Graphics GRB = BitmapBox.CreateGraphics()) GRB.FillRectangle(SB,X-1,Y-1,1,1);
					SB.Dispose();
				}
			catch (Exception)
			{
			}
			}
		}
	}
}
