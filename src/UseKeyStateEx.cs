/*
 * A held key moves through NotPress, StartPress and Pressing, then stays in Pressing, so
 * StartPress lasts for exactly one update. IsPress counts both StartPress and Pressing as pressed.
 */
using System;

namespace QuickEscaper.Game
{
	static class UseKeyStateEx
	{
		/// <summary>
		/// この状態から次の状態へ遷移する
		/// </summary>
		public static UseKeyState GetNextState(this UseKeyState ex)
		{
			switch (ex)
			{
				case UseKeyState.NotPress:
					return UseKeyState.StartPress;

				case UseKeyState.StartPress:
					return UseKeyState.Pressing;

				case UseKeyState.Pressing:
					return UseKeyState.Pressing;

				default:
					// Values outside the three states throw rather than falling back to a default.
					throw new ArgumentOutOfRangeException("ex");
			}
		}

		/// <summary>
		/// この状態が入力状態であるかどうか
		/// </summary>
		public static bool IsPress(this UseKeyState ex)
		{
			switch (ex)
			{
				case UseKeyState.NotPress:
					return false;

				case UseKeyState.StartPress:
					return true;

				case UseKeyState.Pressing:
					return true;

				default:
					throw new ArgumentOutOfRangeException("ex");
			}
		}
	}
}
