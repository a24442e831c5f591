// Stand-in for the Microsoft.VisualBasic runtime, which Debian's Mono lacks.
// Only what the tree calls: Interaction.InputBox (used by ConnectionsSettingsPanel): a small dialog with a prompt and a
// text field; returns the text, or an empty string on "Abbrechen", as VB's InputBox does.
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
    public static class Interaction
    {
        public static string InputBox(string Prompt, string Title = "", string DefaultResponse = "")
        {
            using (var form = new Form())
            {
                var label = new Label { Text = Prompt, Location = new Point(12, 12), Size = new Size(360, 48) };
                var textBox = new TextBox { Text = DefaultResponse, Location = new Point(12, 66), Width = 360 };
                var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 98) };
                var btnCancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(297, 98) };
                form.Text = Title;
                form.ClientSize = new Size(384, 134);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                form.Controls.AddRange(new Control[] { label, textBox, btnOk, btnCancel });
                return form.ShowDialog() == DialogResult.OK ? textBox.Text : string.Empty;
            }
        }
    }
}
