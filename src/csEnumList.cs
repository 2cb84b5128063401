public class csEnumList {
	public enum ESoundEffect {
		/// <summary>
		/// As an int COIN_TOUCH is 0, so PlaySoundEffect(0) loads Sound/Effect_0.
		/// </summary>
		COIN_TOUCH
	}
}
