/// <summary>
/// Called once the player is signed in and the first wealth sync is done.
/// </summary>
public delegate void IntegrationCallback();
