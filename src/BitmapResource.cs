namespace QuickEscaper.Game
{
    /// <summary>
    /// ビットマップのリソース情報
    /// </summary>
    enum BitmapResource
    {
        /// <summary>
        /// タイトル
        /// </summary>
        [BitmapResource("title", 250, 109)]
        Title,

        /// <summary>
        /// 剣
        /// </summary>
        [BitmapResource("sword", 20, 20)]
        Sword,

        /// <summary>
        /// プレイヤー
        /// </summary>
        [BitmapResource("player", 20, 20)]
        Player,

        /// <summary>
        /// 壁
        /// </summary>
        [BitmapResource("wall", 20, 20)]
        Wall,

        /// <summary>
        /// 背景
        /// </summary>
        [BitmapResource("back", 20, 20)]
        Back,

        /// <summary>
        /// 敵１ゾンビ
        /// </summary>
        [BitmapResource("enemy0", 20, 20)]
        Enemy0,

        /// <summary>
        /// 敵２ゾンビ
        /// </summary>
        [BitmapResource("enemy1", 20, 20)]
        Enemy1,

        /// <summary>
        /// 敵2亜ゾンビ
        /// </summary>
        [BitmapResource("enemy2", 20, 20)]
        Enemy2,

        /// <summary>
        /// 敵3マミー
        /// </summary>
        [BitmapResource("enemy3", 20, 20)]
        Enemy3,

        /// <summary>
        /// 敵4緒
        /// </summary>
        [BitmapResource("enemy4", 20, 20)]
        Enemy4,

        /// <summary>
        /// 飛び道具
        /// </summary>
        [BitmapResource("shot", 10, 10)]
        Shot,

        /// <summary>
        /// 鍵かかってるドア
        /// </summary>
        [BitmapResource("door0", 20, 20)]
        Door0,

        /// <summary>
        /// 鍵がかかっていないドア
        /// </summary>
        [BitmapResource("door1", 20, 20)]
        Door1,

        /// <summary>
        /// 回復Lv1
        /// </summary>
        [BitmapResource("item0", 20, 20)]
        Item0,

        /// <summary>
        /// 回復Lv2
        /// </summary>
        [BitmapResource("item1", 20, 20)]
        Item1,

        /// <summary>
        /// 回復Lv3
        /// </summary>
        [BitmapResource("item2", 20, 20)]
        Item2,

        /// <summary>
        /// 威力アップ
        /// </summary>
        [BitmapResource("damageLife", 20, 20)]
        DamageLife,

        /// <summary>
        /// 鍵
        /// </summary>
        [BitmapResource("key", 20, 10)]
        Key,
    }
}
