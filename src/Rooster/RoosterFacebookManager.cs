using Facebook;

namespace Rooster {
	/// <summary>
	/// A sent invite gives the free life once per level: one life back and the offer closed.
	/// </summary>
	public class RoosterFacebookManager {
		public static bool IsFreeLife;
		public static readonly RoosterFacebookManager Instance = new RoosterFacebookManager ();

		public void InviteFB ()
		{
			InviteDialog.Open ("Play with me!", sent => {
				if (sent) {
					IsFreeLife = true;
					GameManager.Instance.UpdateLife (1, null);
					GameUIManager.Instance.HidePopupFreeLife ();
				}
			});
		}
	}
}
