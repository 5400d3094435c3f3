/*
 * Popup shown while rubies are being bought. SetRubies stores a baseline balance, and
 * UpdateResources compares that baseline with the current balance.
 */
using UnityEngine;

public class WaitingRubyPopup : IngamePopup
{
	public UIButton				BackToShop;
	private int					rubyCount;

	public void SetRubies(int rubies)
	{
		this.rubyCount = rubies;
	}

	protected override void ManualStart()
	{
		Debug.LogError("WaitingRubyPopup is used without editing? Ask Jordan!");
		UIEventListener.Get( BackToShop.gameObject ).onClick = delegate(GameObject a)
		{
			this.Close();
			GuiBase.OpenPaymentWindow(this.transform, null);
		};
	}

	public void UpdateResources()
	{
		int currentResources = Session.IntegrationService.Get(WealthType.RUBIES);
		// A baseline of 50 and a balance of 80 give 30, which the notice shows; zero or less keeps
		// the popup open.
		int collect = (currentResources - rubyCount);
		
		if (collect > 0)
		{
			GuiBase.ShowSmallItemPopup( this.transform, "ruby-icon", string.Format(Localization.Localize("GotRubies"), collect), null );
			this.Close();
		}
	}
}
