using System;
using System.Reflection;
using System.Windows.Forms;
using storybox;
using Xunit;

namespace StoryBox.Tests
{
    public class ViewTests
    {
        [Fact]
        public void Debug()
        {
            string file = App.NewProject();
            App.Form.OpenDocument(1);
            DocumentView view = App.Form.ActiveDocView;
            view.StoryboardPageSelected = true;
            App.Form.Show();
            Application.DoEvents();
            foreach (Control c in view.pnlStoryboard.Controls)
            {
                Console.Error.WriteLine("card " + c.Bounds + " pad " + c.Padding);
                foreach (Control k in c.Controls) Console.Error.WriteLine("   " + k.Name + " " + k.Bounds + " " + k.Anchor);
            }
        }
    }
}
