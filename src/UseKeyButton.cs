using SharpDX.DirectInput;

namespace QuickEscaper.Game
{
    /// <summary>
    /// ゲームで使用するキーボードの登録
    /// </summary>
    enum UseKeyButton
    {
        /// <summary>上</summary>
        [UseKeyButton(Key.Up)]
        Up,

        /// <summary>下</summary>
        [UseKeyButton(Key.Down)]
        Down,

        /// <summary>左</summary>
        [UseKeyButton(Key.Left)]
        Left,

        /// <summary>右</summary>
        [UseKeyButton(Key.Right)]
        Right,

        /// <summary>決定・ジャンプ</summary>
        [UseKeyButton(Key.Z)]
        OkayAndJump,

        /// <summary>キャンセル・攻撃</summary>
        [UseKeyButton(Key.X)]
        Attack,

        /// <summary>ポーズ</summary>
        [UseKeyButton(Key.P)]
        Pause
    }
}
