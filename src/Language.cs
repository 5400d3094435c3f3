/// <summary>
/// Supported languages: English, Russian and Chinese.
/// </summary>
public enum Language
{
	English,
	Russian,
	Chinese,
}
