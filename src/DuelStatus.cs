/// <summary>
/// Stages of a duel, from an unseen invite to finished, denied or canceled.
/// </summary>
public enum DuelStatus
{
	UnseenInvite,
	ReadyGame,
	Started,
	Denied,
	Finished,
	Canceled,
}
