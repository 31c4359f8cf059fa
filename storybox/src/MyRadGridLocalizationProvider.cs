/*
 * Replaces the caption that a RadGridView shows on its new-row line with a task prompt, and leaves
 * every other grid string to the base provider.
 */
using Telerik.WinControls.UI.Localization;

namespace storybox
{
    public class MyRadGridLocalizationProvider : RadGridLocalizationProvider
    {
        public override string GetLocalizedString(string id)
        {
            string strResult;
            switch (id)
            {
                // change the radgridview addnew btn caption
                case RadGridStringId.AddNewRowString:
                    strResult = "Click here to add new task";
                    break;
                default:
                    strResult = base.GetLocalizedString(id);
                    break;
            }

            return strResult;
        }
    }
}
