namespace TORSARA
{
    public enum FontStyle
    {
        /// <summary>
        /// Values start at 1, so a default FontStyle of 0 matches no member.
        /// </summary>
        REGULAR=1,//常规
        BOLD = 2,//粗体
        ITALIC=3,//斜体
        ALL=4//粗、斜体
    }
}
