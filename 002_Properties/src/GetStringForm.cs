using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Modal input box. The constructor shows the dialog and returns only when it closes, so the
/// caller reads result right after the constructor. OK appends the typed text to result; Cancel
/// or closing the box leaves result empty.
/// </summary>
public class GetStringForm : Form
{
    Label promptLabel;
    TextBox inputTextBox;
    Button okButton;
    Button cancelButton;

    public GetStringForm(string title, string prompt, StringBuilder result)
    {
        InitializeComponent();
        this.Text = title;
        promptLabel.Text = prompt;

        if (ShowDialog() == DialogResult.OK)
        {
            result.Append(inputTextBox.Text);
        }
        Dispose();
    }


    private void InitializeComponent()
    {
        promptLabel = new Label();
        inputTextBox = new TextBox();
        okButton = new Button();
        cancelButton = new Button();
        this.SuspendLayout();

        // promptLabel
        promptLabel.Location = new Point(12, 9);
        promptLabel.Size = new Size(360, 20);

        // inputTextBox
        inputTextBox.Location = new Point(12, 32);
        inputTextBox.Size = new Size(360, 20);

        // okButton
        okButton.Location = new Point(216, 64);
        okButton.Size = new Size(75, 23);
        okButton.Text = "OK";
        okButton.DialogResult = DialogResult.OK;

        // cancelButton
        cancelButton.Location = new Point(297, 64);
        cancelButton.Size = new Size(75, 23);
        cancelButton.Text = "Cancel";
        cancelButton.DialogResult = DialogResult.Cancel;

        // GetStringForm
        this.AcceptButton = okButton;
        this.CancelButton = cancelButton;
        this.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new Size(384, 99);
        this.Controls.Add(promptLabel);
        this.Controls.Add(inputTextBox);
        this.Controls.Add(okButton);
        this.Controls.Add(cancelButton);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
