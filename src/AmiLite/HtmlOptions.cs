namespace AmiLite.HtmlOptions
{
    /// <summary>
    /// Zero is the neutral colour of rows that are not coloured.
    /// </summary>
    public enum WebColor { crimson = 1, white, blue, DarkGray }

    /// <summary>
    /// Zero is normal text.
    /// </summary>
    public enum TextStyle { bold = 1 }
}
