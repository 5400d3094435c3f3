/*
 * Plain data holder pairing a game id with a session id.
 */
using UnityEngine;

public class LobbyGameInfo
{
    public string gameId;
    public string sessionId;
}
