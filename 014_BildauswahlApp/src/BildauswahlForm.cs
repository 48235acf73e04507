/*
 * Shows a window with three pictures loaded from fixed file paths, and lets the user pick one as
 * the background image. Clicking a picture resets the highlight on all three, colours the clicked
 * one orange and copies its Tag into selectedImage. OK reports that value in a message box and
 * closes the window. Abbrechen closes it without reporting anything. The constructor preselects
 * Bild2, so selectedImage always holds one of the three Tag strings.
 */
using System;
using System.Windows.Forms;

namespace BildauswahlApp
{
    public class BildauswahlForm : Form
    {
        private PictureBox pbBild1, pbBild2, pbBild3;
        private Button btnOK, btnAbbrechen;
        private Label lblUeberschrift, lblErklaertext;
        /// <summary>
        /// Holds the Tag string of the highlighted picture. It starts as "Bild2", so pressing OK
        /// before any click reports Bild2.
        /// </summary>
        private string selectedImage;

        public BildauswahlForm()
        {
            // Form-Eigenschaften
            Text = "Hintergrundbild auswählen";
            Size = new System.Drawing.Size(600, 400);

            // Überschrift
            lblUeberschrift = new Label();
            lblUeberschrift.Text = "Hintergrundbild auswählen";
            lblUeberschrift.Font = new System.Drawing.Font("Arial", 12, System.Drawing.FontStyle.Bold);
            lblUeberschrift.Location = new System.Drawing.Point(10, 10);
            lblUeberschrift.Size = new System.Drawing.Size(250, 20);
            Controls.Add(lblUeberschrift);

            // Erklärungstext
            lblErklaertext = new Label();
            lblErklaertext.Text = "Lorem ipsum dolor sit amet...";
            lblErklaertext.Location = new System.Drawing.Point(10, 40);
            lblErklaertext.Size = new System.Drawing.Size(300, 20);
            Controls.Add(lblErklaertext);

            // Drei Bilder
            pbBild1 = new PictureBox();
            // If the file does not exist, Image.FromFile throws and the constructor fails before
            // the window appears.
            pbBild1.Image = System.Drawing.Image.FromFile("C:\\Images\\bild1.bmp");
            pbBild1.Size = new System.Drawing.Size(100, 100);
            pbBild1.Location = new System.Drawing.Point(50, 80);
            pbBild1.BorderStyle = BorderStyle.FixedSingle;
            pbBild1.Click += Bild_Click;
            // This Tag string is what Bild_Click copies into selectedImage and what OK displays.
            pbBild1.Tag = "Bild1";
            Controls.Add(pbBild1);

            pbBild2 = new PictureBox();
            pbBild2.Image = System.Drawing.Image.FromFile("C:\\Images\\bild2.bmp");
            pbBild2.Size = new System.Drawing.Size(100, 100);
            pbBild2.Location = new System.Drawing.Point(200, 80);
            pbBild2.BorderStyle = BorderStyle.FixedSingle;
            pbBild2.Click += Bild_Click;
            pbBild2.Tag = "Bild2";
            // The orange highlight and selectedImage are both set to Bild2, so the preselection
            // shown on screen matches the stored value.
            pbBild2.BackColor = System.Drawing.Color.Orange;  // Bild 2 markieren
            selectedImage = "Bild2";
            Controls.Add(pbBild2);

            pbBild3 = new PictureBox();
            pbBild3.Image = System.Drawing.Image.FromFile("C:\\Images\\bild3.bmp");
            pbBild3.Size = new System.Drawing.Size(100, 100);
            pbBild3.Location = new System.Drawing.Point(350, 80);
            pbBild3.BorderStyle = BorderStyle.FixedSingle;
            pbBild3.Click += Bild_Click;
            pbBild3.Tag = "Bild3";
            Controls.Add(pbBild3);

            // OK-Button
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Location = new System.Drawing.Point(150, 250);
            btnOK.Click += OK_Click;
            Controls.Add(btnOK);

            // Abbrechen-Button
            btnAbbrechen = new Button();
            btnAbbrechen.Text = "Abbrechen";
            btnAbbrechen.Location = new System.Drawing.Point(250, 250);
            btnAbbrechen.Click += Abbrechen_Click;
            Controls.Add(btnAbbrechen);
        }

        private void Bild_Click(object sender, EventArgs e)
        {
            // Only the three picture boxes subscribe to this handler, so sender is always one of
            // them.
            PictureBox bild = sender as PictureBox;
            
            // Setze alle Bildrahmen zurück
            pbBild1.BackColor = System.Drawing.SystemColors.Control;
            pbBild2.BackColor = System.Drawing.SystemColors.Control;
            pbBild3.BackColor = System.Drawing.SystemColors.Control;

            // Umrande das angeklickte Bild
            bild.BackColor = System.Drawing.Color.Orange;

            selectedImage = bild.Tag.ToString();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Ausgewähltes Bild: " + selectedImage);
            // This is the form passed to Application.Run, so closing it ends the message loop and
            // the program.
            this.Close();
        }

        private void Abbrechen_Click(object sender, EventArgs e)
        {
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
    }
}
