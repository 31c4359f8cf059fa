using System;
using storybox;
using Telerik.WinControls.UI;
using Xunit;

namespace StoryBox.Tests
{
    public class ProjectTests
    {
        [Fact]
        public void NewProjectShowsTheStoryAndTheFolders()
        {
            string file = App.NewProject();
            RadTreeNode scene = App.Form.FindDocNode(8);
            Assert.Equal("Story\\Chapter\\Scene", scene.FullPath);
            Assert.Equal("1", scene.RootNode.Name);
            foreach (int folder in new[] { 2, 3, 4, 5, 6 })
            {
                Assert.NotNull(App.Form.FindDocNode(folder));
            }
            App.Form.CloseProject();
            Assert.Equal("False", App.Query(file, "select value from project_properties where name = 'open'"));
        }
    }
}
