using System;
using System.Reflection;
using System.Windows.Forms;
using storybox;
using Telerik.WinControls.UI;
using Xunit;
using Xunit.Abstractions;

namespace StoryBox.Tests
{
    public class EditorTests
    {
        private readonly ITestOutputHelper o;
        public EditorTests(ITestOutputHelper o) { this.o = o; }

        static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        [Fact]
        public void Probe()
        {
            App.Form.Show(); Application.DoEvents();
            string file = App.NewProject();
            App.Form.OpenDocument(8);
            DocumentView v = App.Form.ActiveDocView;
            RichTextBoxEx ed = v.rtDocument;
            string t = ""; for (int k = 1; k <= 60; k++) t += "Line " + k + " of the text, it is long enough.\n";
            ed.Text = t;
            Application.DoEvents();
            int p12 = ed.Text.IndexOf("Line 12"); ed.Select(p12, 10); ed.ScrollToChar(0);
            Application.DoEvents();
            o.WriteLine("top " + ed.GetCharIndexFromPosition(new System.Drawing.Point(0, 0)));
            App.Form.OpenDocument(7);
            Application.DoEvents();
            App.Form.OpenDocument(8);
            o.WriteLine("top " + ed.GetCharIndexFromPosition(new System.Drawing.Point(0, 0)));
            Application.DoEvents();
            o.WriteLine("top " + ed.GetCharIndexFromPosition(new System.Drawing.Point(0, 0)) + " sel " + ed.SelectionStart);
        }
    }
}
