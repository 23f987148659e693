using System;
using System.Drawing;
using System.Windows.Forms;
using Torrador.Winforms.Controls.PanAndZoom;

namespace Torrador.Winforms.Controls.Example
{
    /// <summary>
    /// Shows the image file named on the command line in two panels side by side, each following
    /// the other's view.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var form = new Form { Text = "Pan and zoom", ClientSize = new Size(800, 400) };
            var left = new PanAndZoomPanel { Dock = DockStyle.Left, Width = 400 };
            var right = new PanAndZoomPanel { Dock = DockStyle.Fill };
            form.Controls.Add(right);
            form.Controls.Add(left);

            // The panels keep their own copies, so the file is closed at once.
            using (var image = Image.FromFile(args[0]))
            {
                left.Image = image;
                right.Image = image;
            }

            left.OnViewPortChanged += (sender, e) => right.ChangeView(e.ViewPort);
            right.OnViewPortChanged += (sender, e) => left.ChangeView(e.ViewPort);

            Application.Run(form);
        }
    }
}
