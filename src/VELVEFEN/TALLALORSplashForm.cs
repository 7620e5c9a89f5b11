using System;
using System.Windows.Forms;

namespace VELVEFEN
{
	/// <summary>
	/// The splash screen, shown before the main window until its first layout.
	/// </summary>
	public class TALLALORSplashForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds at most one splash; null when none is shown.
		/// </summary>
		static private TALLALORSplashForm _splashForm = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public TALLALORSplashForm()
		{
			InitializeComponent();
		}

		static public void ShowForm()
		{
			if(null!=_splashForm)return;
			_splashForm	=	new TALLALORSplashForm();
			_splashForm.Show();
			// Pumps messages once so the splash paints before the main window's construction ties
			// up the thread.
			Application.DoEvents();
		}

		static public void CloseForm()
		{
			if(null==_splashForm)return;
			_splashForm.Close();
			// The field is cleared so that ShowForm can create a new splash later.
			_splashForm.Dispose();
			_splashForm	=	null;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// TALLALORSplashForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::VELVEFEN.Properties.Resources.splash;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(400, 250);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TALLALORSplashForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Commission Banker 2.0";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
