namespace FENBENIXShared.Interfaces
{
	/// <summary>
	/// Texts an item provides to be sent by SMS or e-mail.
	/// </summary>
	public interface ISupportShareContent
	{
		string ProvideSmsMessage();
		string ProvideEmailSubject();
		string ProvideEmailBody();
	}
}
