/*
 * Plots the altitude of each waypoint in a chosen track into a Histogram. The constructor lists
 * every track from the Gps in the combo box and selects one. Changing the selection, or activating
 * the form, clears the plot and re-adds each altitude while the label counts the points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace maplorer
{
	/// <summary>
	/// Shows the altitude profile of a track.
	/// </summary>
	public class AltitudeForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Button button1;
		private Histogram histogram1;
		private System.Windows.Forms.ComboBox comboBoxTrack;
		private System.Windows.Forms.Label labelNpoints;
		
		private Gps theGps;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.button1 = new System.Windows.Forms.Button();
			this.comboBoxTrack = new System.Windows.Forms.ComboBox();
			this.histogram1 = new maplorer.Histogram();
			this.labelNpoints = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(143, 129);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 20);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// comboBoxTrack
			// 
			this.comboBoxTrack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.comboBoxTrack.Location = new System.Drawing.Point(2, 100);
			this.comboBoxTrack.Name = "comboBoxTrack";
			this.comboBoxTrack.Size = new System.Drawing.Size(214, 23);
			this.comboBoxTrack.TabIndex = 2;
			this.comboBoxTrack.SelectedIndexChanged += new System.EventHandler(this.comboBoxTrack_SelectedIndexChanged);
			// 
			// histogram1
			// 
			this.histogram1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.histogram1.Location = new System.Drawing.Point(3, 2);
			this.histogram1.Name = "histogram1";
			this.histogram1.Size = new System.Drawing.Size(212, 98);
			this.histogram1.TabIndex = 1;
			// 
			// labelNpoints
			// 
			this.labelNpoints.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
			this.labelNpoints.Location = new System.Drawing.Point(4, 126);
			this.labelNpoints.Name = "labelNpoints";
			this.labelNpoints.Size = new System.Drawing.Size(100, 20);
			this.labelNpoints.Text = "0 pts";
			// 
			// AltitudeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(219, 153);
			this.Controls.Add(this.labelNpoints);
			this.Controls.Add(this.comboBoxTrack);
			this.Controls.Add(this.histogram1);
			this.Controls.Add(this.button1);
			this.Name = "AltitudeForm";
			this.Text = "Altitude";
			this.Activated += new System.EventHandler(this.AltitudeForm_Activated);
			this.ResumeLayout(false);
		}

		public AltitudeForm(Gps aGps, int index)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			theGps = aGps;
			foreach (Track aTrack in theGps.theTrackList.Tracks)
			{
				comboBoxTrack.Items.Add(aTrack);
			}
			// Setting SelectedIndex raises SelectedIndexChanged, so the histogram is filled before
			// Fit runs.
			comboBoxTrack.SelectedIndex = index;
			this.histogram1.Fit();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void comboBoxTrack_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing first makes a reselect redraw the plot rather than append to it.
			histogram1.Clear();
			
			int trackIndex = comboBoxTrack.SelectedIndex;
			// With no selection (-1) the plot stays empty and the label keeps its old count.
			if (trackIndex >= 0)
			{
				int count = 0;
				foreach (Nmea nmea in theGps.theTrackList.Tracks[trackIndex].WayPointList)
				{
					histogram1.AddValue(nmea.Altitude, true);
					count++;
					labelNpoints.Text = count.ToString() + " pts";
					// Repainting the label after every point lets the count visibly grow during a
					// long track.
					labelNpoints.Refresh();
				}
			}
		}

		private void AltitudeForm_Activated(object sender, System.EventArgs e)
		{
			// Rebuilds the plot from the selected track's current waypoints each time the form
			// becomes active.
			comboBoxTrack_SelectedIndexChanged(sender, e);
		}
	}
}
