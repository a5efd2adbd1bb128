using UnityEngine;
using Torvavan.Hex;
using Torvavan.Seldelio.Models;
using System;

namespace Torvavan.Seldelio {
	/// <summary>
	/// Static helpers that size and centre a hex board so it fits the current screen.
	/// </summary>
	public static class BoardFactory {
		#region create boards
		/** Templates */
		public static BoardSetup LevelEditorTemplate() {
			return new BoardSetup(19, 13, 1, 0);
		}
		#endregion

		/// <summary>
		/// Returns the pixel offset that centres the scaled board. CalculateBoardSize runs first
		/// because it sets SizeRatio and HasBottomRow, which this method reads.
		/// </summary>
		public static XY CalculateBoardShift(BoardSetup board) {
			var size = CalculateBoardSize(board);
			var adjustedBoardSize = new XY((int)(size.X * board.SizeRatio), (int)(size.Y * board.SizeRatio));

			// The radius term is added because a tile's position is its centre, so the first
			// column needs half a tile plus a small margin inset.
			float xShift = -Screen.width / 2 + (Screen.width - adjustedBoardSize.X) / 2 + (Get.DEFAULT_RADIUS + 4f) * board.SizeRatio;
			float yShift = -Screen.height / 2 + (Screen.height - adjustedBoardSize.Y) / 2 + 4 * board.SizeRatio;
			int topBumper = (int)((Get.DEFAULT_RADIUS * board.SizeRatio) * Get.SIN_60);
			// A bottom-row tile sticks out by one scaled half-hex height, so the board is raised
			// by that amount.
			if (board.HasBottomRow) {
				yShift += topBumper; // move board up if bottom row exists
			}
			yShift += (int)(topBumper / 2f);

			return new XY((int)xShift, (int)yShift);
		}

		/// <summary>
		/// Side effects: this resets and recomputes HasTopRow and HasBottomRow, and sets SizeRatio
		/// to the largest scale that fits both screen axes.
		/// </summary>
		public static XY CalculateBoardSize(BoardSetup board) {
			// first solve for screen fit
			board.HasTopRow = false;
			board.HasBottomRow = false;
			// Even columns only count toward the bottom row and odd columns only toward the top
			// row, because of the staggered hex layout.
			for (int col = 0; col < board.Width; col++) {
				if (col % 2 == 0) {
					if (board.PieceList[col, 0] != 0) {
						board.HasBottomRow = true;
					}
				} else {
					if (board.PieceList[col, board.Height - 1] != 0) {
						board.HasTopRow = true;
					}
				}
			}

			// calclate required scale manipulation, according to hex tile layout math.
			float boardWidth	= board.Width * Get.DEFAULT_RADIUS * 1.5f + (Get.DEFAULT_RADIUS) * 0.5f + 10;
			// HEIGHT_RATIO is 2 × sin 60°, which is one full hex height per row.
			float boardHeight = board.Height * Get.DEFAULT_RADIUS * Utils.HEIGHT_RATIO + (Get.DEFAULT_RADIUS * Get.SIN_60) + 10;

			if (board.HasBottomRow) {
				boardHeight += Get.DEFAULT_RADIUS * Get.SIN_60; // room for half a hex on the iso grid
			}

			if (!board.HasTopRow) {
				boardHeight -= Get.DEFAULT_RADIUS * Get.SIN_60; // room for half a hex on the iso grid
			}
			
			float widthScaleNeeded = UnityEngine.Screen.width / boardWidth;
			float heightScaleNeeded = UnityEngine.Screen.height / boardHeight;

			// The smaller factor is used so neither axis overflows. For example, a 1000×500 screen
			// with a 2000×800 board gives min(0.5, 0.625) = 0.5.
			board.SizeRatio = Math.Min(widthScaleNeeded, heightScaleNeeded);

			return new XY((int)boardWidth, (int)boardHeight);
		}
	}
}
