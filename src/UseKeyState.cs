namespace QuickEscaper.Game
{
    /// <summary>
    /// キーボードの状態
    /// </summary>
    enum UseKeyState
    {
        /// <summary>押していない</summary>
        NotPress,

        /// <summary>押した</summary>
        StartPress,

        /// <summary>押している</summary>
        Pressing,
    }
}
