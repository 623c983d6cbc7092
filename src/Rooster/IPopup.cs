namespace Rooster {
	public interface IPopup {
		void Show ();
		void Hide ();
	}
}
