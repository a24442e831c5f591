using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkflowCommon.Controls {
	partial class UCFlowDetail {
	  private IContainer components = null;

	  private FlowLayoutPanel flowLayoutPanel1;

	  protected override void Dispose(bool disposing) {
		  if (disposing && components != null) {
			  components.Dispose();
		  }
		  base.Dispose(disposing);
	  }

	  private void InitializeComponent() {
		  flowLayoutPanel1 = new FlowLayoutPanel();
		  SuspendLayout();
		  flowLayoutPanel1.AutoScroll = true;
		  flowLayoutPanel1.Dock = DockStyle.Fill;
		  flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
		  flowLayoutPanel1.Location = new Point(0, 0);
		  flowLayoutPanel1.Name = "flowLayoutPanel1";
		  flowLayoutPanel1.Size = new Size(326, 287);
		  flowLayoutPanel1.TabIndex = 1;
		  flowLayoutPanel1.WrapContents = false;
		  AutoScaleDimensions = new SizeF(6F, 13F);
		  AutoScaleMode = AutoScaleMode.Font;
		  Controls.Add(flowLayoutPanel1);
		  Name = "UCFlowDetail";
		  Size = new Size(326, 287);
		  ResumeLayout(false);
	  }
	}
}
