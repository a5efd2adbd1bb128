/*
 * Packs a level's star flags, move count and seconds into one int stored in PlayerPrefs. The key
 * is built from the episode and level indices, so episode 1 level 5 uses "lvl0105". The
 * constructor loads any saved value, and SaveScore writes the packed value back.
 */
namespace Torvavan.Seldelio.Models
{
	public class LevelScore
	{
		public const int NO_VALUE = 4095;
		public int EpisodeIndex;
		public int LevelIndex;
		public Stars Stars;
		/// <summary>
		/// Seconds and Moves stay at NO_VALUE, and Stars at its default, when no saved value
		/// exists.
		/// </summary>
		public int Seconds = LevelScore.NO_VALUE;
		public int Moves = LevelScore.NO_VALUE;

		private string key;
		/// <summary>
		/// Seconds take the low 16 bits, moves take bits 16 to 27 (up to 4095, which equals
		/// NO_VALUE), and stars take bits 28 to 30.
		/// </summary>
		private int timeMask = 65535;
		private int movesMask = 268369920;
		private int starsMask = 1879048192;

		public LevelScore(int episodeIndex, int levelIndex)
		{
			this.EpisodeIndex = episodeIndex;
			this.LevelIndex = levelIndex;
			this.LoadScore();
		}

		public string GetKey()
		{
			if (this.key == null) {
				key = string.Format("lvl{0:00}{1:00}", this.EpisodeIndex, this.LevelIndex);
			}
			return key;
		}

		public bool LoadScore()
		{
			if (UnityEngine.PlayerPrefs.HasKey(GetKey())) {
				Decode(UnityEngine.PlayerPrefs.GetInt(GetKey()));
				return true;
			}
			return false;
		}

		public void SaveScore()
		{
			UnityEngine.PlayerPrefs.SetInt(GetKey(), Encode());
		}

		private void Decode(int encodedInt) {
			this.Stars = (Stars)((encodedInt & starsMask) >> 28);
			this.Moves = (encodedInt & movesMask) >> 16;
			this.Seconds = (encodedInt & timeMask);
		}

		private int Encode() {
			// Each field is masked to its bits before the parts are added. For example, 20 moves
			// and 75 seconds add 1310720 + 75 before the stars part. A value wider than its field
			// loses its high bits, so 70000 seconds are stored as 4464.
			return (((int)this.Stars << 28) & starsMask) + ((this.Moves << 16) & movesMask) + (this.Seconds & timeMask);
		}

		public bool HasZen()
		{
			return (this.Stars & Stars.First) == Stars.First;
		}

		public bool HasQuick()
		{
			return (this.Stars & Stars.Second) == Stars.Second;
		}

		public bool HasSmart()
		{
			return (this.Stars & Stars.Third) == Stars.Third;
		}
	}
}
