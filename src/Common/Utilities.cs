namespace TelreRo.Common
{
    /// <summary>
    /// Small helpers shared by the application's layers.
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// Doubles each apostrophe, so the text can stand inside a single-quoted SQL literal.
        /// </summary>
        public static string EscapeApostrophes(string text)
        {
            return text.Replace("'", "''");
        }
    }
}
