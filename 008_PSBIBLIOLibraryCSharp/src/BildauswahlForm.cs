/*
 * Shows three framed pictures in a dialog and lets the user pick one as the background image.
 * Clicking a picture runs Bild_Click, which clears the highlight on all three, colors the clicked
 * one orange and stores its Tag, a file path, in selectedImage. The caller reads that path through
 * getSeletedImage after the form closes. Cancel clears the stored path before closing, so the
 * caller then gets null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PS_BIBLIO_Library_C_Sharp
{
    public class BildauswahlForm : Form
    {
        private PictureBox pbBild1;
        private PictureBox pbBild2;
        private PictureBox pbBild3;
        private Button btnOK;
        private Button btnAbbrechen;
        private Label lblUeberschrift;
        private Label lblErklaertext;
        private string selectedImage;
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Returns null until a picture has been clicked, and null again after Cancel.
        /// </summary>
        public string getSeletedImage()
        {
            return selectedImage;
        }

        //constructor method for class => it is automatically called when a class is instantiated
        public BildauswahlForm()
        {
            InitializeComponent(); // The constructor calls the designer inizialization method
        } // end constructor (always the same name as the class, it has no return value)

        private void Bild_Click(object sender, EventArgs e)
        {
            // Only the three picture boxes are wired to this handler, so the cast yields one of
            // them. All three are reset first so that only the clicked one stays highlighted.
            PictureBox clickedPictureBox = sender as PictureBox;
            pbBild1.BackColor = System.Drawing.SystemColors.Control; // auf Standard zurücksetzen
            pbBild2.BackColor = System.Drawing.SystemColors.Control; // auf Standard zurücksetzen
            pbBild3.BackColor = System.Drawing.SystemColors.Control; // auf Standard zurücksetzen
            clickedPictureBox.BackColor = System.Drawing.Color.Orange; // hervorheben
            this.selectedImage = clickedPictureBox.Tag.ToString();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Abbrechen_Click(object sender, EventArgs e)
        {
            this.selectedImage = null;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new BildauswahlForm());
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BildauswahlForm));
            this.lblUeberschrift = new System.Windows.Forms.Label();
            this.lblErklaertext = new System.Windows.Forms.Label();
            this.pbBild1 = new System.Windows.Forms.PictureBox();
            this.pbBild2 = new System.Windows.Forms.PictureBox();
            this.pbBild3 = new System.Windows.Forms.PictureBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbBild1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBild2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBild3)).BeginInit();
            this.SuspendLayout();
            // 
            // lblUeberschrift
            // 
            this.lblUeberschrift.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.lblUeberschrift.Location = new System.Drawing.Point(10, 10);
            this.lblUeberschrift.Name = "lblUeberschrift";
            this.lblUeberschrift.Size = new System.Drawing.Size(250, 20);
            this.lblUeberschrift.TabIndex = 0;
            this.lblUeberschrift.Text = "Hintergrundbild auswählen";
            // 
            // lblErklaertext
            // 
            this.lblErklaertext.Location = new System.Drawing.Point(10, 40);
            this.lblErklaertext.Name = "lblErklaertext";
            this.lblErklaertext.Size = new System.Drawing.Size(300, 20);
            this.lblErklaertext.TabIndex = 1;
            this.lblErklaertext.Text = "Wählen Sie ein Hintergrundbild aus.";
            this.lblErklaertext.Click += new System.EventHandler(this.lblErklaertext_Click);
            // 
            // pbBild1
            // 
            this.pbBild1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBild1.Image = System.Drawing.Image.FromFile(@"C:\temp\book5.bmp");
            this.pbBild1.Location = new System.Drawing.Point(14, 69);
            this.pbBild1.Name = "pbBild1";
            this.pbBild1.Size = new System.Drawing.Size(171, 144);
            this.pbBild1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbBild1.TabIndex = 2;
            this.pbBild1.TabStop = false;
            this.pbBild1.Tag = @"C:\temp\book5.bmp";
            this.pbBild1.Click += new System.EventHandler(this.Bild_Click);
            // 
            // pbBild2
            // 
            this.pbBild2.BackColor = System.Drawing.Color.Orange;
            this.pbBild2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBild2.Image = System.Drawing.Image.FromFile(@"C:\temp\book6.bmp");
            this.pbBild2.Location = new System.Drawing.Point(202, 69);
            this.pbBild2.Name = "pbBild2";
            this.pbBild2.Size = new System.Drawing.Size(184, 144);
            this.pbBild2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbBild2.TabIndex = 3;
            this.pbBild2.TabStop = false;
            this.pbBild2.Tag = @"C:\temp\book6.bmp";
            this.pbBild2.Click += new System.EventHandler(this.Bild_Click);
            // 
            // pbBild3
            // 
            this.pbBild3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBild3.Image = System.Drawing.Image.FromFile(@"C:\temp\book7.bmp");
            this.pbBild3.Location = new System.Drawing.Point(401, 69);
            this.pbBild3.Name = "pbBild3";
            this.pbBild3.Size = new System.Drawing.Size(201, 144);
            this.pbBild3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbBild3.TabIndex = 4;
            this.pbBild3.TabStop = false;
            this.pbBild3.Tag = @"C:\temp\book7.bmp";
            this.pbBild3.Click += new System.EventHandler(this.Bild_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(10, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.OK_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(105, 242);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(80, 25);
            this.btnAbbrechen.TabIndex = 6;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.Click += new System.EventHandler(this.Abbrechen_Click);
            // 
            // BildauswahlForm
            // 
            this.ClientSize = new System.Drawing.Size(623, 297);
            this.Controls.Add(this.lblUeberschrift);
            this.Controls.Add(this.lblErklaertext);
            this.Controls.Add(this.pbBild1);
            this.Controls.Add(this.pbBild2);
            this.Controls.Add(this.pbBild3);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAbbrechen);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BildauswahlForm";
            this.Load += new System.EventHandler(this.BildauswahlForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbBild1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBild2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBild3)).EndInit();
            this.ResumeLayout(false);

        }

        private void BildauswahlForm_Load(object sender, EventArgs e)
		{

		}

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void lblErklaertext_Click(object sender, EventArgs e)
        {

        }
    }
}
