/*
 * Declares a single public string constant, ParagraphSeparator, for dialog text.
 */
namespace Evrifen.Dialog
{
    public static class TextResponse
    {
        public const string ParagraphSeparator = "|@paragraph@|";
    }
}
