/// <summary>
/// One player in the friends window's lists: a recommended player, a friend request or a friend.
/// The fields are public so the user reply's "friends" list maps into it.
/// </summary>
public class PVZ_friendInfo
{
	public int id;
	public string nickname = string.Empty;
	public string face = string.Empty;
	public int grade;
	public int vip_grade;
	public int stat;

	public int getID()
	{
		return id;
	}

	public void setID(int id)
	{
		this.id = id;
	}

	public string getNickName()
	{
		return nickname;
	}

	public void setNickName(string nickname)
	{
		this.nickname = nickname;
	}

	public string getFaceUrl()
	{
		return face;
	}

	public void setFaceUrl(string face)
	{
		this.face = face;
	}

	public int getGrade()
	{
		return grade;
	}

	public void setGrade(int grade)
	{
		this.grade = grade;
	}

	public int getVip_grade()
	{
		return vip_grade;
	}

	public void setStat(int stat)
	{
		this.stat = stat;
	}
}
