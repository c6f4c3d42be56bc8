namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Gravity. values from android documentation
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Vertical and horizontal values use separate bits, so TOP | CENTER_HORIZONTAL gives 0x31.
        /// </summary>
        TOP = 0x30, //48
        BOTTOM = 0x50,
        LEFT = 0x03, //3
        RIGHT = 0x05,
        CENTER_HORIZONTAL = 0x1,   //1        
    }
}
