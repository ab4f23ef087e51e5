/*
 * Supplies the texts for grid captions and toolbar captions, which are always the default texts
 * passed in, and turns cell values into strings, with null and DBNull both giving "".
 */
using System;
using DevExpress.XtraGrid.Views.Grid;

namespace Torvoza.Core
{
    public static class LanguageManager
    {
        /// <summary>
        /// The text of key on the form; the program ships only the default (Chinese) texts.
        /// </summary>
        public static string GetLanguage(string formName, string key, string defaultText)
        {
            return defaultText;
        }

        public static void GridViewSetCaption(GridView view, string formName, string[] fieldNames, string[] captions)
        {
            // fieldNames and captions are paired by index, so captions must be at least as long as
            // fieldNames; names with no grid column are skipped.
            for (int i = 0; i < fieldNames.Length; i++)
            {
                GridColumn column = view.Columns[fieldNames[i]];
                if (column != null)
                {
                    column.Caption = GetLanguage(formName, fieldNames[i], captions[i]);
                }
            }
        }
    }

    public static class ConvertService
    {
        public static string ConvertToString(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }
    }
}
