using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVEFEN
{
	/// <summary>
	/// Summary description for FRNMLMPanel.
	/// </summary>
	public class FRNMLMPanel : System.Windows.Forms.UserControl
	{
		private FRNMLMTemplatePanel frnmlmTemplatePanel1;
		/// <summary>
		/// Placed at x=174, right of the template panel, which is docked left and 171 pixels wide,
		/// leaving a 3-pixel gap.
		/// </summary>
		private FRNMLMPersonPanel frnmlmPersonPanel1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		public FRNMLMPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.frnmlmPersonPanel1 = new FRNMLMPersonPanel();
			this.frnmlmTemplatePanel1 = new FRNMLMTemplatePanel();
			this.SuspendLayout();
			// 
			// frnmlmPersonPanel1
			// 
			this.frnmlmPersonPanel1.BackColor = System.Drawing.Color.White;
			this.frnmlmPersonPanel1.Location = new System.Drawing.Point(174, 2);
			this.frnmlmPersonPanel1.Name = "frnmlmPersonPanel1";
			this.frnmlmPersonPanel1.Size = new System.Drawing.Size(501, 438);
			this.frnmlmPersonPanel1.TabIndex = 1;
			// 
			// frnmlmTemplatePanel1
			// 
			this.frnmlmTemplatePanel1.AutoScroll = true;
			this.frnmlmTemplatePanel1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.frnmlmTemplatePanel1.Dock = DockStyle.Left;

			this.frnmlmTemplatePanel1.Location = new System.Drawing.Point(0, 0);
			this.frnmlmTemplatePanel1.Name = "frnmlmTemplatePanel1";
			this.frnmlmTemplatePanel1.Size = new System.Drawing.Size(171, 500);
			this.frnmlmTemplatePanel1.TabIndex = 0;
			// 
			// FRNMLMPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScroll = true;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.frnmlmPersonPanel1,
																		   this.frnmlmTemplatePanel1});
			this.Name = "FRNMLMPanel";
			this.Size = new System.Drawing.Size(738, 500);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Write-only: both child panels receive the same model instance, and nothing here reads it
		/// back.
		/// </summary>
		public AldeZo.TALLALORModel model
		{
			set
			{
				this.frnmlmTemplatePanel1.model=value;
				this.frnmlmPersonPanel1.model=value;
			}
		}
	}
}
