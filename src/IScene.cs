namespace QuickEscaper.Game
{
    /// <summary>
    /// ゲーム内のシーン
    /// </summary>
    interface IScene
    {
        /// <summary>
        /// ディスプレイの管理
        /// </summary>
        Display Display { get; set; }

        /// <summary>
        /// ゲームデータのアップデートを行うメソッド
        /// </summary>
        /// <param name="e">キーボード操作</param>
        void Updata(KeyboardEvent e);

        /// <summary>
        /// 描写を行うメソッド
        /// </summary>
        /// <param name="dr">描写を行う</param>
        void Render(DisplayRenderer dr);
    }
}
