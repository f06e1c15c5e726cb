using System.Collections.Generic;

/// <summary>
/// Reply data of the recommended players (1010): one entry a player, id and grade as strings.
/// </summary>
public class PVZ_friendClass : List<PVZ_friendClass.FriendClass>
{
	public class FriendClass
	{
		public string id;
		public string nickname;
		public string face;
		public string grade;
		public int stat;
	}
}
