/// <summary>
/// Player profile posted to "integration/myInfo". SyncMyInfoRequest builds it and sets the token,
/// and the caller sends it.
/// </summary>
public class MyInfoRequest : Request
{
	public string name;
	public string photo;
	public string gender;
	public int age;
	public string language;

	public MyInfoRequest(string name, string photo, string gender, int age, string language)
	{
		this.name = name;
		this.photo = photo;
		this.gender = gender;
		this.age = age;
		this.language = language;
	}

	public override string url
	{
		get
		{
			return "integration/myInfo";
		}
	}
}
