// Stand-in for the Telerik WinForms controls: the grid's localizable strings.
using System.Collections.Generic;

namespace Telerik.WinControls.UI.Localization
{
    /// <summary>Ids of the grid's localizable strings.</summary>
    public static class RadGridStringId
    {
        public const string AddNewRowString = "AddNewRowString";
    }

    /// <summary>Gives the grid's texts in English; a subclass may replace some of them.</summary>
    public class RadGridLocalizationProvider
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { RadGridStringId.AddNewRowString, "Click here to add a new row" }
        };

        /// <summary>The provider the grids take their texts from.</summary>
        public static RadGridLocalizationProvider CurrentProvider { get; set; } = new RadGridLocalizationProvider();

        /// <summary>Returns the text for the id, or the id itself when there is none.</summary>
        public virtual string GetLocalizedString(string id)
        {
            return texts.TryGetValue(id, out string text) ? text : id;
        }
    }
}
