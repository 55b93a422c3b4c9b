namespace QuickEscaper.Game
{
    /// <summary>
    /// 左右の向き
    /// </summary>
    enum Direction
    {
        /// <summary>左</summary>
        Left,

        /// <summary>右</summary>
        Right,
    }
}
