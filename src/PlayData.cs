/*
 * Returns the player, item and door singletons to their starting state and empties the enemy and
 * shot lists so that a new run starts fresh.
 */
using System.Collections.Generic;

namespace QuickEscaper.Game
{
	/// <summary>
	/// プレイするたびにリセットしたいもの
	/// </summary>
	static class PlayData
	{
		/// <summary>
		/// その時のゲームシーンのデータを初期化する
		/// </summary>
		public static void Reset()
		{
			PlayerState.Instance.Reset();
			ItemState.Instance.Reset();
			DoorState.Instance.Reset();

			EnemyState.List.Clear();
			EnemyShotState.List.Clear();
		}
	}
}
