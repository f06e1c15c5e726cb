using System.Collections.Generic;

/// <summary>
/// Reply data of the friend requests (1012): one entry a player asking, id and grade as strings.
/// </summary>
public class PVZ_getFriendClass : List<PVZ_getFriendClass.GetFriendClass>
{
	public class GetFriendClass
	{
		public string id;
		public string nickname;
		public string face;
		public string grade;
	}
}
