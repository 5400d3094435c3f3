/*
 * Friend list reply, decoded after a friend sync and handed to UpdateFriends.
 */
using System.Collections.Generic;

class GetFriendsResponse
{
	public List<FriendInfo> friends;
}
